/*
 * Holds a named limit on one species as a list of duration and concentration points, and writes
 * those points as text lines. Durations are stored as ints converted from time strings by
 * TimeUtilities and are turned back into strings when written.
 */
using System;
using System.IO;
using ContamBase.nsUnits;
using ContamBase.nsTime;
using ContamBase.nsExtensionMethods;

namespace ContamBase.nsElements {
    /// <summary>
    /// A limit element for CONTAM Simulations.
    /// </summary>
    public class Limit : BaseElement {
        public string SpeciesName;

        public SortedElementList<int, LimitDataPoint> LimitDataPoints;

        public Limit(String Name, string SpeciesName)
            : base(ElementGroup.Limit, Name, "") {
            this.SpeciesName = SpeciesName;
            this.LimitDataPoints = new SortedElementList<int, LimitDataPoint>();

        }

        /// <summary>
        /// Writes one line per point in the list's stored order: the duration text, a space, then
        /// the concentration with up to six significant digits under invariant culture.
        /// </summary>
        public void WriteLimitDataPoints(StreamWriter writer) {
            foreach (LimitDataPoint item in LimitDataPoints.Values) {
                writer.WriteLine(
                    TimeUtilities.IntTimeToStringTime(item.Duration) + " " +
                    item.Concentration.ToIG6String()
                );
            }
        }
    }

    public class LimitDataPoint {
        public int Duration;
        public float Concentration;

        public LimitDataPoint(string Duration, float Concentration) {
            this.Duration = TimeUtilities.StringTimeToIntTime(Duration);
            this.Concentration = Concentration;
        }

        public override string ToString() {
            return Duration.ToString() + ", " + Concentration.ToString();
        }
    }

}
