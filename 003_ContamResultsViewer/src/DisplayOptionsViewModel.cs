/*
 * Backs a tabbed view of display options for five kinds of results: contaminant concentration,
 * density, pressure, temperature and airflow. Each tab has a list of legend ranges, a unit choice,
 * a log or linear scaling flag and editable bounds. The constructor takes the range lists and
 * maximum-value records from its caller, enables a tab only when the project's results hold the
 * matching data, and selects the first enabled tab. Bounds are kept in base units, while their
 * text fields show the current display unit. The Apply, Increment and Decrement methods parse or
 * count from those fields and rebuild the list through Ranges. Unit choices are written into the
 * shared project and species objects, and rebuilt contaminant lists go back into the caller's
 * AllContamRanges, so code reading those sees what was picked here.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using ContamBase;
using ContamBase.nsElements;
using ContamBase.nsUnits;
using static Contam_Results_Viewer.ContamRVSimReader;
using MVVMClasses.nsViewModel;
using Point = System.Windows.Point;

namespace Contam_Results_Viewer
{
    /// <summary>
    /// Holds separate state for each tab. Nearly every property raises OnPropertyChanged under its
    /// own name so bindings refresh, and several setters go further: they rebuild ranges, relabel
    /// units or push choices into the project.
    /// </summary>
    class DisplayOptionsViewModel : ViewModelBase
    {
        /// <summary>
        /// Shared project whose Results flags decide which tabs are enabled. Its DensityUnits,
        /// TemperatureUnits, FlowUnits and PressureUnits are read for every conversion and
        /// overwritten whenever the user picks a unit.
        /// </summary>
        private readonly clsProject project;
        private int selectedTabIndex;
        /// <summary>
        /// Species for the selected contaminant, reloaded by the ContamNumber setter. Its
        /// DefaultConcentrationUnits serves as this tab's unit choice and is changed in place on
        /// the species.
        /// </summary>
        private ContamRVSpecies CurrentContam;
        /// <summary>
        /// One-based contaminant number; the species lookup and CurrentContamRanges both subtract
        /// one, and a value of zero or less leaves CurrentContam as it was.
        /// </summary>
        private int contamNumber;
        /// <summary>
        /// One range list per contaminant, at the index of its number minus one. This is the
        /// caller's collection, and ContamRangeChanged swaps the current contaminant's entry inside
        /// it, so the caller sees each rebuilt list.
        /// </summary>
        public ObservableCollection<ObservableCollection<Range>> AllContamRanges;
        /// <summary>
        /// Scaling handed to Ranges on each rebuild, kept in step by each tab's log and linear flag
        /// setters. One contaminant scaling is shared by all contaminants, so switching contaminant
        /// rebuilds the new one with whatever was picked last.
        /// </summary>
        public Ranges.Scaling ContamScaling = Ranges.Scaling.Log10;
        public Ranges.Scaling DensityScaling = Ranges.Scaling.Log10;
        public Ranges.Scaling TemperatureScaling = Ranges.Scaling.Log10;
        public Ranges.Scaling AirflowScaling = Ranges.Scaling.Log10;
        public Ranges.Scaling PressureScaling = Ranges.Scaling.Log10;
        private bool isContaminantsTabEnabled;
        private int contamSelectedIndex;
        private ObservableCollection<string> contaminantList;
        private int selectedContamUnitIndex;
        private ObservableCollection<string> contamUnitsList;
        private string contamMaxConcen;
        private string contamLevelName;
        private string contamDate;
        private string contamLocationType;
        private string contamLocation;
        private string contamNumberOfRanges;
        private bool contamLogScaling;
        private bool contamLinearScaling;
        private string contamRangeMaxString;
        private string contamRangeMinString;
        /// <summary>
        /// Bounds in base units; the matching string fields hold the same values converted to the
        /// chosen display unit for editing.
        /// </summary>
        private double contamRangeMax;
        private double contamRangeMin;
        private ObservableCollection<Range> contamRangeList;

        private bool isDensityTabEnabled;
        private int densityUnitIndex;
        private ObservableCollection<string> densityUnitsList;
        private string densityNumberOfRanges;
        private bool densityLogScaling;
        private bool densityLinearScaling;
        private string densityRangeMaxString;
        private string densityRangeMinString;
        private double densityRangeMax;
        private double densityRangeMin;
        private ObservableCollection<Range> densityRangeList;
        private bool isTemperatureTabEnabled;
        private int temperatureUnitIndex;
        private ObservableCollection<string> temperatureUnitsList;
        private string temperatureNumberOfRanges;
        private bool temperatureLogScaling;
        private bool temperatureLinearScaling;
        private string temperatureRangeMaxString;
        private string temperatureRangeMinString;
        private double temperatureRangeMax;
        private double temperatureRangeMin;
        private ObservableCollection<Range> temperatureRangeList;
        /// <summary>
        /// Maximum-flow record supplied by the caller, read only to fill the airflow analysis
        /// fields.
        /// </summary>
        private MaxFlowInfo MaxFlowInfo;
        private bool isAirflowTabEnabled;
        private int airflowUnitIndex;
        private ObservableCollection<string> airflowUnitsList;
        private string airflowMaxRate;
        private string airflowLevelName;
        private string airflowDate;
        private string airflowLocationType;
        private string airflowLocation;
        private string airflowNumberOfRanges;
        private bool airflowLogScaling;
        private bool airflowLinearScaling;
        private string airflowRangeMaxString;
        private string airflowRangeMinString;
        private double airflowRangeMax;
        private double airflowRangeMin;
        private ObservableCollection<Range> airflowRangeList;

        /// <summary>
        /// Maximum-pressure record supplied by the caller, read only to fill the pressure analysis
        /// fields.
        /// </summary>
        private MaxPressureInfo MaxPressureInfo;
        private bool isPressureTabEnabled;
        private int pressureUnitIndex;
        private ObservableCollection<string> pressureUnitsList;
        private string pressureMax;
        private string pressureLevelName;
        private string pressureDate;
        private string pressureLocationType;
        private string pressureLocation;
        private string pressureNumberOfRanges;
        private bool pressureLogScaling;
        private bool pressureLinearScaling;
        private string pressureRangeMaxString;
        /// <summary>
        /// Pressure keeps only an upper bound; its ranges are generated from this single value.
        /// </summary>
        private double pressureRangeMax;
        private ObservableCollection<Range> pressureRangeList;

        /// <summary>
        /// Each tab's block runs in the same order. It creates the unit list, enables the tab and
        /// takes the caller's range list; then, only when the matching data exists, it reads the
        /// bounds from the first and last range, loads unit names, applies the project's unit and
        /// sets log scaling. Setting log scaling rebuilds the list at its current size. Without the
        /// data the tab is disabled and its list is kept as passed, so only a data-backed tab needs
        /// a non-empty list.
        /// </summary>
        public DisplayOptionsViewModel(clsProject Project, int ContamNumber, ObservableCollection<ObservableCollection<Range>> AllContamRanges,
                                        ObservableCollection<Range> DensityRanges, ObservableCollection<Range> TemperatureRanges,
                                        ObservableCollection<Range> AirflowRanges,MaxFlowInfo MaxFlowInfo, ObservableCollection<Range> PressureRanges,
                                        MaxPressureInfo MaxPressureInfo)
        {
            project = Project;

            // Both lists must exist before ContamNumber is set below, because that setter clears
            // and refills ContamUnitsList through LoadContamUnits.
            ContaminantList = new ObservableCollection<string>();
            ContamUnitsList = new ObservableCollection<string>();
            IsContaminantsTabEnabled = true;
            // Stored before ContamNumber is set, since that setter reads CurrentContamRanges,
            // which indexes this collection.
            this.AllContamRanges = AllContamRanges;
            // For a positive number this setter loads the species, its units and analysis fields
            // and rebuilds its ranges, whether or not the mass-data check that follows passes.
            this.ContamNumber = ContamNumber;
            if (project.Results.ZoneMassDataAvailable)
            {
                foreach (var s in project.ContamElements.GetCtmNames())
                {
                    ContaminantList.Add(s);
                }
                // The selection index is zero-based, so number 3 becomes index 2. Its setter then
                // assigns ContamNumber = 2 + 1 = 3 again, repeating the species load done above.
                ContamSelectedIndex = ContamNumber - 1;
                // The first range's Bottom is taken as the upper bound and the last range's Bottom
                // as the lower one, both in base units.
                ContamRangeMax = CurrentContamRanges()[0].Bottom;
                ContamRangeMin = CurrentContamRanges()[CurrentContamRanges().Count - 1].Bottom;
                // Selecting the species' own unit runs ChangeContamUnits, which stores the same
                // value back and redraws the strings; the explicit call after it does the same
                // work again.
                SelectedContamUnitIndex = CurrentContam.DefaultConcentrationUnits;
                ChangeContamUnits();
                ContamNumberOfRanges = CurrentContamRanges().Count.ToString();
                // Setting the log flag rebuilds the ranges at their current count with Log10 and
                // clears the linear flag.
                ContamLogScaling = true;
            }
            else
            {
                IsContaminantsTabEnabled = false;
            }


            DensityUnitsList = new ObservableCollection<string>();
            IsDensityTabEnabled = true;
            DensityRangeList = DensityRanges;
            if (project.Results.ZoneFlowDataAvailable)
            {
                // With flow data the bounds come from the passed list. The unit names are loaded
                // before DensityUnitIndex is set, so the index refers to a filled list.
                DensityRangeMax = DensityRangeList[0].Bottom;
                DensityRangeMin = DensityRangeList[DensityRangeList.Count - 1].Bottom;
                LoadDensityUnits();
                // The project's stored unit becomes the selection; the setter writes it back to
                // the project and relabels every range with it.
                DensityUnitIndex = project.DensityUnits;
                ChangeDensityUnits();
                DensityNumberOfRanges = DensityRangeList.Count.ToString();
                DensityLogScaling = true;
            }
            else
            {
                IsDensityTabEnabled = false;
            }

            TemperatureUnitsList = new ObservableCollection<string>();
            IsTemperatureTabEnabled = true;
            TemperatureRangeList = TemperatureRanges;
            // Temperature depends on the same zone flow flag as density and pressure, so these
            // three tabs are enabled or disabled together.
            if (project.Results.ZoneFlowDataAvailable)
            {
                TemperatureRangeMax = TemperatureRangeList[0].Bottom;
                TemperatureRangeMin = TemperatureRangeList[TemperatureRangeList.Count - 1].Bottom;
                LoadTemperatureUnits();
                // Applying the project's temperature unit relabels the passed ranges and converts
                // both bound strings into that unit.
                TemperatureUnitIndex = project.TemperatureUnits;
                ChangeTemperatureUnits();
                TemperatureNumberOfRanges = TemperatureRangeList.Count.ToString();
                TemperatureLogScaling = true;
            }
            else
            {
                IsTemperatureTabEnabled = false;
            }

            AirflowUnitsList = new ObservableCollection<string>();
            IsAirflowTabEnabled = true;
            AirflowRangeList = AirflowRanges;
            // Stored before the data check, because ChangeAirflowUnits, reached through
            // AirflowUnitIndex below, reads it to fill the analysis fields.
            this.MaxFlowInfo = MaxFlowInfo;
            // Airflow is the only tab keyed to link data rather than zone data.
            if (project.Results.LinkDataAvailable)
            {
                AirflowRangeMax = AirflowRangeList[0].Bottom;
                AirflowRangeMin = AirflowRangeList[AirflowRangeList.Count - 1].Bottom;
                LoadAirflowUnits();
                AirflowUnitIndex = project.FlowUnits;
                ChangeAirflowUnits();
                AirflowNumberOfRanges = AirflowRangeList.Count.ToString();
                AirflowLogScaling = true;
            }
            else
            {
                IsAirflowTabEnabled = false;
            }

            PressureUnitsList = new ObservableCollection<string>();
            IsPressureTabEnabled = true;
            PressureRangeList = PressureRanges;
            // Stored first for the same reason as MaxFlowInfo: ChangePressureUnits fills the
            // pressure analysis fields from it.
            this.MaxPressureInfo = MaxPressureInfo;
            if (project.Results.ZoneFlowDataAvailable)
            {
                // Pressure ranges are built from one maximum, so no lower bound is read from the
                // list.
                PressureRangeMax = PressureRangeList[0].Bottom;
                LoadPressureUnits();
                PressureUnitIndex = project.PressureUnits;
                ChangePressureUnits();
                PressureNumberOfRanges = PressureRangeList.Count.ToString();
                PressureLogScaling = true;
            }
            else
            {
                IsPressureTabEnabled = false;
            }

            // Picks the first enabled tab in the order contaminants, density, pressure,
            // temperature, airflow; the numbers are tab positions. Density, pressure and
            // temperature share one flag, so after contaminants the real choice is density or
            // airflow. If no tab is enabled, the index keeps its default of zero.
            if (IsContaminantsTabEnabled)
            {
                SelectedTabIndex = 0;
            }
            else if (IsDensityTabEnabled)
            {
                SelectedTabIndex = 1;
            }
            else if (IsPressureTabEnabled)
            {
                SelectedTabIndex = 2;
            }
            else if (IsTemperatureTabEnabled)
            {
                SelectedTabIndex = 3;
            }
            else if (IsAirflowTabEnabled)
            {
                SelectedTabIndex = 4;
            }
        }
        #region Results
        public int SelectedTabIndex
        {
            get => selectedTabIndex;
            set
            {
                selectedTabIndex = value;
                OnPropertyChanged("SelectedTabIndex");
            }
        }
        /// <summary>
        /// Switching contaminant reloads the tab for that species in this order: unit names for its
        /// concentration type, its default unit (which redraws analysis and strings), the analysis
        /// fields, the range count, and the bounds from its stored list. Finally the list is
        /// rebuilt at the same count with the shared ContamScaling.
        /// </summary>
        public int ContamNumber
        {
            get => contamNumber;
            set
            {
                contamNumber = value;
                if (contamNumber > 0)
                {
                    // getCtmByIndex is zero-based, hence the minus one. The result is cast to
                    // ContamRVSpecies, so the element at that index must be of that type or the
                    // cast throws.
                    CurrentContam = (ContamRVSpecies)project.ContamElements.getCtmByIndex(contamNumber - 1);
                    LoadContamUnits();
                    SelectedContamUnitIndex = CurrentContam.DefaultConcentrationUnits;
                    ShowContamResultsAnalysis();
                    ContamNumberOfRanges = CurrentContamRanges().Count.ToString();
                    // Bounds are read after the unit step above, so the strings they finally
                    // produce come from this contaminant's list rather than the one shown before.
                    ContamRangeMax = CurrentContamRanges()[0].Bottom;
                    ContamRangeMin = CurrentContamRanges()[CurrentContamRanges().Count - 1].Bottom;
                    // Count - 1 is the argument every same-size rebuild uses; increment passes
                    // Count and decrement Count - 2.
                    ContamRangeChanged(CurrentContamRanges().Count - 1);
                }
            }
        }
        /// <summary>
        /// Looks up AllContamRanges on every call instead of caching, so it returns whatever list
        /// ContamRangeChanged last inserted; ContamNumber must be at least one.
        /// </summary>
        private ObservableCollection<Range> CurrentContamRanges()
        {
            return AllContamRanges[ContamNumber - 1];
        }
        public bool IsContaminantsTabEnabled
        {
            get => isContaminantsTabEnabled;
            set
            {
                isContaminantsTabEnabled = value;
                OnPropertyChanged("IsContaminantsTabEnabled");
            }
        }
        /// <summary>
        /// Zero-based selection in the contaminant list. An index of -1 becomes ContamNumber 0,
        /// which the ContamNumber setter ignores, leaving the current species in place.
        /// </summary>
        public int ContamSelectedIndex
        {
            get => contamSelectedIndex;
            set
            {
                contamSelectedIndex = value;
                OnPropertyChanged("ContamSelectedIndex");
                ContamNumber = contamSelectedIndex + 1;
            }
        }
        public ObservableCollection<string> ContaminantList
        {
            get => contaminantList;
            set
            {
                contaminantList = value;
                OnPropertyChanged("ContaminantList");
            }
        }
        /// <summary>
        /// Every assignment, even one with an unchanged index, reruns ChangeContamUnits; negative
        /// indexes are dropped there.
        /// </summary>
        public int SelectedContamUnitIndex
        {
            get => selectedContamUnitIndex;
            set
            {
                selectedContamUnitIndex = value;
                OnPropertyChanged("SelectedContamUnitIndex");
                ChangeContamUnits();
            }
        }
        public ObservableCollection<string> ContamUnitsList
        {
            get => contamUnitsList;
            set
            {
                contamUnitsList = value;
                OnPropertyChanged("ContamUnitsList");
            }
        }
        public string ContamMaxConcen
        {
            get => contamMaxConcen;
            set
            {
                contamMaxConcen = value;
                OnPropertyChanged("ContamMaxConcen");
            }
        }
        public string ContamLevelName
        {
            get => contamLevelName;
            set
            {
                contamLevelName = value;
                OnPropertyChanged("ContamLevelName");
            }
        }
        public string ContamDate
        {
            get => contamDate;
            set
            {
                contamDate = value;
                OnPropertyChanged("ContamDate");
            }
        }
        public string ContamLocationType
        {
            get => contamLocationType;
            set
            {
                contamLocationType = value;
                OnPropertyChanged("ContamLocationType");
            }
        }
        public string ContamLocation
        {
            get => contamLocation;
            set
            {
                contamLocation = value;
                OnPropertyChanged("ContamLocation");
            }
        }
        public string ContamNumberOfRanges
        {
            get => contamNumberOfRanges;
            set
            {
                contamNumberOfRanges = value;
                OnPropertyChanged("ContamNumberOfRanges");
            }
        }
        /// <summary>
        /// Only a true value acts: it sets Log10, rebuilds at the current count, then clears the
        /// linear flag. That clearing goes through the linear setter, but a false value there only
        /// stores and notifies, so the two setters never recurse.
        /// </summary>
        public bool ContamLogScaling
        {
            get => contamLogScaling;
            set
            {
                contamLogScaling = value;
                OnPropertyChanged("ContamLogScaling");
                if (value == true)
                {
                    ContamScaling = Ranges.Scaling.Log10;
                    ContamRangeChanged(CurrentContamRanges().Count - 1);
                    ContamLinearScaling = false;
                }
            }
        }
        /// <summary>
        /// Mirror of ContamLogScaling for Linear. Ticking linear rebuilds with Linear, then sets
        /// ContamLogScaling to false, which skips that setter's rebuild.
        /// </summary>
        public bool ContamLinearScaling
        {
            get => contamLinearScaling;
            set
            {
                contamLinearScaling = value;
                OnPropertyChanged("ContamLinearScaling");
                if (value == true)
                {
                    ContamScaling = Ranges.Scaling.Linear;
                    ContamRangeChanged(CurrentContamRanges().Count - 1);
                    ContamLogScaling = false;
                }            }
        }
        public string ContamRangeMaxString
        {
            get => contamRangeMaxString;
            set
            {
                contamRangeMaxString = value;
                OnPropertyChanged("ContamRangeMaxString");
            }
        }
        public string ContamRangeMinString
        {
            get => contamRangeMinString;
            set
            {
                contamRangeMinString = value;
                OnPropertyChanged("ContamRangeMinString");
            }
        }
        /// <summary>
        /// Stores the base-unit bound and regenerates its text through UnitUtilities in the
        /// species' current unit. No change notice is raised for the number itself, only for the
        /// string.
        /// </summary>
        public double ContamRangeMax
        {
            get => contamRangeMax;
            set
            {
                contamRangeMax = value;
                ContamRangeMaxString = UnitUtilities.DisplayConcentrationString(contamRangeMax, CurrentContam.GetConcUnitType(),
                                                                         CurrentContam.DefaultConcentrationUnits, CurrentContam);
            }
        }
        public double ContamRangeMin
        {
            get => contamRangeMin;
            set
            {
                contamRangeMin = value;
                ContamRangeMinString = UnitUtilities.DisplayConcentrationString(contamRangeMin, CurrentContam.GetConcUnitType(),
                                                                         CurrentContam.DefaultConcentrationUnits, CurrentContam);
            }
        }
        public ObservableCollection<Range> ContamRangeList
        {
            get => contamRangeList;
            set
            {
                contamRangeList = value;
                OnPropertyChanged("ContamRangeList");
            }
        }
        /// <summary>
        /// Fills the maximum-concentration fields from the species, formatting the value with units
        /// in its current unit. A junction shows its raw number. A zone shows its name, with
        /// MaxCCZoneNumber used directly as an index into project.ZoneList. Any other location type
        /// shows N/A in both fields.
        /// </summary>
        private void ShowContamResultsAnalysis()
        {
            ContamMaxConcen = UnitUtilities.DisplayConcentrationStringWithUnits(CurrentContam.MaxCCValue, CurrentContam.GetConcUnitType(),
                CurrentContam.DefaultConcentrationUnits, CurrentContam);
            ContamLevelName = CurrentContam.MaxCCLevelName;
            ContamDate = CurrentContam.MaxCCDate;
            if (CurrentContam.MaxCCLocationType == ContamRVSpecies.MaxCCLocationTypes.Junction)
            {
                ContamLocationType = "Junction";
                ContamLocation = CurrentContam.MaxCCZoneNumber.ToString();
            }
            else if (CurrentContam.MaxCCLocationType == ContamRVSpecies.MaxCCLocationTypes.Zone)
            {
                ContamLocationType = "Zone";
                ContamLocation = project.ZoneList[CurrentContam.MaxCCZoneNumber].Name;
            }
            else
            {
                ContamLocationType = "N/A";
                ContamLocation = "N/A";
            }
        }
        /// <summary>
        /// Chooses the unit-name array for the species' concentration unit type, falling back to
        /// ConcentrationN for any type not listed. It refills the existing ContamUnitsList instead
        /// of replacing it, so whatever holds that collection sees the new names.
        /// </summary>
        private void LoadContamUnits()
        {
            var u = new UnitStrings();
            string[] NextUnitsArray;
            var ct = CurrentContam.GetConcUnitType();
            switch (ct)
            {
                case UnitTypes.Concentration_M:
                    NextUnitsArray = u.ConcentrationM;
                    break;
                case UnitTypes.Concentration_MDP:
                    NextUnitsArray = u.ConcentrationMDP;
                    break;
                case UnitTypes.Concentration_MD:
                    NextUnitsArray = u.ConcentrationMD;
                    break;
                case UnitTypes.Concentration_MP:
                    NextUnitsArray = u.ConcentrationMP;
                    break;
                case UnitTypes.Concentration_P:
                    NextUnitsArray = u.ConcentrationP;
                    break;
                default:
                    NextUnitsArray = u.ConcentrationN;
                    break;
            }
            ContamUnitsList.Clear();
            foreach (var s in NextUnitsArray)
            {
                ContamUnitsList.Add(s);
            }
        }
        /// <summary>
        /// Builds a new list from the base-unit bounds, the shared scaling and the species' current
        /// unit, handing ConcentrationConverter.UnitConvert to Ranges. The list replaces the
        /// current contaminant's slot in AllContamRanges by removing and inserting at the same
        /// index, so the other contaminants keep their positions. ContamRangeList is then
        /// reassigned to raise its change notice.
        /// </summary>
        private void ContamRangeChanged(int NumberOfContamRanges)
        {
            var tmpList = Ranges.CreateRanges(ContamRangeMax, ContamRangeMin, ContamScaling, NumberOfContamRanges,
                                              CurrentContam,
                                              ConcentrationConverter.UnitConvert, CurrentContam.DefaultConcentrationUnits);
            AllContamRanges.RemoveAt(ContamNumber - 1);
            AllContamRanges.Insert(ContamNumber - 1, tmpList);
            ContamRangeList = CurrentContamRanges();
        }
        /// <summary>
        /// A negative index ends the method before anything changes. Otherwise the choice is stored
        /// on the species itself and copied onto every range of this contaminant. The analysis
        /// fields and both bound strings are then redrawn in the new unit.
        /// </summary>
        private void ChangeContamUnits()
        {
            if (SelectedContamUnitIndex >= 0)
            {
                CurrentContam.DefaultConcentrationUnits = (short)SelectedContamUnitIndex;
            }
            else return;
            // Relabels the existing Range objects in place rather than rebuilding, so the count
            // and boundaries stay as they were.
            foreach (var r in CurrentContamRanges())
            {
                r.Units = CurrentContam.DefaultConcentrationUnits;
            }
            ShowContamResultsAnalysis();
            // The converter is pointed at the current species before each UnitConvert call, so the
            // conversion is done for this contaminant.
            ConcentrationConverter.SpeciesForConversion = CurrentContam;
            // Converts the base-unit bound to the chosen unit and formats it with NumberFormater,
            // whereas the ContamRangeMax setter formats through UnitUtilities.
            ContamRangeMaxString =
                NumberFormater.Format(ConcentrationConverter.UnitConvert(ContamRangeMax, CurrentContam.DefaultConcentrationUnits,
                                                                     UnitDirection.base_to_non_base));
            ConcentrationConverter.SpeciesForConversion = CurrentContam;
            ContamRangeMinString =
                NumberFormater.Format(ConcentrationConverter.UnitConvert(ContamRangeMin, CurrentContam.DefaultConcentrationUnits,
                                                                     UnitDirection.base_to_non_base));
        }
        /// <summary>
        /// Passing the current count, where a same-size rebuild passes Count - 1, grows the list;
        /// with 5 ranges the argument is 5 rather than 4. The label is read back from the rebuilt
        /// list rather than computed.
        /// </summary>
        internal void IncrementNumberOfContamRanges()
        {
            ContamRangeChanged(CurrentContamRanges().Count);
            ContamNumberOfRanges = CurrentContamRanges().Count.ToString();
        }
        /// <summary>
        /// Only lists longer than two shrink: with 5 ranges the argument is 3, one below the
        /// same-size value 4. At 2 ranges nothing changes.
        /// </summary>
        internal void DecrementNumberOfContamRanges()
        {
            if (CurrentContamRanges().Count > 2)
            {
                ContamRangeChanged(CurrentContamRanges().Count - 2);
                ContamNumberOfRanges = CurrentContamRanges().Count.ToString();
            }
        }
        internal void ApplyContamRange()
        {
            double tmpR1, tmpR2;
            try
            {
                tmpR1 = Convert.ToDouble(ContamRangeMinString);
                tmpR2 = Convert.ToDouble(ContamRangeMaxString);
            }
            catch
            {
                return;
            }
            ConcentrationConverter.SpeciesForConversion = CurrentContam;
            ContamRangeMax = ConcentrationConverter.UnitConvert(tmpR2, CurrentContam.DefaultConcentrationUnits, UnitDirection.non_base_to_base);
            ConcentrationConverter.SpeciesForConversion = CurrentContam;
            ContamRangeMin = ConcentrationConverter.UnitConvert(tmpR1, CurrentContam.DefaultConcentrationUnits, UnitDirection.non_base_to_base);
            ContamRangeChanged(CurrentContamRanges().Count - 1);
        }
        #endregion Results
        #region Density
        public bool IsDensityTabEnabled
        {
            get => isDensityTabEnabled;
            set
            {
                isDensityTabEnabled = value;
                OnPropertyChanged("IsDensityTabEnabled");
            }
        }
        /// <summary>
        /// Each assignment stores the index and runs ChangeDensityUnits, which copies it into
        /// project.DensityUnits.
        /// </summary>
        public int DensityUnitIndex
        {
            get => densityUnitIndex;
            set
            {
                densityUnitIndex = value;
                OnPropertyChanged("DensityUnitIndex");
                ChangeDensityUnits();
            }
        }
        public ObservableCollection<string> DensityUnitsList
        {
            get => densityUnitsList;
            set
            {
                densityUnitsList = value;
                OnPropertyChanged("DensityUnitsList");
            }
        }
        public string DensityNumberOfRanges
        {
            get => densityNumberOfRanges;
            set
            {
                densityNumberOfRanges = value;
                OnPropertyChanged("DensityNumberOfRanges");
            }
        }
        /// <summary>
        /// Same single-action pattern as the contaminant flags: true sets Log10, rebuilds at the
        /// current count and clears the linear flag without a second rebuild.
        /// </summary>
        public bool DensityLogScaling
        {
            get => densityLogScaling;
            set
            {
                densityLogScaling = value;
                OnPropertyChanged("DensityLogScaling");
                if (value == true)
                {
                    DensityScaling = Ranges.Scaling.Log10;
                    DensityRangeChanged(DensityRangeList.Count - 1);
                    DensityLinearScaling = false;
                }
            }
        }
        public bool DensityLinearScaling
        {
            get => densityLinearScaling;
            set
            {
                densityLinearScaling = value;
                OnPropertyChanged("DensityLinearScaling");
                if (value == true)
                {
                    DensityScaling = Ranges.Scaling.Linear;
                    DensityRangeChanged(DensityRangeList.Count - 1);
                    DensityLogScaling = false;
                }
            }
        }
        public string DensityRangeMaxString
        {
            get => densityRangeMaxString;
            set
            {
                densityRangeMaxString = value;
                OnPropertyChanged("DensityRangeMaxString");
            }
        }
        public string DensityRangeMinString
        {
            get => densityRangeMinString;
            set
            {
                densityRangeMinString = value;
                OnPropertyChanged("DensityRangeMinString");
            }
        }
        /// <summary>
        /// The string is the base-unit value converted to project.DensityUnits and formatted, so it
        /// follows whatever unit the project holds at that moment.
        /// </summary>
        public double DensityRangeMax
        {
            get => densityRangeMax;
            set
            {
                densityRangeMax = value;
                DensityRangeMaxString = NumberFormater.Format(DensityConverter.UnitConvert(DensityRangeMax, project.DensityUnits,
                                                                                        UnitDirection.base_to_non_base));
            }
        }
        public double DensityRangeMin
        {
            get => densityRangeMin;
            set
            {
                densityRangeMin = value;
                DensityRangeMinString = NumberFormater.Format(DensityConverter.UnitConvert(DensityRangeMin, project.DensityUnits,
                                                                    UnitDirection.base_to_non_base));
            }
        }
        public ObservableCollection<Range> DensityRangeList
        {
            get => densityRangeList;
            set
            {
                densityRangeList = value;
                OnPropertyChanged("DensityRangeList");
            }
        }
        /// <summary>
        /// Density has one fixed set of unit names, unlike contaminants, whose names depend on the
        /// species' concentration type.
        /// </summary>
        private void LoadDensityUnits()
        {
            var u = new UnitStrings();
            DensityUnitsList.Clear();
            foreach (var s in u.Density)
            {
                DensityUnitsList.Add(s);
            }
        }
        /// <summary>
        /// Unlike the contaminant tab, the new list replaces DensityRangeList outright; null is
        /// passed where the contaminant tab passes its species. The collection handed to the
        /// constructor is not changed, so a caller that kept it must read DensityRangeList to see
        /// rebuilt ranges.
        /// </summary>
        private void DensityRangeChanged(int NumberOfDensityRanges)
        {
            var tmpList = Ranges.CreateRanges(DensityRangeMax, DensityRangeMin, DensityScaling, NumberOfDensityRanges, null,
                                              DensityConverter.UnitConvert, project.DensityUnits);
            DensityRangeList = tmpList;
        }
        /// <summary>
        /// Writes the selection into project.DensityUnits, so the choice outlives this view model,
        /// relabels each current range and reconverts both bound strings. It walks the backing
        /// field directly, which the constructor fills before this first runs.
        /// </summary>
        private void ChangeDensityUnits()
        {
            if (DensityUnitIndex >= 0)
            {
                project.DensityUnits = (short)DensityUnitIndex;
            }
            else return;
            foreach (var r in densityRangeList)
            {
                r.Units = project.DensityUnits;
            }
            DensityRangeMaxString = NumberFormater.Format(DensityConverter.UnitConvert(DensityRangeMax, project.DensityUnits,
                                                                                        UnitDirection.base_to_non_base));
            DensityRangeMinString = NumberFormater.Format(DensityConverter.UnitConvert(DensityRangeMin, project.DensityUnits,
                                                                    UnitDirection.base_to_non_base));
        }
        /// <summary>
        /// Grows the list by passing the current count; the label is taken from the rebuilt list.
        /// </summary>
        internal void IncrementNumberOfDensityRanges()
        {
            DensityRangeChanged(DensityRangeList.Count);
            DensityNumberOfRanges = DensityRangeList.Count.ToString();
        }
        /// <summary>
        /// Needs more than two ranges; 4 ranges give an argument of 2, one below the same-size
        /// value 3.
        /// </summary>
        internal void DecrementNumberOfDensityRanges()
        {
            if (DensityRangeList.Count > 2)
            {
                DensityRangeChanged(DensityRangeList.Count - 2);
                DensityNumberOfRanges = DensityRangeList.Count.ToString();
            }
        }
        /// <summary>
        /// A parse failure on either string returns with nothing changed. Otherwise both values go
        /// from display to base units through the project's density unit, and the list is rebuilt
        /// at its current size.
        /// </summary>
        internal void ApplyDensityRange()
        {
            double tmpR1, tmpR2;
            try
            {
                tmpR1 = Convert.ToDouble(DensityRangeMinString);
                tmpR2 = Convert.ToDouble(DensityRangeMaxString);
            }
            catch
            {
                return;
            }
            DensityRangeMax = DensityConverter.UnitConvert(tmpR2, project.DensityUnits, UnitDirection.non_base_to_base);
            DensityRangeMin = DensityConverter.UnitConvert(tmpR1, project.DensityUnits, UnitDirection.non_base_to_base);
            DensityRangeChanged(DensityRangeList.Count - 1);
        }
        #endregion Density
        #region Temperature
        public bool IsTemperatureTabEnabled
        {
            get => isTemperatureTabEnabled;
            set
            {
                isTemperatureTabEnabled = value;
                OnPropertyChanged("IsTemperatureTabEnabled");
            }
        }
        /// <summary>
        /// Each assignment stores the index and runs ChangeTemperatureUnits, which copies it into
        /// project.TemperatureUnits.
        /// </summary>
        public int TemperatureUnitIndex
        {
            get => temperatureUnitIndex;
            set
            {
                temperatureUnitIndex = value;
                OnPropertyChanged("TemperatureUnitIndex");
                ChangeTemperatureUnits();
            }
        }
        public ObservableCollection<string> TemperatureUnitsList
        {
            get => temperatureUnitsList;
            set
            {
                temperatureUnitsList = value;
                OnPropertyChanged("TemperatureUnitsList");
            }
        }
        public string TemperatureNumberOfRanges
        {
            get => temperatureNumberOfRanges;
            set
            {
                temperatureNumberOfRanges = value;
                OnPropertyChanged("TemperatureNumberOfRanges");
            }
        }
        /// <summary>
        /// True sets Log10, rebuilds at the current count and clears the linear flag; false only
        /// stores and notifies.
        /// </summary>
        public bool TemperatureLogScaling
        {
            get => temperatureLogScaling;
            set
            {
                temperatureLogScaling = value;
                OnPropertyChanged("TemperatureLogScaling");
                if (value == true)
                {
                    TemperatureScaling = Ranges.Scaling.Log10;
                    TemperatureRangeChanged(TemperatureRangeList.Count - 1);
                    TemperatureLinearScaling = false;
                }
            }
        }
        public bool TemperatureLinearScaling
        {
            get => temperatureLinearScaling;
            set
            {
                temperatureLinearScaling = value;
                OnPropertyChanged("TemperatureLinearScaling");
                if (value == true)
                {
                    TemperatureScaling = Ranges.Scaling.Linear;
                    TemperatureRangeChanged(TemperatureRangeList.Count - 1);
                    TemperatureLogScaling = false;
                }
            }
        }
        public string TemperatureRangeMaxString
        {
            get => temperatureRangeMaxString;
            set
            {
                temperatureRangeMaxString = value;
                OnPropertyChanged("TemperatureRangeMaxString");
            }
        }
        public string TemperatureRangeMinString
        {
            get => temperatureRangeMinString;
            set
            {
                temperatureRangeMinString = value;
                OnPropertyChanged("TemperatureRangeMinString");
            }
        }
        /// <summary>
        /// Stores the base-unit bound and shows it converted to project.TemperatureUnits; the
        /// minimum setter below does the same.
        /// </summary>
        public double TemperatureRangeMax
        {
            get => temperatureRangeMax;
            set
            {
                temperatureRangeMax = value;
                TemperatureRangeMaxString = NumberFormater.Format(TemperatureConverter.UnitConvert(TemperatureRangeMax,
                                                        project.TemperatureUnits, UnitDirection.base_to_non_base));
            }
        }
        public double TemperatureRangeMin
        {
            get => temperatureRangeMin;
            set
            {
                temperatureRangeMin = value;
                TemperatureRangeMinString = NumberFormater.Format(TemperatureConverter.UnitConvert(TemperatureRangeMin,
                                                        project.TemperatureUnits, UnitDirection.base_to_non_base));
            }
        }
        public ObservableCollection<Range> TemperatureRangeList
        {
            get => temperatureRangeList;
            set
            {
                temperatureRangeList = value;
                OnPropertyChanged("TemperatureRangeList");
            }
        }
        private void LoadTemperatureUnits()
        {
            var u = new UnitStrings();
            TemperatureUnitsList.Clear();
            foreach (var s in u.Temperature)
            {
                TemperatureUnitsList.Add(s);
            }
        }
        /// <summary>
        /// Replaces TemperatureRangeList with a new list from the base-unit bounds and the
        /// project's temperature unit, leaving the constructor's collection unchanged.
        /// </summary>
        private void TemperatureRangeChanged(int NumberOfTemperatureRanges)
        {
            var tmpList = Ranges.CreateRanges(TemperatureRangeMax, TemperatureRangeMin, TemperatureScaling,
                                              NumberOfTemperatureRanges, null,
                                              TemperatureConverter.UnitConvert, project.TemperatureUnits);
            TemperatureRangeList = tmpList;
        }
        /// <summary>
        /// A negative index returns early. Otherwise the unit goes into the project, each range is
        /// relabeled and both bound strings are reconverted.
        /// </summary>
        private void ChangeTemperatureUnits()
        {
            if (TemperatureUnitIndex >= 0)
            {
                project.TemperatureUnits = (short)TemperatureUnitIndex;
            }
            else return;
            foreach (var r in temperatureRangeList)
            {
                r.Units = project.TemperatureUnits;
            }
            TemperatureRangeMaxString = NumberFormater.Format(TemperatureConverter.UnitConvert(TemperatureRangeMax,
                                                    project.TemperatureUnits, UnitDirection.base_to_non_base));
            TemperatureRangeMinString = NumberFormater.Format(TemperatureConverter.UnitConvert(TemperatureRangeMin,
                                                    project.TemperatureUnits, UnitDirection.base_to_non_base));
        }
        /// <summary>
        /// Same growth rule as the other tabs: the current count is passed instead of Count - 1.
        /// </summary>
        internal void IncrementNumberOfTemperatureRanges()
        {
            TemperatureRangeChanged(TemperatureRangeList.Count);
            TemperatureNumberOfRanges = TemperatureRangeList.Count.ToString();
        }
        /// <summary>
        /// Shrinks only above two ranges, passing Count - 2.
        /// </summary>
        internal void DecrementNumberOfTemperatureRanges()
        {
            if (TemperatureRangeList.Count > 2)
            {
                TemperatureRangeChanged(TemperatureRangeList.Count - 2);
                TemperatureNumberOfRanges = TemperatureRangeList.Count.ToString();
            }
        }
        /// <summary>
        /// Parses both strings, returns silently on failure, otherwise converts them to base units,
        /// stores them and rebuilds at the same size.
        /// </summary>
        internal void ApplyTemperatureRange()
        {
            double tmpR1, tmpR2;
            try
            {
                tmpR1 = Convert.ToDouble(TemperatureRangeMinString);
                tmpR2 = Convert.ToDouble(TemperatureRangeMaxString);
            }
            catch
            {
                return;
            }
            TemperatureRangeMax = TemperatureConverter.UnitConvert(tmpR2, project.TemperatureUnits, UnitDirection.non_base_to_base);
            TemperatureRangeMin = TemperatureConverter.UnitConvert(tmpR1, project.TemperatureUnits, UnitDirection.non_base_to_base);
            TemperatureRangeChanged(TemperatureRangeList.Count - 1);
        }
        #endregion Temperature
        #region Airflow
        public bool IsAirflowTabEnabled
        {
            get => isAirflowTabEnabled;
            set
            {
                isAirflowTabEnabled = value;
                OnPropertyChanged("IsAirflowTabEnabled");
            }
        }
        /// <summary>
        /// Each assignment stores the index and runs ChangeAirflowUnits, which also refreshes the
        /// maximum-flow fields.
        /// </summary>
        public int AirflowUnitIndex
        {
            get => airflowUnitIndex;
            set
            {
                airflowUnitIndex = value;
                OnPropertyChanged("AirflowUnitIndex");
                ChangeAirflowUnits();
            }
        }
        public ObservableCollection<string> AirflowUnitsList
        {
            get => airflowUnitsList;
            set
            {
                airflowUnitsList = value;
                OnPropertyChanged("AirflowUnitsList");
            }
        }
        public string AirflowMaxRate
        {
            get => airflowMaxRate;
            set
            {
                airflowMaxRate = value;
                OnPropertyChanged("AirflowMaxRate");
            }
        }
        public string AirflowLevelName
        {
            get => airflowLevelName;
            set
            {
                airflowLevelName = value;
                OnPropertyChanged("AirflowLevelName");
            }
        }
        public string AirflowDate
        {
            get => airflowDate;
            set
            {
                airflowDate = value;
                OnPropertyChanged("AirflowDate");
            }
        }
        public string AirflowLocationType
        {
            get => airflowLocationType;
            set
            {
                airflowLocationType = value;
                OnPropertyChanged("AirflowLocationType");
            }
        }
        public string AirflowLocation
        {
            get => airflowLocation;
            set
            {
                airflowLocation = value;
                OnPropertyChanged("AirflowLocation");
            }
        }
        public string AirflowNumberOfRanges
        {
            get => airflowNumberOfRanges;
            set
            {
                airflowNumberOfRanges = value;
                OnPropertyChanged("AirflowNumberOfRanges");
            }
        }
        /// <summary>
        /// True sets Log10, rebuilds the airflow list at its current count and clears the linear
        /// flag.
        /// </summary>
        public bool AirflowLogScaling
        {
            get => airflowLogScaling;
            set
            {
                airflowLogScaling = value;
                OnPropertyChanged("AirflowLogScaling");
                if (value == true)
                {
                    AirflowScaling = Ranges.Scaling.Log10;
                    AirflowRangeChanged(AirflowRangeList.Count - 1);
                    AirflowLinearScaling = false;
                }
            }
        }
        public bool AirflowLinearScaling
        {
            get => airflowLinearScaling;
            set
            {
                airflowLinearScaling = value;
                OnPropertyChanged("AirflowLinearScaling");
                if (value == true)
                {
                    AirflowScaling = Ranges.Scaling.Linear;
                    AirflowRangeChanged(AirflowRangeList.Count - 1);
                    AirflowLogScaling = false;
                }
            }
        }
        public string AirflowRangeMaxString
        {
            get => airflowRangeMaxString;
            set
            {
                airflowRangeMaxString = value;
                OnPropertyChanged("AirflowRangeMaxString");
            }
        }
        public string AirflowRangeMinString
        {
            get => airflowRangeMinString;
            set
            {
                airflowRangeMinString = value;
                OnPropertyChanged("AirflowRangeMinString");
            }
        }
        /// <summary>
        /// Stores the base-unit bound and shows it converted to project.FlowUnits.
        /// </summary>
        public double AirflowRangeMax
        {
            get => airflowRangeMax;
            set
            {
                airflowRangeMax = value;
                AirflowRangeMaxString = NumberFormater.Format(FlowConverter.UnitConvert(AirflowRangeMax, project.FlowUnits,
                                                                                        UnitDirection.base_to_non_base));
            }
        }
        public double AirflowRangeMin
        {
            get => airflowRangeMin;
            set
            {
                airflowRangeMin = value;
                AirflowRangeMinString = NumberFormater.Format(FlowConverter.UnitConvert(AirflowRangeMin, project.FlowUnits,
                                                                    UnitDirection.base_to_non_base));
            }
        }
        public ObservableCollection<Range> AirflowRangeList
        {
            get => airflowRangeList;
            set
            {
                airflowRangeList = value;
                OnPropertyChanged("AirflowRangeList");
            }
        }
        /// <summary>
        /// Converts the stored maximum flow from base units to the project's flow unit for display
        /// and copies the level name and date. Ducts and paths both show their number; any other
        /// type shows N/A in both location fields.
        /// </summary>
        private void ShowAirflowResultsAnalysis()
        {
            AirflowMaxRate = NumberFormater.Format(FlowConverter.UnitConvert(MaxFlowInfo.MaxFlow, project.FlowUnits,
                                                                           UnitDirection.base_to_non_base));
            AirflowLevelName = MaxFlowInfo.MaxFlowLevelName;
            AirflowDate = MaxFlowInfo.MaxFlowDate;
            if (MaxFlowInfo.MaxFlowType == MaxFlowInfo.enuMaxType.duct)
            {
                AirflowLocationType = "Duct";
                AirflowLocation = MaxFlowInfo.MaxFlowNumber.ToString();
            }
            else if (MaxFlowInfo.MaxFlowType == MaxFlowInfo.enuMaxType.path)
            {
                AirflowLocationType = "Path";
                AirflowLocation = MaxFlowInfo.MaxFlowNumber.ToString();
            }
            else
            {
                AirflowLocationType = "N/A";
                AirflowLocation = "N/A";
            }
        }

        private void LoadAirflowUnits()
        {
            var u = new UnitStrings();
            AirflowUnitsList.Clear();
            foreach (var s in u.Flow)
            {
                AirflowUnitsList.Add(s);
            }
        }
        /// <summary>
        /// Replaces AirflowRangeList with a new list built in the project's flow unit, leaving the
        /// constructor's collection unchanged.
        /// </summary>
        private void AirflowRangeChanged(int NumberOfAirflowRanges)
        {
            var tmpList = Ranges.CreateRanges(AirflowRangeMax, AirflowRangeMin, AirflowScaling, NumberOfAirflowRanges, null,
                                              FlowConverter.UnitConvert, project.FlowUnits);
            AirflowRangeList = tmpList;
        }
        /// <summary>
        /// Besides relabeling ranges and bound strings, this redraws the analysis fields. It is the
        /// only caller of ShowAirflowResultsAnalysis, so the maximum is shown in the unit just
        /// chosen.
        /// </summary>
        private void ChangeAirflowUnits()
        {
            if (AirflowUnitIndex >= 0)
            {
                project.FlowUnits = (short)AirflowUnitIndex;
            }
            else return;
            foreach (var r in AirflowRangeList)
            {
                r.Units = project.FlowUnits;
            }
            ShowAirflowResultsAnalysis();
            AirflowRangeMaxString = NumberFormater.Format(FlowConverter.UnitConvert(AirflowRangeMax, project.FlowUnits,
                                                                                    UnitDirection.base_to_non_base));
            AirflowRangeMinString = NumberFormater.Format(FlowConverter.UnitConvert(AirflowRangeMin, project.FlowUnits,
                                                                UnitDirection.base_to_non_base));
        }
        /// <summary>
        /// Grows the airflow list by passing the current count.
        /// </summary>
        internal void IncrementNumberOfAirflowRanges()
        {
            AirflowRangeChanged(AirflowRangeList.Count);
            AirflowNumberOfRanges = AirflowRangeList.Count.ToString();
        }
        /// <summary>
        /// Shrinks only above two ranges, passing Count - 2.
        /// </summary>
        internal void DecrementNumberOfAirflowRanges()
        {
            if (AirflowRangeList.Count > 2)
            {
                AirflowRangeChanged(AirflowRangeList.Count - 2);
                AirflowNumberOfRanges = AirflowRangeList.Count.ToString();
            }
        }
        /// <summary>
        /// A failed parse returns with nothing changed. Otherwise both values are converted to base
        /// units through the flow unit and the list is rebuilt at its current size.
        /// </summary>
        internal void ApplyAirflowRange()
        {
            double tmpR1, tmpR2;
            try
            {
                tmpR1 = Convert.ToDouble(AirflowRangeMinString);
                tmpR2 = Convert.ToDouble(AirflowRangeMaxString);
            }
            catch
            {
                return;
            }
            AirflowRangeMax = FlowConverter.UnitConvert(tmpR2, project.FlowUnits, UnitDirection.non_base_to_base);
            AirflowRangeMin = FlowConverter.UnitConvert(tmpR1, project.FlowUnits, UnitDirection.non_base_to_base);
            AirflowRangeChanged(AirflowRangeList.Count - 1);
        }
        #endregion Airflow
        #region Pressure
        public bool IsPressureTabEnabled
        {
            get => isPressureTabEnabled;
            set
            {
                isPressureTabEnabled = value;
                OnPropertyChanged("IsPressureTabEnabled");
            }
        }
        /// <summary>
        /// Each assignment stores the index and runs ChangePressureUnits, which also refreshes the
        /// maximum-pressure fields.
        /// </summary>
        public int PressureUnitIndex
        {
            get => pressureUnitIndex;
            set
            {
                pressureUnitIndex = value;
                OnPropertyChanged("PressureUnitIndex");
                ChangePressureUnits();
            }
        }
        public ObservableCollection<string> PressureUnitsList
        {
            get => pressureUnitsList;
            set
            {
                pressureUnitsList = value;
                OnPropertyChanged("PressureUnitsList");
            }
        }
        public string PressureMax
        {
            get => pressureMax;
            set
            {
                pressureMax = value;
                OnPropertyChanged("PressureMax");
            }
        }
        public string PressureLevelName
        {
            get => pressureLevelName;
            set
            {
                pressureLevelName = value;
                OnPropertyChanged("PressureLevelName");
            }
        }
        public string PressureDate
        {
            get => pressureDate;
            set
            {
                pressureDate = value;
                OnPropertyChanged("PressureDate");
            }
        }
        public string PressureLocationType
        {
            get => pressureLocationType;
            set
            {
                pressureLocationType = value;
                OnPropertyChanged("PressureLocationType");
            }
        }
        public string PressureLocation
        {
            get => pressureLocation;
            set
            {
                pressureLocation = value;
                OnPropertyChanged("PressureLocation");
            }
        }
        public string PressureNumberOfRanges
        {
            get => pressureNumberOfRanges;
            set
            {
                pressureNumberOfRanges = value;
                OnPropertyChanged("PressureNumberOfRanges");
            }
        }
        /// <summary>
        /// Pressure lists are sized by half their count: the argument is Count / 2 with integer
        /// division, so 7 ranges and 6 ranges both give 3.
        /// </summary>
        public bool PressureLogScaling
        {
            get => pressureLogScaling;
            set
            {
                pressureLogScaling = value;
                OnPropertyChanged("PressureLogScaling");
                if (value == true)
                {
                    PressureScaling = Ranges.Scaling.Log10;
                    PressureRangeChanged(PressureRangeList.Count / 2);
                    PressureLinearScaling = false;
                }
            }
        }
        /// <summary>
        /// Linear counterpart of PressureLogScaling, using the same Count / 2 argument.
        /// </summary>
        public bool PressureLinearScaling
        {
            get => pressureLinearScaling;
            set
            {
                pressureLinearScaling = value;
                OnPropertyChanged("PressureLinearScaling");
                if (value == true)
                {
                    PressureScaling = Ranges.Scaling.Linear;
                    PressureRangeChanged(PressureRangeList.Count / 2);
                    PressureLogScaling = false;
                }
            }
        }
        public string PressureRangeMaxString
        {
            get => pressureRangeMaxString;
            set
            {
                pressureRangeMaxString = value;
                OnPropertyChanged("PressureRangeMaxString");
            }
        }
        /// <summary>
        /// Only an upper bound exists; it is stored in base units and shown in
        /// project.PressureUnits.
        /// </summary>
        public double PressureRangeMax
        {
            get => pressureRangeMax;
            set
            {
                pressureRangeMax = value;
                PressureRangeMaxString = NumberFormater.Format(PressureConverter.UnitConvert(PressureRangeMax, project.PressureUnits,
                                                                    UnitDirection.base_to_non_base));
            }
        }
        public ObservableCollection<Range> PressureRangeList
        {
            get => pressureRangeList;
            set
            {
                pressureRangeList = value;
                OnPropertyChanged("PressureRangeList");
            }
        }
        /// <summary>
        /// Shows the maximum absolute pressure in the current pressure unit. The location type is
        /// always Zone, and the location is the zone number, not a name as on the contaminant tab.
        /// </summary>
        private void ShowPressureResultsAnalysis()
        {
            PressureMax = NumberFormater.Format(PressureConverter.UnitConvert(MaxPressureInfo.MaxAbs, project.PressureUnits,
                                                                   UnitDirection.base_to_non_base));
            PressureLevelName = MaxPressureInfo.MaxLevelName;
            PressureDate = MaxPressureInfo.MaxDate;
            PressureLocationType = "Zone";
            PressureLocation = MaxPressureInfo.MaxZoneNumber.ToString();
        }

        private void LoadPressureUnits()
        {
            var u = new UnitStrings();
            PressureUnitsList.Clear();
            foreach (var s in u.Pressure)
            {
                PressureUnitsList.Add(s);
            }
        }
        /// <summary>
        /// CreatePresureRanges receives only the upper bound and a count. The result replaces
        /// PressureRangeList, leaving the constructor's collection unchanged.
        /// </summary>
        private void PressureRangeChanged(int NumberOfPressureRanges)
        {
            var tmpList = Ranges.CreatePresureRanges(PressureRangeMax, PressureScaling, NumberOfPressureRanges,
                                              PressureConverter.UnitConvert, project.PressureUnits);
            PressureRangeList = tmpList;
        }
        /// <summary>
        /// Only one bound string needs reconverting here; this method is also the only caller of
        /// ShowPressureResultsAnalysis.
        /// </summary>
        private void ChangePressureUnits()
        {
            if (PressureUnitIndex >= 0)
            {
                project.PressureUnits = (short)PressureUnitIndex;
            }
            else return;
            foreach (var r in PressureRangeList)
            {
                r.Units = project.PressureUnits;
            }
            ShowPressureResultsAnalysis();
            PressureRangeMaxString = NumberFormater.Format(PressureConverter.UnitConvert(PressureRangeMax, project.PressureUnits,
                                                                                    UnitDirection.base_to_non_base));
        }
        /// <summary>
        /// Adds one to the half count: 7 ranges give 7 / 2 + 1 = 4, where a same-size rebuild
        /// passes 3.
        /// </summary>
        internal void IncrementNumberOfPressureRanges()
        {
            PressureRangeChanged(PressureRangeList.Count / 2 + 1);
            PressureNumberOfRanges = PressureRangeList.Count.ToString();
        }
        /// <summary>
        /// Requires more than three ranges, so a list of 3 (half count 1) cannot drop to an
        /// argument of 0; 7 ranges give 2.
        /// </summary>
        internal void DecrementNumberOfPressureRanges()
        {
            if (PressureRangeList.Count > 3)
            {
                PressureRangeChanged(PressureRangeList.Count / 2 - 1);
                PressureNumberOfRanges = PressureRangeList.Count.ToString();
            }
        }
        /// <summary>
        /// Only the maximum is edited. A parse failure returns with nothing changed; otherwise the
        /// value is stored in base units and the list rebuilt at its current half count.
        /// </summary>
        internal void ApplyPressureRange()
        {
            double tmpR1;
            try
            {
                tmpR1 = Convert.ToDouble(PressureRangeMaxString);
            }
            catch
            {
                return;
            }
            PressureRangeMax = PressureConverter.UnitConvert(tmpR1, project.PressureUnits, UnitDirection.non_base_to_base);
            PressureRangeChanged(PressureRangeList.Count / 2);
        }
        #endregion Pressure
    }
}
