/*
 * Converts a value between a base unit and one of 38 alternative units chosen by index. Units that
 * depend on molecular weight, decay rate, mean diameter or effective density take those values
 * from the species held in the static SpeciesForConversion field, which must be set before
 * UnitConvert is called. One Cnvrt index serves both directions. base_to_non_base reads cases 1 to
 * 38, while non_base_to_base shifts the index by 38 into cases 39 to 76, which are laid out in the
 * same order. Index 0 returns Value unchanged in both directions.
 */
using ContamBase.nsElements;
using System;

namespace ContamBase.nsUnits
{
	public class ConSSConverter : SpeciesUnitConverterBase
	{
		/// <summary>
		/// Static, so one species is shared by every caller. Setting it for one conversion changes
		/// the result of all later ConSS conversions until it is replaced.
		/// </summary>
		public static ISpecies SpeciesForConversion;

		/// <summary>
		/// Cnvrt picks the unit and Direction picks the block of cases. Nothing is written here, so
		/// calls can come in any order once a species is set.
		/// </summary>
		public static double UnitConvert(double Value, short Cnvrt, UnitDirection Direction)
		{
			int num = (int)Cnvrt;
			// The check runs before the switch, so even index 0 and the cases that never read the
			// species throw while no species is set.
			if (ConSSConverter.SpeciesForConversion == null)
			{
				throw new Exception("A species must be set for ConSS Conversions");
			}
			// Cnvrt 1 becomes 39. Case 1 multiplies by 2.2046 and case 39 divides by it. Index 0
			// is not shifted, so it stays the identity both ways.
			if (Direction == UnitDirection.non_base_to_base && num != 0)
			{
				num += 38;
			}
			// Cases 1 to 11 hold the plain factors. Cases 12 to 23 repeat cases 0 to 11 with a
			// further factor of 60, cases 24 to 35 repeat them with 3600, and cases 36 to 38 hold
			// the diameter-based factor with the same three scalings.
			switch (num)
			{
			case 0:
				return Value;
			case 1:
				return Value * 2.2046;
			// Scales by 1000 and by Av times the species DecayRate, divided by its
			// MolecularWeight. A zero MolecularWeight gives an infinite or NaN double rather than
			// an exception.
			case 2:
				return Value * 1000.0 * ConSSConverter.Av * ConSSConverter.SpeciesForConversion.DecayRate / ConSSConverter.SpeciesForConversion.MolecularWeight;
			case 3:
				return Value * 1000.0 * ConSSConverter.Av * ConSSConverter.SpeciesForConversion.DecayRate / ConSSConverter.SpeciesForConversion.MolecularWeight / 0.037;
			// Cases 4 to 7 multiply by 1000 raised to 1 through 4, so Cnvrt 5 turns 2 into
			// 2,000,000.
			case 4:
				return Value * 1000.0;
			case 5:
				return Value * Math.Pow(1000.0, 2.0);
			case 6:
				return Value * Math.Pow(1000.0, 3.0);
			case 7:
				return Value * Math.Pow(1000.0, 4.0);
			// Cases 8 to 11 scale by vol20 over the species MolecularWeight, then by 1000 raised
			// to 0 through 3.
			case 8:
				return Value * ConSSConverter.vol20 / ConSSConverter.SpeciesForConversion.MolecularWeight;
			case 9:
				return Value * 1000.0 * ConSSConverter.vol20 / ConSSConverter.SpeciesForConversion.MolecularWeight;
			case 10:
				return Value * Math.Pow(1000.0, 2.0) * ConSSConverter.vol20 / ConSSConverter.SpeciesForConversion.MolecularWeight;
			case 11:
				return Value * Math.Pow(1000.0, 3.0) * ConSSConverter.vol20 / ConSSConverter.SpeciesForConversion.MolecularWeight;
			// Value 2 with Cnvrt 12 gives 120. The same index with non_base_to_base lands on case
			// 50 and gives 2/60.
			case 12:
				return Value * 60.0;
			case 13:
				return Value * 2.2046000957489014 * 60.0;
			case 14:
				return Value * 1000.0 * ConSSConverter.Av * ConSSConverter.SpeciesForConversion.DecayRate / ConSSConverter.SpeciesForConversion.MolecularWeight * 60.0;
			case 15:
				return Value * 1000.0 * ConSSConverter.Av * ConSSConverter.SpeciesForConversion.DecayRate / ConSSConverter.SpeciesForConversion.MolecularWeight / 0.037 * 60.0;
			case 16:
				return Value * 1000.0 * 60.0;
			case 17:
				return Value * Math.Pow(1000.0, 2.0) * 60.0;
			case 18:
				return Value * Math.Pow(1000.0, 3.0) * 60.0;
			case 19:
				return Value * Math.Pow(1000.0, 4.0) * 60.0;
			case 20:
				return Value * ConSSConverter.vol20 / ConSSConverter.SpeciesForConversion.MolecularWeight * 60.0;
			case 21:
				return Value * 1000.0 * ConSSConverter.vol20 / ConSSConverter.SpeciesForConversion.MolecularWeight * 60.0;
			case 22:
				return Value * Math.Pow(1000.0, 2.0) * ConSSConverter.vol20 / ConSSConverter.SpeciesForConversion.MolecularWeight * 60.0;
			case 23:
				return Value * Math.Pow(1000.0, 3.0) * ConSSConverter.vol20 / ConSSConverter.SpeciesForConversion.MolecularWeight * 60.0;
			// Cnvrt 24 turns 1 into 3600, and its mirror, case 62, divides by 3600.
			case 24:
				return Value * 3600.0;
			case 25:
				return Value * 2.2046 * 3600.0;
			case 26:
				return Value * 1000.0 * ConSSConverter.Av * ConSSConverter.SpeciesForConversion.DecayRate / ConSSConverter.SpeciesForConversion.MolecularWeight * 3600.0;
			case 27:
				return Value * 1000.0 * ConSSConverter.Av * ConSSConverter.SpeciesForConversion.DecayRate / ConSSConverter.SpeciesForConversion.MolecularWeight * 3600.0 / 0.037;
			case 28:
				return Value * 1000.0 * 3600.0;
			case 29:
				return Value * Math.Pow(1000.0, 2.0) * 3600.0;
			case 30:
				return Value * Math.Pow(1000.0, 3.0) * 3600.0;
			case 31:
				return Value * Math.Pow(1000.0, 4.0) * 3600.0;
			case 32:
				return Value * ConSSConverter.vol20 / ConSSConverter.SpeciesForConversion.MolecularWeight * 3600.0;
			case 33:
				return Value * 1000.0 * ConSSConverter.vol20 / ConSSConverter.SpeciesForConversion.MolecularWeight * 3600.0;
			case 34:
				return Value * Math.Pow(1000.0, 2.0) * ConSSConverter.vol20 / ConSSConverter.SpeciesForConversion.MolecularWeight * 3600.0;
			case 35:
				return Value * Math.Pow(1000.0, 3.0) * ConSSConverter.vol20 / ConSSConverter.SpeciesForConversion.MolecularWeight * 3600.0;
			// Divides by the product of 0.5235987860702743, the cube of MeanDiameter and
			// EffectiveDensity. A zero diameter or density makes the divisor zero and the result
			// infinite or NaN. Cases 37 and 38 multiply this result by 60 and 3600.
			case 36:
				return Value / (0.5235987860702743 * ConSSConverter.SpeciesForConversion.MeanDiameter * ConSSConverter.SpeciesForConversion.MeanDiameter * ConSSConverter.SpeciesForConversion.MeanDiameter * ConSSConverter.SpeciesForConversion.EffectiveDensity);
			case 37:
				return Value / (0.5235987860702743 * ConSSConverter.SpeciesForConversion.MeanDiameter * ConSSConverter.SpeciesForConversion.MeanDiameter * ConSSConverter.SpeciesForConversion.MeanDiameter * ConSSConverter.SpeciesForConversion.EffectiveDensity) * 60.0;
			case 38:
				return Value / (0.5235987860702743 * ConSSConverter.SpeciesForConversion.MeanDiameter * ConSSConverter.SpeciesForConversion.MeanDiameter * ConSSConverter.SpeciesForConversion.MeanDiameter * ConSSConverter.SpeciesForConversion.EffectiveDensity) * 3600.0;
			case 39:
				return Value / 2.2046;
			// Uses the literal 6.0229999999999994E+26 where case 2 uses Av. MolecularWeight is
			// multiplied in and DecayRate divided out, so a zero DecayRate gives an infinite or
			// NaN result.
			case 40:
				return Value * ConSSConverter.SpeciesForConversion.MolecularWeight / (6.0229999999999994E+26 * ConSSConverter.SpeciesForConversion.DecayRate);
			case 41:
				return Value * ConSSConverter.SpeciesForConversion.MolecularWeight / (6.0229999999999994E+26 * ConSSConverter.SpeciesForConversion.DecayRate) * 0.037;
			// Cases 42 to 45, reached from Cnvrt 4 to 7, multiply by m raised to 1 through 4.
			case 42:
				return Value * ConSSConverter.m;
			case 43:
				return Value * Math.Pow(ConSSConverter.m, 2.0);
			case 44:
				return Value * Math.Pow(ConSSConverter.m, 3.0);
			case 45:
				return Value * Math.Pow(ConSSConverter.m, 4.0);
			// Cases 46 to 49, reached from Cnvrt 8 to 11, use MolecularWeight over vol20, the
			// reciprocal of the ratio in cases 8 to 11, with m raised to 0 through 3.
			case 46:
				return Value * ConSSConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20;
			case 47:
				return Value * ConSSConverter.m * ConSSConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20;
			case 48:
				return Value * Math.Pow(ConSSConverter.m, 2.0) * ConSSConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20;
			case 49:
				return Value * Math.Pow(ConSSConverter.m, 3.0) * ConSSConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20;
			// Cases 50 to 61 follow cases 12 to 23 and divide by 60 instead of multiplying.
			case 50:
				return Value / 60.0;
			case 51:
				return Value / 2.2046 / 60.0;
			case 52:
				return Value * ConSSConverter.SpeciesForConversion.MolecularWeight / (6.0229999999999994E+26 * ConSSConverter.SpeciesForConversion.DecayRate) / 60.0;
			case 53:
				return Value * ConSSConverter.SpeciesForConversion.MolecularWeight / (6.0229999999999994E+26 * ConSSConverter.SpeciesForConversion.DecayRate) * 0.037 / 60.0;
			case 54:
				return Value * ConSSConverter.m / 60.0;
			case 55:
				return Value * Math.Pow(ConSSConverter.m, 2.0) / 60.0;
			case 56:
				return Value * Math.Pow(ConSSConverter.m, 3.0) / 60.0;
			case 57:
				return Value * Math.Pow(ConSSConverter.m, 4.0) / 60.0;
			case 58:
				return Value * ConSSConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20 / 60.0;
			case 59:
				return Value * ConSSConverter.m * ConSSConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20 / 60.0;
			case 60:
				return Value * Math.Pow(ConSSConverter.m, 2.0) * ConSSConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20 / 60.0;
			case 61:
				return Value * Math.Pow(ConSSConverter.m, 3.0) * ConSSConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20 / 60.0;
			// Cases 62 to 73 follow cases 24 to 35 and divide by 3600.
			case 62:
				return Value / 3600.0;
			case 63:
				return Value / 2.2046 / 3600.0;
			case 64:
				return Value * ConSSConverter.SpeciesForConversion.MolecularWeight / (6.0229999999999994E+26 * ConSSConverter.SpeciesForConversion.DecayRate) / 3600.0;
			case 65:
				return Value * ConSSConverter.SpeciesForConversion.MolecularWeight / (6.0229999999999994E+26 * ConSSConverter.SpeciesForConversion.DecayRate) / 3600.0 * 0.037;
			case 66:
				return Value * ConSSConverter.m / 3600.0;
			case 67:
				return Value * Math.Pow(ConSSConverter.m, 2.0) / 3600.0;
			case 68:
				return Value * Math.Pow(ConSSConverter.m, 3.0) / 3600.0;
			case 69:
				return Value * Math.Pow(ConSSConverter.m, 4.0) / 3600.0;
			case 70:
				return Value * ConSSConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20 / 3600.0;
			case 71:
				return Value * ConSSConverter.m * ConSSConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20 / 3600.0;
			case 72:
				return Value * Math.Pow(ConSSConverter.m, 2.0) * ConSSConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20 / 3600.0;
			case 73:
				return Value * Math.Pow(ConSSConverter.m, 3.0) * ConSSConverter.SpeciesForConversion.MolecularWeight / ConSSConverter.vol20 / 3600.0;
			// Multiplies by the same diameter and density product that cases 36 to 38 divide by.
			// Cases 75 and 76 then divide by 60 and 3600.
			case 74:
				return Value * (0.5235987860702743 * ConSSConverter.SpeciesForConversion.MeanDiameter * ConSSConverter.SpeciesForConversion.MeanDiameter * ConSSConverter.SpeciesForConversion.MeanDiameter * ConSSConverter.SpeciesForConversion.EffectiveDensity);
			case 75:
				return Value * (0.5235987860702743 * ConSSConverter.SpeciesForConversion.MeanDiameter * ConSSConverter.SpeciesForConversion.MeanDiameter * ConSSConverter.SpeciesForConversion.MeanDiameter * ConSSConverter.SpeciesForConversion.EffectiveDensity) / 60.0;
			case 76:
				return Value * (0.5235987860702743 * ConSSConverter.SpeciesForConversion.MeanDiameter * ConSSConverter.SpeciesForConversion.MeanDiameter * ConSSConverter.SpeciesForConversion.MeanDiameter * ConSSConverter.SpeciesForConversion.EffectiveDensity) / 3600.0;
			}
			// An index with no case returns Value unchanged. For example, Cnvrt 39 with
			// non_base_to_base becomes 77 and passes through.
			return Value;
		}
	}
}
