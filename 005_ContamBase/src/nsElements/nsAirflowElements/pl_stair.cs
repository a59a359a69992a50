/*
 * Models a stairwell as a power-law element whose effective area is scaled from Area by the
 * height. A reduction grows with the square root of peo, and Tread selects between two sets of
 * factors.
 */
using System;

namespace ContamBase.nsElements.nsAirflowElements
{
    public class pl_stair
        : generic_powerlaw_afe
    {

        //air flow coefficients
        public float Ht; //height
        public short u_Ht;
        public float Area; //area
        public short u_Area;
        public float peo;
        public bool Tread;

        public pl_stair()
            : base(23, enumAfe_type.PL_STAIR)
        {
            Ht = 3;
            Area = 12.5f;
            Expt = 0.5f;
            Tread = false;
        }

        protected override float setLamCoef()
        {
            float temp;
            // With Tread false and defaults (Ht 3, peo 0), temp = 12.5*0.249 = 3.1125, Turb ≈
            // 2.641 and D ≈ 1.764.
            if (Tread)
            {
                temp = System.Convert.ToSingle(Area * (0.089f * Ht) * (1.0 - 0.14000000059604645 * Math.Sqrt(peo)));
            }
            else
            {
                // A peo of about 17.4 or more makes this factor zero or negative. A negative peo
                // gives NaN from Math.Sqrt.
                temp = System.Convert.ToSingle(Area * (0.083 * Ht) * (1.0 - 0.24 * Math.Sqrt(peo)));
            }
            Turb = System.Convert.ToSingle(0.8485281229019165 * temp);
            float D = System.Convert.ToSingle(Math.Sqrt(temp));

            return setLamCoef(Turb, Expt, temp, D, RE_LT, 1, Name);
        }

        public pl_stair Copy()
        {
            return new pl_stair()
            {
                Area = this.Area,
                u_Area = this.u_Area,
                Description = this.Description,
                Expt = this.Expt,
                Ht = this.Ht,
                u_Ht = this.u_Ht,
                icon = this.icon,
                Name = this.Name,
                peo = this.peo,
                Tread = this.Tread,
                Turb = this.Turb
            };
        }
    }
}
