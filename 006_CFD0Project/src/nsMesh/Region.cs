using System;

namespace CFD0_Project.nsMesh
{
    public class Region
    {
        public double Start { get; set; }
        public double End { get; set; }
        public double Exp { get; set; } = 1;
        public int Autof { get; set; }
        public int Nvol { get; set; }
        public double[] Vol { get; set; }

        /// Sizes the Nvol control volumes between Start and End, their faces spread by the power law Exp (1 = even).
        public void AutoSize()
        {
            Vol = new double[Nvol];
            double last = 0;
            for (int i = 0; i < Nvol; i++)
            {
                double next = (End - Start) * Math.Pow((i + 1.0) / Nvol, Exp);
                Vol[i] = next - last;
                last = next;
            }
        }
    }
}
