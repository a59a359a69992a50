/*
 * Builds a power-law element from one measured point, a flow Flow at pressure difference dP, with
 * Expt as an input. setLamCoef derives Turb, then an equivalent area and length for the shared
 * helper.
 */
using System;

namespace ContamBase.nsElements.nsAirflowElements
{
    public class pl_test1
        : generic_powerlaw_afe
    {
        //air flow coefficients
        public float dP;
        public short u_dP;
        public float Flow;
        public short u_Flow;

        public pl_test1()
            : base(23, enumAfe_type.PL_TEST1)
        {
            dP = 4.0f;
            Flow = 0.019f;
            Expt = 0.5f;
        }

        protected override float setLamCoef()
        {
            // The literal equals SRHO. With defaults, Turb = 0.019/(1.097315*√4) ≈ 0.00866, then
            // temp ≈ 0.0102 and D ≈ 0.101.
            Turb = System.Convert.ToSingle(Flow / (1.0973149538040161 * Math.Pow(dP, Expt)));
            float temp = System.Convert.ToSingle(Turb / 0.8485281229019165);
            float D = System.Convert.ToSingle(Math.Sqrt(temp));

            return setLamCoef(Turb, Expt, temp, D, RE_LT, 1, Name);
        }

        public pl_test1 Copy()
        {
            return new pl_test1()
            {
                Description = this.Description,
                dP = this.dP,
                u_dP = this.u_dP,
                Expt = this.Expt,
                Flow = this.Flow,
                u_Flow = this.u_Flow,
                icon = this.icon,
                Name = this.Name,
                Turb = this.Turb
            };
        }
    }
}
