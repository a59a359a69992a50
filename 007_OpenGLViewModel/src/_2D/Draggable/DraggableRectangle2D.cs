/*
 * Plain Rectangle2D that also stores X and Y drag offsets for IDraggable2D. Its draw function adds
 * them to left and top only while drawing.
 */
using OpenTK;

namespace OpenGLViewModel._2D.Draggable
{
    public class DraggableRectangle2D : Rectangle2D, IDraggable2D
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

        public DraggableRectangle2D()
            : base()
        {
        }
    }
}
