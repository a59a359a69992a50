/*
 * Models box-shaped boundary regions: an abstract Boundary extends Cube3D with a mode, a name, two
 * flags and one definition code per axis, and Inlet, Outlet and Wall add their own settings. The
 * axis codes drive ResultX1/X2, ResultY1/Y2 and ResultZ1/Z2. They decide whether each end of the
 * region comes from the stored coordinates, from their sum, or from one of the two limit values
 * the caller supplies. The int_def properties convert the same codes to and from small integer
 * indices. Copying works in two stages: a subclass Copy() makes a fresh instance, hands it to
 * Boundary.Copy(Boundary) for the shared state, then copies its own fields.
 */
using System;

namespace CFD0_Project.nsBoundary
{
    public abstract class Boundary : ShapePrimitives._3D.Cube3D
    {
        /// <summary>
        /// Each axis only understands part of this list. x works with D_VV, D_VD, D_VW, D_EV, D_EW,
        /// D_E, D_W and D_V, and y and z have matching sets. A code from another axis's set falls
        /// to the default branch of the Result methods.
        /// </summary>
        public enum BDEFTYPE : int
        {
            D_S = 1,
            D_E = 2,
            D_W = 3,
            D_N = 4,
            D_B = 5,
            D_T = 6,
            D_SV = 7,
            D_VN = 8,
            D_EV = 9,
            D_VW = 10,
            D_BV = 11,
            D_VT = 12,
            D_EW = 13,
            D_NS = 14,
            D_BT = 15,
            D_V = 16,
            D_VV = 17,
            D_VD = 18
        }
        /// <summary>
        /// Values start at 1 and skip 4. default(BEDMODE) is 0, which matches no member, so a
        /// Boundary whose type is never assigned reports "Invalid" from strType.
        /// </summary>
        public enum BEDMODE : int
        {
            B_INVALID = 1,
            INLET = 2,
            OUTLET = 3,
            WALL = 5,
            BLOCKAGE = 6,
        }
        public enum BEDOFVALS : int
        {
            STARTEND,
            STARTSIZE,
            VALUE,
            BEGINNING,
            END,
            CENTER
        }

        private int Inty;
        private string Name;
        private BEDMODE Type;

        /// <summary>
        /// With D_VV on an axis, ResultN1 and ResultN2 return the stored start and end unchanged,
        /// so a new boundary keeps its coordinates as given.
        /// </summary>
        private BDEFTYPE Defx = BDEFTYPE.D_VV;
        private BDEFTYPE Defy = BDEFTYPE.D_VV;
        private BDEFTYPE Defz = BDEFTYPE.D_VV;

        /// <summary>
        /// Starts true, like Active; Copy carries both flags over to the new instance.
        /// </summary>
        private bool isDeletable = true;

        public BDEFTYPE enum_defx
        {
            get { return Defx; }
            set { Defx = value; }
        }
        /// <summary>
        /// Maps Defx to an index from 0 to 7 and back. The getter returns 0 for a code outside the
        /// x set, such as D_N. The setter ignores integers outside 0 to 7 and leaves Defx as it
        /// was. Example: D_EV reads as 3, and assigning 3 restores D_EV.
        /// </summary>
        public int int_defx
        {
            get
            {
                switch (Defx)
                {
                    case BDEFTYPE.D_VV: return 0;
                    case BDEFTYPE.D_VD: return 1;
                    case BDEFTYPE.D_W: return 6;
                    case BDEFTYPE.D_V: return 7;
                    case BDEFTYPE.D_EV: return 3;
                    case BDEFTYPE.D_VW: return 2;
                    case BDEFTYPE.D_EW: return 4;
                    case BDEFTYPE.D_E: return 5;
                    default: return 0;
                }
            }
            set
            {
                switch (value)
                {
                    case 0: Defx = BDEFTYPE.D_VV; break;
                    case 1: Defx = BDEFTYPE.D_VD; break;
                    case 6: Defx = BDEFTYPE.D_W; break;
                    case 7: Defx = BDEFTYPE.D_V; break;
                    case 3: Defx = BDEFTYPE.D_EV; break;
                    case 2: Defx = BDEFTYPE.D_VW; break;
                    case 4: Defx = BDEFTYPE.D_EW; break;
                    case 5: Defx = BDEFTYPE.D_E; break;
                    default: break;
                }
            }
        }

        public BDEFTYPE enum_defy
        {
            get { return Defy; }
            set { Defy = value; }
        }
        /// <summary>
        /// Same scheme as int_defx with the y codes: 2 is D_SV, 3 D_VN, 4 D_NS, 5 D_N and 6 D_S.
        /// Codes outside the y set read as 0, and unknown integers are ignored on set.
        /// </summary>
        public int int_defy
        {
            get
            {
                switch (Defy)
                {
                    case BDEFTYPE.D_VV: return 0;
                    case BDEFTYPE.D_VD: return 1;
                    case BDEFTYPE.D_N: return 5;
                    case BDEFTYPE.D_V: return 7;
                    case BDEFTYPE.D_SV: return 2;
                    case BDEFTYPE.D_VN: return 3;
                    case BDEFTYPE.D_NS: return 4;
                    case BDEFTYPE.D_S: return 6;
                    default: return 0;
                }
            }
            set
            {
                switch (value)
                {
                    case 0: Defy = BDEFTYPE.D_VV; break;
                    case 1: Defy = BDEFTYPE.D_VD; break;
                    case 5: Defy = BDEFTYPE.D_N; break;
                    case 7: Defy = BDEFTYPE.D_V; break;
                    case 2: Defy = BDEFTYPE.D_SV; break;
                    case 3: Defy = BDEFTYPE.D_VN; break;
                    case 4: Defy = BDEFTYPE.D_NS; break;
                    case 6: Defy = BDEFTYPE.D_S; break;
                    default: break;
                }
            }
        }

        public BDEFTYPE enum_defz
        {
            get { return Defz; }
            set { Defz = value; }
        }
        /// <summary>
        /// Same scheme for z: 2 is D_BV, 3 D_VT, 4 D_BT, 5 D_T and 6 D_B. Any other code reads as
        /// 0.
        /// </summary>
        public int int_defz
        {
            get
            {
                switch (Defz)
                {
                    case BDEFTYPE.D_VV: return 0;
                    case BDEFTYPE.D_VD: return 1;
                    case BDEFTYPE.D_T: return 5;
                    case BDEFTYPE.D_V: return 7;
                    case BDEFTYPE.D_BV: return 2;
                    case BDEFTYPE.D_VT: return 3;
                    case BDEFTYPE.D_BT: return 4;
                    case BDEFTYPE.D_B: return 6;
                    default: return 0;
                }
            }
            set
            {
                switch (value)
                {
                    case 0: Defz = BDEFTYPE.D_VV; break;
                    case 1: Defz = BDEFTYPE.D_VD; break;
                    case 5: Defz = BDEFTYPE.D_T; break;
                    case 7: Defz = BDEFTYPE.D_V; break;
                    case 2: Defz = BDEFTYPE.D_BV; break;
                    case 3: Defz = BDEFTYPE.D_VT; break;
                    case 4: Defz = BDEFTYPE.D_BT; break;
                    case 6: Defz = BDEFTYPE.D_B; break;
                    default: break;
                }
            }
        }

        public bool IsDeletable
        {
            get { return isDeletable; }
            set { isDeletable = value; }
        }

        public int inty
        {
            get { return Inty; }
            set { Inty = value; }
        }
        private bool active = true;
        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        public string name
        {
            get { return Name; }
            set { Name = value; }
        }

        public BEDMODE type
        {
            get { return Type; }
            set { Type = value; }
        }
        /// <summary>
        /// Gives a display label for the mode. Any value without a case, including B_INVALID and an
        /// unassigned 0, yields "Invalid".
        /// </summary>
        public string strType
        {
            get
            {
                switch (Type)
                {
                    case BEDMODE.BLOCKAGE: return "Blockage";
                    case BEDMODE.INLET: return "Inlet";
                    case BEDMODE.OUTLET: return "Outlet";
                    case BEDMODE.WALL: return "Wall";
                    default: return "Invalid";
                }
            }
        }
        /// <summary>
        /// Sets all three axes to D_VV, the same value the field initializers already hold.
        /// </summary>
        public Boundary()
        {
            enum_defx = BDEFTYPE.D_VV;
            enum_defy = BDEFTYPE.D_VV;
            enum_defz = BDEFTYPE.D_VV;
        }

        /// <summary>
        /// Start x: returns East for D_E and D_EW and West for D_W. Every other code, including
        /// D_VV, D_VD and D_V, keeps x1 and ignores both arguments.
        /// </summary>
        public double ResultX1(double East, double West)
        {
            switch (Defx)
            {
                case BDEFTYPE.D_E:
                case BDEFTYPE.D_EW:
                    return East;
                case BDEFTYPE.D_W:
                    return West;
                default:
                    return x1;
            }
        }
        /// <summary>
        /// End x. D_VD treats x2 as a length added to x1, so x1 = 2 and x2 = 3 give 5. Together
        /// with ResultX1, D_EW gives a span from East to West, for example East = 0 and West = 10
        /// give 0 to 10. D_E or D_W put both ends on the same limit. D_V and unlisted codes return
        /// x1, so the span has zero length.
        /// </summary>
        public double ResultX2(double East, double West)
        {
            switch (Defx)
            {
                case BDEFTYPE.D_VV:
                    return x2;
                case BDEFTYPE.D_VD:
                    return x1 + x2;
                case BDEFTYPE.D_EV:
                case BDEFTYPE.D_E:
                    return East;
                case BDEFTYPE.D_VW:
                case BDEFTYPE.D_W:
                case BDEFTYPE.D_EW:
                    return West;
                default:
                    return x1;
            }
        }
        /// <summary>
        /// Arguments come in (South, North) order. Start y is North for D_N, South for D_S and
        /// D_NS, and y1 for every other code.
        /// </summary>
        public double ResultY1(double South, double North)
        {
            switch (Defy)
            {
                case BDEFTYPE.D_N:
                    return North;
                case BDEFTYPE.D_S:
                case BDEFTYPE.D_NS:
                    return South;
                default:
                    return y1;
            }
        }
        /// <summary>
        /// End y. D_VD adds y1 and y2 as on x. D_NS runs from South to North. D_N or D_S put both
        /// ends on one limit, and D_VN and D_SV keep y1 as the start.
        /// </summary>
        public double ResultY2(double South, double North)
        {
            switch (Defy)
            {
                case BDEFTYPE.D_VV:
                    return y2;
                case BDEFTYPE.D_VD:
                    return y1 + y2;
                case BDEFTYPE.D_N:
                case BDEFTYPE.D_VN:
                case BDEFTYPE.D_NS:
                    return North;
                case BDEFTYPE.D_S:
                case BDEFTYPE.D_SV:
                    return South;
                default:
                    return y1;
            }
        }
        /// <summary>
        /// Arguments come in (Bottom, Top) order. Start z is Top for D_T, Bottom for D_B and D_BT,
        /// and z1 otherwise.
        /// </summary>
        public double ResultZ1(double Bottom, double Top)
        {
            switch (Defz)
            {
                case BDEFTYPE.D_T:
                    return Top;
                case BDEFTYPE.D_B:
                case BDEFTYPE.D_BT:
                    return Bottom;
                default:
                    return z1;
            }
        }
        /// <summary>
        /// End z follows the y pattern. D_VD gives z1 + z2, D_BT runs from Bottom to Top, and D_V
        /// or a foreign code returns z1.
        /// </summary>
        public double ResultZ2(double Bottom, double Top)
        {
            switch (Defz)
            {
                case BDEFTYPE.D_VV:
                    return z2;
                case BDEFTYPE.D_VD:
                    return z1 + z2;
                case BDEFTYPE.D_VT:
                case BDEFTYPE.D_T:
                case BDEFTYPE.D_BT:
                    return Top;
                case BDEFTYPE.D_BV:
                case BDEFTYPE.D_B:
                    return Bottom;
                default:
                    return z1;
            }
        }
        /// <summary>
        /// Makes the boundary display by its name wherever ToString is used. The result is null
        /// until name is assigned.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Fills a target with this boundary's state and returns it. base.Copy runs first, and its
        /// result must be a Boundary or the cast throws; the returned object, not the argument as
        /// passed, is what gets filled. Axis codes are sent through the int_def properties, so a
        /// code outside an axis's set arrives as D_VV. The coordinates are then assigned explicitly
        /// after the base copy.
        /// </summary>
        public Boundary Copy(Boundary bd)
        {
            bd = (Boundary)base.Copy(bd);
            bd.active = this.active;
            bd.int_defx = this.int_defx;
            bd.int_defy = this.int_defy;
            bd.int_defz = this.int_defz;
            bd.inty = this.inty;
            bd.isDeletable = this.isDeletable;
            bd.name = this.name;
            bd.type = this.type;
            bd.x1 = this.x1;
            bd.x2 = this.x2;
            bd.y1 = this.y1;
            bd.y2 = this.y2;
            bd.z1 = this.z1;
            bd.z2 = this.z2;
            return bd;
        }
    }

    /// <summary>
    /// Boundary in INLET mode with fifteen numeric settings that the code here stores and copies
    /// but never reads.
    /// </summary>
    public class Inlet : Boundary
    {
        private double It;
        private double Im;
        private double Iu;
        private double Iv;
        private double Iw;
        private double Ic1;
        private double Ic2;
        private double Ic3;
        private double Ic4;
        private double Ic5;
        private double Ip;
        private double Icoe;
        private double Iexp;
        private int Imtype;
        private int Ibtype;

        public double iw { get { return Iw; } set { Iw = value; } }
        public double iv { get { return Iv; } set { Iv = value; } }
        public double iu { get { return Iu; } set { Iu = value; } }
        public double im { get { return Im; } set { Im = value; } }
        public double it { get { return It; } set { It = value; } }
        public double ic5 { get { return Ic5; } set { Ic5 = value; } }
        public double ic4 { get { return Ic4; } set { Ic4 = value; } }
        public double ic3 { get { return Ic3; } set { Ic3 = value; } }
        public double ic2 { get { return Ic2; } set { Ic2 = value; } }
        public double ic1 { get { return Ic1; } set { Ic1 = value; } }
        public double iexp { get { return Iexp; } set { Iexp = value; } }
        public double icoe { get { return Icoe; } set { Icoe = value; } }
        public double ip { get { return Ip; } set { Ip = value; } }
        public int ibtype { get { return Ibtype; } set { Ibtype = value; } }
        public int imtype { get { return Imtype; } set { Imtype = value; } }

        /// <summary>
        /// Sets the mode to INLET and starts imtype, icoe and iexp at 1. All other settings stay 0.
        /// </summary>
        public Inlet()
        {
            enum_defx = BDEFTYPE.D_VV;
            enum_defy = BDEFTYPE.D_VV;
            enum_defz = BDEFTYPE.D_VV;
            type = BEDMODE.INLET;
            Imtype = 1;
            icoe = 1;
            iexp = 1;
        }

        /// <summary>
        /// Creates a new Inlet and passes it to Boundary.Copy(Boundary), which is the overload
        /// chosen because this Copy takes no argument. The result is cast back to Inlet, then all
        /// fifteen inlet fields are copied.
        /// </summary>
        public Inlet Copy()
        {
            Inlet newBD = new Inlet();
            newBD = (Inlet)Copy(newBD);
            newBD.im = this.im;
            newBD.it = this.it;
            newBD.iu = this.iu;
            newBD.iv = this.iv;
            newBD.iw = this.iw;
            newBD.ic1 = this.ic1;
            newBD.ic2 = this.ic2;
            newBD.ic3 = this.ic3;
            newBD.ic4 = this.ic4;
            newBD.ic5 = this.ic5;
            newBD.ip = this.ip;
            newBD.icoe = this.icoe;
            newBD.iexp = this.iexp;
            newBD.imtype = this.imtype;
            newBD.ibtype = this.ibtype;
            return newBD;
        }

    }
    /// <summary>
    /// Boundary in OUTLET mode with thirteen settings, stored and copied here without being read.
    /// </summary>
    public class Outlet : Boundary
    {

        private int Omtype;
        private int Obtype;
        private double Om;
        private double Ocoe;
        private double Oexp;
        private double Ou;
        private double Oc1;
        private double Oc2;
        private double Oc3;
        private double Oc4;
        private double Oc5;
        private double Ot;
        private double Op;

        public int obtype { get { return Obtype; } set { Obtype = value; } }
        public int omtype { get { return Omtype; } set { Omtype = value; } }

        public double oexp { get { return Oexp; } set { Oexp = value; } }
        public double ocoe { get { return Ocoe; } set { Ocoe = value; } }
        public double om { get { return Om; } set { Om = value; } }
        public double ou { get { return Ou; } set { Ou = value; } }
        public double oc5 { get { return Oc5; } set { Oc5 = value; } }
        public double oc4 { get { return Oc4; } set { Oc4 = value; } }
        public double oc3 { get { return Oc3; } set { Oc3 = value; } }
        public double oc2 { get { return Oc2; } set { Oc2 = value; } }
        public double oc1 { get { return Oc1; } set { Oc1 = value; } }
        public double op { get { return Op; } set { Op = value; } }
        public double ot { get { return Ot; } set { Ot = value; } }

        /// <summary>
        /// Sets the mode to OUTLET, starts omtype, oexp and ocoe at 1 and sets obtype to 0.
        /// </summary>
        public Outlet()
        {
            enum_defx = BDEFTYPE.D_VV;
            enum_defy = BDEFTYPE.D_VV;
            enum_defz = BDEFTYPE.D_VV;
            type = BEDMODE.OUTLET;
            omtype = 1;
            obtype = 0;
            oexp = 1;
            ocoe = 1;
        }

        /// <summary>
        /// Same two-stage copy as Inlet.Copy: the shared state comes through
        /// Boundary.Copy(Boundary), then all thirteen outlet fields are copied.
        /// </summary>
        public Outlet Copy()
        {
            Outlet newBD = new Outlet();
            newBD = (Outlet)Copy(newBD);
            newBD.obtype = this.obtype;
            newBD.omtype = this.omtype;
            newBD.om = this.om;
            newBD.ocoe = this.ocoe;
            newBD.oexp = this.oexp;
            newBD.ou = this.ou;
            newBD.oc1 = this.oc1;
            newBD.oc2 = this.oc2;
            newBD.oc3 = this.oc3;
            newBD.oc4 = this.oc4;
            newBD.oc5 = this.oc5;
            newBD.ot = this.ot;
            newBD.op = this.op;
            return newBD;
        }

    }
    /// <summary>
    /// Boundary in WALL mode that adds a thermal type and one numeric value, tt.
    /// </summary>
    public class Wall : Boundary
    {
        public enum THERMALTYPE : int
        {
            T_FIRST = 1,
            T_SECOND = 2
        }

        private THERMALTYPE Thermal;
        private double Tt;

        public THERMALTYPE enum_thermal
        {
            get { return Thermal; }
            set { Thermal = value; }
        }
        /// <summary>
        /// Shifts the enum down by one to give a zero-based index, so T_FIRST reads 0 and T_SECOND
        /// reads 1. The setter adds one back, so 0 and 1 select the two defined members.
        /// </summary>
        public int int_thermal
        {
            get { return (int)Thermal - 1; }
            set { Thermal = (THERMALTYPE)(value + 1); }
        }
        public double tt { get { return Tt; } set { Tt = value; } }

        /// <summary>
        /// Starts with T_FIRST, whose int_thermal index is 0, and sets the mode to WALL.
        /// </summary>
        public Wall()
        {
            enum_defx = BDEFTYPE.D_VV;
            enum_defy = BDEFTYPE.D_VV;
            enum_defz = BDEFTYPE.D_VV;
            enum_thermal = THERMALTYPE.T_FIRST;
            type = BEDMODE.WALL;
        }

        /// <summary>
        /// Copies the private Thermal field directly because this code is inside Wall. The shared
        /// state comes through Boundary.Copy(Boundary) first.
        /// </summary>
        public Wall Copy()
        {
            Wall result = new Wall();
            result = (Wall)Copy(result);
            result.Thermal = this.Thermal;
            result.tt = this.tt;
            return result;
        }
    }

}
