/*
 * Records a zone, an X and Y position and a relative height at a given time, with all three
 * coordinates starting at zero.
 */
using System;

namespace ContamBase.nsIcons;

public class OccupancyDataPoint : IComparable<OccupancyDataPoint>
{
	public int time;

	public Zone zone;

	public float X;

	public float Y;

	public float relHt;

	public OccupancyDataPoint()
	{
		X = 0f;
		Y = 0f;
		relHt = 0f;
	}

	/// <summary>
	/// Orders points by time alone. A time of 3600 against 7200 gives -1, and equal times give 0
	/// whatever the positions are.
	/// </summary>
	int IComparable<OccupancyDataPoint>.CompareTo(OccupancyDataPoint odpt)
	{
		if (time == odpt.time)
		{
			return 0;
		}
		if (time > odpt.time)
		{
			return 1;
		}
		return -1;
	}

	public OccupancyDataPoint Copy()
	{
		return new OccupancyDataPoint
		{
			relHt = relHt,
			time = time,
			X = X,
			Y = Y,
			zone = zone
		};
	}
}
