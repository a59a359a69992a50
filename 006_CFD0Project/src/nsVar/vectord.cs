using System;
using System.Collections.Generic;

namespace CFD0_Project.nsVar
{
    /// A vector variable made of three scalars, as the airflow of U, V and W speeds.
    public class vectord
    {
        public vectord(string name, string xName, string yName, string zName)
        {
            Name = name;
            X = new scalar(xName);
            Y = new scalar(yName);
            Z = new scalar(zName);
        }

        public string Name { get; set; }
        public scalar X { get; set; }
        public scalar Y { get; set; }
        public scalar Z { get; set; }

        public vectord Copy()
        {
            return new vectord(Name, X.Name, Y.Name, Z.Name) { X = X.Copy(), Y = Y.Copy(), Z = Z.Copy() };
        }

        /// Mean magnitude of the results over the control volumes lying on any of the given x, y or z slices.
        public double getAvMag(List<int> xSlices, List<int> ySlices, List<int> zSlices)
        {
            double[,,] u = X.ResultData, v = Y.ResultData, w = Z.ResultData, d = u ?? v ?? w;
            if (d == null)
                return 0;
            double sum = 0;
            int n = 0;
            for (int i = 0; i < d.GetLength(0); i++)
                for (int j = 0; j < d.GetLength(1); j++)
                    for (int k = 0; k < d.GetLength(2); k++)
                    {
                        if (!xSlices.Contains(i) && !ySlices.Contains(j) && !zSlices.Contains(k))
                            continue;
                        double a = u == null ? 0 : u[i, j, k], b = v == null ? 0 : v[i, j, k], c = w == null ? 0 : w[i, j, k];
                        sum += Math.Sqrt(a * a + b * b + c * c);
                        n++;
                    }
            return n == 0 ? 0 : sum / n;
        }
    }
}
