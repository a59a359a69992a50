/*
 * Dialog that edits one boundary of the project, which the caller places in the public field by
 * before the window is shown. On load it binds the shared name, coordinate and location-type
 * controls to by. It then casts by to its concrete kind (blockage, inlet, outlet or wall), binds
 * the five C boxes to that kind's values and shows a matching page in AirflowThermalFrame. The
 * default two-way bindings and the event handlers write edits straight into by while the dialog is
 * open. OK checks validation errors, the flatness rule for walls, inlets and outlets, and the name
 * rules, then stores resolved coordinates and closes with true; Cancel closes with false.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Dsafa.WpfColorPicker;
using nsValidationClasses;
using nsValidatedTextBox;
using System.Windows.Data;
using System.Windows.Input;
using CFD0_Editor.Boundaries;
using CFD0_Project.nsBoundary;

namespace CFD0_Editor
    {
    /// <summary>
    /// Interaction logic for BoundaryEdit.xaml
    /// </summary>
    public partial class BoundaryEdit : Window
        {
        #region Public Fields

        /// <summary>
        /// The boundary being edited and the source of every binding here. It must be assigned
        /// before the window loads, because BoundaryEdit_Loaded reads by.type and dereferences it
        /// at once; after OK it also holds the result.
        /// </summary>
        public Boundary by;
        #endregion Public Fields

        #region Private Fields

        /// <summary>
        /// Same object as by, cast to its concrete type. BoundaryEdit_Loaded sets only the one
        /// field that matches by.type, and the other three stay null.
        /// </summary>
        private Blockage bl;
        private Wall wall;
        private Inlet inl;
        private Outlet outl;
        /// <summary>
        /// Type-specific page shown in AirflowThermalFrame. Only the page for by.type is ever
        /// created, so btnOK_Click uses whichever page is non-null to decide which extra fields to
        /// check.
        /// </summary>
        private BlockPage blockPage;
        private WallPage wallPage;
        private InletPage inletPage;
        private OutletPage outletPage;
        /// <summary>
        /// Gives access to the project: mesh extents for resolving coordinates, the shared color
        /// list and the list of existing boundaries used for the name check.
        /// </summary>
        private MainWindowViewModel MWVM;
        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Only wires handlers and stores the view model; no binding can be made yet because by is
        /// assigned later and first read in the Loaded handler. The focus handler is added on the
        /// window itself, so keyboard focus events routed up from any text box inside reach it.
        /// </summary>
        public BoundaryEdit(MainWindowViewModel MWVM)
            {
            InitializeComponent();

            // Events
            this.Loaded += BoundaryEdit_Loaded;
            cboLocationTypeX.SelectionChanged += cboLocationTypeX_SelectionChanged;
            cboLocationTypeY.SelectionChanged += cboLocationTypeY_SelectionChanged;
            cboLocationTypeZ.SelectionChanged += cboLocationTypeZ_SelectionChanged;
            btnCancel.Click += btnCancel_Click;
            btnOK.Click += btnOK_Click;
            btnColor.Click += btnColor_Click;
            cboLook.SelectionChanged += cboLook_SelectionChanged;
            rbActive.Checked += rbActive_Checked;
            rbInactive.Checked += rbInactive_Checked;
            this.AddHandler(Keyboard.GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(this.GotKeyboardFocusHandler));

            this.MWVM = MWVM;
            }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Selects all text in any text box that gets keyboard focus, so typing replaces the old
        /// value rather than adding to it.
        /// </summary>
        private void GotKeyboardFocusHandler(object sender, KeyboardFocusChangedEventArgs args)
            {
            if (args.OriginalSource is TextBox)
                {
                (args.OriginalSource as TextBox).SelectAll();
                }
            }

        /// <summary>
        /// Writes straight into by. BoundaryEdit_Loaded checks one of the two radio buttons, which
        /// raises Checked and writes back the value it has just read.
        /// </summary>
        private void rbInactive_Checked(object sender, RoutedEventArgs e)
            {
            by.Active = false;
            }

        private void rbActive_Checked(object sender, RoutedEventArgs e)
            {
            by.Active = true;
            }

        /// <summary>
        /// The selected index is cast directly to the VisualModes enum, so the combo's item order
        /// must follow that enum; BoundaryEdit_Loaded sets the index from by.VisualMode the other
        /// way round.
        /// </summary>
        private void cboLook_SelectionChanged(object sender, SelectionChangedEventArgs e)
            {
            by.VisualMode = (ShapePrimitives._3D.Cube3D.VisualModes)(cboLook.SelectedIndex);
            }

        /// <summary>
        /// Opens the color picker seeded with the boundary's current color. On OK the color goes
        /// into by, is appended to the project-wide ColorList if it is not there yet, and is then
        /// selected in ColorsCombo by its position, which always exists by that point.
        /// </summary>
        private void btnColor_Click(object sender, RoutedEventArgs e)
            {
            ColorPickerDialog dlg = new ColorPickerDialog(by.GetColor());

            dlg.Owner = this;

            bool? result = dlg.ShowDialog();

            if (result == true)
                {
                by.SetColor(dlg.Color);
                if (!MWVM.CFD0prj.ColorList.Contains(dlg.Color))
                    {
                    MWVM.CFD0prj.ColorList.Add(dlg.Color);
                    }
                ColorsCombo.SelectedIndex = MWVM.CFD0prj.ColorList.IndexOf(dlg.Color);
                }
            }

        /// <summary>
        /// Validates the whole dialog and commits it. Checks run in a fixed order and each failure
        /// shows a message and returns with the dialog still open: binding errors in text boxes,
        /// then the flatness rule, then name uniqueness, length and allowed characters. Only when
        /// every check passes are the coordinates rewritten and DialogResult set to true.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
            {
            bool errExist = false;
            // A box that was never bound, such as the C boxes of a wall, has no binding
            // expression, so the null test skips it. An error only sets errExist, so every box is
            // inspected before the single message is shown.
            if (edtC1.GetBindingExpression(TextBox.TextProperty) != null)
                {
                if (edtC1.GetBindingExpression(TextBox.TextProperty).HasError)
                    {
                    errExist = true;
                    }
                }
            if (edtC2.GetBindingExpression(TextBox.TextProperty) != null)
                {
                if (edtC2.GetBindingExpression(TextBox.TextProperty).HasError)
                    {
                    errExist = true;
                    }
                }
            if (edtC3.GetBindingExpression(TextBox.TextProperty) != null)
                {
                if (edtC3.GetBindingExpression(TextBox.TextProperty).HasError)
                    {
                    errExist = true;
                    }
                }
            if (edtC4.GetBindingExpression(TextBox.TextProperty) != null)
                {
                if (edtC4.GetBindingExpression(TextBox.TextProperty).HasError)
                    {
                    errExist = true;
                    }
                }
            if (edtC5.GetBindingExpression(TextBox.TextProperty) != null)
                {
                if (edtC5.GetBindingExpression(TextBox.TextProperty).HasError)
                    {
                    errExist = true;
                    }
                }

            if (edtLocationEndX.GetBindingExpression(TextBox.TextProperty) != null)
                {
                if (edtLocationEndX.GetBindingExpression(TextBox.TextProperty).HasError)
                    {
                    errExist = true;
                    }
                }
            if (edtLocationEndY.GetBindingExpression(TextBox.TextProperty) != null)
                {
                if (edtLocationEndY.GetBindingExpression(TextBox.TextProperty).HasError)
                    {
                    errExist = true;
                    }
                }
            if (edtLocationEndZ.GetBindingExpression(TextBox.TextProperty) != null)
                {
                if (edtLocationEndZ.GetBindingExpression(TextBox.TextProperty).HasError)
                    {
                    errExist = true;
                    }
                }
            if (edtLocationStartX.GetBindingExpression(TextBox.TextProperty) != null)
                {
                if (edtLocationStartX.GetBindingExpression(TextBox.TextProperty).HasError)
                    {
                    errExist = true;
                    }
                }
            if (edtLocationStartY.GetBindingExpression(TextBox.TextProperty) != null)
                {
                if (edtLocationStartY.GetBindingExpression(TextBox.TextProperty).HasError)
                    {
                    errExist = true;
                    }
                }
            if (edtLocationStartZ.GetBindingExpression(TextBox.TextProperty) != null)
                {
                if (edtLocationStartZ.GetBindingExpression(TextBox.TextProperty).HasError)
                    {
                    errExist = true;
                    }
                }

            // Only the page created for this boundary's type is non-null, so at most one of the
            // page blocks below does any work.
            if (blockPage != null)
                {
                if (blockPage.edtFlux.GetBindingExpression(TextBox.TextProperty) != null)
                    {
                    if (blockPage.edtFlux.GetBindingExpression(TextBox.TextProperty).HasError)
                        {
                        errExist = true;
                        }
                    }
                }
            if (wallPage != null)
                {
                if (wallPage.edtFlux.GetBindingExpression(TextBox.TextProperty) != null)
                    {
                    if (wallPage.edtFlux.GetBindingExpression(TextBox.TextProperty).HasError)
                        {
                        errExist = true;
                        }
                    }
                if (wallPage.edtTemperture.GetBindingExpression(TextBox.TextProperty) != null)
                    {
                    if (wallPage.edtTemperture.GetBindingExpression(TextBox.TextProperty).HasError)
                        {
                        errExist = true;
                        }
                    }
                // The wall's thermal choice is copied into the model here, before the later
                // checks; for a wall, errExist already covers every field it can have. Example:
                // with rbFlux checked, int_thermal becomes 1 and tt takes wallPage.Flux; otherwise
                // int_thermal is 0 and tt takes wallPage.Temp. These values stay set even if a
                // later check returns.
                if (!errExist)
                    {
                    if (wallPage.rbFlux.IsChecked == true)
                        {
                        wall.int_thermal = 1;
                        wall.tt = wallPage.Flux;
                        }
                    else
                        {
                        wall.int_thermal = 0;
                        wall.tt = wallPage.Temp;
                        }
                    }
                }

            if (inletPage != null)
                {
                if (inletPage.edtAirflowU.GetBindingExpression(TextBox.TextProperty) != null)
                    {
                    if (inletPage.edtAirflowU.GetBindingExpression(TextBox.TextProperty).HasError)
                        {
                        errExist = true;
                        }
                    }
                if (inletPage.edtAirflowV.GetBindingExpression(TextBox.TextProperty) != null)
                    {
                    if (inletPage.edtAirflowV.GetBindingExpression(TextBox.TextProperty).HasError)
                        {
                        errExist = true;
                        }
                    }
                if (inletPage.edtAirflowW.GetBindingExpression(TextBox.TextProperty) != null)
                    {
                    if (inletPage.edtAirflowW.GetBindingExpression(TextBox.TextProperty).HasError)
                        {
                        errExist = true;
                        }
                    }
                if (inletPage.edtAirflowPressure.GetBindingExpression(TextBox.TextProperty) != null)
                    {
                    if (inletPage.edtAirflowPressure.GetBindingExpression(TextBox.TextProperty).HasError)
                        {
                        errExist = true;
                        }
                    }
                if (inletPage.edtAirflowCoefficient.GetBindingExpression(TextBox.TextProperty) != null)
                    {
                    if (inletPage.edtAirflowCoefficient.GetBindingExpression(TextBox.TextProperty).HasError)
                        {
                        errExist = true;
                        }
                    }
                if (inletPage.edtAirflowExponent.GetBindingExpression(TextBox.TextProperty) != null)
                    {
                    if (inletPage.edtAirflowExponent.GetBindingExpression(TextBox.TextProperty).HasError)
                        {
                        errExist = true;
                        }
                    }
                }
            if (outletPage != null)
                {
                if (outletPage.edtAirflowVelocity.GetBindingExpression(TextBox.TextProperty) != null)
                    {
                    if (outletPage.edtAirflowVelocity.GetBindingExpression(TextBox.TextProperty).HasError)
                        {
                        errExist = true;
                        }
                    }
                if (outletPage.edtAirflowPressure.GetBindingExpression(TextBox.TextProperty) != null)
                    {
                    if (outletPage.edtAirflowPressure.GetBindingExpression(TextBox.TextProperty).HasError)
                        {
                        errExist = true;
                        }
                    }
                if (outletPage.edtAirflowCoefficient.GetBindingExpression(TextBox.TextProperty) != null)
                    {
                    if (outletPage.edtAirflowCoefficient.GetBindingExpression(TextBox.TextProperty).HasError)
                        {
                        errExist = true;
                        }
                    }
                if (outletPage.edtAirflowExponent.GetBindingExpression(TextBox.TextProperty) != null)
                    {
                    if (outletPage.edtAirflowExponent.GetBindingExpression(TextBox.TextProperty).HasError)
                        {
                        errExist = true;
                        }
                    }
                }

            // One message covers all invalid fields; the validation rules have already outlined
            // the offending boxes.
            if (errExist)
                {
                MessageBox.Show("There are fields with invalid input.  These fields have a red outline.", MainWindowViewModel.APPNAME, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
                }

            // Walls, inlets and outlets must be flat. The six coordinates are resolved against the
            // mesh extents, and the boundary is rejected only when all three spans are non-zero.
            // Example: x 0 to 1, y 0 to 2, z 3 to 3 passes because z1 equals z2, while z 3 to 4
            // fails. A blockage creates none of these three pages, so it skips this rule.
            if ((wallPage != null) | (inletPage != null) | (outletPage != null))
                {
                double x1 = by.ResultX1(MWVM.CFD0prj.RegionMesh.Nextx, MWVM.CFD0prj.RegionMesh.Xextx); ;
                double x2 = by.ResultX2(MWVM.CFD0prj.RegionMesh.Nextx, MWVM.CFD0prj.RegionMesh.Xextx);
                double y1 = by.ResultY1(MWVM.CFD0prj.RegionMesh.Nexty, MWVM.CFD0prj.RegionMesh.Xexty);
                double y2 = by.ResultY2(MWVM.CFD0prj.RegionMesh.Nexty, MWVM.CFD0prj.RegionMesh.Xexty);
                double z1 = by.ResultZ1(MWVM.CFD0prj.RegionMesh.Nextz, MWVM.CFD0prj.RegionMesh.Xextz);
                double z2 = by.ResultZ2(MWVM.CFD0prj.RegionMesh.Nextz, MWVM.CFD0prj.RegionMesh.Xextz);
                if ((x1 != x2) && (y1 != y2) && (z1 != z2))
                    {
                    // Only the three flat types can reach this switch, so it names just those.
                    string msgWhat = "";
                    switch (by.type)
                        {
                        case Boundary.BEDMODE.WALL:
                            msgWhat = "Walls";
                            break;

                        case Boundary.BEDMODE.INLET:
                            msgWhat = "Inlets";
                            break;

                        case Boundary.BEDMODE.OUTLET:
                            msgWhat = "Outlets";
                            break;
                        }
                    MessageBox.Show(msgWhat + " are not allowed to be 3-dimensional.  They must be 2-dimensional", MainWindowViewModel.APPNAME, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                    }
                }

            // Rejects a name that another boundary in the project already uses; finding by itself
            // in the list passes through the Equals test. A null name skips this and the length
            // check and ends at the final message.
            if (by.name != null)
                {
                foreach (Boundary b in MWVM.CFD0prj.GetBoundaryList())
                    {
                    if (b.name == by.name)
                        {
                        if (!b.Equals(by))
                            {
                            MessageBox.Show("A boundary with this name already exists. Please use another name.", MainWindowViewModel.APPNAME, MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                            }
                        }
                    }
                }

            if (by.name != null)
                {
                // Names longer than 15 characters are refused; exactly 15 passes.
                if (by.name.Length > 15)
                    {
                    MessageBox.Show("The name of the boundary must be 15 characters or less.", MainWindowViewModel.APPNAME, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                    }
                }

            if ((by.name != null) && (by.name.Length > 0))
                {
                // With an acceptable name, the typed coordinates are replaced by their values
                // resolved against the mesh. For an axis whose definition type is D_VD the second
                // value is stored as its difference from the first. Example: X1 resolving to 2 and
                // X2 to 5 with enum_defx D_VD stores X2 as 3.
                if (by.name.IndexOf(' ') == -1 && by.name.IndexOf(',') == -1 && by.name.IndexOf('!') == -1)
                    {
                    by.X1 = by.ResultX1(MWVM.CFD0prj.RegionMesh.Nextx, MWVM.CFD0prj.RegionMesh.Xextx);
                    by.X2 = by.ResultX2(MWVM.CFD0prj.RegionMesh.Nextx, MWVM.CFD0prj.RegionMesh.Xextx) - (by.enum_defx == Boundary.BDEFTYPE.D_VD ? by.X1 : 0);
                    by.Y1 = by.ResultY1(MWVM.CFD0prj.RegionMesh.Nexty, MWVM.CFD0prj.RegionMesh.Xexty);
                    by.Y2 = by.ResultY2(MWVM.CFD0prj.RegionMesh.Nexty, MWVM.CFD0prj.RegionMesh.Xexty) - (by.enum_defy == Boundary.BDEFTYPE.D_VD ? by.Y1 : 0);
                    by.Z1 = by.ResultZ1(MWVM.CFD0prj.RegionMesh.Nextz, MWVM.CFD0prj.RegionMesh.Xextz);
                    by.Z2 = by.ResultZ2(MWVM.CFD0prj.RegionMesh.Nextz, MWVM.CFD0prj.RegionMesh.Xextz) - (by.enum_defz == Boundary.BDEFTYPE.D_VD ? by.Z1 : 0);
                    // Setting DialogResult closes the modal window and makes ShowDialog return
                    // true to the caller.
                    DialogResult = true;
                    return;
                    }
                }
            // Reached for a null or empty name, or one that contains a space, comma or exclamation
            // mark.
            MessageBox.Show("The boundary must have a name with no spaces, exclamation points or commas.", MainWindowViewModel.APPNAME, MessageBoxButton.OK, MessageBoxImage.Error);
            }

        /// <summary>
        /// Only closes the dialog; values that the bindings and handlers have already written into
        /// by are not restored here.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
            {
            DialogResult = false;
            }

        /// <summary>
        /// Enables the Z start and end boxes to suit the chosen location type and relabels the
        /// start field. Start/end and start/size enable both boxes; value, beginning and index 7
        /// enable only the start box; end, center and index 6 disable both and clear the label. The
        /// combo is bound to int_defz, so an index change made by that binding also passes through
        /// here and sets the initial state.
        /// </summary>
        private void cboLocationTypeZ_SelectionChanged(object sender, SelectionChangedEventArgs e)
            {
            switch (cboLocationTypeZ.SelectedIndex)
                {
                case (int)Boundary.BEDOFVALS.STARTEND:
                    edtLocationEndZ.IsEnabled = true;
                    edtLocationStartZ.IsEnabled = true;
                    txtLocationStartZ.Text = "Start/End";
                    break;

                case (int)Boundary.BEDOFVALS.STARTSIZE:
                    edtLocationEndZ.IsEnabled = true;
                    edtLocationStartZ.IsEnabled = true;
                    txtLocationStartZ.Text = "Start/Size";
                    break;

                case (int)Boundary.BEDOFVALS.VALUE:
                    edtLocationEndZ.IsEnabled = false;
                    edtLocationStartZ.IsEnabled = true;
                    txtLocationStartZ.Text = "Value";
                    break;

                case (int)Boundary.BEDOFVALS.BEGINNING:
                    edtLocationEndZ.IsEnabled = false;
                    edtLocationStartZ.IsEnabled = true;
                    txtLocationStartZ.Text = "Value";
                    break;

                case (int)Boundary.BEDOFVALS.END:
                    edtLocationEndZ.IsEnabled = false;
                    edtLocationStartZ.IsEnabled = false;
                    txtLocationStartZ.Text = "";
                    break;

                case (int)Boundary.BEDOFVALS.CENTER:
                    edtLocationEndZ.IsEnabled = false;
                    edtLocationStartZ.IsEnabled = false;
                    txtLocationStartZ.Text = "";
                    break;

                case 6:
                    edtLocationEndZ.IsEnabled = false;
                    edtLocationStartZ.IsEnabled = false;
                    txtLocationStartZ.Text = "";
                    break;

                case 7:
                    edtLocationEndZ.IsEnabled = false;
                    edtLocationStartZ.IsEnabled = true;
                    txtLocationStartZ.Text = "Value";
                    break;
                }
            }

        /// <summary>
        /// Same rules as the Z handler, applied to the Y boxes and label.
        /// </summary>
        private void cboLocationTypeY_SelectionChanged(object sender, SelectionChangedEventArgs e)
            {
            switch (cboLocationTypeY.SelectedIndex)
                {
                case (int)Boundary.BEDOFVALS.STARTEND:
                    edtLocationEndY.IsEnabled = true;
                    edtLocationStartY.IsEnabled = true;
                    txtLocationStartY.Text = "Start/End";
                    break;

                case (int)Boundary.BEDOFVALS.STARTSIZE:
                    edtLocationEndY.IsEnabled = true;
                    edtLocationStartY.IsEnabled = true;
                    txtLocationStartY.Text = "Start/Size";
                    break;

                case (int)Boundary.BEDOFVALS.VALUE:
                    edtLocationEndY.IsEnabled = false;
                    edtLocationStartY.IsEnabled = true;
                    txtLocationStartY.Text = "Value";
                    break;

                case (int)Boundary.BEDOFVALS.BEGINNING:
                    edtLocationEndY.IsEnabled = false;
                    edtLocationStartY.IsEnabled = true;
                    txtLocationStartY.Text = "Value";
                    break;

                case (int)Boundary.BEDOFVALS.END:
                    edtLocationEndY.IsEnabled = false;
                    edtLocationStartY.IsEnabled = false;
                    txtLocationStartY.Text = "";
                    break;

                case (int)Boundary.BEDOFVALS.CENTER:
                    edtLocationEndY.IsEnabled = false;
                    edtLocationStartY.IsEnabled = false;
                    txtLocationStartY.Text = "";
                    break;

                case 6:
                    edtLocationEndY.IsEnabled = false;
                    edtLocationStartY.IsEnabled = false;
                    txtLocationStartY.Text = "";
                    break;

                case 7:
                    edtLocationEndY.IsEnabled = false;
                    edtLocationStartY.IsEnabled = true;
                    txtLocationStartY.Text = "Value";
                    break;
                }
            }

        /// <summary>
        /// Same rules as the Z handler, applied to the X boxes and label.
        /// </summary>
        private void cboLocationTypeX_SelectionChanged(object sender, SelectionChangedEventArgs e)
            {
            switch (cboLocationTypeX.SelectedIndex)
                {
                case (int)Boundary.BEDOFVALS.STARTEND:
                    edtLocationEndX.IsEnabled = true;
                    edtLocationStartX.IsEnabled = true;
                    txtLocationStartX.Text = "Start/End";
                    break;

                case (int)Boundary.BEDOFVALS.STARTSIZE:
                    edtLocationEndX.IsEnabled = true;
                    edtLocationStartX.IsEnabled = true;
                    txtLocationStartX.Text = "Start/Size";
                    break;

                case (int)Boundary.BEDOFVALS.VALUE:
                    edtLocationEndX.IsEnabled = false;
                    edtLocationStartX.IsEnabled = true;
                    txtLocationStartX.Text = "Value";
                    break;

                case (int)Boundary.BEDOFVALS.BEGINNING:
                    edtLocationEndX.IsEnabled = false;
                    edtLocationStartX.IsEnabled = true;
                    txtLocationStartX.Text = "Value";
                    break;

                case (int)Boundary.BEDOFVALS.END:
                    edtLocationEndX.IsEnabled = false;
                    edtLocationStartX.IsEnabled = false;
                    txtLocationStartX.Text = "";
                    break;

                case (int)Boundary.BEDOFVALS.CENTER:
                    edtLocationEndX.IsEnabled = false;
                    edtLocationStartX.IsEnabled = false;
                    txtLocationStartX.Text = "";
                    break;

                case 6:
                    edtLocationEndX.IsEnabled = false;
                    edtLocationStartX.IsEnabled = false;
                    txtLocationStartX.Text = "";
                    break;

                case 7:
                    edtLocationEndX.IsEnabled = false;
                    edtLocationStartX.IsEnabled = true;
                    txtLocationStartX.Text = "Value";
                    break;
                }
            }

        /// <summary>
        /// Builds the dialog from by. InitializeBoundary runs first because it binds the controls
        /// shared by every type. The switch then casts by and calls the initializer that binds C1
        /// to C5 and sets up the page. A by.type outside the four cases leaves every page null and
        /// C1 to C5 unbound.
        /// </summary>
        private void BoundaryEdit_Loaded(object sender, RoutedEventArgs e)
            {
            // Initialize boundaries (applies to all boundaries)
            InitializeBoundary();

            switch (by.type)
                {
                // Each cast relies on by really being the subclass that by.type names; otherwise
                // the cast throws InvalidCastException.
                case Boundary.BEDMODE.BLOCKAGE:
                    bl = (Blockage)by;
                    InitializeBlock();
                    Title = "Edit Blockage";
                    break;

                case Boundary.BEDMODE.INLET:
                    inl = (Inlet)by;
                    InitializeInlet();
                    Title = "Edit Inlet";
                    break;

                case Boundary.BEDMODE.OUTLET:
                    outl = (Outlet)by;
                    InitializeOutlet();
                    Title = "Edit Outlet";
                    break;

                case Boundary.BEDMODE.WALL:
                    wall = (Wall)by;
                    InitializeWall();
                    Title = "Edit Wall";
                    break;
                }
            // Setting these controls raises their change handlers, which write the same values
            // back into by.
            cboLook.SelectedIndex = (int)by.VisualMode;

            if (by.Active)
                {
                rbActive.IsChecked = true;
                }
            else
                {
                rbInactive.IsChecked = true;
                }

            // Focusing the name box also selects its text through GotKeyboardFocusHandler.
            edtName.Focus();
            }

        /// <summary>
        /// Boundaries that cannot be deleted get their name, C boxes and active state locked, while
        /// the location boxes stay editable. The name binding has no validation rule and keeps the
        /// default update trigger. Each coordinate binding validates as a double on every
        /// keystroke, which lets btnOK_Click read HasError.
        /// </summary>
        private void InitializeBoundary()
            {
            if (!by.IsDeletable)
                {
                edtName.IsEnabled = false;
                edtC1.IsEnabled = false;
                edtC2.IsEnabled = false;
                edtC3.IsEnabled = false;
                edtC4.IsEnabled = false;
                edtC5.IsEnabled = false;
                rbActive.IsEnabled = false;
                rbInactive.IsEnabled = false;
                }
            Binding b = new Binding();
            b.Source = by;
            b.Path = new PropertyPath("name");
            edtName.SetBinding(TextBox.TextProperty, b);

            b = new Binding();
            b.Source = by;
            b.Path = new PropertyPath("X1");
            // DoubleValidationRule runs before the value reaches by, so rejected text leaves the
            // property at its last valid value and marks the binding with an error.
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtLocationStartX.SetBinding(TextBox.TextProperty, b);

            b = new Binding();
            b.Source = by;
            b.Path = new PropertyPath("X2");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtLocationEndX.SetBinding(TextBox.TextProperty, b);

            b = new Binding();
            b.Source = by;
            b.Path = new PropertyPath("Y1");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtLocationStartY.SetBinding(TextBox.TextProperty, b);

            b = new Binding();
            b.Source = by;
            b.Path = new PropertyPath("Y2");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtLocationEndY.SetBinding(TextBox.TextProperty, b);

            b = new Binding();
            b.Source = by;
            b.Path = new PropertyPath("Z1");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtLocationStartZ.SetBinding(TextBox.TextProperty, b);

            b = new Binding();
            b.Source = by;
            b.Path = new PropertyPath("Z2");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtLocationEndZ.SetBinding(TextBox.TextProperty, b);

            // The location-type combos bind their index to the stored type numbers, so the item
            // order must match those numbers; the selection handlers compare the index against
            // BEDOFVALS values.
            b = new Binding();
            b.Source = by;
            b.Path = new PropertyPath("int_defx");
            cboLocationTypeX.SetBinding(ComboBox.SelectedIndexProperty, b);

            b = new Binding();
            b.Source = by;
            b.Path = new PropertyPath("int_defy");
            cboLocationTypeY.SetBinding(ComboBox.SelectedIndexProperty, b);

            b = new Binding();
            b.Source = by;
            b.Path = new PropertyPath("int_defz");
            cboLocationTypeZ.SetBinding(ComboBox.SelectedIndexProperty, b);

            // The combo shows the project's shared color list, the same list btnColor_Click adds
            // to. IndexOf returns -1 when the boundary's color is not in the list, and that index
            // leaves nothing selected.
            ColorsCombo.ItemsSource = MWVM.CFD0prj.ColorList;
            ColorsCombo.SelectedIndex = MWVM.CFD0prj.ColorList.IndexOf(by.GetColor());
            }

        /// <summary>
        /// Binds C1 to C5 to the blockage's bc1 to bc5 with double validation, then hands the
        /// blockage to a new BlockPage and shows it in the frame.
        /// </summary>
        private void InitializeBlock()
            {
            Binding b = new Binding();
            b.Source = bl;
            b.Path = new PropertyPath("bc1");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtC1.SetBinding(TextBox.TextProperty, b);

            b = new Binding();
            b.Source = bl;
            b.Path = new PropertyPath("bc2");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtC2.SetBinding(TextBox.TextProperty, b);

            b = new Binding();
            b.Source = bl;
            b.Path = new PropertyPath("bc3");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtC3.SetBinding(TextBox.TextProperty, b);

            b = new Binding();
            b.Source = bl;
            b.Path = new PropertyPath("bc4");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtC4.SetBinding(TextBox.TextProperty, b);

            b = new Binding();
            b.Source = bl;
            b.Path = new PropertyPath("bc5");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtC5.SetBinding(TextBox.TextProperty, b);
            // The page gets its model before Navigate; btnOK_Click later reads the page's edtFlux
            // box for errors.
            blockPage = new BlockPage();
            blockPage.bl = bl;
            AirflowThermalFrame.Navigate(blockPage);
            }

        /// <summary>
        /// Binds C1 to C5 to ic1 to ic5, then creates the inlet page. For a boundary that cannot be
        /// deleted, the page's airflow controls are disabled before it is shown.
        /// </summary>
        private void InitializeInlet()
            {
            Binding b = new Binding();
            b.Source = inl;
            b.Path = new PropertyPath("ic1");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtC1.SetBinding(TextBox.TextProperty, b);

            b = new Binding();
            b.Source = inl;
            b.Path = new PropertyPath("ic2");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtC2.SetBinding(TextBox.TextProperty, b);

            b = new Binding();
            b.Source = inl;
            b.Path = new PropertyPath("ic3");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtC3.SetBinding(TextBox.TextProperty, b);

            b = new Binding();
            b.Source = inl;
            b.Path = new PropertyPath("ic4");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtC4.SetBinding(TextBox.TextProperty, b);

            b = new Binding();
            b.Source = inl;
            b.Path = new PropertyPath("ic5");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtC5.SetBinding(TextBox.TextProperty, b);

            inletPage = new InletPage();
            inletPage.inl = inl;
            if (!by.IsDeletable)
                {

                inletPage.cboAirflowType.IsEnabled = false;
                inletPage.edtAirflowU.IsEnabled = false;
                inletPage.edtAirflowV.IsEnabled = false;
                inletPage.edtAirflowW.IsEnabled = false;
                inletPage.edtAirflowPressure.IsEnabled = false;
                inletPage.edtAirflowCoefficient.IsEnabled = false;
                inletPage.edtAirflowExponent.IsEnabled = false;
                }
            AirflowThermalFrame.Navigate(inletPage);
            }

        /// <summary>
        /// Same pattern as InitializeInlet, bound to oc1 to oc5 and to the outlet page's type,
        /// velocity, pressure, coefficient and exponent controls.
        /// </summary>
        private void InitializeOutlet()
            {
            Binding b = new Binding();
            b.Source = outl;
            b.Path = new PropertyPath("oc1");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtC1.SetBinding(TextBox.TextProperty, b);

            b = new Binding();
            b.Source = outl;
            b.Path = new PropertyPath("oc2");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtC2.SetBinding(TextBox.TextProperty, b);

            b = new Binding();
            b.Source = outl;
            b.Path = new PropertyPath("oc3");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtC3.SetBinding(TextBox.TextProperty, b);

            b = new Binding();
            b.Source = outl;
            b.Path = new PropertyPath("oc4");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtC4.SetBinding(TextBox.TextProperty, b);

            b = new Binding();
            b.Source = outl;
            b.Path = new PropertyPath("oc5");
            b.ValidationRules.Add(new DoubleValidationRule());
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            edtC5.SetBinding(TextBox.TextProperty, b);

            outletPage = new OutletPage();
            outletPage.outl = outl;
            if (!by.IsDeletable)
                {

                outletPage.cboAirflowType.IsEnabled = false;
                outletPage.edtAirflowVelocity.IsEnabled = false;
                outletPage.edtAirflowPressure.IsEnabled = false;
                outletPage.edtAirflowCoefficient.IsEnabled = false;
                outletPage.edtAirflowExponent.IsEnabled = false;
                }
            AirflowThermalFrame.Navigate(outletPage);
            }

        /// <summary>
        /// A wall has no C values, so the five boxes are disabled and left unbound, and btnOK_Click
        /// skips them through its null binding checks. btnOK_Click later copies the wall page's
        /// thermal choice into int_thermal and tt.
        /// </summary>
        private void InitializeWall()
            {
            edtC1.IsEnabled = false;
            edtC2.IsEnabled = false;
            edtC3.IsEnabled = false;
            edtC4.IsEnabled = false;
            edtC5.IsEnabled = false;
            wallPage = new WallPage();
            wallPage.wall = wall;
            AirflowThermalFrame.Navigate(wallPage);
            }

        /// <summary>
        /// Only sets DrawingNeeded on the view model. by already holds the current edits, because
        /// the bindings update it as the user types.
        /// </summary>
        private void btnPreview_Click(object sender, RoutedEventArgs e)
            {
            MWVM.DrawingNeeded = true;
            }

        /// <summary>
        /// Stores the color picked from the shared list in by; the selected item is unboxed as a
        /// Color.
        /// </summary>
        private void ColorsCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
            {
            by.SetColor((Color)ColorsCombo.SelectedItem);
            }
        #endregion Private Methods
        }
    }
