/*
 * Holds a numbered heat source or sink tied to an element, a schedule, a control and a zone, with
 * a multiplier. The constructor sets only the number and leaves every other field at its default.
 */
using System;
using ContamBase.nsElements;
using ContamBase.nsElements.nsHeatTransferElements;
using ContamBase.nsControls;

namespace ContamBase.nsIcons;

public class HeatSourceSink : IBaseIcon
{
	private int _nr;

	public HeatSSElement pe;

	public WeekSchedule ps;

	public baseControl pc;

	public float mult;

	public short nhs;

	public Zone pzn;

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
				throw new Exception("Note number cannot be less than 1.");
			}
			_nr = value;
		}
	}

	public HeatSourceSink(int nr)
	{
		_nr = nr;
	}
}
