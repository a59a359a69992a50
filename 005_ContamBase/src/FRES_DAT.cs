namespace ContamBase
{
    /// <summary>
    /// Flow results for simulation
    /// </summary>
    public class FRES_DAT
    {
        /// <summary>
        /// External flow link number.
        /// </summary>
        public int nr;
        /// <summary>
        /// Pressure head (N/m^2) across flow link. (inside-outside)
        /// </summary>
        public float dP;
        /// <summary>
        /// Flow (kg/s) for Piston/Directional flow link and 
        /// low to high elevation flow for 2 way orifice flow .
        /// </summary>
        public float Flow0;
        /// <summary>
        /// Flow (kg/s) for Piston/Directional flow link in opposite direction. 
        /// </summary>
        public float Flow1;
        /// <summary>
        /// Initializes a new instance of the <see cref="FRES_DAT"/> class.
        /// </summary>
        public FRES_DAT()
        {
            dP = 0;
            Flow1 = 0;
            Flow0 = 0;
        }

    }
}
