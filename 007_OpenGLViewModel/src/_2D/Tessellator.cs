using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using OpenTK;
using OpenTK.Graphics.OpenGL;

[assembly: InternalsVisibleTo("ContamTools.Tests")]

namespace OpenGLViewModel._2D
{
    /// <summary>
    /// Splits a polygon with holes into a triangle list by ear clipping. Each hole is first joined to the
    /// outer ring by a bridge to an outer vertex it can see, so that a single ring is clipped. Contours that
    /// touch each other can leave no ear: those are filled slab by slab instead.
    /// </summary>
    public class Tessellator
    {
        private class Node
        {
            public int Index;
            public Vector2 P;
            public Node Prev;
            public Node Next;
        }

        private ObservableCollection<Vector2> Points;

        /// <summary>
        /// Fills FinalPoints (InitialPoints, then the points of the extra contours) and Commands.
        /// </summary>
        /// <returns>true on failure: the outer contour encloses no area</returns>
        public bool TessilatePolygon(TessellatedPolygon2D Polygon)
        {
            DrawingCommand2D triangles = new DrawingCommand2D(BeginMode.Triangles);
            Polygon.FinalPoints = new ObservableCollection<Vector2>(Polygon.InitialPoints);
            Polygon.Commands = new List<DrawingCommand2D> { triangles };
            return Tessellate(Polygon.FinalPoints, Polygon.ExtraContrours, triangles.Indices);
        }

        // Triangles (as indices into Points) of the outer contour in Points less the holes, whose points it appends
        internal bool Tessellate(ObservableCollection<Vector2> Points, List<List<Vector2>> Holes, List<int> Triangles)
        {
            this.Points = Points;
            int outerCount = Points.Count;
            Node outer = MakeRing(0, outerCount, true);
            if (outer == null)
            {
                return true;
            }

            List<Node> holes = new List<Node>();
            foreach (List<Vector2> contour in Holes)
            {
                int start = Points.Count;
                foreach (Vector2 point in contour)
                {
                    Points.Add(point);
                }
                Node hole = MakeRing(start, contour.Count, false);
                if (hole != null)
                {
                    holes.Add(RightMost(hole));
                }
            }
            // Bridge the holes from right to left, so that no hole still to come crosses a bridge
            bool bridged = true;
            foreach (Node hole in holes.OrderByDescending(h => h.P.X))
            {
                Node bridge = FindBridge(hole, outer);
                if (bridge == null)
                {
                    bridged = false;
                    break;
                }
                Split(bridge, hole);
                outer = Filter(bridge);
            }

            if (!bridged || !ClipEars(outer, Triangles))
            {
                // Contours that touch each other (holes sharing a wall) can leave no ear: fill by slabs instead
                Triangles.Clear();
                FillSlabs(new[] { outerCount }.Concat(Holes.Select(h => h.Count)), Triangles);
            }
            return false;
        }

        // Twice the signed area of the triangle a, b, c: positive when a, b, c turn left
        private static double Area(Node a, Node b, Node c)
        {
            return ((double)b.P.X - a.P.X) * ((double)c.P.Y - a.P.Y) - ((double)b.P.Y - a.P.Y) * ((double)c.P.X - a.P.X);
        }

        // Ring of Points[start .. start+count-1] turning left (outer) or right (hole), without repeated or collinear points
        private Node MakeRing(int start, int count, bool TurnLeft)
        {
            List<int> indices = Enumerable.Range(start, count).ToList();
            double area = 0;
            for (int i = 0, j = count - 1; i < count; j = i++)
            {
                area += (double)Points[indices[j]].X * Points[indices[i]].Y - (double)Points[indices[i]].X * Points[indices[j]].Y;
            }
            if ((area > 0) != TurnLeft)
            {
                indices.Reverse();
            }
            Node first = null, last = null;
            foreach (int index in indices)
            {
                Node node = new Node { Index = index, P = Points[index], Prev = last };
                if (last == null)
                {
                    first = node;
                }
                else
                {
                    last.Next = node;
                }
                last = node;
            }
            if (first == null)
            {
                return null;
            }
            last.Next = first;
            first.Prev = last;
            return Filter(first);
        }

        // Removes repeated and collinear points; null when fewer than three points are left
        private static Node Filter(Node start)
        {
            Node p = start, end = start;
            bool again;
            do
            {
                again = false;
                if (p.P == p.Next.P || Area(p.Prev, p, p.Next) == 0)
                {
                    p.Prev.Next = p.Next;
                    p.Next.Prev = p.Prev;
                    p = end = p.Prev;
                    if (p.Next.Next == p)
                    {
                        return null;
                    }
                    again = true;
                }
                else
                {
                    p = p.Next;
                }
            } while (again || p != end);
            return end;
        }

        private static Node RightMost(Node start)
        {
            Node p = start, best = start;
            do
            {
                if (p.P.X > best.P.X || (p.P.X == best.P.X && p.P.Y < best.P.Y))
                {
                    best = p;
                }
                p = p.Next;
            } while (p != start);
            return best;
        }

        // Outer vertex that the hole's rightmost vertex sees: cast a ray to the right, take the nearest edge it
        // crosses, then the reflex vertex nearest to the ray inside the triangle it spans, if any.
        private static Node FindBridge(Node hole, Node outer)
        {
            Vector2 h = hole.P;
            double qx = double.PositiveInfinity;
            Node m = null, p = outer;
            do
            {
                Vector2 a = p.P, b = p.Next.P;
                if (a.Y <= h.Y && h.Y <= b.Y && a.Y != b.Y)
                {
                    double x = a.X + ((double)h.Y - a.Y) * ((double)b.X - a.X) / ((double)b.Y - a.Y);
                    if (x >= h.X && x < qx)
                    {
                        qx = x;
                        m = a.X > b.X ? p : p.Next;
                        if (x == h.X)
                        {
                            return m;
                        }
                    }
                }
                p = p.Next;
            } while (p != outer);
            if (m == null)
            {
                return null;
            }

            Node ray = new Node { P = new Vector2((float)qx, h.Y) };
            Node stop = m;
            float mx = m.P.X;
            double tanMin = double.PositiveInfinity;
            p = m;
            do
            {
                if (h.X <= p.P.X && p.P.X <= mx && h.X != p.P.X && InTriangle(hole, ray, stop, p, true))
                {
                    double tan = Math.Abs((double)h.Y - p.P.Y) / ((double)p.P.X - h.X);
                    if (LocallyInside(p, hole) && (tan < tanMin || (tan == tanMin && p.P.X < m.P.X)))
                    {
                        m = p;
                        tanMin = tan;
                    }
                }
                p = p.Next;
            } while (p != stop);
            return m;
        }

        // Whether the diagonal from a to b starts inside the polygon at a
        private static bool LocallyInside(Node a, Node b)
        {
            return Area(a.Prev, a, a.Next) > 0
                ? Area(a, b, a.Next) <= 0 && Area(a, a.Prev, b) <= 0
                : Area(a, b, a.Prev) > 0 || Area(a, a.Next, b) > 0;
        }

        // Whether p lies in the triangle a, b, c (either turn), on its edges too when Inclusive
        private static bool InTriangle(Node a, Node b, Node c, Node p, bool Inclusive)
        {
            double d1 = Area(a, b, p), d2 = Area(b, c, p), d3 = Area(c, a, p);
            if (Inclusive)
            {
                return !((d1 < 0 || d2 < 0 || d3 < 0) && (d1 > 0 || d2 > 0 || d3 > 0));
            }
            return (d1 > 0 && d2 > 0 && d3 > 0) || (d1 < 0 && d2 < 0 && d3 < 0);
        }

        // Joins the hole into the ring through the bridge and back: bridge, hole ... hole copy, bridge copy
        private static void Split(Node bridge, Node hole)
        {
            Node bridge2 = new Node { Index = bridge.Index, P = bridge.P };
            Node hole2 = new Node { Index = hole.Index, P = hole.P };
            Node bridgeNext = bridge.Next, holePrev = hole.Prev;
            bridge.Next = hole;
            hole.Prev = bridge;
            bridge2.Next = bridgeNext;
            bridgeNext.Prev = bridge2;
            hole2.Next = bridge2;
            bridge2.Prev = hole2;
            holePrev.Next = hole2;
            hole2.Prev = holePrev;
        }

        // No reflex point in or on the ear, or when Relaxed, strictly inside it
        private static bool IsEar(Node ear, bool Relaxed)
        {
            Node a = ear.Prev, c = ear.Next;
            if (Area(a, ear, c) <= 0)
            {
                return false;
            }
            for (Node p = c.Next; p != a; p = p.Next)
            {
                if (p.P != a.P && Area(p.Prev, p, p.Next) <= 0 && InTriangle(a, ear, c, p, !Relaxed))
                {
                    return false;
                }
            }
            return true;
        }

        // false when a whole turn of the ring finds no ear, even a relaxed one
        private static bool ClipEars(Node ear, List<int> Triangles)
        {
            bool relaxed = false;
            Node stop = ear;
            while (ear != null && ear.Prev != ear.Next)
            {
                if (IsEar(ear, relaxed))
                {
                    Triangles.Add(ear.Prev.Index);
                    Triangles.Add(ear.Index);
                    Triangles.Add(ear.Next.Index);
                    ear.Prev.Next = ear.Next;
                    ear.Next.Prev = ear.Prev;
                    ear = stop = Filter(ear.Next);
                    relaxed = false;
                    continue;
                }
                ear = ear.Next;
                if (ear == stop)
                {
                    if (relaxed)
                    {
                        return false;
                    }
                    ear = stop = Filter(ear);
                    relaxed = true;
                }
            }
            return true;
        }

        // Even-odd fill of all the contours: between each two successive vertex heights, the edges crossing
        // the slab are paired from left to right and each pair spans a trapezoid of two triangles.
        private void FillSlabs(IEnumerable<int> ContourSizes, List<int> Triangles)
        {
            List<Vector2[]> edges = new List<Vector2[]>();
            int start = 0;
            foreach (int count in ContourSizes)
            {
                for (int i = 0; i < count; i++)
                {
                    Vector2 a = Points[start + i], b = Points[start + (i + 1) % count];
                    if (a.Y != b.Y)
                    {
                        edges.Add(a.Y < b.Y ? new[] { a, b } : new[] { b, a });
                    }
                }
                start += count;
            }
            Dictionary<Vector2, int> indices = new Dictionary<Vector2, int>();
            for (int i = Points.Count - 1; i >= 0; i--)
            {
                indices[Points[i]] = i;
            }
            List<float> heights = Points.Select(p => p.Y).Distinct().OrderBy(y => y).ToList();
            for (int k = 0; k + 1 < heights.Count; k++)
            {
                float y0 = heights[k], y1 = heights[k + 1];
                List<Vector2[]> crossing = edges.Where(e => e[0].Y <= y0 && e[1].Y >= y1).OrderBy(e => XAt(e, (y0 + y1) / 2)).ToList();
                for (int i = 0; i + 1 < crossing.Count; i += 2)
                {
                    int[] corners = new[] {
                        new Vector2(XAt(crossing[i], y0), y0), new Vector2(XAt(crossing[i + 1], y0), y0),
                        new Vector2(XAt(crossing[i + 1], y1), y1), new Vector2(XAt(crossing[i], y1), y1) }
                        .Select(p => PointIndex(indices, p)).ToArray();
                    Triangles.AddRange(new[] { corners[0], corners[1], corners[2], corners[0], corners[2], corners[3] });
                }
            }
        }

        private static float XAt(Vector2[] Edge, float y)
        {
            return (float)(Edge[0].X + ((double)y - Edge[0].Y) * ((double)Edge[1].X - Edge[0].X) / ((double)Edge[1].Y - Edge[0].Y));
        }

        // Index of the point in FinalPoints, added when new (as GLU's combine callback adds vertices)
        private int PointIndex(Dictionary<Vector2, int> Indices, Vector2 Point)
        {
            int index;
            if (!Indices.TryGetValue(Point, out index))
            {
                index = Indices[Point] = Points.Count;
                Points.Add(Point);
            }
            return index;
        }
    }
}
