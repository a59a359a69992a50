/*
 * Applies the same leakage-area relation as pl_leak under type PL_LEAK3. Turb =
 * SQRT2*Coef*Area*Pres^(0.5 - Expt), and the helper gets sqrt(Area) as the length with equation
 * type 1.
 */
using System;

namespace ContamBase.nsElements.nsAirflowElements
{
    public class pl_leak3
        : generic_powerlaw_afe
    {
        //air flow coefficients
        public float Coef;
        public float Pres;
        public short u_Pres;
        public float Area;
        public short u_Area;

        /// <summary>
        /// Unlike pl_leak, this constructor leaves u_Pres at 0. Area defaults to 0, which makes
        /// temp 0/0 and lam NaN until an area is set.
        /// </summary>
        public pl_leak3()
            : base(23, enumAfe_type.PL_LEAK3)
        {
            Area = 0f;
            Pres = 10f;
            Expt = .65f;
            Coef = .6f;
            u_Area = 2;
        }

        protected override float setLamCoef()
        {
            // Each read of lam overwrites Turb with this value.
            Turb = System.Convert.ToSingle(SQRT2 * Coef * Area * Math.Pow(Pres, 0.5 - Expt));
            float D = System.Convert.ToSingle(Math.Sqrt(Area));

            return setLamCoef(Turb, Expt, Area, D, RE_LT, 1, Name);
        }

        public pl_leak3 Copy()
        {
            return new pl_leak3()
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
