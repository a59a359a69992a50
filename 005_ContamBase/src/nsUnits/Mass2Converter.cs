/*
 * Converts mass values by index using the static SpeciesForConversion, which must be set before
 * any call, even for index 0. Cnvrt 1 to 3 select the base_to_non_base cases, and non_base_to_base
 * shifts them by 3 to cases 4 to 6.
 */
using ContamBase.nsElements;
using System;

namespace ContamBase.nsUnits
{
	public class Mass2Converter : SpeciesUnitConverterBase
	{
		public static ISpecies SpeciesForConversion;

		public static double UnitConvert(double Value, short Cnvrt, UnitDirection Direction)
		{
			int num = (int)Cnvrt;
			if (Mass2Converter.SpeciesForConversion == null)
			{
				throw new Exception("A species must be set for Mass2 Conversions");
			}
			if (Direction == UnitDirection.non_base_to_base && num != 0)
			{
				num += 3;
			}
			switch (num)
			{
			case 0:
				return Value;
			case 1:
				return Value / 0.45359237;
			case 2:
				return Value * 1000.0;
			// Divides by 0.5235987860702743 times MeanDiameter cubed times EffectiveDensity, and
			// case 6 multiplies by the same product. A zero diameter or density gives an infinite
			// or NaN double.
			case 3:
				return Value / (0.5235987860702743 * Mass2Converter.SpeciesForConversion.MeanDiameter * Mass2Converter.SpeciesForConversion.MeanDiameter * Mass2Converter.SpeciesForConversion.MeanDiameter * Mass2Converter.SpeciesForConversion.EffectiveDensity);
			case 4:
				return Value * 0.45359237;
			case 5:
				return Value * Mass2Converter.m;
			case 6:
				return Value * (0.5235987860702743 * Mass2Converter.SpeciesForConversion.MeanDiameter * Mass2Converter.SpeciesForConversion.MeanDiameter * Mass2Converter.SpeciesForConversion.MeanDiameter * Mass2Converter.SpeciesForConversion.EffectiveDensity);
			default:
				return Value;
			}
		}
	}
}
