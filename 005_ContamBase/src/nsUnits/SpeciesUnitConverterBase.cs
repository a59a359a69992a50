/*
 * Holds the scale factors and error texts for species-aware converters. Derived classes such as
 * Mass3Converter read k, m and Av directly.
 */
namespace ContamBase.nsUnits
{
    /// <summary>
    /// Provides the common constants used to define all unit conversions.
    /// </summary>
    public abstract class SpeciesUnitConverterBase
    {
        #region Constant Fields
        /// <summary>
        /// k and m scale by 1000 and 0.001. min and hour are used as 60 and 3600 seconds by the
        /// time-based conversions.
        /// </summary>
        protected const short k = 1000;
        protected const double m = 0.001;
        protected const short min = 60;
        protected const short hour = 3600;
        protected const double Av = 6.023e23;
        protected const double rho20 = 1.204;
        protected const double vol20 = 24.05;

        protected const string MolWtErrorMsg = "Cannot convert to or from this unit when the molecular weight is zero.";
        protected const string DecayErrorMsg = "Cannot convert to or from this unit when the decay constant is zero.";
        protected const string ParticleErrorMsg = "Cannot convert to or from this unit if either mean diameter or effective density is zero.";
        #endregion
    }
}
