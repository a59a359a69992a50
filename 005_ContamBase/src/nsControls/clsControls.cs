using System;
using System.Collections.Generic;
using ContamBase.nsElements;
using ContamBase.nsIcons;
using ContamBase.nsLevel;

namespace ContamBase.nsControls
{
	/// <summary>
	/// Base class to all CONTAM control elements.
	/// </summary>
	public class baseControl : BaseElement, IBaseIcon
	{
		#region Enumerations and Conversion; Observe the Integrity of the Information
		/// <summary>
		/// Enumeration for describing the type of control.
		/// </summary>
		public enum controlType
		{
			/// <summary>
			/// The default value for an unselected control type.
			/// </summary>
			CT_PHT = -1,
			/// <summary>
			/// Sensor.
			/// </summary>
			CT_SNS,
			/// <summary>
			/// Schedule.
			/// </summary>
			CT_SCH,
			/// <summary>
			/// Setpoint.
			/// </summary>
			CT_SET,
			/// <summary>
			/// Constant Value File Control.
			/// </summary>
			CT_CVF,
			/// <summary>
			/// Discrete Value File Control.
			/// </summary>
			CT_DVF,
			/// <summary>
			/// Log Control.
			/// </summary>
			CT_LOG,
			/// <summary>
			/// Passthrough Control.
			/// </summary>
			CT_PAS,
			/// <summary>
			/// Modulate Control.
			/// </summary>
			CT_MOD,
			/// <summary>
			/// Hysteresis Control.
			/// </summary>
			CT_HYS,
			/// <summary>
			/// Absolute Value Control.
			/// </summary>
			CT_ABS,
			/// <summary>
			/// Binary Control.
			/// </summary>
			CT_BIN,
			/// <summary>
			/// Daylight Saving Incrementer Control.
			/// </summary>
			CT_DLS,
			/// <summary>
			/// Time Delay Control.
			/// </summary>
			CT_DLX,
			/// <summary>
			/// Integral Control.
			/// </summary>
			CT_INT,
			/// <summary>
			/// Rate-of-Change Control.
			/// </summary>
			CT_RAV,
			/// <summary>
			/// Invert Control.
			/// </summary>
			CT_INV,
			/// <summary>
			/// And Function Control.
			/// </summary>
			CT_AND,
			/// <summary>
			/// Or Function Control.
			/// </summary>
			CT_OR,
			/// <summary>
			/// Xor Function Control.
			/// </summary>
			CT_XOR,
			/// <summary>
			/// Add Control.
			/// </summary>
			CT_ADD,
			/// <summary>
			/// Subtract Control.
			/// </summary>
			CT_SUB,
			/// <summary>
			/// Multiply Control.
			/// </summary>
			CT_MUL,
			/// <summary>
			/// Divide Control.
			/// </summary>
			CT_DIV,
			/// <summary>
			/// Sum Control.
			/// </summary>
			CT_SUM,
			/// <summary>
			/// Average Control.
			/// </summary>
			CT_AVG,
			/// <summary>
			/// Maximum Value Control.
			/// </summary>
			CT_MAX,
			/// <summary>
			/// Minimum value control.
			/// </summary>
			CT_MIN,
			/// <summary>
			/// Lower Limit Switch Control.
			/// </summary>
			CT_LLS,
			/// <summary>
			/// Upper Limit Switch Control.
			/// </summary>
			CT_ULS,
			/// <summary>
			/// Lower Bound Switch Control.
			/// </summary>
			CT_LBS,
			/// <summary>
			/// Upper Bound Switch Control.
			/// </summary>
			CT_UBS,
			/// <summary>
			/// Lower Limit Clamp Control.
			/// </summary>
			CT_LLC,
			/// <summary>
			/// Upper Limit Clamp Control.
			/// </summary>
			CT_ULC,
			/// <summary>
			/// Proportional Control.
			/// </summary>
			CT_PC1,
			/// <summary>
			/// Proportional, Integral Control.
			/// </summary>
			CT_PI1,
			/// <summary>
			/// Supply Fan System Control.
			/// </summary>
			CT_SUP,
			/// <summary>
			/// Sensor Relationship Control.
			/// </summary>
			CT_SEN,
			/// <summary>
			/// Exponent Control.
			/// </summary>
			CT_EXP,
			/// <summary>
			/// Natural Logrithm Control.
			/// </summary>
			CT_LGN,
			/// <summary>
			/// Base-10 Logrithm Control.
			/// </summary>
			CT_LG1,
			/// <summary>
			/// Power Control.
			/// </summary>
			CT_POW,
			/// <summary>
			/// Square Root Control.
			/// </summary>
			CT_SQT,
			/// <summary>
			/// Polynomial Control.
			/// </summary>
			CT_PLY,
			/// <summary>
			/// Sine Control.
			/// </summary>
			CT_SIN,
			/// <summary>
			/// Cosine Control.
			/// </summary>
			CT_COS,
			/// <summary>
			/// Tangent Control.
			/// </summary>
			CT_TAN,
			/// <summary>
			/// Modulo Control.
			/// </summary>
			CT_MDU,
			/// <summary>
			/// Ceiling Control.
			/// </summary>
			CT_CEL,
			/// <summary>
			/// Floor Control.
			/// </summary>
			CT_FLR,
			/// <summary>
			/// Wind Sense Control.
			/// </summary>
			CT_SPH,
			/// <summary>
			/// Relative Density Sensor.
			/// </summary>
			CT_IRS,
			/// <summary>
			/// Relative Species Sensor.
			/// </summary>
			CT_ARS
		}
		/// <summary>
		/// Control names
		/// </summary>
		private static string[] ctrl_names = {
			"sns", "sch", "set", "cvf", "dvf", "log", "pas",
			"mod", "hys", "abs", "bin", "dls", "dlx", "int", "rav", "inv",
			"and", "or", "xor", "add", "sub", "mul", "div", "sum", "avg", "max",
			"min", "lls", "uls", "lbs", "ubs", "llc", "ulc", "pc1", "pi1", "sup",
			"sns", "exp", "lgn", "lg1", "pow", "sqt", "ply", "sin", "cos", "tan",
			"mdu", "cel", "flr", "sph", ""};

		#endregion

		int _nr = 0;
		/// <summary>
		/// Unique number identifier.
		/// </summary>
		public int nr
		{
			get
			{
				return _nr;
			}
			set
			{
				if (value < 1) throw new Exception("Control number cannot be less than 1.");
				_nr = value;
			}
		}
		/// <summary>
		/// The control type.
		/// </summary>
		protected controlType ctype;
		/// <summary>
		/// The control type as a readable enumeration.
		/// </summary>
		public controlType control_type
		{
			get
			{
				return ctype;
			}
		}
		/// <summary>
		/// The control type as a string.
		/// </summary>
		public string ctrl_name
		{
			get
			{
				return ctrl_names[(int)ctype];
			}
		}
		/// <summary>
		/// Number of inputs required by this control in the given context.
		/// </summary>
		public short inreq;
		/// <summary>
		/// Number of inputs actually present in the file which define
		/// this control. Currently unused/ignored.
		/// </summary>
		protected short inact;

		/// <summary>
		/// Number of linked phantom controls.
		/// </summary>
		public int nphref;

		/// <summary>
		/// bit no osc
		/// </summary>
		public bool CF_OSC;

		/// <summary>
		/// bit no delay
		/// </summary>
		public bool CF_TAU;

		/// <summary>
		/// bit s cell
		/// </summary>
		public bool S_CELL;

		/// <summary>
		/// Control sequence number.
		/// </summary>
		public int cseqnr;
		/// <summary>
		/// The bitfield combination of CF_OSC, CF_TAU, and S_CELL
		/// </summary>
		public short flags
		{
			get
			{
				int c = 0;
				if (CF_OSC) c |= 1;
				if (CF_TAU) c |= 2;
				if (S_CELL) c |= 4;
				return (short)c;
			}
			set
			{
				CF_OSC = ((value & 1) > 0);
				CF_TAU = ((value & 2) > 0);
				S_CELL = ((value & 4) > 0);
			}
		}

		/// <summary>
		/// Integer value that specifies the input node number 1 of the control element.
		/// </summary>
		public int cInputNodeNumber1;

		/// <summary>
		/// Integer value that specifies the input node number 2 of the control element.
		/// </summary>
		public int cInputNodeNumber2;

		/// <summary>
		/// Reference to the object that this control element uses as input value 1
		/// </summary>
		public baseControl cInputNode1;

		/// <summary>
		/// Reference to the object that this control element uses as input value 2
		/// </summary>
		public baseControl cInputNode2;

		/// <summary>
		/// Creates a new control element of the corresponding type.
		/// </summary>
		/// <param name="nr">Control ticket number.</param>
		/// <param name="type">Corresponding control type.</param>
		public baseControl(int nr, controlType type)
			: base(ElementGroup.Control)
		{
			_nr = nr;
			ctype = type;
		}
	}

	#region CT_SNS
	/// <summary>
	/// Describes the sensor in a CONTAM sensor control.
	/// </summary>
	public class ct_sns : baseControl
	{
		#region Enumerations: Support the Task with Concise and Appropriate Work Methods

		/// <summary>
		/// Enumeration for the type of sensor.
		/// </summary>
		public enum sensorType
		{
			/// <summary>
			/// A sensor that detects something about a zone.
			/// </summary>
			zone = 1,
			/// <summary>
			/// A sensor that detects something about a path.
			/// </summary>
			path = 2,
			/// <summary>
			/// A sensor that detects something about a junction.
			/// </summary>
			junction = 3,
			/// <summary>
			/// A sensor that detects something about a duct.
			/// </summary>
			duct = 4,
			/// <summary>
			/// A sensor that detects something about pressure exponent values.
			/// </summary>
			pexp = 5,
			/// <summary>
			/// A sensor that detects something about a terminal.
			/// </summary>
			term = 6
		}

		/// <summary>
		/// Enumeration for the type of measurement taken.
		/// </summary>
		public enum enuMeasure
		{
			/// <summary>
			/// Detects a contaminant or a subset of contaminants.
			/// </summary>
			contaminant = 0,
			/// <summary>
			/// Detects temperature.
			/// </summary>
			temperature = 1,
			/// <summary>
			/// Detects flow rate.
			/// </summary>
			flow_rate = 2,
			/// <summary>
			/// Detects pressure difference.
			/// </summary>
			dP = 3,
			/// <summary>
			/// Detects gage pressure.
			/// </summary>
			Pgage = 4,
			/// <summary>
			/// Detects occupancy.
			/// </summary>
			zone_occupancy = 5
		}
		#endregion

		/// <summary>
		/// Value added (subtracted) after multiplication.
		/// </summary>
		public float offset;
		/// <summary>
		/// Value to multiply the input signal by.
		/// </summary>
		public float scale;
		/// <summary>
		/// Time constant for a lag on the signal.
		/// </summary>
		public float tau;
		/// <summary>
		/// The handle to the element this sensor is tracking.
		/// </summary>
		public int source;
		/// <summary>
		/// The object reference for the element this sensor is tracking.
		/// </summary>
		public object src;
		/// <summary>
		/// The type of sensor this is.
		/// </summary>
		public sensorType stype;
		/// <summary>
		/// The measurement this sensor is taking.
		/// </summary>
		public enuMeasure measure;
		/// <summary>
		/// The X-coordinate at which to place a wind sensor.
		/// </summary>
		public float X;
		/// <summary>
		/// The Y-coordinate at which to place a wind sensor.
		/// </summary>
		public float Y;
		/// <summary>
		/// The relative height at which to place a wind sensor.
		/// </summary>
		public float relHt;
		/// <summary>
		/// Unit code for the pressure probe coordinates (X, Y, relHt).
		/// </summary>
		public short u_XYZ;
		public ISpecies species;

		/// <summary>
		/// Creates an instance of the sensor control.
		/// </summary>
		/// <param name="nr">The control ticket number.</param>
		public ct_sns(int nr) : base(nr, controlType.CT_SNS)
		{
			relHt = 0.0f;
			X = 0.0f;
			Y = 0.0f;
		}

	}
	#endregion

	#region CT_SCH
	/// <summary>
	/// Describes schedule controls.
	/// </summary>
	public class ct_sch : baseControl
	{
		/// <summary>
		/// Pointer to the week schedule.
		/// </summary>
		public WeekSchedule cWSched;

		/// <summary>
		/// Creates an instance of the schedule.
		/// </summary>
		/// <param name="nr">Control ticket number.</param>
		public ct_sch(int nr) : base(nr, controlType.CT_SCH) { }
	}
	#endregion


	#region CT_SET
	/// <summary>
	/// Describes control setpoints.
	/// </summary>
	public class ct_set : baseControl
	{
		/// <summary>
		/// Specifies the numeric control value that is to be returned by CONTAM.
		/// Any numeric, floating point number is accepted, but it is recommended that a value between -1 (for full closure)
		/// and +1 (full opening) be used. The latter is required at least by AFEs that use the value of the control.
		/// </summary>
		public float cValue;

		/// <summary>
		/// Instantiates an instance of the setpoint control.
		/// </summary>
		/// <param name="nr">The control ticket number for this control element.</param>
		public ct_set(int nr) : base(nr, controlType.CT_SET) { }
	}
	#endregion

	#region CT_CDVF
	/// <summary>
	/// Describes a CVF or DVF control.
	/// </summary>
	public class ct_cdvf : baseControl
	{
		/// <summary>
		/// Value for an enumeration used to determine whether this object is a CVF or DVF.
		/// </summary>
		public enum vfType
		{
			CVF,
			DVF
		}
		/// <summary>
		/// Name of the value referenced by this control (e.g. DoorPos, FanSpd).
		/// </summary>
		public string cvalue_name;

		/// <summary>
		/// Instantiates an instance of this CVF or DVF. 
		/// </summary>
		/// <param name="nr">The control ticket number.</param>
		/// <param name="enuVFType">An enumeration indicating whether this is a CVF or DVF.</param>
		public ct_cdvf(int nr, vfType enuVFType) : base(nr, controlType.CT_CVF)
		{
			if (enuVFType == vfType.DVF)
				ctype = controlType.CT_DVF;
		}
	}
	#endregion

	#region CT_LOG
	/// <summary>
	/// Describes a log control.
	/// </summary>
	public class ct_log : baseControl
	{
		/// <summary>
		/// Value added (subtracted) after multiplication.
		/// </summary>
		public float coffset;
		/// <summary>
		/// Value to multiply the input signal by
		/// </summary>
		public float cscale;
		/// <summary>
		/// Vector now uses native units.
		/// </summary>
		public bool cudef;
		/// <summary>
		/// Header line for this vector.
		/// </summary>
		public string cheader;
		/// <summary>
		/// Units for this vector.
		/// </summary>
		public string cunits;

		/// <summary>
		/// Creates an instance of a log control
		/// </summary>
		/// <param name="nr">The control ticket number.</param>
		public ct_log(int nr) : base(nr, controlType.CT_LOG) { }
	}
	#endregion

	#region CT_MOD
	/// <summary>
	/// Describes a modulate control.
	/// </summary>
	public class ct_mod : baseControl
	{
		/// <summary>
		/// Value added (subtracted) after multiplication.
		/// </summary>
		public float coffset;
		/// <summary>
		/// Value to multiply the input signal by
		/// </summary>
		public float cscale;

		/// <summary>
		/// Creates a modulate control.
		/// </summary>
		/// <param name="nr">The control ticket number.</param>
		public ct_mod(int nr) : base(nr, controlType.CT_MOD) { }
	}
	#endregion

	#region CT_HYS
	/// <summary>
	/// Describes a hysteresis control.
	/// </summary>
	public class ct_hys : baseControl
	{
		/// <summary>
		/// The amount of slack between the two setpoints.
		/// </summary>
		public float cslack;
		/// <summary>
		/// Set to 0 or 1; the control's initial state.
		/// </summary>
		public float coldsig;
		/// <summary>
		/// Slope of the hysteresis.
		/// </summary>
		public float slope
		{
			get
			{
				return 1 / (1 - cslack);
			}
		}

		/// <summary>
		/// Creates a hysteresis control.
		/// </summary>
		/// <param name="nr">The control ticket number.</param>
		public ct_hys(int nr) : base(nr, controlType.CT_HYS) { }
	}
	#endregion

	#region CT_DLS
	/// <summary>
	/// Describes a daylight saving incrementer control.
	/// </summary>
	public class ct_dls : baseControl
	{
		/// <summary>
		/// Schedule of times for events to be considered to occur. Values are between 0 and 1.
		/// If control signal is supposed to be true at that time.
		/// 
		/// Schedule for increments.
		/// </summary>
		public IDaySchedule cdsincr;
		/// <summary>
		/// Schedule of times for events to be considered to occur. Values are between 0 and 1.
		/// If control signal is supposed to be true at that time.
		/// 
		/// Schedule for decrements.
		/// </summary>
		public IDaySchedule cdsdecr;

		/// <summary>
		/// Creates an instance of the day light savings incrementer control.
		/// </summary>
		/// <param name="nr">The control ticket number.</param>
		public ct_dls(int nr) : base(nr, controlType.CT_DLS) { }
	}
	#endregion

	#region CT_DLX
	/// <summary>
	/// Time delay control, CT_DLX.
	/// </summary>
	public class ct_dlx : baseControl
	{
		/// <summary>
		/// Time delay for the transition from false to true (0)
		/// </summary>
		public int ctauincr;
		/// <summary>
		/// Time delay for the transition from true to false (1.)
		/// </summary>
		public int ctaudecr;

		/// <summary>
		/// Creates an instance of the associated control element.
		/// </summary>
		/// <param name="nr">The control ticket number.</param>
		public ct_dlx(int nr) : base(nr, controlType.CT_DLX) { }
	}
	#endregion

	#region CT_RAV
	/// <summary>
	/// Rate-of-change control.
	/// </summary>
	public class ct_rav : baseControl
	{
		/// <summary>
		/// Time span over which the difference in control signal is used to estimate rate of change.
		/// </summary>
		public int ctspan;

		/// <summary>
		/// Creates an instance of the associated control element.
		/// </summary>
		/// <param name="nr">The control ticket number.</param>
		public ct_rav(int nr) : base(nr, controlType.CT_RAV) { }
	}
	#endregion



	#region CT_SUMAVG
	/// <summary>
	/// Describes a sum, maximum, minimum, or average control.
	/// </summary>
	public class ct_sumavg : baseControl
	{
		/// <summary>
		/// An enumeration describing the type of control this is.
		/// </summary>
		public enum sumavg_type
		{
			/// <summary>
			/// The sum of the inputs.
			/// </summary>
			sum = 0,
			/// <summary>
			/// The average of the inputs.
			/// </summary>
			avg = 1,
			/// <summary>
			/// The maximum value of the inputs.
			/// </summary>
			max = 2,
			/// <summary>
			/// The minimum value of the inputs
			/// </summary>
			min = 3
		}
		/// <summary>
		/// A list of control handles.
		/// </summary>
		public List<int> ctrlNumbers;
		/// <summary>
		/// Controls which match the control handles.
		/// </summary>
		public List<baseControl> Nodes;

		/// <summary>
		/// Creates a sum or average control.
		/// </summary>
		/// <param name="nr">The control ticket number.</param>
		public ct_sumavg(int nr, sumavg_type stype) : base(nr, controlType.CT_SUM)
		{
			switch (stype)
			{
				case sumavg_type.avg:
					ctype = controlType.CT_AVG;
					break;
				case sumavg_type.max:
					ctype = controlType.CT_MAX;
					break;
				case sumavg_type.min:
					ctype = controlType.CT_MIN;
					break;
				case sumavg_type.sum:
					ctype = controlType.CT_SUM;
					break;
				default:
					break;
			}
		}
	}
	#endregion

	#region CT_BS_TYPE
	/// <summary>
	/// Limit switch control.
	/// </summary>
	public class ct_bs : baseControl
	{
		/// <summary>
		/// Enumeration indicating whether this is a lower- or upper-bound control.
		/// </summary>
		public enum band_type
		{
			/// <summary>
			/// For an upper-bound control.
			/// </summary>
			upper = 0,
			/// <summary>
			/// For a lower-bound control.
			/// </summary>
			lower = 1
		}


		/// <summary>
		/// Range switch band.
		/// </summary>
		public float cband;

		/// <summary>
		/// Creates an instance of a lower- or upper-bound switch.
		/// </summary>
		/// <param name="nr">The control ticket number.</param>
		/// <param name="btype">An enumeration indicating for a lower- or upper-bound switch.</param>
		public ct_bs(int nr, band_type btype) : base(nr, controlType.CT_LBS)
		{
			if (btype == band_type.upper)
				ctype = controlType.CT_UBS;
		}
	}
	#endregion

	#region CT_PC1
	/// <summary>
	/// Describes a simple proportional control.
	/// </summary>
	public class ct_pc1 : baseControl
	{
		/// <summary>
		/// Proportional gain.
		/// </summary>
		public float ckp;

		/// <summary>
		/// Creates a proportional control.
		/// </summary>
		/// <param name="nr">The ticket number.</param>
		public ct_pc1(int nr) : base(nr, controlType.CT_PC1) { }
	}
	#endregion

	#region CT_PI1
	/// <summary>
	/// Describes a proportional/integral control.
	/// </summary>
	public class ct_pi1 : baseControl
	{
		/// <summary>
		/// Proportional gain.
		/// </summary>
		public float ckp;
		/// <summary>
		/// Integral gain.
		/// </summary>
		public float cki;
		/// <summary>
		/// Initial control value (0,1)
		/// </summary>
		public float coldsig;
		/// <summary>
		/// Initial control value (0,...)
		/// </summary>
		public float colderr;

		/// <summary>
		/// Creates a proportional/integral control.
		/// </summary>
		/// <param name="nr">The ticket number.</param>
		public ct_pi1(int nr) : base(nr, controlType.CT_PI1) { }
	}
	#endregion

	#region CT_SUP
	/// <summary>
	/// Supply Fan System Control.
	/// </summary>
	public class ct_sup : baseControl
	{
		public bool cdef;
		///<summary>
		///Control sequence number.
		///</summary>
		public int cse;
		///<summary>
		///Input control ticket number.
		///</summary>
		public int cin;
		///<summary>
		///Output control ticket number.
		///</summary>
		public int cout;
		/// <summary>
		/// Reference to input control object
		/// </summary>
		public baseControl cpin;
		/// <summary>
		/// Reference to output control object.
		/// </summary>
		public baseControl cpout;
		public ctrlse sctrle;
		/// <summary>
		/// List of reference control objects.  These are the many passthroughs which the
		/// control calls based on its mode.
		/// </summary>
		public IconList<baseControl> pnl;

		/// <summary>
		/// Creates a system control.
		/// </summary>
		/// <param name="nr">The ticket number</param>
		public ct_sup(int nr) : base(nr, controlType.CT_SUP)
		{
			pnl = new IconList<baseControl>();
		}
	}
	#endregion

	#region CT_ply
	/// <summary>
	/// Describes a polynomial.
	/// </summary>
	public class ct_ply : baseControl
	{
		/// <summary>
		/// Coefficients.
		/// </summary>
		public float[] a = new float[10];
		/// <summary>
		/// This was n in dle.  It was never used, so I don't know that we will ever see it come into play.
		/// </summary>
		public int n;

		/// <summary>
		/// Creates an instance of a polynomial control.
		/// </summary>
		/// <param name="nr">The control handle.</param>
		public ct_ply(int nr) : base(nr, controlType.CT_PLY) { }
	}
	#endregion

	#region ctrlse

	/// <summary>
	/// Describes a control when contained within the context of a supply
	/// control object.
	/// </summary>
	public class ctrlse : BaseElement, IComparable<ctrlse>
	{
		public bool CF_DEF;
		public bool CF_SNS;
		public bool CF_PHT;
		internal int used;
		public short inreq;

		public baseControl pin;
		public baseControl pout;
		public IconList<baseControl> pnl;
		public ILevel pld;

		/// <summary>
		/// Flags.
		/// </summary>
		public short flags
		{
			get
			{
				int c;
				c = 0;
				if (CF_DEF) c |= 1;
				if (CF_SNS) c |= 2;
				if (CF_PHT) c |= 4;
				return (short)c;
			}
			set
			{
				CF_DEF = ((value & 1) > 0);
				CF_SNS = ((value & 2) > 0);
				CF_PHT = ((value & 4) > 0);
			}
		}

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ctrlse()
			: base(ElementGroup.Control)
		{
		}

		/// <summary>
		/// Compaison function for sorting.
		/// </summary>
		/// <param name="se"></param>
		/// <returns></returns>
		int IComparable<ctrlse>.CompareTo(ctrlse se)
		{
			return CompareNames(Name, se.Name);
		}
	}

	#endregion

}
