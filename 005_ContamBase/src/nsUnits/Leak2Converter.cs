/*
 * Converts leakage values with two factors. Cnvrt 1 and 2 multiply by 472.440945 or 10000, and
 * non_base_to_base shifts them by 2 to cases 3 and 4, which divide.
 */
namespace ContamBase.nsUnits
{
	public class Leak2Converter : UnitConverterBase
	{
		// Note that the zero index gets no conversion.

		public static double UnitConvert(double Value, short Cnvrt, UnitDirection Direction)
		{
			int num = (int)Cnvrt;
			if (Direction == UnitDirection.non_base_to_base && num != 0)
			{
				num += 2;
			}
			switch (num)
			{
			case 0:
				return Value;
			case 1:
				return Value * 472.440945;
			case 2:
				return Value * 10000.0;
			case 3:
				return Value / 472.440945;
			case 4:
				return Value / 10000.0;
			default:
				return Value;
			}
		}
	}
}
