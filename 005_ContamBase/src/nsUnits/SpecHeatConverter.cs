namespace ContamBase.nsUnits
{
    /// <summary>
    /// Represents a conversion factory for specific heat to a universal value 
    /// based on the conversion factors exported to each XML file.
    /// </summary>
    public class SpecHeatConverter : UnitConverterBase
    {
        public static double UnitConvert(double Value, short Cnvrt, UnitDirection Direction)
        {
            int i = Cnvrt;

            if (Direction == UnitDirection.non_base_to_base)
            {
                if (i != 0)
                    i += 2;
            }

            switch (i)
            {
                case 0://:J/kgK
                    return Value;

                case 1://:BTU/lbF
                    return Value / 4186.8;

                case 2:	//:kJ/kgK
                    return Value * m;

                case 3://:BTU/lbF
                    return Value * 4186.8;

                case 4://:kJ/kgK
                    return Value * k;

                default:
                    return Value;
            }
        }
    }
}
