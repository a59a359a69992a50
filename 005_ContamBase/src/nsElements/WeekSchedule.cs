using System;
using System.Linq;

namespace ContamBase.nsElements {
    /// <summary>
    /// Conation an bjcet for weekly schedules in CONTAM.
    /// </summary>
    /// <remarks>A week schedule contains twelve day schedules.
    /// It contains one unit type and a cnversion unit for the whole week.</remarks>
    public class WeekSchedule : BaseElement, IComparable<WeekSchedule> {
        internal int used;
        public Int16 ucnv, utyp;
        private DaySchedule[] pds;


        /// <summary>
        /// Creates a new WeekSchedule element
        /// </summary>
        /// <param name="UnitType">The unit type fo the schedule, from ScheduleUnitTypes</param>
        public WeekSchedule(Int16 UnitType)
            : base(ElementGroup.WeekSchedule) {
            this.utyp = UnitType;
            // Twelve day slots, indices 0..11. Unassigned slots stay null.
            pds = new DaySchedule[12];
        }

        /// <summary>
        /// Gets the day schedule
        /// </summary>
        /// <param name="index">The schedule index</param>
        /// <returns>The specified day schedule</returns>
        public DaySchedule GetDaySchedule(int index) {
            // An out-of-range index returns null rather than throwing, the same as an unassigned
            // slot.
            if (index < 0 || index > 11) { return null; }
            return pds[index];
        }

        public void SetDaySchedule(int index, DaySchedule sched) {
            // An out-of-range index is ignored without error.
            if (index < 0 || index > 11) { return; }
            pds[index] = sched;
        }

        #region WeekSchedule

        int IComparable<WeekSchedule>.CompareTo(WeekSchedule ws) {
            return BaseElement.CompareNames(this.Name, ws.Name);

        }
        #endregion

        /// <summary>
        /// Makes a copy of the schedule
        /// </summary>
        /// <returns>A new schedule</returns>
        public WeekSchedule Copy() {
            // Day schedules are copied through CopySchedule and null slots stay null. The used
            // field is not carried over, so the copy's used field stays at 0.
            WeekSchedule newWeekSched = new WeekSchedule(utyp);
            newWeekSched.Description = this.Description;
            newWeekSched.Name = this.Name;
            for (int i = 0; i < 12; i++) {
                newWeekSched.pds[i] = this.pds[i] == null ? null : this.pds[i].CopySchedule();
            }
            newWeekSched.ucnv = this.ucnv;
            
            return newWeekSched;
        }
    }

}
