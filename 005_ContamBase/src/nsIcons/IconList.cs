using System;
using System.Collections;
using System.Collections.Generic;

namespace ContamBase.nsIcons;

public class IconList<T> : IEnumerable<T>, IEnumerable where T : IBaseIcon
{
	/// <summary>
	/// Keys are the numbers handed out by Add; removals leave gaps, and numbers restart only after
	/// Clear.
	/// </summary>
	protected Dictionary<int, T> iList;

	/// <summary>
	/// Highest number assigned so far; Add increments it first, so the first item gets 1.
	/// </summary>
	private int maxNumber;

	public IconList()
	{
		iList = new Dictionary<int, T>();
		maxNumber = 0;
	}

	public IEnumerator<T> GetEnumerator()
	{
		return iList.Values.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public virtual T this[int Number]
	{
		get
		{
			// A number with no entry yields default(T) instead of throwing.
			try
			{
				return iList[Number];
			}
			catch
			{
				return default(T);
			}
		}
	}

	public bool DeleteItem(T item)
	{
		if (iList.ContainsValue(item))
		{
			foreach (KeyValuePair<int, T> pair in iList)
			{
				if (pair.Value.Equals(item))
				{
					return !iList.Remove(pair.Key);
				}
			}
			return true;
		}
		return true;
	}

	/// <summary>
	/// Writes the new number into the item's nr as well as using it as the key; after three adds
	/// and one removal, the next item still gets 4.
	/// </summary>
	public int Add(T item)
	{
		int num = maxNumber + 1;
		maxNumber = num;
		item.nr = num;
		iList.Add(maxNumber, item);
		return maxNumber;
	}

	public int Count => maxNumber;

	/// <summary>
	/// Matches by Equals and returns -1 when the item is absent.
	/// </summary>
	public int GetItemNumber(T item)
	{
		if (iList.ContainsValue(item))
		{
			foreach (KeyValuePair<int, T> pair in iList)
			{
				if (pair.Value.Equals(item))
				{
					return pair.Key;
				}
			}
		}
		return -1;
	}

	public bool RemoveItemByNumber(int Number)
	{
		return iList.Remove(Number);
	}

	/// <summary>
	/// Sets the entry at Number without changing the item's nr or maxNumber.
	/// </summary>
	public void ReplaceItem(int Number, T item)
	{
		iList[Number] = item;
	}

	public void Clear()
	{
		iList.Clear();
		maxNumber = 0;
	}
}
