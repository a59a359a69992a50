/*
 * Holds an AHS-group element with integer zone and path numbers. Instances order by name through
 * BaseElement.CompareNames, and Copy makes a new instance with the same name, description, zone
 * numbers and path numbers.
 */
using ContamBase.nsElements;
using System;

namespace ContamBase.nsIcons;

public class AHSystem : BaseElement, IComparable<AHSystem>
{
	public int zone_r;

	public int zone_s;

	public int path_r;

	public int path_s;

	public int path_x;

	public short color;

	public int nr;

	public AHSystem()
		: base(ElementGroup.AHS)
	{
	}

	int IComparable<AHSystem>.CompareTo(AHSystem ahs)
	{
		return BaseElement.CompareNames(Name, ahs.Name);
	}

	public AHSystem Copy()
	{
		return new AHSystem
		{
			Description = Description,
			Name = Name,
			path_r = path_r,
			path_s = path_s,
			path_x = path_x,
			zone_r = zone_r,
			zone_s = zone_s
		};
	}
}
