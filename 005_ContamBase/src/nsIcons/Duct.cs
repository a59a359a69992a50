/*
 * Models a numbered duct segment between two junctions, with an airflow element, a filter, a
 * schedule, a control and result fields. The nr setter guards later renumbering. Copy gives a
 * duplicate that shares the referenced objects but owns its own filter copy.
 */
using System;
using ContamBase.nsControls;
using ContamBase.nsElements;
using ContamBase.nsElements.nsAirflowElements;

namespace ContamBase.nsIcons;

public class Duct : IBaseIcon
{
	private int _nr;

	public short flags;

	public Junction jn;

	public Junction jm;

	public typed_afe dfe;

	public Filter fltr;

	public WeekSchedule sched;

	public baseControl ctrl;

	public float length;

	public short u_l;

	public float sllc;

	public byte icon;

	public Path.path_direction dir;

	public short color;

	public int afp_nr;

	public short vf_type;

	public string vf_node_name;

	public float PressureDiffResult;

	public float Flow0Result;

	public float Flow1Result;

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
				throw new Exception("Duct number cannot be less than 1.");
			}
			_nr = value;
		}
	}

	/// <summary>
	/// The constructor writes _nr directly, so a number below 1 passed here is not checked; the
	/// setter check applies only to later assignments.
	/// </summary>
	public Duct(int nr)
	{
		_nr = nr;
		length = 0f;
		PressureDiffResult = 0f;
		Flow0Result = 0f;
		Flow1Result = 0f;
	}

	public Duct Copy()
	{
		Duct duct = new Duct(_nr);
		duct.color = color;
		duct.ctrl = ctrl;
		duct.dfe = dfe;
		duct.dir = dir;
		duct.flags = flags;
		// Only the filter is duplicated. The junctions, airflow element, schedule and control stay
		// shared with the original.
		if (fltr != null)
		{
			duct.fltr = fltr.Copy();
		}
		duct.icon = icon;
		duct.jm = jm;
		duct.jn = jn;
		duct.length = length;
		duct.u_l = u_l;
		duct.sched = sched;
		duct.sllc = sllc;
		duct.vf_node_name = vf_node_name;
		duct.vf_type = vf_type;
		return duct;
	}
}
