/*
 * Models leakage given as an area at a reference pressure Pres. setLamCoef scales SQRT2*Coef*Area
 * by Pres^(0.5 - Expt) to get Turb, then calls the shared helper with sqrt(Area) as the length and
 * equation type 1.
 */
using System;

namespace ContamBase.nsElements.nsAirflowElements
{
    public class pl_leak
        : generic_powerlaw_afe
    {
        //air flow coefficients
        public float Coef;
        public float Pres;
        public short u_Pres;
        public float Area;
        public short u_Area;

        public pl_leak()
            : base(23, enumAfe_type.PL_LEAK1)
        {
            Area = 0f;
            Pres = 10f;
            u_Pres = 1;
            Expt = .65f;
            Coef = .6f;
            u_Area = 2;
        }

        protected override float setLamCoef()
        {
            // With Pres 10 and Expt 0.65, the factor is 10^-0.15 ≈ 0.708. With the default Area of
            // 0, Turb and D are both 0 and lam comes out NaN.
            Turb = System.Convert.ToSingle(SQRT2 * Coef * Area * Math.Pow(Pres, 0.5 - Expt));
            float D = System.Convert.ToSingle(Math.Sqrt(Area));

            return setLamCoef(Turb, Expt, Area, D, RE_LT, 1, Name);
        }

        public pl_leak Copy()
        {
            return new pl_leak()
            {
                Area = this.Area,
                u_Area = this.u_Area,
                Coef = this.Coef,
                Description = this.Description,
                Expt = this.Expt,
                icon = this.icon,
                Name = this.Name,
                Pres = this.Pres,
                u_Pres = this.u_Pres,
                Turb = this.Turb,
            };
        }
    }
}
