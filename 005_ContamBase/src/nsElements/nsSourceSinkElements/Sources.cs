/*
 * Gives each contaminant source/sink model its own named fields and maps them to and from the flat
 * Data and DataUnits arrays that Simple_Source.CopyTo moves between elements. Every getter builds
 * a new array from the fields in a fixed order, and every setter writes the fields back by index
 * in that same order. Values without a unit code, such as exponents and coefficients, appear in
 * Data only, so the two arrays can differ in length and their indexes need not match.
 */
namespace ContamBase.nsElements.nsSourceSinkElements
{
    /// <summary>
    /// Constant coefficient model (ccf): generation rate [kg/s] and effective removal rate [m3/s].
    /// </summary>
    public class Constant_Source : Simple_Source
    {
        public float GenerationRate;
        public short GenerationRateUnits;
        public float RemovalRate;
        public short RemovalRateUnits;

        /// <summary>
        /// The base constructor stores Constant_Coefficient as the fixed source type, which
        /// Simple_Source uses to pick csse_name and model_name and, in CopyTo, to decide whether
        /// the target element can be reused.
        /// </summary>
        public Constant_Source()
            : base(enumSourceType.Constant_Coefficient)
        {
        }

        /// <summary>
        /// The getter returns a new array on each call, so writing into the returned array changes
        /// nothing here; assign a whole array through the setter instead. The setter reads indexes
        /// 0 and 1 only: a shorter array throws IndexOutOfRangeException and extra entries are
        /// ignored.
        /// </summary>
        internal override float[] Data
        {
            get { return new[] { GenerationRate, RemovalRate }; }
            set { GenerationRate = value[0]; RemovalRate = value[1]; }
        }

        internal override short[] DataUnits
        {
            get { return new[] { GenerationRateUnits, RemovalRateUnits }; }
            set { GenerationRateUnits = value[0]; RemovalRateUnits = value[1]; }
        }
    }

    /// <summary>
    /// Pressure driven model (prs): generation rate [kg/s] and pressure exponent.
    /// </summary>
    public class Pressure_Source : Simple_Source
    {
        public float GenerationRate;
        public short u_g;
        public float PressureExponent;

        public Pressure_Source()
            : base(enumSourceType.Pressure_Driven)
        {
        }

        internal override float[] Data
        {
            get { return new[] { GenerationRate, PressureExponent }; }
            set { GenerationRate = value[0]; PressureExponent = value[1]; }
        }

        /// <summary>
        /// Only the generation rate has a unit code; PressureExponent has none, so this array holds
        /// one entry and u_g pairs with Data[0].
        /// </summary>
        internal override short[] DataUnits
        {
            get { return new[] { u_g }; }
            set { u_g = value[0]; }
        }
    }

    /// <summary>
    /// Cutoff concentration model (cut): generation rate [kg/s] until the cutoff concentration [kg/kg] is reached.
    /// </summary>
    public class Cutoff_Source : Simple_Source
    {
        public float GenerationRate;
        public short u_g;
        public float CutoffConcentration;
        public short u_c;

        public Cutoff_Source()
            : base(enumSourceType.Cutoff_Concentration)
        {
        }

        internal override float[] Data
        {
            // Both values carry their own unit code, u_g and u_c, so the arrays align index by
            // index and CopyTo hands both pairs to the copy unchanged.
            get { return new[] { GenerationRate, CutoffConcentration }; }
            set { GenerationRate = value[0]; CutoffConcentration = value[1]; }
        }

        internal override short[] DataUnits
        {
            get { return new[] { u_g, u_c }; }
            set { u_g = value[0]; u_c = value[1]; }
        }
    }

    /// <summary>
    /// Decaying source (eds): initial emission rate [kg/s] and decay time constant [s].
    /// </summary>
    public class Decaying_Source : Simple_Source
    {
        public float InitialEmissionRate;
        public short u_ier;
        public float DecayConstant;
        public short u_dc;

        public Decaying_Source()
            : base(enumSourceType.Decaying_Source)
        {
        }

        internal override float[] Data
        {
            get { return new[] { InitialEmissionRate, DecayConstant }; }
            set { InitialEmissionRate = value[0]; DecayConstant = value[1]; }
        }

        /// <summary>
        /// Two values with a unit code each, so Data and DataUnits line up index by index.
        /// </summary>
        internal override short[] DataUnits
        {
            get { return new[] { u_ier, u_dc }; }
            set { u_ier = value[0]; u_dc = value[1]; }
        }
    }

    /// <summary>
    /// Boundary layer diffusion controlled model (bls): film mass transfer coefficient [m/s], film density of air [kg/m3], partition coefficient and adsorbent mass per unit area [kg/m2].
    /// </summary>
    public class Boundary_Layer_Source : Simple_Source
    {
        public float AverageFilmMassTransferCoefficient;
        public short U_afmtc;
        public float FilmDensityOfAir;
        public short U_fdoa;
        public float Partition_Coefficient;
        public float AdsorbentMassUnitArea;
        public short U_amua;

        public Boundary_Layer_Source()
            : base(enumSourceType.Boundary_Layer_Diffusion_Controlled)
        {
        }

        internal override float[] Data
        {
            get { return new[] { AverageFilmMassTransferCoefficient, FilmDensityOfAir, Partition_Coefficient, AdsorbentMassUnitArea }; }
            set { AverageFilmMassTransferCoefficient = value[0]; FilmDensityOfAir = value[1]; Partition_Coefficient = value[2]; AdsorbentMassUnitArea = value[3]; }
        }

        /// <summary>
        /// Partition_Coefficient sits at Data[2] but has no unit code, so DataUnits has three
        /// entries: U_amua at units index 2 belongs to AdsorbentMassUnitArea at Data[3].
        /// </summary>
        internal override short[] DataUnits
        {
            get { return new[] { U_afmtc, U_fdoa, U_amua }; }
            set { U_afmtc = value[0]; U_fdoa = value[1]; U_amua = value[2]; }
        }
    }

    /// <summary>
    /// Burst source (brs): mass added to the zone [kg].
    /// </summary>
    public class Burst_Source : Simple_Source
    {
        public float MassAddedToZone;
        public short Umass;

        public Burst_Source()
            : base(enumSourceType.Burst_Source)
        {
        }

        /// <summary>
        /// A single value: the setter needs an array of at least one entry and uses only value[0].
        /// </summary>
        internal override float[] Data
        {
            get { return new[] { MassAddedToZone }; }
            set { MassAddedToZone = value[0]; }
        }

        internal override short[] DataUnits
        {
            get { return new[] { Umass }; }
            set { Umass = value[0]; }
        }
    }

    /// <summary>
    /// Deposition velocity sink (dvs): deposition velocity [m/s] and deposition area [m2].
    /// </summary>
    public class Deposition_Velocity_Source : Simple_Source
    {
        public float DepositionVelocity;
        public short u_DepVel;
        public float DepArea;
        public short u_DepArea;

        public Deposition_Velocity_Source()
            : base(enumSourceType.Deposition_Velocity)
        {
        }

        /// <summary>
        /// CopyTo assigns Data and then DataUnits, so a copy receives DepositionVelocity and
        /// DepArea with their codes u_DepVel and u_DepArea in the same slots.
        /// </summary>
        internal override float[] Data
        {
            get { return new[] { DepositionVelocity, DepArea }; }
            set { DepositionVelocity = value[0]; DepArea = value[1]; }
        }

        internal override short[] DataUnits
        {
            get { return new[] { u_DepVel, u_DepArea }; }
            set { u_DepVel = value[0]; u_DepArea = value[1]; }
        }
    }

    /// <summary>
    /// Deposition rate sink (drs): deposition rate [1/s].
    /// </summary>
    public class Deposition_Rate_Source : Simple_Source
    {
        public float DepositionRate;
        public short u_dr;

        public Deposition_Rate_Source()
            : base(enumSourceType.Deposition_Rate)
        {
        }

        internal override float[] Data
        {
            get { return new[] { DepositionRate }; }
            set { DepositionRate = value[0]; }
        }

        internal override short[] DataUnits
        {
            get { return new[] { u_dr }; }
            set { u_dr = value[0]; }
        }
    }

    /// <summary>
    /// Deposition velocity sink with resuspension (dvr): deposition velocity [m/s], resuspension rate [1/s], deposition and resuspension areas [m2].
    /// </summary>
    public class Deposition_Velocity_Resuspension_Source : Simple_Source
    {
        public float dV;
        public short u_V;
        public float R;
        public short u_R;
        public float dA;
        public short u_dA;
        public float rA;
        public short u_rA;

        public Deposition_Velocity_Resuspension_Source()
            : base(enumSourceType.Deposition_Velocity_Resuspension)
        {
        }

        /// <summary>
        /// dV pairs with u_V, R with u_R, dA with u_dA and rA with u_rA; here Data and DataUnits
        /// both have four entries at matching indexes.
        /// </summary>
        internal override float[] Data
        {
            get { return new[] { dV, R, dA, rA }; }
            set { dV = value[0]; R = value[1]; dA = value[2]; rA = value[3]; }
        }

        internal override short[] DataUnits
        {
            get { return new[] { u_V, u_R, u_dA, u_rA }; }
            set { u_V = value[0]; u_R = value[1]; u_dA = value[2]; u_rA = value[3]; }
        }
    }

    /// <summary>
    /// Power law model (plm): coefficient [kg/s], exponent and the model time [s].
    /// </summary>
    public class PowerLaw_Source : Simple_Source
    {
        public float PLconstant;
        public short u_pc;
        public float PLexponent;
        public float TriggerTime;
        public short u_t;

        public PowerLaw_Source()
            : base(enumSourceType.Power_Law)
        {
        }

        internal override float[] Data
        {
            get { return new[] { PLconstant, PLexponent, TriggerTime }; }
            set { PLconstant = value[0]; PLexponent = value[1]; TriggerTime = value[2]; }
        }

        /// <summary>
        /// PLexponent has no unit code, so the two codes pair with Data[0] and Data[2]: u_t at
        /// units index 1 describes TriggerTime at Data[2].
        /// </summary>
        internal override short[] DataUnits
        {
            get { return new[] { u_pc, u_t }; }
            set { u_pc = value[0]; u_t = value[1]; }
        }
    }

    /// <summary>
    /// Peak model (pkm): peak emission rate [kg/s], shape coefficient and time of peak [s].
    /// </summary>
    public class Peak_Source : Simple_Source
    {
        public float PeakEmissionRate;
        public short u_per;
        public float ShapeCoefficient;
        public float TimeOfPeak;
        public short u_t;

        public Peak_Source()
            : base(enumSourceType.Peak)
        {
        }

        internal override float[] Data
        {
            // CopyTo moves values by position only, so reordering this getter without the setter
            // would put them into the wrong fields of the copy.
            get { return new[] { PeakEmissionRate, ShapeCoefficient, TimeOfPeak }; }
            set { PeakEmissionRate = value[0]; ShapeCoefficient = value[1]; TimeOfPeak = value[2]; }
        }

        /// <summary>
        /// ShapeCoefficient has no unit code, so u_per goes with PeakEmissionRate and u_t, at units
        /// index 1, with TimeOfPeak at Data[2].
        /// </summary>
        internal override short[] DataUnits
        {
            get { return new[] { u_per, u_t }; }
            set { u_per = value[0]; u_t = value[1]; }
        }
    }
}
