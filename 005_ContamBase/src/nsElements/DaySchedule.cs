using System;
using ContamBase.nsUnits;
using ContamBase.nsTime;
using ContamBase.nsExtensionMethods;

namespace ContamBase.nsElements {
    /// <summary>
    /// Represents the daily schedule element in ContamW. Contains the specified scheduling times and values
    /// </summary>
    /// <remarks>
    /// Conation a shape indicator, a unit type, and a scheduling data points.
    /// Contains method for copying and comparison.
    /// </remarks>
    public class DaySchedule : BaseElement, IDaySchedule {
        private short shapeIndicator;
        private SortedElementList<int, ScheduleDataPoint> scheduleDataPoints;
        private ScheduleUnitTypes utyp;
        private short ucnv;

        /// <summary>
        /// Creates the new DaySchedule element
        /// </summary>
        public DaySchedule(ScheduleUnitTypes unitType)
            : base(ElementGroup.DaySchedule) {

            ShapeIndicator = 0;
            scheduleDataPoints = new SortedElementList<int, ScheduleDataPoint>();
            ucnv = 0;
            this.utyp = unitType;
            ScheduleDataPoint dataPoint = new ScheduleDataPoint(0, 0.0f, utyp);
            ScheduleDataPoints.Add(dataPoint.Time, dataPoint);
            dataPoint = new ScheduleDataPoint(86400, 0.0f, utyp);
            ScheduleDataPoints.Add(dataPoint.Time, dataPoint);
        }

        #region Element members

        /// <summary>
        /// Gets or sets the shape indicator
        /// </summary>
        public short ShapeIndicator {
            get { return shapeIndicator; }
            set { shapeIndicator = value; }
        }

        /// <summary>
        /// Gets the list of schedule data points as a SortedElementList, which is a specialized list created here
        /// </summary>
        public SortedElementList<int, ScheduleDataPoint> ScheduleDataPoints {
            get { return scheduleDataPoints; }
        }

        /// <summary>
        /// Gets the schedule unit type
        /// </summary>
        public ScheduleUnitTypes UnitType {
            get { return utyp; }
        }

        /// <summary>
        /// Gets or sets the sechudle units
        /// </summary>
        public short Units {
            get { return ucnv; }
            set { ucnv = value; }
        }

        #endregion

        #region DaySchedule

        int IComparable<IDaySchedule>.CompareTo(IDaySchedule dys) {
            return BaseElement.CompareNames(this.Name, dys.Name);

        }

        int IComparable<IBaseElement>.CompareTo(IBaseElement dys) {
            return BaseElement.CompareNames(this.Name, dys.Name);
        }
        public SortedElementList<int, ScheduleDataPoint> CopyDataPoints() {
            SortedElementList<int, ScheduleDataPoint> newPointList = new SortedElementList<int, ScheduleDataPoint>();
            foreach (ScheduleDataPoint point in this.ScheduleDataPoints) {
                ScheduleDataPoint newPoint = point.Copy();
                newPointList.Add(newPoint.Time, newPoint);

            }
            return newPointList;

        }
        #endregion

        public IBaseElement Copy() {
            return CopySchedule();

        }
        /// <summary>
        /// Makes a copy of the schedule
        /// </summary>
        /// <returns>A new schedule</returns>
        public DaySchedule CopySchedule() {
            DaySchedule newDayScedule = new DaySchedule(utyp);
            newDayScedule.Description = this.Description;
            newDayScedule.Name = this.Name;
            newDayScedule.ShapeIndicator = this.ShapeIndicator;
            newDayScedule.ucnv = this.ucnv;
            foreach (ScheduleDataPoint point in this.ScheduleDataPoints) {
                ScheduleDataPoint newPoint = point.Copy();
                newDayScedule.ScheduleDataPoints.Add(newPoint.Time, newPoint);
            }
            return newDayScedule;

        }
    }

}
