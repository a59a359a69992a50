/*
 * Overlays a tessellated zone polygon with one-unit strips coloured from the zone's per-cell data
 * when its cdaxis is 1 to 4 and Display1DZone is set. The constructor takes the bounding box of
 * InitialPoints and creates one white Rectangle2D per unit step along the axis. Update walks the
 * same stepping loop to read cellData, choose a colour from ConcenRanges, position each strip and
 * hand it to the AnimationController. Drawing marks the polygon in the stencil buffer first, so
 * the strips only show inside it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Xml.Serialization;
using System.Collections.ObjectModel;

using OpenGLViewModel;
using ShapePrimitives;
using ContamBase.nsIcons;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using OpenGLViewModel._2D;

namespace Contam_Results_Viewer
{
    public class _1DZoneTessillated : ZoneTessellatedPolygon, ITooltip, IDrawableContainer
    {
        private ObservableCollection<OpenGLDrawable> individualThingsToDraw;
        /// <summary>
        /// Nested draw lists, drawn ahead of the strips; this class never adds to it.
        /// </summary>
        private ObservableCollection<ObservableCollection<OpenGLDrawable>> listsofThingsToDraw;

        /// <summary>
        /// Scanned in list order by Update, and the first range whose Bottom is below a cell's
        /// value gives the colour, so ranges must be ordered from highest Bottom down for the top
        /// band to win. Must be assigned before Update meets cell data.
        /// </summary>
        public ObservableCollection<Range> ConcenRanges;
        /// <summary>
        /// When false, Draw shows only the polygon and Update returns at once.
        /// </summary>
        public bool Display1DZone;

        public static class _1DZoneTessellatedDrawFunction
        {
            /// <summary>
            /// Draws the tessellated outline and, if the overlay applies, the strips clipped to it.
            /// During colour testing only the polygon is drawn.
            /// </summary>
            public static void Draw(ShapePrimitives.OpenGLDrawable obj, bool IsColorTesting)
            {
                _1DZoneTessillated _1DZone = (_1DZoneTessillated)obj;


                if (_1DZone.Zone.cdaxis >= 1 && _1DZone.Display1DZone && !IsColorTesting)
                {
                    // Saves every attribute group so PopAttrib undoes the stencil changes made
                    // below.
                    GL.PushAttrib(AttribMask.AllAttribBits);
                    // Stencil cleared to 0, then reference 1 is written wherever a fragment passes
                    // the stencil and depth tests, so the polygon drawn next leaves 1 on its
                    // pixels.
                    GL.ClearStencil(0);
                    GL.StencilMask(0x0FFFF);
                    GL.Clear(ClearBufferMask.StencilBufferBit);
                    GL.Enable(EnableCap.StencilTest);
                    GL.StencilFunc(StencilFunction.Always, 1, 1);
                    GL.StencilOp(StencilOp.Keep, StencilOp.Keep, StencilOp.Replace);

                    TessellatedPolygon2DDrawFunction.Draw(_1DZone, IsColorTesting);

                    // Now only pixels marked 1 are drawn, which cuts strips off at the edge of a
                    // non-rectangular outline.
                    GL.StencilFunc(StencilFunction.Equal, 1, 1);
                    GL.StencilOp(StencilOp.Keep, StencilOp.Keep, StencilOp.Replace);

                    // Nested lists first, strips last, so the strips lie on top.
                    foreach (ObservableCollection<OpenGLDrawable> drawList in _1DZone.ListsofThingsToDraw)
                    {
                        foreach (OpenGLDrawable obj2 in drawList)
                        {
                            obj2.Draw(IsColorTesting);
                        }
                    }

                    foreach (OpenGLDrawable obj2 in _1DZone.IndividualThingsToDraw)
                    {
                        obj2.Draw(IsColorTesting);
                    }

                    GL.PopAttrib();
                }
                else
                {
                    TessellatedPolygon2DDrawFunction.Draw(_1DZone, IsColorTesting);
                }
            }
        }

        public ObservableCollection<OpenGLDrawable> IndividualThingsToDraw
        {
            get { return individualThingsToDraw; }
            set { individualThingsToDraw = value; }
        }
        public ObservableCollection<ObservableCollection<OpenGLDrawable>> ListsofThingsToDraw
        {
            get { return listsofThingsToDraw; }
            set { listsofThingsToDraw = value; }
        }

        /// <summary>
        /// Bounds of InitialPoints. Being 0 at first, they give a zero span, so the first
        /// SetupCells computes them; after that they are reused unless a span is still zero.
        /// </summary>
        float Xmin;
        float Xmax;
        float Ymin;
        float Ymax;

        /// <summary>
        /// Zone and InitialPoints must be set before SetupCells, which reads Zone.cdaxis and scans
        /// InitialPoints.
        /// </summary>
        public _1DZoneTessillated(Zone Zone, ObservableCollection<Vector2> Points)
        {
            individualThingsToDraw = new ObservableCollection<OpenGLDrawable>();
            listsofThingsToDraw = new ObservableCollection<ObservableCollection<OpenGLDrawable>>();

            this.InitialPoints = Points;
            this.Zone = Zone;

            SetupCells();
        }

        private void SetupCells()
        {
            float length;
            float width;


            length = (Xmax - Xmin);
            width = (Ymax - Ymin);

            if (length == 0 || width == 0)
            {
                FindBoundingBox();

                length = (Xmax - Xmin);
                width = (Ymax - Ymin);
            }

            // 1 and 3 step along X, 2 and 4 along Y; other cdaxis values make no strips and leave
            // Update with nothing to do.
            switch (Zone.cdaxis)
            {
                case 1: // X axis
                    // Whole-unit steps up from the low bound give the span rounded up: Xmin 1,
                    // Xmax 3.2 gives i = 1, 2, 3.
                    for (float i = Xmin; i < Xmax; i++)
                    {
                        Rectangle2D rect = new Rectangle2D();
                        rect.SetDrawFunction(Rectangle2DDrawFunction.Draw);
                        rect.SetColor(Colors.White);
                        individualThingsToDraw.Add(rect);
                    }
                    break;

                case 2: // Y axis
                    for (float i = Ymin; i < Ymax; i++)
                    {
                        Rectangle2D rect = new Rectangle2D();
                        rect.SetDrawFunction(Rectangle2DDrawFunction.Draw);
                        rect.SetColor(Colors.White);
                        individualThingsToDraw.Add(rect);
                    }
                    break;

                case 3: // Negative X axis
                    // Steps down from the high bound; Xmin 1, Xmax 3.2 gives i = 3.2, 2.2, 1.2,
                    // the same three strips.
                    for (float i = Xmax; i > Xmin; i--)
                    {
                        Rectangle2D rect = new Rectangle2D();
                        rect.SetDrawFunction(Rectangle2DDrawFunction.Draw);
                        rect.SetColor(Colors.White);
                        individualThingsToDraw.Add(rect);
                    }
                    break;

                case 4: // Negative Y axis
                    for (float i = Ymax; i > Ymin; i--)
                    {
                        Rectangle2D rect = new Rectangle2D();
                        rect.SetDrawFunction(Rectangle2DDrawFunction.Draw);
                        rect.SetColor(Colors.White);
                        individualThingsToDraw.Add(rect);
                    }
                    break;
            }
        }

        /// <summary>
        /// Seeding with float.MaxValue and float.MinValue (the most negative float) lets the first
        /// point set each bound. With no points the bounds remain inverted and no stepping loop
        /// runs.
        /// </summary>
        public void FindBoundingBox()
        {
            Xmin = float.MaxValue;
            Xmax = float.MinValue;

            Ymin = float.MaxValue;
            Ymax = float.MinValue;

            foreach (Vector2 point in this.InitialPoints)
            {
                if (point.X > Xmax)
                    Xmax = point.X;
                if (point.X < Xmin)
                    Xmin = point.X;

                if (point.Y > Ymax)
                    Ymax = point.Y;
                if (point.Y < Ymin)
                    Ymin = point.Y;
            }
        }

        /// <summary>
        /// Reads strips back by a running index, so every case must step exactly like the
        /// SetupCells case that created them.
        /// </summary>
        public void Update(bool AnimationEnabled, AnimationController AnimController)
        {
            float length;
            float width;
            float cellSize;

            length = (Xmax - Xmin);
            width = (Ymax - Ymin);

            // Hidden overlay or no cell data: the strips keep their old colours.
            if (!Display1DZone || Zone.cellData == null)
                return;

            if (length == 0 || width == 0)
            {
                FindBoundingBox();

                length = (Xmax - Xmin);
                width = (Ymax - Ymin);
            }

            int index = 0;

            switch (Zone.cdaxis)
            {
                case 1: // X - Aligned Cqd
                    // Cells per unit length, mapping a position to a cellData index: 6 cells over
                    // length 3 gives 2, so i = Xmin + 2 reads cellData[4].
                    cellSize = Zone.numberOfCells / length;

                    for (float i = Xmin; i < Xmax; i++)
                    {
                        Rectangle2D rect = (Rectangle2D)individualThingsToDraw[index];
                        index++;
                        Color FromC = Colors.White;
                        // The colour shown now becomes FromColor; ToColor is white unless a range
                        // matches.
                        rect.FromColor = rect.GetColor();
                        rect.ToColor = Colors.White;

                        // With animation only ToColor changes and the visible colour is left to
                        // the animation; without it the match is applied just after this loop.
                        for (int j = 0; j < ConcenRanges.Count; j++)
                        {
                            Range range = ConcenRanges[j];
                            // Since i - Xmin is below length, the floored index is below
                            // numberOfCells.
                            if (Zone.cellData[(int)(Math.Floor(cellSize * (i - Xmin)))] > range.Bottom)
                            {
                                if (AnimationEnabled)
                                    rect.ToColor = range.PosColor;
                                else
                                    FromC = range.PosColor;
                                break;
                            }
                        }
                        if (!AnimationEnabled)
                            rect.SetColor(FromC);

                        // Strip spans the full Y range, one unit wide and centred on i.
                        rect.top = Ymin;
                        rect.height = Ymax - Ymin;
                        rect.left = i - 0.5f;
                        rect.width = 1;
                        AnimController.Items.Add(rect);
                    }
                    break;

                case 2: // Y - Aligned Cqd
                    cellSize = Zone.numberOfCells / width;
                    for (float i = Ymin; i < Ymax; i++)
                    {
                        Rectangle2D rect = (Rectangle2D)individualThingsToDraw[index];
                        index++;
                        Color FromC = Colors.White;
                        rect.FromColor = rect.GetColor();
                        rect.ToColor = Colors.White;
                        for (int j = 0; j < ConcenRanges.Count; j++)
                        {
                            Range range = ConcenRanges[j];
                            if (Zone.cellData[(int)(Math.Floor(cellSize * (i - Ymin)))] > range.Bottom)
                            {
                                if (AnimationEnabled)
                                    rect.ToColor = range.PosColor;
                                else
                                    FromC = range.PosColor;
                                break;
                            }
                        }
                        if (!AnimationEnabled)
                            rect.SetColor(FromC);
                        rect.top = i - 0.5f;
                        rect.height = 1;
                        rect.left = Xmin;
                        rect.width = Xmax - Xmin;
                        AnimController.Items.Add(rect);
                    }
                    break;

                case 3: // Negative X - Aligned Cqd
                    cellSize = Zone.numberOfCells / length;
                    for (float i = Xmax; i > Xmin; i--)
                    {
                        Rectangle2D rect = (Rectangle2D)individualThingsToDraw[index];
                        index++;
                        Color FromC = Colors.White;
                        rect.FromColor = rect.GetColor();
                        rect.ToColor = Colors.White;
                        for (int j = 0; j < ConcenRanges.Count; j++)
                        {
                            Range range = ConcenRanges[j];
                            // length - i + Xmin is Xmax - i, so counting starts at the Xmax end:
                            // Xmin 0, Xmax 3, 6 cells gives cellData[0] at i = 3 and cellData[2]
                            // at i = 2.
                            if (Zone.cellData[(int)(Math.Floor(cellSize * (length - i + Xmin)))] > range.Bottom)
                            {
                                if (AnimationEnabled)
                                    rect.ToColor = range.PosColor;
                                else
                                    FromC = range.PosColor;
                                break;
                            }
                        }
                        if (!AnimationEnabled)
                            rect.SetColor(FromC);
                        rect.top = Ymin;
                        rect.height = Ymax - Ymin;
                        rect.left = i - 0.5f;
                        rect.width = 1;
                        AnimController.Items.Add(rect);
                    }
                    break;

                case 4: // Negative Y - Aligned Cqd
                    cellSize = Zone.numberOfCells / width;
                    for (float i = Ymax; i > Ymin; i--)
                    {
                        Rectangle2D rect = (Rectangle2D)individualThingsToDraw[index];
                        index++;
                        Color FromC = Colors.White;
                        rect.FromColor = rect.GetColor();
                        rect.ToColor = Colors.White;
                        for (int j = 0; j < ConcenRanges.Count; j++)
                        {
                            Range range = ConcenRanges[j];
                            // Same reversal along Y, with cell 0 at the Ymax end.
                            if (Zone.cellData[(int)(Math.Floor(cellSize * (width - i + Ymin)))] > range.Bottom)
                            {
                                if (AnimationEnabled)
                                    rect.ToColor = range.PosColor;
                                else
                                    FromC = range.PosColor;
                                break;
                            }
                        }
                        if (!AnimationEnabled)
                            rect.SetColor(FromC);
                        rect.top = i - 0.5f;
                        rect.height = 1;
                        rect.left = Xmin;
                        rect.width = Xmax - Xmin;
                        AnimController.Items.Add(rect);
                    }
                    break;
            }
        }
    }
}
