/*
 * Emits immediate-mode OpenGL geometry for a Cube3D's axis-aligned box spanning X1..X2, Y1..Y2 and
 * Z1..Z2. The single Draw method casts the drawable, then uses either the cube's RGBA colour or
 * its 0–255 test colour. It then branches on VisualMode. Solid sends six quads, with per-face
 * normals from OpenGlViewModel.CalculateNormal unless the box is flat along some axis. WireFrame
 * sends the twelve edges as line pairs at width 2, and any other VisualMode draws nothing. Each
 * branch opens and closes its own GL.Begin/GL.End block, so callers must not already be inside
 * one.
 */
using System;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK.Input;
using ShapePrimitives._3D;
using ShapePrimitives;

namespace OpenGLViewModel._3D
{
    public static class Cube3DDrawFunction
    {
        /// <summary>
        /// Throws for any drawable that is not a Cube3D; a null obj also fails the is-check and
        /// throws the same exception.
        /// </summary>
        public static void Draw(OpenGLDrawable obj, bool IsColorTesting)
        {
            if (!(obj is Cube3D))
            {
                throw new Exception("Trying to draw a cube without a cube object.");
            }

            Cube3D cube3D = (Cube3D)obj;

            double x1 = cube3D.X1;
            double x2 = cube3D.X2;
            double y1 = cube3D.Y1;
            double y2 = cube3D.Y2;
            double z1 = cube3D.Z1;
            double z2 = cube3D.Z2;
            // Test colour channels are on a 0–255 scale and are divided by 255 when sent, e.g.
            // TestR 51 becomes 0.2; r, g, b and a go to GL.Color4 unchanged.
            float testR = cube3D.TestR;
            float testG = cube3D.TestG;
            float testB = cube3D.TestB;
            float r = cube3D.r;
            float g = cube3D.g;
            float b = cube3D.b;
            float a = cube3D.a;

            if (cube3D.VisualMode == Cube3D.VisualModes.Solid)
            {
                bool DrawNormals = true;

                // A box with zero extent on any axis, e.g. X1 = X2 = 3, skips the normal path and
                // is drawn as plain quads without GL.Normal3 calls.
                if (x1 - x2 == 0 || y1 - y2 == 0 || z1 - z2 == 0)
                {
                    DrawNormals = false;
                }
                if (DrawNormals)
                {
                    Vector3 normal;
                    GL.Begin(BeginMode.Quads);

                    // The colour is set once after GL.Begin and stays current for every vertex
                    // that follows in this block.
                    if (IsColorTesting)
                    {
                        GL.Color3(testR / 255f, testG / 255f, testB / 255f);
                    }
                    else
                    {
                        GL.Color4(r, g, b, a);
                    }

                    // Each face's normal comes from three of its corners in the listed order; this
                    // one is the face at Y2.
                    normal = OpenGlViewModel.CalculateNormal(new Vector3((float)x1, (float)y2, (float)z1), new Vector3((float)x2, (float)y2, (float)z1), new Vector3((float)x2, (float)y2, (float)z2));
                    // Negating flips the result for the Y2, X2 and Z1 faces, so their normals take
                    // the opposite sign from what CalculateNormal gives for their corner order,
                    // while the Y1, X1 and Z2 faces use it as returned.
                    normal.Mult(-1);
                    GL.Normal3(normal);
                    GL.Vertex3(x1, y2, z1);
                    GL.Normal3(normal);
                    GL.Vertex3(x2, y2, z1);
                    GL.Normal3(normal);
                    GL.Vertex3(x2, y2, z2);
                    GL.Normal3(normal);
                    GL.Vertex3(x1, y2, z2);

                    // Face at Y1, using the normal as returned.
                    normal = OpenGlViewModel.CalculateNormal(new Vector3((float)x1, (float)y1, (float)z1), new Vector3((float)x2, (float)y1, (float)z1), new Vector3((float)x2, (float)y1, (float)z2));
                    GL.Normal3(normal);
                    GL.Vertex3(x1, y1, z1);
                    GL.Normal3(normal);
                    GL.Vertex3(x2, y1, z1);
                    GL.Normal3(normal);
                    GL.Vertex3(x2, y1, z2);
                    GL.Normal3(normal);
                    GL.Vertex3(x1, y1, z2);

                    // Face at X1.
                    normal = OpenGlViewModel.CalculateNormal(new Vector3((float)x1, (float)y1, (float)z1), new Vector3((float)x1, (float)y1, (float)z2), new Vector3((float)x1, (float)y2, (float)z2));
                    GL.Normal3(normal);
                    GL.Vertex3(x1, y1, z1);
                    GL.Normal3(normal);
                    GL.Vertex3(x1, y1, z2);
                    GL.Normal3(normal);
                    GL.Vertex3(x1, y2, z2);
                    GL.Normal3(normal);
                    GL.Vertex3(x1, y2, z1);

                    // Face at X2, negated like Y2.
                    normal = OpenGlViewModel.CalculateNormal(new Vector3((float)x2, (float)y1, (float)z1), new Vector3((float)x2, (float)y1, (float)z2), new Vector3((float)x2, (float)y2, (float)z2));
                    normal.Mult(-1);
                    GL.Normal3(normal);
                    GL.Vertex3(x2, y1, z1);
                    GL.Normal3(normal);
                    GL.Vertex3(x2, y1, z2);
                    GL.Normal3(normal);
                    GL.Vertex3(x2, y2, z2);
                    GL.Normal3(normal);
                    GL.Vertex3(x2, y2, z1);

                    // Face at Z1.
                    normal = OpenGlViewModel.CalculateNormal(new Vector3((float)x1, (float)y2, (float)z1), new Vector3((float)x1, (float)y1, (float)z1), new Vector3((float)x2, (float)y1, (float)z1));
                    normal.Mult(-1);
                    GL.Normal3(normal);
                    GL.Vertex3(x1, y2, z1);
                    GL.Normal3(normal);
                    GL.Vertex3(x1, y1, z1);
                    GL.Normal3(normal);
                    GL.Vertex3(x2, y1, z1);
                    GL.Normal3(normal);
                    GL.Vertex3(x2, y2, z1);

                    // Face at Z2.
                    normal = OpenGlViewModel.CalculateNormal(new Vector3((float)x1, (float)y2, (float)z2), new Vector3((float)x1, (float)y1, (float)z2), new Vector3((float)x2, (float)y1, (float)z2));
                    GL.Normal3(normal);
                    GL.Vertex3(x1, y2, z2);
                    GL.Normal3(normal);
                    GL.Vertex3(x1, y1, z2);
                    GL.Normal3(normal);
                    GL.Vertex3(x2, y1, z2);
                    GL.Normal3(normal);
                    GL.Vertex3(x2, y2, z2);
                    GL.End();
                    // Returning here keeps the normal-free fallback below from drawing the box a
                    // second time.
                    return;
                }

                // Flat-box fallback: the same six quads in the same corner order, with no normals,
                // so on a flat box some quads have zero area and others lie on the same plane.
                GL.Begin(BeginMode.Quads);

                if (IsColorTesting)
                {
                    GL.Color3(testR / 255f, testG / 255f, testB / 255f);
                }
                else
                {
                    GL.Color4(r, g, b, a);
                }

                GL.Vertex3(x1, y2, z1);
                GL.Vertex3(x2, y2, z1);
                GL.Vertex3(x2, y2, z2);
                GL.Vertex3(x1, y2, z2);

                GL.Vertex3(x1, y1, z1);
                GL.Vertex3(x2, y1, z1);
                GL.Vertex3(x2, y1, z2);
                GL.Vertex3(x1, y1, z2);

                GL.Vertex3(x1, y1, z1);
                GL.Vertex3(x1, y1, z2);
                GL.Vertex3(x1, y2, z2);
                GL.Vertex3(x1, y2, z1);

                GL.Vertex3(x2, y1, z1);
                GL.Vertex3(x2, y1, z2);
                GL.Vertex3(x2, y2, z2);
                GL.Vertex3(x2, y2, z1);

                GL.Vertex3(x1, y2, z1);
                GL.Vertex3(x1, y1, z1);
                GL.Vertex3(x2, y1, z1);
                GL.Vertex3(x2, y2, z1);

                GL.Vertex3(x1, y2, z2);
                GL.Vertex3(x1, y1, z2);
                GL.Vertex3(x2, y1, z2);
                GL.Vertex3(x2, y2, z2);
                GL.End();
                return;
            }
            else if (cube3D.VisualMode == Cube3D.VisualModes.WireFrame)
            {
                // Wireframe draws with width 2 and sets it back to 1 afterwards, not to whatever
                // width was active before.
                GL.LineWidth(2);
                GL.Begin(BeginMode.Lines);

                if (IsColorTesting)
                {
                    GL.Color3(testR / 255f, testG / 255f, testB / 255f);
                }
                else
                {
                    GL.Color4(r, g, b, a);
                }

                // Four edges of the Y2 face, as consecutive vertex pairs.
                GL.Vertex3(x1, y2, z1);
                GL.Vertex3(x2, y2, z1);
                GL.Vertex3(x1, y2, z1);
                GL.Vertex3(x1, y2, z2);
                GL.Vertex3(x1, y2, z2);
                GL.Vertex3(x2, y2, z2);
                GL.Vertex3(x2, y2, z1);
                GL.Vertex3(x2, y2, z2);

                // Four edges of the Y1 face.
                GL.Vertex3(x1, y1, z1);
                GL.Vertex3(x2, y1, z1);
                GL.Vertex3(x1, y1, z1);
                GL.Vertex3(x1, y1, z2);
                GL.Vertex3(x1, y1, z2);
                GL.Vertex3(x2, y1, z2);
                GL.Vertex3(x2, y1, z1);
                GL.Vertex3(x2, y1, z2);

                // Vertical edges at X1 joining Y1 and Y2 for both Z values.
                GL.Vertex3(x1, y2, z1);
                GL.Vertex3(x1, y1, z1);
                GL.Vertex3(x1, y2, z2);
                GL.Vertex3(x1, y1, z2);

                // Same two edges at X2, completing the twelve.
                GL.Vertex3(x2, y2, z1);
                GL.Vertex3(x2, y1, z1);
                GL.Vertex3(x2, y2, z2);
                GL.Vertex3(x2, y1, z2);

                GL.End();
                GL.LineWidth(1);
            }
        }
    }
}
