/*
 * Declares unit-related enums and, in a second namespace, enums for find and find-replace types.
 * Only UnitDirection has explicit values. In the others the numbers follow declaration order, so
 * reordering members changes any stored or cast integers.
 */
namespace ContamBase.nsUnits
{
    public enum UnitTypes
    {
        Time_Constant,
        Speed,
        Mol_Diff,
        Spec_Heat,
        Length,
        Time,
        Mass,
        Temperature,
        Pressure,
        Area,
        Volume,
        Flow,
        Density,
        ConcSS,
        Pressure_Diff,
        Vol_Flow,
        Duct_Leak,
        Leak3,
        Leak2,
        Mass2,
        Mass3,
        Concentration_MP,
        Concentration_MDP,
        Concentration_MD,
        Concentration_M,
        Concentration_P,
        Concentration_N,
        Energy,
        HeatGains, //Watts
        FlowPerArea, //L/s/m2, etc.
        DepFlow,
        Concn_Surf,
        Unitless
    }

    //volume units, in the order of UnitStrings.Volume
    public enum VolumeUnits
    {
        m3,
        ft3,
        cm3,
        in3,
        mm3,
        dm3,
        mu3
    }

    public enum UnitDirection
    {
        /// <summary>
        /// Numbering starts at 1, so a default-initialized UnitDirection of 0 matches neither
        /// member.
        /// </summary>
        base_to_non_base = 1,
        non_base_to_base = 2
    }
}

namespace ContamBase.nsSearch
{
    /// <summary>
    /// This list has FRT_RET, FRT_SUP and FRT_TRM, while eFndTypes has FT_UND, so the integer
    /// values of the two enums do not correspond.
    /// </summary>
    public enum eFndRplTypes
    {
        FRT_AHS,
        FRT_RET,
        FRT_SUP,
        FRT_AFP,
        FRT_CTL,
        FRT_JCT,
        FRT_SEG,
        FRT_OCC,
        FRT_SRC,
        FRT_TRM,
        FRT_ZON,
        FRT_NOT
    }

    public enum eFndTypes
    {
        FT_AHS,
        FT_AFP,
        FT_CTL,
        FT_JCT,
        FT_SEG,
        FT_OCC,
        FT_SRC,
        FT_UND,
        FT_ZON,
        FT_NOT
    }
}
