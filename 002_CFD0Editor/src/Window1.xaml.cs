/*
 * Main editor window code-behind that hosts an OpenTK GLControl inside a WPF WindowsFormsHost and
 * hands nearly all user actions to a single MainWindowViewModel. The constructor binds the
 * standard Open, Save and New commands plus a custom exit command, creates the GL control,
 * attaches its mouse, size, load and paint events, and only then builds the view model around that
 * control and this window. Menu, sidebar, boundary-list and popup handlers carry no state of their
 * own and just forward to the view model. The About box, the keyboard-shortcut help and focusing
 * the picker slider are the main things handled locally.
 */
using CFD0_Editor.Commmands;
using OpenTK.Graphics.OpenGL;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Point = System.Windows.Point;

namespace CFD0_Editor
{
    public partial class Window1 : Window
    {
        /// <summary>
        /// Created once in the constructor and also made the DataContext, so XAML bindings and
        /// every forwarding handler here talk to the same instance.
        /// </summary>
        MainWindowViewModel ViewModel;

        /// <summary>
        /// WinForms OpenGL surface placed in WinFormsHost; the view model receives this same
        /// reference, and its Size is read when the surface is resized.
        /// </summary>
        OpenTK.GLControl GlControl;

        public Window1()
        {
            InitializeComponent();
            
            // Routing the built-in ApplicationCommands to the menu handlers lets their standard
            // key gestures, such as Ctrl+O, run the same code as the menu items.
            this.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Open, mnuFileOpenProject_Click));
            this.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.Save, mnuFileSaveProject_Click));
            this.CommandBindings.Add(new System.Windows.Input.CommandBinding(System.Windows.Input.ApplicationCommands.New, mnuFileNewProject_Click));

            // The custom exit command ends in Close(), which raises Closing, so leaving by this
            // command still goes through the view model's closing logic.
            this.CommandBindings.Add(new System.Windows.Input.CommandBinding(MainWindowCommandClass.commExit, mnuFileExit_Click));

            // Echoes Debug trace output to the console.
            TextWriterTraceListener myWriter = new TextWriterTraceListener(System.Console.Out);

            Debug.Listeners.Add(myWriter);
            // Handlers are attached before the control is put into the host, so they are in place
            // whenever the control raises Load, Paint or SizeChanged.
            GlControl = new OpenTK.GLControl();
            GlControl.MouseMove += GlControl_MouseMove;
            GlControl.SizeChanged += GlControl_SizeChanged;
            GlControl.Load += GlControl_Load;
            GlControl.Paint += GlControl_Paint;
            GlControl.MouseDown += GlControl_MouseDown;

            WinFormsHost.Child = GlControl;

            // The view model is built after GlControl exists because it takes the control as an
            // argument; DataContext is assigned afterwards so bindings resolve against a ready
            // object.
            ViewModel = new MainWindowViewModel(GlControl, this);
            this.DataContext = ViewModel;

            Closing += Window1_Closing;
        }

        /// <summary>
        /// GetCommandLineArgs puts the program path at index 0, so index 1 is the first user
        /// argument. Its extension is lowered and then matched ordinally, so "Model.CFD0" opens,
        /// while "model.cfd0.bak" or a missing argument leaves the editor empty. Any further
        /// arguments are ignored.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string[] args = Environment.GetCommandLineArgs();

            if (args.GetLength(0) > 1 && args[1].ToLowerInvariant().EndsWith(".cfd0", StringComparison.Ordinal))
            {
                ViewModel.OpenProject(args[1]);
            }
        }

        /// <summary>
        /// Right and left clicks take different routes: right passes only the click position, left
        /// passes the raw event. A button value that is not exactly Left or Right, such as the
        /// middle button, does nothing.
        /// </summary>
        void GlControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            if (e.Button == MouseButtons.Right)
            {
                ViewModel.GLElement_RightClick(new System.Drawing.Point(e.X, e.Y));
            }
            if (e.Button == MouseButtons.Left)
            {
                ViewModel.GlControl_MouseDown(sender, e);
            }
        }

        /// <summary>
        /// All drawing is delegated; this runs whenever WinForms asks the GL surface to repaint.
        /// </summary>
        private void GlControl_Paint(object sender, PaintEventArgs e)
        {
            ViewModel.Paint();
        }

        /// <summary>
        /// Load marks the point where the GL control is set up, so GL-dependent initialisation in
        /// the view model is triggered from here.
        /// </summary>
        private void GlControl_Load(object sender, EventArgs e)
        {
            ViewModel.GlInitialized();
        }

        /// <summary>
        /// Passes the control's current pixel size so the view model can match its drawing to the
        /// new surface size.
        /// </summary>
        void GlControl_SizeChanged(object sender, EventArgs e)
        {
            ViewModel.GLElement_SizeChanged(GlControl.Size);
        }

        /// <summary>
        /// Converts the WinForms integer coordinates to a WPF Point and reports whether the left
        /// button is held, which is what marks a drag (rotation by default, per the shortcuts
        /// help).
        /// </summary>
        void GlControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ViewModel.GLElement_GLMouseMove(sender, new System.Windows.Point(e.X, e.Y), e.Button == System.Windows.Forms.MouseButtons.Left);
        }

        /// <summary>
        /// The CancelEventArgs is forwarded unchanged, so the view model can set Cancel and keep
        /// the window open.
        /// </summary>
        private void Window1_Closing(object sender, CancelEventArgs e)
        {
            ViewModel.Window1_Closing(sender, e);
        }

        private void mnuViewSidebar_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.ViewSidebarClicked();
        }

        private void mnuFileOpenProject_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.OpenProject();
        }

        private void mnuFileSaveProject_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.saveProject();
        }

        private void mnuProjectEditRegions_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.EditRegions();
        }

        private void mnuProjectProblemDescription_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.EditSimParams();
        }

        private void mnuProjectRunCFD0_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.RunCFD0Sim();
        }

        private void mnuProjectCoupleWith_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.CopleProject();
        }

        private void mnuProjectCreateCpl0_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.CreateCPL0File();
        }

        private void mnuFileSaveProjectAs_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.SaveProjectAs();
        }

        /// <summary>
        /// CodeBase is a URI string, so it goes through Uri.LocalPath to get a file path whose last
        /// write time stands as the editor's timestamp. The GL version is read from whatever OpenGL
        /// context is current on this thread. The version string comes from the executing assembly.
        /// </summary>
        private void mnuHelpAbout_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Uri dllInfo = new System.Uri(Assembly.GetEntryAssembly().CodeBase);
            DateTime d = System.IO.File.GetLastWriteTime(dllInfo.LocalPath);
            // Two slots only, to receive the major and minor version numbers through the out
            // parameters.
            int[] MyInt = new int[2];
            GL.GetInteger(GetPName.MajorVersion, out MyInt[0]);
            GL.GetInteger(GetPName.MinorVersion, out MyInt[1]);

            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            System.Windows.MessageBox.Show(this, "CFD0 " + version + System.Environment.NewLine + System.Environment.NewLine + "Editor: " + System.Environment.NewLine +
                d.ToString() + 
                System.Environment.NewLine +System.Environment.NewLine+
                "Solver: " + System.Environment.NewLine +
                GetCFD0Timestamp() + 
                System.Environment.NewLine + System.Environment.NewLine + "OpenGL Context Version: " +
                MyInt[0].ToString() + "." + MyInt[1].ToString(),
                 MainWindowViewModel.APPNAME, MessageBoxButton.OK, MessageBoxImage.Information);
           }

        /// <summary>
        /// Looks for CFD0.exe in the same folder as the executing assembly and uses its last write
        /// time as the solver timestamp. If the file is absent, GetLastWriteTime returns a fixed
        /// placeholder date instead of throwing, so the About box still opens.
        /// </summary>
        string GetCFD0Timestamp()
        {
            DateTime d = System.IO.File.GetLastWriteTime(Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "CFD0.exe"));
            return d.ToString();
        }

        private void mnuFileNewProject_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.NewProject();
        }

        /// <summary>
        /// Close() raises Closing, so the view model can still cancel exiting from the menu.
        /// </summary>
        private void mnuFileExit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void mnuProjectOpenResultsFile_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.OpenProjectResultsFile();
        }

        private void mnuProjectDumpResults_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.DumpProjectResults();
        }

        private void btnCloseSidebar_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.CloseSidebar();
        }

        /// <summary>
        /// Window-level key presses go to the view model, which owns the camera-mode keys listed in
        /// the shortcuts help.
        /// </summary>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ViewModel.KeyDown(sender, e);
        }

        private void mnuProjectRunFDS_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.RunFDS();
        }

        private void btnOpenSidebar_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.OpenSidebar();
        }

        private void mnuProjectSetFDS_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.SetFDSLocation();
        }

        private void mnuProjectRunSMV_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.RunSmokeView();
        }

        private void mnuProjectSetSMV_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.SetSmokeViewLocation();
        }

        /// <summary>
        /// Runs each time the Simulation menu opens rather than once, so the view model works from
        /// the project state at that moment.
        /// </summary>
        private void mnuSimulation_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            ViewModel.mnuSimulation_SubmenuOpened();
        }

        private void ResetView_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ResetCamera();
        }

        /// <summary>
        /// Static text only; the keys it describes are acted on by the view model through
        /// Window_KeyDown.
        /// </summary>
        private void mnuHelpKeyboardShortcuts_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.MessageBox.Show("By default pressing and holding the left mouse button while moving the mouse or using keyboard arrows rotates the model."+System.Environment.NewLine +
            "Other modes are put into effect when holding the following keys: "+System.Environment.NewLine+
            "(P) Pan"+System.Environment.NewLine+
            "(M) Move"+System.Environment.NewLine+
            "(T) Tilt"+System.Environment.NewLine+
            "(L) Look"+System.Environment.NewLine+
            "(X) X-Axis Rotation"+System.Environment.NewLine+
            "(Y) Y-Axis Rotation"+System.Environment.NewLine+
            "(Z) Z-Axis Rotation"+System.Environment.NewLine+System.Environment.NewLine+
            "Press A to toggle the display of the axes."+System.Environment.NewLine+
            "Press R to reset the camera position to it's initial position","Keyboard Shortcuts");
        }

        #region ResultsView Sidebar

        /// <summary>
        /// Same call as btnVectorApply_Click; both Apply buttons rebuild the plots from the current
        /// sidebar settings.
        /// </summary>
        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.CreatePlots();
        }
        private void btnRun_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.RunResultsDisplay();
        }

        /// <summary>
        /// The up/down button pairs below each move one display setting a step; they pass no value,
        /// so any limits on that setting sit in the view model.
        /// </summary>
        private void btnCellsToSkipUp_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.IncreaseCellsToSkip();
        }

        private void btnCellsToSkipDown_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.DecreaseCellsToSkip();
        }

        private void btnVectorMultUp_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.IncreaseVectorMultiplier();
        }

        private void btnVectorMultDown_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.DecreaseVectorMultiplier();
        }

        private void btnVectorCVDown_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.GotoLowerCVVector();
        }

        private void btnVectorCVUp_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.GotoHigherCVVector();
        }

        private void btnCVCVUp_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.GotoHigherCVCV();
        }

        private void btnCVCVDown_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.GotoLowerCVCV();
        }

        private void btnFloodCVUp_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.GotoHigherCVFlood();
        }

        private void btnFloodCVDown_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.GotoLowerCVFlood();
        }

        private void btnRateUp_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.IncreaseFrameRate();
        }

        private void btnRateDown_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.DecreaseFrameRate();
        }

        private void btnTimeUp_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.GotoNextTimestep();
        }

        private void btnTimeDown_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.GototPreviousTimeStep();
        }

        /// <summary>
        /// Unlike the step buttons, the Pick handlers pass the clicked button control itself,
        /// giving the view model the UI element tied to the setting being picked.
        /// </summary>
        private void btnCVCVPick_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.PickaCVCV(btnCVCVPick);
        }

        /// <summary>
        /// Close and Cancel call different view model methods, so the popup can end by keeping or
        /// by discarding the picked value as the view model decides.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ClosePopup();
        }

        private void btnVectorCVPick_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.PickaCVVector(btnVectorCVPick);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.CancelPopup();
        }

        private void btnVectorMultPick_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.PickaMultiplierVector(btnVectorMultPick);
        }

        private void btnCellsToSkipPick_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.PickCellsToSkip(btnCellsToSkipPick);
        }

        private void btnFloodCVPick_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.PickaCVFlood(btnFloodCVPick);
        }

        private void btnTimePick_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.PickaTime(btnTimePick);
        }

        private void btnRatePick_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.PickaFrameRate(btnRatePick);
        }


        private void btnVectorApply_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.CreatePlots();
        }


        /// <summary>
        /// Applies the every-nth-slice choice as its own action, separate from the plot Apply
        /// buttons.
        /// </summary>
        private void btnApplySlices_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.UseEveryNthOutputSlice();
        }


        #region Boundaries
        /// <summary>
        /// Each boundary kind (blockage, inlet, outlet, wall) has the same four handlers: new,
        /// edit, delete, and a list double-click.
        /// </summary>
        private void btnNewBlockage_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.CreateNewBlockage();
        }
        private void btnEditBlockage_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.EditBlockage();
        }
        private void btnDeleteBlockage_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ViewModel.DeleteBlockage();
        }

        /// <summary>
        /// Double-clicking the list does exactly what the Edit button does, acting on the view
        /// model's notion of the current item.
        /// </summary>
        private void lstBlockages_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ViewModel.EditBlockage();
        }


        private void btnNewInlet_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.CreateNewInlet();
        }

        private void btnEditInlet_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.EditInlet();
        }

        private void btnDeleteInlet_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.DeleteInlet();
        }

        private void lstInlets_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ViewModel.EditInlet();

        }

        private void btnNewOutlet_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.CreateNewOutlet();
        }

        private void btnEditOutlet_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.EditOutlet();
        }

        private void btnDeleteOutlet_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.DeleteOutlet();
        }

        private void lstOutlets_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ViewModel.EditOutlet();

        }

        private void btnNewWall_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.CreateNewWall();
        }

        private void btnEditWall_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.EditWall();
        }

        private void btnDeleteWall_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.DeleteWall();
        }

        private void lstWalls_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ViewModel.EditWall();
        }
        #endregion

        /// <summary>
        /// Focusing the slider when the picker popup opens sends keyboard input to it straight
        /// away, without a click first.
        /// </summary>
        private void popCVPicker_Opened(object sender, EventArgs e)
        {
            PopupSlider.Focus();
        }
        #endregion

    }
}
