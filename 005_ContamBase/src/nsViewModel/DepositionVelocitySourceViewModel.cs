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
    /// This class is a view model for the Depostion Velocity source. It acts as the "go-in-between" between the view (inputs and consumes commands) and the ConSim model (the source)
    /// </summary>
    public class DepositionVelocitySourceViewModel:BaseElementViewModel
    {
        private ObservableCollection<ISpecies> SpeciesList;   // A list of all of the Species in ConSim
        private List<string> speciesNameList; // A list containing all of the Species names
        private Deposition_Velocity_Source css; // The wrapped Deposition_Velocity_Source
        private string depositionSurfaceAreaString;
        private string depositionVelocityString;
        public DepositionVelocitySourceViewModel(Deposition_Velocity_Source Source,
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
                SpeedConverter.UnitConvert(Source.DepositionVelocity, Source.u_DepVel, UnitDirection.base_to_non_base));
            DepositionSurfaceAreaString = NumberFormater.Format(
                AreaConverter.UnitConvert(Source.DepArea, Source.u_DepArea, UnitDirection.base_to_non_base));
            // Setup name lists
            speciesNameList = new List<string>();
            foreach (Species s in SpeciesList)
            {
                speciesNameList.Add(s.Name);
            }
        }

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
        /// The wrapped Deposition_Velocity_Source
        /// </summary>
        public Deposition_Velocity_Source Source { get { return css; } }

        public string SpeciesName { get { return css.Species.Name; } }

        /// <summary>
        /// The Deposition_Velocity_Source's Deposition Surface Area as a string, used in the view for input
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
            get { return Source.u_DepArea; }
            set
            {
                Source.u_DepArea = value;
                OnPropertyChanged("DepositionSurfaceAreaUnits");
                DepositionSurfaceAreaString = NumberFormater.Format(AreaConverter.UnitConvert(Source.DepArea, Source.u_DepArea, UnitDirection.base_to_non_base));
            }
        }
        /// <summary>
        /// The Deposition_Velocity_Source's Deposition Velocity as a string, used in the view for input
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
            get { return Source.u_DepVel; }
            set
            {
                Source.u_DepVel = value;
                OnPropertyChanged("DepositionVelocityUnits");
                DepositionVelocityString = NumberFormater.Format(SpeedConverter.UnitConvert(Source.DepositionVelocity, Source.u_DepVel, UnitDirection.base_to_non_base));
            }
        }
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
                    Source.DepositionVelocity = (float)SpeedConverter.UnitConvert(dV, Source.u_DepVel, UnitDirection.non_base_to_base);
                    if (Source.DepositionVelocity < 0)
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
                    Source.DepArea = (float)AreaConverter.UnitConvert(dA, Source.u_DepArea, UnitDirection.non_base_to_base);
                    if (Source.DepArea < 0)
                    {
                        return "Deposition Surface Area must be greater than or equal to zero.";
                    }
                    break;
            }
            return null;
        }
    }
}
