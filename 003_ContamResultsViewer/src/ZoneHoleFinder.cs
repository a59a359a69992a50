using System;
using System.Collections.Generic;
using System.Linq;
using ContamBase;
using ContamBase.nsIcons;
using ContamBase.nsLevel;
using OpenTK;

namespace Contam_Results_Viewer
{
    /// <summary>
    /// Finds the parts of a level that lie inside a zone without belonging to it (a room or a court inside a room),
    /// so that the enclosing zone is drawn around them. Works on the level's walls in the project's sketch arrays,
    /// which the caller has set to this level.
    /// </summary>
    public class ZoneHoleFinder
    {
        public class Hole
        {
            public int ZoneNumber;
            public List<Vector2> Points;    //the walls around the hole, in the same drawing units as the zone outlines
        }

        private int CellMultiplier;
        private int MaxCol;
        private int MaxRow;
        private clsProject project;
        private ILevel Level;

        //steps east, south, west, north
        private static readonly int[] dRow = { 0, 1, 0, -1 };
        private static readonly int[] dCol = { 1, 0, -1, 0 };
        //turns tried when following an outline: straight on, left, right
        private static readonly int[] Turns = { 0, 3, 1 };

        public ZoneHoleFinder(int CellMultiplier, int MaxCol, int MaxRow, clsProject Project, ILevel Level)
        {
            this.CellMultiplier = CellMultiplier;
            this.MaxCol = MaxCol;
            this.MaxRow = MaxRow;
            this.project = Project;
            this.Level = Level;
        }

        /// <summary>
        /// Finds the holes of every zone on the level.
        /// </summary>
        /// <returns>true on error: a zone not closed by walls, or walls around a hole that can't be followed</returns>
        public bool FindZoneHolesOnThisLevel(out List<Hole> Holes)
        {
            Holes = new List<Hole>();
            var Walls = project.SketchArrays.Walls;
            int lastRow = Math.Min(MaxRow + 1, Walls.GetUpperBound(0));    //no walls past MaxRow, MaxCol
            int lastCol = Math.Min(MaxCol + 1, Walls.GetUpperBound(1));

            foreach (clsIcon icon in Level.Icons)
            {
                if ((icon.icon != clsIcon.ZONE_ST && icon.icon != clsIcon.ZONE_PH) || icon.number <= 0)
                {
                    continue;
                }

                //the zone's cells: everything reached from its icon without crossing a wall
                bool[,] inZone = new bool[lastRow + 1, lastCol + 1];
                int top = lastRow, bottom = 0, left = lastCol, right = 0;
                Stack<(int r, int c)> toDo = new Stack<(int r, int c)>();
                toDo.Push((icon.row, icon.col));
                while (toDo.Count > 0)
                {
                    var (r, c) = toDo.Pop();
                    if (r <= lastRow && c <= lastCol && (inZone[r, c] || Walls[r, c] != 0))
                    {
                        continue;
                    }
                    if (r <= 0 || c <= 0 || r >= lastRow || c >= lastCol)
                    {
                        return true;    //the zone runs off the sketch
                    }
                    inZone[r, c] = true;
                    top = Math.Min(top, r); bottom = Math.Max(bottom, r);
                    left = Math.Min(left, c); right = Math.Max(right, c);
                    for (int d = 0; d < 4; d++)
                    {
                        toDo.Push((r + dRow[d], c + dCol[d]));
                    }
                }

                //every group of other cells (joined also corner to corner) within the zone's extent that doesn't reach past it is a hole
                bool[,] seen = new bool[lastRow + 1, lastCol + 1];
                for (int row = top; row <= bottom; row++)
                {
                    for (int col = left; col <= right; col++)
                    {
                        if (inZone[row, col] || seen[row, col])
                        {
                            continue;
                        }
                        List<(int r, int c)> cells = new List<(int r, int c)>();
                        bool outside = false;
                        toDo.Push((row, col));
                        while (toDo.Count > 0)
                        {
                            var (r, c) = toDo.Pop();
                            if (r < top || r > bottom || c < left || c > right)
                            {
                                outside = true;
                                continue;
                            }
                            if (inZone[r, c] || seen[r, c])
                            {
                                continue;
                            }
                            seen[r, c] = true;
                            cells.Add((r, c));
                            for (int dr = -1; dr <= 1; dr++)
                            {
                                for (int dc = -1; dc <= 1; dc++)
                                {
                                    toDo.Push((r + dr, c + dc));
                                }
                            }
                        }
                        if (outside)
                        {
                            continue;
                        }

                        //the hole's outline: its cells that touch the zone, followed around from the top left corner
                        HashSet<(int r, int c)> outline = new HashSet<(int r, int c)>(cells.Where(p =>
                            inZone[p.r - 1, p.c - 1] || inZone[p.r - 1, p.c] || inZone[p.r - 1, p.c + 1] || inZone[p.r, p.c - 1] ||
                            inZone[p.r, p.c + 1] || inZone[p.r + 1, p.c - 1] || inZone[p.r + 1, p.c] || inZone[p.r + 1, p.c + 1]));
                        var start = outline.OrderBy(p => p.r).ThenBy(p => p.c).First();
                        var at = start;
                        int dir = outline.Contains((start.r, start.c + 1)) ? 0 : 1;
                        Hole hole = new Hole { ZoneNumber = icon.number, Points = new List<Vector2>() };
                        do
                        {
                            hole.Points.Add(new Vector2(at.c * CellMultiplier, at.r * CellMultiplier));
                            int turn = Array.FindIndex(Turns, t => outline.Contains((at.r + dRow[(dir + t) % 4], at.c + dCol[(dir + t) % 4])));
                            if (turn < 0 || hole.Points.Count > outline.Count)
                            {
                                return true;    //a wall that ends inside the zone
                            }
                            dir = (dir + Turns[turn]) % 4;
                            at = (at.r + dRow[dir], at.c + dCol[dir]);
                        } while (at != start);
                        Holes.Add(hole);
                    }
                }
            }
            return false;
        }
    }
}
