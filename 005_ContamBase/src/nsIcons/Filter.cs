/*
 * Holds a numbered filter with its filter element and a list of loadings. Copy keeps the same
 * element reference and fills a fresh list with FilterLoadings.Copy of each loading, so changing
 * the copy's list leaves the original's list untouched.
 */
using System;
using System.Collections.Generic;
using ContamBase.nsElements.nsFilterElements;

namespace ContamBase.nsIcons;

public class Filter : IBaseIcon
{
	private int _nr;

	public TypedFilterElement filterElement;

	public List<FilterLoadings> filterLoadings;

	public Filter(int nr)
	{
		_nr = nr;
		filterLoadings = new List<FilterLoadings>();
	}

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
				throw new Exception("Filter number cannot be less than 1.");
			}
			_nr = value;
		}
	}

	public Filter Copy()
	{
		Filter filter = new Filter(_nr);
		filter.filterElement = filterElement;
		foreach (FilterLoadings filterLoading in filterLoadings)
		{
			filter.filterLoadings.Add(filterLoading.Copy());
		}
		return filter;
	}
}
