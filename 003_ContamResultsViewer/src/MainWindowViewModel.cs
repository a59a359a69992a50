/*
 * Shows simulation results for a loaded building project on an OpenGL surface, as a set of
 * building slices beside a colour legend, and steps or animates them through the simulation's time
 * steps. NewProject reads the project and builds the primary level slice. NewSimFile then scans
 * the results for maxima, loads the saved settings and colour bands or builds defaults, reads the
 * current time step and redraws. While playing, a timer advances the time index, and the date-time
 * change handler rereads the results and calls UpdateDisplay. The static project and current
 * species, and the four range lists, are shared by the legend, the slices and the settings reader
 * and writer.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;
using Boolean = System.Boolean;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;
using ShapePrimitives;
using MVVMClasses;
using ContamBase;
using OpenGLViewModel;
using System.Windows.Input;
using ContamBase.nsElements;
using ContamBase.nsIcons;
using ContamBase.nsLevel;
using ContamBase.nsUnits;
using ContamBase.nsDate;
using ContamBase.nsTime;
using OpenGLViewModel._2D;
using System.Globalization;
using AutoCompleteTextBox;
using Contam_Results_Viewer;

namespace Contam_Results_Viewer
{
    /// <summary>
    /// Draws through members it inherits from OpenGlViewModel: GlControl, AnimController,
    /// DrawingNeeded, the 2D offsets and the draw lists. Most setters raise OnPropertyChanged so
    /// the window's bindings follow.
    /// </summary>
    public class MainWindowViewModel : OpenGlViewModel
    {

        #region "Members"
        private int SketchPadWidth;
        private int SketchPadHeight;
        /// <summary>
        /// Backing field for zoom, read and written only through the property so that slices and
        /// layout stay in step.
        /// </summary>
        private float zoom2;
        private String zoomPercent;

        /// <summary>
        /// Holds every slice on screen. It is typed as OpenGLDrawable, but each member is cast to
        /// BuildingSliceControl wherever it is read, so only BuildingSliceControl instances may be
        /// added. Index 0 is the primary slice that the Primary* methods and the first level menu
        /// entry act on.
        /// </summary>
        public ObservableCollection<OpenGLDrawable> BuildingSliceControls;
        /// <summary>
        /// Static, so it is shared with the static ContamNumber setter and with every instance;
        /// NewProject replaces it. Many members read it without a null check and need a project
        /// loaded first.
        /// </summary>
        public static clsProject project;
        /// <summary>
        /// Colour bands for pressure, temperature, density and airflow. SetupDefaultRanges may
        /// replace these instances, while the config reader clears and refills the existing ones.
        /// </summary>
        public ObservableCollection<Range> PressureRanges;
        public ObservableCollection<Range> TemperatureRanges;
        public ObservableCollection<Range> DensityRanges;
        public ObservableCollection<Range> FlowRanges;

        /// <summary>
        /// Results maxima found by NewSimFile. SetupDefaultRanges scales the pressure and flow
        /// bands from them, and UpdateDisplay draws flows only when MaxFlowInfo is set.
        /// </summary>
        public ContamRVSimReader.MaxPressureInfo MaxPressureInfo;
        public ContamRVSimReader.MaxFlowInfo MaxFlowInfo;
        /// <summary>
        /// Species shown in concentration mode, kept in step with ContamNumber; null when the
        /// project has no contaminants.
        /// </summary>
        private static ContamRVSpecies cCurrentContam;
        /// <summary>
        /// Extra time steps jumped on each timer tick; 0 plays every step.
        /// </summary>
        public int TimestepsToSkip;

        public enum PlayingStates { Playing, NotPlaying };

        private PlayingStates playingState = PlayingStates.NotPlaying;

        private Stopwatch PlayStopWatch;

        private System.Windows.Point PreviousMousePosition;

        /// <summary>
        /// One printer and one font shared by every text item the legend and slices draw.
        /// </summary>
        private TextPrinter HudTextPrinter;
        private Font HudFont;

        /// <summary>
        /// DispatcherTimer ticks on the UI dispatcher thread, so the tick handler can touch bound
        /// properties directly.
        /// </summary>
        private DispatcherTimer PlayTimer;

        public Container2D Legend;
        /// <summary>
        /// A WinForms tooltip, because the GL surface is a WinForms control; the one component is
        /// reused and its text swapped as the mouse moves.
        /// </summary>
        private System.Windows.Forms.ToolTip WinFormsTooltipComponent;

        /// <summary>
        /// Files beside the sim file, set by NewSimFile when the 1D zone files exist;
        /// ReadCurrentResults reads rz1FileName on each step while 1D display is on.
        /// </summary>
        private string rz1FileName;
        private string rxrFileName;

        /// <summary>
        /// Date and time pickers in the window; NewSimFile fills their lists and
        /// project_Sim_OnDateTimeChange keeps their shown values current.
        /// </summary>
        private AutoCompleteTextBox.UserControl1 DateBox;
        private AutoCompleteTextBox.UserControl1 TimeBox;
        /// <summary>
        /// Milliseconds; see MinAnimationTime for the two places this value is used.
        /// </summary>
        private int minAnimationTime;
        private BuildingSlice.eDisplayType displayType;
        #endregion

        #region "Properties"
        /// <summary>
        /// Scale shared by all slices. Setting it pushes the value to each slice and re-lays them
        /// out, since the slice sizes follow the zoom.
        /// </summary>
        public float zoom
        {
            get { return zoom2; }
            set
            {
                zoom2 = value;
                OnPropertyChanged("zoom");
                // The percentage treats zoom 2 as 100 %, so 2 gives "100 %", 1 gives "50 %" and 3
                // gives "150 %".
                ZoomPercent = Convert.ToInt32(value * 50).ToString() + " %";
                // This loop needs BuildingSliceControls to exist, which is why the constructor
                // creates the collection before it first sets zoom.
                foreach (BuildingSliceControl bsv in BuildingSliceControls)
                {
                    bsv.BuildingSlice.Zoom = value;
                }
                LayoutBuildingSlices();
                DrawingNeeded = true;
            }
        }

        public String ZoomPercent
        {
            get { return zoomPercent; }
            set
            {
                zoomPercent = value;
                OnPropertyChanged("ZoomPercent");
            }
        }

        public string Rz1FileName { get => rz1FileName; set => rz1FileName = value; }
        public string RxrFileName { get => rxrFileName; set => rxrFileName = value; }

        /// <summary>
        /// Setting this also retimes PlayTimer, so PlayTimer must exist before the first
        /// assignment. UpdateDisplay uses the same value as the animation duration: 250 gives a 250
        /// ms tick and a 250 ms colour transition.
        /// </summary>
        public int MinAnimationTime
        {
            get { return minAnimationTime; }
            set
            {
                minAnimationTime = value;
                PlayTimer.Interval = new TimeSpan(0, 0, 0, 0, minAnimationTime);
            }
        }

        /// <summary>
        /// Chooses which quantity colours the zones, falling back when the loaded data cannot
        /// support the request. Nothing happens while no project is loaded or when the value is
        /// unchanged.
        /// </summary>
        public BuildingSlice.eDisplayType DisplayType
        {
            get { return displayType; }
            set
            {
                if ((value != displayType) && (project != null))
                {
                    // With no contaminants, a request for concentrations switches to pressures and
                    // returns at once, so on this path the check flags, slices and legend are not
                    // refreshed.
                    if ((project.ContamElements.nCtms == 0) && (value == BuildingSlice.eDisplayType.Concentrations))
                    {
                        displayType = BuildingSlice.eDisplayType.Pressures;
                        return;
                    }

                    // Density, pressure and temperature need zone flow data; without it the
                    // request becomes concentrations. Example: asking for Temperatures on results
                    // that hold only mass data sets Concentrations.
                    if ((value == BuildingSlice.eDisplayType.Density || value == BuildingSlice.eDisplayType.Pressures || value == BuildingSlice.eDisplayType.Temperatures) && !project.Results.ZoneFlowDataAvailable)
                    {
                        displayType = BuildingSlice.eDisplayType.Concentrations;
                    }
                    else
                    {
                        displayType = value;
                    }

                    // Exactly one of the four toolbar check flags ends up true, matching the final
                    // choice rather than the requested value.
                    ConcentrationDisplayButtonIsChecked = displayType == BuildingSlice.eDisplayType.Concentrations;
                    DensityDisplayButtonIsChecked = displayType == BuildingSlice.eDisplayType.Density;
                    PressureDisplayButtonIsChecked = displayType == BuildingSlice.eDisplayType.Pressures;
                    TemperatureDisplayButtonIsChecked = displayType == BuildingSlice.eDisplayType.Temperatures;

                    if (BuildingSliceControls != null)
                    {
                        foreach (BuildingSliceControl bsv in BuildingSliceControls)
                        {
                            bsv.BuildingSlice.DisplayType = displayType;
                        }
                        // Legend first, because its range list and units depend on the display
                        // type, then the slice colours.
                        CreateLegend();
                        UpdateDisplay();
                    }
                }
            }
        }

        #endregion

        #region "MainWindow Properties"
        private static int contamNumber;
        /// <summary>
        /// 1-based index of the current species; 0 means none. A positive value selects species
        /// value - 1, so 2 selects the second species, and needs a project loaded. Setting 0 leaves
        /// cCurrentContam as it was.
        /// </summary>
        public static int ContamNumber
        {
            get
            {
                return contamNumber;
            }
            set
            {
                contamNumber = value;
                if (contamNumber > 0)
                    cCurrentContam = (ContamRVSpecies)project.ContamElements.getCtmByIndex(contamNumber - 1);
            }
        }
        private bool _1DzoneFlag;
        /// <summary>
        /// True when the project has 1D zones, as found by DoesProjectHave1DZone; NewSimFile tries
        /// the rxr and rz1 files only then.
        /// </summary>
        public bool oneDzoneFlag
        {
            get { return _1DzoneFlag; }
            set
            {
                _1DzoneFlag = value;
                OnPropertyChanged("oneDzoneFlag");
            }
        }
        private bool _1DZoneDisplay;
        /// <summary>
        /// Turns 1D zone drawing on or off. Every assignment redraws through UpdateDisplay, even
        /// when the value is unchanged, and while it is on ReadCurrentResults reads the rz1 data on
        /// each step.
        /// </summary>
        public bool oneDZoneDisplay
        {
            get { return _1DZoneDisplay; }
            set
            {
                _1DZoneDisplay = value;
                OnPropertyChanged("oneDZoneDisplay");
                UpdateDisplay();
            }
        }

        private int cMaxRow;
        /// <summary>
        /// Largest wall or duct column and row found by FindBuildingMaxRowCol; used as grid bounds
        /// when slices are loaded and as the choices in the cross-section dialog.
        /// </summary>
        public int MaxCol
        {
            get { return cMaxCol; }
        }

        private int cMaxCol;
        public int MaxRow
        {
            get { return cMaxRow; }
        }

        #region Show Flows

        private bool showPathFlows;
        /// <summary>
        /// Each flow flag is stored at once, but the legend and slices are refreshed only when
        /// slices exist; otherwise later slices receive the stored flag through LoadSlice or
        /// LoadVerticalSlice. The legend is rebuilt first because its Air Flow block depends on all
        /// three flags.
        /// </summary>
        public bool ShowPathFlows
        {
            get { return showPathFlows; }
            set
            {
                showPathFlows = value;
                if ((BuildingSliceControls != null) && (BuildingSliceControls.Count > 0))
                {
                    CreateLegend();
                    foreach (BuildingSliceControl bsv in BuildingSliceControls)
                    {
                        bsv.BuildingSlice.ShowPathFlows = ShowPathFlows;
                    }
                    UpdateDisplay();
                }
            }
        }

        private bool showTermFlows;
        public bool ShowTermFlows
        {
            get { return showTermFlows; }
            set
            {
                showTermFlows = value;
                if ((BuildingSliceControls!=null)&&(BuildingSliceControls.Count > 0))
                {
                    CreateLegend();
                    foreach (BuildingSliceControl bsv in BuildingSliceControls)
                    {
                        bsv.BuildingSlice.ShowTermFlows = showTermFlows;
                    }
                    UpdateDisplay();
                }
            }
        }

        private bool showDuctFlows;
        public bool ShowDuctFlows
        {
            get { return showDuctFlows; }
            set
            {
                showDuctFlows = value;
                if ((BuildingSliceControls!=null) && (BuildingSliceControls.Count > 0))
                {
                    CreateLegend();
                    foreach (BuildingSliceControl bsv in BuildingSliceControls)
                    {
                        bsv.BuildingSlice.ShowDuctFlows = showDuctFlows;
                    }
                    UpdateDisplay();
                }

            }
        }
        #endregion

        /// <summary>
        /// Read-only from outside; only Play, Pause and Stop change it.
        /// </summary>
        public PlayingStates PlayingState
        {
            get { return playingState; }
        }

        private string simFilePath;
        /// <summary>
        /// Path of the open sim file, or empty after a failed open. Both config methods derive the
        /// .cfg path from it.
        /// </summary>
        public string SimFilePath
        {
            get { return simFilePath; }
        }

        private string cPrjFilepath;
        public string PrjFilepath
        {
            get { return cPrjFilepath; }
        }

        private bool projectOpen;
        public bool ProjectOpen
        {
            get { return projectOpen; }
        }

        #region Toolbar components
        /// <summary>
        /// The four check flags act as a radio group; the DisplayType setter leaves only one of
        /// them true.
        /// </summary>
        private bool concentrationDisplayButtonIsChecked;
        public bool ConcentrationDisplayButtonIsChecked
        {
            get { return concentrationDisplayButtonIsChecked; }
            set
            {
                concentrationDisplayButtonIsChecked = value;
                OnPropertyChanged("ConcentrationDisplayButtonIsChecked");
            }
        }

        private bool densityDisplayButtonIsChecked;
        public bool DensityDisplayButtonIsChecked
        {
            get { return densityDisplayButtonIsChecked; }
            set
            {
                densityDisplayButtonIsChecked = value;
                OnPropertyChanged("DensityDisplayButtonIsChecked");
            }
        }

        private bool pressureDisplayButtonIsChecked;
        public bool PressureDisplayButtonIsChecked
        {
            get { return pressureDisplayButtonIsChecked; }
            set
            {
                pressureDisplayButtonIsChecked = value;
                OnPropertyChanged("PressureDisplayButtonIsChecked");
            }
        }

        private Boolean temperatureDisplayButtonIsChecked;
        public Boolean TemperatureDisplayButtonIsChecked
        {
            get { return temperatureDisplayButtonIsChecked; }
            set
            {
                temperatureDisplayButtonIsChecked = value;
                OnPropertyChanged("TemperatureDisplayButtonIsChecked");
            }
        }

        /// <summary>
        /// The play and pause icons swap visibility as playback starts and stops.
        /// </summary>
        private Visibility pauseIconVisibility;
        public Visibility PauseIconVisibility
        {
            get { return pauseIconVisibility; }
            set
            {
                pauseIconVisibility = value;
                OnPropertyChanged("PauseIconVisibility");
            }
        }

        private Visibility playIconVisibility;
        public Visibility PlayIconVisibility
        {
            get { return playIconVisibility; }
            set
            {
                playIconVisibility = value;
                OnPropertyChanged("PlayIconVisibility");
            }
        }

        /// <summary>
        /// Disabled by Play, and enabled again by Pause and Stop.
        /// </summary>
        private Boolean nextTimeStepButtonIsEnabled;
        public Boolean NextTimeStepButtonIsEnabled
        {
            get { return nextTimeStepButtonIsEnabled; }
            set
            {
                nextTimeStepButtonIsEnabled = value;
                OnPropertyChanged("NextTimeStepButtonIsEnabled");
            }
        }

        private Boolean previousTimeStepButtonIsEnabled;
        public Boolean PreviousTimeStepButtonIsEnabled
        {
            get { return previousTimeStepButtonIsEnabled; }
            set
            {
                previousTimeStepButtonIsEnabled = value;
                OnPropertyChanged("PreviousTimeStepButtonIsEnabled");
            }
        }

        /// <summary>
        /// Enabled by NewSimFile according to which data the results hold, and disabled again at
        /// the start of NewProject.
        /// </summary>
        private Boolean pressureDisplayButtonIsEnabled;
        public Boolean PressureDisplayButtonIsEnabled
        {
            get { return pressureDisplayButtonIsEnabled; }
            set
            {
                pressureDisplayButtonIsEnabled = value;
                OnPropertyChanged("PressureDisplayButtonIsEnabled");
            }
        }

        private Boolean densityDisplayButtonIsEnabled;
        public Boolean DensityDisplayButtonIsEnabled
        {
            get { return densityDisplayButtonIsEnabled; }
            set
            {
                densityDisplayButtonIsEnabled = value;
                OnPropertyChanged("DensityDisplayButtonIsEnabled");
            }
        }

        private Boolean temperatureDisplayButtonIsEnabled;
        public Boolean TemperatureDisplayButtonIsEnabled
        {
            get { return temperatureDisplayButtonIsEnabled; }
            set
            {
                temperatureDisplayButtonIsEnabled = value;
                OnPropertyChanged("TemperatureDisplayButtonIsEnabled");
            }
        }

        private Boolean concentrationDisplayButtonIsEnabled;
        public Boolean ConcentrationDisplayButtonIsEnabled
        {
            get { return concentrationDisplayButtonIsEnabled; }
            set
            {
                concentrationDisplayButtonIsEnabled = value;
                OnPropertyChanged("ConcentrationDisplayButtonIsEnabled");
            }
        }
        #endregion

        #region Scroll bar portion
        private Visibility horizontalScrollbarVisibility;
        public Visibility HorizontalScrollbarVisibility
        {
            get { return horizontalScrollbarVisibility; }
            set
            {
                horizontalScrollbarVisibility = value;
                OnPropertyChanged("HorizontalScrollbarVisibility");
            }
        }

        private Visibility verticalScrollbarVisibility;
        public Visibility VerticalScrollbarVisibility
        {
            get { return verticalScrollbarVisibility; }
            set
            {
                verticalScrollbarVisibility = value;
                OnPropertyChanged("VerticalScrollbarVisibility");
            }
        }

        /// <summary>
        /// Scrolling moves the whole 2D scene by the negated value and moves the legend by the same
        /// amount the other way, so the legend stays 5 px from the visible top. Example: value 120
        /// sets OffsetY2D to -120 and the legend top to 125.
        /// </summary>
        private Double verticalScrollbarValue;
        public Double VerticalScrollbarValue
        {
            get { return verticalScrollbarValue; }
            set
            {
                verticalScrollbarValue = value;
                OnPropertyChanged("VerticalScrollbarValue");
                OffsetY2D = -value;
                Legend.SetTop((float)(value + 5));
                DrawingNeeded = true;
            }
        }

        /// <summary>
        /// Same scheme across: the scene shifts left by the value and the legend stays 5 px from
        /// the visible left edge.
        /// </summary>
        private Double horizontalScrollbarValue;
        public Double HorizontalScrollbarValue
        {
            get { return horizontalScrollbarValue; }
            set
            {
                horizontalScrollbarValue = value;
                OnPropertyChanged("HorizontalScrollbarValue");
                OffsetX2D = -value;
                Legend.SetLeft((float)(value + 5));
                DrawingNeeded = true;
            }
        }

        /// <summary>
        /// Set by LayoutBuildingSlices to how far the content overflows the control.
        /// </summary>
        private Double verticalScrollbarMaximum;
        public Double VerticalScrollbarMaximum
        {
            get { return verticalScrollbarMaximum; }
            set
            {
                verticalScrollbarMaximum = value;
                OnPropertyChanged("VerticalScrollbarMaximum");
            }
        }

        private Double horizontalScrollbarMaximum;
        public Double HorizontalScrollbarMaximum
        {
            get { return horizontalScrollbarMaximum; }
            set
            {
                horizontalScrollbarMaximum = value;
                OnPropertyChanged("HorizontalScrollbarMaximum");
            }
        }
        #endregion
        /// <summary>
        /// True once a project is open and at least one slice exists. It is raised again on every
        /// change to the slice collection, so a binding can enable the Primary* commands only while
        /// slice 0 exists.
        /// </summary>
        public Boolean PrimaryLevelExists
        {
            get
            {
                return (project != null) && (BuildingSliceControls.Count > 0);
            }
        }

        /// <summary>
        /// Items of the levels menu, rebuilt by CreateLevelMenus; the per-slice handlers rely on
        /// its fixed layout.
        /// </summary>
        private ObservableCollection<System.Windows.Controls.Control> levelMenus;
        public ObservableCollection<System.Windows.Controls.Control> LevelMenus
        {
            get { return levelMenus; }
            set
            {
                levelMenus = value;
                OnPropertyChanged("LevelMenus");
            }
        }

        #endregion

        #region "Constructors"
        /// <summary>
        /// Sets up the collections, timer, legend and defaults. The order matters: the slice
        /// collection, PlayTimer and Legend must exist before MinAnimationTime and zoom are
        /// assigned, because those setters use them, and the zoom relayout moves the legend through
        /// the scrollbar value setters.
        /// </summary>
        public MainWindowViewModel(OpenTK.GLControl Control, AutoCompleteTextBox.UserControl1 DateBox, AutoCompleteTextBox.UserControl1 TimeBox) : base(Control)
        {
            PressureRanges = new ObservableCollection<Range>();
            TemperatureRanges = new ObservableCollection<Range>();
            DensityRanges = new ObservableCollection<Range>();
            BuildingSliceControls = new ObservableCollection<OpenGLDrawable>();
            // Renumbers the slice titles and refreshes PrimaryLevelExists on any add, insert,
            // remove or clear.
            BuildingSliceControls.CollectionChanged += new NotifyCollectionChangedEventHandler(BuildingSliceControls_CollectionChanged);
            FlowRanges = new ObservableCollection<Range>();
            PlayStopWatch = new Stopwatch();
            PauseIconVisibility = Visibility.Collapsed;
            VerticalScrollbarVisibility = Visibility.Collapsed;
            HorizontalScrollbarVisibility = Visibility.Collapsed;
            PreviousTimeStepButtonIsEnabled = true;
            NextTimeStepButtonIsEnabled = true;

            this.DateBox = DateBox;
            this.TimeBox = TimeBox;
            PlayTimer = new DispatcherTimer();
            PlayTimer.Tick += new EventHandler(PlayTimer_Tick);
            // Replaced soon after by MinAnimationTime = 250.
            PlayTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);

            // The setter acts only when a project is already loaded, so the check flag is also set
            // directly below for the case where it does nothing.
            DisplayType = BuildingSlice.eDisplayType.Concentrations;

            ConcentrationDisplayButtonIsChecked = true;

            HudFont = new Font(System.Drawing.FontFamily.GenericSansSerif, 10.0f);
            HudTextPrinter = new OpenTK.Graphics.TextPrinter(TextQuality.High);

            // The legend sits at 5,5 and is 150 wide, which is why slices start at x = 160 (5 +
            // 150 + 5) in LayoutBuildingSlices; CreateLegend later fits its height to the content.
            Legend = new Container2D();
            Legend.SetDrawFunction(Container2DDrawFunction.Draw);
            Legend.SetWidth(150);
            Legend.SetHeight(230);
            Legend.SetLeft(5);
            Legend.SetTop(5);
            IndividualThingsToDraw2D.Add(Legend);

            WinFormsTooltipComponent = new System.Windows.Forms.ToolTip();

            // The collection object itself is registered rather than its current items.
            ListsofThingsToDraw2D.Add(BuildingSliceControls);

            MinAnimationTime = 250;
            zoom = 2;

            // Placeholder until CreateLevelMenus builds the real menu.
            LevelMenus = new ObservableCollection<System.Windows.Controls.Control>();
            MenuItem tmpMenuItem = new MenuItem();
            tmpMenuItem.Header = "No Levels";
            LevelMenus.Add(tmpMenuItem);


        }

        private void BuildingSliceControls_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RenameSlices();
            OnPropertyChanged("PrimaryLevelExists");
        }

        /// <summary>
        /// Each title carries the slice's 1-based screen position: the third slice, for a level
        /// named Roof, reads "[3] Roof". CreateLevelMenus turns the bracketed number into a menu
        /// access key.
        /// </summary>
        private void RenameSlices()
        {
            int Index = 1;

            foreach (BuildingSliceControl v in BuildingSliceControls)
            {
                v.SliceName.Text = "[" + Index.ToString() + "] " + v.BuildingSlice.Name;
                Index++;
            }
        }


        /// <summary>
        /// Jumps 1 + TimestepsToSkip indexes, so with TimestepsToSkip 2 index 10 becomes 13.
        /// Redrawing is left to project_Sim_OnDateTimeChange, which handles the project's
        /// SimDateTimeValueChange event.
        /// </summary>
        private void PlayTimer_Tick(object sender, EventArgs e)
        {
            project.Results.SetTimeIndex(project.Results.TimeIndex + 1 + TimestepsToSkip);
        }

        #endregion

        #region "Drawing Stuff"

        /// <summary>
        /// Slice wrapping and the scrollbars depend on the control's size, so a resize lays the
        /// slices out again.
        /// </summary>
        public override void GLElement_SizeChanged(System.Drawing.Size ControlSize)
        {
            base.GLElement_SizeChanged(ControlSize);
            LayoutBuildingSlices();
            DrawingNeeded = true;

        }

        /// <summary>
        /// Places slices left to right from x = 160, wraps to a new row when the next slice would
        /// pass the right edge, then sizes the scrollbars from the space used. The row step is the
        /// height of the slice that wraps, so rows assume slices of similar height.
        /// </summary>
        public void LayoutBuildingSlices()
        {
            float Left, Top;
            float MaxHeight = 0;
            float MaxWidth = 0;
            int Index = 1;

            Left = 160;
            Top = 5;

            foreach (BuildingSliceControl bldVisibility in BuildingSliceControls)
            {
                // MaxHeight starts as the first slice's height plus a 10 px margin, which covers
                // the single-row case.
                if (MaxHeight == 0)
                    MaxHeight = 10 + bldVisibility.Height;

                // The Index check keeps the first slice from wrapping even when it alone is wider
                // than the control. Example with width 800 and slices 300 wide: slice 1 at 160,
                // slice 2 at 465 (465 + 300 = 765 fits), slice 3 would end at 1070, so it wraps to
                // x 160 on the next row.
                if (Left + bldVisibility.Width > GlControl.Width)
                    if (Index > 1)
                    {
                        Left = 160;
                        Top += 5 + bldVisibility.Height;
                        MaxHeight = Top + 5 + bldVisibility.Height;
                    }

                // MaxWidth tracks the widest single slice plus 10, not the width of a whole row.
                MaxWidth = Math.Max(MaxWidth, bldVisibility.Width + 10);


                bldVisibility.SetTop(Top);
                bldVisibility.SetLeft(Left);

                Left += 5 + bldVisibility.Width;
                Index++;
            }


            // Vertical overflow comes from the slices or, failing that, from the legend, which can
            // be the taller of the two. The value is clamped so that shrinking content does not
            // leave the view scrolled past its end.
            if (MaxHeight > GlControl.Height)
            {
                VerticalScrollbarVisibility = Visibility.Visible;
                VerticalScrollbarMaximum = MaxHeight - GlControl.Height;
                if (VerticalScrollbarValue > VerticalScrollbarMaximum)
                {
                    VerticalScrollbarValue = VerticalScrollbarMaximum;
                }
            }
            else if (Legend.Height + 10 > GlControl.Height)
            {
                VerticalScrollbarVisibility = Visibility.Visible;
                VerticalScrollbarMaximum = Legend.Height + 10 - GlControl.Height;
                if (VerticalScrollbarValue > VerticalScrollbarMaximum)
                {
                    VerticalScrollbarValue = VerticalScrollbarMaximum;
                }
            }
            else
            {
                // Setting the value to 0 also resets the scene offset and the legend position
                // through the setter.
                VerticalScrollbarVisibility = Visibility.Collapsed;
                VerticalScrollbarValue = 0;
            }

            // The width needed is the 160 px legend column plus the widest slice; a 700 px slice
            // (710 with margin) in an 800 px control gives a maximum of 70.
            if (MaxWidth + 160 > GlControl.Width)
            {
                HorizontalScrollbarVisibility = Visibility.Visible;
                HorizontalScrollbarMaximum = MaxWidth + 160 - GlControl.Width;

                if (HorizontalScrollbarValue > HorizontalScrollbarMaximum)
                {
                    HorizontalScrollbarValue = HorizontalScrollbarMaximum;
                }
            }
            else
            {
                HorizontalScrollbarVisibility = Visibility.Collapsed;
                HorizontalScrollbarValue = 0;
            }

        }

        /// <summary>
        /// Dim grey background, set once the GL context exists.
        /// </summary>
        public override void GlInitialized()
        {
            base.GlInitialized();
            GL.ClearColor(System.Drawing.Color.DimGray);


        }

        /// <summary>
        /// Hover hit-tests with ColorPickTest, and the hit is cast to ITooltip, so anything the
        /// pick can return must implement it. With nothing under the cursor the tooltip is hidden.
        /// </summary>
        public override void GLElement_GLMouseMove(object sender, System.Windows.Point MousePosition, Boolean LeftMouseButtonPressed)
        {
            PreviousMousePosition = new System.Windows.Point(MousePosition.X, MousePosition.Y);

            OpenGLDrawable currentObject = ColorPickTest((int)MousePosition.X, (int)MousePosition.Y);

            if (currentObject != null)
            {
                ITooltip tmpClickable = (ITooltip)currentObject;

                WinFormsTooltipComponent.SetToolTip(GlControl, tmpClickable.Tooltip);
            }
            else
            {
                WinFormsTooltipComponent.Hide(GlControl);

            }

        }

        /// <summary>
        /// A click shows the same tooltip and then calls Click through IClickable, so pickable
        /// objects must implement both interfaces.
        /// </summary>
        public override void GlControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OpenGLDrawable currentObject = ColorPickTest(e.X, e.Y);

            if (currentObject != null)
            {
                ITooltip tmpClickable = (ITooltip)currentObject;

                WinFormsTooltipComponent.SetToolTip(GlControl, tmpClickable.Tooltip);
            }

            if (currentObject != null)
            {
                ((IClickable)currentObject).Click();
            }

        }
        #endregion

        #region Legend Processing
        /// <summary>
        /// Rebuilds the view for a fresh project: finds the grid extents, drops all slices and
        /// inserts one level slice at index 0, making it the primary slice. Its CloseSlice and
        /// LevelChange events are wired so that closing it or changing its level renumbers and
        /// redraws.
        /// </summary>
        private void ProcessLevels()
        {

            FindBuildingMaxRowCol();

            SketchPadWidth = MaxCol;
            SketchPadHeight = MaxRow;

            project.UseSkecthArrays(false);
            BuildingSliceControls.Clear();

            BuildingSliceControl tmpControl = new BuildingSliceControl(HudTextPrinter, HudFont, this, project.levels);
            // Concentration bands are passed only when a species is selected; projects without
            // contaminants pass null.
            ObservableCollection<Range> concenRanges = (cCurrentContam != null) ? cCurrentContam.ConcenRanges : null;
            tmpControl.BuildingSlice.LoadSlice(project, 0, MaxCol, MaxRow, DisplayType, zoom, showPathFlows, showTermFlows, showDuctFlows, oneDZoneDisplay, concenRanges, AnimController);
            BuildingSliceControls.Insert(0, tmpControl);
            tmpControl.CloseSlice += new BuildingSliceControl.CloseHandler(bsv_CloseSlice);
            tmpControl.LevelChange += new BuildingSliceControl.LevelChangeHandler(SliceControl_LevelChange);
            LayoutBuildingSlices();

           
               
        }

        private void SliceControl_LevelChange(OpenGLDrawable Sender)
        {
            RenameSlices();
            UpdateDisplay();
        }



        /// <summary>
        /// Scans the icons on every level, indexing levels from 1 to Count inclusive, and keeps the
        /// largest row and column among wall and duct icons only; other icons do not widen the
        /// grid. Example: walls at row 3, col 10 and row 12, col 4 give MaxRow 12 and MaxCol 10.
        /// </summary>
        private void FindBuildingMaxRowCol()
        {

            cMaxCol = 0;
            cMaxRow = 0;

            for (int curLevel = 1; curLevel <= project.levels.Count; curLevel++)
            {
                ILevel tmpLevel = project.levels[curLevel];

                for (int i = 0; i < tmpLevel.Icons.Count; i++)
                {
                    clsIcon tmpPlaceable = tmpLevel.Icons[i];
                    if (BuildingSlice.IsWall(tmpPlaceable.icon) || BuildingSlice.IsDuct(tmpPlaceable.icon))
                    {
                        if (tmpPlaceable.row > cMaxRow)
                        {
                            cMaxRow = tmpPlaceable.row;
                        }
                        if (tmpPlaceable.col > cMaxCol)
                        {
                            cMaxCol = tmpPlaceable.col;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the legend for the current display type: a title, a units line, and one colour
        /// swatch with its lower bound for each band, then an airflow block if any flow is shown.
        /// It does nothing until some result data is available. It ends by fitting the legend
        /// height and laying out the slices again, because the legend height feeds the vertical
        /// scrollbar.
        /// </summary>
        public void CreateLegend()
        {
            if (!project.Results.LinkDataAvailable && !project.Results.ZoneFlowDataAvailable && !project.Results.ZoneMassDataAvailable)
            {
                return;
            }

            ObservableCollection<Range> displayRange;
            short unitType;
            UnitTypes concUnitType;

            // Picks the band list, the unit family and the selected unit index; concentration
            // units come from the current species, the others from the project.
            switch (DisplayType)
            {
                case BuildingSlice.eDisplayType.Concentrations:
                    displayRange = cCurrentContam.ConcenRanges;
                    concUnitType = cCurrentContam.GetConcUnitType();
                    unitType = cCurrentContam.DefaultConcentrationUnits;
                    break;
                case BuildingSlice.eDisplayType.Pressures:
                    displayRange = PressureRanges;
                    concUnitType = UnitTypes.Pressure;
                    unitType = project.PressureUnits;
                    break;
                case BuildingSlice.eDisplayType.Density:
                    displayRange = DensityRanges;
                    concUnitType = UnitTypes.Density;
                    unitType = project.DensityUnits;
                    break;
                case BuildingSlice.eDisplayType.Temperatures:
                    displayRange = TemperatureRanges;
                    concUnitType = UnitTypes.Temperature;
                    unitType = project.TemperatureUnits;
                    break;
                default:
                    displayRange = cCurrentContam.ConcenRanges;
                    concUnitType = cCurrentContam.GetConcUnitType();
                    unitType = cCurrentContam.DefaultConcentrationUnits;
                    break;
            }

            OpenGLViewModel._2D.Text2D Legend1 = new OpenGLViewModel._2D.Text2D(HudTextPrinter, HudFont);

            Legend1.SetDrawFunction(Text2DDrawFunction.Draw);
            Legend1.Left = 7;
            Legend1.Top = 7;

            OpenGLViewModel._2D.Text2D unit = new OpenGLViewModel._2D.Text2D(HudTextPrinter, HudFont);

            unit.SetDrawFunction(Text2DDrawFunction.Draw);
            unit.Left = 7;
            unit.Top = 22;

            // Unit captions are looked up by the unit index within the family, for example
            // strs.Pressure[project.PressureUnits].
            UnitStrings strs = new UnitStrings();

            // Old items are removed first so repeated calls do not stack legends on top of each
            // other.
            Legend.IndividualThingsToDraw.Clear();

            switch (DisplayType)
            {
                case BuildingSlice.eDisplayType.Concentrations:
                    Legend1.Text = "Concentration";

                    switch (concUnitType)
                    {
                        case UnitTypes.Concentration_M:
                            unit.Text = strs.ConcentrationM[unitType];
                            break;
                        case UnitTypes.Concentration_MD:
                            unit.Text = strs.ConcentrationMD[unitType];
                            break;
                        case UnitTypes.Concentration_MP:
                            unit.Text = strs.ConcentrationMP[unitType];
                            break;
                        case UnitTypes.Concentration_MDP:
                            unit.Text = strs.ConcentrationMDP[unitType];
                            break;
                        case UnitTypes.Concentration_P:
                            unit.Text = strs.ConcentrationP[unitType];
                            break;
                        case UnitTypes.Concentration_N:
                            unit.Text = strs.ConcentrationN[unitType];
                            break;
                    }
                    break;
                case BuildingSlice.eDisplayType.Pressures:
                    Legend1.Text = "Pressure";
                    unit.Text = strs.Pressure[unitType];
                    break;
                case BuildingSlice.eDisplayType.Density:
                    Legend1.Text = "Density";
                    unit.Text = strs.Density[unitType];
                    break;
                case BuildingSlice.eDisplayType.Temperatures:
                    Legend1.Text = "Temperature";
                    unit.Text = strs.Temperature[unitType];
                    break;
            }

            Legend.IndividualThingsToDraw.Add(Legend1);
            Legend.IndividualThingsToDraw.Add(unit);

            // Layout: title at y 7, units at 22, swatches from 45, each 25 px tall. With six bands
            // currentTop runs 45, 70, ... and ends at 195.
            int currentTop = 45;

            double tmpConverted;

            foreach (Range tmpRange in displayRange)
            {
                Polygon2D tmpPolygon = new Polygon2D();

                tmpPolygon.SetDrawFunction(Polygon2DDrawFunction.Draw);
                tmpPolygon.SetColor(tmpRange.PosColor);

                tmpPolygon.Points.Add(new Vector2(10, currentTop));
                tmpPolygon.Points.Add(new Vector2(20, currentTop));
                tmpPolygon.Points.Add(new Vector2(20, currentTop + 25));
                tmpPolygon.Points.Add(new Vector2(10, currentTop + 25));

                currentTop += 25;

                Legend.IndividualThingsToDraw.Add(tmpPolygon);


                OpenGLViewModel._2D.Text2D tmpText = new OpenGLViewModel._2D.Text2D(HudTextPrinter, HudFont);

                tmpText.SetDrawFunction(Text2DDrawFunction.Draw);
                tmpText.Left = 28;
                // The label's top is 5 px above the band's lower edge, 8 px right of the swatch.
                tmpText.Top = currentTop - 5;


                switch (DisplayType)
                {
                    case BuildingSlice.eDisplayType.Concentrations:
                    default:
                        // Band bottoms are stored in base units and converted for display. The
                        // converter reads its species from a static field, so that field is set
                        // before each conversion. Concentration_MD and any family not listed, such
                        // as Concentration_MDP, go through UnitConvert_All.
                        ConcentrationConverter.SpeciesForConversion = cCurrentContam;
                        switch (concUnitType)
                        {
                            case UnitTypes.Concentration_M:
                                tmpConverted = ConcentrationConverter.Unit_Convert_M(tmpRange.Bottom, unitType, UnitDirection.base_to_non_base);
                                break;
                            case UnitTypes.Concentration_MD:
                                tmpConverted = ConcentrationConverter.UnitConvert_All(tmpRange.Bottom, unitType, UnitDirection.base_to_non_base);
                                break;
                            case UnitTypes.Concentration_MP:
                                tmpConverted = ConcentrationConverter.Unit_Convert_MP(tmpRange.Bottom, unitType, UnitDirection.base_to_non_base);
                                break;
                            default:
                                tmpConverted = ConcentrationConverter.UnitConvert_All(tmpRange.Bottom, unitType, UnitDirection.base_to_non_base);
                                break;
                            case UnitTypes.Concentration_P:
                                tmpConverted = ConcentrationConverter.Unit_Convert_P(tmpRange.Bottom, unitType, UnitDirection.base_to_non_base);
                                break;
                            case UnitTypes.Concentration_N:
                                tmpConverted = ConcentrationConverter.Unit_Convert_N(tmpRange.Bottom, unitType, UnitDirection.base_to_non_base);
                                break;
                        }
                        break;
                    case BuildingSlice.eDisplayType.Pressures:
                        tmpConverted = PressureConverter.UnitConvert(tmpRange.Bottom, unitType, UnitDirection.base_to_non_base);
                        break;
                    case BuildingSlice.eDisplayType.Density:
                        tmpConverted = DensityConverter.UnitConvert(tmpRange.Bottom, unitType, UnitDirection.base_to_non_base);
                        break;
                    case BuildingSlice.eDisplayType.Temperatures:
                        tmpConverted = TemperatureConverter.UnitConvert(tmpRange.Bottom, unitType, UnitDirection.base_to_non_base);
                        break;
                }

                // Each label shows the converted value at which its band starts.
                tmpText.Text = NumberFormater.Format(tmpConverted);


                Legend.IndividualThingsToDraw.Add(tmpText);


            }

            if (ShowDuctFlows || ShowPathFlows || ShowTermFlows)
            {
                OpenGLViewModel._2D.Text2D AirflowText = new OpenGLViewModel._2D.Text2D(HudTextPrinter, HudFont);

                AirflowText.SetDrawFunction(Text2DDrawFunction.Draw);
                AirflowText.Left = 7;
                AirflowText.Top = currentTop + 15;
                AirflowText.Text = "Air Flow";

                currentTop += 15;

                Legend.IndividualThingsToDraw.Add(AirflowText);

                OpenGLViewModel._2D.Text2D FlowUnitText = new OpenGLViewModel._2D.Text2D(HudTextPrinter, HudFont);

                FlowUnitText.SetDrawFunction(Text2DDrawFunction.Draw);
                FlowUnitText.Left = 7;
                FlowUnitText.Top = currentTop + 15;

                currentTop += 40;

                FlowUnitText.Text = strs.Flow[project.FlowUnits];

                Legend.IndividualThingsToDraw.Add(FlowUnitText);

                foreach (Range tmpRange in FlowRanges)
                {
                    Polygon2D tmpPolygon = new Polygon2D();

                    tmpPolygon.SetDrawFunction(Polygon2DDrawFunction.Draw);
                    tmpPolygon.SetColor(tmpRange.PosColor);

                    tmpPolygon.Points.Add(new Vector2(10, currentTop));
                    tmpPolygon.Points.Add(new Vector2(20, currentTop));
                    tmpPolygon.Points.Add(new Vector2(20, currentTop + 25));
                    tmpPolygon.Points.Add(new Vector2(10, currentTop + 25));

                    currentTop += 25;

                    Legend.IndividualThingsToDraw.Add(tmpPolygon);


                    OpenGLViewModel._2D.Text2D tmpText = new OpenGLViewModel._2D.Text2D(HudTextPrinter, HudFont);

                    tmpText.SetDrawFunction(Text2DDrawFunction.Draw);
                    tmpText.Left = 28;
                    tmpText.Top = currentTop - 5;
                    // Flow bottoms convert to the project's flow unit whatever the display type.
                    tmpText.Text = NumberFormater.Format(FlowConverter.UnitConvert(tmpRange.Bottom, project.FlowUnits, UnitDirection.base_to_non_base));

                    Legend.IndividualThingsToDraw.Add(tmpText);
                }
            }


            // A 20 px bottom margin; six bands and no flows give a height of 195 + 20 = 215.
            Legend.SetHeight(currentTop + 20);

            DrawingNeeded = true;

            LayoutBuildingSlices();
        }
        #endregion

        #region Animation
        /// <summary>
        /// Restarts the shared animation controller, then has every slice queue its zone colours
        /// for its own display type and, when flow maxima exist, its flow display. All slices
        /// therefore animate together over MinAnimationTime. A slice's zone colours are not updated
        /// when the data its type needs is absent.
        /// </summary>
        public void UpdateDisplay()
        {
            AnimController.Reset();
            AnimController.Duration = MinAnimationTime;
            AnimController.Items.Clear();


            for (int i = 0; i <= BuildingSliceControls.Count - 1; i++)
            {
                BuildingSliceControl v = (BuildingSliceControl)BuildingSliceControls[i];
                switch (v.BuildingSlice.DisplayType)
                {
                    case BuildingSlice.eDisplayType.Concentrations:
                        // Concentrations use the current species' bands, so cCurrentContam must be
                        // set whenever mass data exists and a slice shows concentrations.
                        if (project.Results.ZoneMassDataAvailable)
                        {

                            v.BuildingSlice.UpdateConcDisplay(project, cCurrentContam.ConcenRanges, ContamNumber, oneDZoneDisplay, AnimationEnabled, AnimController);

                        }
                        break;
                    case BuildingSlice.eDisplayType.Density:
                        if (project.Results.ZoneFlowDataAvailable)
                        {

                            v.BuildingSlice.UpdateDensityDisplay(project, DensityRanges, AnimationEnabled, AnimController);
                        }
                        break;
                    case BuildingSlice.eDisplayType.Pressures:
                        if (project.Results.ZoneFlowDataAvailable)
                        {

                            v.BuildingSlice.UpdatePressureDisplay(project, PressureRanges, AnimationEnabled, AnimController);
                        }
                        break;
                    case BuildingSlice.eDisplayType.Temperatures:
                        if (project.Results.ZoneFlowDataAvailable)
                        {

                            v.BuildingSlice.UpdateTemperatureDisplay(project, TemperatureRanges, AnimationEnabled, AnimController);
                        }

                        break;
                }
                if (MaxFlowInfo != null)
                {

                    // Flow colours scale by the overall maximum flow and largest pressure
                    // difference found by NewSimFile, not by the values of the current step.
                    v.BuildingSlice.UpdateFlowDisplay(MaxFlowInfo.MaxFlow, MaxFlowInfo.MaxAbsPressDiff, FlowRanges, AnimationEnabled, AnimController);
                }

            }


            DrawingNeeded = true;


        }

        #endregion

        #region Ranges
        /// <summary>
        /// Loads the values for the current time step into the project, each kind only when the
        /// results hold it; ambient conditions are read every time. Call it after the time index
        /// changes and before UpdateDisplay.
        /// </summary>
        public void ReadCurrentResults()
        {
            if (project.Results.ZoneFlowDataAvailable)
            {
                project.Results.ReadAllCurrentNodeConditions();
            }
            if (project.Results.ZoneMassDataAvailable)
            {


                project.Results.ReadAllCurrentNodeConcentrations();

                // 1D zone data are read on each step for the selected species, and only while 1D
                // display is on.
                if (oneDZoneDisplay)
                    project.Results.ReadRz1(rz1FileName, ContamNumber, project.ZoneList);
            }

            project.Results.ReadCurrentAmbientConditions();

            if (project.Results.LinkDataAvailable)
            {
                project.Results.ReadAllCurrentLinkFlows();
            }


        }

        #endregion

        #region "Toolbar"
        /// <summary>
        /// Starts the timer only if the results hold some data; otherwise it warns and leaves the
        /// state unchanged.
        /// </summary>
        public void Play()
        {
            if (project.Results.ZoneFlowDataAvailable || project.Results.ZoneMassDataAvailable || project.Results.LinkDataAvailable)
            {
                playingState = PlayingStates.Playing;
                PlayTimer.Start();

                PauseIconVisibility = Visibility.Visible;
                PlayIconVisibility = Visibility.Collapsed;
                NextTimeStepButtonIsEnabled = false;
                PreviousTimeStepButtonIsEnabled = false;
            }
            else
            {
                MessageBox.Show("No results are loaded.", "No Results", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Stops at the current step, which stays on screen.
        /// </summary>
        public void Pause()
        {
            playingState = PlayingStates.NotPlaying;
            PauseIconVisibility = Visibility.Collapsed;
            PlayIconVisibility = Visibility.Visible;
            NextTimeStepButtonIsEnabled = true;
            PreviousTimeStepButtonIsEnabled = true;
            PlayTimer.Stop();
        }

        /// <summary>
        /// Unlike Pause, rewinds to the start date and index 0; project_Sim_OnDateTimeChange also
        /// calls it when the simulation ends.
        /// </summary>
        public void Stop()
        {
            playingState = PlayingStates.NotPlaying;
            PauseIconVisibility = Visibility.Collapsed;
            PlayIconVisibility = Visibility.Visible;
            NextTimeStepButtonIsEnabled = true;
            PreviousTimeStepButtonIsEnabled = true;
            project.Results.SetDate(project.Results.StartDate);
            project.Results.SetTimeIndex(0);
            PlayTimer.Stop();
        }

        #endregion

        #region "Other functions"
        /// <summary>
        /// Prepares the view after a sim file is opened. The order matters: the maxima must be
        /// found before ReadProjectConfigFile, whose default bands scale from them, and simFilePath
        /// must be set before that call because the .cfg path is derived from it. Results are read
        /// before the legend and display are rebuilt.
        /// </summary>
        public void NewSimFile(string SimFileName)
        {

            // The cast holds because NewProject installs a ContamRVSimReader as the project's
            // results reader.
            ContamRVSimReader rs = (ContamRVSimReader)project.Results;

            if (project.Results.ZoneMassDataAvailable)
            {
                // Contaminant maxima are searched over zones and junctions.
                rs.FindMaxContamCCs(project.ContamElements, project.ZoneList, project.JctList);
            }

            if (project.Results.ZoneFlowDataAvailable)
            {
                MaxPressureInfo = rs.FindMaxPressure(project.ZoneList);

            }

            if (project.Results.LinkDataAvailable)
            {

                MaxFlowInfo = rs.FindMaxFlow(project.PathList, project.DuctList);
            }
            else
            {
                // Without link data there are no flow maxima to find; the legend is rebuilt here
                // and the current flow flags are pushed to the slices.
                if ((BuildingSliceControls != null) && (BuildingSliceControls.Count > 0))
                {
                    CreateLegend();
                    foreach (BuildingSliceControl bsv in BuildingSliceControls)
                    {
                        bsv.BuildingSlice.ShowDuctFlows = showDuctFlows;
                        bsv.BuildingSlice.ShowPathFlows = showPathFlows;
                        bsv.BuildingSlice.ShowTermFlows = showTermFlows;
                    }

                }
            }

            // Display buttons are enabled only for the data the results hold; NewProject disabled
            // all four beforehand.
            if (project.Results.ZoneFlowDataAvailable)
            {
                PressureDisplayButtonIsEnabled = true;
                DensityDisplayButtonIsEnabled = true;
                TemperatureDisplayButtonIsEnabled = true;
            }


            if (project.Results.ZoneMassDataAvailable)
            {
                ConcentrationDisplayButtonIsEnabled = true;
            }

            // The times of the current day fill the time picker and the days of the simulation
            // fill the date picker, each starting at its first entry. Both lists need at least one
            // entry, since index 0 is read.
            List<string> newSource = new List<string>();

            foreach (int tmpNumber in project.Results.TimesInCurrentDay())
            {
                newSource.Add(TimeUtilities.IntTimeToStringTime(tmpNumber));
            }

            TimeBox.SetAllEntries(newSource);
            TimeBox.SetValue(newSource[0]);
            TimeBox.IsEnabled = true;

            List<string> newDateSource = new List<string>();

            foreach (short tmpNumber in project.Results.DaysInSim())
            {
                newDateSource.Add(DateUtilities.IntDateToStringDate(tmpNumber));
            }

            DateBox.SetAllEntries(newDateSource);
            DateBox.SetValue(newDateSource[0]);
            DateBox.IsEnabled = true;


            simFilePath = SimFileName;


            ReadProjectConfigFile();

            foreach (BuildingSliceControl bsv in BuildingSliceControls)
            {
                bsv.BuildingSlice.Zoom = zoom;
                bsv.BuildingSlice.Zoom = zoom;
                bsv.BuildingSlice.Zoom = zoom;
                
            }

            // Any 1D display value read from the config is overwritten here; only the file check
            // below can turn it back on.
            oneDZoneDisplay = false;


            // The sim file name minus its last four characters is the base for the companion
            // files, so model.sim gives model.rxr and model.rz1. Both must exist and the project
            // must have 1D zones; display turns on only when ReadRxr and then ReadRz1 both return
            // false.
            if (oneDzoneFlag && File.Exists(SimFileName.Substring(0, SimFileName.Length - 4) + ".rxr") && File.Exists(SimFileName.Substring(0, SimFileName.Length - 4) + ".rz1"))
            {
                rxrFileName = SimFileName.Substring(0, SimFileName.Length - 4) + ".rxr";
                rz1FileName = SimFileName.Substring(0, SimFileName.Length - 4) + ".rz1";

                if (!project.Results.ReadRxr(rxrFileName, project.ZoneList))
                {
                    if (!project.Results.ReadRz1(rz1FileName, ContamNumber, project.ZoneList))
                    {
                        oneDZoneDisplay = true;
                    }
                }
            }

            ReadCurrentResults();




            // Last fallback: with no mass data, concentration mode moves to pressures; with no
            // flow data, concentrations are forced.
            if (!project.Results.ZoneMassDataAvailable)
            {
                if (DisplayType == BuildingSlice.eDisplayType.Concentrations)
                {
                    DisplayType = BuildingSlice.eDisplayType.Pressures;
                }
            }
            if (!project.Results.ZoneFlowDataAvailable)
            {
                DisplayType = BuildingSlice.eDisplayType.Concentrations;
            }



            CreateLegend();
            UpdateDisplay();
        }


        /// <summary>
        /// False when sim_1dz is 0; otherwise true as soon as any zone has a positive cdaxis, and
        /// false if none does.
        /// </summary>
        private Boolean DoesProjectHave1DZone()
        {

            if (project.RunControlData.sim_1dz==0)
            {
                return false;
            }

            foreach (Zone tmpZone in project.ZoneList)
            {

                if (tmpZone.cdaxis > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds default colour bands from the maxima of the loaded results and empties the band
        /// lists for data the results lack. The pressure, temperature, density and flow lists get
        /// new collection instances, so code holding an old list keeps the old bands; UpdateDisplay
        /// and CreateLegend read the fields afresh each time.
        /// </summary>
        private void SetupDefaultRanges()
        {

            if (project.Results.ZoneMassDataAvailable)
            {
                for (int i = 0; i < project.ContamElements.nCtms; i++)
                {

                    ContamRVSpecies tmpCon = (ContamRVSpecies)(project.ContamElements.getCtmByIndex(i));

                    float tmpMax = tmpCon.MaxCCValue;

                    float tmpMin = 0.0f;

                    // Six log-scaled bands from 0 to the species' largest concentration, in the
                    // species' default units.
                    tmpCon.ConcenRanges = Ranges.CreateRanges(tmpMax, tmpMin, Ranges.Scaling.Log10, 6, tmpCon, ConcentrationConverter.UnitConvert, tmpCon.DefaultConcentrationUnits);

                }
            }
            else
            {
                for (int i = 0; i < project.ContamElements.nCtms; i++)
                {
                    ((ContamRVSpecies)(project.ContamElements.getCtmByIndex(i))).ConcenRanges.Clear();
                }
            }

            if (project.Results.ZoneFlowDataAvailable)
            {

                // Five log-scaled pressure bands from the largest absolute pressure; temperature
                // and density get six linear bands between the extremes held by Ranges.
                PressureRanges = Ranges.CreatePresureRanges(MaxPressureInfo.MaxAbs, Ranges.Scaling.Log10, 5, PressureConverter.UnitConvert, project.PressureUnits);

                float tmpMax = Ranges.HighestTemp;

                float tmpMin = Ranges.LowestTemp;

                TemperatureRanges = Ranges.CreateRanges(tmpMax, tmpMin, Ranges.Scaling.Linear, 6, null, TemperatureConverter.UnitConvert, project.TemperatureUnits);


                tmpMax = Ranges.HighestDensity;

                tmpMin = Ranges.LowestDensity;

                DensityRanges = Ranges.CreateRanges(tmpMax, tmpMin, Ranges.Scaling.Linear, 6, null, DensityConverter.UnitConvert, project.DensityUnits);

            }
            else
            {
                PressureRanges.Clear();
                TemperatureRanges.Clear();
                DensityRanges.Clear();
            }

            if (project.Results.LinkDataAvailable)
            {

                float tmpMin = 0;

                float tmpMax = MaxFlowInfo.MaxFlow;

                // Six log-scaled bands from 0 to the largest flow; this needs MaxFlowInfo from
                // NewSimFile.
                FlowRanges = Ranges.CreateRanges(tmpMax, tmpMin, Ranges.Scaling.Log10, 6, null, FlowConverter.UnitConvert, project.FlowUnits);
            }
            else
            {
                FlowRanges.Clear();
            }
        }

        /// <summary>
        /// Appends a vertical cross-section through column or row Number; XSlice is passed negated
        /// as LoadVerticalSlice's flag. Such slices hide their level buttons, so only CloseSlice is
        /// wired, not LevelChange.
        /// </summary>
        public void AddBuildingSlice(Boolean XSlice, int Number, BuildingSlice.enuDirection Dir)
        {
            BuildingSliceControl tmpControl = new BuildingSliceControl(HudTextPrinter, HudFont, this, project.levels);
            tmpControl.BuildingSlice.LoadVerticalSlice(project, Number, !XSlice, Dir, MaxCol, MaxRow, DisplayType, zoom, showPathFlows, showTermFlows, showDuctFlows);
            tmpControl.HideLevelButtons();
            tmpControl.CloseSlice += new BuildingSliceControl.CloseHandler(bsv_CloseSlice);
            BuildingSliceControls.Add(tmpControl);

            UpdateDisplay();

            LayoutBuildingSlices();
        }

        /// <summary>
        /// Appends another level slice at the end, so it becomes primary only if every slice before
        /// it is closed.
        /// </summary>
        public void AddBuildingLevelSlice()
        {
            BuildingSliceControl tmpControl = new BuildingSliceControl(HudTextPrinter, HudFont, this, project.levels);
            ObservableCollection<Range> concenRanges = (cCurrentContam != null) ? cCurrentContam.ConcenRanges : null;
            tmpControl.BuildingSlice.LoadSlice(project, 0, MaxCol, MaxRow, DisplayType, zoom, showPathFlows, showTermFlows, showDuctFlows, oneDZoneDisplay, concenRanges, AnimController);
            BuildingSliceControls.Add(tmpControl);
            tmpControl.CloseSlice += new BuildingSliceControl.CloseHandler(bsv_CloseSlice);
            tmpControl.LevelChange += new BuildingSliceControl.LevelChangeHandler(SliceControl_LevelChange);

            UpdateDisplay();

            LayoutBuildingSlices();
        }


        /// <summary>
        /// Removing the slice raises CollectionChanged, which renumbers the remaining titles.
        /// </summary>
        private void bsv_CloseSlice(OpenGLDrawable Sender)
        {
            BuildingSliceControls.Remove(Sender);
            UpdateDisplay();
            LayoutBuildingSlices();
        }



        /// <summary>
        /// Closes any open results, builds a fresh project with ContamRVSpecies and
        /// ContamRVSimReader objects so the later casts succeed, and reads the project file. On
        /// success it builds the primary slice and opens the sim file with the same base name, or
        /// asks the user for one. On a failed read only the paths are cleared.
        /// </summary>
        public void NewProject(string Filename)
        {

            // This assignment runs UpdateDisplay against the project still loaded, before it is
            // replaced.
            oneDZoneDisplay = false;

            if (project != null)
            {
                project.Results.SimClose();
                // Unhooks the old project so that its date-time events no longer reach this view
                // model.
                project.SimDateTimeValueChange -= new clsProject.SimDateTimeChangeEventHandler(this.project_Sim_OnDateTimeChange);
            }


            TimeBox.IsEnabled = false;
            DateBox.IsEnabled = false;

            PressureDisplayButtonIsEnabled = false;
            DensityDisplayButtonIsEnabled = false;
            TemperatureDisplayButtonIsEnabled = false;
            ConcentrationDisplayButtonIsEnabled = false;

            Stopwatch tmpStopWatch = new Stopwatch();
            Stopwatch tmpStopWatch2 = new Stopwatch();
            tmpStopWatch.Start();

            project = new clsProject(new clsConfiguration());
            project.ContamElements.OverrideSpeciesObject(new ContamRVSpecies());

            // Results are read through this reader type, which NewSimFile casts back to.
            project.OverrideSimReaderOnject(new ContamRVSimReader());

            project.SimDateTimeValueChange += new clsProject.SimDateTimeChangeEventHandler(this.project_Sim_OnDateTimeChange);

            // prjRead returning false is the success path here.
            if (!project.prjRead(Filename, true))
            {


                projectOpen = true;

                cPrjFilepath = Filename;

                // Decides whether NewSimFile will look for the 1D zone files.
                oneDzoneFlag = DoesProjectHave1DZone();


                // The first species becomes current, or none when the project has no contaminants.
                if (project.ContamElements.nCtms > 0)
                {
                    cCurrentContam = (ContamRVSpecies)(project.ContamElements.getCtmByIndex(0));
                    ContamNumber = 1;
                }
                else
                {
                    cCurrentContam = null;
                    ContamNumber = 0;
                }

                tmpStopWatch2.Start();
                ProcessLevels();
                tmpStopWatch2.Stop();
                tmpStopWatch2.Reset();

                // model.prj gives model.sim by replacing the last four characters.
                if (File.Exists(Filename.Substring(0, Filename.Length - 4) + ".sim"))
                {
                    if (project.Results.SimOpen(Filename.Substring(0, Filename.Length - 4) + ".sim", project))
                    {
                        NewSimFile(Filename.Substring(0, Filename.Length - 4) + ".sim");
                    }
                    else
                    {
                        simFilePath = "";
                    }
                }
                else
                {
                    // The file dialog opens only if the user answers Yes; the default answer is
                    // No, and declining leaves simFilePath unchanged.
                    OpenFileDialog dlg = new OpenFileDialog();
                    MessageBoxResult result = MessageBox.Show("No Sim File was found.  Would you like to select one to use?", "No Sim File Found", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                    if (result == MessageBoxResult.Yes)
                    {
                        dlg.Filter = "Contam Simulation Files (*.sim)|*.sim";
                        dlg.FilterIndex = 1;

                        dlg.FileName = Filename.Substring(0, Filename.Length - 4) + ".sim";
                        if (dlg.ShowDialog() == true)
                        {
                            if (project.Results.SimOpen(dlg.FileName, project))
                            {

                                NewSimFile(dlg.FileName);

                            }
                            else
                            {
                                simFilePath = "";
                                UpdateDisplay();
                            }
                        }
                        else
                        {
                            simFilePath = "";
                            UpdateDisplay();
                        }
                    }
                }


                DrawingNeeded = true;
                tmpStopWatch.Stop();
            }
            else
            {
                simFilePath = "";
                cPrjFilepath = "";
            }
        }

        /// <summary>
        /// Runs whenever the project reports a new date or time: syncs the pickers, stops playback
        /// at the end of the simulation, then reads and draws the new step.
        /// </summary>
        private void project_Sim_OnDateTimeChange(short CurrentDate, int Time_index, string BeginningOfDay, string EndOfDay, int NumberOfTimeSteps, Boolean bolEndOfSim)
        {
            DateBox.SetValue(DateUtilities.IntDateToStringDate(CurrentDate));

            // When the current time is missing from the picker's list, the list is refilled with
            // the current day's times before the value is set.
            if (!TimeBox.AllEntriesContains(project.Results.currentTimeString))
            {
                List<string> newSource = new List<string>();

                foreach (int tmpNumber in project.Results.TimesInCurrentDay())
                {
                    newSource.Add(TimeUtilities.IntTimeToStringTime(tmpNumber));
                }

                TimeBox.SetAllEntries(newSource);
            }

            TimeBox.SetValue(project.Results.currentTimeString);

            // At the end of the simulation Stop also rewinds to the start.
            if (bolEndOfSim)
            {
                Stop();
            }

            // Results are read before drawing, so the slices show the new step's values.
            ReadCurrentResults();

            UpdateDisplay();
        }


        /// <summary>
        /// Restores display settings and colour bands from the .cfg beside the sim file. Defaults
        /// are built first, so a missing file, an unknown header, another version or a read error
        /// leaves default bands. Tokens are read in exactly the order WriteProjectConfigFile writes
        /// them.
        /// </summary>
        public void ReadProjectConfigFile()
        {
            SetupDefaultRanges();

            string cfgFileName = SimFilePath.Substring(0, SimFilePath.Length - 4) + ".cfg";

            if (!File.Exists(cfgFileName))
            {
                return;
            }

            try
            {
                using (StreamReader sr = new StreamReader(cfgFileName))
                {
                    clsBribemexReader aReader = new clsBribemexReader(sr, false);
                    string tmpStr = (aReader.ReadString(clsBribemexReader.ReadTypes.nextword));
                    // Expects the header word and then version 3.0; another version falls back to
                    // defaults.
                    if (tmpStr == "ContamRV")
                    {
                        tmpStr = (aReader.ReadString(clsBribemexReader.ReadTypes.nextword));
                        if (tmpStr != "3.0")
                        {
                            SetupDefaultRanges();
                            return;
                        }

                        // These setters have side effects: DisplayType and the flow flags rebuild
                        // the legend and redraw, zoom lays the slices out again, MinAnimationTime
                        // retimes the timer.
                        DisplayType = (BuildingSlice.eDisplayType)aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Config File", "Display type setting");
                        ShowPathFlows = aReader.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
                        ShowDuctFlows = aReader.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
                        ShowTermFlows = aReader.ReadBoolean(clsBribemexReader.ReadTypes.nextword);

                        zoom = aReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Config File", "Zoom Setting");
                        AnimationEnabled = aReader.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
                        MinAnimationTime = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Config File", "Animation/Play Speed");

                        TimestepsToSkip = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Config File", "Timesteps to Skip");

                        oneDZoneDisplay = aReader.ReadBoolean(clsBribemexReader.ReadTypes.nextword);




                        Range tmpRange;
                        int numRanges, red, green, blue;

                        // Saved species blocks are matched to project species by name, so the file
                        // may list a different number or order of species than the project.
                        int tmpInt = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "number of contams", "");

                        // All species bands are cleared first; a species with no saved block ends
                        // up with no bands.
                        for (int i = 0; i < project.ContamElements.nCtms; i++)
                        {
                            ContamRVSpecies tmpCon = (ContamRVSpecies)(project.ContamElements.getCtmByIndex(i));
                            if (tmpCon.ConcenRanges != null)
                            {
                                tmpCon.ConcenRanges.Clear();
                            }
                        }

                        for (int i = 0; i <= tmpInt - 1; i++)
                        {
                            string currentName = aReader.ReadString(clsBribemexReader.ReadTypes.nextword);
                            int dtIndex = -1;


                            // If names repeat, the last matching species wins; no match leaves
                            // dtIndex at -1.
                            for (int j = 0; j < project.ContamElements.nCtms; j++)
                            {
                                if (currentName == project.ContamElements.getCtmByIndex(j).Name)
                                {
                                    dtIndex = j;
                                }
                            }


                            numRanges = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "number of ranges", "");
                            for (int j = 1; j <= numRanges; j++)
                            {
                                tmpRange = new Range();
                                float tmpBottom = aReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "bottom", "concentration range #" + j.ToString());

                                red = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "red value", "concentration range #" + j.ToString());
                                green = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "green value", "concentration range #" + j.ToString());
                                blue = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "blue value", "concentration range #" + j.ToString());
                                // Colour values are cast to byte, so 0 to 255 is expected; in an
                                // unchecked context 256 becomes 0.
                                tmpRange.PosColor = System.Windows.Media.Color.FromArgb(255, (byte)red, (byte)green, (byte)blue);

                                // Bands for an unmatched name are still read and then dropped,
                                // which keeps the token stream aligned for the next block.
                                if (dtIndex >= 0)
                                {
                                    ContamRVSpecies tmpCon = (ContamRVSpecies)(project.ContamElements.getCtmByIndex(dtIndex));
                                    tmpRange.SpeciesForConversion = tmpCon;

                                    tmpRange.UnitConverterFunction = ContamBase.nsUnits.ConcentrationConverter.UnitConvert;
                                    tmpRange.Bottom = tmpBottom;
                                    tmpCon.ConcenRanges.Add(tmpRange);

                                }
                            }
                            if (dtIndex >= 0)
                            {
                                ContamRVSpecies tmpCon = (ContamRVSpecies)(project.ContamElements.getCtmByIndex(dtIndex));

                                tmpCon.DefaultConcentrationUnits = aReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Concentration Units", "");

                            }
                            else
                            {
                                // For an unmatched name the unit token is read and discarded, for
                                // the same alignment.
                                aReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Concentration Units", "");
                            }


                        }



                        // Pressure, temperature, density and flow sections follow, each as a
                        // count, that many bottom-and-colour entries, then a unit index written
                        // into the project.
                        numRanges = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "number of ranges", "");

                        PressureRanges.Clear();
                        for (int j = 1; j <= numRanges; j++)
                        {
                            tmpRange = new Range();
                            tmpRange.UnitConverterFunction = ContamBase.nsUnits.PressureConverter.UnitConvert;
                            tmpRange.Bottom = aReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "bottom", "pressure range #" + j.ToString());
                            red = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "positive red value", "pressure range #" + j.ToString());
                            green = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "positive green value", "pressure range #" + j.ToString());
                            blue = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "positive blue value", "pressure range #" + j.ToString());
                            tmpRange.PosColor = System.Windows.Media.Color.FromArgb(255, (byte)red, (byte)green, (byte)blue);

                            PressureRanges.Add(tmpRange);
                        }

                        project.PressureUnits = aReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Pressure Units", "");

                        numRanges = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "number of ranges", "");

                        TemperatureRanges.Clear();
                        for (int j = 1; j <= numRanges; j++)
                        {
                            tmpRange = new Range();
                            tmpRange.UnitConverterFunction = ContamBase.nsUnits.TemperatureConverter.UnitConvert;
                            tmpRange.Bottom = aReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "bottom", "Temperature range #" + j.ToString());
                            red = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "red value", "Temperature range #" + j.ToString());
                            green = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "green value", "Temperature range #" + j.ToString());
                            blue = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "blue value", "Temperature range #" + j.ToString());
                            tmpRange.PosColor = System.Windows.Media.Color.FromArgb(255, (byte)red, (byte)green, (byte)blue);

                            TemperatureRanges.Add(tmpRange);
                        }

                        project.TemperatureUnits = aReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Temperature Units", "");

                        numRanges = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "number of ranges", "");

                        DensityRanges.Clear();
                        for (int j = 1; j <= numRanges; j++)
                        {
                            tmpRange = new Range();
                            tmpRange.UnitConverterFunction = ContamBase.nsUnits.DensityConverter.UnitConvert;
                            tmpRange.Bottom = aReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "bottom", "Density range #" + j.ToString());
                            red = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "red value", "Density range #" + j.ToString());
                            green = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "green value", "Density range #" + j.ToString());
                            blue = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "blue value", "Density range #" + j.ToString());
                            tmpRange.PosColor = System.Windows.Media.Color.FromArgb(255, (byte)red, (byte)green, (byte)blue);

                            DensityRanges.Add(tmpRange);
                        }

                        project.DensityUnits = aReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Density Units", "");

                        numRanges = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "number of ranges", "");

                        FlowRanges.Clear();
                        for (int j = 1; j <= numRanges; j++)
                        {
                            tmpRange = new Range();
                            tmpRange.UnitConverterFunction = ContamBase.nsUnits.FlowConverter.UnitConvert;
                            tmpRange.Bottom = aReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "bottom", "Flow range #" + j.ToString());
                            red = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "red value", "Flow range #" + j.ToString());
                            green = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "green value", "Flow range #" + j.ToString());
                            blue = aReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "blue value", "Flow range #" + j.ToString());
                            tmpRange.PosColor = System.Windows.Media.Color.FromArgb(255, (byte)red, (byte)green, (byte)blue);

                            FlowRanges.Add(tmpRange);
                        }

                        project.FlowUnits = aReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Flow Units", "");

                    }
                    else
                    {
                        SetupDefaultRanges();
                    }

                }

            }
            catch (Exception ex)
            {
                // Any read error shows the message and reverts the bands to defaults; settings
                // applied before the error stay in effect.
                MessageBox.Show("Error Reading Project Configuration File.\n" + ex.Message, "Input Error", MessageBoxButton.OK, MessageBoxImage.Error);
                SetupDefaultRanges();
            }

        }

        /// <summary>
        /// Saves the current settings and bands to the .cfg beside the sim file, in the token order
        /// ReadProjectConfigFile expects, and does nothing when no sim file is open. Text after !
        /// labels each value or section.
        /// </summary>
        public void WriteProjectConfigFile()
        {
            if ((SimFilePath == null) || (SimFilePath.Length == 0))
            {
                return;
            }
            try
            {

                // The .cfg path is the sim path with its last four characters replaced, so
                // model.sim gives model.cfg.
                using (StreamWriter sw = new StreamWriter(SimFilePath.Substring(0, SimFilePath.Length - 4) + ".cfg"))
                {
                    sw.WriteLine("ContamRV 3.0");
                    // The display type and booleans are written as integers, true as 1 and false
                    // as 0.
                    sw.WriteLine(Convert.ToInt32(DisplayType).ToString() + " !Display type setting");
                    sw.WriteLine(Convert.ToInt32(ShowPathFlows).ToString() + " !Show Path Flows");
                    sw.WriteLine(Convert.ToInt32(ShowDuctFlows).ToString() + " !Show Duct Flows");
                    sw.WriteLine(Convert.ToInt32(ShowTermFlows).ToString() + " !Show Terminal Flows");
                    // Invariant culture keeps a period as the decimal separator whatever the
                    // user's locale, so 1.5 is written as 1.5 and not 1,5.
                    sw.WriteLine(zoom.ToString(CultureInfo.InvariantCulture) + " !Zoom ");
                    sw.WriteLine(Convert.ToInt32(AnimationEnabled).ToString() + " !Animation Enabled");
                    sw.WriteLine(MinAnimationTime.ToString() + " !Animation/Play Speed");
                    sw.WriteLine(TimestepsToSkip.ToString() + " !TimeSteps to skip");
                    sw.WriteLine(Convert.ToInt32(oneDZoneDisplay).ToString() + " !1D Zone Display");


                    Range tmpRange;
                    ContamRVSpecies tmpCon;

                    sw.WriteLine("!contaminant info");

                    if (project.ContamElements.nCtms == 0)
                    {
                        sw.WriteLine("0" + " !number of contams");
                    }
                    else
                    {
                        // Species are written in project order, one block each: name, band count,
                        // bands and unit index.
                        sw.WriteLine("{0} !number of contams",project.ContamElements.nCtms);

                        for (int i = 1; i <= project.ContamElements.nCtms; i++)
                        {
                            tmpCon = (ContamRVSpecies)project.ContamElements.getCtmByIndex(i - 1);

                            sw.WriteLine("! Contam Name");
                            sw.WriteLine(tmpCon.Name);

                         
                            sw.WriteLine(tmpCon.ConcenRanges.Count.ToString() + " ! # Ranges");
                            sw.WriteLine("! Bottom Color(RGB)");
                            for (int j = 0; j < tmpCon.ConcenRanges.Count; j++)
                            {
                                tmpRange = tmpCon.ConcenRanges[j];

                                // Bottom in scientific notation, right-aligned in 10 characters,
                                // then R G B; 0.5 with white writes " 5.00e-001 255 255 255".
                                sw.WriteLine(String.Format(CultureInfo.InvariantCulture, "{0,10:0.00e+000} {1} {2} {3}", tmpRange.Bottom, tmpRange.PosColor.R, tmpRange.PosColor.G, tmpRange.PosColor.B));
                                
                            }

                            sw.WriteLine("! units");
                            sw.WriteLine((int)tmpCon.DefaultConcentrationUnits);

                            sw.WriteLine(" ");

                        }
                    }

                    sw.WriteLine("!pressure info");
                    sw.WriteLine(PressureRanges.Count.ToString() + " ! # Ranges");
                    sw.WriteLine("! Bottom Positive Color(RGB) Negative Color(RGB)");
                    for (int i = 0; i < PressureRanges.Count; i++)
                    {
                        tmpRange = PressureRanges[i];

                        sw.WriteLine(String.Format(CultureInfo.InvariantCulture, "{0,10:0.00e+000} {1} {2} {3}", tmpRange.Bottom, tmpRange.PosColor.R, tmpRange.PosColor.G, tmpRange.PosColor.B));
                    }

                    sw.WriteLine("! units");
                    sw.WriteLine((int)project.PressureUnits);
                    sw.WriteLine(" ");

                    sw.WriteLine("!temperature info");
                    sw.WriteLine(TemperatureRanges.Count.ToString() + " ! # Ranges");
                    sw.WriteLine("! Bottom Color(RGB)");
                    for (int i = 0; i < TemperatureRanges.Count; i++)
                    {
                        tmpRange = TemperatureRanges[i];
                        sw.WriteLine(String.Format(CultureInfo.InvariantCulture, "{0,10:0.00e+000} {1} {2} {3}", tmpRange.Bottom, tmpRange.PosColor.R, tmpRange.PosColor.G, tmpRange.PosColor.B));
                    }

                    sw.WriteLine("! units");
                    sw.WriteLine((int)project.TemperatureUnits);
                    sw.WriteLine(" ");

                    sw.WriteLine("!density info");
                    sw.WriteLine(DensityRanges.Count.ToString() + " ! # Ranges");
                    sw.WriteLine("! Bottom Color(RGB)");
                    for (int i = 0; i < DensityRanges.Count; i++)
                    {
                        tmpRange = DensityRanges[i];

                        sw.WriteLine(String.Format(CultureInfo.InvariantCulture, "{0,10:0.00e+000} {1} {2} {3}", tmpRange.Bottom, tmpRange.PosColor.R, tmpRange.PosColor.G, tmpRange.PosColor.B));
                    }

                    sw.WriteLine("! units");
                    sw.WriteLine((int)project.DensityUnits);
                    sw.WriteLine(" ");

                    sw.WriteLine("!flow info");
                    sw.WriteLine(FlowRanges.Count.ToString() + " ! # Ranges");
                    sw.WriteLine("! Bottom Color(RGB)");
                    for (int i = 0; i < FlowRanges.Count; i++)
                    {
                        tmpRange = FlowRanges[i];

                        sw.WriteLine(String.Format(CultureInfo.InvariantCulture, "{0,10:0.00e+000} {1} {2} {3}", tmpRange.Bottom, tmpRange.PosColor.R, tmpRange.PosColor.G, tmpRange.PosColor.B));
                    }

                    sw.WriteLine("! units");
                    sw.WriteLine((int)project.FlowUnits);
                    sw.WriteLine(" ");
                }
            }
            catch
            {
                MessageBox.Show("Error Writing Configuration File.", "Output Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Rebuilds the levels menu. Without slices it offers the add and open-all commands, or a
        /// placeholder when no project is open. With slices it lists six fixed entries (add level
        /// view, add cross section, separator, close all, open all, separator) and then one entry
        /// per slice, so slice i sits at menu index 6 + i; the per-slice handlers depend on that
        /// offset.
        /// </summary>
        public void CreateLevelMenus()
        {
            LevelMenus.Clear();

            if (BuildingSliceControls.Count == 0)
            {
                if (project != null)
                {
                    System.Windows.Controls.MenuItem newMenuItem1 = new System.Windows.Controls.MenuItem();
                    newMenuItem1.Header = "Add _Building Level View";
                    newMenuItem1.Click += new RoutedEventHandler(AddBldgView_Click);
                  
                    newMenuItem1.HorizontalContentAlignment = HorizontalAlignment.Left;
                    newMenuItem1.VerticalContentAlignment = VerticalAlignment.Center;
                    LevelMenus.Add(newMenuItem1);

                    System.Windows.Controls.MenuItem newMenuItem2 = new System.Windows.Controls.MenuItem();
                    newMenuItem2.Header = "_Add Building Cross Section";
                    newMenuItem2.Click += new RoutedEventHandler(AddBldgSlice_Click);
                    newMenuItem2.HorizontalContentAlignment = HorizontalAlignment.Left;
                    newMenuItem2.VerticalContentAlignment = VerticalAlignment.Center;
                    LevelMenus.Add(newMenuItem2);

                    Separator newSeparator1 = new Separator();
                    newSeparator1.VerticalContentAlignment = VerticalAlignment.Center;
                    newSeparator1.HorizontalContentAlignment = HorizontalAlignment.Left;

                    LevelMenus.Add(newSeparator1);

                    System.Windows.Controls.MenuItem newMenuItem5 = new System.Windows.Controls.MenuItem();
                    newMenuItem5.Header = "_Open All Levels";
                    newMenuItem5.Click += new RoutedEventHandler(this.openall_Click);
                    newMenuItem5.HorizontalContentAlignment = HorizontalAlignment.Left;
                    newMenuItem5.VerticalContentAlignment = VerticalAlignment.Center;
                    LevelMenus.Add(newMenuItem5);
                }
                else
                {
                    System.Windows.Controls.MenuItem newMenuItem = new System.Windows.Controls.MenuItem();
                    newMenuItem.Header = "No Levels";
                    newMenuItem.HorizontalContentAlignment = HorizontalAlignment.Left;
                    newMenuItem.VerticalContentAlignment = VerticalAlignment.Center;
                    LevelMenus.Add(newMenuItem);
                }
            }
            else
            {
                System.Windows.Controls.MenuItem newMenuItem1 = new System.Windows.Controls.MenuItem();
                newMenuItem1.Header = "Add _Building Level View";
                newMenuItem1.Click += new RoutedEventHandler(AddBldgView_Click);

                LevelMenus.Add(newMenuItem1);

                System.Windows.Controls.MenuItem newMenuItem2 = new System.Windows.Controls.MenuItem();
                newMenuItem2.Header = "_Add Building Cross Section";
                newMenuItem2.Click += new RoutedEventHandler(AddBldgSlice_Click);

                LevelMenus.Add(newMenuItem2);

                Separator newSeparator1 = new Separator();
                newSeparator1.VerticalContentAlignment = VerticalAlignment.Center;
                newSeparator1.HorizontalContentAlignment = HorizontalAlignment.Left;
                LevelMenus.Add(newSeparator1);

                System.Windows.Controls.MenuItem newMenuItem5 = new System.Windows.Controls.MenuItem();
                newMenuItem5.Header = "_Close All Levels";
                newMenuItem5.Click += new RoutedEventHandler(this.closeall_Click);
                newMenuItem5.HorizontalContentAlignment = HorizontalAlignment.Left;
                newMenuItem5.VerticalContentAlignment = VerticalAlignment.Center;
                LevelMenus.Add(newMenuItem5);

                System.Windows.Controls.MenuItem newMenuItem6 = new System.Windows.Controls.MenuItem();
                newMenuItem6.Header = "_Open All Levels";
                newMenuItem6.Click += new RoutedEventHandler(this.openall_Click);
                newMenuItem6.HorizontalContentAlignment = HorizontalAlignment.Left;
                newMenuItem6.VerticalContentAlignment = VerticalAlignment.Center;
                LevelMenus.Add(newMenuItem6);

                Separator newSeparator = new Separator();
                newSeparator.VerticalContentAlignment = VerticalAlignment.Center;
                newSeparator.HorizontalContentAlignment = HorizontalAlignment.Left;
                LevelMenus.Add(newSeparator);

                int j = 0;

                foreach (BuildingSliceControl tmpControl in BuildingSliceControls)
                {
                    System.Windows.Controls.MenuItem newMenuItem = new System.Windows.Controls.MenuItem();
                    string tmpHeaderStr = tmpControl.SliceName.Text;
                    // An underscore after the bracket makes the slice number its access key, so
                    // "[2] Roof" becomes "[_2] Roof".
                    tmpHeaderStr = tmpHeaderStr.Insert(tmpHeaderStr.IndexOf("[") + 1, "_");

                    newMenuItem.Header = tmpHeaderStr;

                    // Only the first entry, the primary slice, shows Page Up and Page Down beside
                    // its level commands.
                    if (j == 0)
                    {
                        AddLevelSubMenus(newMenuItem, true);
                    }
                    else
                    {
                        AddLevelSubMenus(newMenuItem, false);
                    }
                    j += 1;
                    newMenuItem.HorizontalContentAlignment = HorizontalAlignment.Left;
                    newMenuItem.VerticalContentAlignment = VerticalAlignment.Center;
                    LevelMenus.Add(newMenuItem);
                }
            }
        }

        private void AddBldgSlice_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            AddBldgSlice();
        }


        /// <summary>
        /// Offers columns 1 to MaxCol and rows 1 to MaxRow; the selected index plus 1 is the grid
        /// number.
        /// </summary>
        private void AddBldgSlice()
        {
            PickSliceDialog frm = new PickSliceDialog();
            for (int i = 1; i <= MaxCol; i++)
            {
                frm.cboColumn.Items.Add(i);
            }
            for (int i = 1; i <= MaxRow; i++)
            {
                frm.cboRow.Items.Add(i);
            }
            frm.cboColumn.SelectedIndex = 0;
            frm.cboRow.SelectedIndex = 0;
            if (frm.ShowDialog() == true)
            {
                // An X slice uses the column and looks West or East by the left radio; otherwise
                // it uses the row and looks North or South by the up radio. A null IsChecked
                // counts as unchecked.
                AddBuildingSlice(frm.rbXSlice.IsChecked.HasValue && frm.rbXSlice.IsChecked.Value, 
                    frm.rbXSlice.IsChecked.HasValue && frm.rbXSlice.IsChecked.Value ? frm.cboColumn.SelectedIndex + 1 : frm.cboRow.SelectedIndex + 1, frm.rbXSlice.IsChecked.HasValue && frm.rbXSlice.IsChecked.Value ? 
                    (frm.rbLookDirectionLeft.IsChecked.HasValue && frm.rbLookDirectionLeft.IsChecked.Value ? BuildingSlice.enuDirection.West : BuildingSlice.enuDirection.East) : 
                    (frm.rbLookDirectionUp.IsChecked.HasValue && frm.rbLookDirectionUp.IsChecked.Value ? BuildingSlice.enuDirection.North : BuildingSlice.enuDirection.South));
            }
            
        }

        private void AddBldgView_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            AddBuildingLevelSlice();
        }

        /// <summary>
        /// Adds close, up, down and pick commands under a slice's menu entry; each handler finds
        /// its slice from that entry's position.
        /// </summary>
        private void AddLevelSubMenus(System.Windows.Controls.MenuItem LevelMenuItem, Boolean firstLevel)
        {
            System.Windows.Controls.MenuItem newSubMenu1 = new System.Windows.Controls.MenuItem();

            newSubMenu1.Header = "_Close Level";
        

            newSubMenu1.Click += new RoutedEventHandler(closelevel_Click);

            newSubMenu1.HorizontalContentAlignment = HorizontalAlignment.Left;
            newSubMenu1.VerticalContentAlignment = VerticalAlignment.Center;
            LevelMenuItem.Items.Add(newSubMenu1);

            System.Windows.Controls.MenuItem newSubMenu2 = new System.Windows.Controls.MenuItem();
            
            newSubMenu2.Header = "Go To The Level _Above";

            newSubMenu2.Click += new RoutedEventHandler(levelup_Click);

            newSubMenu2.HorizontalContentAlignment = HorizontalAlignment.Left;
            newSubMenu2.VerticalContentAlignment = VerticalAlignment.Center;
            if (firstLevel)
            {
                newSubMenu2.InputGestureText = "Page Up"; //the key only: the Click already goes up, the command too would go up twice
            }

            LevelMenuItem.Items.Add(newSubMenu2);

            System.Windows.Controls.MenuItem newSubMenu3 = new System.Windows.Controls.MenuItem();

            newSubMenu3.Header = "Go To The Level _Below";
            

            newSubMenu3.Click += new RoutedEventHandler(leveldown_Click);

            newSubMenu3.HorizontalContentAlignment = HorizontalAlignment.Left;
            newSubMenu3.VerticalContentAlignment = VerticalAlignment.Center;
            if (firstLevel)
            {
                newSubMenu3.InputGestureText = "Page Down";
            }
            LevelMenuItem.Items.Add(newSubMenu3);

            System.Windows.Controls.MenuItem newSubMenu4 = new System.Windows.Controls.MenuItem();

            newSubMenu4.Header = "_Pick A Level";
        

            newSubMenu4.Click += new RoutedEventHandler(picklevel_Click);

            newSubMenu4.HorizontalContentAlignment = HorizontalAlignment.Left;
            newSubMenu4.VerticalContentAlignment = VerticalAlignment.Center;

            LevelMenuItem.Items.Add(newSubMenu4);
        }

        private void picklevel_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // The sender's parent is the slice's entry; its menu index minus the six fixed entries
            // is the slice index, so menu index 7 is slice 1.
            MenuItem tmpMenuItem = (MenuItem)(((System.Windows.Controls.MenuItem)sender).Parent);
            BuildingSliceControl tmpBSV = (BuildingSliceControl)BuildingSliceControls[LevelMenus.IndexOf(tmpMenuItem) -6];

            // The chosen level goes to the slice whose menu entry was used.
            ILevel newLevel = PickLevelWrapper.PickALevel(project.levels);
            
            tmpBSV.SetLevel(newLevel);

        }

        private void leveldown_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // Same index mapping as picklevel_Click: menu index minus six.
            MenuItem tmpMenuItem = (MenuItem)(((System.Windows.Controls.MenuItem)sender).Parent);
            BuildingSliceControl tmpBSV = (BuildingSliceControl)BuildingSliceControls[LevelMenus.IndexOf(tmpMenuItem)- 6];
            
            tmpBSV.LevelDown();
        }

        private void levelup_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // Same index mapping as picklevel_Click: menu index minus six.
            MenuItem tmpMenuItem = (MenuItem)(((System.Windows.Controls.MenuItem)sender).Parent);

            BuildingSliceControl tmpBSV = (BuildingSliceControl)BuildingSliceControls[LevelMenus.IndexOf(tmpMenuItem) -6];

            tmpBSV.LevelUp();
        }

        private void closelevel_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // Same index mapping as picklevel_Click: menu index minus six.
            MenuItem tmpMenuItem = (MenuItem)(((System.Windows.Controls.MenuItem)sender).Parent);
            BuildingSliceControl tmpBSV = (BuildingSliceControl)BuildingSliceControls[LevelMenus.IndexOf(tmpMenuItem) - 6];

            tmpBSV.CloseLevel();
        }

        /// <summary>
        /// Replaces all slices with one level slice per project level, inserting each at index 0.
        /// With three levels the order ends 3, 2, 1, so level 3 is primary and titled [1].
        /// </summary>
        private void openall_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            BuildingSliceControls.Clear();

            for (int curLevel = 1; curLevel <= project.levels.Count; curLevel++)
            {
                BuildingSliceControl tmpControl = new BuildingSliceControl(HudTextPrinter, HudFont,this,project.levels);

                ObservableCollection<Range> concenRanges = (cCurrentContam != null) ? cCurrentContam.ConcenRanges : null;
                tmpControl.BuildingSlice.LoadSlice(project, curLevel, MaxCol, MaxRow, DisplayType, zoom, showPathFlows, showTermFlows, showDuctFlows, oneDZoneDisplay, concenRanges, AnimController);
                tmpControl.CloseSlice += new BuildingSliceControl.CloseHandler(bsv_CloseSlice);
                tmpControl.LevelChange += new BuildingSliceControl.LevelChangeHandler(SliceControl_LevelChange);

                BuildingSliceControls.Insert(0, tmpControl);
            }

            UpdateDisplay();

            LayoutBuildingSlices();


        }

        /// <summary>
        /// Clears every slice and redraws; PrimaryLevelExists turns false through
        /// CollectionChanged.
        /// </summary>
        private void closeall_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            BuildingSliceControls.Clear();

            UpdateDisplay();
        }

        /// <summary>
        /// The Primary* methods act on slice 0 and need at least one slice, as PrimaryLevelExists
        /// reports.
        /// </summary>
        public void PrimaryLevelUp()
        {

            ((BuildingSliceControl)BuildingSliceControls[0]).LevelUp();
        }

        public void PrimaryLevelDown()
        {
            ((BuildingSliceControl)BuildingSliceControls[0]).LevelDown();
        }

        public void PrimaryLevelClose()
        {
            ((BuildingSliceControl)BuildingSliceControls[0]).CloseLevel();
        }

        /// <summary>
        /// Lets the user choose a level and shows it in the primary slice.
        /// </summary>
        public void PrimaryPickLevel()
        {
            ILevel newLevel = PickLevelWrapper.PickALevel(project.levels);

            ((BuildingSliceControl)BuildingSliceControls[0]).SetLevel(newLevel);

        }
        #endregion
    }
}
