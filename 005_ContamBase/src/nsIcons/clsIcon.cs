/*
 * Pairs a byte icon code with a number and a fixed row and column. The public byte constants name
 * the codes the icon property may hold. The icon and number can change after construction, while
 * the row and column are set only by the constructor.
 */
using ContamBase.nsElements;
using ContamBase.nsLevel;

namespace ContamBase.nsIcons;

public class clsIcon
{
	/// <summary>
	/// The codes are not contiguous: 8 to 10, 13, 26, 32 to 41, 43 to 127, 135, 165 to 167 and
	/// values above 189 have no constant. An icon holding one of those values has no name here.
	/// </summary>
	public const byte FLOW_E = 1;

	public const byte FLOW_W = 2;

	public const byte FLOW_N = 3;

	public const byte FLOW_S = 4;

	public const byte ZONE_ST = 5;

	public const byte ZONE_PH = 6;

	public const byte ZONE_AM = 7;

	public const byte WL_EW = 11;

	public const byte WL_NS = 12;

	public const byte WL_ES = 14;

	public const byte WL_SW = 15;

	public const byte WL_NW = 16;

	public const byte WL_NE = 17;

	public const byte WL_NES = 18;

	public const byte WL_ESW = 19;

	public const byte WL_NSW = 20;

	public const byte WL_NEW = 21;

	public const byte WL_NESW = 22;

	public const byte OPNG = 23;

	public const byte DOOR = 24;

	public const byte LG_OPNG = 25;

	public const byte LG_DOOR = 27;

	public const byte FAN_E = 28;

	public const byte FAN_W = 29;

	public const byte FAN_N = 30;

	public const byte FAN_S = 31;

	public const byte NOTE = 42;

	public const byte BOX_S = 128;

	public const byte BOX_R = 129;

	public const byte S_AHS = 130;

	public const byte PEXP = 131;

	public const byte PERSON = 132;

	public const byte CONT_SS = 133;

	public const byte CONT_RX = 134;

	public const byte WMS_EW = 136;

	public const byte WMS_NS = 137;

	public const byte WDW_EW = 138;

	public const byte WDW_NS = 139;

	public const byte GEN_MASS = 140;

	public const byte RAD_INT = 141;

	public const byte HEAT_SRC = 142;

	public const byte DCT_EW = 143;

	public const byte DCT_NS = 144;

	public const byte DCT_EWk = 145;

	public const byte DCT_NSk = 146;

	public const byte DCT_ES = 147;

	public const byte DCT_SW = 148;

	public const byte DCT_NW = 149;

	public const byte DCT_NE = 150;

	public const byte DCT_X = 151;

	public const byte DCT_EWg = 152;

	public const byte DCT_NSg = 153;

	public const byte DCT_NSn = 154;

	public const byte DCT_EWe = 155;

	public const byte DCT_NSs = 156;

	public const byte DCT_EWw = 157;

	public const byte JCT = 158;

	public const byte JCT_CA = 159;

	public const byte JCT_CB = 160;

	public const byte JCT_CAB = 161;

	public const byte IOJ = 162;

	public const byte IOJ_CA = 163;

	public const byte IOJ_CB = 164;

	public const byte CL_EW = 168;

	public const byte CL_NS = 169;

	public const byte CL_EWk = 170;

	public const byte CL_NSk = 171;

	public const byte CL_ES = 172;

	public const byte CL_SW = 173;

	public const byte CL_NW = 174;

	public const byte CL_NE = 175;

	public const byte CL_X = 176;

	public const byte CA_N = 177;

	public const byte CA_E = 178;

	public const byte CA_S = 179;

	public const byte CA_W = 180;

	public const byte CS_N = 181;

	public const byte CS_E = 182;

	public const byte CS_S = 183;

	public const byte CS_W = 184;

	public const byte CTRLN = 185;

	public const byte CTRLP = 186;

	public const byte CTRLS = 187;

	public const byte CTRLO = 188;

	public const byte CTRLI = 189;

	/// <summary>
	/// These are the backing fields. cRow and cCol have no setter, so the constructor is the only
	/// place they are written.
	/// </summary>
	private byte cIcon;

	private int cNumber;

	private short cRow;

	private short cCol;

	public byte icon
	{
		get
		{
			return cIcon;
		}
		set
		{
			cIcon = value;
		}
	}

	public int number
	{
		get
		{
			return cNumber;
		}
		set
		{
			cNumber = value;
		}
	}

	/// <summary>
	/// These are read-only, so placing an icon in another cell means building a new clsIcon with
	/// the new row and column.
	/// </summary>
	public short row => cRow;

	public short col => cCol;

	/// <summary>
	/// The parameters are stored as given. The icon code is not checked against the constants, so
	/// any byte value is accepted.
	/// </summary>
	public clsIcon(byte Icon, int Number, short Row, short Col)
	{
		cCol = Col;
		cIcon = Icon;
		cNumber = Number;
		cRow = Row;
	}
}
