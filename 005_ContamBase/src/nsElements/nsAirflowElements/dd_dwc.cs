/*
 * Describes a duct element whose losses use a roughness value, rough, measured against the
 * hydraulic diameter of its duct_info. The ed property computes that ratio on demand, so it
 * follows later edits to either value.
 */
using ContamBase.nsElements.nsAirflowElements;

namespace ContamBase.nsElements.nsAirflowElements {
    /// <summary>
    /// Duct Darcy-Weisbach calculation
    /// </summary>
    public class dd_dwc 
        :typed_afe
    {
        public float rough;
        public short u_rough;
        public float lam;

        public duct_info dd;

        /// <summary>
        /// Relative roughness is rough / dd.hdia. With defaults this is 0.00009 / 0.2 = 0.00045,
        /// and a zero hdia gives infinity.
        /// </summary>
        public float ed
        {
            get
            {
                return rough / dd.hdia;
            }
        }

        public dd_dwc()
            : base("", "", 155, enumAfe_type.DD_DWC)
        {
            rough = 0.00009f;
            dd = new duct_info();
        }

        public dd_dwc Copy()
        {
            return new dd_dwc()
            {
                dd = this.dd.Copy(),
                Description = this.Description,
                icon = this.icon,
                lam = this.lam,
                Name = this.Name,
                rough = this.rough,
                u_rough = this.u_rough
            };
        }
    }
}
