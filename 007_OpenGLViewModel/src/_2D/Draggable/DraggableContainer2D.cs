/*
 * Container2D that also stores X and Y drag offsets for IDraggable2D. Setting either offset only
 * assigns the field, with no other effect.
 */
using OpenTK;

namespace OpenGLViewModel._2D.Draggable
{
    public class DraggableContainer2D : Container2D, IDraggable2D
    {
        private float offsetX;
        private float offsetY;

        public DraggableContainer2D()
            : base()
        {
        }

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

    }
}
