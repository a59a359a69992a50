/*
 * Models a door-like power-law opening whose effective area is half of height times width. It
 * keeps a derived value dH equal to two ninths of the height. Both the ht setter and setLamCoef
 * refresh dH, and setLamCoef also rewrites Turb.
 */
using System;

namespace ContamBase.nsElements.nsAirflowElements
{
    public class dr_pl2
        : generic_powerlaw_afe
    {
        private float d_H;
        public float dH
        {
            get
            {
                return d_H;
            }
        }

        private float h_t;
        /// <summary>
        /// Setting ht recomputes dH. For the default 2.0, dH is 2*2/9 ≈ 0.444.
        /// </summary>
        public float ht
        {
            get
            {
                return h_t;
            }
            set
            {
                h_t = value;
                d_H = h_t * 2.0f / 9.0f;
            }
        }

        public short u_h;
        public float wd;
        public short u_w;
        //coef
        public float cd;

        /// <summary>
        /// The constructor writes h_t directly, bypassing the setter. As a result, dH stays 0 until
        /// ht is set or lam is read.
        /// </summary>
        public dr_pl2()
            : base(23, typed_afe.enumAfe_type.DR_PL2)
        {
            h_t = 2.0f;
            wd = 0.8f;
            Expt = .5f;
            cd = 0.78f;
        }

        protected override float setLamCoef()
        {
            float area;
            float dia;
            float result;

            // With defaults, area = 0.5*2*0.8 = 0.8 and dia = 1.6/2.8 ≈ 0.571.
            area = 0.5f * h_t * wd;
            dia = 2.0f * area / (h_t + wd);
            Turb = SQRT2 * cd * area;
            float a = 0.000544875f * area / dia;
            float dp = System.Convert.ToSingle(Math.Pow(a / (Turb * SRHO), 1.0 / Expt));
            if (dp < DPTMIN)
            {
                dp = DPTMIN;
            }

            result = MUAIR * a / (RHOAIR * dp);
            d_H = h_t * 2.0f / 9.0f;

            return result;
        }

        public dr_pl2 Copy()
        {
            // The initializer assigns d_H and h_t, then assigns ht through the setter, which
            // recomputes d_H from the same height.
            return new dr_pl2()
            {
                cd = this.cd,
                d_H = this.d_H,
                Description = this.Description,
                Expt = this.Expt,
                h_t = this.h_t,
                u_h = this.u_h,
                ht = this.ht,
                icon = this.icon,
                Name = this.Name,
                Turb = this.Turb,
                wd = this.wd,
                u_w = this.u_w
            };
        }
    }
}
