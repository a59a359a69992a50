/*
 * Declares a settable horizontal and vertical offset pair for 2D shapes.
 */
using ShapePrimitives;
using OpenTK;

namespace OpenGLViewModel._2D.Draggable
{
    public interface IDraggable2D
    {
        float OffsetX { get; set; }
        float OffsetY { get; set; }
    }
}
