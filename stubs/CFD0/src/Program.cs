// Stand-in for CFD0.exe, the CFD0 solver, an outside program that can't be had here.
// It reads the .cfd input it is given (as CFD0Project.SaveCFD0 writes it) and writes the binary
// .out results file beside it in the layout CFD0Project.OpenCFD0Results reads. It solves nothing:
// every time step holds still air at the initial temperature, the hydrostatic pressure of the
// reference density, no contaminants and no turbulence.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace CFD0
{
    class Program
    {
        static string[] lines;

        // The values on the line that comes next lines after the line starting with header
        static string[] After(string header, int next = 1)
        {
            int i = Array.FindIndex(lines, l => l.StartsWith(header));
            return lines[i + next].Split(new[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        static double[] Doubles(string header, int next = 1)
        {
            return After(header, next).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        }

        // Control volume centres from the control volume sizes
        static double[] Centres(double[] sizes)
        {
            double[] c = new double[sizes.Length];
            double start = 0;
            for (int i = 0; i < sizes.Length; i++)
            {
                c[i] = start + sizes[i] / 2;
                start += sizes[i];
            }
            return c;
        }

        static int Main(string[] args)
        {
            try
            {
                lines = File.ReadAllLines(args[0]);
                Console.WriteLine("CFD0 stand-in: writing plain results for " + args[0]);

                double[] steady = Doubles("Steady Airflow?");
                double[] time = Doubles("Time Step,Max Time");
                bool energy = Doubles("Energy Calculation?")[0] == 1;
                double[] contam = Doubles("Contaminant Calculation?");
                bool turbulent = After("Laminar Airflow?")[0] == "F";
                bool kE = turbulent && Doubles("Turbulence Model?")[0] == 1;
                double[] size = Doubles("Size of the Enclosure", 2);
                int[] ncv = Doubles("Number of Control Volumes", 2).Select(d => (int)d).ToArray();
                double[][] cent = { Centres(Doubles("X Direction")), Centres(Doubles("Y Direction")), Centres(Doubles("Z Direction")) };
                double tInit = Doubles("Initial Values for Temperature")[0];
                double density = Doubles("Reference Density")[0];
                int[][] slices = "XYZ".Select(c => Doubles("OUT File Output Slices " + c).Skip(1).Select(d => (int)d - 1).ToArray()).ToArray();

                // Variables in record order: P, U, V, W, velocity magnitude, T, C1..C5, nut, k, eps
                bool[] active = new bool[14];
                active[0] = active[1] = active[2] = active[3] = active[4] = true;
                active[5] = energy;
                for (int i = 0; i < 5; i++)
                    active[6 + i] = contam[0] == 1 && contam[1 + i] == 1;
                active[11] = turbulent;
                active[12] = active[13] = kE;
                Func<int, double[]> values = z => new double[] { -density * 9.81 * cent[2][z], 0, 0, 0, 0, tInit, 0, 0, 0, 0, 0, 0, 0, 0 };

                // One day of results: a single step when steady, else every time step up to the total time
                int timestep = Math.Max(1, (int)Math.Round(time[0]));
                int steps = (steady[0] == 1 && steady[1] == 1) ? 0 : Math.Min((int)(time[1] / timestep), 86399 / timestep);

                using (BinaryWriter bw = new BinaryWriter(File.Create(Path.ChangeExtension(args[0], ".out"))))
                {
                    bw.Write(1);                    // start date (day of year)
                    bw.Write(0);                    // start time (s)
                    bw.Write(1);                    // end date
                    bw.Write(steps == 0 ? 0 : Math.Min((int)Math.Round(time[1]), 86399));  // end time: the total time, its last whole step the last record
                    bw.Write(timestep);
                    foreach (double d in size) bw.Write(d);
                    foreach (int n in ncv) bw.Write(n);
                    foreach (int[] s in slices)
                    {
                        bw.Write(s.Length);
                        foreach (int i in s) bw.Write(i + 1);
                    }
                    for (int i = 0; i < 14; i++)
                        if (i != 4) bw.Write(active[i] ? 1 : 0);
                    foreach (double[] c in cent)
                        foreach (double d in c) bw.Write(d);

                    for (int t = 0; t <= steps; t++)
                    {
                        bw.Write(1);
                        bw.Write(t * timestep);
                        for (int y = 0; y < ncv[1]; y++)
                            for (int x = 0; x < ncv[0]; x++)
                                for (int z = 0; z < ncv[2]; z++)
                                {
                                    if (!slices[0].Contains(x) && !slices[1].Contains(y) && !slices[2].Contains(z))
                                        continue;
                                    bw.Write(x + 1);
                                    bw.Write(y + 1);
                                    bw.Write(z + 1);
                                    double[] v = values(z);
                                    for (int i = 0; i < 14; i++)
                                        if (active[i]) bw.Write(v[i]);
                                }
                    }

                    // Minima, then maxima, of P, U, V, W, velocity magnitude, T, C1..C5 and nut over the field
                    double[] lo = values(0), hi = values(0);
                    for (int z = 1; z < ncv[2]; z++)
                        for (int i = 0; i < 12; i++)
                        {
                            lo[i] = Math.Min(lo[i], values(z)[i]);
                            hi[i] = Math.Max(hi[i], values(z)[i]);
                        }
                    for (int i = 0; i < 12; i++) bw.Write(lo[i]);
                    for (int i = 0; i < 12; i++) bw.Write(hi[i]);
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("CFD0 stand-in: " + e.Message);
                return 1;
            }
        }
    }
}
