/*
 * Holds one 3D line segment as its start (x1, y1, z1) and end (x2, y2, z2) coordinates, set
 * through the six-value constructor or SetPoints; the parameterless constructor leaves all six at
 * zero.
 */
using OpenTK;
using ShapePrimitives;

namespace OpenGLViewModel._3D
{
    public class Line3D : OpenGLDrawable
    {
        public double x1, y1, z1, x2, y2, z2;

        public Line3D()
        {
        }

        public Line3D(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            this.x1 = x1;
            this.y1 = y1;
            this.z1 = z1;
            this.x2 = x2;
            this.y2 = y2;
            this.z2 = z2;
        }

        /// <summary>
        /// OpenTK's Vector3 holds float components, so each one is widened to double when stored
        /// here.
        /// </summary>
        public void SetPoints(Vector3 Start, Vector3 End)
        {
            x1 = Start.X;
            y1 = Start.Y;
            z1 = Start.Z;
            x2 = End.X;
            y2 = End.Y;
            z2 = End.Z;
        }
    }
}
