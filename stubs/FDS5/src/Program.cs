// Stand-in for FDS5.exe, NIST's Fire Dynamics Simulator, an outside program that can't be had here.
// The CFD0 Editor starts it with the project's path; this stand-in simulates nothing and exits with 0.
using System;

namespace FDS5
{
    class Program
    {
        static int Main(string[] args)
        {
            Console.WriteLine("FDS5 stand-in: the Fire Dynamics Simulator is not installed, nothing was simulated for " + (args.Length > 0 ? args[0] : "(no input)") + ".");
            return 0;
        }
    }
}
