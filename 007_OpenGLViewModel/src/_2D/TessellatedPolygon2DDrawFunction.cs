/*
 * Draws a TessellatedPolygon2D by running each DrawingCommand2D in list order against FinalPoints.
 * Each command receives either the scaled opaque test color or the normal RGBA color. With an
 * empty Commands list nothing is drawn.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using ShapePrimitives;

namespace OpenGLViewModel._2D
{
    public static class TessellatedPolygon2DDrawFunction
    {
        public static void Draw(OpenGLDrawable obj, bool IsColorTesting)
        {
            TessellatedPolygon2D poly = (TessellatedPolygon2D)obj;
            foreach (DrawingCommand2D comm in poly.Commands)
            {
                if (IsColorTesting)
                {
                    comm.Draw(poly.FinalPoints, poly.TestR / 255.0f, poly.TestG / 255.0f, poly.TestB / 255.0f, 1.0f);
                }
                else
                {
                    comm.Draw(poly.FinalPoints, poly.r, poly.g, poly.b, poly.a);
                }
            }
        }
    }
}
