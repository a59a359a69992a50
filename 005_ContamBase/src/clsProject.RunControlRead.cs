/*
 * Reads the run-control section of a project file through a clsBribemexReader, one value at a time
 * in a fixed order. It fills sketch settings, two weather records, auxiliary file names, PLD data,
 * location data, solver and output settings, and CFD coupling settings. Each call either starts a
 * new line (firstwordnextline), takes the next word on the current line (nextword), or takes a
 * whole line (allofnextline). The sequence of calls and the points where new lines begin must
 * therefore match the file layout exactly, or every later value is read from the wrong place. The
 * ContamHT argument decides whether one extra heat-transfer line is expected. The method returns
 * true when a run date fails to parse or the end-of-section marker is wrong, and false when the
 * whole section is read.
 */
using System;
using System.IO;
using ContamBase.nsControls;
using ContamBase.nsDate;
using ContamBase.nsTime;
using System.IO.Compression;
using System.Linq;

namespace ContamBase
{
	public partial class clsProject
	{
		/// <summary>
		/// Expects the reader to be positioned just before the first run-control line. A true
		/// result means the read failed, and false means success. Every field assigned before a
		/// failure keeps its new value, so the project can be left partly updated.
		/// </summary>
		private bool run_read(clsBribemexReader FileReader, bool ContamHT)
		{
			//this is the first record in file
			height = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "sketch height", "run data");
			// Width, units, temperature, north angle and wind-profile inputs continue on the same
			// line that the height read opened, up to Wind_a.
			width = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "sketch width", "run data");
			Def_units = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "default units", "run data");
			Def_flows = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "default flow units", "run data");
			// The working flow units start out equal to the default flow units just read.
			FlowUnits = Def_flows;
			Def_T = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "default temperature", "run data");
			UdefT = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "default temperature units", "run data");
			Rel_N = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "true north", "run data"); ;    //degrees from Y axis
			Wind_H = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "elevation for reference wind speed", "run data");   //reference elevation
			UwH = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "wind speed untis", "run data");
			Wind_Ao = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "local terrain constant", "run data");  //local terrain constant
			Wind_a = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "velocity profile exponent", "run data");   //velocity profile exponent
			// Can run only after Wind_H, Wind_Ao and Wind_a have been read. WPmod = Wind_Ao * (0.1
			// * Wind_H)^Wind_a, and the next line squares it. Example: Wind_Ao = 0.6, Wind_H = 20,
			// Wind_a = 0.25 gives 2^0.25 ≈ 1.189, so 0.6 * 1.189 ≈ 0.7135, and squaring gives ≈
			// 0.509. With Wind_H = 10 the power term is 1, so WPmod is simply Wind_Ao squared.
			WPmod = Wind_Ao * (float)Math.Pow(.1 * Wind_H, Wind_a);
			WPmod *= WPmod;
			// Scale, origin, y-axis and geometry-display settings are read from their own line,
			// which begins with scale_factor.
			scale_factor = FileReader.ReadSingle(clsBribemexReader.ReadTypes.firstwordnextline, "scale_factor", "run data");
			scale_units = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "scale_units", "run data");
			origin_row = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "origin_row", "run data");
			origin_col = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "origin_col", "run data");
			invert_y_axis = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "invert_y_axis", "run data");
			show_geom = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "show geom", "run data");

			//read in the default weather day
			Wthdat.Tambt = FileReader.ReadSingle(clsBribemexReader.ReadTypes.firstwordnextline, "ambient temperature", "weather data");
			// Wthdat follows a ten-value layout on one line: five single values, then five short
			// unit codes. Windat below uses the same layout on the next line. Only the section
			// label passed to the reader differs between the two.
			Wthdat.barpress = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "barometric pressure", "weather data");
			Wthdat.windspd = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "wind speed", "weather data");
			Wthdat.winddir = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "wind direction", "weather data");
			Wthdat.relhum = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "relative humidity", "weather data");
			Wthdat.daytyp = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "day type", "weather data");
			Wthdat.u_t = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "temperature units", "weather data");
			Wthdat.u_p = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "pressure units", "weather data");
			Wthdat.u_ws = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "wind speed units", "weather data");
			Wthdat.uwd = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "wind direction units", "weather data");

			//read in the wind profile weather data
			Windat.Tambt = FileReader.ReadSingle(clsBribemexReader.ReadTypes.firstwordnextline, "ambient temperature", "wind data");
			// Windat is read exactly like Wthdat but into a separate record, so the two can hold
			// different conditions.
			Windat.barpress = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "barometric pressure", "wind data");
			Windat.windspd = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "wind speed", "wind data");
			Windat.winddir = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "wind direction", "wind data");
			Windat.relhum = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "relative humidity", "wind data");
			Windat.daytyp = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "day type", "wind data");
			Windat.u_t = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "temperature units", "wind data");
			Windat.u_p = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "pressure units", "wind data");
			Windat.u_ws = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "wind speed units", "wind data");
			Windat.uwd = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "wind direction units", "wind data");

			// The four file names below each take a whole line, in this order: WTH, CTM, CVF, DVF.
			// Each raw string is passed through FileNameFix and the result overwrites the raw
			// value.
			WTHfile = FileReader.ReadString(clsBribemexReader.ReadTypes.allofnextline);
			WTHfile = FileNameFix(WTHfile);
			CTMfile = FileReader.ReadString(clsBribemexReader.ReadTypes.allofnextline);
			CTMfile = FileNameFix(CTMfile);
			// CVFfile and DVFfile are objects, and only their FileName is set here.
			CVFfile.FileName = FileReader.ReadString(clsBribemexReader.ReadTypes.allofnextline);
			CVFfile.FileName = FileNameFix(CVFfile.FileName);
			DVFfile.FileName = FileReader.ReadString(clsBribemexReader.ReadTypes.allofnextline);
			DVFfile.FileName = FileNameFix(DVFfile.FileName);

			//read in the PLD File Info
			PLDdat.WPCfile = FileReader.ReadString(clsBribemexReader.ReadTypes.allofnextline);
			// The WPC and EWC names get the same FileNameFix treatment. The description on the
			// line after them is stored as read.
			PLDdat.WPCfile = FileNameFix(PLDdat.WPCfile);
			PLDdat.EWCfile = FileReader.ReadString(clsBribemexReader.ReadTypes.allofnextline);
			PLDdat.EWCfile = FileNameFix(PLDdat.EWCfile);
			PLDdat.WPCdesc = FileReader.ReadString(clsBribemexReader.ReadTypes.allofnextline);
			// The PLD origin, rotation angle and coordinate units share one line.
			PLDdat.X0 = FileReader.ReadSingle(clsBribemexReader.ReadTypes.firstwordnextline, "CONTAM origin X", "PLD Data");
			PLDdat.Y0 = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "CONTAM origin Y", "PLD data");
			PLDdat.Z0 = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "CONTAM origin Z", "PLD data");
			PLDdat.angle = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "coordinate rotation", "PLD data");
			PLDdat.u_XYZ = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "coordinate units", "PLD data");
			// The tolerances line continues through tShift, dStart, dEnd, two booleans and
			// WPC_Trigger. All ten values must be present on that line.
			PLDdat.epsPath = FileReader.ReadSingle(clsBribemexReader.ReadTypes.firstwordnextline, "path tolerance", "PLD data");
			PLDdat.epsSpcs = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "species tolerance", "PLD data");
			// The time and date strings are converted by the utility methods, and the results are
			// stored directly. Unlike the run dates further down, these conversions are not
			// checked for a status.
			PLDdat.tShift = TimeUtilities.StringTimeToIntTime(FileReader.ReadString(clsBribemexReader.ReadTypes.nextword));
			PLDdat.dStart = DateUtilities.StringDateXToIntDateX(FileReader.ReadString(clsBribemexReader.ReadTypes.nextword));
			PLDdat.dEnd = DateUtilities.StringDateXToIntDateX(FileReader.ReadString(clsBribemexReader.ReadTypes.nextword));
			UseWPCwp = FileReader.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
			UseWPCmf = FileReader.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
			RunControlData.WPC_Trigger = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "WPC_Trigger", "simulation data");
			// Derived only after both booleans are read. UseWPC is true when either wind pressure
			// or mass fraction use is enabled.
			UseWPC = UseWPCmf || UseWPCwp;

			//read in location data
			Locdat.latd = FileReader.ReadSingle(clsBribemexReader.ReadTypes.firstwordnextline, "latitude", "location data");
			// The factor 0.0174532925 is pi/180, which converts latitude from degrees to radians
			// before the sine and cosine are taken. Example: latd = 30 gives sinL = 0.5 and cosL ≈
			// 0.866. Both depend only on latitude and are computed once here.
			Locdat.sinL = (float)Math.Sin(Locdat.latd * 0.0174532925);
			Locdat.cosL = (float)Math.Cos(Locdat.latd * 0.0174532925);
			Locdat.lgtd = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "longitude", "location data");
			Locdat.tznr = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "time zone number", "location data");
			Locdat.altd = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "altitude", "location data");
			Locdat.Tgrnd = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "ground temperature", "location data");
			Locdat.utg = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "temperature units", "location data");
			Locdat.u_a = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "altitude units", "location data");

			//read in run control data
			RunControlData.sim_af = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "airflow simulation type", "simulation data");
			// This line holds nine airflow solver values, from sim_af through ubp.
			RunControlData.afcalc = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "N-R method for non-linear eqns", "simulation data");
			RunControlData.afmaxi = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "max airflow iterations", "simulation data");
			RunControlData.afrcnvg = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "relative airflow convergence factor", "simulation data");
			RunControlData.afacnvg = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "absolute airflow convergence factor", "simulation data");
			RunControlData.afrelax = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "flow under-relaxation coefficient", "simulation data");
			RunControlData.uac2 = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "units for absolute airflow convergence factor", "simulation data");
			RunControlData.bldgPres = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "pressurization", "simulation data");
			RunControlData.ubp = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "units for perssurization", "simulation data");
			// The linear airflow solver line starts here. aflmaxi is read as an integer while its
			// neighbours are shorts, so the reader's range checks differ for that word.
			RunControlData.afslae = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "method for airflow SLAE", "simulation data");
			RunControlData.afrseq = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "resequence the linear equations", "simulation data");
			RunControlData.aflmaxi = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "maximum number of iterations (PCG)", "simulation data");
			RunControlData.aflcnvg = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "relative convergence factor for (PCG)", "simulation data");
			RunControlData.aflinit = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "do linear airflow initialization", "simulation data");
			RunControlData.Tadj = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "use temperature adjustment", "simulation data");
			// The cyclic contaminant solver line has six values, ending with the unit code uccc.
			RunControlData.sim_mf = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "contaminant simulation type", "simulation data");
			RunControlData.ccmaxi = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "maximum number of iterations (cyclic)", "simulation data");
			RunControlData.ccrcnvg = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "relative convergence factor (cyclic)", "simulation data");
			RunControlData.ccacnvg = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "absolute convergence factor (cyclic)", "simulation data");
			RunControlData.ccrelax = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "over-relaxation coefficient (cyclic)", "simulation data");
			RunControlData.uccc = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "units forabsolute convergence factor", "simulation data");
			// The non-trace and trace solver lines follow the same eight-value layout: method,
			// resequence flag, iterations, relative and absolute convergence, relaxation, gamma
			// and units.
			RunControlData.mfnmthd = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "non-trace method", "simulation data");
			RunControlData.mfnrseq = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "resequence the linear equations (non-trace)", "simulation data");
			RunControlData.mfnmaxi = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "maximum iterations (non-trace)", "simulation data");
			RunControlData.mfnrcnvg = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "desired relative convergence (non-trace)", "simulation data");
			RunControlData.mfnacnvg = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "desired absolute convergence (non-trace)", "simulation data");
			RunControlData.mfnrelax = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "relaxation coefficient (non-trace)", "simulation data");
			RunControlData.mfngamma = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "trapezoidal integration factor (non-trace)", "simulation data");
			RunControlData.uccn = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "units for desired absolute convergence (non-trace)", "simulation data");
			RunControlData.mftmthd = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "trace method", "simulation data");
			RunControlData.mftrseq = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "resequence the linear equations (trace)", "simulation data");
			RunControlData.mftmaxi = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "maximum iterations (trace)", "simulation data");
			RunControlData.mftrcnvg = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "desired relative convergence (trace)", "simulation data");
			RunControlData.mftacnvg = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "desired absolute convergence (trace)", "simulation data");
			RunControlData.mftrelax = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "relaxation coefficient (trace)", "simulation data");
			RunControlData.mftgamma = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "trapezoidal integration factor (trace)", "simulation data");
			RunControlData.ucct = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "units for desired absolute convergence (trace)", "simulation data");
			// The cvode line has the same shape as the two lines above but no gamma value, so it
			// holds seven values.
			RunControlData.mfcmthd = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "cvode method", "simulation data");
			RunControlData.mfcrseq = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "resequence the linear equations (cvode)", "simulation data");
			RunControlData.mfcmaxi = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "maximum iterations (cvode)", "simulation data");
			RunControlData.mfcrcnvg = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "desired relative convergence (cvode)", "simulation data");
			RunControlData.mfcacnvg = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "desired absolute convergence (cvode)", "simulation data");
			RunControlData.mfcrelax = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "relaxation coefficient (cvode)", "simulation data");
			RunControlData.uccv = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "units for desired absolute convergence (cvode)", "simulation data");
			// The transport solver line holds the 1D zone and duct switches, the cell length, the
			// junction-temperature flag and the cell length units.
			RunControlData.sim_transportSolver = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "sim_transportSolver", "simulation data");
			RunControlData.sim_1dz = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "use 1d Zones", "simulation data");
			RunControlData.sim_1dd = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "use 1D ducts", "simulation data");
			RunControlData.celldx = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "1D cell length", "simulation data");  //cell length for 1-D solution
			RunControlData.sim_vjt = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "compute variable junction temperatures", "simulation data");
			RunControlData.ucdx = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "units for 1D cell length", "simulation data");
			// The cvode non-linear method line holds four values, ending with dtmax.
			RunControlData.cvode_mthd = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "cvode non-linear method", "simulation data");
			RunControlData.cvode_rcnvg = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "cvode_rcnvg", "simulation data");
			RunControlData.cvode_acnvg = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "cvode_acnvg", "simulation data");
			RunControlData.cvode_dtmax = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "dtmax", "simulation data");
			// The heat-transfer line exists only when ContamHT is true. When it is false, these
			// fields are not assigned here and the next read starts on the following line. The
			// flag must therefore agree with the file, or every later value shifts by one line.
			if (ContamHT)
			{
				RunControlData.sim_ht = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "sim_ht", "simulation data");
				RunControlData.htmethod = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "htmethod", "simulation data");
				RunControlData.htitmax = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "htitmax", "simulation data");
				RunControlData.htrelax = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "htrelax", "simulation data");
				RunControlData.htrelcon = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "htrelcon", "simulation data");
				RunControlData.htabscon = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "htabscon", "simulation data");
				RunControlData.htgamma = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "htgamma", "simulation data");
				RunControlData.httsmaxi = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "httsmaxi", "simulation data");
				RunControlData.httsrelax = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "httsrelax", "simulation data");
				RunControlData.httsrcnvg = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "httsrcnvg", "simulation data");
				RunControlData.httsacnvg = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "httsacnvg", "simulation data");
			}
			// The density and time-step line holds seven values, tsdens through dodMdt.
			RunControlData.tsdens = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "vary density during time step", "simulation data");
			RunControlData.tsrelax = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "under-relaxation factor for calculating dM/dt", "simulation data");
			RunControlData.tsmaxi = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "maximum number of time step iterations (density changes)", "simulation data");
			// tsmaxi is clamped to a minimum of 2. A file value of 0 or 1 becomes 2, and 5 stays
			// 5.
			if (RunControlData.tsmaxi < 2)
				RunControlData.tsmaxi = 2;
			RunControlData.cnvgSS = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "converge S.S. flows varying air density", "simulation data");
			RunControlData.densZP = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "use zone pressure to compute air density", "simulation data");
			RunControlData.stackD = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "vary D with H in stack calculation", "simulation data");
			RunControlData.dodMdt = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "include dMdt in airflow calculation", "simulation data");
			// StringDateToIntDate returns a status string and writes the parsed value into the out
			// field. Any status other than "ok" ends the read with true, without raising a
			// message. Because the argument is an out parameter, date_st has already been written
			// by the time the check fails.
			if (DateUtilities.StringDateToIntDate(FileReader.ReadString(clsBribemexReader.ReadTypes.firstwordnextline), out RunControlData.date_st) != "ok")
				return true;
			// The time strings on this line are converted without a status check. Only the three
			// dates on the line can abort the read.
			RunControlData.time_st = TimeUtilities.StringTimeToIntTime(FileReader.ReadString(clsBribemexReader.ReadTypes.nextword));
			if (DateUtilities.StringDateToIntDate(FileReader.ReadString(clsBribemexReader.ReadTypes.nextword), out RunControlData.date_0) != "ok")
				return true;
			// The start date and time of the run, date_0 and time_0, follow the steady-state date
			// and time on the same line.
			RunControlData.time_0 = TimeUtilities.StringTimeToIntTime(FileReader.ReadString(clsBribemexReader.ReadTypes.nextword));
			if (DateUtilities.StringDateToIntDate(FileReader.ReadString(clsBribemexReader.ReadTypes.nextword), out RunControlData.date_1) != "ok")
				return true;
			// End date and time follow. The three interval values after them still belong to the
			// same line.
			RunControlData.time_1 = TimeUtilities.StringTimeToIntTime(FileReader.ReadString(clsBribemexReader.ReadTypes.nextword));
			RunControlData.time_step = TimeUtilities.StringTimeToIntTime(FileReader.ReadString(clsBribemexReader.ReadTypes.nextword));
			// time_list and time_scrn are converted by the same time parser as time_step, so all
			// three use the same string format.
			RunControlData.time_list = TimeUtilities.StringTimeToIntTime(FileReader.ReadString(clsBribemexReader.ReadTypes.nextword));  //duration between data saves
			RunControlData.time_scrn = TimeUtilities.StringTimeToIntTime(FileReader.ReadString(clsBribemexReader.ReadTypes.nextword));
			// The restart line holds the flag, then the restart date, which is checked like the
			// run dates, and then the restart time.
			RunControlData.restart = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "use restart file", "simulation data");
			if (DateUtilities.StringDateToIntDate(FileReader.ReadString(clsBribemexReader.ReadTypes.nextword), out RunControlData.rstdate) != "ok")
				return true;
			RunControlData.rsttime = TimeUtilities.StringTimeToIntTime(FileReader.ReadString(clsBribemexReader.ReadTypes.nextword));
			// The output line mixes types: a short, a boolean read into DoDlg, and three integer
			// save flags.
			RunControlData.list = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "output format parameter", "simulation data");
			DoDlg = FileReader.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
			RunControlData.pfsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save path flow results flag", "simulation data");
			RunControlData.zfsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save zone flow results flag", "simulation data");
			RunControlData.zcsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save zone ctm results flag", "simulation data");
			// The results save flags are read as integers. They are spread over this line and the
			// next two, with seven, six and five values respectively.
			RunControlData.achvol = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "save achvol flag", "simulation data");
			RunControlData.achsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save ach results flag", "simulation data");
			RunControlData.abwsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save abw results flag", "simulation data");
			RunControlData.cbwsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save cbw results flag", "simulation data");
			RunControlData.expsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save exp results flag", "simulation data");
			RunControlData.ebwsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save ebw results flag", "simulation data");
			RunControlData.zaasave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save zaa results flag", "simulation data");
			RunControlData.zbwsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save zbw results flag", "simulation data");
			RunControlData.rzfsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "save rzf results flag", "simulation data");
			RunControlData.rzmsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save rzm results flag", "simulation data");
			RunControlData.rz1save = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save rz1 results flag", "simulation data");
			RunControlData.csmsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save csm flag", "simulation data");
			RunControlData.srfsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save srf flag", "simulation data");
			RunControlData.clgsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save log file flag", "simulation data");
			// The CEX and SQL output flags occupy their own line.
			RunControlData.bcexsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "save basic cex file flag", "simulation data");
			RunControlData.dcexsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save detailed cex file flag", "simulation data");
			RunControlData.pfsqlsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save path flow sql file flag", "simulation data");
			RunControlData.zfsqlsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save zone flow sql file flag", "simulation data");
			RunControlData.zcsqlsave = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save zone contaminant sql file flag", "simulation data");
			// densACH and g start the line, and the sixteen extra values after them continue on
			// the same line.
			RunControlData.densACH = FileReader.ReadSingle(clsBribemexReader.ReadTypes.firstwordnextline, "density used for ACH calculation", "simulation data");
			RunControlData.g = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "acceleration of gravity", "simulation data");
			// extra is filled by index and not allocated here. It must already have at least 16
			// elements, or the loop throws an index exception.
			for (int i = 0; i < 16; i++)
			{
				RunControlData.extra[i] = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "save flags", "simulation data");
			}
			// The count starts a new line and the values follow on it. Example: nrvals = 3
			// allocates a three-element array and reads three single values. A count of 0 leaves
			// an empty array and reads nothing, while a negative count makes the array allocation
			// throw.
			RunControlData.nrvals = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "number of R4 values", "simulation data");
			RunControlData.rvals = new float[RunControlData.nrvals];
			for (int i = 0; i < RunControlData.nrvals; i++)
			{
				RunControlData.rvals[i] = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "R4 values", "simulation data");
			}
			// Three building airflow test flags share one line.
			RunControlData.doBldgFlowZ = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "do building airflow test (zones)", "simulation data");
			RunControlData.doBldgFlowD = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "do building airflow test (ducts)", "simulation data");
			RunControlData.doBldgFlowC = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "do building airflow test (classified flows)", "simulation data");

			#region CFD
			//Read in the CFD data
			RunControlData.cfd_ctype = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "cfd couple type", "simulation data");
			// cfd_convcpl is read as a single even though it is labelled as an index.
			RunControlData.cfd_convcpl = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Index of contaminant in CFD file", "simulation data");
			RunControlData.cfd_var = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Use var file boolean", "simulation data");
			// This word is read and its value discarded, which keeps the following CFD fields
			// aligned with their positions on the line.
			FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "reference zone", "simulation data");
			RunControlData.cfd_imax = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Max number of couple iterations", "simulation data");
			RunControlData.cfd_dtcmo = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "CMO output step", "simulation data");
			RunControlData.cfd_solver = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "cfd_solver", "simulation data");
			RunControlData.cfd_smooth = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "cfd_smooth", "simulation data");
			// The two CFD convergence values are read as doubles, unlike the single-precision
			// convergence factors elsewhere in this section.
			RunControlData.cfd_conv_uvw = FileReader.ReadDouble(clsBribemexReader.ReadTypes.nextword, "cfd_conv_uvw", "simulation data");
			RunControlData.cfd_conv_t = FileReader.ReadDouble(clsBribemexReader.ReadTypes.nextword, "cfd_conv_t", "simulation data");
			#endregion

			// The section must end with a line whose first word equals UNK. Any other value means
			// the preceding reads fell out of step with the file, so an error is raised and
			// failure is returned.
			if (FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "end of section indicator", "meta data") != UNK)
			{
				// This is the only failure path here that calls MessagePasser. It uses error code
				// 2 and a text naming this method.
				MessagePasser.RaiseError(2, "PRJ read error in run_read");
				return true;
			}
			// Success: every value in the section was consumed and the end marker matched.
			return false;
		}
	}
}
