/*
 * Holds duct cross-section data: hydraulic diameter, perimeter, area, major and minor dimensions,
 * a shape tag, and Qr and Pr values. Each number is paired with a short unit code. The fields are
 * independent, so changing one does not update the others.
 */
using System;

namespace ContamBase.nsElements.nsAirflowElements
{
    public class duct_info {

        public enum ductshape
        {
            circle,
            rectangle,
            oval,
            other
        }
        
        public float hdia;
        public short u_hdia;
        public float perim;
        public short u_perim;
        public float area;
        public short u_area;

        public float major;
        public short u_major;
        public float minor;
        public short u_minor;

        public float Qr;
        public short u_Qr;

        public float Pr;
        public short u_Pr;

        public ductshape shape;

        public duct_info()
        {
            // Defaults describe a circle of diameter 0.2. Its perimeter is π*0.2 ≈ 0.628, and its
            // area, 0.25*perim*hdia ≈ 0.0314, equals π*0.1².
            hdia = 0.200f;
            perim = System.Convert.ToSingle(System.Math.PI * hdia);
            area = 0.25f * perim * hdia;
            major = 0.2f;
            minor = 0.2f;

            Qr = 0.0f;
            Pr = 1.0f;

            shape = ductshape.circle;
        }

        /// <summary>
        /// Duplicates every field, including the unit codes and the shape.
        /// </summary>
        public duct_info Copy()
        {
            return new duct_info() {
            area = this.area,
            u_area = this.u_area,
            hdia = this.hdia,
            u_hdia = this.u_hdia,
            major = this.major,
            u_major = this.u_major,
            minor = this.minor,
            u_minor = this.u_minor,
            perim = this.perim,
            u_perim = this.u_perim,
            Pr = this.Pr,
            u_Pr = this.u_Pr,
            Qr = this.Qr,
            u_Qr = this.u_Qr,
            shape = this.shape
            };
        }
    }
}
