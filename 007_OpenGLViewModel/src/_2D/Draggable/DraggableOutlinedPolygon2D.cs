/*
 * Outlined polygon that stores X and Y drag offsets for IDraggable2D. Its draw function applies
 * them through a GL translation, so the polygon's points are never edited.
 */
using OpenTK;

namespace OpenGLViewModel._2D.Draggable
{
    public class DraggableOutlinedPolygon2D : OutlinedPolygon2D, IDraggable2D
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

        public DraggableOutlinedPolygon2D()
            : base()
        {
        }
    }
}
