/*
 * Main window view model: the current project, the results plot state and the heads-up display,
 * with the commands for project files, coupling with CONTAM, running simulations, boundaries and
 * the legend. SetProject makes a project current, stopping the timer, dropping results and
 * drawables and clearing changeMade; edits set changeMade, saving clears it, and SaveChangesFirst
 * checks it before a new project, an open or closing the window. Reading results fills the flood
 * plot list and slice ranges, then switches the plots on through ShowVectorPlot and ShowFloodPlot,
 * whose setters rebuild the plots with CreatePlots. Simulations run on a background thread and
 * report back through the window's dispatcher.
 */
using CFD0_Project;
using CFD0_Project.nsBoundary;
using CFD0_Project.nsVar;
using ContamBase;
using Microsoft.Win32;
using OpenGLViewModel;
using OpenGLViewModel._3D;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using ShapePrimitives;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;

namespace CFD0_Editor
{
    public partial class MainWindowViewModel : OpenGlViewModel
    {
        #region State

        /// <summary>
        /// Replaced by SetProject, which also resets the view state tied to the project.
        /// </summary>
        public CFD0Project CFD0prj;
        private Window OwnerWindow;
        /// <summary>
        /// Ticks TimerRate times a second; SetProject stops it so no tick runs against a project
        /// that has been replaced.
        /// </summary>
        private DispatcherTimer timer;
        private int TimerRate;
        /// <summary>
        /// Set by edits and couplings, cleared by a successful save and by SetProject;
        /// SaveChangesFirst asks the user only while it is set.
        /// </summary>
        private bool changeMade;
        private bool DisableUI;
        /// <summary>
        /// Keeps RunCFD0Sim and RunFDS from starting a second run; cleared on the UI thread when
        /// the runner reports it has finished.
        /// </summary>
        private bool RunningSimulation;
        private string OverlayText;
        private Popup myPopup;
        /// <summary>
        /// Set by SetSmokeViewLocation and used by RunSmokeView; FDSpath starts at the copy beside
        /// the program and is replaced by SetFDSLocation.
        /// </summary>
        private string SMVpath;
        private string FDSpath;

        private PopupUse popupUse;
        private Dimension ControlVolumeDimension;
        private Dimension VectorPlotDimension;
        private Dimension FloodPlotDimension;
        /// <summary>
        /// Value is the index of the shown slice and Min, Max its range; with no output slices the
        /// vector and flood Max become -1.
        /// </summary>
        private int CVCV_Value, CVCV_Min, CVCV_Max;
        private int VectorSlice_Value, VectorSlice_Min, VectorSlice_Max;
        private int FloodSlice_Value, FloodSlice_Min, FloodSlice_Max;
        private double VectorPlotMinValue, VectorPlotMaxValue;
        private double FloodPlotMinValue, FloodPlotMaxValue;
        private scalar resultToPlot;

        // Colours of the ten tenths of a plot's range, from its minimum up, and of the values beyond it
        private System.Windows.Media.Color[] PlotColors = { Colors.Blue, Colors.DodgerBlue, Colors.DeepSkyBlue, Colors.Cyan, Colors.SpringGreen,
                                                            Colors.Lime, Colors.GreenYellow, Colors.Yellow, Colors.Orange, Colors.Red };
        /// <summary>
        /// Used for the top and bottom boxes of the legend drawn by DrawLegend.
        /// </summary>
        private System.Windows.Media.Color PlotOverColor = Colors.DarkRed;
        private System.Windows.Media.Color PlotUnderColor = Colors.Navy;

        private ObservableCollection<OpenGLDrawable> VectorPlotLines = new ObservableCollection<OpenGLDrawable>();
        private ObservableCollection<OpenGLDrawable> FloodPlotPlanes = new ObservableCollection<OpenGLDrawable>();
        private ObservableCollection<OpenGLDrawable> ControlVolumePlotLines = new ObservableCollection<OpenGLDrawable>();
        private ObservableCollection<OpenGLDrawable> AxisDisplayItems = new ObservableCollection<OpenGLDrawable>();
        private List<OpenGLDrawable> RecycledVectorLinesList = new List<OpenGLDrawable>();
        private List<OpenGLDrawable> RecycledFloodPlanesList = new List<OpenGLDrawable>();

        private TextPrinter HudTextPrinter;
        private System.Drawing.Font HudFont;
        private System.Drawing.Font HudLargeFont;
        /// <summary>
        /// Set once results are read and cleared by SetProject.
        /// </summary>
        private bool showLegend;

        public bool ResultsAvailable { get; set; }
        public float VectorMin { get; set; }
        public float VectorMax { get; set; }
        public float FloodMin { get; set; }
        public float FloodMax { get; set; }
        public double CurrentFloodControlVolume { get; set; }
        public string CurrentDateTime { get; set; }

        #endregion

        #region Bound Properties

        private bool showVectorPlot;
        /// <summary>
        /// Every set rebuilds the plots through CreatePlots, even when the value doesn't change.
        /// </summary>
        public bool ShowVectorPlot
        {
            get { return showVectorPlot; }
            set { showVectorPlot = value; OnPropertyChanged("ShowVectorPlot"); CreatePlots(); }
        }

        private bool showFloodPlot;
        public bool ShowFloodPlot
        {
            get { return showFloodPlot; }
            set { showFloodPlot = value; OnPropertyChanged("ShowFloodPlot"); CreatePlots(); }
        }

        private Blockage selectedBlockage;
        /// <summary>
        /// Set by btnEdit_Click just before the matching edit method runs; the same holds for the
        /// inlet, outlet and wall below.
        /// </summary>
        public Blockage SelectedBlockage
        {
            get { return selectedBlockage; }
            set { selectedBlockage = value; OnPropertyChanged("SelectedBlockage"); }
        }

        private Inlet selectedInlet;
        public Inlet SelectedInlet
        {
            get { return selectedInlet; }
            set { selectedInlet = value; OnPropertyChanged("SelectedInlet"); }
        }

        private Outlet selectedOutlet;
        public Outlet SelectedOutlet
        {
            get { return selectedOutlet; }
            set { selectedOutlet = value; OnPropertyChanged("SelectedOutlet"); }
        }

        private Wall selectedWall;
        public Wall SelectedWall
        {
            get { return selectedWall; }
            set { selectedWall = value; OnPropertyChanged("SelectedWall"); }
        }

        private Visibility sidebarScrollViewerVisibility;
        public Visibility SidebarScrollViewerVisibility
        {
            get { return sidebarScrollViewerVisibility; }
            set { sidebarScrollViewerVisibility = value; OnPropertyChanged("SidebarScrollViewerVisibility"); }
        }

        private Visibility openSidebarButtonVisibility;
        public Visibility OpenSidebarButtonVisibility
        {
            get { return openSidebarButtonVisibility; }
            set { openSidebarButtonVisibility = value; OnPropertyChanged("OpenSidebarButtonVisibility"); }
        }

        private Visibility closeSidebarButtonVisibility;
        public Visibility CloseSidebarButtonVisibility
        {
            get { return closeSidebarButtonVisibility; }
            set { closeSidebarButtonVisibility = value; OnPropertyChanged("CloseSidebarButtonVisibility"); }
        }

        private bool viewSidebarMenuIsChecked;
        public bool ViewSidebarMenuIsChecked
        {
            get { return viewSidebarMenuIsChecked; }
            set { viewSidebarMenuIsChecked = value; OnPropertyChanged("ViewSidebarMenuIsChecked"); }
        }

        private bool runSMVMenuIsEnabled;
        public bool RunSMVMenuIsEnabled
        {
            get { return runSMVMenuIsEnabled; }
            set { runSMVMenuIsEnabled = value; OnPropertyChanged("RunSMVMenuIsEnabled"); }
        }

        private bool runFDSMenuIsEnabled;
        public bool RunFDSMenuIsEnabled
        {
            get { return runFDSMenuIsEnabled; }
            set { runFDSMenuIsEnabled = value; OnPropertyChanged("RunFDSMenuIsEnabled"); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Starts with an empty project, so CFD0prj is set as soon as the view model exists.
        /// </summary>
        public MainWindowViewModel(OpenTK.GLControl GlControl, Window OwnerWindow) : base(GlControl)
        {
            this.OwnerWindow = OwnerWindow;

            timer = new DispatcherTimer();
            timer.Tick += timer_Tick;
            TimerRate = 10;
            // The interval comes from integer division: 1000 / 10 gives 100 ms, so ten ticks a
            // second.
            timer.Interval = TimeSpan.FromMilliseconds(1000 / TimerRate);
            TimerRateString = TimerRate.ToString() + " fps";
            RunButtonContent = "Run";

            VectorMultiplier = 1;
            SliceInterval = "1";
            FloodPlotsAvailable = new ObservableCollection<String>();

            HudFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 10.0f);
            HudLargeFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 20.0f);
            HudTextPrinter = new TextPrinter(TextQuality.High);

            // FDS5 is started from the program's folder
            FDSpath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "FDS5.exe");

            // The CONTAM library's messages are shown in boxes owned by the main window.
            clsProject.MessagePasser.UserMessageGenerated += MessagePasser_UserMessageGenerated;

            OpenSidebar();
            SetProject(new CFD0Project());
        }

        private void MessagePasser_UserMessageGenerated(int severity, string Message)
        {
            // Severity 2 or more shows an error icon; 1 or less shows a warning.
            MessageBox.Show(OwnerWindow, Message, APPNAME, MessageBoxButton.OK, severity > 1 ? MessageBoxImage.Error : MessageBoxImage.Warning);
        }

        // Makes Prj the project shown, with no results
        private void SetProject(CFD0Project Prj)
        {
            timer.Stop();
            CFD0prj = Prj;
            ResultsAvailable = VectorPlotExpEnabled = FloodPlotExpEnabled = DateTimeExpEnabled = false;
            showLegend = false;
            FloodPlotsAvailable.Clear();
            VectorPlotLines.Clear();
            FloodPlotPlanes.Clear();
            AxisDisplayItems.Clear();

            // The draw lists are emptied before ChangeOfProject and AddPersistentItemsToDraw
            // refill them for the new project; reversing the order would leave the new project's
            // items cleared.
            IndividualThingsToDraw3D.Clear();
            ListsofThingsToDraw3D.Clear();
            ListsofUnlitThingsToDraw3D.Clear();
            ChangeOfProject(Prj);
            AddPersistentItemsToDraw();

            // Runs after ChangeOfProject so that the mesh counts read belong to the new project.
            InitCVPlot();
            changeMade = false;
            ResetCamera();
            DrawingNeeded = true;
        }

        // Puts the control volume plot on the first control volume of its direction, once the mesh has any
        private void InitCVPlot()
        {
            // The plot is enabled only when the mesh has at least one control volume in each of x,
            // y and z; otherwise its lines are removed.
            CVCV_Value = 0;
            CVPlotExpEnabled = CFD0prj.RegionMesh.Ncvx > 0 && CFD0prj.RegionMesh.Ncvy > 0 && CFD0prj.RegionMesh.Ncvz > 0;
            if (!CVPlotExpEnabled)
            {
                ControlVolumePlotLines.Clear();
                return;
            }
            switch (ControlVolumeDimension)
            {
                case Dimension.X:
                    UseCVDimensionX = true;
                    break;
                case Dimension.Y:
                    UseCVDimensionY = true;
                    break;
                default:
                    // Dimension.Z and any other value fall here, so the z direction is the
                    // default.
                    UseCVDimensionZ = true;
                    break;
            }
        }

        #endregion

        #region Project Files

        public void NewProject()
        {
            if (SaveChangesFirst())
                SetProject(new CFD0Project());
        }

        public void OpenProject()
        {
            // Returns without opening anything when the user cancels the save prompt.
            if (!SaveChangesFirst())
                return;

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "CFD0 Project (*.cfd0)|*.cfd0";
            if (ofd.ShowDialog() == true)
                OpenProject(ofd.FileName);
        }

        /// <summary>
        /// Doesn't offer to save changes itself; the dialog overload above does that first.
        /// LoadProject returning true is taken as failure, and then the current project stays in
        /// place.
        /// </summary>
        public void OpenProject(string FileName)
        {
            CFD0Project Prj = new CFD0Project();
            Prj.prjPath = FileName;
            if (Prj.LoadProject())
            {
                MessageBox.Show(OwnerWindow, "Unable to read the project file " + FileName, APPNAME, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            SetProject(Prj);
        }

        public bool saveProject()
        {
            // An unsaved project has no path, so the user picks one; SaveProjectAs sets it and
            // calls back here, which then saves directly.
            if (CFD0prj.prjPath.Length == 0)
                return SaveProjectAs();

            // The return value of SaveProject is not checked, so changeMade is cleared and true is
            // returned.
            CFD0prj.SaveProject();
            changeMade = false;
            return true;
        }

        public bool SaveProjectAs()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "CFD0 Project (*.cfd0)|*.cfd0";
            // Cancelling the dialog returns false, which callers take as the save having failed.
            if (sfd.ShowDialog() != true)
                return false;

            CFD0prj.prjPath = sfd.FileName;
            return saveProject();
        }

        // Offers to save the changes made; false when the user cancels
        private bool SaveChangesFirst()
        {
            if (!changeMade)
                return true;

            // Yes gives the result of saving, so cancelling Save As also cancels; No goes on
            // without saving; Cancel or closing the box gives false.
            switch (MessageBox.Show(OwnerWindow, "Save the changes to the project?", APPNAME, MessageBoxButton.YesNoCancel, MessageBoxImage.Question))
            {
                case MessageBoxResult.Yes:
                    return saveProject();
                case MessageBoxResult.No:
                    return true;
                default:
                    return false;
            }
        }

        public void Window1_Closing(object sender, CancelEventArgs e)
        {
            // Cancelling the prompt keeps the window open.
            if (!SaveChangesFirst())
                e.Cancel = true;
        }

        #endregion

        #region Project Menu

        public void EditRegions()
        {
            RegionsDlg dlg = new RegionsDlg(CFD0prj.RegionMesh);
            dlg.Owner = OwnerWindow;
            if (dlg.ShowDialog() != true)
                return;

            // After OK the mesh is rebuilt from its regions, and the control volume plot and
            // camera are reset since the cell counts and extent may differ.
            CFD0prj.RegionMesh.fromRegions();
            changeMade = true;
            InitCVPlot();
            ResetCamera();
            DrawingNeeded = true;
        }

        // Couples the project with a CFD zone of a CONTAM project: its paths become inlets and its sources blockages
        public void CopleProject()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "CONTAM Project (*.prj)|*.prj";
            if (ofd.ShowDialog() != true)
                return;

            clsProject prj = new clsProject(new clsConfiguration());
            // prjRead returning true is taken as failure; nothing is changed then.
            if (prj.prjRead(ofd.FileName, false))
                return;

            List<ContamBase.nsIcons.Zone> CFDZones = prj.ZoneList.Where(z => z.CFDZN).ToList();
            // With exactly one CFD zone it is taken without asking; otherwise the user is asked
            // zone by zone until a Yes. For three zones answered No then Yes, the second is taken
            // and the third never asked; all No gives null.
            ContamBase.nsIcons.Zone zone = CFDZones.FirstOrDefault(z => CFDZones.Count == 1 ||
                MessageBox.Show(OwnerWindow, "Couple with the CFD zone " + z.cfd_pname + "?", APPNAME, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes);
            if (zone == null)
            {
                // Refusing every zone returns silently; only a project with no CFD zone gets a
                // message.
                if (CFDZones.Count == 0)
                    MessageBox.Show(OwnerWindow, "The CONTAM project has no CFD zone.", APPNAME, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Boundaries of an earlier coupling go
            foreach (Boundary bd in CFD0prj.GetBoundaryList().Where(b => !b.IsDeletable))
            {
                // Coupled boundaries are not deletable, so the flag is lifted first to let
                // DeleteBoundary remove them.
                bd.IsDeletable = true;
                DeleteBoundary(bd);
            }

            CFD0prj.PathToCONTAMProject = ofd.FileName;
            CFD0prj.CfdZoneName = zone.cfd_pname;

            // Each path with a CFD name on either side of the zone becomes an undeletable inlet
            // with that name and boundary type.
            foreach (ContamBase.nsIcons.Path path in prj.PathList.Where(p => (p.zn == zone || p.zm == zone) && p.cfd_pname.Length > 0))
            {
                Inlet inl = new Inlet() { name = path.cfd_pname, IsDeletable = false, ibtype = path.cfd_btyp };
                inl.SetDrawFunction(Cube3DDrawFunction.Draw);
                Inlets.Add(inl);
            }
            // Each source in the zone with a CFD name becomes an undeletable blockage of type 1.
            foreach (ContamBase.nsIcons.SourceSink source in prj.CssList.Where(s => s.zone == zone && s.cfd_name.Length > 0))
            {
                Blockage bl = new Blockage() { name = source.cfd_name, IsDeletable = false, bktype = 1 };
                bl.SetDrawFunction(Cube3DDrawFunction.Draw);
                Blockages.Add(bl);
            }

            changeMade = true;
            DrawingNeeded = true;
        }

        public void CreateCPL0File()
        {
            if (string.IsNullOrEmpty(CFD0prj.CfdZoneName))
            {
                MessageBox.Show(OwnerWindow, "The project is not coupled with a CONTAM project.", APPNAME, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            // The coupling file is written only after the project is saved; cancelling Save As
            // skips it.
            if (saveProject())
                CFD0prj.SaveCouple0();
        }

        #endregion

        #region Simulation Menu

        public void EditSimParams()
        {
            RunControlDlg dlg = new RunControlDlg(CFD0prj);
            // The dialog edits a copy, so Cancel leaves the project's parameters as they were; OK
            // replaces them.
            dlg.SimParams = CFD0prj.SimParams.Copy();
            dlg.Owner = OwnerWindow;
            if (dlg.ShowDialog() == true)
            {
                CFD0prj.SimParams = dlg.SimParams;
                changeMade = true;
            }
        }

        public void OpenProjectResultsFile()
        {
            if (CFD0prj.prjPath.Length == 0)
            {
                MessageBox.Show(OwnerWindow, "The project has not been saved, so it has no results file.", APPNAME, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            string ErrorMessage;
            // The results file sits beside the project and is named by the project title: with a
            // project in C:\a and title room, the path is C:\a\room.out.
            string path = Path.GetDirectoryName(CFD0prj.prjPath) + @"\" + CFD0prj.SimParams.Prjtitle + ".out";
            // Cleared before reading so that a failed read leaves no stale results shown.
            ResultsAvailable = VectorPlotExpEnabled = FloodPlotExpEnabled = DateTimeExpEnabled = false;
            // Both calls return true on error, and the binary values are read only after the
            // results open; an empty ErrorMessage falls back to a message naming the path.
            if (CFD0prj.OpenCFD0Results(path, out ErrorMessage) || CFD0prj.ReadCFD0CValuesBinary())
            {
                MessageBox.Show(OwnerWindow, ErrorMessage.Length > 0 ? ErrorMessage : "Unable to read the results file " + path, APPNAME, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            FloodPlotsAvailable.Clear();
            CFD0_SimParams sp = CFD0prj.SimParams;
            // Only active variables can be flood plotted, listed in this fixed order.
            foreach (scalar var in new[] { sp.vtt, sp.St, sp.Sp, sp.Sc1, sp.Sc2, sp.Sc3, sp.Sc4, sp.Sc5, sp.Senut, sp.Sek, sp.Sed }.Where(v => v.isactive()))
                FloodPlotsAvailable.Add(var.Name);

            // The vector and flood plots start on the first output slice, normal to z if there are any such
            List<int> slices = CFD0prj.resultZSlices;
            // Z slices are preferred, then y, then x; with none at all the dimension ends as X
            // with an empty list, so no control volume is set and both plots stay off.
            Dimension dim = Dimension.Z;
            if (slices.Count == 0)
            {
                slices = CFD0prj.resultYSlices.Count > 0 ? CFD0prj.resultYSlices : CFD0prj.resultXSlices;
                dim = CFD0prj.resultYSlices.Count > 0 ? Dimension.Y : Dimension.X;
            }
            // The slice lists hold control volume indices into these centre coordinates.
            double[] cent = dim == Dimension.X ? CFD0prj.RegionMesh.Centx : dim == Dimension.Y ? CFD0prj.RegionMesh.Centy : CFD0prj.RegionMesh.Centz;
            VectorPlotDimension = FloodPlotDimension = dim;
            VectorSlice_Min = FloodSlice_Min = VectorSlice_Value = FloodSlice_Value = 0;
            VectorSlice_Max = FloodSlice_Max = slices.Count - 1;
            if (slices.Count > 0)
                CurrentVectorPlotControlVolume = CurrentFloodControlVolume = cent[slices[0]];

            CurrentTime = CFD0prj.CurrentTime;
            CurrentDateTime = CFD0prj.CurrentDate + " / " + CurrentTime;
            RunButtonContent = "Run";

            // Chosen before the Show setters run, since each of them builds the plots at once.
            SelectedFloodPlot = FloodPlotsAvailable.FirstOrDefault();
            ShowVectorPlot = slices.Count > 0 && sp.vtt.isactive();
            ShowFloodPlot = slices.Count > 0;
            ResultsAvailable = DateTimeExpEnabled = true;
            VectorPlotExpEnabled = ShowVectorPlot;
            FloodPlotExpEnabled = ShowFloodPlot;
            showLegend = true;
            CreatePlots();
        }

        public void RunCFD0Sim()
        {
            // The project is saved first so that it has a folder for the input file; SaveCFD0
            // returning true is taken as failure and stops the run.
            if (RunningSimulation || !saveProject() || CFD0prj.SaveCFD0())
                return;

            // The CFD0 input is the project title with .cfd in the project's folder.
            SimRunner runner = new SimRunner(Path.GetDirectoryName(CFD0prj.prjPath) + "\\" + CFD0prj.SimParams.Prjtitle + ".cfd", SimRunner.SimEngines.CFD0);
            StartSimulation(runner, "Running CFD0...", true);
        }

        public void RunFDS()
        {
            if (RunningSimulation || !saveProject())
                return;

            // The FDS input has the project's path with the .fds extension; the result of SaveFDS
            // is not checked.
            CFD0prj.SaveFDS();
            StartSimulation(new SimRunner(Path.ChangeExtension(CFD0prj.prjPath, "fds"), SimRunner.SimEngines.FDS) { FDSpath = FDSpath }, "Running FDS...", false);
        }

        // Runs the simulation on its own thread, the view disabled until it finishes; then the results are read when asked
        private void StartSimulation(SimRunner Runner, string Message, bool ReadResults)
        {
            RunningSimulation = true;
            DisableUI = true;
            OverlayText = Message;
            DrawingNeeded = true;

            // The finish event is posted to the window's dispatcher so that the state changes and
            // message boxes run on the UI thread. A true ReturnValue is taken as failure; only on
            // success are the results read, and only for CFD0 runs.
            Runner.SimulationFinished += ReturnValue => OwnerWindow.Dispatcher.BeginInvoke(new Action(() =>
            {
                RunningSimulation = false;
                DisableUI = false;
                DrawingNeeded = true;
                if (ReturnValue)
                    MessageBox.Show(OwnerWindow, "The simulation failed.", APPNAME, MessageBoxButton.OK, MessageBoxImage.Error);
                else if (ReadResults)
                    OpenProjectResultsFile();
            }));
            // A background thread doesn't keep the process alive if the window closes during a
            // run.
            new Thread(Runner.RunSimulation) { IsBackground = true }.Start();
        }

        public void SetFDSLocation()
        {
            string path = PickProgram("FDS");
            if (path != null)
                FDSpath = path;
        }

        public void SetSmokeViewLocation()
        {
            string path = PickProgram("Smokeview");
            if (path != null)
                SMVpath = path;
        }

        /// <summary>
        /// Returns null on cancel, and the callers then keep the path they had.
        /// </summary>
        private string PickProgram(string Name)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Location of " + Name;
            ofd.Filter = Name + " (*.exe)|*.exe";
            return ofd.ShowDialog() == true ? ofd.FileName : null;
        }

        public void RunSmokeView()
        {
            // The .smv file sits beside the project file; its path is quoted so that spaces stay
            // in one argument.
            Process.Start(SMVpath, "\"" + Path.ChangeExtension(CFD0prj.prjPath, "smv") + "\"");
        }

        #endregion

        #region Boundaries

        public void DeleteBoundary(Boundary bd)
        {
            if (bd == null)
                return;
            if (!bd.IsDeletable)
            {
                MessageBox.Show(OwnerWindow, bd.name + " is coupled with the CONTAM project and can't be deleted.", APPNAME, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }
            // The boundary is removed from whichever of the four lists holds it.
            Blockages.Remove(bd);
            Inlets.Remove(bd);
            Outlets.Remove(bd);
            Walls.Remove(bd);
            DrawingNeeded = true;
        }

        // Edit button of the boundary popup
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            // Each popup button carries its boundary in Tag; the popup closes before the edit
            // dialog opens.
            Boundary bd = (Boundary)((Button)e.Source).Tag;
            myPopup.IsOpen = false;

            if (bd is Blockage)
            {
                SelectedBlockage = (Blockage)bd;
                EditBlockage();
            }
            else if (bd is Inlet)
            {
                SelectedInlet = (Inlet)bd;
                EditInlet();
            }
            else if (bd is Outlet)
            {
                SelectedOutlet = (Outlet)bd;
                EditOutlet();
            }
            else if (bd is Wall)
            {
                SelectedWall = (Wall)bd;
                EditWall();
            }
        }

        // Delete button of the boundary popup
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            myPopup.IsOpen = false;
            DeleteBoundary((Boundary)((Button)e.Source).Tag);
            changeMade = true;
        }

        #endregion

        #region HUD

        // Colour scale of the flood plot, else of the vector plot: the over colour on top, the under colour
        // at the bottom, with the value at the lower edge of each box
        private void DrawLegend()
        {
            // Drawn only when results are loaded and at least one plot is shown; the flood plot's
            // range wins when both are.
            if (!ResultsAvailable || !(ShowFloodPlot || ShowVectorPlot))
                return;

            double min = ShowFloodPlot ? FloodPlotMinValue : VectorPlotMinValue;
            double max = ShowFloodPlot ? FloodPlotMaxValue : VectorPlotMaxValue;

            HudTextPrinter.Begin();
            GL.Translate(10f, 10f, 0f);
            HudTextPrinter.Print(ShowFloodPlot ? SelectedFloodPlot : CFD0prj.SimParams.vtt.Name, HudFont, System.Drawing.Color.Black);
            // Twelve boxes, each 20 pixels below the last: i = 0 is the over colour, i = 1 to 10
            // run from Red down to Blue, and i = 11 is the under colour.
            for (int i = 0; i <= PlotColors.Length + 1; i++)
            {
                System.Windows.Media.Color c = i == 0 ? PlotOverColor : i > PlotColors.Length ? PlotUnderColor : PlotColors[PlotColors.Length - i];
                GL.Translate(0f, 20f, 0f);
                GL.Color4(c.R, c.G, c.B, c.A);
                GL.Begin(PrimitiveType.Quads);
                GL.Vertex2(0, 0);
                GL.Vertex2(15, 0);
                GL.Vertex2(15, 20);
                GL.Vertex2(0, 20);
                GL.End();
                // The under colour box gets no label. For min 0 and max 50, box i is labelled 50 *
                // (10 - i) / 10: 50 for i = 0, 45 for i = 1, down to 0 for i = 10.
                if (i <= PlotColors.Length)
                {
                    GL.Translate(20f, 12f, 0f);
                    // The label sits 20 pixels right and 12 down, and the move is undone so the
                    // next box stays in line; g4 keeps four significant digits, so 12.3456 prints
                    // as 12.35.
                    HudTextPrinter.Print((min + (max - min) * (PlotColors.Length - i) / PlotColors.Length).ToString("g4"), HudFont, System.Drawing.Color.Black);
                    GL.Translate(-20f, -12f, 0f);
                }
            }
            HudTextPrinter.End();
        }

        #endregion
    }
}
