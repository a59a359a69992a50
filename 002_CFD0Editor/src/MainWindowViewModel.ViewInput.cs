/*
 * Handles input and overlays for the editor's 3D view: keyboard and mouse handling, camera framing
 * and 2D HUD text. Pressing A toggles ten colored line segments that draw the X, Y and Z axes,
 * each with a letter glyph past its end. Pressing R frames the camera on the region mesh extents,
 * or on the boundary cubes when the mesh's Ncent values are all zero. While DisableUI is set, both
 * input handlers do nothing, so the base class's mouse and key handling is skipped too.
 */
using CFD0_Project;
using OpenGLViewModel;
using OpenGLViewModel._3D;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System;
using System.Windows.Input;
using System.Windows.Media;
using Color = System.Drawing.Color;
using Point = System.Windows.Point;

namespace CFD0_Editor
{
   public partial class MainWindowViewModel : OpenGlViewModel
   {
      /// <summary>
      /// All three axes start at (Nextx - 1, Nexty - 1, Nextz), one unit below the low x and y mesh
      /// corner, and run to Xextx, Xexty and Xextz. Each axis is followed by a letter built from
      /// short segments. KeyDown treats a non-empty AxisDisplayItems as "shown", so calling this
      /// twice without RemoveAxisDisplay would add a second set.
      /// </summary>
      private void AddAxisDisplay()
      {
         Line3D l;
         l = new Line3D(CFD0prj.RegionMesh.Nextx - 1, CFD0prj.RegionMesh.Nexty - 1, CFD0prj.RegionMesh.Nextz, CFD0prj.RegionMesh.Xextx, CFD0prj.RegionMesh.Nexty - 1, CFD0prj.RegionMesh.Nextz);
         l.SetDrawFunction(Line3DDrawFunction.Draw);
         l.SetColor(Colors.Cyan);
         AxisDisplayItems.Add(l);

         // Two crossing diagonals form an X glyph from Xextx + 1 to Xextx + 2, centred on y =
         // Nexty - 1. For example, with Xextx = 10 and Nexty = 0 they span x 11 to 12 and y -0.5
         // to -1.5.
         l = new Line3D(CFD0prj.RegionMesh.Xextx + 1, CFD0prj.RegionMesh.Nexty - 0.5, CFD0prj.RegionMesh.Nextz, CFD0prj.RegionMesh.Xextx + 2, CFD0prj.RegionMesh.Nexty - 1.5, CFD0prj.RegionMesh.Nextz);
         l.SetDrawFunction(Line3DDrawFunction.Draw);
         l.SetColor(Colors.Cyan);
         AxisDisplayItems.Add(l);

         l = new Line3D(CFD0prj.RegionMesh.Xextx + 1, CFD0prj.RegionMesh.Nexty - 1.5, CFD0prj.RegionMesh.Nextz, CFD0prj.RegionMesh.Xextx + 2, CFD0prj.RegionMesh.Nexty - 0.5, CFD0prj.RegionMesh.Nextz);
         l.SetDrawFunction(Line3DDrawFunction.Draw);
         l.SetColor(Colors.Cyan);
         AxisDisplayItems.Add(l);


         l = new Line3D(CFD0prj.RegionMesh.Nextx - 1, CFD0prj.RegionMesh.Nexty - 1, CFD0prj.RegionMesh.Nextz, CFD0prj.RegionMesh.Nextx - 1, CFD0prj.RegionMesh.Xexty, CFD0prj.RegionMesh.Nextz);
         l.SetDrawFunction(Line3DDrawFunction.Draw);
         l.SetColor(Colors.Magenta);
         AxisDisplayItems.Add(l);

         // Two arms meeting at (Nextx - 1, Xexty + 1.5), plus the stem below them starting at
         // Xexty + 1, form a Y glyph above the Y axis end.
         l = new Line3D(CFD0prj.RegionMesh.Nextx - 0.5, CFD0prj.RegionMesh.Xexty + 2, CFD0prj.RegionMesh.Nextz, CFD0prj.RegionMesh.Nextx - 1, CFD0prj.RegionMesh.Xexty + 1.5, CFD0prj.RegionMesh.Nextz);
         l.SetDrawFunction(Line3DDrawFunction.Draw);
         l.SetColor(Colors.Magenta);
         AxisDisplayItems.Add(l);

         l = new Line3D(CFD0prj.RegionMesh.Nextx - 1.5, CFD0prj.RegionMesh.Xexty + 2, CFD0prj.RegionMesh.Nextz, CFD0prj.RegionMesh.Nextx - 1, CFD0prj.RegionMesh.Xexty + 1.5, CFD0prj.RegionMesh.Nextz);
         l.SetDrawFunction(Line3DDrawFunction.Draw);
         l.SetColor(Colors.Magenta);
         AxisDisplayItems.Add(l);

         l = new Line3D(CFD0prj.RegionMesh.Nextx - 1, CFD0prj.RegionMesh.Xexty + 1, CFD0prj.RegionMesh.Nextz, CFD0prj.RegionMesh.Nextx - 1, CFD0prj.RegionMesh.Xexty + 1.5, CFD0prj.RegionMesh.Nextz);
         l.SetDrawFunction(Line3DDrawFunction.Draw);
         l.SetColor(Colors.Magenta);
         AxisDisplayItems.Add(l);


         l = new Line3D(CFD0prj.RegionMesh.Nextx - 1, CFD0prj.RegionMesh.Nexty - 1, CFD0prj.RegionMesh.Nextz, CFD0prj.RegionMesh.Nextx - 1, CFD0prj.RegionMesh.Nexty - 1, CFD0prj.RegionMesh.Xextz);
         l.SetDrawFunction(Line3DDrawFunction.Draw);
         l.SetColor(Colors.Yellow);
         AxisDisplayItems.Add(l);

         // The Z glyph lies in the y-z plane at x = Nextx - 1. Bars at z = Xextz + 2 and Xextz + 1
         // both span y from Nexty - 0.5 to Nexty - 1.5, and the third segment joins them
         // diagonally.
         l = new Line3D(CFD0prj.RegionMesh.Nextx - 1, CFD0prj.RegionMesh.Nexty - 0.5, CFD0prj.RegionMesh.Xextz + 2, CFD0prj.RegionMesh.Nextx - 1, CFD0prj.RegionMesh.Nexty - 1.5, CFD0prj.RegionMesh.Xextz + 2);
         l.SetDrawFunction(Line3DDrawFunction.Draw);
         l.SetColor(Colors.Yellow);
         AxisDisplayItems.Add(l);

         l = new Line3D(CFD0prj.RegionMesh.Nextx - 1, CFD0prj.RegionMesh.Nexty - 0.5, CFD0prj.RegionMesh.Xextz + 1, CFD0prj.RegionMesh.Nextx - 1, CFD0prj.RegionMesh.Nexty - 1.5, CFD0prj.RegionMesh.Xextz + 1);
         l.SetDrawFunction(Line3DDrawFunction.Draw);
         l.SetColor(Colors.Yellow);
         AxisDisplayItems.Add(l);

         l = new Line3D(CFD0prj.RegionMesh.Nextx - 1, CFD0prj.RegionMesh.Nexty - 0.5, CFD0prj.RegionMesh.Xextz + 2, CFD0prj.RegionMesh.Nextx - 1, CFD0prj.RegionMesh.Nexty - 1.5, CFD0prj.RegionMesh.Xextz + 1);
         l.SetDrawFunction(Line3DDrawFunction.Draw);
         l.SetColor(Colors.Yellow);
         AxisDisplayItems.Add(l);

         // Requests a redraw so the new segments become visible.
         DrawingNeeded = true;
      }

      public override void GLElement_GLMouseMove(object sender, Point MousePosition, bool LeftMouseButtonPressed)
      {
         // While DisableUI is set, the base handler never receives mouse movement.
         if (!DisableUI)
         {
            base.GLElement_GLMouseMove(sender, MousePosition, LeftMouseButtonPressed);
         }
      }

      public override void KeyDown(object sender, KeyEventArgs e)
      {
         if (!DisableUI)
         {
            switch (e.Key)
            {
               case Key.A:
                  {
                     // The item count is the only toggle state, so A alternates between removing
                     // and rebuilding the segments.
                     if (AxisDisplayItems.Count > 0)
                     {
                        RemoveAxisDisplay();
                     }
                     else
                     {
                        AddAxisDisplay();
                     }
                     // Marking the event handled stops A and R from routing on to other WPF key
                     // handlers.
                     e.Handled = true;
                     break;
                  }
               case Key.R:
                  {
                     ResetCamera();
                     e.Handled = true;
                     break;
                  }
               default:
                  {
                     // Keys other than A and R go to the base view model's handling, but only
                     // while the UI is enabled.
                     base.KeyDown(sender, e);
                     break;
                  }
            }
         }
      }

      public void ResetCamera()
      {
         Vector3 BoundingBoxMin;
         Vector3 BoundingBoxMax;
         // When Ncentx, Ncenty and Ncentz are all zero, the mesh extents are not used and the box
         // comes from the boundary shapes instead.
         if (CFD0prj.RegionMesh.Ncentx == 0 && CFD0prj.RegionMesh.Ncenty == 0 && CFD0prj.RegionMesh.Ncentz == 0)
         {//are there any shapes presnt
            // Starting at opposite infinities lets the first boundary's coordinates replace every
            // bound.
            double MinX = double.PositiveInfinity;
            double MaxX = double.NegativeInfinity;
            double MinY = double.PositiveInfinity;
            double MaxY = double.NegativeInfinity;
            double MinZ = double.PositiveInfinity;
            double MaxZ = double.NegativeInfinity;
            // With no boundaries the bounds would stay infinite, so the method returns and the
            // camera is left unchanged.
            if (CFD0prj.GetBoundaryList().Count == 0)
            { return; }

            // Each boundary is read as a Cube3D, and both corner coordinates are compared because
            // either may be the larger. For example, cubes with X 2..5 and X 3..-1 give MinX = -1
            // and MaxX = 5.
            foreach (CFD0_Project.nsBoundary.Boundary Bounds in CFD0prj.GetBoundaryList())
            {
               if ((Bounds as ShapePrimitives._3D.Cube3D).X1 > MaxX)
               { MaxX = (Bounds as ShapePrimitives._3D.Cube3D).X1; }
               if ((Bounds as ShapePrimitives._3D.Cube3D).X2 > MaxX)
               { MaxX = (Bounds as ShapePrimitives._3D.Cube3D).X2; }

               if ((Bounds as ShapePrimitives._3D.Cube3D).Y1 > MaxY)
               { MaxY = (Bounds as ShapePrimitives._3D.Cube3D).Y1; }
               if ((Bounds as ShapePrimitives._3D.Cube3D).Y2 > MaxY)
               { MaxY = (Bounds as ShapePrimitives._3D.Cube3D).Y2; }

               if ((Bounds as ShapePrimitives._3D.Cube3D).Z1 > MaxZ)
               { MaxZ = (Bounds as ShapePrimitives._3D.Cube3D).Z1; }
               if ((Bounds as ShapePrimitives._3D.Cube3D).Z2 > MaxZ)
               { MaxZ = (Bounds as ShapePrimitives._3D.Cube3D).Z2; }

               if ((Bounds as ShapePrimitives._3D.Cube3D).X1 < MinX)
               { MinX = (Bounds as ShapePrimitives._3D.Cube3D).X1; }
               if ((Bounds as ShapePrimitives._3D.Cube3D).X2 < MinX)
               { MinX = (Bounds as ShapePrimitives._3D.Cube3D).X2; }

               if ((Bounds as ShapePrimitives._3D.Cube3D).Y1 < MinY)
               { MinY = (Bounds as ShapePrimitives._3D.Cube3D).Y1; }
               if ((Bounds as ShapePrimitives._3D.Cube3D).Y2 < MinY)
               { MinY = (Bounds as ShapePrimitives._3D.Cube3D).Y2; }

               if ((Bounds as ShapePrimitives._3D.Cube3D).Z1 < MinZ)
               { MinZ = (Bounds as ShapePrimitives._3D.Cube3D).Z1; }
               if ((Bounds as ShapePrimitives._3D.Cube3D).Z2 < MinZ)
               { MinZ = (Bounds as ShapePrimitives._3D.Cube3D).Z2; }
            }

            // The double bounds are narrowed to float for the OpenTK Vector3 values passed to the
            // base camera reset.
            BoundingBoxMax = new Vector3((float)MaxX, (float)MaxY, (float)MaxZ);
            BoundingBoxMin = new Vector3((float)MinX, (float)MinY, (float)MinZ);
         }
         else
         {
            // Taking Min and Max over each Next/Xext pair makes the box independent of which
            // extent is larger. For example, Nextx = 10 and Xextx = 0 give x from 0 to 10.
            BoundingBoxMax = new Vector3((float)Math.Max(CFD0prj.RegionMesh.Xextx, CFD0prj.RegionMesh.Nextx),
                                         (float)Math.Max(CFD0prj.RegionMesh.Xexty, CFD0prj.RegionMesh.Nexty),
                                         (float)Math.Max(CFD0prj.RegionMesh.Xextz, CFD0prj.RegionMesh.Nextz));
            BoundingBoxMin = new Vector3((float)Math.Min(CFD0prj.RegionMesh.Xextx, CFD0prj.RegionMesh.Nextx),
                                         (float)Math.Min(CFD0prj.RegionMesh.Xexty, CFD0prj.RegionMesh.Nexty),
                                         (float)Math.Min(CFD0prj.RegionMesh.Xextz, CFD0prj.RegionMesh.Nextz));
         }
         base.ResetCamera(BoundingBoxMin, BoundingBoxMax);
      }

      #region HUD
      //*************overlay options************************

      protected override void Draw2D(bool IsColorTesting)
      {
         // Nothing is drawn during a color-testing pass, so no HUD text enters that rendering.
         if (!IsColorTesting)
         {
            // Only the legend is gated here; the two text items check their own simulation and
            // results flags.
            if (showLegend)
            {
               DrawLegend();
            }
            DrawSumlationRunning();
            DrawSimulationDateTime();
         }
      }

      private void DrawSimulationDateTime()
      {
         if (ResultsAvailable)
         {
            // The timestamp is shown unless both Steady and Steadyc are true, so a run where
            // either one is false still displays CurrentDateTime.
            if (!CFD0prj.SimParams.Steady || !CFD0prj.SimParams.Steadyc)
            {
               HudTextPrinter.Begin();
               // The translation is issued between Begin and Print, placing the text at an offset
               // of 140, 20 in the printer's drawing space.
               GL.Translate(140f, 20f, 0f);
               HudTextPrinter.Print(CurrentDateTime, HudFont, Color.Black);
               HudTextPrinter.End();
            }
         }
      }

      private void DrawSumlationRunning()
      {
         // OverlayText is drawn in the larger HUD font at offset 160, 70, and only while
         // RunningSimulation is true.
         if (RunningSimulation)
         {
            HudTextPrinter.Begin();
            GL.Translate(160f, 70f, 0f);
            HudTextPrinter.Print(OverlayText, HudLargeFont, Color.Black);
            HudTextPrinter.End();
         }
      }

      #endregion
   }
}
