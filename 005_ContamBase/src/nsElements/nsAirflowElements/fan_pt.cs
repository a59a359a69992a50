/*
 * Stores one data point of three values, mF, dP and rP, each with its unit code, as held in a
 * fan's point list. Copy returns an independent duplicate of all six fields.
 */
namespace ContamBase.nsElements.nsAirflowElements
{
    public class fan_pt {
        public float mF;
        public short u_mf;
        public float dP;
        public short u_dp;
        public float rP;
        public short u_rp;

        public fan_pt()
        {
            mF = 0.0f;
            dP = 0.0f;
            rP = 0.0f;
        }

        /// <summary>
        /// Assigns the six arguments directly, with no unit conversion or range check.
        /// </summary>
        public fan_pt(float _mF, float _dP, float _rP, short u_mf, short u_dp, short u_rp)
        {
            mF = _mF;
            dP = _dP;
            rP = _rP;
            this.u_mf = u_mf;
            this.u_dp = u_dp;
            this.u_rp = u_rp;
        }

        public fan_pt Copy()
        {
            return new fan_pt()
            {
                dP = this.dP,
                mF = this.mF,
                rP = this.rP,
                u_dp = this.u_dp,
                u_mf = this.u_mf,
                u_rp = this.u_rp
            };
        }
    }
}
