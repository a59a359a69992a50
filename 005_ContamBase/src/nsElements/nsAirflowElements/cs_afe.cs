/*
 * Holds an airflow element defined by paired X and Y value lists, with duct geometry in dd only
 * for duct variants. Copy builds an independent duplicate with new lists, a copied duct_info, and
 * the same names, units and icon.
 */
using System.Collections.Generic;

namespace ContamBase.nsElements.nsAirflowElements
{
    public class cs_afe : typed_afe
    {
        public short u_x;
        public short u_y;
        public List<float> X;
        public List<float> Y;
        public duct_info dd;

        /// <summary>
        /// The type is csftype + 24. When duct is true, it becomes csftype + 38, with icon 155 and
        /// a default duct_info. For example, code 1 gives 25, or 39 for a duct.
        /// </summary>
        public cs_afe(short csftype, bool duct)
            : base("", "", 23, (typed_afe.enumAfe_type)csftype + 24)
        {
            X = new List<float>();
            Y = new List<float>();
            if (duct)
            {
                icon = 155;
                Afe_Type = (typed_afe.enumAfe_type)csftype + 38;
                dd = new duct_info();
            }
        }

        public cs_afe Copy()
        {
            // The duct flag comes from whether dd is set. The lists are refilled value by value
            // below, so the copy never shares them with this element.
            cs_afe retVal = new cs_afe((short)((int)afeType - 24), dd != null);
            if (dd != null)
            {
                retVal.dd = dd.Copy();
            }
            retVal.Description = Description;
            retVal.icon = icon;
            retVal.Name = Name;
            retVal.u_x = u_x;
            retVal.u_y = u_y;

            foreach (float flt in X)
            {
                retVal.X.Add(flt);
            }
            foreach (float flt in Y)
            {
                retVal.Y.Add(flt);
            }

            return retVal;
        }
    }
}
