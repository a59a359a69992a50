/*
 * Converts a density value by index. Cnvrt 1 and 2 select the base_to_non_base factors, and
 * non_base_to_base shifts them by 2 to cases 3 and 4.
 */
namespace ContamBase.nsUnits
{
	public class DensityConverter : UnitConverterBase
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
				return Value * 0.0624279606;
			case 2:
				return Value * DensityConverter.m;
			case 3:
				return Value / 0.0624279606;
			case 4:
				return Value * 1000.0;
			default:
				return Value;
			}
		}
	}
}
