/*
 * Draws a DraggableOutlinedRectangle2D by moving its Left and Top by the offsets through SetLeft
 * and SetTop, drawing it as an outlined rectangle, then subtracting the offsets. For example, Left
 * 10 with OffsetX 5 draws at 15 and is restored to 10.
 */
using OpenTK;
using OpenTK.Graphics;
using ShapePrimitives;
using OpenTK.Graphics.OpenGL;

namespace OpenGLViewModel._2D.Draggable
{
    public static class DraggableOutlinedRectangle2DDrawFunction
    {
        public static void Draw(OpenGLDrawable obj, bool IsColorTesting)
        {
            DraggableOutlinedRectangle2D rect = (DraggableOutlinedRectangle2D)obj;
            rect.SetLeft(rect.Left + rect.OffsetX);
            rect.SetTop(rect.Top + rect.OffsetY);
            OutlinedRectangle2DDrawFunction.Draw(rect, IsColorTesting);
            rect.SetLeft(rect.Left - rect.OffsetX);
            rect.SetTop(rect.Top - rect.OffsetY);
        }
    }
}
