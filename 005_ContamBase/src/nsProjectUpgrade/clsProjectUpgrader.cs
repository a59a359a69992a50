using System.Diagnostics;
using System.IO;
using System.Linq;

namespace ContamBase.nsProjectUpgrade
{
    /// <summary>
    /// Brings a project of an older ContamW version up to the current one with CONTAM's PrjUp utility
    /// (beside the program), which rewrites the PRJ file in place.
    /// </summary>
    public class clsProjectUpgrader
    {
        /// <param name="PrjFile">The PRJ file; it holds the upgraded project afterwards.</param>
        /// <param name="FromVersion">Index in clsProject.Versions of the version of the file.</param>
        /// <returns>True if the project could not be upgraded.</returns>
        public bool UpgradeProject(ref string PrjFile, int FromVersion)
        {
            string prjUpPath = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "PrjUp.exe");
            string current = clsProject.Versions[clsProject.Cversion];
            if (!File.Exists(prjUpPath))
            {
                clsProject.MessagePasser.RaiseError(2, "Cannot upgrade " + PrjFile + " from ContamW " + clsProject.Versions[FromVersion] + " to " + current + ": " + prjUpPath + " was not found.");
                return true;
            }
            ProcessStartInfo startInfo = new ProcessStartInfo(prjUpPath, "\"" + PrjFile + "\"");
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.UseShellExecute = false;
            using (Process upgradeProcess = Process.Start(startInfo))
            {
                upgradeProcess.WaitForExit();
                if (upgradeProcess.ExitCode != 0)
                {
                    clsProject.MessagePasser.RaiseError(2, "PrjUp could not upgrade " + PrjFile);
                    return true;
                }
            }
            // the header of an upgraded file names the current version
            string[] header = File.ReadLines(PrjFile).First().Split(new char[] { '\t', ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            return header.Length < 2 || header[0] != "ContamW" || !header[1].StartsWith(current + ".");
        }
    }
}
