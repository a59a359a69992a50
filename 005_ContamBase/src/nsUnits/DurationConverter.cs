/*
 * Converts durations by 60 or 3600. Cnvrt 1 and 2 divide, so Value 120 with Cnvrt 1 gives 2.
 * non_base_to_base shifts them by 2 to cases 3 and 4, which multiply.
 */
namespace ContamBase.nsUnits
{
	public class DurationConverter : UnitConverterBase
	{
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
				return Value / 60.0;
			case 2:
				return Value / 3600.0;
			case 3:
				return Value * 60.0;
			case 4:
				return Value * 3600.0;
			default:
				return Value;
			}
		}
	}
}
