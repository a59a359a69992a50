using System.Diagnostics;
using System.Reflection;
using System.IO;

namespace CFD0_Editor
{
    class SimRunner
    {
        public enum SimEngines
        {
            CFD0,
            FDS
        }

        private string prjpath;
        private SimEngines simEngine;
        public string FDSpath;  //the FDS chosen with Set FDS Location

        public SimRunner(string Prjpath, SimEngines SimEngine)
        {
            this.prjpath = Prjpath;
            this.simEngine = SimEngine;
        }

        public void RunSimulation()
        {
            Process sim;
            ProcessStartInfo pStart;

            //Find the directory of the running executable
            string CFD0exe_Path = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            string SimEngineExePath;
            if (this.simEngine == SimEngines.CFD0)
            {
                SimEngineExePath = System.IO.Path.Combine(CFD0exe_Path, "CFD0.exe");
            }
            else//this.simEngine == SimEngines.FDS
            {
                SimEngineExePath = FDSpath ?? System.IO.Path.Combine(CFD0exe_Path, "FDS5.exe");
            }

            sim = new Process();                                                        //new process
            pStart = new ProcessStartInfo(SimEngineExePath, "\"" + this.prjpath + "\"");     //start the engine with prjPath as a commandline parameter
            pStart.UseShellExecute = false;                                             //start the process directly, without the shell
            pStart.WorkingDirectory = System.IO.Path.GetDirectoryName(this.prjpath);    //its output files land beside the project
            pStart.WindowStyle = ProcessWindowStyle.Normal;                             //normal Window for Process (to see CMD output) 
            sim.StartInfo = pStart;

            //Start simulation
            if (sim.Start())
            {
                //Wait for completition
                sim.WaitForExit();

                //Check result
                if (this.simEngine == SimEngines.CFD0)
                {
                    if (sim.ExitCode == 0)
                    {
                        //Success
                        if (SimulationFinished != null)
                        {
                            SimulationFinished(false);
                            return;
                        }
                    }
                    else
                    {
                        //Return value indicates error
                        if (SimulationFinished != null)
                        {
                            SimulationFinished(true);
                            return;
                        }
                    }
                }
                else //this.simEngine == SimEngines.FDS
                {
                    //the exit codes of the FDS simulation can be ignored - if the sim doesn't converge, it's a problem
                    if (SimulationFinished != null)
                    {
                        SimulationFinished(false);
                        return;
                    }
                }

            }
            else
            {
                //Starting the process failed
                if (SimulationFinished != null) SimulationFinished(true);
            }

        }


        public delegate void SimulationFinishedCallback(bool ReturnValue);
        public event SimulationFinishedCallback SimulationFinished;
    }
}
