/*
 * Converts flows by index, with non_base_to_base shifting Cnvrt 1 to 8 into cases 9 to 16. Two
 * helpers also convert in both directions through Volume and a factor computed from Elevation and
 * Temperature.
 */
using System;

namespace ContamBase.nsUnits
{
	public class FlowConverter : UnitConverterBase
	{
		public static double UnitConvert(double Value, short Cnvrt, UnitDirection Direction)
		{
			int num = (int)Cnvrt;
			// Cnvrt 8 multiplies by 3600 and, shifted to case 16, divides by 3600.
			if (Direction == UnitDirection.non_base_to_base && num != 0)
			{
				num += 8;
			}
			switch (num)
			{
			case 0:
				return Value;
			case 1:
				return Value * 1759.8671096345518;
			case 2:
				return Value * 830.5647840531561;
			case 3:
				return Value / rho20;
			case 4:
				return Value * 3600.0 / rho20;
			case 5:
				return Value * 2.204622622;
			case 6:
				return Value * 60.0 * 1759.8671096345518;
			case 7:
				return Value * 60.0 * 830.5647840531561;
			case 8:
				return Value * 3600.0;
			case 9:
				return Value * 0.0005682247224949029;
			case 10:
				return Value * 0.001204;
			case 11:
				return Value * rho20;
			case 12:
				return Value / 3600.0 * rho20;
			case 13:
				return Value * 0.45359237;
			case 14:
				return Value / 60.0 * 0.0005682247224949029;
			case 15:
				return Value / 60.0 * 0.001204;
			case 16:
				return Value / 3600.0;
			default:
				return Value;
			}
		}

		public static double ACH_to_kg_per_s(double Value, double Volume, double Elevation, double Temperature)
		{
			// The factor is 101325 times (1 − 2.25577E-05·Elevation) raised to 5.2559, over
			// 287.055·Temperature. At Elevation 0 and Temperature 293.15 it is about 1.2041, so
			// Value 1 with Volume 100 gives about 0.0334.
			double num = 101325.0 * Math.Pow(1.0 - 2.25577E-05 * Elevation, 5.2559) / (287.055 * Temperature);
			return Value * Volume * num / 3600.0;
		}

		public static double kg_per_s_to_ACH(double Value, double Volume, double Elevation, double Temperature)
		{
			// The early return keeps a zero Value with a zero Volume from becoming 0/0, which
			// would be NaN.
			if (Value == 0.0)
			{
				return 0.0;
			}
			double num = 101325.0 * Math.Pow(1.0 - 2.25577E-05 * Elevation, 5.2559) / (287.055 * Temperature);
			return Value / (Volume * num / 3600.0);
		}
	}
}
