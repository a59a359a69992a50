/*
 * Converts a volume flow value between a base unit and other units chosen by a numeric code.
 */
using System;

namespace ContamBase.nsUnits
{
    public class VolumeFlowConverter : UnitConverterBase
    {
        private const double _mltK = 1.0 / k;
  
        public static double UnitConvert(double Value, Int16 Cnvrt, UnitDirection Direction)
        {
            // Toward the base, a nonzero code is shifted by 5, so code 1 uses case 6 and divides
            // by 2118.88, undoing case 1.
            switch (Direction == UnitDirection.non_base_to_base && Cnvrt != 0 ? Cnvrt + 5 : Cnvrt)
            {
                case 0: break;
                case 1: return Value * 2118.88;
                case 2: return Value * 1000.0;
                case 3: return Value * 60000.0;
                case 4: return Value * 3600.0;
                case 5: return Value * 60 * 2118.88;
                case 6: return Value / 2118.88;
                case 7: return Value * _mltK;
                case 8: return Value / 60000;
                case 9: return Value / 3600.0;
                case 10: return Value / 60 / 2118.88;
            }
            // Code 0, or any code without a case, returns the value unchanged.
            return Value;
        }

    }
    
}
