/*
 * Models a fan with a fixed Flow that defaults to 1.0. When built for ducts, it becomes type
 * DD_CVF with icon 155 and its own duct_info.
 */
namespace ContamBase.nsElements.nsAirflowElements
{
    public class fn_cvf
        : typed_afe
    {
        public float Flow;
        public short u_Flow;

        public duct_info dd;

        public fn_cvf(bool duct)
            : base("", "", 28, enumAfe_type.FN_CVF)
        {
            Flow = 1.0f; // m3/s
            if (duct)
            {
                icon = 155;
                Afe_Type = enumAfe_type.DD_CVF;
                dd = new duct_info();
            }
        }

        public fn_cvf Copy()
        {
            // The duct flag follows whether dd is set, so the copy keeps the variant before taking
            // its own copy of dd.
            fn_cvf retVal=new fn_cvf(dd != null);
            if (dd != null)
            {
                retVal.dd = dd.Copy();
            }
            retVal.Description = Description;
            retVal.Flow = Flow;
            retVal.u_Flow = u_Flow;
            retVal.icon = icon;
            retVal.Name = Name;
            return retVal;
        }
    }
}
