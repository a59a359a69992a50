namespace ContamBase.nsUnits
{
    /// <summary>
    /// Represents a conversion factory for speed to a universal value 
    /// based on the conversion factors exported to each XML file.
    /// </summary>
    public class SpeedConverter : UnitConverterBase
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

                case 1://fpm
                    return Value / 0.00508;

                case 2://cm/s
                    return Value * 100;

                case 3://mph
                    return Value / 0.44704;

                case 4://m/h
                    return Value * hour;

                case 5://km/h
                    return Value * 3.6;

                case 6://knots
                    return Value / 0.5144444;

                case 7:
                    return Value * 0.00508;

                case 8:
                    return Value / 100;

                case 9:
                    return Value * 0.44704;

                case 10:
                    return Value / hour;

                case 11:
                    return Value / 3.6;

                case 12:
                    return Value * 0.5144444;

                default:
                    return Value;
            }
        }
    }
}
