/*
 * Converts a species amount between kilograms and the kg, lb, g, #, Bq and pCi unit codes, using
 * properties of a species held in a static field. Callers set SpeciesForConversion first, then
 * call UnitConvert with a code and a direction, and the direction picks the forward or the inverse
 * case.
 */
using System;

namespace ContamBase.nsUnits
{
    /// <summary>
    /// Represents a conversion factory for mass3 to a universal value 
    /// based on the conversion factors exported to each XML file.
    /// </summary>
    public class Mass3Converter : SpeciesUnitConverterBase
    {
        /// <summary>
        /// Shared by every caller. UnitConvert throws while it is null, even for code 0, so set it
        /// before each species-dependent conversion.
        /// </summary>
        public static ContamBase.nsElements.ISpecies SpeciesForConversion = null;

        public static double UnitConvert(double Value, short Cnvrt, UnitDirection Direction)
        {
            if (SpeciesForConversion == null)
                throw new Exception("A species must be set for Mass3 Conversions");

            int i = Cnvrt;

            // Inverse cases sit five above their forward ones. For example, code 2 (g) read as
            // non_base_to_base becomes case 7, so 500 g times 0.001 gives 0.5 kg. Code 0 is never
            // shifted.
            if (Direction == UnitDirection.non_base_to_base)
            {
                if (i != 0)
                    i += 5;
            }

            switch (i)
            {
                case 0: //none:
                    return Value;
                case 1: //lb:
                    return Value / 0.45359237;

                case 2: //g:
                    return Value * k;
                case 3://#:
                    // Count: divides by a factor built from the cube of MeanDiameter and from
                    // EffectiveDensity. Case 8 multiplies by the same factor.
                    return Value / (0.5235987860702743 * SpeciesForConversion.MeanDiameter * SpeciesForConversion.MeanDiameter * SpeciesForConversion.MeanDiameter * SpeciesForConversion.EffectiveDensity);
                case 4://Bq:
                    // Multiplies by Av, k and DecayRate, then divides by MolecularWeight. Case 9
                    // reverses this.
                    return Value * (Av * k * SpeciesForConversion.DecayRate) / SpeciesForConversion.MolecularWeight;
                case 5://pCi:
                    return Value * (Av * k * SpeciesForConversion.DecayRate) / SpeciesForConversion.MolecularWeight / 0.037;//1 pCi = 0.037 Bq
                case 6://lb:
                    return Value * 0.45359237;//1 kg is reference unit and 1 lb = 0.45359237 kg

                //:g:
                case 7:
                    return Value * m;
                //:#:
                case 8:
                    return Value * (0.5235987860702743 * SpeciesForConversion.MeanDiameter * SpeciesForConversion.MeanDiameter * SpeciesForConversion.MeanDiameter * SpeciesForConversion.EffectiveDensity);
                case 9:// Bq:
                    return Value * SpeciesForConversion.MolecularWeight / (Av * k * SpeciesForConversion.DecayRate);
                //:pCi:
                case 10:
                    return Value * SpeciesForConversion.MolecularWeight / (Av * k * SpeciesForConversion.DecayRate) * 0.037;

                // Codes outside 0 to 10 return the value unchanged.
                default:
                    return Value;
            }
        }
    }
}
