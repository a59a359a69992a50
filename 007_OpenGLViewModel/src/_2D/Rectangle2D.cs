/*
 * Drawable rectangle defined by public top, left, width and height fields, which
 * Rectangle2DDrawFunction reads.
 */
using OpenTK;

namespace OpenGLViewModel._2D
{
    public class Rectangle2D : ShapePrimitives.OpenGLDrawable
    {
        public float top;
        public float left;
        public float width;
        public float height;

        public Rectangle2D()
            : base()
        {
        }
    }
}
