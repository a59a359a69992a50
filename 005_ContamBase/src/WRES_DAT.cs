namespace ContamBase
{
    /// <summary>
    /// Weather results for each time step of a simulation.
    /// </summary>
    public class WRES_DAT
    {
        /// <summary>
        /// Time in seconds
        /// </summary>
        public int sim_time;
        /// <summary>
        /// Day of the year (starting at 1).
        /// </summary>
        public short dayofy;
        /// <summary>
        /// Day type.
        /// </summary>
        public short daytyp;
        /// <summary>
        /// Ambient temperature
        /// </summary>
        public float Tambt;

        public float barpres; // barometric pressure, in Pascals

        public float windspd; // wind speed, in meters/second

        public float winddir; // direction, in Radians

        /// <summary>
        /// Initializes a new instance of the <see cref="WRES_DAT"/> class.
        /// </summary>
        public WRES_DAT()
        {
            Tambt = 0;
            barpres = 0;
            windspd = 0;
        }
    }
}
