/*
 * Draws a Rectangle2D as one filled GL quad in either its opaque test color or its RGBA color.
 */
using System;
using ShapePrimitives;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace OpenGLViewModel._2D
{
    /// <summary>
    /// Class which contains the static drawing function for the Rectangle2D.
    /// </summary>
    public static class Rectangle2DDrawFunction
    {

        public static void Draw(OpenGLDrawable obj, bool IsColorTesting)
        {
            // The explicit check replaces a bare cast failure with a descriptive exception.
            // Derived types such as DraggableRectangle2D still pass because `is` accepts
            // subclasses.
            if (!(obj is Rectangle2D))
            {
                throw new System.Exception("Trying to draw a 2D Rectangle without a 2D Rectangle object.");
            }
            Rectangle2D rect = (Rectangle2D)obj;
            GL.Begin(BeginMode.Quads);
            if (IsColorTesting)
            {
                // Test components are scaled from the byte range to 0–1, and alpha is fixed at 1
                // so the picked color is exact.
                GL.Color4(rect.TestR / 255.0f, rect.TestG / 255.0f, rect.TestB / 255.0f, 1.0f);
            }
            else
            {
                GL.Color4(rect.r, rect.g, rect.b, rect.a);
            }
            // For example, left 10, top 5, width 20 and height 8 give the corners (10,5), (30,5),
            // (30,13) and (10,13).
            GL.Vertex2(new Vector2(rect.left, rect.top));
            GL.Vertex2(new Vector2(rect.left + rect.width, rect.top));
            GL.Vertex2(new Vector2(rect.left + rect.width, rect.top + rect.height ));
            GL.Vertex2(new Vector2(rect.left, rect.top + rect.height));
            GL.End();
        }
    }
}
