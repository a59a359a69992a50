/*
 * Draws a Line2D as a single GL line segment from (x1,y1) to (x2,y2), two pixels wide, in either
 * its test color or its normal RGBA color.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using ShapePrimitives;

namespace OpenGLViewModel._2D
{
    public static class Line2DDrawFunction
    {
        public static void Draw(OpenGLDrawable obj, bool IsColorTesting)
        {
            Line2D line = (Line2D)obj;
            // OpenGL does not allow a line width change between Begin and End, so the width is set
            // before Begin and reset to 1 after End.
            GL.LineWidth(2);
            GL.Begin(BeginMode.Lines);
            if (IsColorTesting)
            {
                // Dividing by 255 maps byte-range test components to GL's 0–1 range, so 255
                // becomes 1.0.
                GL.Color3(line.TestR / 255.0f, line.TestG / 255.0f, line.TestB / 255.0f);
            }
            else
            {
                GL.Color4(line.r, line.g, line.b, line.a);
            }
            GL.Vertex2(line.x1, line.y1);
            GL.Vertex2(line.x2, line.y2);
            GL.End();
            GL.LineWidth(1);
        }
    }
}
