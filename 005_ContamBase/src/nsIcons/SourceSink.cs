/*
 * Holds a numbered source or sink in a zone, with its typed source element, schedule, control and
 * multiplier, and a box given by the X, Y and H minimum and maximum values. The constructor zeros
 * the box and CC0, sets the multiplier to 1 and cfd_name to empty. Copy gives a duplicate that
 * shares the zone, element, schedule and control objects.
 */
using System;
using ContamBase.nsElements;
using ContamBase.nsElements.nsSourceSinkElements;
using ContamBase.nsControls;

namespace ContamBase.nsIcons;

public class SourceSink : IBaseIcon
{
	private int _nr;

	public Zone zone;

	public ITyped_Source cse;

	public WeekSchedule sched;

	public baseControl ctrl;

	public float mult;

	public float CC0;

	public float Xmin;

	public float Ymin;

	public float Hmin;

	public float Xmax;

	public float Ymax;

	public float Hmax;

	public short color;

	public string cfd_name;

	public short vf_type;

	public string vf_node_name;

	public short u_XYZ;

	/// <summary>
	/// The setter rejects numbers below 1, but the constructor assigns _nr directly and skips this
	/// check.
	/// </summary>
	public int nr
	{
		get
		{
			return _nr;
		}
		set
		{
			if (value < 1)
			{
				throw new Exception("Source/Sink number cannot be less than 1.");
			}
			_nr = value;
		}
	}

	public SourceSink(int nr)
	{
		_nr = nr;
		CC0 = 0f;
		Xmin = 0f;
		Ymin = 0f;
		Hmin = 0f;
		Xmax = 0f;
		Ymax = 0f;
		Hmax = 0f;
		mult = 1f;
		cfd_name = "";
	}

	public SourceSink Copy()
	{
		SourceSink sourceSink = new SourceSink(_nr);
		sourceSink.CC0 = CC0;
		sourceSink.cse = cse;
		sourceSink.ctrl = ctrl;
		sourceSink.Hmax = Hmax;
		sourceSink.Hmin = Hmin;
		sourceSink.mult = mult;
		sourceSink.sched = sched;
		sourceSink.u_XYZ = u_XYZ;
		sourceSink.Xmax = Xmax;
		sourceSink.Xmin = Xmin;
		sourceSink.Ymax = Ymax;
		sourceSink.Ymin = Ymin;
		sourceSink.zone = zone;
		sourceSink.u_XYZ = u_XYZ;
		sourceSink.vf_node_name = vf_node_name;
		sourceSink.vf_type = vf_type;
		return sourceSink;
	}
}
