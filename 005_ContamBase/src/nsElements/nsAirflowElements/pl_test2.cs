/*
 * Builds a power-law element from two measured points, (dP1, F1) and (dP2, F2). Each time lam is
 * read, it fits both Expt and Turb through them, then passes an equivalent area and length to the
 * shared helper.
 */
using System;

namespace ContamBase.nsElements.nsAirflowElements
{
    public class pl_test2
        : generic_powerlaw_afe
    {
        //air flow coefficients
        public float dP1;
        public float F1;
        public float dP2;
        public float F2;
        public short u_dP1;
        public short u_F1;
        public short u_dP2;
        public short u_F2;

        public pl_test2()
            : base(23, enumAfe_type.PL_TEST2)
        {
            dP1 = 4.0f;
            F1 = 0.019f;
            dP2 = 10.0f;
            F2 = 0.029f;
            Expt = 0.5f;
        }

        protected override float setLamCoef()
        {
            // With defaults, ln(0.029/0.019)/ln(10/4) ≈ 0.4615, and then Turb ≈
            // 0.019/(1.097315*4^0.4615) ≈ 0.00913. Equal pressures make the denominator zero.
            Expt = System.Convert.ToSingle(Math.Log(F2 / F1) / Math.Log(dP2 / dP1));
            Turb = System.Convert.ToSingle(F1 / (1.0973149538040161 * Math.Pow(dP1, Expt)));
            // The equivalent area and its square root follow the same steps as in pl_test1, with
            // the fitted Expt passed on.
            float temp = System.Convert.ToSingle(Turb / 0.8485281229019165);
            float D = System.Convert.ToSingle(Math.Sqrt(temp));

            return setLamCoef(Turb, Expt, temp, D, RE_LT, 1, Name);
        }

        public pl_test2 Copy()
        {
            return new pl_test2()
            {
                Description = this.Description,
                dP1 = this.dP1,
                dP2 = this.dP2,
                Expt = this.Expt,
                F1 = this.F1,
                F2 = this.F2,
                u_dP1 = this.u_dP1,
                u_dP2 = this.u_dP2,
                u_F1 = this.u_F1,
                u_F2 = this.u_F2,
                icon = this.icon,
                Name = this.Name,
                Turb = this.Turb
            };
        }
    }
}
