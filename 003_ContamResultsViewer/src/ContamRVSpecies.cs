/*
 * Extends Species with a record of where and when a species peaked (value, date, zone number,
 * location kind, level name) and a list of concentration ranges. Copy builds on the base
 * CopySpecies, then carries these extras over.
 */
using System;
using System.Collections.ObjectModel;

using ContamBase.nsElements;

namespace Contam_Results_Viewer
{
    public class ContamRVSpecies : Species
    {
        public enum MaxCCLocationTypes { Zone, Junction, NotSet };

        public ObservableCollection<Range> ConcenRanges;

        private float maxCC;
        private string date;
        private int zoneNumber;
        private MaxCCLocationTypes maxLocation;
 
        private string maxCCLevelName;

        public ContamRVSpecies()
            : base()
        {
            ConcenRanges = new ObservableCollection<Range>();
            // Without this, the field would default to Zone, the enum's first value, so a fresh
            // species would look as if its maximum was found in a zone.
            maxLocation = MaxCCLocationTypes.NotSet;
        }

        public override ISpecies CreateNew()
        {
            return new ContamRVSpecies();
        }

        public float MaxCCValue { get { return this.maxCC; } set { this.maxCC = value; } }
        public string MaxCCDate { get { return this.date; } set { this.date = value; } }
        public int MaxCCZoneNumber { get { return this.zoneNumber; } set { this.zoneNumber = value; } }
        public MaxCCLocationTypes MaxCCLocationType { get { return this.maxLocation; } set { this.maxLocation = value; } }
        public string MaxCCLevelName { get { return this.maxCCLevelName; } set { this.maxCCLevelName = value; } }


        public ContamRVSpecies Copy()
        {
            // The cast throws InvalidCastException unless CopySpecies returns a ContamRVSpecies.
            ContamRVSpecies s = (ContamRVSpecies)base.CopySpecies(this);

            s.MaxCCValue = this.MaxCCValue;
            s.MaxCCDate = this.MaxCCDate;
            s.MaxCCZoneNumber = this.MaxCCZoneNumber;
            s.MaxCCLocationType = this.MaxCCLocationType;
            s.MaxCCLevelName = this.MaxCCLevelName;

            // ConcenRanges is a public field and can be set to null, in which case no ranges are
            // copied.
            if (ConcenRanges != null)
            {
                // Each range is added through Range.Copy, not by its original reference.
                foreach (var range in ConcenRanges)
                    s.ConcenRanges.Add(range.Copy());
            }
            return s;
        }
    }
}
