/*
 * Converts flow per area by index. Cnvrt 1 to 8 pick the base_to_non_base cases, and
 * non_base_to_base shifts them by 8 into cases 9 to 16. Case 1 multiplies by
 * 2118.88/rho20·0.09290304, and case 9 multiplies by rho20/2118.88/0.09290304.
 */
namespace ContamBase.nsUnits
{
	public class FlowPerAreaConverter : UnitConverterBase
	{
		public static double UnitConvert(double Value, short Cnvrt, UnitDirection Direction)
		{
			int num = (int)Cnvrt;
			if (Direction == UnitDirection.non_base_to_base && num != 0)
			{
				num += 8;
			}
			switch (num)
			{
			case 0:
				return Value;
			case 1:
				return Value * 2118.88 / rho20 * 0.09290304;
			case 2:
				return Value * 830.5647840531561;
			case 3:
				return Value / rho20;
			case 4:
				return Value * 3600.0 / rho20;
			case 5:
				return Value * 2.204622622 * 0.09290304;
			case 6:
				return Value * 60.0 * 2118.88 / rho20 * 0.09290304;
			case 7:
				return Value * 60.0 * 1000.0 / rho20;
			// Cnvrt 8 turns 1 into 3600, and case 16 divides it back.
			case 8:
				return Value * 3600.0;
			case 9:
				return Value * rho20 / 2118.88 / 0.09290304;
			case 10:
				return Value * 0.001204;
			case 11:
				return Value * rho20;
			case 12:
				return Value / 3600.0 * rho20;
			case 13:
				return Value * 0.45359237 / 0.09290304;
			case 14:
				return Value / 60.0 * rho20 / 2118.88 / 0.09290304;
			case 15:
				return Value / 60.0 * 0.001204;
			case 16:
				return Value / 3600.0;
			default:
				return Value;
			}
		}
	}
}
