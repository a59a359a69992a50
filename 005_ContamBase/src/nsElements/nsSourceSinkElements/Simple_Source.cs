using System;

namespace ContamBase.nsElements.nsSourceSinkElements
{
    /// <summary>
    /// Base of all contaminant source/sink elements: the species it acts on, its type, and its
    /// data values and unit codes in the order they are kept in the project file.
    /// </summary>
    public abstract class Simple_Source : BaseElement, ITyped_Source
    {
        private readonly enumSourceType sourceType;

        public ISpecies Species;

        //PRJ file type names and model names, in the order of enumSourceType
        private static readonly string[] csse_names = { "bls", "brs", "ccf", "cut", "eds", "prs", "dvs", "drs", "plm", "pkm", "sup", "dvr" };
        private static readonly string[] model_names = { "Boundary Layer Diffusion Model", "Burst Source", "Constant Coefficient",
            "Cutoff Concentration", "Decaying Source", "Pressure Driven", "Deposition Velocity Sink", "Deposition Rate Sink",
            "Power Law Model", "Peak Model", "Super Element", "Deposition Velocity with Resuspension" };

        protected Simple_Source(enumSourceType SourceType)
            : base(ElementGroup.Sources)
        {
            sourceType = SourceType;
        }

        public enumSourceType Source_Type
        {
            get { return sourceType; }
        }

        public string csse_name
        {
            get { return csse_names[(int)sourceType]; }
        }

        public string model_name
        {
            get { return model_names[(int)sourceType]; }
        }

        /// <summary>
        /// The data values (base units) and their unit codes, as written in the PRJ file.
        /// </summary>
        internal abstract float[] Data { get; set; }
        internal abstract short[] DataUnits { get; set; }

        /// <summary>
        /// Copies this element into src, or into a new element when src is not of the same type.
        /// </summary>
        /// <returns>The element copied into</returns>
        public virtual ITyped_Source CopyTo(ITyped_Source src)
        {
            Simple_Source dst = src as Simple_Source;
            if (dst == null || dst.Source_Type != sourceType)
            {
                dst = Create(sourceType);
            }
            dst.Name = Name;
            dst.Description = Description;
            dst.Species = Species;
            dst.Data = Data;
            dst.DataUnits = DataUnits;
            return dst;
        }

        public IBaseElement Copy()
        {
            return CopyTo(null);
        }

        int IComparable<IBaseElement>.CompareTo(IBaseElement other)
        {
            return CompareNames(Name, other.Name);
        }

        /// <summary>
        /// Gets the source type of a PRJ file type name.
        /// </summary>
        /// <returns>-1 if the name is unknown</returns>
        public static int csse_type(string name)
        {
            return Array.IndexOf(csse_names, name);
        }

        /// <summary>
        /// Creates a new element of the given type.
        /// </summary>
        public static Simple_Source Create(enumSourceType SourceType)
        {
            switch (SourceType)
            {
                case enumSourceType.Boundary_Layer_Diffusion_Controlled: return new Boundary_Layer_Source();
                case enumSourceType.Burst_Source: return new Burst_Source();
                case enumSourceType.Constant_Coefficient: return new Constant_Source();
                case enumSourceType.Cutoff_Concentration: return new Cutoff_Source();
                case enumSourceType.Decaying_Source: return new Decaying_Source();
                case enumSourceType.Pressure_Driven: return new Pressure_Source();
                case enumSourceType.Deposition_Velocity: return new Deposition_Velocity_Source();
                case enumSourceType.Deposition_Rate: return new Deposition_Rate_Source();
                case enumSourceType.Power_Law: return new PowerLaw_Source();
                case enumSourceType.Peak: return new Peak_Source();
                case enumSourceType.Super: return new Super_Source();
                default: return new Deposition_Velocity_Resuspension_Source();
            }
        }
    }
}
