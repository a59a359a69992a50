using System.Xml.Serialization;
using ContamBase.nsElements;
using ContamBase.nsElements.nsSourceSinkElements;

namespace ContamBase.nsElements.nsSourceSinkElements
{
    public enum enumSourceType
    {
        Boundary_Layer_Diffusion_Controlled,
        Burst_Source,
        Constant_Coefficient,
        Cutoff_Concentration,
        Decaying_Source,
        Pressure_Driven,
        Deposition_Velocity,
        Deposition_Rate,
        Power_Law,
        Peak,
        Super,
        Deposition_Velocity_Resuspension
    }

    public interface ITyped_Source : IBaseElement //Not really an element parameter, just used for categorizing source types, i.e. burst source, decaying source, etc.
    {
        enumSourceType Source_Type { get; }
        string csse_name { get; }
        string model_name { get; }

        ITyped_Source CopyTo(ITyped_Source src);
    }
}
