/*
 * Draws a DraggableRectangle2D by adding its offsets to the public left and top fields, drawing it
 * through Rectangle2DDrawFunction, then subtracting them back. For example, left 10 with OffsetX 4
 * draws at 14.
 */
using OpenTK;
using OpenTK.Graphics;
using ShapePrimitives;
using OpenTK.Graphics.OpenGL;

namespace OpenGLViewModel._2D.Draggable
{
    public static class DraggableRectangle2DDrawFunction
    {
        public static void Draw(OpenGLDrawable obj, bool IsColorTesting)
        {
            DraggableRectangle2D rect = (DraggableRectangle2D)obj;
            rect.left += rect.OffsetX;
            rect.top += rect.OffsetY;
            Rectangle2DDrawFunction.Draw(obj, IsColorTesting);
            rect.left -= rect.OffsetX;
            rect.top -= rect.OffsetY;
        }
    }
}
