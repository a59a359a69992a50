/*
 * Pairs a species, fixed at construction, with a concentration; Copy duplicates the value and
 * shares the species.
 */
using ContamBase.nsElements;

namespace ContamBase.nsIcons;

public class InitialConcentration
{
	public float Conc;

	public ISpecies spcs;

	public InitialConcentration(ISpecies Spcs)
	{
		spcs = Spcs;
	}

	public InitialConcentration Copy()
	{
		return new InitialConcentration(spcs)
		{
			Conc = Conc
		};
	}
}
