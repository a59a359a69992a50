/*
 * Models a vertical shaft from its height, cross-section area, perimeter and roughness. setLamCoef
 * evaluates a Darcy friction factor with ffdwc at two Reynolds numbers and fits a power law
 * through the two resulting pressure drops. That fit sets Expt and Turb before the shared helper
 * is called.
 */
using System;

namespace ContamBase.nsElements.nsAirflowElements
{
    public class pl_shaft
        : generic_powerlaw_afe
    {
        //air flow coefficients
        public float Ht; //height
        public short u_Ht;
        public float Area; //area
        public short u_Area;
        public float Perim;
        public short u_Perim;
        public float Rough;
        public short u_Rough;

        public pl_shaft()
            : base(23, enumAfe_type.PL_SHAFT)
        {
            Ht = 0;
            Area = 6f;
            Perim = 10f;
            Rough = 0.1f;
            Expt = .5f;
        }

        /// <summary>
        /// Returns the Darcy friction factor for relative roughness ed and Reynolds number Re. Up
        /// to 2300 it is 64/Re. Above that, it is a Newton iteration of the Colebrook relation on
        /// xc = 1/sqrt(f), where colb*ln equals 2*log10. When ed is at most 1e-7, smooth-pipe
        /// formulas are used instead. f serves only as a starting guess.
        /// </summary>
        internal static Double ffdwc(Double ed, Double Re, Double f)
        {
            const double colb = 0.868589, tol = 0.00001d;
            Double corec, xc, xnum, xdelta;
            if (Re > 2300.0d)
            {
                if (ed > 0.0000001d)
                {
                    corec = 2.51d / Re;
                    xnum = ed / 3.7d;
                    // A non-positive guess starts from the fully rough value -colb*ln(ed/3.7).
                    if (f <= 0.0d)
                    {
                        xc = -colb * Math.Log(xnum);
                    }
                    else
                    {
                        xc = 1.0d / Math.Sqrt(f);
                    }
                    do
                    {
                        xdelta = (xc + colb * Math.Log(xnum + xc * corec)) / (1.0d + colb * corec / (xnum + xc * corec));
                        xc = xc - xdelta;
                    } while (Math.Abs(xdelta / xc) > tol);
                    f = 1.0d / (xc * xc);
                }
                else
                {
                    if (Re < 100000d)
                    {
                        f = 0.3164d / Math.Pow(Re, 0.25d);
                    }
                    else
                    {
                        corec = 0.0032d + 0.221d / Math.Pow(Re, 0.237d);
                        f = corec;
                    }
                }
                // Between 2300 and 3500, the result blends linearly from 64/Re to the turbulent
                // value; at Re 2900 it is their average.
                if (Re < 3500d)
                {
                    f = (64.0d / Re * (3500.0d - Re) + f * (Re - 2300.0d)) / 1200.0d;
                }
            }
            else
            {
                f = 64.0d / Re;
            }
            return f;
        }

        protected override float setLamCoef()
        {
            // Hydraulic diameter is 4A/P, so defaults give 2.4. Then ed = 0.1/2.4 ≈ 0.042, and V
            // at Re 4000 ≈ 0.025.
            float D = 4.0f * Area / Perim;
            float ed = Rough / D;
            float Re = 4000.0f;
            float V = MUAIR * Re / (RHOAIR * D);
            float Q = RHOAIR * V * Area;
            float f = System.Convert.ToSingle(ffdwc(ed, Re, 0.0d));
            float dp1 = 0.5f * f * (Ht / D) * RHOAIR * V * V;

            float dp0;
            // Ten times the velocity gives ten times the flow, so Expt = ln(10)/ln(dp0/dp1). A
            // constant f makes dp0/dp1 = 100 and Expt 0.5. With the default Ht of 0, both drops
            // are 0 and Expt is NaN.
            Re = Re * 10f;
            V = V * 10f;
            float Q0 = RHOAIR * V * Area;
            f = System.Convert.ToSingle(ffdwc(ed, Re, f));

            dp0 = 0.5f * f * (Ht / D) * RHOAIR * V * V;
            Re = 1000.0f;
            Expt = System.Convert.ToSingle(Math.Log(Q0 / Q) / Math.Log(dp0 / dp1));
            Turb = System.Convert.ToSingle(Q / (1.0973149538040161 * Math.Pow(dp1, Expt)));

            return setLamCoef(Turb, Expt, Area, D, Re, 1, Name);
        }

        public pl_shaft Copy()
        {
            return new pl_shaft()
            {
                Area = this.Area,
                u_Area = this.u_Area,
                Description = this.Description,
                Expt = this.Expt,
                Ht = this.Ht,
                u_Ht = this.u_Ht,
                icon = this.icon,
                Name = this.Name,
                Perim = this.Perim,
                u_Perim = this.u_Perim,
                Rough = this.Rough,
                u_Rough = this.u_Rough,
                Turb = this.Turb
            };
        }
    }
}
