/*
 * Edits a constant source's generation rate and removal rate as text, each shown in the unit code
 * stored on the source. Both rate conversions depend on a species. The constructor, each units
 * setter and each validation branch assign this source's species to the converter just before
 * converting, so the result does not depend on earlier conversions. Typed rates reach the source
 * only when ValidateProperty runs for their property name, which parses, converts to base units
 * and stores them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ContamBase.nsElements;
using ContamBase.nsUnits;
using ContamBase.nsElements.nsSourceSinkElements;
using System.Globalization;

namespace ContamBase.nsViewModel
{
    public class ConstantSourceViewModel : BaseElementViewModel
    {

        #region Fields
        //list of all species in the output
        private ObservableCollection<ISpecies> SpeciesList;

        //list of only the name strings
        private List<string> speciesNameList;

        //Source to edit
        private Constant_Source css;

        private string removalRateString;

        private string generationRateString;
        #endregion

        public ConstantSourceViewModel(Constant_Source Source, ObservableCollection<IBaseElement> SourceList, ObservableCollection<ISpecies> SpeciesList) : base(Source, SourceList)
        {
            if (Source == null)
            {
                // Source has already been handed to the base constructor. A null value ends
                // construction here with ArgumentException.
                throw new ArgumentException("Source argument cannot be null.");
            }
            
            #region Source Setup
            css = Source;
            this.SpeciesList = SpeciesList;
            
            // The converter is given this source's species before the first conversion, because
            // the generation rate conversion uses a species.
            ConSSConverter.SpeciesForConversion = css.Species;
            GenerationRateString = NumberFormater.Format(ConSSConverter.UnitConvert(Source.GenerationRate, Source.GenerationRateUnits, UnitDirection.base_to_non_base));

            DepFlowConverter.SpeciesForConversion = css.Species;
            // Same pattern for the removal rate: set the species on its converter, then convert
            // from base units into RemovalRateUnits.
            RemovalRateString = NumberFormater.Format(DepFlowConverter.UnitConvert(Source.RemovalRate, Source.RemovalRateUnits, UnitDirection.base_to_non_base));

            #endregion

            speciesNameList = new List<string>();
            // The name list follows the order of SpeciesList, so SpeciesIndex can map a position
            // in one list to the same species in the other.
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
            // Gives -1 when the current species' name is absent. The setter replaces the species
            // but does not refresh the rate texts, which were formatted with the previous species.
            get { return speciesNameList.IndexOf(css.Species.Name); }

            set { css.Species = SpeciesList[value]; }
        }

        /// <summary>
        /// Gets the current Constant_Source being edited by this instance of the ViewModel.
        /// </summary>
        public Constant_Source Source
        {
            get { return css; }
        }

        public string SpeciesName
        {
            get { return css.Species.Name; }
        }

        /// <summary>
        /// Gets or sets the removalRateString
        /// </summary>
        public string RemovalRateString
        {
            get { return removalRateString; }
            set 
            {
                removalRateString = value;
                OnPropertyChanged("RemovalRateString");
            }
        }

        /// <summary>
        /// Gets or sets the RemovalRateUnits.  The units of the properties for the removal rate.
        /// </summary>
        public short RemovalRateUnits
        {
            get 
            { 
                return Source.RemovalRateUnits; 
            }

            set 
            {
                Source.RemovalRateUnits = value;
                OnPropertyChanged("RemovalRateUnits");

                // The species is assigned again before reformatting, because another conversion
                // may have left a different species on the converter.
                DepFlowConverter.SpeciesForConversion = css.Species;
                RemovalRateString = NumberFormater.Format(DepFlowConverter.UnitConvert(Source.RemovalRate, Source.RemovalRateUnits, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// Gets or sets the generationRateString.  The generation rate given in source units.
        /// </summary>
        public string GenerationRateString
        {
            get { return generationRateString; }
            set {
                generationRateString = value;
                OnPropertyChanged("GenerationRateString");
            }
        }

        /// <summary>
        /// Gets or sets the GenerationRateUnits.  The units of the properties for the generation rate.
        /// </summary>
        public short GenerationRateUnits
        {
            get 
            { 
                return Source.GenerationRateUnits; 
            }

            set 
            {
                Source.GenerationRateUnits = value;
                OnPropertyChanged("GenerationRateUnits");

                ConSSConverter.SpeciesForConversion = css.Species;
                // The stored base rate is unchanged; only the shown number in the new unit is
                // recomputed, replacing any text not yet validated.
                GenerationRateString = NumberFormater.Format(ConSSConverter.UnitConvert(Source.GenerationRate, Source.GenerationRateUnits, UnitDirection.base_to_non_base));
            }
        }

        #region Property Validation
        /// <summary>
        /// Returns null for accepted input or a message. For the two rate strings it parses the
        /// text, converts it with this source's species and stores the result.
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
                    case "GenerationRateString":
 
                        //check validity of generation string
                        double Generation;
                        try
                        {
                            // Invariant culture: "1.5e-3" parses as 0.0015. A comma is a group
                            // separator, so "1,5" becomes 15.
                            Generation = Convert.ToDouble(GenerationRateString, CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            return "The value given is not a valid number.";
                        }

                        //set calculated value
                        ConSSConverter.SpeciesForConversion = css.Species;
                        // Converted from the shown unit back to base units and narrowed to float
                        // before storing. A parsed value beyond float range becomes infinity here.
                        Source.GenerationRate = (float)ConSSConverter.UnitConvert(Generation, Source.GenerationRateUnits,
                            UnitDirection.non_base_to_base);

                        // The stored, converted rate is what the sign check tests.
                        if (Source.GenerationRate < 0)
                        {
                            return "Generation rate must be greater than or equal to zero.";
                        }

                        break;

                    case "RemovalRateString":

                        //check validity of removal rate string
                        double Removal;
                        try
                        {
                            Removal = Convert.ToDouble(RemovalRateString, CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            return "The value given is not a valid number.";
                        }

                        //set calculated value
                        DepFlowConverter.SpeciesForConversion = css.Species;
                        // The removal rate uses the depletion flow converter, which gets the same
                        // species assignment just before the call.
                        Source.RemovalRate = (float)DepFlowConverter.UnitConvert(Removal, Source.RemovalRateUnits,
                            UnitDirection.non_base_to_base);

                        if (Source.RemovalRate < 0)
                        {
                            return "Removal Rate must be greater than or equal to zero.";
                        }

                        break;
                }

           // Property names not handled above are treated as valid.
           return null;
        }
        #endregion
    }
}
