/*
 * Converts values between the program's internal base units and a unit chosen by a short index,
 * and renders them as text. Each conversion method switches on UnitTypes and forwards to a
 * per-quantity static converter with the index and a direction: the forward methods use
 * base_to_non_base and the Back methods use non_base_to_base. Concentration, Mass2, Mass3 and
 * ConcSS conversions go only through the Concen variants, which first store the given species in
 * ConcentrationConverter.SpeciesForConversion, a static member shared by all callers. The Display
 * methods convert, optionally take the absolute value, format through DisplayFormat and, in the
 * WithUnits forms, append the label that UnitsString finds at the same index.
 */
using ContamBase.nsElements;
using System;
using System.Linq;

namespace ContamBase.nsUnits
{
    /// <summary>
    /// Only static members; instances carry no state.
    /// </summary>
    public class UnitUtilities
    {
        #region Converstion Utilities
        /// <summary>
        /// Builds a composite format string for argument slot Index: "g6" when Value is strictly
        /// between 1000 and 100000, otherwise "g4". Five-digit magnitudes thus keep fixed notation.
        /// DisplayFormat(0, 12345.678) gives "{0:g6}", which formats as "12345.7", while 123456
        /// gets "{0:g4}" and prints as "1.235e+05". The bounds are exclusive and signed, so exactly
        /// 1000 and every negative value fall to g4.
        /// </summary>
        public static string DisplayFormat(int Index, double Value)
        {
            string a;
            if (Value > 1000 && Value < 100000)
                a = "6";
            else
                a = "4";
            // Index only sets the placeholder number, and every caller in this class passes 0 to
            // match the single argument it gives string.Format.
            return "{" + Index.ToString() + ":g" + a + "}";
        }
        /// <summary>
        /// converts the input value from a unit base to a unit specified by the int parameter lpOptions.Units,
        /// for all our unit types except for Mass_Concentration
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="Ut"></param>
        /// <param name="Units"></param>
        /// <returns></returns>
        public static double UnitConvert(double Value, UnitTypes Ut, short Units)
        {
            // Each case forwards Value and the index to one converter in the base-to-display
            // direction. For Volume, an index that VolumeConverter does not recognise comes back
            // unchanged.
            switch (Ut)
            {
                case UnitTypes.Area:
                    return AreaConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Density:
                    return DensityConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Duct_Leak:
                    return DuctLeakConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Flow:
                    return FlowConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Leak2:
                    return Leak2Converter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Leak3:
                    return Leak3Converter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Length:
                    return LengthConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Mass:
                    return MassConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Mol_Diff:
                    return MolecularDiffusionConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Pressure:
                    return PressureConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Pressure_Diff:
                    return PressureDiffConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Spec_Heat:
                    return SpecHeatConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Speed:
                    return SpeedConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Temperature:
                    return TemperatureConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Time:
                    return DurationConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Time_Constant:
                    return TimeConstantConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Vol_Flow:
                    return VolumeFlowConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Volume:
                    return VolumeConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.ConcSS:
                case UnitTypes.Mass2:
                case UnitTypes.Mass3:
                case UnitTypes.Concentration_MP:
                case UnitTypes.Concentration_MDP:
                case UnitTypes.Concentration_MD:
                case UnitTypes.Concentration_M:
                case UnitTypes.Concentration_P:
                case UnitTypes.Concentration_N:
                    // These types are dispatched only by UnitConvertConcen. Here they raise a
                    // plain Exception instead of passing the value through unconverted.
                    throw new Exception("Cannot convert this type with this function.");
                default:
                    // Types with no case, such as Energy, FlowPerArea, HeatGains and Concn_Surf,
                    // return Value as given whatever Units says. UnitsString may still attach the
                    // label found at that index.
                    return Value;
            }
        }
        /// <summary>
        /// Handles everything UnitConvert handles with identical cases, plus the concentration,
        /// Mass2, Mass3 and ConcSS types that UnitConvert rejects. The species is stored before the
        /// switch for every type, so any converter reached below can read it from the shared static
        /// member.
        /// </summary>
        public static double UnitConvertConcen(double Value, UnitTypes Ut, short Units, ISpecies Spcs)
        {
            ConcentrationConverter.SpeciesForConversion = Spcs;
            switch (Ut)
            {
                case UnitTypes.Area:
                    return AreaConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Density:
                    return DensityConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Duct_Leak:
                    return DuctLeakConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Flow:
                    return FlowConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Leak2:
                    return Leak2Converter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Leak3:
                    return Leak3Converter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Length:
                    return LengthConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Mass:
                    return MassConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Mol_Diff:
                    return MolecularDiffusionConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Pressure:
                    return PressureConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Pressure_Diff:
                    return PressureDiffConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Spec_Heat:
                    return SpecHeatConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Speed:
                    return SpeedConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Temperature:
                    return TemperatureConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Time:
                    return DurationConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Time_Constant:
                    return TimeConstantConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Vol_Flow:
                    return VolumeFlowConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Volume:
                    return VolumeConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                // Each concentration family has its own converter entry point, matching label
                // lists whose indices do not line up: index 3 is kg/m³ for M but Bq/kg for MD.
                case UnitTypes.Concentration_M:
                    return ConcentrationConverter.Unit_Convert_M(Value, Units, UnitDirection.base_to_non_base);
                // MD and MDP share one routine, since their label lists differ only by the count
                // entries appended to MDP and agree on indices 0–39.
                case UnitTypes.Concentration_MD:
                    return ConcentrationConverter.UnitConvert_All(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Concentration_MDP:
                    return ConcentrationConverter.UnitConvert_All(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Concentration_MP:
                    return ConcentrationConverter.Unit_Convert_MP(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Concentration_N:
                    return ConcentrationConverter.Unit_Convert_N(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Concentration_P:
                    return ConcentrationConverter.Unit_Convert_P(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Mass2:
                    return Mass2Converter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.Mass3:
                    return Mass3Converter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                case UnitTypes.ConcSS:
                    return ConSSConverter.UnitConvert(Value, Units, UnitDirection.base_to_non_base);
                default:
                    return Value;
            }
        }
        /// <summary>
        /// converts the float parameter value from a specified unit Units to internal unit, using the
        /// the enum UnitTypes, for all unit types except for UnitTypes.Mass_Concentration.
        /// </summary>
        /// <param name="Value"></param>
        /// <param name="Ut"></param>
        /// <param name="Units"></param>
        /// <returns></returns>
        public static double UnitConvertBack(double Value, UnitTypes Ut, short Units)
        {
            // Mirrors UnitConvert with every call in the non_base_to_base direction. For Volume
            // index 1 the round trip holds: 2 m³ becomes 70.6293334 ft³, and dividing by the same
            // factor gives back 2.
            switch (Ut)
            {
                case UnitTypes.Area:
                    return AreaConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Density:
                    return DensityConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Duct_Leak:
                    return DuctLeakConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Flow:
                    return FlowConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Leak2:
                    return Leak2Converter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Leak3:
                    return Leak3Converter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Length:
                    return LengthConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Mass:
                    return MassConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Mol_Diff:
                    return MolecularDiffusionConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Pressure:
                    return PressureConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Pressure_Diff:
                    return PressureDiffConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Spec_Heat:
                    return SpecHeatConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Speed:
                    return SpeedConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Temperature:
                    return TemperatureConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Time:
                    return DurationConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Time_Constant:
                    return TimeConstantConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Vol_Flow:
                    return VolumeFlowConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Volume:
                    return VolumeConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.ConcSS:
                case UnitTypes.Mass2:
                case UnitTypes.Mass3:
                case UnitTypes.Concentration_MP:
                case UnitTypes.Concentration_MDP:
                case UnitTypes.Concentration_MD:
                case UnitTypes.Concentration_M:
                case UnitTypes.Concentration_P:
                case UnitTypes.Concentration_N:
                    // Rejects the same set as UnitConvert; UnitConvertConcenBack handles these
                    // types.
                    throw new Exception("Cannot convert this type with this function.");
                default:
                    return Value;
            }
        }
        /// <summary>
        /// Inverse of UnitConvertConcen with the same species handling. Passing the type, index and
        /// species used for display returns the value to base units on the same basis it was shown
        /// with.
        /// </summary>
        public static double UnitConvertConcenBack(double Value, UnitTypes Ut, short Units, ISpecies Spcs)
        {
            ConcentrationConverter.SpeciesForConversion = Spcs;
            switch (Ut)
            {
                case UnitTypes.Area:
                    return AreaConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Density:
                    return DensityConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Duct_Leak:
                    return DuctLeakConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Flow:
                    return FlowConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Leak2:
                    return Leak2Converter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Leak3:
                    return Leak3Converter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Length:
                    return LengthConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Mass:
                    return MassConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Mol_Diff:
                    return MolecularDiffusionConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Pressure:
                    return PressureConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Pressure_Diff:
                    return PressureDiffConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Spec_Heat:
                    return SpecHeatConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Speed:
                    return SpeedConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Temperature:
                    return TemperatureConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Time:
                    return DurationConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Time_Constant:
                    return TimeConstantConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Vol_Flow:
                    return VolumeFlowConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Volume:
                    return VolumeConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Concentration_M:
                    return ConcentrationConverter.Unit_Convert_M(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Concentration_MD:
                    return ConcentrationConverter.UnitConvert_All(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Concentration_MDP:
                    return ConcentrationConverter.UnitConvert_All(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Concentration_MP:
                    return ConcentrationConverter.Unit_Convert_MP(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Concentration_N:
                    return ConcentrationConverter.Unit_Convert_N(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Concentration_P:
                    return ConcentrationConverter.Unit_Convert_P(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Mass2:
                    return Mass2Converter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.Mass3:
                    return Mass3Converter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                case UnitTypes.ConcSS:
                    return ConSSConverter.UnitConvert(Value, Units, UnitDirection.non_base_to_base);
                default:
                    return Value;
            }
        }
        #endregion

        #region Strings
        /// <summary>
        /// Converts, lets DisplayFormat choose precision from the converted value rather than the
        /// base value, and appends the label in parentheses. Value 2 for Volume with Units 1
        /// becomes 70.6293334, then "70.63 (ft³)". Concentration types throw through UnitConvert
        /// here. string.Format uses the current culture, so the decimal separator follows the
        /// machine's settings.
        /// </summary>
        public static string DisplayStringWithUnits(double Value, UnitTypes Ut, short Units)
        {
            double ConvertVal = UnitConvert(Value, Ut, Units);
            return (string.Format(DisplayFormat(0, ConvertVal), ConvertVal) + string.Format(" ({0})", UnitsString(Ut, Units)));
        }
        //need species for ms/m3/kppb unit cases
        public static string DisplayConcentrationStringWithUnits(double Value, UnitTypes Ut, short Units, ISpecies Spcs)
        {
            double ConvertVal = UnitConvertConcen(Value, Ut, Units, Spcs);
            return (string.Format(DisplayFormat(0, ConvertVal), ConvertVal) + string.Format(" ({0})", UnitsString(Ut, Units)));
        }
        /// <summary>
        /// Same as DisplayStringWithUnits without the label, so no label lookup can fail on the
        /// index.
        /// </summary>
        public static string DisplayString(double Value, UnitTypes Ut, short Units)
        {
            double ConvertVal = UnitConvert(Value, Ut, Units);
            return string.Format(DisplayFormat(0, ConvertVal), ConvertVal);
        }
        /// <summary>
        /// Routes through UnitConvertConcen, so concentration types work here and the species is
        /// stored in the shared member before conversion.
        /// </summary>
        public static string DisplayConcentrationString(double Value, UnitTypes Ut, short Units, ISpecies Spcs)
        {
            double ConvertVal = UnitConvertConcen(Value, Ut, Units, Spcs);
            return string.Format(DisplayFormat(0, ConvertVal), ConvertVal);
        }
        /// <summary>
        /// Takes the magnitude after conversion, so the sign is gone before DisplayFormat picks
        /// precision. -54321 shows as "54321" under g6, whereas DisplayString picks g4 for the
        /// negative value and prints "-5.432e+04".
        /// </summary>
        public static string DisplayAbsoluteString(double Value, UnitTypes Ut, short Units)
        {
            double ConvertVal = Math.Abs(UnitConvert(Value, Ut, Units));
            return string.Format(DisplayFormat(0, ConvertVal), ConvertVal);
        }
        public static string DisplayAbsoluteConcentrationString(double Value, UnitTypes Ut, short Units, ISpecies Spcs)
        {
            double ConvertVal = Math.Abs(UnitConvertConcen(Value, Ut, Units, Spcs));
            return string.Format(DisplayFormat(0, ConvertVal), ConvertVal);
        }
        /// <summary>
        /// Combines the absolute-value rule with the label. The label still comes from Units alone,
        /// so it matches the converted unit, not the sign.
        /// </summary>
        public static string DisplayAbsoluteStringWithUnits(double Value, UnitTypes Ut, short Units)
        {
            double ConvertVal = Math.Abs(UnitConvert(Value, Ut, Units));
            return (string.Format(DisplayFormat(0, ConvertVal), ConvertVal) + string.Format(" ({0})", UnitsString(Ut, Units)));
        }
        public static string DisplayAbsoluteConcentrationStringWithUnits(double Value, UnitTypes Ut, short Units, ISpecies Spcs)
        {
            double ConvertVal = Math.Abs(UnitConvertConcen(Value, Ut, Units, Spcs));
            return (string.Format(DisplayFormat(0, ConvertVal), ConvertVal) + string.Format(" ({0})", UnitsString(Ut, Units)));
        }
        /// <summary>
        /// Returns the label at position Units in the list for Ut, building a new UnitStrings and
        /// array on each call. An index below zero or past the end of the list throws
        /// IndexOutOfRangeException. Types with no case, Concn_Surf among them, return an empty
        /// string, and the WithUnits methods then append " ()".
        /// </summary>
        public static string UnitsString(UnitTypes Ut, short Units)
        {
            UnitStrings unt = new UnitStrings();
            switch (Ut)
            {
                case UnitTypes.Area:
                    return unt.Area[Units];
                case UnitTypes.Concentration_M:
                    return unt.ConcentrationM[Units];
                case UnitTypes.Concentration_MD:
                    return unt.ConcentrationMD[Units];
                case UnitTypes.Concentration_MP:
                    return unt.ConcentrationMP[Units];
                case UnitTypes.Concentration_MDP:
                    return unt.ConcentrationMDP[Units];
                case UnitTypes.Concentration_P:
                    return unt.ConcentrationP[Units];
                case UnitTypes.Concentration_N:
                    return unt.ConcentrationN[Units];
                case UnitTypes.ConcSS:
                    return unt.ConSS[Units];
                case UnitTypes.Density:
                    return unt.Density[Units];
                case UnitTypes.Duct_Leak:
                    return unt.DuctLeakage[Units];
                case UnitTypes.Energy:
                    return unt.Energy[Units];
                case UnitTypes.Flow:
                    return unt.Flow[Units];
                case UnitTypes.FlowPerArea:
                    return unt.FlowPerArea[Units];
                case UnitTypes.Leak2:
                    return unt.Leak2[Units];
                case UnitTypes.Leak3:
                    return unt.Leak3[Units];
                case UnitTypes.Length:
                    return unt.Length[Units];
                case UnitTypes.Mass:
                    return unt.Mass[Units];
                case UnitTypes.Mass2:
                    return unt.Mass2[Units];
                case UnitTypes.Mass3:
                    return unt.Mass3[Units];
                case UnitTypes.Mol_Diff:
                    return unt.MolecularDiffusion[Units];
                case UnitTypes.Pressure:
                    return unt.Pressure[Units];
                case UnitTypes.Pressure_Diff:
                    return unt.PressureDifference[Units];
                case UnitTypes.Spec_Heat:
                    return unt.SpecificHeat[Units];
                case UnitTypes.Speed:
                    return unt.Speed[Units];
                case UnitTypes.Temperature:
                    return unt.Temperature[Units];
                case UnitTypes.Time:
                    return unt.Time[Units];
                case UnitTypes.Time_Constant:
                    return unt.TimeConstant[Units];
                case UnitTypes.Vol_Flow:
                    return unt.VolumeFlow[Units];
                case UnitTypes.Volume:
                    return unt.Volume[Units];
                default:
                    return "";
            }
        }
        #endregion

        #region Utility Functions
        /// <summary>
        /// True for ConcSS and for any UnitTypes member whose underlying value lies between
        /// Concentration_P and Concentration_MDP inclusive. The result therefore depends on the
        /// declaration order of UnitTypes: reordering members or inserting new ones inside that
        /// span changes which types count.
        /// </summary>
        public static bool IsConcenUnitType(UnitTypes Ut)
        {
            if (Ut == UnitTypes.ConcSS || (Ut >= UnitTypes.Concentration_P && Ut <= UnitTypes.Concentration_MDP))
                return true;
            else
                return false;
        }
        /// <summary>
        /// Returns true when the two values differ by more than err times the magnitude of their
        /// sum, i.e. when they are not equal within a relative tolerance. With err 0.001, 100 and
        /// 101 differ by 1 against a limit of 0.201, giving true; with err 0.01 the limit is 2.01
        /// and the result is false.
        /// </summary>
        public static bool value_cmp(double v1, double v2, double err)
        {
            // Two zeros give false because 0 > 0 fails. Opposite non-zero values with a finite err
            // give true because the limit is 0. A NaN on either side gives false because the
            // comparison is false.
            if (Math.Abs(v1- v2) > (err * Math.Abs(v1+v2)))
                return true;
            else
                return false;
        }
        #endregion
    };
}
