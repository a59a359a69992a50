/*
 * A drawable 2D line segment from (x1, y1) to (x2, y2), held as doubles in public fields.
 */
namespace OpenGLViewModel._2D
{
    public class Line2D : ShapePrimitives.OpenGLDrawable
    {
        public double x1, y1, x2, y2;

        /// <summary>
        /// Leaves both ends at (0, 0).
        /// </summary>
        public Line2D()
            : base()
        {
        }

        public Line2D(double x1, double y1, double x2, double y2)
            : base()
        {
            this.x1 = x1;
            this.y1 = y1;
            this.x2 = x2;
            this.y2 = y2;
        }
    }
}
