/*
 * Draws a path's flow result as the arrow shape inherited from FlowResultArrow and supplies its
 * hover text. The tooltip reads the assigned Path's direction and its signed flow and
 * pressure-difference results. It turns each sign into an arrow character and shows the magnitudes
 * in the project's current units, rebuilding the text on every read.
 */
using System;
using System.Linq;
using OpenTK;
using OpenGLViewModel;
using OpenTK.Graphics.OpenGL;
using OpenGLViewModel._2D;

namespace Contam_Results_Viewer
{
    public class PathResultOutlinedPolygon : FlowResultArrow, ShapePrimitives.ITooltip
    {
        /// <summary>
        /// Must be assigned before Tooltip is read, because the getter dereferences it for the
        /// direction, results and number.
        /// </summary>
        public ContamBase.nsIcons.Path Path;
        public ContamBase.nsIcons.clsIcon Icon;

        /// <summary>
        /// Size, centre and animation controller go straight to the FlowResultArrow base, and this
        /// class adds no setup of its own.
        /// </summary>
        public PathResultOutlinedPolygon(int CellRadius, OpenTK.Vector2 ArrowCenter, AnimationController AnimController):base(CellRadius, ArrowCenter, AnimController)
        {
        }

        /// <summary>
        /// Gets agent results for the element when Tooltip is called because it's dependent on the selected result set.
        /// </summary>
        public string Tooltip
        {
            get
            {
                ContamBase.nsUnits.UnitStrings u = new ContamBase.nsUnits.UnitStrings();
                string airFlowDistribution;
                string pressureDifferenceDistribution;

                // A negative result means flow opposite to the path's drawn direction, so 3 is
                // added to reverse it. Values past down are pulled back by 6, which treats the
                // directions as a cycle of six with opposites three apart.
                ContamBase.nsIcons.Path.path_direction AFdir = Path.dir;
                if (Path.Flow0Result < 0)
                    AFdir += 3;
                if (AFdir > ContamBase.nsIcons.Path.path_direction.down)
                    AFdir -= 6;

                // Pressure difference gets its own arrow because its sign can differ from the
                // flow's.
                ContamBase.nsIcons.Path.path_direction Pdir =Path.dir;
                if (Path.PressureDiffResult < 0)
                    Pdir += 3;
                if (Pdir > ContamBase.nsIcons.Path.path_direction.down)
                    Pdir -= 6;

                // Up and down reuse the north-south glyphs, and any value not listed shows as '>'.
                switch (AFdir)
                {
                    case (ContamBase.nsIcons.Path.path_direction.down):
                    case (ContamBase.nsIcons.Path.path_direction.NtoS):
                        airFlowDistribution = "V";
                        break;
                    case (ContamBase.nsIcons.Path.path_direction.EtoW):
                        airFlowDistribution = "<";
                        break;
                    case (ContamBase.nsIcons.Path.path_direction.StoN):
                    case (ContamBase.nsIcons.Path.path_direction.up):
                        airFlowDistribution = "^";
                        break;
                    default:
                        airFlowDistribution = ">";
                        break;
                }

                switch (Pdir)
                {
                    case (ContamBase.nsIcons.Path.path_direction.down):
                    case (ContamBase.nsIcons.Path.path_direction.NtoS):
                        pressureDifferenceDistribution = "V";
                        break;
                    case (ContamBase.nsIcons.Path.path_direction.EtoW):
                        pressureDifferenceDistribution = "<";
                        break;
                    case (ContamBase.nsIcons.Path.path_direction.StoN):
                    case (ContamBase.nsIcons.Path.path_direction.up):
                        pressureDifferenceDistribution = "^";
                        break;
                    default:
                        pressureDifferenceDistribution = ">";
                        break;
                }

                // Get Flow. Then convert it.
                double f = Path.Flow0Result;
                // The sign is dropped because the arrow already shows direction: a flow of -0.02
                // becomes 0.02, and its arrow is reversed.
                if (f < 0)
                    f = -f;
                // Results are converted from base units to the project's chosen flow unit, and the
                // same unit index picks the label text below.
                f = ContamBase.nsUnits.FlowConverter.UnitConvert(f, MainWindowViewModel.project.FlowUnits, ContamBase.nsUnits.UnitDirection.base_to_non_base);

                // Get Pressure Difference. Them convert it.
                double PressureDiff = Path.PressureDiffResult;
                if (PressureDiff < 0)
                    PressureDiff = -PressureDiff;
                PressureDiff = ContamBase.nsUnits.PressureDiffConverter.UnitConvert(PressureDiff, MainWindowViewModel.project.PressureDiffUnits, ContamBase.nsUnits.UnitDirection.base_to_non_base);

                // Produces three lines: the path number, then 'Flow:' and 'Pd:', each with its
                // arrow, formatted magnitude and unit label.
                return "Path (" + Path.nr.ToString() + ")" + System.Environment.NewLine + 
                    "Flow: " + airFlowDistribution + " " + ContamBase.nsUnits.NumberFormater.Format(f) + " " + u.Flow[MainWindowViewModel.project.FlowUnits] + System.Environment.NewLine +
                    "Pd: " + pressureDifferenceDistribution + " " + ContamBase.nsUnits.NumberFormater.Format(PressureDiff) + " " + u.PressureDifference[MainWindowViewModel.project.PressureDiffUnits];
            }
            set
            {
            }
        }
    }
}
