/*
 * Models an opening from its area and discharge coefficient. setLamCoef sets Turb to
 * SQRT2*Coef*Area and passes a length of sqrt(Area) to the shared helper with RE_LT and equation
 * type 1.
 */
using System;

namespace ContamBase.nsElements.nsAirflowElements
{
    public class pl_conn
        : generic_powerlaw_afe
    {
        public float Coef;
        public float Area;
        public short u_Area;

        public pl_conn()
            : base(23, enumAfe_type.PL_CONN)
        {
            Area = 0.01f;
            Expt = 0.5f;
            Coef = 0.6f;
        }

        /// <summary>
        /// With defaults, D = 0.1 and Turb ≈ 0.00849, so the result ≈ 2.4e-5. Each read of lam
        /// overwrites Turb.
        /// </summary>
        protected override float setLamCoef()
        {
            float D = System.Convert.ToSingle(Math.Sqrt(Area));
            Turb = SQRT2 * Coef * Area;
            return setLamCoef(Turb, Expt, Area, D, RE_LT, 1, Name);
        }

        public pl_conn Copy()
        {
            return new pl_conn()
            {
                Area = this.Area,
                u_Area = this.u_Area,
                Coef = this.Coef,
                Description = this.Description,
                Expt = this.Expt,
                icon = this.icon,
                Name = this.Name,
                Turb = this.Turb
            };
        }
    }
}
