/*
 * Edits a boundary layer source through one text field per numeric property, each shown in the
 * unit the source records for that property. The constructor converts each stored base-unit value
 * into its chosen unit and formats it as text. The string setters only keep the text and raise
 * change notices. Numeric values reach the source only when ValidateProperty runs for a string
 * property name: it parses the text, converts it back to base units and stores it. Setting a units
 * property stores the new unit code and reformats the stored value, so the quantity stays the same
 * and only the shown number changes.
 */
using ContamBase.nsElements;
using System.Collections.Generic;
using ContamBase.nsUnits;
using System;
using System.Collections.ObjectModel;
using ContamBase.nsElements.nsSourceSinkElements;
using System.Globalization;

namespace ContamBase.nsViewModel
{
    public class BLDSourceViewModel : BaseElementViewModel
    {

        #region Fields
        //list of all species in the output
        private ObservableCollection<ISpecies> SpeciesList;

        //list of only the name strings
        private List<string> speciesNameList;

        //Source to edit
        private Boundary_Layer_Source css;

        /// <summary>
        /// Text as last typed or formatted. It can differ from the source's value until
        /// ValidateProperty runs for the matching property name.
        /// </summary>
        private string filmDensityOfAirString;

        private string filmTransferCoefficientString;

        private string partitionCoefficientString;

        private string surfaceMassString;
        #endregion

        public BLDSourceViewModel(Boundary_Layer_Source Source, ObservableCollection<IBaseElement> SourceList, ObservableCollection<ISpecies> SpeciesList) : base(Source, SourceList)
        {
            // The base constructor has already received Source by this point. A null Source ends
            // construction with ArgumentException, before any field here is set.
            if (Source == null)
            {
                throw new ArgumentException("Source argument cannot be null.");
            }

            #region Source Setup
            css = Source;
            this.SpeciesList = SpeciesList;

            // Each value is converted from base units into the unit code stored on the source and
            // then formatted. Assigning through the properties raises a change notice for each
            // field during construction.
            FilmTransferCoefficientString = NumberFormater.Format(SpeedConverter.UnitConvert(Source.AverageFilmMassTransferCoefficient, Source.U_afmtc, UnitDirection.base_to_non_base));
            FilmDensityOfAirString = NumberFormater.Format(DensityConverter.UnitConvert(Source.FilmDensityOfAir, Source.U_fdoa, UnitDirection.base_to_non_base));
            SurfaceMassString = NumberFormater.Format(MassConverter.UnitConvert(Source.AdsorbentMassUnitArea, Source.U_amua, UnitDirection.base_to_non_base));
            // The partition coefficient has no unit code, so its stored value is formatted
            // unchanged.
            PartitionCoefficientString = NumberFormater.Format(Source.Partition_Coefficient);
            #endregion

            speciesNameList = new List<string>();
            // Names are added in the same order as SpeciesList, so a position in one list names
            // the same species in the other, which SpeciesIndex relies on. Each entry is cast to
            // Species. The list is built once here, so later changes to SpeciesList do not show up
            // in it.
            foreach (Species spec in SpeciesList)
            {
                speciesNameList.Add(spec.Name);
            }
        }

        public List<string> SpeciesNameList
        {
            get { return speciesNameList; }
        }

        /// <summary>
        /// The getter finds the position of the current species by name: it gives -1 if that name
        /// is absent, and the first match if two species share a name. The setter takes the species
        /// at that position in SpeciesList and raises no change notice.
        /// </summary>
        public int SpeciesIndex
        {
            get { return speciesNameList.IndexOf(css.Species.Name); }

            set { css.Species = SpeciesList[value]; }
        }

        public Boundary_Layer_Source Source
        {
            get { return css; }
        }

        public string SpeciesName
        {
            // Read from the source each time, so it follows any change made through SpeciesIndex.
            get { return css.Species.Name; }
        }

        /// <summary>
        /// Gets or sets the filmDensityOfAirString.  The film density of air given in source units.
        /// </summary>
        public string FilmDensityOfAirString
        {
            get { return filmDensityOfAirString; }
            set {
                filmDensityOfAirString = value;
                OnPropertyChanged("FilmDensityOfAirString");
            }
        }

        /// <summary>
        /// Gets or sets the FilmDensityOfAirUnits.  The units of the properties for density of air.
        /// </summary>
        public short FilmDensityOfAirUnits
        {
            get 
            { 
                return Source.U_fdoa; 
            }

            set 
            {
                Source.U_fdoa = value;
                OnPropertyChanged("FilmDensityOfAirUnits");

                // Recomputed from the stored base value in the new unit. Switching units therefore
                // changes the shown number but not the stored density, and any text not yet
                // validated is replaced.
                FilmDensityOfAirString = NumberFormater.Format(DensityConverter.UnitConvert(Source.FilmDensityOfAir, Source.U_fdoa, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// Gets or sets the filmTransferCoefficientString
        /// </summary>
        public string FilmTransferCoefficientString
        {
            get { return filmTransferCoefficientString; }
            set 
            {
                filmTransferCoefficientString = value;
                OnPropertyChanged("FilmTransferCoefficientString");
            }
        }

        /// <summary>
        /// Gets or sets the FilmTransferCoefficientUnits. The units of the numbers given for the transfer coefficient.
        /// </summary>
        public short FilmTransferCoefficientUnits 
        {
            get 
            { 
                return  Source.U_afmtc; 
            }

            set  
            {
                Source.U_afmtc = value;
                OnPropertyChanged("FilmTransferCoefficientUnits");

                FilmTransferCoefficientString = NumberFormater.Format(SpeedConverter.UnitConvert(Source.AverageFilmMassTransferCoefficient, Source.U_afmtc, UnitDirection.base_to_non_base));

            }
        }

        #region Property Validation
        /// <summary>
        /// Returns null when the value is acceptable, or a message otherwise. For a known string
        /// property it also writes the parsed and converted value into the source.
        /// </summary>
        protected override string ValidateProperty(string PropertyName)
        {

            // The base checks run first, and their message wins over any check below.
            string error = base.ValidateProperty(PropertyName);

            //if error isn't null, then basic string requirements weren't met
            if (error != null)
            {
                return error;
            }

            if (PropertyName != null)
                switch (PropertyName)
                {
                    case "FilmTransferCoefficientString":
                        
                        //check validity of transfer coefficient string 
                        double TransferCoeff;
                        try
                        {
                            // Invariant culture reads "0.5" as 0.5 on any machine. A comma counts
                            // as a group separator, so "2,5" parses as 25.
                            TransferCoeff = Convert.ToDouble(FilmTransferCoefficientString, CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            return "The value given is not a valid number.";
                        }

                        //set calculated value
                        Source.AverageFilmMassTransferCoefficient = (float)SpeedConverter.UnitConvert(TransferCoeff, Source.U_afmtc,
                                    UnitDirection.non_base_to_base);

                        // The converted value is stored on the source first and then tested, so
                        // the sign check applies to the stored float.
                        if (Source.AverageFilmMassTransferCoefficient < 0)
                        {
                            return "Film Transfer Coefficient must be greater than or equal to zero.";
                        }

                        break;

                    case "FilmDensityOfAirString":
                        
                        //check validity of density string
                        double DensityOfAir;
                        try
                        {
                            DensityOfAir = Convert.ToDouble(FilmDensityOfAirString, CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            return "The value given is not a valid number.";
                        }

                        Source.FilmDensityOfAir = (float)DensityConverter.UnitConvert(DensityOfAir, Source.U_fdoa,
                                    UnitDirection.non_base_to_base);

                        if (Source.FilmDensityOfAir < 0)
                        {
                            return "Film Density of Air must be greater than or equal to zero.";
                        }

                        break;

                    case "PartitionCoefficientString":

                        //check validity of partition coefficient string
                        double Partition_Coefficient;
                        try
                        {
                            Partition_Coefficient = Convert.ToDouble(PartitionCoefficientString,
                                                CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            return "The value given is not a valid number.";
                        }

                        // No unit conversion applies here, so the parsed number is stored only
                        // after narrowing to float.
                        Source.Partition_Coefficient = (float)Partition_Coefficient;

                        if (Source.Partition_Coefficient < 0)
                        {
                            return "Partition_Coefficient must be greater than or equal to zero.";
                        }

                        break;

                    case "SurfaceMassString":

                        //check validity of surface mass string
                        double SurfaceMass;
                        try
                        {
                            SurfaceMass = Convert.ToDouble(SurfaceMassString, CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            return "The value given is not a valid number.";
                        }

                        //set calculated value
                        Source.AdsorbentMassUnitArea = (float)MassConverter.UnitConvert(SurfaceMass, Source.U_amua,
                            UnitDirection.non_base_to_base);

                        if (Source.AdsorbentMassUnitArea < 0)
                        {
                            return "Surface Mass must be greater than or equal to zero.";
                        }

                        break;
                }

            // Reached when all checks pass and for property names not listed above, which this
            // method treats as valid.
            return null;
        }
        #endregion

        /// <summary>
        /// Gets or sets the partitionCoefficientString
        /// </summary>
        public string PartitionCoefficientString
        {
            get { return partitionCoefficientString; }
            set
            {
                partitionCoefficientString = value;
                OnPropertyChanged("PartitionCoefficientString");
            }
        }

        /// <summary>
        /// Gets or sets the surfaceMassString
        /// </summary>
        public string SurfaceMassString
        {
            get { return surfaceMassString; }
            set
            {
                surfaceMassString = value;
                OnPropertyChanged("SurfaceMassString");
            }
        }

        /// <summary>
        /// Gets or sets the SurfaceMassUnits.  The units of the properties for surface mass.
        /// </summary>
        public short SurfaceMassUnits
        {
            get 
            { 
                return Source.U_amua; 
            }

            set 
            {
                Source.U_amua = value;
                OnPropertyChanged("SurfaceMassUnits");

                // Reformats the stored base-unit mass in the new unit, so the adsorbent mass
                // itself stays the same.
                SurfaceMassString = NumberFormater.Format(MassConverter.UnitConvert(Source.AdsorbentMassUnitArea, Source.U_amua, UnitDirection.base_to_non_base));
            }
        }
    }
}
