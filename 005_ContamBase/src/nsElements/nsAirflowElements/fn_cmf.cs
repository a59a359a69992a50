/*
 * Models a constant-mass-flow fan whose Flow defaults to 1.0. When built for ducts, it switches to
 * type DD_CMF with icon 155 and a default duct_info.
 */
namespace ContamBase.nsElements.nsAirflowElements
{
    //constant mass fan
    public class fn_cmf
        : typed_afe
    {
        public float Flow;
        public short u_Flow;

        public duct_info dd;

        public fn_cmf(bool duct)
            : base("", "", 28, enumAfe_type.FN_CMF)
        {
            Flow = 1.0f; // kg/s
            if (duct)
            {
                icon = 155;
                Afe_Type = enumAfe_type.DD_CMF;
                dd = new duct_info();
            }
        }

        public fn_cmf Copy()
        {
            // Passing dd != null rebuilds the same variant. Its fresh duct_info is then replaced
            // by a copy of this one.
            fn_cmf retVal = new fn_cmf(dd != null);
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
