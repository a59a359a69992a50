using System;
using ContamBase.nsUnits;
using ContamBase.nsTime;
using ContamBase.nsExtensionMethods;

namespace ContamBase.nsElements {
    /// <summary>
    /// Represents each piecwise term in each day of the schedule.
    /// </summary>
    /// <remarks>Each term is htne sum of the begining of the term and the term value,
    /// which immediately follows the time for that term.</remarks>
    public class ScheduleDataPoint : IComparable<ScheduleDataPoint> {
        private int time;
        private float value;
        public int Time {
            get { return time; }
            set { time = value; }
        }
        public float Value {
            get { return value; }
            set { this.value = value; }
        }
        public ScheduleUnitTypes PointType {
            get { return pointType; }

        }
        private ScheduleUnitTypes pointType = ScheduleUnitTypes.unitless;

        /// <summary>
        /// Crestes a Data Point
        /// </summary>
        /// <param name="time">Time in seconds at the end of this data point</param>
        /// <param name="value">The value of the varialble for this datapoint</param>
        /// <param name="dataPointType">The unit type, which defines the unit of this value</param>
        public ScheduleDataPoint(int time, float value, ScheduleUnitTypes dataPointType) {
            this.Time = time;
            this.pointType = dataPointType;
            this.Value = value;
        }

        /// <summary>
        /// Creates a data point
        /// </summary>
        /// <param name="time">Time at the end of this data point, in the format hh:mm</param>
        /// <param name="value">The value of the variable</param>
        /// <param name="dataPointType">The unit type, which defines the unit of this value</param>
        public ScheduleDataPoint(string time, float value, ScheduleUnitTypes dataPointType) {
            this.Time = TimeUtilities.StringTimeToIntTime(time);
            this.pointType = dataPointType;
            this.Value = value;
        }

        private ScheduleDataPoint(ScheduleUnitTypes dataPointType) {
            this.pointType = dataPointType;
            this.Value = 273.0f;
        }

        #region Data Point

        int IComparable<ScheduleDataPoint>.CompareTo(ScheduleDataPoint dpt) {
            if (this.Time == dpt.Time) { return 0; }
            if (this.Time > dpt.Time) { return 1; }
            return -1;

        }

        public ScheduleDataPoint Copy() {
            return new ScheduleDataPoint(this.pointType) { Time = this.Time, Value = this.Value };
        }
        #endregion

    }


}
