/*
 * Supplies display text for unit choices as one string array per kind of quantity. An entry's
 * position is the unit code stored with a value. For the converters in nsUnits, position N is the
 * unit that case N of UnitConvert handles. GetByType picks the array for a UnitTypes value. The
 * text uses HTML entities such as &sup2;, &micro; and &deg;, so it reads correctly only where HTML
 * is rendered. Each getter builds a new array on every call, so changing a returned array does not
 * affect later calls.
 */
using System;

namespace ContamBase.nsUnits
{
    /// <summary>
    /// Database of all units available to new projects, each type of unit has an array that defines the index corresponding to each unit.
    /// These indices are stored in the 'units=' attribute of the XML input object.  The value of units, combined with the type of units that
    /// the XML object uses (example: the 'minextemp' object uses temperature units), is also the index of the conversion factors that is 
    /// applied to each value (example: minextemp=8, type= TEMP index 8 corresponds to K, so the conversion for minextemp is based off a column
    /// of factors that apply to K).  If the default unit type is selected for each window, the fuction [row] on the 'convertH' object is the same
    /// value as the units=[val]in the DEFINE.XML file.
    /// </summary>
    public class UnitsStringsHTML
    {
        #region Unit String Arrays
        // Strings containing the text that is shown on each window on the controls
        public string[] TimeConstant
        {
            // Same order as TimeConstantConverter cases 0 to 4, so index 3 is per day.
            get { return new string[] {  "1/s", "1/min", "1/h", "1/dy", "1/yr" }; }
        }

        public string[] Speed
        {
            // Matches SpeedConverter cases 0 to 6. Index 0, m/s, is returned unchanged there.
            get { return new string[] { "m/s", "fpm", "cm/s", "mph", "m/h", "km/h", "knots" }; }
        }

        public string[] MolecularDiffusion
        {
            // Matches MolecularDiffusionConverter cases 0 to 3. Its shift of three maps each index
            // to the inverse case.
            get { return new string[] { "m&sup2;/s", "ft&sup2;/s", "cm&sup2;/s", "ft&sup2;/h" }; }
        }

        public string[] SpecificHeat
        {
            // Matches SpecHeatConverter. Index 2, kJ/kgK, scales by m going out and by k coming
            // back.
            get { return new string[] { "J/kgK", "Btu/lbF", "kJ/kgK" }; }
        }

        public string[] Length
        {
            // Area and Volume list their units in this same order, so one index picks matching
            // units: index 3 gives in, in² and in³.
            get { return new string[] { "m", "ft", "cm", "in", "mm", "dm", "&micro;m", }; }
        }

        public string[] Time
        {
            get { return new string[] { "s", "min", "h" }; }
        }

        public string[] Mass
        {
            // Matches MassConverter. Mass2 appends #, and Mass3 then adds Bq and pCi, so indices 0
            // to 2 mean the same unit in all three arrays.
            get { return new string[] { "kg", "lb", "g" }; }
        }

        public string[] Temperature
        {
            // Matches TemperatureConverter. For example, 300 K shown at index 2 becomes 26.85 °C
            // by subtracting 273.15.
            get { return new string[] { "K", "R", "&deg;C", "&deg;F" }; }
        }

        public string[] Pressure
        {
            // Matches PressureConverter cases 0 to 6. With non_base_to_base, index 4 becomes case
            // 10, so 1 atm reads back as 101325 Pa.
            get { return new string[] { "Pa", "in_H2O", "kPa", "in_Hg", "atm", "psi", "mm_Hg" }; }
        }

        public string[] Area
        {
            get { return new string[] { "m&sup2;", "ft&sup2;", "cm&sup2;", "in&sup2;", "mm&sup2;", "dm&sup2;", "&micro;m&sup2;" }; }
        }

        public string[] Volume
        {
            get { return new string[] { "m&sup3;", "ft&sup3;", "cm&sup3;", "in&sup3;", "mm&sup3;", "dm&sup3;", "&micro;m&sup3;" }; }
        }

        public string[] Flow
        {
            // Mixes mass flows with standard-volume flows. FlowPerArea keeps the same order
            // divided by area, so index 1 is scfm here and scfm/ft² there.
            get { return new string[] { "kg/s", "scfm", "sL/s", "sm&sup3;/s", "sm&sup3;/h", "lb/s", "sft&sup3;/h", "sL/min", "kg/h" }; }
        }

        public string[] FlowPerArea
        {
            get { return new string[] { "kg/s/m&sup2;", "scfm/ft&sup2;", "sL/s/m&sup2;", "sm&sup3;/s/m&sup2;", "sm&sup3;/h/m&sup2;", "lb/s/ft&sup2;", "sft&sup3;/h/ft&sup2;", "sL/min/m&sup2;", "kg/h/m&sup2;" }; }
        }

        public string[] Density
        {
            get { return new string[] { "kg/m&sup3;",  "lb/ft&sup3;", "g/cm&sup3;" }; }
        }

        public string[] ConSS
        {
            // Holds twelve rate units for each time base (second, minute, hour), then the three
            // count rates at 36 to 38. Index 14 is Bq/min, from 12 + 2.
            get { return new string[] { "kg/s", "lb/s", "Bq/s", "pCi/s", "g/s", "mg/s", "&micro;g/s", "ng/s", "m&sup3;/s", "L/s", "mL/s", "&micro;L/s", "kg/min", "lb/min", "Bq/min", "pCi/min", "g/min", "mg/min", "&micro;g/min", "ng/min", "m&sup3;/min", "L/min", "mL/min", "&micro;L/min", "kg/h", "lb/h", "Bq/h", "pCi/h", "g/h", "mg/h", "&micro;g/h", "ng/h", "m&sup3;/h", "L/h", "mL/h", "&micro;L/h", "#/s", "#/min", "#/h" }; }
        }

        public string[] DepFlow
        {
            // Same layout as ConSS without Bq and pCi, so each block holds ten entries and the
            // counts sit at 30 to 32. Index 13 is therefore mg/min here but lb/min in ConSS.
            get { return new string[] { "kg/s", "lb/s", "g/s", "mg/s", "&micro;g/s", "ng/s", "m&sup3;/s", "L/s", "mL/s", "&micro;L/s", "kg/min", "lb/min", "g/min", "mg/min", "&micro;g/min", "ng/min", "m&sup3;/min", "L/min", "mL/min", "&micro;L/min", "kg/h", "lb/h", "g/h", "mg/h", "&micro;g/h", "ng/h", "m&sup3;/h", "L/h", "mL/h", "&micro;L/h", "#/s", "#/min", "#/h" }; }
        }

        public string[] PressureDifference
        {
            // Matches PressureDiffConverter cases 0 and 1.
            get { return new string[] { "Pa", "in. H20" }; }
        }

        public string[] VolumeFlow
        {
            get { return new string[] { "m&sup3;/s", "cfm", "L/s", "L/min", "m&sup3;/h", "ft&sup3;/h" }; }
        }

        public string[] DuctLeakage
        {
            get { return new string[] { "L/s/m&sup2;", "cfm/100ft&sup2;" }; }
        }

        public string[] Leak3
        {
            get { return new string[] { "m&sup2;/m&sup2;", "in&sup2;/ft&sup2;", "cm&sup2;/m&sup2;" }; }
        }

        /// <summary>
        /// Leak2 is area per length, and Leak3 above is area per area. Both list their metric,
        /// inch-foot and centimetre forms in the same order.
        /// </summary>
        public string[] Leak2
        {
            get { return new string[] { "m&sup2;/m", "in&sup2;/ft", "cm&sup2;/m" }; }
        }

        public string[] Mass2
        {
            get { return new string[] { "kg", "lb", "g", "#" }; }
        }

        public string[] Mass3
        {
            // Matches Mass3Converter cases 0 to 5. The #, Bq and pCi entries need
            // Mass3Converter.SpeciesForConversion to be set.
            get { return new string[] { "kg", "lb", "g", "#", "Bq", "pCi" }; }
        }

        public string[] ConcentrationMP
        {
            // ConcentrationM with six count units appended at indices 36 to 41.
            get { return new string[] { "kg/kg", "ppm", "ppb", "kg/m&sup3;", "lb/lb", "lb/ft&sup3;", "g/kg", "g/m&sup3;", "g/lb", "g/ft&sup3;", "mg/kg", "mg/m&sup3;", "mg/lb", "mg/ft&sup3;", "&micro;g/kg", "&micro;g/m&sup3;", "&micro;g/lb", "&micro;g/ft&sup3;", "ng/kg", "ng/m&sup3;", "ng/lb", "ng/ft&sup3;", "m&sup3;/kg", "m&sup3;/m&sup3;", "ft&sup3;/lb", "ft&sup3;/ft&sup3;", "L/kg", "L/m&sup3;", "L/lb", "L/ft&sup3;", "mL/kg", "mL/m&sup3;", "mL/lb", "&micro;L/kg", "&micro;L/m&sup3;", "&micro;L/lb", "#/kg", "#/m&sup3;", "#/lb", "#/ft&sup3;", "#/L", "#/cm&sup3;" }; }
        }

        public string[] ConcentrationMDP
        {
            // ConcentrationMD followed by six count units, 46 entries in all. Indices 0 to 39 name
            // the same units in both arrays.
            get { return new string[] { "kg/kg", "ppm", "ppb", "Bq/kg", "Bq/m&sup3;", "pCi/lb", "pCi/L", "kg/m&sup3;", "lb/lb", "lb/ft&sup3;", "g/kg", "g/m&sup3;", "g/lb", "g/ft&sup3;", "mg/kg", "mg/m&sup3;", "mg/lb", "mg/ft&sup3;", "&micro;g/kg", "&micro;g/m&sup3;", "&micro;g/lb", "&micro;g/ft&sup3;", "ng/kg", "ng/m&sup3;", "ng/lb", "ng/ft&sup3;", "m&sup3;/kg", "m&sup3;/m&sup3;", "ft&sup3;/lb", "ft&sup3;/ft&sup3;", "L/kg", "L/m&sup3;", "L/lb", "L/ft&sup3;", "mL/kg", "mL/m&sup3;", "mL/lb", "&micro;L/kg", "&micro;L/m&sup3;", "&micro;L/lb", "#/kg", "#/m&sup3;", "#/lb", "#/ft&sup3;", "#/L", "#/cm&sup3;" }; }
        }

        public string[] ConcentrationMD
        {
            // Has 40 entries: ppm and ppb at 1 and 2, Bq and pCi units at 3 to 6, then mass and
            // volume ratios.
            get { return new string[] { "kg/kg", "ppm", "ppb", "Bq/kg", "Bq/m&sup3;", "pCi/lb", "pCi/L", "kg/m&sup3;", "lb/lb", "lb/ft&sup3;", "g/kg", "g/m&sup3;", "g/lb", "g/ft&sup3;", "mg/kg", "mg/m&sup3;", "mg/lb", "mg/ft&sup3;", "&micro;g/kg", "&micro;g/m&sup3;", "&micro;g/lb", "&micro;g/ft&sup3;", "ng/kg", "ng/m&sup3;", "ng/lb", "ng/ft&sup3;", "m&sup3;/kg", "m&sup3;/m&sup3;", "ft&sup3;/lb", "ft&sup3;/ft&sup3;", "L/kg", "L/m&sup3;", "L/lb", "L/ft&sup3;", "mL/kg", "mL/m&sup3;", "mL/lb", "&micro;L/kg", "&micro;L/m&sup3;", "&micro;L/lb" }; }
        }

        public string[] ConcentrationM
        {
            // ConcentrationMD without its four Bq and pCi entries, so from index 3 on, positions
            // are four lower. For example, kg/m³ is 3 here but 7 in ConcentrationMD.
            get { return new string[] { "kg/kg", "ppm", "ppb", "kg/m&sup3;", "lb/lb", "lb/ft&sup3;", "g/kg", "g/m&sup3;", "g/lb", "g/ft&sup3;", "mg/kg", "mg/m&sup3;", "mg/lb", "mg/ft&sup3;", "&micro;g/kg", "&micro;g/m&sup3;", "&micro;g/lb", "&micro;g/ft&sup3;", "ng/kg", "ng/m&sup3;", "ng/lb", "ng/ft&sup3;", "m&sup3;/kg", "m&sup3;/m&sup3;", "ft&sup3;/lb", "ft&sup3;/ft&sup3;", "L/kg", "L/m&sup3;", "L/lb", "L/ft&sup3;", "mL/kg", "mL/m&sup3;", "mL/lb", "&micro;L/kg", "&micro;L/m&sup3;", "&micro;L/lb" }; }
        }

        public string[] ConcentrationP
        {
            // Mass ratios and counts only, with no ppm, ppb or volume ratios. The counts sit at 20
            // to 25.
            get { return new string[] { "kg/kg", "kg/m&sup3;", "lb/lb", "lb/ft&sup3;", "g/kg", "g/m&sup3;", "g/lb", "g/ft&sup3;", "mg/kg", "mg/m&sup3;", "mg/lb", "mg/ft&sup3;", "&micro;g/kg", "&micro;g/m&sup3;", "&micro;g/lb", "&micro;g/ft&sup3;", "ng/kg", "ng/m&sup3;", "ng/lb", "ng/ft&sup3;", "#/kg", "#/m&sup3;", "#/lb", "#/ft&sup3;", "#/L", "#/cm&sup3;" }; }
        }

        public string[] ConcentrationN
        {
            // ConcentrationP without the counts, so its 20 entries keep the same indices as in
            // ConcentrationP.
            get { return new string[] { "kg/kg", "kg/m&sup3;", "lb/lb", "lb/ft&sup3;", "g/kg", "g/m&sup3;", "g/lb", "g/ft&sup3;", "mg/kg", "mg/m&sup3;", "mg/lb", "mg/ft&sup3;", "&micro;g/kg", "&micro;g/m&sup3;", "&micro;g/lb", "&micro;g/ft&sup3;", "ng/kg", "ng/m&sup3;", "ng/lb", "ng/ft&sup3;" }; }
        }

        public string[] Energy
        {
            get { return new string[] { "W", "BTU" }; }
        }

        public string[] HeatGains
        {
            get { return new string[] { "W/m&sup2;", "BTU/h/ft&sup2;", "W/ft&sup2;", "kJ/h∙m&sup2;" }; }
        }

        public string[] ConcSurf
        {
            // Grouped by area: five per square metre, five per square centimetre, then two each
            // per square foot and per square inch. The # entries sit at 4, 9, 11 and 13.
            get { return new string[] { "kg/m&sup2;", "g/m&sup2;", "mg/m&sup2;", "&micro;g/m&sup2;", "#/m&sup2;", "kg/cm&sup2;", "g/cm&sup2;", "mg/cm&sup2;", "&micro;g/cm&sup2;", "#/cm&sup2;", "lb/ft&sup2;", "#/ft&sup2;", "lb/in&sup2;", "#/in&sup2;" }; }
        }
        #endregion

        /// <summary>
        /// Each case calls a getter, so the caller gets a fresh array. Unitless and any UnitTypes
        /// value not listed return null, so a null check is needed before indexing the result.
        /// </summary>
        public string[] GetByType(UnitTypes UnitType)
        {
            switch (UnitType)
            {
                case(UnitTypes.Area):
                    return Area;
                case (UnitTypes.Concentration_M):
                    return ConcentrationM;
                case (UnitTypes.Concentration_MD):
                    return ConcentrationMD;
                case (UnitTypes.Concentration_MDP):
                    return ConcentrationMDP;
                case (UnitTypes.Concentration_MP):
                    return ConcentrationMP;
                case (UnitTypes.Concentration_N):
                    return ConcentrationN;
                case (UnitTypes.Concentration_P):
                    return ConcentrationP;
                case (UnitTypes.ConcSS):
                    return ConSS;
                case (UnitTypes.Density):
                    return Density;
                case (UnitTypes.DepFlow):
                    return DepFlow;
                case (UnitTypes.Duct_Leak):
                    return DuctLeakage;
                case (UnitTypes.Energy):
                    return Energy;
                case (UnitTypes.Flow):
                    return Flow;
                case (UnitTypes.FlowPerArea):
                    return FlowPerArea;
                case (UnitTypes.HeatGains):
                    return HeatGains;
                case (UnitTypes.Leak2):
                    return Leak2;
                case (UnitTypes.Leak3):
                    return Leak3;
                case (UnitTypes.Length):
                    return Length;
                case (UnitTypes.Mass):
                    return Mass;
                case (UnitTypes.Mass2):
                    return Mass2;
                case (UnitTypes.Mass3):
                    return Mass3;
                case (UnitTypes.Mol_Diff):
                    return MolecularDiffusion;
                case (UnitTypes.Pressure):
                    return Pressure;
                case (UnitTypes.Pressure_Diff):
                    return PressureDifference;
                case (UnitTypes.Spec_Heat):
                    return SpecificHeat;
                case (UnitTypes.Speed):
                    return Speed;
                case (UnitTypes.Temperature):
                    return Temperature;
                case (UnitTypes.Time):
                    return Time;
                case (UnitTypes.Time_Constant):
                    return TimeConstant;
                case (UnitTypes.Vol_Flow):
                    return VolumeFlow;
                case (UnitTypes.Volume):
                    return Volume;
                case (UnitTypes.Concn_Surf):
                    return ConcSurf;
                case (UnitTypes.Unitless):
                default:
                    return null;
            }
        }
    }
}
