/*
 * Holds one project's in-memory state: building dimensions, levels, element libraries, per-type
 * element lists, run-control defaults and a simulation-results reader. The constructor fills every
 * field with defaults and adds one level, and the Override methods can then swap in derived zone
 * or junction types, a level object or another results reader. level_copy copies a level's
 * contents onto another level: it reads that level into the sketch arrays, clones each element it
 * finds into the matching list and writes the new list indexes back into the arrays. The Update
 * helpers bring a zone's or junction's initial concentrations, or a filter's loadings, back in
 * line with the current libraries.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ContamBase.nsControls;
using ContamBase.nsElements;
using ContamBase.nsLevel;
using ContamBase.nsLibraries;
using ContamBase.nsIcons;



namespace ContamBase
{
    public partial class clsProject
    {


        public const int UNK = -999;
        private string cPrjFilePath;
        private int Echo;
        private bool upgrade;
        public LevelLinkedList levels;
        private string Description;
        internal ILevel LevelObjectToUse;
        private ISimReader SimReaderToUse;
        internal short width, height;
        public short Def_units;
        private short Def_flows, UdefT;
        private float Def_T;
        public float scale_factor;
        public short scale_units, origin_row, origin_col, invert_y_axis, show_geom, PressureUnits, TemperatureUnits, DensityUnits, PressureDiffUnits, FlowUnits;
        public float Rel_N, Wind_H, Wind_Ao, Wind_a, WPmod;
        private short UwH;
        private WTHDAT Wthdat, Windat;
        public string WTHfile, CTMfile;
        internal CDVFFile CVF, DVF;
        private PLDDATA PLDdat;
        private LOCDAT Locdat;
        public RCDAT RunControlData;
        internal int nCFDzone;
        internal bool UseWPCwp, UseWPCmf, UseWPC;
        private bool DoDlg;
        private clsContamLibrary ctmdata;
        private clsScheduleLibrary schdata;
        private clswinddatarary winddata;
        private clsFlowElementLibrary afedata, dfedata;
        private HeatTransferLibrary htedata;
        private ISimReader results;
        private clsBuildingCheck bldgChecker;
        private IconList<Filter> filterList;
        private IconList<baseControl> ctrlList;
        private SortedElementList<ElementName, ctrlse> sctrleList;
        private SortedElementList<ElementName, AHSystem> ahsList;
        /// <summary>
        /// Concrete zone type, set to Zone in the constructor and replaced by OverrideZoneType once
        /// that method has checked the new type.
        /// </summary>
        private Type zoneType;
        private ZoneList zoneList;
        private IconList<Path> pathList;
        private Type JctType;
        private IconList<Junction> jctList;
        private IconList<Duct> ductList;
        private IconList<SourceSink> cssList;
        private SortedElementList<ElementName, OccupancySchedule> occDaySchedList;
        private IconList<Exposure> pexpList;
        private IconList<Note> noteList;
        private IconList<Mass> massList;
        private IconList<HeatSourceSink> heatList;
        /// <summary>
        /// Ambient zone. It is not placed in ZoneList and carries nr -1. The constructor and
        /// OverrideZoneType both fill it through InitializeAmbient.
        /// </summary>
        private Zone Ambt;
        internal bool renumber;
        internal enumSEdef SEdef;
        internal IconList<baseControl> CurrentSubNodeList;
        private clsSketchArrays sketchArrays;
        public clsConfiguration config;

        

        public event SimDateTimeChangeEventHandler SimDateTimeValueChange;

        public string PrjPath
        {
            get { return cPrjFilePath; }
        }

    
        
        /// <summary>
        /// Stores the level object as given. Nothing here checks it for null.
        /// </summary>
        public void OverrideLevelObject(ILevel newLevelObject)
        {
            LevelObjectToUse = newLevelObject;
        }

        /// <summary>
        /// The handler is removed from the old reader before it is dropped, so that reader can no
        /// longer forward date/time changes to this project. The new reader comes from
        /// newSimReader.CreateNew() rather than newSimReader itself, and the handler is attached to
        /// it. results must be non-null on entry, or the unsubscribe throws.
        /// </summary>
        public void OverrideSimReaderOnject(ISimReader newSimReader)
        {
            SimReaderToUse = newSimReader;
            results.DateTimeValueChange -= OnDateTimeChange;
            results = newSimReader.CreateNew();
            results.DateTimeValueChange += OnDateTimeChange;
        }

      
        /// <summary>
        /// Set to 66 by 58 in the constructor. The sketch arrays and level_copy are sized and
        /// looped by these values.
        /// </summary>
        public short Width { get { return width; } }
        public short Height { get { return height; } }

        public static int Cversion { get { return cversion; } }
        public bool Upgrade { get { return upgrade; } }
        public WTHDAT WeatherSettings { get { return Wthdat; } }
        public WTHDAT WindSettings { get { return Windat; } }
        public CDVFFile CVFfile { get { return CVF; } }
        public CDVFFile DVFfile { get { return DVF; } }



        //this is for save back CTM file
        public clsContamLibrary ContamElements { get { return ctmdata; } }
        public clsScheduleLibrary Schedules { get { return schdata; } }
        public clswinddatarary WindPressureProfiles { get { return winddata; } }
        public clsFlowElementLibrary AirFlowElements { get { return afedata; } }
        public clsFlowElementLibrary ductElements { get { return dfedata; } }
        public HeatTransferLibrary heatTransferElements { get { return htedata; } }
        /// <summary>
        /// The setter replaces the reader as given. It does not move the OnDateTimeChange
        /// subscription the way OverrideSimReaderOnject does.
        /// </summary>
        public ISimReader Results
        {
            get
            {
                return results;
            }
            set
            {
                results = value;
            }
        }


        
        public IconList<Filter> FilterList
        {
            get
            {
                return filterList;
            }
            set
            {
                filterList = value;
            }
        }

        public IconList<baseControl> CtrlList
        {
            get
            {
                return ctrlList;
            }
            set
            {
                ctrlList = value;
            }
        }


        public SortedElementList<ElementName, ctrlse> SctrleList
        {
            get
            {
                return sctrleList;
            }
            set
            {
                sctrleList = value;
            }
        }


        public SortedElementList<ElementName, AHSystem> AhsList
        {
            get
            {
                return ahsList;
            }
            set
            {
                ahsList = value;
            }
        }

        
        /// <summary>
        /// Checks through reflection that the type has a public parameterless constructor and that
        /// an instance of it is a Zone. Either failure throws ArgumentException before any field
        /// changes. The test instance is kept as the new ambient zone, given nr -1 and reset by
        /// InitializeAmbient, so the ambient zone always has the current zone type.
        /// </summary>
        public void OverrideZoneType(Type DerivedZoneType)
        {
            ConstructorInfo ctr = DerivedZoneType.GetConstructor(Type.EmptyTypes);
            if (ctr == null)
            {
                throw new ArgumentException("Developer Bug: The zone type can only be overridden with an type with a parameterless constructor.");
            }
            object newZone = ctr.Invoke(null);
            if(!(newZone is Zone))
            {
                throw new ArgumentException("Developer Bug: The zone type can only be overridden with an type that derives from the Zone class.");
            }
            zoneType = DerivedZoneType;
            Ambt = (Zone)newZone;
            Ambt.nr = -1;
            InitializeAmbient();
        }

        public ZoneList ZoneList
        {
            get
            {
                return zoneList;
            }
            set
            {
                zoneList = value;
            }
        }

        public IconList<Path> PathList
        {
            get
            {
                return pathList;
            }
            set
            {
                pathList = value;
            }
        }

      
        /// <summary>
        /// Runs the same two checks as OverrideZoneType, but only JctType is stored. The test
        /// instance is discarded because no ambient junction exists.
        /// </summary>
        public void OverrideJunctionType(Type DerivedJctType)
        {
            ConstructorInfo ctr = DerivedJctType.GetConstructor(Type.EmptyTypes);
            if (ctr == null)
            {
                throw new ArgumentException("Developer Bug: The junction type can only be overridden with an type with a parameterless constructor.");
            }
            object newJct = ctr.Invoke(null);
            if (!(newJct is Junction))
            {
                throw new ArgumentException("Developer Bug: The junction type can only be overridden with an type that derives from the Junction class.");
            }
            JctType = DerivedJctType;

        }

        public IconList<Junction> JctList
        {
            get
            {
                return jctList;
            }
            set
            {
                jctList = value;
            }
        }

        public IconList<Duct> DuctList
        {
            get
            {
                return ductList;
            }
            set
            {
                ductList = value;
            }
        }

        public IconList<SourceSink> CssList
        {
            get
            {
                return cssList;
            }
            set
            {
                cssList = value;
            }
        }


        public SortedElementList<ElementName, OccupancySchedule> OccDaySchedList
        {
            get
            {
                return occDaySchedList;
            }
            set
            {
                occDaySchedList = value;
            }
        }

        public IconList<Exposure> PexpList
        {
            get
            {
                return pexpList;
            }
            set
            {
                pexpList = value;
            }
        }


        public IconList<Note> NoteList
        {
            get
            {
                return noteList;
            }
            set
            {
                noteList = value;
            }
        }

        public IconList<Mass> MassList
        {
            get
            {
                return massList;
            }
            set
            {
                massList = value;
            }
        }

        public IconList<HeatSourceSink> HeatList
        {
            get
            {
                return heatList;
            }
            set
            {
                heatList = value;
            }
        }

        /// <summary>
        /// Read-only. The ambient zone can be replaced only through OverrideZoneType, which keeps
        /// its type matching zoneType.
        /// </summary>
        public Zone ambt
        {
            get
            {
                return Ambt;
            }
        }

        public clsSketchArrays SketchArrays { get { return sketchArrays; } }

        /// <summary>
        /// Starts true for each new project.
        /// </summary>
        internal bool saveprjf = true;

        /// <summary>
        /// Builds an empty project. It sets the default types, creates empty libraries and element
        /// lists, sets the ambient zone and run-control defaults, and adds a single level. The
        /// building checker and the results subscription are set up last, after every list they
        /// could touch exists.
        /// </summary>
        public clsProject(clsConfiguration Config)
        {
            // The default types come from throwaway instances, so zoneType and JctType are never
            // null before any override.
            zoneType = (new Zone()).GetType();
            JctType = (new Junction()).GetType();
            config = Config;
            width = 66;
            height = 58;
            ctmdata = new clsContamLibrary(clsContamLibrary.lib_type.project);
            schdata = new clsScheduleLibrary();
            winddata = new clswinddatarary();
            afedata = new clsFlowElementLibrary(false);
            dfedata = new clsFlowElementLibrary(true);
            htedata = new HeatTransferLibrary();
            levels = new LevelLinkedList();
            results = new clsSimReader();
            CVF = new CDVFFile(CDVFFile.enumFileType.CVF);
            DVF = new CDVFFile(CDVFFile.enumFileType.DVF);
            filterList = new IconList<Filter>();
            ctrlList = new IconList<baseControl>();
            sctrleList = new SortedElementList<ElementName, ctrlse>();
            ahsList = new SortedElementList<ElementName, AHSystem>();
            zoneList = new ZoneList();
            pathList = new IconList<Path>();
            jctList = new IconList<Junction>();
            ductList = new IconList<Duct>();
            cssList = new IconList<SourceSink>();
            occDaySchedList = new SortedElementList<ElementName, OccupancySchedule>();
            pexpList = new IconList<Exposure>();
            noteList = new IconList<Note>();
            MassList = new IconList<Mass>();
            heatList = new IconList<HeatSourceSink>();
            // These hold the literal text "null", not a null reference, so string operations on
            // them do not throw.
            WTHfile = "null"; CTMfile = "null";
            // The ambient zone is created before InitializeAmbient, which writes into it and would
            // throw on null.
            Ambt = new Zone();
            Ambt.nr = -1;
            InitializeAmbient();
            Wthdat = new WTHDAT();
            Windat = new WTHDAT();
            PLDdat = new PLDDATA();
            PLDdat.WPCfile = "null"; PLDdat.EWCfile = "null";
            PLDdat.WPCdesc = "WPC description";
            PLDdat.epsSpcs = PLDdat.epsPath = 0.01F;
            PLDdat.dStart = PLDdat.dEnd = 1;
            Locdat = new LOCDAT();
            RunControlData = new RCDAT();
            // A sixteen-slot array is allocated up front, so code that indexes extra does not meet
            // a null array.
            RunControlData.extra = new int[16];
            RunControlData.date_st = 1;
            RunControlData.time_st = 0;
            RunControlData.date_0 = 1;
            RunControlData.time_0 = 0;
            RunControlData.date_1 = 1;
            // With date_0 and date_1 both 1, the default run starts at time 0 and ends at time
            // 86400 on the same date, stepping by 300.
            RunControlData.time_1 = 86400;
            RunControlData.time_step = 300;
            RunControlData.time_list = 3600;
            RunControlData.time_scrn = 3600;
            RunControlData.restart = 0;
            RunControlData.rstdate = 1;
            RunControlData.rsttime = 0;
            // nrvals is kept equal to the length of rvals, which is 2 here.
            RunControlData.nrvals = 2;
            RunControlData.rvals = new float[2];
            RunControlData.rvals[0] = 1.2041F;
            RunControlData.rvals[1] = 9.8055F;
            // Every project starts with exactly one level, named "<1>", holding the values 0.0 and
            // 3.0.
            levels.AddToBottomOfBuilding(new clsLevel(1, "<1>", 0.0F, 3.0F, 0, 0));
            // The checker receives this project after all lists and libraries are in place.
            bldgChecker = new clsBuildingCheck(this);
            results.DateTimeValueChange += OnDateTimeChange;

            PressureUnits = 0;
            TemperatureUnits = 2;
            DensityUnits = 0;
        }

        /// <summary>
        /// Resets the ambient zone to fixed defaults: zero volume and pressure, zero extents, no
        /// level reference (pld null) and the name "ambt". nr is not touched, so callers set it to
        /// -1 themselves.
        /// </summary>
        private void InitializeAmbient()
        {
            Ambt.flags = 0;
            Ambt.Vol = 0.0F;
            Ambt.T0 = 273.15F;
            Ambt.P0 = 0.0F;
            Ambt.pld = null;
            Ambt.X1 = Ambt.Y1 = Ambt.H1 = 0.0F;
            Ambt.X2 = Ambt.Y2 = Ambt.H2 = 0.0F;
            Ambt.celldx = 0.1F;
            Ambt.axialD = 0.0F;
            Ambt.cdaxis = 0;
            Ambt.color = 40;
            Ambt.age = 0.0F;
            Ambt.afn_nr = 0;
            Ambt.Name = "ambt";
        }

        /// <summary>
        /// Creates a fresh set of sketch arrays sized from the current width and height. Calling it
        /// again discards the previous arrays and their current level.
        /// </summary>
        public void UseSkecthArrays(bool UseSubLevel)
        {
            sketchArrays = new clsSketchArrays(this, width, height, UseSubLevel);
        }



   


        /// <summary>
        /// Reads sketchArrays.CurrentLevel, so UseSkecthArrays must have been called first or this
        /// throws NullReferenceException. The same holds for Levels_CurrentLevelName.
        /// </summary>
        public int Levels_CurrentLevelNumber
        {
            get { return levels.GetLevelNumber(sketchArrays.CurrentLevel); }
        }

        internal HeatTransferLibrary Htedata
        {
            get
            {
                return htedata;
            }
            set
            {
                htedata = value;
            }
        }

        public string Levels_CurrentLevelName()
        {
            return sketchArrays.CurrentLevel.Name;
        }


        /// <summary>
        /// Copies every element drawn on level plc into new elements placed on the sketch's current
        /// level arrays. Each cell's Paths entry is an index into an element list. The matching
        /// element is cloned, added to its list, and the index returned by Add replaces the old one
        /// in Paths. When every cell is done, walls, zones, ducts and links are rebuilt from the
        /// arrays.
        /// </summary>
        private void level_copy(ILevel plc)
        {
            Zone zone;
            Path path;
            SourceSink source;
            Note note;
            Junction junction;
            Duct duct;
            Duct oldDuct;
            int row;
            int col;
            int icon = 0;
            int symbol = 0;
            // Loads plc's icons into the sketch arrays. Only this level is read, not all levels.
            sketchArrays.icons_read(plc, AllLevels: false);
            // The first and last rows are skipped, and every column is visited.
            for (row = 1; row < height - 1; row++)
            {
                for (col = 0; col < width; col++)
                {
                    // Links and controls are cleared rather than copied, so the copied level
                    // starts with no control links.
                    if (sketchArrays.Links[row, col] != 0)
                    {
                        sketchArrays.Links[row, col] = 0;
                        sketchArrays.Ctrls[row, col] = 0;
                    }
                    // Cells without a positive element index have nothing to clone in either the
                    // sketch or duct layer, so they are skipped.
                    if (sketchArrays.Paths[row, col] <= 0)
                    {
                        continue;
                    }
                    if (sketchArrays.Sketch[row, col] != 0)
                    {
                        icon = sketchArrays.Sketch[row, col];
                        symbol = sketchArrays.Symbols[icon];
                        // Symbols holds bit flags per icon. Icons with bit 0x40 set are cloned
                        // from PathList, except the AHS icon, which is removed from the copy
                        // instead.
                        if ((symbol & 0x40) != 0)
                        {
                            if (icon == clsIcon.S_AHS)
                            {
                                sketchArrays.Paths[row, col] = (sketchArrays.Sketch[row, col] = 0);
                                continue;
                            }
                            // The path's filter is cloned as well and added to filterList, so the
                            // two paths do not share one Filter object. The copy's ld is set to
                            // plc.
                            path = (Path)PathList[sketchArrays.Paths[row, col]].Copy();
                            if (path.fltr != null)
                            {
                                Filter filterCopy = this.filterList[path.fltr.nr].Copy();
                                this.filterList.Add(filterCopy);
                                path.fltr = filterCopy;
                            }
                            path.ld = plc;
                            sketchArrays.Paths[row, col] = PathList.Add(path);
                        }
                        else if ((symbol & 0x80) != 0)
                        {
                            // Icons with bit 0x80 set are cloned from CssList, with no filter
                            // handling.
                            source = CssList[sketchArrays.Paths[row, col]].Copy();
                            sketchArrays.Paths[row, col] = CssList.Add(source);
                        }
                        else if (icon == clsIcon.ZONE_ST)
                        {
                            // Standard zones are looked up through the Zones array, not Paths. The
                            // clone's pld is set to plc.
                            zone = ZoneList[sketchArrays.Zones[row, col]].Copy();
                            zone.pld = plc;
                            sketchArrays.Paths[row, col] = ZoneList.Add(zone);
                        }
                        else if (icon == clsIcon.ZONE_PH || icon == clsIcon.ZONE_AM)
                        {
                            // For ZONE_PH and ZONE_AM icons no zone is cloned. Paths and Zones
                            // both take the zone number already stored in SLZones for this cell.
                            sketchArrays.Paths[row, col] = (sketchArrays.Zones[row, col] = sketchArrays.SLZones[row, col]);
                        }
                        else if (icon == clsIcon.PEXP)
                        {
                            // PEXP icons are dropped from the copy, as AHS icons are.
                            sketchArrays.Paths[row, col] = (sketchArrays.Sketch[row, col] = 0);
                        }
                        else if (icon == clsIcon.NOTE)
                        {
                            note = NoteList[sketchArrays.Paths[row, col]].Copy();
                            sketchArrays.Paths[row, col] = NoteList.Add(note);
                        }
                        else
                        {
                            // Unknown sketch icons are reported through MessagePasser and the loop
                            // goes on to the duct layer of the same cell.
                            MessagePasser.RaiseError(2, "Unrecognized icon: " + icon.ToString());
                        }
                    }
                    // The duct layer is independent of the sketch layer. A cell can hold both an
                    // element icon and a duct or junction icon.
                    if (sketchArrays.Ducts[row, col] == 0)
                    {
                        continue;
                    }
                    icon = sketchArrays.Ducts[row, col];
                    // Icons with bit 0x400 set are junctions, and the cell's junction is cloned
                    // from JctList.
                    if ((sketchArrays.Symbols[icon] & 0x400) != 0)
                    {
                        junction = JctList[sketchArrays.Paths[row, col]].Copy();
                        if (junction.dd != null)
                        {
                            // A junction whose dd is set is copied only when the SLDucts icon is
                            // IOJ_CA, JCT_CA or JCT_CAB. In that case its dd duct and its filter
                            // are cloned too. For any other icon the cell's index is set to 0, so
                            // the junction is not copied.
                            icon = sketchArrays.SLDucts[row, col];
                            if (icon == clsIcon.IOJ_CA || icon == clsIcon.JCT_CA || icon == clsIcon.JCT_CAB)
                            {
                                oldDuct = junction.dd;
                                duct = this.DuctList[oldDuct.nr].Copy();
                                this.DuctList.Add(duct);
                                junction.dd = this.DuctList[duct.nr];
                                if (junction.fltr != null)
                                {
                                    Filter filterCopy = this.filterList[junction.fltr.nr].Copy();
                                    junction.fltr = filterCopy;
                                    this.filterList.Add(filterCopy);
                                }
                                sketchArrays.Paths[row, col] = JctList.Add(junction);
                            }
                            else
                            {
                                sketchArrays.Paths[row, col] = 0;
                            }
                            continue;
                        }
                        // A junction with no dd keeps only its filter duplication before it is
                        // added to JctList.
                        if (junction.fltr != null)
                        {
                            Filter filterCopy = this.filterList[junction.fltr.nr].Copy();
                            junction.fltr = filterCopy;
                            this.filterList.Add(filterCopy);
                        }
                        sketchArrays.Paths[row, col] = JctList.Add(junction);
                    }
                    else if ((sketchArrays.Symbols[icon] & 0x200) != 0)
                    {
                        // Icons with bit 0x200 set are ducts. The duct and its filter are cloned,
                        // so the copy owns its own Filter.
                        duct = DuctList[sketchArrays.Paths[row, col]].Copy();
                        if (duct.fltr != null)
                        {
                            Filter filterCopy = this.filterList[duct.fltr.nr].Copy();
                            duct.fltr = filterCopy;
                            this.filterList.Add(filterCopy);
                        }
                        sketchArrays.Paths[row, col] = DuctList.Add(duct);
                    }
                    else if (icon < clsIcon.DCT_EW || icon > clsIcon.DCT_X)
                    {
                        // Icons from DCT_EW to DCT_X without either flag pass silently. Any other
                        // icon is reported as unrecognized.
                        MessagePasser.RaiseError(2, "Unrecognized icon: " + icon.ToString());
                    }
                }
            }
            // The rebuild runs in this order, after every index in the arrays points at a cloned
            // element.
            sketchArrays.walls_set(ShowAll: false);
            sketchArrays.zones_set(AllLevels: false, Plot: true);
            sketchArrays.ducts_set(AllLevels: false);
            sketchArrays.links_set(AllLevels: false);
        }

        #region WeatherDataAndTimesteps

        /// <summary>
        /// Forwards a results reader's date/time change unchanged to this project's subscribers.
        /// The null check stops the call from throwing when nobody is subscribed.
        /// </summary>
        private void OnDateTimeChange(short Date, int Time_index, string BeginningOfDay, string EndOfDay, int NumberOfTimeSteps, bool EndOfSim)
        {
            if (SimDateTimeValueChange != null)
            {
                SimDateTimeValueChange(Date, Time_index, BeginningOfDay, EndOfDay, NumberOfTimeSteps, EndOfSim);
            }
        }

        #endregion

        /// <summary>
        /// Brings a zone's initial concentration list in line with the contaminant library in three
        /// passes: it drops stale entries, adds missing ones, then reorders. Afterwards non-trace
        /// species come first, sorted by descending concentration, and trace species follow in
        /// species-number order.
        /// </summary>
        private void UpdateInitialZoneConcentrations(Zone zone)
        {
            int index, inner, traceSlot, nonTraceCount;
            InitialConcentration initialConcentration;
            ISpecies species;
            bool found = false;
            index = 0;
            // First pass removes entries whose species name is no longer in the library or whose
            // species is not simulated. index advances only when nothing is removed, so no entry
            // is skipped.
            while (index < zone.CC0.Count)
            {
                initialConcentration = zone.CC0[index];
                species = ctmdata.GetSpeciesByName(initialConcentration.spcs.Name);
                if (species == null)
                {
                    zone.CC0.RemoveAt(index);
                    continue;
                }
                else if (!species.Simulated)
                {
                    zone.CC0.RemoveAt(index);
                    continue;
                }
                index++;
            }
            index = 0;
            // Second pass adds an entry at the species' default concentration for each simulated
            // library species with no entry yet.
            while (index < ctmdata.nCtms)
            {
                species = ctmdata.getCtmByIndex(index);
                found = false;
                inner = 0;
                while (inner < zone.CC0.Count)
                {
                    initialConcentration = zone.CC0[inner];
                    if (initialConcentration.spcs.Name == species.Name)
                    {
                        found = true;
                    }
                    inner++;
                }
                if (!found && species.Simulated)
                {
                    initialConcentration = new InitialConcentration(species);
                    initialConcentration.Conc = species.DefaultConcentration;
                    zone.CC0.Add(initialConcentration);
                }
                index++;
            }
            nonTraceCount = 0;
            // Trace species are written from this slot onward, which leaves the first
            // NumberOfNonTraceContaminants slots for non-trace species.
            traceSlot = ctmdata.NumberOfNonTraceContaminants;
            InitialConcentration[] ordered = new InitialConcentration[ctmdata.nCtms];
            for (index = 1; index <= ctmdata.SpeciesList.Count; index++)
            {
                species = ctmdata.GetSpeciesByNumber(index);
                initialConcentration = null;
                for (inner = 0; inner < zone.CC0.Count; inner++)
                {
                    initialConcentration = zone.CC0[inner];
                    if (initialConcentration.spcs.Name == species.Name)
                    {
                        break;
                    }
                }
                // The lookup above finds the species' entry by name. Species that are not
                // simulated are skipped and get no slot.
                if (!species.Simulated)
                {
                    continue;
                }
                if (species.NonTrace)
                {
                    // Insertion sort, largest first. Entries smaller than the new one shift down a
                    // slot. With non-trace concentrations 2, 5, 3 in species order, the array goes
                    // [2], then [5,2], then [5,3,2]. A tie keeps the earlier species first because
                    // the test is strict.
                    for (inner = nonTraceCount; inner > 0; inner--)
                    {
                        if (initialConcentration.Conc > ordered[inner - 1].Conc)
                        {
                            ordered[inner] = ordered[inner - 1];
                            continue;
                        }
                        break;
                    }
                    ordered[inner] = initialConcentration;
                    nonTraceCount++;
                }
                else
                {
                    // Trace species keep library order. They are placed after the non-trace block
                    // whatever their concentration.
                    ordered[traceSlot++] = initialConcentration;
                }
            }
            // The list is replaced by one built from the array of nCtms slots, so its length
            // equals nCtms.
            zone.CC0 = new List<InitialConcentration>(ordered);
        }

        /// <summary>
        /// Follows the same three passes as UpdateInitialZoneConcentrations, applied to a
        /// junction's CC0: drop stale or non-simulated species, add missing simulated ones at their
        /// default concentration, then put non-trace species first in descending concentration and
        /// trace species after them in species-number order.
        /// </summary>
        private void UpdateInitialJctConcentrations(Junction jct)
        {
            int index, inner, traceSlot, nonTraceCount;
            InitialConcentration initialConcentration;
            ISpecies species;
            bool found = false;
            index = 0;
            while (index < jct.CC0.Count)
            {
                initialConcentration = jct.CC0[index];
                species = ctmdata.GetSpeciesByName(initialConcentration.spcs.Name);
                if (species == null)
                {
                    jct.CC0.RemoveAt(index);
                    continue;
                }
                else if (!species.Simulated)
                {
                    jct.CC0.RemoveAt(index);
                    continue;
                }
                index++;
            }
            index = 0;
            while (index < ctmdata.nCtms)
            {
                species = ctmdata.getCtmByIndex(index);
                found = false;
                inner = 0;
                while (inner < jct.CC0.Count)
                {
                    initialConcentration = jct.CC0[inner];
                    if (initialConcentration.spcs.Name == species.Name)
                    {
                        found = true;
                    }
                    inner++;
                }
                if (!found && species.Simulated)
                {
                    initialConcentration = new InitialConcentration(species);
                    initialConcentration.Conc = species.DefaultConcentration;
                    jct.CC0.Add(initialConcentration);
                }
                index++;
            }
            nonTraceCount = 0;
            traceSlot = ctmdata.NumberOfNonTraceContaminants;
            InitialConcentration[] ordered = new InitialConcentration[ctmdata.nCtms];
            for (index = 1; index <= ctmdata.SpeciesList.Count; index++)
            {
                species = ctmdata.GetSpeciesByNumber(index);
                initialConcentration = null;
                for (inner = 0; inner < jct.CC0.Count; inner++)
                {
                    initialConcentration = jct.CC0[inner];
                    if (initialConcentration.spcs.Name == species.Name)
                    {
                        break;
                    }
                }
                if (!species.Simulated)
                {
                    continue;
                }
                if (species.NonTrace)
                {
                    for (inner = nonTraceCount; inner > 0; inner--)
                    {
                        if (initialConcentration.Conc > ordered[inner - 1].Conc)
                        {
                            ordered[inner] = ordered[inner - 1];
                            continue;
                        }
                        break;
                    }
                    ordered[inner] = initialConcentration;
                    nonTraceCount++;
                }
                else
                {
                    ordered[traceSlot++] = initialConcentration;
                }
            }
            jct.CC0 = new List<InitialConcentration>(ordered);
        }

        /// <summary>
        /// Makes a filter's loadings match its filter element. A simple element gets a single
        /// loading for that element. A super element gets one loading per sub-element, in
        /// SubElements order.
        /// </summary>
        private void UpdateFilterLoadings(Filter flt)
        {
            FilterLoadings loading;
            bool found = false;
            List<FilterLoadings> orderedLoadings = new List<FilterLoadings>();
            if (flt.filterElement.FilterType != nsElements.nsFilterElements.TypedFilterElement.FilterElementType.Super_Element)
            {
                // Only the first loading is compared. If it belongs to a different element, all
                // loadings are replaced with one new loading for the current element.
                if (flt.filterLoadings[0].filterElement != flt.filterElement)
                {
                    flt.filterLoadings.Clear();
                    loading = new FilterLoadings(flt.filterElement);
                    flt.filterLoadings.Add(loading);
                }
            }
            else
            {
                nsElements.nsFilterElements.SuperFilterElement superFilterElement = (nsElements.nsFilterElements.SuperFilterElement)flt.filterElement;
                // Loadings whose element is no longer a sub-element are removed. i is stepped back
                // after each removal so the entry that moves into slot i is still checked.
                for (int i = 0; i < flt.filterLoadings.Count; i++)
                {
                    loading = flt.filterLoadings[i];
                    if (!superFilterElement.SubElements.Contains(loading.filterElement))
                    {
                        flt.filterLoadings.RemoveAt(i);
                        i--;
                    }
                }
            }
            // Sub-elements are matched to loadings by name. A sub-element with no loading of the
            // same name gets a new one.
            if (flt.filterElement.FilterType == nsElements.nsFilterElements.TypedFilterElement.FilterElementType.Super_Element)
            {
                nsElements.nsFilterElements.SuperFilterElement superFilterElement = (nsElements.nsFilterElements.SuperFilterElement)flt.filterElement;
                int j = 0;
                while (j < superFilterElement.SubElements.Count)
                {
                    nsElements.nsFilterElements.TypedFilterElement typedFilterElement = superFilterElement.SubElements[j];
                    found = false;
                    for (int i = 0; i < flt.filterLoadings.Count; i++)
                    {
                        loading = flt.filterLoadings[i];
                        if (loading.filterElement.Name == typedFilterElement.Name)
                        {
                            found = true;
                        }
                    }
                    if (!found)
                    {
                        loading = new FilterLoadings(typedFilterElement);
                        flt.filterLoadings.Add(loading);
                    }
                    j++;
                }
            }
            // With more than one loading the list is rebuilt in SubElements order, so loading
            // order follows the sub-element order. For example, sub-elements A, B with loadings B,
            // A become A, B.
            if (flt.filterLoadings.Count > 1)
            {
                nsElements.nsFilterElements.SuperFilterElement superFilterElement = (nsElements.nsFilterElements.SuperFilterElement)flt.filterElement;
                int j = 0;
                while (j < superFilterElement.SubElements.Count)
                {
                    nsElements.nsFilterElements.TypedFilterElement typedFilterElement = superFilterElement.SubElements[j];
                    loading = null;
                    for (int i = 0; i < flt.filterLoadings.Count; i++)
                    {
                        loading = flt.filterLoadings[i];
                        if (loading.filterElement.Name == typedFilterElement.Name)
                        {
                            break;
                        }
                    }
                    orderedLoadings.Add(loading);
                    j++;
                }
                flt.filterLoadings = orderedLoadings;
            }
        }

        /// <summary>
        /// Returns the text before the first "!", with surrounding white space trimmed. For "
        /// data.wth!x " it returns "data.wth". A name with no "!" is only trimmed, and a null
        /// filename throws NullReferenceException.
        /// </summary>
        public static string FileNameFix(string filename)
        {
            // The search runs from index 0 over the whole length and returns -1 when there is no
            // "!", which includes the empty string.
            int bangIndex = filename.IndexOf("!", 0, filename.Length);
            return (bangIndex < 0 ? filename : filename.Substring(0, bangIndex)).Trim();
        }
    }
}
