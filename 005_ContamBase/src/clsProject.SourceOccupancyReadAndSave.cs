using System;
using System.IO;
using System.Windows;
using ContamBase.nsControls;
using ContamBase.nsElements;
using ContamBase.nsIcons;
using ContamBase.nsLibraries;
using IO = System.IO;
using Path = System.IO.Path;
using ContamBase.nsExtensionMethods;
using ContamBase.nsTime;

namespace ContamBase
{
    /// <summary>
    /// Class that contains the methods for creating and manipulating the data structures that make up a Contam project.
    /// </summary>
    public partial class clsProject
    {
        #region File I/O (reading and writing Contam files)

        #region Mass saving methods

        /// <summary>
        /// Reads source strength from the CONTAM Prj file.
        /// </summary>
        private void css_read(clsBribemexReader FileReader)
		{
			// Reads the source/sink section: a count line, one record per source/sink, then the
			// UNK end-of-section marker. Records must be numbered 1..UB in order. A mismatch is
			// reported, but the record is still read and added.
			int UB; //upperbound of a FOR loop
			int loopcntr; //loop counter
			int intval; //stores an integer value obtained from the file
			string SectionName = "Source/Sink data"; //name of the section being processed, used for error messages
			SourceSink cs = null;
			//number of css
			UB = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of source/sinks", SectionName);
			
			// When UB is 0 the loop is skipped and the next read is the end-of-section marker.
			for (loopcntr = 1; loopcntr <= UB; loopcntr++)
			{
				//source/sink number
				cs = new SourceSink(FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "Source/sink number", SectionName));
				if (cs.nr != loopcntr)
				{
				    MessagePasser.RaiseError(2, "S/S number mis-match" + loopcntr);
				}
				//zone number
				intval = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "zone number", SectionName);
				// Zone numbers index zoneList directly, so valid values run from 1 to
				// zoneList.Count and 0 means no zone. With 5 zones, 5 is accepted and 6 is
				// reported. On a reported error the field keeps whatever the SourceSink
				// constructor set.
				if (intval < 0 || intval > zoneList.Count)
				{
				    MessagePasser.RaiseError(2, "Invalid zone number, source " + loopcntr);
				}
				else if (intval == 0)
				{
					cs.zone = null;
				}
				else
				{
					cs.zone = zoneList[intval];
				}
				//source element number
				intval = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "element number", SectionName);
				// Unlike zone, schedule and control, an element number of 0 is not accepted, so
				// every source/sink has to name a source element.
				if (intval < 1 || intval > ctmdata.SourceElementList.Count)
				{
				    MessagePasser.RaiseError(2, "Invalid element number, source " + loopcntr);
				}
				else
				{
					cs.cse = ctmdata.GetSourceElementByNumber(intval);
				}
				//week schedule number
				intval = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "schedule number", SectionName);
				// A schedule number of 0 assigns nothing, so sched keeps the value given by the
				// SourceSink constructor. The control number below works the same way.
				if (intval < 0 || intval > schdata.WeekScheduleList.Count)
				{
				    MessagePasser.RaiseError(2, "Invalid week-schedule number, source " + loopcntr);
				}
				else if (intval > 0)
				{
					cs.sched = schdata.GetWeekScheduleByNumber(intval);
				}
				//control node number
				intval = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "control number", SectionName);
				if (intval < 0 || intval > ctrlList.Count)
				{
				    MessagePasser.RaiseError(2, "Invalid control node number, source " + loopcntr);
				}
				else if (intval > 0)
				{
					cs.ctrl = ctrlList[intval];
				}
				//source multiplier
				cs.mult = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "multiplier", SectionName);
				//the initial mass fraction
				cs.CC0 = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "initial mass fraction", SectionName);
				//the minimum x coordinate
				cs.Xmin = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "X min", SectionName);
				//the minimum y coordinate
				cs.Ymin = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Y min", SectionName);
				//the minimum height
				cs.Hmin = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "H min", SectionName);
				//the maximum x coordinate
				cs.Xmax = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "X max", SectionName);
				//the maximum y coordinate
				cs.Ymax = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Y max", SectionName);
				//the maximum height
				cs.Hmax = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "H max", SectionName);
				//diaplay color
				cs.color = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "color number", SectionName);
				//the units of coordinate
				cs.u_XYZ = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Coordinate units", SectionName);
				//value field type
				cs.vf_type = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "value file type", SectionName);
				// Only value-field types 1 and 2 carry a node name. For any other type the next
				// word is already the cfd indicator, so this test keeps the word position in step.
				if (cs.vf_type == 1 || cs.vf_type == 2)
				{ //it is a DVF or CVF
					cs.vf_node_name = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
				}
				//check for a cfd name
				intval = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "cfd name indicator", SectionName);
				// The cfd indicator is always present. Only the value 1 is followed by a name.
				if (intval == 1)
				{ //a cfd name follows
					cs.cfd_name = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
				}

				//add css to the project
				cssList.Add(cs);
			}
			//check for end of section indicator (in theory, we have finished reading the CSS section now)
			intval = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "end of section indicator", SectionName);
			// Every section ends with UNK. Finding it here confirms that the per-record word count
			// stayed in step with the file.
			if (intval != UNK)
			{
			    MessagePasser.RaiseError(2, "PRJ read error in css_read");
			}
		}

		/// <summary>
		/// Reads occupancy schedules from the CONTAM Prj file.
		/// </summary>
		private void oschd_read(clsBribemexReader FileReader)
		{
			// Reads the occupancy day schedules. Each one has a header line (number, point count,
			// units, name), a description line, and one line per data point.
			int UB; //upperbound of the external FOR loop
			short NumTimes; //number of specific times, will be integer but declared short to match the type in read method call
			int intval; //stores an integer value obtained from the file
			string SectionName = "Occupancy Schedule data"; //name of the section being processed, used for error messages
			OccupancySchedule cos = null;
			OccupancyDataPoint cosv = null;

			//number of os
			UB = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of occupancy schedules", SectionName);

			for (int i = 1; i <= UB; i++)
			{
				//create a new occupancy day schedule
				cos = new OccupancySchedule();
				//the os number
				if (FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "occupancy schedule number", SectionName) != i)
				{
				    MessagePasser.RaiseError(2, "Occpancy-schedule number mis-match: " + i);
				}

				//n
				NumTimes = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "number of points", SectionName);
				//the units of coordinate for this day schedule
				cos.u_XYZ = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "coordinate units", SectionName);
				//the name of the day schedule
				cos.Name = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
				//the Description of the day schedule
				cos.Description = FileReader.ReadString(clsBribemexReader.ReadTypes.allofnextline);

				//loop to read in and save the individual occupancy day schedule specified times and conditions
				for (int j = 0; j < NumTimes; j++)
				{
					//create a new occupancy data point
					cosv = new OccupancyDataPoint();
					//create the new odsv and save the time in seconds;
					cosv.time = TimeUtilities.StringTimeToIntTime(FileReader.ReadString(clsBribemexReader.ReadTypes.firstwordnextline));
					//zone number: note that zone number 0 means occupant is nowhere or that occupants are divided in fraction for wth wholebuildings
					intval = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "zone number", SectionName);
					// Zone 0 normally means no zone. The exception is a point at 24*3600 = 86400 s
					// (end of day), which takes the zone of the previous point. That branch needs
					// at least one earlier point already in DataPoints.
					if (intval == 0)
					{
						if (cosv.time == 24 * 3600)
						{
							cosv.zone = cos.DataPoints.Values[cos.DataPoints.Count - 1].zone;
						}
						else
						{
							cosv.zone = null;
						}
					}
					else if (intval == -1)
					{
						// -1 is the ambient zone. It is tested before the range check, which would
						// otherwise reject it.
						cosv.zone = ambt;
					}
					else if (intval < 0 || intval > zoneList.Count)
					{
					    MessagePasser.RaiseError(2, "Invalid zone number, Occ " + i);
					}
					else
					{
						cosv.zone = zoneList[intval];
					}
					//the X coordinate
					cosv.X = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "X coordinate", SectionName);
					//the Y coordinate
					cosv.Y = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Y coordinate", SectionName);
					//the relative elevation
					cosv.relHt = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "relative elevation", SectionName);

					//add the odsv to the occupancy day schedule
					cos.DataPoints.Add(cosv.time, cosv);
				}

				//add the occupancy day schedule to the list
				occDaySchedList.Add(cos.NameElement, cos);
			}
			//check for end of section indicator
			intval = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "end of section indicator", SectionName);
			if (intval != UNK)
			{
                MessagePasser.RaiseError(2, "PRJ read error in oschr_read");
            }

		}

		/// <summary>
		/// Reads personal exposure from the CONTAM Prj file.
		/// </summary>
		private void pexp_read(clsBribemexReader FileReader)
		{
			// Reads personal exposures. Each one has a header line, a description line, a line of
			// 12 occupancy day-schedule numbers, and then NumGen generation lines.
			int UB; //upperbound of the first FOR loop
			int NumGen; //number of contaminants generated (by the exposure)
			int intval; //stores an integer value read from the file
			string SpeciesName; //stores the name of a species read from the file
			string SectionName = "personal exposure data"; //name of the section being processed, used for error messages
			Exposure cp = null;
			GenerationData cpgd = null;
			//n
			UB = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of personal exposures", SectionName);

			for (int i = 1; i <= UB; i++)
			{
				//the exposure number
				int exposureNr = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "exposure number", SectionName);
				cp = new Exposure(exposureNr);
				if (exposureNr != i)
				{
				    MessagePasser.RaiseError(2, "Exposure number mis-match: " + i);
				}

				//the generation enabled/disabled indicator
				cp.gen = FileReader.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
				//number of contaminants generated
				NumGen = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "number of contaminants generated", SectionName);
				//the global contaminant generation multiplier
				cp.cgmlt = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "contaminant generation multiplier", SectionName);
				//display color
				cp.color = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "color number", SectionName);
				//the Description
				cp.desc = FileReader.ReadString(clsBribemexReader.ReadTypes.allofnextline);

				//odn
				for (int j = 0; j < 12; j++)
				{
					// The 12 schedule numbers share one line: only the first starts a new line,
					// and the rest are read as the following words.
					intval = FileReader.ReadInteger(j == 0 ? clsBribemexReader.ReadTypes.firstwordnextline : clsBribemexReader.ReadTypes.nextword, "Occupancy Schedule Number", SectionName);
					// Occupancy schedules are chosen by position: 1-based in the file, 0-based in
					// Values, so number 1 maps to Values[0]. A 0 leaves the slot unset. Each
					// reference raises the schedule's used count, so one schedule named in three
					// slots gains 3.
					if (intval < 0 || intval > occDaySchedList.Count)
					{
					    MessagePasser.RaiseError(2, "Invalid occupancy-schedule number, exposure " + i);
					}
					else if (intval > 0)
					{
						cp.odsch[j] = occDaySchedList.Values[intval - 1];
						cp.odsch[j].used += 1;
					}
				}

				//loop to read each of the individual generation data lines
				for (int j = 0; j < NumGen; j++)
				{
					//read the species name
					SpeciesName = FileReader.ReadString(clsBribemexReader.ReadTypes.firstwordnextline);
					// Each generation line identifies its species by name, not by number.
					cpgd = new GenerationData(ctmdata.GetSpeciesByName(SpeciesName));

					//Week schedule number
					intval = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Contaminant generation week schedule number", SectionName);
					if (intval < 0 || intval > schdata.WeekScheduleList.Count)
					{
					    MessagePasser.RaiseError(2, "Invalid week-schedule number, exposure " + i);
					}
					else if (intval > 0)
					{
						cpgd.sched = schdata.GetWeekScheduleByNumber(intval);
					}
					//the Peak generation rate
					cpgd.cgmax = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "Peak generation rate", SectionName);
					//Peak gen rate units
					cpgd.u_cg = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "Peak Generation rate units", SectionName);
					//CVF/DVF flow value type
					cpgd.vf_type = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "CVF/DVF Type", SectionName);
					// As with source/sinks, a node name follows only for value types 1 and 2.
					if (cpgd.vf_type == 1 || cpgd.vf_type == 2)
					{ //it is a DVF or CVF
						cpgd.vf_node_name = FileReader.ReadString(clsBribemexReader.ReadTypes.nextword);
					}

					//add the generation data to the list
					cp.ogd.Add(cpgd);
				}

				//add the personal exposure to the list
				pexpList.Add(cp);
			}
			//check for end of section indicator
			intval = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "end of section indicator", SectionName);
			if (intval != UNK)
			{
			    MessagePasser.RaiseError(2, "PRJ read error in pexp_read");
			}
		}

		/// <summary>
		/// Reads Notes from the project file.
		/// </summary>
		private void note_read(clsBribemexReader FileReader)
		{
			int UB;
			int intval;
			Note cn = null;
			string SectionName = "notes data"; //name of the section being processed, used for error messages

			{
				UB = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of notes", SectionName);

				// Each note is one line: number, color, then the rest of the line as text, so a
				// note may contain spaces.
				for (int i = 1; i <= UB; i++)
				{
					intval = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "note number", SectionName);

					//Note number
					cn = new Note(intval);
					if (intval != i)
					{
					    MessagePasser.RaiseError(2, "Note number mis-match: " + i);
					}

					//display color
					cn.color = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "color number", SectionName);
					//the comment
					cn.note = FileReader.ReadString(clsBribemexReader.ReadTypes.restofthisline);
					//put the note into the big list
					noteList.Add(cn);
				}
			}
			//check for end of section indicator
			intval = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "end of section indicator", "note data");
			if (intval != UNK)
			{
			    MessagePasser.RaiseError(2, "PRJ read errorin note_read");
			}
		}
        #endregion

        #region physical model
        /// <summary>
        /// Read the Contaminant Masses information from the Prj file into structures in memory
        /// </summary>
        /// <param name="FileReader">Stream reader opened to the Contam project channel.</param>
        private void mass_read(clsBribemexReader FileReader)
		{
			// Reads masses. Each mass spans two lines, and the second line starts at azimuth,
			// which is why azimuth is read with firstwordnextline.
			Mass cm = null;
			int UB;
			int intval; //a value read from the file
			string SectionName = "masses"; //name of the section being processed, used for error messages

			{
				UB = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of masses", SectionName);
				for (int i = 1; i <= UB; i++)
				{ //loop across masses

					//the mass number
					cm = new Mass(FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "mass number", SectionName));
					if (cm.nr != i)
					{
					    MessagePasser.RaiseError(3, "Mass number mis-match: " + i);
					}
					//mass type
					cm.type = (Mass.massType) FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "mass type", SectionName);

					//zone n
					intval = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "zone n", SectionName);
					// Zones n and m both use 0 for no zone. Any other value indexes ZoneList
					// directly and must lie in 1..ZoneList.Count.
					if (intval == 0)
					{
						cm.pzn = null;
					}
					else if (intval < 1 || intval > ZoneList.Count)
					{
					    MessagePasser.RaiseError(3, "Invalid zone number, mass " + i);
					}
					else
					{
						cm.pzn = ZoneList[intval];
					}

					//zone m
					intval = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "zone m", SectionName);
					if (intval == 0)
					{
						cm.pzm = null;
					}
					else if (intval < 1 || intval > ZoneList.Count)
					{
					    MessagePasser.RaiseError(3, "Invalid zone number, mass " + i);
					}
					else
					{
						cm.pzm = ZoneList[intval];
					}

					//opt element number
					intval = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "optical element number", SectionName);
					// The optical element is optional (0 gives null), but the wall element below
					// is required: 0 is reported as invalid.
					if (intval < 0 || intval > heatTransferElements.OpticalList.Count)
					{
					    MessagePasser.RaiseError(3, "Invalid optical element number, mass " + i);
					}
					else if (intval == 0)
					{
						cm.popt = null;
					}
					else
					{
						cm.popt = heatTransferElements.OpticalList.GetByNumber(intval);
					}

					//wall element number
					intval = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "wall element number", SectionName);
					if (intval < 1 || intval > heatTransferElements.WallList.Count)
					{
					    MessagePasser.RaiseError(3, "Invalid wall element number, mass " + i);
					}
					else
					{
						cm.pwal = heatTransferElements.WallList.GetByNumber(intval);
					}

					//number of sequence layers
					cm.seqlyrs = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "sequence layers", SectionName);

					//direction
					cm.dir = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "dir", SectionName);

					//surface area
					cm.area = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "surface area", SectionName);

					//area units
					cm.u_A = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "units of area", SectionName);

					//azimuth
					cm.azimuth = FileReader.ReadSingle(clsBribemexReader.ReadTypes.firstwordnextline, "azimuth", SectionName);

					//tilt
					cm.tilt = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "tilt", SectionName);

					//emissitivity 1
					cm.emit1 = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "emit1", SectionName);

					//emissitivity 2
					cm.emit2 = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "exit2", SectionName);

					//solar absorptivity 1
					cm.sabs1 = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "sabs1", SectionName);

					//solar absorptivity 2
					cm.sabs2 = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "sabs2", SectionName);

					//roughness 1
					cm.rough1 = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "rough1", SectionName);

					//roughness 2
					cm.rough2 = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "rough2", SectionName);

					//add the mass to the Mass list
					MassList.Add(cm);
				}
			}

			//look for the end of section indicator
			intval = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "end of masses section", SectionName);
			if (intval != UNK)
			{
			    MessagePasser.RaiseError(3, "PRJ read error in mass_read");
			}
		}

		/// <summary>
		/// Read the Heat Sources information from the Prj file into structures in memory
		/// </summary>
		/// <param name="FileReader">Stream reader opened to the Contam project channel.</param>
		private void heat_read(clsBribemexReader FileReader)
		{
			// Reads heat sources/sinks. Each record names exactly one heat source element, and a
			// count other than 1 is reported.
			HeatSourceSink ch = null;
			int UB;
			int intval; //value read from file
			string SectionName = "heat s/s"; //name of the section being processed, used for error messages

			{
				UB = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "number of heat s/s", SectionName);
				for (int i = 1; i <= UB; i++)
				{
					//heat source number
					intval = FileReader.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "heat s/s number", SectionName);
					if (intval != i)
					{
					    MessagePasser.RaiseError(3, "Heat source number mis-match: " + i);
					}

					//zone number
					intval = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "zone number", SectionName);
					// Zone 0 is not accepted here, unlike for masses and source/sinks.
					if (intval < 1 || intval > ZoneList.Count)
					{
					    MessagePasser.RaiseError(3, "Invalid zone number, heat " + i);
					}
					//create a new heat source/sink

					short numHS = FileReader.ReadShort(clsBribemexReader.ReadTypes.nextword, "number of heat sources", SectionName);
					ch = new HeatSourceSink(i);
					ch.pzn = ZoneList[intval];
					ch.nhs = numHS;
					if (numHS != 1)
					{
					    MessagePasser.RaiseError(3, "Can only have one heat source data");
					}

					//heat source element number
					intval = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "heat source element number", SectionName);
					if (intval < 1 || intval > heatTransferElements.HeatSSList.Count)
					{
					    MessagePasser.RaiseError(3, "Invalid heat source element, heat " + i);
					}
					else
					{
						ch.pe = heatTransferElements.HeatSSList.GetByNumber(intval);
					}

					//week schedule number
					intval = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Week Schedule Number", SectionName);
					// For heat sources, schedule and control 0 set the reference to null
					// explicitly rather than leaving it untouched.
					if (intval == 0)
					{
						ch.ps = null;
					}
					else if (intval < 1 || intval > Schedules.WeekScheduleList.Count)
					{
					    MessagePasser.RaiseError(3, "Invalid week-schedule number, heat " + i);
					}
					else
					{
						ch.ps = Schedules.WeekScheduleList.GetByNumber(intval);
					}

					//control number
					intval = FileReader.ReadInteger(clsBribemexReader.ReadTypes.nextword, "control number", SectionName);
					if (intval == 0)
					{
						ch.pc = null;
					}
					else if (intval < 1 || intval > CtrlList.Count)
					{
					    MessagePasser.RaiseError(3, "Invalid control node number, heat " + i);
					}
					else
					{
						ch.pc = CtrlList[intval];
					}

					//multiplier
					ch.mult = FileReader.ReadSingle(clsBribemexReader.ReadTypes.nextword, "mulitplier", SectionName);

					//add the object to the heat source list
					HeatList.Add(ch);
				}
			}
			//look for the end of section indicator
			intval = FileReader.ReadShort(clsBribemexReader.ReadTypes.firstwordnextline, "end fo heat s/s section", SectionName);
			if (intval != UNK)
			{
			    MessagePasser.RaiseError(3, "PRJ read error in heat_read");
			}
		}
        #endregion



        #region Writing a project file
        /// <summary>
        /// Write the currrent Project to the given file path.
        /// </summary>
        /// <param name="CheckType">The results of the building check (modified from MRR)</param>
        /// <param name="prjFilePath">The path to the Contam Project file we should write out..</param>
        /// <returns>True if the path is not a .prj file, otherwise false.</returns>
        public bool prj_save(clsBuildingCheck.bldgChecktypes CheckType, string prjFilePath)
        {
            // Path.GetExtension keeps the leading dot and the comparison is case-sensitive. So
            // "plant.prj" is saved, while "plant.PRJ" or "plant.txt" returns true without writing
            // anything and without changing cPrjFilePath.
            if (Path.GetExtension(prjFilePath) != ".prj")
            {
                return true;
            }
            // The path is stored before saving, so later calls to prj_save(CheckType) write to the
            // same file.
            cPrjFilePath = prjFilePath;
            return prj_save(cPrjFilePath, CheckType);
        }

        /// <summary>
        /// Write the currrent Project to the previous default file path.
        /// </summary>
        /// <returns>True if the path is not a .prj file, otherwise false.</returns>
        public bool prj_save(clsBuildingCheck.bldgChecktypes CheckType)
        {
            // Uses the path stored by an earlier save. The extension check in the overload below
            // still applies.
            return prj_save(cPrjFilePath, CheckType);
        }

        /// <summary>
        /// Write the currrent Project to the given file path.
        /// </summary>
        /// <param name="CheckType">The results of the building check (modified from MRR)</param>
        /// <param name="prjFilePath">The path to the Contam Project file we should write out.</param>
        /// <returns>True if the path is not a .prj file, otherwise false.</returns>
        public bool prj_save(string prjFilePath, clsBuildingCheck.bldgChecktypes CheckType)
        {
            if (Path.GetExtension(prjFilePath) != ".prj")
            {
                return true;
            }
            cPrjFilePath = prjFilePath;

            // The project is written to a fixed temp file in the user's application-data folder
            // and copied over the .prj only after the writer is closed. An exception part-way
            // through therefore leaves the existing project file as it was.
            string tempFile = Path.Combine(System.Windows.Forms.Application.UserAppDataPath, "project.tmp");
            using (var SWriter = FileIO.GetOutputStream(tempFile, false)) // causes the whole file to be overwritten
            {
                // The call order is part of the file format. Each section is a count, its records
                // and an UNK marker, and sections are read back one after another.
                run_save(SWriter);
                ctmdata.spcs_save(SWriter);
                bldgChecker.icons_chk();
                level_save(SWriter);                //econst data is save inside 
                schdata.dschd_save(SWriter);        //dschd_save has to occur before wschd_save so that occupancy schedule is correctly saved
                schdata.wschd_save(SWriter);
                winddata.wind_save(SWriter);
                ctmdata.kinetic_save(SWriter);
                ctmdata.flte_save(SWriter);
                filter_save(SWriter);               //fltdata gets save inside
                ctmdata.cselmt_save(SWriter);
                afedata.afelmt_save(SWriter);
                dfedata.afelmt_save(SWriter);
                // Controls belonging to super elements are written together with their super
                // element. ctrl_save then writes the controls held in ctrlList.
                ctrlse_save(SWriter);               //save the ctrl whose in ctrlse_L first
                ctrl_save(SWriter, ctrlList, false);//save whatever was left over in the ctrld
                system_save(SWriter);
                zone_save(SWriter);
                path_save(SWriter);

                //duct and junction save
                jct_save(SWriter);
                // Ducts are written after junctions.
                duct_save(SWriter);

                css_save(SWriter);

                //IAQ Procedure
                //save here, VERY IMPORTANT: if this is called before cse_save, then iaq procedure won't be read correctly and 
                //will result in Index errors
                oschd_save(SWriter);
                // Exposures refer to occupancy schedules by number, and pexp_read looks those
                // numbers up in occDaySchedList, so the occupancy schedules must already have been
                // read.
                pexp_save(SWriter);
                note_save(SWriter);
                SWriter.WriteLine("* end project file.");
            }

            //Move from temp file to prj file
            FileIO.FileCopy(tempFile, cPrjFilePath);
            return false; //indicate success
        }

        #region Control Data Save
        /// <summary>
        /// Writes the source/sink section in the layout css_read expects: a count line, a column
        /// header only when there are entries, one line per source/sink, then UNK.
        /// </summary>
        private void css_save(StreamWriter SWriter)
        {

            SWriter.WriteLine("{0} ! source/sinks:", cssList.Count);
            if (cssList.Count > 0)
            {
                SWriter.WriteLine("! #  z#  e#  s#  c#  mult   CC0  (X, Y, H)min  (X, Y, H)max u[1] cdvf <cdvf name> cfd <cfd name>");
            }

            // cssList is indexed from 1 here, matching the number written in the first column.
            for (int i = 1; i <= cssList.Count; i++)
            {
                SourceSink cs = cssList[i];
                // 0 is written for any missing reference, the same value css_read treats as no
                // zone, schedule or control.
                int zn = 0, eltn = 0, wsn = 0, csn = 0;

                //source/sink number
                SWriter.Write("{0,3}", i);

                //zone number
                if (cs.zone != null)
                {
                    zn = zoneList.GetItemNumber(cs.zone);
                }
                else
                {
                    zn = 0;
                }
                // {0,3} right-aligns in three characters, so zone 7 becomes "  7"; wider numbers
                // are written in full.
                SWriter.Write(" {0,3}", zn);

                //source elment number
                if (cs.cse != null)
                {
                    eltn = ctmdata.GetSourceElementNumberByName(cs.cse.Name);
                }
                else
                {
                    eltn = 0;
                }
                SWriter.Write(" {0,3}", eltn);

                //week schedule number
                if (cs.sched != null)
                {
                    wsn = schdata.GetWeekScheduleNumberByName(cs.sched.Name);
                }
                else
                {
                    wsn = 0;
                }
                SWriter.Write(" {0,3}", wsn);

                //control element number
                if (cs.ctrl != null)
                {
                    csn = ctrlList.GetItemNumber(cs.ctrl);
                }
                else
                {
                    csn = 0;
                }
                SWriter.Write(" {0,3}", csn);

                //the multiplier
                SWriter.Write(" {0,5}", cs.mult.ToIG6String());

                //CC0, Xmin, Ymin, Hmin, Xmax, Ymax, Hmax
                SWriter.Write(" {0,5}  {1} {2} {3}  {4} {5} {6}", cs.CC0.ToIG6String(), cs.Xmin.ToIG6String(), cs.Ymin.ToIG6String(), cs.Hmin.ToIG6String(), cs.Xmax.ToIG6String(), cs.Ymax.ToIG6String(), cs.Hmax.ToIG6String());

                //color number
                SWriter.Write(" {0}", cs.color);

                //uint of coordinate
                SWriter.Write(" {0}", Convert.ToInt32(cs.u_XYZ));
                //dvf value
                SWriter.Write(" {0}", cs.vf_type);
                if (cs.vf_type > 0)
                {
                    SWriter.Write(" {0}", cs.vf_node_name);
                }
                //cfd data
                if (cs.cfd_name.Length > 0)
                {
                    // This 1 or 0 is the cfd indicator that css_read checks before reading a name.
                    SWriter.WriteLine(" 1 " + cs.cfd_name);
                }
                else
                {
                    SWriter.WriteLine(" 0");
                }
            }
            SWriter.WriteLine("{0}", UNK);
        }

        /// <summary>
        /// Writes control super elements. Each one gets a header line, its name line, its
        /// description line, its own control network, and then one line per icon in its layout.
        /// </summary>
        private void ctrlse_save(StreamWriter SWriter)
        {
            SWriter.WriteLine("{0} ! control super elements:", sctrleList.Count);
            if (sctrleList.Count > 0)
            {
                SWriter.WriteLine("! #   f  in out  nn  ni name");
            }

            for (int i = 1; i <= sctrleList.Count; i++)
            {
                int iin, iout, inum;
                ctrlse cse = sctrleList.GetByNumber(i);

                SWriter.Write("{0,3} {1,3}", i, cse.flags);

                //image index for control input
                if (cse.pin != null)
                {
                    iin = cse.pnl.GetItemNumber(cse.pin);
                }
                else
                {
                    iin = 0;
                }
                SWriter.Write(" {0,3}", iin);

                //image index for control output
                if (cse.pout != null)
                {
                    iout = cse.pnl.GetItemNumber(cse.pout);
                }
                else
                {
                    iout = 0;
                }
                SWriter.Write(" {0,3}", iout);

                //number of nodes in this subnetwork
                //number of images in this subnetwork
                SWriter.Write(" {0,3}", cse.pnl.Count);
                // With no layout, the icon count is written as 0 and no icon lines follow.
                if (cse.pld == null)
                {
                    inum = 0;
                }
                else
                {
                    inum = cse.pld.Icons.Count;
                }
                // A newline is placed between name and description, so the description always
                // starts its own line.
                SWriter.WriteLine(" {0,3} {1}{2}", inum, cse.Name + Environment.NewLine, cse.Description);

                //save the subnetwork
                ctrl_save(SWriter, cse.pnl, true);

                //lay out the icons for this subnetwork
                if (cse.pld != null)
                {
                    for (int j = 0; j < cse.pld.Icons.Count; j++)
                    {
                        clsIcon ci = cse.pld.Icons[j];

                        SWriter.WriteLine(" {0,3} {1,3} {2,3} {3,3}", ci.icon, ci.col, ci.row, ci.number);
                    }
                }
            }

            // UNK closes the section.
            SWriter.WriteLine("{0}", UNK);
        }
        #endregion
        #endregion
        #endregion
    }

}
