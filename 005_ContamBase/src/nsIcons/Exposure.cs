/*
 * Describes a numbered exposure with twelve occupancy schedule slots and a list of generation
 * data. Copy shares the schedule objects but duplicates each generation entry through
 * GenerationData.Copy.
 */
using System;
using System.Collections.Generic;
using ContamBase.nsElements;

namespace ContamBase.nsIcons;

public class Exposure : IBaseIcon
{
	public bool gen;

	public string desc;

	public OccupancySchedule[] odsch;

	public List<GenerationData> ogd;

	public float cgmlt;

	public short color;

	private int _nr;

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
				throw new Exception("Exposure number cannot be less than 1.");
			}
			_nr = value;
		}
	}

	public Exposure(int nr)
	{
		_nr = nr;
		// Copy loops over exactly twelve slots, so this array size and that loop bound must change
		// together.
		odsch = new OccupancySchedule[12];
		cgmlt = 1f;
		ogd = new List<GenerationData>();
	}

	public Exposure Copy()
	{
		Exposure exposure = new Exposure(_nr);
		exposure.cgmlt = cgmlt;
		exposure.desc = desc;
		exposure.gen = gen;
		for (int i = 0; i < 12; i++)
		{
			exposure.odsch[i] = odsch[i];
		}
		foreach (GenerationData item in ogd)
		{
			exposure.ogd.Add(item.Copy());
		}
		return exposure;
	}
}
