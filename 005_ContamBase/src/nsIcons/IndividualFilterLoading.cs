/*
 * Pairs a species with a loading value; Copy makes a new instance sharing that species.
 */
using ContamBase.nsElements;

namespace ContamBase.nsIcons;

public class IndividualFilterLoading
{
	public ISpecies Species;

	public float iload;

	public IndividualFilterLoading Copy()
	{
		return new IndividualFilterLoading
		{
			iload = iload,
			Species = Species
		};
	}
}
