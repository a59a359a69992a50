using System;
using System.Collections.Generic;

namespace ContamBase.nsElements.nsHeatTransferElements {
    /// <summary>
    /// A solid material of the heat transfer model
    /// </summary>
    public class SolidElement : BaseElement {
        public float k;         // thermal conductivity
        public float rho;       // density
        public float Cp;        // specific heat
        public short u_k, u_rho, u_Cp;

        public SolidElement()
            : base(ElementGroup.Solid) {
        }
    }

    /// <summary>
    /// One layer of a wall: a solid and its thickness
    /// </summary>
    public class WallLayer {
        public SolidElement solid;
        public float thick;
        public short u_thick;
    }

    /// <summary>
    /// A wall assembly: its layers of solids from side 1 to side 2
    /// </summary>
    public class WallElement : BaseElement {
        public List<WallLayer> Layers;

        public WallElement()
            : base(ElementGroup.Wall) {
            Layers = new List<WallLayer>();
        }
    }

    /// <summary>
    /// The solar optical properties of a glazed surface
    /// </summary>
    public class OpticalElement : BaseElement {
        public float tsol;      // solar transmittance
        public float asol1;     // solar absorptance, side 1
        public float asol2;     // solar absorptance, side 2

        public OpticalElement()
            : base(ElementGroup.Optical) {
        }
    }

    /// <summary>
    /// A heat source/sink: its heat gain and the part of it given off by radiation
    /// </summary>
    public class HeatSSElement : BaseElement {
        public float Q;         // heat gain rate
        public float frad;      // radiative fraction
        public short u_Q;

        public HeatSSElement()
            : base(ElementGroup.HeatSS) {
        }
    }
}
