using System.Collections.Generic;

namespace ContamBase.nsElements.nsFilterElements
{
    public class SuperFilterElement : TypedFilterElement
    {
        public List<TypedFilterElement> SubElements;
        public int[] SubElementIndexes;

        public SuperFilterElement()
            : base(FilterElementType.Super_Element)
        {
            SubElements = new List<TypedFilterElement>();
        }

        public SuperFilterElement(string name, string description, float area, float depth, float density, short u_ad, short u_dens)
            : base(name, description, FilterElementType.Super_Element, area, depth, density, u_ad, u_dens)
        {
            SubElements = new List<TypedFilterElement>();
        }

        public SuperFilterElement Copy()
        {
            SuperFilterElement retVal = new SuperFilterElement();
            retVal.Description = Description;
            retVal.Name = Name;

            foreach (TypedFilterElement effort in SubElements)
            {
                TypedFilterElement something = null;
                switch (effort.FilterType)
                {
                    case FilterElementType.Constant_Efficiency:
                        something = ((ConstantEffFilterElement)effort).Copy();
                        break;
                    case FilterElementType.Simple_Gaseous:
                        something = ((GaseousFilterElement)effort).Copy();
                        break;
                    case FilterElementType.Simple_Particle:
                        something = ((ParticleFilterElement)effort).Copy();
                        break;
                    case FilterElementType.Super_Element:
                        something = ((SuperFilterElement)effort).Copy();
                        break;
                    default:
                        something = effort;
                        break;
                }
                retVal.SubElements.Add(something);
            }
            return retVal;
        }
    }
}
