/*
 * Converts a value between a base unit and alternative units picked by index, with the ConSS
 * layout minus its decay-rate cases. Cases 1 to 32 serve base_to_non_base, and non_base_to_base
 * shifts the index by 32 into cases 33 to 64. Species-dependent cases read this class's own static
 * SpeciesForConversion, while vol20 and m are read through ConSSConverter. There is no null check,
 * so indexes that never read the species work without one being set.
 */
using ContamBase.nsElements;
using System;

namespace ContamBase.nsUnits
{
	public class DepFlowConverter : SpeciesUnitConverterBase
	{
		/// <summary>
		/// Separate from ConSSConverter.SpeciesForConversion, so each must be set for its own
		/// converter. A null value shows up only as a NullReferenceException from a case that reads
		/// it, such as cases 6 to 9 or 30 to 32.
		/// </summary>
		public static ISpecies SpeciesForConversion;

		/// <summary>
		/// Cnvrt 2 works with no species set. base_to_non_base multiplies by 1000, and
		/// non_base_to_base moves to case 34 and multiplies by m.
		/// </summary>
		public static double UnitConvert(double Value, short Cnvrt, UnitDirection Direction)
		{
			int num = (int)Cnvrt;
			if (Direction == UnitDirection.non_base_to_base && num != 0)
			{
				// Cnvrt 0 is not shifted and stays the identity both ways. Cnvrt 1 becomes 33.
				num += 32;
			}
			// Cases 1 to 9 hold the plain factors. Cases 10 to 19 repeat cases 0 to 9 times 60,
			// cases 20 to 29 repeat them times 3600, and cases 30 to 32 hold the diameter-based
			// factor with the same three scalings.
			switch (num)
			{
			case 0:
				return Value;
			case 1:
				return Value * 2.2046;
			// Cases 2 to 5 multiply by 1000 raised to 1 through 4, so Value 3 with Cnvrt 3 gives
			// 3,000,000.
			case 2:
				return Value * 1000.0;
			case 3:
				return Value * Math.Pow(1000.0, 2.0);
			case 4:
				return Value * Math.Pow(1000.0, 3.0);
			case 5:
				return Value * Math.Pow(1000.0, 4.0);
			// Cases 6 to 9 multiply by ConSSConverter.vol20 over the species MolecularWeight and
			// by 1000 raised to 0 through 3. A zero MolecularWeight yields an infinite or NaN
			// double.
			case 6:
				return Value * ConSSConverter.vol20 / DepFlowConverter.SpeciesForConversion.MolecularWeight;
			case 7:
				return Value * 1000.0 * ConSSConverter.vol20 / DepFlowConverter.SpeciesForConversion.MolecularWeight;
			case 8:
				return Value * Math.Pow(1000.0, 2.0) * ConSSConverter.vol20 / DepFlowConverter.SpeciesForConversion.MolecularWeight;
			case 9:
				return Value * Math.Pow(1000.0, 3.0) * ConSSConverter.vol20 / DepFlowConverter.SpeciesForConversion.MolecularWeight;
			// Value 2 with Cnvrt 10 gives 120. non_base_to_base moves Cnvrt 10 to case 42, which
			// gives 2/60.
			case 10:
				return Value * 60.0;
			case 11:
				return Value * 2.2046 * 60.0;
			case 12:
				return Value * 1000.0 * 60.0;
			case 13:
				return Value * Math.Pow(1000.0, 2.0) * 60.0;
			case 14:
				return Value * Math.Pow(1000.0, 3.0) * 60.0;
			case 15:
				return Value * Math.Pow(1000.0, 4.0) * 60.0;
			case 16:
				return Value * ConSSConverter.vol20 / DepFlowConverter.SpeciesForConversion.MolecularWeight * 60.0;
			case 17:
				return Value * 1000.0 * ConSSConverter.vol20 / DepFlowConverter.SpeciesForConversion.MolecularWeight * 60.0;
			case 18:
				return Value * Math.Pow(1000.0, 2.0) * ConSSConverter.vol20 / DepFlowConverter.SpeciesForConversion.MolecularWeight * 60.0;
			case 19:
				return Value * Math.Pow(1000.0, 3.0) * ConSSConverter.vol20 / DepFlowConverter.SpeciesForConversion.MolecularWeight * 60.0;
			// Cnvrt 20 turns 1 into 3600, and its mirror, case 52, divides by 3600.
			case 20:
				return Value * 3600.0;
			case 21:
				return Value * 2.2046 * 3600.0;
			case 22:
				return Value * 1000.0 * 3600.0;
			case 23:
				return Value * Math.Pow(1000.0, 2.0) * 3600.0;
			case 24:
				return Value * Math.Pow(1000.0, 3.0) * 3600.0;
			case 25:
				return Value * Math.Pow(1000.0, 4.0) * 3600.0;
			case 26:
				return Value * ConSSConverter.vol20 / DepFlowConverter.SpeciesForConversion.MolecularWeight * 3600.0;
			case 27:
				return Value * 1000.0 * ConSSConverter.vol20 / DepFlowConverter.SpeciesForConversion.MolecularWeight * 3600.0;
			case 28:
				return Value * Math.Pow(1000.0, 2.0) * ConSSConverter.vol20 / DepFlowConverter.SpeciesForConversion.MolecularWeight * 3600.0;
			case 29:
				return Value * Math.Pow(1000.0, 3.0) * ConSSConverter.vol20 / DepFlowConverter.SpeciesForConversion.MolecularWeight * 3600.0;
			// Divides by 0.5235987860702743 times the cube of MeanDiameter times EffectiveDensity.
			// Cases 31 and 32 then multiply by 60 and 3600.
			case 30:
				return Value / (0.5235987860702743 * DepFlowConverter.SpeciesForConversion.MeanDiameter * DepFlowConverter.SpeciesForConversion.MeanDiameter * DepFlowConverter.SpeciesForConversion.MeanDiameter * DepFlowConverter.SpeciesForConversion.EffectiveDensity);
			case 31:
				return Value / (0.5235987860702743 * DepFlowConverter.SpeciesForConversion.MeanDiameter * DepFlowConverter.SpeciesForConversion.MeanDiameter * DepFlowConverter.SpeciesForConversion.MeanDiameter * DepFlowConverter.SpeciesForConversion.EffectiveDensity) * 60.0;
			case 32:
				return Value / (0.5235987860702743 * DepFlowConverter.SpeciesForConversion.MeanDiameter * DepFlowConverter.SpeciesForConversion.MeanDiameter * DepFlowConverter.SpeciesForConversion.MeanDiameter * DepFlowConverter.SpeciesForConversion.EffectiveDensity) * 3600.0;
			// First case of the shifted block, reached from non_base_to_base with Cnvrt 1.
			case 33:
				return Value / 2.2046;
			// Cases 34 to 37, reached from Cnvrt 2 to 5, multiply by m raised to 1 through 4.
			case 34:
				return Value * ConSSConverter.m;
			case 35:
				return Value * Math.Pow(ConSSConverter.m, 2.0);
			case 36:
				return Value * Math.Pow(ConSSConverter.m, 3.0);
			case 37:
				return Value * Math.Pow(ConSSConverter.m, 4.0);
			// Cases 38 to 41 use MolecularWeight over vol20, the reciprocal of the ratio in cases
			// 6 to 9, with m raised to 0 through 3.
			case 38:
				return Value * DepFlowConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20;
			case 39:
				return Value * ConSSConverter.m * DepFlowConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20;
			case 40:
				return Value * Math.Pow(ConSSConverter.m, 2.0) * DepFlowConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20;
			case 41:
				return Value * Math.Pow(ConSSConverter.m, 3.0) * DepFlowConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20;
			// Cases 42 to 51 follow cases 10 to 19 with a division by 60.
			case 42:
				return Value / 60.0;
			case 43:
				return Value / 2.2046 / 60.0;
			case 44:
				return Value * ConSSConverter.m / 60.0;
			case 45:
				return Value * Math.Pow(ConSSConverter.m, 2.0) / 60.0;
			case 46:
				return Value * Math.Pow(ConSSConverter.m, 3.0) / 60.0;
			case 47:
				return Value * Math.Pow(ConSSConverter.m, 4.0) / 60.0;
			case 48:
				return Value * DepFlowConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20 / 60.0;
			case 49:
				return Value * ConSSConverter.m * DepFlowConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20 / 60.0;
			case 50:
				return Value * Math.Pow(ConSSConverter.m, 2.0) * DepFlowConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20 / 60.0;
			case 51:
				return Value * Math.Pow(ConSSConverter.m, 3.0) * DepFlowConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20 / 60.0;
			// Cases 52 to 61 follow cases 20 to 29 with a division by 3600.
			case 52:
				return Value / 3600.0;
			case 53:
				return Value / 2.2046 / 3600.0;
			case 54:
				return Value * ConSSConverter.m / 3600.0;
			case 55:
				return Value * Math.Pow(ConSSConverter.m, 2.0) / 3600.0;
			case 56:
				return Value * Math.Pow(ConSSConverter.m, 3.0) / 3600.0;
			case 57:
				return Value * Math.Pow(ConSSConverter.m, 4.0) / 3600.0;
			case 58:
				return Value * DepFlowConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20 / 3600.0;
			case 59:
				return Value * ConSSConverter.m * DepFlowConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20 / 3600.0;
			case 60:
				return Value * Math.Pow(ConSSConverter.m, 2.0) * DepFlowConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20 / 3600.0;
			case 61:
				return Value * Math.Pow(ConSSConverter.m, 3.0) * DepFlowConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20 / 3600.0;
			// Reached from Cnvrt 30 to 32, these cases multiply by the product that cases 30 to 32
			// divide by.
			case 62:
				return Value * (0.5235987860702743 * DepFlowConverter.SpeciesForConversion.MeanDiameter * DepFlowConverter.SpeciesForConversion.MeanDiameter * DepFlowConverter.SpeciesForConversion.MeanDiameter * DepFlowConverter.SpeciesForConversion.EffectiveDensity);
			case 63:
				return Value * (0.5235987860702743 * DepFlowConverter.SpeciesForConversion.MeanDiameter * DepFlowConverter.SpeciesForConversion.MeanDiameter * DepFlowConverter.SpeciesForConversion.MeanDiameter * DepFlowConverter.SpeciesForConversion.EffectiveDensity) / 60.0;
			case 64:
				return Value * (0.5235987860702743 * DepFlowConverter.SpeciesForConversion.MeanDiameter * DepFlowConverter.SpeciesForConversion.MeanDiameter * DepFlowConverter.SpeciesForConversion.MeanDiameter * DepFlowConverter.SpeciesForConversion.EffectiveDensity) / 3600.0;
			}
			// Indexes with no case return Value unchanged. For example, Cnvrt 33 with
			// non_base_to_base shifts to 65 and passes through.
			return Value;
		}
	}
}
