/*
 * Keeps a gaseous filter element as a list of per-species efficiency curves, each a pair of
 * parallel Loading and Efficiency lists with a breakthrough value; Copy duplicates the element
 * curve by curve.
 */
using System.Collections.Generic;

namespace ContamBase.nsElements.nsFilterElements
{
    public class GaseousFilterElement : TypedFilterElement
    {
        // efficiency curve over loading, for one species
        public class GasEfficiency
        {
            public ISpecies Species;
            public float BreakThrough;
            public List<float> Loading = new List<float>();
            public List<float> Efficiency = new List<float>();

            public GasEfficiency Copy()
            {
                // The copy gets new Loading and Efficiency lists holding the same values, so
                // editing one curve's points leaves the other's unchanged; Species is carried over
                // as is.
                return new GasEfficiency()
                {
                    Species = Species,
                    BreakThrough = BreakThrough,
                    Loading = new List<float>(Loading),
                    Efficiency = new List<float>(Efficiency)
                };
            }
        }

        public List<GasEfficiency> SpeciesEfficiencies;

        public GaseousFilterElement(string name, string description, float area, float depth, float density, short u_ad, short u_dens)
            : base(name, description, FilterElementType.Simple_Gaseous, area, depth, density, u_ad, u_dens)
        {
            SpeciesEfficiencies = new List<GasEfficiency>();
        }

        public GaseousFilterElement Copy()
        {
            GaseousFilterElement retVal = new GaseousFilterElement(Name, Description, Area, Depth, Density, AreaUnits, DensityUnits);
            // Each curve goes through GasEfficiency.Copy in list order, so the result keeps the
            // same order and shares no curve objects with this element.
            foreach (GasEfficiency ge in SpeciesEfficiencies)
            {
                retVal.SpeciesEfficiencies.Add(ge.Copy());
            }
            return retVal;
        }
    }
}
