/*
 * Builds and recolours a 2D drawing from a project's sketch grids: either one level's plan, with
 * zone outlines traced along wall cells, duct strips, junction squares and flow arrows, or a
 * vertical cut that stacks the zones crossed on each level as rectangles. LoadSlice or
 * LoadVerticalSlice fills the drawable collections that the container draws through
 * ListsofThingsToDraw, and the Show flags swap result overlays in and out of that list. The Update
 * display methods colour those same drawables from result values and range tables, directly or via
 * an AnimationController. Tracing reads project.SketchArrays, so the sketch level must be selected
 * first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.Windows;
using ContamBase;
using ContamBase.nsLevel;
using OpenTK;
using OpenGLViewModel;
using OpenGLViewModel._2D;
using ShapePrimitives;

namespace Contam_Results_Viewer
{
    /// <summary>
    /// A drawable 2D container that keeps each kind of shape of one slice in its own collection and
    /// supplies a Tooltip with ambient results. Grid cells map to drawing units through
    /// CellMultiplier, so the cell at column c, row r sits at (5c, 5r); x follows the column index
    /// and y the row index throughout.
    /// </summary>
    public class BuildingSlice : Container2D,ITooltip
    {
        

        private MainWindowViewModel MWViewModel;
        private string name;
        /// <summary>
        /// Display label for the slice; SetLevel copies the level's name into it, and
        /// LoadVerticalSlice composes it from the cut index and look direction.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// Outline colour shared by duct strips and by junction and terminal squares, which are
        /// filled white and told apart from the black walls by this outline.
        /// </summary>
        static public Color DuctColor = Color.FromArgb(255, 208, 150, 255);
        /// <summary>
        /// Drawing units per sketch grid cell; every grid coordinate is multiplied by this before
        /// it becomes a vertex, so column 8 becomes x = 40.
        /// </summary>
        public const int CellMultiplier = 5;
        /// <summary>
        /// Half-width in drawing units for duct strips, junction squares and result arrows. With a
        /// 5-unit cell a duct strip is 4 units wide, and the junction square for column 8 spans x =
        /// 38 to 42.
        /// </summary>
        public const int CellRadius=2;

        public delegate void SizeChangedDelegate();
        /// <summary>
        /// Raised after SetWidth or SetHeight so the host can lay itself out again; the null checks
        /// in those overrides skip it when nobody has subscribed.
        /// </summary>
        public event SizeChangedDelegate SizeChanged;
        /// <summary>
        /// Result kind selected for the slice; this class only stores it, and the caller picks the
        /// matching Update display method.
        /// </summary>
        public enum eDisplayType
        {
            Concentrations,
            Pressures,
            Temperatures,
            Density
        }
        /// <summary>
        /// Compass heading, used both as the step direction while tracing walls and ducts and as
        /// the look direction of a vertical cut.
        /// </summary>
        public enum enuDirection
        {
            North,
            South,
            East,
            West
        }

        /// <summary>
        /// Side state carried while tracing a zone outline; together with the code of the cell
        /// reached, it decides the next heading and the next side in FollowWall.
        /// </summary>
        public enum enuWallSide
        {
            Below,
            Left,
            Right,
            Above
        }
        /// <summary>
        /// Black wall segments: runs leaving corner and wall codes in a plan slice, or rectangle
        /// edges in a vertical slice.
        /// </summary>
        private ObservableCollection<OpenGLDrawable> WallLines;
        /// <summary>
        /// Zone fills; TestForHoles may replace entries in place, so positions matter. Each entry
        /// must implement IZonePointer, because the Update display methods cast to it.
        /// </summary>
        private ObservableCollection<OpenGLDrawable> ZonePolygons;
        /// <summary>
        /// Duct outlines: oglDuct for straight runs and TessellatedDuct for runs with a turn.
        /// </summary>
        private ObservableCollection<OpenGLDrawable> Ducts;
        /// <summary>
        /// Flow arrows for ducts, drawn only while ShowDuctFlows has added this collection to the
        /// draw list.
        /// </summary>
        private ObservableCollection<OpenGLDrawable> DuctResults;
        /// <summary>
        /// Squares for junctions whose type is not above zero; positive types go to Terminals
        /// instead.
        /// </summary>
        private ObservableCollection<OpenGLDrawable> Junctions;
        /// <summary>
        /// Path flow arrows, in the draw list only while ShowPathFlows is true.
        /// </summary>
        private ObservableCollection<OpenGLDrawable> PathResults;
        /// <summary>
        /// Squares for junctions with a positive type, drawn while terminal flows are hidden.
        /// </summary>
        private ObservableCollection<OpenGLDrawable> Terminals;
        /// <summary>
        /// Arrows that take the place of the Terminals squares while ShowTermFlows is true.
        /// </summary>
        private ObservableCollection<OpenGLDrawable> TerminalResults;
        /// <summary>
        /// Passed to each result arrow when it is created; LoadSlice stores it before SetLevel,
        /// because ProcessPaths and ProcessDucts read it there.
        /// </summary>
        private AnimationController AnimController;
        /// <summary>
        /// Whether 1D zones show their internal variation; handed to each 1D zone drawable when
        /// ProcessZones builds it.
        /// </summary>
        private bool Zone1DDisplay;
        /// <summary>
        /// Range table handed to the 1D zone drawables at build time; UpdateConcDisplay later
        /// replaces it on each of them.
        /// </summary>
        private ObservableCollection<Range> ConcenRanges;
        /// <summary>
        /// Level drawn in a plan slice; a vertical slice does not set it, so Level, LevelUp and
        /// LevelDown rely on an earlier LoadSlice.
        /// </summary>
        ILevel ContamLevel;
        /// <summary>
        /// Project whose sketch arrays and element lists every lookup here uses; both Load methods
        /// set it before any tracing.
        /// </summary>
        private ContamBase.clsProject project;
        /// <summary>
        /// Largest grid row and column the slice covers; FollowWall abandons a trace that steps
        /// past them, and the Load methods size the canvas from them.
        /// </summary>
        private int MaxRow;
        private int MaxCol;
        /// <summary>
        /// Backing store for DisplayType only; nothing here branches on it.
        /// </summary>
        private eDisplayType displayType;
        /// <summary>
        /// The three Show flags are read directly by the Update display methods to decide which
        /// overlays to colour.
        /// </summary>
        private bool showPathFlows;
        private bool showTermFlows;
        private bool showDuctFlows;

        /// <summary>
        /// Sets up an empty white container with a light grey outline and creates the eight
        /// drawable collections once, so later loads clear and refill the same instances that are
        /// already in the draw list.
        /// </summary>
        public BuildingSlice(MainWindowViewModel mwvm)
            : base()
        {
            this.SetDrawFunction(OpenGLViewModel._2D.Container2DDrawFunction.Draw);
            this.SetOutlineColor(Colors.LightGray);
            this.SetColor(Colors.White);
            this.WallLines = new ObservableCollection<OpenGLDrawable>();
            this.ZonePolygons = new ObservableCollection<OpenGLDrawable>();
            this.Ducts = new ObservableCollection<OpenGLDrawable>();
            this.DuctResults = new ObservableCollection<OpenGLDrawable>();
            this.TerminalResults = new ObservableCollection<OpenGLDrawable>();
            this.Terminals = new ObservableCollection<OpenGLDrawable>();
            this.Junctions = new ObservableCollection<OpenGLDrawable>();
            this.PathResults = new ObservableCollection<OpenGLDrawable>();
            // Only the base geometry is registered here, zone fills first, then walls, ducts,
            // terminals and junctions; the result overlays join later through the Show setters.
            this.ListsofThingsToDraw.Add(this.ZonePolygons);
            this.ListsofThingsToDraw.Add(this.WallLines);
            this.ListsofThingsToDraw.Add(this.Ducts);
            this.ListsofThingsToDraw.Add(this.Terminals);
            this.ListsofThingsToDraw.Add(this.Junctions);
            // Default zoom until a Load method overwrites it.
            this.Zoom = 2f;
            MWViewModel = mwvm;
        }

        /// <summary>
        /// Read-only; the level changes only through SetLevel, LevelUp or LevelDown, so the
        /// drawables are rebuilt together with it.
        /// </summary>
        public ILevel Level { get
        {
            return ContamLevel;
        } }

        /// <summary>
        /// Plain stored value; setting it does not recolour anything.
        /// </summary>
        public eDisplayType DisplayType { get { return displayType; } set { displayType = value; } }
        /// <summary>
        /// Adds or removes PathResults in the draw list; the arrows themselves are built by
        /// ProcessPaths whatever this flag holds.
        /// </summary>
        public bool ShowPathFlows
        {
            get { return showPathFlows; }
            set
            {
                showPathFlows = value;
                if (showPathFlows == false)
                {
                    ListsofThingsToDraw.Remove(PathResults);

                }
                else
                {
                    ListsofThingsToDraw.Add(PathResults);
                }
            }
        }
        /// <summary>
        /// Swaps the terminal markers: true draws the TerminalResults arrows in place of the
        /// Terminals squares, false restores the squares. The Update display methods also colour
        /// Terminals only while this is false.
        /// </summary>
        public bool ShowTermFlows
        {
            get { return showTermFlows; }
            set
            {
                showTermFlows = value;
                if (showTermFlows == false)
                {
                    ListsofThingsToDraw.Add(Terminals);
                    ListsofThingsToDraw.Remove(TerminalResults);

                }
                else
                {
                    ListsofThingsToDraw.Add(TerminalResults);
                    ListsofThingsToDraw.Remove(Terminals);
                }
            }
        }
        /// <summary>
        /// Adds or removes DuctResults; the duct outlines in Ducts stay drawn either way.
        /// </summary>
        public bool ShowDuctFlows
        {
            get { return showDuctFlows; }
            set
            {
                showDuctFlows = value;
                if (showDuctFlows == false)
                {
                    ListsofThingsToDraw.Remove(DuctResults);

                }
                else
                {
                    ListsofThingsToDraw.Add(DuctResults);
                }
            }
        }
        /// <summary>
        /// Base sizing runs first, then the event, so listeners read the new height.
        /// </summary>
        public override void SetHeight(float Height)
        {
            base.SetHeight(Height);
            if (SizeChanged != null)
            {
                SizeChanged();
            }
        }
        /// <summary>
        /// Same order as SetHeight, for the width.
        /// </summary>
        public override void SetWidth(float Width)
        {
            base.SetWidth(Width);
            if (SizeChanged != null)
            {
                SizeChanged();
            }
        }

        /// <summary>
        /// Builds a plan slice for one level: stores the settings, rebuilds the level's drawables
        /// through SetLevel, then sizes the canvas. Problems inside tracing show message boxes or
        /// throw; the returned IsError stays false in this method.
        /// </summary>
        public bool LoadSlice(ContamBase.clsProject project, int LevelNumber, int MaxCol, int MaxRow, eDisplayType DisplayType,float Zoom,bool ShowPathFlows,bool ShowTermFlows,bool ShowDuctFlows,bool Zone1DDisplay,ObservableCollection<Range> ConcenRanges,AnimationController AnimController)
        {
            bool IsError = false;
           
                // These must be set before SetLevel below, which reads MaxRow, MaxCol, project,
                // Zone1DDisplay, ConcenRanges and AnimController while it traces and builds
                // drawables.
                this.MaxCol = MaxCol;
                this.MaxRow = MaxRow;
                this.project = project;
                this.Zoom = Zoom;
                this.AnimController = AnimController;
                this.Zone1DDisplay = Zone1DDisplay;
                this.ConcenRanges = ConcenRanges;

                #region Create Renderable Data For Level
                // The Show setters edit the draw list at once, before the level geometry exists;
                // SetLevel then clears and refills the same collections they refer to.
                this.DisplayType = DisplayType;
                this.ShowPathFlows = ShowPathFlows;
                this.ShowTermFlows = ShowTermFlows;
                this.ShowDuctFlows = ShowDuctFlows;
                // levels is indexed by LevelNumber as given; SetLevel then switches the sketch
                // arrays to that level's nr before tracing.
                this.SetLevel(project.levels[LevelNumber]);
                #endregion

                #region Set Canvas Sizes/Zoom
                // One cell of margin on each side: MaxCol 40 gives a width of (40 + 2) * 5 = 210
                // units.
                this.BaseWidth = ((MaxCol + 2) * CellMultiplier);
                this.BaseHeight = ((MaxRow + 2) * CellMultiplier);

                #endregion
           
            return IsError;

        }

        /// <summary>
        /// Rebuilds every plan drawable for ContamLevel; LevelUp and LevelDown reuse it, with
        /// MaxRow and MaxCol from the last load still bounding the trace. The sketch arrays are
        /// switched first because all tracing reads them, and zones are traced before TestForHoles
        /// patches them.
        /// </summary>
        public void SetLevel(ILevel ContamLevel)
        {
            this.ContamLevel = ContamLevel;
            // Selects which level's Walls, Zones and Ducts grids SketchArrays exposes; without it
            // the tracers would read the previously selected level.
            project.SketchArrays.SetLevelByNumber(ContamLevel.nr);
            ProcessWalls();
            ProcessZones(Zone1DDisplay);
            // Must follow ProcessZones, because it looks up the zone drawables just created and
            // replaces those that contain holes. Its return value is not used here.
            TestForHoles();
            ProcessDucts();
            ProcessPaths();
            this.Name=ContamLevel.Name;
        }

        /// <summary>
        /// Builds a vertical cut through all levels along one sketch row or column. Only walls and
        /// zone rectangles are drawn; ducts, junctions and paths are not built, and ContamLevel is
        /// not changed.
        /// </summary>
        public bool LoadVerticalSlice(ContamBase.clsProject project, int Number, bool IsIndexARow, enuDirection lookDirection, int MaxCol, int MaxRow, eDisplayType DisplayType, float Zoom, bool ShowPathFlows, bool ShowTermFlows, bool ShowDuctFlows)
        {
            this.project = project;
         
            #region Calculate Rows and Columns
            // A row cut runs across columns, so its width is the column bound of Walls; a column
            // cut runs across rows and uses the row bound.
            if (IsIndexARow)
            {
                this.MaxCol = project.SketchArrays.Walls.GetUpperBound(1);
            }
            else
            {
                this.MaxCol = project.SketchArrays.Walls.GetUpperBound(0);
            }
            // Height in grid units is the sum of each level's Delht doubled and truncated, plus 4
            // for margins: levels of 3.0 and 2.5 give 6 + 5 + 4 = 15, i.e. 75 drawing units.
            // levels is read with keys 1 through Count.
            this.MaxRow = 0;
            for (int lvl = 1; lvl <= project.levels.Count; lvl++)
            {
                this.MaxRow += (int)(project.levels[lvl].Delht * 2);
            }
            this.MaxRow += 4;
            // Names follow the cut and the direction, e.g. "Row 12 North"; for a column cut
            // anything other than West is labelled East.
            if (IsIndexARow)
            {
                if (lookDirection == enuDirection.North)
                {
                    this.Name = "Row " + Number.ToString() + " North";
                }
                else
                {
                    this.Name = "Row " + Number.ToString() + " South";
                }
            }
            else
            {
                if (lookDirection == enuDirection.West)
                {
                    this.Name = "Col " + Number.ToString() + " West";
                }
                else
                {
                    this.Name = "Col " + Number.ToString() + " East";
                }
            }
            #endregion

            #region Set Canvas Sizes/Zoom
            // No margin term here, unlike LoadSlice; the 4 extra rows above give the vertical
            // margin.
            this.BaseWidth = this.MaxCol * CellMultiplier;
            this.BaseHeight = this.MaxRow * CellMultiplier;
            #endregion

            #region Create Polygons for Zones
           
            // Also switches SketchArrays to each level in turn, from the highest number down,
            // leaving level 1 selected afterwards.
            this.CreateVerticalPolygons(Number, IsIndexARow, lookDirection);


            #endregion


            #region Do Other Stuff
            // Applied after the geometry; the Show setters add the overlay collections to the draw
            // list even though this method builds no overlays.
            this.DisplayType = DisplayType;
            this.Zoom = Zoom;
            this.ShowPathFlows = ShowPathFlows;
            this.ShowTermFlows = ShowTermFlows;
            this.ShowDuctFlows = ShowDuctFlows;
            #endregion
          
            return false;

        }
        

        /// <summary>
        /// Draws wall segments from the level's icons: each cell whose code starts a run east,
        /// south or both gets one line per direction, from that cell to where the matching follower
        /// stops. Codes not listed produce nothing.
        /// </summary>
        private void ProcessWalls()
        {
            this.WallLines.Clear();
            foreach (ContamBase.nsIcons.clsIcon icon in this.ContamLevel.Icons)
            {
                switch (icon.icon)
                {
                    // 14 is the code FollowWall marks as a top left corner, so runs leave it both
                    // east and south.
                    case 14:
                        this.AddWallEast(icon);
                        this.AddWallSouth(icon);
                        break;
                    // Horizontal-wall cells (11) and the intersection codes 17 and 21 start only
                    // an eastward run; each horizontal cell starts its own line.
                    case 11:
                    case 17:
                    case 21:
                        this.AddWallEast(icon);

                        break;
                    // These codes start only a southward run.
                    case 12:
                    case 15:
                    case 20:
                        this.AddWallSouth(icon);
                        break;
                    // These codes start runs both east and south, like 14.
                    case 18:
                    case 19:
                    case 22:
                        AddWallEast(icon);
                        AddWallSouth(icon);
                        break;
                }
            }

        }

        /// <summary>
        /// Draws one black line from the icon cell south to where FollowWallSouth stops: the first
        /// cell below it that is not a vertical wall (12).
        /// </summary>
        private void AddWallSouth(ContamBase.nsIcons.clsIcon icon)
        {

            int row = icon.row;
            int col = icon.col;
            // The follower stops early only on reaching (0, 0), which a southward walk from a
            // valid cell never does, so the walk ends on the first non-12 cell.
            FollowWallSouth(ref row, ref col, 0, 0);
           
                // From the icon at row 2, col 3 to a stop at row 7 this gives a line from (15, 10)
                // to (15, 35).
                Line2D temp= new Line2D(icon.col * CellMultiplier, icon.row * CellMultiplier, col * CellMultiplier, row * CellMultiplier);
                temp.SetDrawFunction(OpenGLViewModel._2D.Line2DDrawFunction.Draw);
                temp.SetColor(Colors.Black);
                this.WallLines.Add(temp);

            
        }

        /// <summary>
        /// Eastward counterpart of AddWallSouth over horizontal cells (11): from row 2, col 3
        /// stopping at col 9 it draws (15, 10) to (45, 10).
        /// </summary>
        private void AddWallEast(ContamBase.nsIcons.clsIcon icon)
        {

            int row = icon.row;
            int col = icon.col;
            FollowWallEast(ref row, ref col, 0, 0);

            Line2D temp = new Line2D(icon.col * CellMultiplier, icon.row * CellMultiplier, col * CellMultiplier, row * CellMultiplier);
            temp.SetDrawFunction(OpenGLViewModel._2D.Line2DDrawFunction.Draw);
            temp.SetColor(Colors.Black);
            WallLines.Add(temp);
        }
        
        /// <summary>
        /// Traces one outline per numbered zone icon and picks the drawable by two tests: whether
        /// the trace met a concave turn, and whether the zone's cdaxis is above zero. Concave
        /// outlines are tessellated; cdaxis above zero selects the 1D zone types, which also
        /// receive the range table and the 1D display flag.
        /// </summary>
        private void ProcessZones(bool Zone1DDisplay)
        {
            this.ZonePolygons.Clear();
            ObservableCollection<Vector2> Points;
            bool Concave;

            for (int i = 0; i < this.ContamLevel.Icons.Count; i++)
            {
                var CurrentIcon = ContamLevel.Icons[i];
                // Zone icons are codes 5 and 6; icons with a number of 0 or less are skipped, and
                // the number indexes project.ZoneList.
                if (IsZone(CurrentIcon.icon) && CurrentIcon.number>0)
                {

                    // The trace starts from the zone icon's own cell and scans toward smaller rows
                    // for the enclosing wall.
                    Points = FollowWall(CurrentIcon.row, CurrentIcon.col, out Concave);
                    if (Concave)
                    {
                        if (this.project.ZoneList[CurrentIcon.number].cdaxis > 0)
                        {
                            _1DZoneTessillated temp = new _1DZoneTessillated(project.ZoneList[CurrentIcon.number],Points);
                            temp.Display1DZone = Zone1DDisplay;
                            temp.ConcenRanges = this.ConcenRanges;

                            // TessilatePolygon is called on a fresh Tessellator until it returns
                            // false; the drawable is added only after that.
                            bool Success = false;
                            while (Success == false)
                            {
                                Success = !(new OpenGLViewModel._2D.Tessellator()).TessilatePolygon(temp);
                            }

                            temp.SetDrawFunction(_1DZoneTessillated._1DZoneTessellatedDrawFunction.Draw);
                            this.ZonePolygons.Add(temp);
                            
                        }
                        else
                        {
                            ZoneTessellatedPolygon temp = new ZoneTessellatedPolygon();
                            temp.InitialPoints = Points;
                            temp.Zone = this.project.ZoneList[CurrentIcon.number];
                            bool Success = false;
                            while (Success == false)
                            {
                                Success = !(new OpenGLViewModel._2D.Tessellator()).TessilatePolygon((OpenGLViewModel._2D.TessellatedPolygon2D)temp);
                            }

                            temp.SetDrawFunction(OpenGLViewModel._2D.TessellatedPolygon2DDrawFunction.Draw);
                            this.ZonePolygons.Add(temp);
                        }

                    }
                    else
                    {
                        // Convex outlines keep the raw point list and need no tessellation.
                        if (this.project.ZoneList[CurrentIcon.number].cdaxis > 0)
                        {
                            _1DZone temp = new _1DZone(project.ZoneList[CurrentIcon.number], Points);
                            temp.Display1DZone = Zone1DDisplay;
                            temp.ConcenRanges = this.ConcenRanges;

                            temp.SetDrawFunction(_1DZone._1DZoneDrawFunction.Draw);
                            this.ZonePolygons.Add(temp);
                        }
                        else
                        {
                            // Plain zone: a simple polygon filled from the traced points and bound
                            // to its zone entry for later colouring.
                            ZonePolygon temp = new ZonePolygon();
                            temp.SetDrawFunction(OpenGLViewModel._2D.Polygon2DDrawFunction.Draw);
                            temp.Points = Points;
                            temp.Zone = this.project.ZoneList[CurrentIcon.number];
                            this.ZonePolygons.Add(temp);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Wall codes are the closed range 11 to 22.
        /// </summary>
        public static bool IsWall(int intType)
        {
            if (intType > 10 && intType < 23)
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Only codes 5 and 6 count as zone icons.
        /// </summary>
        private bool IsZone(int intType)
        {
            if (intType == 5 || intType == 6)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks the wall grid around the zone that contains (row, col) and returns its vertices in
        /// drawing units, or null after a message box when the grid cannot be followed. From the
        /// start cell it scans toward smaller rows until a wall cell, picks a first heading from
        /// that cell's code, and at each later stop the code plus the current Start side choose the
        /// next heading. Concave reports whether a flagged turn combination occurred.
        /// </summary>
        private ObservableCollection<Vector2> FollowWall(int row,int col,out bool Concave)
        {
            ObservableCollection<Vector2> Points = new ObservableCollection<Vector2>();
            int xCol, xRow, LowRow;
            enuWallSide Start;
            enuDirection Direction;
            bool loop = true;
            // DCO sums the turns with a sign, +1 for one turning sense and -1 for the other; only
            // loops whose total is not negative are accepted.
            int DCO=0;  //Direction change offset
            Concave = false;
            // Repeats while a completed loop has a negative DCO, each time scanning from a higher
            // start (a smaller row).
            while(loop==true)
            {
                DCO = 0;
                // Steps off the current cell first, then keeps moving to smaller row indexes over
                // empty cells (0) until a wall code appears.
                row--;
                while (project.SketchArrays.Walls[row, col] == 0)
                {
                    row--;
                }
                // xRow and xCol mark where the loop starts; the followers stop when they return to
                // it, and LowRow begins there to record the smallest row the loop reaches.
                xRow = row;
                xCol = col;
                LowRow = xRow;
                // Only 11, 17, 21 and 16 are handled as the first wall above a zone.
                switch (project.SketchArrays.Walls[row,col])
                {
                    case 11: //Horizontal Wall
                        if (project.SketchArrays.Walls[row, col] != 11)
                        {
                            Points.Add(new Vector2(col*CellMultiplier, row * CellMultiplier));
                        }
                        // The zone lies below this wall, so the trace first heads east along it.
                        Start = enuWallSide.Below;
                        FollowWallEast(ref row, ref col, xRow, xCol);
                        Direction = enuDirection.East;
                        break;
                    // Intersections also become the first vertex, and the trace heads east with
                    // the zone below.
                    case 17: //Intersecion
                    case 21:
                        Points.Add(new Vector2(col*CellMultiplier, row * CellMultiplier));
                        Start = enuWallSide.Below;
                        FollowWallEast(ref row, ref col, xRow, xCol);
                        Direction = enuDirection.East;
                        break;
                    // From this cell the trace heads north with the zone on its right, and the
                    // outline is marked concave at once.
                    case 16:    //Bottom Left corner)
                        Points.Add(new Vector2(col*CellMultiplier, row * CellMultiplier));
                        Start = enuWallSide.Right;
                        FollowWallNorth(ref row, ref col, xRow, xCol);
                        Direction = enuDirection.North;
                        Concave = true;
                        break;
                    // Any other first wall code shows a message and returns null.
                    default:
                        MessageBox.Show("An incorrect icon found in the project file.", "Invalid Icon",MessageBoxButton.OK);
                        return null;

                }
                // Each pass records the current cell as a vertex, then the code at that cell
                // together with Start, and at crossings also the heading, picks the follower for
                // the next run. Straight wall cells never become vertices because the followers
                // step over them.
                while (row != xRow || col != xCol)
                {
                    Points.Add(new Vector2(col * CellMultiplier, row * CellMultiplier));
                    switch (project.SketchArrays.Walls[row,col])
                    {
                        // At 14 the turn depends only on Start: Below and Right count +1, Above
                        // and Left count -1, and Above also marks the outline concave.
                        case 14:    //Top Left Corner)
                            switch (Start)
                            {
                                case enuWallSide.Below:
                                    FollowWallSouth(ref row, ref col, xRow, xCol);
                                    Direction = enuDirection.South;
                                    Start = enuWallSide.Right;
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Right:
                                    FollowWallEast(ref row, ref col, xRow, xCol);
                                    Direction = enuDirection.East;
                                    Start = enuWallSide.Below;
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Above:
                                    FollowWallSouth(ref row, ref col, xRow, xCol);
                                    Start = enuWallSide.Left;
                                    Direction = enuDirection.South;
                                    DCO = DCO - 1;
                                    Concave = true;
                                    break;
                                case enuWallSide.Left:
                                    FollowWallEast(ref row, ref col, xRow, xCol);
                                    Start = enuWallSide.Above;
                                    Direction = enuDirection.East;
                                    DCO = DCO - 1;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        // At 15, Below and Left count +1, Right and Above count -1, and Right also
                        // marks the outline concave.
                        case 15:    //Top Right corner)
                            switch (Start)
                            {
                                case enuWallSide.Below:
                                    FollowWallSouth(ref row, ref col, xRow, xCol);
                                    Direction = enuDirection.South;
                                    Start = enuWallSide.Left;
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Left:
                                    FollowWallWest(ref row, ref col, xRow, xCol);
                                    Direction = enuDirection.West;
                                    Start = enuWallSide.Below;
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Right:
                                    FollowWallWest(ref row, ref col, xRow, xCol);
                                    Direction = enuDirection.West;
                                    Start = enuWallSide.Above;
                                    DCO = DCO - 1;
                                    Concave = true;
                                    break;
                                case enuWallSide.Above:
                                    FollowWallSouth(ref row, ref col, xRow, xCol);
                                    Direction = enuDirection.South;
                                    Start = enuWallSide.Right;
                                    DCO = DCO - 1;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        // At 16, Left and Above count +1, Below and Right count -1, and Below also
                        // marks the outline concave.
                        case 16:    //Bottom right corner)
                            switch (Start)
                            {
                                case enuWallSide.Left:
                                    FollowWallWest(ref row, ref col, xRow, xCol);
                                    Direction = enuDirection.West;
                                    Start = enuWallSide.Above;
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Below:
                                    FollowWallNorth(ref row, ref col, xRow, xCol);
                                    Direction = enuDirection.North;
                                    Start = enuWallSide.Right;
                                    DCO = DCO - 1;
                                    Concave = true;
                                    break;
                                case enuWallSide.Right:
                                    FollowWallWest(ref row, ref col, xRow, xCol);
                                    Direction = enuDirection.West;
                                    Start = enuWallSide.Below;
                                    DCO = DCO - 1;
                                    break;
                                case enuWallSide.Above:
                                    FollowWallNorth(ref row, ref col, xRow, xCol);
                                    Direction = enuDirection.North;
                                    Start = enuWallSide.Left;
                                    DCO = DCO + 1;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        // At 17, Above and Right count +1, Left and Below count -1, and Left also
                        // marks the outline concave.
                        case 17: //Intersection Top
                            switch (Start)
                            {
                                case enuWallSide.Above:
                                    FollowWallNorth(ref row, ref col, xRow, xCol);
                                    Direction = enuDirection.North;
                                    Start = enuWallSide.Right;
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Left:
                                    FollowWallEast(ref row, ref col, xRow, xCol);
                                    Direction = enuDirection.East;
                                    Start = enuWallSide.Below;
                                    DCO = DCO - 1;
                                    Concave = true;
                                    break;
                                case enuWallSide.Below:
                                    FollowWallNorth(ref row, ref col, xRow, xCol);
                                    Start = enuWallSide.Left;
                                    Direction = enuDirection.North;
                                    DCO = DCO - 1;
                                    break;
                                case enuWallSide.Right:
                                    FollowWallEast(ref row, ref col, xRow, xCol);
                                    Direction = enuDirection.East;
                                    Start = enuWallSide.Above;
                                    DCO = DCO + 1;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        // At 18, Right turns east with Start set from the incoming heading, Above
                        // turns north and Below south, each counting +1; Left keeps going north or
                        // south with no turn counted.
                        case 18: // Crossover
                            switch (Start)
                            {
                                case enuWallSide.Right: //Flowing West
                                    switch (Direction)
                                    {
                                        case enuDirection.North:
                                            Start = enuWallSide.Below;
                                            break;
                                        case enuDirection.South:
                                            Start = enuWallSide.Above;
                                            break;
                                        default:
                                            break;
                                    }
                                    Direction = enuDirection.East;
                                    FollowWallEast(ref row, ref col, xRow, xCol);
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Above: //Flowing West

                                    Start = enuWallSide.Right;
                                    Direction = enuDirection.North;
                                    FollowWallNorth(ref row, ref col, xRow, xCol);
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Below: //Flowing East
                                    Start = enuWallSide.Right;
                                    Direction = enuDirection.South;
                                    FollowWallSouth(ref row, ref col, xRow, xCol);
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Left: //Flowing West
                                    switch (Direction)
                                    {
                                        case enuDirection.North:
                                            FollowWallNorth(ref row, ref col, xRow, xCol);
                                            break;
                                        case enuDirection.South:
                                            FollowWallSouth(ref row, ref col, xRow, xCol);
                                            break;
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        // At 19, Below turns south with Start set from the incoming heading and
                        // counts +1; Above keeps going east or west uncounted; Left and Right turn
                        // west or east and count +1.
                        case 19: // Underpass
                            switch (Start)
                            {
                                case enuWallSide.Below:
                                    switch (Direction)
                                    {
                                        case enuDirection.West:
                                            Start = enuWallSide.Right;
                                            break;
                                        case enuDirection.East:
                                            Start = enuWallSide.Left;
                                            break;
                                        default:
                                            break;
                                    }
                                    Direction = enuDirection.South;
                                    FollowWallSouth(ref row, ref col, xRow, xCol);
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Above:
                                    switch (Direction)
                                    {
                                        case enuDirection.West:
                                            FollowWallWest(ref row, ref col, xRow, xCol);
                                            break;
                                        case enuDirection.East:
                                            FollowWallEast(ref row, ref col, xRow, xCol);
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                case enuWallSide.Left:
                                    Start = enuWallSide.Below;
                                    Direction = enuDirection.West;
                                    FollowWallWest(ref row, ref col, xRow, xCol);
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Right:
                                    Start = enuWallSide.Below;
                                    Direction = enuDirection.East;
                                    FollowWallEast(ref row, ref col, xRow, xCol);
                                    DCO = DCO + 1;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        // At 20, Above and Below turn north or south keeping Start on Left, Left
                        // turns west with Start set from the heading, each counting +1; Right
                        // keeps going north or south uncounted.
                        case 20: //Intersection Left
                            switch (Start)
                            {
                                case enuWallSide.Above:
                                    Start = enuWallSide.Left;
                                    Direction = enuDirection.North;
                                    FollowWallNorth(ref row, ref col, xRow, xCol);
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Below:
                                    Start = enuWallSide.Left;
                                    Direction = enuDirection.South;
                                    FollowWallSouth(ref row, ref col, xRow, xCol);
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Left:
                                    switch (Direction)
                                    {
                                        case enuDirection.North:
                                            Start = enuWallSide.Below;
                                            break;
                                        case enuDirection.South:
                                            Start = enuWallSide.Above;
                                            break;
                                        default:
                                            break;
                                    }
                                    Direction = enuDirection.West;
                                    FollowWallWest(ref row, ref col, xRow, xCol);
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Right:

                                    switch (Direction)
                                    {
                                        case enuDirection.North:
                                            FollowWallNorth(ref row, ref col, xRow, xCol);
                                            break;
                                        case enuDirection.South:
                                            FollowWallSouth(ref row, ref col, xRow, xCol);
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        // At 21, Above turns north, Left west and Right east, each counting +1;
                        // Below keeps going east or west uncounted.
                        case 21:
                            switch (Start)
                            {
                                case enuWallSide.Above:
                                    switch (Direction)
                                    {
                                        case enuDirection.East:
                                            Start = enuWallSide.Left;
                                            break;
                                        case enuDirection.West:
                                            Start = enuWallSide.Right;
                                            break;
                                    }
                                    Direction = enuDirection.North;
                                    FollowWallNorth(ref row, ref col, xRow, xCol);
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Below:
                                    switch (Direction)
                                    {
                                        case enuDirection.East:
                                            FollowWallEast(ref row, ref col, xRow, xCol);
                                            break;
                                        case enuDirection.West:
                                            FollowWallWest(ref row, ref col, xRow, xCol);
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                case enuWallSide.Left:
                                    Start = enuWallSide.Above;
                                    Direction = enuDirection.West;
                                    FollowWallWest(ref row, ref col, xRow, xCol);
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Right:
                                    Start = enuWallSide.Above;
                                    Direction = enuDirection.East;
                                    FollowWallEast(ref row, ref col, xRow, xCol);
                                    DCO = DCO + 1;
                                    break;
                                default:
                                    break;
                            }
                            break;
                        // At 22 every side turns and counts +1; Start is set from the incoming
                        // heading before the new heading is assigned.
                        case 22:
                            switch (Start)
                            {
                                case enuWallSide.Above:
                                    switch (Direction)
                                    {
                                        case enuDirection.East:
                                            Start = enuWallSide.Left;
                                            break;
                                        case enuDirection.West:
                                            Start = enuWallSide.Right;
                                            break;
                                    }
                                    Direction = enuDirection.North;
                                    FollowWallNorth(ref row, ref col, xRow, xCol);
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Below:
                                    switch (Direction)
                                    {
                                        case enuDirection.East:
                                            Start = enuWallSide.Left;
                                            break;
                                        case enuDirection.West:
                                            Start = enuWallSide.Right;
                                            break;
                                    }
                                    Direction = enuDirection.South;
                                    FollowWallSouth(ref row, ref col, xRow, xCol);
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Left:
                                    switch (Direction)
                                    {
                                        case enuDirection.North:
                                            Start = enuWallSide.Below;
                                            break;
                                        case enuDirection.South:
                                            Start = enuWallSide.Above;
                                            break;
                                    }
                                    Direction = enuDirection.West;
                                    FollowWallWest(ref row, ref col, xRow, xCol);
                                    DCO = DCO + 1;
                                    break;
                                case enuWallSide.Right:

                                    switch (Direction)
                                    {
                                        case enuDirection.North:
                                            Start = enuWallSide.Below;
                                            break;
                                        case enuDirection.South:
                                            Start = enuWallSide.Above;
                                            break;
                                    }
                                    Direction = enuDirection.East;
                                    FollowWallEast(ref row, ref col, xRow, xCol);
                                    DCO = DCO + 1;
                                    break;
                                default:
                                    break;
                            }
                            break;
                    }
                    // A follower that stops on an empty cell means the run ended without a wall
                    // code, so the trace is abandoned with null.
                    if (project.SketchArrays.Walls[row, col] == 0)
                    {
                        MessageBox.Show("Wall Follow failed to follow the wall.");
                        return null;
                    }
                    // Compares against MaxRow and MaxCol from the last load; stepping past them
                    // ends the trace with null.
                    if(row>this.MaxRow || col>this.MaxCol)
                    {
                        MessageBox.Show("Wall Follow went off of the edge of the sketchpad.");
                        return null;
                    }
                 
                    // Tracks the smallest row index on this loop, used as the restart point if the
                    // loop is rejected.
                    if (row < LowRow)
                    {
                        LowRow = row;
                    }
                }
                // A non-negative total accepts the loop: turns of +1, +1, -1 and +1 total 2 and
                // are kept, while a loop totalling -2 is rejected.
                if(DCO>=0)
                {
                    loop=false;
                }
                else
                {
                    // Drops the rejected points and restarts the scan two rows above the loop's
                    // top row: a top row of 10 makes LowRow 9, row is set to 9, and the loop's
                    // first step makes it 8.
                    Points.Clear();
                    LowRow=LowRow-1;
                    row = LowRow;

                }
               
            }
            // An empty result is reported but still returned, so the caller receives an empty
            // collection.
            if (Points.Count == 0)
            {
                MessageBox.Show("Polygon with no points");
            }
            return Points;
        }
        
        /// <summary>
        /// Moves one column east, then keeps moving while the cell is a horizontal wall (11); it
        /// stops on the first other code or as soon as it lands on (startrow, startcol). From col 3
        /// with 11 at cols 4 and 5 and 15 at col 6, col ends at 6.
        /// </summary>
        private void FollowWallEast(ref int row, ref int col, int startrow, int startcol)
        {
            col = col + 1;
            // Checked after every step because the start cell may itself be a horizontal wall
            // (11), which the while test would otherwise walk past.
            if(startrow==row && startcol==col)
		    {
			    return;
		    }
		    while (project.SketchArrays.Walls[row, col] == 11)//Horizontal Wall
            {
			    col = col+1;
			    if(startrow==row && startcol==col)
			    {
				    return;
			    }
		    }
      
	    }
        

        /// <summary>
        /// Southward counterpart, following vertical-wall cells (12) toward larger row indexes.
        /// </summary>
        private void FollowWallSouth(ref int row, ref int col, int startrow, int startcol)
        {
            row = row + 1;
            if (startrow == row && startcol == col)
            {
                return;
            }
            while (project.SketchArrays.Walls[row, col] == 12)//Vertical Wall
            {
                row = row + 1;
                if (startrow == row && startcol == col)
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Northward counterpart over vertical-wall cells (12), toward smaller row indexes.
        /// </summary>
        private void FollowWallNorth(ref int row, ref int col, int startrow, int startcol)
        {
            row = row - 1;
            if (startrow == row && startcol == col)
            {
                return;
            }
            while (project.SketchArrays.Walls[row, col] == 12)//Vertical Wall
            {
                row = row - 1;
                if (startrow == row && startcol == col)
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Westward counterpart over horizontal-wall cells (11), toward smaller column indexes.
        /// </summary>
        private void FollowWallWest(ref int row, ref int col, int startrow, int startcol)
        {
            col = col - 1;
            if (startrow == row && startcol == col)
            {
                return;
            }
            while (project.SketchArrays.Walls[row,col] == 11)//Horizontal Wall
            {
                col = col-1;
                if (startrow == row && startcol == col)
                {
                    return;
                }
            }
        }
        
        /// <summary>
        /// Asks ZoneHoleFinder for the holes on the current level and rebuilds each zone that has
        /// one as a ZoneTessellatedPolygon whose extra contours include the hole. Returns true
        /// without changes when FindZoneHolesOnThisLevel returns true, otherwise false after all
        /// holes are applied.
        /// </summary>
        private bool TestForHoles()
        {
            List<ZoneHoleFinder.Hole> Holes;
            ZoneHoleFinder ZHolesFinder;
            ZHolesFinder = new ZoneHoleFinder(CellMultiplier,this.MaxCol, this.MaxRow, this.project,this.ContamLevel);
            // Holes is only read when this call returns false.
            if (ZHolesFinder.FindZoneHolesOnThisLevel(out Holes))
            {
                return true;
            }
            foreach (ZoneHoleFinder.Hole hole in Holes)
            {
                OpenGLDrawable TempPolygon = null;
                ZoneTessellatedPolygon Temp2;
                // Scans all zone fills and keeps the last ZonePolygon or ZoneTessellatedPolygon
                // whose zone nr matches the hole.
                foreach (OpenGLDrawable z in ZonePolygons)
                {
                    if (z is ZonePolygon)
                    {
                        var z2 = (ZonePolygon)z;
                        if (z2.Zone.nr == hole.ZoneNumber)
                        {
                            TempPolygon = z2;
                        }
                    }
                    if (z is ZoneTessellatedPolygon)
                    {
                        var z3 = (ZoneTessellatedPolygon)z;
                        if (z3.Zone.nr == hole.ZoneNumber)
                        {
                            TempPolygon = z3;
                        }
                    }
                }
                // A hole with no matching fill throws and aborts SetLevel.
                if (TempPolygon == null)
                {
                    throw new Exception("Zone polygon not found");
                }
                // A new polygon is built rather than editing the old one, so holes already stored
                // in ExtraContrours are copied over and this hole is appended; a zone with two
                // holes ends with both contours after two passes.
                Temp2 = new ZoneTessellatedPolygon();
                if (TempPolygon is ZonePolygon)
                {
                    ZonePolygon Temp3 = (ZonePolygon)TempPolygon;
                    Temp2.InitialPoints = Temp3.Points;
                    Temp2.ExtraContrours.Add(hole.Points);
                    Temp2.Zone = Temp3.Zone;               
                }
                else if (TempPolygon is ZoneTessellatedPolygon) 
                {
                    ZoneTessellatedPolygon Temp3 = (ZoneTessellatedPolygon)TempPolygon;
                    foreach (List<Vector2> contour in Temp3.ExtraContrours)
                    {
                        Temp2.ExtraContrours.Add(contour);
                    }
                    Temp2.InitialPoints = Temp3.InitialPoints;
                    Temp2.ExtraContrours.Add(hole.Points);
                    Temp2.Zone = Temp3.Zone;                   
                }
                // Same retry pattern as ProcessZones: repeat until TessilatePolygon returns false.
                bool Success = false;
                while (Success == false)
                {
                    Success = !(new OpenGLViewModel._2D.Tessellator()).TessilatePolygon((OpenGLViewModel._2D.TessellatedPolygon2D)Temp2);
                }
                    Temp2.SetDrawFunction(OpenGLViewModel._2D.TessellatedPolygon2DDrawFunction.Draw);
                // Replaces at the same index so the zone keeps its position in the list, and a
                // later hole for the same zone finds this new polygon.
                int ZonePolySpot = ZonePolygons.IndexOf(TempPolygon);
                this.ZonePolygons.RemoveAt(ZonePolySpot);
                ZonePolygons.Insert(ZonePolySpot, (OpenGLDrawable)Temp2);
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the path arrows; only icons with a positive number and one of the listed codes
        /// get one, and the number indexes project.PathList.
        /// </summary>
        private void ProcessPaths()
        {
            PathResults.Clear();

            #region Process Path Icon Results
            foreach (ContamBase.nsIcons.clsIcon icon in this.ContamLevel.Icons)
            {
                if (icon.number > 0)
                {
                    switch (icon.icon)
                    {
                        case 23:
                        case 24:
                        case 25:
                        case 27:
                        case 28:
                        case 29:
                        case 30:
                        case 31:
                        case 128:
                        case 129:
                            SetupPathArrow(icon, this.AnimController);
                            break;

                    }
                }

            }

            #endregion

        }

        /// <summary>
        /// Creates an arrow centred on the icon's cell point, e.g. column 4, row 6 gives (20, 30),
        /// with radius CellRadius, and binds it to the path and icon so UpdateFlowDisplay can read
        /// its flow and direction.
        /// </summary>
        private void SetupPathArrow(ContamBase.nsIcons.clsIcon Icon,AnimationController AnimController)
        {
            PathResultOutlinedPolygon ArrowPolygon = new PathResultOutlinedPolygon(CellRadius, new Vector2((float)Icon.col * CellMultiplier, (float)Icon.row * CellMultiplier), AnimController);
            ArrowPolygon.Path = this.project.PathList[Icon.number];
            ArrowPolygon.Icon = Icon;
            this.PathResults.Add(ArrowPolygon);
        }

        /// <summary>
        /// Duct-related codes span 143 to 164 inclusive; the duct tracing below uses narrower
        /// ranges.
        /// </summary>
        public static bool IsDuct(int intType)
        {
            if (intType >= 143 && intType <= 164)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds duct outlines, duct arrows, junction squares and terminal arrows from the icon
        /// list in one pass. Duct icons (154 to 157) each produce an outline from FollowDuct plus
        /// an arrow; junction-range icons with a positive number produce a square that goes to
        /// Terminals or Junctions by junction type.
        /// </summary>
        private void ProcessDucts()
        {
            Ducts.Clear();
            DuctResults.Clear();
            
            Terminals.Clear();
            TerminalResults.Clear();
            Junctions.Clear();


            #region Process Duct Icon Results
            for (int i = 0; i < this.ContamLevel.Icons.Count; i++)
            {
                var CurrentIcon = ContamLevel.Icons[i];
                
                if (IsDuctIcon(CurrentIcon.icon))
                {
                    bool Concave;
                    ObservableCollection<Vector2> Points;
                    // The outline comes back in drawing units; Concave is true when the run
                    // between its two ends contains any turn.
                    FollowDuct(CurrentIcon.row, CurrentIcon.col, out Concave, out Points);

                    if (Concave)
                    {
                        TessellatedDuct temp = new TessellatedDuct();
                        temp.InitialPoints = Points;
                        bool Success = false;
                        while (Success == false)
                        {
                            Success = !(new OpenGLViewModel._2D.Tessellator()).TessilatePolygon((OpenGLViewModel._2D.TessellatedPolygon2D)temp);
                        }
                        temp.SetOutlineColor(DuctColor);
                        // The duct icon's number indexes project.DuctList.
                        temp.Duct = project.DuctList[CurrentIcon.number];
                        temp.SetColor(Colors.White);
                        temp.SetDrawFunction(OpenGLViewModel._2D.OutlinedTessellatedPolygon2DDrawFunction.Draw);
                        this.Ducts.Add(temp);
                    }
                    else
                    {
                        oglDuct temp = new oglDuct();
                        temp.SetOutlineColor(DuctColor);
                        temp.Duct = project.DuctList[CurrentIcon.number];
                        temp.SetColor(Colors.White);
                        temp.Points = Points;
                        temp.SetDrawFunction(OpenGLViewModel._2D.OutlinedPolygon2DDrawFunction.Draw);
                        this.Ducts.Add(temp);
                    }
                    // One arrow per duct icon, placed on that icon's cell point whatever the
                    // outline's shape.
                    var ArrowPolygon=new DuctResultOutlinedPolygon(CellRadius,new Vector2((float)CurrentIcon.col * CellMultiplier, (float)CurrentIcon.row * CellMultiplier),this.AnimController);
                    ArrowPolygon.Icon = CurrentIcon;
                    ArrowPolygon.Duct = project.DuctList[CurrentIcon.number];
                    this.DuctResults.Add(ArrowPolygon);
                }
                if (IsJunctionIcon(CurrentIcon.icon) && CurrentIcon.number > 0)
                {
                    JctOutlinePolygon Temp = new JctOutlinePolygon();
                    // The square's corners are the cell point offset by ±CellRadius: for column 4,
                    // row 6 they are (22, 32), (22, 28), (18, 28) and (18, 32).
                    Temp.Points.Add(new Vector2((float)CurrentIcon.col * CellMultiplier + CellRadius, (float)CurrentIcon.row * CellMultiplier + CellRadius));
                    Temp.Points.Add(new Vector2((float)CurrentIcon.col * CellMultiplier + CellRadius, (float)CurrentIcon.row * CellMultiplier - CellRadius));
                    Temp.Points.Add(new Vector2((float)CurrentIcon.col * CellMultiplier - CellRadius, (float)CurrentIcon.row * CellMultiplier - CellRadius));
                    Temp.Points.Add(new Vector2((float)CurrentIcon.col * CellMultiplier - CellRadius, (float)CurrentIcon.row * CellMultiplier + CellRadius));
                    Temp.SetOutlineColor(DuctColor);
                    Temp.Jct=project.JctList[CurrentIcon.number];
                    Temp.SetDrawFunction(OpenGLViewModel._2D.OutlinedPolygon2DDrawFunction.Draw);
                    Temp.SetColor(Colors.White);
                    // Terminals also get a result arrow bound to the same junction entry; plain
                    // junctions get only the square.
                    if ((int)project.JctList[CurrentIcon.number].jtype > 0)  //A terminal
                    {
                        this.Terminals.Add(Temp);
                        TerminalResultOutlinePolygon TermTemp=new TerminalResultOutlinePolygon(CellRadius,new Vector2((float)CurrentIcon.col * CellMultiplier, (float)CurrentIcon.row * CellMultiplier),this.AnimController);
                        TermTemp.Icon=CurrentIcon;
                        TermTemp.Term=project.JctList[CurrentIcon.number];
                        this.TerminalResults.Add(TermTemp);
                    }
                    else
                    {
                        this.Junctions.Add(Temp);
                    }
                }
            }

            #endregion

        }

        /// <summary>
        /// Builds a closed outline for the duct run through (row, col). It walks one way to a
        /// junction-range code, records that end's two side points, returns to the start and walks
        /// the opposite way to the other end. Each turn code adds an inner and an outer corner
        /// point offset by CellRadius. Side points are kept in two lists, one per side of the
        /// strip, and joined so the ring runs down one side and back up the other.
        /// </summary>
        private void FollowDuct(int row, int col,out bool Concave, out ObservableCollection<Vector2> Points)
        {
            enuDirection Direction,NegDirection;
            int xRow, xCol;

            // First is set when the first end is reached and Second when the other end is;
            // SecondHalfDone makes the restart from the start cell happen once.
            bool First = false, Second = false, SecondHalfDone = false;
            List<Vector2> FirstPoints = new List<Vector2>();
            List<Vector2> SecondPoints = new List<Vector2>();

            Points = new ObservableCollection<Vector2>();

            Concave = false;
            
            xRow = row; xCol = col;
	        // Codes 154 and 156 start with a walk south; any other duct icon starts west. The
	        // opposite heading is kept for the second half.
	        if(project.SketchArrays.Ducts[row,col]==156 || project.SketchArrays.Ducts[row,col]==154)//Vert
	        {
		        Direction=enuDirection.South;
                NegDirection = enuDirection.North;
	        }
	        else	//horiz 
	        {
		        Direction=enuDirection.West;
                NegDirection = enuDirection.East;
	        }
	        // Each pass follows one straight run, then acts on the stop cell: a turn code changes
	        // the heading, a junction-range code ends the current half, and a turn code that
	        // cannot be entered from this heading throws.
	        do
	        {
		        switch(Direction)
		        {
		        case enuDirection.East:
                    FollowDuctEast(ref row, ref col, xRow, xCol);
                    switch (project.SketchArrays.Ducts[row, col])
			        {
                    // Arriving eastbound at 149 turns north. Before the first end, new points are
                    // prepended to FirstPoints and appended to SecondPoints; after it the roles
                    // swap, so both halves stack in matching order.
                    case 149:
                        Direction = enuDirection.North;
				        Concave=true;
				        if(First==false) //First time encountering a corner
				        {
                            FirstPoints.Insert(0, new Vector2(col * CellMultiplier + CellRadius, row * CellMultiplier + CellRadius));
                            SecondPoints.Add(new Vector2(col * CellMultiplier - CellRadius, row * CellMultiplier - CellRadius));
				        }
				        else //Second time Encounering a corner
				        {
                            FirstPoints.Add(new Vector2(col * CellMultiplier - CellRadius, row * CellMultiplier - CellRadius));
                            SecondPoints.Insert(0, new Vector2(col * CellMultiplier + CellRadius, row * CellMultiplier + CellRadius));
				        }
				        break;
                    case 148:
                        Direction = enuDirection.South;
				        Concave=true;
				        if(First==false) //First time encountering a corner
				        {
                            FirstPoints.Insert(0, new Vector2(col * CellMultiplier - CellRadius, row * CellMultiplier + CellRadius));
                            SecondPoints.Add(new Vector2(col * CellMultiplier + CellRadius, row * CellMultiplier - CellRadius));
				        }
				        else //Second time Encounering a corner
				        {
                            FirstPoints.Add(new Vector2(col * CellMultiplier + CellRadius, row * CellMultiplier - CellRadius));
                            SecondPoints.Insert(0, new Vector2(col * CellMultiplier - CellRadius, row * CellMultiplier + CellRadius));
				        }
				        break;
                    // 147 and 150 cannot be entered eastbound, so they throw.
                    case 147:
                    case 150:
				        throw new Exception("Bad Skecth Data");
                    // End points sit one cell back from the junction, at its near edge: heading
                    // east to column 10, row 4 gives (47, 22) and (47, 18), just short of the
                    // junction square spanning x = 48 to 52.
                    case 158:
                    case 159:
                    case 160:
                    case 161:
                    case 162:
                    case 163:
                    case 164:
				        if(First==false) //First time encountering a corner
				        {
                            FirstPoints.Insert(0, new Vector2((col-1) * CellMultiplier + CellRadius, row * CellMultiplier + CellRadius));
                            SecondPoints.Add(new Vector2((col-1) * CellMultiplier + CellRadius, row * CellMultiplier - CellRadius));
				        }
				        else //Second time Encounering a corner
				        {
                            FirstPoints.Add(new Vector2((col-1) * CellMultiplier + CellRadius, row * CellMultiplier - CellRadius));
                            SecondPoints.Insert(0, new Vector2((col-1) * CellMultiplier + CellRadius, row * CellMultiplier + CellRadius));
				        }
				        // The first end sets First; reaching an end again after the restart sets
				        // Second, which ends the walk.
				        if(First==false)
				        {
					        First=true;
				        }
				        else
				        {
					        Second=true;
				        }
				        break;

			        }
			        break;
		        case enuDirection.West:
				        this.FollowDuctWest(ref row, ref col, xRow, xCol);
				        switch(project.SketchArrays.Ducts[row,col])
				        {
                     // Westbound, 150 turns north and 147 turns south; 148 and 149 throw.
                     case 150:
                            Direction = enuDirection.North;
                            Concave = true;
                            if (First == false) //First time encountering a corner
                            {
                                FirstPoints.Insert(0, new Vector2(col * CellMultiplier + CellRadius, row * CellMultiplier - CellRadius));
                                SecondPoints.Add(new Vector2(col * CellMultiplier - CellRadius, row * CellMultiplier + CellRadius));
                            }
                            else //Second time Encounering a corner
                            {
                                FirstPoints.Add(new Vector2(col * CellMultiplier - CellRadius, row * CellMultiplier + CellRadius));
                                SecondPoints.Insert(0, new Vector2(col * CellMultiplier + CellRadius, row * CellMultiplier - CellRadius));
                            }
					        break;
                     case 147:
                            Direction = enuDirection.South;
				        Concave=true;
				        if(First==false) //First time encountering a corner
				        {
                            FirstPoints.Insert(0, new Vector2(col * CellMultiplier - CellRadius, row * CellMultiplier - CellRadius));
                            SecondPoints.Add(new Vector2(col * CellMultiplier + CellRadius, row * CellMultiplier + CellRadius));
				        }
				        else //Second time Encounering a corner
				        {
                            FirstPoints.Add(new Vector2(col * CellMultiplier + CellRadius, row * CellMultiplier + CellRadius));
                            SecondPoints.Insert(0, new Vector2(col * CellMultiplier - CellRadius, row * CellMultiplier - CellRadius));
				        }
					        break;
                     case 148:
                     case 149:
					        throw new Exception("Bad Skecth Data");
                     case 158:
                     case 159:
                     case 160:
                     case 161:
                     case 162:
                     case 163:
                     case 164:
				        if(First==false) //First time encountering a corner
				        {
                            // Westbound ends stop one cell east of the junction: for column 10, x
                            // = 11 * 5 - 2 = 53.
                            FirstPoints.Insert(0, new Vector2((col + 1) * CellMultiplier - CellRadius, row * CellMultiplier - CellRadius));
                            SecondPoints.Add(new Vector2((col + 1) * CellMultiplier - CellRadius, row * CellMultiplier + CellRadius));
				        }
				        else //Second time Encounering a corner
				        {
                            FirstPoints.Add(new Vector2((col + 1) * CellMultiplier - CellRadius, row * CellMultiplier + CellRadius));
                            SecondPoints.Insert(0, new Vector2((col + 1) * CellMultiplier - CellRadius, row * CellMultiplier - CellRadius));
				        }
				        if(First==false)
				        {
					        First=true;
				        }
				        else
				        {
					        Second=true;
				        }
					        break;
				        }
			        break;


		          case enuDirection.North:
				        this.FollowDuctNorth(ref row, ref col, xRow, xCol);
				        switch(project.SketchArrays.Ducts[row,col])
				        {
				        // Northbound, 147 turns east and 148 west; 149 and 150 throw.
				        case 147: 
                    Direction = enuDirection.East;
				        Concave=true;
				        if(First==false) //First time encountering a corner
				        {
                            FirstPoints.Insert(0, new Vector2(col * CellMultiplier + CellRadius, row * CellMultiplier + CellRadius));
                            SecondPoints.Add(new Vector2(col * CellMultiplier - CellRadius, row * CellMultiplier - CellRadius));
				        }
				        else //Second time Encounering a corner
				        {
                            FirstPoints.Add(new Vector2(col * CellMultiplier - CellRadius, row * CellMultiplier - CellRadius));
                            SecondPoints.Insert(0, new Vector2(col * CellMultiplier + CellRadius, row * CellMultiplier + CellRadius));
				        }
					        break;
				        case 148:
				        Direction=enuDirection.West;
				        Concave=true;
				        if(First==false) //First time encountering a corner
				        {
                            FirstPoints.Insert(0, new Vector2(col * CellMultiplier + CellRadius, row * CellMultiplier - CellRadius));
                            SecondPoints.Add(new Vector2(col * CellMultiplier - CellRadius, row * CellMultiplier + CellRadius));
				        }
				        else //Second time Encounering a corner
				        {
                            FirstPoints.Add(new Vector2(col * CellMultiplier - CellRadius, row * CellMultiplier + CellRadius));
                            SecondPoints.Insert(0, new Vector2(col * CellMultiplier + CellRadius, row * CellMultiplier - CellRadius));
				        }
					        break;
                    case 149:
                    case 150:
                        throw new Exception("Bad Skecth Data");
                    case 158:
                    case 159:
                    case 160:
                    case 161:
                    case 162:
                    case 163:
                    case 164:
				        if(First==false) //First time encountering a corner
				        {
                            // Northbound ends sit one row south of the junction: for row 6, y = 7
                            // * 5 - 2 = 33.
                            FirstPoints.Insert(0, new Vector2(col * CellMultiplier + CellRadius, (row + 1) * CellMultiplier - CellRadius));
                            SecondPoints.Add(new Vector2(col * CellMultiplier - CellRadius, (row + 1) * CellMultiplier - CellRadius));
				        }
				        else //Second time Encounering a corner
				        {
                            FirstPoints.Add(new Vector2(col * CellMultiplier - CellRadius, (row + 1) * CellMultiplier - CellRadius));
                            SecondPoints.Insert(0, new Vector2(col * CellMultiplier + CellRadius, (row + 1) * CellMultiplier - CellRadius));
				        }
                        if (First == false)
                        {
                            First = true;
                        }
                        else
                        {
                            Second = true;
                        }
					        break;				        
				        }
			        break;

		    
		          case enuDirection.South:
				        this.FollowDuctSouth(ref row, ref col, xRow, xCol);
				        switch(project.SketchArrays.Ducts[row,col])
				        {
				        // Southbound, 150 turns east and 149 west; 147 and 148 throw.
				        case 150: 
				        Direction=enuDirection.East;
				        Concave=true;
				        if(First==false) //First time encountering a corner
				        {
                            FirstPoints.Insert(0, new Vector2(col * CellMultiplier - CellRadius, row * CellMultiplier + CellRadius));
                            SecondPoints.Add(new Vector2(col * CellMultiplier + CellRadius, row * CellMultiplier - CellRadius));
				        }
				        else //Second time Encounering a corner
				        {
                            FirstPoints.Add(new Vector2(col * CellMultiplier + CellRadius, row * CellMultiplier - CellRadius));
                            SecondPoints.Insert(0, new Vector2(col * CellMultiplier - CellRadius, row * CellMultiplier + CellRadius));
				        }
					        break;
				        case 149:
                        Direction = enuDirection.West;
				        Concave=true;
				        if(First==false) //First time encountering a corner
				        {
                            FirstPoints.Insert(0, new Vector2(col * CellMultiplier - CellRadius, row * CellMultiplier - CellRadius));
                            SecondPoints.Add(new Vector2(col * CellMultiplier + CellRadius, row * CellMultiplier + CellRadius));
				        }
				        else //Second time Encounering a corner
				        {
                            FirstPoints.Add(new Vector2(col * CellMultiplier + CellRadius, row * CellMultiplier + CellRadius));
                            SecondPoints.Insert(0, new Vector2(col * CellMultiplier - CellRadius, row * CellMultiplier - CellRadius));
				        }
					        break;
				        case 147:
                    case 148:
				        throw new Exception("Bad Skecth Data");
                    case 158:
                    case 159:
                    case 160:
                    case 161:
                    case 162:
                    case 163:
                    case 164:
				        if(First==false) //First time encountering a corner
				        {
                            // Southbound ends sit one row north of the junction: for row 6, y = 5
                            // * 5 + 2 = 27.
                            FirstPoints.Insert(0, new Vector2(col * CellMultiplier - CellRadius, (row - 1) * CellMultiplier + CellRadius));
                            SecondPoints.Add(new Vector2(col * CellMultiplier + CellRadius, (row - 1) * CellMultiplier + CellRadius));
				        }
				        else //Second time Encounering a corner
				        {
                            FirstPoints.Add(new Vector2(col * CellMultiplier + CellRadius, (row - 1) * CellMultiplier + CellRadius));
                            SecondPoints.Insert(0, new Vector2(col * CellMultiplier - CellRadius, (row - 1) * CellMultiplier + CellRadius));
				        }
                        if (First == false)
                        {
                            First = true;
                        }
                        else
                        {
                            Second = true;
                        }
					        break;
				        }
			        break;
		        }
                // After the first end only: the first half is written SecondPoints then
                // FirstPoints, both lists are emptied, and the walk restarts from the icon cell in
                // the opposite heading.
                if (First == true && Second == false && SecondHalfDone == false)
                {
                    foreach (Vector2 point in SecondPoints)
                    {
                        Points.Add(point);
                    }
                    foreach (Vector2 point in FirstPoints)
                    {
                        Points.Add(point);
                    }
                    SecondHalfDone = true;
                    FirstPoints.Clear();
                    SecondPoints.Clear();
                    row = xRow;
                    col = xCol;
                    Direction = NegDirection;
                }
                // After the second end, the second half is appended FirstPoints then SecondPoints,
                // closing the ring begun by the first half; the loop condition then ends the walk.
                if (Second == true)
                {
                    foreach (Vector2 point in FirstPoints)
                    {
                        Points.Add(point);
                    }
                    foreach (Vector2 point in SecondPoints)
                    {
                        Points.Add(point);
                    }
                }
		
	        } while (First==false ||Second==false);
        }

        /// <summary>
        /// Moves north one row, then keeps moving while StopDuctFollow says to continue, stopping
        /// early on return to the start cell.
        /// </summary>
        private void FollowDuctNorth(ref int row,ref int col, int startrow,int startcol)
        {

            row = row - 1;
            // Checked before StopDuctFollow sees the cell, because the start holds a duct icon
            // code (154 to 157), on which StopDuctFollow throws.
            if (startrow == row && startcol == col)
            {
                return;
            }
            while (StopDuctFollow(project.SketchArrays.Ducts[row,col]) == false)
            {
                row = row - 1;
                if (startrow == row && startcol == col)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Southward counterpart, toward larger row indexes.
        /// </summary>
        private void FollowDuctSouth(ref int row, ref int col, int startrow, int startcol)
        {

            row = row + 1;
            if (startrow == row && startcol == col)
            {
                return;
            }
            while (StopDuctFollow(project.SketchArrays.Ducts[row,col]) == false)
            {
                row = row + 1;
                if (startrow == row && startcol == col)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Eastward counterpart, toward larger column indexes.
        /// </summary>
        private void FollowDuctEast(ref int row, ref int col, int startrow, int startcol)
        {

            col = col + 1;
            if (startrow == row && startcol == col)
            {
                return;
            }
            while (StopDuctFollow(project.SketchArrays.Ducts[row,col]) == false)
            {
                col = col + 1;
                if (startrow == row && startcol == col)
                {
                    return;
                }
            }
        }
        /// <summary>
        /// Westward counterpart, toward smaller column indexes.
        /// </summary>
        private void FollowDuctWest(ref int row,ref int col,int startrow, int startcol)
        {

            col = col - 1;
            if (startrow == row && startcol == col)
            {
                return;
            }
            while (StopDuctFollow(project.SketchArrays.Ducts[row,col]) == false)
            {
                col = col - 1;
                if (startrow == row && startcol == col)
                {
                    return;
                }
            }
        }
    
        /// <summary>
        /// Decides where a duct walk stops: turn codes 147 to 150 and junction-range codes 158 to
        /// 164 stop it; empty cells (0), 145, 146, 151 and any other unlisted code are walked over;
        /// 154 to 157 throw.
        /// </summary>
        private bool StopDuctFollow(int icon)
        {
            if (icon == 0)
            {
                return false;
            }
            switch (icon)
            {
                case 147:
                case 148:
                case 149:
                case 150:
                case 158:
                case 159:
                case 160:
                case 161:
                case 162:
                case 163:
                case 164:
                    return true;
                case 145:
                case 146:
                case 151:
                    return false;
                case 154:
                case 155:
                case 156:
                case 157:
                    throw new Exception("Bad Skecth Data");
                default:
                    return false;
            }
        }
    
        /// <summary>
        /// Codes 154 to 157 are the duct icons that start a FollowDuct trace.
        /// </summary>
        private bool IsDuctIcon(byte icon)
        {
            if (icon >= 154 && icon <= 157)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Codes 158 to 164, the same set that ends a duct walk.
        /// </summary>
        private bool IsJunctionIcon(byte icon)
        {
            if (icon >= 158 && icon <= 164)
            {
                return true;
            }
            return false;
        }
        #region Create Vertical Slice
        /// <summary>
        /// Draws a vertical cut by scanning one grid row or column on each level, from the highest
        /// level number down, and emitting a rectangle for each zone run along the cut. A run opens
        /// at an ambient cell (-3) followed by a zone and closes where the zone id changes; its
        /// horizontal span is the cut positions and its vertical span is that level's band. South
        /// row cuts and West column cuts count positions from the far end, mirroring the view.
        /// </summary>
        private void CreateVerticalPolygons(int Number, bool IsIndexARow, enuDirection lookDirection)
        {
            // Start and Ending are run bounds in cut positions, Zone the current zone index, mora
            // whether a run is open, and Offset whether the zone is read from the neighbouring row
            // or column; all are declared once, outside the level loop.
            int Start = 0, Ending = 0, Zone = 0;
            bool mora = false;
            // Bands start 2 grid units in, matching two of the four margin rows added in
            // LoadVerticalSlice.
            int YMin = 2;
            int YMax;
            bool Offset = false;
            
            if (IsIndexARow)
                {
                    // levels is keyed 1 to Count; the highest number is processed first, so it
                    // gets the band starting at YMin 2.
                    for (int i = project.levels.Count; i > 0; i--)
                    {
                        // Band height is Delht doubled and truncated, e.g. 2.7 gives 5.
                        YMax = (int)(project.levels[i].Delht * 2);
                        project.SketchArrays.SetLevelByNumber(i);   //Update the sketch array for the level
                        if (lookDirection == enuDirection.North)
                        {
                            // Row cut looking north: position j runs along row Number with
                            // unmirrored positions.
                            for (int j = 0; j < project.SketchArrays.Walls.GetUpperBound(1); j++)
                            {
                                if (mora == false)
                                {
                                    // A run can only open on an ambient cell; the zone is then
                                    // taken from the next cell along the cut.
                                    if (project.SketchArrays.Zones[Number, j] == -3) // ambient zone
                                    {
                                        Start = j;
                                        // When the next cell is also ambient, the zone is read
                                        // from the adjacent row Number - 1 instead, and Offset
                                        // makes the end test watch that row.
                                        if (project.SketchArrays.Zones[Number, j + 1] == -3)
                                        {
                                            Zone = project.SketchArrays.Zones[Number - 1, j + 1];
                                            Offset = true;
                                        }
                                        else
                                        {
                                            Zone = project.SketchArrays.Zones[Number, j + 1];
                                            Offset = false;
                                        }
                                        if (Zone != -1 && Zone != -3) //represents a zone on the corresponding level
                                        {
                                            mora = true;
                                        }
                                    }
                                }
                                else  //mora is true, so we are in a zone.
                                {
                                    // With Offset the run ends when the adjacent row's zone
                                    // changes; without it, a change on the cut row ends the run
                                    // unless the new cell is ambient and the adjacent row still
                                    // shows the zone.
                                    if (Offset == true)
                                    {
                                        if (project.SketchArrays.Zones[Number-1 , j] != Zone) //check if we changed Zones
                                        {
                                            mora = false;   //move out of the zone
                                            Ending = j;
                                        }
                                    }
                                    else if (project.SketchArrays.Zones[Number, j] != Zone) //check if we changed Zones
                                    {
                                        if (project.SketchArrays.Zones[Number, j] == -3) // ambient zone
                                        {
                                            if (project.SketchArrays.Zones[Number -1, j] != Zone) //check if we changed Zones
                                            {
                                                mora = false;   //move out of the zone
                                                Ending = j;
                                            }
                                        }
                                        else
                                        {
                                            mora = false;   //move out of the zone
                                            Ending = j;
                                        }
                                    }
                                    // Closing a run draws its rectangle from Start to the current
                                    // position over this level's band, then tries to open the next
                                    // run from the following cell, since one cell can end one zone
                                    // and border the next.
                                    if (mora == false) //build polygons
                                    {
                                        if (Zone == -1 || Zone == -3)
                                        {
                                            // Reaching here with a non-zone id throws.
                                            throw new Exception();
                                        }
                                        
                                            CreateZoneShapes(Start, Ending, YMin, YMin + YMax, project.ZoneList[Zone]);
                                       
                                        if (project.SketchArrays.Zones[Number, j + 1] != -1) //check if we have another zone on this level
                                        {
                                            mora = true;
                                            Start = j;
                                            if (project.SketchArrays.Zones[Number, j + 1] == -3)
                                            {
                                                Offset = true;
                                                Zone = project.SketchArrays.Zones[Number - 1, j + 1];
                                            }
                                            else
                                            {
                                                Offset = false;
                                                Zone = project.SketchArrays.Zones[Number, j + 1];
                                            }
                                            if (Zone == -1)
                                            {
                                                mora = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {

                            // Looking south, the row is scanned from its far end and positions are
                            // stored as xMin - j, so column xMin lands at 0 and the picture is
                            // mirrored.
                            int xMin = project.SketchArrays.Walls.GetUpperBound(1) - 1;
                            for (int j = xMin; j > 0; j--)
                            {
                                if (mora == false)
                                {
                                    if (project.SketchArrays.Zones[Number, j] == -3) // ambient zone
                                    {
                                        Start = xMin - j;
                                        if (project.SketchArrays.Zones[Number, j - 1] == -3)
                                        {
                                            // In this direction the fallback row is Number + 1
                                            // rather than Number - 1.
                                            Zone = project.SketchArrays.Zones[Number + 1, j - 1];
                                            Offset = true;
                                        }
                                        else
                                        {
                                            Zone = project.SketchArrays.Zones[Number, j - 1];
                                            Offset = false;
                                        }
                                        if (Zone != -1 && Zone != -3) //represents a zone on the corresponding level
                                        {
                                            mora = true;
                                        }
                                    }
                                }
                                else  //mora is true, so we are in a zone.
                                {
                                    if (Offset == true)
                                    {
                                        if (project.SketchArrays.Zones[Number + 1, j] != Zone) //check if we changed Zones
                                        {
                                            mora = false;   //move out of the zone
                                            Ending = xMin - j;
                                        }
                                    }
                                    else if (project.SketchArrays.Zones[Number, j] != Zone) //check if we changed Zones
                                    {
                                        if (project.SketchArrays.Zones[Number, j] == -3) // ambient zone
                                        {
                                            if (project.SketchArrays.Zones[Number + 1, j] != Zone) //check if we changed Zones
                                            {
                                                mora = false;   //move out of the zone
                                                Ending = xMin - j;
                                            }
                                        }
                                        else
                                        {
                                            mora = false;   //move out of the zone
                                            Ending = xMin - j;
                                        }
                                    }
                                    if (mora == false) //build polygons
                                    {
                                        if (Zone == -1 || Zone == -3)
                                        {
                                            throw new Exception();
                                        }
                                      
                                            // Ending and Start are passed swapped;
                                            // CreateZoneShapes outlines the same rectangle
                                            // whichever x is larger, and only the vertex order of
                                            // the fill changes.
                                            CreateZoneShapes(Ending, Start, YMin, YMin + YMax, project.ZoneList[Zone]);
                                       
                                        if (project.SketchArrays.Zones[Number, j - 1] != -1) //check if we have another zone on this level
                                        {
                                            mora = true;
                                            Start = xMin - j;
                                            if (project.SketchArrays.Zones[Number, j - 1] == -3)
                                            {
                                                Offset = true;
                                                Zone = project.SketchArrays.Zones[Number + 1, j - 1];
                                            }
                                            else
                                            {
                                                Offset = false;
                                                Zone = project.SketchArrays.Zones[Number, j - 1];
                                            }
                                            if (Zone == -1)
                                            {
                                                mora = false;
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        
                        // The next level's band starts where this one ended: bands of 6 and 5 give
                        // YMin values of 2, 8 and then 13.
                        YMin = YMin + YMax;
                    }
                }
                else
                {
                    for (int i = project.levels.Count; i > 0; i--)
                    {
                        YMax = (int)(project.levels[i].Delht * 2);
                        project.SketchArrays.SetLevelByNumber(i);   //Update the sketch array for the level
                        // Column cut looking west: scans the column by increasing row, stores
                        // positions as xMax - j to mirror the view, and falls back to column
                        // Number - 1.
                        if (lookDirection == enuDirection.West)
                        {

                            int xMax = project.SketchArrays.Walls.GetUpperBound(0);
                            for (int j = 0; j < xMax; j++)
                            {
                                if (mora == false)
                                {
                                    if (project.SketchArrays.Zones[j, Number] == -3) // ambient zone
                                    {
                                        Start = xMax - j;
                                        if (project.SketchArrays.Zones[j + 1, Number] == -3)
                                        {
                                            Zone = project.SketchArrays.Zones[j + 1, Number - 1];
                                            Offset = true;
                                        }
                                        else
                                        {
                                            Zone = project.SketchArrays.Zones[j + 1, Number];
                                            Offset = false;
                                        }
                                        if (Zone != -1 && Zone != -3) //represents a zone on the corresponding level
                                        {
                                            mora = true;
                                        }
                                    }
                                }
                                else  //mora is true, so we are in a zone.
                                {
                                    if (Offset == true)
                                    {
                                        if (project.SketchArrays.Zones[j, Number - 1] != Zone) //check if we changed Zones
                                        {
                                            mora = false;   //move out of the zone
                                            Ending = xMax - j;
                                        }
                                    }
                                    else if (project.SketchArrays.Zones[j, Number] != Zone) //check if we changed Zones
                                    {
                                        if (project.SketchArrays.Zones[j, Number] == -3) // ambient zone
                                        {
                                            if (project.SketchArrays.Zones[j, Number - 1] != Zone) //check if we changed Zones
                                            {
                                                mora = false;   //move out of the zone
                                                Ending = xMax - j;
                                            }
                                        }
                                        else
                                        {
                                            mora = false;   //move out of the zone
                                            Ending = xMax - j;
                                        }
                                    }
                                    if (mora == false) //build polygons
                                    {
                                        if (Zone == -1 || Zone == -3)
                                        {
                                            throw new Exception();
                                        }
                                       
                                            CreateZoneShapes(Start, Ending, YMin, YMin + YMax, project.ZoneList[Zone]);
                                       
                                        if (project.SketchArrays.Zones[j + 1, Number] != -1) //check if we have another zone on this level
                                        {
                                            mora = true;
                                            Start = xMax - j;
                                            if (project.SketchArrays.Zones[j + 1, Number] == -3)
                                            {
                                                Offset = true;
                                                Zone = project.SketchArrays.Zones[j + 1, Number - 1];
                                            }
                                            else
                                            {
                                                Offset = false;
                                                Zone = project.SketchArrays.Zones[j + 1, Number];
                                            }
                                            if (Zone == -1)
                                            {
                                                mora = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {

                            int xMax = project.SketchArrays.Walls.GetUpperBound(0);
                            // Column cut looking east: scans from the far end with unmirrored
                            // positions and falls back to column Number + 1.
                            for (int j = xMax - 1; j > 0; j--)
                            {
                                if (mora == false)
                                {
                                    if (project.SketchArrays.Zones[j, Number] == -3) // ambient zone
                                    {
                                        Start = j;
                                        if (project.SketchArrays.Zones[j - 1, Number] == -3)
                                        {
                                            Zone = project.SketchArrays.Zones[j - 1, Number + 1];
                                            Offset = true;
                                        }
                                        else
                                        {
                                            Zone = project.SketchArrays.Zones[j - 1, Number];
                                            Offset = false;
                                        }
                                        if (Zone != -1 && Zone != -3) //represents a zone on the corresponding level
                                        {
                                            mora = true;
                                        }
                                    }
                                }
                                else  //mora is true, so we are in a zone.
                                {
                                    if (Offset == true)
                                    {
                                        if (project.SketchArrays.Zones[j, Number + 1] != Zone) //check if we changed Zones
                                        {
                                            mora = false;   //move out of the zone
                                            Ending = j;
                                        }
                                    }
                                    else if (project.SketchArrays.Zones[j, Number] != Zone) //check if we changed Zones
                                    {
                                        if (project.SketchArrays.Zones[j, Number] == -3) // ambient zone
                                        {
                                            if (project.SketchArrays.Zones[j, Number + 1] != Zone) //check if we changed Zones
                                            {
                                                mora = false;   //move out of the zone
                                                Ending = j;
                                            }
                                        }
                                        else
                                        {
                                            mora = false;   //move out of the zone
                                            Ending = j;
                                        }
                                    }
                                    if (mora == false) //build polygons
                                    {
                                        if (Zone == -1 || Zone == -3)
                                        {
                                            throw new Exception();
                                        }
                                        
                                            CreateZoneShapes(Ending, Start, YMin, YMin + YMax, project.ZoneList[Zone]);
                                       
                                        if (project.SketchArrays.Zones[j - 1, Number] != -1) //check if we have another zone on this level
                                        {
                                            mora = true;
                                            Start = j;
                                            if (project.SketchArrays.Zones[j - 1, Number] == -3)
                                            {
                                                Offset = true;
                                                Zone = project.SketchArrays.Zones[j - 1, Number + 1];
                                            }
                                            else
                                            {
                                                Offset = false;
                                                Zone = project.SketchArrays.Zones[j - 1, Number];
                                            }
                                            if (Zone == -1)
                                            {
                                                mora = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Same band accumulation as the row branch.
                        YMin = YMin + YMax;
                    }
                }
        }

        /// <summary>
        /// Adds one zone rectangle: four black edge lines to WallLines and a filled ZonePolygon
        /// with the same corners to ZonePolygons, all scaled by CellMultiplier. XMin 3, XMax 7,
        /// YMin 2 and YMax 8 give the rectangle from (15, 10) to (35, 40).
        /// </summary>
        private void CreateZoneShapes(int XMin, int XMax, int YMin, int YMax, ContamBase.nsIcons.Zone Zone)
        {
            Line2D Temp = new Line2D(XMin * CellMultiplier, YMax * CellMultiplier, XMin * CellMultiplier, YMin * CellMultiplier);
            Temp.SetDrawFunction(OpenGLViewModel._2D.Line2DDrawFunction.Draw);
            Temp.SetColor(Colors.Black);
            this.WallLines.Add(Temp);
            Temp = new Line2D(XMin * CellMultiplier, YMin * CellMultiplier, XMax * CellMultiplier, YMin * CellMultiplier);
            Temp.SetDrawFunction(OpenGLViewModel._2D.Line2DDrawFunction.Draw);
            Temp.SetColor(Colors.Black);
            this.WallLines.Add(Temp);
            Temp = new Line2D(XMax * CellMultiplier, YMin * CellMultiplier, XMax * CellMultiplier, YMax * CellMultiplier);
            Temp.SetDrawFunction(OpenGLViewModel._2D.Line2DDrawFunction.Draw);
            Temp.SetColor(Colors.Black);
            this.WallLines.Add(Temp);
            Temp = new Line2D(XMax * CellMultiplier, YMax * CellMultiplier, XMin * CellMultiplier, YMax * CellMultiplier);
            Temp.SetDrawFunction(OpenGLViewModel._2D.Line2DDrawFunction.Draw);
            Temp.SetColor(Colors.Black);
            this.WallLines.Add(Temp);
            ZonePolygon TempPolygon = new ZonePolygon();
            TempPolygon.SetDrawFunction(OpenGLViewModel._2D.Polygon2DDrawFunction.Draw);
            TempPolygon.Points.Add(new Vector2((float)XMax * CellMultiplier, (float)YMin * CellMultiplier));
            TempPolygon.Points.Add(new Vector2((float)XMin * CellMultiplier, (float)YMin * CellMultiplier));
            TempPolygon.Points.Add(new Vector2((float)XMin * CellMultiplier, (float)YMax * CellMultiplier));
            TempPolygon.Points.Add(new Vector2((float)XMax * CellMultiplier, (float)YMax * CellMultiplier));
            TempPolygon.Zone = Zone;
            this.ZonePolygons.Add(TempPolygon);
        }

        #endregion
  

        #region Display Setting
        /// <summary>
        /// Colours the background, zones, ducts, junctions and, while terminal flows are hidden,
        /// terminals from the concentrations of contaminant cContamNumber, which is 1-based:
        /// results are read at index cContamNumber - 1. Each drawable first saves its current
        /// colour in FromColor; with animation on, the target goes into ToColor and the drawable is
        /// added to AnimController.Items, otherwise SetColor applies it at once.
        /// </summary>
        public void UpdateConcDisplay(ContamBase.clsProject project, ObservableCollection<Range> ConcenRanges, int cContamNumber,bool Zone1DDisplay, bool AnimationEnabled,AnimationController AnimController)
        {
           project.ContamElements.getCtmByIndex(cContamNumber - 1);

            Range ColorRange;
            Color BaseColor = Colors.White;
            // The container's own colour stands for the ambient value.
            FromColor=GetColor();


            // Without zone mass results or ambient concentrations, the background target stays
            // white.
            if (project.Results.ZoneMassDataAvailable == true && project.ambt.ConcentrationResults != null)
            {
                ToColor = Colors.White;
                if (AnimationEnabled == true)
                {
                    AnimController.Items.Add(this);
                }
                // Range lookup used throughout: scan from the last range toward the first, stop at
                // the first whose Bottom is not below the value, and keep the last colour passed.
                // With Bottoms 20, 10 and 0 at indexes 0 to 2 and a value of 15, indexes 2 and 1
                // match and index 0 stops the scan, so range 1 wins; a value at or below 0 stays
                // white.
                for (int i = ConcenRanges.Count - 1; i >= 0; i--)
                {
                    ColorRange = ConcenRanges[i];
                    if (!(project.ambt.ConcentrationResults[(cContamNumber - 1)] > ColorRange.Bottom))
                    {
                        break;
                    }
                    if (AnimationEnabled == true)
                    {
                        this.ToColor = ColorRange.PosColor;
                    }
                    else
                    {
                        BaseColor = ColorRange.PosColor;
                    }
                }
            }

            // Applied only without animation; with animation the container's ToColor set above
            // carries the change.
            if (AnimationEnabled == false)
            {
                this.SetColor(BaseColor);
            }
            
            #region Set Polygon Colors
            // Each zone drawable is cast to IZonePointer; anything else in ZonePolygons throws
            // here.
            for (int i = 0; i < ZonePolygons.Count; i++)
            {
               OpenGLDrawable Zone = ZonePolygons[i];
                IZonePointer Temp = (IZonePointer)ZonePolygons[i];

                // Zones carry their own concentration array, read at the same 1-based index.
                float ZoneConc = Temp.Zone.ConcentrationResults[cContamNumber - 1];
                Color ZoneColor = Colors.White;
                Zone.FromColor = Zone.GetColor();
                // 1D zones receive the current ranges and display flag and update their own inner
                // colouring; the whole-zone colour below is still set for them too.
                if (Temp.Zone.cdaxis > 0)
                {
                    if (Zone is _1DZone)
                    {
                        ((_1DZone)Zone).ConcenRanges = ConcenRanges;
                        ((_1DZone)Zone).Display1DZone = Zone1DDisplay;
                        ((_1DZone)Zone).Update(AnimationEnabled, AnimController);
                    }
                    else if (Zone is _1DZoneTessillated)
                    {
                        ((_1DZoneTessillated)Zone).ConcenRanges = ConcenRanges;
                        ((_1DZoneTessillated)Zone).Display1DZone = Zone1DDisplay;
                        ((_1DZoneTessillated)Zone).Update(AnimationEnabled, AnimController);
                    }

                }
                
                // The target starts white, so a value below every range leaves the zone white.
                Zone.ToColor = Colors.White;
                if (AnimationEnabled == true)
                {
                    AnimController.Items.Add(Zone);
                }
                for (int k = ConcenRanges.Count - 1; k >= 0; k--)
                {
                    ColorRange = ConcenRanges[k];

                    if (!(ZoneConc > ColorRange.Bottom))
                    {
                        break;
                    }
                    if (AnimationEnabled == true)
                    {
                        Zone.ToColor = ColorRange.PosColor;
                    }
                    else
                    {
                        ZoneColor = ColorRange.PosColor;
                    }
                }
                if (AnimationEnabled == false)
                {
                    Zone.SetColor(ZoneColor);
                }
            }

            #endregion

            #region Set Duct Colors
            // Anything in Ducts that is not an oglDuct is cast to TessellatedDuct, the only other
            // type ProcessDucts adds.
            for (int i = 0; i < this.Ducts.Count; i++)
            {
                OpenGLDrawable Temp = Ducts[i];
                ContamBase.nsIcons.Duct Duct;
                if (Temp is oglDuct)
                {
                    Duct = ((oglDuct)Temp).Duct;
                }
                else
                {
                    Duct = ((TessellatedDuct)Temp).Duct;
                }


                Color TempColor = Colors.White;
                Temp.FromColor = Temp.GetColor();
                float DuctAverageConc;
                float c1, c2;

                // The duct colour uses the smaller of its two end junction concentrations, looked
                // up by nr in JctList: 0.4 and 0.7 give 0.4.
                c1 = project.JctList[Duct.jm.nr].ConcentrationResults[cContamNumber - 1];
                c2 = project.JctList[Duct.jn.nr].ConcentrationResults[cContamNumber - 1];
                DuctAverageConc = (c1 < c2 ? c1 : c2);
                Temp.ToColor = Colors.White;
                if (AnimationEnabled == true)
                {
                    AnimController.Items.Add(Temp);
                }
                for (int k = ConcenRanges.Count - 1; k >= 0; k--)
                {
                    ColorRange = ConcenRanges[k];
                    if (!(DuctAverageConc > ColorRange.Bottom))
                    {
                        break;
                    }
                    if (AnimationEnabled == true)
                    {
                        Temp.ToColor = ColorRange.PosColor;
                    }
                    else
                    {
                        TempColor = ColorRange.PosColor;
                    }
                }
                if (AnimationEnabled == false)
                {
                    Temp.SetColor(TempColor);
                }
            }
            #endregion
            #region Set Junction Colors
            for (int i = 0; i < this.Junctions.Count; i++)
            {
                // ProcessDucts fills Junctions only with JctOutlinePolygon, so this cast holds for
                // lists it built.
                JctOutlinePolygon Temp = (JctOutlinePolygon)Junctions[i];
                float Conc = project.JctList[Temp.Jct.nr].ConcentrationResults[cContamNumber - 1];
                Color TempColor = Colors.White;
                Temp.FromColor = Temp.GetColor();
                Temp.ToColor = Colors.White;
                if (AnimationEnabled == true)
                {
                    AnimController.Items.Add(Temp);
                }
                for (int k = ConcenRanges.Count - 1; k >= 0; k--)
                {
                    ColorRange = ConcenRanges[k];
                    if (!(Conc > ColorRange.Bottom))
                    {
                        break;
                    }
                    if (AnimationEnabled == true)
                    {
                        Temp.ToColor = ColorRange.PosColor;
                    }
                    else
                    {
                        TempColor = ColorRange.PosColor;
                    }
                }
                if (AnimationEnabled == false)
                {
                    Temp.SetColor(TempColor);
                }
            }
            // Terminals are coloured only while their squares are the markers being drawn.
            if (this.showTermFlows == false)
            {
                for (int i = 0; i < this.Terminals.Count; i++)
                {
                    JctOutlinePolygon Temp = (JctOutlinePolygon)Terminals[i];
                    float Conc = project.JctList[Temp.Jct.nr].ConcentrationResults[cContamNumber - 1];
                    Color TempColor = Colors.White;
                    Temp.FromColor = Temp.GetColor();
                    Temp.ToColor = Colors.White;
                    if (AnimationEnabled == true)
                    {
                        AnimController.Items.Add(Temp);
                    }
                    for (int k = ConcenRanges.Count - 1; k >= 0; k--)
                    {
                        ColorRange = ConcenRanges[k];
                        if (!(Conc > ColorRange.Bottom))
                        {
                            break;
                        }
                        if (AnimationEnabled == true)
                        {
                            Temp.ToColor = ColorRange.PosColor;
                        }
                        else
                        {
                            TempColor = ColorRange.PosColor;
                        }
                    }
                    if (AnimationEnabled == false)
                    {
                        Temp.SetColor(TempColor);
                    }
                }
            }

            #endregion
        }
    
        /// <summary>
        /// Colours zones, junctions and visible terminals by density with the same range lookup;
        /// the background and all ducts are set plain white, and 1D zones switch to whole-zone
        /// display so the single colour shows.
        /// </summary>
        public void UpdateDensityDisplay(ContamBase.clsProject project, ObservableCollection<Range> cDensityRanges, bool AnimationEnabled,AnimationController AnimController)
        {
            this.SetColor(Colors.White);
            Range ColorRange;
            #region Set Polygon Colors
            for (int i = 0; i < this.ZonePolygons.Count; i++)
            {
                OpenGLDrawable Zone = ZonePolygons[i];
                IZonePointer Temp = (IZonePointer)ZonePolygons[i];

                float ZoneDensity = Temp.Zone.DensityResult;
                Color ZoneColor = Colors.White;
                Zone.FromColor = Zone.GetColor();
                // Display1DZone is turned off here and turned back on only by UpdateConcDisplay or
                // a rebuild in ProcessZones.
                if (Temp.Zone.cdaxis > 0)
                {
                    if (Zone is _1DZone)
                    {
                        ((_1DZone)Zone).Display1DZone = false;
                    }
                    else if (Zone is _1DZoneTessillated)
                    {
                        ((_1DZoneTessillated)Zone).Display1DZone = false;
                    }
                }
                Zone.ToColor = Colors.White;

                if (AnimationEnabled == true)
                {
                    AnimController.Items.Add(Zone);
                }
                for (int k = cDensityRanges.Count - 1; k >= 0; k--)
                {
                    ColorRange = cDensityRanges[k];
                    if (!(ZoneDensity > ColorRange.Bottom))
                    {
                        break;
                    }
                    if (AnimationEnabled == true)
                    {
                        Zone.ToColor = ColorRange.PosColor;
                    }
                    else
                    {
                        ZoneColor = ColorRange.PosColor;
                    }
                }
                if (AnimationEnabled == false)
                {
                    Zone.SetColor(ZoneColor);
                }
            }
            #endregion
            #region Set Duct Colors
            // Ducts carry no density value here, so they are reset to white.
            for (int i = 0; i < this.Ducts.Count; i++)
            {
                this.Ducts[i].SetColor(Colors.White);
            }
            #endregion
            #region Set Junction Colors
            for (int i = 0; i < this.Junctions.Count; i++)
            {
                JctOutlinePolygon Temp = (JctOutlinePolygon)Junctions[i];
                float Densityvar = project.JctList[Temp.Jct.nr].DensityResult;
                Color TempColor = Colors.White;
                Temp.FromColor = Temp.GetColor();
                Temp.ToColor = Colors.White;
                if (AnimationEnabled == true)
                {
                    AnimController.Items.Add(Temp);
                }
                for (int k = cDensityRanges.Count - 1; k >= 0; k--)
                {
                    ColorRange = cDensityRanges[k];
                    if (!(Densityvar > ColorRange.Bottom))
                    {
                        break;
                    }
                    if (AnimationEnabled == true)
                    {
                        Temp.ToColor = ColorRange.PosColor;
                    }
                    else
                    {
                        TempColor = ColorRange.PosColor;
                    }
                }
                if (AnimationEnabled == false)
                {
                    Temp.SetColor(TempColor);
                }
            }
            if (this.showTermFlows == false)
            {
                for (int i = 0; i < this.Terminals.Count; i++)
                {
                    JctOutlinePolygon Temp = (JctOutlinePolygon)Terminals[i];
                    float Densityvar = project.JctList[Temp.Jct.nr].DensityResult;
                    Color TempColor = Colors.White;
                    Temp.FromColor = Temp.GetColor();
                    Temp.ToColor = Colors.White;
                    if (AnimationEnabled == true)
                    {
                        AnimController.Items.Add(Temp);
                    }
                    for (int k = cDensityRanges.Count - 1; k >= 0; k--)
                    {
                        ColorRange = cDensityRanges[k];
                        if (!(Densityvar > ColorRange.Bottom))
                        {
                            break;
                        }
                        if (AnimationEnabled == true)
                        {
                            Temp.ToColor = ColorRange.PosColor;
                        }
                        else
                        {
                            TempColor = ColorRange.PosColor;
                        }
                    }
                    if (AnimationEnabled == false)
                    {
                        Temp.SetColor(TempColor);
                    }
                }
            }

            #endregion
        }
       
        /// <summary>
        /// Pressure counterpart of UpdateDensityDisplay for zones, junctions and visible terminals;
        /// the background and ducts go white.
        /// </summary>
        public void UpdatePressureDisplay(ContamBase.clsProject project, ObservableCollection<Range> cPressureRanges, bool AnimationEnabled,AnimationController AnimController)
        {
            this.SetColor(Colors.White);
            Range ColorRange;
            #region Set Polygon Colors
            for (int i = 0; i < this.ZonePolygons.Count; i++)
            {
               OpenGLDrawable Zone = ZonePolygons[i];
                IZonePointer Temp = (IZonePointer)ZonePolygons[i];
                float ZonePressure = Temp.Zone.PressureResult;
                Color ZoneColor = Colors.White;
                Zone.FromColor = Zone.GetColor();
                if (Temp.Zone.cdaxis > 0)
                {
                    if (Zone is _1DZone)
                    {
                        ((_1DZone)Zone).Display1DZone = false;
                    }
                    else if (Zone is _1DZoneTessillated)
                    {
                        ((_1DZoneTessillated)Zone).Display1DZone = false;
                    }
                }
                Zone.ToColor = Colors.White;

                if (AnimationEnabled == true)
                {
                    AnimController.Items.Add(Zone);
                }
                for (int k = cPressureRanges.Count - 1; k >= 0; k--)
                {
                    ColorRange = cPressureRanges[k];
                    if (!(ZonePressure > ColorRange.Bottom))
                    {
                        break;
                    }
                    if (AnimationEnabled == true)
                    {
                        Zone.ToColor = ColorRange.PosColor;
                    }
                    else
                    {
                        ZoneColor = ColorRange.PosColor;
                    }
                }
                if (AnimationEnabled == false)
                {
                    Zone.SetColor(ZoneColor);
                }
            }
            #endregion
            #region Set Duct Colors
            for (int i = 0; i < this.Ducts.Count; i++)
            {
                this.Ducts[i].SetColor(Colors.White);
            }
            #endregion
            #region Set Junction Colors
            for (int i = 0; i < this.Junctions.Count; i++)
            {
                JctOutlinePolygon Temp = (JctOutlinePolygon)Junctions[i];
                float PressureVar = project.JctList[Temp.Jct.nr].PressureResult;
                Color TempColor = Colors.White;
                Temp.FromColor = Temp.GetColor();
                Temp.ToColor = Colors.White;
                if (AnimationEnabled == true)
                {
                    AnimController.Items.Add(Temp);
                }
                // This junction loop has no early break, so each range whose Bottom is below the
                // value overwrites the colour and the last one visited, the lowest matching index,
                // wins. With Bottoms 20, 10 and 0 and a value of 15 this is still range 1.
                for (int k = cPressureRanges.Count - 1; k >= 0; k--)
                {
                    ColorRange = cPressureRanges[k];
                    if (PressureVar > ColorRange.Bottom)
                    {
                        if (AnimationEnabled == true)
                        {
                            Temp.ToColor = ColorRange.PosColor;
                        }
                        else
                        {
                            TempColor = ColorRange.PosColor;
                        }
                    }
                }
                if (AnimationEnabled == false)
                {
                    Temp.SetColor(TempColor);
                }
            }
            if (this.showTermFlows == false)
            {
                for (int i = 0; i < this.Terminals.Count; i++)
                {
                    JctOutlinePolygon Temp = (JctOutlinePolygon)Terminals[i];
                    float PressureVar = project.JctList[Temp.Jct.nr].PressureResult;
                    Color TempColor = Colors.White;
                    Temp.FromColor = Temp.GetColor();
                    Temp.ToColor = Colors.White;
                    if (AnimationEnabled == true)
                    {
                        AnimController.Items.Add(Temp);
                    }
                    for (int k = cPressureRanges.Count - 1; k >= 0; k--)
                    {
                        ColorRange = cPressureRanges[k];
                        if (PressureVar > ColorRange.Bottom)
                        {
                            if (AnimationEnabled == true)
                            {
                                Temp.ToColor = ColorRange.PosColor;
                            }
                            else
                            {
                                TempColor = ColorRange.PosColor;
                            }
                        }
                    }
                    if (AnimationEnabled == false)
                    {
                        Temp.SetColor(TempColor);
                    }
                }
            }
            #endregion
        }
        
        /// <summary>
        /// Temperature counterpart; unlike density and pressure, it also colours the background
        /// from the ambient temperature.
        /// </summary>
        public void UpdateTemperatureDisplay(ContamBase.clsProject project, ObservableCollection<Range> cTemperatureRanges, bool AnimationEnabled,AnimationController AnimController)
        {
            Range ColorRange;
            Color BaseColor = Colors.White;
            FromColor=GetColor();


            // Ambient temperature is used only when ZoneFlowDataAvailable is true; otherwise the
            // background target stays white.
            if (project.Results.ZoneFlowDataAvailable == true)
            {
                if (AnimationEnabled == true)
                {
                    AnimController.Items.Add(this);
                }
                for (int k = cTemperatureRanges.Count - 1; k >= 0; k--)
                {
                    ColorRange = cTemperatureRanges[k];
                    if (!(project.ambt.TemperatureResult > ColorRange.Bottom))
                    {
                        break;
                    }
                    if (AnimationEnabled == true)
                    {
                        this.ToColor = ColorRange.PosColor;
                    }
                    else
                    {
                        BaseColor = ColorRange.PosColor;
                    }
                }
            }

            if (AnimationEnabled == false)
            {
                this.SetColor(BaseColor);
            }

            #region Set Polygon Colors
            for (int i = 0; i < this.ZonePolygons.Count; i++)
            {
               OpenGLDrawable Zone = ZonePolygons[i];
                IZonePointer Temp = (IZonePointer)ZonePolygons[i];

                float ZoneTemperature = Temp.Zone.TemperatureResult;
                Color ZoneColor = Colors.White;
                Zone.FromColor = Zone.GetColor();
                if (Temp.Zone.cdaxis > 0)
                {
                    if (Zone is _1DZone)
                    {
                        ((_1DZone)Zone).Display1DZone = false;
                    }
                    else if (Zone is _1DZoneTessillated)
                    {
                        ((_1DZoneTessillated)Zone).Display1DZone = false;
                    }
                }
                Zone.ToColor = Colors.White;

                if (AnimationEnabled == true)
                {
                    AnimController.Items.Add(Zone);
                }
                for (int k = cTemperatureRanges.Count - 1; k >= 0; k--)
                {
                    ColorRange = cTemperatureRanges[k];
                    if (!(ZoneTemperature > ColorRange.Bottom))
                    {
                        break;
                    }
                    if (AnimationEnabled == true)
                    {
                        Zone.ToColor = ColorRange.PosColor;
                    }
                    else
                    {
                        ZoneColor = ColorRange.PosColor;
                    }
                }
                if (AnimationEnabled == false)
                {
                    Zone.SetColor(ZoneColor);
                }
            }
            #endregion
            #region Set Duct Colors
            for (int i = 0; i < this.Ducts.Count; i++)
            {
                Ducts[i].SetColor(Colors.White);
            }
            #endregion
            #region Set Junction Colors
            for (int i = 0; i < this.Junctions.Count; i++)
            {
                JctOutlinePolygon Temp = (JctOutlinePolygon)Junctions[i];
                float TemperatureVar = project.JctList[Temp.Jct.nr].TemperatureResult;
                Color TempColor = Colors.White;
                Temp.FromColor = Temp.GetColor();
                Temp.ToColor = Colors.White;
                if (AnimationEnabled == true)
                {
                    AnimController.Items.Add(Temp);
                }
                for (int k = cTemperatureRanges.Count - 1; k >= 0; k--)
                {
                    ColorRange = cTemperatureRanges[k];
                    if (!(TemperatureVar > ColorRange.Bottom))
                    {
                        break;
                    }
                    if (AnimationEnabled == true)
                    {
                        Temp.ToColor = ColorRange.PosColor;
                    }
                    else
                    {
                        TempColor = ColorRange.PosColor;
                    }
                }
                if (AnimationEnabled == false)
                {
                    Temp.SetColor(TempColor);
                }
            }
            if (this.showTermFlows == false)
            {
                for (int i = 0; i < this.Terminals.Count; i++)
                {
                    JctOutlinePolygon Temp = (JctOutlinePolygon)Terminals[i];
                    float TemperatureVar = project.JctList[Temp.Jct.nr].TemperatureResult;
                    Color TempColor = Colors.White;
                    Temp.FromColor = Temp.GetColor();
                    Temp.ToColor = Colors.White;
                    if (AnimationEnabled == true)
                    {
                        AnimController.Items.Add(Temp);
                    }
                    for (int k = cTemperatureRanges.Count - 1; k >= 0; k--)
                    {
                        ColorRange = cTemperatureRanges[k];
                        if (!(TemperatureVar > ColorRange.Bottom))
                        {
                            break;
                        }
                        if (AnimationEnabled == true)
                        {
                            Temp.ToColor = ColorRange.PosColor;
                        }
                        else
                        {
                            TempColor = ColorRange.PosColor;
                        }
                    }
                    if (AnimationEnabled == false)
                    {
                        Temp.SetColor(TempColor);
                    }
                }
            }

            #endregion
        }
      
        /// <summary>
        /// Colours and orients the result arrows that are switched on: path arrows by the magnitude
        /// of Flow0Result, terminal arrows by FlowResult, duct arrows by Flow0Result. The sign of
        /// the flow only chooses the arrow direction.
        /// </summary>
        public void UpdateFlowDisplay(double MaxFlow, double MaxPressDiff, ObservableCollection<Range> FlowRanges, bool AnimationEnabled,AnimationController AnimController)
        {
	        //Check Flow Visibility
	        if(showPathFlows==true)
	        {
                foreach (PathResultOutlinedPolygon ArrowDisplay in this.PathResults)
                {
                    Color TempColor = Colors.White;
                    Range ColorRange;
                    ArrowDisplay.FromColor = ArrowDisplay.GetColor();
                    ArrowDisplay.ToColor = Colors.White;
                    if (AnimationEnabled == true)
                    {
                        AnimController.Items.Add(ArrowDisplay);
                    }
                    for (int k = FlowRanges.Count - 1; k >= 0; k--)
                    {
                        ColorRange = FlowRanges[k];
                        // Magnitude only; without a break, the last match in the downward scan
                        // decides the colour.
                        if (Math.Abs(ArrowDisplay.Path.Flow0Result) > ColorRange.Bottom)
                        {
                            if (AnimationEnabled == true)
                            {
                                ArrowDisplay.ToColor = ColorRange.PosColor;
                            }
                            else
                            {
                                TempColor = ColorRange.PosColor;
                            }
                        }
                    }
                    if (AnimationEnabled == false)
                    {
                        ArrowDisplay.SetColor(TempColor);
                    }

                    ContamBase.nsIcons.Path.path_direction dir=ArrowDisplay.Path.dir;
                    // The reverse of a direction value is found by adding 3 and wrapping past 6: 2
                    // becomes 5, and 5 becomes 8 - 6 = 2.
                    int OppositeDir = (int)ArrowDisplay.Path.dir+3;
                    if(OppositeDir>6)
                    {
                        OppositeDir=OppositeDir-6;
                    }
                    ContamBase.nsIcons.Path.path_direction OppositeDirection=(ContamBase.nsIcons.Path.path_direction)OppositeDir;
                    // Negative flow points the arrow the reverse way from the path's stored
                    // direction.
                    if(ArrowDisplay.Path.Flow0Result<0)
                    {
                        dir=OppositeDirection;
                    }
                    // Two direction values map to down and two to up; a direction not listed
                    // leaves the arrow as it was.
                    switch (dir)
                    {
                        case ContamBase.nsIcons.Path.path_direction.NtoS:
                        case ContamBase.nsIcons.Path.path_direction.down:
                            ((PathResultOutlinedPolygon)ArrowDisplay).ChangeArrowDirection(FlowResultArrow.ArrowDirections.down,AnimController);
                            break;
                        case ContamBase.nsIcons.Path.path_direction.StoN:
                        case ContamBase.nsIcons.Path.path_direction.up:
                            ((PathResultOutlinedPolygon)ArrowDisplay).ChangeArrowDirection(FlowResultArrow.ArrowDirections.up, AnimController);

                            break;
                        case ContamBase.nsIcons.Path.path_direction.EtoW:
                            ((PathResultOutlinedPolygon)ArrowDisplay).ChangeArrowDirection(FlowResultArrow.ArrowDirections.left, AnimController);
                            break;
                        case ContamBase.nsIcons.Path.path_direction.WtoE:
                            ((PathResultOutlinedPolygon)ArrowDisplay).ChangeArrowDirection(FlowResultArrow.ArrowDirections.right, AnimController);

                            break;
                    }
                }
	        }
            // Reads the property rather than the field; both hold the same value.
            if (this.ShowTermFlows == true)
            {
                foreach (TerminalResultOutlinePolygon ArrowDisplay in this.TerminalResults)
                {
                    Color TempColor = Colors.White;
                    Range ColorRange;
                    ArrowDisplay.FromColor = ArrowDisplay.GetColor();
                    ArrowDisplay.ToColor = Colors.White;
                    if (AnimationEnabled == true)
                    {
                        AnimController.Items.Add(ArrowDisplay);
                    }
                    for (int k = FlowRanges.Count - 1; k >= 0; k--)
                    {
                        ColorRange = FlowRanges[k];
                        if (Math.Abs(ArrowDisplay.Term.FlowResult) > ColorRange.Bottom)
                        {
                            if (AnimationEnabled == true)
                            {
                                ArrowDisplay.ToColor = ColorRange.PosColor;
                            }
                            else
                            {
                                TempColor = ColorRange.PosColor;
                            }
                        }
                    }
                    if (AnimationEnabled == false)
                    {
                        ArrowDisplay.SetColor(TempColor);
                    }

                    // Terminals use fdir and FlowResult in the same reversal scheme.
                    ContamBase.nsIcons.Path.path_direction dir = ArrowDisplay.Term.fdir;
                    int OppositeDir = (int)ArrowDisplay.Term.fdir + 3;
                    if (OppositeDir > 6)
                    {
                        OppositeDir = OppositeDir - 6;
                    }
                    ContamBase.nsIcons.Path.path_direction OppositeDirection = (ContamBase.nsIcons.Path.path_direction)OppositeDir;
                    if (ArrowDisplay.Term.FlowResult < 0)
                    {
                        dir = OppositeDirection;
                    }
                    switch (dir)
                    {
                        case ContamBase.nsIcons.Path.path_direction.NtoS:
                        case ContamBase.nsIcons.Path.path_direction.down:
                            ((TerminalResultOutlinePolygon)ArrowDisplay).ChangeArrowDirection(FlowResultArrow.ArrowDirections.down,AnimController);
                            break;
                        case ContamBase.nsIcons.Path.path_direction.StoN:
                        case ContamBase.nsIcons.Path.path_direction.up:
                            ((TerminalResultOutlinePolygon)ArrowDisplay).ChangeArrowDirection(FlowResultArrow.ArrowDirections.up, AnimController);

                            break;
                        case ContamBase.nsIcons.Path.path_direction.EtoW:
                            ((TerminalResultOutlinePolygon)ArrowDisplay).ChangeArrowDirection(FlowResultArrow.ArrowDirections.left, AnimController);
                            break;
                        case ContamBase.nsIcons.Path.path_direction.WtoE:
                            ((TerminalResultOutlinePolygon)ArrowDisplay).ChangeArrowDirection(FlowResultArrow.ArrowDirections.right, AnimController);

                            break;
                    }
                }
            }
            if (showDuctFlows == true)
            {
                foreach (DuctResultOutlinedPolygon ArrowDisplay in this.DuctResults)
                {
                    Color TempColor = Colors.White;
                    Range ColorRange;
                    ArrowDisplay.FromColor = ArrowDisplay.GetColor();
                    ArrowDisplay.ToColor = Colors.White;
                    if (AnimationEnabled == true)
                    {
                        AnimController.Items.Add(ArrowDisplay);
                    }
                    for (int k = FlowRanges.Count - 1; k >= 0; k--)
                    {
                        ColorRange = FlowRanges[k];
                        if (Math.Abs(ArrowDisplay.Duct.Flow0Result) > ColorRange.Bottom)
                        {
                            if (AnimationEnabled == true)
                            {
                                ArrowDisplay.ToColor = ColorRange.PosColor;
                            }
                            else
                            {
                                TempColor = ColorRange.PosColor;
                            }
                        }
                    }
                    if (AnimationEnabled == false)
                    {
                        ArrowDisplay.SetColor(TempColor);
                    }

                    // Ducts use dir and Flow0Result in the same scheme.
                    ContamBase.nsIcons.Path.path_direction dir = ArrowDisplay.Duct.dir;
                    int OppositeDir = (int)ArrowDisplay.Duct.dir + 3;
                    if (OppositeDir > 6)
                    {
                        OppositeDir = OppositeDir - 6;
                    }
                    ContamBase.nsIcons.Path.path_direction OppositeDirection = (ContamBase.nsIcons.Path.path_direction)OppositeDir;
                    if (ArrowDisplay.Duct.Flow0Result < 0)
                    {
                        dir = OppositeDirection;
                    }
                    switch (dir)
                    {
                        case ContamBase.nsIcons.Path.path_direction.NtoS:
                        case ContamBase.nsIcons.Path.path_direction.down:
                            ((DuctResultOutlinedPolygon)ArrowDisplay).ChangeArrowDirection(FlowResultArrow.ArrowDirections.down,AnimController);
                            break;
                        case ContamBase.nsIcons.Path.path_direction.StoN:
                        case ContamBase.nsIcons.Path.path_direction.up:
                            ((DuctResultOutlinedPolygon)ArrowDisplay).ChangeArrowDirection(FlowResultArrow.ArrowDirections.up, AnimController);

                            break;
                        case ContamBase.nsIcons.Path.path_direction.EtoW:
                            ((DuctResultOutlinedPolygon)ArrowDisplay).ChangeArrowDirection(FlowResultArrow.ArrowDirections.left, AnimController);
                            break;
                        case ContamBase.nsIcons.Path.path_direction.WtoE:
                            ((DuctResultOutlinedPolygon)ArrowDisplay).ChangeArrowDirection(FlowResultArrow.ArrowDirections.right, AnimController);

                            break;
                    }
                }
            }
        }

        #endregion
    

        #region User Control
        public void GLElement_RightClick(System.Drawing.Point ClickPoint)
        {
           
        }
        #endregion

        /// <summary>
        /// Builds the hover text for the background: an "Ambient" heading, an optional line for the
        /// selected contaminant, then ambient temperature and pressure converted to the project's
        /// display units. The contaminant selection comes from static MainWindowViewModel members,
        /// while the results come from this slice's project.
        /// </summary>
        public string Tooltip
        {
            get
            {
                string oCmbtxt="";
                
                ContamBase.nsUnits.UnitStrings UnitString = new ContamBase.nsUnits.UnitStrings();

                // The contaminant line needs a selection above zero and ambient concentration
                // results; ContamNumber is 1-based, so results are read at ContamNumber - 1.
                if (MainWindowViewModel.ContamNumber > 0 && project.ambt.ConcentrationResults != null)
                {
                        ContamBase.nsUnits.ConcentrationConverter Conc = new ContamBase.nsUnits.ConcentrationConverter();
                        ContamRVSpecies SelectedElement = ((ContamRVSpecies)MainWindowViewModel.project.ContamElements.getCtmByIndex(MainWindowViewModel.ContamNumber - 1));
                        ContamBase.nsUnits.ConcentrationConverter.SpeciesForConversion = SelectedElement;
                        string UnitStr;
                        double SelectedConc;
                        // The unit label and the conversion are both chosen by the species'
                        // concentration unit type, and the label is indexed by its default unit.
                        // Any type not listed falls to the default branch, which uses the MDP
                        // labels and UnitConvert_All.
                        switch (SelectedElement.GetConcUnitType())
                        {
                            case ContamBase.nsUnits.UnitTypes.Concentration_M:
                                UnitStr = UnitString.ConcentrationM[(int)SelectedElement.DefaultConcentrationUnits];
                                SelectedConc = ContamBase.nsUnits.ConcentrationConverter.Unit_Convert_M(project.ambt.ConcentrationResults[MainWindowViewModel.ContamNumber - 1], SelectedElement.DefaultConcentrationUnits, ContamBase.nsUnits.UnitDirection.base_to_non_base);
                                break;
                            case ContamBase.nsUnits.UnitTypes.Concentration_MD:
                                UnitStr = UnitString.ConcentrationMD[(int)SelectedElement.DefaultConcentrationUnits];
                                SelectedConc = ContamBase.nsUnits.ConcentrationConverter.UnitConvert_All(project.ambt.ConcentrationResults[MainWindowViewModel.ContamNumber - 1], SelectedElement.DefaultConcentrationUnits, ContamBase.nsUnits.UnitDirection.base_to_non_base);
                                break;
                            case ContamBase.nsUnits.UnitTypes.Concentration_MP:
                                UnitStr = UnitString.ConcentrationMP[(int)SelectedElement.DefaultConcentrationUnits];
                                SelectedConc = ContamBase.nsUnits.ConcentrationConverter.Unit_Convert_MP(project.ambt.ConcentrationResults[MainWindowViewModel.ContamNumber - 1], SelectedElement.DefaultConcentrationUnits, ContamBase.nsUnits.UnitDirection.base_to_non_base);
                                break;
                            default:
                                UnitStr = UnitString.ConcentrationMDP[(int)SelectedElement.DefaultConcentrationUnits];
                                SelectedConc = ContamBase.nsUnits.ConcentrationConverter.UnitConvert_All(project.ambt.ConcentrationResults[MainWindowViewModel.ContamNumber - 1], SelectedElement.DefaultConcentrationUnits, ContamBase.nsUnits.UnitDirection.base_to_non_base);
                                break;
                            case ContamBase.nsUnits.UnitTypes.Concentration_P:
                                UnitStr = UnitString.ConcentrationP[(int)SelectedElement.DefaultConcentrationUnits];
                                SelectedConc = ContamBase.nsUnits.ConcentrationConverter.Unit_Convert_P(project.ambt.ConcentrationResults[MainWindowViewModel.ContamNumber - 1], SelectedElement.DefaultConcentrationUnits, ContamBase.nsUnits.UnitDirection.base_to_non_base);
                                break;
                            case ContamBase.nsUnits.UnitTypes.Concentration_N:
                                UnitStr = UnitString.ConcentrationN[(int)SelectedElement.DefaultConcentrationUnits];
                                SelectedConc = ContamBase.nsUnits.ConcentrationConverter.Unit_Convert_N(project.ambt.ConcentrationResults[MainWindowViewModel.ContamNumber - 1], SelectedElement.DefaultConcentrationUnits, ContamBase.nsUnits.UnitDirection.base_to_non_base);
                                break;
                        }
                        // Forms one line of name, colon, formatted value, space, unit label and a
                        // line break.
                        oCmbtxt = ((ContamBase.nsElements.BaseElement)SelectedElement).Name + ": " + ContamBase.nsUnits.NumberFormater.Format(SelectedConc) + " " + UnitStr + System.Environment.NewLine;
                }
                // The temperature and pressure lines are always present; each value is converted
                // from base units and labelled by indexing the unit-string table with the
                // project's unit setting.
                return "Ambient" + System.Environment.NewLine + oCmbtxt + "T: " + ContamBase.nsUnits.NumberFormater.Format(ContamBase.nsUnits.TemperatureConverter.UnitConvert(project.ambt.TemperatureResult, project.TemperatureUnits, ContamBase.nsUnits.UnitDirection.base_to_non_base)) + " " + UnitString.Temperature[(int)project.TemperatureUnits] + System.Environment.NewLine + "P: " + ContamBase.nsUnits.NumberFormater.Format(ContamBase.nsUnits.PressureConverter.UnitConvert(project.ambt.PressureResult, project.PressureUnits, ContamBase.nsUnits.UnitDirection.base_to_non_base)) + " " + UnitString.Pressure[(int)project.PressureUnits];
            }
            set
            {
               
            }
        }

        /// <summary>
        /// Rebuilds the slice for the level above; when LevelAbove is null nothing changes.
        /// </summary>
        public void LevelUp()
        {
            if (this.ContamLevel.LevelAbove != null)
            {
                SetLevel(this.ContamLevel.LevelAbove);
            }
            else
            {
                return;
            }
        }
        
        /// <summary>
        /// Rebuilds the slice for the level below; when LevelBelow is null nothing changes.
        /// </summary>
        public void LevelDown()
        {
            if (this.ContamLevel.LevelBelow != null)
            {
                SetLevel(this.ContamLevel.LevelBelow);
            }
            else
            {
                return;
            }
        }


    }
}
