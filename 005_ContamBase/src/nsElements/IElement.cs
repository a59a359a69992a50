/*
 * Declares the contracts for project elements: an ElementGroup tag, a base element that can be
 * named, described, compared and copied, and species and day-schedule contracts built on it. A
 * species ties its concentration to the unit enums through GetConcUnitType.
 */
using System;
using ContamBase.nsUnits;

namespace ContamBase.nsElements
{
    //Add an element "group" to the project.  This may be required to save files
    //and will be helpful when adding them to a datagrid view
    public enum ElementGroup
    {
        Species,
        DaySchedule,
        WeekSchedule,
        Filters,
        Sources,
        AFE,
        WPP,
        KR,
        AHS,
        Limit,
        Control,
        OccSchedule,
        ProjectCase,
        Solid,
        Wall,
        Optical,
        HeatSS,
        Other
    }

    /// <summary>
    /// Comparing against the base type lets elements of different kinds share one sorted
    /// collection, and the derived contracts also add same-type comparison.
    /// </summary>
    public interface IBaseElement : IComparable<IBaseElement>
    {
        ElementName NameElement { get; }
        string Name { get; set; }
        string Description { get; set; }
        ElementGroup Group { get; }

        IBaseElement Copy();
    }

    public interface ISpecies : IBaseElement, IComparable<ISpecies>
    {
        float MolecularDiffusion { get; set; }
        /// <summary>
        /// Each measured float here is followed by a short units code of its own.
        /// </summary>
        short MolecularDiffusionUnits { get; set; }

        float DefaultConcentration { get; set; }
        short DefaultConcentrationUnits { get; set; }

        float EffectiveDensity { get; set; }
        short EffectiveDensityUnits { get; set; }

        float MeanDiameter { get; set; }
        short MeanDiameterUnits { get; set; }

        float MolecularWeight { get; set; }

        float SpecificHeat { get; set; }
        short SpecificHeatUnits { get; set; }

        float Kuv { get; set; }

        bool NonTrace { get; set; }
        bool Simulated { get; set; }

        float DecayRate { get; set; }
        short DecayRateUnits { get; set; }

        ISpecies CreateNew();
        UnitTypes GetConcUnitType();
    }

    public enum ScheduleUnitTypes
    {
        /// <summary>
        /// Only 1 and 5 are named, so casting any other stored number gives an unnamed value.
        /// </summary>
        unitless = 1,
        temperature = 5
    }

    public interface IDaySchedule : IBaseElement, IComparable<IDaySchedule>
    {
        short ShapeIndicator { get; set; }
        ScheduleUnitTypes UnitType { get; }
        short Units { get; set; }

        SortedElementList<int, ScheduleDataPoint> ScheduleDataPoints { get; }
    }
}
