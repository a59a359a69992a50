/*
 * Holds a numbered text note with a color. The text starts empty, and Copy makes a new note with
 * the same number and text.
 */
using System;

namespace ContamBase.nsIcons;

public class Note : IBaseIcon
{
	public string note;

	private int _nr;

	private short _color;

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

	public short color
	{
		get
		{
			return _color;
		}
		set
		{
			_color = value;
		}
	}

	public Note(int nr)
	{
		_nr = nr;
		note = "";
	}

	public Note Copy()
	{
		return new Note(_nr)
		{
			note = note
		};
	}
}
