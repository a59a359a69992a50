/*
 * Mirrors pl_fcn but calls the shared helper with equation type 0, which divides by RHOAIR rather
 * than by nothing. Turb and Expt are inputs. The duct variant DD_QCN adds icon 155 and a
 * duct_info.
 */
using System;

namespace ContamBase.nsElements.nsAirflowElements
{
    public class pl_qcn
        : generic_powerlaw_afe
    {
        public duct_info dd;

        public pl_qcn(bool duct)
            : base(23, enumAfe_type.PL_QCN)
        {
            if (duct)
            {
                icon = 155;
                Afe_Type = enumAfe_type.DD_QCN;
                dd = new duct_info();
            }
        }

        protected override float setLamCoef()
        {
            // A is proportional to Turb, so the default Turb of 0 gives A = D = 0 and a NaN
            // result.
            float A = System.Convert.ToSingle(0.7759188413619995 * (Turb / 0.6));
            float D = System.Convert.ToSingle(Math.Sqrt(A));
            return setLamCoef(Turb, Expt, A, D, 30f, 0, Name);
        }

        public pl_qcn Copy()
        {
            pl_qcn retVal = new pl_qcn(dd != null);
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
