/*
 * Wraps a SortedElementList in which each point is both key and value, so a lookup with any point
 * of the same date and time finds the stored one; callers walk the points by position.
 */
using ContamBase.nsElements;

namespace ContamBase;

public class clsCtmFileDataPointList
{
    private SortedElementList<clsCtmFileDataPoint, clsCtmFileDataPoint> datapoints;

    public clsCtmFileDataPointList()
    {
        datapoints = new SortedElementList<clsCtmFileDataPoint, clsCtmFileDataPoint>();
    }

    public void AddDataPoint(clsCtmFileDataPoint? dpt)
    {
        datapoints.Add(dpt, dpt);
    }

    public int NumberOfDataPoints => datapoints.Count;

    public clsCtmFileDataPoint GetDataPointByIndex(int index)
    {
        return datapoints.Values[index];
    }

    public int IndexOfDataPoint(clsCtmFileDataPoint? dpt)
    {
        return datapoints.IndexOfKey(dpt);
    }
}
