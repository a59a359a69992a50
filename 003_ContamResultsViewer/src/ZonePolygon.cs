/*
 * Draws a zone as a plain polygon and builds its tooltip from the zone's current results.
 * ZoneTooltip is static, so ZoneTessellatedPolygon shows the same text.
 */
using System;
using ContamBase.nsIcons;
using ContamBase.nsUnits;
using OpenGLViewModel._2D;
using ShapePrimitives;

namespace Contam_Results_Viewer
{
    /// <summary>
    /// A zone drawn as a plain polygon, coloured by its results.
    /// </summary>
    public class ZonePolygon : Polygon2D, IZonePointer, ITooltip
    {
        public Zone Zone { get; set; }

        public string Tooltip
        {
            get { return ZoneTooltip(Zone); }
            // Values set here are ignored, so the text is rebuilt from the results each time it is
            // read.
            set { }
        }

        /// <summary>
        /// The zone's name and its current results (selected contaminant, temperature, pressure, density) in the project's units.
        /// </summary>
        public static string ZoneTooltip(Zone Zone)
        {
            ContamBase.clsProject project = MainWindowViewModel.project;
            string ctmText = "";

            // ContamNumber counts from 1, and 0 means no contaminant is chosen. With 2, species
            // index 1 and ConcentrationResults[1] are shown. With 0, or with no concentration
            // results, the contaminant line is left out.
            if (MainWindowViewModel.ContamNumber > 0 && Zone.ConcentrationResults != null)
            {
                ContamRVSpecies ctm = (ContamRVSpecies)project.ContamElements.getCtmByIndex(MainWindowViewModel.ContamNumber - 1);
                ctmText = ctm.Name + ": " + UnitUtilities.DisplayConcentrationStringWithUnits(Zone.ConcentrationResults[MainWindowViewModel.ContamNumber - 1],
                    ctm.GetConcUnitType(), ctm.DefaultConcentrationUnits, ctm) + Environment.NewLine;
            }
            // The first line is the name with the zone number in parentheses, for example "Zone
            // (3)". Temperature, pressure and density follow, each in the project's units.
            return Zone.Name + " (" + Zone.nr.ToString() + ")" + Environment.NewLine + ctmText +
                "T: " + UnitUtilities.DisplayStringWithUnits(Zone.TemperatureResult, UnitTypes.Temperature, project.TemperatureUnits) + Environment.NewLine +
                "P: " + UnitUtilities.DisplayStringWithUnits(Zone.PressureResult, UnitTypes.Pressure, project.PressureUnits) + Environment.NewLine +
                "Density: " + UnitUtilities.DisplayStringWithUnits(Zone.DensityResult, UnitTypes.Density, project.DensityUnits);
        }
    }
}
