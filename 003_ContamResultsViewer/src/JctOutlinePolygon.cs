/*
 * Builds the hover text for a junction shape. Each read converts the junction's temperature,
 * pressure and density results from base units to the project's selected units. It then writes
 * them under the junction number, one per line, each followed by its unit label.
 */
namespace Contam_Results_Viewer
{
    using ContamBase.nsIcons;
    using ContamBase.nsUnits;
    using System;

    public class JctOutlinePolygon : OpenGLViewModel._2D.OutlinedPolygon2D, ShapePrimitives.ITooltip
    {
        public Junction Jct;

        public string Tooltip
        {
            get
            {
                UnitStrings UnitsInStrings = new UnitStrings();
                double normalizedTempResult;
                double normalizedPressResult;
                double normalizedDenResult;

                // Results are cast to double before conversion, and unlike the duct tooltip no
                // absolute value is taken, so negative values keep their sign.
                normalizedTempResult = TemperatureConverter.UnitConvert
                    ((double)Jct.TemperatureResult, MainWindowViewModel.project.TemperatureUnits, UnitDirection.base_to_non_base);

                normalizedPressResult = PressureConverter.UnitConvert
                    ((double)Jct.PressureResult, MainWindowViewModel.project.PressureUnits, UnitDirection.base_to_non_base);

                normalizedDenResult = DensityConverter.UnitConvert
                    ((double)Jct.DensityResult, MainWindowViewModel.project.DensityUnits, UnitDirection.base_to_non_base);

                return "Junction" + " (" + Jct.nr.ToString() + ")" + System.Environment.NewLine +
                       "T: " + NumberFormater.Format(normalizedTempResult) + " " + UnitsInStrings.Temperature[(int)MainWindowViewModel.project.TemperatureUnits] + System.Environment.NewLine +
                       "Pg: " + NumberFormater.Format(normalizedPressResult) + " " + UnitsInStrings.Pressure[(int)MainWindowViewModel.project.PressureUnits] + System.Environment.NewLine +
                       "Density: " + NumberFormater.Format(normalizedDenResult) + " " + UnitsInStrings.Density[(int)MainWindowViewModel.project.DensityUnits];
            }
            // Assigned values are discarded; the getter always recomputes the text.
            set {}
        }
    }
}
