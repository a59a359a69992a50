/*
 * Models an element given directly by Turb and Expt. It derives an area and a length from Turb for
 * the shared helper, using equation type 2. The duct variant DD_FCN adds icon 155 and a duct_info.
 */
using System;

namespace ContamBase.nsElements.nsAirflowElements
{
    public class pl_fcn
        : generic_powerlaw_afe
    {
        public duct_info dd;

        public pl_fcn(bool duct)
            : base(23, enumAfe_type.PL_FCN)
        {
            if (duct)
            {
                icon = 155;
                Afe_Type = enumAfe_type.DD_FCN;
                dd = new duct_info();
            }
        }

        protected override float setLamCoef()
        {
            // With the default Turb of 0, A and D are 0 and temp becomes 0/0. As a result, lam is
            // NaN until Turb is positive.
            float A = System.Convert.ToSingle(0.7759188413619995 * (Turb / 0.6));
            float D = System.Convert.ToSingle(Math.Sqrt(A));
            return setLamCoef(Turb, Expt, A, D, 30f, 2, Name);
        }

        public pl_fcn Copy()
        {
            pl_fcn retVal = new pl_fcn(dd != null);
            if (dd != null)
            {
                retVal.dd = dd.Copy();
            }
            retVal.Description = Description;
            retVal.Expt = Expt;
            retVal.icon = icon;
            retVal.Name = Name;
            retVal.Turb = Turb;
            return retVal;
        }
    }
}
