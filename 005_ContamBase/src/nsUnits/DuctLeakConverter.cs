/*
 * Converts with a single factor of 19.685. Cnvrt 1 multiplies by it, and non_base_to_base shifts
 * Cnvrt 1 to case 2, which divides, so 19.685 comes back as 1.
 */
namespace ContamBase.nsUnits
{
	public class DuctLeakConverter : UnitConverterBase
	{
		public static double UnitConvert(double Value, short Cnvrt, UnitDirection Direction)
		{
			int num = (int)Cnvrt;
			if (Direction == UnitDirection.non_base_to_base && num != 0)
			{
				num++;
			}
			switch (num)
			{
			case 0:
				return Value;
			case 1:
				return Value * 19.685;
			case 2:
				return Value / 19.685;
			default:
				return Value;
			}
		}
	}
}
