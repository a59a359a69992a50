namespace ContamBase.nsUnits
{
    /// <summary>
    /// Represents a conversion factory for pressure to a universal value 
    /// based on the conversion factors exported to each XML file.
    /// </summary>
    public class PressureDiffConverter : UnitConverterBase
    {
        public static double UnitConvert(double Value, short Cnvrt, UnitDirection Direction)
        {
            int i = Cnvrt;

            if (Direction == UnitDirection.non_base_to_base)
            {
                if (i != 0)
                    i += 1;
            }

            switch (i)
            {
                case 0: //none:
                    return Value;

                case 1: //inWG:
                    return Value / 248.84;

                case 2: //Pa:
                    return Value * 248.84;

                default:
                    return Value;
            }
        }
    }
}
