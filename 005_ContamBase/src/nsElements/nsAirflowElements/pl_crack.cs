/*
 * Models a crack of given length and width. Its exponent and turbulent coefficient are both
 * derived from the width each time lam is read, overwriting Expt and Turb.
 */
using System;

namespace ContamBase.nsElements.nsAirflowElements
{
    public class pl_crack
        : generic_powerlaw_afe
    {
        public float Length;
        public short u_l;
        public float Width;
        public short u_w;

        public pl_crack()
            : base(23, enumAfe_type.PL_CRACK)
        {
            Length = 2.0f;
            Width = 0.002f;
            Expt = 0.5f;
            u_w = 4; // mm
        }

        protected override float setLamCoef()
        {

            // Expt runs from 1 at zero width toward 0.5 for wide cracks. The default width of
            // 0.002 gives 0.5 + 0.5*e^-1 ≈ 0.684.
            float x = System.Convert.ToSingle(0.5 + 0.5 * Math.Exp(-500d * Width));
            Expt = x;

            Turb = System.Convert.ToSingle(SRHO * Length * 0.0097 * Math.Pow(0.0092, x));
            float area = Width * Length;
            // Hydraulic diameter of the slot, which is 2*0.004/2.002 ≈ 0.004 with defaults.
            float D = System.Convert.ToSingle(2.0 * area / (Length + Width));

            return setLamCoef(Turb, Expt, area, D, RE_LT, 1, Name);
        }

        public pl_crack Copy()
        {
            return new pl_crack()
            {
                Description = this.Description,
                Expt = this.Expt,
                icon = this.icon,
                Length = this.Length,
                u_l = this.u_l,
                Name = this.Name,
                Turb = this.Turb,
                Width = this.Width,
                u_w = this.u_w
            };
        }
    }
}
