/*
 * Pairs a species with a schedule, a cgmax value and unit, and node settings. Copy is a
 * field-by-field copy that shares the species and schedule objects.
 */
using ContamBase.nsElements;

namespace ContamBase.nsIcons;

public class GenerationData
{
	public ISpecies spcs;

	public WeekSchedule sched;

	public float cgmax;

	public short u_cg;

	public short vf_type;

	public string vf_node_name;

	public GenerationData(ISpecies Spcs)
	{
		spcs = Spcs;
		cgmax = 0f;
	}

	public GenerationData Copy()
	{
		return new GenerationData(spcs)
		{
			cgmax = cgmax,
			u_cg = u_cg,
			sched = sched,
			vf_node_name = vf_node_name,
			vf_type = vf_type
		};
	}
}
