/*
 * Scales by 3.413. Cnvrt 1 multiplies, and non_base_to_base raises it to 2, which divides. Other
 * indexes return Value unchanged.
 */
namespace ContamBase.nsUnits
{
	public class EnergyConverter : UnitConverterBase
	{
		public static double UnitConvert(double Value, short Cnvrt, UnitDirection Direction)
		{
			if (Direction == UnitDirection.non_base_to_base && Cnvrt != 0)
			{
				Cnvrt += 1;
			}
			switch (Cnvrt)
			{
			case 0:
				return Value;
			case 1:
				return Value * 3.413;
			case 2:
				return Value / 3.413;
			default:
				return Value;
			}
		}
	}
}
