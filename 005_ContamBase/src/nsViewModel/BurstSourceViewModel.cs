/*
 * Edits the mass a burst source adds to its zone, shown as text in the source's chosen mass unit,
 * and lets a species be picked from a list of names. The constructor formats the stored base value
 * in that unit. Typed text is only held until ValidateProperty runs for its property name, which
 * parses it, converts it to base units and stores it on the source. Changing the unit reformats
 * the stored mass without changing it.
 */
using ContamBase.nsElements;
using ContamBase.nsElements.nsSourceSinkElements;
using ContamBase.nsUnits;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace ContamBase.nsViewModel
{
    public class BurstSourceViewModel : BaseElementViewModel
    {

        #region Fields
        //list of all species in the output
        private ObservableCollection<ISpecies> SpeciesList;

        //list of only the name strings
        private List<string> speciesNameList;

        //Source to edit
        private Burst_Source css;

        private string massAddedToZoneString;
        #endregion

        public BurstSourceViewModel(Burst_Source Source, ObservableCollection<IBaseElement> SourceList, ObservableCollection<ISpecies> SpeciesList) : base(Source, SourceList)
        {
            if (Source == null)
            {
                // The base constructor has already received Source, so a null Source ends
                // construction here with ArgumentException.
                throw new ArgumentException("Source argument cannot be null.");
            }
            
            #region Source Setup
            css = Source;
            this.SpeciesList = SpeciesList;

            // The mass is converted from base units into the unit code in Umass before formatting,
            // so the text matches the unit the view shows.
            MassAddedToZoneString = NumberFormater.Format(MassConverter.UnitConvert(Source.MassAddedToZone, Source.Umass, UnitDirection.base_to_non_base));
            #endregion

            speciesNameList = new List<string>();
            // The names keep the order of SpeciesList, so SpeciesIndex can use one position for
            // both lists.
            foreach (Species spec in SpeciesList)
            {
                speciesNameList.Add(spec.Name);
            }
        }

        public List<string> SpeciesNameList
        {
            get { return speciesNameList; }
        }

        public int SpeciesIndex
        {
            // Gives -1 when the current species' name is not in the list. The setter picks the
            // species at the given position in SpeciesList.
            get { return speciesNameList.IndexOf(css.Species.Name); }

            set { css.Species = SpeciesList[value]; }
        }

        public Burst_Source Source
        {
            get { return css; }
        }

        public string SpeciesName
        {
            get { return css.Species.Name; }
        }

        /// <summary>
        /// Gets or sets the massAddedToZoneString
        /// </summary>
        public string MassAddedToZoneString
        {
            get { return massAddedToZoneString; }
            set 
            {
                massAddedToZoneString = value;
                OnPropertyChanged("MassAddedToZoneString");
            }
        }

        /// <summary>
        /// Gets or sets the MassAddedUnits.  The units of the mass added to the zone.
        /// </summary>
        public short MassAddedUnits
        {
            get 
            { 
                return Source.Umass; 
            }

            set 
            {
                Source.Umass = value;
                OnPropertyChanged("MassAddedUnits");

                // The stored mass stays the same; only its shown value in the new unit is
                // recomputed, and any unvalidated text is overwritten.
                MassAddedToZoneString = NumberFormater.Format(MassConverter.UnitConvert(Source.MassAddedToZone, Source.Umass, UnitDirection.base_to_non_base));
            }
        }

        #region Property Validation
        /// <summary>
        /// Returns null if the value is accepted or a message if not. A valid mass text is
        /// converted to base units and written to the source.
        /// </summary>
        protected override string ValidateProperty(string PropertyName)
        {

            string error = base.ValidateProperty(PropertyName);

            //if error isn't null, then basic string requirements weren't met
            if (error != null)
            {
                return error;
            }

            if (PropertyName != null)
                switch (PropertyName)
                {
                    case "MassAddedToZoneString":

                        //check validity of mass added string
                        double MassAdded;
                        try
                        {
                            // Parsed with invariant culture, so a dot is the decimal mark whatever
                            // the machine's settings.
                            MassAdded = Convert.ToDouble(MassAddedToZoneString, CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            return "The value given is not a valid number.";
                        }

                        //set calculated value
                        Source.MassAddedToZone = (float)MassConverter.UnitConvert(MassAdded, Source.Umass,
                            UnitDirection.non_base_to_base);

                        // The check runs after the converted float has been stored on the source.
                        if (Source.MassAddedToZone < 0)
                        {
                            return "Mass added must be greater than or equal to zero.";
                        }

                        break;
                }

           // Names other than the mass string are not checked here and count as valid.
           return null;
        }
        #endregion
    }
}
