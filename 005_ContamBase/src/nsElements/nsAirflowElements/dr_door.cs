/*
 * Models a door opening as a power-law element whose turbulent coefficient comes from its height,
 * width and discharge coefficient. Reading lam runs setLamCoef, which rewrites Turb from the
 * current geometry before returning the laminar coefficient. Turb therefore reflects the geometry
 * at the last read.
 */
using System;

namespace ContamBase.nsElements.nsAirflowElements
{
    public class dr_door
        : generic_powerlaw_afe
    {
        //
        //dw_door flow coefficients
        //
        //  Info:   line 1:     icon, #name(), *dp_min, width, *height, coeff_type, effective_leakage_area(in)
        //              or        icon, #name(), *dp_min, width, *height, Cd
        //                          * are implied units of pascals
        //          line 2:     (losses(title) +) zeta1 -> zeta6 (left,right,up,down,closed1,closed2)

        public float dTmin;
        public short u_t;

        //height
        public float ht;
        public short u_h;
        //width
        public float wd;
        public short u_w;

        //coef
        public float cd;

        public dr_door() : base(23, typed_afe.enumAfe_type.DR_DOOR)
        {
            dTmin = 0.01f;
            ht = 2.0f;
            wd = 0.8f;
            Expt = .5f;
            cd = 0.78f;
        }

        /// <summary>
        /// Uses area ht*wd and hydraulic diameter 2*area/(ht+wd). With defaults, area is 1.6, dia ≈
        /// 1.143, Turb ≈ 1.765, dp ≈ 1.55e-7, and the result ≈ 0.074.
        /// </summary>
        protected override float setLamCoef()
        {
            float area;
            float dia;
            float result;

            area = ht * wd;
            dia = System.Convert.ToSingle(2.0 * area / (ht + wd));
            Turb = SQRT2 * cd * area;
            float a = 0.000544875f * area / dia;
            float dp = System.Convert.ToSingle(Math.Pow(a / (Turb * SRHO), 1.0 / Expt));
            // The DPTMIN floor keeps the final division away from zero when the opening is very
            // small.
            if (dp < DPTMIN)
            {
                dp = DPTMIN;
            }

            result = MUAIR * a / (RHOAIR * dp);
            return result;
        }

        /// <summary>
        /// lam is not copied because it is recomputed on every read.
        /// </summary>
        public dr_door Copy()
        {
            return new dr_door()
            {
                cd = this.cd,
                Description = this.Description,
                dTmin = this.dTmin,
                u_t = this.u_t,
                Expt = this.Expt,
                ht = this.ht,
                u_h = this.u_h,
                icon = this.icon,
                Name = this.Name,
                Turb = this.Turb,
                wd = this.wd,
                u_w = this.u_w
            };
        }
    }
}
