using ContamBase.nsElements;
using ContamBase.nsElements.nsSourceSinkElements;
using ContamBase.nsUnits;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;

namespace ContamBase.nsViewModel
{
    /// <summary>
    /// This edits a Cutoff_Source. It shows the cutoff concentration and generation rate as text in
    /// user-selected units and keeps the source's unit indices in step with the selection.
    /// </summary>
    public class CutoffConcentrationSourceViewModel : BaseElementViewModel
    {

        #region Fields
        //list of all species in the output
        private ObservableCollection<ISpecies> SpeciesList;

        //list of only the name strings
        private List<string> speciesNameList;

        //Source to edit
        private Cutoff_Source css;

        //collection view source for the concentration units. Holds the control back from updating if 
        //  the collection hasn't changed.
        private CollectionViewSource UnitViewSource;

        //xaml bound viewsource of units
        private System.ComponentModel.ICollectionView cutoffConcentrationUnits;

        //collection of concentration unit displayed-to-user strings
        private ObservableCollection<string> concentrationUnitStrings;

        /// <summary>
        /// This holds the cutoff concentration text in the unit selected by css.u_c.
        /// </summary>
        private string cutoffConcentrationString;

        /// <summary>
        /// This holds the generation rate text in the unit selected by css.u_g.
        /// </summary>
        private string generationRateString;
        #endregion

        public CutoffConcentrationSourceViewModel(Cutoff_Source Source, ObservableCollection<IBaseElement> SourceList, ObservableCollection<ISpecies> SpeciesList) : base(Source, SourceList)
        {
            if (Source == null)
            {
                throw new ArgumentException("Source argument cannot be null.");
            }

            #region Source Setup
            //Set up collection view sources. This connects the collection with the UI.
            //These viewsources that are hooked up to the UI are not accessible in the Source.
            //To access or change the index of the view source, use CutoffConcentrationUnits 
            //(not the UnitViewSource).
            UnitViewSource = new CollectionViewSource();
            
            css = Source;
            ConcentrationUnitStrings = new ObservableCollection<string>();

            // This must run after css is set, because the list is built from css.Species.
            RefreshConcentrationUnits();

            UnitViewSource.Source = ConcentrationUnitStrings;
            CutoffConcentrationUnits = UnitViewSource.View;
            // Removing before adding keeps the handler attached only once.
            CutoffConcentrationUnits.CurrentChanged -= View_CurrentChanged;
            CutoffConcentrationUnits.CurrentChanged += View_CurrentChanged;

            // css.u_c must be a valid index into the unit list for this species, or the indexer
            // throws. Moving the view here raises View_CurrentChanged, which writes css.u_c back
            // and formats CutoffConcentrationString.
            CutoffConcentrationUnits.MoveCurrentTo(ConcentrationUnitStrings[(int)css.u_c]);
            this.SpeciesList = SpeciesList;

            // Each converter is given the species right before it converts, and the value in
            // Source stays in base units. Here it is converted into the selected unit only for
            // display.
            ConSSConverter.SpeciesForConversion = css.Species;
            GenerationRateString = NumberFormater.Format(ConSSConverter.UnitConvert(Source.GenerationRate, Source.u_g, UnitDirection.base_to_non_base));

            ConcentrationConverter.SpeciesForConversion = css.Species;
            CutoffConcentrationString = NumberFormater.Format(ConcentrationConverter.UnitConvert(Source.CutoffConcentration, Source.u_c, UnitDirection.base_to_non_base));
            #endregion

            speciesNameList = new List<string>();
            // Every element must be a Species, or the cast in the loop throws. The names keep the
            // order of SpeciesList, so an index from SpeciesNameList selects the same entry in
            // SpeciesList.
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
            // This gives -1 when the current species name is not in the list.
            get { return speciesNameList.IndexOf(css.Species.Name); }

            set
            {
                // The unit index is saved first because RefreshConcentrationUnits clears the list,
                // so the selection is lost while the list is rebuilt. During the clear,
                // View_CurrentChanged sees no item and leaves css.u_c alone.
                short unitIndex = css.u_c;
                css.Species = SpeciesList[value];
                RefreshConcentrationUnits();
                // A unit list for the new species may be shorter than the old one, so an index
                // past its end falls back to the first unit.
                if (unitIndex < 0 || unitIndex >= ConcentrationUnitStrings.Count)
                {
                    unitIndex = 0;
                }
                // Moving the view raises View_CurrentChanged only if the position changes, so
                // css.u_c is also written directly below.
                CutoffConcentrationUnits.MoveCurrentToPosition(unitIndex);
                css.u_c = unitIndex;

                // Both strings are reformatted even if the unit index is the same, because the
                // conversion depends on the species.
                ConcentrationConverter.SpeciesForConversion = css.Species;
                CutoffConcentrationString = NumberFormater.Format(ConcentrationConverter.UnitConvert(css.CutoffConcentration, css.u_c, UnitDirection.base_to_non_base));

                ConSSConverter.SpeciesForConversion = css.Species;
                GenerationRateString = NumberFormater.Format(ConSSConverter.UnitConvert(css.GenerationRate, css.u_g, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// Gets the current Cutoff_Source being edited by this instance of the ViewModel.
        /// </summary>
        public Cutoff_Source Source
        {
            get { return css; }
        }

        public string SpeciesName
        {
            get { return css.Species.Name; }
        }

        /// <summary>
        /// Gets or sets the CutoffConcentrationUnits. Handles the concentration units for this viewmodel.
        /// </summary>
        public System.ComponentModel.ICollectionView CutoffConcentrationUnits
        {
            get { return cutoffConcentrationUnits; }
            set
            {
                cutoffConcentrationUnits = value;
                OnPropertyChanged("CutoffConcentrationUnits");
            }
        }

        /// <summary>
        /// Handles a change of the current concentration unit of this view model.
        /// </summary>
        /// <remarks>When the current index in the view changes, the unit index in the Source
        /// is updated and the CutoffConcentrationString is updated.
        /// </remarks>
        private void View_CurrentChanged(object sender, EventArgs e)
        {
            // CurrentItem is null when nothing is selected, for example while the list is cleared.
            // IndexOf then gives -1 and the source is left unchanged.
            short newUnitIndex = (short)ConcentrationUnitStrings.IndexOf((string)CutoffConcentrationUnits.CurrentItem);

            if (newUnitIndex >= 0)
            {
                //if a unit is selected, set the new index and update the units, otherwise
                //  do nothing.
                css.u_c = newUnitIndex;

                ConcentrationConverter.SpeciesForConversion = css.Species;
                CutoffConcentrationString = NumberFormater.Format(ConcentrationConverter.UnitConvert(css.CutoffConcentration, css.u_c, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// Gets or sets the ConcentrationUnitStrings held by this view model.
        /// </summary>
        public ObservableCollection<string> ConcentrationUnitStrings
        {
            get 
            { 
                return concentrationUnitStrings; 
            }
            set 
            { 
                concentrationUnitStrings = value;
                OnPropertyChanged("ConcentrationUnitStrings");
            }
        }

        /// <summary>
        /// Gets or sets the cutoffConcentrationString.  The cutoff concentration given in source units.
        /// </summary>
        public string CutoffConcentrationString
        {
            get { return cutoffConcentrationString; }
            set 
            {
                cutoffConcentrationString = value;
                OnPropertyChanged("CutoffConcentrationString");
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
                return Source.u_g; 
            }

            // Only the display unit changes here. The stored base-unit rate is kept and
            // reformatted in the new unit.
            set 
            {
                Source.u_g = value;
                OnPropertyChanged("GenerationRateUnits");

                ConSSConverter.SpeciesForConversion = css.Species;
                GenerationRateString = NumberFormater.Format(ConSSConverter.UnitConvert(Source.GenerationRate, Source.u_g, UnitDirection.base_to_non_base));
            }
        }

        #region Property Validation
        /// <summary>
        /// Validation also stores the parsed value into Source, converted to base units. The range
        /// check runs after that write.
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
                            // The invariant culture fixes '.' as the decimal separator whatever
                            // the user's culture is. A null string converts to 0, while empty or
                            // non-numeric text throws and is reported.
                            Generation = Convert.ToDouble(GenerationRateString, CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            return "The value given is not a valid number.";
                        }

                        //set calculated value
                        ConSSConverter.SpeciesForConversion = css.Species;
                        // The converted value is narrowed to float for storage.
                        Source.GenerationRate = (float)ConSSConverter.UnitConvert(Generation, Source.u_g,
                            UnitDirection.non_base_to_base);

                        if (Source.GenerationRate < 0)
                        {
                            return "Generation rate must be greater than or equal to zero.";
                        }

                        break;

                    case "CutoffConcentrationString":

                        //check validity of cutoff conc string
                        double Cutoff;
                        try
                        {
                            Cutoff = Convert.ToDouble(CutoffConcentrationString, CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            return "The value given is not a valid number.";
                        }

                        //set calculated value
                        ConcentrationConverter.SpeciesForConversion = css.Species;
                        Source.CutoffConcentration = (float)ConcentrationConverter.UnitConvert(Cutoff, Source.u_c,
                            UnitDirection.non_base_to_base);

                        if (Source.CutoffConcentration < 0)
                        {
                            return "Cutoff Concentration must be greater than or equal to zero.";
                        }

                        break;
                }

           return null;
        }
        #endregion

        /// <summary>
        /// Initializes the Concentration Unit strings in the viewmodel.
        /// </summary>
        /// <remarks>This just sets up the concentration unit strings, but doesn't update
        /// the current selection to the previous Source selection. The current unit index
        /// will be determined in the View_CurrentChanged event, which occurs whenever the index changes.</remarks>
        private void RefreshConcentrationUnits()
        {

            UnitStrings UnitStrs = new UnitStrings();
            ConcentrationUnitStrings.Clear();

            // Any unit type not listed below falls through to the MDP list.
            UnitTypes UnitType = css.Species.GetConcUnitType();

            switch (UnitType)
            {
                case UnitTypes.Concentration_M:

                    foreach (string con in UnitStrs.ConcentrationM)
                    {
                        ConcentrationUnitStrings.Add(con);
                    }
                    
                    break;

                case UnitTypes.Concentration_MD:

                    foreach (var CM in UnitStrs.ConcentrationMD)
                    {
                        ConcentrationUnitStrings.Add(CM);
                    }
                    
                    break;

                case UnitTypes.Concentration_MP:

                    foreach (var CMP in UnitStrs.ConcentrationMP)
                    {
                        ConcentrationUnitStrings.Add(CMP);
                    }

                    break;

                case UnitTypes.Concentration_N:

                    foreach (var CN in UnitStrs.ConcentrationN)
                    {
                        ConcentrationUnitStrings.Add(CN);
                    }

                    break;

                case UnitTypes.Concentration_P:

                    foreach (var CP in UnitStrs.ConcentrationP)
                    {
                        ConcentrationUnitStrings.Add(CP);
                    }

                    break;

                default:

                    foreach (var CMDP in UnitStrs.ConcentrationMDP)
                    {
                        ConcentrationUnitStrings.Add(CMDP);
                    }

                    break;

            }
        }

    }
}
