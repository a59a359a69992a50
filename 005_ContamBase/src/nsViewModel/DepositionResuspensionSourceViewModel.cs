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
    /// This class is a view model for the Depostion and Resuspension source. It acts as the "go-in-between" between the view (inputs and consumes commands) andd the ConSim model (the source)
    /// </summary>
    public class DepositionResuspensionSourceViewModel : BaseElementViewModel
    {
        private ObservableCollection<ISpecies> SpeciesList;  // A list of all the Species in ConSim
        private List<string> speciesNameList; //A list containing the names of all of the Species in the SpeciesList
        private Deposition_Velocity_Resuspension_Source css; // The wrapped Deposition_Velocity_Resuspension_Source
        private string depositionSurfaceAreaString;
        private string depositionVelocityString;
        private string resuspensionRateString;
        private string resuspensionSurfaceAreaString;
        public DepositionResuspensionSourceViewModel(Deposition_Velocity_Resuspension_Source Source,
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
            DepositionVelocityString = NumberFormater.Format(
                SpeedConverter.UnitConvert(Source.dV, Source.u_V, UnitDirection.base_to_non_base));
            DepositionSurfaceAreaString = NumberFormater.Format(
                AreaConverter.UnitConvert(Source.dA, Source.u_dA, UnitDirection.base_to_non_base));
            ResuspensionRateString = NumberFormater.Format(
                TimeConstantConverter.UnitConvert(Source.R, Source.u_R, UnitDirection.base_to_non_base));
            ResuspensionSurfaceAreaString = NumberFormater.Format(
                AreaConverter.UnitConvert(Source.rA, Source.u_rA, UnitDirection.base_to_non_base));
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
        /// The wrapped Deposition_Velocity_Resuspension_Source
        /// </summary>
        public Deposition_Velocity_Resuspension_Source Source { get { return css; } }
        
        public string SpeciesName { get { return css.Species.Name; } }

        /// <summary>
        /// The Deposition_Velocity_Resuspension_Source's Deposition Surface Area as a string, used in the view for input
        /// </summary>
        public string DepositionSurfaceAreaString
        {
            get { return depositionSurfaceAreaString; }
            set
            {
                depositionSurfaceAreaString = value;
                OnPropertyChanged("DepositionSurfaceAreaString");
            }
        }

        public short DepositionSurfaceAreaUnits
        {
            get { return Source.u_dA; }
            set
            {
                Source.u_dA = value;
                OnPropertyChanged("DepositionSurfaceAreaUnits");
                DepositionSurfaceAreaString = NumberFormater.Format(AreaConverter.UnitConvert(Source.dA, Source.u_dA, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// The Deposition_Velocity_Resuspension_Source's Deposition Velocity as a string, used in the view for input
        /// </summary>
        public string DepositionVelocityString
        {
            get { return depositionVelocityString; }
            set
            {
                depositionVelocityString = value;
                OnPropertyChanged("DepositionVelocityString");
            }
        }

        public short DepositionVelocityUnits
        {
            get { return Source.u_V; }
            set
            {
                Source.u_V = value;
                OnPropertyChanged("DepositionVelocityUnits");
                DepositionVelocityString = NumberFormater.Format(SpeedConverter.UnitConvert(Source.dV, Source.u_V, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// The Deposition_Velocity_Resuspension_Source's Resuspension Rate as a string, used in the view for input
        /// </summary>
        public string ResuspensionRateString
        {
            get { return resuspensionRateString; }
            set
            {
                resuspensionRateString = value;
                OnPropertyChanged("ResuspensionRateString");
            }
        }

        public short ResuspensionRateUnits
        {
            get { return Source.u_R; }
            set
            {
                Source.u_R = value;
                OnPropertyChanged("ResuspensionRateUnits");
                ResuspensionRateString = NumberFormater.Format(TimeConstantConverter.UnitConvert(Source.R, Source.u_R, UnitDirection.base_to_non_base));
            }
        }

        /// <summary>
        /// The Deposition_Velocity_Resuspension_Source's Resuspension Surface Area as a string, used in the view for input
        /// </summary>
        public string ResuspensionSurfaceAreaString
        {
            get { return resuspensionSurfaceAreaString; }
            set
            {
                resuspensionSurfaceAreaString = value;
                OnPropertyChanged("ResuspensionSurfaceAreaString");
            }
        }

        public short ResuspensionSurfaceAreaUnits
        {
            get { return Source.u_rA; }
            set
            {
                Source.u_rA = value;
                OnPropertyChanged("ResuspensionSurfaceAreaUnits");
                ResuspensionSurfaceAreaString = NumberFormater.Format(AreaConverter.UnitConvert(Source.rA, Source.u_rA, UnitDirection.base_to_non_base));
            }
        }
        #endregion

        #region Validation

        protected override string ValidateProperty(string PropertyName)
        {
            string s = base.ValidateProperty(PropertyName);
            if (s != null) { return s; }

            if (PropertyName == null)
            {
                return null;
            }
            switch (PropertyName)
            {
                case "DepositionVelocityString":
                    double dV;
                    try
                    {
                        dV = Convert.ToDouble(DepositionVelocityString, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch  // if string can't be converted to a double, return the error.
                    {
                        return "The value given is not a valid number.";
                    }
                    Source.dV = (float)SpeedConverter.UnitConvert(dV, Source.u_V, UnitDirection.non_base_to_base);
                    if (Source.dV < 0)
                    {
                        return "Deposition Velocity must be greater than or equal to zero.";
                    }
                    break;
                case "DepositionSurfaceAreaString":
                    double dA;
                    try
                    {
                        dA = Convert.ToDouble(DepositionSurfaceAreaString, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch  // if string can't be converted to a double, return the error.
                    {
                        return "The value given is not a valid number.";
                    }
                    Source.dA = (float)AreaConverter.UnitConvert(dA, Source.u_dA, UnitDirection.non_base_to_base);
                    if (Source.dA < 0)
                    {
                        return "Deposition Surface Area must be greater than or equal to zero.";
                    }
                    break;
                case "ResuspensionRateString":
                    double R;
                    try
                    {
                        R = Convert.ToDouble(ResuspensionRateString, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch  // if string can't be converted to a double, return the error.
                    {
                        return "The value given is not a valid number.";
                    }
                    Source.R = (float)TimeConstantConverter.UnitConvert(R, Source.u_R, UnitDirection.non_base_to_base);
                    if (Source.R < 0)
                    {
                        return "Resuspension Rate must be greater than or equal to zero.";
                    }

                    break;
                case "ResuspensionSurfaceAreaString":
                    double rA;
                    try
                    {
                        rA = Convert.ToDouble(ResuspensionSurfaceAreaString, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch  // if string can't be converted to a double, return the error.
                    {
                        return "The value given is not a valid number.";
                    }
                    Source.rA = (float)AreaConverter.UnitConvert(rA, Source.u_rA, UnitDirection.non_base_to_base);
                    if (Source.rA < 0)
                    {
                        return "Resuspension Surface Area must be greater than or equal to zero.";
                    }
                    break;
            }
            return null;
        }
        #endregion
    }
}
