/*
 * Draws a DraggableOutlinedPolygon2D by translating the GL matrix by its offsets, drawing it as an
 * outlined polygon, then translating back by the same amounts so later shapes are not shifted.
 */
using OpenTK;
using OpenTK.Graphics;
using ShapePrimitives;
using OpenTK.Graphics.OpenGL;

namespace OpenGLViewModel._2D.Draggable
{
    public static class DraggableOutlinedPolygon2DDrawFunction
    {
        public static void Draw(OpenGLDrawable obj, bool IsColorTesting)
        {
            DraggableOutlinedPolygon2D poly = (DraggableOutlinedPolygon2D)obj;
            GL.Translate(poly.OffsetX, poly.OffsetY, 0);
            OutlinedPolygon2DDrawFunction.Draw(poly, IsColorTesting);
            GL.Translate(-poly.OffsetX, -poly.OffsetY, 0);
        }
    }
}
