using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Design;
using System.Linq;
using ContamBase.nsElements;
using ContamBase.nsElements.nsSourceSinkElements;
using ContamBase.nsUnits;

namespace ContamBase.nsViewModel
{
    /// <summary>
    /// This class is a view model for the Power Law source. It acts as the "go-in-between" between the view (inputs and consumes commands) and the ConSim model (the
    /// source). Both the initial emission factor and the coefficient and exponent of the PowerLaw_Source are displayed.
    /// </summary>
    public class PowerLawSourceViewModel:BaseElementViewModel
    {
        private const short PLConstantBaseUnits = 29; // The units in which the coefficient and initial emission factor are calculated

        private double a; // This is the calculated coefficient for the PowerLaw_Source.
        private double Ep_mgh; // This is the initial emission factor of the PowerLaw_Source in the coefficient's units (for calculation purposes)
        private double Ep; // This is the initial emission factor of the PowerLaw_Source in base units.

        private ObservableCollection<ISpecies> SpeciesList; // A list of all the Species in ConSim
        private List<string> speciesNameList; //A list containing the names of all of the Species in the SpeciesList
        private PowerLaw_Source css; // The wrapped PowerLaw_Source

        private string pLModelTimeString;
        private string initialEmissionFactorString;
        private string exponentString;
        private string coefficientString;

        public PowerLawSourceViewModel(PowerLaw_Source Source,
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

            // First, get the coefficient of the source in the coefficient's units.
            a = ConSSConverter.UnitConvert(Source.PLconstant, PLConstantBaseUnits, UnitDirection.base_to_non_base);
            // Next, calculate the initial emission factor of the PL source.
            Ep_mgh = a * Math.Pow(Source.TriggerTime / 3600f, -Source.PLexponent);
            // Convert the calculated initial emission factor into base units.
            Ep = (float)ConSSConverter.UnitConvert(Ep_mgh, PLConstantBaseUnits, UnitDirection.non_base_to_base);

            // Convert from the base values (kg, s) to the non-base values (user defined strings)
            InitialEmissionFactorString = NumberFormater.Format(ConSSConverter.UnitConvert(Ep, Source.u_pc, UnitDirection.base_to_non_base));
            coefficientString = NumberFormater.Format(a);
            PLModelTimeString = NumberFormater.Format(DurationConverter.UnitConvert(Source.TriggerTime, Source.u_t, UnitDirection.base_to_non_base));
            ExponentString = NumberFormater.Format(Source.PLexponent);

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

                ConSSConverter.SpeciesForConversion = css.Species;
                // First, calculate the initial emission factor of the PL source.
                Ep_mgh = a * Math.Pow(Source.TriggerTime / 3600f, -Source.PLexponent);
                // Convert the calculated initial emission factor into base units.
                Ep = ConSSConverter.UnitConvert(Ep_mgh, PLConstantBaseUnits, UnitDirection.non_base_to_base);
                // Convert from the base values (kg, s) to the non-base values (user defined strings)
                InitialEmissionFactorString = NumberFormater.Format(ConSSConverter.UnitConvert(Ep, Source.u_pc, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// The wrapped PowerLaw_Source
        /// </summary>
        public PowerLaw_Source Source { get { return css; } }
        
        public string SpeciesName { get { return css.Species.Name; } }
        public string PLModelTimeString
        {
            get { return pLModelTimeString; }
            set
            {
                pLModelTimeString = value;
                OnPropertyChanged("PLModelTimeString");
            }
        }

        public short PLModelTimeUnits
        {
            get { return Source.u_t; }
            set
            {
                Source.u_t = value;
                OnPropertyChanged("PLModelTimeUnits");
                PLModelTimeString = NumberFormater.Format(DurationConverter.UnitConvert(Source.TriggerTime, Source.u_t, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// The initial emission factor for the PowerLaw_Source, in the selected units
        /// </summary>
        public string InitialEmissionFactorString
        {
            get { return initialEmissionFactorString; }
            set
            {
                initialEmissionFactorString = value;
                OnPropertyChanged("InitialEmissionFactorString");
            }
        }
        public short InitialEmissionFactorUnits
        {
            get { return Source.u_pc; }
            set
            {
                Source.u_pc = value;
                OnPropertyChanged("InitialEmissionFactorUnits");
                // This is used to show the units correctly in the Units Menu.
                ConSSConverter.SpeciesForConversion = css.Species;
                InitialEmissionFactorString = NumberFormater.Format(ConSSConverter.UnitConvert(Ep, Source.u_pc, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// The PowerLaw_Source's Exponent (this number is unitless)
        /// </summary>
        public string ExponentString
        {
            get { return exponentString; }
            set
            {
                exponentString = value;
                OnPropertyChanged("ExponentString");
            }
        }

        /// <summary>
        /// The PowerLaw_Source's Coefficient
        /// </summary>
        public string CoefficientString
        {
            get { return coefficientString; }
            set
            {
                coefficientString = value;
                OnPropertyChanged("CoefficientString");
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
                double d1;
                double d2;
                double d3;
                switch (PropertyName)
                {
                    case "InitialEmissionFactorString":
                        try
                        {
                            d1 = Convert.ToDouble(InitialEmissionFactorString, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch  // if string can't be converted to a double, return the error.
                        {
                            return "The value given is not a valid number.";
                        }
                        ConSSConverter.SpeciesForConversion = css.Species;
                       
                        Ep = ConSSConverter.UnitConvert(d1, Source.u_pc, UnitDirection.non_base_to_base);
                        if (Ep < 0.0)
                        {
                            return "Initial Emission Factor must be greater than or equal to zero.";
                        }
                        Ep_mgh = ConSSConverter.UnitConvert(Ep, PLConstantBaseUnits, UnitDirection.base_to_non_base);
                        // now, calculate the new L.
                        d2 = Ep_mgh * Math.Pow((Source.TriggerTime / 3600f), Source.PLexponent);
                        a = d2;
                        
                        CoefficientString = NumberFormater.Format(d2);   // Show the new value of L to the user
                        Source.PLconstant = (float)ConSSConverter.UnitConvert(d2, PLConstantBaseUnits, UnitDirection.non_base_to_base);
                        break;
                    case "PLModelTimeString":
                        try
                        {
                            d3 = Convert.ToDouble(PLModelTimeString, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch  // if string can't be converted to a double, return the error.
                        {
                            return "The value given is not a valid number.";
                        }
                        Source.TriggerTime = (float)DurationConverter.UnitConvert(d3, Source.u_t, UnitDirection.non_base_to_base);
                        if (Source.TriggerTime < 1)
                        {
                            return "PL Model Time must be at least 1 second.";
                        }

                        // calculate the emission factor at the new trigger time
                        ConSSConverter.SpeciesForConversion = css.Species;
                        // now, calculate the new L.
                        a = Ep_mgh * Math.Pow((Source.TriggerTime / 3600f), Source.PLexponent);

                        CoefficientString = NumberFormater.Format(a);   // Show the new value of L to the user
                        Source.PLconstant = (float)ConSSConverter.UnitConvert(a, PLConstantBaseUnits, UnitDirection.non_base_to_base);
                        break;
                    case "ExponentString":
                        double d4;
                        try
                        {
                            d4 = Convert.ToDouble(ExponentString, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch  // if string can't be converted to a double, return the error.
                        {
                            return "The value given is not a valid number.";
                        }
                        Source.PLexponent = (float)d4;
                        if (Source.PLexponent < 0)
                        {
                            return "The exponent must be greater than or equal to zero.";
                        }
                        // calculate the emission factor at the new trigger time
                         ConSSConverter.SpeciesForConversion = css.Species;
                        // now, calculate the new L.
                        a = Ep_mgh * Math.Pow((Source.TriggerTime / 3600f), Source.PLexponent);

                        CoefficientString = NumberFormater.Format(a);   // Show the new value of L to the user
                        Source.PLconstant = (float)ConSSConverter.UnitConvert(a, PLConstantBaseUnits, UnitDirection.non_base_to_base);
                        break;
                }
            }
            return null;
        }
        #endregion
    }
}
