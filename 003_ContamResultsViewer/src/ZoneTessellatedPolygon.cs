using ContamBase.nsIcons;
using OpenGLViewModel._2D;
using ShapePrimitives;

namespace Contam_Results_Viewer
{
    /// <summary>
    /// A zone whose outline is concave or has holes, drawn as triangles, coloured by its results.
    /// </summary>
    public class ZoneTessellatedPolygon : TessellatedPolygon2D, IZonePointer, ITooltip
    {
        public Zone Zone { get; set; }

        public string Tooltip
        {
            get { return ZonePolygon.ZoneTooltip(Zone); }
            set { }
        }
    }
}
