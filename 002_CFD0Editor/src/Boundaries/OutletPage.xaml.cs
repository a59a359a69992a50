/*
 * Shows an outlet's airflow on a page. Setting outl binds the type combo box to obtype and each
 * text box, two-way, to one of the outlet's doubles, checked while typing through PageBinding.
 */
using System.Windows.Controls;
using System.Windows.Data;
using CFD0_Project.nsBoundary;

namespace CFD0_Editor.Boundaries
    {
    /// <summary>
    /// Airflow of an outlet, shown in the frame of BoundaryEdit
    /// </summary>
    public partial class OutletPage : Page
        {
        private Outlet Outl;

        public OutletPage()
            {
            InitializeComponent();
            }

        public Outlet outl
            {
            get { return Outl; }
            set
                {
                Outl = value;
                // The position of an item in the combo box is the value stored in obtype. Setting
                // another outlet replaces these bindings.
                cboAirflowType.SetBinding(ComboBox.SelectedIndexProperty, new Binding("obtype") { Source = Outl });
                PageBinding.Bind(edtAirflowVelocity, Outl, "ou");
                PageBinding.Bind(edtAirflowPressure, Outl, "op");
                PageBinding.Bind(edtAirflowCoefficient, Outl, "ocoe");
                PageBinding.Bind(edtAirflowExponent, Outl, "oexp");
                }
            }
        }
    }
