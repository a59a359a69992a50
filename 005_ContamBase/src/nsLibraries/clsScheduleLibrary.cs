/*
 * Loads and saves the day-schedule and week-schedule sections of a PRJ file, keeping each kind in
 * a list keyed by name and addressed by 1-based number. Reads and saves both go through
 * clsPrjFields field by field, so each read makes its calls in the same order as the matching
 * save. Week schedules refer to day schedules by number, so dschd_read has to run before
 * wschd_read, and a save writes each day schedule's number as looked up from its name.
 */
using System;
using System.IO;
using ContamBase.nsElements;
using ContamBase.nsTime;

namespace ContamBase.nsLibraries
{
    /// <summary>
    /// The day and week schedules of a project, numbered as they are in the PRJ file.
    /// </summary>
    public class clsScheduleLibrary
    {
        /// <summary>
        /// Day schedules are private; week schedules reach them only through the number and name
        /// lookups below.
        /// </summary>
        private SortedElementList<ElementName, DaySchedule> dayScheduleList = new SortedElementList<ElementName, DaySchedule>();
        public SortedElementList<ElementName, WeekSchedule> WeekScheduleList = new SortedElementList<ElementName, WeekSchedule>();

        public DaySchedule GetDayScheduleByNumber(int number)
        {
            return dayScheduleList.GetByNumber(number);
        }

        public WeekSchedule GetWeekScheduleByNumber(int number)
        {
            return WeekScheduleList.GetByNumber(number);
        }

        /// <returns>The 1-based number of the schedule, 0 if there is none of that name</returns>
        public int GetDayScheduleNumberByName(string name)
        {
            return dayScheduleList.IndexOfKey(new ElementName(name)) + 1;
        }

        /// <returns>The 1-based number of the schedule, 0 if there is none of that name</returns>
        public int GetWeekScheduleNumberByName(string name)
        {
            return WeekScheduleList.IndexOfKey(new ElementName(name)) + 1;
        }

        /// <summary>
        /// Reads the day schedules section: number, points, shape, unit type, units, name, description, then the points (time value).
        /// </summary>
        public void dschd_read(clsBribemexReader reader)
        {
            clsPrjFields x = new clsPrjFields(reader, "day-schedules");
            // When reading, the arguments are ignored and the count comes from the file; the same
            // holds for every x.S(0), x.W(null) and x.F(0) below, whose arguments only matter when
            // saving.
            int n = x.Start(0, null);
            for (int i = 1; i <= n; i++)
            {
                x.Number(i);
                int npts = x.S(0);
                short shape = x.S(0);
                // The unit type has to be read before the schedule is built because the
                // constructor takes it, so the shape read just before is held until then.
                DaySchedule ds = new DaySchedule((ScheduleUnitTypes)x.S(0));
                ds.ShapeIndicator = shape;
                ds.Units = x.S(0);
                x.Names(ds);
                // Cleared so the schedule holds only the points read from the file.
                ds.ScheduleDataPoints.Clear();
                for (int j = 0; j < npts; j++)
                {
                    // Each point is a time word followed by a value, read in that order and built
                    // with the schedule's unit type.
                    ScheduleDataPoint point = new ScheduleDataPoint(x.W(null), x.F(0), ds.UnitType);
                    ds.ScheduleDataPoints.Add(point.Time, point);
                }
                dayScheduleList.Add(ds.NameElement, ds);
            }
            x.End();
        }

        public void dschd_save(StreamWriter writer)
        {
            clsPrjFields x = new clsPrjFields(writer, "day-schedules");
            x.Start(dayScheduleList.Count, "! # npts shap utyp ucnv name");
            for (int i = 1; i <= dayScheduleList.Count; i++)
            {
                DaySchedule ds = dayScheduleList.GetByNumber(i);
                x.Number(i);
                // The fields are written in the order the read expects: point count, shape, unit
                // type, units, with the count cast to short as the reader reads it.
                x.S((short)ds.ScheduleDataPoints.Count);
                x.S(ds.ShapeIndicator);
                x.S((short)ds.UnitType);
                x.S(ds.Units);
                x.Names(ds);
                foreach (ScheduleDataPoint point in ds.ScheduleDataPoints)
                {
                    // Each point goes on its own line as " time value", with the time turned back
                    // into text.
                    x.W(TimeUtilities.IntTimeToStringTime(point.Time));
                    x.F(point.Value);
                    x.NL();
                }
            }
            x.End();
        }

        /// <summary>
        /// Reads the week schedules section: number, unit type, units, name, description, then the numbers of the twelve day schedules.
        /// </summary>
        public void wschd_read(clsBribemexReader reader)
        {
            clsPrjFields x = new clsPrjFields(reader, "week-schedules");
            int n = x.Start(0, null);
            for (int i = 1; i <= n; i++)
            {
                x.Number(i);
                WeekSchedule ws = new WeekSchedule(x.S(0));
                ws.ucnv = x.S(0);
                x.Names(ws);
                for (int j = 0; j < 12; j++)
                {
                    // Each of the twelve numbers is looked up among the day schedules already
                    // loaded.
                    ws.SetDaySchedule(j, GetDayScheduleByNumber(x.S(0)));
                }
                WeekScheduleList.Add(ws.NameElement, ws);
            }
            x.End();
        }

        public void wschd_save(StreamWriter writer)
        {
            clsPrjFields x = new clsPrjFields(writer, "week-schedules");
            x.Start(WeekScheduleList.Count, "! # utyp ucnv name");
            for (int i = 1; i <= WeekScheduleList.Count; i++)
            {
                WeekSchedule ws = WeekScheduleList.GetByNumber(i);
                x.Number(i);
                x.S(ws.utyp);
                x.S(ws.ucnv);
                x.Names(ws);
                for (int j = 0; j < 12; j++)
                {
                    // A day schedule whose name is not in the list is written as 0.
                    x.S((short)GetDayScheduleNumberByName(ws.GetDaySchedule(j).Name));
                }
                // All twelve numbers share one line, which ends here.
                x.NL();
            }
            x.End();
        }
    }
}
