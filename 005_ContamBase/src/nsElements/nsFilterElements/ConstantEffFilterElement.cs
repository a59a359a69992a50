/*
 * Keeps a filter element whose per-species efficiencies sit in two parallel lists; Copy rebuilds
 * it through the constructor and then refills those lists.
 */
using System.Collections.Generic;

namespace ContamBase.nsElements.nsFilterElements
{
    public class ConstantEffFilterElement : TypedFilterElement
    {
        // one efficiency for each filtered species
        public List<ISpecies> Species;
        public List<float> Efficiency;

        public ConstantEffFilterElement(string name, string description, float area, float depth, float density, short u_ad, short u_dens)
            : base(name, description, FilterElementType.Constant_Efficiency, area, depth, density, u_ad, u_dens)
        {
            Species = new List<ISpecies>();
            Efficiency = new List<float>();
        }

        public ConstantEffFilterElement Copy()
        {
            ConstantEffFilterElement retVal = new ConstantEffFilterElement(Name, Description, Area, Depth, Density, AreaUnits, DensityUnits);
            // AddRange fills the copy's own new lists, so later adds or removals on either element
            // leave the other unchanged; the species entries themselves are the same ones.
            retVal.Species.AddRange(Species);
            retVal.Efficiency.AddRange(Efficiency);
            return retVal;
        }
    }
}
