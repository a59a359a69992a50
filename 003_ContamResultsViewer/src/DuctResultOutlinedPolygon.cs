/*
 * Builds the hover text for a duct drawn as a flow result arrow cell. Each time Tooltip is read,
 * it derives a direction symbol for flow and for pressure difference from the duct's path
 * direction and the sign of each result. It then converts both magnitudes from base units to the
 * project's selected units and joins them with the duct number into three lines. Each unit label
 * comes from a UnitStrings table indexed by the same unit enum used for the conversion, so label
 * and value stay in step.
 */
namespace Contam_Results_Viewer
{
    using ContamBase.nsIcons;
    using static ContamBase.nsIcons.Path;
    using ContamBase.nsUnits;
    using OpenGLViewModel;
    using OpenTK;
    using System;

    public class DuctResultOutlinedPolygon : FlowResultArrow, ShapePrimitives.ITooltip
    {
        /// <summary>
        /// Must be assigned before Tooltip is read, because the getter reads its results without a
        /// null check.
        /// </summary>
        public Duct Duct;
        public clsIcon Icon;
        
        public DuctResultOutlinedPolygon(int CellRadius, Vector2 ArrowCenter, AnimationController AnimController)
            : base(CellRadius, ArrowCenter, AnimController)
        {
        }

        public string Tooltip
        {
            get
            {
                UnitStrings UnitsInStrings = new UnitStrings();
                string FlowDir;
                string PressDir;

                path_direction FlowDirection = Duct.dir;

                // flip direction if it is against the direction
                if (Duct.Flow0Result < 0)
                    FlowDirection += 3;

                // A shift of three can push the value past down, so six is taken back off to keep
                // the result within the enum's range up to down.
                if (FlowDirection > path_direction.down)
                    FlowDirection -= 6; 

                path_direction PressureDirection = Duct.dir;
                
                // flip direction if it is against the direction
                if (Duct.PressureDiffResult < 0)
                    PressureDirection += 3;

                if (PressureDirection > path_direction.down)
                    PressureDirection -= 6; 

                // NtoS and down both show V, StoN and up both show ^, EtoW shows <, and any other
                // value falls through to >.
                switch (FlowDirection)
                {
                    case path_direction.NtoS: FlowDir = "V"; break;
                    case path_direction.down: FlowDir = "V"; break;
                    case path_direction.EtoW: FlowDir = "<"; break;
                    case path_direction.StoN: FlowDir = "^"; break;
                    case path_direction.up: FlowDir = "^"; break;
                    default: FlowDir = ">"; break;
                }

                switch (PressureDirection)
                {
                    case path_direction.NtoS: PressDir = "V"; break;
                    case path_direction.down: PressDir = "V"; break;
                    case path_direction.EtoW: PressDir = "<"; break;
                    case path_direction.StoN: PressDir = "^"; break;
                    case path_direction.up: PressDir = "^"; break;
                    default: PressDir = ">"; break;
                }

                // The sign is already carried by the arrow symbol, so only the magnitude is
                // converted and shown; for example, a flow of -0.5 in base units gets a reversed
                // arrow and is converted as 0.5.
                double normalizedflowresult = Duct.Flow0Result;
                if (normalizedflowresult < 0)
                    normalizedflowresult *= -1;

                normalizedflowresult = FlowConverter.UnitConvert
                    (normalizedflowresult, MainWindowViewModel.project.FlowUnits, UnitDirection.base_to_non_base);

                double normalizedPdResult = Duct.PressureDiffResult;

                if (normalizedPdResult < 0)
                    normalizedPdResult *= -1;

                normalizedPdResult = PressureDiffConverter.UnitConvert
                    (normalizedPdResult, MainWindowViewModel.project.PressureDiffUnits, UnitDirection.base_to_non_base);

                return "Duct" + " (" + Duct.nr.ToString() + ")" + System.Environment.NewLine +
                       "Flow: " + FlowDir +
                       " " + NumberFormater.Format(normalizedflowresult) + " " + UnitsInStrings.Flow[(int)MainWindowViewModel.project.FlowUnits] + System.Environment.NewLine +
                       "Pd: " + PressDir +
                       " " + NumberFormater.Format(normalizedPdResult) + " " + UnitsInStrings.PressureDifference[(int)MainWindowViewModel.project.PressureDiffUnits];
            }
            // Assigned values are discarded; the text is always rebuilt from the duct's current
            // results.
            set {}
        }
    }
}
