/*
 * Draws an OutlinedRectangle2D in two passes over the same four corners: a filled quad, then a
 * line loop drawn over it as the border. In color testing both passes use the same opaque test
 * color, so the fill and the border read back as one object.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using ShapePrimitives;

namespace OpenGLViewModel._2D
{
    public static class OutlinedRectangle2DDrawFunction
    {
        public static void Draw(OpenGLDrawable obj, bool IsColorTesting)
        {
            OutlinedRectangle2D rect = (OutlinedRectangle2D)obj;
            GL.Begin(BeginMode.Quads);
            if (IsColorTesting)
            {
                // Alpha is forced to 1 so the test color is written exactly, with no blending
                // against what is already drawn.
                GL.Color4(rect.TestR / 255.0f, rect.TestG / 255.0f, rect.TestB / 255.0f, 1.0f);
            }
            else
            {
                GL.Color4(rect.r, rect.g, rect.b, rect.a);
            }
            // The corners run from (Left,Top) across and down. For example, Left 10, Top 5, Width
            // 20 and Height 8 give (10,5), (30,5), (30,13) and (10,13).
            GL.Vertex2(new Vector2(rect.Left, rect.Top));
            GL.Vertex2(new Vector2(rect.Left + rect.Width, rect.Top));
            GL.Vertex2(new Vector2(rect.Left + rect.Width, rect.Top + rect.Height ));
            GL.Vertex2(new Vector2(rect.Left, rect.Top + rect.Height));
            GL.End();

            GL.Begin(BeginMode.LineLoop);
            if (IsColorTesting)
            {
                GL.Color4(rect.TestR / 255.0f, rect.TestG / 255.0f, rect.TestB / 255.0f, 1.0f);
            }
            else
            {
                // The border uses the separate or, og, ob and oa fields, not the fill color.
                GL.Color4(rect.or, rect.og, rect.ob, rect.oa);
            }
            GL.Vertex2(new Vector2(rect.Left, rect.Top));
            GL.Vertex2(new Vector2(rect.Left + rect.Width, rect.Top));
            GL.Vertex2(new Vector2(rect.Left + rect.Width, rect.Top + rect.Height));
            GL.Vertex2(new Vector2(rect.Left, rect.Top + rect.Height));
            GL.End();
        }
    }
}
