/*
 * Rebuilds the 3D result plots from the current simulation results: arrow glyphs for the Airflow
 * field on one mesh slice, and colour-flooded planes for one chosen scalar on another slice.
 * CreatePlots first moves the previous Line3D and Plane3D objects into the recycle lists, then
 * refills VectorPlotLines and FloodPlotPlanes, taking objects from those lists before creating new
 * ones. Positions come from the region mesh cell centres and values from the project's result
 * arrays. Colours are banded from PlotColors between a minimum and a maximum that are either
 * user-set or taken from the data. The method ends by setting DrawingNeeded, except when one of
 * its early returns fires.
 */
using CFD0_Project;
using CFD0_Project.nsMesh;
using CFD0_Project.nsVar;
using OpenGLViewModel;
using OpenGLViewModel._3D;
using OpenTK;
using ShapePrimitives;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace CFD0_Editor
{
    public partial class MainWindowViewModel : OpenGlViewModel
    {
        #region==============================RESULTS VISUALISATION=============================
        //METHODS
        public void CreatePlots()
        {
            //If there are no results available, return
            if (!ResultsAvailable) { return; }

            //Recycle current plots
            RecycledVectorLinesList.AddRange(VectorPlotLines);
            // The old lines were appended to the recycle pool just above, so clearing here does
            // not lose them. The loops below take from the pool before allocating. Lines that are
            // not reused stay in RecycledVectorLinesList for the next call, so the pool only grows
            // to the largest plot built so far.
            VectorPlotLines.Clear();

            // Same recycling step for flood planes. It runs even if ShowFloodPlot is false, so
            // turning the flood plot off empties FloodPlotPlanes on the next call.
            RecycledFloodPlanesList.AddRange(FloodPlotPlanes);
            FloodPlotPlanes.Clear();

            //Create Vector Plots
            if (ShowVectorPlot)
            {
                // Passes when at least one slice array exists, but the switch below indexes only
                // the array for the chosen dimension. The non-short-circuit | evaluates all three
                // null tests, which have no side effects here.
                if (CFD0prj.resultXSlices != null | CFD0prj.resultYSlices != null | CFD0prj.resultZSlices != null)
                {
                    int slice;
                    // Scale from result units to drawing units. Every shaft is the airflow vector
                    // times LengthMult, and arrow head sizes are derived from it too.
                    double LengthMult = 0;

                    //Calculate the mult needed to scale the av vector lengths to 2% of the region diagonal
                    var MESH = CFD0prj.RegionMesh;
                    // Diagonal of the mesh extents (Next* to Xext*), times 2% and the user's
                    // VectorMultiplier. Example: extents (0,0,0) to (30,40,0) give a diagonal of
                    // 50, so dx = 1.0 with multiplier 1. If the multiplier is 0, dx and LengthMult
                    // are 0, every Length below is 0, and the colour ratio becomes NaN, which maps
                    // to PlotUnderColor.
                    double dx = Math.Sqrt((MESH.Xextx - MESH.Nextx) * (MESH.Xextx - MESH.Nextx) + (MESH.Xexty - MESH.Nexty) * (MESH.Xexty - MESH.Nexty) + (MESH.Xextz - MESH.Nextz) * (MESH.Xextz - MESH.Nextz)) * .02 * VectorMultiplier;
                    // Reference magnitude from getAvMag over the three slice arrays. Dividing dx
                    // by it makes a vector of exactly this magnitude draw dx long.
                    double avMag = CFD0prj.SimParams.Airflow.getAvMag(CFD0prj.resultXSlices, CFD0prj.resultYSlices, CFD0prj.resultZSlices);
                    
                    // A zero reference magnitude would make dx / avMag infinite, so LengthMult
                    // falls back to 1 and vectors are drawn in raw result units. Example
                    // otherwise: dx = 1.0 and avMag = 2 give LengthMult = 0.5.
                    if (avMag == 0) { LengthMult = 1; }
                    else { LengthMult = dx / avMag; }

                    //Update the Mins and Max of the plot
                    if (UseVectorUserRange)
                    {
                        // The user range replaces the data range for colouring only. Shaft and
                        // head lengths do not depend on it.
                        VectorPlotMaxValue = VectorMax;
                        VectorPlotMinValue = VectorMin;
                    }
                    else
                    {
                        // Without a user range, the vector colour limits are read from vtt's
                        // datamax/datamin, the same fields the flood plot uses for a scalar.
                        VectorPlotMaxValue = CFD0prj.SimParams.vtt.datamax;
                        VectorPlotMinValue = CFD0prj.SimParams.vtt.datamin;
                    }

                    //Create the simulation result vectors based on the current plot axis, selected slice, calculated LengthMult and the range of values
                    switch (VectorPlotDimension)
                    {
                        // Z-normal slice: vectors are sampled over the i,j plane at the k index
                        // stored in resultZSlices for the selected slice.
                        case Dimension.Z:
                            //create the vectors
                            slice = CFD0prj.resultZSlices[VectorSlice_Value];
                            // VectorSlice_Value indexes the slice list, and slice is the mesh k
                            // index it holds. All airflow reads and the Centz lookup in this case
                            // use that index.
                            for (int i = 0;i != CFD0prj.RegionMesh.Ncvx; i++)
                            {
                                // The skip test keeps index n only when (n - 1) % (CellsToSkip +
                                // 1) is 0. With CellsToSkip = 2 (modulus 3), indices 1, 4 and 7
                                // are drawn, and index 0 is skipped because -1 % 3 is -1 in C#.
                                // With CellsToSkip = 0 (modulus 1), every index including 0 is
                                // drawn.
                                for (int j = 0; j != CFD0prj.RegionMesh.Ncvy; j++)
                                {
                                    //create or recycle a vector, translate it to begin in the cell center
                                    if ((j - 1) % (CellsToSkip +1) == 0 && (i - 1) % (CellsToSkip + 1) == 0)//only draw every n-th row
                                    {
                                        // The shaft starts at the cell centre, which is also the
                                        // point where the airflow components are sampled.
                                        Vector3 InitialPoint = new Vector3((float)CFD0prj.RegionMesh.Centx[i], (float)CFD0prj.RegionMesh.Centy[j], (float)CFD0prj.RegionMesh.Centz[slice]);

                                        //Create the CFD vector at the center
                                        Vector3 CFDv = new Vector3();
                                        // The three components are read from separate X, Y and Z
                                        // result arrays at the same [i, j, slice] cell and
                                        // narrowed to float for OpenTK.
                                        CFDv.X = (float)CFD0prj.SimParams.Airflow.X.ResultData[i, j, slice];
                                        CFDv.Y = (float)CFD0prj.SimParams.Airflow.Y.ResultData[i, j, slice];
                                        CFDv.Z = (float)CFD0prj.SimParams.Airflow.Z.ResultData[i, j, slice];
                                        // Arrow head size, one eighth of the drawn shaft length.
                                        // Example: magnitude 4 with LengthMult 0.5 gives a shaft
                                        // of 2 and a head of 0.25.
                                        var Length = Math.Sqrt(CFDv.X * CFDv.X + CFDv.Y * CFDv.Y + CFDv.Z * CFDv.Z) * LengthMult * 0.125;

                                        //Transform the vector to the end point
                                        float ColorValue = (float)(((Length / LengthMult) / 0.125 - VectorPlotMinValue) / (VectorPlotMaxValue - VectorPlotMinValue));
                                        // Dividing by LengthMult and by 0.125 undoes the head
                                        // scaling, so ColorValue is (magnitude - min) / (max -
                                        // min). Example: magnitude 3, min 1, max 5 gives 0.5.
                                        System.Windows.Media.Color VectorColor;
                                        // Values in [0, 1) map to PlotColors[0..9] through (int)(v
                                        // * 10), so 0.5 gives index 5 and 0.999 gives index 9, and
                                        // PlotColors needs ten entries. If max equals min, the
                                        // ratio is +Infinity (over), -Infinity (under) or NaN
                                        // (under).
                                        if (ColorValue >= 1) { VectorColor = PlotOverColor; }//Overflow
                                        else if (ColorValue < 0 || float.IsNaN(ColorValue)) { VectorColor = PlotUnderColor; }//Underflow or NaN
                                        else { VectorColor = PlotColors[(int)(ColorValue * 10)]; }//Ok: In range
                                        // The shaft tip is the cell centre plus the airflow vector
                                        // scaled by LengthMult. The arrow head lines below end at
                                        // the same tip, recomputed in double precision.
                                        Vector3 FinalPoint = new Vector3();
                                        var displacement = new Vector3(CFDv);
                                        displacement = Vector3.Multiply(displacement, (float)LengthMult);
                                        // Vector3 + does component-wise addition. The float cast
                                        // of LengthMult limits precision to float.
                                        FinalPoint = InitialPoint + displacement;

                                        //Create or recycle a line3D
                                        Line3D l;
                                        // Pool reuse takes item 0. A line from a previous call
                                        // keeps the draw function it was given when first created.
                                        if (RecycledVectorLinesList.Count > 0)
                                        {
                                            //Recycle a line
                                            l = (Line3D)RecycledVectorLinesList[0];
                                            // Remove by reference scans from the start, so it
                                            // removes the element just read at index 0. The cast
                                            // holds because this method only ever adds Line3D
                                            // objects to VectorPlotLines, the pool's source.
                                            RecycledVectorLinesList.Remove(l);
                                        }
                                        else
                                        {
                                            //Create a new line
                                            l = new Line3D();
                                            // Only newly created lines need a draw function.
                                            // Recycled ones were given one the first time they
                                            // were made.
                                            l.SetDrawFunction(Line3DDrawFunction.Draw);
                                        }

                                        //Assign the properties of the new line or recycled line
                                        l.SetPoints(InitialPoint, FinalPoint);
                                        // The shaft and its three head lines share one colour, so
                                        // a whole arrow reads as one band.
                                        l.SetColor(VectorColor);
                                        // Each drawn cell adds four lines in order: shaft, then
                                        // three head lines. VectorPlotLines.Count is four times
                                        // the number of drawn cells.
                                        VectorPlotLines.Add(l);

                                        //Draw the arrow head
                                        double xU = Math.Atan2(CFDv.X, CFDv.Z);
                                        // xU = atan2(X, Z) is the heading about the Y axis.
                                        // Because X·sin(xU) + Z·cos(xU) equals sqrt(X² + Z²), xL
                                        // is the elevation of the vector above the XZ plane. A
                                        // zero vector gives atan2(0,0) = 0 for both, and with
                                        // Length 0 every head line collapses to the cell centre.
                                        double xL = Math.Atan2(CFDv.Y, CFDv.X * Math.Sin(xU) + CFDv.Z * Math.Cos(xU));

                                        // First head offset, on a circle of radius Length in the
                                        // local XY plane at 30° (cos 30° ≈ 0.866, sin 30° = 0.5).
                                        // The other two offsets are at 150° and 270°, so the three
                                        // are 120° apart.
                                        double x2 = 0.8660254 * Length;
                                        double y2 = 0.5 * Length;
                                        double z2 = 0;

                                        // Rotates the offset about the X axis by -xL to tilt it to
                                        // the vector's elevation. x is unchanged by this rotation.
                                        double x2Rot = x2;
                                        double y2Rot = y2 * Math.Cos(-xL) - z2 * Math.Sin(-xL);
                                        double z2Rot = y2 * Math.Sin(-xL) + z2 * Math.Cos(-xL);

                                        // Second step, a rotation about the Y axis by xU: x' =
                                        // x·cos(xU) + z·sin(xU) and z' = -x·sin(xU) + z·cos(xU).
                                        // Example: for a vector along +X (xU = π/2, xL = 0), the
                                        // offset (0.866L, 0.5L, 0) becomes (0, 0.5L, -0.866L),
                                        // perpendicular to the shaft.
                                        x2Rot = x2Rot * Math.Cos(xU) - z2Rot * Math.Sin(-xU);
                                        // Uses x2 rather than x2Rot because x2Rot was overwritten
                                        // on the previous line. x2 still holds the x value before
                                        // this rotation, since the X-axis step leaves x unchanged.
                                        z2Rot = x2 * Math.Sin(-xU) + z2Rot * Math.Cos(-xU);

                                        //Create and add a new line
                                        Line3D l2;
                                        // Same pool-or-create pattern as the shaft, run separately
                                        // for each of the three head lines so each takes its own
                                        // object.
                                        if (RecycledVectorLinesList.Count > 0)
                                        {
                                            //Recycle a line
                                            l2 = (Line3D)RecycledVectorLinesList[0];
                                            RecycledVectorLinesList.Remove(l2);
                                        }
                                        else
                                        {
                                            //Create a new line
                                            l2 = new Line3D();
                                            l2.SetDrawFunction(Line3DDrawFunction.Draw);
                                        }
                                        // Each head line starts at the point three quarters along
                                        // the shaft, pushed out by the rotated offset. The base
                                        // circle's radius equals Length, one eighth of the shaft,
                                        // and its centre is a quarter of the shaft (twice Length)
                                        // from the tip, giving a half-angle of atan(0.5) ≈ 26.6°.
                                        l2.x1 = CFD0prj.RegionMesh.Centx[i] + CFDv.X * LengthMult * .75 + x2Rot;
                                        l2.y1 = CFD0prj.RegionMesh.Centy[j] + CFDv.Y * LengthMult * .75 + y2Rot;
                                        l2.z1 = CFD0prj.RegionMesh.Centz[slice] + CFDv.Z * LengthMult * .75 + z2Rot;
                                        // The end is the shaft tip, so all three head lines meet
                                        // at FinalPoint.
                                        l2.x2 = CFD0prj.RegionMesh.Centx[i] + CFDv.X * LengthMult;
                                        l2.y2 = CFD0prj.RegionMesh.Centy[j] + CFDv.Y * LengthMult;
                                        l2.z2 = CFD0prj.RegionMesh.Centz[slice] + CFDv.Z * LengthMult;
                                        l2.SetColor(VectorColor);
                                        // The endpoints were assigned field by field instead of
                                        // through SetPoints. SetColor is still called so a
                                        // recycled line does not keep its earlier colour.
                                        VectorPlotLines.Add(l2);


                                        // Second offset at 150°: x is negated and y kept,
                                        // mirroring the first across the local Y axis before the
                                        // same two rotations.
                                        x2 = -0.8660254 * Length;
                                        y2 = 0.5 * Length;
                                        z2 = 0;

                                        x2Rot = x2;
                                        y2Rot = y2 * Math.Cos(-xL) - z2 * Math.Sin(-xL);
                                        z2Rot = y2 * Math.Sin(-xL) + z2 * Math.Cos(-xL);

                                        x2Rot = x2Rot * Math.Cos(xU) - z2Rot * Math.Sin(-xU);
                                        // Same Y-axis rotation as above, again reading x2 because
                                        // x2Rot has already been replaced.
                                        z2Rot = x2 * Math.Sin(-xU) + z2Rot * Math.Cos(-xU);

                                        //Create and add a new line
                                        Line3D l3;
                                        if (RecycledVectorLinesList.Count > 0)
                                        {
                                            //Recycle a line
                                            l3 = (Line3D)RecycledVectorLinesList[0];
                                            RecycledVectorLinesList.Remove(l3);
                                        }
                                        else
                                        {
                                            //Create a new line
                                            l3 = new Line3D();
                                            l3.SetDrawFunction(Line3DDrawFunction.Draw);
                                        }
                                        l3.x1 = CFD0prj.RegionMesh.Centx[i] + CFDv.X * LengthMult * .75 + x2Rot;
                                        l3.y1 = CFD0prj.RegionMesh.Centy[j] + CFDv.Y * LengthMult * .75 + y2Rot;
                                        l3.z1 = CFD0prj.RegionMesh.Centz[slice] + CFDv.Z * LengthMult * .75 + z2Rot;
                                        l3.x2 = CFD0prj.RegionMesh.Centx[i] + CFDv.X * LengthMult;
                                        l3.y2 = CFD0prj.RegionMesh.Centy[j] + CFDv.Y * LengthMult;
                                        l3.z2 = CFD0prj.RegionMesh.Centz[slice] + CFDv.Z * LengthMult;
                                        l3.SetColor(VectorColor);
                                        VectorPlotLines.Add(l3);

                                        // Third offset at 270°, straight down the local Y axis
                                        // with radius Length, closing the three-line head.
                                        x2 = 0;
                                        y2 = -1 * Length;
                                        z2 = 0;

                                        x2Rot = x2;
                                        y2Rot = y2 * Math.Cos(-xL) - z2 * Math.Sin(-xL);
                                        z2Rot = y2 * Math.Sin(-xL) + z2 * Math.Cos(-xL);

                                        x2Rot = x2Rot * Math.Cos(xU) - z2Rot * Math.Sin(-xU);
                                        z2Rot = x2 * Math.Sin(-xU) + z2Rot * Math.Cos(-xU);

                                        //Create and add a new line
                                        Line3D l4;
                                        // The fourth line taken for this cell. When the pool runs
                                        // out partway through a cell, the remaining lines of that
                                        // cell are newly created.
                                        if (RecycledVectorLinesList.Count > 0)
                                        {
                                            //Recycle a line
                                            l4 = (Line3D)RecycledVectorLinesList[0];
                                            RecycledVectorLinesList.Remove(l4);
                                        }
                                        else
                                        {
                                            //Create a new line
                                            l4 = new Line3D();
                                            l4.SetDrawFunction(Line3DDrawFunction.Draw);
                                        }
                                        l4.x1 = CFD0prj.RegionMesh.Centx[i] + CFDv.X * LengthMult * .75 + x2Rot;
                                        l4.y1 = CFD0prj.RegionMesh.Centy[j] + CFDv.Y * LengthMult * .75 + y2Rot;
                                        l4.z1 = CFD0prj.RegionMesh.Centz[slice] + CFDv.Z * LengthMult * .75 + z2Rot;
                                        l4.x2 = CFD0prj.RegionMesh.Centx[i] + CFDv.X * LengthMult;
                                        l4.y2 = CFD0prj.RegionMesh.Centy[j] + CFDv.Y * LengthMult;
                                        l4.z2 = CFD0prj.RegionMesh.Centz[slice] + CFDv.Z * LengthMult;
                                        l4.SetColor(VectorColor);
                                        // After this Add the cell's four lines are in place and
                                        // the loop moves to the next sampled cell.
                                        VectorPlotLines.Add(l4);
                                    }
                                }
                            }
                            // The Z case ends here. Every line for this slice has been added, and
                            // any pool lines left over stay in RecycledVectorLinesList.
                            break;

                        // Y-normal slice: vectors are sampled over the i,k plane at the j index
                        // stored in resultYSlices, and the result arrays are indexed [i, slice,
                        // k].
                        case Dimension.Y:
                            //create the vectors
                            slice = CFD0prj.resultYSlices[VectorSlice_Value];
                            // i runs over all Ncvx cells and k over all Ncvz cells. The same skip
                            // filter applies to both indices.
                            for (int i = 0; i != CFD0prj.RegionMesh.Ncvx; i++)
                            {
                                // The filter uses k and i here, so with CellsToSkip = 1 (modulus
                                // 2) only odd k and odd i are drawn.
                                for (int k = 0; k != CFD0prj.RegionMesh.Ncvz; k++)
                                {
                                    //create or recycle a vector, translate it to begin in the cell center
                                    if ((k - 1) % (CellsToSkip + 1) == 0 && (i - 1) % (CellsToSkip + 1) == 0)//only draw every n-th row
                                    {
                                        // The slice index now selects the Centy coordinate, and
                                        // Centx and Centz follow the loop indices.
                                        Vector3 InitialPoint = new Vector3((float)CFD0prj.RegionMesh.Centx[i], (float)CFD0prj.RegionMesh.Centy[slice], (float)CFD0prj.RegionMesh.Centz[k]);

                                        //Create the CFD vector at the center
                                        Vector3 CFDv = new Vector3();
                                        // The middle array index is the slice, matching the [x, y,
                                        // z] order used in the Z case.
                                        CFDv.X = (float)CFD0prj.SimParams.Airflow.X.ResultData[i, slice, k];
                                        CFDv.Y = (float)CFD0prj.SimParams.Airflow.Y.ResultData[i, slice, k];
                                        CFDv.Z = (float)CFD0prj.SimParams.Airflow.Z.ResultData[i, slice, k];
                                        // Head size, one eighth of the shaft, as in the Z case.
                                        // The colour ratio below still reduces to (magnitude -
                                        // min) / (max - min).
                                        var Length = Math.Sqrt(CFDv.X * CFDv.X + CFDv.Y * CFDv.Y + CFDv.Z * CFDv.Z) * LengthMult * 0.125;

                                        //Transform the vector to the end point
                                        float ColorValue = (float)(((Length / LengthMult) / 0.125 - VectorPlotMinValue) / (VectorPlotMaxValue - VectorPlotMinValue));
                                        // The colour bands are the same as in the Z case: at or
                                        // above 1 gives PlotOverColor, below 0 or NaN gives
                                        // PlotUnderColor, otherwise one of ten PlotColors.
                                        System.Windows.Media.Color VectorColor;
                                        // Because the >= 1 test comes first, a value exactly at
                                        // the maximum is drawn in PlotOverColor rather than the
                                        // top band.
                                        if (ColorValue >= 1) { VectorColor = PlotOverColor; }//Overflow
                                        else if (ColorValue < 0 || float.IsNaN(ColorValue)) { VectorColor = PlotUnderColor; }//Underflow or NaN
                                        else { VectorColor = PlotColors[(int)(ColorValue * 10)]; }//Ok: In range
                                        Vector3 FinalPoint = new Vector3();
                                        var displacement = new Vector3(CFDv);
                                        // Shaft displacement is the airflow vector scaled by
                                        // LengthMult, independent of the slice axis.
                                        displacement = Vector3.Multiply(displacement, (float)LengthMult);
                                        FinalPoint = InitialPoint + displacement;

                                        //Create or recycle a line3D
                                        Line3D l;
                                        // Pool first, then new allocation, as in the Z case.
                                        if (RecycledVectorLinesList.Count > 0)
                                        {
                                            //Recycle a line
                                            l = (Line3D)RecycledVectorLinesList[0];
                                            RecycledVectorLinesList.Remove(l);
                                        }
                                        else
                                        {
                                            //Create a new line
                                            l = new Line3D();
                                            l.SetDrawFunction(Line3DDrawFunction.Draw);
                                        }

                                        //Assign the properties of the new line or recycled line
                                        l.SetPoints(InitialPoint, FinalPoint);
                                        l.SetColor(VectorColor);
                                        VectorPlotLines.Add(l);

                                        //Draw the arrow head
                                        double xU = Math.Atan2(CFDv.X, CFDv.Z);
                                        // Heading and elevation are computed from the vector
                                        // alone, so the head geometry is the same whichever slice
                                        // axis is plotted.
                                        double xL = Math.Atan2(CFDv.Y, CFDv.X * Math.Sin(xU) + CFDv.Z * Math.Cos(xU));

                                        // Three offsets 120° apart on a circle of radius Length,
                                        // as in the Z case.
                                        double x2 = 0.8660254 * Length;
                                        double y2 = 0.5 * Length;
                                        double z2 = 0;

                                        double x2Rot = x2;
                                        double y2Rot = y2 * Math.Cos(-xL) - z2 * Math.Sin(-xL);
                                        double z2Rot = y2 * Math.Sin(-xL) + z2 * Math.Cos(-xL);

                                        // Y-axis rotation. z2Rot reads x2 because x2Rot was just
                                        // overwritten.
                                        x2Rot = x2Rot * Math.Cos(xU) - z2Rot * Math.Sin(-xU);
                                        z2Rot = x2 * Math.Sin(-xU) + z2Rot * Math.Cos(-xU);

                                        //Create and add a new line
                                        Line3D l2;
                                        if (RecycledVectorLinesList.Count > 0)
                                        {
                                            //Recycle a line
                                            l2 = (Line3D)RecycledVectorLinesList[0];
                                            RecycledVectorLinesList.Remove(l2);
                                        }
                                        else
                                        {
                                            //Create a new line
                                            l2 = new Line3D();
                                            l2.SetDrawFunction(Line3DDrawFunction.Draw);
                                        }
                                        // Base point three quarters along the shaft plus the
                                        // offset. The shaft origin here uses Centy[slice] for y.
                                        l2.x1 = CFD0prj.RegionMesh.Centx[i] + CFDv.X * LengthMult * .75 + x2Rot;
                                        l2.y1 = CFD0prj.RegionMesh.Centy[slice] + CFDv.Y * LengthMult * .75 + y2Rot;
                                        l2.z1 = CFD0prj.RegionMesh.Centz[k] + CFDv.Z * LengthMult * .75 + z2Rot;
                                        l2.x2 = CFD0prj.RegionMesh.Centx[i] + CFDv.X * LengthMult;
                                        l2.y2 = CFD0prj.RegionMesh.Centy[slice] + CFDv.Y * LengthMult;
                                        l2.z2 = CFD0prj.RegionMesh.Centz[k] + CFDv.Z * LengthMult;
                                        l2.SetColor(VectorColor);
                                        VectorPlotLines.Add(l2);


                                        // Second offset at 150°, mirrored in x.
                                        x2 = -0.8660254 * Length;
                                        y2 = 0.5 * Length;
                                        z2 = 0;

                                        x2Rot = x2;
                                        y2Rot = y2 * Math.Cos(-xL) - z2 * Math.Sin(-xL);
                                        z2Rot = y2 * Math.Sin(-xL) + z2 * Math.Cos(-xL);

                                        x2Rot = x2Rot * Math.Cos(xU) - z2Rot * Math.Sin(-xU);
                                        z2Rot = x2 * Math.Sin(-xU) + z2Rot * Math.Cos(-xU);

                                        //Create and add a new line
                                        Line3D l3;
                                        if (RecycledVectorLinesList.Count > 0)
                                        {
                                            //Recycle a line
                                            l3 = (Line3D)RecycledVectorLinesList[0];
                                            RecycledVectorLinesList.Remove(l3);
                                        }
                                        else
                                        {
                                            //Create a new line
                                            l3 = new Line3D();
                                            l3.SetDrawFunction(Line3DDrawFunction.Draw);
                                        }
                                        l3.x1 = CFD0prj.RegionMesh.Centx[i] + CFDv.X * LengthMult * .75 + x2Rot;
                                        l3.y1 = CFD0prj.RegionMesh.Centy[slice] + CFDv.Y * LengthMult * .75 + y2Rot;
                                        l3.z1 = CFD0prj.RegionMesh.Centz[k] + CFDv.Z * LengthMult * .75 + z2Rot;
                                        l3.x2 = CFD0prj.RegionMesh.Centx[i] + CFDv.X * LengthMult;
                                        l3.y2 = CFD0prj.RegionMesh.Centy[slice] + CFDv.Y * LengthMult;
                                        l3.z2 = CFD0prj.RegionMesh.Centz[k] + CFDv.Z * LengthMult;
                                        l3.SetColor(VectorColor);
                                        VectorPlotLines.Add(l3);

                                        // Third offset at 270°, along negative local Y.
                                        x2 = 0;
                                        y2 = -1 * Length;
                                        z2 = 0;

                                        x2Rot = x2;
                                        y2Rot = y2 * Math.Cos(-xL) - z2 * Math.Sin(-xL);
                                        z2Rot = y2 * Math.Sin(-xL) + z2 * Math.Cos(-xL);

                                        x2Rot = x2Rot * Math.Cos(xU) - z2Rot * Math.Sin(-xU);
                                        z2Rot = x2 * Math.Sin(-xU) + z2Rot * Math.Cos(-xU);

                                        //Create and add a new line
                                        Line3D l4;
                                        if (RecycledVectorLinesList.Count > 0)
                                        {
                                            //Recycle a line
                                            l4 = (Line3D)RecycledVectorLinesList[0];
                                            RecycledVectorLinesList.Remove(l4);
                                        }
                                        else
                                        {
                                            //Create a new line
                                            l4 = new Line3D();
                                            l4.SetDrawFunction(Line3DDrawFunction.Draw);
                                        }
                                        l4.x1 = CFD0prj.RegionMesh.Centx[i] + CFDv.X * LengthMult * .75 + x2Rot;
                                        l4.y1 = CFD0prj.RegionMesh.Centy[slice] + CFDv.Y * LengthMult * .75 + y2Rot;
                                        l4.z1 = CFD0prj.RegionMesh.Centz[k] + CFDv.Z * LengthMult * .75 + z2Rot;
                                        l4.x2 = CFD0prj.RegionMesh.Centx[i] + CFDv.X * LengthMult;
                                        l4.y2 = CFD0prj.RegionMesh.Centy[slice] + CFDv.Y * LengthMult;
                                        l4.z2 = CFD0prj.RegionMesh.Centz[k] + CFDv.Z * LengthMult;
                                        l4.SetColor(VectorColor);
                                        // Fourth line for this cell added: the shaft and all three
                                        // head lines are now in VectorPlotLines.
                                        VectorPlotLines.Add(l4);
                                    }
                                }
                            }
                            // Y case done.
                            break;

                        // X-normal slice: vectors are sampled over the j,k plane at the i index
                        // stored in resultXSlices, and the arrays are read at [slice, j, k].
                        case Dimension.X:
                            //create the vectors
                            slice = CFD0prj.resultXSlices[VectorSlice_Value];
                            // j runs over Ncvy and k over Ncvz. No loop runs over x because x is
                            // fixed by the slice.
                            for (int j = 0; j != CFD0prj.RegionMesh.Ncvy; j++)
                            {
                                for (int k = 0; k != CFD0prj.RegionMesh.Ncvz; k++)
                                {
                                    //create or recycle a vector, translate it to begin in the cell center
                                    if ((k - 1) % (CellsToSkip + 1) == 0 && (j - 1) % (CellsToSkip + 1) == 0)//only draw every n-th row
                                    {
                                        // Centx[slice] fixes the x position of every arrow in this
                                        // case.
                                        Vector3 InitialPoint = new Vector3((float)CFD0prj.RegionMesh.Centx[slice], (float)CFD0prj.RegionMesh.Centy[j], (float)CFD0prj.RegionMesh.Centz[k]);

                                        //Create the CFD vector at the center
                                        Vector3 CFDv = new Vector3();
                                        // The slice is the first array index here, because x is
                                        // the first dimension of the result arrays.
                                        CFDv.X = (float)CFD0prj.SimParams.Airflow.X.ResultData[slice, j, k];
                                        CFDv.Y = (float)CFD0prj.SimParams.Airflow.Y.ResultData[slice, j, k];
                                        CFDv.Z = (float)CFD0prj.SimParams.Airflow.Z.ResultData[slice, j, k];
                                        var Length = Math.Sqrt(CFDv.X * CFDv.X + CFDv.Y * CFDv.Y + CFDv.Z * CFDv.Z) * LengthMult * 0.125;

                                        //Transform the vector to the end point
                                        float ColorValue = (float)(((Length / LengthMult) / 0.125 - VectorPlotMinValue) / (VectorPlotMaxValue - VectorPlotMinValue));
                                        // Colour is chosen from the magnitude ratio exactly as in
                                        // the other two cases.
                                        System.Windows.Media.Color VectorColor;
                                        if (ColorValue >= 1) { VectorColor = PlotOverColor; }//Overflow
                                        else if (ColorValue < 0 || float.IsNaN(ColorValue)) { VectorColor = PlotUnderColor; }//Underflow or NaN
                                        else { VectorColor = PlotColors[(int)(ColorValue * 10)]; }//Ok: In range
                                        Vector3 FinalPoint = new Vector3();
                                        var displacement = new Vector3(CFDv);
                                        displacement = Vector3.Multiply(displacement, (float)LengthMult);
                                        // The tip sits at the cell centre plus the scaled vector,
                                        // and the head lines end there.
                                        FinalPoint = InitialPoint + displacement;

                                        //Create or recycle a line3D
                                        Line3D l;
                                        // Pool-or-create, as above.
                                        if (RecycledVectorLinesList.Count > 0)
                                        {
                                            //Recycle a line
                                            l = (Line3D)RecycledVectorLinesList[0];
                                            RecycledVectorLinesList.Remove(l);
                                        }
                                        else
                                        {
                                            //Create a new line
                                            l = new Line3D();
                                            l.SetDrawFunction(Line3DDrawFunction.Draw);
                                        }

                                        //Assign the properties of the new line or recycled line
                                        l.SetPoints(InitialPoint, FinalPoint);
                                        l.SetColor(VectorColor);
                                        VectorPlotLines.Add(l);

                                        //Draw the arrow head
                                        double xU = Math.Atan2(CFDv.X, CFDv.Z);
                                        // Elevation xL reduces to atan2(Y, sqrt(X² + Z²)), as in
                                        // the other cases.
                                        double xL = Math.Atan2(CFDv.Y, CFDv.X * Math.Sin(xU) + CFDv.Z * Math.Cos(xU));

                                        // First head offset at 30° on the radius-Length circle.
                                        double x2 = 0.8660254 * Length;
                                        double y2 = 0.5 * Length;
                                        double z2 = 0;

                                        double x2Rot = x2;
                                        double y2Rot = y2 * Math.Cos(-xL) - z2 * Math.Sin(-xL);
                                        double z2Rot = y2 * Math.Sin(-xL) + z2 * Math.Cos(-xL);

                                        // Y-axis rotation. z2Rot again reads x2, not the
                                        // already-updated x2Rot.
                                        x2Rot = x2Rot * Math.Cos(xU) - z2Rot * Math.Sin(-xU);
                                        z2Rot = x2 * Math.Sin(-xU) + z2Rot * Math.Cos(-xU);

                                        //Create and add a new line
                                        Line3D l2;
                                        if (RecycledVectorLinesList.Count > 0)
                                        {
                                            //Recycle a line
                                            l2 = (Line3D)RecycledVectorLinesList[0];
                                            RecycledVectorLinesList.Remove(l2);
                                        }
                                        else
                                        {
                                            //Create a new line
                                            l2 = new Line3D();
                                            l2.SetDrawFunction(Line3DDrawFunction.Draw);
                                        }
                                        // Base of the head line at three quarters of the shaft,
                                        // offset by the rotated point. x uses Centx[slice].
                                        l2.x1 = CFD0prj.RegionMesh.Centx[slice] + CFDv.X * LengthMult * .75 + x2Rot;
                                        l2.y1 = CFD0prj.RegionMesh.Centy[j] + CFDv.Y * LengthMult * .75 + y2Rot;
                                        l2.z1 = CFD0prj.RegionMesh.Centz[k] + CFDv.Z * LengthMult * .75 + z2Rot;
                                        l2.x2 = CFD0prj.RegionMesh.Centx[slice] + CFDv.X * LengthMult;
                                        l2.y2 = CFD0prj.RegionMesh.Centy[j] + CFDv.Y * LengthMult;
                                        l2.z2 = CFD0prj.RegionMesh.Centz[k] + CFDv.Z * LengthMult;
                                        l2.SetColor(VectorColor);
                                        VectorPlotLines.Add(l2);


                                        // Second offset at 150°.
                                        x2 = -0.8660254 * Length;
                                        y2 = 0.5 * Length;
                                        z2 = 0;

                                        x2Rot = x2;
                                        y2Rot = y2 * Math.Cos(-xL) - z2 * Math.Sin(-xL);
                                        z2Rot = y2 * Math.Sin(-xL) + z2 * Math.Cos(-xL);

                                        x2Rot = x2Rot * Math.Cos(xU) - z2Rot * Math.Sin(-xU);
                                        z2Rot = x2 * Math.Sin(-xU) + z2Rot * Math.Cos(-xU);

                                        //Create and add a new line
                                        Line3D l3;
                                        if (RecycledVectorLinesList.Count > 0)
                                        {
                                            //Recycle a line
                                            l3 = (Line3D)RecycledVectorLinesList[0];
                                            RecycledVectorLinesList.Remove(l3);
                                        }
                                        else
                                        {
                                            //Create a new line
                                            l3 = new Line3D();
                                            l3.SetDrawFunction(Line3DDrawFunction.Draw);
                                        }
                                        l3.x1 = CFD0prj.RegionMesh.Centx[slice] + CFDv.X * LengthMult * .75 + x2Rot;
                                        l3.y1 = CFD0prj.RegionMesh.Centy[j] + CFDv.Y * LengthMult * .75 + y2Rot;
                                        l3.z1 = CFD0prj.RegionMesh.Centz[k] + CFDv.Z * LengthMult * .75 + z2Rot;
                                        l3.x2 = CFD0prj.RegionMesh.Centx[slice] + CFDv.X * LengthMult;
                                        l3.y2 = CFD0prj.RegionMesh.Centy[j] + CFDv.Y * LengthMult;
                                        l3.z2 = CFD0prj.RegionMesh.Centz[k] + CFDv.Z * LengthMult;
                                        l3.SetColor(VectorColor);
                                        VectorPlotLines.Add(l3);

                                        // Third offset at 270°.
                                        x2 = 0;
                                        y2 = -1 * Length;
                                        z2 = 0;

                                        x2Rot = x2;
                                        y2Rot = y2 * Math.Cos(-xL) - z2 * Math.Sin(-xL);
                                        z2Rot = y2 * Math.Sin(-xL) + z2 * Math.Cos(-xL);

                                        x2Rot = x2Rot * Math.Cos(xU) - z2Rot * Math.Sin(-xU);
                                        z2Rot = x2 * Math.Sin(-xU) + z2Rot * Math.Cos(-xU);

                                        //Create and add a new line
                                        Line3D l4;
                                        if (RecycledVectorLinesList.Count > 0)
                                        {
                                            //Recycle a line
                                            l4 = (Line3D)RecycledVectorLinesList[0];
                                            RecycledVectorLinesList.Remove(l4);
                                        }
                                        else
                                        {
                                            //Create a new line
                                            l4 = new Line3D();
                                            l4.SetDrawFunction(Line3DDrawFunction.Draw);
                                        }
                                        l4.x1 = CFD0prj.RegionMesh.Centx[slice] + CFDv.X * LengthMult * .75 + x2Rot;
                                        l4.y1 = CFD0prj.RegionMesh.Centy[j] + CFDv.Y * LengthMult * .75 + y2Rot;
                                        l4.z1 = CFD0prj.RegionMesh.Centz[k] + CFDv.Z * LengthMult * .75 + z2Rot;
                                        l4.x2 = CFD0prj.RegionMesh.Centx[slice] + CFDv.X * LengthMult;
                                        l4.y2 = CFD0prj.RegionMesh.Centy[j] + CFDv.Y * LengthMult;
                                        l4.z2 = CFD0prj.RegionMesh.Centz[k] + CFDv.Z * LengthMult;
                                        l4.SetColor(VectorColor);
                                        // Last of the four lines for this cell.
                                        VectorPlotLines.Add(l4);
                                    }
                                }
                            }
                            // End of the vector switch. If the enum value matches none of the
                            // cases, no vectors are added.
                            break;
                    }
                }
            }

            //Create Flood Plots
            if (ShowFloodPlot)
            {
                // Same guard as the vector plot: at least one slice array must exist, but only the
                // one for FloodPlotDimension is indexed.
                if (CFD0prj.resultXSlices != null | CFD0prj.resultYSlices != null | CFD0prj.resultZSlices != null)
                {
                    int slice;
                    // Each flood plane spans two neighbouring cell centres along both in-plane
                    // axes. A mesh with only one cell along any axis gets no flood plot, even if
                    // that axis is normal to the plane.
                    if (CFD0prj.RegionMesh.Ncvx > 1 && CFD0prj.RegionMesh.Ncvy > 1 && CFD0prj.RegionMesh.Ncvz > 1)
                    {
                        //Get the current scalar variable from Sim
                        CFD0_Project.nsVar.scalar CurrVar;
                        // SelectedFloodPlot is matched against each scalar's Name in this order,
                        // and the first match wins, so two variables sharing a name would always
                        // resolve to the earlier one. A name matching none of them returns from
                        // the whole method. DrawingNeeded is then not set, and the vector lines
                        // built above stay in place.
                        if (SelectedFloodPlot == CFD0prj.SimParams.vtt.Name) { CurrVar = CFD0prj.SimParams.vtt; }
                        else if (SelectedFloodPlot == CFD0prj.SimParams.Sc1.Name) { CurrVar = CFD0prj.SimParams.Sc1; }
                        else if (SelectedFloodPlot == CFD0prj.SimParams.Sc2.Name) { CurrVar = CFD0prj.SimParams.Sc2; }
                        else if (SelectedFloodPlot == CFD0prj.SimParams.Sc3.Name) { CurrVar = CFD0prj.SimParams.Sc3; }
                        else if (SelectedFloodPlot == CFD0prj.SimParams.Sc4.Name) { CurrVar = CFD0prj.SimParams.Sc4; }
                        else if (SelectedFloodPlot == CFD0prj.SimParams.Sc5.Name) { CurrVar = CFD0prj.SimParams.Sc5; }
                        else if (SelectedFloodPlot == CFD0prj.SimParams.St.Name) { CurrVar = CFD0prj.SimParams.St; }
                        else if (SelectedFloodPlot == CFD0prj.SimParams.Sp.Name) { CurrVar = CFD0prj.SimParams.Sp; }
                        else if (SelectedFloodPlot == CFD0prj.SimParams.Senut.Name) { CurrVar = CFD0prj.SimParams.Senut; }
                        else if (SelectedFloodPlot == CFD0prj.SimParams.Sed.Name) { CurrVar = CFD0prj.SimParams.Sed; }
                        else if (SelectedFloodPlot == CFD0prj.SimParams.Sek.Name) { CurrVar = CFD0prj.SimParams.Sek; }
                        else { return; }

                        // The corner colours start as White but are reassigned on every iteration
                        // in both branches below, so no colour carries over from one plane to the
                        // next.
                        var Color1 = System.Windows.Media.Colors.White;
                        var Color2 = System.Windows.Media.Colors.White;
                        var Color3 = System.Windows.Media.Colors.White;
                        var Color4 = System.Windows.Media.Colors.White;

                        // Each case picks its slice index, sets the colour range, then builds one
                        // plane per pair of neighbouring cell centres.
                        switch (FloodPlotDimension)
                        {
                            //Normal to X, Y, Z.
                            case Dimension.X:
                                //Get the selected slice
                                slice = CFD0prj.resultXSlices[FloodSlice_Value];

                                //Update the Mins and Max of the plot
                                if (UseFloodUserRange)
                                {
                                    // The user range replaces the scalar's own range. Setting
                                    // FloodMin equal to FloodMax sends every plane to
                                    // PlotUnderColor.
                                    FloodPlotMaxValue = FloodMax;
                                    FloodPlotMinValue = FloodMin;
                                }
                                else
                                {
                                    // Without a user range, the limits come from the selected
                                    // scalar's datamax/datamin.
                                    FloodPlotMaxValue = CurrVar.datamax;
                                    FloodPlotMinValue = CurrVar.datamin;
                                }

                                //Create the planes
                                for (int j = 0; j < CFD0prj.RegionMesh.Ncvy - 1; j++)
                                {
                                    // j and k stop one short of Ncvy and Ncvz so that j + 1 and k
                                    // + 1 stay inside the centre and result arrays. N cells give N
                                    // - 1 strips per axis.
                                    for (int k = 0; k < CFD0prj.RegionMesh.Ncvz - 1; k++)
                                    {
                                        //4 corner points point normal to the x axis
                                        if (FloodPlotMaxValue == FloodPlotMinValue)
                                        {
                                            // With a zero-width range, every corner takes the
                                            // under colour instead of dividing by zero.
                                            Color1 = PlotUnderColor;
                                            Color2 = PlotUnderColor;
                                            Color3 = PlotUnderColor;
                                            Color4 = PlotUnderColor;
                                        }
                                        else
                                        {
                                            // Corner (j, k). Each corner is normalised to [0, 1)
                                            // and banded into ten PlotColors entries, with
                                            // over/under colours outside that range. Example:
                                            // value 7, range 5 to 15 gives 0.2, which is band 2.
                                            float c1 = (float)((CurrVar.ResultData[slice, j, k] - FloodPlotMinValue) / (FloodPlotMaxValue - FloodPlotMinValue));
                                            if (c1 >= 1) { Color1 = PlotOverColor; }//Overflow
                                            else if (c1 < 0 || float.IsNaN(c1)) { Color1 = PlotUnderColor; }//Underflow or NaN
                                            else { Color1 = PlotColors[(int)(c1 * 10)]; }//Ok: In range

                                            // Corner (j+1, k).
                                            float c2 = (float)((CurrVar.ResultData[slice, j + 1, k] - FloodPlotMinValue) / (FloodPlotMaxValue - FloodPlotMinValue));
                                            if (c2 >= 1) { Color2 = PlotOverColor; }//Overflow
                                            else if (c2 < 0 || float.IsNaN(c2)) { Color2 = PlotUnderColor; }//Underflow or NaN
                                            else { Color2 = PlotColors[(int)(c2 * 10)]; }//Ok: In range

                                            // Corner (j+1, k+1), diagonally opposite c1.
                                            float c3 = (float)((CurrVar.ResultData[slice, j + 1, k + 1] - FloodPlotMinValue) / (FloodPlotMaxValue - FloodPlotMinValue));
                                            if (c3 >= 1) { Color3 = PlotOverColor; }//Overflow
                                            else if (c3 < 0 || float.IsNaN(c3)) { Color3 = PlotUnderColor; }//Underflow or NaN
                                            else { Color3 = PlotColors[(int)(c3 * 10)]; }//Ok: In range

                                            // Corner (j, k+1).
                                            float c4 = (float)((CurrVar.ResultData[slice, j, k + 1] - FloodPlotMinValue) / (FloodPlotMaxValue - FloodPlotMinValue));
                                            if (c4 >= 1) { Color4 = PlotOverColor; }//Overflow
                                            else if (c4 < 0 || float.IsNaN(c4)) { Color4 = PlotUnderColor; }//Underflow or NaN
                                            else { Color4 = PlotColors[(int)(c4 * 10)]; }//Ok: In range
                                        }

                                        //Create or recycle a plane3D
                                        Plane3D p1;
                                        // Planes are reused from the pool before new ones are
                                        // made, as with the vector lines.
                                        if (RecycledFloodPlanesList.Count > 0)
                                        {
                                            //Recycle a plane
                                            p1 = (Plane3D)RecycledFloodPlanesList[0];
                                            // Removing by reference drops the element just read at
                                            // index 0. The cast holds because this method only
                                            // ever adds Plane3D objects to FloodPlotPlanes.
                                            RecycledFloodPlanesList.Remove(p1);
                                        }
                                        else
                                        {
                                            //Create a new plane
                                            p1 = new Plane3D();
                                            // New planes get their draw function once here.
                                            // Recycled planes keep the one set when they were
                                            // created.
                                            p1.SetDrawFunction(Plane3DDrawFunction.Draw);
                                        }

                                        //Assign the properties of the new plane or recycled plane
                                        p1.PlaneAxis = Plane3D.PlaneAxes.X;
                                        // For an X-normal plane only X1 is set along x, placing it
                                        // at the slice's centre. Y and Z span the two neighbouring
                                        // centres.
                                        p1.X1 = (float)CFD0prj.RegionMesh.Centx[slice];
                                        p1.Y1 = (float)CFD0prj.RegionMesh.Centy[j];
                                        p1.Y2 = (float)CFD0prj.RegionMesh.Centy[j + 1];
                                        p1.Z1 = (float)CFD0prj.RegionMesh.Centz[k];
                                        p1.Z2 = (float)CFD0prj.RegionMesh.Centz[k + 1];
                                        // The colour slots are not filled in c1..c4 order here:
                                        // slot 1 gets (j,k), slot 2 gets (j,k+1), slot 3 gets
                                        // (j+1,k+1) and slot 4 gets (j+1,k). Reordering these
                                        // calls moves the colours to other corners of the plane.
                                        p1.SetColor1(Color1);
                                        // Slot 2 takes Color4, the (j, k+1) corner.
                                        p1.SetColor2(Color4);
                                        p1.SetColor3(Color3);
                                        p1.SetColor4(Color2);
                                        // One plane per (j, k) pair, so an Ncvy by Ncvz mesh adds
                                        // (Ncvy - 1) × (Ncvz - 1) planes.
                                        FloodPlotPlanes.Add(p1);
                                    }
                                }
                                // X-normal case done.
                                break;

                            //Normal to Y axis
                            case Dimension.Y:
                                //Get the selected slice
                                slice = CFD0prj.resultYSlices[FloodSlice_Value];

                                //Update the Mins and Max of the plot
                                if (UseFloodUserRange)
                                {
                                    // Same range choice as in the X case, made again because each
                                    // case sets its own range.
                                    FloodPlotMaxValue = FloodMax;
                                    FloodPlotMinValue = FloodMin;
                                }
                                else
                                {
                                    // Data range of the selected scalar.
                                    FloodPlotMaxValue = CurrVar.datamax;
                                    FloodPlotMinValue = CurrVar.datamin;
                                }

                                //Create the planes
                                for (int i = 0; i < CFD0prj.RegionMesh.Ncvx - 1; i++)
                                {
                                    // i and k stop one short of Ncvx and Ncvz for the +1
                                    // neighbours.
                                    for (int k = 0; k < CFD0prj.RegionMesh.Ncvz - 1; k++)
                                    {
                                        //4 corner points normal to the y axis
                                        float c1, c2, c3, c4;
                                        // A zero-width range gives the under colour on all four
                                        // corners.
                                        if (FloodPlotMaxValue == FloodPlotMinValue)
                                        {
                                            Color1 = PlotUnderColor;
                                            Color2 = PlotUnderColor;
                                            Color3 = PlotUnderColor;
                                            Color4 = PlotUnderColor;
                                        }
                                        else
                                        {
                                            // Corner (i, k) on the j = slice plane.
                                            c1 = (float)((CurrVar.ResultData[i, slice, k] - FloodPlotMinValue) / (FloodPlotMaxValue - FloodPlotMinValue));
                                            if (c1 >= 1) { Color1 = PlotOverColor; }//Overflow
                                            else if (c1 < 0 || float.IsNaN(c1)) { Color1 = PlotUnderColor; }//Underflow or NaN
                                            else { Color1 = PlotColors[(int)(c1 * 10)]; }//Ok: In range

                                            // Corner (i+1, k).
                                            c2 = (float)((CurrVar.ResultData[i + 1, slice, k] - FloodPlotMinValue) / (FloodPlotMaxValue - FloodPlotMinValue));
                                            if (c2 >= 1) { Color2 = PlotOverColor; }//Overflow
                                            else if (c2 < 0 || float.IsNaN(c2)) { Color2 = PlotUnderColor; }//Underflow or NaN
                                            else { Color2 = PlotColors[(int)(c2 * 10)]; }//Ok: In range

                                            // Corner (i+1, k+1).
                                            c3 = (float)((CurrVar.ResultData[i + 1, slice, k + 1] - FloodPlotMinValue) / (FloodPlotMaxValue - FloodPlotMinValue));
                                            if (c3 >= 1) { Color3 = PlotOverColor; }//Overflow
                                            else if (c3 < 0 || float.IsNaN(c3)) { Color3 = PlotUnderColor; }//Underflow or NaN
                                            else { Color3 = PlotColors[(int)(c3 * 10)]; }//Ok: In range

                                            // Corner (i, k+1).
                                            c4 = (float)((CurrVar.ResultData[i, slice, k + 1] - FloodPlotMinValue) / (FloodPlotMaxValue - FloodPlotMinValue));
                                            if (c4 >= 1) { Color4 = PlotOverColor; }//Overflow
                                            else if (c4 < 0 || float.IsNaN(c4)) { Color4 = PlotUnderColor; }//Underflow or NaN
                                            else { Color4 = PlotColors[(int)(c4 * 10)]; }//Ok: In range
                                        }

                                        //Create or recycle a plane3D
                                        Plane3D p1;
                                        // Pool-or-create for the plane.
                                        if (RecycledFloodPlanesList.Count > 0)
                                        {
                                            //Recycle a plane
                                            p1 = (Plane3D)RecycledFloodPlanesList[0];
                                            RecycledFloodPlanesList.Remove(p1);
                                        }
                                        else
                                        {
                                            //Create a new plane
                                            p1 = new Plane3D();
                                            p1.SetDrawFunction(Plane3DDrawFunction.Draw);
                                        }

                                        //Assign the properties of the new plane or recycled plane
                                        p1.PlaneAxis = Plane3D.PlaneAxes.Y;
                                        // Y-normal plane: X and Z span neighbouring centres, and
                                        // only Y1 is set, at the slice's centre.
                                        p1.X1 = (float)CFD0prj.RegionMesh.Centx[i];
                                        p1.X2 = (float)CFD0prj.RegionMesh.Centx[i + 1];
                                        p1.Z1 = (float)CFD0prj.RegionMesh.Centz[k];
                                        p1.Z2 = (float)CFD0prj.RegionMesh.Centz[k + 1];
                                        // Y1 fixes the plane's position along the normal axis.
                                        p1.Y1 = (float)CFD0prj.RegionMesh.Centy[slice];
                                        p1.SetColor1(Color1);
                                        // Here the slots are filled in c1..c4 order: (i,k),
                                        // (i+1,k), (i+1,k+1), (i,k+1).
                                        p1.SetColor2(Color2);
                                        p1.SetColor3(Color3);
                                        p1.SetColor4(Color4);
                                        // Adds (Ncvx - 1) × (Ncvz - 1) planes in total for this
                                        // slice.
                                        FloodPlotPlanes.Add(p1);
                                    }
                                }
                                // Y-normal case done.
                                break;

                            //Normal to Z axis
                            case Dimension.Z:
                                //Get the selected slice
                                slice = CFD0prj.resultZSlices[FloodSlice_Value];

                                //Update the Mins and Max of the plot
                                if (UseFloodUserRange)
                                {
                                    // User range for the Z-normal flood plane.
                                    FloodPlotMaxValue = FloodMax;
                                    FloodPlotMinValue = FloodMin;
                                }
                                else
                                {
                                    // Scalar's own data range.
                                    FloodPlotMaxValue = CurrVar.datamax;
                                    FloodPlotMinValue = CurrVar.datamin;
                                }

                                //Create the planes
                                for (int j = 0; j < CFD0prj.RegionMesh.Ncvy - 1; j++)
                                {
                                    // The outer loop is j and the inner loop is i, so planes are
                                    // added row by row along x. Both stop one short of their
                                    // counts.
                                    for (int i = 0; i < CFD0prj.RegionMesh.Ncvx - 1; i++)
                                    {
                                        //4 corner points normal to the z axis
                                        float c1, c2, c3, c4;
                                        // A zero-width range gives the under colour everywhere.
                                        if (FloodPlotMaxValue == FloodPlotMinValue)
                                        {
                                            Color1 = PlotUnderColor;
                                            Color2 = PlotUnderColor;
                                            Color3 = PlotUnderColor;
                                            Color4 = PlotUnderColor;
                                        }
                                        else
                                        {
                                            // c1 is (i, j), c2 (i, j+1), c3 (i+1, j+1), and c4
                                            // (i+1, j) below.
                                            c1 = (float)((CurrVar.ResultData[i, j, slice] - FloodPlotMinValue) / (FloodPlotMaxValue - FloodPlotMinValue));
                                            if (c1 >= 1) { Color1 = PlotOverColor; }//Overflow
                                            else if (c1 < 0 || float.IsNaN(c1)) { Color1 = PlotUnderColor; }//Underflow or NaN
                                            else { Color1 = PlotColors[(int)(c1 * 10)]; }//Ok: In range

                                            c2 = (float)((CurrVar.ResultData[i, j + 1, slice] - FloodPlotMinValue) / (FloodPlotMaxValue - FloodPlotMinValue));
                                            if (c2 >= 1) { Color2 = PlotOverColor; }//Overflow
                                            else if (c2 < 0 || float.IsNaN(c2)) { Color2 = PlotUnderColor; }//Underflow or NaN
                                            else { Color2 = PlotColors[(int)(c2 * 10)]; }//Ok: In range

                                            c3 = (float)((CurrVar.ResultData[i + 1, j + 1, slice] - FloodPlotMinValue) / (FloodPlotMaxValue - FloodPlotMinValue));
                                            if (c3 >= 1) { Color3 = PlotOverColor; }//Overflow
                                            else if (c3 < 0 || float.IsNaN(c3)) { Color3 = PlotUnderColor; }//Underflow or NaN
                                            else { Color3 = PlotColors[(int)(c3 * 10)]; }//Ok: In range

                                            // Corner (i+1, j), the last of the four.
                                            c4 = (float)((CurrVar.ResultData[i + 1, j, slice] - FloodPlotMinValue) / (FloodPlotMaxValue - FloodPlotMinValue));
                                            if (c4 >= 1) { Color4 = PlotOverColor; }//Overflow
                                            else if (c4 < 0 || float.IsNaN(c4)) { Color4 = PlotUnderColor; }//Underflow or NaN
                                            else { Color4 = PlotColors[(int)(c4 * 10)]; }//Ok: In range
                                        }

                                        //Create or recycle a plane3D
                                        Plane3D p1;
                                        // Pool-or-create for the plane.
                                        if (RecycledFloodPlanesList.Count > 0)
                                        {
                                            //Recycle a plane
                                            p1 = (Plane3D)RecycledFloodPlanesList[0];
                                            RecycledFloodPlanesList.Remove(p1);
                                        }
                                        else
                                        {
                                            //Create a new plane
                                            p1 = new Plane3D();
                                            p1.SetDrawFunction(Plane3DDrawFunction.Draw);
                                        }

                                        //Assign the properties of the new plane or recycled plane
                                        p1.PlaneAxis = Plane3D.PlaneAxes.Z;
                                        // Z-normal plane: X and Y span neighbouring centres, and
                                        // Z1 alone places the plane at the slice.
                                        p1.X1 = (float)CFD0prj.RegionMesh.Centx[i];
                                        p1.X2 = (float)CFD0prj.RegionMesh.Centx[i + 1];
                                        p1.Y1 = (float)CFD0prj.RegionMesh.Centy[j];
                                        p1.Y2 = (float)CFD0prj.RegionMesh.Centy[j + 1];
                                        // Z1 is the slice's z centre.
                                        p1.Z1 = (float)CFD0prj.RegionMesh.Centz[slice];
                                        // The slots are swapped in pairs here: slot 1 gets
                                        // (i,j+1), slot 2 gets (i,j), slot 3 gets (i+1,j), and
                                        // slot 4 gets (i+1,j+1).
                                        p1.SetColor1(Color2);
                                        p1.SetColor2(Color1);
                                        p1.SetColor3(Color4);
                                        p1.SetColor4(Color3);
                                        // Adds (Ncvx - 1) × (Ncvy - 1) planes for this slice.
                                        FloodPlotPlanes.Add(p1);
                                    }
                                }
                                // End of the flood cases. Planes left in the pool stay there for
                                // the next call.
                                break;
                        }
                    }
                }
            }
            // Reached only when neither early return fired, after both plot lists have been
            // rebuilt.
            this.DrawingNeeded = true;
        }
        #endregion

    }
}
