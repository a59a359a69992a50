/*
 * Base for airflow elements described by a power law. It holds the turbulent coefficient Turb, the
 * exponent Expt, and shared air constants. Each subclass supplies setLamCoef, usually computing
 * Turb (and sometimes Expt) from its own inputs before calling the protected helper. The lam
 * property calls it on every read, so reading lam also updates those fields.
 */
using System;

namespace ContamBase.nsElements.nsAirflowElements
{
    public abstract class generic_powerlaw_afe
        : typed_afe
    {
        public float Turb;
        public float Expt;

        protected const float SQRT2 = 1.4142135f;
        protected const float MUAIR = 0.0000181625f;
        protected const float RHOAIR = 1.2041f;
        protected const float RE_LT = 30.0f;
        /// <summary>
        /// SRHO's value is the square root of RHOAIR (1.097315² ≈ 1.2041).
        /// </summary>
        protected const float SRHO = 1.097315f;
        protected const float DPTMIN = 1E-10f;

        protected abstract float setLamCoef();
        public float lam
        {
            get
            {
                return setLamCoef();
            }
        }

        /// <summary>
        /// Create uninitialized instance.
        /// </summary>
        /// <param name="icon">Icon value.</param>
        /// <param name="dtype">AFE type value.</param>
        public generic_powerlaw_afe(short icon, enumAfe_type dtype)
            : base("", "", icon, dtype)
        {
            Turb = 0f;
            Expt = 0.5f;
        }

        /// <summary>
        /// Create instance with specified airflow element type.
        /// </summary>
        /// <param name="name">Element name.</param>
        /// <param name="desc">Element description.</param>
        /// <param name="icon">Icon value for GUI.</param>
        /// <param name="lam">Lamanar flow coefficient.</param>
        /// <param name="turb">Turbulent flow coefficient.</param>
        /// <param name="expt">Flow exponent.</param>
        /// <param name="afetype">Airflow element type.</param>
        protected generic_powerlaw_afe(string name, string desc, short icon, float lam, float turb, float expt,
            enumAfe_type afetype)
            : base(name, desc, icon, afetype)
        {
            // The lam argument is not stored; lam is always recomputed through setLamCoef.
            Turb = turb;
            Expt = expt;
        }

        /// <summary>
        /// Computes temp = MUAIR*Re*A/D, then inverts the power law for the pressure drop Lam at
        /// that flow. Type 0 divides Ct by RHOAIR, type 1 by SRHO, and type 2 by nothing. It
        /// returns MUAIR*temp/(RHOAIR*Lam).
        /// </summary>
        protected float setLamCoef(float Ct, float x, float A, float D, float Re, int type, string name)
        {
            float temp;
            float Lam = 0.0f;
            temp = MUAIR * Re * A / D;
            switch (type)
            {
                case 0:
                    Lam = (float)Math.Pow(temp / (Ct * RHOAIR), 1.0 / x);
                    break;
                case 1:
                    Lam = (float)Math.Pow(temp / (Ct * SRHO), 1.0 / x);
                    break;
                case 2:
                    Lam = (float)Math.Pow(temp / Ct, 1.0 / x);
                    break;
                default:
                    // After the error is reported, Lam stays 0, is raised to DPTMIN below, and a
                    // value is still returned.
                    clsProject.MessagePasser.RaiseError((int)MessageType.FATAL,
                     "Invalid equation type: " + type.ToString() + " element: " + name);
                    break;
            }

            // The DPTMIN floor keeps the returned division finite when the computed drop is zero
            // or tiny.
            if (Lam < DPTMIN)
            {
                Lam = DPTMIN;
            }

            return MUAIR * temp / (RHOAIR * Lam);
        }
    }
}
