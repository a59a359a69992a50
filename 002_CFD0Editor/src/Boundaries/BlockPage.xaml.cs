using System.Windows.Controls;
using CFD0_Project.nsBoundary;

namespace CFD0_Editor.Boundaries
    {
    /// <summary>
    /// Thermal value of a blockage, shown in the frame of BoundaryEdit
    /// </summary>
    public partial class BlockPage : Page
        {
        private Blockage Bl;

        public BlockPage()
            {
            InitializeComponent();
            }

        public Blockage bl
            {
            get { return Bl; }
            set
                {
                Bl = value;
                PageBinding.Bind(edtFlux, Bl, "tt");
                }
            }
        }
    }
