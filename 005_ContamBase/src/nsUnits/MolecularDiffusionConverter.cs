namespace ContamBase.nsUnits
{
    /// <summary>
    /// Represents a conversion factory for molecular diffusion to a universal value 
    /// based on the conversion factors exported to each XML file.
    /// </summary>
    public class MolecularDiffusionConverter : UnitConverterBase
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
                case 0://m2/s :
                    return Value;

                case 1://ft2/s
                    return Value / 0.09290304;

                case 2://cm2/s :
                    return Value * 10000;

                case 3://ft2/h : 
                    return Value / 0.09290304 * hour;

                case 4:
                    return Value * 0.09290304;

                case 5:
                    return Value / 10000;

                case 6:
                    return Value / hour * 0.09290304;

                default:
                    return Value;
            }
        }
    }
}
