/*
 * Keeps a particle filter element whose efficiency curve is given as parallel Size and Efficiency
 * lists; Copy rebuilds it through the constructor and then refills the lists.
 */
using System.Collections.Generic;

namespace ContamBase.nsElements.nsFilterElements
{
    public class ParticleFilterElement : TypedFilterElement
    {
        // efficiency curve over particle size
        public List<float> Size;
        public List<float> Efficiency;
        public short SizeUnits;

        public ParticleFilterElement(string name, string description, float area, float depth, float density, short u_ad, short u_dens)
            : base(name, description, FilterElementType.Simple_Particle, area, depth, density, u_ad, u_dens)
        {
            Size = new List<float>();
            Efficiency = new List<float>();
        }

        public ParticleFilterElement Copy()
        {
            ParticleFilterElement retVal = new ParticleFilterElement(Name, Description, Area, Depth, Density, AreaUnits, DensityUnits);
            retVal.Size.AddRange(Size);
            retVal.Efficiency.AddRange(Efficiency);
            // SizeUnits is not a constructor argument, so without this line the copy would keep
            // the default 0 instead of this element's size unit code.
            retVal.SizeUnits = SizeUnits;
            return retVal;
        }
    }
}
