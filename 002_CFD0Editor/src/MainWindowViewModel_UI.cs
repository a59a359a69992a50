/*
 * Builds the line overlays and right-click popups for the editor's 3D view, and keeps the
 * sidebar's visibility state in step. CreateCVPlot rebuilds ControlVolumePlotLines as the mesh's
 * node grid on one plane through a chosen cell centre. If output slices are shown, it then calls
 * CreateSlicePlots to append orange outlines for the stored slices of that same axis. These
 * methods only change collections that AddPersistentItemsToDraw registers with the unlit draw
 * lists, and DrawingNeeded asks for the redraw. A right click picks the drawable under the cursor
 * and opens a popup for a boundary or a region; the region popup's colour button edits the mesh
 * colour in place.
 */
using CFD0_Project;
using CFD0_Project.nsMesh;
using CFD0_Project.nsBoundary;

using Dsafa.WpfColorPicker;

using OpenGLViewModel;
using OpenGLViewModel._3D; 

using ShapePrimitives; 


using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;











namespace CFD0_Editor
{
    public partial class MainWindowViewModel: OpenGlViewModel
    {
        /* Private Methods */
        #region Create Control Volume

        private void CreateCVPlot()
        {
            // The list is cleared first and on every call, so turning ShowCVPlot off still empties
            // the plot. The rebuilt lines go into this same collection object, which
            // AddPersistentItemsToDraw registered for drawing.
            ControlVolumePlotLines.Clear();

            // When the plot is hidden, nothing below runs and the call only clears the lines and
            // flags a redraw.
            if(ShowCVPlot == true)
            {
                // Only the upper bound is clamped, and the clamped value is written back to the
                // property. For example, with CVCV_Max 9 a value of 12 becomes 9, and cell centre
                // 9 is used. Nothing here raises a value below zero.
                if(CVCV_Value > CVCV_Max)
                {
                    CVCV_Value = CVCV_Max;
                }
                int intCVCV = CVCV_Value;

                #region Visualized Axis

                switch (ControlVolumeDimension)
                {
                    case Dimension.X:
                        // Centx holds cell centre coordinates, so the plane passes through the
                        // middle of control volume intCVCV rather than along a node face.
                        double xLocation = CFD0prj.RegionMesh.Centx[intCVCV];

                        // Despite its name, this counter indexes Regz. It only moves forward when
                        // a region end is matched, so region ends must appear in Regz in the same
                        // ascending order as the nodes in Nodez.
                        int yCount = 0;
                        for (int i = 0; i < CFD0prj.RegionMesh.Nodez.GetLength(0); i++)
                        {
                            // A line parallel to y, from Nexty to Xexty, at height Nodez[i] on the
                            // x plane.
                            Line3D l = new Line3D(xLocation, CFD0prj.RegionMesh.Nexty, CFD0prj.RegionMesh.Nodez[i],
                                                       xLocation, CFD0prj.RegionMesh.Xexty, CFD0prj.RegionMesh.Nodez[i]);

                            l.SetDrawFunction(Line3DDrawFunction.Draw);

                            // Colour rule: the first and last nodes are the domain edges and are
                            // red. An inner node equal (exact ==) to the End of the next unmatched
                            // z region is a region boundary: it is also red and advances the
                            // counter. All other nodes are DodgerBlue. Example with five z nodes
                            // and Regz[0].End equal to Nodez[2]: i=0 red, i=1 blue, i=2 red and
                            // the counter becomes 1, i=3 is compared with Regz[1].End, i=4 red.
                            if (i == 0 || i == CFD0prj.RegionMesh.Nodez.GetLength(0) - 1)
                            {
                                l.SetColor(Colors.Red);
                            }  else if (CFD0prj.RegionMesh.Regz[yCount].End == CFD0prj.RegionMesh.Nodez[i]) {
                                l.SetColor(Colors.Red);

                                yCount++;
                            } else { 
                                l.SetColor(Colors.DodgerBlue);
                            }

                            ControlVolumePlotLines.Add(l);
                        }

                        // Second family: lines along z at each y node, coloured by the same rule
                        // using Regy.
                        int zCount = 0;
                        for (int j = 0; j < CFD0prj.RegionMesh.Nodey.GetLength(0); j++)
                        {
                            // A line parallel to z, from Nextz to Xextz, at Nodey[j].
                            Line3D l = new Line3D(xLocation, CFD0prj.RegionMesh.Nodey[j], CFD0prj.RegionMesh.Nextz,
                                                       xLocation, CFD0prj.RegionMesh.Nodey[j], CFD0prj.RegionMesh.Xextz);

                            l.SetDrawFunction(Line3DDrawFunction.Draw);

                            if (j == 0 || j == CFD0prj.RegionMesh.Nodey.GetLength(0) - 1)
                            {
                                l.SetColor(Colors.Red);
                            }
                            else if (CFD0prj.RegionMesh.Regy[zCount].End == CFD0prj.RegionMesh.Nodey[j]) {
                                l.SetColor(Colors.Red);
                                zCount++;
                            } else { 
                                l.SetColor(Colors.DodgerBlue);
                            }

                            ControlVolumePlotLines.Add(l);
                        }

                        // Slice outlines are added after the grid lines, into the same list, and
                        // only for the axis currently displayed.
                        if (ShowOutputSlices == true)
                        {
                            CreateSlicePlots(CFD0Project.sliceDimension.XSlices);
                        }

                        break;
                    #region if we're displaying a y slice
                    // The y plane uses the same scheme, with lines along x at each z node and then
                    // lines along z at each x node. Here the counter named xCount walks Regz.
                    case Dimension.Y:
                        double yLocation = CFD0prj.RegionMesh.Centy[intCVCV];
                        int xCount = 0;
                        for (int i = 0; i < CFD0prj.RegionMesh.Nodez.GetLength(0); i++)
                        {
                            Line3D l = new Line3D(CFD0prj.RegionMesh.Nextx, yLocation, CFD0prj.RegionMesh.Nodez[i],
                                                       CFD0prj.RegionMesh.Xextx, yLocation, CFD0prj.RegionMesh.Nodez[i]);

                            l.SetDrawFunction(Line3DDrawFunction.Draw);

                            if (i == 0 || i == CFD0prj.RegionMesh.Nodez.GetLength(0) - 1)
                            {
                                l.SetColor(Colors.Red);
                            }  else if (CFD0prj.RegionMesh.Regz[xCount].End == CFD0prj.RegionMesh.Nodez[i]) {
                                l.SetColor(Colors.Red);

                                xCount++;
                            } else { 
                                l.SetColor(Colors.DodgerBlue);
                            }

                            ControlVolumePlotLines.Add(l);
                        }

                        // zCount is reused from the X case and reset to zero; here it walks Regx.
                        zCount = 0;
                        for (int j = 0; j < CFD0prj.RegionMesh.Nodex.GetLength(0); j++)
                        {
                            Line3D l = new Line3D(CFD0prj.RegionMesh.Nodex[j], yLocation, CFD0prj.RegionMesh.Nextz,
                                                       CFD0prj.RegionMesh.Nodex[j], yLocation, CFD0prj.RegionMesh.Xextz);

                            l.SetDrawFunction(Line3DDrawFunction.Draw);

                            if (j == 0 || j == CFD0prj.RegionMesh.Nodex.GetLength(0) - 1)
                            {
                                l.SetColor(Colors.Red);
                            }
                            else if (CFD0prj.RegionMesh.Regx[zCount].End == CFD0prj.RegionMesh.Nodex[j]) {
                                l.SetColor(Colors.Red);
                                zCount++;
                            } else { 
                                l.SetColor(Colors.DodgerBlue);
                            }

                            ControlVolumePlotLines.Add(l);
                        }

                        if (ShowOutputSlices == true)
                        {
                            CreateSlicePlots(CFD0Project.sliceDimension.YSlices);
                        }
                        break;
                    #endregion 
                    #region if we're displaying a z slice
                    // The z plane draws lines along y at each x node, then lines along x at each y
                    // node, checking region ends in Regx and Regy.
                    case Dimension.Z:
                        double zLocation = CFD0prj.RegionMesh.Centz[intCVCV];
                        // xCount is reused from the Y case and reset, because a switch shares one
                        // scope across its cases.
                        xCount = 0;
                        for (int i = 0; i < CFD0prj.RegionMesh.Nodex.GetLength(0); i++)
                        {
                            Line3D l = new Line3D(CFD0prj.RegionMesh.Nodex[i], CFD0prj.RegionMesh.Nexty, zLocation,
                                                       CFD0prj.RegionMesh.Nodex[i], CFD0prj.RegionMesh.Xexty, zLocation);

                            l.SetDrawFunction(Line3DDrawFunction.Draw);

                            if (i == 0 || i == CFD0prj.RegionMesh.Nodex.GetLength(0) - 1)
                            {
                                l.SetColor(Colors.Red);
                            }  else if (CFD0prj.RegionMesh.Regx[xCount].End == CFD0prj.RegionMesh.Nodex[i]) {
                                l.SetColor(Colors.Red);

                                xCount++;
                            } else { 
                                l.SetColor(Colors.DodgerBlue);
                            }

                            ControlVolumePlotLines.Add(l);
                        }

                        // yCount is reset for the same reason and walks Regy here.
                        yCount = 0;
                        for (int j = 0; j < CFD0prj.RegionMesh.Nodey.GetLength(0); j++)
                        {
                            Line3D l = new Line3D(CFD0prj.RegionMesh.Nextx, CFD0prj.RegionMesh.Nodey[j], zLocation,
                                                       CFD0prj.RegionMesh.Xextx, CFD0prj.RegionMesh.Nodey[j], zLocation);

                            l.SetDrawFunction(Line3DDrawFunction.Draw);

                            if (j == 0 || j == CFD0prj.RegionMesh.Nodey.GetLength(0) - 1)
                            {
                                l.SetColor(Colors.Red);
                            }
                            else if (CFD0prj.RegionMesh.Regy[yCount].End == CFD0prj.RegionMesh.Nodey[j]) {
                                l.SetColor(Colors.Red);
                                yCount++;
                            } else { 
                                l.SetColor(Colors.DodgerBlue);
                            }

                            ControlVolumePlotLines.Add(l);
                        }

                        if (ShowOutputSlices == true)
                        {
                            CreateSlicePlots(CFD0Project.sliceDimension.ZSlices);
                        }
                        break;
                    #endregion 
                    default:
                        break;
                }
                #endregion 
            } 
            // Set even when nothing was drawn, so that a cleared plot is redrawn as well.
            DrawingNeeded = true; 
        }

        private void CreateSlicePlots(CFD0Project.sliceDimension dim)
        {
            // Draws each stored slice as a closed rectangle of four orange lines spanning the
            // whole domain cross-section at that slice's cell centre. The entries of XSlices,
            // YSlices and ZSlices are cell indices into Centx, Centy and Centz, not coordinates.
            switch(dim)
            {
                case CFD0Project.sliceDimension.XSlices:

                    // In y-z terms the corners are (Nexty,Nextz), (Xexty,Nextz), (Xexty,Xextz) and
                    // (Nexty,Xextz). Two edges start at the first corner and two at the opposite
                    // one, which together close the outline.
                    for (int i = 0; i < CFD0prj.XSlices.Count; i++)
                    {
                        // First edge: from Nexty to Xexty along y, at the Nextz side.
                        Line3D l = new Line3D(CFD0prj.RegionMesh.Centx[CFD0prj.XSlices[i]], CFD0prj.RegionMesh.Nexty, CFD0prj.RegionMesh.Nextz,
                                                   CFD0prj.RegionMesh.Centx[CFD0prj.XSlices[i]], CFD0prj.RegionMesh.Xexty, CFD0prj.RegionMesh.Nextz);

                        l.SetDrawFunction(Line3DDrawFunction.Draw);

                        l.SetColor(Colors.Orange); 

                        ControlVolumePlotLines.Add(l);


                        // Second edge: from Nextz to Xextz along z, at the Nexty side.
                        l = new Line3D(CFD0prj.RegionMesh.Centx[CFD0prj.XSlices[i]], CFD0prj.RegionMesh.Nexty, CFD0prj.RegionMesh.Nextz,
                                                   CFD0prj.RegionMesh.Centx[CFD0prj.XSlices[i]], CFD0prj.RegionMesh.Nexty, CFD0prj.RegionMesh.Xextz);

                        l.SetDrawFunction(Line3DDrawFunction.Draw);

                        l.SetColor(Colors.Orange);

                        ControlVolumePlotLines.Add(l);


                        // Third and fourth edges start from the far corner (Xexty,Xextz) and run
                        // back to the other two corners.
                        l = new Line3D(CFD0prj.RegionMesh.Centx[CFD0prj.XSlices[i]], CFD0prj.RegionMesh.Xexty, CFD0prj.RegionMesh.Xextz,
                                                   CFD0prj.RegionMesh.Centx[CFD0prj.XSlices[i]], CFD0prj.RegionMesh.Nexty, CFD0prj.RegionMesh.Xextz);

                        l.SetDrawFunction(Line3DDrawFunction.Draw);

                        l.SetColor(Colors.Orange);

                        ControlVolumePlotLines.Add(l);


                        l = new Line3D(CFD0prj.RegionMesh.Centx[CFD0prj.XSlices[i]], CFD0prj.RegionMesh.Xexty, CFD0prj.RegionMesh.Xextz,
                                                   CFD0prj.RegionMesh.Centx[CFD0prj.XSlices[i]], CFD0prj.RegionMesh.Xexty, CFD0prj.RegionMesh.Nextz);

                        l.SetDrawFunction(Line3DDrawFunction.Draw);

                        l.SetColor(Colors.Orange);

                        ControlVolumePlotLines.Add(l);
                    }
                    break;
                case CFD0Project.sliceDimension.YSlices:

                    // The same four-edge outline in the x-z plane, at the Centy of each slice.
                    for (int i = 0; i < CFD0prj.YSlices.Count; i++)
                    {
                        Line3D l = new Line3D(CFD0prj.RegionMesh.Nextx, CFD0prj.RegionMesh.Centy[CFD0prj.YSlices[i]], CFD0prj.RegionMesh.Nextz,
                                                   CFD0prj.RegionMesh.Xextx, CFD0prj.RegionMesh.Centy[CFD0prj.YSlices[i]], CFD0prj.RegionMesh.Nextz);

                        l.SetDrawFunction(Line3DDrawFunction.Draw);

                        l.SetColor(Colors.Orange); 
 
                        ControlVolumePlotLines.Add(l);


                        l = new Line3D(CFD0prj.RegionMesh.Nextx, CFD0prj.RegionMesh.Centy[CFD0prj.YSlices[i]], CFD0prj.RegionMesh.Nextz,
                                                   CFD0prj.RegionMesh.Nextx, CFD0prj.RegionMesh.Centy[CFD0prj.YSlices[i]], CFD0prj.RegionMesh.Xextz);

                        l.SetDrawFunction(Line3DDrawFunction.Draw);

                        l.SetColor(Colors.Orange);

                        ControlVolumePlotLines.Add(l);


                        l = new Line3D(CFD0prj.RegionMesh.Xextx, CFD0prj.RegionMesh.Centy[CFD0prj.YSlices[i]], CFD0prj.RegionMesh.Xextz,
                                                   CFD0prj.RegionMesh.Nextx, CFD0prj.RegionMesh.Centy[CFD0prj.YSlices[i]], CFD0prj.RegionMesh.Xextz);

                        l.SetDrawFunction(Line3DDrawFunction.Draw);

                        l.SetColor(Colors.Orange); 

                        ControlVolumePlotLines.Add(l);


                        l = new Line3D(CFD0prj.RegionMesh.Xextx, CFD0prj.RegionMesh.Centy[CFD0prj.YSlices[i]], CFD0prj.RegionMesh.Xextz,
                                                   CFD0prj.RegionMesh.Xextx, CFD0prj.RegionMesh.Centy[CFD0prj.YSlices[i]], CFD0prj.RegionMesh.Nextz);

                        l.SetDrawFunction(Line3DDrawFunction.Draw);

                        l.SetColor(Colors.Orange); 

                        ControlVolumePlotLines.Add(l);
                    }
                    break;
                case CFD0Project.sliceDimension.ZSlices:

                    // The same four-edge outline in the x-y plane, at the Centz of each slice.
                    for (int i = 0; i < CFD0prj.ZSlices.Count; i++)
                    {
                        Line3D l = new Line3D(CFD0prj.RegionMesh.Nextx, CFD0prj.RegionMesh.Nexty, CFD0prj.RegionMesh.Centz[CFD0prj.ZSlices[i]],
                                                   CFD0prj.RegionMesh.Nextx, CFD0prj.RegionMesh.Xexty, CFD0prj.RegionMesh.Centz[CFD0prj.ZSlices[i]]);

                        l.SetDrawFunction(Line3DDrawFunction.Draw);

                        l.SetColor(Colors.Orange);

                        ControlVolumePlotLines.Add(l);


                        l = new Line3D(CFD0prj.RegionMesh.Nextx, CFD0prj.RegionMesh.Nexty, CFD0prj.RegionMesh.Centz[CFD0prj.ZSlices[i]],
                                                   CFD0prj.RegionMesh.Xextx, CFD0prj.RegionMesh.Nexty, CFD0prj.RegionMesh.Centz[CFD0prj.ZSlices[i]]);

                        l.SetDrawFunction(Line3DDrawFunction.Draw);

                        l.SetColor(Colors.Orange);

                        ControlVolumePlotLines.Add(l);


                        l = new Line3D(CFD0prj.RegionMesh.Xextx, CFD0prj.RegionMesh.Xexty, CFD0prj.RegionMesh.Centz[CFD0prj.ZSlices[i]],
                                                   CFD0prj.RegionMesh.Xextx, CFD0prj.RegionMesh.Nexty, CFD0prj.RegionMesh.Centz[CFD0prj.ZSlices[i]]);

                        l.SetDrawFunction(Line3DDrawFunction.Draw);

                        l.SetColor(Colors.Orange);

                        ControlVolumePlotLines.Add(l);


                        l = new Line3D(CFD0prj.RegionMesh.Xextx, CFD0prj.RegionMesh.Xexty, CFD0prj.RegionMesh.Centz[CFD0prj.ZSlices[i]],
                                                   CFD0prj.RegionMesh.Nextx, CFD0prj.RegionMesh.Xexty, CFD0prj.RegionMesh.Centz[CFD0prj.ZSlices[i]]);

                        l.SetDrawFunction(Line3DDrawFunction.Draw);

                        l.SetColor(Colors.Orange);

                        ControlVolumePlotLines.Add(l);
                    }
                    break;
                default:
                    break;
            }

        }



        #endregion

        #region Right Click

        /// <summary>
        /// Handles a right click on the GL view and does nothing while DisableUI is true.
        /// ColorPickTest resolves the pixel to a drawable. A Boundary gets the boundary popup and a
        /// mesh gets the region popup. Anything else, including a null result, matches neither type
        /// check and is ignored.
        /// </summary>
        public void GLElement_RightClick(System.Drawing.Point ClickPoint)
        {
            if (DisableUI == false)
            {
                OpenGLDrawable od = ColorPickTest(ClickPoint.X, ClickPoint.Y);

                if(od is Boundary)
                {
                    ShowBoundaryPopup(od as Boundary);
                } else if(od is mesh)
                { 
                    ShowRegionPopup(od as mesh);
                }
            }
        }

        private void ShowBoundaryPopup(Boundary Boundary)
        {
            // Each call replaces the myPopup field with a new popup rather than reusing the
            // previous one.
            myPopup = new System.Windows.Controls.Primitives.Popup();

            Border border = new System.Windows.Controls.Border();
            border.Background = System.Windows.SystemColors.WindowBrush;
            border.BorderBrush = System.Windows.SystemColors.ControlBrush;
            border.BorderThickness = new System.Windows.Thickness(3);

            myPopup.Child = border;

            border.Child = MakeBoundaryGrid(Boundary);

            // MousePoint opens the popup at the cursor, and StaysOpen set to false lets WPF close
            // it when the user clicks elsewhere.
            myPopup.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
            myPopup.StaysOpen = false;
            myPopup.IsOpen = true;
        }


        /// <summary>
        /// Uses the same popup shell as ShowBoundaryPopup: a bordered popup at the mouse that
        /// closes on an outside click, filled here with the region grid.
        /// </summary>
        private void ShowRegionPopup(mesh Region)
        {
            myPopup = new System.Windows.Controls.Primitives.Popup();

            Border border = new System.Windows.Controls.Border();
            border.Background = System.Windows.SystemColors.WindowBrush;
            border.BorderBrush = System.Windows.SystemColors.ControlBrush;
            border.BorderThickness = new System.Windows.Thickness(3);

            myPopup.Child = border;

            border.Child = MakeRegionGrid(Region);

            myPopup.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
            myPopup.StaysOpen = false;
            myPopup.IsOpen = true;
        }

        private Grid MakeRegionGrid(mesh mesh)
        {
            // Two rows and two columns. The colour label and the colour button share row 0, and
            // the Edit... button goes below them.
            Grid g = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition(),
                    new RowDefinition(),
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(),
                    new ColumnDefinition(),
                }
            };

            TextBlock t = new TextBlock();

            t.Text = "Color:";
            t.SetValue(Grid.RowProperty, 0);
            t.Margin = new Thickness(5);
            t.VerticalAlignment = VerticalAlignment.Center;

            g.Children.Add(t);


            // The colour button's content is a horizontal stack: an "Edit" caption, then a
            // 100-wide swatch filled with the mesh colour. btnRegionColor_Click finds the swatch
            // as Children[1], so this order must be kept.
            Button b;
            StackPanel sp = new StackPanel();

            sp.Orientation = Orientation.Horizontal;

            t = new TextBlock();

            t.Text = "Edit";
            t.Margin = new Thickness(2);

            sp.Children.Add(t);


            t = new TextBlock();

            t.Background = new SolidColorBrush(mesh.GetColor());
            t.Width = 100;
            t.Margin = new Thickness(2);

            sp.Children.Add(t);


            b = new Button();

            b.Content = sp;

            b.Click += btnRegionColor_Click;

            // The mesh travels with the button through Tag, and the click handler reads it back
            // from there.
            b.Tag = mesh;
            b.SetValue(Grid.RowProperty, 0);
            b.SetValue(Grid.ColumnProperty, 1);
            b.Margin = new Thickness(5);

            g.Children.Add(b);


            b = new Button();

            b.Content = "Edit...";

            b.Click += btnRegionEdit_Click;

            b.Tag = mesh;
            // Row 3 is beyond the two defined rows. WPF places an out-of-range row index in the
            // last row, so this button appears in row 1, column 0.
            b.SetValue(Grid.RowProperty, 3);
            b.Margin = new Thickness(5);

            g.Children.Add(b);

            return g;
        }

        /// <summary>
        /// Reads the button from e.Source and its mesh from Tag, as set up in MakeRegionGrid. It
        /// then opens the picker seeded with the mesh's current colour and owned by OwnerWindow, so
        /// the dialog is modal to that window.
        /// </summary>
        private void btnRegionColor_Click(object sender, RoutedEventArgs e)
        {
            Button b = e.Source as Button;
            mesh mesh = b.Tag as mesh;

            ColorPickerDialog clr = new ColorPickerDialog(mesh.GetColor());

            clr.Owner = OwnerWindow;

            bool? val = clr.ShowDialog();

            // ShowDialog returns null or false when the user cancels. Only an explicit true
            // applies the colour.
            if (val.HasValue)
            {
                if (val == true)
                {
                    mesh.SetColor(clr.Color); 

                    // The swatch is repainted from mesh.GetColor() rather than from clr.Color, so
                    // the popup shows whatever the mesh actually holds after SetColor.
                    TextBlock t = (b.Content as StackPanel).Children[1] as TextBlock;

                    t.Background = new SolidColorBrush(mesh.GetColor());
                }
            }
        }

        /// <summary>
        /// Ignores which mesh was clicked and opens the general region editor.
        /// </summary>
        private void btnRegionEdit_Click(object sender, RoutedEventArgs e)
        {
            EditRegions();
        }


        #endregion

        #region Left Sidebar

        /// <summary>
        /// Toggles ViewSidebarMenuIsChecked and derives three visibilities from it. The scroll
        /// viewer and the close button are visible while it is checked, and the open button is
        /// visible only when it is not. OpenSidebar and CloseSidebar force the same two states
        /// directly.
        /// </summary>
        public void ViewSidebarClicked()
        {
            ViewSidebarMenuIsChecked = !ViewSidebarMenuIsChecked;

            if (ViewSidebarMenuIsChecked == true)
            {
                SidebarScrollViewerVisibility = Visibility.Visible; 

                OpenSidebarButtonVisibility = System.Windows.Visibility.Collapsed;
                CloseSidebarButtonVisibility = System.Windows.Visibility.Visible;
            }
            else
            {
                SidebarScrollViewerVisibility = Visibility.Collapsed; 

                OpenSidebarButtonVisibility = System.Windows.Visibility.Visible;
                CloseSidebarButtonVisibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Forces the closed state whatever the current one, leaving the flag and the three
        /// visibilities in the same combination ViewSidebarClicked produces.
        /// </summary>
        public void CloseSidebar()
        {
            ViewSidebarMenuIsChecked = false;

            SidebarScrollViewerVisibility = Visibility.Collapsed; 
            CloseSidebarButtonVisibility = System.Windows.Visibility.Collapsed;
            OpenSidebarButtonVisibility = System.Windows.Visibility.Visible;
        }


        /// <summary>
        /// Forces the open state, the mirror image of CloseSidebar.
        /// </summary>
        public void OpenSidebar()
        {
            ViewSidebarMenuIsChecked = true; 

            SidebarScrollViewerVisibility = Visibility.Visible;
            CloseSidebarButtonVisibility = System.Windows.Visibility.Visible;
            OpenSidebarButtonVisibility = System.Windows.Visibility.Collapsed;
        }

        #endregion

        #region Other UI Stuff

        /// <summary>
        /// Registers the project's mesh and its blockage, inlet, outlet and wall collections with
        /// the lit 3D draw lists, and the overlay collections with the unlit lists. CreateCVPlot
        /// and RemoveAxisDisplay only Clear and Add on these same objects, so the registered
        /// instances must be kept rather than replaced.
        /// </summary>
        private void AddPersistentItemsToDraw()
        {
            // The mesh is added as a single drawable, while each boundary group is added as a
            // whole list.
            IndividualThingsToDraw3D.Add(CFD0prj.RegionMesh);

            ListsofThingsToDraw3D.Add(CFD0prj.Blockages);
            ListsofThingsToDraw3D.Add(CFD0prj.Inlets);
            ListsofThingsToDraw3D.Add(CFD0prj.Outlets);
            ListsofThingsToDraw3D.Add(CFD0prj.Walls);


            // The overlays are only lines and planes, which is why they are kept apart from the
            // lit geometry.
            ListsofUnlitThingsToDraw3D.Add(ControlVolumePlotLines);
            ListsofUnlitThingsToDraw3D.Add(VectorPlotLines);
            ListsofUnlitThingsToDraw3D.Add(FloodPlotPlanes);
            ListsofUnlitThingsToDraw3D.Add(AxisDisplayItems);


        }
        #endregion

        #region Other UI Events
        /// <summary>
        /// Empties the axis overlay and flags a redraw. The collection stays registered, so
        /// anything added to it later is drawn again.
        /// </summary>
        private void RemoveAxisDisplay()
        {
            AxisDisplayItems.Clear();
            DrawingNeeded = true; 
        }
        #endregion
    }
}
