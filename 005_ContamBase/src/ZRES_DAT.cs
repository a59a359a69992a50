namespace ContamBase
{
    /// <summary>
    /// Zone(room) results for a simulation.
    /// </summary>
    public class ZRES_DAT
    {
        /// <summary>
        /// Zone number
        /// </summary>
        public int nr;
        /// <summary>
        /// Temperature
        /// </summary>
        public float T;
        /// <summary>
        /// Pressure
        /// </summary>
        public float P;
        /// <summary>
        /// Density
        /// </summary>
        public float dens;
    }
}
