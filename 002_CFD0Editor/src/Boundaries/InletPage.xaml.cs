/*
 * Shows an inlet's airflow on a page. Setting inl binds the type combo box to ibtype and each text
 * box, two-way, to one of the inlet's doubles, checked while typing through PageBinding.
 */
using System.Windows.Controls;
using System.Windows.Data;
using CFD0_Project.nsBoundary;

namespace CFD0_Editor.Boundaries
    {
    /// <summary>
    /// Airflow of an inlet, shown in the frame of BoundaryEdit
    /// </summary>
    public partial class InletPage : Page
        {
        private Inlet Inl;

        public InletPage()
            {
            InitializeComponent();
            }

        public Inlet inl
            {
            get { return Inl; }
            set
                {
                Inl = value;
                // SelectedIndex is bound straight to ibtype, so the order of the combo's items
                // stands for its values. Each set replaces the bindings made for an earlier inlet.
                cboAirflowType.SetBinding(ComboBox.SelectedIndexProperty, new Binding("ibtype") { Source = Inl });
                PageBinding.Bind(edtAirflowU, Inl, "iu");
                PageBinding.Bind(edtAirflowV, Inl, "iv");
                PageBinding.Bind(edtAirflowW, Inl, "iw");
                PageBinding.Bind(edtAirflowPressure, Inl, "ip");
                PageBinding.Bind(edtAirflowCoefficient, Inl, "icoe");
                PageBinding.Bind(edtAirflowExponent, Inl, "iexp");
                }
            }
        }
    }
