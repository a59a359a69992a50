/*
 * Draws a Container2D: the rectangle itself, then its contents, lists before individual items, in
 * a frame moved to its corner and scaled by Zoom. PushMatrix and PopMatrix keep that frame from
 * reaching later items.
 */
using System.Collections.ObjectModel;
using OpenTK.Graphics.OpenGL;
using ShapePrimitives;

namespace OpenGLViewModel._2D
{
    public static class Container2DDrawFunction
    {
        public static void Draw(OpenGLDrawable obj, bool IsColorTesting)
        {
            Container2D container = (Container2D)obj;
            OutlinedRectangle2DDrawFunction.Draw(container, IsColorTesting);
            GL.PushMatrix();
            // A child at (10, 10) in a container at (100, 50) with Zoom 2 appears at (120, 70).
            GL.Translate(container.Left, container.Top, 0);
            GL.Scale(container.Zoom, container.Zoom, 1);
            foreach (ObservableCollection<OpenGLDrawable> list in container.ListsofThingsToDraw)
            {
                foreach (OpenGLDrawable thing in list)
                {
                    thing.Draw(IsColorTesting);
                }
            }
            foreach (OpenGLDrawable thing in container.IndividualThingsToDraw)
            {
                thing.Draw(IsColorTesting);
            }
            GL.PopMatrix();
        }
    }
}
