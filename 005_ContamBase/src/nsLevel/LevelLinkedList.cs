/*
 * Keeps building levels in a doubly linked chain from bottom to top, using each level's LevelAbove
 * and LevelBelow links; the list itself holds only the two ends and a count. Levels are numbered
 * from 1 at the bottom, and lookups by number, name or position walk upward from the bottom. The
 * insert and remove methods relink neighbours and update the ends and the count, and enumeration
 * also climbs from the bottom.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace ContamBase.nsLevel;

public class LevelLinkedList : IEnumerable<ILevel>
{
	private int count;

	private ILevel bottom;

	private ILevel top;

	public ILevel Bottom => bottom;

	public ILevel Top => top;

	public LevelLinkedList()
	{
		bottom = top = null;
		count = 0;
	}

	public int Count => count;

	/// <summary>
	/// Returns the 1-based position counted from the bottom, or 0 when the level is not in the
	/// chain.
	/// </summary>
	public int GetLevelNumber(ILevel Level)
	{
		int num = 0;
		for (ILevel aLevel = bottom; aLevel != null; aLevel = aLevel.LevelAbove)
		{
			num++;
			if (aLevel == Level)
			{
				return num;
			}
		}
		return 0;
	}

	public ILevel GetLevelByNumber(int number)
	{
		int num = 0;
		for (ILevel aLevel = bottom; aLevel != null; aLevel = aLevel.LevelAbove)
		{
			num++;
			if (num == number)
			{
				return aLevel;
			}
		}
		return null;
	}

	/// <summary>
	/// On an empty list the new level becomes both bottom and top.
	/// </summary>
	public void AddToBottomOfBuilding(ILevel NewLevel)
	{
		if (bottom != null)
		{
			bottom.LevelBelow = NewLevel;
			NewLevel.LevelAbove = bottom;
			bottom = NewLevel;
		}
		else
		{
			top = (bottom = NewLevel);
		}
		count++;
	}

	public void AddToTopOfBuilding(ILevel NewLevel)
	{
		if (top != null)
		{
			top.LevelAbove = NewLevel;
			NewLevel.LevelBelow = top;
			top = NewLevel;
		}
		else
		{
			top = (bottom = NewLevel);
		}
		count++;
	}

	/// <summary>
	/// Inserts NewLevel between ReferenceLevel and the level above it; if ReferenceLevel was the
	/// top, NewLevel becomes the new top.
	/// </summary>
	public void AddAboveLevel(ILevel NewLevel, ILevel ReferenceLevel)
	{
		NewLevel.LevelAbove = ReferenceLevel.LevelAbove;
		NewLevel.LevelBelow = ReferenceLevel;
		if (ReferenceLevel.LevelAbove != null)
		{
			ReferenceLevel.LevelAbove.LevelBelow = NewLevel;
		}
		else
		{
			top = NewLevel;
		}
		ReferenceLevel.LevelAbove = NewLevel;
		count++;
	}

	public void AddBelowLevel(ILevel NewLevel, ILevel ReferenceLevel)
	{
		NewLevel.LevelAbove = ReferenceLevel;
		NewLevel.LevelBelow = ReferenceLevel.LevelBelow;
		if (ReferenceLevel.LevelBelow != null)
		{
			ReferenceLevel.LevelBelow.LevelAbove = NewLevel;
		}
		else
		{
			bottom = NewLevel;
		}
		ReferenceLevel.LevelBelow = NewLevel;
		count++;
	}

	/// <summary>
	/// Returns false once the level is found and unlinked, and true when it is not in the chain;
	/// the removed level keeps its own LevelAbove and LevelBelow references.
	/// </summary>
	public bool RemoveLevel(ILevel Level)
	{
		for (ILevel aLevel = bottom; aLevel != null; aLevel = aLevel.LevelAbove)
		{
			if (aLevel == Level)
			{
				if (aLevel == top)
				{
					top = aLevel.LevelBelow;
				}
				if (aLevel == bottom)
				{
					bottom = aLevel.LevelAbove;
				}
				if (Level.LevelAbove != null)
				{
					Level.LevelAbove.LevelBelow = Level.LevelBelow;
				}
				if (Level.LevelBelow != null)
				{
					Level.LevelBelow.LevelAbove = Level.LevelAbove;
				}
				count--;
				return false;
			}
		}
		return true;
	}

	public ILevel GetLevelByName(string Name)
	{
		for (ILevel aLevel = bottom; aLevel != null; aLevel = aLevel.LevelAbove)
		{
			if (aLevel.Name == Name)
			{
				return aLevel;
			}
		}
		return null;
	}

	public List<string> LevelNames()
	{
		List<string> list = new List<string>();
		for (ILevel aLevel = bottom; aLevel != null; aLevel = aLevel.LevelAbove)
		{
			list.Add(aLevel.Name);
		}
		return list;
	}

	internal void Clear()
	{
		while (top != null)
		{
			top = top.LevelBelow;
			if (top != null)
			{
				top.LevelAbove.LevelBelow = null;
				top.LevelAbove = null;
			}
		}
		bottom = null;
		count = 0;
	}

	/// <summary>
	/// Walks Number - 1 steps up from the bottom, so 3 gives bottom.LevelAbove.LevelAbove; numbers
	/// above Count return null, and numbers of 1 or less return the bottom.
	/// </summary>
	public ILevel this[int Number]
	{
		get
		{
			if (Number > count)
			{
				return null;
			}
			ILevel level = bottom;
			for (int i = 1; i < Number; i++)
			{
				level = level.LevelAbove;
			}
			return level;
		}
	}

	public IEnumerator<ILevel> GetEnumerator()
	{
		return new LevelListEnumerator(Bottom);
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return new LevelListEnumerator(Bottom);
	}
}
public class LevelListEnumerator : IEnumerator<ILevel>, IDisposable, IEnumerator
{
	private ILevel Bottom;

	private ILevel CurrentLevel;

	object IEnumerator.Current => CurrentLevel;

	public LevelListEnumerator(ILevel BottomLevel)
	{
		Bottom = BottomLevel;
	}

	/// <summary>
	/// The first call moves to the bottom level captured at construction and later calls climb one
	/// level; it returns false at the top or on an empty list.
	/// </summary>
	public bool MoveNext()
	{
		if (CurrentLevel == null)
		{
			if (Bottom == null)
			{
				return false;
			}
			CurrentLevel = Bottom;
			return true;
		}
		if (CurrentLevel.LevelAbove != null)
		{
			CurrentLevel = CurrentLevel.LevelAbove;
			return true;
		}
		return false;
	}

	public void Reset()
	{
		CurrentLevel = null;
	}

	public ILevel Current => CurrentLevel;

	public void Dispose()
	{
	}
}
