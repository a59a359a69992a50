using System;
using System.Collections.Generic;

namespace ContamBase.nsElements {
    /// <summary>
    /// A wind pressure profile: the wind pressure coefficient of a building surface as a function of the wind direction.
    /// </summary>
    public class WindPressureProfile : BaseElement {
        /// <summary>
        /// How the points are joined: 1 = linear, 2 = cubic spline, 3 = trigonometric
        /// </summary>
        public short type;
        /// <summary>
        /// Wind azimuth angles relative to the surface [deg]
        /// </summary>
        public List<float> azm;
        /// <summary>
        /// Wind pressure coefficients at those angles
        /// </summary>
        public List<float> coef;

        public WindPressureProfile()
            : base(ElementGroup.WPP) {
            type = 2;
            azm = new List<float>();
            coef = new List<float>();
        }
    }
}
