/*
 * Scales a volume between cubic metres, the unconverted base, and one of seven units chosen by a
 * short index, in either direction.
 */
using ContamBase;
using System;

namespace ContamBase.nsUnits
{
    public class VolumeConverter : UnitConverterBase
    {
        public static double UnitConvert(double Value, short Cnvrt, UnitDirection Direction)
        {
            // Adding 6 to the index selects the inverse factors, so one switch holds both
            // directions; m3 stays unshifted because it returns Value either way. Going from base,
            // ft3 multiplies 2 m³ to 70.6293334; going back, the 6 + ft3 case divides that result
            // to 2.
            int Cvt = Cnvrt;
            if ((Direction == UnitDirection.non_base_to_base) && (Cvt != (int)VolumeUnits.m3))
                Cvt += 6;
            switch (Cvt)
            {
                case (int)VolumeUnits.m3:
                    return Value;
                case (int)VolumeUnits.ft3:
                    return (Value * 35.3146667);//ft3 = m3 * (3.28084 ft/m)^3
                case (int)VolumeUnits.cm3:
                    return (Value * Math.Pow(1000, 2));//cm3 = m3 * (100 cm/m)^3
                case (int)VolumeUnits.in3:
                    return (Value * 61023.7440576);//in3 = m3 * (39.37 in/m)^3
                case (int)VolumeUnits.mm3:
                    return (Value * Math.Pow(1000, 3));//mm3 = m3 * (1000 mm/m)^3
                case (int)VolumeUnits.dm3:
                    return (Value * 1000.0);//dm3 = m3 * (10 dm/m)^3
                case (int)VolumeUnits.mu3:
                    return (Value * Math.Pow(1000, 6));//mμ3 = m3 * (10^6 μm/m)^3
                case 6 + (int)VolumeUnits.ft3:
                    return (Value / 35.3146667);//ft3 = m3 * (3.28084 ft/m)^3
                case 6 + (int)VolumeUnits.cm3:
                    return (Value * Math.Pow(m, -2));//cm3 = m3 * (100 cm/m)^3
                case 6 + (int)VolumeUnits.in3:
                    return (Value / 61023.7440576);//in3 = m3 * (39.37 in/m)^3
                case 6 + (int)VolumeUnits.mm3:
                    return (Value * Math.Pow(m, -3));//mm3 = m3 * (1000 mm/m)^3
                case 6 + (int)VolumeUnits.dm3:
                    return (Value * m);//dm3 = m3 * (10 dm/m)^3	
                case 6 + (int)VolumeUnits.mu3:
                    return (Value * Math.Pow(m, -6));//mμ3 = m3 * (10^6 μm/m)^3
                // An index that matches no case, in either direction, returns Value unconverted.
                default:
                    return Value;
            }
        }
    }
}
