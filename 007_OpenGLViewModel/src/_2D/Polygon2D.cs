/*
 * Drawable polygon that keeps its vertices in an ObservableCollection. The one-argument
 * constructor stores the caller's collection reference, so later edits to that collection show up
 * in the polygon.
 */
using System.Collections.ObjectModel;
using OpenTK;

namespace OpenGLViewModel._2D
{
    public class Polygon2D : ShapePrimitives.OpenGLDrawable
    {
        public ObservableCollection<Vector2> Points;

        public Polygon2D(ObservableCollection<Vector2> Points)
            : base()
        {
            this.Points = Points;
        }

        public Polygon2D()
            : base()
        {
            Points = new ObservableCollection<Vector2>();
        }
    }
}
