/*
 * Edits a decaying source's initial emission rate and decay constant as text, each shown in its
 * own unit code from the source. The emission rate conversion uses a species, so this source's
 * species is assigned to the converter before each use. The decay constant conversion takes no
 * species. The constructor formats both stored base values. ValidateProperty later parses typed
 * text, converts it back to base units and writes it to the source. Setting a units property
 * reformats the stored value in the new unit.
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
    public class DecayingSourceViewModel : BaseElementViewModel
    {

        #region Fields
        //list of all species in the output
        private ObservableCollection<ISpecies> SpeciesList;

        //list of only the name strings
        private List<string> speciesNameList;

        //Source to edit
        private Decaying_Source css;

        private string decayConstantString;

        private string initialEmissionRateString;
        #endregion

        public DecayingSourceViewModel(Decaying_Source Source, ObservableCollection<IBaseElement> SourceList, ObservableCollection<ISpecies> SpeciesList) : base(Source, SourceList)
        {
            if (Source == null)
            {
                // The base constructor has already been given Source. A null value stops
                // construction here with ArgumentException.
                throw new ArgumentException("Source argument cannot be null.");
            }

            #region Source Setup
            css = Source;
            this.SpeciesList = SpeciesList;

            // The species is set on the converter before converting, so the emission rate is shown
            // for this source's species.
            ConSSConverter.SpeciesForConversion = css.Species;
            InitialEmissionRateString = NumberFormater.Format(ConSSConverter.UnitConvert(Source.InitialEmissionRate, Source.u_ier, UnitDirection.base_to_non_base));

            // The decay constant is converted with its own unit code u_dc; no species applies to
            // this converter.
            DecayConstantString = NumberFormater.Format(TimeConstantConverter.UnitConvert(Source.DecayConstant, Source.u_dc, UnitDirection.base_to_non_base));
            #endregion

            speciesNameList = new List<string>();
            // The names keep the order of SpeciesList, so positions used by SpeciesIndex match in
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
            // Gives -1 if the current species' name is not listed. Setting a new species does not
            // reformat InitialEmissionRateString.
            get { return speciesNameList.IndexOf(css.Species.Name); }

            set { css.Species = SpeciesList[value]; }
        }

        public Decaying_Source Source
        {
            get { return css; }
        }

        public string SpeciesName
        {
            get { return css.Species.Name; }
        }

        /// <summary>
        /// Gets or sets the decayConstantString.  The decay constant given in source units.
        /// </summary>
        public string DecayConstantString
        {
            get { return decayConstantString; }
            set 
            {
                decayConstantString = value;
                OnPropertyChanged("DecayConstantString");
            }
        }

        /// <summary>
        /// Gets or sets the DecayConstantUnits.  The units of the properties for the decay constant.
        /// </summary>
        public short DecayConstantUnits
        {
            get 
            { 
                return Source.u_dc; 
            }

            set 
            {
                Source.u_dc = value;
                OnPropertyChanged("DecayConstantUnits");

                // Only the shown number changes; the stored decay constant keeps its base-unit
                // value.
                DecayConstantString = NumberFormater.Format(TimeConstantConverter.UnitConvert(Source.DecayConstant, Source.u_dc, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// Gets or sets the InitialEmissionRateString.  The initial emission rate given in source units.
        /// </summary>
        public string InitialEmissionRateString
        {
            get { return initialEmissionRateString; }
            set {
                initialEmissionRateString = value;
                OnPropertyChanged("InitialEmissionRateString");
            }
        }

        /// <summary>
        /// Gets or sets the InitialEmissionRateUnits.  The units of the properties for initial emission rate.
        /// </summary>
        public short InitialEmissionRateUnits
        {
            get 
            { 
                return Source.u_ier; 
            }

            set 
            {
                Source.u_ier = value;
                OnPropertyChanged("InitialEmissionRateUnits");

                // The species is assigned again before converting, because the converter may still
                // hold another source's species.
                ConSSConverter.SpeciesForConversion = css.Species;
                InitialEmissionRateString = NumberFormater.Format(ConSSConverter.UnitConvert(Source.InitialEmissionRate, Source.u_ier, UnitDirection.base_to_non_base));
            }
        }

        #region Property Validation
        /// <summary>
        /// Returns null when accepted or a message otherwise. A valid string is converted to base
        /// units and stored on the source.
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
                    case "InitialEmissionRateString":

                        //check validity of initial emission rate string
                        double IER;
                        try
                        {
                            // Parsed with invariant culture, so "0.25" means 0.25 regardless of
                            // machine settings.
                            IER = Convert.ToDouble(InitialEmissionRateString, CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            return "The value given is not a valid number.";
                        }

                        //set calculated value
                        ConSSConverter.SpeciesForConversion = css.Species;
                        // The converter is given this source's species just before this call. The
                        // result is narrowed to float and stored before the sign check.
                        Source.InitialEmissionRate = (float)ConSSConverter.UnitConvert(IER, Source.u_ier,
                            UnitDirection.non_base_to_base);

                        if (Source.InitialEmissionRate < 0)
                        {
                            return "Initial Emission Rate must be greater than or equal to zero.";
                        }

                        break;

                    case "DecayConstantString":

                        //check validity of decay constant string
                        double DC;
                        try
                        {
                            DC = Convert.ToDouble(DecayConstantString, CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            return "The value given is not a valid number.";
                        }

                        // Converted from u_dc back to base units without any species and stored as
                        // float.
                        Source.DecayConstant = (float)TimeConstantConverter.UnitConvert(DC, Source.u_dc,
                            UnitDirection.non_base_to_base);

                        // The sign test applies to the stored, converted decay constant, so a zero
                        // input passes.
                        if (Source.DecayConstant < 0)
                        {
                            return "Decay Constant must be greater than or equal to zero.";
                        }

                        break;
                }

           // Names not matched above are treated as valid.
           return null;
        }
        #endregion
    }
}
