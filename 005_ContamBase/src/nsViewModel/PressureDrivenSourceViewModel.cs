using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Globalization;
using ContamBase.nsElements;
using ContamBase.nsElements.nsSourceSinkElements;
using ContamBase.nsUnits;

namespace ContamBase.nsViewModel
{
    /// <summary>Class which defines a ViewModel for the <see cref="Pressure_Source" /> element.</summary>
    public class PressureDrivenSourceViewModel : BaseElementViewModel
    {
        #region Constructors

        /// <summary>Creates an instance of the <see cref="PressureDrivenSourceViewModel" /> class.</summary>
        /// <param name="Source">The <see cref="Pressure_Source" /> object that this ViewModel represents.</param>
        /// <param name="SourceList">The list of sources that this source belongs to.</param>
        /// <param name="SpeciesList">The list of species in this project.</param>
        public PressureDrivenSourceViewModel(ContamBase.nsElements.nsSourceSinkElements.Pressure_Source Source, ObservableCollection<ContamBase.nsElements.IBaseElement> SourceList, ObservableCollection<ISpecies> SpeciesList) : base(Source, SourceList)
        {
            if (Source == null)
                throw new System.ArgumentException("Source argument cannot be null.");
            else
                css = Source;

            this.SpeciesList = SpeciesList;

            ConSSConverter.SpeciesForConversion = css.Species;
            this.GenerationRateString = NumberFormater.Format(ConSSConverter.UnitConvert(Source.GenerationRate, Source.u_g, UnitDirection.base_to_non_base));
            this.PressureExponentString = NumberFormater.Format(Source.PressureExponent);

            speciesNameList = new List<string>();
            foreach (Species sp in SpeciesList)
            {
                speciesNameList.Add(sp.Name);
            }
        }

        #endregion

        #region Variable

        private ObservableCollection<ISpecies> SpeciesList;
        private List<string> speciesNameList;

        private Pressure_Source css;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the names of the species in the system.
        /// </summary>
        public List<string> SpeciesNameList
        {
            get { return speciesNameList; }
        }

        /// <summary>
        /// Gets/Sets the index of the selected species in the <see cref="SpeciesNameList"/>.
        /// </summary>
        public int SpeciesIndex
        {
            get { return speciesNameList.IndexOf(css.Species.Name); }
            set { css.Species = SpeciesList[value]; }
        }

        /// <summary>
        /// Gets a reference to the <see cref="Pressure_Source" /> this ViewModel represents
        /// </summary>
        public Pressure_Source Source { get { return css; } }

        /// <summary>
        /// Gets the name of the species selected.
        /// </summary>
        public string SpeciesName { get { return css.Species.Name; } }

        #endregion

        #region Backing Strings for Number Properties

        private string pressureExponentString;
        /// <summary>
        /// Gets/Sets the backing string for the <see cref="Pressure_Source.PressureExponent"/> property.
        /// </summary>
        public string PressureExponentString
        {
            get
            {
                return pressureExponentString;
            }
            set
            {
                pressureExponentString = value;
                OnPropertyChanged("PressureExponentString");
            }
        }

        private string generationRateString;
        /// <summary>
        /// Gets/Sets the backing string for the Generation Rate of the source.
        /// </summary>
        public string GenerationRateString
        {
            get
            {
                return generationRateString;
            }
            set
            {
                generationRateString = value;
                OnPropertyChanged("GenerationRateString");
            }
        }
        /// <summary>
        /// Gets/Sets the units of the generation rate
        /// </summary>
        public short GenerationRateUnits
        {
            get
            {
                return Source.u_g;
            }
            set
            {
                this.Source.u_g = value;
                OnPropertyChanged("GenerationRateUnits");
                ConSSConverter.SpeciesForConversion = css.Species;
                this.GenerationRateString = NumberFormater.Format(ConSSConverter.UnitConvert(Source.GenerationRate, Source.u_g, UnitDirection.base_to_non_base));
            }
        }
        #endregion

        #region Validation Function

        protected override string ValidateProperty(string PropertyName)
        {
            string baseRet = base.ValidateProperty(PropertyName);
            if (baseRet != null)
                return baseRet;

            if (PropertyName == "GenerationRateString")
            {
                double genRate;
                try
                {
                    genRate = System.Convert.ToDouble(GenerationRateString, CultureInfo.InvariantCulture);
                }
                catch
                {
                    return "The value given is not a valid number.";
                }
                ConSSConverter.SpeciesForConversion = css.Species;
                Source.GenerationRate = (float)ConSSConverter.UnitConvert(genRate, Source.u_g, UnitDirection.non_base_to_base);
                if (Source.GenerationRate < 0)
                {
                    return "Generation rate must be greater than or equal to zero.";
                }
            }
            else if (PropertyName == "PressureExponentString")
            {
                double exponent;
                try
                {
                    exponent = System.Convert.ToDouble(PressureExponentString, CultureInfo.InvariantCulture);
                }
                catch
                {
                    return "The value given is not a valid number.";
                }

                this.Source.PressureExponent = (float)exponent;
                if (Source.PressureExponent < 0)
                {
                    return "Pressure Exponent must be greater than or equal to zero.";
                }
            }
            return null;
        }
        #endregion
    }
}
