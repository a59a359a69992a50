/*
 * Base for filter elements in the Filters group. It holds area, depth and density with unit codes,
 * plus a filter type fixed at construction. flte_name and flte_type convert between the type and a
 * three-letter code in both directions. Elements compare and test equality by Name.
 */
using System;

namespace ContamBase.nsElements.nsFilterElements
{
    public abstract class TypedFilterElement
        : BaseElement, IComparable<TypedFilterElement>, IEquatable<TypedFilterElement>
    {
        public enum FilterElementType
        {
            Constant_Efficiency,
            Simple_Particle,
            Simple_Gaseous,
            UVGI,
            Super_Element
        }

        /// <summary>
        /// Set only by the constructors and exposed read-only through FilterType.
        /// </summary>
        private FilterElementType filtertype;

        public float Area;
        public short AreaUnits;
        public float Depth;
        public short DepthUnits;
        public float Density;
        public short DensityUnits;

        protected TypedFilterElement(FilterElementType FilterType)
            : base(ElementGroup.Filters)
        {
            // This constructor leaves all three unit codes at 0.
            Area = 1.0f;
            Depth = 0.1f; //metres
            Density = 100.0f; //grams per sq metre
            filtertype = FilterType;
        }

        protected TypedFilterElement(string FilterName, string FilterDescription, FilterElementType FilterType,
            float fltArea, float fltDepth, float fltDensity, short U_AD, short U_Dens)
            : base(ElementGroup.Filters, FilterName, FilterDescription)
        {
            Area = fltArea;
            Depth = fltDepth;
            Density = fltDensity;
            filtertype = FilterType;
            // The single U_AD code sets both AreaUnits and DepthUnits.
            AreaUnits = U_AD;
            DepthUnits = U_AD;
            DensityUnits = U_Dens;
        }

        public string flte_name
        {
            get
            {
                // The default branch is reached only for values outside the five named members,
                // such as a cast integer.
                switch (filtertype)
                {
                    case FilterElementType.Constant_Efficiency:
                        return "cef";
                    case FilterElementType.Simple_Particle:
                        return "pf0";
                    case FilterElementType.Simple_Gaseous:
                        return "gf0";
                    case FilterElementType.UVGI:
                        return "uv1";
                    case FilterElementType.Super_Element:
                        return "spf";
                    default:
                        return "cef";
                }
            }
        }

        public FilterElementType FilterType
        {
            get { return filtertype; }
        }

        /// <summary>
        /// Both "cef" and any unrecognized string give Constant_Efficiency, including different
        /// case such as "UV1", because C# string switch matching is ordinal. A null string also
        /// falls to the default.
        /// </summary>
        public static FilterElementType flte_type(string strType)
        {
            switch(strType)
            {
                case "cef":
                    break;
                case "gf0":
                    return FilterElementType.Simple_Gaseous;
                case "pf0":
                    return FilterElementType.Simple_Particle;
                case "uv1":
                    return FilterElementType.UVGI;
                case "spf":
                    return FilterElementType.Super_Element;
                default:
                    break;
            }
            return FilterElementType.Constant_Efficiency;
        }

        public int CompareTo(TypedFilterElement other)
        {
            // Ordering delegates to CompareNames on the two Name values.
            return CompareNames(Name, other.Name);
        }

        public bool Equals(TypedFilterElement other)
        {
            // Uses ordinal string equality on Name, so elements of different filter types with the
            // same name are equal.
            return this.Name == other.Name;
        }
    }
}
