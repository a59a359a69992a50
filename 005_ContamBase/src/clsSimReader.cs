using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Parent = ContamBase.nsIcons;
using ContamBase.nsTime;
using ContamBase.nsDate;

namespace ContamBase
{

    public class clsSimReader : ISimReader
    {
        //Nov. 2021 Created to read sim files for CoBRA grids. Can also be used to read other sim files.
        protected clsProject prj;
        string SimFileName;
        int _PathData;
        int _ZoneFlowData;
        int _ZoneMassData;
        protected int tsres; //timestep resolution, sec
        int version; //version number
        protected short dtres0;//first day
        protected int tmres0; //first time
        protected short dtres1;//last day
        protected int tmres1; //last time

        //***offsets are -1, so that there does not have to be -1 during the offset calculations for positioning
        long _size_wsd; //size of wsd
        long _size_fsd; //size of fsd
        long _size_zsd; //size of zsd
        long _size_csd; //size of csd
        long _size_res; //size of the result block for each time step
        long _size_day; //size of the result block for each sim day
        long _ofst_res; //beginning of the result block
        long _ofst_day; //day offset
        long _ofst_fsd; //offset of the link (path) flow data (fsd)
        long _ofst_zsd; //offset of zone flow data (zsd)
        long _ofst_csd; //offset of contaminant data (csd)

        protected short date;     //actual day (1-365)
        int _nstep_res; //number of time steps per day
        protected int nstep;     //total timesteps for date
        protected int time_index; //current time step

        int _nctm;  //number of contaminants in simulation
        int _nzone; //number of zones in simulation
        int _nafnd; //number of airflow nodes in calculation
        int _nccnd;//number of contaminant nodes
        int _nafpt; //number of airflow paths
        int _njct; //number of junctions (a type of airflow node) in simulation
        int _ndct; //number of ducts (a type of airflow path) in simulation
        int _npath;  //number of paths (a type of airflow path) in simulation

        FileStream SimStream;
        BinaryReader SimReader;

        List<LinkNode> myLinks;
        List<AFNode> myFlowNodes;
        List<AFNode> myMassNodes;

        //***1D stuff***
        long _nstep_res_1D; //number of time steps per day
        long _size_res_1D; //size of the result block for each time step
        long _size_day_1D; //size of the result block for each sim day
        int _time_list_1D;
        int _dayofy_1D;
        int _sim_time_1D; //time, in seconds, of the start of the simulation
        int Date_end_1D; //date of end of simulation
        int _time_end_1D;
        int _urzf_flag_1D;
        int _urzm_flag_1D;
        int _urz1_flag_1D;
        int _nctm_1D;
        int _nzone_1D;
        int _nZ1D_1D;
        int _nC1D_1D;
        int[] c1DZoneNumbers;
        //***end 1D stuff***

        #region members and constructors

        public event clsProject.SimDateTimeChangeEventHandler DateTimeValueChange;

        public clsSimReader()//empty constructor
        {
            date = 1;
        }

        public virtual ISimReader CreateNew()
        {
            return new clsSimReader();
        }
        #endregion members and constructors

        #region Simulation Info and Values

        ///<summary>
        ///time step resolution (sec)
        ///</summary>
        public int TimeStep
        {
            get { return tsres; }
        }

        /// <summary>
        /// Version of the sim files
        /// </summary>
        public int Version
        {
            get { return this.version; }
        }

        /// <summary>
        /// Julian start date of the simulation.
        /// </summary>
        public Int16 StartDate
        {
            get { return this.dtres0; }
        }

        /// <summary>
        /// Intial time of simulation.
        /// </summary>
        public int StartTime
        {
            get { return this.tmres0; }
        }

        /// <summary>
        /// Julian end date of the simulation.
        /// </summary>
        public Int16 EndDate
        {
            get { return this.dtres1; }
        }

        /// <summary>
        /// Final time of simulation.
        /// </summary>
        public int EndTime
        {
            get { return this.tmres1; }
        }

        /// <summary>
        /// Get the current day index. This is the number in the year for FIRST part of the simulation. CANNOT be used to access days if simulation goes over New Year's day hence no set.
        /// Use date to access days.
        /// </summary>
        public short DateIndex
        {
            get { return date; }
        }

        /// <summary>
        /// Gets the index of the current time in seconds. example: 00:05:00 would be 5, maximum is always (number of possible time steps for the day - 1). increments of 1
        /// </summary>
        public int TimeIndex
        {
            get { return time_index; }
        }

        /// <summary>
        /// Get current time as a string in hh:mm:ss format.
        /// </summary>
        public string currentTimeString
        {
            get
            {
                int t = TimeIndex * tsres;
                if (date == this.dtres0)
                {
                    t += tmres0;
                }
                return TimeUtilities.IntTimeToStringTime(t);
            }
        }

        /// <summary>
        /// The current time as an integer. This is in seconds with 86400 being the maximum (getting to 86400 would mean the day is incremented by one, and the time would revert to 00:00:00).
        /// </summary>
        public int currentTime
        {
            get
            {
                int t = TimeIndex * tsres;
                if (date == this.dtres0)
                {
                    t += tmres0;
                }
                return t;
            }
        }
        #endregion Sim Info and Values

        #region Nodes ,Links, and Info
        /// <summary>
        /// Number of contaminants.
        /// </summary>
        protected int NumberOfContams
        {
            get { return _nctm; }
        }

        /// <summary>
        /// Number of zones/rooms.
        /// </summary>
        public int nzone
        {
            get { return _nzone; }
        }

        /// <summary>
        /// Number of junctions
        /// </summary>
        public int njct
        {
            get { return _njct; }
        }

        /// <summary>
        /// Number of ducts
        /// </summary>
        public int ndct
        {
            get { return _ndct; }
        }

        /// <summary>
        /// Number of paths (distinct from ducts).
        /// </summary>
        public int npath
        {
            get { return _npath; }
        }

        /// <summary>
        /// List of the Links (Ducts Junctions Paths) in the contamination model.
        /// </summary>
        public ReadOnlyCollection<LinkNode> Links
        {
            get { return new ReadOnlyCollection<LinkNode>(myLinks); }
        }

        /// <summary>
        /// List of the Nodes with flow results (zones) in the contamination model.
        /// </summary>
        public ReadOnlyCollection<AFNode> FlowNodes
        {
            get { return new ReadOnlyCollection<AFNode>(myFlowNodes); }
        }

        /// <summary>
        /// List of the Nodes with concentration results (rooms and junctions) in the contamination model. 
        /// </summary>
        public ReadOnlyCollection<AFNode> MassNodes
        {
            get { return new ReadOnlyCollection<AFNode>(myMassNodes); }
        }

        //returns 365 if input dates are equal
        protected int OverallDeltaDays
        {
            get
            {
                if (dtres1 < dtres0)
                {
                    return (365 - dtres0 + dtres1 + 1);
                }
                else
                {
                    return (dtres1 - dtres0 + 1);
                }
            }
        }

        #endregion Nodes ,Links, and Info

        #region Time and Date Control and Info
        /// <summary>
        /// Moves current time forward by one time step. Returns false if this cannot be done.
        /// </summary>
        /// <returns></returns>
        public bool NextTimeStep()
        {
            return SetTimeIndex(this.time_index + 1);
        }

        /// <summary>
        /// Moves the current time back by one time step. Returns false if this cannot be done.
        /// </summary>
        /// <returns></returns>
        public bool PreviousTimeStep()
        {
            return SetTimeIndex(this.time_index - 1);
        }

        ///<summary>
        ///indicates if the current day and time within the day are the last ones in the simulation
        /// </summary>
        public bool EndOfSim()
        {
            return (this.currentTime == this.tmres1) && (this.DateIndex == this.dtres1);
        }

        ///<summary>
        ///returns beginning of day as a time, either 00:00:00 or the initial time of the simulation
        /// </summary>
        public string BeginningOfDayString()
        {
            if (DateIndex == dtres0)
            {
                return (TimeUtilities.IntTimeToStringTime(tmres0));
            }
            else
            {
                return ("00:00:00");
            }
        }

        ///<summary>
        ///returns end of day as a time, either the final time of the simulation or 24:00:00
        /// </summary>
        public string EndOfDayString()
        {
            if (DateIndex == this.dtres1)
            {
                return (TimeUtilities.IntTimeToStringTime(tmres1));
            }
            else
            {
                return ("24:00:00");
            }
        }
        #endregion Time and Date Control and Info

        #region Selecting and opening project
        ///<summary>
        ///returns true if the simulation is open
        /// </summary>
        public bool SimOpen(string Filename, clsProject project)
        {
            this.prj = project;
            this.SimFileName = Filename;

            try
            {
                this.SimStream = new FileStream(Filename, FileMode.Open, FileAccess.Read);
                this.SimReader = new BinaryReader(SimStream);
            }
            catch
            {
                clsProject.MessagePasser.RaiseError(2, "Unable to open the sim file.");
                return false;
            }

            //test for no data avavilable
            if (SimReader.BaseStream.Position >= SimReader.BaseStream.Length)
            {
                clsProject.MessagePasser.RaiseError(1, "There is no sim file present for this project. Make sure it is in the same directory as the project file");
                SimFileName = "";
                return false;
            }

            //read header value and set data
            {
                this.version = SimReader.ReadInt32();
                this._nzone = SimReader.ReadInt32();
                this._npath = SimReader.ReadInt32();
                this._nctm = SimReader.ReadInt32();
                this._njct = SimReader.ReadInt32();
                this._ndct = SimReader.ReadInt32();

                this.tsres = SimReader.ReadInt32();
                this.dtres0 = (Int16)SimReader.ReadInt32();
                this.tmres0 = SimReader.ReadInt32();
                this.dtres1 = (Int16)SimReader.ReadInt32();
                this.tmres1 = SimReader.ReadInt32();

                this._PathData = SimReader.ReadInt32();
                this._ZoneFlowData = SimReader.ReadInt32();
                this._ZoneMassData = SimReader.ReadInt32();

                this._nafnd = SimReader.ReadInt32();
                this._nccnd = SimReader.ReadInt32();
                this._nafpt = SimReader.ReadInt32();
            }

            //check that project matches htxr info            
            if ((_nzone != project.ZoneList.Count) || (_npath != project.PathList.Count) || (_nctm != project.ContamElements.nCtms) || (_njct != project.JctList.Count) || (_ndct != project.DuctList.Count))
            {
                clsProject.MessagePasser.RaiseError(2, "The number of elements in this sim file do not match the project file so this sim file cannot be used.");
                SimReader.Close();
                SimFileName = "";
                return false;
            }

            //read x-reference table
            if (readxreftable(SimReader))
            {
                clsProject.MessagePasser.RaiseError(2, "Could not read/process the sim file. Rerun the simulation.");
                SimReader.Close();
                SimFileName = "";
                return false;
            }

            // wrksp.f line 3028
            this._nstep_res = 1 + (86400 / this.tsres); // number of time steps per day

            // *** Intialize file offsets for accessing results file(s)  ***

            // wrksp.f line 3053, seek(prf.wfd)size_prf? line 3054
            this._ofst_res = SimReader.BaseStream.Position + 1; // offset to beginning of results block in results file


            // wrksp.f line 3064
            this._size_wsd = 8 + ((_nctm + 4) * 4); // remember 4 byte fortran

            if (this._PathData == 1)
            {
                this._size_fsd = 16;
            }
            else
            {
                this._size_fsd = 0;
            }

            if (this._ZoneFlowData == 1)
            {
                this._size_zsd = 16;
            }
            else
            {
                this._size_zsd = 0; // set to zero when ! _ZoneFlowData
            }

            if (this._ZoneMassData == 1)
            {
                this._size_csd = 4 + (_nctm * 4);
            }
            else
            {
                this._size_csd = 0; // set to zero when ! _ZoneMassData
            }

            // wrksp.f line 3064
            this._size_res = this._size_wsd + (_nafpt * _size_fsd) + ((_nafnd - 1) * _size_zsd) + ((_nccnd - 1) * _size_csd);

            // wrksp.f line 3070, seek(prf.wfd)size_prf+size_res*day_ofst
            this._size_day = this._size_res * (_nstep_res + 1); // size of block for sim day (adds an extra time step to get positioning correct)

            // *** zone specific offsets ***

            // natm: wsd is 44 have to get from sizze f (36) +wsd (8)
            this._ofst_fsd = this._size_wsd - this._size_fsd; // offset of fsd within wsd       
            this._ofst_zsd = this._size_wsd + (this._nafpt * this._size_fsd) - this._size_zsd;//offset of zsd within wsd

            // *** contaminant specific offsets ***

            this._ofst_csd = this._size_wsd + (this._nafpt * this._size_fsd) + ((this._nafnd - 1) * this._size_zsd) - this._size_csd; // offset of csd within wsd

            date = this.dtres0;
            this.nstep = set_day_ofst(); // set number of time steps

            time_index = 0;

            return true;
        }//end SimOpen

        ///<summary>
        ///closes the simulation file
        /// </summary>
        public void SimClose()
        {
            SimFileName = "";
            _ZoneFlowData = 0;
            _ZoneMassData = 0;

            if (SimReader != null)
            {
                SimReader.Close();
            }
            SimReader = null;
            SimStream = null;
        }//end SimClose

        #endregion Selecting and opening project

        #region Retreive Sim Info        
        ///<summary>
        ///allows one to know if zone flow rate data is available
        /// </summary>
        public bool ZoneFlowDataAvailable
        {
            get { return (_ZoneFlowData == 1); }
        }


        ///<summary>
        ///allows one to know if concentration data is available
        /// </summary>
        public bool ZoneMassDataAvailable
        {
            get { return (_ZoneMassData == 1); }
        }


        //allows one to know if path flow rate data is available
        public bool LinkDataAvailable
        {
            get { return (_PathData == 1); }
        }

        //gets all node data
        public void ReadAllCurrentNodeConditions()
        {
            if (SimReader == null)
                throw new Exception("Sim File is not open.");

            if (string.IsNullOrEmpty(SimFileName))
                return; // there is no simulation

            long ZDataOffset;
            //***We got the idea for these comments from the RESRD code***
            // *** calculate file offset from beginning of file  ***
            // *** subtract cdat.socsize so seek(cdat.soc) points to first bit of data  ***
            // *** read record  ***

            //!zone data
            ZDataOffset = this._ofst_res + this._ofst_day + (this._size_res * TimeIndex) + this._ofst_zsd + this._size_zsd;
            SimReader.BaseStream.Seek(ZDataOffset - 1, SeekOrigin.Begin);
            if (SimReader.BaseStream.Position >= SimReader.BaseStream.Length) return;

            for (int x = 1; x <= this._nzone; x++)
            {
                Parent.Zone tmpZone = prj.ZoneList[x];

                SimReader.ReadInt32(); // index
                if (SimReader.BaseStream.Position >= SimReader.BaseStream.Length)
                    return;

                tmpZone.TemperatureResult = SimReader.ReadSingle();
                tmpZone.PressureResult = SimReader.ReadSingle();
                tmpZone.DensityResult = SimReader.ReadSingle();
            }

            //!junction data
            for (int x = 1; x <= this._njct; x++)
            {
                Parent.Junction tmpJct = prj.JctList[x];
                SimReader.ReadInt32(); // index
                if (SimReader.BaseStream.Position >= SimReader.BaseStream.Length)
                    return;

                tmpJct.TemperatureResult = SimReader.ReadSingle();
                tmpJct.PressureResult = SimReader.ReadSingle();
                tmpJct.DensityResult = SimReader.ReadSingle();
            }
        }

        /// <summary>
        /// read all current link flow values
        /// </summary>
        public void ReadAllCurrentLinkFlows()
        {
            if (SimReader == null)
                throw new Exception("Sim File is not open.");
            if (string.IsNullOrEmpty(SimFileName))
                return; // there is no simulation

            long FDataOffset;

            FDataOffset = this._ofst_res + this._ofst_day + (this._size_res * time_index) + this._ofst_fsd + this._size_fsd;
            SimReader.BaseStream.Seek(FDataOffset - 1, SeekOrigin.Begin);
            if (SimReader.BaseStream.Position >= SimReader.BaseStream.Length)
                return;

            for (int x = 0; x < myLinks.Count; x++)
            {
                LinkNode tmpLink = myLinks[x];

                switch (tmpLink.Type)
                {
                    case linkType.path:
                        Parent.Path tmpPath = prj.PathList[tmpLink.Number];
                        if (SimReader.ReadInt32() != (x + 1))
                            throw new Exception("Wrong Path Number");
                        tmpPath.PressureDiffResult = SimReader.ReadSingle();
                        tmpPath.Flow0Result = SimReader.ReadSingle();
                        tmpPath.Flow1Result = SimReader.ReadSingle();
                        continue;
                    case linkType.duct:
                        Parent.Duct tmpDuct = prj.DuctList[tmpLink.Number];
                        if (SimReader.ReadInt32() != (x + 1))
                            throw new Exception("Wrong Duct Number");
                        tmpDuct.PressureDiffResult = SimReader.ReadSingle();
                        tmpDuct.Flow0Result = SimReader.ReadSingle();
                        tmpDuct.Flow1Result = SimReader.ReadSingle();
                        continue;
                    case linkType.leak:
                    case linkType.term:
                        Parent.Junction tmpJct = prj.JctList[tmpLink.Number];
                        if (SimReader.ReadInt32() != (x + 1))
                            throw new Exception("Wrong Leak Number");
                        tmpJct.PressureDiffResult = SimReader.ReadSingle();
                        tmpJct.FlowResult = SimReader.ReadSingle();
                        SimReader.ReadSingle(); //is a dummy zero
                        continue;
                }
            }
        }

        // returns a flow result based on Duct ID (.sim file index)
        internal float read_current_node_flow(int icon_number, node_result zr, nodeType nt)
        {

            long FDataOffset;
            float Temperature, Pressure, Density;
            int nodeNumber;

            nodeNumber = GetNodeNumber(icon_number, nt);

            if (SimReader == null)
                throw new Exception("Sim File is not open.");
            if (string.IsNullOrEmpty(SimFileName))
                return -999; // there is no simulation

            FDataOffset = _ofst_res + _ofst_day + (_size_res * TimeIndex) + (_ofst_zsd) + this._size_zsd * nodeNumber;
            SimReader.BaseStream.Seek(FDataOffset - 1, SeekOrigin.Begin);
            SimReader.ReadInt32(); // read index            
            Temperature = SimReader.ReadSingle();
            Pressure = SimReader.ReadSingle();
            Density = SimReader.ReadSingle();
            switch (zr)
            {
                case node_result.density:
                    return Density;
                case node_result.press:
                    return Pressure;
                case node_result.temp:
                    return Temperature;
                default:
                    return -999f;
            }
        }



        public void ReadAllCurrentNodeConcentrations()
        {

            if (SimReader == null)
                throw new Exception("Sim File is not open.");
            if (string.IsNullOrEmpty(SimFileName))
                return; // there is no simulation

            long CDataOffset;
            //***We got the idea for these comments from the RESRD code***
            // *** calculate file offset from beginning of file  ***
            // *** subtract cdat.socsize so seek(cdat.soc) points to first bit of data  ***
            // *** read record  ***

            //!zone data
            CDataOffset = this._ofst_res + this._ofst_day + (this._size_res * this.TimeIndex) + this._ofst_csd + this._size_csd;
            SimReader.BaseStream.Seek(CDataOffset - 1, SeekOrigin.Begin);
            if (SimReader.BaseStream.Position >= SimReader.BaseStream.Length)
                return;
            for (int x = 1; x <= this._nzone; x++)
            {
                Parent.Zone tmpZone = prj.ZoneList[x];
                tmpZone.ConcentrationResults = new float[this._nctm];
                SimReader.ReadInt32(); // index
                if (SimReader.BaseStream.Position >= SimReader.BaseStream.Length)
                    return;
                for (int i = 0; i < this._nctm; i++)
                {
                    tmpZone.ConcentrationResults[i] = SimReader.ReadSingle();
                    if ((SimReader.BaseStream.Position >= SimReader.BaseStream.Length) && (i < this._nctm))
                        return;
                }
            }

            //!junction data
            for (int x = 1; x <= this._njct; x++)
            {
                Parent.Junction tmpJct = prj.JctList[x];
                tmpJct.ConcentrationResults = new float[this._nctm];
                SimReader.ReadInt32(); // index
                if (SimReader.BaseStream.Position >= SimReader.BaseStream.Length)
                    return;
                for (int i = 0; i < this._nctm; i++)
                {
                    tmpJct.ConcentrationResults[i] = SimReader.ReadSingle();
                    if ((SimReader.BaseStream.Position >= SimReader.BaseStream.Length) && (i < _nctm))
                        return;
                }
            }
        }

        //!only to be called from GetItemNeeded
        private float read_current_node_mass(int icon_number, int contam_number, nodeType nt)
        {
            long CDataOffset;
            int ConcentrationIndex, nodeNumber;
            float Concentration;

            nodeNumber = GetNodeNumber(icon_number, nt);

            if (SimReader == null)
                throw new Exception("Sim File is not open.");
            if (string.IsNullOrEmpty(SimFileName))
                return -999; // there is no simulation

            CDataOffset = this._ofst_res + this._ofst_day + (this._size_res * TimeIndex) + (this._ofst_csd) + this._size_csd * nodeNumber;
            SimReader.BaseStream.Seek(CDataOffset - 1, SeekOrigin.Begin);
            SimReader.ReadInt32(); // read index
            for (ConcentrationIndex = 0; ConcentrationIndex < this._nctm; ConcentrationIndex++)
            {
                Concentration = SimReader.ReadSingle();
                if (ConcentrationIndex == contam_number)
                    return Concentration;
            }
            return -1999;
        }

        //!only to be called from GetItemNeeded
        internal float read_current_link_flow(int icon_number, path_result pr, linkType lt)
        {
            long FDataOffset;
            float Flow0, Flow1, PressureDiff; int LinkIndex;

            LinkIndex = GetLinkNumber(icon_number, lt);
            FDataOffset = _ofst_res + _ofst_day + (_size_res * TimeIndex) + _ofst_fsd + this._size_fsd * LinkIndex;
            SimReader.BaseStream.Seek(FDataOffset - 1, SeekOrigin.Begin);
            SimReader.ReadInt32();//read index
            PressureDiff = SimReader.ReadSingle();
            Flow0 = SimReader.ReadSingle();
            Flow1 = SimReader.ReadSingle();

            switch (pr)
            {
                case path_result.Flow0:
                    return Flow0;
                case path_result.Flow1:
                    return Flow1;
                case path_result.pressure_diff:
                    return PressureDiff;
                default:
                    return -999f;
            }
        }//end Load_Flows



        //!reads the ambient conditions and concentrations all into the ambt class
        //!returns true if something went wrong
        public bool ReadCurrentAmbientConditions()
        {
            if (this.SimReader == null) return true;
            prj.ambt.ConcentrationResults = new float[this._nctm];
            if (string.IsNullOrEmpty(SimFileName))
                return true; // there is no simulation

            long WDataOffset;
            //***We got the idea for these comments from the RESRD code***
            // *** calculate file offset from beginning of file  ***
            // *** subtract cdat.socsize so seek(cdat.soc) points to first bit of data  ***
            // *** read record  ***

            //!weather data
            WDataOffset = this._ofst_res + this._ofst_day + (this._size_res * this.TimeIndex);
            SimReader.BaseStream.Seek(WDataOffset - 1, SeekOrigin.Begin);
            if (SimReader.BaseStream.Position >= SimReader.BaseStream.Length)
                return true;

            SimReader.ReadInt16(); // day of year
            SimReader.ReadInt16(); // day type   
            SimReader.ReadSingle();// time of day (sec) 
            prj.ambt.TemperatureResult = SimReader.ReadSingle();
            prj.ambt.PressureResult = SimReader.ReadSingle();
            SimReader.ReadSingle();// wind speed (m/s)
            SimReader.ReadSingle();// wind direction (deg)

            for (int i = 0; i < this._nctm; i++) // get number of contaminants results are ready for
                prj.ambt.ConcentrationResults[i] = SimReader.ReadSingle();

            return false;
        }
        #endregion Retreive Sim Info

        #region Time Info
        /// <summary>
        /// Sets the time index. The index will be limited and the date will be changed to still be a valid time within the simulation.
        /// </summary>
        /// <param name="NewTimeIndex"></param>
        /// <returns>True if the index could be set</returns>
        public bool SetTimeIndex(int NewTimeIndex)
        {
            if ((NewTimeIndex >= 0 && NewTimeIndex < this.nstep && this.date != this.dtres1) || ((NewTimeIndex >= 0) && (NewTimeIndex <= this.nstep) && this.date == this.dtres1))
            {//if it is within the number of steps possible, and within a simulation day, then set the time index and raise the event. 
                if (NewTimeIndex != this.time_index)
                {
                    this.time_index = NewTimeIndex;
                    if (this.DateTimeValueChange != null)
                    {
                        this.DateTimeValueChange(this.date, this.time_index, this.BeginningOfDayString(), this.EndOfDayString(), this.nstep, this.EndOfSim());
                    }
                }
                return true;
            }
            else if (NewTimeIndex >= this.nstep && this.date != this.dtres1)
            {//set time index outside of samulation overlaps a day, try going forward a day
                this.date++; //
                if (date > 365) { date -= 365; }

                int previousTimeSteps = nstep;
                nstep = this.set_day_ofst();

                this.time_index = NewTimeIndex - previousTimeSteps;

                if (this.DateTimeValueChange != null) { this.DateTimeValueChange(this.date, this.time_index, this.BeginningOfDayString(), this.EndOfDayString(), this.nstep, this.EndOfSim()); }
                return true; //return true, time step is finished
            }
            else if (NewTimeIndex < 0 && this.date != this.dtres0)
            {//set time step index outside of simulation overlaps a day, try going back a day
                this.date--; 
                if (date < 1) { date += 365; }
                nstep = this.set_day_ofst();

                this.time_index = nstep - 1; // last step of the day before
                if (this.DateTimeValueChange != null) { this.DateTimeValueChange(this.date, this.time_index, this.BeginningOfDayString(), this.EndOfDayString(), this.nstep, this.EndOfSim()); }
                return true;//return true, time step is finished
            }
            return false;//any other case return false, timestep cannot be changed
        }

        /// <summary>
        /// Sets the time given a string in the form hh:mm:ss. Returns true if the time could be set.
        /// </summary>
        /// <param name="Time"></param>
        /// <returns></returns>
        public bool SetTime(string Time)
        {
            return (SetTime(TimeUtilities.StringTimeToIntTime(Time)));
        }

        /// <summary>
        /// Sets the time given an integer in seconds. Returns true if the time could be set.
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public bool SetTime(int time)
        {
            for (int loopindex = 0; loopindex <= this.nstep; ++loopindex)
                if ((loopindex * this.tsres) + this.BeginningOfDay() == time)
                     return this.SetTimeIndex(loopindex);
            return false;
        }

        #endregion Time Info

        #region Day Info
        /// <summary>
        /// Sets Day given a string in the format MM/DD. Returns true if the day could not be set.
        /// </summary>
        /// <param name="NewDate"></param>
        /// <returns></returns>
        public bool SetDate(string NewDate)
        {
            Int16 date;
            if (DateUtilities.StringDateToIntDate(NewDate, out date) == "ok")
            {
                return (SetDate(date));
            }
            return true;
        }

        /// <summary>
        /// Sets Day given a julian date. Returns true if the day could not be set.
        /// </summary>
        /// <param name="NewDate"></param>
        /// <returns></returns>
        public bool SetDateX(string NewDate)
        {
            return (SetDate(DateUtilities.StringDateXToIntDateX(NewDate)));
        }
        
        /// <summary>
        /// Sets the date. Returns true if the date could not be set.
        /// </summary>
        /// <param name="NewDate">Julian date</param>
        /// <returns></returns>
        public bool SetDate(Int16 NewDate)
        {
            if (!ValidDate(NewDate))
            {
                return true;
            }
            if (NewDate != this.date)
            {
                this.date = NewDate;
                this.nstep = set_day_ofst();
                if (this.date == this.dtres1 && this.currentTime > this.tmres1)
                {
                    SetTimeIndex(this.tmres1 / this.tsres);
                }
                if (this.DateTimeValueChange != null)
                {
                    this.DateTimeValueChange(this.date, this.time_index, this.BeginningOfDayString(), this.EndOfDayString(), nstep, this.EndOfSim());
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the number of time steps in the current day.
        /// </summary>
        /// <returns></returns>
        public int NumberOfTimeSteps()
        {
            return this.nstep;
        }
        #endregion Day Info


        #region Graphing Helpers

        #region Data Required
        public class itemData
        {
            public List<float> valueData;
            public List<DateTime> timeData;
            public itemData()
            {
                valueData = new List<float>();
                timeData = new List<DateTime>();
            }
        }

        public struct DataNeeded
        {
            public dataType dtype;
            public int iconNumber;
            public Int16 startDate;
            public int startTime;
            public Int16 endDate;
            public int endTime;
            public int ContamNumber;

            public enum dataType { zoneconcentration, zonetemperature, zonepressure, zonedensity, jctconcentration, jcttemperature, jctpressure, jctdensity, termconcentration, termtemperature, termpressure, termdensity, ductprimaryflow, ductaltflow, ductpressure_diff, leakprimaryflow, leakaltflow, leakpressure_diff, pathprimaryflow, pathaltflow, pathpressure_diff, termprimaryflow, termaltflow, termpressure_diff }
        }
        #endregion Data Required

        #region Get specified data over-the-course of time
        /// <summary>
        /// Returns an array of data for graphing.
        /// </summary>
        public itemData GetItemDataOverTime(DataNeeded data)
        {
            Int16 start_day, end_day, current_day;
            int start_time_index;

            itemData returning = new itemData();

            if (this.dtres0 < this.dtres1)
            {
                if (data.startDate < this.dtres0 || data.startDate > this.dtres1 || data.endDate < this.dtres0 || data.endDate > this.dtres1)
                {
                    return null;
                }
            }
            else
            {
                if ((data.startDate < this.dtres0 && data.startDate > this.dtres1) || (data.endDate < this.dtres0 && data.endDate > this.dtres1))
                {
                    return null;
                }
            }

            if (data.startDate == data.endDate && data.endTime <= data.startTime)
            {
                return null;
            }

            if (data.startDate == this.dtres0 && data.startTime < this.tmres0)
            {
                return null;
            }

            if (data.endDate == this.dtres1 && data.endTime > this.tmres1)
            {
                return null;
            }

            start_time_index = this.TimeIndex;

            current_day = this.date;
            end_day = data.endDate < data.startDate ? (Int16)(data.endDate + 365) : data.endDate;

            for (start_day = data.startDate; start_day <= end_day; start_day++)
            {
                this.SetDate(start_day <= 365 ? start_day : (Int16)(start_day - 365));
                for (int current_time_index = 0; current_time_index <= this.nstep; current_time_index++)
                {

                    this.SetTimeIndex(current_time_index);
                    int day_number = this.date; // the index past the day's last step moves to the next day

                    switch (data.dtype)
                    {
                        case DataNeeded.dataType.zoneconcentration:
                            returning.valueData.Add(this.read_current_node_mass(data.iconNumber, data.ContamNumber, nodeType.zone));
                            break;
                        case DataNeeded.dataType.termconcentration:
                            returning.valueData.Add(this.read_current_node_mass(data.iconNumber, data.ContamNumber, nodeType.term));
                            break;
                        case DataNeeded.dataType.jctconcentration:
                            returning.valueData.Add(this.read_current_node_mass(data.iconNumber, data.ContamNumber, nodeType.jctn));
                            break;
                        case DataNeeded.dataType.zonedensity:
                            returning.valueData.Add(this.read_current_node_flow(data.iconNumber, node_result.density, nodeType.zone));
                            break;
                        case DataNeeded.dataType.jctdensity:
                           returning.valueData.Add(this.read_current_node_flow(data.iconNumber, node_result.density, nodeType.jctn));
                            break;
                        case DataNeeded.dataType.termdensity:
                            returning.valueData.Add(this.read_current_node_flow(data.iconNumber, node_result.density, nodeType.term));
                            break;
                        case DataNeeded.dataType.zonepressure:
                            returning.valueData.Add(this.read_current_node_flow(data.iconNumber, node_result.press, nodeType.zone));
                            break;
                        case DataNeeded.dataType.jctpressure:
                            returning.valueData.Add(this.read_current_node_flow(data.iconNumber, node_result.press, nodeType.jctn));
                            break;
                        case DataNeeded.dataType.termpressure:
                            returning.valueData.Add(this.read_current_node_flow(data.iconNumber, node_result.press, nodeType.term));
                            break;
                        case DataNeeded.dataType.zonetemperature:
                            returning.valueData.Add(this.read_current_node_flow(data.iconNumber, node_result.temp, nodeType.zone));
                            break;
                        case DataNeeded.dataType.jcttemperature:
                            returning.valueData.Add(this.read_current_node_flow(data.iconNumber, node_result.temp, nodeType.jctn));
                            break;
                        case DataNeeded.dataType.termtemperature:
                            returning.valueData.Add(this.read_current_node_flow(data.iconNumber, node_result.temp, nodeType.term));
                            break;
                        case DataNeeded.dataType.pathprimaryflow:
                            returning.valueData.Add(this.read_current_link_flow(data.iconNumber, path_result.Flow0, linkType.path));
                            break;
                        case DataNeeded.dataType.ductprimaryflow:
                            returning.valueData.Add(this.read_current_link_flow(data.iconNumber, path_result.Flow0, linkType.duct));
                            break;
                        case DataNeeded.dataType.termprimaryflow:
                            returning.valueData.Add(this.read_current_link_flow(data.iconNumber, path_result.Flow0, linkType.term));
                            break;
                        case DataNeeded.dataType.leakprimaryflow:
                            returning.valueData.Add(this.read_current_link_flow(data.iconNumber, path_result.Flow0, linkType.leak));
                            break;
                        case DataNeeded.dataType.ductaltflow:
                            returning.valueData.Add(this.read_current_link_flow(data.iconNumber, path_result.Flow1, linkType.duct));
                            break;
                        case DataNeeded.dataType.termaltflow:
                            returning.valueData.Add(this.read_current_link_flow(data.iconNumber, path_result.Flow1, linkType.term));
                            break;
                        case DataNeeded.dataType.pathaltflow:
                            returning.valueData.Add(this.read_current_link_flow(data.iconNumber, path_result.Flow1, linkType.path));
                            break;
                        case DataNeeded.dataType.leakaltflow:
                            returning.valueData.Add(this.read_current_link_flow(data.iconNumber, path_result.Flow1, linkType.leak));
                            break;
                        case DataNeeded.dataType.ductpressure_diff:
                            returning.valueData.Add(this.read_current_link_flow(data.iconNumber, path_result.pressure_diff, linkType.duct));
                            break;
                        case DataNeeded.dataType.termpressure_diff:
                            returning.valueData.Add(this.read_current_link_flow(data.iconNumber, path_result.pressure_diff, linkType.term));
                            break;
                        case DataNeeded.dataType.pathpressure_diff:
                            returning.valueData.Add(this.read_current_link_flow(data.iconNumber, path_result.pressure_diff, linkType.path));
                            break;
                        case DataNeeded.dataType.leakpressure_diff:
                            returning.valueData.Add(this.read_current_link_flow(data.iconNumber, path_result.pressure_diff, linkType.leak));
                            break;
                    }

                    int t;

                    if (this.currentTime == 86400)
                    {
                        t = 0;
                        day_number++;
                    }
                    else
                    {
                        t = this.currentTime;
                    }

                    returning.timeData.Add(new DateTime(2007, 1, 1, Convert.ToInt32(TimeUtilities.HourString(t)), Convert.ToInt32(TimeUtilities.MinuteString(t)), Convert.ToInt32(TimeUtilities.SecondString(t))).AddDays(day_number - 1));
                }
            }

            this.SetDate(current_day);
            this.SetTimeIndex(start_time_index);

            return returning;
        }
        #endregion Get specified data over-the-course of time
        #endregion Graphing Helpers

        #region projects
        ///<summary>
        ///returns all wdat (includes weather data, timestep, and contam windows) fdat (flow data), zdat (zone flow rate data), and zone concentration results from sim file
        /// </summary>
        public AllCurrentData GetAllCurrentData()
        {
            AllCurrentData all = new AllCurrentData();
            all.Concentrations = new float[this._nccnd, this._nctm];
            all.wdat = this.FileGetWDat();
            if (this._nctm > 0)
            {
                this.ReadConcentrations(0, ref all.Concentrations, false);
            }

            if (this.LinkDataAvailable)
            {
                all.fdat = this.FileGetFDat(0);
            }

            if (this.ZoneFlowDataAvailable)
            {
                all.zdat = this.FileGetZDat(0);
            }

            if (this.ZoneMassDataAvailable)
            {
                for (int loopindex = 1; loopindex < this._nccnd; ++loopindex)
                {
                    this.ReadConcentrations(loopindex, ref all.Concentrations, true);
                }
            }
            return all;
        }

        /// <summary>
        /// Gets the day numbers for all days of the simulation. E.g. a simulation from day 1 to day 4 would return array of n ={1,2,3,4} simulation form day 100 to 105 would be n = {100, 101, 102, 103, 104,105} 
        /// </summary>
        /// <returns></returns>
        public Int16[] DaysInSim()
        {
            Int16[] simValues;
            int i;
            int count = 0;
            Int16 currentValue = dtres0;

            simValues = new Int16[OverallDeltaDays];

            for (i = 0; i < OverallDeltaDays; i++)
            {
                simValues[count] = currentValue;
                count++; currentValue++;

                if (currentValue > 365)
                {
                    currentValue = 1;
                }
            }
            return simValues;
        }

        /// <summary>
        /// Gets the time in seconds for each time step in the current day. Between 1 and 86400 inclusive.
        /// </summary>
        /// <returns></returns>
        public List<int> TimesInCurrentDay()
        {
            List<int> returning = new List<int>();
            int counter;

            if (this.date == this.dtres1)
            {
                counter = this.nstep;
            }
            else
            {
                counter = this.nstep - 1;
            }

            for (int i = 0; i <= counter; i++)
            {
                int val = i * tsres;

                if (this.date == this.StartDate)
                {
                    val += this.StartTime;
                }
                returning.Add(val);
            }
            return returning;
        }


        #endregion projects

        #region 1D functions
        public bool ReadRxr(string strRxrFileName, ContamBase.nsIcons.IconList<ContamBase.nsIcons.Zone> ZoneInfos)
        {
            try
            {

                int zoneNum, numCells;
                float dummy;
                BinaryReader rxRead;

                try
                {
                    rxRead = new BinaryReader(new FileStream(strRxrFileName, FileMode.Open, FileAccess.Read));
                }
                catch
                {
                    clsProject.MessagePasser.RaiseError(2, "Unable to open the rxr file.");
                    return true;
                }
                //FileID: 32 bits
                dummy = rxRead.ReadSingle();

                //Time step: 32 bits
                this._time_list_1D = rxRead.ReadInt32();

                //Day of year at start: 32 bits
                this._dayofy_1D = rxRead.ReadInt32();

                //Seconds since midnight at start: 32 bits
                this._sim_time_1D = rxRead.ReadInt32();

                //Day of year at end: 32 bits
                this.Date_end_1D = rxRead.ReadInt32();

                //Seconds since midnight at end: 32 bits
                this._time_end_1D = rxRead.ReadInt32();

                //Record each zone with 1D inflow flag: 32 bits
                this._urzf_flag_1D = rxRead.ReadInt32();

                //Record each zone with 1D inflow in mass balance flag: 32 bits
                this._urzm_flag_1D = rxRead.ReadInt32();

                //Record each zone & cell separately flag: 32 bits
                this._urz1_flag_1D = rxRead.ReadInt32();

                //Number of contaminants: 32 bits
                this._nctm_1D = rxRead.ReadInt32();

                //Number of zones: 32 bits
                this._nzone_1D = rxRead.ReadInt32();

                //Number of 1D zones: 32 bits
                this._nZ1D_1D = rxRead.ReadInt32();

                //Total number of 1D cells: 32 bits
                this._nC1D_1D = rxRead.ReadInt32();

                this.c1DZoneNumbers = new int[this._nZ1D_1D];
                //Nz cell records
                if (this._urz1_flag_1D == 1)
                {
                    for (int loopindex = 0; loopindex <= this._nZ1D_1D - 1; ++loopindex)
                    {
                        //Zone number (users convention)
                        zoneNum = rxRead.ReadInt32();
                        this.c1DZoneNumbers[loopindex] = zoneNum;

                        //Number of cells in this zone
                        numCells = rxRead.ReadInt32();

                        //Conduction heat transfer coefficient for the floor (W/m2K)
                        dummy = rxRead.ReadSingle();

                        //Convection heat transfer coefficient for the floor (W/m2K)
                        dummy = rxRead.ReadSingle();

                        //Convection heat transfer coefficient for the ceiling (W/m2K)
                        dummy = rxRead.ReadSingle();

                        //Convection heat transfer coefficient for inner walls (W/m2K)
                        dummy = rxRead.ReadSingle();

                        //Convection heat transfer coefficient for outer walls (W/m2K)
                        dummy = rxRead.ReadSingle();

                        //Conduction heat transfer coefficient for the supply (W/m2K)
                        dummy = rxRead.ReadSingle();

                        ZoneInfos[zoneNum].numberOfCells = numCells;
                    }
                }

                this._nstep_res_1D = (1 + (86400 / this._time_list_1D));
                this._size_res_1D = (8 + (this._nC1D_1D * this._nctm_1D * 4));//Each time step: 64-bit wsd   twice nC1D * nctm * 32-bit rd (assume five state variables)
                this._size_day_1D = _size_res_1D * _nstep_res_1D;

                //set time and date
                // *** Fill time and date values ***
                if (this._nzone != this._nzone_1D)
                {
                    clsProject.MessagePasser.RaiseError(2, "The number of zones given in the 1D zone data does not match the number of zones in the project.");
                    rxRead.Close();
                    return true;
                }

                rxRead.Close();

            }
            catch
            {
                clsProject.MessagePasser.RaiseError(2, "An exception was raised when reading the rxr file.");

                return true;
            }

            return false;
        }
        //reads Rz1 on first pass
        public bool ReadRz1(string strRZ1Filename, int intCtmNumber, ContamBase.nsIcons.IconList<ContamBase.nsIcons.Zone> ZoneInfos)
        {
            try
            {
                long DataOffset;
                BinaryReader rz1Reader;
                long dayPad;

                if (DateIndex >= _dayofy_1D)
                {
                    dayPad = ((DateIndex - _dayofy_1D) * _size_day_1D);
                }
                else
                {
                    dayPad = (365 + (DateIndex - _dayofy_1D)) * _size_day_1D;
                }

                //add an extra time block because of positioning
                if (DateIndex != _dayofy_1D)
                {
                    dayPad -= this._size_res_1D * (_sim_time_1D / _time_list_1D);
                }

                DataOffset = dayPad + (time_index * this._size_res_1D); // offset to begging of results block in results file

                try
                {
                    rz1Reader = new BinaryReader(new FileStream(strRZ1Filename, FileMode.Open, FileAccess.Read));

                }
                catch
                {
                    clsProject.MessagePasser.RaiseError(2, "Unable to open the rz1 file.");
                    return true;
                }

                if (DataOffset > 0)
                    rz1Reader.BaseStream.Seek(DataOffset, SeekOrigin.Begin);

                rz1Reader.ReadInt32();
                rz1Reader.ReadInt32();

                for (int loopindex = 0; loopindex <= this._nZ1D_1D - 1; ++loopindex)
                {
                    ZoneInfos[this.c1DZoneNumbers[loopindex]].cellData = new float[ZoneInfos[this.c1DZoneNumbers[loopindex]].numberOfCells];
                    for (int i = 0; i <= ZoneInfos[this.c1DZoneNumbers[loopindex]].numberOfCells - 1; ++i)
                    {
                        for (int j = 0; j <= this._nctm_1D - 1; ++j)
                        {//Nctm values for each cell: 32-bit each
                            if (j == intCtmNumber - 1)
                            {
                                ZoneInfos[this.c1DZoneNumbers[loopindex]].cellData[i] = rz1Reader.ReadSingle();
                            }
                            else
                            {
                                rz1Reader.ReadSingle();
                            }
                        }
                    }
                }
                rz1Reader.Close();
            }
            catch
            {
                clsProject.MessagePasser.RaiseError(2, "An exception was raised when reading the rz1 file.");
                return true;
            }
            return false;
        }
        #endregion 1

        #region file helpers
        ///<summary>
        ///helper function for function SimOpen, returns true if file read or offsets were not found, lists do NOT have 0 item
        ///</summary>
        private bool readxreftable(BinaryReader SimReader)
        {
            try
            {

                List<LinkNode> tmpLinks = new List<LinkNode>();
                List<AFNode> tmpFlowNodes = new List<AFNode>(); ;
                List<AFNode> tmpMassNodes = new List<AFNode>(); ;

                int LoopIndex;

                int MaxNodesAndPath = this._nafnd;
                if (this._nccnd > MaxNodesAndPath) MaxNodesAndPath = this._nccnd;
                if (this._nafpt > MaxNodesAndPath) MaxNodesAndPath = this._nafpt;
                int[] typ1 = new int[MaxNodesAndPath];
                int[] nr1 = new int[MaxNodesAndPath];

                for (LoopIndex = 0; LoopIndex < _nafnd; LoopIndex++)
                {
                    typ1[LoopIndex] = SimReader.ReadInt32();
                }
                for (LoopIndex = 0; LoopIndex < _nafnd; LoopIndex++)
                {
                    nr1[LoopIndex] = SimReader.ReadInt32();
                }
                for (LoopIndex = 0; LoopIndex < _nafnd; LoopIndex++)
                {
                    tmpFlowNodes.Add(new AFNode((nodeType)typ1[LoopIndex], nr1[LoopIndex]));
                }

                //Reset to zero
                for (int i = 1; i <= this._njct; i++)
                {
                    this.prj.JctList[i].afn_nr = 0;
                    this.prj.JctList[i].aft_nr = 0;
                    this.prj.JctList[i].afl_nr = 0;
                }
                for (int LoopCount = 0; LoopCount < this._nafnd; LoopCount++)
                {
                    //1st squence number is zero (outdoors)
                    if (nr1[LoopCount] == 0)
                    {
                        prj.ambt.afn_nr = LoopCount;
                    }
                    else if (typ1[LoopCount] == 0)  //0 is zone type
                    {
                        prj.ZoneList[nr1[LoopCount]].afn_nr = LoopCount;
                    }
                    else if (typ1[LoopCount] == 1)  //1 is junction type
                    {
                        prj.JctList[nr1[LoopCount]].afn_nr = LoopCount;
                    }
                    else if (typ1[LoopCount] == 2)
                    {  //2 is leak type
                        prj.JctList[nr1[LoopCount]].afn_nr = LoopCount;
                    }
                    else
                    {
                        clsProject.MessagePasser.RaiseError(2, "Invalid AF node type number");
                    }
                }

                if (this._nccnd > 0)
                {
                    for (LoopIndex = 0; LoopIndex < this._nccnd; LoopIndex++)
                    {
                        typ1[LoopIndex] = SimReader.ReadInt32();
                    }
                    for (LoopIndex = 0; LoopIndex < _nccnd; LoopIndex++)
                    {
                        nr1[LoopIndex] = SimReader.ReadInt32();
                    }
                    for (LoopIndex = 0; LoopIndex < this._nccnd; LoopIndex++)
                    {
                        tmpMassNodes.Add(new AFNode((nodeType)typ1[LoopIndex], nr1[LoopIndex]));
                    }
                }

                typ1 = new int[this._nafpt];
                nr1 = new int[this._nafpt];
                for (LoopIndex = 0; LoopIndex < this._nafpt; LoopIndex++)
                {
                    typ1[LoopIndex] = SimReader.ReadInt32();
                }
                for (LoopIndex = 0; LoopIndex < this._nafpt; LoopIndex++)
                {
                    nr1[LoopIndex] = SimReader.ReadInt32();
                }
                for (LoopIndex = 0; LoopIndex < this._nafpt; LoopIndex++)
                {
                    tmpLinks.Add(new LinkNode((linkType)typ1[LoopIndex], nr1[LoopIndex]));
                }

                for (int LoopCount = 0; LoopCount < this._nafpt; LoopCount++)
                {
                    if (typ1[LoopCount] == 0)
                    {//first sequence numbers are paths
                        if (prj.PathList[nr1[LoopCount]] != null)
                            prj.PathList[nr1[LoopCount]].afp_nr = LoopCount;
                    }
                    else if (typ1[LoopCount] == 1)
                    {//second sequence numbers are ducts
                        if (prj.DuctList[nr1[LoopCount]] != null)
                            prj.DuctList[nr1[LoopCount]].afp_nr = LoopCount;
                    }
                    else if (typ1[LoopCount] == 2)
                    {
                        if (prj.JctList[nr1[LoopCount]] != null)
                            prj.JctList[nr1[LoopCount]].aft_nr = LoopCount;
                    }
                    else if (typ1[LoopCount] == 3)
                    {
                        if (prj.JctList[nr1[LoopCount]] != null)
                            prj.JctList[nr1[LoopCount]].afl_nr = LoopCount;
                    }
                    else
                    {
                        clsProject.MessagePasser.RaiseError(2, "Invalid AF path type number");
                    }
                }

                this.myLinks = tmpLinks;
                this.myFlowNodes = tmpFlowNodes;
                this.myMassNodes = tmpMassNodes;
            }
            catch
            {
                return true;
            }
            return false;
        }//end readxreftable

        private int GetNodeNumber(int iconNumber, nodeType ntype)
        {
            int index;
            AFNode n;
            if (this.ZoneFlowDataAvailable)
            {
                for (index = 0; index < this.FlowNodes.Count; index++)
                {
                    n = this.FlowNodes[index];
                    if (n.Number == iconNumber && n.Type == ntype)
                    {
                        return index; // node 0 is the ambient, which has no record
                    }
                }
            }
            else if (this.ZoneMassDataAvailable)
            {
                for (index = 0; index < this.MassNodes.Count; index++)
                {
                    n = this.MassNodes[index];
                    if (n.Number == iconNumber && n.Type == ntype)
                    {
                        return index;
                    }
                }
            }
            return -1;
        }

        private int GetLinkNumber(int iconNumber, linkType ltype)
        {
            if (!this.LinkDataAvailable)
            {
                return -1;
            }
            for (int index = 0; index < Links.Count; index++)
            {
                LinkNode n = this.Links[index];
                if (n.Number == iconNumber && n.Type == ltype)
                {
                    return index + 1;
                }
            }
            return -1;
        }

        ///<summary>
        /// returns beginning of day, either 00:00:00 or the initial time of the simulation
        /// </summary>
        private int BeginningOfDay()
        {
            if (DateIndex == dtres0)
            {
                return tmres0;
            }
            else
            {
                return 0;
            }
        }

        ///<summary>
        /// returns end of day, either the final time of the simulation or 24:00:00
        /// </summary>
        private int EndOfDay()
        {
            if (DateIndex == dtres1)
            {
                return tmres1;
            }
            else
            {
                return 86400;
            }
        }

        ///<summary>
        /// takes in an integer of a date and returns a boolean if that date is within the simulation
        /// </summary>
        private bool ValidDate(int Day)
        {

            int difference = Day - this.dtres0;

            if (difference < 0)
            {
                difference += 365;
            }
            return difference >= 0 && difference < this.OverallDeltaDays;
        }

        ///<summary>
        ///helper function for updowntime, returns number of time steps for the current day
        ///</summary>
        //removed or altered portions of code that pertain to other files but not the SIM file
        protected int set_day_ofst()
        {
            if (_PathData == 0 && _ZoneMassData == 0)
            {
                // *** return nstep=0 to indicate no data  ***
                return 0;
            }

            // *** re-calculate file offsets for new day ***
            // wrksp.f line 3180, seek(prf.wfd)size_prf+size_res*day_ofst
            //  + day_ofst should include re-adjusted size_res      
            if (DateIndex >= dtres0)
            {                
                this._ofst_day = (DateIndex - dtres0) * _size_day;
            }
            else
            {
                this._ofst_day = (365 + DateIndex - dtres0) * _size_day;
            }

            //add an extra time block because of positioning
            if (DateIndex != dtres0)
            {
                this._ofst_day -= this._size_res * (tmres0 / tsres);
            }


            int setValue;
            // *** determine number of time steps for day  ***
            //( DayOf - sim.dtres0) * size_day +temporary value of size_res*(tmres0/tsres)
            if (dtres1 == dtres0)
            {
                setValue = (tmres1 - tmres0) / tsres;
            }
            else if (DateIndex == dtres0)
            {
                setValue = (86400 - tmres0) / tsres;
            }
            else if (DateIndex == dtres1)
            {
                setValue = tmres1 / tsres;
            }

            else
            {
                setValue = 86400 / tsres;
            }

            return setValue;
        }

        ///<summary>
        ///helper function for TakeOver, returns a wres_dat and applies offset
        /// </summary>
        //!wres_dat has no references before it is returned becaused okay added wdat to prevent break other functions require it (part of cleanup)
        //same as function ReadCurrentAmbientConditions, however ReadCurrentAmbientConditions sets the ambt class
        WRES_DAT FileGetWDat()
        {
            WRES_DAT newWres = new WRES_DAT();
            long DataOffset = this._ofst_res + this._ofst_day + (this._size_res * TimeIndex); // offset to begging of results block in results file
            SimReader.BaseStream.Seek(DataOffset - 1, SeekOrigin.Begin);
            if (SimReader.BaseStream.Position >= SimReader.BaseStream.Length) return null;
            newWres.dayofy = SimReader.ReadInt16(); // day of year
            newWres.daytyp = SimReader.ReadInt16(); // day type
            newWres.sim_time = SimReader.ReadInt32();// time of day (sec)            
            newWres.Tambt = SimReader.ReadSingle(); // ambient temperature
            newWres.barpres = SimReader.ReadSingle(); // barometric pressure
            newWres.windspd = SimReader.ReadSingle(); // wind speed (m/s)
            newWres.winddir = SimReader.ReadSingle(); // wind direction (deg)
            return newWres;
        }

        ///<summary>
        ///helper function for TakeOver, returns an fres_dat array and applies offset
        /// </summary>
        private List<FRES_DAT> FileGetFDat(int startIndex)
        {
            List<FRES_DAT> newFres = new List<FRES_DAT>();
            long DataOffset = this._ofst_res + this._ofst_day + (this._size_res * this.TimeIndex) + this._ofst_fsd + (this._size_fsd * (startIndex + 1));
            SimReader.BaseStream.Seek(DataOffset - 1, SeekOrigin.Begin);
            for (int i = startIndex; i < this._nafpt; i++)
            {
                FRES_DAT newFinst = new FRES_DAT();
                if (this.version >= 24)
                {
                    newFinst.nr = SimReader.ReadInt32(); // index
                }
                else
                {
                    newFinst.nr = SimReader.ReadInt16(); // index; pre version 24 had 2 bytes
                }
                newFinst.dP = SimReader.ReadSingle();// pressure difference
                newFinst.Flow0 = SimReader.ReadSingle();// primary mass flow rate
                newFinst.Flow1 = SimReader.ReadSingle();//real flow5 // secondary mass flow rate
                newFres.Add(newFinst);
            }
            return newFres;
        }

        ///<summary>
        ///helper function for TakeOver, fills a zdat array and applies offset, zdat array is also populated in takeover functions
        /// </summary>
        private List<ZRES_DAT> FileGetZDat(int startIndex)
        {
            List<ZRES_DAT> newZres = new List<ZRES_DAT>();
            long DataOffset = this._ofst_res + this._ofst_day + (this._size_res * TimeIndex) + this._ofst_zsd;
            SimReader.BaseStream.Seek(DataOffset - 1, SeekOrigin.Begin);
            for (int i = startIndex; i < this._nafnd; i++)
            {
                ZRES_DAT newZinst = new ZRES_DAT();
                if (this.version >= 24)
                    newZinst.nr = SimReader.ReadInt32(); // index
                else
                    newZinst.nr = SimReader.ReadInt16(); // index; pre version 24 had 2 bytes
                newZinst.T = SimReader.ReadSingle();// temperature
                newZinst.P = SimReader.ReadSingle();// pressure
                newZinst.dens = SimReader.ReadSingle();// gas density
                newZres.Add(newZinst);
            }
            return newZres;
        }

        ///<summary>
        ///helper function for TakeOver, takes in an array of concentration values removed arguement ConctrationCount because this number is division of prefix and suffix
        /// </summary>
        private void ReadConcentrations(int FirstIndex, ref float[,] Concentrations, bool ReadNodeNumber)
        {
            if (ReadNodeNumber)
            {
                long DataOffset = this._ofst_res + this._ofst_day + (this._size_res * TimeIndex) + this._ofst_csd + (this._size_csd * FirstIndex);
                SimReader.BaseStream.Seek(DataOffset - 1, SeekOrigin.Begin);
                if (this.version >= 24)
                {
                    this.SimReader.ReadInt32(); // index
                }
                else
                {
                    this.SimReader.ReadInt16(); // index; pre version 24 had 2 bytes
                }
            }
            for (int i = 0; i < Concentrations.GetLength(1); i++)
            {
                Concentrations[FirstIndex, i] = SimReader.ReadSingle(); // get number of contaminants results are ready for
            }
        }
        #endregion file helpers

        public enum node_result { temp, press, density }
        public enum path_result { pressure_diff, Flow0, Flow1 }
    }
}
