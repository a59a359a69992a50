/*
 * Draws a Polygon2D as one GL polygon whose vertices follow the order of Points. It uses the
 * opaque test color when color testing and the RGBA color otherwise.
 */
using System;
using System.Linq;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using ShapePrimitives;

namespace OpenGLViewModel._2D
{
    public static class Polygon2DDrawFunction
    {
        public static void Draw(OpenGLDrawable obj, bool IsColorTesting)
        {
            Polygon2D poly = (Polygon2D)obj;
            // Fewer than three points cannot enclose an area, so the method returns before making
            // any GL call.
            if (poly.Points.Count < 3) return;
            GL.Begin(BeginMode.Polygon);
            if (IsColorTesting)
            {
                GL.Color4(poly.TestR / 255.0f, poly.TestG / 255.0f, poly.TestB / 255.0f, 1.0f);
            }
            else
            {
                GL.Color4(poly.r, poly.g, poly.b, poly.a);
            }
            foreach (Vector2 point in poly.Points)
            {
                GL.Vertex2(point);
            }
            GL.End();
        }
    }
}
