/*
 * Holds a named list of occupancy data points in a SortedElementList keyed by time. Schedules
 * order by name, and Copy rebuilds the point list from copies of every point, along with the name,
 * description and u_XYZ.
 */
using ContamBase.nsElements;
using System;

namespace ContamBase.nsIcons;

public class OccupancySchedule : BaseElement, IComparable<OccupancySchedule>
{
	internal int used;

	public SortedElementList<int, OccupancyDataPoint> DataPoints;

	public short u_XYZ;

	public OccupancySchedule()
		: base(ElementGroup.OccSchedule)
	{
		DataPoints = new SortedElementList<int, OccupancyDataPoint>();
	}

	int IComparable<OccupancySchedule>.CompareTo(OccupancySchedule os)
	{
		return BaseElement.CompareNames(Name, os.Name);
	}

	public OccupancySchedule Copy()
	{
		OccupancySchedule occupancySchedule = new OccupancySchedule();
		foreach (OccupancyDataPoint dataPoint in DataPoints)
		{
			OccupancyDataPoint value = dataPoint.Copy();
			// Each copied point is added under its own time value, so the new list is keyed by
			// point time just as Add requires.
			occupancySchedule.DataPoints.Add(value.time, value);
		}
		occupancySchedule.Description = Description;
		occupancySchedule.Name = Name;
		occupancySchedule.u_XYZ = u_XYZ;
		return occupancySchedule;
	}
}
