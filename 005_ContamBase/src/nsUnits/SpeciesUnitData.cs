/*
 * Adds a species reference to a units-and-value pair. Copy builds a new instance that holds the
 * same species object and copies Units and Value.
 */
namespace ContamBase.nsUnits
{
    public class SpeciesUnitData : UnitData
    {
        public ContamBase.nsElements.ISpecies Species;

        public SpeciesUnitData(ContamBase.nsElements.ISpecies Species)
        {
            this.Species = Species;
        }
        /// <summary>
        /// Creates a deep-copy of this object.
        /// </summary>
        /// <returns></returns>
        public SpeciesUnitData Copy()
        {
            return new SpeciesUnitData(this.Species) { Units = this.Units, Value = this.Value };
        }
    }
}
