/*
 * Builds and handles the per-boundary settings panel and backs two menu actions. MakeBoundaryGrid
 * creates a grid of controls, each tagged with the Boundary it edits. The handlers read that tag
 * back from the event source, update the boundary and set DrawingNeeded. DumpProjectResults asks
 * for an output file and pairs it with the project's ".out" file. mnuSimulation_SubmenuOpened
 * enables or disables the run menu items according to which configured files exist on disk.
 */
using CFD0_Project;
using CFD0_Project.nsBoundary;
using Dsafa.WpfColorPicker;
using Microsoft.Win32;
using OpenGLViewModel;
using ShapePrimitives;
using ShapePrimitives._3D;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CFD0_Editor
{
    public partial class MainWindowViewModel : OpenGlViewModel
    {
        #region Color Picker/Task Panel Controls
        /// <summary>
        /// Opens a color picker seeded with the boundary's current color. The color is stored only
        /// when the dialog returns true; cancelling or closing it leaves the boundary unchanged.
        /// </summary>
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)e.Source;
            Boundary bd = (Boundary)btn.Tag;

            ColorPickerDialog colorPicker = new ColorPickerDialog(bd.GetColor());
            colorPicker.Owner = OwnerWindow;
            bool? result = colorPicker.ShowDialog();
            if (result != null && (bool)result == true)
            {
                bd.SetColor(colorPicker.Color);

                // Depends on the button content built in MakeBoundaryGrid: a StackPanel whose
                // child 0 is the "Edit" label and child 1 is the swatch. Reordering those children
                // breaks this cast.
                TextBlock tb = (TextBlock)((StackPanel)btn.Content).Children[1];
                // The swatch is refreshed from GetColor rather than from the picker, so it shows
                // the value the boundary actually holds.
                tb.Background = new SolidColorBrush(bd.GetColor());

                DrawingNeeded = true;
            }
        }

        /// <summary>
        /// The combo item index is cast directly to Cube3D.VisualModes, so item order must match
        /// the enum: 0 is "Solid", 1 is "Wire Frame".
        /// </summary>
        private void cbo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cbo = (ComboBox)e.Source;
            Boundary bd = (Boundary)cbo.Tag;

            if ((int)bd.VisualMode != cbo.SelectedIndex)
            {
                bd.VisualMode = (Cube3D.VisualModes)cbo.SelectedIndex;
            }

            if (cbo.Parent != null)
            {
                Grid grd = (Grid)cbo.Parent;
                Slider sld = null;

                // Keeps the last Slider found in the parent grid. Grids built by MakeBoundaryGrid
                // contain no slider, so this step only matters for a combo hosted in a grid that
                // has one.
                foreach (var item in grd.Children)
                {
                    if (item is Slider)
                    {
                        sld = (Slider)item;
                    }
                }
                if (sld != null)
                {
                    // The slider is enabled only for index 1, the wire-frame mode.
                    if (cbo.SelectedIndex == 1)
                        sld.IsEnabled = true;
                    else
                        sld.IsEnabled = false;
                }
            }

            DrawingNeeded = true;
        }

        /// <summary>
        /// Shared by both radio buttons; Checked fires only on the button becoming checked. With no
        /// GroupName, WPF groups radio buttons by parent panel, so the pair in one StackPanel is
        /// mutually exclusive.
        /// </summary>
        private void rb_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = (RadioButton)e.Source;
            Boundary bd = (Boundary)rb.Tag;

            if ((string)rb.Content == "Active")
            {
                bd.Active = true;
            }
            else
                bd.Active = false;

            DrawingNeeded = true;
        }

        /// <summary>
        /// Lays out four rows in two columns: appearance, color, active state, then the Edit and
        /// Delete buttons.
        /// </summary>
        private Grid MakeBoundaryGrid(Boundary bd)
        {
            Grid grd = new Grid()
            {
                RowDefinitions =
                {
                    new RowDefinition(),
                    new RowDefinition(),
                    new RowDefinition(),
                    new RowDefinition()
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(),
                    new ColumnDefinition()
                }
            };

            TextBlock label = new TextBlock() { Text = "Appearance:" };
            label.Margin = new Thickness(5);
            label.VerticalAlignment = VerticalAlignment.Center;
            grd.Children.Add(label);

            ComboBox cbo = new ComboBox();
            cbo.SelectionChanged += cbo_SelectionChanged;
            cbo.Tag = bd;

            cbo.Items.Add("Solid");
            cbo.Items.Add("Wire Frame");
            // The handler is already attached, so this assignment can run cbo_SelectionChanged
            // during construction. cbo.Parent is still null at that point, so only the mode
            // comparison and DrawingNeeded take effect.
            cbo.SelectedIndex = (int)bd.VisualMode;
            cbo.SetValue(Grid.ColumnProperty, 1);
            cbo.Margin = new Thickness(5);

            grd.Children.Add(cbo);

            label = new TextBlock() { Text = "Color:" };
            label.SetValue(Grid.RowProperty, 1);
            label.Margin = new Thickness(5);
            label.VerticalAlignment = VerticalAlignment.Center;
            grd.Children.Add(label);

            //adding a colored text block
            Button btn;
            StackPanel stk = new StackPanel();
            stk.Orientation = Orientation.Horizontal;

            label = new TextBlock();
            label.Text = "Edit";
            label.Margin = new Thickness(2);

            TextBlock tb = new TextBlock();
            tb.Background = new SolidColorBrush(bd.GetColor());
            tb.Width = 100;
            tb.Margin = new Thickness(2);

            stk.Children.Add(label);
            stk.Children.Add(tb);

            btn = new Button();
            btn.Content = stk;
            btn.Click += btn_Click;
            btn.Tag = bd;


            btn.SetValue(Grid.RowProperty, 1);
            btn.SetValue(Grid.ColumnProperty, 1);
            btn.Margin = new Thickness(5);

            grd.Children.Add(btn);

            label = new TextBlock() { Text = "Active:" };
            label.SetValue(Grid.RowProperty, 2);
            label.Margin = new Thickness(5);
            label.VerticalAlignment = VerticalAlignment.Center;
            grd.Children.Add(label);

            StackPanel stp = new StackPanel();
            stp.Orientation = Orientation.Horizontal;
            stp.SetValue(Grid.RowProperty, 2);
            stp.SetValue(Grid.ColumnProperty, 1);

            RadioButton rb = new RadioButton();
            rb.Margin = new Thickness(5);
            rb.VerticalAlignment = VerticalAlignment.Center;
            rb.Tag = bd;
            rb.Content = "Active";
            // Non-deletable boundaries get disabled active/inactive buttons and, further down, a
            // disabled Delete button.
            if (!bd.IsDeletable)
                rb.IsEnabled = false;

            stp.Children.Add(rb);
            rb.Checked += rb_Checked;

            // The Checked handler is hooked before this, so the initial check calls rb_Checked and
            // writes the boundary's existing Active value back. The same happens for the Inactive
            // button below.
            if (bd.Active) rb.IsChecked = true;

            rb = new RadioButton();
            rb.Margin = new Thickness(5);
            rb.VerticalAlignment = VerticalAlignment.Center;
            rb.Tag = bd;
            rb.Content = "Inactive";
            if (!bd.IsDeletable)
                rb.IsEnabled = false;

            stp.Children.Add(rb);
            rb.Checked += rb_Checked;

            if (!bd.Active) rb.IsChecked = true;

            grd.Children.Add(stp);

            btn = new Button();
            btn.Content = "Edit...";
            btn.Click += btnEdit_Click;
            btn.Tag = bd;
            btn.SetValue(Grid.RowProperty, 3);
            btn.Margin = new Thickness(5);

            grd.Children.Add(btn);

            btn = new Button();
            btn.Content = "Delete";
            btn.Click += btnDelete_Click;
            btn.Tag = bd;
            btn.SetValue(Grid.RowProperty, 3);
            btn.SetValue(Grid.ColumnProperty, 1);
            btn.Margin = new Thickness(5);

            if (!bd.IsDeletable)
                btn.IsEnabled = false;

            grd.Children.Add(btn);

            return grd;
        }
        #endregion


        #region Results Report

        public void DumpProjectResults()
        {
            var sfd = new SaveFileDialog();
            sfd.Filter = "Tab Delimited Text file (*.txt)|*.txt";

            if (sfd.ShowDialog() == true)
            {
                // The results file is taken from the project's directory plus the project title.
                // For example, prjPath C:\work\a.cfd with title Room gives C:\work\Room.out. The
                // user's chosen file is passed as the second argument.
                string path = Path.GetDirectoryName(CFD0prj.prjPath);

                path = path + @"\" + CFD0prj.SimParams.Prjtitle + ".out";
                CFD0prj.DumpBinaryResults(path, sfd.FileName);
            }
        }

        #endregion

        #region FDS Simulation Menu Items

        /// <summary>
        /// The SMV item needs three things: a non-empty SMVpath, that file existing, and a file
        /// named like the project with a "smv" extension. The FDS item only needs FDSpath to exist.
        /// Each flag is recomputed every time the submenu opens.
        /// </summary>
        public void mnuSimulation_SubmenuOpened()
        {
            if (SMVpath != null && SMVpath.Length > 0)
            {
                if (File.Exists(SMVpath))
                {
                    string smvfilepath = Path.ChangeExtension(CFD0prj.prjPath, "smv");
                    if (File.Exists(smvfilepath))
                    {
                        RunSMVMenuIsEnabled = true;
                    }
                    else
                        RunSMVMenuIsEnabled = false;
                }
                else
                    RunSMVMenuIsEnabled = false;
            }
            else
                RunSMVMenuIsEnabled = false;


            if (FDSpath != null && FDSpath.Length > 0)
            {
                if (File.Exists(FDSpath))
                {
                    RunFDSMenuIsEnabled = true;
                }

                else
                    RunFDSMenuIsEnabled = false;
            }
            else
                RunFDSMenuIsEnabled = false;
        }

        #endregion
    }
}
