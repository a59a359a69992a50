/*
 * Builds a control-volume mesh along X, Y and Z from lists of regions and shows it as a wireframe
 * cube whose corners are the first and last faces on each axis. Counts, faces, centres and extents
 * are stored values, so they change only when fromRegions runs again after the region lists
 * change.
 */
using ShapePrimitives._3D;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CFD0_Project.nsMesh
{
    /// The region's control volume mesh; drawn as the cube of its extents.
    public class mesh : Cube3D
    {
        public mesh(string name)
        {
            Tooltip = name;
            VisualMode = VisualModes.WireFrame;
            Regx = new List<Region>();
            Regy = new List<Region>();
            Regz = new List<Region>();
            // With empty region lists, this leaves every array empty and the extents at 0, since
            // FirstOrDefault and LastOrDefault give 0 on an empty array.
            fromRegions();
        }

        public double Nextx { get { return x1; } set { x1 = value; } }
        public double Nexty { get { return y1; } set { y1 = value; } }
        public double Nextz { get { return z1; } set { z1 = value; } }
        public double Xextx { get { return x2; } set { x2 = value; } }
        public double Xexty { get { return y2; } set { y2 = value; } }
        public double Xextz { get { return z2; } set { z2 = value; } }

        public int Nregx { get; set; }
        public int Nregy { get; set; }
        public int Nregz { get; set; }
        public List<Region> Regx { get; set; }
        public List<Region> Regy { get; set; }
        public List<Region> Regz { get; set; }

        public int Ncvx { get; set; }
        public int Ncvy { get; set; }
        public int Ncvz { get; set; }
        public int Ncentx { get; set; }
        public int Ncenty { get; set; }
        public int Ncentz { get; set; }
        public double[] Centx { get; set; }
        public double[] Centy { get; set; }
        public double[] Centz { get; set; }
        public double[] Nodex { get; set; }
        public double[] Nodey { get; set; }
        public double[] Nodez { get; set; }

        /// Rebuilds the counts, faces, centres and extents from the X, Y and Z regions.
        public void fromRegions()
        {
            Nregx = Regx.Count; Nregy = Regy.Count; Nregz = Regz.Count;
            Nodex = Faces(Regx); Nodey = Faces(Regy); Nodez = Faces(Regz);
            Centx = Centres(Nodex); Centy = Centres(Nodey); Centz = Centres(Nodez);
            // Each direction has one centre per control volume, so both counts take the length of
            // the centre array.
            Ncvx = Ncentx = Centx.Length; Ncvy = Ncenty = Centy.Length; Ncvz = Ncentz = Centz.Length;
            x1 = Nodex.FirstOrDefault(); y1 = Nodey.FirstOrDefault(); z1 = Nodez.FirstOrDefault();
            x2 = Nodex.LastOrDefault(); y2 = Nodey.LastOrDefault(); z2 = Nodez.LastOrDefault();
        }

        // Faces of one direction's control volumes, automatic regions sized anew; a region's last face is its End.
        private static double[] Faces(List<Region> regs)
        {
            List<double> faces = new List<double>();
            foreach (Region rg in regs)
            {
                // Automatic regions have Vol recomputed here, which replaces whatever sizes they
                // held.
                if (rg.Autof == 1)
                    rg.AutoSize();
                double at = rg.Start;
                // Only the first region adds its Start. A later region adds no face at its Start,
                // so its first volume begins at the face listed before it.
                if (faces.Count == 0)
                    faces.Add(at);
                for (int i = 0; i < rg.Nvol; i++)
                    faces.Add(i == rg.Nvol - 1 ? rg.End : at += rg.Vol[i]);
            }
            return faces.ToArray();
        }

        private static double[] Centres(double[] node)
        {
            // Centres are the midpoints of neighbouring faces, so faces 0, 0.4 and 1 give 0.2 and
            // 0.7; fewer than two faces give no centres.
            double[] cent = new double[Math.Max(node.Length - 1, 0)];
            for (int i = 0; i < cent.Length; i++)
                cent[i] = (node[i] + node[i + 1]) / 2;
            return cent;
        }
    }
}
