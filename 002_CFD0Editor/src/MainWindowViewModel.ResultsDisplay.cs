/*
 * Holds the results-display side of the main window view model: bindable properties for the flood,
 * vector and control-volume plots, the geometry collections, playback controls, a slider popup and
 * expander styling. Most setters store the value, raise OnPropertyChanged and then call
 * CreatePlots or CreateCVPlot so the plots are rebuilt from the new state. The shared state is the
 * CFD0prj project (TimeIndex, DayIndex, slice lists and RegionMesh), resultToPlot and timer.
 * Paired range flags behave like radio buttons, because setting one true clears the other through
 * its setter. Playback runs through RunResultsDisplay, which starts, stops or resets the timer,
 * and timer_Tick, which advances TimeIndex by one step each tick until the day's last step.
 */
using CFD0_Project;
using CFD0_Project.nsBoundary;
using MVVMClasses.nsViewModel;
using OpenGLViewModel;
using OpenGLViewModel._3D;
using ShapePrimitives;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Media;


namespace CFD0_Editor
{
    #region ViewModelMain

    /// <summary>
    /// Provides the view model for the app's main window.
    /// </summary>
    public partial class MainWindowViewModel : OpenGlViewModel
    {

        #region FieldPlotParameters

        /// <summary>
        /// Replacing the whole collection raises no property-change notice, so bound controls only
        /// see changes made inside the existing ObservableCollection.
        /// </summary>
        private ObservableCollection<String> floodPlotsAvailable;
        public ObservableCollection<String> FloodPlotsAvailable
        {
            get { return floodPlotsAvailable; }
            set { floodPlotsAvailable = value; }
        }

        /// <summary>
        /// Name of the flood result chosen in the view; the setter turns it into resultToPlot by
        /// comparing it with the Name of each result field.
        /// </summary>
        private String selectedFloodPlot;
        public String SelectedFloodPlot
        {
            get
            {
                return selectedFloodPlot;
            }
            set
            {
                selectedFloodPlot = value;
                OnPropertyChanged("SelectedFloodPlot");
                // CreatePlots runs here, before resultToPlot is reassigned below.
                CreatePlots();
                // The name is checked against each result field in a fixed order and the first
                // match wins, so if two fields share a Name the earlier one is used. A name that
                // matches none of them, null included, leaves resultToPlot unchanged.
                if (value == CFD0prj.SimParams.vtt.Name)
                {
                    resultToPlot = CFD0prj.SimParams.vtt;
                }
                else if (value == CFD0prj.SimParams.Sc1.Name)
                {
                    resultToPlot = CFD0prj.SimParams.Sc1;
                }
                else if (value == CFD0prj.SimParams.Sc2.Name)
                {
                    resultToPlot = CFD0prj.SimParams.Sc2;
                }
                else if (value == CFD0prj.SimParams.Sc3.Name)
                {
                    resultToPlot = CFD0prj.SimParams.Sc3;
                }
                else if (value == CFD0prj.SimParams.Sc4.Name)
                {
                    resultToPlot = CFD0prj.SimParams.Sc4;
                }
                else if (value == CFD0prj.SimParams.Sc5.Name)
                {
                    resultToPlot = CFD0prj.SimParams.Sc5;
                }
                else if (value == CFD0prj.SimParams.St.Name)
                {
                    resultToPlot = CFD0prj.SimParams.St;
                }
                else if (value == CFD0prj.SimParams.Sp.Name)
                {
                    resultToPlot = CFD0prj.SimParams.Sp;
                }
                else if (value == CFD0prj.SimParams.Senut.Name)
                {
                    resultToPlot = CFD0prj.SimParams.Senut;
                }
                else if (value == CFD0prj.SimParams.Sed.Name)
                {
                    resultToPlot = CFD0prj.SimParams.Sed;
                }
                else if (value == CFD0prj.SimParams.Sek.Name)
                {
                    resultToPlot = CFD0prj.SimParams.Sek;
                }
                else
                {
                    // Returning here also skips the full-range update below, so FloodMin and
                    // FloodMax keep the values they already had.
                    return;
                }

                // With full range active, the flood limits follow the selected result's own
                // extremes, cast to float; for example datamin 0.0 and datamax 12.5 give FloodMin
                // 0 and FloodMax 12.5. With user range active the limits the user set are left
                // alone.
                if (useFloodFullRange)
                {
                    FloodMin = (float)resultToPlot.datamin;
                    FloodMax = (float)resultToPlot.datamax;
                }
            }
        }

        /// <summary>
        /// Set false when full range is chosen and true when user range is chosen; no other setter
        /// in this part changes it.
        /// </summary>
        private bool enableFloodRange;
        public bool EnableFloodRange
        {
            get
            {
                return enableFloodRange;
            }
            set
            {
                enableFloodRange = value;
                OnPropertyChanged("EnableFloodRange");
            }
        }

        /// <summary>
        /// Forms a radio pair with useFloodUserRange. Setting one true sets the other false through
        /// its setter. Setting false does nothing beyond the notice, so both flags can be false at
        /// once.
        /// </summary>
        private bool useFloodFullRange;
        public bool UseFloodFullRange
        {
            get
            {
                return useFloodFullRange;
            }
            set
            {
                useFloodFullRange = value;
                OnPropertyChanged("UseFloodFullRange");
                // Setting UseFloodUserRange to false here does not loop back, because that setter
                // acts only when given true.
                if (value)                                    // if Full Range is selected
                {
                    EnableFloodRange = false;
                    UseFloodUserRange = false;
                    // Recalculate Results
                    if (resultToPlot != null)
                        CreatePlots();
                }
            }
        }

        /// <summary>
        /// The user-range half of the flood radio pair. Choosing it enables the range fields and
        /// clears full range.
        /// </summary>
        private bool useFloodUserRange;
        public bool UseFloodUserRange
        {
            get
            {
                return useFloodUserRange;
            }
            set
            {
                useFloodUserRange = value;
                OnPropertyChanged("UseFloodUserRange");
                if (value)                                    // if User Range is selected
                {
                    EnableFloodRange = true;
                    UseFloodFullRange = false;
                    // Recalculate Results
                    if (resultToPlot != null)
                        CreatePlots();
                }
            }
        }

        #endregion

        #region CVPlotParameters

        /// <summary>
        /// The CV plot is rebuilt on every assignment, including one that repeats the current
        /// value.
        /// </summary>
        private bool showCVPlot;
        public bool ShowCVPlot
        {
            get
            {
                return showCVPlot;
            }
            set
            {
                showCVPlot = value;
                OnPropertyChanged("ShowCVPlot");
                CreateCVPlot();
            }
        }

        /// <summary>
        /// Index of the chosen day in DatesAvailable, mirrored into CFD0prj.DayIndex.
        /// </summary>
        private int selectedDate;
        public int SelectedDate
        {
            get
            {
                return selectedDate;
            }
            set
            {
                selectedDate = value;
                OnPropertyChanged("SelectedDate");
                // DayIndex must be set before CreatePlots so the rebuild reads the new day.
                // TimeIndex is not reset here, so the same step position carries over to the new
                // day.
                CFD0prj.DayIndex = value;
                CreatePlots();
            }
        }

        /// <summary>
        /// Like FloodPlotsAvailable, replacing the collection raises no notice.
        /// </summary>
        private ObservableCollection<String> datesAvailable;
        public ObservableCollection<String> DatesAvailable
        {
            get { return datesAvailable; }
            set { datesAvailable = value; }
        }

        #region PickerSlider

        /// <summary>
        /// Text shown in the slider popup. PickerSliderValue builds it according to popupUse.
        /// </summary>
        private string popupCV;
        public string PopupCV
        {
            get { return popupCV; }
            set { popupCV = value; OnPropertyChanged("PopupCV"); }
        }

        /// <summary>
        /// Current position of the picker slider. Setting it only refreshes the popup label. The
        /// meaning of the value depends on popupUse: it can be a mesh cell index, a scale, a skip
        /// count, a time step or a frame rate.
        /// </summary>
        private double pickerSliderValue;
        public double PickerSliderValue
        {
            get
            {
                return pickerSliderValue;
            }
            set
            {
                pickerSliderValue = value;
                OnPropertyChanged("PickerSliderValue");
                int OldTimeIndex;
                // In the mesh-index cases the double is truncated by the (int) cast. For example,
                // 3.7 becomes index 3, and Centx[3] is then printed with "g4", four significant
                // digits, so 0.123456 shows as "0.1235". PickerSliderMinimum and
                // PickerSliderMaximum must keep the value inside the centroid array bounds.
                switch (popupUse)
                {
                    case PopupUse.CVCV:
                        // Uses the control-volume plot's own dimension to choose the X, Y or Z
                        // centroid array.
                        switch (ControlVolumeDimension)
                        {
                            case Dimension.X:
                                PopupCV = CFD0prj.RegionMesh.Centx[(int)PickerSliderValue].ToString("g4");
                                break;
                            case Dimension.Y:
                                PopupCV = CFD0prj.RegionMesh.Centy[(int)PickerSliderValue].ToString("g4");
                                break;
                            case Dimension.Z:
                                PopupCV = CFD0prj.RegionMesh.Centz[(int)PickerSliderValue].ToString("g4");
                                break;
                            default:
                                break;
                        }
                        break;
                    case PopupUse.VectorCV:
                        // The slider value is used directly as a mesh cell index along the vector
                        // plot's dimension.
                        switch (VectorPlotDimension)
                        {
                            case Dimension.X:
                                PopupCV = CFD0prj.RegionMesh.Centx[(int)PickerSliderValue].ToString("g4");
                                break;
                            case Dimension.Y:
                                PopupCV = CFD0prj.RegionMesh.Centy[(int)PickerSliderValue].ToString("g4");
                                break;
                            case Dimension.Z:
                                PopupCV = CFD0prj.RegionMesh.Centz[(int)PickerSliderValue].ToString("g4");
                                break;
                            default:
                                break;
                        }
                        break;
                    // Scale and skip values are shown as plain numbers; for example 1.25 shows as
                    // "1.25".
                    case PopupUse.VectorScale:
                        PopupCV = PickerSliderValue.ToString("g4");
                        break;
                    case PopupUse.VectorSkip:
                        PopupCV = PickerSliderValue.ToString("g4");
                        break;
                    case PopupUse.FloodCV:
                        // The slider value is used directly as a mesh cell index along the flood
                        // plot's dimension.
                        switch (FloodPlotDimension)
                        {
                            case Dimension.X:
                                PopupCV = CFD0prj.RegionMesh.Centx[(int)PickerSliderValue].ToString("g4");
                                break;
                            case Dimension.Y:
                                PopupCV = CFD0prj.RegionMesh.Centy[(int)PickerSliderValue].ToString("g4");
                                break;
                            case Dimension.Z:
                                PopupCV = CFD0prj.RegionMesh.Centz[(int)PickerSliderValue].ToString("g4");
                                break;
                            default:
                                break;
                        }
                        break;
                    // TimeIndex is moved to the slider position only long enough to read the
                    // CurrentTime label for that step, then restored. Previewing a time in the
                    // popup therefore does not change the playback position.
                    case PopupUse.Time:
                        OldTimeIndex = CFD0prj.TimeIndex;
                        CFD0prj.TimeIndex = (int)PickerSliderValue;
                        PopupCV = CFD0prj.CurrentTime;
                        CFD0prj.TimeIndex = OldTimeIndex;
                        break;
                    // For example, 24 shows as "24 fps".
                    case PopupUse.FrameRate:
                        PopupCV = PickerSliderValue.ToString("g4") + " fps";
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Upper limit of the picker slider, raised as a property change so the bound slider picks
        /// it up.
        /// </summary>
        private double pickerSliderMaximum;
        public double PickerSliderMaximum
        {
            get { return pickerSliderMaximum; }
            set { pickerSliderMaximum = value; OnPropertyChanged("PickerSliderMaximum"); }
        }

        /// <summary>
        /// Lower limit of the picker slider. Together with the maximum it keeps PickerSliderValue
        /// inside valid indexes.
        /// </summary>
        private double pickerSliderMinimum;
        public double PickerSliderMinimum
        {
            get { return pickerSliderMinimum; }
            set { pickerSliderMinimum = value; OnPropertyChanged("PickerSliderMinimum"); }
        }
        

        #endregion

        /// <summary>
        /// Set false when full vector range is chosen and true when user vector range is chosen.
        /// </summary>
        private bool enableVectorRange;
        public bool EnableVectorRange
        {
            get
            {
                return enableVectorRange;
            }
            set
            {
                enableVectorRange = value;
                OnPropertyChanged("EnableVectorRange");
            }
        }

        /// <summary>
        /// Radio pair with useVectorUserRange, built the same way as the flood pair. Setting false
        /// only raises the notice, so both flags can be false at once.
        /// </summary>
        private bool useVectorFullRange;
        public bool UseVectorFullRange
        {
            get
            {
                return useVectorFullRange;
            }
            set
            {
                useVectorFullRange = value;
                OnPropertyChanged("UseVectorFullRange");
                // The other flag is cleared first, then the range fields are disabled, and the
                // plots are rebuilt only when a result has been chosen.
                if (value)                                    // if Full Range is selected
                {
                    UseVectorUserRange = false;
                    EnableVectorRange = false;
                    // Recalculate Results
                    if (resultToPlot != null)
                        CreatePlots();
                }
            }
        }

        private bool useVectorUserRange;
        /// <summary>
        /// The user-range half of the vector radio pair. Setting UseVectorFullRange to false inside
        /// it does not loop back, because that setter acts only when given true.
        /// </summary>
        public bool UseVectorUserRange
        {
            get
            {
                return useVectorUserRange;
            }
            set
            {
                useVectorUserRange = value;
                OnPropertyChanged("UseVectorUserRange");
                if (value)                                    // if User Range is selected
                {
                    UseVectorFullRange = false;
                    EnableVectorRange = true;
                    // Recalculate Results
                    if (resultToPlot != null)
                        CreatePlots();
                }
            }
        }
        
        /// <summary>
        /// The CV plot is rebuilt on every assignment.
        /// </summary>
        private bool showOutputSlices;
        public bool ShowOutputSlices
        {
            get
            {
                return showOutputSlices;
            }
            set
            {
                showOutputSlices = value;
                OnPropertyChanged("ShowOutputSlices");
                CreateCVPlot();
            }
        }

        /// <summary>
        /// Reflects whether the current control-volume index CVCV_Value is in the project's slice
        /// list for the active dimension. The setter writes that membership back into the list.
        /// </summary>
        private bool includeCurrentSlice;
        public bool IncludeCurrentSlice
        {
            get
            {
                return includeCurrentSlice;
            }
            set
            {
                includeCurrentSlice = value;
                OnPropertyChanged("IncludeCurrentSlice");
                if (value)
                {
                    // The Contains check keeps each index in a slice list at most once. Adding the
                    // same index twice leaves a single entry.
                    switch (ControlVolumeDimension)
                    {
                        case Dimension.X:
                            if (!CFD0prj.XSlices.Contains(CVCV_Value))
                                CFD0prj.XSlices.Add(CVCV_Value);
                            break;
                        case Dimension.Y:
                            if (!CFD0prj.YSlices.Contains(CVCV_Value))
                                CFD0prj.YSlices.Add(CVCV_Value);
                            break;
                        case Dimension.Z:
                            if (!CFD0prj.ZSlices.Contains(CVCV_Value))
                                CFD0prj.ZSlices.Add(CVCV_Value);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Removal uses the active ControlVolumeDimension, so that dimension must
                    // already be set when this setter runs.
                    switch (ControlVolumeDimension)
                    {
                        case Dimension.X:
                            CFD0prj.XSlices.Remove(CVCV_Value);
                            break;
                        case Dimension.Y:
                            CFD0prj.YSlices.Remove(CVCV_Value);
                            break;
                        case Dimension.Z:
                            CFD0prj.ZSlices.Remove(CVCV_Value);
                            break;
                        default:
                            break;
                    }
                }
                // The CV plot is rebuilt after the slice list changes, whichever branch ran.
                CreateCVPlot();
            }
        }

        /// <summary>
        /// Coordinate of the current control-volume slice, read from the centroid array of the
        /// active dimension at CVCV_Value.
        /// </summary>
        private double currentCVPLotControlVolume;
        public double CurrentCVPLotControlVolume
        {
            get
            {
                return currentCVPLotControlVolume;
            }
            set
            {
                currentCVPLotControlVolume = value;
                OnPropertyChanged("CurrentCVPLotControlVolume");
            }
        }

        /// <summary>
        /// Coordinate of the current vector slice. The GotoLower/HigherCVVector methods fill it
        /// through the result slice lists.
        /// </summary>
        private double currentVectorPlotControlVolume;
        public double CurrentVectorPlotControlVolume
        {
            get
            {
                return currentVectorPlotControlVolume;
            }
            set
            {
                currentVectorPlotControlVolume = value;
                OnPropertyChanged("CurrentVectorPlotControlVolume");
            }
        }

        /// <summary>
        /// One of three radio flags choosing the axis for the control-volume plot. Setting one true
        /// clears the other two through their setters.
        /// </summary>
        private bool useCVDimensionX;
        public bool UseCVDimensionX
        {
            get
            {
                return useCVDimensionX;
            }
            set
            {
                useCVDimensionX = value;
                OnPropertyChanged("UseCVDimensionX");
                if (value)
                {
                    UseCVDimensionY = false;
                    UseCVDimensionZ = false;
                    // ControlVolumeDimension is set before IncludeCurrentSlice is assigned below,
                    // because that setter adds to or removes from the slice list of whichever
                    // dimension is active.
                    CVCV_Min = 0;
                    ControlVolumeDimension = Dimension.X;
                    // The last valid index is the cell count minus one. For example, Ncvx = 20
                    // gives CVCV_Max 19, and a CVCV_Value of 25 carried over from another axis is
                    // clamped to 19.
                    CVCV_Max = CFD0prj.RegionMesh.Ncvx - 1;
                    if (CVCV_Value > CVCV_Max)
                        CVCV_Value = CVCV_Max;
                    // Assigning the current membership back through the setter adds or removes
                    // nothing, because the Contains check and the removal of an absent index both
                    // leave the list as it was. It does, however, call CreateCVPlot, so the plot
                    // is built twice on this path.
                    IncludeCurrentSlice = CFD0prj.XSlices.Contains(CVCV_Value);
                    // Only the X path checks the centroid array for null. The Y and Z paths index
                    // their arrays directly.
                    if (CFD0prj.RegionMesh.Centx != null)
                        CurrentCVPLotControlVolume = CFD0prj.RegionMesh.Centx[CVCV_Value];
                    // Create Visualization
                    CreateCVPlot();
                }
            }
        }

        /// <summary>
        /// Y-axis member of the control-volume radio group. It follows the same order of steps as
        /// UseCVDimensionX, with Ncvy as the cell count.
        /// </summary>
        private bool useCVDimensionY;
        public bool UseCVDimensionY
        {
            get
            {
                return useCVDimensionY;
            }
            set
            {
                useCVDimensionY = value;
                OnPropertyChanged("UseCVDimensionY");
                if (value)
                {
                    UseCVDimensionX = false;
                    UseCVDimensionZ = false;
                    CVCV_Min = 0;
                    ControlVolumeDimension = Dimension.Y;
                    CVCV_Max = CFD0prj.RegionMesh.Ncvy - 1;
                    if (CVCV_Value > CVCV_Max)
                        CVCV_Value = CVCV_Max;
                    IncludeCurrentSlice = CFD0prj.YSlices.Contains(CVCV_Value);
                    CurrentCVPLotControlVolume = CFD0prj.RegionMesh.Centy[CVCV_Value];
                    // Create Visualization
                    CreateCVPlot();
                }
            }
        }

        /// <summary>
        /// Z-axis member of the control-volume radio group, with Ncvz as the cell count.
        /// </summary>
        private bool useCVDimensionZ;
        public bool UseCVDimensionZ
        {
            get
            {
                return useCVDimensionZ;
            }
            set
            {
                useCVDimensionZ = value;
                OnPropertyChanged("UseCVDimensionZ");
                if (value)
                {
                    UseCVDimensionX = false;
                    UseCVDimensionY = false;
                    CVCV_Min = 0;
                    ControlVolumeDimension = Dimension.Z;
                    CVCV_Max = CFD0prj.RegionMesh.Ncvz - 1;
                    if (CVCV_Value > CVCV_Max)
                        CVCV_Value = CVCV_Max;
                    IncludeCurrentSlice = CFD0prj.ZSlices.Contains(CVCV_Value);
                    CurrentCVPLotControlVolume = CFD0prj.RegionMesh.Centz[CVCV_Value];
                    // Create Visualization
                    CreateCVPlot();
                }
            }
        }

        #endregion

        #region GeometryParameters

        /// <summary>
        /// The boundary collections are shared with the project object, not copied, and
        /// ChangeOfProject replaces them.
        /// </summary>
        private ObservableCollection<OpenGLDrawable> inlets;
        public ObservableCollection<OpenGLDrawable> Inlets
        {
            get
            { return inlets; }
            set
            {
                inlets = value;
                OnPropertyChanged("Inlets");
            }
        }

        private ObservableCollection<OpenGLDrawable> outlets;
        public ObservableCollection<OpenGLDrawable> Outlets
        {
            get
            { return outlets; }
            set
            {
                outlets = value;
                OnPropertyChanged("Outlets");
            }
        }

        private ObservableCollection<OpenGLDrawable> walls;
        public ObservableCollection<OpenGLDrawable> Walls
        {
            get
            { return walls; }
            set
            {
                walls = value;
                OnPropertyChanged("Walls");
            }
        }

        private ObservableCollection<OpenGLDrawable> blockages;
        public ObservableCollection<OpenGLDrawable> Blockages
        {
            get
            { return blockages; }
            set
            {
                blockages = value;
                OnPropertyChanged("Blockages");
            }
        }

        #endregion

        #region ControlFields

        /// <summary>
        /// Time label for the current step, refreshed by timer_Tick and by the reset branch of
        /// RunResultsDisplay.
        /// </summary>
        private string currentTime;
        public string CurrentTime
        {
            get
            {
                return currentTime;
            }
            set
            {
                currentTime = value;
                OnPropertyChanged("CurrentTime");
            }
        }

        /// <summary>
        /// Caption of the playback button, kept as "Run", "Stop" or "Reset" according to the timer
        /// and the position of TimeIndex.
        /// </summary>
        private string runButtonContent;
        public string RunButtonContent
        {
            get
            {
                return runButtonContent;
            }
            set
            {
                runButtonContent = value;
                OnPropertyChanged("RunButtonContent");
            }
        }

        /// <summary>
        /// Held between 0 and 10 in steps of 1 by IncreaseCellsToSkip and DecreaseCellsToSkip. Each
        /// step rebuilds the plots.
        /// </summary>
        private double cellsToSkip;
        public double CellsToSkip
        {
            get { return cellsToSkip; }
            set { cellsToSkip = value; OnPropertyChanged("CellsToSkip"); }
        }

        /// <summary>
        /// Changed in steps of 0.1 by the Increase and Decrease methods, which keep it roughly
        /// between 0.1 and 3.
        /// </summary>
        private double vectorMultiplier;
        public double VectorMultiplier
        {
            get { return vectorMultiplier; }
            set { vectorMultiplier = value; OnPropertyChanged("VectorMultiplier"); }
        }

        /// <summary>
        /// Frame-rate label such as "12 fps", written whenever TimerRate changes.
        /// </summary>
        private string timerRateString;
        public string TimerRateString
        {
            get { return timerRateString; }
            set { timerRateString = value; OnPropertyChanged("TimerRateString"); }
        }
        

        #region Popup Window
        
        /// <summary>
        /// Open state, horizontal offset and placement target of the slider popup, all bound by the
        /// view. The target is a WPF element held in the view model.
        /// </summary>
        private bool popupIsOpen;
        public bool PopupIsOpen
        {
            get { return popupIsOpen; }
            set { popupIsOpen = value; OnPropertyChanged("PopupIsOpen"); }
        }

        private double popupHOffset;
        public double PopupHOffset
        {
            get { return popupHOffset; }
            set { popupHOffset = value; OnPropertyChanged("PopupHOffset"); }
        }

        private UIElement popupPlacementTarget;
        public UIElement PopupPlacementTarget
        {
            get { return popupPlacementTarget; }
            set { popupPlacementTarget = value; OnPropertyChanged("PopupPlacementTarget"); }
        }

        #endregion
        
        #endregion

        #region ExpandableFrames

        /// <summary>
        /// Text for the slice interval, only stored and announced here.
        /// </summary>
        private string sliceInterval;
        public string SliceInterval
        {
            get { return sliceInterval; }
            set { sliceInterval = value; OnPropertyChanged("SliceInterval"); }
        }

        /// <summary>
        /// Each of the four expanders (CV plot, vector plot, flood plot and date/time) has the same
        /// four bound values: enabled, expanded, and foreground and background brushes. Each setter
        /// raises its own notice.
        /// </summary>
        private bool cVPlotExpEnabled;
        public bool CVPlotExpEnabled
        {
            get { return cVPlotExpEnabled; }
            set { cVPlotExpEnabled = value; OnPropertyChanged("CVPlotExpEnabled"); }
        }

        private bool cVPlotExpanded;
        public bool CVPlotExpanded
        {
            get { return cVPlotExpanded; }
            set { cVPlotExpanded = value; OnPropertyChanged("CVPlotExpanded"); }
        }

        private SolidColorBrush cVPlotExpForeground;
        public SolidColorBrush CVPlotExpForeground
        {
            get { return cVPlotExpForeground; }
            set { cVPlotExpForeground = value; OnPropertyChanged("CVPlotExpForeground"); }
        }

        private SolidColorBrush cVPlotExpBackground;
        public SolidColorBrush CVPlotExpBackground
        {
            get { return cVPlotExpBackground; }
            set { cVPlotExpBackground = value; OnPropertyChanged("CVPlotExpBackground"); }
        }

        private bool vectorPlotExpEnabled;
        public bool VectorPlotExpEnabled
        {
            get { return vectorPlotExpEnabled; }
            set { vectorPlotExpEnabled = value; OnPropertyChanged("VectorPlotExpEnabled"); }
        }

        private bool vectorPlotExpanded;
        public bool VectorPlotExpanded
        {
            get { return vectorPlotExpanded; }
            set { vectorPlotExpanded = value; OnPropertyChanged("VectorPlotExpanded"); }
        }

        private SolidColorBrush vectorPlotExpForeground;
        public SolidColorBrush VectorPlotExpForeground
        {
            get { return vectorPlotExpForeground; }
            set { vectorPlotExpForeground = value; OnPropertyChanged("VectorPlotExpForeground"); }
        }

        private SolidColorBrush vectorPlotExpBackground;
        public SolidColorBrush VectorPlotExpBackground
        {
            get { return vectorPlotExpBackground; }
            set { vectorPlotExpBackground = value; OnPropertyChanged("VectorPlotExpBackground"); }
        }

        private bool floodPlotExpEnabled;
        public bool FloodPlotExpEnabled
        {
            get { return floodPlotExpEnabled; }
            set { floodPlotExpEnabled = value; OnPropertyChanged("FloodPlotExpEnabled"); }
        }

        private bool floodPlotExpanded;
        public bool FloodPlotExpanded
        {
            get { return floodPlotExpanded; }
            set { floodPlotExpanded = value; OnPropertyChanged("FloodPlotExpanded"); }
        }

        private SolidColorBrush floodPlotExpForeground;
        public SolidColorBrush FloodPlotExpForeground
        {
            get { return floodPlotExpForeground; }
            set { floodPlotExpForeground = value; OnPropertyChanged("FloodPlotExpForeground"); }
        }

        private SolidColorBrush floodPlotExpBackground;
        public SolidColorBrush FloodPlotExpBackground
        {
            get { return floodPlotExpBackground; }
            set { floodPlotExpBackground = value; OnPropertyChanged("FloodPlotExpBackground"); }
        }

        private bool dateTimeExpEnabled;
        public bool DateTimeExpEnabled
        {
            get { return dateTimeExpEnabled; }
            set { dateTimeExpEnabled = value; OnPropertyChanged("DateTimeExpEnabled"); }
        }

        private bool dateTimeExpanded;
        public bool DateTimeExpanded
        {
            get { return dateTimeExpanded; }
            set { dateTimeExpanded = value; OnPropertyChanged("DateTimeExpanded"); }
        }

        private SolidColorBrush dateTimeExpForeground;
        public SolidColorBrush DateTimeExpForeground
        {
            get { return dateTimeExpForeground; }
            set { dateTimeExpForeground = value; OnPropertyChanged("DateTimeExpForeground"); }
        }

        private SolidColorBrush dateTimeExpBackground;
        public SolidColorBrush DateTimeExpBackground
        {
            get { return dateTimeExpBackground; }
            set { dateTimeExpBackground = value; OnPropertyChanged("DateTimeExpBackground"); }
        }

        #endregion

        /// <summary>
        /// Runs once per timer interval. TimeIndex is advanced before CreatePlots, so each tick
        /// shows the next step, and the time and date labels are then read from the project at that
        /// step.
        /// </summary>
        void timer_Tick(Object sender, EventArgs e)
        {
            CFD0prj.TimeIndex++;
            CreatePlots();
            CurrentTime = CFD0prj.CurrentTime;
            CurrentDateTime = CFD0prj.CurrentDate + " / " + CurrentTime;
            // At the day's last step the button offers "Reset". For example, with 48 steps that
            // happens when TimeIndex reaches 47. Otherwise the caption follows whether the timer
            // is still running.
            if (CFD0prj.TimeIndex == CFD0prj.numberOfTimeStepsForCurrentDay - 1)
                RunButtonContent = "Reset";
            else if (timer.IsEnabled == true)
                RunButtonContent = "Stop";
            else
                RunButtonContent = "Run";
            // Using >= also stops the timer if TimeIndex has somehow gone past the last step, so
            // playback never keeps advancing beyond the day.
            if (CFD0prj.TimeIndex >= (CFD0prj.numberOfTimeStepsForCurrentDay - 1))
                timer.Stop();
        }

        /// <summary>
        /// Takes the wall, blockage, inlet and outlet collections from Prj and gives every element
        /// and the mesh the cube draw function. Each foreach casts its elements to the named type,
        /// so an element of another type throws InvalidCastException.
        /// </summary>
        private void ChangeOfProject(CFD0Project Prj)
        {

            Walls = Prj.Walls;
            foreach (Wall Drawable in Walls)
                Drawable.SetDrawFunction(Cube3DDrawFunction.Draw);

            Blockages = Prj.Blockages;
            foreach (Blockage Drawable in Blockages)
                Drawable.SetDrawFunction(Cube3DDrawFunction.Draw);

            Inlets = Prj.Inlets;
            foreach (Inlet Drawable in Inlets)
                Drawable.SetDrawFunction(Cube3DDrawFunction.Draw);

            Outlets = Prj.Outlets;
            foreach (Outlet Drawable in Outlets)
                Drawable.SetDrawFunction(Cube3DDrawFunction.Draw);

            // The mesh is taken from CFD0prj rather than Prj, so CFD0prj must already point at the
            // project whose mesh should be drawn.
            CFD0prj.RegionMesh.SetDrawFunction(Cube3DDrawFunction.Draw);
        }

        /// <summary>
        /// Handler for the playback button. It has three outcomes: at the last step it rewinds to
        /// step 0 and redraws without starting the timer; while the timer runs it stops it;
        /// otherwise it starts playback.
        /// </summary>
        public void RunResultsDisplay()
        {
            if (CFD0prj.TimeIndex == CFD0prj.numberOfTimeStepsForCurrentDay - 1)
            {
                // After a rewind the button reads "Run", so a second press starts playback from
                // step 0.
                CFD0prj.TimeIndex = 0;
                RunButtonContent = "Run";
                CurrentTime = CFD0prj.CurrentTime;
                CurrentDateTime = CFD0prj.CurrentDate + " / " + CurrentTime;
                CreatePlots();
            }
            else if (timer.IsEnabled == true)
            {
                timer.Stop();
                RunButtonContent = "Run";
            }
            else
            {
                // The caption is changed before the timer starts, so the first tick already finds
                // the timer enabled and keeps "Stop".
                RunButtonContent = "Stop";
                timer.Start();
            }
        }

        /// <summary>
        /// The check runs before the increment, so 10 is the highest value reached. For example, 9
        /// becomes 10, and a further call does nothing.
        /// </summary>
        public void IncreaseCellsToSkip()
        {
            if (CellsToSkip < 10d)
            {
                CellsToSkip++;
                CreatePlots();
            }
        }

        /// <summary>
        /// Stops at 0; a call at 0 neither changes the value nor redraws.
        /// </summary>
        public void DecreaseCellsToSkip()
        {
            if (CellsToSkip > 0d)
            {
                CellsToSkip--;
                CreatePlots();
            }
        }

        /// <summary>
        /// Steps by 0.1 while the value is below 3. For example, 2.9 rises to about 3.0, after
        /// which further calls do nothing.
        /// </summary>
        public void IncreaseVectorMultiplier()
        {
            if (VectorMultiplier < 3d)
            {
                VectorMultiplier += 0.1;
                CreatePlots();
            }
        }

        /// <summary>
        /// Lowers the value only while it is at least 0.2. For example, 0.3 goes to 0.2 and then to
        /// about 0.1, where the check stops it, so the multiplier stays above zero.
        /// </summary>
        public void DecreaseVectorMultiplier()
        {
            if (VectorMultiplier >= 0.2)
            {
                VectorMultiplier -= 0.1d;
                CreatePlots();
            }
        }

        /// <summary>
        /// VectorSlice_Value indexes the list of output slices, not the mesh. For example, with
        /// resultXSlices = {2, 7, 15}, moving from position 2 to 1 picks mesh cell 7, and the label
        /// becomes Centx[7]. The plots are rebuilt before the coordinate label is updated.
        /// </summary>
        public void GotoLowerCVVector()
        {
            if (VectorSlice_Value > VectorSlice_Min)
            {
                VectorSlice_Value--;
                CreatePlots();
                switch (VectorPlotDimension)
                {
                    case Dimension.X:
                        CurrentVectorPlotControlVolume = CFD0prj.RegionMesh.Centx[CFD0prj.resultXSlices[VectorSlice_Value]];
                        break;
                    case Dimension.Y:
                        CurrentVectorPlotControlVolume = CFD0prj.RegionMesh.Centy[CFD0prj.resultYSlices[VectorSlice_Value]];
                        break;
                    case Dimension.Z:
                        CurrentVectorPlotControlVolume = CFD0prj.RegionMesh.Centz[CFD0prj.resultZSlices[VectorSlice_Value]];
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Mirror of GotoLowerCVVector. It steps up one output slice, stops at VectorSlice_Max, and
        /// maps the position through the result slice list of the vector plot's dimension.
        /// </summary>
        public void GotoHigherCVVector()
        {
            if (VectorSlice_Value < VectorSlice_Max)
            {
                VectorSlice_Value++;
                CreatePlots();
                switch (VectorPlotDimension)
                {
                    case Dimension.X:
                        CurrentVectorPlotControlVolume = CFD0prj.RegionMesh.Centx[CFD0prj.resultXSlices[VectorSlice_Value]];
                        break;
                    case Dimension.Y:
                        CurrentVectorPlotControlVolume = CFD0prj.RegionMesh.Centy[CFD0prj.resultYSlices[VectorSlice_Value]];
                        break;
                    case Dimension.Z:
                        CurrentVectorPlotControlVolume = CFD0prj.RegionMesh.Centz[CFD0prj.resultZSlices[VectorSlice_Value]];
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Unlike the vector and flood methods, CVCV_Value is a direct mesh cell index, so the
        /// centroid array is read without a slice list. Only the CV plot is rebuilt.
        /// </summary>
        public void GotoHigherCVCV()
        {
            if (CVCV_Value < CVCV_Max)
            {
                CVCV_Value++;
                CreateCVPlot();
                switch (ControlVolumeDimension)
                {
                    case Dimension.X:
                        CurrentCVPLotControlVolume = CFD0prj.RegionMesh.Centx[CVCV_Value];
                        break;
                    case Dimension.Y:
                        CurrentCVPLotControlVolume = CFD0prj.RegionMesh.Centy[CVCV_Value];
                        break;
                    case Dimension.Z:
                        CurrentCVPLotControlVolume = CFD0prj.RegionMesh.Centz[CVCV_Value];
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Steps down one mesh cell and stops at CVCV_Min. The coordinate label is refreshed for
        /// the active dimension.
        /// </summary>
        public void GotoLowerCVCV()
        {
            if (CVCV_Value > CVCV_Min)
            {
                CVCV_Value--;
                CreateCVPlot();
                switch (ControlVolumeDimension)
                {
                    case Dimension.X:
                        CurrentCVPLotControlVolume = CFD0prj.RegionMesh.Centx[CVCV_Value];
                        break;
                    case Dimension.Y:
                        CurrentCVPLotControlVolume = CFD0prj.RegionMesh.Centy[CVCV_Value];
                        break;
                    case Dimension.Z:
                        CurrentCVPLotControlVolume = CFD0prj.RegionMesh.Centz[CVCV_Value];
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// FloodSlice_Value is a position in the output slice lists of the flood plot's dimension.
        /// The label shows the centroid of the mesh cell stored at that position.
        /// </summary>
        public void GotoHigherCVFlood()
        {
            if (FloodSlice_Value < FloodSlice_Max)
            {
                FloodSlice_Value++;
                CreatePlots();
                switch (FloodPlotDimension)
                {
                    case Dimension.X:
                        CurrentFloodControlVolume = CFD0prj.RegionMesh.Centx[CFD0prj.resultXSlices[FloodSlice_Value]];
                        break;
                    case Dimension.Y:
                        CurrentFloodControlVolume = CFD0prj.RegionMesh.Centy[CFD0prj.resultYSlices[FloodSlice_Value]];
                        break;
                    case Dimension.Z:
                        CurrentFloodControlVolume = CFD0prj.RegionMesh.Centz[CFD0prj.resultZSlices[FloodSlice_Value]];
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Steps down one output slice for the flood plot and stops at FloodSlice_Min. It redraws
        /// and then refreshes the coordinate label.
        /// </summary>
        public void GotoLowerCVFlood()
        {
            if (FloodSlice_Value > FloodSlice_Min)
            {
                FloodSlice_Value--;
                CreatePlots();
                switch (FloodPlotDimension)
                {
                    case Dimension.X:
                        CurrentFloodControlVolume = CFD0prj.RegionMesh.Centx[CFD0prj.resultXSlices[FloodSlice_Value]];
                        break;
                    case Dimension.Y:
                        CurrentFloodControlVolume = CFD0prj.RegionMesh.Centy[CFD0prj.resultYSlices[FloodSlice_Value]];
                        break;
                    case Dimension.Z:
                        CurrentFloodControlVolume = CFD0prj.RegionMesh.Centz[CFD0prj.resultZSlices[FloodSlice_Value]];
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Does nothing until timer exists. The rate stays between 1 and 60 frames per second, and
        /// the interval is 1000 ms divided by the rate; for example, 10 fps gives a 100 ms tick.
        /// </summary>
        public void IncreaseFrameRate()
        {
            if (timer != null)
                if (TimerRate < 60)
                {
                    TimerRate++;
                    timer.Interval = TimeSpan.FromMilliseconds(1000 / TimerRate);
                    TimerRateString = TimerRate.ToString() + " fps";
                }
        }

        /// <summary>
        /// The lower stop of 1 keeps the divisor in the interval calculation above zero. At 1 fps
        /// each tick lasts 1000 ms.
        /// </summary>
        public void DecreaseFrameRate()
        {
            if (timer != null)
                if (TimerRate > 1)
                {
                    TimerRate--;
                    timer.Interval = TimeSpan.FromMilliseconds(1000 / TimerRate);
                    TimerRateString = TimerRate.ToString() + " fps";
                }
        }
    }
    #endregion
}
