using System;
namespace ContamBase.nsUnits
{
    /// <summary>
    /// Represents a conversion factory for temperature to a universal value 
    /// based on the conversion factors exported to each XML file.
    /// </summary>
    public class TemperatureConverter : UnitConverterBase
    {
        public static double UnitConvert(double Value, short Cnvrt, UnitDirection Direction)
        {
            int i = Cnvrt;

            if (Direction == UnitDirection.non_base_to_base)
            {
                if (i != 0)
                    i += 3;
            }

            switch (i)
            {
                case 0://none:
                    return Value;////K

                case 1://R
                    return Value * 1.8;

                case 2://C
                    Value -= 273.15;
                    if (Math.Abs(Value) < .00001) return 0; else return Value;

                case 3://F
                    Value = (Value - 273.15) * 1.8 + 32.0;
                    if (Math.Abs(Value) < .00002) return 0; else return Value;

                case 4:
                    return Value / 1.8;

                case 5:
                    return Value + 273.15;

                case 6:
                    return (Value - 32.0) / 1.8 + 273.15;

                default:
                    return Value;
            }
        }
    }
}
