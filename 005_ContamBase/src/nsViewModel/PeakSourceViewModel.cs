using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ContamBase.nsElements;
using ContamBase.nsElements.nsSourceSinkElements;
using ContamBase.nsUnits;

namespace ContamBase.nsViewModel
{
    /// <summary>
    /// A View Model for the Peak Source.
    /// </summary>
    public class PeakSourceViewModel : BaseElementViewModel
    {
        private ObservableCollection<ISpecies> SpeciesList;     // A list of all available Species in ConSim
        private List<string> speciesNameList;                   // A list of the names of the available Species in ConSim
        private Peak_Source css;                                // The wrapped Peak_Source

        private string timeOfPeakString;                // The Peak_Source's Time of Peak as a string, used in the view for input
        private string peakEmissionRateString;          // The Peak_Source's Peak Emission Rate as a string, used in the view for input
        private string fittingParameterString;          // The Peak_Source's Fitting Parameter as a string, used in the view for input

        public PeakSourceViewModel(Peak_Source Source,
            ObservableCollection<IBaseElement> SourceList,
            ObservableCollection<ISpecies> SpeciesList)
            : base(Source, SourceList)
        {
            if (Source == null)
            {
                throw new ArgumentException("Source argument cannot be null.");
            }
            css = Source;
            this.SpeciesList = SpeciesList;

            // This is used to show the units correctly in the Units Menu.
            ConSSConverter.SpeciesForConversion = css.Species;

            // Convert from the base values (kg, s) to the non-base values (user defined strings)
            PeakEmissionRateString = NumberFormater.Format(ConSSConverter
                .UnitConvert(Source.PeakEmissionRate, Source.u_per, UnitDirection.base_to_non_base));
            TimeOfPeakString = NumberFormater.Format(DurationConverter
                .UnitConvert(Source.TimeOfPeak, Source.u_t, UnitDirection.base_to_non_base));
            FittingParameterString = NumberFormater.Format(Source.ShapeCoefficient);

            // Setup name lists
            speciesNameList = new List<string>();
            foreach (Species s in SpeciesList)
            {
                speciesNameList.Add(s.Name);
            }
        }

        #region Data Bindings
        /// <summary>
        /// A List containing the names of each of the Species in the SpeciesList
        /// </summary>
        public List<string> SpeciesNameList { get { return speciesNameList; } }

        /// <summary>
        /// The index of the species within the Source
        /// </summary>
        public int SpeciesIndex
        {
            get
            {
                return speciesNameList.IndexOf(css.Species.Name);
            }
            set
            {
                css.Species = SpeciesList[value];
            }
        }
        /// <summary>
        /// The wrapped Peak_Source
        /// </summary>
        public Peak_Source Source { get { return css; } }

        /// <summary>
        /// The name of the species inside of the source
        /// </summary>
        public string SpeciesName { get { return css.Species.Name; } }

        /// <summary>
        /// The Peak_Source's Time of Peak as a string, used in the view for input
        /// </summary>
        public string TimeOfPeakString
        {
            get { return timeOfPeakString; }
            set
            {
                timeOfPeakString = value;
                OnPropertyChanged("TimeOfPeakString");
            }
        }

        /// <summary>
        /// The units (using a C-style enumeration) that the Time of Peak is in
        /// Please see the nsUnits namespace for information about managing units and dependent variables (i.e. with a given units, which variables will effect the dependant value).
        /// </summary>
        public short TimeOfPeakUnits
        {
            get { return Source.u_t; }
            set
            {
                Source.u_t = value;
                OnPropertyChanged("TimeOfPeakUnits");
                TimeOfPeakString = NumberFormater.Format(DurationConverter
                    .UnitConvert(Source.TimeOfPeak, Source.u_t, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// The Peak_Source's Peak Emission Rate as a string, used in the view for input
        /// </summary>
        public string PeakEmissionRateString
        {
            get { return peakEmissionRateString; }
            set
            {
                peakEmissionRateString = value;
                OnPropertyChanged("PeakEmissionRateString");
            }
        }

        /// <summary>
        /// The units (using a C-style enumeration) that the Peak Emission Rate is in
        /// Please see the nsUnits namespace for information about managing units and dependent variables (i.e. with a given units, which variables will effect the dependant value).
        /// </summary>
        public short PeakEmissionRateUnits
        {
            get { return Source.u_per; }
            set
            {
                Source.u_per = value;
                OnPropertyChanged("PeakEmissionRateUnits");
                // This is used to show the units correctly in the Units Menu.
                ConSSConverter.SpeciesForConversion = css.Species;
                PeakEmissionRateString = NumberFormater.Format(ConSSConverter
                    .UnitConvert(Source.PeakEmissionRate, Source.u_per, UnitDirection.base_to_non_base));
            }
        }
        /// <summary>
        /// The Peak_Source's Fitting Parameter as a string, used in the view for input
        /// </summary>
        public string FittingParameterString
        {
            get { return fittingParameterString; }
            set
            {
                fittingParameterString = value;
                OnPropertyChanged("FittingParameterString");
            }
        }

        #endregion

        #region Validation
        protected override string ValidateProperty(string PropertyName)
        {
            string s = base.ValidateProperty(PropertyName);
            if (s != null) { return s; }

            if (PropertyName != null)
            {
                double d2;
                double d3;
                switch (PropertyName)
                {
                    case "PeakEmissionRateString":
                        try
                        {
                            d2 = Convert.ToDouble(PeakEmissionRateString, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch  // if string can't be converted to a double, return the error.
                        {
                            return "The value given is not a valid number.";
                        }
                        ConSSConverter.SpeciesForConversion = css.Species;
                        Source.PeakEmissionRate = (float)ConSSConverter.UnitConvert(d2, Source.u_per, UnitDirection.non_base_to_base);
                        if (Source.PeakEmissionRate < 1.0e-17)
                        {
                            return "Peak Emission Rate must be greater than or equal to 1e-17.";
                        }
                        break;
                    case "TimeOfPeakString":
                        try
                        {
                            d3 = Convert.ToDouble(TimeOfPeakString, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch  // if string can't be converted to a double, return the error.
                        {
                            return "The value given is not a valid number.";
                        }
                        Source.TimeOfPeak = (float)DurationConverter.UnitConvert(d3, Source.u_t, UnitDirection.non_base_to_base);
                        if (Source.TimeOfPeak < 1)
                        {
                            return "Time Of Peak must be greater than or equal to 1 second.";
                        }
                        break;
                    case "FittingParameterString":
                        double tmpValue4;
                        try
                        {
                            tmpValue4 = Convert.ToDouble(FittingParameterString, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch  // if string can't be converted to a double, return the error.
                        {
                            return "The value given is not a valid number.";
                        }
                        Source.ShapeCoefficient = (float)tmpValue4;
                        if (Source.ShapeCoefficient < 0.0000001)
                        {
                            return "Fitting Parametere must be greater than or equal to 1e-7.";
                        }
                        break;
                }
            }
            return null;
        }
        #endregion
    }
}
