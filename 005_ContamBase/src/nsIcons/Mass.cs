/*
 * Holds a numbered mass entry: a massType kind, two zone references, optical and wall elements,
 * area and orientation values, and paired surface values. The constructor sets only the number.
 */
using System;
using ContamBase.nsElements.nsHeatTransferElements;
using ContamBase.nsElements;

namespace ContamBase.nsIcons;

public class Mass : IBaseIcon
{
	private int _nr;

	public short seqlyrs;

	public massType type;

	public Zone pzn;

	public Zone pzm;

	public OpticalElement popt;

	public WallElement pwal;

	public object tmndo;

	public object tmndi;

	public float area;

	public float azimuth;

	public float tilt;

	public float emit1;

	public float emit2;

	public short rough1;

	public short rough2;

	public float sabs1;

	public float sabs2;

	public short dir;

	public short u_A;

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
				throw new Exception("Mass number cannot be less than 1.");
			}
			_nr = value;
		}
	}

	public Mass(int nr)
	{
		_nr = nr;
	}

	/// <summary>
	/// The values 0 to 4 are given explicitly, so casting an integer keeps selecting the same
	/// member even if the members are reordered.
	/// </summary>
	public enum massType
	{
		iswall = 0,
		isptn = 1,
		isfloor = 2,
		isroof = 3,
		ismass = 4
	}
}
