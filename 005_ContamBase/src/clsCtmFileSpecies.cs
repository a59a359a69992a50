/*
 * Pairs a Species with its own list of dated concentration points; these wrappers order by species
 * name through BaseElement.CompareNames, and ToString shows that name.
 */
using System;
using ContamBase.nsElements;

namespace ContamBase;

public class clsCtmFileSpecies : IComparable<clsCtmFileSpecies>
{
    private readonly Species Spcs;
    public clsCtmFileDataPointList? datapoints;

    public Species spcs => Spcs;

    public clsCtmFileSpecies(Species spcs)
    {
        Spcs = spcs;
        datapoints = new clsCtmFileDataPointList();
    }

    public override string ToString()
    {
        return Spcs.Name;
    }

    int IComparable<clsCtmFileSpecies>.CompareTo(clsCtmFileSpecies ctm)
    {
        return BaseElement.CompareNames(spcs.Name, ctm.spcs.Name);
    }
}
