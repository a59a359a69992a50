/*
 * Describes one junction or terminal: its position, temperature, wind and filter settings, its
 * links to a zone, duct, level, schedule and control, and fields for results. The three wind
 * booleans can also be read and written together as one packed flags value. The number property
 * rejects values below 1. Copy builds a new junction from these fields.
 */
using System;
using System.Collections.Generic;
using ContamBase.nsControls;
using ContamBase.nsElements;
using ContamBase.nsLevel;

namespace ContamBase.nsIcons;

public class Junction : IBaseIcon
{
	public bool WIND;

	public bool WPC_P;

	public bool WPC_C;

	public float X;

	public float Y;

	public float relHt;

	public float T0;

	public float wPmod;

	public float wPset;

	public float wazm;

	public List<InitialConcentration> CC0;

	public WeekSchedule sched;

	public baseControl ctrl;

	public WindPressureProfile wpp;

	public Filter fltr;

	public KineticReaction kr;

	public Zone zn;

	public Duct dd;

	public ILevel ld;

	public float Ad;

	public float Af;

	public float Fdes;

	public float Ct;

	public float Cb;

	public float Cbmax;

	public float wPdsp;

	public byte icon;

	public short vf_type;

	public string vf_node_name;

	public float[] ConcentrationResults;

	public float TemperatureResult;

	public float DensityResult;

	public float PressureResult;

	public float PressureDiffResult;

	public float FlowResult;

	public short u_XY;

	public short u_Ht;

	public short u_T;

	public short u_dP;

	public short u_A;

	public short u_F;

	public Path.path_direction ddir;

	public jct_type jtype;

	public bool bal;

	public int dnr;

	public short color;

	public short colorflg;

	public int afn_nr;

	public int afl_nr;

	public int aft_nr;

	public Path.path_direction fdir;

	private int _nr;

	/// <summary>
	/// Packs WIND as bit 1, WPC_P as bit 2 and WPC_C as bit 4; for example, setting 5 turns on WIND
	/// and WPC_C and clears WPC_P, and other bits are ignored.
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
			return (short)num;
		}
		set
		{
			WIND = (value & 1) > 0;
			WPC_P = (value & 2) > 0;
			WPC_C = (value & 4) > 0;
		}
	}

	public int nr
	{
		get
		{
			return _nr;
		}
		set
		{
			// Junction numbers start at 1, so 0 or a negative value throws; _nr stays 0 until a
			// valid number is set.
			if (value < 1)
			{
				throw new Exception("Junction number cannot be less than 1.");
			}
			_nr = value;
		}
	}

	public Junction()
	{
		Ad = 0f;
		Af = 0.0314f;
		Fdes = 0f;
		relHt = 0f;
		T0 = 284f;
		X = 0f;
		Y = 0f;
		wPset = 0f;
		wazm = 0f;
		CC0 = new List<InitialConcentration>();
		TemperatureResult = 0f;
		DensityResult = 0f;
		PressureResult = 0f;
		PressureDiffResult = 0f;
		FlowResult = 0f;
	}

	/// <summary>
	/// Copies _nr directly, bypassing the nr check, so a junction still numbered 0 copies without
	/// throwing. Initial concentrations and any filter are duplicated, while schedule, control,
	/// zone, duct, level, reaction and wind profile are shared with the original. Result fields,
	/// colorflg, dnr and afn_nr, afl_nr and aft_nr keep the constructor defaults.
	/// </summary>
	public Junction Copy()
	{
		Junction junction = new Junction();
		junction._nr = _nr;
		junction.Ad = Ad;
		junction.Af = Af;
		junction.bal = bal;
		junction.Cb = Cb;
		junction.Cbmax = Cbmax;
		foreach (InitialConcentration item in CC0)
		{
			junction.CC0.Add(item.Copy());
		}
		junction.color = color;
		junction.Ct = Ct;
		junction.ctrl = ctrl;
		junction.dd = dd;
		junction.ddir = ddir;
		junction.Fdes = Fdes;
		junction.fdir = fdir;
		// Setting flags copies all three wind booleans in one step.
		junction.flags = flags;
		if (fltr != null)
		{
			junction.fltr = fltr.Copy();
		}
		junction.icon = icon;
		junction.jtype = jtype;
		junction.kr = kr;
		junction.ld = ld;
		junction.relHt = relHt;
		junction.sched = sched;
		junction.T0 = T0;
		junction.u_A = u_A;
		junction.u_XY = u_XY;
		junction.wazm = wazm;
		junction.wPdsp = wPdsp;
		junction.wPmod = wPmod;
		junction.wpp = wpp;
		junction.wPset = wPset;
		junction.X = X;
		junction.Y = Y;
		junction.zn = zn;
		junction.u_A = u_A;
		junction.u_dP = u_dP;
		junction.u_F = u_F;
		junction.u_Ht = u_Ht;
		junction.u_T = u_T;
		junction.u_XY = u_XY;
		junction.vf_node_name = vf_node_name;
		junction.vf_type = vf_type;
		return junction;
	}

	public enum jct_type
	{
		junction = 0,
		terminal = 1,
		terminalwithwind = 3
	}
}
