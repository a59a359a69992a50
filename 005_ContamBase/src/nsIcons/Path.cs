/*
 * Models a numbered airflow path between two zones. It carries an airflow element, filter,
 * WindPressureProfile, AHSystem, schedule, control and level references, plus numeric settings,
 * position, display and result values. Ten boolean options are packed into and unpacked from the
 * flags short, and the constructor uses that short to set all of them at once. Copy yields a
 * duplicate with its own filter copy, while the other referenced objects are shared.
 */
using System;
using ContamBase.nsControls;
using ContamBase.nsElements;
using ContamBase.nsElements.nsAirflowElements;
using ContamBase.nsLevel;

namespace ContamBase.nsIcons;

public class Path : IBaseIcon
{
	/// <summary>
	/// Members start at 1: StoN is 1 and the rest follow as 2 to 6, so a value of 0 matches no
	/// member.
	/// </summary>
	public enum path_direction
	{
		StoN = 1,
		WtoE,
		up,
		NtoS,
		EtoW,
		down
	}

	public bool WIND;

	public bool WPC_P;

	public bool WPC_C;

	public bool AHS_S;

	public bool AHS_R;

	public bool AHS_O;

	public bool AHS_X;

	public bool LIM_P;

	public bool LIM_F;

	public bool FAN_F;

	private int _nr;

	public Zone zn;

	public Zone zm;

	public typed_afe afe;

	public Filter fltr;

	public WindPressureProfile wp;

	public AHSystem ahs;

	public WeekSchedule sched;

	public baseControl ctrl;

	public ILevel ld;

	public float mult;

	public float X;

	public float Y;

	public float relHt;

	public float wPmod;

	public float wPset;

	public float wazm;

	public float Fahs;

	public float Fmax;

	public float Fmin;

	public float Pmax;

	public float Pmin;

	public float wPdsp;

	public byte icon;

	public string cfd_pname;

	public int cfd_ptyp;

	public int cfd_btyp;

	public int cfd_capp;

	public short vf_type;

	public string vf_node_name;

	public float PressureDiffResult;

	public float Flow0Result;

	public float Flow1Result;

	public path_direction dir;

	public short color;

	public int afp_nr;

	public short u_XY;

	public short u_Ht;

	public short u_dP;

	public short u_F;

	/// <summary>
	/// Each option takes one bit: WIND 1, WPC_P 2, WPC_C 4, AHS_S 8, AHS_R 16, AHS_O 32, AHS_X 64,
	/// LIM_P 128, LIM_F 256, FAN_F 512. For example, with only AHS_S and AHS_R set, the getter
	/// returns 24.
	/// </summary>
	public short flags
	{
		get
		{
			int num = 0;
			if (WIND)
			{
				num |= 1;
			}
			if (WPC_P)
			{
				num |= 2;
			}
			if (WPC_C)
			{
				num |= 4;
			}
			if (AHS_S)
			{
				num |= 8;
			}
			if (AHS_R)
			{
				num |= 16;
			}
			if (AHS_O)
			{
				num |= 32;
			}
			if (AHS_X)
			{
				num |= 64;
			}
			if (LIM_P)
			{
				num |= 128;
			}
			if (LIM_F)
			{
				num |= 256;
			}
			if (FAN_F)
			{
				num |= 512;
			}
			return (short)num;
		}
		set
		{
			// Bits above 512 match no field and are dropped, so setting 0x401 and reading the
			// value back yields 1.
			WIND = (value & 1) > 0;
			WPC_P = (value & 2) > 0;
			WPC_C = (value & 4) > 0;
			AHS_S = (value & 8) > 0;
			AHS_R = (value & 0x10) > 0;
			AHS_O = (value & 0x20) > 0;
			AHS_X = (value & 0x40) > 0;
			LIM_P = (value & 0x80) > 0;
			LIM_F = (value & 0x100) > 0;
			FAN_F = (value & 0x200) > 0;
		}
	}

	/// <summary>
	/// True when any of the four listed AHS flags is set, for example with a flags value of 8 or
	/// 64.
	/// </summary>
	public bool AHS_P => AHS_X || AHS_S || AHS_R || AHS_O;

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
				throw new Exception("Path number cannot be less than 1.");
			}
			_nr = value;
		}
	}

	public Path(int nr, short pathflags)
	{
		_nr = nr;
		// Assigning through the property sets all ten boolean fields from pathflags in one step.
		flags = pathflags;
		Fahs = 0f;
		wPset = 0f;
		wazm = 0f;
		Fmax = 0f;
		Fmin = 0f;
		Pmax = 0f;
		Pmin = 0f;
		X = 0f;
		Y = 0f;
		relHt = 0f;
		mult = 1f;
		PressureDiffResult = 0f;
		Flow0Result = 0f;
		Flow1Result = 0f;
		cfd_pname = "";
	}

	public Path Copy()
	{
		// Passing flags to the constructor carries all ten booleans into the copy.
		Path path = new Path(_nr, flags);
		path.afe = afe;
		path.afp_nr = afp_nr;
		path.ahs = ahs;
		path.ctrl = ctrl;
		path.dir = dir;
		path.Fahs = Fahs;
		if (fltr != null)
		{
			path.fltr = fltr.Copy();
		}
		path.Fmax = Fmax;
		path.Fmin = Fmin;
		path.icon = icon;
		path.ld = ld;
		path.mult = mult;
		path.Pmax = Pmax;
		path.Pmin = Pmin;
		path.relHt = relHt;
		path.u_Ht = u_Ht;
		path.sched = sched;
		path.u_dP = u_dP;
		path.u_F = u_F;
		path.wazm = wazm;
		path.wp = wp;
		path.wPdsp = wPdsp;
		path.wPmod = wPmod;
		path.wPset = wPset;
		path.X = X;
		path.Y = Y;
		path.u_XY = u_XY;
		path.vf_node_name = vf_node_name;
		path.vf_type = vf_type;
		path.zm = zm;
		path.zn = zn;
		return path;
	}
}
