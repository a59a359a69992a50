/*
 * Checks that Tessellator covers an outer contour minus its holes with triangles that do not
 * overlap. It does so by sampling a grid of points and counting the triangles that strictly
 * contain each point. Tessellate returns false on success and true for an outer contour with no
 * area. It may add points, but the outer points must stay first and in order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using OpenGLViewModel._2D;
using OpenTK;
using Xunit;

namespace ContamTools.Tests
{
	public class TessellatorTests
	{
		static List<Vector2> Rect(float x0, float y0, float x1, float y1)
		{
			return new List<Vector2> { new Vector2(x0, y0), new Vector2(x1, y0), new Vector2(x1, y1), new Vector2(x0, y1) };
		}

		/// <summary>
		/// The test is strict and reads only corners 0 and 2, so it fits rectangles built by Rect;
		/// points on a wall count as outside.
		/// </summary>
		static bool In(List<Vector2> r, double x, double y)
		{
			return x > r[0].X && x < r[2].X && y > r[0].Y && y < r[2].Y;
		}

		// Tessellates, then checks at points off every grid line that exactly one triangle covers the region, none elsewhere
		static void AssertFills(List<Vector2> outer, List<List<Vector2>> holes, Func<double, double, bool> inside)
		{
			var points = new ObservableCollection<Vector2>(outer);
			var triangles = new List<int>();
			Assert.False(new Tessellator().Tessellate(points, holes, triangles));
			Assert.Equal(outer, points.Take(outer.Count));
			// Every wall lies on a multiple of 5, and these offsets with a step of 2.5 never land
			// on one, so no sample falls on a wall.
			for (double x = -2.4142; x < 60; x += 2.5)
			{
				for (double y = -1.7321; y < 60; y += 2.5)
				{
					int cover = 0;
					for (int i = 0; i < triangles.Count; i += 3)
					{
						Vector2 a = points[triangles[i]], b = points[triangles[i + 1]], c = points[triangles[i + 2]];
						// Each value is the cross product of an edge with the vector to the point.
						// Three values of one sign mean the point is strictly inside, whatever the
						// triangle's winding; a point on an edge gives zero.
						double d1 = (b.X - a.X) * (y - a.Y) - (b.Y - a.Y) * (x - a.X);
						double d2 = (c.X - b.X) * (y - b.Y) - (c.Y - b.Y) * (x - b.X);
						double d3 = (a.X - c.X) * (y - c.Y) - (a.Y - c.Y) * (x - c.X);
						if ((d1 > 0 && d2 > 0 && d3 > 0) || (d1 < 0 && d2 < 0 && d3 < 0))
						{
							cover++;
						}
					}
					Assert.True(cover == (inside(x, y) ? 1 : 0), $"{cover} triangles at ({x}, {y})");
				}
			}
		}

		[Fact]
		public void ZoneWithAHoleIsFilledAroundIt()
		{
			// An L-shaped zone as the walls are followed: a point midway along a wall, the start repeated at the end
			var outer = new List<Vector2> { new Vector2(0, 0), new Vector2(25, 0), new Vector2(50, 0), new Vector2(50, 20), new Vector2(30, 20),
				new Vector2(30, 40), new Vector2(0, 40), new Vector2(0, 0) };
			var hole = Rect(10, 10, 20, 30);
			AssertFills(outer, new List<List<Vector2>> { hole },
				(x, y) => (In(Rect(0, 0, 50, 20), x, y) || In(Rect(0, 0, 30, 40), x, y)) && !In(hole, x, y));
		}

		[Fact]
		public void HolesSharingWallsAreFilledAroundAll()
		{
			// The rooms share walls: the first two along x = 15 for y from 15 to 20, the last two
			// along y = 10 for x from 30 to 35.
			var rooms = new[] { Rect(15, 15, 20, 25), Rect(5, 10, 15, 20), Rect(25, 10, 35, 20), Rect(30, 5, 35, 10) };
			var holes = rooms.Select(r => new List<Vector2>(r)).ToList();
			// Reversing one hole checks that the winding of a hole does not matter.
			holes[1].Reverse();
			AssertFills(Rect(0, 0, 40, 35), holes, (x, y) => In(Rect(0, 0, 40, 35), x, y) && !rooms.Any(r => In(r, x, y)));
		}

		[Fact]
		public void OuterContourWithoutAreaFails()
		{
			// Three collinear points enclose no area, so Tessellate must report failure.
			var points = new ObservableCollection<Vector2> { new Vector2(0, 0), new Vector2(10, 0), new Vector2(20, 0) };
			Assert.True(new Tessellator().Tessellate(points, new List<List<Vector2>>(), new List<int>()));
		}
	}
}
