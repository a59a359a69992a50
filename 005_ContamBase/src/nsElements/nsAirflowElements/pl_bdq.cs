/*
 * Holds a power-law element with two coefficient and exponent pairs, Cp/xp and Cn/xn, defaulting
 * to 0.01/0.5 and 0.0001/0.5. It computes nothing itself, and Lam is a stored value. The duct
 * variant DD_BDQ adds icon 155 and a duct_info.
 */
namespace ContamBase.nsElements.nsAirflowElements
{
    public class pl_bdq
        : typed_afe
    {
        //calculation temporaries
        public float Lam;

        public float Cp;
        public float xp;
        public float Cn;
        public float xn;

        public duct_info dd;

        public pl_bdq(bool duct)
            : base("", "", 23, enumAfe_type.PL_BDQ)
        {
            Cp = 0.01f;
            xp = 0.5f;
            Cn = 0.0001f;
            xn = 0.5f;
            if (duct)
            {
                icon = 155;
                Afe_Type = enumAfe_type.DD_BDQ;
                dd = new duct_info();
            }
        }

        public pl_bdq Copy()
        {
            // The dd != null flag keeps the variant. Lam is copied along with the inputs.
            pl_bdq retVal = new pl_bdq(dd != null);
            retVal.Cn = Cn;
            retVal.Cp = Cp;
            if (dd != null)
            {
                retVal.dd = dd.Copy();
            }
            retVal.Description = Description;
            retVal.icon = icon;
            retVal.Lam = Lam;
            retVal.Name = Name;
            retVal.xn = xn;
            retVal.xp = xp;
            return retVal;
        }
    }
}
