/*
 * Supplies the display label for each unit choice as one string array per kind of quantity, and
 * maps a UnitTypes value to its array. A label's position in its array is the short unit index
 * that UnitUtilities passes to the converters and to UnitsString. Callers therefore depend on the
 * order of the entries, not only on their text. Each getter builds a new array on every call, so a
 * caller can keep or change the result without affecting the lists read elsewhere.
 */
namespace ContamBase.nsUnits
{
    /// <summary>
    /// Holds no fields, so every instance returns the same lists. Creating one per lookup, as
    /// UnitsString does, costs only the array that the chosen getter builds.
    /// </summary>
    public class UnitStrings
    {
        /// <summary>
        /// Reciprocal-time labels run from per second to per year, and a label's position is the
        /// index passed as Units for UnitTypes.Time_Constant.
        /// </summary>
        public string[] TimeConstant
        {
            get
            {
                return new string[] { "1/s", "1/min", "1/h", "1/dy", "1/yr" };
            }
        }
        public string[] Speed
        {
            get
            {
                return new string[] { "m/s", "fpm", "cm/s", "mph", "m/h", "km/h", "knots" };
            }
        }
        public string[] MolecularDiffusion
        {
            get
            {
                return new string[] { "m²/s", "ft²/s", "cm²/s", "ft²/h" };
            }
        }
        public string[] SpecificHeat
        {
            get
            {
                return new string[] { "J/kgK", "Btu/lbF", "kJ/kgK" };
            }
        }
        /// <summary>
        /// Length, Area and Volume share one order: metre, foot, centimetre, inch, millimetre,
        /// decimetre, micrometre. One index therefore picks the matching unit in all three lists,
        /// and for Volume this is also the order of the cases in VolumeConverter.
        /// </summary>
        public string[] Length
        {
            get
            {
                return new string[] { "m", "ft", "cm", "in", "mm", "dm", "µm" };
            }
        }
        public string[] Time
        {
            get
            {
                return new string[] { "s", "min", "h" };
            }
        }
        public string[] Mass
        {
            get
            {
                return new string[] { "kg", "lb", "g" };
            }
        }
        public string[] Temperature
        {
            get
            {
                return new string[] { "K", "°R", "°C", "°F" };
            }
        }
        public string[] Pressure
        {
            get
            {
                return new string[] { "Pa", "in_H2O", "kPa", "in_Hg", "atm", "psi", "mm_Hg" };
            }
        }
        public string[] Area
        {
            get
            {
                return new string[] { "m²", "ft²", "cm²", "in²", "mm²", "dm²", "µm²" };
            }
        }
        public string[] Volume
        {
            get
            {
                return new string[] { "m³", "ft³", "cm³", "in³", "mm³", "dm³", "µm³" };
            }
        }
        /// <summary>
        /// Flow and FlowPerArea are parallel, each with nine entries: entry i of FlowPerArea is
        /// entry i of Flow per unit area. For example, index 1 is "scfm" here and "scfm/ft²" there.
        /// </summary>
        public string[] Flow
        {
            get
            {
                return new string[] { "kg/s", "scfm", "sL/s", "sm³/s", "sm³/h", "lb/s", "sft³/h", "sL/min", "kg/h" };
            }
        }
        public string[] FlowPerArea
        {
            get
            {
                return new string[] { "kg/s/m²", "scfm/ft²", "sL/s/m²", "sm³/s/m²", "sm³/h/m²", "lb/s/ft²", "sft³/h/ft²", "sL/min/m²", "kg/h/m²" };
            }
        }
        public string[] Density
        {
            get
            {
                return new string[] { "kg/m³", "lb/ft³", "g/cm³" };
            }
        }
        /// <summary>
        /// Three blocks of twelve rates come first: per second at 0–11, per minute at 12–23 and per
        /// hour at 24–35, each block in the same unit order. Three count rates follow at 36–38, so
        /// index 14, for example, is "Bq/min".
        /// </summary>
        public string[] ConSS
        {
            get
            {
                return new string[] {
                    "kg/s", "lb/s", "Bq/s", "pCi/s", "g/s", "mg/s", "μg/s", "ng/s", "m³/s", "L/s", "mL/s", "μL/s",
                    "kg/min", "lb/min", "Bq/min", "pCi/min", "g/min", "mg/min", "μg/min", "ng/min", "m³/min", "L/min", "mL/min", "μL/min",
                    "kg/h", "lb/h", "Bq/h", "pCi/h", "g/h", "mg/h", "μg/h", "ng/h", "m³/h", "L/h", "mL/h", "μL/h", "#/s", "#/min", "#/h" };
            }
        }
        /// <summary>
        /// Same block layout as ConSS but without the Bq and pCi entries, so each block holds ten
        /// units: per second 0–9, per minute 10–19, per hour 20–29, counts 30–32. The same index
        /// can name different units in the two lists: 14 is "μg/min" here but "Bq/min" in ConSS.
        /// </summary>
        public string[] DepFlow
        {
            get
            {
                return new string[] {
                    "kg/s", "lb/s", "g/s", "mg/s", "μg/s", "ng/s", "m³/s", "L/s", "mL/s", "μL/s",
                    "kg/min", "lb/min", "g/min", "mg/min", "μg/min", "ng/min", "m³/min", "L/min", "mL/min", "μL/min",
                    "kg/h", "lb/h", "g/h", "mg/h", "μg/h", "ng/h", "m³/h", "L/h", "mL/h", "μL/h", "#/s", "#/min", "#/h" };
            }
        }
        public string[] PressureDifference
        {
            get
            {
                return new string[] { "Pa", "in. H20" };
            }
        }
        public string[] VolumeFlow
        {
            get
            {
                return new string[] { "m³/s", "cfm", "L/s", "L/min", "m³/h", "ft³/h" };
            }
        }
        public string[] DuctLeakage
        {
            get
            {
                return new string[] { "L/s/m²", "cfm/100ft²" };
            }
        }
        /// <summary>
        /// Leak3 is area per area and Leak2 is area per length, and both keep the same three-entry
        /// order: metric, inch-based, centimetre-based.
        /// </summary>
        public string[] Leak3
        {
            get
            {
                return new string[] { "m²/m²", "in²/ft²", "cm²/m²" };
            }
        }
        public string[] Leak2
        {
            get
            {
                return new string[] { "m²/m", "in²/ft", "cm²/m" };
            }
        }
        /// <summary>
        /// Mass2 and Mass3 extend Mass only at the end: Mass2 adds a count at index 3, and Mass3
        /// adds Bq and pCi after it. Indices 0–2 therefore mean kg, lb and g in all three lists.
        /// </summary>
        public string[] Mass2
        {
            get
            {
                return new string[] { "kg", "lb", "g", "#" };
            }
        }
        public string[] Mass3
        {
            get
            {
                return new string[] { "kg", "lb", "g", "#", "Bq", "pCi" };
            }
        }
        /// <summary>
        /// ConcentrationMP is ConcentrationM with six count-based entries appended at indices
        /// 36–41, so indices 0–35 agree between the two lists.
        /// </summary>
        public string[] ConcentrationMP
        {
            get
            {
                return new string[] {
                    "kg/kg", "ppm", "ppb", "kg/m³", "lb/lb", "lb/ft³", "g/kg", "g/m³", "g/lb", "g/ft³", "mg/kg", "mg/m³", "mg/lb", "mg/ft³", "μg/kg", "μg/m³", "μg/lb",
                    "μg/ft³", "ng/kg", "ng/m³", "ng/lb", "ng/ft³", "m³/kg", "m³/m³", "ft³/lb", "ft³/ft³", "L/kg", "L/m³", "L/lb", "L/ft³", "mL/kg", "mL/m³", "mL/lb",
                    "μL/kg", "μL/m³", "μL/lb", "#/kg", "#/m³", "#/lb", "#/ft³", "#/L", "#/cm³" };
            }
        }
        /// <summary>
        /// ConcentrationMDP is ConcentrationMD with the same six count entries appended at indices
        /// 40–45, so indices 0–39 agree with ConcentrationMD.
        /// </summary>
        public string[] ConcentrationMDP
        {
            get
            {
                return new string[] {
                    "kg/kg", "ppm", "ppb", "Bq/kg", "Bq/m³", "pCi/lb", "pCi/L", "kg/m³", "lb/lb", "lb/ft³", "g/kg", "g/m³", "g/lb", "g/ft³", "mg/kg", "mg/m³", "mg/lb",
                    "mg/ft³", "μg/kg", "μg/m³", "μg/lb", "μg/ft³", "ng/kg", "ng/m³", "ng/lb", "ng/ft³", "m³/kg", "m³/m³", "ft³/lb", "ft³/ft³", "L/kg", "L/m³", "L/lb",
                    "L/ft³", "mL/kg", "mL/m³", "mL/lb", "μL/kg", "μL/m³", "μL/lb", "#/kg", "#/m³", "#/lb", "#/ft³", "#/L", "#/cm³" };
            }
        }
        /// <summary>
        /// ConcentrationMD is ConcentrationM with four Bq/pCi entries inserted after "ppb". From
        /// index 3 on, every mass or volume unit sits four places later than in ConcentrationM:
        /// index 3 is "kg/m³" in ConcentrationM but "Bq/kg" here, where "kg/m³" is index 7. The
        /// list holds 40 entries.
        /// </summary>
        public string[] ConcentrationMD
        {
            get
            {
                return new string[] {
                    "kg/kg", "ppm", "ppb", "Bq/kg", "Bq/m³", "pCi/lb", "pCi/L", "kg/m³", "lb/lb", "lb/ft³", "g/kg", "g/m³", "g/lb", "g/ft³", "mg/kg", "mg/m³", "mg/lb",
                    "mg/ft³", "μg/kg", "μg/m³", "μg/lb", "μg/ft³", "ng/kg", "ng/m³", "ng/lb", "ng/ft³", "m³/kg", "m³/m³", "ft³/lb", "ft³/ft³", "L/kg", "L/m³", "L/lb",
                    "L/ft³", "mL/kg", "mL/m³", "mL/lb", "μL/kg", "μL/m³", "μL/lb" };
            }
        }
        public string[] ConcentrationM
        {
            get
            {
                return new string[] {
                    "kg/kg", "ppm", "ppb", "kg/m³", "lb/lb", "lb/ft³", "g/kg", "g/m³", "g/lb", "g/ft³", "mg/kg", "mg/m³", "mg/lb", "mg/ft³", "μg/kg", "μg/m³", "μg/lb",
                    "μg/ft³", "ng/kg", "ng/m³", "ng/lb", "ng/ft³", "m³/kg", "m³/m³", "ft³/lb", "ft³/ft³", "L/kg", "L/m³", "L/lb", "L/ft³", "mL/kg", "mL/m³", "mL/lb",
                    "μL/kg", "μL/m³", "μL/lb" };
            }
        }
        /// <summary>
        /// ConcentrationP drops ppm, ppb and the volume-based units. It keeps the mass-based units
        /// at 0–19 and the counts at 20–25, and ConcentrationN is exactly its first twenty entries.
        /// </summary>
        public string[] ConcentrationP
        {
            get
            {
                return new string[] {
                    "kg/kg", "kg/m³", "lb/lb", "lb/ft³", "g/kg", "g/m³", "g/lb", "g/ft³", "mg/kg", "mg/m³", "mg/lb", "mg/ft³", "μg/kg", "μg/m³", "μg/lb",
                    "μg/ft³", "ng/kg", "ng/m³", "ng/lb", "ng/ft³", "#/kg", "#/m³", "#/lb", "#/ft³", "#/L", "#/cm³" };
            }
        }
        public string[] ConcentrationN
        {
            get
            {
                return new string[] {
                    "kg/kg", "kg/m³", "lb/lb", "lb/ft³", "g/kg", "g/m³", "g/lb", "g/ft³", "mg/kg", "mg/m³", "mg/lb", "mg/ft³", "μg/kg", "μg/m³", "μg/lb",
                    "μg/ft³", "ng/kg", "ng/m³", "ng/lb", "ng/ft³" };
            }
        }
        public string[] Energy
        {
            get
            {
                return new string[] { "W", "BTU" };
            }
        }
        public string[] HeatGains
        {
            get
            {
                return new string[] { "W/m²", "BTU/h/ft²", "W/ft²", "kJ/h∙m²" };
            }
        }
        /// <summary>
        /// Fourteen entries in paired groups: metric per m² at 0–4, metric per cm² at 5–9, then
        /// mass and count per ft² at 10–11 and per in² at 12–13.
        /// </summary>
        public string[] ConcSurf
        {
            get
            {
                return new string[] { "kg/m²", "g/m²", "mg/m²", "μg/m²", "#/m²", "kg/cm²", "g/cm²", "mg/cm²",
                                    "μg/cm²", "#/cm²", "lb/ft²", "#/ft²", "lb/in²", "#/in²" };
            }
        }
        /// <summary>
        /// Returns the whole label list for a unit type, or null for any UnitTypes value without a
        /// case. Callers must check for null before indexing or binding the result. Unlike
        /// UnitsString, this switch also covers Concn_Surf.
        /// </summary>
        public string[] GetByType(UnitTypes UnitType)
        {
            switch (UnitType)
            {
                case UnitTypes.Area:
                    return Area;
                case UnitTypes.Concentration_M:
                    return ConcentrationM;
                case UnitTypes.Concentration_MD:
                    return ConcentrationMD;
                case UnitTypes.Concentration_MDP:
                    return ConcentrationMDP;
                case UnitTypes.Concentration_MP:
                    return ConcentrationMP;
                case UnitTypes.Concentration_N:
                    return ConcentrationN;
                case UnitTypes.Concentration_P:
                    return ConcentrationP;
                case UnitTypes.ConcSS:
                    return ConSS;
                case UnitTypes.Density:
                    return Density;
                case UnitTypes.DepFlow:
                    return DepFlow;
                case UnitTypes.Duct_Leak:
                    return DuctLeakage;
                case UnitTypes.Energy:
                    return Energy;
                case UnitTypes.Flow:
                    return Flow;
                case UnitTypes.FlowPerArea:
                    return FlowPerArea;
                case UnitTypes.HeatGains:
                    return HeatGains;
                case UnitTypes.Leak2:
                    return Leak2;
                case UnitTypes.Leak3:
                    return Leak3;
                case UnitTypes.Length:
                    return Length;
                case UnitTypes.Mass:
                    return Mass;
                case UnitTypes.Mass2:
                    return Mass2;
                case UnitTypes.Mass3:
                    return Mass3;
                case UnitTypes.Mol_Diff:
                    return MolecularDiffusion;
                case UnitTypes.Pressure:
                    return Pressure;
                case UnitTypes.Pressure_Diff:
                    return PressureDifference;
                case UnitTypes.Spec_Heat:
                    return SpecificHeat;
                case UnitTypes.Speed:
                    return Speed;
                case UnitTypes.Temperature:
                    return Temperature;
                case UnitTypes.Time:
                    return Time;
                case UnitTypes.Time_Constant:
                    return TimeConstant;
                case UnitTypes.Vol_Flow:
                    return VolumeFlow;
                case UnitTypes.Volume:
                    return Volume;
                case UnitTypes.Concn_Surf:
                    return ConcSurf;
                default:
                    return null;
            }
        }
    }
}
