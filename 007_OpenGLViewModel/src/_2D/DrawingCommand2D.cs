using System.Collections.Generic;
using System.Collections.ObjectModel;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace OpenGLViewModel._2D
{
    /// <summary>
    /// One primitive of a tessellated polygon, as a GLU tessellator's begin callback starts it:
    /// its mode and the indices of its vertices in the polygon's FinalPoints.
    /// </summary>
    public class DrawingCommand2D
    {
        public BeginMode Mode;
        public List<int> Indices;

        public DrawingCommand2D(BeginMode Mode)
        {
            this.Mode = Mode;
            Indices = new List<int>();
        }

        public void Draw(ObservableCollection<Vector2> Points, float r, float g, float b, float a)
        {
            GL.Begin(Mode);
            GL.Color4(r, g, b, a);
            foreach (int index in Indices)
            {
                GL.Vertex2(Points[index]);
            }
            GL.End();
        }
    }
}
