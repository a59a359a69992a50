/*
 * Converts heat gains with three factors. Cnvrt 1 divides by 3.15491, Cnvrt 2 multiplies by
 * 0.09290304 and Cnvrt 3 multiplies by 3.6. non_base_to_base shifts them by 3 to cases 4 to 6,
 * which apply the opposite operation.
 */
namespace ContamBase.nsUnits
{
	public class HeatGainsConverter : UnitConverterBase
	{
		public static double UnitConvert(double Value, short Cnvrt, UnitDirection Direction)
		{
			if (Direction == UnitDirection.non_base_to_base && Cnvrt != 0)
			{
				Cnvrt += 3;
			}
			switch (Cnvrt)
			{
			case 0:
				return Value;
			case 1:
				return Value / 3.15491;
			case 2:
				return Value * 0.09290304;
			case 3:
				return Value * 3.6;
			case 4:
				return Value * 3.15491;
			case 5:
				return Value / 0.09290304;
			case 6:
				return Value / 3.6;
			default:
				return Value;
			}
		}
	}
}
