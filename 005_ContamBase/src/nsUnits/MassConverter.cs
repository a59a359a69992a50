namespace ContamBase.nsUnits
{
    /// <summary>
    /// Represents a conversion factory for mass to a universal value 
    /// based on the conversion factors exported to each XML file.
    /// </summary>
    public class MassConverter : UnitConverterBase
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
                case 0: //none:
                    return Value;

                case 1:
                    return Value / 0.45359237;		//:lb :

                case 2:
                    return Value * k;			//:g :

                case 3:
                    return Value * 0.45359237;		//:lb :

                case 4:
                    return Value * m;			//:g :

                default:
                    return Value;
            }
        }
    }
}
