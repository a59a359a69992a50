/*
 * Converts time constants between per second (code 0) and per minute, per hour, per day and per
 * year. With non_base_to_base, nonzero codes move up four to reach the inverse cases.
 */
namespace ContamBase.nsUnits
{
    /// <summary>
    /// Represents a conversion factory for time constants to a universal value 
    /// based on the conversion factors exported to each XML file.
    /// </summary>
    public class TimeConstantConverter : UnitConverterBase
    {
        public static double UnitConvert(double Value, short Cnvrt, UnitDirection Direction)
        {
            int i = Cnvrt;

            if (Direction == UnitDirection.non_base_to_base)
            {
                // For example, 2 per hour sent as code 2 becomes case 6, giving 2 / 3600 ≈
                // 0.000556 per second.
                if (i != 0)
                    i += 4;
            }

            switch (i)
            {
                case 0:
                    return Value;

                case 1:
                    return Value * min;

                case 2:
                    return Value * hour;

                case 3:
                    return Value * hour * 24;

                case 4:
                    // A year is taken as 365.2422 days, so 1 per second becomes about 31,556,926
                    // per year.
                    return Value * hour * 24 * 365.2422;

                case 5:
                    return Value / min;

                case 6:
                    return Value / hour;

                case 7:
                    return Value / hour / 24;

                case 8:
                    return Value / hour / 24 / 365.2422;

                // Unknown codes return the value unchanged.
                default:
                    return Value;
            }
        }
    }
}
