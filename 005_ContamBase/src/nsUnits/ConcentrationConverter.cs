using System;
using ContamBase.nsElements;

namespace ContamBase.nsUnits
{
    /// <summary>
    /// Represents a conversion factory for concentrations (base unit: kg of species per kg of air)
    /// to the units of the concentration lists in UnitStrings. A unit "amount/air" is worked out from
    /// its two parts, with the air at 20 °C (rho20, vol20) and the species in SpeciesForConversion.
    /// </summary>
    public class ConcentrationConverter : SpeciesUnitConverterBase
    {
        public static ISpecies SpeciesForConversion = null;

        private static readonly UnitStrings Units = new UnitStrings();

        /// <summary>
        /// Converts with the concentration units of the species' own unit type.
        /// </summary>
        public static double UnitConvert(double Value, short Cnvrt, UnitDirection Direction)
        {
            return ConvertUnit(Value, Units.GetByType(Species.GetConcUnitType())[Cnvrt], Direction);
        }

        /// <summary>
        /// Converts with the units of Concentration_MDP (the units of Concentration_MD come first in the same order).
        /// </summary>
        public static double UnitConvert_All(double Value, short Cnvrt, UnitDirection Direction)
        {
            return ConvertUnit(Value, Units.ConcentrationMDP[Cnvrt], Direction);
        }

        public static double Unit_Convert_M(double Value, short Cnvrt, UnitDirection Direction)
        {
            return ConvertUnit(Value, Units.ConcentrationM[Cnvrt], Direction);
        }

        public static double Unit_Convert_MP(double Value, short Cnvrt, UnitDirection Direction)
        {
            return ConvertUnit(Value, Units.ConcentrationMP[Cnvrt], Direction);
        }

        public static double Unit_Convert_P(double Value, short Cnvrt, UnitDirection Direction)
        {
            return ConvertUnit(Value, Units.ConcentrationP[Cnvrt], Direction);
        }

        public static double Unit_Convert_N(double Value, short Cnvrt, UnitDirection Direction)
        {
            return ConvertUnit(Value, Units.ConcentrationN[Cnvrt], Direction);
        }

        private static ISpecies Species
        {
            get
            {
                if (SpeciesForConversion == null)
                    throw new Exception("A species must be set for Concentration Conversions");
                return SpeciesForConversion;
            }
        }

        private static double ConvertUnit(double Value, string Unit, UnitDirection Direction)
        {
            string[] parts = Unit.Split('/');
            double factor;
            if (parts.Length == 1) //ppm, ppb: parts per volume of air
                factor = Amount("m³") * rho20 * (Unit == "ppm" ? 1.0e6 : 1.0e9);
            else
                factor = Amount(parts[0]) * AirMass(parts[1]);
            return (Direction == UnitDirection.non_base_to_base) ? Value / factor : Value * factor;
        }

        //amount of species in 1 kg of species
        private static double Amount(string Unit)
        {
            ISpecies s = Species;
            switch (Unit)
            {
                case "kg":
                    return 1.0;
                case "lb":
                    return 1.0 / 0.45359237;
                case "g":
                    return k;
                case "m³": //gas at 20 °C
                    if (s.MolecularWeight <= 0)
                        throw new Exception(MolWtErrorMsg);
                    return vol20 / s.MolecularWeight;
                case "ft³":
                    return Amount("m³") * 35.3146667;
                case "L":
                    return Amount("m³") * k;
                case "#":
                    if (s.MeanDiameter <= 0 || s.EffectiveDensity <= 0)
                        throw new Exception(ParticleErrorMsg);
                    return 1.0 / (0.5235987860702743 * s.MeanDiameter * s.MeanDiameter * s.MeanDiameter * s.EffectiveDensity);
                case "Bq":
                    if (s.DecayRate <= 0)
                        throw new Exception(DecayErrorMsg);
                    if (s.MolecularWeight <= 0)
                        throw new Exception(MolWtErrorMsg);
                    return Av * k * s.DecayRate / s.MolecularWeight;
                case "pCi": //1 pCi = 0.037 Bq
                    return Amount("Bq") / 0.037;
                default: //m, μ or n before g or L
                    return Amount(Unit.Substring(1)) * (Unit[0] == 'm' ? 1.0e3 : (Unit[0] == 'n' ? 1.0e9 : 1.0e6));
            }
        }

        //mass of air (kg) in one unit of air
        private static double AirMass(string Unit)
        {
            switch (Unit)
            {
                case "kg":
                    return 1.0;
                case "lb":
                    return 0.45359237;
                case "m³":
                    return rho20;
                case "ft³":
                    return rho20 / 35.3146667;
                case "L":
                    return rho20 * m;
                default: //cm³
                    return rho20 * m * m;
            }
        }
    }
}
