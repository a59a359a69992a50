/*
 * Draws an outlined polygon: its fill through Polygon2DDrawFunction, then a closed line loop
 * through its Points in the outline colour, lying on top of the fill.
 */
using OpenTK;
using OpenTK.Graphics.OpenGL;
using ShapePrimitives;

namespace OpenGLViewModel._2D
{
    public static class OutlinedPolygon2DDrawFunction
    {
        public static void Draw(OpenGLDrawable obj, bool IsColorTesting)
        {
            OutlinedPolygon2D poly = (OutlinedPolygon2D)obj;
            Polygon2DDrawFunction.Draw(obj, IsColorTesting);
            GL.Begin(BeginMode.LineLoop);
            // While picking, the outline takes the item's opaque test colour, so a click on the
            // outline finds the polygon too.
            if (IsColorTesting)
            {
                GL.Color4(poly.TestR / 255.0f, poly.TestG / 255.0f, poly.TestB / 255.0f, 1.0f);
            }
            else
            {
                GL.Color4(poly.or, poly.og, poly.ob, poly.oa);
            }
            foreach (Vector2 point in poly.Points)
            {
                GL.Vertex2(point);
            }
            GL.End();
        }
    }
}
