using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Design;
using ContamBase.nsElements;
using ContamBase.nsElements.nsSourceSinkElements;
using ContamBase.nsUnits;

namespace ContamBase.nsViewModel
{
    /// <summary>
    /// This class is a view model for the Depostion Rate source. It acts as the "go-in-between" between the view (inputs and consumes commands) and the ConSim model (the
    /// source)
    /// </summary>
    public class DepositionRateSourceViewModel:BaseElementViewModel
    {
        private ObservableCollection<ISpecies> SpeciesList;     // A list of all available Species in ConSim
        private List<string> speciesNameList;                   // A list of the names of the available Species in ConSim
        private Deposition_Rate_Source css;                     // The wrapped Deposition_Rate_Source
        private string depositionRateString;
        public DepositionRateSourceViewModel(Deposition_Rate_Source Source,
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
            DepositionRateString = NumberFormater.Format(
                TimeConstantConverter.UnitConvert(Source.DepositionRate, Source.u_dr, UnitDirection.base_to_non_base));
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
        /// The wrapped Deposition_Rate_Source
        /// </summary>
        public Deposition_Rate_Source Source { get { return css; } }

        public string SpeciesName { get { return css.Species.Name; } }

        /// <summary>
        /// The Deposition_Rate_Sources's Deposition Rate as a string, used in the view for input
        /// </summary>
        public string DepositionRateString
        {
            get { return depositionRateString; }
            set
            {
                depositionRateString = value;
                OnPropertyChanged("DepositionRateString");
            }
        }
        public short DepositionRateUnits
        {
            get { return Source.u_dr; }
            set
            {
                Source.u_dr = value;
                OnPropertyChanged("DepositionRateUnits");
                DepositionRateString = NumberFormater.Format(TimeConstantConverter.UnitConvert(Source.DepositionRate, Source.u_dr, UnitDirection.base_to_non_base));
            }
        }
        #endregion

        #region Validation
        protected override string ValidateProperty(string PropertyName)
        {
            string s = base.ValidateProperty(PropertyName);
            if (s != null) { return s; }

            if (PropertyName == "DepositionRateString")
            {
                double d;
                try
                {
                    d = Convert.ToDouble(DepositionRateString, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch  // if string can't be converted to a double, return the error.
                {
                    return "The value given is not a valid number.";
                }
                Source.DepositionRate = (float)TimeConstantConverter.UnitConvert(d, Source.u_dr, UnitDirection.non_base_to_base);

                if (Source.DepositionRate < 0)
                {
                    return "Deposition Rate must be greater than or equal to zero.";
                }
            }
            return null;
        }
        #endregion
    }
}
