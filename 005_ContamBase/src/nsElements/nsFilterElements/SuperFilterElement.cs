/*
 * A filter element made from an ordered list of other filter elements, plus a separate int array
 * of indexes that neither constructor allocates. Copy walks the list and duplicates each
 * sub-element by its FilterType. It recurses into nested super elements and carries over only the
 * name, the description and the sub-elements.
 */
using System.Collections.Generic;

namespace ContamBase.nsElements.nsFilterElements
{
    public class SuperFilterElement : TypedFilterElement
    {
        /// <summary>
        /// Each constructor starts this as an empty list.
        /// </summary>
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

            foreach (TypedFilterElement subElement in SubElements)
            {
                TypedFilterElement subElementCopy = null;
                switch (subElement.FilterType)
                {
                    case FilterElementType.Constant_Efficiency:
                        subElementCopy = ((ConstantEffFilterElement)subElement).Copy();
                        break;
                    case FilterElementType.Simple_Gaseous:
                        subElementCopy = ((GaseousFilterElement)subElement).Copy();
                        break;
                    case FilterElementType.Simple_Particle:
                        subElementCopy = ((ParticleFilterElement)subElement).Copy();
                        break;
                    case FilterElementType.Super_Element:
                        // Nested super elements recurse, so a tree of any depth is copied level by
                        // level.
                        subElementCopy = ((SuperFilterElement)subElement).Copy();
                        break;
                    default:
                        // Any other type, such as UVGI, is added as the same instance, so the
                        // original and the copy share it.
                        subElementCopy = subElement;
                        break;
                }
                retVal.SubElements.Add(subElementCopy);
            }
            return retVal;
        }
    }
}
