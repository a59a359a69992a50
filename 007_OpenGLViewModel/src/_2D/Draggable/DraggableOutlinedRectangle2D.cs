/*
 * Outlined rectangle that stores X and Y drag offsets for IDraggable2D. Its draw function adds
 * them to Left and Top only while it draws.
 */
using OpenTK;

namespace OpenGLViewModel._2D.Draggable
{
    public class DraggableOutlinedRectangle2D : OutlinedRectangle2D, IDraggable2D
    {
        float offsetX;
        float offsetY;
        public float OffsetX
        {
            get { return offsetX; }
            set { offsetX = value; }
        }

        public float OffsetY
        {
            get { return offsetY; }
            set { offsetY = value; }
        }

        public DraggableOutlinedRectangle2D()
            : base()
        {
        }
    }
}
