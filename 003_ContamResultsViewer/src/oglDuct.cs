/*
 * Gives a duct's outlined 2D shape a hover text describing its simulation results. The Tooltip
 * getter reads the assigned Duct's direction and its signed flow and pressure-difference results.
 * It turns each sign into one of four arrow characters and converts the magnitudes to the
 * project's flow and pressure-difference units. It uses the same direction arithmetic as the path
 * tooltip.
 */
using ContamBase.nsIcons;
using ContamBase.nsUnits;
using OpenGLViewModel._2D;
using OpenTK.Graphics.OpenGL;
using System;
using System.Linq;

namespace Contam_Results_Viewer
{
    class oglDuct:OutlinedPolygon2D,
        ShapePrimitives.ITooltip
    {
        /// <summary>
        /// Must be set before Tooltip is read, because the getter dereferences it without a null
        /// check.
        /// </summary>
        public Duct Duct;

        /// <summary>
        /// Describes the duct's flow and pressure difference in the project's units.
        /// </summary>
        public string Tooltip
        {
            get
            {
                ContamBase.nsUnits.UnitStrings u = new UnitStrings();
                string FlowDistribution;
                string PressureDifferenceDistribution;

                // Duct directions use the Path.path_direction enum. A negative flow adds 3 to
                // reverse the direction, and anything beyond down wraps back by 6.
                Path.path_direction FlowDir = Duct.dir;
                if (Duct.Flow0Result < 0)
                    FlowDir += 3;
                if (FlowDir > Path.path_direction.down)
                    FlowDir -= 6;
                // Computed separately from the flow direction, so the pressure arrow can point the
                // other way when the two results have different signs.
                Path.path_direction PdDir = Duct.dir;
                if (Duct.PressureDiffResult < 0)
                    PdDir += 3;
                if (PdDir > Path.path_direction.down)
                    PdDir -= 6;

                // Up and down map to the same glyphs as north-to-south and south-to-north, and any
                // other value shows '>'.
                switch (FlowDir)
                {
                    case (Path.path_direction.down):
                    case (Path.path_direction.NtoS):
                        FlowDistribution = "V";
                        break;
                    case (Path.path_direction.EtoW):
                        FlowDistribution = "<";
                        break;
                    case (Path.path_direction.StoN):
                    case (Path.path_direction.up):
                        FlowDistribution = "^";
                        break;
                    default:
                        FlowDistribution = ">";
                        break;
                }

                switch (PdDir)
                {
                    case (Path.path_direction.down):
                    case (Path.path_direction.NtoS):
                        PressureDifferenceDistribution = "V";
                        break;
                    case (Path.path_direction.EtoW):
                        PressureDifferenceDistribution = "<";
                        break;
                    case (Path.path_direction.StoN):
                    case (Path.path_direction.up):
                        PressureDifferenceDistribution = "^";
                        break;
                    default:
                        PressureDifferenceDistribution = ">";
                        break;
                }

                // Only the magnitude is shown because the arrow carries the sign: a result of -1.5
                // becomes 1.5 before it is converted from base units to the project's flow unit.
                double f = Duct.Flow0Result;
                if (f < 0)
                    f = -f;
                f = FlowConverter.UnitConvert(f, MainWindowViewModel.project.FlowUnits, ContamBase.nsUnits.UnitDirection.base_to_non_base);

                double PressureDiff = Duct.PressureDiffResult;
                if (PressureDiff < 0)
                    PressureDiff = -PressureDiff;
                PressureDiff = PressureDiffConverter.UnitConvert(PressureDiff, MainWindowViewModel.project.PressureDiffUnits, ContamBase.nsUnits.UnitDirection.base_to_non_base);

                // The project's unit index both drives the conversion and selects the label from
                // UnitStrings, so the number and its unit stay consistent.
                return "Duct (" + Duct.nr.ToString() + ")" + System.Environment.NewLine +
                    "Flow: " + FlowDistribution + " " + ContamBase.nsUnits.NumberFormater.Format(f) + " " + u.Flow[MainWindowViewModel.project.FlowUnits] + System.Environment.NewLine +
                    "Pd: " + PressureDifferenceDistribution + " " + ContamBase.nsUnits.NumberFormater.Format(PressureDiff) + " " + u.PressureDifference[MainWindowViewModel.project.PressureDiffUnits];
            }
            set { }
        }
    }
}
