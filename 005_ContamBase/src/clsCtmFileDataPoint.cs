/*
 * Stands for one value or one row at a date and time: per-species points use conc and have no
 * array, while merged rows are built with one concs slot per species. Points order by date, then
 * by time, and count as equal when both match.
 */
using System;

namespace ContamBase;

public class clsCtmFileDataPoint : IComparable<clsCtmFileDataPoint>, IEquatable<clsCtmFileDataPoint>
{
    public short date;
    public float conc;
    public float[]? concs;
    public int time;

    public clsCtmFileDataPoint()
    {
    }

    public clsCtmFileDataPoint(int nspcs)
    {
        concs = new float[nspcs];
    }

    int IComparable<clsCtmFileDataPoint>.CompareTo(clsCtmFileDataPoint pt)
    {
        if (date == pt.date)
        {
            if (time == pt.time)
                return 0;
            if (time > pt.time)
                return 1;
            return -1;
        }

        if (date > pt.date)
            return 1;
        return -1;
    }

    // the lists find a point by its date and time
    bool IEquatable<clsCtmFileDataPoint>.Equals(clsCtmFileDataPoint pt)
    {
        return date == pt.date && time == pt.time;
    }
}
