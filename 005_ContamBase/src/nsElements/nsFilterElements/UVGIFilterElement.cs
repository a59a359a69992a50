namespace ContamBase.nsElements.nsFilterElements
{
    public class UVGIFilterElement
        : TypedFilterElement
    {
        /***
        UVGI filter parameters from original pdp file
        24 Sdes pre-filter velocity of design 1.27 m/s, 250 fpm
        24 Udes lamp output of design 69.0 Watts
        24 Fdes filter lifetime 8760 hours
        24 Kdes decay constant of lamps 0.0870 1/hr
        24 age initial age of UV lamps 8760 hr
        24 C0 lamp coefficient 1.000000
        24 C1 lamp coefficient 49.2000
        24 C2 lamp coefficient 18990.0
        24 C3 lamp coefficient 2460000.
        24 C4 lamp coefficient 149200000.
        24 K0 decay coeff (def dcyl*LOG2) 0.6931
        24 K1 decay coeff (int dtau) 0.0019
        24 Ades approach area 2.2400 m^2
        24 ITdes sampling interval 300.00 sec
        ***/

        public float Sdes;
        public float Udes;
        public float Fdes;
        public float Kdes;
        public short age;
        public float C0;
        public float C1;
        public float C2;
        public float C3;
        public float C4;
        public float K0;
        public float K1;
        public float Ades;
        public float ITdes;
        public float[] eff;

        public short u_Udes;
        public short u_Fdes;
        public short u_Ades;

        public UVGIFilterElement()
            : base(FilterElementType.UVGI)
        {
        }

        public UVGIFilterElement(string name, string description, float area, float depth, float density, short u_ad, short u_dens)
            : base(name, description, FilterElementType.UVGI, area, depth, density, u_ad, u_dens)
        {
        }
    }
}
