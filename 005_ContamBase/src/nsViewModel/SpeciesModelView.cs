/*
 * Edits one species through text fields bound to a view. The constructor takes each value stored
 * on the species in base units, converts it into the unit chosen for that field and formats it as
 * text. ValidateProperty later parses the text, converts it back to base units and writes it into
 * the species before checking its sign. The unit setters store the new unit index and reformat the
 * unchanged base value. The list of concentration units depends on the species' concentration unit
 * type. When molecular weight, mean diameter, decay rate or effective density changes that type,
 * the unit index is remapped, the list is refilled in place and the view's selection is moved to
 * the new index.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;
using System.ComponentModel;

using ContamBase.nsElements;
using ContamBase.nsUnits;


namespace ContamBase.nsViewModel
{
    /// <summary>
    /// The ViewModel for Species.
    /// </summary>
    public class SpeciesModelView : BaseElementViewModel
    {
        #region Constructors

        /// <summary>
        /// Initiates an instance of the <see cref="SpeciesModelView" /> class for a pre-existing specie.
        /// </summary>
        /// <param name="Species">The species represented by this view model.</param>
        /// <param name="SpeciesList">The list of existing species.</param>
        public SpeciesModelView(ISpecies Species, ObservableCollection<IBaseElement> SpeciesList) : base(Species, SpeciesList)
        {
            // The base constructor has already received Species by the time this check runs, so
            // the check only guards this body; it throws ArgumentException rather than
            // ArgumentNullException.
            if (Species == null)
                throw new System.ArgumentException("Species argument cannot be null.");

            // The CollectionViewSource wraps the unit strings so the combo box binds to a view
            // with a current item rather than to a bare list.
            UnitViewSource = new CollectionViewSource();
            // This must be set before RefreshConcentrationUnits, which reads GetConcUnitType
            // through the Species property.
            this.species = Species;

            // The collection is created once; RefreshConcentrationUnits clears and refills this
            // same instance, so the view built on it stays attached to the live list.
            ConcentrationUnitStrings = new ObservableCollection<string>();
            RefreshConcentrationUnits();
            // The list is filled before it becomes the source, so the view starts with real
            // entries to select from.
            UnitViewSource.Source = ConcentrationUnitStrings;
            DefaultConcentrationUnits = UnitViewSource.View;
            // Removing before adding keeps exactly one subscription of the handler on this view.
            DefaultConcentrationUnits.CurrentChanged -= new System.EventHandler(View_CurrentChanged);
            DefaultConcentrationUnits.CurrentChanged += new System.EventHandler(View_CurrentChanged);
            // Selecting the stored unit index raises CurrentChanged, which runs
            // View_CurrentChanged here too. The index must be within the list's range, or the
            // indexer throws ArgumentOutOfRangeException.
            DefaultConcentrationUnits.MoveCurrentTo(ConcentrationUnitStrings[Species.DefaultConcentrationUnits]);
            // Molecular weight is shown as raw invariant-culture text, with no unit conversion and
            // no NumberFormater, matching the invariant-culture parse in ValidateProperty.
            MolecularWeightString = Species.MolecularWeight.ToString(CultureInfo.InvariantCulture);
            // Each field is held on the species in base units and shown in its own selected unit,
            // so each string is the base value converted base_to_non_base and then formatted.
            SpecificHeatString = NumberFormater.Format(SpecHeatConverter.UnitConvert(Species.SpecificHeat, Species.SpecificHeatUnits, UnitDirection.base_to_non_base));
            MolecularDiffusionString = NumberFormater.Format(MolecularDiffusionConverter.UnitConvert(Species.MolecularDiffusion, Species.MolecularDiffusionUnits, UnitDirection.base_to_non_base));
            MeanDiameterString = NumberFormater.Format(LengthConverter.UnitConvert(Species.MeanDiameter, Species.MeanDiameterUnits, UnitDirection.base_to_non_base));
            DecayRateString = NumberFormater.Format(TimeConstantConverter.UnitConvert(Species.DecayRate, Species.DecayRateUnits, UnitDirection.base_to_non_base));
            EffectiveDensityString = NumberFormater.Format(DensityConverter.UnitConvert(Species.EffectiveDensity, Species.EffectiveDensityUnits, UnitDirection.base_to_non_base));

            // The concentration converter takes the species before converting, and every
            // concentration conversion in this class sets it first. None of the other converters
            // used here do this.
            ConcentrationConverter.SpeciesForConversion = Species;
            // This covers the case where the stored unit was already the view's current item: then
            // MoveCurrentTo raises no change, and only this line fills the string.
            DefaultConcentrationString = NumberFormater.Format(ConcentrationConverter.UnitConvert(Species.DefaultConcentration, Species.DefaultConcentrationUnits, UnitDirection.base_to_non_base));
        }
        #endregion

        #region Variables

        /// <summary>
        /// Kept as a field so the view it produced stays owned by this object for the life of the
        /// ViewModel.
        /// </summary>
        private CollectionViewSource UnitViewSource;
        private ICollectionView defaultConcentrationUnits;
        private ISpecies species;

        /// <summary>
        /// The string fields hold user text in display units; none of them reaches the species
        /// until ValidateProperty parses it.
        /// </summary>
        private string defaultConcentrationString;
        private ObservableCollection<string> concentrationUnitStrings;
        private string effectiveDensityString;
        private string decayRateString;
        private string meanDiameterString;
        private string molecularDiffusionString;
        private string specificHeatString;
        /// <summary>
        /// Despite its casing this is the private backing field; the public property is
        /// MolecularWeight, and validation matches the name "MolecularWeight", not
        /// "MolecularWeightString".
        /// </summary>
        private string MolecularWeightString;
        #endregion

        #region Properties

        /// <summary>
        /// Gets/Sets the CollectionView of the "Default Concentration Units." This is for binding to the combo box.
        /// </summary>
        public ICollectionView DefaultConcentrationUnits
        {
            get { return defaultConcentrationUnits; }
            set
            {
                // Assigning a new view here does not move the CurrentChanged subscription, which
                // stays on the view attached in the constructor.
                defaultConcentrationUnits = value;
                OnPropertyChanged("DefaultConcentrationUnits");
            }
        }

        /// <summary>
        /// Catches when the user switches what units to display in for the concentration.
        /// </summary>
        private void View_CurrentChanged(object sender, System.EventArgs e)
        {
            // Maps the selected text back to its position, which is the unit index stored on the
            // species. For example, with three unit strings and the third one current, currUnits
            // is 2. IndexOf gives -1 when nothing is current or the text is absent, and the guard
            // then leaves the stored index untouched.
            short currUnits = (short)(ConcentrationUnitStrings.IndexOf((string)DefaultConcentrationUnits.CurrentItem));
            if (currUnits >= 0)
            {
                this.Species.DefaultConcentrationUnits = currUnits;
                ConcentrationConverter.SpeciesForConversion = Species;
                // Only the display text changes; DefaultConcentration stays in base units, so
                // switching units re-expresses the same quantity.
                DefaultConcentrationString = NumberFormater.Format(ConcentrationConverter.UnitConvert(Species.DefaultConcentration, Species.DefaultConcentrationUnits, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// Gets a reference to the <see cref="Species" /> this ViewModel represents
        /// </summary>
        public ISpecies Species { get { return species; } }
        #endregion

        #region Backing-String Properties for Number properties

        /// <summary>
        /// Holds the backing string for the <see cref="Species.DefaultConcentration" /> property.
        /// </summary>
        public string DefaultConcentrationString
        {
            get
            {
                return defaultConcentrationString;
            }
            set
            {
                defaultConcentrationString = value;
                // Setting the string only stores text and notifies; the species is updated only
                // when ValidateProperty runs for this name through the IDataErrorInfo indexer.
                OnPropertyChanged("DefaultConcentrationString");
            }
        }

        /// <summary>
        /// Gets/Sets the list of available concentration unit strings.
        /// </summary>
        public ObservableCollection<string> ConcentrationUnitStrings
        {
            get { return concentrationUnitStrings; }
            set
            {
                // Assigning a new collection here would leave UnitViewSource on the old one;
                // RefreshConcentrationUnits avoids that by refilling the existing instance.
                concentrationUnitStrings = value;
                OnPropertyChanged("ConcentrationUnitStrings");
            }
        }

        /// <summary>
        /// Gets/Sets the backing string for the <see cref="Species.EffectiveDensity" /> property.
        /// </summary>
        public string EffectiveDensityString
        {
            get
            {
                return effectiveDensityString;
            }
            set
            {
                effectiveDensityString = value;
                OnPropertyChanged("EffectiveDensityString");
            }
        }

        /// <summary>
        /// Gets/Sets the backing value for the <see cref="Species.EffectiveDensityUnits" /> property.
        /// </summary>
        public short EffectiveDensityUnits
        {
            get { return Species.EffectiveDensityUnits; }
            set
            {
                // The unit index is written first because the conversion below reads
                // Species.EffectiveDensityUnits; the base value itself is not changed, only its
                // text.
                Species.EffectiveDensityUnits = value;
                OnPropertyChanged("EffectiveDensityUnits");
                // Any unparsed text the user had typed in EffectiveDensityString is replaced by
                // the stored base value in the new unit.
                EffectiveDensityString = NumberFormater.Format(DensityConverter.UnitConvert(Species.EffectiveDensity, Species.EffectiveDensityUnits, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// Gets/Sets the backing string for the <see cref="Species.DecayRate" /> property.
        /// </summary>
        public string DecayRateString
        {
            get
            {
                return decayRateString;
            }
            set
            {
                decayRateString = value;
                OnPropertyChanged("DecayRateString");
            }
        }

        /// <summary>
        /// Gets/Sets the backing value for the <see cref="Species.DecayRateUnits" /> property.
        /// </summary>
        public short DecayRateUnits
        {
            get { return Species.DecayRateUnits; }
            set
            {
                Species.DecayRateUnits = value;
                OnPropertyChanged("DecayRateUnits");
                // Same order as the other unit setters: the index is stored first, then the
                // unchanged base decay rate is reformatted in that unit.
                DecayRateString = NumberFormater.Format(TimeConstantConverter.UnitConvert(Species.DecayRate, Species.DecayRateUnits, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// Gets/Sets the backing string for the <see cref="Species.MeanDiameter" /> property.
        /// </summary>
        public string MeanDiameterString
        {
            get
            {
                return meanDiameterString;
            }
            set
            {
                meanDiameterString = value;
                OnPropertyChanged("MeanDiameterString");
            }
        }

        /// <summary>
        /// Gets/Sets the backing value for the <see cref="Species.MeanDiameterUnits" /> property.
        /// </summary>
        public short MeanDiameterUnits
        {
            get { return Species.MeanDiameterUnits; }
            set
            {
                Species.MeanDiameterUnits = value;
                OnPropertyChanged("MeanDiameterUnits");
                // Reformatting here overwrites the displayed mean diameter with the stored base
                // value expressed in the newly chosen length unit.
                MeanDiameterString = NumberFormater.Format(LengthConverter.UnitConvert(Species.MeanDiameter, Species.MeanDiameterUnits, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// Gets/Sets the backing string for the <see cref="Species.MolecularDiffusion" /> property.
        /// </summary>
        public string MolecularDiffusionString
        {
            get
            {
                return molecularDiffusionString;
            }
            set
            {
                molecularDiffusionString = value;
                OnPropertyChanged("MolecularDiffusionString");
            }
        }

        /// <summary>
        /// Gets/Sets the backing value for the <see cref="Species.MolecularDiffusionUnits" /> property.
        /// </summary>
        public short MolecularDiffusionUnits
        {
            get { return Species.MolecularDiffusionUnits; }
            set
            {
                Species.MolecularDiffusionUnits = value;
                OnPropertyChanged("MolecularDiffusionUnits");
                // The converter reads Species.MolecularDiffusionUnits, so the write above must
                // come first for the new unit to apply.
                MolecularDiffusionString = NumberFormater.Format(MolecularDiffusionConverter.UnitConvert(Species.MolecularDiffusion, Species.MolecularDiffusionUnits, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// Gets/Sets the backing string for the <see cref="Species.SpecificHeat" /> property.
        /// </summary>
        public string SpecificHeatString
        {
            get
            {
                return specificHeatString;
            }
            set
            {
                specificHeatString = value;
                OnPropertyChanged("SpecificHeatString");
            }
        }

        /// <summary>
        /// Gets/Sets the backing value for the <see cref="Species.SpecificHeatUnits" /> property.
        /// </summary>
        public short SpecificHeatUnits
        {
            get { return Species.SpecificHeatUnits; }
            set
            {
                Species.SpecificHeatUnits = value;
                OnPropertyChanged("SpecificHeatUnits");
                // As with the other unit setters, SpecificHeat on the species is untouched; only
                // SpecificHeatString is rebuilt.
                SpecificHeatString = NumberFormater.Format(SpecHeatConverter.UnitConvert(Species.SpecificHeat, Species.SpecificHeatUnits, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// Gets/Sets the backing string for the <see cref="Species.MolecularWeight" /> property.
        /// </summary>
        public string MolecularWeight
        {
            get { return MolecularWeightString; }
            set
            {
                MolecularWeightString = value;
                // The notification name "MolecularWeight" is also the case label ValidateProperty
                // matches, so validation of this field runs under that name.
                OnPropertyChanged("MolecularWeight");
            }
        }

        /// <summary>
        /// Gets/Sets the backing boolean value of the <see cref="Species.NonTrace" /> property.
        /// </summary>
        public bool NonTrace
        {
            get { return Species.NonTrace; }
            set
            {
                // This writes straight through to the species; there is no backing string and no
                // validation case for it.
                Species.NonTrace = value;
                OnPropertyChanged("NonTrace");
            }
        }

        /// <summary>
        /// Gets/Sets the backing boolean value of the <see cref="Species.Simulated" /> property.
        /// </summary>
        public bool Simulated
        {
            get { return Species.Simulated; }
            set
            {
                Species.Simulated = value;
                OnPropertyChanged("Simulated");
            }
        }
        #endregion

        #region Validation Function

        /// <summary>
        /// Each numeric case parses its text, converts it to base units with the field's current
        /// unit, stores the result on the species and then checks the sign. IsValid and
        /// GetErrorMessage in ValidatedViewModel call this for every public property name by
        /// reflection, so running them also stores any parsable text.
        /// </summary>
        protected override string ValidateProperty(string PropertyName)
        {
            // See if the base class has an error, if it does return that one first.
            string baseRet = base.ValidateProperty(PropertyName);
            if (baseRet != null)
                return baseRet;

            // Names are matched exactly; a property with no case here falls to default and reports
            // no error.
            switch (PropertyName)
            {
                case ("MolecularWeight"):
                    {
                        // The concentration unit type is read before and after the write; a
                        // difference means the current unit list no longer fits the species.
                        UnitTypes oldUT = Species.GetConcUnitType();

                        // Molecular weight must be a valid number.
                        try { Species.MolecularWeight = System.Convert.ToSingle(MolecularWeightString, System.Globalization.CultureInfo.InvariantCulture); }
                        catch { return "The value given is not a valid number."; }

                        // Read after the write so GetConcUnitType sees the new molecular weight.
                        UnitTypes newUT = Species.GetConcUnitType();
                        if (oldUT != newUT)
                        {
                            // ConvertConcUnits maps the old unit index into the new unit family,
                            // so the stored index is valid for the list about to be rebuilt.
                            short newUnit = SpeciesUtilities.ConvertConcUnits(oldUT, newUT, Species.DefaultConcentrationUnits);
                            Species.DefaultConcentrationUnits = newUnit;
                            // The index is stored before the rebuild and used after it, so the
                            // indexer below reads from the new list; MoveCurrentTo then triggers
                            // View_CurrentChanged, which reformats DefaultConcentrationString in
                            // the new unit.
                            this.RefreshConcentrationUnits();
                            this.DefaultConcentrationUnits.MoveCurrentTo(ConcentrationUnitStrings[Species.DefaultConcentrationUnits]);
                        }

                        if (Species.MolecularWeight < 0)
                            return "Molecular Weight must be greater than or equal to zero.";
                        break;
                    }
                case ("SpecificHeatString"):
                    {
                        // Specific Heat must be a valid number.
                        double temp;
                        // This field and the ones after it parse with the current culture, while
                        // molecular weight parses with the invariant culture.
                        try { temp = System.Convert.ToDouble(SpecificHeatString, System.Globalization.CultureInfo.CurrentCulture); }
                        catch { return "The value given is not a valid number."; }

                        // The text is taken to be in the unit selected now; the double result is
                        // narrowed to float for storage.
                        Species.SpecificHeat = (float)SpecHeatConverter.UnitConvert(temp, Species.SpecificHeatUnits, UnitDirection.non_base_to_base);
                        if (Species.SpecificHeat < 0)
                            return "Specific Heat must be greater than or equal to zero.";
                        break;
                    }
                case ("MolecularDiffusionString"):
                    {
                        // Molecular Diffusion must be a valid number.
                        double if_ = 0;
                        try { if_ = System.Convert.ToDouble(MolecularDiffusionString, System.Globalization.CultureInfo.CurrentCulture); }
                        catch { return "The value given is not a valid number."; }

                        // No unit-type comparison is made for this field or for specific heat, so
                        // the concentration unit list is left as it is.
                        Species.MolecularDiffusion = (float)MolecularDiffusionConverter.UnitConvert(if_, Species.MolecularDiffusionUnits, UnitDirection.non_base_to_base);
                        if (Species.MolecularDiffusion < 0)
                            return "Molecular Diffusion must be greater than or equal to zero.";
                        break;
                    }
                case ("MeanDiameterString"):
                    {
                        double temp;
                        // Mean diameter, decay rate and effective density follow the
                        // molecular-weight pattern: unit type before, write, unit type after, then
                        // remap and rebuild if they differ.
                        UnitTypes oldUT = Species.GetConcUnitType();
                        // Mean Diameter must be a valid number.
                        try { temp = System.Convert.ToDouble(MeanDiameterString, System.Globalization.CultureInfo.CurrentCulture); }
                        catch { return "The value given is not a valid number."; }

                        // The write must come before newUT is read, or the comparison would not
                        // see the new diameter.
                        Species.MeanDiameter = (float)LengthConverter.UnitConvert(temp, Species.MeanDiameterUnits, UnitDirection.non_base_to_base);

                        UnitTypes newUT = Species.GetConcUnitType();
                        if (oldUT != newUT)
                        {
                            short newUnit = SpeciesUtilities.ConvertConcUnits(oldUT, newUT, Species.DefaultConcentrationUnits);
                            Species.DefaultConcentrationUnits = newUnit;
                            this.RefreshConcentrationUnits();
                            this.DefaultConcentrationUnits.MoveCurrentTo(ConcentrationUnitStrings[Species.DefaultConcentrationUnits]);
                        }


                        if (Species.MeanDiameter < 0)
                            return "Mean Diameter must be greater than or equal to zero.";
                        break;
                    }
                case ("DecayRateString"):
                    {
                        // Decay Rate must be a valid number.
                        UnitTypes oldUT = Species.GetConcUnitType();
                        double temp;
                        try { temp = System.Convert.ToDouble(DecayRateString, System.Globalization.CultureInfo.CurrentCulture); }
                        catch { return "The value given is not a valid number."; }

                        Species.DecayRate = (float)TimeConstantConverter.UnitConvert(temp, Species.DecayRateUnits, UnitDirection.non_base_to_base);

                        // Taken after DecayRate is stored, so a change that moves the species into
                        // another concentration unit family is caught here.
                        UnitTypes newUT = Species.GetConcUnitType();
                        if (oldUT != newUT)
                        {
                            short newUnit = SpeciesUtilities.ConvertConcUnits(oldUT, newUT, Species.DefaultConcentrationUnits);
                            Species.DefaultConcentrationUnits = newUnit;
                            this.RefreshConcentrationUnits();
                            this.DefaultConcentrationUnits.MoveCurrentTo(ConcentrationUnitStrings[Species.DefaultConcentrationUnits]);
                        }

                        if (Species.DecayRate < 0)
                            return "Decay Rate must be greater than or equal to zero.";
                        break;
                    }
                case ("EffectiveDensityString"):
                    {
                        // Effective Density must be a valid number.
                        UnitTypes oldUT = Species.GetConcUnitType();
                        double temp;
                        try { temp = System.Convert.ToDouble(EffectiveDensityString, System.Globalization.CultureInfo.CurrentCulture); }
                        catch { return "The value given is not a valid number."; }

                        // Stored in base units before the unit-type check, in the same order as
                        // the other cases that can change the unit family.
                        Species.EffectiveDensity = (float)DensityConverter.UnitConvert(temp, Species.EffectiveDensityUnits, UnitDirection.non_base_to_base);

                        UnitTypes newUT = Species.GetConcUnitType();
                        if (oldUT != newUT)
                        {
                            short newUnit = SpeciesUtilities.ConvertConcUnits(oldUT, newUT, Species.DefaultConcentrationUnits);
                            Species.DefaultConcentrationUnits = newUnit;
                            this.RefreshConcentrationUnits();
                            // Moving the selection also runs View_CurrentChanged, which stores the
                            // same remapped index again and refreshes the concentration text.
                            this.DefaultConcentrationUnits.MoveCurrentTo(ConcentrationUnitStrings[Species.DefaultConcentrationUnits]);
                        }


                        if (Species.EffectiveDensity < 0)
                            return "Effective Density must be greater than or equal to zero.";
                        break;
                    }
                case ("DefaultConcentrationString"):
                    {
                        // Default Concentration must be a valid number.
                        double temp;
                        try { temp = System.Convert.ToDouble(DefaultConcentrationString, System.Globalization.CultureInfo.CurrentCulture); }
                        catch { return "The value given is not a valid number."; }

                        // A negative unit index skips the conversion and reports no error, so the
                        // parsed number is dropped and DefaultConcentration keeps its previous
                        // value.
                        if (Species.DefaultConcentrationUnits < 0)
                            return null;
                        else
                        {
                            // Set again right before converting, since the conversion for this
                            // species depends on it.
                            ConcentrationConverter.SpeciesForConversion = Species;
                            Species.DefaultConcentration = (float)ConcentrationConverter.UnitConvert(temp, Species.DefaultConcentrationUnits, UnitDirection.non_base_to_base);
                        }

                        if (Species.DefaultConcentration < 0)
                            return "Default Concentration must be greater than or equal to zero.";
                        break;
                    }
                // The unit and boolean properties, and any other name, pass without checks.
                default:
                    break;

            }
            return null;
        }
        #endregion

        /// <summary>
        /// Fills ConcentrationUnitStrings with the unit names for the species' current
        /// concentration unit type; a name's position in the list is the unit index stored on the
        /// species.
        /// </summary>
        private void RefreshConcentrationUnits()
        {
            // A new UnitStrings is built on each call to supply the candidate lists.
            UnitStrings us = new UnitStrings();
            // Clearing and refilling the same collection lets the bound view follow the change;
            // View_CurrentChanged may run while the list is empty, and its -1 guard leaves the
            // stored index alone.
            ConcentrationUnitStrings.Clear();
            UnitTypes ct = Species.GetConcUnitType();
            switch (ct)
            {
                case (UnitTypes.Concentration_M):
                    foreach (string s in us.ConcentrationM)
                    {
                        ConcentrationUnitStrings.Add(s);
                    }
                    break;
                case (UnitTypes.Concentration_MD):
                    foreach (string s in us.ConcentrationMD)
                    {
                        ConcentrationUnitStrings.Add(s);
                    }
                    break;
                case (UnitTypes.Concentration_MP):
                    foreach (string s in us.ConcentrationMP)
                    {
                        ConcentrationUnitStrings.Add(s);
                    }
                    break;
                case (UnitTypes.Concentration_N):
                    foreach (string s in us.ConcentrationN)
                    {
                        ConcentrationUnitStrings.Add(s);
                    }
                    break;
                case (UnitTypes.Concentration_P):
                    foreach (string s in us.ConcentrationP)
                    {
                        ConcentrationUnitStrings.Add(s);
                    }
                    break;
                // Any unit type outside the five named cases gets the ConcentrationMDP list.
                default:
                    foreach (string s in us.ConcentrationMDP)
                    {
                        ConcentrationUnitStrings.Add(s);
                    }
                    break;
            }
        }
    }
}
