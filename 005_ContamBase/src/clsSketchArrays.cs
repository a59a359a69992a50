using System.Collections.Generic;
using ContamBase.nsControls;
using ContamBase.nsIcons;
using ContamBase.nsLevel;

namespace ContamBase
{
    /// <summary>
    /// The sketchpad of one level as grids [row, col] of icon codes, the way ContamW keeps it:
    /// Sketch (zones, paths, sources, notes), Walls, Ducts and Links (control links) hold the codes,
    /// Paths and Ctrls the numbers of the items, Zones the zone of each cell
    /// (-1 ambient, -2 undefined zone, -3 wall, 0 no zone icon). The SL arrays hold the level below.
    /// </summary>
    public class clsSketchArrays
    {
        public enum sktvals { ROOM = clsIcon.ZONE_ST, ABROOM = clsIcon.ZONE_PH, SKYTEMP = clsIcon.ZONE_AM, NOTE = clsIcon.NOTE }

        // the path symbols in the order of their codes, then the AHS supply, return and simple AHS
        public enum sktpaths
        {
            CSPATH = clsIcon.OPNG, DOOR = clsIcon.DOOR, WINDOW = clsIcon.LG_OPNG, HVAC = clsIcon.LG_DOOR,
            ELEV = clsIcon.FAN_E, LEAK = clsIcon.FAN_W, TESTOPEN = clsIcon.FAN_N, NOTYPE = clsIcon.FAN_S,
            SUPPLY = clsIcon.BOX_S, RETURN = clsIcon.BOX_R, AHS = clsIcon.S_AHS
        }

        // TEE connects to the level above, FCEILING to the level below, FFLOOR to both; CROSS and TERMNJCT likewise for terminals
        public enum sktjunctions
        {
            ELBOW = clsIcon.JCT, TEE = clsIcon.JCT_CA, FCEILING = clsIcon.JCT_CB, FFLOOR = clsIcon.JCT_CAB,
            TERMINAL = clsIcon.IOJ, CROSS = clsIcon.IOJ_CA, TERMNJCT = clsIcon.IOJ_CB
        }

        // flow arrows (also the direction tokens of duct_follow), walls, duct segments by flow direction (N, E, S, W), items
        public enum symparts
        {
            R_ARROW = clsIcon.FLOW_E, L_ARROW = clsIcon.FLOW_W, U_ARROW = clsIcon.FLOW_N, D_ARROW = clsIcon.FLOW_S,
            WALL = clsIcon.WL_EW, D_WALL = clsIcon.WL_NS, FLOOR = clsIcon.WL_ES, CEILING = clsIcon.WL_SW,
            H_DUCT = clsIcon.DCT_NSn, U_DUCT = clsIcon.DCT_EWe, D_U_DUCT = clsIcon.DCT_NSs, V_DUCT = clsIcon.DCT_EWw,
            EXP = clsIcon.PEXP, SRC = clsIcon.CONT_SS, CMASS = clsIcon.WMS_EW, TMASS = clsIcon.WMS_NS, MASS = clsIcon.GEN_MASS, HEAT = clsIcon.HEAT_SRC
        }

        // duct line pieces
        public enum dispvals
        {
            S_H_DUCT = clsIcon.DCT_EW, S_V_DUCT = clsIcon.DCT_NS, S_U_DUCT = clsIcon.DCT_EWk, S_D_U_DUCT = clsIcon.DCT_NSk,
            S_ELBOW = clsIcon.DCT_ES, S_TEE = clsIcon.DCT_SW, S_F = clsIcon.DCT_X
        }

        // actuator arrows, sensors, control nodes (CONTMAX the phantom), super node, link pieces
        public enum ctrltypes
        {
            SENSE_N = clsIcon.CA_N, SENSE_E = clsIcon.CA_E, SENSE_S = clsIcon.CA_S, SENSE_W = clsIcon.CA_W,
            RMS_S_N = clsIcon.CS_N, RMS_S_E = clsIcon.CS_E, RMS_S_S = clsIcon.CS_S, RMS_S_W = clsIcon.CS_W,
            CONTMIN = clsIcon.CTRLN, CONTMAX = clsIcon.CTRLP, OPERATION = clsIcon.CTRLS,
            ACT_N = clsIcon.CL_EW, ACT_E = clsIcon.CL_NS, ACT_S = clsIcon.CL_EWk, ACT_W = clsIcon.CL_NSk
        }

        // Symbols[code]: N, E, S, W are the arms of wall and line pieces
        public enum symbits { N = 0x1, E = 0x2, S = 0x4, W = 0x8, Wall = 0x10, Room = 0x20, Path = 0x40, Source = 0x80, Line = 0x100, Duct = 0x200, Junct = 0x400, Ctrl = 0x800 }

        private class Layer
        {
            public ILevel lev;
            public byte[,] skt, wic, wal, dct, lnk;
            public int[,] pth, ctl, zon;
        }

        private static readonly int[] dr = { -1, 0, 1, 0 }, dc = { 0, 1, 0, -1 };
        private static readonly int[] symbols = symbols_init();
        private readonly clsProject prj;
        private Layer cur, sub;
        public readonly bool UseSubLevel;
        public bool doSumAvg;
        public byte[,] SBcolors;

        public clsSketchArrays(clsProject project, short w, short h, bool useSub)
        {
            prj = project;
            UseSubLevel = useSub;
            cur = layer_new(w, h);
            sub = layer_new(w, h);
        }

        public ILevel CurrentLevel { get; private set; }
        public int[] Symbols { get { return symbols; } }
        public byte[,] Sketch { get { return cur.skt; } }
        public byte[,] Walls { get { return cur.wal; } }
        public byte[,] Ducts { get { return cur.dct; } }
        public byte[,] Links { get { return cur.lnk; } }
        public int[,] Paths { get { return cur.pth; } }
        public int[,] Ctrls { get { return cur.ctl; } }
        public int[,] Zones { get { return cur.zon; } }
        public byte[,] SLWalls { get { return sub.wal; } }
        public byte[,] SLDucts { get { return sub.dct; } }
        public int[,] SLPaths { get { return sub.pth; } }
        public int[,] SLZones { get { return sub.zon; } }

        private static int[] symbols_init()
        {
            int[] s = new int[256];
            int[] wallArms = { 10, 5, 0, 6, 12, 9, 3, 7, 14, 13, 11, 15 };      // WL_EW .. WL_NESW
            int[] lineArms = { 10, 5, 15, 15, 6, 12, 9, 3, 15, 10, 5 };       // DCT_EW .. DCT_NSg, CL_EW .. CL_X
            for (int i = 0; i < 12; i++)
                if (wallArms[i] != 0) s[clsIcon.WL_EW + i] = (int)symbits.Wall | wallArms[i];
            s[clsIcon.ZONE_ST] = s[clsIcon.ZONE_PH] = s[clsIcon.ZONE_AM] = (int)symbits.Room;
            foreach (byte p in new byte[] { clsIcon.OPNG, clsIcon.DOOR, clsIcon.LG_OPNG, clsIcon.LG_DOOR, clsIcon.FAN_E, clsIcon.FAN_W,
                clsIcon.FAN_N, clsIcon.FAN_S, clsIcon.BOX_S, clsIcon.BOX_R, clsIcon.S_AHS })
                s[p] = (int)symbits.Path;
            s[clsIcon.CONT_SS] = s[clsIcon.CONT_RX] = (int)symbits.Source;
            for (int i = 0; i < 11; i++)
            {
                s[clsIcon.DCT_EW + i] = (int)symbits.Line | lineArms[i];
                if (i < 9) s[clsIcon.CL_EW + i] = (int)(symbits.Line | symbits.Ctrl) | lineArms[i];
            }
            for (int i = 0; i < 4; i++)
            {
                s[clsIcon.DCT_NSn + i] = (int)(symbits.Duct | symbits.Line) | (i % 2 == 0 ? 5 : 10);
                s[clsIcon.CA_N + i] = (int)(symbits.Line | symbits.Ctrl) | 1 << (i + 2) % 4;    // arrow: the line comes from behind
            }
            for (int i = clsIcon.JCT; i <= clsIcon.IOJ_CB; i++) s[i] = (int)symbits.Junct;
            for (int i = clsIcon.CS_N; i <= clsIcon.CTRLI; i++) s[i] = (int)symbits.Ctrl;
            return s;
        }

        private static Layer layer_new(int w, int h)
        {
            // one row and column spare: the checks look one cell past the last icon
            return new Layer
            {
                skt = new byte[h + 1, w + 1], wic = new byte[h + 1, w + 1], wal = new byte[h + 1, w + 1],
                dct = new byte[h + 1, w + 1], lnk = new byte[h + 1, w + 1],
                pth = new int[h + 1, w + 1], ctl = new int[h + 1, w + 1], zon = new int[h + 1, w + 1]
            };
        }

        // the grid an icon lives in: 0 walls, 1 sketch, 2 ducts, 3 links
        private static int kind(int code)
        {
            int s = symbols[code];
            if ((s & (int)symbits.Wall) != 0) return 0;
            if ((s & (int)symbits.Ctrl) != 0) return 3;
            return (s & (int)(symbits.Line | symbits.Duct | symbits.Junct)) != 0 ? 2 : 1;
        }

        private static byte[,] grid(Layer L, int k)
        {
            return k == 0 ? L.wic : k == 1 ? L.skt : k == 2 ? L.dct : L.lnk;
        }

        private static bool inside(byte[,] g, int row, int col)
        {
            return row >= 0 && col >= 0 && row < g.GetLength(0) && col < g.GetLength(1);
        }

        private static void layer_read(Layer L, ILevel lev)
        {
            L.lev = lev;
            foreach (System.Array a in new System.Array[] { L.skt, L.wic, L.wal, L.dct, L.lnk, L.pth, L.ctl, L.zon })
                System.Array.Clear(a, 0, a.Length);
            if (lev == null) return;
            foreach (clsIcon icn in lev.Icons)
            {
                int k = kind(icn.icon);
                byte[,] g = grid(L, k);
                if (!inside(g, icn.row, icn.col) || g[icn.row, icn.col] != 0) continue;
                g[icn.row, icn.col] = icn.icon;
                if (k == 3) L.ctl[icn.row, icn.col] = icn.number;
                else if (k != 0 && L.pth[icn.row, icn.col] == 0) L.pth[icn.row, icn.col] = icn.number;
            }
            System.Array.Copy(L.wic, L.wal, L.wic.Length);
        }

        // Draws the straight pieces out of every arm of the pieces in a grid, up to the next icon.
        private static void lines_draw(byte[,] g, byte ew, byte ns)
        {
            byte[,] src = (byte[,])g.Clone();
            for (int row = 0; row < g.GetLength(0); row++)
                for (int col = 0; col < g.GetLength(1); col++)
                    for (int d = 0; d < 4; d++)
                        if (src[row, col] != 0 && (symbols[src[row, col]] & (1 << d)) != 0)
                            for (int r = row + dr[d], c = col + dc[d]; inside(g, r, c) && g[r, c] == 0; r += dr[d], c += dc[d])
                                g[r, c] = d % 2 == 0 ? ns : ew;
        }

        private static void walls_draw(Layer L, bool ShowAll)
        {
            System.Array.Copy(L.wic, L.wal, L.wic.Length);
            lines_draw(L.wal, clsIcon.WL_EW, clsIcon.WL_NS);
            if (ShowAll) return;
            // a path on a wall shows its flow arrow instead: up/down on an E-W wall, left/right on a N-S wall
            for (int row = 0; row < L.wal.GetLength(0); row++)
                for (int col = 0; col < L.wal.GetLength(1); col++)
                    if ((symbols[L.skt[row, col]] & (int)symbits.Path) != 0)
                    {
                        if (L.wal[row, col] == clsIcon.WL_EW) L.wal[row, col] = (byte)symparts.U_ARROW;
                        else if (L.wal[row, col] == clsIcon.WL_NS) L.wal[row, col] = (byte)symparts.L_ARROW;
                    }
        }

        // Scan-line flood fill of the cells of value zon[row, col] connected to it.
        private static void zone_fill(int[,] zon, int row, int col, int v)
        {
            int old = zon[row, col], last = zon.GetLength(1) - 1;
            if (old == v) return;
            var stack = new Stack<clsScanSeg>();
            System.Action<int, int> span = (y, x) =>
            {
                int xl = x, xr = x;
                while (xl > 0 && zon[y, xl - 1] == old) xl--;
                while (xr < last && zon[y, xr + 1] == old) xr++;
                for (int i = xl; i <= xr; i++) zon[y, i] = v;
                stack.Push(new clsScanSeg { y = y, xl = xl, xr = xr, dy = -1 });
                stack.Push(new clsScanSeg { y = y, xl = xl, xr = xr, dy = 1 });
            };
            span(row, col);
            while (stack.Count > 0)
            {
                clsScanSeg s = stack.Pop();
                int y = s.y + s.dy;
                if (y < 0 || y >= zon.GetLength(0)) continue;
                for (int x = s.xl; x <= s.xr; x++)
                    if (zon[y, x] == old) span(y, x);
            }
        }

        private static bool zones_fill(Layer L, bool Plot)
        {
            int[,] zon = L.zon;
            int rows = zon.GetLength(0), cols = zon.GetLength(1);
            bool out_flag = false;
            for (int row = 0; row < rows; row++)
                for (int col = 0; col < cols; col++)
                    zon[row, col] = L.wal[row, col] != 0 ? -3 : 0;
            for (int row = 0; row < rows; row++)
                for (int col = 0; col < cols; col++)
                    if ((row == 0 || col == 0 || row == rows - 1 || col == cols - 1) && zon[row, col] == 0)
                        zone_fill(zon, row, col, -1);
            for (int row = 0; row < rows; row++)
                for (int col = 0; col < cols; col++)
                {
                    if ((symbols[L.skt[row, col]] & (int)symbits.Room) == 0) continue;
                    int v = L.pth[row, col] > 0 || L.pth[row, col] == -1 ? L.pth[row, col] : -2;
                    if (zon[row, col] == 0)
                        zone_fill(zon, row, col, v);
                    else if (zon[row, col] != v)
                    {
                        out_flag = true;
                        if (Plot)
                            clsProject.MessagePasser.RaiseError(1, string.Format("Zone icon at row {0}, column {1} of level {2} is on a wall or in a zone already defined.",
                                row, col, L.lev == null ? "" : L.lev.Name));
                    }
                }
            return out_flag;
        }

        private void ducts_draw(Layer L)
        {
            lines_draw(L.dct, clsIcon.DCT_EW, clsIcon.DCT_NS);
            // number the pieces of each segment with the segment's duct number
            for (int row = 0; row < L.dct.GetLength(0); row++)
                for (int col = 0; col < L.dct.GetLength(1); col++)
                    if ((symbols[L.dct[row, col]] & (int)symbits.Duct) != 0 && L.pth[row, col] > 0)
                    {
                        bool ns = (symbols[L.dct[row, col]] & (int)symbits.N) != 0;
                        duct_follow((int)(ns ? symparts.U_ARROW : symparts.R_ARROW), L.dct, L.pth, row, col, L.pth[row, col]);
                        duct_follow((int)(ns ? symparts.D_ARROW : symparts.L_ARROW), L.dct, L.pth, row, col, L.pth[row, col]);
                    }
        }

        /// <summary>
        /// Follows a duct (or control link) from the piece at row, col upstream of an arrow pointing dir
        /// (U_ARROW, D_ARROW, L_ARROW or R_ARROW), marking the unnumbered pieces passed with nr.
        /// </summary>
        /// <returns>The number at the end of the line: the junction (or control node), 0 if none.</returns>
        public int duct_follow(int dir, byte[,] icons, int[,] numbers, int row, int col, int nr)
        {
            int d = dir == (int)symparts.U_ARROW ? 2 : dir == (int)symparts.D_ARROW ? 0 : dir == (int)symparts.R_ARROW ? 3 : 1;
            for (int steps = icons.Length; steps > 0; steps--)
            {
                row += dr[d];
                col += dc[d];
                if (!inside(icons, row, col)) return 0;
                int s = symbols[icons[row, col]];
                if ((s & (int)symbits.Line) == 0) return numbers[row, col];
                if (numbers[row, col] == 0) numbers[row, col] = nr;
                if ((s & (1 << d)) == 0)
                {
                    int arms = s & 0xF & ~(1 << ((d + 2) % 4));
                    if (arms == 0 || (s & (1 << ((d + 2) % 4))) == 0) return 0;
                    for (d = 0; (arms & (1 << d)) == 0; d++) ;
                }
            }
            return 0;
        }

        private IconList<baseControl> ctrl_list()
        {
            return prj.SEdef == clsProject.enumSEdef.Node ? prj.CtrlList : prj.CurrentSubNodeList;
        }

        /// <summary>
        /// Makes control k an input of control ptr: input 1 for dir 0 (link from above or below), input 2 for dir 1;
        /// a sum or average node takes it into its list when doSumAvg.
        /// </summary>
        /// <returns>true if the input is already taken by another control or a control is missing.</returns>
        public bool act_ctrl(int ptr, int k, int dir)
        {
            IconList<baseControl> list = ctrl_list();
            baseControl target = list[ptr], input = list[k];
            if (target == null || input == null) return true;
            if (target.inreq >= 3)
            {
                List<baseControl> nodes = ((ct_sumavg)target).Nodes;
                if (doSumAvg && !nodes.Contains(input)) nodes.Add(input);
                return false;
            }
            if (dir == 0)
            {
                if (target.cInputNode1 != null && target.cInputNode1 != input) return true;
                target.cInputNode1 = input;
            }
            else
            {
                if (target.cInputNode2 != null && target.cInputNode2 != input) return true;
                target.cInputNode2 = input;
            }
            return false;
        }

        public void icons_read(ILevel plc, bool AllLevels)
        {
            layer_read(cur, plc);
            if (!AllLevels) return;
            layer_read(sub, plc == null ? null : plc.LevelBelow);
            walls_draw(sub, true);
        }

        public void walls_set(bool ShowAll)
        {
            walls_draw(cur, ShowAll);
        }

        /// <summary>
        /// Fills Zones (and SLZones when AllLevels) from the walls; Plot: report the faults.
        /// </summary>
        /// <returns>true if a zone icon lies on a wall or in a zone that another icon defines.</returns>
        public bool zones_set(bool AllLevels, bool Plot)
        {
            bool out_flag = zones_fill(cur, Plot);
            if (AllLevels && sub.lev != null) out_flag |= zones_fill(sub, Plot);
            return out_flag;
        }

        public void ducts_set(bool AllLevels)
        {
            ducts_draw(cur);
            if (AllLevels) ducts_draw(sub);
        }

        // Draws the control links of the current level (links have no sub-level copies) and numbers them from the
        // control each actuator arrow comes from; with doSumAvg (the building check has cleared the links) it also
        // hooks each control up again to what its arrow points at.
        public void links_set(bool AllLevels)
        {
            lines_draw(cur.lnk, clsIcon.CL_EW, clsIcon.CL_NS);
            for (int row = 0; row < cur.lnk.GetLength(0); row++)
                for (int col = 0; col < cur.lnk.GetLength(1); col++)
                {
                    int a = cur.lnk[row, col] - clsIcon.CA_N;
                    if (a < 0 || a > 3) continue;
                    int dir = (int)(a == 0 ? symparts.U_ARROW : a == 1 ? symparts.R_ARROW : a == 2 ? symparts.D_ARROW : symparts.L_ARROW);
                    int k = cur.ctl[row, col] > 0 ? cur.ctl[row, col] : duct_follow(dir, cur.lnk, cur.ctl, row, col, 0);
                    cur.ctl[row, col] = k;
                    duct_follow(dir, cur.lnk, cur.ctl, row, col, k);
                    if (doSumAvg && k > 0)
                        link_target(row + dr[a], col + dc[a], k, a % 2);
                }
        }

        private void link_target(int row, int col, int k, int dir)
        {
            if (!inside(cur.lnk, row, col)) return;
            int nr = cur.pth[row, col], skt = symbols[cur.skt[row, col]], dct = symbols[cur.dct[row, col]];
            baseControl ctrl = ctrl_list()[k];
            if (symbols[cur.lnk[row, col]] == (int)symbits.Ctrl)
                act_ctrl(cur.ctl[row, col], k, dir);
            else if (nr <= 0 || prj.SEdef != clsProject.enumSEdef.Node)
                return;
            else if ((dct & (int)symbits.Junct) != 0)
                prj.JctList[nr].ctrl = ctrl;
            else if ((dct & (int)symbits.Duct) != 0)
                prj.DuctList[nr].ctrl = ctrl;
            else if (cur.skt[row, col] == clsIcon.ZONE_ST)
                prj.ZoneList[nr].ctrl = ctrl;
            else if ((skt & (int)symbits.Path) != 0 && cur.skt[row, col] != clsIcon.S_AHS)
                prj.PathList[nr].ctrl = ctrl;
        }

        /// <summary>
        /// Reads the icons of a level into the arrays and draws walls, zones, ducts and links.
        /// AllLevels: also the copies of the level below.
        /// </summary>
        public void sketch_read(ILevel lev, bool AllLevels)
        {
            CurrentLevel = lev;
            icons_read(lev, AllLevels);
            walls_set(true);
            zones_set(AllLevels, false);
            ducts_set(AllLevels);
            links_set(AllLevels);
        }

        /// <summary>
        /// Stores the arrays back into the icons of the current level: icons keep their order,
        /// take the code and number now in their cell, go if the cell is empty; new items become new icons.
        /// Drawn pieces (straight walls, ducts, links) and the numbers of line pieces are not stored.
        /// </summary>
        public void sketch_save()
        {
            if (CurrentLevel == null) return;
            bool[,,] used = new bool[4, cur.skt.GetLength(0), cur.skt.GetLength(1)];
            List<clsIcon> icons = CurrentLevel.Icons;
            for (int i = 0; i < icons.Count; i++)
            {
                clsIcon icn = icons[i];
                int k = kind(icn.icon);
                byte[,] g = grid(cur, k);
                if (!inside(g, icn.row, icn.col) || used[k, icn.row, icn.col]) continue;
                used[k, icn.row, icn.col] = true;
                byte code = g[icn.row, icn.col];
                if (code == 0)
                {
                    icons.RemoveAt(i--);
                    continue;
                }
                if (k != 0 && (symbols[icn.icon] & (int)(symbits.Line | symbits.Duct)) != (int)symbits.Line)
                    icn.number = k == 3 ? cur.ctl[icn.row, icn.col] : cur.pth[icn.row, icn.col];
                icn.icon = code;
            }
            for (int k = 0; k < 4; k++)
            {
                byte[,] g = grid(cur, k);
                for (short row = 0; row < g.GetLength(0); row++)
                    for (short col = 0; col < g.GetLength(1); col++)
                    {
                        byte code = g[row, col];
                        if (code == 0 || used[k, row, col] || code == clsIcon.DCT_EW || code == clsIcon.DCT_NS || code == clsIcon.CL_EW || code == clsIcon.CL_NS)
                            continue;
                        int nr = k == 0 ? 0 : k == 3 ? cur.ctl[row, col] : (symbols[code] & (int)(symbits.Line | symbits.Duct)) == (int)symbits.Line ? 0 : cur.pth[row, col];
                        icons.Add(new clsIcon(code, nr, row, col));
                    }
            }
        }

        /// <summary>
        /// Empties the arrays; Save: first store them into the current level.
        /// </summary>
        public void sketch_clear(bool Save)
        {
            if (Save) sketch_save();
            CurrentLevel = null;
            layer_read(cur, null);
            layer_read(sub, null);
        }

        /// <summary>
        /// Stores the current level and shows lev, with the level below in the SL arrays whatever UseSubLevel
        /// (which only says whether the sketch shows it): the building check needs its zones.
        /// </summary>
        public void level_set(ILevel lev)
        {
            sketch_save();
            sketch_read(lev, true);
        }

        public void SetLevelByNumber(int nr)
        {
            level_set(prj.levels.GetLevelByNumber(nr));
        }

        /// <returns>false at the top level.</returns>
        public bool LevelUp()
        {
            if (CurrentLevel == null || CurrentLevel.LevelAbove == null) return false;
            level_set(CurrentLevel.LevelAbove);
            return true;
        }
    }
}
