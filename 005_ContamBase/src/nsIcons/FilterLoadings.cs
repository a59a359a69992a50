/*
 * Groups a tload value with the individual loadings for one filter element. Copy reuses the
 * element, copies tload, and builds a new list from each loading's own Copy, so the two instances
 * never share a list object.
 */
using System.Collections.Generic;
using ContamBase.nsElements.nsFilterElements;

namespace ContamBase.nsIcons;

public class FilterLoadings
{
	public float tload;

	public TypedFilterElement filterElement;

	public List<IndividualFilterLoading> IndividualLoadings;

	public FilterLoadings(TypedFilterElement FilterElement)
	{
		IndividualLoadings = new List<IndividualFilterLoading>();
		filterElement = FilterElement;
	}

	public FilterLoadings Copy()
	{
		FilterLoadings filterLoadings = new FilterLoadings(filterElement);
		filterLoadings.tload = tload;
		foreach (IndividualFilterLoading individualLoading in IndividualLoadings)
		{
			filterLoadings.IndividualLoadings.Add(individualLoading.Copy());
		}
		return filterLoadings;
	}
}
