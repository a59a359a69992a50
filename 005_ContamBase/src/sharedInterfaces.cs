using System.Collections.ObjectModel;
using System.Collections.Generic;
using ContamBase.nsIcons;

namespace ContamBase
{
    #region Support Classes
    //Structure to hold location parameters
    //NOTE - individual variables are FIXED at r5!
	public struct LOCDAT
	{
		public float sinL;
		public float cosL;
		public float latd;
		public float lgtd;
		public float merid;
		public float tznr;
		public float altd;
		public float Tgrnd;
		public short utg;
		public short u_a;
	}

    //Structure to hold path / link parameters
	public struct PLDDATA
	{
		public string EWCfile;
		public string WPCfile;
		public string WPCdesc;
		public float X0;
		public float Y0;
		public float Z0;
		public float angle;
		public float epsSpcs;
		public float epsPath;
		public int tShift;
		public int tstep;
		public short dStart;
		public short dEnd;
		public int nspcs;
		public int npath;
		public short u_XYZ;
	}

	public enum nodeType : int
	{
		zone = 0,
		jctn = 1,
		term = 2
	}

	public enum linkType : int
	{
        path = 0,
        duct = 1,
        term = 2,
        leak = 3
    }

    //a node or a link of the airflow network, as listed in the cross-reference tables of the SIM file
    public class AFNode
    {
        public nodeType Type { get; }
        public int Number { get; }

        public AFNode(nodeType Type, int Number)
        {
            this.Type = Type;
            this.Number = Number;
        }
    }

    public class LinkNode
    {
        public linkType Type { get; }
        public int Number { get; }

        public LinkNode(linkType Type, int Number)
        {
            this.Type = Type;
            this.Number = Number;
        }
    }

    //results of the current time step: ambient (index 0) and node concentrations, weather, link and node flow data
    public class AllCurrentData
    {
        public float[,] Concentrations;
        public WRES_DAT wdat;
        public List<FRES_DAT> fdat;
        public List<ZRES_DAT> zdat;
    }


	//structure to hold run control parameters
	//NOTE - individual variables are FIXED at r5!
	public struct RCDAT
	{
		public short sim_af;
		public short afcalc;
		public short afmaxi;
		public float afrcnvg;
		public float afacnvg;
		public float afrelax;
		public short afslae;
		public int aflmaxi;
		public float aflcnvg;
		public short afrseq;
		public short aflinit;
		public short Tadj;

		public short sim_mf;
		public short ccmaxi;
		public float ccrcnvg;
		public float ccacnvg;
		public float ccrelax;
		public short mfnmthd;
		public short mfnrseq;
		public int mfnmaxi;
		public float mfnrcnvg;
		public float mfnacnvg;
		public float mfnrelax;
		public float mfngamma;
		public short mftmthd;
		public short mftrseq;
		public int mftmaxi;
		public float mftrcnvg;
		public float mftacnvg;
		public float mftrelax;
		public float mftgamma;
		public int mfcmthd;
		public int mfcrseq;
		public int mfcmaxi;
		public float mfcrcnvg;
		public float mfcacnvg;
		public float mfcrelax;
		public short cvode_mthd;
		public float cvode_rcnvg;
		public float cvode_acnvg;
		public float cvode_dtmax;

		public int sim_ht;
		public int httsmaxi;
		public float httsrelax;
		public float httsacnvg;
		public float httsrcnvg;
		public int htmethod;
		public int htitmax;
		public float htrelax;
		public float htrelcon;
		public float htabscon;
		public float htgamma;

		public short sim_transportSolver;
		public short sim_1dz;
		public short sim_1dd;
		public float celldx;
		public short sim_vjt;

		public short tsdens;
		public float tsrelax;
		public int tsmaxi;

		public int cnvgSS;
		public int densZP;
		public int stackD;
		public int dodMdt;

		public short date_st;
		public int time_st;
		public short date_0;
		public int time_0;
		public short date_1;
		public int time_1;
		public int time_step;
		public int time_list;
		public int time_scrn;
		public short restart;
		public short rstdate;
		public int rsttime;
		public short list;
		public int[] extra;

		public int pfsave;
		public int zfsave;
		public int zcsave;
		public int achvol;
		public int achsave;
		public int abwsave;
		public int cbwsave;
		public int expsave;
		public int ebwsave;
		public int zaasave;
		public int zbwsave;
		public int rzfsave;
		public int rzmsave;
		public int rz1save;
		public int srfsave;
		public int csmsave;
		public int clgsave;
		public int bcexsave;
		public int dcexsave;
		public int pfsqlsave;
		public int zfsqlsave;
		public int zcsqlsave;

		public short nrvals;
		public float[] rvals;

		public float g;
		public float densACH;
		public float bldgPres;
		public short doBldgFlowZ;
		public short doBldgFlowD;
		public short doBldgFlowC;
		public short ubp;
		public short uac2;
		public short uccc;
		public short uccn;
		public short ucct;
		public short uccv;
		public short ucdx;

		public short cfd_ctype;
		public float cfd_convcpl;
		public short cfd_var;
		public short cfd_imax;
		public short cfd_dtcmo;
		public short cfd_solver;
		public short cfd_smooth;

		public double cfd_conv_uvw;
		public double cfd_conv_t;
		public short WPC_Trigger;
	}
    #endregion

    /// <summary>
    /// As long as an interface is defined, we can implement a SimReader that doesn't even read from a file
    /// </summary>
    public interface ISimReader
    {
        ISimReader CreateNew();
        event clsProject.SimDateTimeChangeEventHandler DateTimeValueChange;

        bool SimOpen(string Filename, clsProject project);
        void SimClose();

        /// <summary>
        /// part of the minimum set of methods
        /// </summary>
        bool SetTimeIndex(int NewTimeIndex);

        bool SetDate(string NewDate);

        /// <summary>
        /// X refers to the fact that this is designed to work in XML - this format that is still a string for dates
        /// </summary>
        bool SetDateX(string NewDate);

        bool SetDate(short NewDate);
        bool SetTime(string Time);
        bool SetTime(int time);
        short[] DaysInSim();

        bool ReadRz1(string strRZ1Filename, int intCtmNumber, IconList<Zone> ZoneInfos);
        bool ReadRxr(string strRxrFileName, IconList<Zone> ZoneInfos);
        bool NextTimeStep();
        bool PreviousTimeStep();
        void ReadAllCurrentNodeConcentrations();
        bool ReadCurrentAmbientConditions();
        void ReadAllCurrentNodeConditions();
        void ReadAllCurrentLinkFlows();

        /// <summary>
        /// part of the minimum set of methods
        /// has to get updated when dates change!!
        /// </summary>
        List<int> TimesInCurrentDay();

        /// <summary>
        /// This class will be used to populated the Data object instances they will use.
        /// </summary>
        AllCurrentData GetAllCurrentData();

        int TimeIndex { get; }
        string currentTimeString { get; }
        bool ZoneFlowDataAvailable { get; }
        bool ZoneMassDataAvailable { get; }
        bool LinkDataAvailable { get; }

        short DateIndex { get; }

        short StartDate { get; }
        int StartTime { get; }
        short EndDate { get; }
        int EndTime { get; }
        ReadOnlyCollection<LinkNode> Links { get; }
        ReadOnlyCollection<AFNode> FlowNodes { get; }
        ReadOnlyCollection<AFNode> MassNodes { get; }
        int TimeStep { get; }
        int njct { get; }
        int ndct { get; }
        int npath { get; }
        int nzone { get; }
    }
}
