/*
 * Models a CONTAM species as a set of float properties, each usually paired with a short unit
 * code, and derives a concentration unit type from which of those properties are positive. Copying
 * goes through the virtual CreateNew factory, so a subclass that overrides it gets copies of its
 * own type. SpeciesUtilities remaps a short concentration unit code from the numbering of one unit
 * type to that of another. Many codes map to 0 in that remapping, and pairs it does not handle
 * raise an ArgumentException.
 */
using System;
using System.Linq;
using ContamBase.nsUnits;
using ContamBase.nsTime;
using ContamBase.nsExtensionMethods;

namespace ContamBase.nsElements {
    /// <summary>
    /// The CONTAM species element. Contains all information on species used in a ventilation simulation. Also contains methods for comparison and copying
    /// </summary>
    public class Species : BaseElement, ISpecies{
        // Properties
        private float molecularDiffusion;
        /// <summary>
        /// These are plain backing-field properties. Setters store any value, including negatives,
        /// with no range check and no unit conversion. The paired short fields are unit codes that
        /// are only stored and copied here.
        /// </summary>
        public float MolecularDiffusion { get { return molecularDiffusion; } set { molecularDiffusion = value; } }

        private short molecularDiffusionUnits;
        public short MolecularDiffusionUnits { get { return molecularDiffusionUnits; } set { molecularDiffusionUnits = value; } }

        private float _DefaultConcentration;
        public float DefaultConcentration { get { return _DefaultConcentration; } set { _DefaultConcentration = value; } }

        private short _DefaultConcentrationUnits;
        public short DefaultConcentrationUnits { get { return _DefaultConcentrationUnits; } set { _DefaultConcentrationUnits = value; } }

        private float effectiveDensity;
        public float EffectiveDensity { get { return effectiveDensity; } set { effectiveDensity = value; } }

        private short effectiveDensityUnits;
        public short EffectiveDensityUnits { get { return effectiveDensityUnits; } set { effectiveDensityUnits = value; } }

        /// <summary>
        /// Kuv has no units field and is not set in the constructor, so a new species starts with
        /// it at 0.
        /// </summary>
        private float kuv;
        public float Kuv { get { return kuv; } set { kuv = value; } }

        private float meanDiameter;
        public float MeanDiameter { get { return meanDiameter; } set { meanDiameter = value; } }

        private short meanDiameterUnits;
        public short MeanDiameterUnits { get { return meanDiameterUnits; } set { meanDiameterUnits = value; } }

        private float molecularWeight;
        public float MolecularWeight { get { return molecularWeight; } set { molecularWeight = value; } }

        private float specificHeat;
        public float SpecificHeat { get { return specificHeat; } set { specificHeat = value; } }

        private short specificHeatUnits;
        public short SpecificHeatUnits { get { return specificHeatUnits; } set { specificHeatUnits = value; } }

        private bool nonTrace;
        public bool NonTrace { get { return nonTrace; } set { nonTrace = value; } }

        private bool simulated;
        public bool Simulated { get { return simulated; } set { simulated = value; } }

        private float decayRate;
        public float DecayRate { get { return decayRate; } set { decayRate = value; } }

        private short decayRateUnits;
        public short DecayRateUnits { get { return decayRateUnits; } set { decayRateUnits = value; } }

        /// <summary>
        /// Crates a new species, with some default properties
        /// </summary>
        public Species()
            : base(ElementGroup.Species) {
            // The short unit fields and Kuv are not assigned here, so they keep their default of
            // 0. Name and Description come from the base constructor as empty strings.
            DefaultConcentration = 0.0f;
            molecularDiffusion = 0.00002f;
            EffectiveDensity = 0;
            meanDiameter = 0;
            SpecificHeat = 1000; //J/kgC
            // With MolecularWeight, EffectiveDensity and MeanDiameter all 0, a new species reports
            // Concentration_N from GetConcUnitType until these values are set.
            MolecularWeight = 0; //Unset
            NonTrace = false;
            DecayRate = 0;
            Simulated = true;
        }







        public override String ToString() {
            return Name;
        }

        /// <summary>
        /// Both interface comparisons delegate to CompareNames, which orders names by character
        /// code and puts a name before any longer name it prefixes, so "CO" sorts before "CO2".
        /// </summary>
        int IComparable<ISpecies>.CompareTo(ISpecies spcs) {
            return BaseElement.CompareNames(this.Name, spcs.Name);

        }

        int IComparable<IBaseElement>.CompareTo(IBaseElement spcs) {
            return BaseElement.CompareNames(this.Name, spcs.Name);
        }

        /// <summary>
        /// Gets the concentration unit type from the properties
        /// </summary>
        /// <returns>the concentration unit type</returns>
        public UnitTypes GetConcUnitType() {
            // The checks run from most to fewest properties. For example, MolecularWeight 28,
            // EffectiveDensity 1000, MeanDiameter 0.5 and DecayRate 0 give Concentration_MP.
            if (this.MolecularWeight > 0) {
                // Density and diameter must both be positive; if only one is set, the species is
                // treated as having neither.
                if (effectiveDensity > 0 && meanDiameter > 0) {
                    if (this.DecayRate > 0) {
                        return UnitTypes.Concentration_MDP;
                    } else
                        return UnitTypes.Concentration_MP;
                } else {
                    if (this.DecayRate > 0) {
                        return UnitTypes.Concentration_MD;
                    } else {
                        return UnitTypes.Concentration_M;
                    }
                }
            } else if (effectiveDensity > 0 && meanDiameter > 0) {
                return UnitTypes.Concentration_P;
            } else {
                return UnitTypes.Concentration_N;
            }
        }

        /// <summary>
        /// Makes a copy of the species
        /// </summary>
        /// <returns>A new species</returns>
        public IBaseElement Copy() {
            // Passing this means the copy is made by this object's own CreateNew override, through
            // virtual dispatch.
            return CopySpecies(this);

        }

        public ISpecies CopySpecies(ISpecies spcsForNewSpcs) {
            // The new object comes from the argument's CreateNew, so the argument decides the
            // copy's type, while every copied value is read from this.
            ISpecies newSpcs = spcsForNewSpcs.CreateNew();
            newSpcs.DecayRate = this.DecayRate;
            newSpcs.DecayRateUnits = this.DecayRateUnits;
            newSpcs.DefaultConcentration = this.DefaultConcentration;
            newSpcs.DefaultConcentrationUnits = this.DefaultConcentrationUnits;
            newSpcs.Description = this.Description;
            newSpcs.EffectiveDensity = this.EffectiveDensity;
            newSpcs.EffectiveDensityUnits = this.EffectiveDensityUnits;
            newSpcs.Kuv = this.Kuv;
            newSpcs.MeanDiameter = this.MeanDiameter;
            newSpcs.MeanDiameterUnits = this.MeanDiameterUnits;
            newSpcs.MolecularDiffusion = this.MolecularDiffusion;
            newSpcs.MolecularDiffusionUnits = this.MolecularDiffusionUnits;
            newSpcs.MolecularWeight = this.MolecularWeight;
            newSpcs.Name = this.Name;
            newSpcs.NonTrace = this.NonTrace;
            newSpcs.Simulated = this.Simulated;
            newSpcs.SpecificHeat = this.SpecificHeat;
            // Unit codes are copied verbatim, not remapped through ConvertConcUnits. Group is not
            // copied; it is set by the new object's constructor.
            newSpcs.SpecificHeatUnits = this.SpecificHeatUnits;
            
            return newSpcs;
        }

        /// <summary>
        /// Subclasses override this so that Copy and CopySpecies produce instances of the subclass.
        /// </summary>
        public virtual ISpecies CreateNew() {
            return new Species();
        }


    }

    internal class SpeciesUtilities {

        /// <summary>
        /// When both types are equal, the code comes back unchanged. Otherwise the outer switch
        /// picks the source numbering and the inner switch the target. Any pair not listed, or any
        /// branch that ends in break, falls through to the exception.
        /// </summary>
        public static short ConvertConcUnits(UnitTypes fromType, UnitTypes toType, short unit) {
            if (fromType == toType) { return unit; }

            switch (fromType) {
                case UnitTypes.Concentration_MDP:
                    switch (toType) {
                        case UnitTypes.Concentration_MD:
                            return unit;
                        case UnitTypes.Concentration_MP:
                        case UnitTypes.Concentration_M:
                            // Codes 0 to 2 stay the same, 3 to 6 become 0, and higher codes drop
                            // by 4, so 8 becomes 4.
                            if (unit > 2 && unit < 7) { return 0; } else if (unit > 6) { return (short)(unit - 4); } else return unit;
                        case UnitTypes.Concentration_P:
                            // Codes 7 to 25 drop by 6, so 10 becomes 4. Codes from 40 up drop by
                            // 20, so 40 becomes 20.
                            if (unit == 0 || (unit >= 1 && unit <= 6) || (unit >= 26 && unit <= 39)) { return 0; } else if (unit > 6 && unit < 26) { return (short)(unit - 6); } else return (short)(unit - 20);
                        
                        case UnitTypes.Concentration_N:
                            // A negative code matches none of the conditions, so it reaches break
                            // and ends in the exception.
                            if (unit == 0 || (unit >= 1 && unit <= 6) || (unit >= 26)) { return 0; } else if ((unit > 6 && unit < 26)) { return (short)(unit - 6); } else break;
                    }
                    break;
                case UnitTypes.Concentration_MP:

                    switch (toType) {
                        case UnitTypes.Concentration_MDP:
                            // Codes above 2 rise by 4, so 5 becomes 9. This reverses the shift
                            // used for the MDP to MP case.
                            if (unit > 2) { return (short)(unit + 4); } else return unit;
                        case UnitTypes.Concentration_MD:
                            if (unit > 36) { return 0; } else if (unit > 2) { return (short)(unit + 4); } else return unit;
                        case UnitTypes.Concentration_M:
                            if (unit > 36) { return 0; } else return unit;
                        case UnitTypes.Concentration_P:
                            // Codes 3 to 21 drop by 2, so 10 becomes 8. Codes from 36 up drop by
                            // 16, so 36 becomes 20.
                            if ((unit > 21 && unit < 36) || (unit < 3)) { return 0; } else if (unit >= 36) { return (short)(unit - 16); } else return (short)(unit - 2);
                        case UnitTypes.Concentration_N:
                            if ((unit > 21 && unit <= 36) || (unit < 3 || unit > 36)) { return 0; } else return (short)(unit - 2);
                    }
                    break;

                case UnitTypes.Concentration_MD:
                    switch (toType) {
                        case UnitTypes.Concentration_MDP:
                            return unit;
                        case UnitTypes.Concentration_MP:
                        case UnitTypes.Concentration_M:
                            if (unit > 2 && unit < 7) { return 0; } else if (unit > 6) { return (short)(unit - 4); } else return unit;
                        case UnitTypes.Concentration_P:
                        case UnitTypes.Concentration_N:
                            // Only codes 7 to 26 keep a counterpart, shifted down by 6; all other
                            // codes give 0.
                            if (unit < 7 || unit > 26) { return 0; } else return (short)(unit - 6);
                    }
                    break;

                case UnitTypes.Concentration_M:
                    switch (toType) {
                        case UnitTypes.Concentration_MDP:
                        case UnitTypes.Concentration_MD:
                            // Codes 0 to 2 are kept, and the rest rise by 4, so 3 becomes 7.
                            if (unit < 3) { return unit; } else return (short)(unit + 4);
                        case UnitTypes.Concentration_MP:
                            return unit;
                        case UnitTypes.Concentration_P:
                        case UnitTypes.Concentration_N:
                            // Codes 3 to 22 drop by 2, and codes outside that range give 0.
                            if (unit < 3 || unit > 22) { return 0; } else if (unit > 2) { return (short)(unit - 2); } else break;
                    }
                    break;

                case UnitTypes.Concentration_P:
                    switch (toType) {
                        case UnitTypes.Concentration_MDP:
                            // Codes 1 to 19 rise by 6, and 20 or more rise by 20, so 20 becomes
                            // 40. This reverses the MDP to P mapping.
                            if (unit == 0) { return 0; } else if (unit > 0 && unit < 20) { return (short)(unit + 6); } else return (short)(unit + 20);
                        case UnitTypes.Concentration_MP:
                            if (unit == 0) { return 0; } else if (unit > 0 && unit < 20) { return (short)(unit + 2); } else return (short)(unit + 16);
                        
                        case UnitTypes.Concentration_MD:
                            if (unit > 0 && unit < 20) { return (short)(unit + 6); } else return 0;

                        case UnitTypes.Concentration_M:
                            if (unit > 0 && unit < 20) { return (short)(unit + 2); } else return 0;

                        case UnitTypes.Concentration_N:
                            // Every code below 20 is kept as is, including negative ones.
                            if (unit < 20) { return unit; } else return 0;
                    }
                    break;

                case UnitTypes.Concentration_N:
                    switch (toType) {
                        case UnitTypes.Concentration_MDP:
                        case UnitTypes.Concentration_MD:
                            // Nonzero codes rise by 6, and 0 stays 0.
                            if (unit == 0) { return 0; } else return (short)(unit + 6);
                        case UnitTypes.Concentration_MP:
                        case UnitTypes.Concentration_M:
                            if (unit == 0) { return 0; } else return (short)(unit + 2);
                        case UnitTypes.Concentration_P:
                            return unit;
                    }
                    break;
            }

            // This is reached by unlisted type pairs and by inner branches that end in break.
            throw new System.ArgumentException("Bad Concn Unit Type");

        }


    }
}
