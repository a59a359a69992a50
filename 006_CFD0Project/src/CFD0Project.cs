/*
 * Holds a CFD project in memory (a region mesh, simulation parameters, four boundary collections
 * and zero-based slice lists) and converts it to and from files. SaveProject and LoadProject
 * handle the native text project, whose sections end in -999 lines. SaveCFD0 writes the solver
 * input, classifying faces and mapping coordinates to control-volume indices through
 * WriteCFD0CBoundary, GetSingleCoord and WhichINode. SaveFDS and SaveCouple0 write two other
 * exports. OpenCFD0Results reads and validates a binary results header and must run before the
 * DayIndex or TimeIndex setters, which call ReadCFD0CValuesBinary to seek to one time record using
 * byte offsets from FindHeaderSize and FindDataRecordSize.
 */
using CFD0_Project.nsMesh;
using ContamBase;
using ContamBase.nsExtensionMethods;
using ContamBase.nsUnits;
using ContamBase.nsTime;
using ContamBase.nsDate;
using ShapePrimitives;
using ShapePrimitives._3D;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Media;
using CFD0_Project.nsVar;
using System.Diagnostics;
using CFD0_Project.nsBoundary;

namespace CFD0_Project
{
    /// <summary>
    /// Besides the editable model, the class carries the state of one open results file: header
    /// values, result slice lists, cell centres, and the current day and time indices. The save,
    /// load and read methods that return a flag return true on failure and false on success.
    /// SaveFDS, SaveProject, SaveCouple0 and DumpBinaryResults return nothing.
    /// </summary>
    public class CFD0Project
    {

        /// <summary>
        /// Full path of the native project file. SaveCFD0, SaveFDS and SaveCouple0 place their
        /// outputs in its directory, and SaveFDS and SaveCouple0 also reuse its base name.
        /// SaveProject writes to it and LoadProject reads it. It starts empty, so it must be set
        /// before any save or load.
        /// </summary>
        public string prjPath = "";

        /// <summary>
        /// Mesh whose minimum extents (Nextx, Nexty, Nextz), maximum extents (Xextx, Xexty, Xextz),
        /// region lists, control-volume counts and centres drive every coordinate-to-index mapping
        /// and every header check against results.
        /// </summary>
        private mesh regionMesh;
        private CFD0_SimParams simParams;
        /// <summary>
        /// Selects which walls WriteCFD0CBoundary emits in a WALL pass. When false it emits walls
        /// whose thermal type is T_FIRST, counted as fixed-temperature walls; when true it emits
        /// all other active walls, counted as fixed heat flux. SaveCFD0 sets it to true only around
        /// the second wall pass and clears it afterwards.
        /// </summary>
        private bool WallTQ;
        /// <summary>
        /// Path of a linked external project. IsCoupled treats any non-empty value as coupled; no
        /// method here reads or writes the path itself.
        /// </summary>
        private string pathToCONTAMProject;
        /// <summary>
        /// Zone name appended to the project base name to form the .cpl0 file name in SaveCouple0.
        /// SaveProject writes it together with a flag telling whether a name exists.
        /// </summary>
        private string cfdZoneName;

        /// <summary>
        /// Zero-based indices of the cell planes chosen for output along X. Files store them
        /// one-based: SaveCFD0 and SaveProject add one, and LoadProject subtracts one. SaveFDS uses
        /// them to index regionMesh.Centx.
        /// </summary>
        private List<int> xSlices;
        private List<int> ySlices;
        private List<int> zSlices;

        /// <summary>
        /// Boundary collections are typed as drawables. GetBoundaryList and the save loops walk
        /// them with typed foreach variables, which cast each element. An element of the wrong
        /// boundary class in, for example, Inlets therefore throws InvalidCastException.
        /// </summary>
        ObservableCollection<OpenGLDrawable> inlets;
        ObservableCollection<OpenGLDrawable> outlets;
        ObservableCollection<OpenGLDrawable> walls;
        ObservableCollection<OpenGLDrawable> blockages;

        /// <summary>
        /// Palette of distinct colours. The constructor seeds it with black. LoadProject clears it,
        /// adds the region colour, then appends each boundary colour not already present.
        /// </summary>
        ObservableCollection<Color> colorList;
        /// <summary>
        /// Reader and stream shared by DumpBinaryResults, OpenCFD0Results and
        /// ReadCFD0CValuesBinary. Each of those opens a fresh stream into these fields, so a later
        /// call replaces the previous handles.
        /// </summary>
        BinaryReader br;
        FileStream fs;
        /// <summary>
        /// Results file name, remembered by OpenCFD0Results once its stream opens.
        /// ReadCFD0CValuesBinary reopens this file on every day or time change and returns a
        /// failure while it is null or empty.
        /// </summary>
        string OutFilename;
        /// <summary>
        /// Control-volume counts read from the results header. ResultsTest requires them to equal
        /// the mesh counts, and they bound every cell loop over result records.
        /// </summary>
        private int resultNumberOfCVX;
        private int resultNumberOfCVY;
        private int resultNumberOfCVZ;
        /// <summary>
        /// Zero-based slice indices read from the results header, where they are stored one-based.
        /// Their union, tested by IsCellOnASlice, decides which cells have a record.
        /// OpenCFD0Results or DumpBinaryResults must set them before any record size is computed or
        /// any record is read.
        /// </summary>
        public List<int> resultXSlices;
        public List<int> resultYSlices;
        public List<int> resultZSlices;

        /// <summary>
        /// Slice counts as read from the header; after reading, each equals the Count of the
        /// matching result slice list.
        /// </summary>
        private int nxslcf;
        private int nyslcf;
        private int nzslcf;

        /// <summary>
        /// Seconds between stored records. Every step count divides by it, so a zero from a damaged
        /// header raises DivideByZeroException in the step counters.
        /// </summary>
        private int timestep;
        /// <summary>
        /// Start and end times are seconds within their day. The dates are day numbers read as
        /// 32-bit integers and narrowed to Int16.
        /// </summary>
        private int startTime;
        private Int16 startDate;
        private int endTime;
        private Int16 endDate;
        /// <summary>
        /// Current position in the results: dayIndex counts days from startDate, and timeIndex
        /// counts records within that day. Both reset to zero when a file is opened.
        /// </summary>
        private int dayIndex;
        private int timeIndex;

        /// <summary>
        /// Maximum extents from the results header, narrowed to float so that ResultsTest compares
        /// them at single precision.
        /// </summary>
        private float xext;
        private float yext;
        private float zext;

        /// <summary>
        /// Control-volume centres from the results header, compared one by one with the mesh
        /// centres in ResultsTest.
        /// </summary>
        private double[] resultCentx;
        private double[] resultCenty;
        private double[] resultCentz;

        public mesh RegionMesh { get => regionMesh; set => regionMesh = value; }
        public CFD0_SimParams SimParams { get => simParams; set => simParams = value; }
        public string PathToCONTAMProject { get => pathToCONTAMProject; set => pathToCONTAMProject = value; }
        public string CfdZoneName { get => cfdZoneName; set => cfdZoneName = value; }
        public List<int> XSlices { get => xSlices; set => xSlices = value; }
        public List<int> YSlices { get => ySlices; set => ySlices = value; }
        public List<int> ZSlices { get => zSlices; set => zSlices = value; }
        public ObservableCollection<OpenGLDrawable> Inlets { get => inlets; set => inlets = value; }
        public ObservableCollection<OpenGLDrawable> Outlets { get => outlets; set => outlets = value; }
        public ObservableCollection<OpenGLDrawable> Walls { get => walls; set => walls = value; }
        public ObservableCollection<OpenGLDrawable> Blockages { get => blockages; set => blockages = value; }
        public ObservableCollection<Color> ColorList { get => colorList; set => colorList = value; }

        /// <summary>
        /// Axis selector for OutputSlice; it picks the PBX, PBY or PBZ key of each slice record.
        /// </summary>
        public enum sliceDimension { XSlices, YSlices, ZSlices };

        /// <summary>
        /// Starts an empty project: a mesh named region mesh coloured black, empty boundary
        /// collections and slice lists, default parameters, and a palette holding only black.
        /// </summary>
        public CFD0Project()
        {
            RegionMesh = new mesh("region mesh");
            RegionMesh.SetColor(Colors.Black);
            inlets = new ObservableCollection<OpenGLDrawable>();
            outlets = new ObservableCollection<OpenGLDrawable>();
            blockages = new ObservableCollection<OpenGLDrawable>();
            walls = new ObservableCollection<OpenGLDrawable>();
            SimParams = new CFD0_SimParams();
            this.xSlices = new List<int>();
            this.ySlices = new List<int>();
            this.zSlices = new List<int>();
            this.ColorList = new ObservableCollection<Color> { Colors.Black };
        }

        /// <summary>
        /// Returns a new list in a fixed order: blockages, inlets, outlets, then walls, each in
        /// collection order. WriteCFD0CBoundary, SaveFDS and SaveCouple0 write boundaries in this
        /// order, so reordering here reorders their files. Inactive boundaries are included, and
        /// callers do their own filtering.
        /// </summary>
        public List<Boundary> GetBoundaryList()
        {
            List<Boundary> bList = new List<Boundary>();
            foreach (Blockage block in Blockages) bList.Add(block);
            foreach (Inlet inlet in Inlets) bList.Add(inlet);
            foreach (Outlet outlet in Outlets) bList.Add(outlet);
            foreach (Wall wall in Walls) bList.Add(wall);
            return bList;
        }

        /// <summary>
        /// Coupled means a non-null, non-empty path; a path made only of spaces still counts.
        /// </summary>
        public bool IsCoupled()
        {
            return (PathToCONTAMProject != null && PathToCONTAMProject.Length > 0);
        }

        /// <summary>
        /// Saves CFD0 file.
        /// </summary>
        public bool SaveCFD0()
        {
            // Returns true when the save fails. That happens either through an exception, which is
            // reported through the message passer, or when a boundary lies outside the region, in
            // which case the file has already been partly written. False means the whole file was
            // written.
            try
            {
                // Output goes beside the project file and is named after Prjtitle, not after the
                // project file. An empty title gives a file named .cfd, while the header line then
                // reads Untitled.cfd.
                using (StreamWriter sw = new StreamWriter(Path.GetDirectoryName(prjPath) + "\\" + SimParams.Prjtitle + ".cfd"))
                {
                    // Counts active walls with fixed temperature; the heat-flux wall count is
                    // derived from it later in the save.
                    int itk = 0;
                    // Velocity component settings. Each scalar holds the convection scheme,
                    // limits, relaxation and false time steps for one direction.
                    scalar u = SimParams.Airflow.X;
                    scalar v = SimParams.Airflow.Y;
                    scalar w = SimParams.Airflow.Z;
                    if (SimParams.Prjtitle.Length == 0)
                    {
                        sw.Write("'Untitled.cfd'\n");
                    }
                    else
                    {
                        sw.Write("'{0}.cfd'\n", SimParams.Prjtitle);
                    }
                    sw.Write("{0}\n\n", "----------------------");
                    sw.Write("{0}\n", "----------------------");
                    sw.Write("{0}\n", "Problem Definition");
                    sw.Write("{0}\n\n", "----------------------");
                    ///1
                    sw.Write("Steady Airflow?(1=Yes,0=No),Steady Contaminant Transport?(1=Yes,0=No),WPP,RefH,RefV,RefT,RefE,LocT,LocE,FAngle,LAngle,AngleStep\n");
                    // Flags are written as 1 or 0. The nine reference and angle values follow on
                    // the same line only when Wpp is set, so the line holds either three or twelve
                    // fields.
                    sw.Write("{0},{1},{2}", SimParams.Steady ? 1 : 0, SimParams.Steadyc ? 1 : 0, SimParams.Wpp ? 1 : 0);
                    if (SimParams.Wpp)
                    {
                        sw.Write(",  {0},  {1},  {2},  {3},  {4},  {5},  {6},  {7},  {8}",
                            SimParams.Refh.ToIG6String(),
                            SimParams.Refv.ToIG6String(),
                            SimParams.Reft.ToIG6String(),
                            SimParams.Refe.ToIG6String(),
                            SimParams.Loct.ToIG6String(),
                            SimParams.Loce.ToIG6String(),
                            SimParams.Fa.ToIG6String(),
                            SimParams.La.ToIG6String(),
                            SimParams.Astep.ToIG6String());
                    }

                    sw.Write("\n\n");
                    ///2
                    sw.Write("{0}\n", "Time Step,Max Time,Criterion for C,Max Iteration for C,Tecplot Printing Step");
                    // The casts truncate Unsteady_first and Unsteady_output to integers; for
                    // example 10.9 becomes 10.
                    sw.Write("{0}, {1}, {2}, {3}, {4}\n\n",
                        SimParams.Unsteady_delta.ToIG6String(),
                        SimParams.Unsteady_total.ToIG6String(),
                        SimParams.Maxcr.ToIG6String(),
                        (int)SimParams.Unsteady_first,
                        (int)SimParams.Unsteady_output);
                    ///3
                    sw.Write("{0}\n", "Energy Calculation?(1=Yes,0=No)");
                    // Energy calculation is driven only by Buoy.
                    sw.Write("{0}\n\n", SimParams.Buoy ? 1 : 0);
                    ///4
                    sw.Write("{0}\n", "Contaminant Calculation?(1=Yes,0=No)");
                    // Seven fields: the contaminant switch, the five species active flags, and
                    // Aob. If contaminants are off or NumContam is zero, seven zeros are written
                    // whatever the species flags hold.
                    if (SimParams.Con && SimParams.NumContam != 0)
                    {
                        sw.Write("{0},  {1},  {2},  {3},  {4},  {5},  {6}\n\n", SimParams.Con ? 1 : 0, SimParams.Sc1.active, simParams.Sc2.active, simParams.Sc3.active, simParams.Sc4.active, simParams.Sc5.active, SimParams.Aob ? 1 : 0);
                    }
                    else
                    {
                        sw.Write("0,0,0,0,0,0,0\n\n");
                    }

                    ///5
                    sw.Write("Airflow Criterion,Max Iteration for Airflow\n");
                    sw.Write("{0},{1}\n\n", SimParams.Maxr.ToIG6String(), SimParams.Maxi);
                    ///6
                    sw.Write("Laminar Airflow?(T=Yes,F=No)\n");
                    // Tm 0 writes T (laminar); any other value writes F.
                    if (SimParams.Tm == 0) // basically zero eq turb model vs laminar
                    {
                        sw.Write("T\n\n");
                    }
                    else
                    {
                        sw.Write("F\n\n");
                    }

                    // The turbulence model line appears only for positive Tm. Tm 1 is written as 0
                    // (zero equation) and Tm 2 as 1 (k-e), following the codes in the heading.
                    if (simParams.Tm > 0)
                    {
                        ///7
                        sw.Write("Turbulence Model?(0=Zero Equation,1=K-E Model)\n");
                        if (SimParams.Tm == 1)
                        {
                            sw.Write("0\n\n");
                        }
                        else if (SimParams.Tm == 2)
                        {
                            sw.Write("1\n\n");
                        }
                    }
                    sw.Write("{0}\n", "--------------------------------------");
                    sw.Write("{0}\n", "Geometry,Mesh, and Boundary Conditions");
                    sw.Write("{0}\n\n", "--------------------------------------");
                    ///8
                    sw.Write("Size of the Enclosure\n");
                    sw.Write("X(L),\tY(W),\tZ(H)\n");
                    // Enclosure size per axis is maximum minus minimum extent; for example Nextx
                    // -1 and Xextx 4 give 5.
                    sw.Write("{0}, {1}, {2}\n\n",
                        (regionMesh.Xextx - regionMesh.Nextx).ToIG6String(),
                        (regionMesh.Xexty - regionMesh.Nexty).ToIG6String(),
                        (regionMesh.Xextz - regionMesh.Nextz).ToIG6String()
                        );
                    ///9
                    sw.Write("Number of Control Volumes in Three Directions\n");
                    sw.Write("X(L),\tY(W),\tZ(H)\n");
                    sw.Write("{0}, {1}, {2}\n\n", regionMesh.Ncvx, regionMesh.Ncvy, regionMesh.Ncvz);
                    ///10
                    sw.Write("Size of Control Volumes\n");
                    sw.Write("X Direction\n");
                    // Control-volume sizes are written by concatenating every region's Vol array
                    // in region order on one line. The solver therefore sees a single list whose
                    // length is the sum of the regions' Nvol values.
                    for (int i = 0; i != regionMesh.Nregx; i++)
                    {
                        for (int j = 0; j != regionMesh.Regx[i].Nvol; j++)
                        {
                            sw.Write("{0} ", ((double)regionMesh.Regx[i].Vol[j]).ToIG6String());
                        }
                    }
                    sw.Write("\n");
                    sw.Write("Y Direction\n");
                    for (int i = 0; i != regionMesh.Nregy; i++)
                    {
                        for (int j = 0; j != regionMesh.Regy[i].Nvol; j++)
                        {
                            sw.Write("{0} ", ((double)regionMesh.Regy[i].Vol[j]).ToIG6String());
                        }
                    }
                    sw.Write("\n");
                    sw.Write("Z Direction\n");
                    for (int i = 0; i != regionMesh.Nregz; i++)
                    {
                        for (int j = 0; j != regionMesh.Regz[i].Nvol; j++)
                        {
                            sw.Write("{0} ", ((double)regionMesh.Regz[i].Vol[j]).ToIG6String());
                        }
                    }
                    sw.Write("\n\n");

                    /// inlet outlet boundary condition start
                    sw.Write("Total Number of Openings(Inlet,Outlet)\n");
                    // Scratch counter, reused later for blockages and walls.
                    int enum_count = 0;
                    int num_inlet = 0;
                    // Only active openings are counted, matching the Active filter in
                    // WriteCFD0CBoundary.
                    foreach (Inlet inlet in Inlets)
                    {
                        if(inlet.Active)
                            num_inlet++;
                    }

                    sw.Write("{0},", num_inlet);
                    int num_outlet = 0;
                    foreach (Outlet outlet in Outlets)
                    {
                        if (outlet.Active)
                            num_outlet++;
                    }
                    sw.Write("{0}\n", num_outlet);

                    // Classifies each inlet, active or not, into inty. A face collapsed in X (X1
                    // and X2 within 1e-5) gets 1, in Y gets 3, and in Z gets 5; the tests run in
                    // that order. A face that then lies on the minimum extent becomes 7, and one
                    // on the maximum becomes 8, 9 or 10. If no pair collapses, inty keeps its
                    // previous value. Example: X1 = X2 = 0 with Nextx = 0 gives 1, then 7.
                    foreach (Inlet inlet in Inlets)
                    {
                        if (Math.Abs(inlet.X1 - inlet.X2) <= 1e-05)
                        {
                            inlet.inty = 1;
                        }
                        else if (Math.Abs(inlet.Y1 - inlet.Y2) <= 1e-05)
                        {
                            inlet.inty = 3;
                        }
                        else if (Math.Abs(inlet.Z1 - inlet.Z2) <= 1e-05)
                        {
                            inlet.inty = 5;
                        }
                        if (inlet.inty == 1)
                        {
                            if (Math.Abs(inlet.X1 - regionMesh.Nextx) < 1e-05)
                            {
                                inlet.inty = 7;
                            }
                            else if (Math.Abs(inlet.X1 - regionMesh.Xextx) < 1e-05)
                            {
                                inlet.inty = 8;
                            }
                        }
                        else if (inlet.inty == 3)
                        {
                            if (Math.Abs(inlet.Y1 - regionMesh.Nexty) < 1e-05)
                            {
                                inlet.inty = 7;
                            }
                            else if (Math.Abs(inlet.Y1 - regionMesh.Xexty) < 1e-05)
                            {
                                inlet.inty = 9;
                            }
                        }
                        else if (inlet.inty == 5)
                        {
                            if (Math.Abs(inlet.Z1 - regionMesh.Nextz) < 1e-05)
                            {
                                inlet.inty = 7;
                            }
                            else if (Math.Abs(inlet.Z1 - regionMesh.Xextz) < 1e-05)
                            {
                                inlet.inty = 10;
                            }
                        }
                        // Interior faces (codes 1, 3 and 5) are tested against each blockage.
                        // Codes 7 to 10 match no case, so faces on the region boundary stay as
                        // classified.
                        foreach (Blockage block in Blockages)
                        {

                            switch (inlet.inty)
                            {
                                case 1:
                                    // This branch applies when the face lies on the blockage's low
                                    // X plane and an endpoint falls strictly inside the blockage
                                    // in both Y and Z; inty then stays 1. Because the comparisons
                                    // are strict, endpoints exactly on a blockage edge do not
                                    // count.
                                    if (Math.Abs(inlet.X1 - block.X1) <= 1e-05)
                                    {
                                        if (((block.Y1 < inlet.Y1) && (inlet.Y1 < block.Y2))
                                          || ((block.Y1 < inlet.Y2) && (inlet.Y2 < block.Y2)))
                                        {
                                            if (((block.Z1 < inlet.Z1) && (inlet.Z1 < block.Z2))
                                              || ((block.Z1 < inlet.Z2) && (inlet.Z2 < block.Z2)))
                                            {
                                                inlet.inty = 1;
                                                // This break leaves only the switch, so later
                                                // blockages are still examined.
                                                break;
                                            }
                                        }
                                    }
                                    // On the blockage's high X plane, with the same overlap test,
                                    // inty becomes 2; no case matches 2, so later blockages cannot
                                    // change it. Example: for a block with X 1..3, Y 0..2 and Z
                                    // 0..2, an inlet at X 3 with Y 0.5..1.5 and Z 0.5..1.5 gets 2.
                                    if (Math.Abs(inlet.X1 - block.X2) <= 1e-05)
                                    {
                                        if (((block.Y1 < inlet.Y1) && (inlet.Y1 < block.Y2))
                                          || ((block.Y1 < inlet.Y2) && (inlet.Y2 < block.Y2)))
                                        {
                                            if (((block.Z1 < inlet.Z1) && (inlet.Z1 < block.Z2))
                                              || ((block.Z1 < inlet.Z2) && (inlet.Z2 < block.Z2)))
                                            {
                                                inlet.inty = 2;
                                            }
                                        }
                                    }
                                    break;

                                // The same pair of tests for faces normal to Y, using the block's
                                // Y1 and Y2 planes and overlap in X and Z; the high plane yields
                                // 4.
                                case 3:
                                    if (Math.Abs(inlet.Y1 - block.Y1) <= 1e-05)
                                    {
                                        if (((block.X1 < inlet.X1) && (inlet.X1 < block.X2))
                                          || ((block.X1 < inlet.X2) && (inlet.X2 < block.X2)))
                                        {
                                            if (((block.Z1 < inlet.Z1) && (inlet.Z1 < block.Z2))
                                              || ((block.Z1 < inlet.Z2) && (inlet.Z2 < block.Z2)))
                                            {
                                                inlet.inty = 3;
                                                break;
                                            }
                                        }
                                    }
                                    if (Math.Abs(inlet.Y1 - block.Y2) <= 1e-05)
                                    {
                                        if (((block.X1 < inlet.X1) && (inlet.X1 < block.X2))
                                          || ((block.X1 < inlet.X2) && (inlet.X2 < block.X2)))
                                        {
                                            if (((block.Z1 < inlet.Z1) && (inlet.Z1 < block.Z2))
                                              || ((block.Z1 < inlet.Z2) && (inlet.Z2 < block.Z2)))
                                            {
                                                inlet.inty = 4;
                                            }
                                        }
                                    }
                                    break;

                                // The same pair of tests for faces normal to Z, with overlap in X
                                // and Y; the high plane yields 6.
                                case 5:
                                    if (Math.Abs(inlet.Z1 - block.Z1) <= 1e-05)
                                    {
                                        if (((block.X1 < inlet.X1) && (inlet.X1 < block.X2))
                                          || ((block.X1 < inlet.X2) && (inlet.X2 < block.X2)))
                                        {
                                            if (((block.Y1 < inlet.Y1) && (inlet.Y1 < block.Y2))
                                              || ((block.Y1 < inlet.Y2) && (inlet.Y2 < block.Y2)))
                                            {
                                                inlet.inty = 5;
                                                break;
                                            }
                                        }
                                    }
                                    if (Math.Abs(inlet.Z1 - block.Z2) <= 1e-05)
                                    {
                                        if (((block.X1 < inlet.X1) && (inlet.X1 < block.X2))
                                          || ((block.X1 < inlet.X2) && (inlet.X2 < block.X2)))
                                        {
                                            if (((block.Y1 < inlet.Y1) && (inlet.Y1 < block.Y2))
                                              || ((block.Y1 < inlet.Y2) && (inlet.Y2 < block.Y2)))
                                            {
                                                inlet.inty = 6;
                                            }
                                        }
                                    }
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                    // Writes all active inlets. A true result means at least one inlet lay outside
                    // the region. The save then stops and reports failure, and the rest of the
                    // file is not written.
                    if (WriteCFD0CBoundary(sw, Boundary.BEDMODE.INLET))
                    {
                        return true;
                    }
                    // Outlets are classified exactly like inlets, with the same codes and blockage
                    // tests, before WriteCFD0CBoundary turns the codes into index adjustments.
                    foreach (Outlet outlet in Outlets)
                    {
                        if (Math.Abs(outlet.X1 - outlet.X2) <= 1e-05)
                        {
                            outlet.inty = 1;
                        }
                        else if (Math.Abs(outlet.Y1 - outlet.Y2) <= 1e-05)
                        {
                            outlet.inty = 3;
                        }
                        else if (Math.Abs(outlet.Z1 - outlet.Z2) <= 1e-05)
                        {
                            outlet.inty = 5;
                        }
                        if (outlet.inty == 1)
                        {
                            if (Math.Abs(outlet.X1 - regionMesh.Nextx) < 1e-05)
                            {
                                outlet.inty = 7;
                            }
                            else if (Math.Abs(outlet.X1 - regionMesh.Xextx) < 1e-05)
                            {
                                outlet.inty = 8;
                            }
                        }
                        else if (outlet.inty == 3)
                        {
                            if (Math.Abs(outlet.Y1 - regionMesh.Nexty) < 1e-05)
                            {
                                outlet.inty = 7;
                            }
                            else if (Math.Abs(outlet.Y1 - regionMesh.Xexty) < 1e-05)
                            {
                                outlet.inty = 9;
                            }
                        }
                        else if (outlet.inty == 5)
                        {
                            if (Math.Abs(outlet.Z1 - regionMesh.Nextz) < 1e-05)
                            {
                                outlet.inty = 7;
                            }
                            else if (Math.Abs(outlet.Z1 - regionMesh.Xextz) < 1e-05)
                            {
                                outlet.inty = 10;
                            }
                        }
                        foreach (Blockage block in Blockages)
                        {
                            switch (outlet.inty)
                            {
                                case 1:
                                    if (Math.Abs(outlet.X1 - block.X1) <= 1e-05)
                                    {
                                        if (((block.Y1 < outlet.Y1) && (outlet.Y1 < block.Y2))
                                          || ((block.Y1 < outlet.Y2) && (outlet.Y2 < block.Y2)))
                                        {
                                            if (((block.Z1 < outlet.Z1) && (outlet.Z1 < block.Z2))
                                              || ((block.Z1 < outlet.Z2) && (outlet.Z2 < block.Z2)))
                                            {
                                                outlet.inty = 1;
                                                break;
                                            }
                                        }
                                    }
                                    if (Math.Abs(outlet.X1 - block.X2) <= 1e-05)
                                    {
                                        if (((block.Y1 < outlet.Y1) && (outlet.Y1 < block.Y2))
                                          || ((block.Y1 < outlet.Y2) && (outlet.Y2 < block.Y2)))
                                        {
                                            if (((block.Z1 < outlet.Z1) && (outlet.Z1 < block.Z2))
                                              || ((block.Z1 < outlet.Z2) && (outlet.Z2 < block.Z2)))
                                            {
                                                outlet.inty = 2;
                                            }
                                        }
                                    }
                                    break;

                                case 3:
                                    if (Math.Abs(outlet.Y1 - block.Y1) <= 1e-05)
                                    {
                                        if (((block.X1 < outlet.X1) && (outlet.X1 < block.X2))
                                          || ((block.X1 < outlet.X2) && (outlet.X2 < block.X2)))
                                        {
                                            if (((block.Z1 < outlet.Z1) && (outlet.Z1 < block.Z2))
                                              || ((block.Z1 < outlet.Z2) && (outlet.Z2 < block.Z2)))
                                            {
                                                outlet.inty = 3;
                                                break;
                                            }
                                        }
                                    }
                                    if (Math.Abs(outlet.Y1 - block.Y2) <= 1e-05)
                                    {
                                        if (((block.X1 < outlet.X1) && (outlet.X1 < block.X2))
                                          || ((block.X1 < outlet.X2) && (outlet.X2 < block.X2)))
                                        {
                                            if (((block.Z1 < outlet.Z1) && (outlet.Z1 < block.Z2))
                                              || ((block.Z1 < outlet.Z2) && (outlet.Z2 < block.Z2)))
                                            {
                                                outlet.inty = 4;
                                            }
                                        }
                                    }
                                    break;

                                case 5:
                                    if (Math.Abs(outlet.Z1 - block.Z1) <= 1e-05)
                                    {
                                        if (((block.X1 < outlet.X1) && (outlet.X1 < block.X2))
                                          || ((block.X1 < outlet.X2) && (outlet.X2 < block.X2)))
                                        {
                                            if (((block.Y1 < outlet.Y1) && (outlet.Y1 < block.Y2))
                                              || ((block.Y1 < outlet.Y2) && (outlet.Y2 < block.Y2)))
                                            {
                                                outlet.inty = 5;
                                                break;
                                            }
                                        }
                                    }
                                    if (Math.Abs(outlet.Z1 - block.Z2) <= 1e-05)
                                    {
                                        if (((block.X1 < outlet.X1) && (outlet.X1 < block.X2))
                                          || ((block.X1 < outlet.X2) && (outlet.X2 < block.X2)))
                                        {
                                            if (((block.Y1 < outlet.Y1) && (outlet.Y1 < block.Y2))
                                              || ((block.Y1 < outlet.Y2) && (outlet.Y2 < block.Y2)))
                                            {
                                                outlet.inty = 6;
                                            }
                                        }
                                    }
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                    // Stops the save if any active outlet lay outside the region.
                    if (WriteCFD0CBoundary(sw, Boundary.BEDMODE.OUTLET))
                    {
                        return true;
                    }

                    // Blockages need no classification; only the count of active blockages
                    // precedes their entries.
                    sw.Write("\nTotal Number of Blockages\n");
                    enum_count = 0;
                    foreach (Blockage block in Blockages)
                    {
                        if (block.Active)
                            enum_count++;
                    }                
                    sw.Write("{0}\n", enum_count);                    
                    if (WriteCFD0CBoundary(sw, Boundary.BEDMODE.BLOCKAGE))
                    {
                        return true;
                    }
                    // itk counts active walls of thermal type T_FIRST and enum_count counts all
                    // active walls, so enum_count minus itk is the heat-flux count. Example: five
                    // active walls, two of them T_FIRST, give 2 here and 3 in the heat-flux
                    // section.
                    sw.Write("\nTotal Number of Non-adiabatic Walls Given by T=Const\n");
                    itk = 0;
                    enum_count = 0;
                    foreach (Wall wall in Walls)
                    {

                        if (wall.Active)
                        {
                            if (wall.enum_thermal == Wall.THERMALTYPE.T_FIRST)
                                itk++;
                            enum_count++;
                        }
                    }
                    sw.Write("{0}\n", itk); ///This is the number of walls that are T const, not the total number of walls
                    // Walls are classified like inlets and outlets, including inactive ones.
                    foreach (Wall wall in Walls)
                    {
                        if (Math.Abs(wall.X1 - wall.X2) <= 1e-05)
                        {
                            wall.inty = 1;
                        }
                        else if (Math.Abs(wall.Y1 - wall.Y2) <= 1e-05)
                        {
                            wall.inty = 3;
                        }
                        else if (Math.Abs(wall.Z1 - wall.Z2) <= 1e-05)
                        {
                            wall.inty = 5;
                        }
                        if (wall.inty == 1)
                        {
                            if (Math.Abs(wall.X1 - regionMesh.Nextx) < 1e-05)
                            {
                                wall.inty = 7;
                            }
                            else if (Math.Abs(wall.X1 - regionMesh.Xextx) < 1e-05)
                            {
                                wall.inty = 8;
                            }
                        }
                        else if (wall.inty == 3)
                        {
                            if (Math.Abs(wall.Y1 - regionMesh.Nexty) < 1e-05)
                            {
                                wall.inty = 7;
                            }
                            else if (Math.Abs(wall.Y1 - regionMesh.Xexty) < 1e-05)
                            {
                                wall.inty = 9;
                            }
                        }
                        else if (wall.inty == 5)
                        {
                            if (Math.Abs(wall.Z1 - regionMesh.Nextz) < 1e-05)
                            {
                                wall.inty = 7;
                            }
                            else if (Math.Abs(wall.Z1 - regionMesh.Xextz) < 1e-05)
                            {
                                wall.inty = 10;
                            }
                        }
                        foreach (Blockage block in Blockages)
                        {
                            switch (wall.inty)
                            {
                                case 1:
                                    if (Math.Abs(wall.X1 - block.X1) <= 1e-05)
                                    {
                                        if (((block.Y1 < wall.Y1) && (wall.Y1 < block.Y2))
                                          || ((block.Y1 < wall.Y2) && (wall.Y2 < block.Y2)))
                                        {
                                            if (((block.Z1 < wall.Z1) && (wall.Z1 < block.Z2))
                                              || ((block.Z1 < wall.Z2) && (wall.Z2 < block.Z2)))
                                            {
                                                wall.inty = 1;
                                                break;
                                            }
                                        }
                                    }
                                    if (Math.Abs(wall.X1 - block.X2) <= 1e-05)
                                    {
                                        if (((block.Y1 < wall.Y1) && (wall.Y1 < block.Y2))
                                          || ((block.Y1 < wall.Y2) && (wall.Y2 < block.Y2)))
                                        {
                                            if (((block.Z1 < wall.Z1) && (wall.Z1 < block.Z2))
                                              || ((block.Z1 < wall.Z2) && (wall.Z2 < block.Z2)))
                                            {
                                                wall.inty = 2;
                                            }
                                        }
                                    }
                                    break;

                                case 3:
                                    if (Math.Abs(wall.Y1 - block.Y1) <= 1e-05)
                                    {
                                        if (((block.X1 < wall.X1) && (wall.X1 < block.X2))
                                          || ((block.X1 < wall.X2) && (wall.X2 < block.X2)))
                                        {
                                            if (((block.Z1 < wall.Z1) && (wall.Z1 < block.Z2))
                                              || ((block.Z1 < wall.Z2) && (wall.Z2 < block.Z2)))
                                            {
                                                wall.inty = 3;
                                                break;
                                            }
                                        }
                                    }
                                    if (Math.Abs(wall.Y1 - block.Y2) <= 1e-05)
                                    {
                                        if (((block.X1 < wall.X1) && (wall.X1 < block.X2))
                                          || ((block.X1 < wall.X2) && (wall.X2 < block.X2)))
                                        {
                                            if (((block.Z1 < wall.Z1) && (wall.Z1 < block.Z2))
                                              || ((block.Z1 < wall.Z2) && (wall.Z2 < block.Z2)))
                                            {
                                                wall.inty = 4;
                                            }
                                        }
                                    }
                                    break;

                                case 5:
                                    if (Math.Abs(wall.Z1 - block.Z1) <= 1e-05)
                                    {
                                        if (((block.X1 < wall.X1) && (wall.X1 < block.X2))
                                          || ((block.X1 < wall.X2) && (wall.X2 < block.X2)))
                                        {
                                            if (((block.Y1 < wall.Y1) && (wall.Y1 < block.Y2))
                                              || ((block.Y1 < wall.Y2) && (wall.Y2 < block.Y2)))
                                            {
                                                wall.inty = 5;
                                                break;
                                            }
                                        }
                                    }
                                    if (Math.Abs(wall.Z1 - block.Z2) <= 1e-05)
                                    {
                                        if (((block.X1 < wall.X1) && (wall.X1 < block.X2))
                                          || ((block.X1 < wall.X2) && (wall.X2 < block.X2)))
                                        {
                                            if (((block.Y1 < wall.Y1) && (wall.Y1 < block.Y2))
                                              || ((block.Y1 < wall.Y2) && (wall.Y2 < block.Y2)))
                                            {
                                                wall.inty = 6;
                                            }
                                        }
                                    }
                                    break;

                                default:
                                    break;
                            }
                        }
                    } 
                    // The first wall pass runs with WallTQ false and emits only T_FIRST walls. It
                    // is skipped when there are none.
                    if (itk != 0) { if (WriteCFD0CBoundary(sw, Boundary.BEDMODE.WALL)) return true; }

                    // The second pass runs with WallTQ true and emits the remaining active walls.
                    // The flag is cleared afterwards so that the temperature pass of a later save
                    // starts from false.
                    WallTQ = true;
                    sw.Write("\nTotal Number of Non-adiabatic Walls Given by Q=Const\n");
                    sw.Write("{0}\n", enum_count - itk); //This is the number of non adiab walls that are Q const, not the total number of walls
                    if (enum_count - itk != 0) { if (WriteCFD0CBoundary(sw, Boundary.BEDMODE.WALL)) return true; }
                    WallTQ = false;

                    sw.Write("\n{0}\n", "-----------------------------");
                    sw.Write("{0}\n", "Simulation Control Parameters");
                    sw.Write("{0}\n\n", "-----------------------------");
                    ///11?
                    sw.Write("Convection Differential Schemes for U,V,W,T,C(1=Upwind,2=Power Law)\n");
                    // Contaminant settings come from species 1 only; the scheme, relaxation and
                    // false time steps of the other species are not written.
                    sw.Write("{0},{1},{2},{3},{4}\n\n", u.Conv,
                                                        v.Conv,
                                                        w.Conv,
                                                        simParams.St.Conv,
                                                        simParams.Sc1.Conv);
                    ///12?
                    sw.Write("Initial Values for Temperature, Reference Temperature\n");
                    // The initial temperature comes from St.Initial and the reference temperature
                    // from Trefmax.
                    sw.Write("{0},{1}\n\n",
                        simParams.St.Initial.ToIG6String(),
                        simParams.Trefmax.ToIG6String());
                    ///13?
                    sw.Write("Buoyancy Model?\n");
                    // Buoy is passed, but the format string has no placeholder for it, so this
                    // line is the constant 1.
                    sw.Write("1\n\n", simParams.Buoy);
                    ///14?
                    sw.Write("Limits  Umin,Umax,  Vmin,Vmax,  Wmin,Wmax,  Tmin,Tmax\n");
                    // Velocity and temperature bounds are written as a min,max pair per quantity.
                    sw.Write("{0},{1},  {2},{3},  {4},{5},  {6},{7}\n\n",
                        u.Minimum.ToIG6String(),
                        u.Maximum.ToIG6String(),
                        v.Minimum.ToIG6String(),
                        v.Maximum.ToIG6String(),
                        w.Minimum.ToIG6String(),
                        w.Maximum.ToIG6String(),
                        simParams.St.Minimum.ToIG6String(),
                        simParams.St.Maximum.ToIG6String());
                    ///15?
                    sw.Write("Linear Relaxations  U, V, W, P, T, K, E, C\n");
                    // The K and E relaxation factors are fixed at 1.0 rather than taken from
                    // settings; P takes Sp.Urfp.
                    sw.Write("{0},  {1},  {2},  {3},  {4},  1.0,  1.0,  {5}\n\n",
                        u.Urf.ToIG6String(),
                        v.Urf.ToIG6String(),
                        w.Urf.ToIG6String(),
                        simParams.Sp.Urfp.ToIG6String(),
                        simParams.St.Urf.ToIG6String(),
                        simParams.Sc1.Urf.ToIG6String());
                    ///16?
                    sw.Write("false Time Steps U, V, W, T, K, E, C\n");
                    // The K and E false time steps are fixed at 1.0e30.
                    sw.Write("{0},  {1},  {2},  {3},  1.0e30,  1.0e30,  {4}\n\n",
                        u.Fts.ToIG6String(),
                        v.Fts.ToIG6String(),
                        w.Fts.ToIG6String(),
                        simParams.St.Fts.ToIG6String(),
                        simParams.Sc1.Fts.ToIG6String());
                    ///17?
                    sw.Write("Step Change for false Time Steps?(T=Yes,F=No)\n");
                    // When Modifyout is set, a second line follows with Ftch and the Ii value for
                    // each quantity, again with K and E fixed at 1.0e30. Otherwise only F is
                    // written.
                    if (simParams.Modifyout == true)
                    {
                        sw.Write("T\n\n");
                        sw.Write("FT Change After Iteration,false Time Steps U, V, W, T, K, E, C\n");
                        sw.Write("{0},  {1},  {2},  {3},  {4},  1.0e30,  1.0e30,  {5}\n\n",
                            simParams.Ftch,
                            u.Ii.ToIG6String(),
                            v.Ii.ToIG6String(),
                            w.Ii.ToIG6String(),
                            simParams.St.Ii.ToIG6String(),
                            simParams.Sc1.Ii.ToIG6String());
                    }
                    else
                    {
                        sw.Write("F\n\n");
                    }
                    ///18?
                    sw.Write("Printing Step for Residuals During Simulation\n");
                    // Interval, in iterations, for printing residuals.
                    sw.Write("{0}\n\n", simParams.Pf);
                    ///19?
                    if (simParams.Usemidmon == true)
                    {
                        // Integer division picks the middle cell; for example Ncvx 25 gives 12.
                        // These assignments persist in SimParams, so the save also changes the
                        // monitor point the project keeps.
                        SimParams.Imon = RegionMesh.Ncvx / 2;
                        SimParams.Jmon = RegionMesh.Ncvy / 2;
                        SimParams.Kmon = RegionMesh.Ncvz / 2;
                    }
                    sw.Write("Monitoring Point During Simulation  I,J,K\n");
                    sw.Write("{0},  {1},  {2}\n\n", simParams.Imon, simParams.Jmon, simParams.Kmon);
                    ///20?
                    if (simParams.Usemidpref == true)
                    {
                        // The same midpoint rule applies to the reference point, and the result is
                        // also stored back.
                        SimParams.Ipref = RegionMesh.Ncvx / 2;
                        SimParams.Jpref = RegionMesh.Ncvy / 2;
                        SimParams.Kpref = RegionMesh.Ncvz / 2;
                    }
                    sw.Write("Reference Point  I,J,K\n");
                    sw.Write("{0},  {1},  {2}\n\n", simParams.Ipref, simParams.Jpref, simParams.Kpref);
                    ///22.?
                    sw.Write("RET File Output Range  Ifirst,Ilast,Istep  Jfirst,Jlast,Jstep\n");
                    // The output range values are written as stored, with no check against the
                    // mesh size.
                    sw.Write("{0},{1},{2}  {3},{4},{5}\n\n",
                        simParams.Oif,
                        simParams.Oil,
                        simParams.Ois,
                        simParams.Ojf,
                        simParams.Ojl,
                        simParams.Ojs);
                    ///23.
                    sw.WriteLine("OUT File Output Slices X");
                    // Each slice list is written as its count followed by one-based indices; for
                    // example xSlices {0, 4} becomes 2, 1, 5. WriteLine of a newline string ends
                    // the line and adds a blank one.
                    sw.Write(xSlices.Count);
                    for(int i = 0;i < xSlices.Count; i++)
                    {
                        sw.Write(", {0}",xSlices[i] + 1);
                    }
                    sw.WriteLine("\n");
                    sw.WriteLine("OUT File Output Slices Y");
                    sw.Write(ySlices.Count);
                    for (int i = 0; i < ySlices.Count; i++)
                    {
                        sw.Write(", {0}", ySlices[i] + 1);
                    }
                    sw.WriteLine("\n");
                    sw.WriteLine("OUT File Output Slices Z");
                    sw.Write(zSlices.Count);
                    for (int i = 0; i < zSlices.Count; i++)
                    {
                        sw.Write(", {0}", zSlices[i] + 1);
                    }
                    sw.WriteLine("\n");

                    ///24.

                    sw.Write("Restart Airflow Calculation from Previously?(1=Yes,0=No),Create EWC/WPPC Files?(1=Yes,0=No),Output Types\n");
                    // Restart flag, then two fixed zeros for the EWC/WPPC and output type fields.
                    sw.Write("{0},0,0\n\n", simParams.Restart ? 1 : 0);

                    sw.Write("{0}\n", "-----------------------------");
                    sw.Write("{0}\n", "Material Properties for Air");
                    sw.Write("{0}\n\n", "-----------------------------");
                    ///25.
                    sw.Write("Ambient Pressure\n");
                    sw.Write("{0}\n", simParams.Amp.ToIG6String());
                    ///26.
                    sw.Write("Reference Density\n");
                    // Both density lines use the same Density value.
                    sw.Write("{0}\n", simParams.Density.ToIG6String());
                    ///27.
                    sw.Write("Operating Density\n");
                    sw.Write("{0}\n", simParams.Density.ToIG6String());
                    ///28.
                    sw.Write("Kinematic Viscosity\n");
                    sw.Write("{0}\n", simParams.Nu.ToIG6String());
                    ///29.
                    sw.Write("Conductivity\n");
                    // The Conductivity line carries Cp, and the specific heat line carries Spec.
                    sw.Write("{0}\n", simParams.Cp.ToIG6String());
                    ///30.
                    sw.Write("Specific Heat at Constant Pressure\n");
                    sw.Write("{0}\n", simParams.Spec.ToIG6String());
                    ///31.
                    sw.Write("Prandtl Number for Air\n");
                    sw.Write("{0}\n", simParams.Apr.ToIG6String());
                    // The writer is closed explicitly; disposing it again at the end of the using
                    // block has no further effect. Returning false signals success.
                    sw.Close();
                    return false;
                }
            }
            catch
            {
                // Any exception, including a file access failure or a null mesh or parameter
                // object, is reported with code 2 and turned into a true result.
                clsProject.MessagePasser.RaiseError(2, "Saving the cfd project file failed.");
                return true;
            }
        }

        /// <summary>
        /// Absolute value used by the nearest-face search in WriteCFD0CBoundary. Zero takes the
        /// negation branch and returns negative zero, which compares equal to zero.
        /// </summary>
        public double babs(double x)
        {
            return ((x > 0.0) ? x : (-x));
        }


        /// <summary>
        /// Writes one entry per active boundary of the requested kind; for walls, only those that
        /// match WallTQ. GetCoords gives each boundary's physical start and end per axis, and a
        /// nearest-face search turns them into face indices. A bounds check rejects boundaries
        /// outside the region. WhichINode and a decrement turn face indices into solver cell
        /// ranges, and the inty code set by SaveCFD0 collapses plane faces. Out-of-region
        /// boundaries are reported and skipped, and the method returns true if there were any.
        /// </summary>
        private bool WriteCFD0CBoundary(StreamWriter stw, Boundary.BEDMODE type)
        {
            // Physical start and end per axis, filled by GetCoords.
            double tsx = 0.0;
            double tsy = 0.0;
            double tsz = 0.0;
            double tex = 0.0;
            double tey = 0.0;
            double tez = 0.0;
            // Nearest-face indices, zero-based with face 0 at the minimum extent; later turned
            // into solver indices.
            int siX = 0;
            int siY = 0;
            int siZ = 0;
            int eiX = 0;
            int eiY = 0;
            int eiZ = 0;
            // Positions of those nearest faces, which WhichINode needs to tell on which side of a
            // face the requested value lies. These locals are declared outside the loop and carry
            // over between boundaries until overwritten.
            double asx = 0.0;
            double asy = 0.0;
            double asz = 0.0;
            double aex = 0.0;
            double aey = 0.0;
            double aez = 0.0;
            mesh mp = regionMesh;
            bool ret_val = false;
            foreach(Boundary b in GetBoundaryList())
            {
                if (b.Active && b.type == type)
                {
                    switch (b.type)
                    {
                        case Boundary.BEDMODE.INLET:
                            // All four kinds resolve their coordinates the same way; the result of
                            // GetCoords is ignored here.
                            GetCoords(b, ref tsx, ref tex, ref tsy, ref tey, ref tsz, ref tez);
                            break;
                        case Boundary.BEDMODE.OUTLET:
                            GetCoords(b, ref tsx, ref tex, ref tsy, ref tey, ref tsz, ref tez);
                            break;
                        case Boundary.BEDMODE.BLOCKAGE:
                            GetCoords(b, ref tsx, ref tex, ref tsy, ref tey, ref tsz, ref tez);
                            break;
                        case Boundary.BEDMODE.WALL:
                            GetCoords(b, ref tsx, ref tex, ref tsy, ref tey, ref tsz, ref tez);
                            break;
                    }
                    // Sentinel distances larger than any expected coordinate difference, reset
                    // before each axis. The strict less-than comparisons keep the earlier face on
                    // ties: with faces at 0, 0.5 and 1, a start of 0.25 picks face 0.
                    double asd = 100000000000.0;
                    double aed = 100000000000.0;
                    // ap walks the face positions from the minimum extent, adding one
                    // control-volume size per step, and count is the index of the face at ap.
                    double ap = mp.Nextx;
                    int count = 0;

                    // Example: Nextx 0 with sizes 1, 1 and 2 visits faces at 0, 1 and 2 (indices 0
                    // to 2) inside the loop. A boundary from 1 to 4 gets siX 1 at this point.
                    for (int i = 0; i != mp.Nregx; i++)
                    {
                        for (int j = 0; j != mp.Regx[i].Nvol; j++)
                        {
                            double fdi = babs(ap - tsx);
                            if (fdi < asd)
                            {
                                asd = fdi;
                                siX = count;
                                asx = ap;
                            }
                            double fdi0 = babs(ap - tex);
                            if (fdi0 < aed)
                            {
                                aed = fdi0;
                                eiX = count;
                                aex = ap;
                            }
                            ap += mp.Regx[i].Vol[j];
                            count++;
                        }
                    }

                    // After the loop, ap is the last face, whose index equals the total number of
                    // control volumes. Checking it lets an end on the far boundary map there. In
                    // the example, the face at 4 has index 3, so eiX becomes 3.
                    double fdig = babs(ap - tsx);
                    if (fdig < asd)
                    {
                        asd = fdig;
                        siX = count;
                        asx = ap;
                    }
                    double fdiof = babs(ap - tex);
                    if (fdiof < aed)
                    {
                        aed = fdiof;
                        eiX = count;
                        aex = ap;
                    }
                    // The Y axis repeats the search, starting from Nexty and using the Regy sizes.
                    asd = 100000000000.0;
                    aed = 100000000000.0;
                    ap = mp.Nexty;
                    count = 0;
                    for (int i = 0; i != mp.Nregy; i++)
                    {
                        for (int j = 0; j != mp.Regy[i].Nvol; j++)
                        {
                            double fdi = babs(ap - tsy);
                            if (fdi < asd)
                            {
                                asd = fdi;
                                siY = count;
                                asy = ap;
                            }
                            double fdi0 = babs(ap - tey);
                            if (fdi0 < aed)
                            {
                                aed = fdi0;
                                eiY = count;
                                aey = ap;
                            }
                            ap += mp.Regy[i].Vol[j];
                            count++;
                        }
                    }
                    double fdig0 = babs(ap - tsy);
                    if (fdig0 < asd)
                    {
                        asd = fdig0;
                        siY = count;
                        asy = ap;
                    }
                    double fdiof0 = babs(ap - tey);
                    if (fdiof0 < aed)
                    {
                        aed = fdiof0;
                        eiY = count;
                        aey = ap;
                    }
                    // Then the Z axis, starting from Nextz and using the Regz sizes.
                    asd = 100000000000.0;
                    aed = 100000000000.0;
                    ap = mp.Nextz;
                    count = 0;

                    for (int i = 0; i != mp.Nregz; i++)
                    {
                        for (int j = 0; j != mp.Regz[i].Nvol; j++)
                        {
                            double fdi = babs(ap - tsz);
                            if (fdi < asd)
                            {
                                asd = fdi;
                                siZ = count;
                                asz = ap;
                            }
                            double fdi0 = babs(ap - tez);
                            if (fdi0 < aed)
                            {
                                aed = fdi0;
                                eiZ = count;
                                aez = ap;
                            }
                            ap += mp.Regz[i].Vol[j];
                            count++;
                        }
                    }
                    double fdig1 = babs(ap - tsz);
                    if (fdig1 < asd)
                    {
                        asd = fdig1;
                        siZ = count;
                        asz = ap;
                    }
                    double fdiof1 = babs(ap - tez);
                    if (fdiof1 < aed)
                    {
                        aed = fdiof1;
                        eiZ = count;
                        aez = ap;
                    }
                    switch (b.type)
                    {
                        case Boundary.BEDMODE.INLET:
                            Inlet inlet = (Inlet)b;
                            // Inclusive check that the whole box lies inside the region extents.
                            // Failing it reports the inlet by name, sets the return flag and skips
                            // its entry, while the loop goes on to the next boundary.
                            if ((tsx >= mp.Nextx) && (tex <= mp.Xextx) && (tsy >= mp.Nexty) && (tey <= mp.Xexty)
                              && (tsz >= mp.Nextz) && (tez <= mp.Xextz))
                            {
                                // WhichINode converts the face indices to one-based solver
                                // indices, using each axis's definition type and the nearest-face
                                // positions.
                                WhichINode(inlet.enum_defx, ref siX, ref eiX, tsx, tex, asx, aex, mp.Ncvx);
                                WhichINode(inlet.enum_defy, ref siY, ref eiY, tsy, tey, asy, aey, mp.Ncvy);
                                WhichINode(inlet.enum_defz, ref siZ, ref eiZ, tsz, tez, asz, aez, mp.Ncvz);
                                // For a span, the end index is reduced by one so that it names the
                                // last cell inside the span. Continuing the example with a
                                // two-value definition, WhichINode gives 2 and 4, and this step
                                // makes them 2 and 3, the cells covering 1 to 4.
                                if (siX != eiX)
                                {
                                    eiX--;
                                }
                                if (siY != eiY)
                                {
                                    eiY--;
                                }
                                if (siZ != eiZ)
                                {
                                    eiZ--;
                                }
                                // Plane faces collapse to a single index. Codes 1, 3 and 5 use the
                                // negated start index (5 becomes -5, -5). Codes 2, 4, 6, 8, 9 and
                                // 10 use the start minus one (5 becomes 4, 4). Code 7, or any
                                // other value, leaves the range unchanged.
                                switch (inlet.inty)
                                {
                                    case 1:
                                        eiX = siX = (-siX);
                                        break;

                                    case 2:
                                        eiX = siX = (siX - 1);
                                        break;

                                    case 3:
                                        eiY = siY = (-siY);
                                        break;

                                    case 4:
                                        eiY = siY = (siY - 1);
                                        break;

                                    case 5:
                                        eiZ = siZ = (-siZ);
                                        break;

                                    case 6:
                                        eiZ = siZ = (siZ - 1);
                                        break;

                                    case 8:
                                        eiX = siX = (siX - 1);
                                        break;

                                    case 9:
                                        eiY = siY = (siY - 1);
                                        break;

                                    case 10:
                                        eiZ = siZ = (siZ - 1);
                                        break;
                                }


                                stw.Write("\n{0}\n", inlet.name);
                                stw.Write("\tControl Volume in X Direction\n");
                                stw.Write("\t{0},\t{1}\n", siX, eiX);
                                stw.Write("\tControl Volume in Y Direction\n");
                                stw.Write("\t{0},\t{1}\n", siY, eiY);
                                stw.Write("\tControl Volume in Z Direction\n");
                                stw.Write("\t{0},\t{1}\n", siZ, eiZ);
                                // ibtype 0 writes BC type 1 with velocity components, mass and
                                // temperature. Any other value writes BC type 2 with pressure,
                                // coefficient, exponent and temperature.
                                if (inlet.ibtype == 0)
                                {
                                    stw.Write("\tInlet Type, BC Type, U, V, W, Mass, T\n");
                                    stw.Write("\t{0}, 1, {1}, {2}, {3}, {4}, {5}", inlet.imtype,
                                                                                    inlet.iu.ToIG6String(),
                                                                                    inlet.iv.ToIG6String(),
                                                                                    inlet.iw.ToIG6String(),
                                                                                    inlet.im.ToIG6String(),
                                                                                    inlet.it.ToIG6String());
                                }
                                else
                                {
                                    stw.Write("\tInlet Type,BC Type, P, Coe, Pow, T\n");
                                    stw.Write("\t{0}, 2, {1}, {2}, {3}, {4}", inlet.imtype,
                                                                                inlet.ip.ToIG6String(),
                                                                                inlet.icoe.ToIG6String(),
                                                                                inlet.iexp.ToIG6String(),
                                                                                inlet.it.ToIG6String());
                                }
                                // When contaminants are configured, species whose concentration
                                // magnitude exceeds 1e-10 are counted. The count is appended to
                                // the BC line, and each such species follows on its own line as
                                // number,value. Example: if only ic3 is 0.5, the output is ,1 then
                                // 3,0.5. If all are zero, nothing is appended.
                                if (simParams.NumContam != 0)
                                {
                                    int iwd = 0;
                                    if (Math.Abs(inlet.ic1) > 1e-10)
                                        iwd++;
                                    if (Math.Abs(inlet.ic2) > 1e-10)
                                        iwd++;
                                    if (Math.Abs(inlet.ic3) > 1e-10)
                                        iwd++;
                                    if (Math.Abs(inlet.ic4) > 1e-10)
                                        iwd++;
                                    if (Math.Abs(inlet.ic5) > 1e-10)
                                        iwd++;

                                    if (iwd != 0)
                                        stw.Write(",{0}", iwd);

                                    if (Math.Abs(inlet.ic1) > 1e-10)
                                        stw.Write("\n\t1,{0}", inlet.ic1.ToIG6String());
                                    if (Math.Abs(inlet.ic2) > 1e-10)
                                        stw.Write("\n\t2,{0}", inlet.ic2.ToIG6String());
                                    if (Math.Abs(inlet.ic3) > 1e-10)
                                        stw.Write("\n\t3,{0}", inlet.ic3.ToIG6String());
                                    if (Math.Abs(inlet.ic4) > 1e-10)
                                        stw.Write("\n\t4,{0}", inlet.ic4.ToIG6String());
                                    if (Math.Abs(inlet.ic5) > 1e-10)
                                        stw.Write("\n\t5,{0}", inlet.ic5.ToIG6String());
                                }
                                // Ends the entry; the BC line and the species lines do not end
                                // with newlines of their own.
                                stw.Write("\n");
                            }
                            else
                            {
                                clsProject.MessagePasser.RaiseError(2, String.Format("The inlet named {0} is outside of the region.", inlet.name));
                                ret_val = true;
                            }
                            break;
                        // Outlets go through the same steps as inlets: index mapping, span
                        // decrement and inty collapse.
                        case Boundary.BEDMODE.OUTLET:
                            Outlet outlet = (Outlet)b;
                            if ((tsx >= mp.Nextx) && (tex <= mp.Xextx) && (tsy >= mp.Nexty) && (tey <= mp.Xexty)
                              && (tsz >= mp.Nextz) && (tez <= mp.Xextz))
                            {
                                WhichINode(outlet.enum_defx, ref siX, ref eiX, tsx, tex, asx, aex, mp.Ncvx);
                                WhichINode(outlet.enum_defy, ref siY, ref eiY, tsy, tey, asy, aey, mp.Ncvy);
                                WhichINode(outlet.enum_defz, ref siZ, ref eiZ, tsz, tez, asz, aez, mp.Ncvz);
                                if (siX != eiX)
                                {
                                    eiX--;
                                }
                                if (siY != eiY)
                                {
                                    eiY--;
                                }
                                if (siZ != eiZ)
                                {
                                    eiZ--;
                                }
                                switch (outlet.inty)
                                {
                                    case 1:
                                        eiX = siX = (-siX);
                                        break;

                                    case 2:
                                        eiX = siX = (siX - 1);
                                        break;

                                    case 3:
                                        eiY = siY = (-siY);
                                        break;

                                    case 4:
                                        eiY = siY = (siY - 1);
                                        break;

                                    case 5:
                                        eiZ = siZ = (-siZ);
                                        break;

                                    case 6:
                                        eiZ = siZ = (siZ - 1);
                                        break;

                                    case 8:
                                        eiX = siX = (siX - 1);
                                        break;

                                    case 9:
                                        eiY = siY = (siY - 1);
                                        break;

                                    case 10:
                                        eiZ = siZ = (siZ - 1);
                                        break;
                                }


                                stw.Write("\n{0}\n", outlet.name);
                                stw.Write("\tControl Volume in X Direction\n");
                                stw.Write("\t{0},\t{1}\n", siX, eiX);
                                stw.Write("\tControl Volume in Y Direction\n");
                                stw.Write("\t{0},\t{1}\n", siY, eiY);
                                stw.Write("\tControl Volume in Z Direction\n");
                                stw.Write("\t{0},\t{1}\n", siZ, eiZ);
                                // obtype 0 writes the velocity with a fixed mass of 0; any other
                                // value writes the pressure form.
                                if (0 == outlet.obtype)
                                {
                                    stw.Write("\tOutlet Type, BC Type, V, Mass, T\n");
                                    stw.Write("\t{0}, 1, {1}, {2}, {3}", outlet.omtype, outlet.ou.ToIG6String(), 0, outlet.ot.ToIG6String());
                                }
                                else
                                {
                                    stw.Write("\tOutlet Type,BC Type, P, Coe, Pow, T\n");
                                    stw.Write("\t{0}, 2, {1}, {2}, {3}, {4}", outlet.omtype, outlet.op.ToIG6String(), outlet.ocoe.ToIG6String(), outlet.oexp.ToIG6String(), outlet.ot.ToIG6String());
                                }
                                if (simParams.NumContam != 0)
                                {

                                    int iwd = 0;
                                    if (Math.Abs(outlet.oc1) > 1e-10)
                                        iwd++;
                                    if (Math.Abs(outlet.oc2) > 1e-10)
                                        iwd++;
                                    if (Math.Abs(outlet.oc3) > 1e-10)
                                        iwd++;
                                    if (Math.Abs(outlet.oc4) > 1e-10)
                                        iwd++;
                                    if (Math.Abs(outlet.oc5) > 1e-10)
                                        iwd++;

                                    if (iwd != 0)
                                        stw.Write(",{0}", iwd);

                                    if (Math.Abs(outlet.oc1) > 1e-10)
                                        stw.Write("\n\t1,{0}", outlet.oc1.ToIG6String());
                                    if (Math.Abs(outlet.oc2) > 1e-10)
                                        stw.Write("\n\t2,{0}", outlet.oc2.ToIG6String());
                                    if (Math.Abs(outlet.oc3) > 1e-10)
                                        stw.Write("\n\t3,{0}", outlet.oc3.ToIG6String());
                                    if (Math.Abs(outlet.oc4) > 1e-10)
                                        stw.Write("\n\t4,{0}", outlet.oc4.ToIG6String());
                                    if (Math.Abs(outlet.oc5) > 1e-10)
                                        stw.Write("\n\t5,{0}", outlet.oc5.ToIG6String());

                                }
                                stw.Write("\n");

                            }
                            else
                            {
                                clsProject.MessagePasser.RaiseError(2, String.Format("The outlet named {0} is outside of the region.", outlet.name));
                                ret_val = true;
                            }
                            break;
                        // Blockages get the index mapping and span decrement but no inty
                        // adjustment.
                        case Boundary.BEDMODE.BLOCKAGE:
                            Blockage block = (Blockage)b;
                            if ((tsx >= mp.Nextx) && (tex <= mp.Xextx) && (tsy >= mp.Nexty) && (tey <= mp.Xexty)
                              && (tsz >= mp.Nextz) && (tez <= mp.Xextz))
                            {
                                WhichINode(block.enum_defx, ref siX, ref eiX, tsx, tex, asx, aex, mp.Ncvx);
                                WhichINode(block.enum_defy, ref siY, ref eiY, tsy, tey, asy, aey, mp.Ncvy);
                                WhichINode(block.enum_defz, ref siZ, ref eiZ, tsz, tez, asz, aez, mp.Ncvz);
                                if (siX != eiX)
                                {
                                    eiX--;
                                }
                                if (siY != eiY)
                                {
                                    eiY--;
                                }
                                if (siZ != eiZ)
                                {
                                    eiZ--;
                                }
                                stw.Write("\n{0}\n", block.name);
                                stw.Write("\tControl Volume in X Direction\n");
                                stw.Write("\t{0},\t{1}\n", siX, eiX);
                                stw.Write("\tControl Volume in Y Direction\n");
                                stw.Write("\t{0},\t{1}\n", siY, eiY);
                                stw.Write("\tControl Volume in Z Direction\n");
                                stw.Write("\t{0},\t{1}\n", siZ, eiZ);
                                stw.Write("\tBlockage Type?(1=Solid,2=Fluid),Heat(W)\n");
                                // bktype is stored zero-based, so adding one gives the 1 = solid,
                                // 2 = fluid code of the heading. Heat is written with default
                                // number formatting rather than ToIG6String.
                                stw.Write("\t{0}, {1}", block.bktype + 1, block.tt);
                                // Unlike inlets and outlets, the species count is computed only
                                // when contaminants are configured, and the species lines are
                                // written only under a positive count.
                                int iwd = 0;
                                if (simParams.NumContam != 0)
                                {
                                    if (Math.Abs(block.bc1) > 1e-10)
                                        iwd++;
                                    if (Math.Abs(block.bc2) > 1e-10)
                                        iwd++;
                                    if (Math.Abs(block.bc3) > 1e-10)
                                        iwd++;
                                    if (Math.Abs(block.bc4) > 1e-10)
                                        iwd++;
                                    if (Math.Abs(block.bc5) > 1e-10)
                                        iwd++;
                                }
                                if (iwd > 0)
                                {
                                    stw.Write(",{0}", iwd);
                                    if (Math.Abs(block.bc1) > 1e-10)
                                        stw.Write("\n\t1,{0}", block.bc1.ToIG6String());
                                    if (Math.Abs(block.bc2) > 1e-10)
                                        stw.Write("\n\t2,{0}", block.bc2.ToIG6String());
                                    if (Math.Abs(block.bc3) > 1e-10)
                                        stw.Write("\n\t3,{0}", block.bc3.ToIG6String());
                                    if (Math.Abs(block.bc4) > 1e-10)
                                        stw.Write("\n\t4,{0}", block.bc4.ToIG6String());
                                    if (Math.Abs(block.bc5) > 1e-10)
                                        stw.Write("\n\t5,{0}", block.bc5.ToIG6String());
                                }
                                stw.Write("\n");

                            }
                            else
                            {
                                clsProject.MessagePasser.RaiseError(2, String.Format("The blockage named {0} is outside of the region.", block.name));
                                ret_val = true;
                            }
                            break;
                        case Boundary.BEDMODE.WALL:
                            // Walls go through the inlet steps, including the inty collapse,
                            // before the thermal filter.
                            Wall wall = (Wall)b;
                            if ((tsx >= mp.Nextx) && (tex <= mp.Xextx) && (tsy >= mp.Nexty) && (tey <= mp.Xexty)
                              && (tsz >= mp.Nextz) && (tez <= mp.Xextz))
                            {
                                WhichINode(wall.enum_defx, ref siX, ref eiX, tsx, tex, asx, aex, mp.Ncvx);
                                WhichINode(wall.enum_defy, ref siY, ref eiY, tsy, tey, asy, aey, mp.Ncvy);
                                WhichINode(wall.enum_defz, ref siZ, ref eiZ, tsz, tez, asz, aez, mp.Ncvz);
                                if (siX != eiX)
                                {
                                    eiX--;
                                }

                                if (siY != eiY)
                                {
                                    eiY--;
                                }

                                if (siZ != eiZ)
                                {
                                    eiZ--;
                                }

                                switch (wall.inty)
                                {
                                    case 1:
                                        eiX = siX = (-siX);
                                        break;

                                    case 2:
                                        eiX = siX = (siX - 1);
                                        break;

                                    case 3:
                                        eiY = siY = (-siY);
                                        break;

                                    case 4:
                                        eiY = siY = (siY - 1);
                                        break;

                                    case 5:
                                        eiZ = siZ = (-siZ);
                                        break;

                                    case 6:
                                        eiZ = siZ = (siZ - 1);
                                        break;

                                    case 8:
                                        eiX = siX = (siX - 1);
                                        break;

                                    case 9:
                                        eiY = siY = (siY - 1);
                                        break;

                                    case 10:
                                        eiZ = siZ = (siZ - 1);
                                        break;
                                }
                                // The bounds check and index work happen before this filter. An
                                // out-of-region wall is therefore reported in every wall pass that
                                // runs, while an in-region wall of the other thermal type writes
                                // nothing in this pass.
                                if (!WallTQ && wall.enum_thermal == Wall.THERMALTYPE.T_FIRST)
                                {
                                    stw.Write("\n{0}\n", wall.name);
                                    stw.Write("\tControl Volume in X Direction\n");
                                    stw.Write("\t{0},\t{1}\n", siX, eiX);
                                    stw.Write("\tControl Volume in Y Direction\n");
                                    stw.Write("\t{0},\t{1}\n", siY, eiY);
                                    stw.Write("\tControl Volume in Z Direction\n");
                                    stw.Write("\t{0},\t{1}\n", siZ, eiZ);
                                    stw.Write("\tWall Temperature\n");
                                    // The fixed temperature is written with default formatting,
                                    // and the entry ends with a newline. The heat-flux form below
                                    // uses ToIG6String and adds its newline separately.
                                    stw.Write("\t{0}\n", wall.tt);
                                }
                                else if (WallTQ && wall.enum_thermal != Wall.THERMALTYPE.T_FIRST)
                                {
                                    stw.Write("\n{0}\n", wall.name);
                                    stw.Write("\tControl Volume in X Direction\n");
                                    stw.Write("\t{0},\t{1}\n", siX, eiX);
                                    stw.Write("\tControl Volume in Y Direction\n");
                                    stw.Write("\t{0},\t{1}\n", siY, eiY);
                                    stw.Write("\tControl Volume in Z Direction\n");
                                    stw.Write("\t{0},\t{1}\n", siZ, eiZ);
                                    stw.Write("\tWall Heat Flux\n");
                                    stw.Write("\t{0}", wall.tt.ToIG6String());
                                    stw.Write("\n");
                                }

                            }
                            else
                            {
                                clsProject.MessagePasser.RaiseError(2, String.Format("The wall named {0} is outside of the region.", wall.name));
                                ret_val = true;
                            }
                            break;
                    }
                }
            }
            // True if at least one boundary of this kind lay outside the region.
            return ret_val;
        }

        /// <summary>
        /// Fills start and end for the three axes in X, Y, Z order. The &amp;&amp; chain stops at
        /// the first false, which GetSingleCoord returns only for a null boundary or a null mesh;
        /// the remaining axes are then left untouched.
        /// </summary>
        private bool GetCoords(Boundary b, ref double sx, ref double ex, ref double sy, ref double ey, ref double sz, ref double ez)
        {
            return GetSingleCoord(b.enum_defx, ref sx, ref ex, b, 1) &&
                   GetSingleCoord(b.enum_defy, ref sy, ref ey, b, 2) &&
                   GetSingleCoord(b.enum_defz, ref sz, ref ez, b, 3);
        }

        /// <summary>
        /// Maps a definition type to a physical interval on one axis; which selects X (1), Y (2) or
        /// Z (3) where the type uses the boundary's own values. Face types give a point at an
        /// extent, mixed types run between an extent and the boundary's first coordinate, and full
        /// types span the axis. A type not listed leaves s and e unchanged. Returns true whenever
        /// the boundary and the mesh exist.
        /// </summary>
        private bool GetSingleCoord(Boundary.BDEFTYPE def, ref double s, ref double e, Boundary b, int which)
        {
            if (b == null)
                return false;
            mesh msh = regionMesh;
            if (msh == null)
                return false;
            switch (def)
            {
                // Single-face types: D_E, D_S and D_B sit at the minimum extent of X, Y and Z, and
                // D_W, D_N and D_T at the maximum.
                case Boundary.BDEFTYPE.D_E:
                    s = msh.Nextx;
                    e = msh.Nextx;
                    break;
                case Boundary.BDEFTYPE.D_B:
                    s = msh.Nextz;
                    e = msh.Nextz;
                    break;
                case Boundary.BDEFTYPE.D_S:
                    s = msh.Nexty;
                    e = msh.Nexty;
                    break;
                case Boundary.BDEFTYPE.D_W:
                    s = msh.Xextx;
                    e = msh.Xextx;
                    break;
                case Boundary.BDEFTYPE.D_T:
                    s = msh.Xextz;
                    e = msh.Xextz;
                    break;
                case Boundary.BDEFTYPE.D_N:
                    s = msh.Xexty;
                    e = msh.Xexty;
                    break;
                // Mixed types run between one extent and the boundary's first coordinate; for
                // example D_EV with Nextx 0 and X1 2 gives 0 to 2.
                case Boundary.BDEFTYPE.D_EV:
                    s = msh.Nextx;
                    e = b.X1;
                    break;
                case Boundary.BDEFTYPE.D_VW:
                    s = b.X1;
                    e = msh.Xextx;
                    break;
                case Boundary.BDEFTYPE.D_SV:
                    s = msh.Nexty;
                    e = b.Y1;
                    break;
                case Boundary.BDEFTYPE.D_VN:
                    s = b.Y1;
                    e = msh.Xexty;
                    break;
                case Boundary.BDEFTYPE.D_BV:
                    s = msh.Nextz;
                    e = b.Z1;
                    break;
                case Boundary.BDEFTYPE.D_VT:
                    s = b.Z1;
                    e = msh.Xextz;
                    break;
                // Full-span types cover the whole axis, from minimum to maximum extent.
                case Boundary.BDEFTYPE.D_EW:
                    s = msh.Nextx;
                    e = msh.Xextx;
                    break;
                case Boundary.BDEFTYPE.D_NS:
                    s = msh.Nexty;
                    e = msh.Xexty;
                    break;
                case Boundary.BDEFTYPE.D_BT:
                    s = msh.Nextz;
                    e = msh.Xextz;
                    break;
                // D_V is a single position taken from the boundary's first coordinate on the
                // chosen axis.
                case Boundary.BDEFTYPE.D_V:
                    if (which == 1)
                    {
                        s = b.X1;
                        e = b.X1;
                    }
                    if (which == 2)
                    {

                        s = b.Y1;
                        e = b.Y1;
                    }
                    if (which == 3)
                    {
                        s = b.Z1;
                        e = b.Z1;
                    }
                    break;
                // D_VV takes both coordinates as absolute start and end.
                case Boundary.BDEFTYPE.D_VV:
                    if (which == 1)
                    {
                        s = b.X1;
                        e = b.X2;
                    }
                    if (which == 2)
                    {
                        s = b.Y1;
                        e = b.Y2;
                    }
                    if (which == 3)
                    {
                        s = b.Z1;
                        e = b.Z2;
                    }
                    break;
                // D_VD treats the second coordinate as a length: X1 2 and X2 3 give 2 to 5. When
                // the definition is D_VD, LoadProject stores that length by subtracting the first
                // coordinate from the second.
                case Boundary.BDEFTYPE.D_VD:
                    if (which == 1)
                    {
                        s = b.X1;
                        e = b.X2 + b.X1;
                    }
                    if (which == 2)
                    {
                        s = b.Y1;
                        e = b.Y1 + b.Y2;
                    }
                    if (which == 3)
                    {
                        s = b.Z1;
                        e = b.Z1 + b.Z2;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Turns zero-based nearest-face indices into one-based solver indices for one axis; max is
        /// the axis's control-volume count. Boundary faces become 1 or max, and full spans become 1
        /// to max + 1. Partial spans are shifted by one or two, depending on whether the requested
        /// value lies past the nearest face, so that the cell containing the value is included. The
        /// caller then subtracts one from an end that differs from the start.
        /// </summary>
        void WhichINode(Boundary.BDEFTYPE def, ref int s, ref int e, double sv, double ev, double sp, double ep, int max)
        {
            switch (def)
            {
                // Faces at the minimum extent (D_E, D_B, D_S) map to cell 1 at both ends.
                case Boundary.BDEFTYPE.D_E:
                    s = 1;
                    e = 1;
                    break;
                case Boundary.BDEFTYPE.D_B:
                    s = 1;
                    e = 1;
                    break;
                case Boundary.BDEFTYPE.D_S:
                    s = 1;
                    e = 1;
                    break;
                // Faces at the maximum extent (D_W, D_N, D_T) map to the last cell at both ends.
                case Boundary.BDEFTYPE.D_W:
                    s = max;
                    e = max;
                    break;
                case Boundary.BDEFTYPE.D_N:
                    s = max;
                    e = max;
                    break;
                case Boundary.BDEFTYPE.D_T:
                    s = max;
                    e = max;
                    break;
                // Full spans end at max + 1, which the caller's decrement turns into max.
                case Boundary.BDEFTYPE.D_EW:
                    s = 1;
                    e = max + 1;
                    break;
                case Boundary.BDEFTYPE.D_NS:
                    s = 1;
                    e = max + 1;
                    break;
                case Boundary.BDEFTYPE.D_BT:
                    s = 1;
                    e = max + 1;
                    break;
                // A single point is shifted by one, from face index to solver index.
                case Boundary.BDEFTYPE.D_V:
                    s++;
                    e++;
                    break;
                // The start is the first cell. If the requested end is at or below its nearest
                // face (within 1e-9), the end becomes face + 1, which after the decrement is the
                // cell just below that face. Otherwise the value lies in the next cell and the end
                // becomes face + 2. Example: with faces at 0, 1 and 2, an end of 1.4 picks face 1
                // below it, giving 3 and then cell 2.
                case Boundary.BDEFTYPE.D_EV:
                    s = 1;
                    if ((ev - ep) <= 0.000000001)
                    {
                        e++;
                    }
                    else
                    {
                        e += 2;
                    }
                    break;
                // The end is the last face. The start is shifted to a one-based cell only when its
                // nearest face is at or below the requested value (within 1e-8). If the face lies
                // above, the unshifted index already names the cell containing the value. Example:
                // a start of 1.6 with faces at 0, 1 and 2 picks face 2 above it, giving cell 2,
                // which covers 1 to 2.
                case Boundary.BDEFTYPE.D_VW:
                    if ((sp - sv) <= 0.00000001)
                    {
                        s++;
                    }
                    e = max + 1;
                    break;
                // The same rule as D_EV, applied to the Y axis.
                case Boundary.BDEFTYPE.D_SV:
                    s = 1;
                    if ((ev - ep) <= 0.000000001)
                    {
                        e++;
                    }
                    else
                    {
                        e += 2;
                    }
                    break;
                // The same rule as D_VW, ending at the last Y face.
                case Boundary.BDEFTYPE.D_VN:
                    if ((sp - sv) <= 0.00000001)
                    {
                        s++;
                    }
                    e = max + 1;
                    break;
                // The same rule as D_EV, applied to Z.
                case Boundary.BDEFTYPE.D_BV:
                    s = 1;
                    if ((ev - ep) <= 0.000000001)
                    {
                        e++;
                    }
                    else
                    {
                        e += 2;
                    }
                    break;
                // The same rule as D_VW, applied to Z.
                case Boundary.BDEFTYPE.D_VT:
                    if ((sp - sv) <= 0.00000001)
                    {
                        s++;
                    }
                    e = max + 1;
                    break;
                case Boundary.BDEFTYPE.D_VV:

                    // If start and end differ by at most 1.0 in coordinate units, both indices are
                    // simply shifted by one; for example a span from 1 to 2 ends as cell 2 alone.
                    // Wider spans use the start rule of D_VW and the end rule of D_EV. Example:
                    // faces at 0, 1, 2 and 4 with a span from 1 to 4 give 2 and 4, which the
                    // caller makes 2 to 3.
                    if (babs(sv - ev) <= 1.0)
                    {
                        s++;
                        e++;
                    }
                    else
                    {
                        if ((sp <= sv) && ((sp - sv) <= 0.00000001))
                        {
                            s++;
                        }
                        if ((ev - ep) <= 0.000000001)
                        {
                            e++;
                        }
                        else
                        {
                            e += 2;
                        }
                    }
                    break;
            }
        }





        /// <summary>
        /// Writes all time and crossflow slices to fds file.
        /// </summary>
        public void SaveFDS()
        {
            // Output is written beside the project, with the project's base name and the .fds
            // extension. Any exception is swallowed without a message, so a failed export is
            // silent to the caller.
            try
            {
                StreamWriter fdsWriter = new StreamWriter(Path.GetDirectoryName(prjPath) + "\\" + Path.GetFileNameWithoutExtension(prjPath) + ".fds");
                // The job id is the project base name, and the title is Prjtitle.
                fdsWriter.WriteLine("&HEAD CHID='{0}', TITLE='{1}'/", Path.GetFileNameWithoutExtension(prjPath), simParams.Prjtitle);
                fdsWriter.WriteLine("&TIME T_END={0}, DT={1} /", SimParams.Unsteady_total.ToIG6String(), simParams.Unsteady_delta.ToIG6String());
                // ISOTHERMAL is the inverse of Buoy. Ambient pressure and initial temperature are
                // written with default formatting.
                fdsWriter.WriteLine("&MISC ISOTHERMAL={0}, RADIATION=.FALSE., P_INF={1}, TMPA={2}, PRESSURE_CORRECTION=.TRUE. /", simParams.Buoy ? ".FALSE." : ".TRUE.", simParams.Amp, simParams.St.Initial);
                // Each active species gets a fixed molecular weight of 28. Its id, species1 to
                // species5, is reused by the slice and surface records.
                if (simParams.Sc1.active == 1)
                    fdsWriter.WriteLine("&SPEC ID='species1',MW=28. /");
                if (simParams.Sc2.active == 1)
                    fdsWriter.WriteLine("&SPEC ID='species2',MW=28. /");
                if (simParams.Sc3.active == 1)
                    fdsWriter.WriteLine("&SPEC ID='species3',MW=28. /");
                if (simParams.Sc4.active == 1)
                    fdsWriter.WriteLine("&SPEC ID='species4',MW=28. /");
                if (simParams.Sc5.active == 1)
                    fdsWriter.WriteLine("&SPEC ID='species5',MW=28. /");
                // One mesh record is written per combination of X, Y and Z regions, so 2, 1 and 3
                // regions give 6 records. Each carries the regions' cell counts and start and end
                // bounds.
                for (int i = 0; i < regionMesh.Nregx; i++)
                {
                    Region rX = regionMesh.Regx[i];
                    for (int j = 0; j < regionMesh.Nregy; j++)
                    {
                        Region rY = regionMesh.Regy[j];
                        for (int k = 0; k < regionMesh.Nregz; k++)
                        {
                            Region rZ = regionMesh.Regz[k];
                            fdsWriter.WriteLine("&MESH IJK={0}, {1}, {2}, XB={3}, {4}, {5}, {6}, {7}, {8} /", rX.Nvol, rY.Nvol, rZ.Nvol,
                                rX.Start.ToIG6String(), rX.End.ToIG6String(),
                                rY.Start.ToIG6String(), rY.End.ToIG6String(),
                                rZ.Start.ToIG6String(), rZ.End.ToIG6String()
                                );
                        }
                    }
                }
                // Slice planes sit at the centres of the chosen cells, so each index in a slice
                // list must be valid for the matching centre array.
                for (int i = 0; i < xSlices.Count; i++)
                {
                    OutputSlice(fdsWriter, regionMesh.Centx[xSlices[i]], sliceDimension.XSlices);
                }
                for (int i = 0; i < ySlices.Count; i++)
                {
                    OutputSlice(fdsWriter, regionMesh.Centy[ySlices[i]], sliceDimension.YSlices);
                }
                for (int i = 0; i < zSlices.Count; i++)
                {
                    OutputSlice(fdsWriter, regionMesh.Centz[zSlices[i]], sliceDimension.ZSlices);
                }
                // Every boundary is written, active or not, in GetBoundaryList order. Openings
                // become a vent plus a surface record, and walls and blockages become an
                // obstruction plus a surface record. Each surface id is the boundary name, which
                // links the two records.
                foreach (Boundary boundary in GetBoundaryList())
                {
                    switch (boundary.type)
                    {
                        case Boundary.BEDMODE.OUTLET:
                            fdsWriter.WriteLine("&VENT XB={0}, {1}, {2}, {3}, {4}, {5}, SURF_ID='{6}' /",
                                boundary.ResultX1(regionMesh.Nextx, regionMesh.Xextx).ToIG6String(),
                                boundary.ResultX2(regionMesh.Nextx, regionMesh.Xextx).ToIG6String(),
                                boundary.ResultY1(regionMesh.Nexty, regionMesh.Xexty).ToIG6String(),
                                boundary.ResultY2(regionMesh.Nexty, regionMesh.Xexty).ToIG6String(),
                                boundary.ResultZ1(regionMesh.Nextz, regionMesh.Xextz).ToIG6String(),
                                boundary.ResultZ2(regionMesh.Nextz, regionMesh.Xextz).ToIG6String(),
                                boundary.name);
                            Outlet outlet = (Outlet)boundary;
                            // Mass fractions of active species are appended to the surface record,
                            // one MASS_FRACTION(n) per species in order.
                            string spec = "";
                            if (simParams.Sc1.active == 1)
                                spec = spec + ", MASS_FRACTION(1)=" + outlet.oc1.ToIG6String();
                            if (simParams.Sc2.active == 1)
                                spec = spec + ", MASS_FRACTION(2)=" + outlet.oc2.ToIG6String();
                            if (simParams.Sc3.active == 1)
                                spec = spec + ", MASS_FRACTION(3)=" + outlet.oc3.ToIG6String();
                            if (simParams.Sc4.active == 1)
                                spec = spec + ", MASS_FRACTION(4)=" + outlet.oc4.ToIG6String();
                            if (simParams.Sc5.active == 1)
                                spec = spec + ", MASS_FRACTION(5)=" + outlet.oc5.ToIG6String();

                            // Outlet velocity is written as a magnitude, whatever the sign of ou.
                            fdsWriter.WriteLine("&SURF ID='{0}', VEL={1}, TMP_FRONT={2}{3}, RGB={4},{5},{6} /",
                                outlet.name,
                                Math.Abs(outlet.ou).ToIG6String(),
                                outlet.ot.ToIG6String(),
                                spec,
                                boundary.GetColor().R,
                                boundary.GetColor().G,
                                boundary.GetColor().B);
                            break;
                        case Boundary.BEDMODE.INLET:
                            {
                                fdsWriter.WriteLine("&VENT XB={0}, {1}, {2}, {3}, {4}, {5}, SURF_ID='{6}' /",
                                    boundary.ResultX1(regionMesh.Nextx, regionMesh.Xextx).ToIG6String(),
                                    boundary.ResultX2(regionMesh.Nextx, regionMesh.Xextx).ToIG6String(),
                                    boundary.ResultY1(regionMesh.Nexty, regionMesh.Xexty).ToIG6String(),
                                    boundary.ResultY2(regionMesh.Nexty, regionMesh.Xexty).ToIG6String(),
                                    boundary.ResultZ1(regionMesh.Nextz, regionMesh.Xextz).ToIG6String(),
                                    boundary.ResultZ2(regionMesh.Nextz, regionMesh.Xextz).ToIG6String(),
                                    boundary.name);
                                Inlet inlet = (Inlet)boundary;
                                string spe = "";
                                if (simParams.Sc1.active == 1)
                                    spe = spe + ", MASS_FRACTION(1)=" + inlet.ic1.ToIG6String();
                                if (simParams.Sc2.active == 1)
                                    spe = spe + ", MASS_FRACTION(2)=" + inlet.ic2.ToIG6String();
                                if (simParams.Sc3.active == 1)
                                    spe = spe + ", MASS_FRACTION(3)=" + inlet.ic3.ToIG6String();
                                if (simParams.Sc4.active == 1)
                                    spe = spe + ", MASS_FRACTION(4)=" + inlet.ic4.ToIG6String();
                                if (simParams.Sc5.active == 1)
                                    spe = spe + ", MASS_FRACTION(5)=" + inlet.ic5.ToIG6String();
                                // Velocities stay zero unless one of the orientation tests below
                                // matches.
                                double u = 0f;
                                double v = 0f;
                                double w = 0f;
                                // Picks which of iu, iv and iw becomes the normal component u and
                                // which two become tangential. value_cmp is negated here, and
                                // ResultsTest treats a true value_cmp as a mismatch, so each
                                // branch is taken when that coordinate pair coincides. Example: a
                                // face with X1 = X2 keeps u = iu, v = iv, w = iw. If no pair
                                // coincides, all three stay zero.
                                if (!UnitUtilities.value_cmp((float)inlet.X1, (float)inlet.X2, 0.000001F))
                                {
                                    u = inlet.iu;
                                    v = inlet.iv;
                                    w = inlet.iw;
                                }
                                else if (!UnitUtilities.value_cmp((float)inlet.Y1, (float)inlet.Y2, 0.000001F))
                                {
                                    u = inlet.iv;
                                    v = inlet.iu;
                                    w = inlet.iw;
                                }
                                else if (!UnitUtilities.value_cmp((float)inlet.Z1, (float)inlet.Z2, 0.000001F))
                                {
                                    u = inlet.iw;
                                    v = inlet.iu;
                                    w = inlet.iv;
                                }
                                // The normal velocity is written as a negative magnitude, while
                                // the tangential pair keeps its signs.
                                fdsWriter.WriteLine("&SURF ID='{0}', RGB={1},{2},{3},VEL={4}, VEL_T={5}, {6}, TMP_FRONT={7}{8} /",
                                    inlet.name,
                                    boundary.GetColor().R,
                                    boundary.GetColor().G,
                                    boundary.GetColor().B,
                                    (-Math.Abs(u)).ToIG6String(),
                                    v.ToIG6String(),
                                    w.ToIG6String(),
                                    inlet.it.ToIG6String(),
                                    spe
                                    );
                                break;
                            }
                        case Boundary.BEDMODE.WALL:
                            fdsWriter.WriteLine("&OBST XB={0}, {1}, {2}, {3}, {4}, {5}, SURF_ID='{6}' /",
                                boundary.ResultX1(regionMesh.Nextx, regionMesh.Xextx).ToIG6String(),
                                boundary.ResultX2(regionMesh.Nextx, regionMesh.Xextx).ToIG6String(),
                                boundary.ResultY1(regionMesh.Nexty, regionMesh.Xexty).ToIG6String(),
                                boundary.ResultY2(regionMesh.Nexty, regionMesh.Xexty).ToIG6String(),
                                boundary.ResultZ1(regionMesh.Nextz, regionMesh.Xextz).ToIG6String(),
                                boundary.ResultZ2(regionMesh.Nextz, regionMesh.Xextz).ToIG6String(),
                                boundary.name);
                            Wall wall = (Wall)boundary;
                            string thermal = "";
                            // int_thermal 0 writes a front temperature; any other value writes a
                            // convective heat flux. Both take their value from tt.
                            if (wall.int_thermal == 0)
                            {
                                thermal = ", TMP_FRONT=" + wall.tt.ToIG6String();
                            }
                            else
                            {
                                thermal = ", CONVECTIVE_HEAT_FLUX=" + wall.tt.ToIG6String();
                            }
                            fdsWriter.WriteLine("&SURF ID='{0}', RGB={1},{2},{3}{4} /",
                                boundary.name,
                                boundary.GetColor().R,
                                boundary.GetColor().G,
                                boundary.GetColor().B,
                                thermal);
                            break;
                        case Boundary.BEDMODE.BLOCKAGE:
                            {
                                fdsWriter.WriteLine("&OBST XB={0}, {1}, {2}, {3}, {4}, {5}, SURF_ID='{6}' /",
                                    boundary.ResultX1(regionMesh.Nextx, regionMesh.Xextx).ToIG6String(),
                                    boundary.ResultX2(regionMesh.Nextx, regionMesh.Xextx).ToIG6String(),
                                    boundary.ResultY1(regionMesh.Nexty, regionMesh.Xexty).ToIG6String(),
                                    boundary.ResultY2(regionMesh.Nexty, regionMesh.Xexty).ToIG6String(),
                                    boundary.ResultZ1(regionMesh.Nextz, regionMesh.Xextz).ToIG6String(),
                                    boundary.ResultZ2(regionMesh.Nextz, regionMesh.Xextz).ToIG6String(),
                                    boundary.name);
                                Blockage bt = (Blockage)boundary;
                                string spece = "";
                                if (simParams.Sc1.active == 1)
                                    spece = spece + ", MASS_FRACTION(1)=" + bt.bc1.ToIG6String();
                                if (simParams.Sc2.active == 1)
                                    spece = spece + ", MASS_FRACTION(2)=" + bt.bc2.ToIG6String();
                                if (simParams.Sc3.active == 1)
                                    spece = spece + ", MASS_FRACTION(3)=" + bt.bc3.ToIG6String();
                                if (simParams.Sc4.active == 1)
                                    spece = spece + ", MASS_FRACTION(4)=" + bt.bc4.ToIG6String();
                                if (simParams.Sc5.active == 1)
                                    spece = spece + ", MASS_FRACTION(5)=" + bt.bc5.ToIG6String();
                                // Blockage heat goes out as a convective heat flux, with mass
                                // fractions appended for active species.
                                fdsWriter.WriteLine("&SURF ID='{0}', CONVECTIVE_HEAT_FLUX={1}, RGB={2},{3},{4}{5} /",
                                    boundary.name,
                                    bt.tt.ToIG6String(),
                                    boundary.GetColor().R,
                                    boundary.GetColor().G,
                                    boundary.GetColor().B,
                                    spece);
                                break;
                            }
                    }
                }
                fdsWriter.WriteLine("&TAIL /");
                fdsWriter.Close();
            }
            catch { }
        }

        /// <summary>
        /// Writes the slice records for one plane position pb. Six quantities are always written;
        /// temperature is added when Buoy is set, plus one mass fraction per active species. Any
        /// dimension other than Y or Z falls back to X.
        /// </summary>
        private void OutputSlice(StreamWriter stw, double pb, sliceDimension dim)
        {
            string chr;
            switch (dim)
            {
                case sliceDimension.YSlices:
                    chr = "PBY";
                    break;

                case sliceDimension.ZSlices:
                    chr = "PBZ";
                    break;

                default:
                    chr = "PBX";
                    break;
            }
            stw.WriteLine("&SLCF {0}={1}, VECTOR=.TRUE., QUANTITY='VELOCITY' /", chr, pb.ToIG6String());
            stw.WriteLine("&SLCF {0}={1}, QUANTITY='PRESSURE' /", chr, pb.ToIG6String());
            stw.WriteLine("&SLCF {0}={1}, QUANTITY='U-VELOCITY' /", chr, pb.ToIG6String());
            stw.WriteLine("&SLCF {0}={1}, QUANTITY='V-VELOCITY' /", chr, pb.ToIG6String());
            stw.WriteLine("&SLCF {0}={1}, QUANTITY='W-VELOCITY' /", chr, pb.ToIG6String());
            stw.WriteLine("&SLCF {0}={1}, QUANTITY='VISCOSITY' /", chr, pb.ToIG6String());
            if (simParams.Buoy) stw.WriteLine("&SLCF {0}={1}, QUANTITY='TEMPERATURE' /", chr, pb.ToIG6String());
            if (simParams.Sc1.active == 1) stw.WriteLine("&SLCF {0}={1}, QUANTITY='MASS FRACTION', SPEC_ID='species1' /", chr, pb.ToIG6String());
            if (simParams.Sc2.active == 1) stw.WriteLine("&SLCF {0}={1}, QUANTITY='MASS FRACTION', SPEC_ID='species2' /", chr, pb.ToIG6String());
            if (simParams.Sc3.active == 1) stw.WriteLine("&SLCF {0}={1}, QUANTITY='MASS FRACTION', SPEC_ID='species3' /", chr, pb.ToIG6String());
            if (simParams.Sc4.active == 1) stw.WriteLine("&SLCF {0}={1}, QUANTITY='MASS FRACTION', SPEC_ID='species4' /", chr, pb.ToIG6String());
            if (simParams.Sc5.active == 1) stw.WriteLine("&SLCF {0}={1}, QUANTITY='MASS FRACTION', SPEC_ID='species5' /", chr, pb.ToIG6String());            
        }



        /// <summary>
        /// Gets the ending time for CFD0 simulation in seconds.
        /// </summary>
        public int EndTime
        {
            get { return endTime; }
        }

        /// <summary>
        /// Gets the starting time for CFD0 simulation in seconds.
        /// </summary>
        public int StartTime
        {
            get { return startTime; }
        }


        /// <summary>
        /// Gets the ending day in CFD0 Simulation.
        /// </summary>
        public int EndDate
        {
            // The stored Int16 is widened to int here, while StartDate keeps the Int16 type.
            get { return endDate; }
        }

        /// <summary>
        /// Gets the starting day for CFD0 simulation.
        /// </summary>
        public Int16 StartDate
        {
            get { return startDate; }
        }

        /// <summary>
        /// The index into the results file of time.
        /// </summary>
        public string CurrentTime
        {
            get
            {
                // Day 0 starts at startTime, and later days start at midnight. Example: startTime
                // 3600, timestep 600 and timeIndex 2 give 4800 on day 0 and 1200 on any later day.
                int time;
                if (dayIndex == 0)
                    time = startTime + timeIndex * timestep;
                else
                    time = timeIndex * timestep;
                return TimeUtilities.IntTimeToStringTime(time);
            }
        }

        /// <summary>
        /// The index into the results file of dates.
        /// </summary>
        public string CurrentDate
        {
            get
            {
                // The day number is startDate plus dayIndex, narrowed to Int16 before formatting.
                return DateUtilities.IntDateToStringDate(((Int16)(StartDate + dayIndex)));
            }
        }

        /// <summary>
        /// The index into the results file of which days are being looked at.
        /// </summary>
        public int DayIndex
        {
            get
            {
                return dayIndex;
            }
            set
            {
                // Accepts 0 through endDate - startDate inclusive and silently ignores any other
                // value. Every accepted set rereads the record, even when the day is unchanged,
                // and timeIndex is kept as it is. The failure result of the reader is ignored.
                if ((value >= 0) && (value <= endDate - startDate))
                {
                    dayIndex = value;
                    ReadCFD0CValuesBinary();
                }
            }
        }

        /// <summary>
        /// The index into the results file of what time is being looked at.
        /// </summary>
        public int TimeIndex
        {
            get
            {
                return timeIndex;
            }
            set
            {
                // Accepts indices below the step count of the current day, and skips the reread
                // when the value has not changed.
                if ((value >= 0) && (value < numberOfTimeStepsForCurrentDay) && (value != timeIndex))
                {
                    timeIndex = value;
                    ReadCFD0CValuesBinary();
                }
            }
        }

        /// <summary>
        /// Returns true with a message at the first mismatch between the open results header and
        /// the project. The checks run in this order: control-volume counts, slice counts, maximum
        /// extents, end time for unsteady runs, then every centre. Only the slice counts are
        /// compared, not the indices themselves. Minimum extents are not checked directly but show
        /// up through the centres.
        /// </summary>
        public bool ResultsTest(out string ErrorMessage)
        {
            if (resultNumberOfCVX != regionMesh.Ncvx)
            {
                ErrorMessage = "The number of X control volumes in the project and results file do not match. If the project was changed, run another simulation.";
                return true;
            }
            if (resultNumberOfCVY != regionMesh.Ncvy)
            {
                ErrorMessage = "The number of Y control volumes in the project and results file do not match. If the project was changed, run another simulation.";
                return true;
            }
            if (resultNumberOfCVZ != regionMesh.Ncvz)
            {
                ErrorMessage = "The number of Z control volumes in the project and results file do not match. If the project was changed, run another simulation.";
                return true;
            }
            if (resultXSlices.Count != xSlices.Count)
            {
                ErrorMessage = "The number of X result slices in the project and results file do not match. If the project was changed, run another simulation.";
                return true;
            }
            if (resultYSlices.Count != ySlices.Count)
            {
                ErrorMessage = "The number of Y result slices in the project and results file do not match. If the project was changed, run another simulation.";
                return true;
            }
            if (resultZSlices.Count != zSlices.Count)
            {
                ErrorMessage = "The number of Z result slices in the project and results file do not match. If the project was changed, run another simulation.";
                return true;
            }

            //convert to single as results were saved as floats
            if (UnitUtilities.value_cmp((float)regionMesh.Xextx, xext, 0.00001F))
            {
                ErrorMessage = "The X extents in the project and results file do not match. If the project was changed, run another simulation.\n" +
                                "Project (" + regionMesh.Xextx.ToIG6String() + ") / Results (" + xext.ToIG6String() + ")";
                return true;
            }
            if (UnitUtilities.value_cmp((float)regionMesh.Xexty, yext, 0.00001F))
            {
                ErrorMessage = "The Y extents in the project and results file do not match. If the project was changed, run another simulation.\n" +
                                "Project (" + regionMesh.Xexty.ToIG6String() + ") / Results (" + yext.ToIG6String() + ")";
                return true;
            }
            if (UnitUtilities.value_cmp((float)regionMesh.Xextz, zext, 0.00001F))
            {
                ErrorMessage = "The Z extents in the project and results file do not match. If the project was changed, run another simulation.\n" +
                                "Project (" + regionMesh.Xextz.ToIG6String() + ") / Results (" + zext.ToIG6String() + ")";
                return true;
            }
            if (!simParams.Steady)
            {
                // Unsteady_total is compared exactly with the integer end time, so 3600.0 matches
                // 3600 but 3600.5 does not.
                if (endTime != simParams.Unsteady_total)
                {
                    ErrorMessage = "The end of the simulation in the project and results file do not match. If the project was changed, run another simulation.";
                    return true;
                }
            }


            // Indexing the mesh centres by the result array length relies on the counts having
            // matched above.
            for (int i = 0; i < resultCentx.GetLength(0); i++)
            {
                //Convert to float here, as the check above will fail if a zero centered sim has all 0 for centers.
                if (UnitUtilities.value_cmp((float)resultCentx[i], (float)regionMesh.Centx[i], 0.00001F))
                {
                    ErrorMessage = "The center of a X control volume in the project and results file do not match. If the project was changed, run another simulation.\n" +
                                "Project (" + regionMesh.Centx[i].ToIG6String() + ") / Results (" + resultCentx[i].ToIG6String() + ")";
                    return true;
                }
            }
            for (int i = 0; i < resultCenty.GetLength(0); i++)
            {
                //Convert to float here, as the check above will fail if a zero centered sim has all 0 for centers.
                if (UnitUtilities.value_cmp((float)resultCenty[i], (float)regionMesh.Centy[i], 0.00001F))
                {
                    ErrorMessage = "The center of a Y control volume in the project and results file do not match. If the project was changed, run another simulation.\n" +
                                "Project (" + regionMesh.Centy[i].ToIG6String() + ") / Results (" + resultCenty[i].ToIG6String() + ")";
                    return true;
                }
            }
            for (int i = 0; i < resultCentz.GetLength(0); i++)
            {
                //Convert to float here, as the check above will fail if a zero centered sim has all 0 for centers.
                if (UnitUtilities.value_cmp((float)resultCentz[i], (float)regionMesh.Centz[i], 0.00001F))
                {
                    ErrorMessage = "The center of a Z control volume in the project and results file do not match. If the project was changed, run another simulation.\n" +
                                "Project (" + regionMesh.Centz[i].ToIG6String() + ") / Results (" + resultCentz[i].ToIG6String() + ")";
                    return true;
                }
            }
            ErrorMessage = "";
            return false;
        }

        /// <summary>
        /// Records stored for the current day, counting both ends. A one-day run spans start to
        /// end. Middle days cover 0 to 86400 inclusive, the first day runs from startTime to 86400,
        /// and the last from 0 to endTime. Example: startTime 43200, endTime 3600 and timestep 3600
        /// over two days give 13 records on day 0 and 2 on day 1. Integer division drops any
        /// remainder.
        /// </summary>
        public int numberOfTimeStepsForCurrentDay
        {
            get
            {
                if (startDate == endDate)
                {
                    return ((endTime - startTime) / timestep) + 1;
                }
                else
                {
                    if ((dayIndex > 0) && (dayIndex < (endDate - startDate)))
                    {
                        return ((24 * 3600) / timestep) + 1;
                    }
                    else
                    {
                        if (dayIndex == 0)
                        {
                            return (((24 * 60 * 60) - startTime) / timestep) + 1;
                        }
                        else
                        {
                            return (endTime / timestep) + 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The same count for any day offset. OpenCFD0Results and ReadCFD0CValuesBinary sum it over
        /// days to find byte offsets. It matches the sti-to-edti loop in DumpBinaryResults.
        /// </summary>
        public int NumberOfTimestepsInDay(int DayIndex)
        {
            if (startDate == endDate)
            {
                return ((endTime - startTime) / timestep) + 1;
            }
            else
            {
                if ((DayIndex > 0) && (DayIndex < (endDate - startDate)))
                {
                    return ((24 * 3600) / timestep) + 1;
                }
                else
                {
                    if (DayIndex == 0)
                    {
                        return (((24 * 60 * 60) - startTime) / timestep) + 1;
                    }
                    else
                    {
                        return (endTime / timestep) + 1;
                    }
                }
            }

        }
        /// <summary>
        /// Reads a results file and writes a tab-separated text dump of its header, every time
        /// record and the minimum/maximum trailer. Like OpenCFD0Results, it overwrites the header
        /// fields, the result slice lists and the active flags in SimParams, but it does not check
        /// the results against the project. Nothing happens unless both names are non-empty.
        /// </summary>
        public void DumpBinaryResults(string readFilename, string writeFilename)
        {

            if ((readFilename.Length > 0) && (writeFilename.Length > 0))
            {
                try
                {
                    fs = new FileStream(readFilename, FileMode.Open, FileAccess.Read);
                    if (fs == null) return;
                    br = new BinaryReader(fs);
                    if (br == null) return;
                    StreamWriter sw;
                    try
                    {
                        // A writer failure is reported with code 2 and ends the dump.
                        sw = new StreamWriter(writeFilename);

                    }
                    catch
                    {
                        clsProject.MessagePasser.RaiseError(2, "Can't open dump file.");
                        return;
                    }
                    try
                    {
                        dayIndex = 0;
                        timeIndex = 0;
                        // Header layout: five 32-bit integers (dates, times, step), three doubles
                        // for the extents, three control-volume counts, then for each axis a slice
                        // count followed by that many one-based indices.
                        startDate = (short)br.ReadInt32();
                        startTime = br.ReadInt32();
                        endDate = (short)br.ReadInt32();
                        endTime = br.ReadInt32();
                        timestep = br.ReadInt32();
                        sw.WriteLine("Start Doy:\t{0}\tStart Time\t{1}\tEnd Doy:\t{2}\tEnd Time:\t{3}\tTimestep:\t{4}", startDate, startTime, endDate, endTime, timestep);
                        float xExtent = (float)br.ReadDouble();
                        float yExtent = (float)br.ReadDouble();
                        float zExtent = (float)br.ReadDouble();
                        sw.WriteLine("Xext:\t{0}\tYext:\t{1}\tZext:\t{2}", xExtent.ToIG6String(), yExtent.ToIG6String(), zExtent.ToIG6String());
                        resultNumberOfCVX = br.ReadInt32();
                        resultNumberOfCVY = br.ReadInt32();
                        resultNumberOfCVZ = br.ReadInt32();
                        sw.WriteLine("ncx:\t{0}\tncy:\t{1}\tncz:\t{2}", resultNumberOfCVX, resultNumberOfCVY, resultNumberOfCVZ);
                        nxslcf = br.ReadInt32();
                        sw.Write("nsx:\t{0}:\t", nxslcf);
                        resultXSlices = new List<int>();
                        for (int i = 0; i < nxslcf; i++)
                        {
                            // Indices are kept zero-based in memory; the dump adds one back when
                            // printing.
                            resultXSlices.Add(br.ReadInt32() - 1);
                            sw.Write("{0}, ", resultXSlices[i] + 1);
                        }
                        sw.WriteLine();
                        nyslcf = br.ReadInt32();
                        sw.Write("nsy:\t{0}:\t", nyslcf);
                        resultYSlices = new List<int>();
                        for (int i = 0; i < nyslcf; i++)
                        {
                            resultYSlices.Add(br.ReadInt32() - 1);
                            sw.Write("{0}, ", resultYSlices[i] + 1);
                        }
                        sw.WriteLine();
                        nzslcf = br.ReadInt32();
                        resultZSlices = new List<int>();
                        sw.Write("nsz:\t{0}:\t", nzslcf);
                        for (int i = 0; i < nzslcf; i++)
                        {
                            resultZSlices.Add(br.ReadInt32() - 1);
                            sw.Write("{0}, ", resultZSlices[i] + 1);
                        }
                        sw.WriteLine();

                        // Thirteen active flags follow, in the order pressure, three velocity
                        // components, temperature, five species, viscosity, k and epsilon. They
                        // replace the flags in SimParams, which then decide which doubles each
                        // cell record holds.
                        simParams.Sp.active = br.ReadInt32();
                        simParams.Airflow.X.active = br.ReadInt32();
                        simParams.Airflow.Y.active = br.ReadInt32();
                        simParams.Airflow.Z.active = br.ReadInt32();
                        simParams.St.active = br.ReadInt32();
                        simParams.Sc1.active = br.ReadInt32();
                        simParams.Sc2.active = br.ReadInt32();
                        simParams.Sc3.active = br.ReadInt32();
                        simParams.Sc4.active = br.ReadInt32();
                        simParams.Sc5.active = br.ReadInt32();
                        simParams.Senut.active = br.ReadInt32();
                        simParams.Sek.active = br.ReadInt32();
                        simParams.Sed.active = br.ReadInt32();
                        sw.WriteLine("Actives:\tSp\t{0}\tAsU\t{1}\tAsV\t{2}\tAsW\t{3}\tT\t{4}\tC1\t{5}\tC2\t{6}\tC3\t{7}\tC4\t{8}\tC5\t{9}\tV\t{10}\tK\t{11}\tep\t{12}",
                            simParams.Sp.active, simParams.Airflow.X.active, simParams.Airflow.Y.active, simParams.Airflow.Z.active, simParams.St.active,
                            simParams.Sc1.active, simParams.Sc2.active, simParams.Sc3.active, simParams.Sc4.active, simParams.Sc5.active,
                            simParams.Senut.active, simParams.Sek.active, simParams.Sed.active);
                        // Cell centres per axis, printed but not kept.
                        sw.Write("Xcents:\t");
                        for (int i = 0; i != resultNumberOfCVX; i++)
                        {
                            sw.Write(br.ReadDouble().ToIG6String() + "\t");
                        }
                        sw.WriteLine();
                        sw.Write("Ycents:\t");
                        for (int i = 0; i != resultNumberOfCVY; i++)
                        {
                            sw.Write(br.ReadDouble().ToIG6String() + "\t");
                        }
                        sw.WriteLine();
                        sw.Write("Zcents:\t");
                        for (int i = 0; i != resultNumberOfCVZ; i++)
                        {
                            sw.Write(br.ReadDouble().ToIG6String() + "\t");
                        }
                        sw.WriteLine();
                        // The vtt value is stored whenever any velocity component is, even though
                        // the header gives it no flag of its own.
                        if (((simParams.Airflow.X.active == 1) || (simParams.Airflow.Y.active == 1)) || (simParams.Airflow.Z.active == 1))
                        {
                            simParams.vtt.active = 1;
                        }
                        // Walks every stored record: days from startDate to endDate, and within
                        // each day from its start second to its end second inclusive, in timestep
                        // increments, matching NumberOfTimestepsInDay.
                        for (int doy = startDate; doy <= endDate; doy++)
                        {
                            int sti;
                            if (doy == startDate)
                            {
                                sti = startTime;
                            }
                            else
                            {
                                sti = 0;
                            }
                            int edti;
                            if (doy == endDate)
                            {
                                edti = endTime;
                            }
                            else
                            {
                                edti = 24 * 3600;
                            }
                            for (int hour = sti; hour <= edti; hour += timestep)
                            {
                                // Arguments are evaluated left to right, so the day is read before
                                // the time.
                                sw.WriteLine("doy: {0}, time: {1}", br.ReadInt32(), br.ReadInt32());
                                // Cells are visited with Y outermost, then X, then Z, and only
                                // cells on a result slice have data. ReadCFD0CValuesBinary and
                                // FindDataRecordSize use this same order.
                                for (int y = 0; y != resultNumberOfCVY; y++)
                                {
                                    for (int x = 0; x != resultNumberOfCVX; x++)
                                    {
                                        for (int z = 0; z != resultNumberOfCVZ; z++)
                                        {
                                            if (IsCellOnASlice(x, y, z))
                                            {
                                                // Each cell record starts with three integer
                                                // indices, then one double per active variable in
                                                // flag order, with vtt placed after the velocity
                                                // components.
                                                sw.Write("X: {0}, Y: {1}, Z: {2}\t", br.ReadInt32(), br.ReadInt32(), br.ReadInt32());
                                                if (simParams.Sp.isactive())
                                                {
                                                    sw.Write("Sp: \t");
                                                    // ToIG6String already returns a string, so the e
                                                    // format specifier has no effect; only the width of
                                                    // 7 pads the text.
                                                    sw.Write("{0,7:e}\t", br.ReadDouble().ToIG6String());
                                                }
                                                if (simParams.Airflow.X.isactive())
                                                {
                                                    sw.Write("AsU: \t");
                                                    sw.Write("{0,7:e}\t", br.ReadDouble().ToIG6String());
                                                }
                                                if (simParams.Airflow.Y.isactive())
                                                {
                                                    sw.Write("AsV: \t");
                                                    sw.Write("{0,7:e}\t", br.ReadDouble().ToIG6String());
                                                }
                                                if (simParams.Airflow.Z.isactive())
                                                {
                                                    sw.Write("AsW: \t");
                                                    sw.Write("{0,7:e}\t", br.ReadDouble().ToIG6String());
                                                }
                                                if (simParams.vtt.isactive())
                                                {
                                                    sw.Write("VTT: \t");
                                                    sw.Write("{0,7:e}\t", br.ReadDouble().ToIG6String());
                                                }
                                                if (simParams.St.isactive())
                                                {
                                                    sw.Write("T: \t");
                                                    sw.Write("{0,7:e}\t", br.ReadDouble().ToIG6String());
                                                }
                                                if (simParams.Sc1.isactive())
                                                {
                                                    sw.Write("C1: \t");
                                                    sw.Write("{0,7:e}\t", br.ReadDouble().ToIG6String());
                                                }
                                                if (simParams.Sc2.isactive())
                                                {
                                                    sw.Write("C2: \t");
                                                    sw.Write("{0,7:e}\t", br.ReadDouble().ToIG6String());
                                                }
                                                if (simParams.Sc3.isactive())
                                                {
                                                    sw.Write("C3: \t");
                                                    sw.Write("{0,7:e}\t", br.ReadDouble().ToIG6String());
                                                }
                                                if (simParams.Sc4.isactive())
                                                {
                                                    sw.Write("C4: \t");
                                                    sw.Write("{0,7:e}\t", br.ReadDouble().ToIG6String());
                                                }
                                                if (simParams.Sc5.isactive())
                                                {
                                                    sw.Write("C5: \t");
                                                    sw.Write("{0,7:e}\t", br.ReadDouble().ToIG6String());
                                                }
                                                if (simParams.Senut.isactive())
                                                {
                                                    sw.Write("Vis: \t");
                                                    sw.Write("{0,7:e}\t", br.ReadDouble().ToIG6String());
                                                }
                                                if (simParams.Sek.isactive())
                                                {
                                                    sw.Write("K: \t");
                                                    sw.Write("{0,7:e}\t", br.ReadDouble().ToIG6String());
                                                }
                                                if (simParams.Sed.isactive())
                                                {
                                                    sw.Write("Ep: \t");
                                                    sw.Write("{0,7:e}\t", br.ReadDouble().ToIG6String());
                                                }
                                                sw.WriteLine();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                            // Trailer: twelve minima, then twelve maxima, one for each variable
                            // from pressure through viscosity; k and epsilon have none.
                            sw.Write("Minimums:\t");
                            sw.Write("SP:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("AsU:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("AsV:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("AsW:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("VTT:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("T:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("C1:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("C2:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("C3:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("C4:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("C5:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("Vis:\t{0,7:e}\t\n", br.ReadDouble().ToIG6String());
                            sw.Write("Maximums:\t");
                            sw.Write("SP:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("AsU:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("AsV:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("AsW:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("VTT:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("T:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("C1:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("C2:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("C3:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("C4:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("C5:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                            sw.Write("Vis:\t{0,7:e}\t", br.ReadDouble().ToIG6String());
                    }
                    catch (Exception e) { clsProject.MessagePasser.RaiseError(2, e.Message); }
                    // Reached after success or after a read error that was reported with its
                    // exception text; the writer and reader are closed in both cases.
                    sw.Close();
                    br.Close();
                }
                catch
                {
                    // Closing the reader also closes the stream it wraps, so the stream is closed
                    // directly only when no reader was created.
                    if (br != null) { br.Close(); }
                    else if (fs != null) { fs.Close(); }
                }
            }
        }

        /// <summary>
        /// Opens a results file and reads its header into the shared fields. It validates the
        /// header with ResultsTest, allocates a full-grid array for each active variable, and reads
        /// the minimum/maximum trailer. Returns true with ErrorMessage on any failure. The arrays
        /// are only allocated here; ReadCFD0CValuesBinary fills them when DayIndex or TimeIndex is
        /// set.
        /// </summary>
        public bool OpenCFD0Results(string filename, out string ErrorMessage)
        {
            Stopwatch timer = new Stopwatch();
            timer.Start();
            if (filename.Length > 0)
            {
                try
                {
                    fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                    if (fs == null)
                    {
                        ErrorMessage = "Unable to open a file stream for the result file.";
                        return true;
                    }

                    br = new BinaryReader(fs);
                    if (br == null)
                    {
                        ErrorMessage = "Unable to create a binary reader for the result file.";
                        return true;
                    }
                    // Stored before any header value is read, so later reads reopen this same
                    // file.
                    OutFilename = filename;
                    dayIndex = 0;
                    timeIndex = 0;
                    // The header layout is the same as in DumpBinaryResults.
                    startDate = (short)br.ReadInt32();
                    startTime = br.ReadInt32();
                    endDate = (short)br.ReadInt32();
                    endTime = br.ReadInt32();
                    timestep = br.ReadInt32();
                    xext = (float)br.ReadDouble();
                    yext = (float)br.ReadDouble();
                    zext = (float)br.ReadDouble();
                    resultNumberOfCVX = br.ReadInt32();
                    resultNumberOfCVY = br.ReadInt32();
                    resultNumberOfCVZ = br.ReadInt32();
                    nxslcf = br.ReadInt32();
                    resultXSlices = new List<int>();
                    for (int i = 0; i < nxslcf; i++)
                    {
                        resultXSlices.Add(br.ReadInt32() - 1);
                    }
                    nyslcf = br.ReadInt32();
                    resultYSlices = new List<int>();
                    for (int i = 0; i < nyslcf; i++)
                    {
                        resultYSlices.Add(br.ReadInt32() - 1);
                    }
                    nzslcf = br.ReadInt32();
                    resultZSlices = new List<int>();
                    for (int i = 0; i < nzslcf; i++)
                    {
                        resultZSlices.Add(br.ReadInt32() - 1);
                    }

                    simParams.Sp.active = br.ReadInt32();
                    simParams.Airflow.X.active = br.ReadInt32();
                    simParams.Airflow.Y.active = br.ReadInt32();
                    simParams.Airflow.Z.active = br.ReadInt32();
                    simParams.St.active = br.ReadInt32();
                    simParams.Sc1.active = br.ReadInt32();
                    simParams.Sc2.active = br.ReadInt32();
                    simParams.Sc3.active = br.ReadInt32();
                    simParams.Sc4.active = br.ReadInt32();
                    simParams.Sc5.active = br.ReadInt32();
                    simParams.Senut.active = br.ReadInt32();
                    simParams.Sek.active = br.ReadInt32();
                    simParams.Sed.active = br.ReadInt32();
                    // vtt gets data whenever any velocity component does.
                    if (((simParams.Airflow.X.active == 1) || (simParams.Airflow.Y.active == 1)) || (simParams.Airflow.Z.active == 1))
                    {
                        simParams.vtt.active = 1;
                    }
                    /////control volume centers
                    resultCentx = new double[resultNumberOfCVX];
                    resultCenty = new double[resultNumberOfCVY];
                    resultCentz = new double[resultNumberOfCVZ];
                    for (int i = 0; i != resultNumberOfCVX; i++)
                    {
                        resultCentx[i] = br.ReadDouble();
                    }
                    for (int i = 0; i != resultNumberOfCVY; i++)
                    {
                        resultCenty[i] = br.ReadDouble();
                    }
                    for (int i = 0; i != resultNumberOfCVZ; i++)
                    {
                        resultCentz[i] = br.ReadDouble();
                    }
                    // The check runs before any array is allocated. FindHeaderSize below uses the
                    // mesh counts, which match the file's counts only because of this check.
                    if (ResultsTest(out ErrorMessage))
                    {
                        br.Close();
                        return true;
                    }

                    // Each array covers every cell, but only cells on a result slice are ever
                    // filled; the rest stay zero.
                    if (simParams.Sp.isactive())
                    {
                        simParams.Sp.ResultData = new double[resultNumberOfCVX, resultNumberOfCVY, resultNumberOfCVZ];
                    }
                    if (simParams.Airflow.X.isactive())
                    {
                        simParams.Airflow.X.ResultData = new double[resultNumberOfCVX, resultNumberOfCVY, resultNumberOfCVZ];
                    }
                    if (simParams.Airflow.Y.isactive())
                    {
                        simParams.Airflow.Y.ResultData = new double[resultNumberOfCVX, resultNumberOfCVY, resultNumberOfCVZ];
                    }
                    if (simParams.Airflow.Z.isactive())
                    {
                        simParams.Airflow.Z.ResultData = new double[resultNumberOfCVX, resultNumberOfCVY, resultNumberOfCVZ];
                    }
                    if (simParams.vtt.isactive())
                    {
                        simParams.vtt.ResultData = new double[resultNumberOfCVX, resultNumberOfCVY, resultNumberOfCVZ];
                    }
                    if (simParams.St.isactive())
                    {
                        simParams.St.ResultData = new double[resultNumberOfCVX, resultNumberOfCVY, resultNumberOfCVZ];
                    }
                    if (simParams.Sc1.isactive())
                    {
                        simParams.Sc1.ResultData = new double[resultNumberOfCVX, resultNumberOfCVY, resultNumberOfCVZ];
                    }
                    if (simParams.Sc2.isactive())
                    {
                        simParams.Sc2.ResultData = new double[resultNumberOfCVX, resultNumberOfCVY, resultNumberOfCVZ];
                    }
                    if (simParams.Sc3.isactive())
                    {
                        simParams.Sc3.ResultData = new double[resultNumberOfCVX, resultNumberOfCVY, resultNumberOfCVZ];
                    }
                    if (simParams.Sc4.isactive())
                    {
                        simParams.Sc4.ResultData = new double[resultNumberOfCVX, resultNumberOfCVY, resultNumberOfCVZ];
                    }
                    if (simParams.Sc5.isactive())
                    {
                        simParams.Sc5.ResultData = new double[resultNumberOfCVX, resultNumberOfCVY, resultNumberOfCVZ];
                    }
                    if (simParams.Senut.isactive())
                    {
                        simParams.Senut.ResultData = new double[resultNumberOfCVX, resultNumberOfCVY, resultNumberOfCVZ];
                    }
                    if (simParams.Sek.isactive())
                    {
                        simParams.Sek.ResultData = new double[resultNumberOfCVX, resultNumberOfCVY, resultNumberOfCVZ];
                    }
                    if (simParams.Sed.isactive())
                    {
                        simParams.Sed.ResultData = new double[resultNumberOfCVX, resultNumberOfCVY, resultNumberOfCVZ];
                    }
                    // The trailer sits after the header and all records: the header size plus, for
                    // each day, its record count times the fixed record size. Example: a 316-byte
                    // header, two days of 13 and 2 records, and a 2504-byte record put it at 316 +
                    // 15 × 2504 = 37876.
                    long CalculatedBytePosition = 0;
                    long dataRecordSize = FindDataRecordSize();
                    CalculatedBytePosition += FindHeaderSize();
                    for (int i = startDate; i <= endDate; i++)
                    {
                        CalculatedBytePosition += NumberOfTimestepsInDay(i - startDate) * dataRecordSize;
                    }
                    br.BaseStream.Position = CalculatedBytePosition;
                    // A position at or beyond the end means the file holds fewer records than its
                    // header describes.
                    if (CalculatedBytePosition >= br.BaseStream.Length)
                    {
                        br.Close();
                        ErrorMessage = "Unexpectedly reached the end of the results file.  Running another simulation may resolve the problem.";
                        return true;
                    }
                    // Twelve minima and twelve maxima, pressure through viscosity; k and epsilon
                    // keep their previous values.
                    simParams.Sp.datamin = br.ReadDouble();
                    simParams.Airflow.X.datamin = br.ReadDouble();
                    simParams.Airflow.Y.datamin = br.ReadDouble();
                    simParams.Airflow.Z.datamin = br.ReadDouble();
                    simParams.vtt.datamin = br.ReadDouble();
                    simParams.St.datamin = br.ReadDouble();
                    simParams.Sc1.datamin = br.ReadDouble();
                    simParams.Sc2.datamin = br.ReadDouble();
                    simParams.Sc3.datamin = br.ReadDouble();
                    simParams.Sc4.datamin = br.ReadDouble();
                    simParams.Sc5.datamin = br.ReadDouble();
                    simParams.Senut.datamin = br.ReadDouble();
                    simParams.Sp.datamax = br.ReadDouble();
                    simParams.Airflow.X.datamax = br.ReadDouble();
                    simParams.Airflow.Y.datamax = br.ReadDouble();
                    simParams.Airflow.Z.datamax = br.ReadDouble();
                    simParams.vtt.datamax = br.ReadDouble();
                    simParams.St.datamax = br.ReadDouble();
                    simParams.Sc1.datamax = br.ReadDouble();
                    simParams.Sc2.datamax = br.ReadDouble();
                    simParams.Sc3.datamax = br.ReadDouble();
                    simParams.Sc4.datamax = br.ReadDouble();
                    simParams.Sc5.datamax = br.ReadDouble();
                    simParams.Senut.datamax = br.ReadDouble();
                }
                catch (Exception e)
                {
                    // Closing the reader closes its stream too.
                    if (br != null) { br.Close(); }
                    else if (fs != null) { fs.Close(); }
                    ErrorMessage = "An exception occured when reading the result file: " + Environment.NewLine + e.Message;
                    return true;
                }
            }
            // On success the file is closed here; ReadCFD0CValuesBinary reopens it on demand.
            br.Close();
            timer.Stop();
            ErrorMessage = "";
            return false;
        }

        /// <summary>
        /// Loads the record for the current dayIndex and timeIndex into the ResultData arrays.
        /// Returns true without a complete load when no file is open, when the stamps at the
        /// computed offset do not match the expected day and second, or when reading fails.
        /// OpenCFD0Results must already have allocated arrays for exactly the active variables.
        /// </summary>
        public bool ReadCFD0CValuesBinary()
        {
            Stopwatch timer = new Stopwatch();
            timer.Start();
            try
            {
                if (OutFilename == null || OutFilename == "")
                {
                    return true;
                }
                fs = new FileStream(OutFilename, FileMode.Open, FileAccess.Read);
                if (fs == null)
                {
                    return true;
                }
                br = new BinaryReader(fs);
                if (br == null)
                {
                    return true;
                }
                long dataRecordSize = FindDataRecordSize();
                //Position the file at current spot.
                long stepsBefore = timeIndex;
                // The records before the target are all records of earlier days plus timeIndex.
                // Example: with 13 records on day 0, dayIndex 1 and timeIndex 1 give 14 records to
                // skip.
                for (int d = 0; d < dayIndex; d++)
                    stepsBefore += NumberOfTimestepsInDay(d);
                br.BaseStream.Position = FindHeaderSize() + stepsBefore * dataRecordSize;

                int doy = br.ReadInt32();//Day
                int time = br.ReadInt32();//Seconds
                // The day and second stamps guard against a misplaced offset. The day must be
                // startDate plus dayIndex, and the time must follow the same rule as CurrentTime.
                if (doy != (dayIndex + startDate))
                {
                    br.Close();
                    return true;
                }
                if (dayIndex == 0)
                {
                    if (time != (timeIndex * timestep + startTime))
                    {
                        br.Close();
                        return true;
                    }
                }
                else
                {
                    if (time != (timeIndex * timestep))
                    {
                        br.Close();
                        return true;
                    }
                }
                // Same Y, X, Z order and per-cell layout as the writer; the three index integers
                // are read and skipped.
                for (int y = 0; y != resultNumberOfCVY; y++)
                {
                    for (int x = 0; x != resultNumberOfCVX; x++)
                    {
                        for (int z = 0; z != resultNumberOfCVZ; z++)
                        {
                            if (IsCellOnASlice(x, y, z))
                            {
                                br.ReadInt32();//X
                                br.ReadInt32();//Y
                                br.ReadInt32();//Z
                                if (simParams.Sp.isactive())
                                {
                                    simParams.Sp.ResultData[x, y, z] = br.ReadDouble();
                                }
                                if (simParams.Airflow.X.isactive())
                                {
                                    simParams.Airflow.X.ResultData[x, y, z] = br.ReadDouble();
                                }
                                if (simParams.Airflow.Y.isactive())
                                {
                                    simParams.Airflow.Y.ResultData[x, y, z] = br.ReadDouble();
                                }
                                if (simParams.Airflow.Z.isactive())
                                {
                                    simParams.Airflow.Z.ResultData[x, y, z] = br.ReadDouble();
                                }
                                if (simParams.vtt.isactive())
                                {
                                    simParams.vtt.ResultData[x, y, z] = br.ReadDouble();
                                }
                                if (simParams.St.isactive())
                                {
                                    simParams.St.ResultData[x, y, z] = br.ReadDouble();
                                }
                                if (simParams.Sc1.isactive())
                                {
                                    simParams.Sc1.ResultData[x, y, z] = br.ReadDouble();
                                }
                                if (simParams.Sc2.isactive())
                                {
                                    simParams.Sc2.ResultData[x, y, z] = br.ReadDouble();
                                }
                                if (simParams.Sc3.isactive())
                                {
                                    simParams.Sc3.ResultData[x, y, z] = br.ReadDouble();
                                }
                                if (simParams.Sc4.isactive())
                                {
                                    simParams.Sc4.ResultData[x, y, z] = br.ReadDouble();
                                }
                                if (simParams.Sc5.isactive())
                                {
                                    simParams.Sc5.ResultData[x, y, z] = br.ReadDouble();
                                }
                                if (simParams.Senut.isactive())
                                {
                                    simParams.Senut.ResultData[x, y, z] = br.ReadDouble();
                                }
                                if (simParams.Sek.isactive())
                                {
                                    simParams.Sek.ResultData[x, y, z] = br.ReadDouble();
                                }
                                if (simParams.Sed.isactive())
                                {
                                    simParams.Sed.ResultData[x, y, z] = br.ReadDouble();
                                }

                            }
                        }
                    }
                }
                br.Close();
            }
            catch
            {
                if (br != null) { br.Close(); }
                else if (fs != null) { fs.Close(); }
                return true;
            }
            timer.Stop();
            return false;
        }
        /// <summary>
        /// A cell has a record when its X index is in the X result slices, its Y index in the Y
        /// list, or its Z index in the Z list; a cell on several slices is still stored once. The
        /// lists must be non-null, so results must have been opened first.
        /// </summary>
        bool IsCellOnASlice(int x, int y, int z)
        {
            foreach (int v in resultXSlices)
            {
                if (v == x)
                {
                    return true;
                }
            }
            foreach (int v in resultYSlices)
            {
                if (v == y)
                {
                    return true;
                }
            }
            foreach (int v in resultZSlices)
            {
                if (v == z)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The fixed part of the header is 120 bytes: five integers (20), three extent doubles
        /// (24), three counts (12), three slice counts (12) and thirteen flags (52), written here
        /// as 108 + 12. Centres add 8 bytes per control volume and slice indices 4 bytes each.
        /// Example: 10, 8 and 6 control volumes with one X slice and no others give 120 + 192 + 4 =
        /// 316.
        /// </summary>
        int FindHeaderSize()
        {
            int StartFromEnd = 108;
            StartFromEnd += regionMesh.Ncvx * 8 + regionMesh.Ncvy * 8 + regionMesh.Ncvz * 8 + 12;
            StartFromEnd += resultXSlices.Count * 4 + resultYSlices.Count * 4 + resultZSlices.Count * 4;
            return StartFromEnd;
        }
        /// <summary>
        /// Byte length of one time record. It is the same for every record because it depends only
        /// on the result slice lists, the grid counts and the active flags, which must be the ones
        /// read from the file for offsets to line up.
        /// </summary>
        long FindDataRecordSize()
        {
            //int DOY
            //int Time
            //int X, Y, Z
            //dbl Sp
            //dbl Sx
            //dbl Sy
            //dbl Sz
            //dbl Temp
            //dbl Contams
            //dbl SK
            //dbl SEps
            //dbl SEut
            long recordSize = 0;
            int SingleDoubleSize = 8;
            // Eight bytes for the day and time integers at the start of every record.
            recordSize += 8;
            // Example: a 10 by 8 by 6 grid with only X slice 0 has 48 cells on a slice. With five
            // active variables each cell takes 12 + 40 bytes, so a record is 8 + 48 × 52 = 2504
            // bytes.
            for (int y = 0; y != resultNumberOfCVY; y++)
            {
                for (int x = 0; x != resultNumberOfCVX; x++)
                {
                    for (int z = 0; z != resultNumberOfCVZ; z++)
                    {
                        if (IsCellOnASlice(x, y, z))
                        {
                            // Twelve bytes for the three integer cell indices.
                            recordSize += 12;
                            if (simParams.Sp.isactive())
                            {
                                recordSize += SingleDoubleSize;
                            }
                            if (simParams.Airflow.X.isactive())
                            {
                                recordSize += SingleDoubleSize;
                            }
                            if (simParams.Airflow.Y.isactive())
                            {
                                recordSize += SingleDoubleSize;
                            }
                            if (simParams.Airflow.Z.isactive())
                            {
                                recordSize += SingleDoubleSize;
                            }
                            if (simParams.vtt.isactive())
                            {
                                recordSize += SingleDoubleSize;
                            }
                            if (simParams.St.isactive())
                            {
                                recordSize += SingleDoubleSize;
                            }
                            if (simParams.Sc1.isactive())
                            {
                                recordSize += SingleDoubleSize;
                            }
                            if (simParams.Sc2.isactive())
                            {
                                recordSize += SingleDoubleSize;
                            }
                            if (simParams.Sc3.isactive())
                            {
                                recordSize += SingleDoubleSize;
                            }
                            if (simParams.Sc4.isactive())
                            {
                                recordSize += SingleDoubleSize;
                            }
                            if (simParams.Sc5.isactive())
                            {
                                recordSize += SingleDoubleSize;
                            }
                            if (simParams.Senut.isactive())
                            {
                                recordSize += SingleDoubleSize;
                            }
                            if (simParams.Sek.isactive())
                            {
                                recordSize += SingleDoubleSize;
                            }
                            if (simParams.Sed.isactive())
                            {
                                recordSize += SingleDoubleSize;
                            }
                        }
                    }
                }
            }
            return recordSize;
        }
        /// <summary>
        /// Writes a coupling file beside the project, named from the project base name and the CFD
        /// zone name with the .cpl0 extension. Non-deletable inlets are listed as paths, and
        /// non-deletable blockages and walls as sources, each as a count line followed by one name
        /// per line. Outlets and deletable boundaries are left out. Exceptions are not caught here.
        /// </summary>
        public void SaveCouple0()
        {
            string filename;
            int count;
            string ft, nm;
            ft = Path.GetDirectoryName(prjPath);
            nm = Path.GetFileNameWithoutExtension(prjPath);
            nm = nm + "_" + cfdZoneName;
            filename = ft + "\\" + nm + ".cpl0";
            StreamWriter sw = new StreamWriter(filename);
            sw.WriteLine("CPL0file ContamW 3.0");
            count = 0;
            foreach (Boundary bound in GetBoundaryList())
            {
                if (!(bound.IsDeletable) && (bound.type == Boundary.BEDMODE.INLET))
                    count++;
            }
            // The count comes from a separate pass that uses the same filter as the names below,
            // so the two filters must stay identical.
            sw.WriteLine(count.ToString() + " ! number of paths");
            foreach (Boundary bound in GetBoundaryList())
            {
                if (!(bound.IsDeletable) && (bound.type == Boundary.BEDMODE.INLET))
                {
                    sw.WriteLine(bound.name);
                }
            }
            count = 0;
            foreach (Boundary bound in GetBoundaryList())
            {
                if (!(bound.IsDeletable))
                {
                    if ((bound.type == Boundary.BEDMODE.BLOCKAGE) || (bound.type == Boundary.BEDMODE.WALL))
                        count++;
                }
            }
            sw.WriteLine(count.ToString() + " ! number of sources");
            foreach (Boundary bound in GetBoundaryList())
            {
                if (!(bound.IsDeletable))
                {
                    if ((bound.type == Boundary.BEDMODE.BLOCKAGE) || (bound.type == Boundary.BEDMODE.WALL))
                    {
                        sw.WriteLine(bound.name);
                    }
                }
            }
            sw.Close();
        }
        /// <summary>
        /// Writes the native project text that LoadProject parses field by field, so the two
        /// methods must change together. Lines beginning with ! are headings, and LoadProject
        /// checks each -999 line that closes a section.
        /// </summary>
        public void SaveProject()
        {
            using (StreamWriter sw = FileIO.GetOutputStream(prjPath, false))
            {
                sw.WriteLine("CFD0Editor 1.0");
                sw.WriteLine("!Problem Definition");
                sw.WriteLine("!SteadyAirflow SteadyContams WPP RefH RefV RefT RefE LocT LocE FAngle LAngle AngleStep");
                // Unlike SaveCFD0, all nine reference values are written whatever Wpp holds.
                sw.Write("{0} {1} {2} ", SimParams.Steady ? 1 : 0, SimParams.Steadyc ? 1 : 0, SimParams.Wpp ? 1 : 0);
                sw.WriteLine("{0} {1} {2} {3} {4} {5} {6} {7} {8}",
                        SimParams.Refh.ToIG6String(),
                        SimParams.Refv.ToIG6String(),
                        SimParams.Reft.ToIG6String(),
                        SimParams.Refe.ToIG6String(),
                        SimParams.Loct.ToIG6String(),
                        SimParams.Loce.ToIG6String(),
                        SimParams.Fa.ToIG6String(),
                        SimParams.La.ToIG6String(),
                        SimParams.Astep.ToIG6String());

                sw.WriteLine("!Timestep totaltime CCriterion MaxIterC TechPlotStep");
                sw.WriteLine("{0} {1} {2} {3} {4}",
                    SimParams.Unsteady_delta.ToIG6String(),
                    SimParams.Unsteady_total.ToIG6String(),
                    SimParams.Maxcr.ToIG6String(),
                    (int)SimParams.Unsteady_first,
                    (int)SimParams.Unsteady_output);

                sw.WriteLine("!DoEnergy DoContams C1 C2 C3 C4 C5 restart");
                sw.WriteLine("{0} {1} {2} {3} {4} {5} {6} {7}",
                    SimParams.Buoy ? 1 : 0,
                    SimParams.Con ? 1 : 0,
                    SimParams.Sc1.active,
                    simParams.Sc2.active,
                    simParams.Sc3.active,
                    simParams.Sc4.active,
                    simParams.Sc5.active,
                    SimParams.Aob ? 1 : 0);

                sw.WriteLine("!AirflowCriterion MaxIterAirflow LaminarAirflow TurbulenceModel");
                // Tm fills the turbulence field and is followed by a fixed 0, which LoadProject
                // reads and discards.
                sw.WriteLine("{0} {1} {2} {3}",
                    SimParams.Maxr.ToIG6String(),
                    SimParams.Maxi,
                    (int)(SimParams.Tm),
                    0) ;
                // The flag is 1, followed by the name, or 0 when the zone name is null or empty;
                // LoadProject reads the name only when the flag is set.
                int exisits;
                if (CfdZoneName == null || CfdZoneName.Length == 0)
                    exisits = 0;
                else
                    exisits = 1;
                sw.WriteLine("{0} {1} !NameExists CFDzonename", exisits, CfdZoneName);

                sw.WriteLine("!ProjectTitle");
                // The title takes a whole line, so it may contain spaces.
                sw.WriteLine(simParams.Prjtitle);
                sw.WriteLine("-999");

                sw.WriteLine("!Region: Red Blue Green Alpha");
                // The region colour is written in R G B A order; the heading's wording differs,
                // but LoadProject reads this same order.
                sw.WriteLine("{0} {1} {2} {3}",
                    RegionMesh.GetColor().R,
                    RegionMesh.GetColor().G,
                    RegionMesh.GetColor().B,
                    RegionMesh.GetColor().A);
                // Each region line holds start, end, expansion, Autof and Nvol. Manual sizes
                // follow only when Autof is not 1; with Autof 1, LoadProject rebuilds the sizes
                // with AutoSize.
                sw.WriteLine("{0} ! Number of X Regions", regionMesh.Nregx);
                sw.WriteLine("! start end exp autof nvol");
                foreach (Region rg in regionMesh.Regx)
                {
                    sw.WriteLine("{0} {1} {2} {3} {4}",
                        rg.Start.ToIG6String(),
                        rg.End.ToIG6String(),
                        rg.Exp.ToIG6String(),
                        rg.Autof,
                        rg.Nvol);
                    if (rg.Autof != 1)
                    {
                        for (int i = 0; i < rg.Nvol; i++)
                        {
                            sw.WriteLine(rg.Vol[i].ToIG6String());
                        }
                    }
                }
                sw.WriteLine("-999");

                sw.WriteLine("{0} ! Number of Y Regions", regionMesh.Nregy);
                sw.WriteLine("! start end exp autof nvol");
                foreach (Region rg in regionMesh.Regy)
                {
                    sw.WriteLine("{0} {1} {2} {3} {4}",
                        rg.Start.ToIG6String(),
                        rg.End.ToIG6String(),
                        rg.Exp.ToIG6String(),
                        rg.Autof,
                        rg.Nvol);
                    if (rg.Autof != 1)
                    {
                        for (int i = 0; i < rg.Nvol; i++)
                        {
                            sw.WriteLine(rg.Vol[i].ToIG6String() + " ");
                        }
                    }
                }
                sw.WriteLine("-999");

                sw.WriteLine("{0} ! Number of Z Regions", regionMesh.Nregz);
                sw.WriteLine("! start end exp autof nvol");
                foreach (Region rg in regionMesh.Regz)
                {
                    sw.WriteLine("{0} {1} {2} {3} {4}",
                        rg.Start.ToIG6String(),
                        rg.End.ToIG6String(),
                        rg.Exp.ToIG6String(),
                        rg.Autof,
                        rg.Nvol);
                    if (rg.Autof != 1)
                    {
                        for (int i = 0; i < rg.Nvol; i++)
                        {
                            sw.WriteLine(rg.Vol[i].ToIG6String() + " ");
                        }
                    }
                }
                sw.WriteLine("-999");

                // Each inlet takes five lines: flags and colour; definition types with pressure
                // and temperature; species and airflow coefficients; coordinates with IsDeletable;
                // and velocities with name and mass. The count includes inactive inlets.
                sw.WriteLine("{0} !Inlets", Inlets.Count);
                foreach (Inlet inlet in Inlets)
                {
                    sw.WriteLine("!Active Red Green Blue Alpha DisplayMode BCType InletType");
                    sw.WriteLine("{0} {1} {2} {3} {4} {5} {6} {7}",
                        Convert.ToInt32(inlet.Active),
                        inlet.GetColor().R,
                        inlet.GetColor().G,
                        inlet.GetColor().B,
                        inlet.GetColor().A,
                        Convert.ToInt32(inlet.VisualMode),
                        inlet.ibtype,
                        inlet.imtype);
                    sw.WriteLine("!defx defy defz Pressure Temperature");
                    sw.WriteLine("{0} {1} {2} {3} {4}",
                        inlet.int_defx,
                        inlet.int_defy,
                        inlet.int_defz,
                        inlet.ip.ToIG6String(),
                        inlet.it.ToIG6String());
                    sw.WriteLine("!C1 C2 C3 C4 C5 AirflowCoefficient AirflowExponent");
                    sw.WriteLine("{0} {1} {2} {3} {4} {5} {6}",
                        inlet.ic1.ToIG6String(),
                        inlet.ic2.ToIG6String(),
                        inlet.ic3.ToIG6String(),
                        inlet.ic4.ToIG6String(),
                        inlet.ic5.ToIG6String(),
                        inlet.icoe.ToIG6String(),
                        inlet.iexp.ToIG6String());
                    sw.WriteLine("!X1 X2 Y1 Y2 Z1 Z2 IsDeletable");
                    // Coordinates are written through the ResultX1 to ResultZ2 accessors with the
                    // mesh extents. For a D_VD axis, LoadProject subtracts the first value from
                    // the second.
                    sw.WriteLine("{0} {1} {2} {3} {4} {5} {6}",
                        inlet.ResultX1(regionMesh.Nextx, regionMesh.Xextx).ToIG6String(),
                        inlet.ResultX2(regionMesh.Nextx, regionMesh.Xextx).ToIG6String(),
                        inlet.ResultY1(regionMesh.Nexty, regionMesh.Xexty).ToIG6String(),
                        inlet.ResultY2(regionMesh.Nexty, regionMesh.Xexty).ToIG6String(),
                        inlet.ResultZ1(regionMesh.Nextz, regionMesh.Xextz).ToIG6String(),
                        inlet.ResultZ2(regionMesh.Nextz, regionMesh.Xextz).ToIG6String(),
                        Convert.ToInt32(inlet.IsDeletable));
                    sw.WriteLine("!AirflowU AirflowV AirflowW Name Mass");
                    // The name is a single field between numeric values on this line.
                    sw.WriteLine("{0} {1} {2} {3} {4}",
                        inlet.iu.ToIG6String(),
                        inlet.iv.ToIG6String(),
                        inlet.iw.ToIG6String(),
                        inlet.name,
                        inlet.im.ToIG6String());
                }
                sw.WriteLine("-999");

                sw.WriteLine("{0} !Outlets", Outlets.Count);
                foreach (Outlet outlet in Outlets)
                {
                    sw.WriteLine("!Active Red Green Blue Alpha DisplayMode BCType OutletType");
                    sw.WriteLine("{0} {1} {2} {3} {4} {5} {6} {7}",
                        Convert.ToInt32(outlet.Active),
                        outlet.GetColor().R,
                        outlet.GetColor().G,
                        outlet.GetColor().B,
                        outlet.GetColor().A,
                        Convert.ToInt32(outlet.VisualMode),
                        outlet.obtype,
                        outlet.omtype);
                    sw.WriteLine("!defx defy defz Pressure Temperature");
                    sw.WriteLine("{0} {1} {2} {3} {4}",
                        outlet.int_defx,
                        outlet.int_defy,
                        outlet.int_defz,
                        outlet.op.ToIG6String(),
                        outlet.ot.ToIG6String());
                    sw.WriteLine("!C1 C2 C3 C4 C5 AirflowCoefficient AirflowExponent");
                    sw.WriteLine("{0} {1} {2} {3} {4} {5} {6}",
                        outlet.oc1.ToIG6String(),
                        outlet.oc2.ToIG6String(),
                        outlet.oc3.ToIG6String(),
                        outlet.oc4.ToIG6String(),
                        outlet.oc5.ToIG6String(),
                        outlet.ocoe.ToIG6String(),
                        outlet.oexp.ToIG6String());
                    sw.WriteLine("!X1 X2 Y1 Y2 Z1 Z2 IsDeletable");
                    sw.WriteLine("{0} {1} {2} {3} {4} {5} {6}",
                        outlet.ResultX1(regionMesh.Nextx, regionMesh.Xextx).ToIG6String(),
                        outlet.ResultX2(regionMesh.Nextx, regionMesh.Xextx).ToIG6String(),
                        outlet.ResultY1(regionMesh.Nexty, regionMesh.Xexty).ToIG6String(),
                        outlet.ResultY2(regionMesh.Nexty, regionMesh.Xexty).ToIG6String(),
                        outlet.ResultZ1(regionMesh.Nextz, regionMesh.Xextz).ToIG6String(),
                        outlet.ResultZ2(regionMesh.Nextz, regionMesh.Xextz).ToIG6String(),
                        Convert.ToInt32(outlet.IsDeletable));
                    // Outlets store velocity, name and mass here; their coefficients sit on the
                    // species line, as for inlets.
                    sw.WriteLine("!Velocity Name Mass");
                    sw.WriteLine("{0} {1} {2}",
                        outlet.ou.ToIG6String(),
                        outlet.name,
                        outlet.om.ToIG6String());
                }
                sw.WriteLine("-999");

                sw.WriteLine("{0} !Blockages", Blockages.Count);
                foreach (Blockage block in Blockages)
                {
                    sw.WriteLine("!Active Red Green Blue Alpha DisplayMode BlockType");
                    // The blockage type is saved one-based, matching SaveCFD0.
                    sw.WriteLine("{0} {1} {2} {3} {4} {5} {6}",
                        Convert.ToInt32(block.Active),
                        block.GetColor().R,
                        block.GetColor().G,
                        block.GetColor().B,
                        block.GetColor().A,
                        Convert.ToInt32(block.VisualMode),
                        block.bktype + 1);
                    sw.WriteLine("!defx defy defz name Flux");
                    sw.WriteLine("{0} {1} {2} {3} {4}",
                        block.int_defx,
                        block.int_defy,
                        block.int_defz,
                        block.name,
                        block.tt.ToIG6String());
                    sw.WriteLine("!C1 C2 C3 C4 C5");
                    sw.WriteLine("{0} {1} {2} {3} {4}",
                        block.bc1.ToIG6String(),
                        block.bc2.ToIG6String(),
                        block.bc3.ToIG6String(),
                        block.bc4.ToIG6String(),
                        block.bc5.ToIG6String());
                    sw.WriteLine("!X1 X2 Y1 y2 Z1 Z2 IsDeletable");
                    sw.WriteLine("{0} {1} {2} {3} {4} {5} {6}",
                        block.ResultX1(regionMesh.Nextx, regionMesh.Xextx).ToIG6String(),
                        block.ResultX2(regionMesh.Nextx, regionMesh.Xextx).ToIG6String(),
                        block.ResultY1(regionMesh.Nexty, regionMesh.Xexty).ToIG6String(),
                        block.ResultY2(regionMesh.Nexty, regionMesh.Xexty).ToIG6String(),
                        block.ResultZ1(regionMesh.Nextz, regionMesh.Xextz).ToIG6String(),
                        block.ResultZ2(regionMesh.Nextz, regionMesh.Xextz).ToIG6String(),
                        Convert.ToInt32(block.IsDeletable));
                }
                sw.WriteLine("-999");

                sw.WriteLine("{0} !Walls", Walls.Count);
                foreach (Wall wall in Walls)
                {
                    sw.WriteLine("!Active Red Green Blue Alpha DisplayMode");
                    // Walls carry no BC type; int_thermal sits on the next line with the
                    // definition types.
                    sw.WriteLine("{0} {1} {2} {3} {4} {5}",
                        Convert.ToInt32(wall.Active),
                        wall.GetColor().R,
                        wall.GetColor().G,
                        wall.GetColor().B,
                        wall.GetColor().A,
                        Convert.ToInt32(wall.VisualMode));
                    sw.WriteLine("!defx defy defz Thermal name Flux/Temp");
                    sw.WriteLine("{0} {1} {2} {3} {4} {5}",
                        wall.int_defx,
                        wall.int_defy,
                        wall.int_defz,
                        wall.int_thermal,
                        wall.name,
                        wall.tt.ToIG6String());
                    sw.WriteLine("!X1 X2 Y1 Y2 Z1 Z2 IsDeletable");
                    sw.WriteLine("{0} {1} {2} {3} {4} {5} {6}",
                        wall.ResultX1(regionMesh.Nextx, regionMesh.Xextx).ToIG6String(),
                        wall.ResultX2(regionMesh.Nextx, regionMesh.Xextx).ToIG6String(),
                        wall.ResultY1(regionMesh.Nexty, regionMesh.Xexty).ToIG6String(),
                        wall.ResultY2(regionMesh.Nexty, regionMesh.Xexty).ToIG6String(),
                        wall.ResultZ1(regionMesh.Nextz, regionMesh.Xextz).ToIG6String(),
                        wall.ResultZ2(regionMesh.Nextz, regionMesh.Xextz).ToIG6String(),
                        Convert.ToInt32(wall.IsDeletable));
                }
                sw.WriteLine("-999");

                sw.WriteLine("!Simulation Control Parameters");
                sw.WriteLine("!Convection Differential Schemes for U,V,W,T,C");
                // Scheme codes for U, V, W, temperature and species 1.
                sw.WriteLine("{0} {1} {2} {3} {4}",
                    SimParams.Airflow.X.Conv,
                    SimParams.Airflow.Y.Conv,
                    SimParams.Airflow.Z.Conv,
                    simParams.St.Conv,
                    simParams.Sc1.Conv);
                sw.WriteLine("!InitTemp RefTemp BuoyancyModel");
                // The buoyancy model field is fixed at 1, and LoadProject discards it.
                sw.WriteLine("{0} {1} {2}",
                    simParams.St.Initial.ToIG6String(),
                    simParams.Trefmax.ToIG6String(),
                    1); //This was Buoy, but you still have energy calc check box.
                sw.WriteLine("!Umin Umax Vmin Vmax Wmin Wmax Tmin Tmax");
                sw.WriteLine("{0} {1} {2} {3} {4} {5} {6} {7}",
                    SimParams.Airflow.X.Minimum.ToIG6String(),
                    SimParams.Airflow.X.Maximum.ToIG6String(),
                    SimParams.Airflow.Y.Minimum.ToIG6String(),
                    SimParams.Airflow.Y.Maximum.ToIG6String(),
                    SimParams.Airflow.Z.Minimum.ToIG6String(),
                    SimParams.Airflow.Z.Maximum.ToIG6String(),
                    simParams.St.Minimum.ToIG6String(),
                    simParams.St.Maximum.ToIG6String());
                sw.WriteLine("!Linear Relaxations:  U V W Pres Temp K E Contams");
                // The two 1.0 values land in Sek.Urf and Sed.Urf on load, so those relaxations
                // always reload as 1.0.
                sw.WriteLine("{0} {1} {2} {3} {4} 1.0 1.0 {5}",
                    SimParams.Airflow.X.Urf.ToIG6String(),
                    SimParams.Airflow.Y.Urf.ToIG6String(),
                    SimParams.Airflow.Z.Urf.ToIG6String(),
                    simParams.Sp.Urfp.ToIG6String(),
                    simParams.St.Urf.ToIG6String(),
                    simParams.Sc1.Urf.ToIG6String());
                sw.WriteLine("!False Time Steps: U V W Temp K E Contams");
                // Likewise, the two 1.0e30 values reload into Sek.Fts and Sed.Fts.
                sw.WriteLine("{0} {1} {2} {3} 1.0e30 1.0e30 {4}",
                    SimParams.Airflow.X.Fts.ToIG6String(),
                    SimParams.Airflow.Y.Fts.ToIG6String(),
                    SimParams.Airflow.Z.Fts.ToIG6String(),
                    simParams.St.Fts.ToIG6String(),
                    simParams.Sc1.Fts.ToIG6String());
                // Written as 0 or 1 on its own line. The change line below is written even when
                // the flag is off, so LoadProject always finds it.
                sw.WriteLine("{0} !Step Change for false Time Steps", Convert.ToInt32(simParams.Modifyout));
                sw.WriteLine("!FT Change After Iteration,false Time Steps: U V W Temp K E Contams");
                // The two 1.0e30 values reload into Sek.Ii and Sed.Ii.
                sw.WriteLine("{0} {1} {2} {3} {4} 1.0e30 1.0e30 {5}",
                    simParams.Ftch,
                    SimParams.Airflow.X.Ii.ToIG6String(),
                    SimParams.Airflow.Y.Ii.ToIG6String(),
                    SimParams.Airflow.Z.Ii.ToIG6String(),
                    simParams.St.Ii.ToIG6String(),
                    simParams.Sc1.Ii.ToIG6String());
                sw.WriteLine("{0} !Printing Step for Residuals During Simulation",
                    simParams.Pf);
                sw.WriteLine("{0} !Use Mesh Middle for Monitor Point",
                    Convert.ToInt32(simParams.Usemidmon));
                sw.WriteLine("!Monitoring Point During Simulation: I J K");
                sw.WriteLine("{0} {1} {2}",
                    simParams.Imon,
                    simParams.Jmon,
                    simParams.Kmon);
                sw.WriteLine("{0} !Use Mesh Middle for Reference Point",
                    Convert.ToInt32(simParams.Usemidpref));
                sw.WriteLine("!Reference Point: I J K");
                sw.WriteLine("{0} {1} {2}",
                    simParams.Ipref,
                    simParams.Jpref,
                    simParams.Kpref);
                sw.WriteLine("!RET File Output Range: Ifirst Ilast Istep Jfirst Jlast Jstep");
                sw.WriteLine("{0} {1} {2} {3} {4} {5}",
                    simParams.Oif,
                    simParams.Oil,
                    simParams.Ois,
                    simParams.Ojf,
                    simParams.Ojl,
                    simParams.Ojs);
                // Each slice list is a count line followed by one-based indices on the next line.
                sw.WriteLine("{0} !OUT File Output Slices X", xSlices.Count);
                for (int i = 0; i < xSlices.Count; i++)
                {
                    sw.Write("{0} ", xSlices[i] + 1);
                }
                sw.WriteLine();
                sw.WriteLine("{0} !OUT File Output Slices Y", ySlices.Count);
                for (int i = 0; i < ySlices.Count; i++)
                {
                    sw.Write("{0} ", ySlices[i] + 1);
                }
                sw.WriteLine();
                sw.WriteLine("{0} !OUT File Output Slices Z", zSlices.Count);
                for (int i = 0; i < zSlices.Count; i++)
                {
                    sw.Write("{0} ", zSlices[i] + 1);
                }
                sw.WriteLine();
                sw.WriteLine("!RestartAirflow CreateWPPC Output Types");
                // Restart flag and two zero placeholders, which are read and discarded on load.
                sw.WriteLine("{0} 0 0", simParams.Restart ? 1 : 0);
                sw.WriteLine("-999");

                sw.WriteLine("!Material Properties for Air");
                sw.WriteLine("{0} !Ambient Pressure", simParams.Amp.ToIG6String());
                sw.WriteLine("{0} !Reference Density", simParams.Density.ToIG6String());
                // Operating density repeats Density and is discarded on load.
                sw.WriteLine("{0} !Operating Density", simParams.Density.ToIG6String());
                sw.WriteLine("{0} !Kinematic Viscosity", simParams.Nu.ToIG6String());
                sw.WriteLine("{0} !Conductivity", simParams.Cp.ToIG6String());
                sw.WriteLine("{0} !Specific Heat at Constant Pressure", simParams.Spec.ToIG6String());
                sw.WriteLine("{0} !Prandtl Number for Air", simParams.Apr.ToIG6String());
                sw.WriteLine("-999");
            }
        }
        /// <summary>
        /// Parses the text written by SaveProject in the same field order, filling the parameters,
        /// mesh regions, boundary collections and slice lists. Returns true on a wrong signature or
        /// version, a missing -999 section end, or any exception, and false when every section was
        /// read. Items are appended without clearing existing regions, boundaries or slices, so
        /// loading into a project that already holds them adds to them.
        /// </summary>
        public bool LoadProject()
        {
            try
            {
                using (StreamReader sr = FileIO.GetInputStream(prjPath))
                {
                    clsBribemexReader wr = new clsBribemexReader(sr, false);
                    // The first two words must be CFD0Editor and 1.0.
                    if (wr.ReadString(clsBribemexReader.ReadTypes.nextword) != "CFD0Editor")
                        return true;
                    if (wr.ReadString(clsBribemexReader.ReadTypes.nextword) != "1.0")
                        return true;
                    // Parameters are read in the order SaveProject writes them; firstwordnextline
                    // marks where each new line of values starts.
                    SimParams.Steady = wr.ReadBoolean(clsBribemexReader.ReadTypes.firstwordnextline);
                    SimParams.Steadyc = wr.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
                    SimParams.Wpp = wr.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
                    SimParams.Refh = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Refh", "Project Definition");
                    SimParams.Refv = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Refv", "Project Definition");
                    SimParams.Reft = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Reft", "Project Definition");
                    SimParams.Refe = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Refe", "Project Definition");
                    SimParams.Loct = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Loct", "Project Definition");
                    SimParams.Loce = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Loce", "Project Definition");
                    SimParams.Fa = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Fa", "Project Definition");
                    SimParams.La = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "La", "Project Definition");
                    SimParams.Astep = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Astep", "Project Definition");
                    SimParams.Unsteady_delta = wr.ReadDouble(clsBribemexReader.ReadTypes.firstwordnextline, "Unsteady_delta", "Project Definition");
                    SimParams.Unsteady_total = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Unsteady_total", "Project Definition");
                    SimParams.Maxcr = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Maxcr", "Project Definition");
                    SimParams.Unsteady_first = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Unsteady_first", "Project Definition");
                    SimParams.Unsteady_output = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Unsteady_output", "Project Definition");
                    SimParams.Buoy = wr.ReadBoolean(clsBribemexReader.ReadTypes.firstwordnextline);
                    SimParams.Con = wr.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
                    SimParams.Sc1.active = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Sc1.active", "Project Definition");
                    SimParams.Sc2.active = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Sc2.active", "Project Definition");
                    SimParams.Sc3.active = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Sc3.active", "Project Definition");
                    SimParams.Sc4.active = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Sc4.active", "Project Definition");
                    SimParams.Sc5.active = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Sc5.active", "Project Definition");
                    SimParams.Aob = wr.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
                    SimParams.Maxr = wr.ReadDouble(clsBribemexReader.ReadTypes.firstwordnextline, "Maxr", "Project Definition");
                    SimParams.Maxi = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Maxi", "Project Definition");
                    // The third field of the line fills Tm; the fourth is read and discarded.
                    SimParams.Tm = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Lam or Turb", "Project Definition");
                    wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Tm", "Project Definition");
                    // The zone name is read only after a true flag; otherwise CfdZoneName stays
                    // unchanged.
                    if(wr.ReadBoolean(clsBribemexReader.ReadTypes.firstwordnextline))
                    {
                        CfdZoneName = wr.ReadString(clsBribemexReader.ReadTypes.nextword);
                    }
                    ///<BEGINNING OF PROBLEM DEFINITON>
                    simParams.Prjtitle = wr.ReadString(clsBribemexReader.ReadTypes.allofnextline);
                    ///<END OF PROBLEM DEFINITION>
                    if (wr.ReadString(clsBribemexReader.ReadTypes.firstwordnextline) != "-999")
                        return true;

                    ///<BEGINNING OF REGION DEFINITION>

                    byte red = (byte)wr.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "Red", "Region");
                    // Green and blue follow red; the fourth value is alpha, which goes first into
                    // Color.FromArgb. The byte casts keep the low eight bits, so 300 becomes 44.
                    // The palette is then reset to this colour.
                    byte green = (byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Red", "Region");
                    byte blue = (byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Red", "Region");
                    Color tm = Color.FromArgb((byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Red", "Region"),
                                               red, green, blue);
                    ColorList.Clear();
                    ColorList.Add(tm);
                    RegionMesh.SetColor(tm);
                    /// Read the X Regions
                    regionMesh.Nregx = wr.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "Nregx", "Geometry");
                    // Nregx is set from the file while regions are appended to Regx, so Regx must
                    // start empty for the two to agree.
                    for (int i = 0; i < regionMesh.Nregx; i++)
                    {
                        Region tp = new Region();
                        tp.Start = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Start", "Region X Geometry");
                        tp.End = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "End", "Region X Geometry");
                        tp.Exp = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Exp", "Region X Geometry");
                        tp.Autof = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Autof", "Region X Geometry");
                        tp.Nvol = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Nvol", "Region X Geometry");
                        // Vol is sized to Nvol. Manual sizes are read one by one; otherwise
                        // AutoSize fills them.
                        tp.Vol = new double[tp.Nvol];
                        if (tp.Autof != 1)
                        {
                            for (int j = 0; j < tp.Nvol; j++)
                            {
                                tp.Vol[j] = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Control Volume", "Region X Geometry");
                            }
                        }
                        else
                        {
                            tp.AutoSize();
                        }
                        regionMesh.Regx.Add(tp);
                    }
                    if (wr.ReadString(clsBribemexReader.ReadTypes.firstwordnextline) != "-999")
                        return true;
                    /// Read the Y regions
                    regionMesh.Nregy = wr.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "Nregy", "Geometry");
                    // Y and Z regions use the same layout as X.
                    for (int i = 0; i < regionMesh.Nregy; i++)
                    {
                        Region tp = new Region();
                        tp.Start = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Start", "Region Y Geometry");
                        tp.End = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "End", "Region Y Geometry");
                        tp.Exp = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Exp", "Region Y Geometry");
                        tp.Autof = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Autof", "Region Y Geometry");
                        tp.Nvol = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Nvol", "Region Y Geometry");
                        tp.Vol = new double[tp.Nvol];
                        if (tp.Autof != 1)
                        {
                            for (int j = 0; j < tp.Nvol; j++)
                            {
                                tp.Vol[j] = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Control Volume", "Region Y Geometry");
                            }
                        }
                        else
                        {
                            tp.AutoSize();
                        }
                        regionMesh.Regy.Add(tp);
                    }
                    if (wr.ReadString(clsBribemexReader.ReadTypes.firstwordnextline) != "-999")
                        return true;
                    /// Read the Z regions
                    regionMesh.Nregz = wr.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "Nregz", "Geometry");
                    for (int i = 0; i < regionMesh.Nregz; i++)
                    {
                        Region tp = new Region();
                        tp.Start = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Start", "Region Z Geometry");
                        tp.End = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "End", "Region Z Geometry");
                        tp.Exp = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Exp", "Region Z Geometry");
                        tp.Autof = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Autof", "Region Z Geometry");
                        tp.Nvol = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Nvol", "Region Z Geometry");
                        tp.Vol = new double[tp.Nvol];
                        if (tp.Autof != 1)
                        {
                            for (int j = 0; j < tp.Nvol; j++)
                            {
                                tp.Vol[j] = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Control Volume", "Region Z Geometry");
                            }
                        }
                        else
                        {
                            tp.AutoSize();
                        }
                        regionMesh.Regz.Add(tp);
                    }
                    if (wr.ReadString(clsBribemexReader.ReadTypes.firstwordnextline) != "-999")
                        return true;
                    // Runs once, after the regions of all three axes are in place and before any
                    // boundary is read.
                    this.regionMesh.fromRegions();
                    ///<END OF REGION DEFINITION>
                    ///<BEGINNING OF BOUNDARIES>
                    ///INLETS
                    int icount = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "icount", "Inlets");
                    // Each inlet is read in SaveProject's five-line layout and added to Inlets.
                    for (int i = 0; i < icount; i++)
                    {
                        Inlet tp = new Inlet();
                        tp.Active = wr.ReadBoolean(clsBribemexReader.ReadTypes.firstwordnextline);
                        red = (byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Red number", "Inlets");
                        green = (byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Green number", "Inlets");
                        blue = (byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Blue number", "Inlets");
                        tm = Color.FromArgb((byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Alpha number", "Inlets"),
                                                   red, green, blue);
                        // A colour is added to the palette only the first time it appears.
                        if (!ColorList.Contains(tm))
                        {
                            ColorList.Add(tm);
                        }
                        tp.SetColor(tm);
                        tp.VisualMode = (Cube3D.VisualModes)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Display mode", "Inlets");
                        tp.ibtype = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "BCType", "Inlets");
                        tp.imtype = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "InletYpe", "Inlets");
                        tp.int_defx = wr.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "int_defx", "Inlets");
                        tp.int_defy = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "int_defy", "Inlets");
                        tp.int_defz = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "int_defz", "Inlets");
                        tp.ip = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "ip", "Inlets");
                        tp.it = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "it", "Inlets");
                        tp.ic1 = wr.ReadDouble(clsBribemexReader.ReadTypes.firstwordnextline, "Contam1", "Inlets");
                        tp.ic2 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Contam2", "Inlets");
                        tp.ic3 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Contam3", "Inlets");
                        tp.ic4 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Contam4", "Inlets");
                        tp.ic5 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Contam5", "Inlets");
                        tp.icoe = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "icoe", "Inlets");
                        tp.iexp = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "iexp", "Inlets");
                        tp.X1 = wr.ReadDouble(clsBribemexReader.ReadTypes.firstwordnextline, "x1", "Inlets");
                        // For an axis defined as D_VD, the second coordinate is stored as a
                        // length, end minus start, matching GetSingleCoord; for example 2 and 5
                        // become X1 2 and X2 3. This depends on the definition types read just
                        // above.
                        tp.X2 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "x2", "Inlets") - (tp.enum_defx == Boundary.BDEFTYPE.D_VD ? tp.X1 : 0);
                        tp.Y1 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "y1", "Inlets");
                        tp.Y2 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "y2", "Inlets") - (tp.enum_defy == Boundary.BDEFTYPE.D_VD ? tp.Y1 : 0);
                        tp.Z1 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "z1", "Inlets");
                        tp.Z2 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "z2", "Inlets") - (tp.enum_defz == Boundary.BDEFTYPE.D_VD ? tp.Z1 : 0);
                        tp.IsDeletable = wr.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
                        tp.iu = wr.ReadDouble(clsBribemexReader.ReadTypes.firstwordnextline, "iu", "Inlets");
                        tp.iv = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "iv", "Inlets");
                        tp.iw = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "iw", "Inlets");
                        tp.name = wr.ReadString(clsBribemexReader.ReadTypes.nextword);
                        tp.im = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "im", "Inlets");
                        Inlets.Add(tp);
                    }
                    if (wr.ReadString(clsBribemexReader.ReadTypes.firstwordnextline) != "-999")
                        return true;
                    /// OUTLETS
                    int ocount = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "ocount", "Outlets");
                    // Outlets use the outlet layout, with velocity, name and mass on the last
                    // line.
                    for (int i = 0; i < ocount; i++)
                    {
                        Outlet tp = new Outlet();
                        tp.Active = wr.ReadBoolean(clsBribemexReader.ReadTypes.firstwordnextline);
                        red = (byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Red number", "Outlets");
                        green = (byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Green number", "Outlets");
                        blue = (byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Blue number", "Outlets");
                        tm = Color.FromArgb((byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Alpha number", "Outlets"),
                                                   red, green, blue);
                        if (!ColorList.Contains(tm))
                        {
                            ColorList.Add(tm);
                        }
                        tp.SetColor(tm);
                        tp.VisualMode = (Cube3D.VisualModes)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Display mode", "Outlets");
                        tp.obtype = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "BCType", "Outlets");
                        tp.omtype = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "InletYpe", "Outlets");
                        tp.int_defx = wr.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "int_defx", "Outlets");
                        tp.int_defy = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "int_defy", "Outlets");
                        tp.int_defz = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "int_defz", "Outlets");
                        tp.op = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "op", "Outlets");
                        tp.ot = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "ot", "Outlets");
                        tp.oc1 = wr.ReadDouble(clsBribemexReader.ReadTypes.firstwordnextline, "Contam1", "Outlets");
                        tp.oc2 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Contam2", "Outlets");
                        tp.oc3 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Contam3", "Outlets");
                        tp.oc4 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Contam4", "Outlets");
                        tp.oc5 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Contam5", "Outlets");
                        tp.ocoe = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "ocoe", "Outlets");
                        tp.oexp = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "oexp", "Outlets");
                        tp.X1 = wr.ReadDouble(clsBribemexReader.ReadTypes.firstwordnextline, "x1", "Outlets");
                        tp.X2 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "x2", "Outlets") - (tp.enum_defx == Boundary.BDEFTYPE.D_VD ? tp.X1 : 0);
                        tp.Y1 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "y1", "Outlets");
                        tp.Y2 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "y2", "Outlets") - (tp.enum_defy == Boundary.BDEFTYPE.D_VD ? tp.Y1 : 0);
                        tp.Z1 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "z1", "Outlets");
                        tp.Z2 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "z2", "Outlets") - (tp.enum_defz == Boundary.BDEFTYPE.D_VD ? tp.Z1 : 0);
                        tp.IsDeletable = wr.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
                        tp.ou = wr.ReadDouble(clsBribemexReader.ReadTypes.firstwordnextline, "ou", "Outlets");
                        tp.name = wr.ReadString(clsBribemexReader.ReadTypes.nextword);
                        tp.om = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "om", "Outlets");
                        Outlets.Add(tp);
                    }
                    if (wr.ReadString(clsBribemexReader.ReadTypes.firstwordnextline) != "-999")
                        return true;
                    /// BLOCKAGES
                    int bcount = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "bcount", "Blockages");
                    for (int i = 0; i < bcount; i++)
                    {
                        Blockage tp = new Blockage();
                        tp.Active = wr.ReadBoolean(clsBribemexReader.ReadTypes.firstwordnextline);
                        red = (byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Red number", "Blockages");
                        green = (byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Green number", "Blockages");
                        blue = (byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Blue number", "Blockages");
                        tm = Color.FromArgb((byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Alpha number", "Blockages"),
                                                   red, green, blue);
                        if (!ColorList.Contains(tm))
                        {
                            ColorList.Add(tm);
                        }
                        tp.SetColor(tm);
                        tp.VisualMode = (Cube3D.VisualModes)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Display mode", "Blockages");
                        // The blockage type is saved one-based and stored zero-based.
                        tp.bktype = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "InletYpe", "Blockages") - 1;
                        tp.int_defx = wr.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "int_defx", "Blockages");
                        tp.int_defy = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "int_defy", "Blockages");
                        tp.int_defz = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "int_defz", "Blockages");
                        tp.name = wr.ReadString(clsBribemexReader.ReadTypes.nextword);
                        tp.tt = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "tt", "Blockages");
                        tp.bc1 = wr.ReadDouble(clsBribemexReader.ReadTypes.firstwordnextline, "Contam1", "Blockages");
                        tp.bc2 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Contam2", "Blockages");
                        tp.bc3 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Contam3", "Blockages");
                        tp.bc4 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Contam4", "Blockages");
                        tp.bc5 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Contam5", "Blockages");
                        tp.X1 = wr.ReadDouble(clsBribemexReader.ReadTypes.firstwordnextline, "x1", "Blockages");
                        tp.X2 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "x2", "Blockages") - (tp.enum_defx == Boundary.BDEFTYPE.D_VD ? tp.X1 : 0);
                        tp.Y1 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "y1", "Blockages");
                        tp.Y2 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "y2", "Blockages") - (tp.enum_defy == Boundary.BDEFTYPE.D_VD ? tp.Y1 : 0);
                        tp.Z1 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "z1", "Blockages");
                        tp.Z2 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "z2", "Blockages") - (tp.enum_defz == Boundary.BDEFTYPE.D_VD ? tp.Z1 : 0);
                        tp.IsDeletable = wr.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
                        Blockages.Add(tp);
                    }
                    if (wr.ReadString(clsBribemexReader.ReadTypes.firstwordnextline) != "-999")
                        return true;
                    /// WALLS
                    int wcount = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "wcount", "Walls");
                    // Walls read their definition types, thermal mode, name and value, then their
                    // coordinates.
                    for (int i = 0; i < wcount; i++)
                    {
                        Wall tp = new Wall();
                        tp.Active = wr.ReadBoolean(clsBribemexReader.ReadTypes.firstwordnextline);
                        red = (byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Red number", "Walls");
                        green = (byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Green number", "Walls");
                        blue = (byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Blue number", "Walls");
                        tm = Color.FromArgb((byte)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Alpha number", "Walls"),
                                                   red, green, blue);
                        if (!ColorList.Contains(tm))
                        {
                            ColorList.Add(tm);
                        }
                        tp.SetColor(tm);
                        tp.VisualMode = (Cube3D.VisualModes)wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Display mode", "Walls");
                        tp.int_defx = wr.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "int_defx", "Walls");
                        tp.int_defy = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "int_defy", "Walls");
                        tp.int_defz = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "int_defz", "Walls");
                        tp.int_thermal = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "int_thermal", "Walls");
                        tp.name = wr.ReadString(clsBribemexReader.ReadTypes.nextword);
                        tp.tt = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "tt", "Walls");
                        tp.X1 = wr.ReadDouble(clsBribemexReader.ReadTypes.firstwordnextline, "x1", "Walls");
                        tp.X2 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "x2", "Walls") - (tp.enum_defx == Boundary.BDEFTYPE.D_VD ? tp.X1 : 0);
                        tp.Y1 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "y1", "Walls");
                        tp.Y2 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "y2", "Walls") - (tp.enum_defy == Boundary.BDEFTYPE.D_VD ? tp.Y1 : 0);
                        tp.Z1 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "z1", "Walls");
                        tp.Z2 = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "z2", "Walls") - (tp.enum_defz == Boundary.BDEFTYPE.D_VD ? tp.Z1 : 0);
                        tp.IsDeletable = wr.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
                        Walls.Add(tp);
                    }
                    if (wr.ReadString(clsBribemexReader.ReadTypes.firstwordnextline) != "-999")
                        return true;
                    /////<END OF BOUNDARIES>
                    ///<START OF SIMULATION CONTROL>
                    SimParams.Airflow.X.Conv = wr.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "Airflow.X.Conv", "SimControl");
                    SimParams.Airflow.Y.Conv = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Airflow.Y.Conv", "SimControl");
                    SimParams.Airflow.Z.Conv = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Airflow.Z.Conv", "SimControl");
                    simParams.St.Conv = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "St.Conv", "SimControl");
                    simParams.Sc1.Conv = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Sc1.Conv", "SimControl");
                    simParams.St.Initial = wr.ReadDouble(clsBribemexReader.ReadTypes.firstwordnextline, "St.Initial", "SimControl");
                    simParams.Trefmax = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Trefmax", "SimControl");
                    // Discards the fixed buoyancy model field.
                    wr.ReadBoolean(clsBribemexReader.ReadTypes.nextword);
                    simParams.Airflow.X.Minimum = wr.ReadDouble(clsBribemexReader.ReadTypes.firstwordnextline, "Airflow.X.Minimum", "SimControl");
                    simParams.Airflow.X.Maximum = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Airflow.X.Maximum", "SimControl");
                    simParams.Airflow.Y.Minimum = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Airflow.Y.Minimum", "SimControl");
                    simParams.Airflow.Y.Maximum = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Airflow.Y.Maximum", "SimControl");
                    simParams.Airflow.Z.Minimum = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Airflow.Z.Minimum", "SimControl");
                    simParams.Airflow.Z.Maximum = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Airflow.Z.Maximum", "SimControl");
                    simParams.St.Minimum = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "St.Minimum", "SimControl");
                    simParams.St.Maximum = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "st.Maximum", "SimControl");
                    simParams.Airflow.X.Urf = wr.ReadDouble(clsBribemexReader.ReadTypes.firstwordnextline, "Airflow.X.Urf", "SimControl");
                    simParams.Airflow.Y.Urf = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Airflow.Y.Urf", "SimControl");
                    simParams.Airflow.Z.Urf = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Airflow.Z.Urf", "SimControl");
                    simParams.Sp.Urfp = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Sp.Urf", "SimControl");
                    simParams.St.Urf = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "St.Urf", "SimControl");
                    // These two reads take the fixed 1.0 values that SaveProject writes for K and
                    // E.
                    simParams.Sek.Urf = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Sek.Urf", "SimControl");
                    simParams.Sed.Urf = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Sed.Urf", "SimControl");
                    simParams.Sc1.Urf = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Sc1.Urf", "SimControl");
                    simParams.Airflow.X.Fts = wr.ReadDouble(clsBribemexReader.ReadTypes.firstwordnextline, "Airflow.X.Fts", "SimControl");
                    simParams.Airflow.Y.Fts = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Airflow.Y.Fts", "SimControl");
                    simParams.Airflow.Z.Fts = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Airflow.Z.Fts", "SimControl");
                    simParams.St.Fts = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "St.Fts", "SimControl");
                    // The fixed 1.0e30 values again, this time for the K and E false time steps.
                    simParams.Sek.Fts = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Sek.Fts", "SimControl");
                    simParams.Sed.Fts = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Sed.Fts", "SimControl");
                    simParams.Sc1.Fts = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Sc1.Fts", "SimControl");
                    simParams.Modifyout = wr.ReadBoolean(clsBribemexReader.ReadTypes.firstwordnextline);
                    // Ftch starts the line after the Modifyout flag, and the Ii values follow it.
                    simParams.Ftch = wr.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "Ftch", "SimControl");
                    simParams.Airflow.X.Ii = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Airflow.X.Fts", "SimControl");
                    simParams.Airflow.Y.Ii = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Airflow.Y.Fts", "SimControl");
                    simParams.Airflow.Z.Ii = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Airflow.Z.Fts", "SimControl");
                    simParams.St.Ii = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "St.Fts", "SimControl");
                    // The K and E change values come from the fixed 1.0e30 fields.
                    simParams.Sek.Ii = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Sek.Fts", "SimControl");
                    simParams.Sed.Ii = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Sed.Fts", "SimControl");
                    simParams.Sc1.Ii = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Sc1.Fts", "SimControl");
                    simParams.Pf = wr.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "Pf", "SimControl");
                    simParams.Usemidmon = wr.ReadBoolean(clsBribemexReader.ReadTypes.firstwordnextline);
                    simParams.Imon = wr.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "Imon", "SimControl");
                    simParams.Jmon = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Jmon", "SimControl");
                    simParams.Kmon = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Kmon", "SimControl");
                    simParams.Usemidpref = wr.ReadBoolean(clsBribemexReader.ReadTypes.firstwordnextline);
                    simParams.Ipref = wr.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "Ipref", "SimControl");
                    simParams.Jpref = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Jpref", "SimControl");
                    simParams.Kpref = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Kpref", "SimControl");
                    simParams.Oif = wr.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "Oif", "SimControl");
                    simParams.Oil = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Oil", "SimControl");
                    simParams.Ois = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Ois", "SimControl");
                    simParams.Ojf = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Ojf", "SimControl");
                    simParams.Ojl = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Ojl", "SimControl");
                    simParams.Ojs = wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "Ojs", "SimControl");
                    // Slice lists: a count, then that many one-based indices, converted to
                    // zero-based and appended.
                    int count = wr.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "xSlicesCount", "SimControl");
                    for (int i = 0; i < count; i++)
                    {
                        xSlices.Add(wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "x Slice", "SimControl") - 1);
                    }
                    count = wr.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "ySlicesCount", "SimControl");
                    for (int i = 0; i < count; i++)
                    {
                        ySlices.Add(wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "y Slice", "SimControl") - 1);
                    }
                    count = wr.ReadInteger(clsBribemexReader.ReadTypes.firstwordnextline, "zSlicesCount", "SimControl");
                    for (int i = 0; i < count; i++)
                    {
                        zSlices.Add(wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "z Slice", "SimControl") - 1);
                    }
                    simParams.Restart = wr.ReadBoolean(clsBribemexReader.ReadTypes.firstwordnextline);
                    // Two placeholder fields, read and discarded.
                    wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "CreateWPPC", "SimControl");
                    wr.ReadInteger(clsBribemexReader.ReadTypes.nextword, "OutputTypes", "SimControl");
                    if (wr.ReadString(clsBribemexReader.ReadTypes.firstwordnextline) != "-999")
                        return true;
                    ///<END OF SIMULATION CONTROL>

                    ///<START OF MATERIAL ISSUES>
                    simParams.Amp = wr.ReadDouble(clsBribemexReader.ReadTypes.firstwordnextline, "Ambient Pressure", "SimControl");
                    simParams.Density = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Reference Density", "SimControl");
                    // Operating density is read but not kept; Density serves for both lines on the
                    // next save.
                    wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Operating Density", "SimControl");
                    simParams.Nu = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Kinematic Viscosity", "SimControl");
                    simParams.Cp = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Conductivity", "SimControl");
                    simParams.Spec = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Specific Heat", "SimControl");
                    simParams.Apr = wr.ReadDouble(clsBribemexReader.ReadTypes.nextword, "Prandtl Number for Air", "SimControl");
                    if (wr.ReadString(clsBribemexReader.ReadTypes.firstwordnextline) != "-999")
                        return true;


                    ///<END OF MATERIAL STUFF>
                    return false;
                }
            }
            catch(Exception)
            {
                // Any exception ends the load with true; items added before it stay in the
                // collections.
                return true;
            }


        }


    }
}
