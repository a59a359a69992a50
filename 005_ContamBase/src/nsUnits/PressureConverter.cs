namespace ContamBase.nsUnits
{
    /// <summary>
    /// Represents a conversion factory for pressure to a universal value 
    /// based on the conversion factors exported to each XML file.
    /// </summary>
    public class PressureConverter : UnitConverterBase
    {
        public static double UnitConvert(double Value, short Cnvrt, UnitDirection Direction)
        {
            int i = Cnvrt;

            if (Direction == UnitDirection.non_base_to_base)
            {
                if (i != 0)
                    i += 6;
            }

            switch (i)
            {
                case 0: //none:
                    return Value;

                case 1: //inWG:
                    return Value / 248.84;

                case 2: //kPa:
                    return Value * m;

                case 3://":Hg:
                    return Value / 3386.42;

                case 4: //atm:
                    return Value / 101325;

                case 5: //psi:
                    return Value / 6894.757;

                case 6://":mmHg:
                    return Value / 133.331;

                case 7:	//":inWG:
                    return Value * 248.84;

                case 8://":kPa:
                    return Value * k;

                case 9://":inHg:
                    return Value * 3386.42;

                case 10://":atm:
                    return Value * 101325;

                case 11://":psi:
                    return Value * 6894.757;

                case 12://mmHg:
                    return Value * 133.331;

                default:
                    return Value;
            }
        }
    }
}
