/*
 * Converts an area value between the base unit and the unit that Cnvrt selects.
 */
namespace ContamBase.nsUnits
{
	public class AreaConverter : UnitConverterBase
	{
		public static double UnitConvert(double Value, short Cnvrt, UnitDirection Direction)
		{
			int num = (int)Cnvrt;
			if (Direction == UnitDirection.non_base_to_base && num != 0)
			{
				// Conversion to the base unit shifts the index by six. For example, case 2
				// multiplies by 10000 and case 8 by 0.0001, so with Cnvrt 2 a value of 3 becomes
				// 30000 one way and 3 again the other way. Cnvrt 0 is never shifted.
				num += 6;
			}
			switch (num)
			{
			case 0:
				return Value;
			case 1:
				return Value / (0.3048 * 0.3048);
			case 2:
				return Value * 10000.0;
			case 3:
				return Value / (0.0254 * 0.0254);
			case 4:
				return Value * 1000.0 * 1000.0;
			case 5:
				return Value * 100.0;
			case 6:
				return Value * 1.0E12;
			case 7:
				return Value * 0.3048 * 0.3048;
			case 8:
				return Value * 0.0001;
			case 9:
				return Value * 0.0254 * 0.0254;
			case 10:
				return Value * AreaConverter.m * AreaConverter.m;
			case 11:
				return Value * 0.01;
			case 12:
				return Value * 1.0E-12;
			// An index outside 0 to 12 leaves the value unchanged.
			default:
				return Value;
			}
		}
	}
}
