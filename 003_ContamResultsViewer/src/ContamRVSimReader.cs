/*
 * Adds to clsSimReader scans that step through every day of a simulation run and record where and
 * when the largest result values occur. Each scan first saves the reader's current time and date
 * position. It then sets the date for each day from StartDate across OverallDeltaDays, recomputes
 * the step offset with set_day_ofst, reads that day's results and compares each zone, junction,
 * path or duct against a running maximum. Afterwards the saved position is written back, so the
 * reader is left on the day it was on before the scan. Concentration maxima are written onto the
 * library's species objects, while pressure and flow maxima are returned in small holder classes.
 */
using ContamBase;
using ContamBase.nsDate;
using ContamBase.nsIcons;
using ContamBase.nsLibraries;
using System;

namespace Contam_Results_Viewer
{
    public class ContamRVSimReader:clsSimReader
    {
        public ContamRVSimReader()
            : base()
        {
        }

        /// <summary>
        /// Bit flags tested against a zone's integer flags field; FindMaxPressure uses only System
        /// (0x8) to leave those zones out of its scan.
        /// </summary>
        [Flags]
        public enum ZoneFlagValues
        {
            None = 0,
            vPressure = 0x1,
            vContaminants = 0x2,
            vTemperture = 0x4,
            System = 0x0008
        }


        /// <summary>
        /// Returns a new instance of this subclass, so code that creates readers through ISimReader
        /// gets one with these scans.
        /// </summary>
        public override ISimReader CreateNew()
        {
            return new ContamRVSimReader();
        }

        /// <summary>
        /// Stores on each species the largest concentration seen in any zone or junction on any
        /// day, with its day, element number, element kind and level name. Zones and junctions
        /// share one running maximum per species, so the result is the single highest value across
        /// both.
        /// </summary>
        public void FindMaxContamCCs(clsContamLibrary ctmlib, IconList<Zone> zoneList, IconList<Junction> jctList)
        {
            int i, j;

            // The position is read here and restored after the loop, because the loop overwrites
            // date, nstep and time_index for each day it visits.
            int storedTimeIndex = this.TimeIndex;  //save the existing values

            short storedDateIndex = this.DateIndex;
            for (short deltaDay = 0; deltaDay < this.OverallDeltaDays; deltaDay++)
            {
                short day = (short)(deltaDay + this.StartDate);
                // Wraps a day past 365 back to the start of the year; for example StartDate 360
                // with deltaDay 10 gives 370, which becomes day 5.
                if (day > 365)
                {
                    day -= 365;
                }
                this.date = day;

                this.nstep = this.set_day_ofst();
                // Points time_index one past the step offset that set_day_ofst returned for the
                // chosen date, before that day's results are read.
                this.time_index = this.nstep + 1;

                // Must run after the date and step are set and before the comparisons, so the
                // loops below compare this day's values.
                this.ReadAllCurrentNodeConcentrations();

                for (i = 0; i < this.NumberOfContams; i++)
                {
                    ContamRVSpecies s = (ContamRVSpecies) ctmlib.getCtmByIndex(i);
                    // The defaults are reset only inside the day loop, so when OverallDeltaDays is
                    // zero the species keep whatever values they held before.
                    if (deltaDay == 0)//first time through, initialize the defaults
                    {
                        s.MaxCCValue = 0.0f;
                        s.MaxCCDate = "###";
                        s.MaxCCZoneNumber = 0;
                        s.MaxCCLocationType = ContamRVSpecies.MaxCCLocationTypes.NotSet;
                    }

                    //zones
                    for (j = 1; j <= this.nzone; j++)
                    {
                        Zone z = zoneList[j];

                        // The strict comparison keeps the first element and day that reach a given
                        // value, and values at or below zero never replace the defaults, so an
                        // all-zero run leaves the date at "###" and the location type at NotSet.
                        if (z.ConcentrationResults[i] > s.MaxCCValue)
                        {
                            s.MaxCCValue = z.ConcentrationResults[i];
                            s.MaxCCDate = DateUtilities.DayOfYear((int)this.date);
                            // Zones and junctions are both indexed from 1, and this one number
                            // field holds either kind, so MaxCCLocationType must be read to know
                            // which list it refers to.
                            s.MaxCCZoneNumber = j;
                            s.MaxCCLocationType = ContamRVSpecies.MaxCCLocationTypes.Zone;
                            s.MaxCCLevelName = z.pld.Name;
                        }
                    }

                    //junctions

                    for (j = 1; j <= this.njct; j++)
                    {
                        Junction jn = jctList[j];

                        if (jn.ConcentrationResults[i] > s.MaxCCValue)
                        {
                            s.MaxCCValue = jn.ConcentrationResults[i];
                            s.MaxCCDate = DateUtilities.DayOfYear((int)this.date);
                            s.MaxCCZoneNumber = j;
                            s.MaxCCLocationType = ContamRVSpecies.MaxCCLocationTypes.Junction;
                            s.MaxCCLevelName = jn.ld.Name;
                        }
                    }


                }
            }

            // Writes back the values saved before the loop, then recomputes nstep from the
            // restored date so the step offset again matches it.
            this.time_index = storedTimeIndex;  //return to the saved values
            this.date = (short)storedDateIndex;
            this.nstep = this.set_day_ofst();
        }




        /// <summary>
        /// Returns the zone with the largest absolute pressure over all days, skipping zones
        /// flagged as System; if no zone exceeds zero, the "###" date and zone number 0 set below
        /// are returned.
        /// </summary>
        public MaxPressureInfo FindMaxPressure(IconList<Zone> zoneList)
        {
            int i;

            int storedTimeIndex = this.TimeIndex;  //save the existing values
            MaxPressureInfo mpi = new MaxPressureInfo();

            mpi.MaxDate = "###";
            mpi.MaxZoneNumber = 0;
            mpi.MaxAbs = 0.0f;

            short storedDateIndex = this.DateIndex;
           
            for (short deltaDay = 0; deltaDay < this.OverallDeltaDays; deltaDay++)
            {
                short day = (short)(deltaDay + this.StartDate);
                if (day > 365)
                {
                    day -= 365;
                }
                this.date = day;

                this.nstep = this.set_day_ofst();
                this.time_index = this.nstep + 1;

                this.ReadAllCurrentNodeConditions();


                for (i = 1; i <= this.nzone; i++)
                {
                    // Zones whose flags include the System bit are skipped, so they can never
                    // become the maximum.
                    if ((zoneList[i].flags & (int)ZoneFlagValues.System) != (int)ZoneFlagValues.System)
                    if (Math.Abs(zoneList[i].PressureResult) > mpi.MaxAbs)
                    {
                        mpi.MaxAbs = Math.Abs(zoneList[i].PressureResult);
                        mpi.MaxDate = DateUtilities.DayOfYear((int)this.date);
                        mpi.MaxZoneNumber = i;
                        mpi.MaxLevelName = zoneList[i].pld.Name;
                    }
                }
                
            }

            
            this.time_index = storedTimeIndex;  //return to the saved values
            this.date = (short)storedDateIndex;
            this.nstep = this.set_day_ofst();

            return mpi;
        }

        /// <summary>
        /// Holds the result of FindMaxPressure; MaxAbs is an absolute value, so the sign of the
        /// original pressure is not kept.
        /// </summary>
        public class MaxPressureInfo
        {
            public float MaxAbs;
            public string MaxDate;
            public int MaxZoneNumber;
            public string MaxLevelName;
        }

        /// <summary>
        /// Scans every path and duct on every day for two separate maxima: the largest absolute
        /// flow and the largest absolute pressure difference, each with its own day, number, kind
        /// and level name.
        /// </summary>
        public MaxFlowInfo FindMaxFlow(IconList<Path> PathList, IconList<Duct> DuctList)
        {
            int i;

            int storedTimeIndex = this.TimeIndex;  //save the existing values
            MaxFlowInfo mfi = new MaxFlowInfo();

            mfi.MaxFlowDate = "###";
            mfi.MaxPressDiffDate = "###";
            mfi.MaxFlowNumber = 0;
            mfi.MaxPressDiffNumber = 0;
            mfi.MaxFlow = 0.0f;
            mfi.MaxAbsPressDiff = 0.0f;

            short storedDateIndex = this.DateIndex;
            for (short deltaDay = 0; deltaDay < this.OverallDeltaDays; deltaDay++)
            {
                short day = (short)(deltaDay + this.StartDate);
                if (day > 365)
                {
                    day -= 365;
                }
                this.date = day;

                this.nstep = this.set_day_ofst();
                this.time_index = this.nstep + 1;

                this.ReadAllCurrentLinkFlows();

                //paths
                for (i = 1; i <= this.npath; i++)
                {
                    Path p = PathList[i];

                    if (Math.Abs(p.Flow0Result) > mfi.MaxFlow)
                    {
                        mfi.MaxFlow = Math.Abs(p.Flow0Result);
                        mfi.MaxFlowDate = DateUtilities.DayOfYear((int)this.date);
                        mfi.MaxFlowNumber = i;
                        mfi.MaxFlowType = MaxFlowInfo.enuMaxType.path;
                        mfi.MaxFlowLevelName = p.ld.Name;
                    }

                    // Both flow results are compared against the same running maximum, so MaxFlow
                    // is the larger magnitude of the two across all elements, not a per-direction
                    // value.
                    if (Math.Abs(p.Flow1Result) > mfi.MaxFlow)
                    {
                        mfi.MaxFlow = Math.Abs(p.Flow1Result);
                        mfi.MaxFlowDate = DateUtilities.DayOfYear((int)this.date);
                        mfi.MaxFlowNumber = i;
                        mfi.MaxFlowType = MaxFlowInfo.enuMaxType.path;
                        mfi.MaxFlowLevelName = p.ld.Name;
                    }

                    // The pressure difference has its own maximum, so the element with the largest
                    // flow and the one with the largest pressure difference may differ.
                    if (Math.Abs(p.PressureDiffResult) > mfi.MaxAbsPressDiff)
                    {
                        mfi.MaxAbsPressDiff = Math.Abs(p.PressureDiffResult);
                        mfi.MaxPressDiffDate = DateUtilities.DayOfYear((int)this.date);
                        mfi.MaxPressDiffNumber = i;
                        mfi.MaxPressDiffType = MaxFlowInfo.enuMaxType.path;
                        mfi.MaxPressDiffLevelName = p.ld.Name;
                    }
                }

                //ducts

                for (i = 1; i <= this.ndct; i++)
                {
                    Duct dct = DuctList[i];

                    if (Math.Abs(dct.Flow0Result) > mfi.MaxFlow)
                    {
                        mfi.MaxFlow = Math.Abs(dct.Flow0Result);
                        mfi.MaxFlowDate = DateUtilities.DayOfYear((int)this.date);
                        mfi.MaxFlowNumber = i;
                        mfi.MaxFlowType = MaxFlowInfo.enuMaxType.duct;
                        // A duct's level name comes from its junction's level, while a path's
                        // comes from the path's own level.
                        mfi.MaxFlowLevelName = dct.jn.ld.Name;
                    }

                    if (Math.Abs(dct.Flow1Result) > mfi.MaxFlow)
                    {
                        mfi.MaxFlow = Math.Abs(dct.Flow1Result);
                        mfi.MaxFlowDate = DateUtilities.DayOfYear((int)this.date);
                        mfi.MaxFlowNumber = i;
                        mfi.MaxFlowType = MaxFlowInfo.enuMaxType.duct;
                        mfi.MaxFlowLevelName = dct.jn.ld.Name;
                    }

                    if (Math.Abs(dct.PressureDiffResult) > mfi.MaxAbsPressDiff)
                    {
                        mfi.MaxAbsPressDiff = Math.Abs(dct.PressureDiffResult);
                        mfi.MaxPressDiffDate = DateUtilities.DayOfYear((int)this.date);
                        mfi.MaxPressDiffNumber = i;
                        mfi.MaxPressDiffType = MaxFlowInfo.enuMaxType.duct;
                        mfi.MaxPressDiffLevelName = dct.jn.ld.Name;
                    }
                }
            }

            this.time_index = storedTimeIndex;  //return to the saved values
            this.date = (short)storedDateIndex;
            this.nstep = this.set_day_ofst();

            return mfi;
        }


        /// <summary>
        /// MaxFlowType and MaxPressDiffType are not set by FindMaxFlow until an element beats zero,
        /// so they keep the enum's default path; check the matching number and date before relying
        /// on them.
        /// </summary>
        public class MaxFlowInfo
        {
            public float MaxFlow;
            public float MaxAbsPressDiff;

            public string MaxFlowDate;
            public string MaxPressDiffDate;

            public enum enuMaxType { path, duct };

            public enuMaxType MaxFlowType;
            public enuMaxType MaxPressDiffType;

            public int MaxFlowNumber;
            public int MaxPressDiffNumber;

            public string MaxFlowLevelName;
            public string MaxPressDiffLevelName;

        }
    }

}
