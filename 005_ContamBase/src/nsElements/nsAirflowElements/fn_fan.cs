/*
 * Models a fan as a power-law element with a face area Sarea, a four-entry coefficient array fpc,
 * and a list of fan_pt data points. It optionally carries duct data for the DD_FAN variant.
 * Reading lam runs setLamCoef, which also sets Turb and rdens. Copy duplicates the array, the
 * points and dd.
 */
using System;
using System.Collections.Generic;

namespace ContamBase.nsElements.nsAirflowElements
{
    public class fn_fan
        : generic_powerlaw_afe
    {
        public float rdens;
        public float fdf;
        public float sop;

        public float[] fpc;
        public float Sarea;
        public short u_Sarea;
        public float off;
        //fans and cubes coefficients
        public List<fan_pt> Points;
        public duct_info dd;

        //fans and cubes
        public fn_fan(bool duct)
            : base(28, enumAfe_type.FN_FAN)
        {
            Sarea = 0.01f;
            off = 0.1f;
            fpc = new float[4];
            Points = new List<fan_pt>();
            if (duct)
            {
                icon = 155;
                Afe_Type = enumAfe_type.DD_FAN;
                dd = new duct_info();
            }
        }

        /// <summary>
        /// With Sarea 0.01, side is 0.1 and Turb ≈ 0.00849. Then q ≈ 0.000151, and dp ≈ 0.0195
        /// squares to ≈ 0.00038, giving a result ≈ 7.2e-6.
        /// </summary>
        protected override float setLamCoef()
        {
            float side;
            float q;
            float dp;
            float result;

            side = System.Convert.ToSingle(Math.Sqrt(Sarea));
            Turb = 0.84852815f * Sarea;

            q = 0.00181625f * Sarea / (RHOAIR * side);

            dp = SRHO * q / Turb;
            dp *= dp;
            // The floor keeps the final division from using a zero or tiny dp.
            if (dp < DPTMIN)
            {
                dp = DPTMIN;
            }

            rdens = RHOAIR;
            result = MUAIR * q / dp;
            return result;
        }

        public fn_fan Copy()
        {
            fn_fan retVal = new fn_fan(dd != null);
            if (dd != null)
            {
                retVal.dd = dd.Copy();
            }
            retVal.Description = Description;
            retVal.Expt = Expt;
            retVal.fdf = fdf;
            retVal.fpc = new float[4];
            // Copies exactly four entries, so fpc must hold at least four values.
            for (int i = 0; i < 4; i++)
            {
                retVal.fpc[i] = fpc[i];
            }
            retVal.icon = icon;
            retVal.Name = Name;
            retVal.off = off;
            // Each point is copied through fan_pt.Copy, so the two fans never share point objects.
            foreach (fan_pt item in Points)
            {
                retVal.Points.Add(item.Copy());
            }
            retVal.rdens = rdens;
            retVal.Sarea = Sarea;
            retVal.u_Sarea = u_Sarea;
            retVal.sop = sop;
            retVal.Turb = Turb;
            return retVal;
        }
    }
}
