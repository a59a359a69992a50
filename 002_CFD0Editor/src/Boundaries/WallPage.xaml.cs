using System.Windows.Controls;
using CFD0_Project.nsBoundary;

namespace CFD0_Editor.Boundaries
    {
    /// <summary>
    /// Thermal condition of a wall, shown in the frame of BoundaryEdit:
    /// a temperature or a heat flux, stored in the wall by BoundaryEdit on OK
    /// </summary>
    public partial class WallPage : Page
        {
        private Wall Wl;

        public double Flux { get; set; }
        public double Temp { get; set; }

        public WallPage()
            {
            InitializeComponent();
            }

        public Wall wall
            {
            get { return Wl; }
            set
                {
                Wl = value;
                if (Wl.int_thermal == 1)
                    {
                    Flux = Wl.tt;
                    rbFlux.IsChecked = true;
                    }
                else
                    {
                    Temp = Wl.tt;
                    rbTemp.IsChecked = true;
                    }
                PageBinding.Bind(edtFlux, this, "Flux");
                PageBinding.Bind(edtTemperture, this, "Temp");
                }
            }
        }
    }
