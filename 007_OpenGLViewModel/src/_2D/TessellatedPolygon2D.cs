/*
 * Drawable polygon that holds initial points, a list of drawing commands, final points and extra
 * contour lists. The constructor creates all four collections empty. The draw function uses only
 * Commands and FinalPoints.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using OpenTK;

namespace OpenGLViewModel._2D
{
    public class TessellatedPolygon2D : ShapePrimitives.OpenGLDrawable
    {
        public ObservableCollection<Vector2> InitialPoints;
        public List<DrawingCommand2D> Commands;
        public ObservableCollection<Vector2> FinalPoints;
        public List<List<Vector2>> ExtraContrours;

        public TessellatedPolygon2D()
            : base()
        {
            InitialPoints = new ObservableCollection<Vector2>();
            FinalPoints = new ObservableCollection<Vector2>();
            Commands = new List<DrawingCommand2D>();
            ExtraContrours = new List<List<Vector2>>();
        }
    }
}
