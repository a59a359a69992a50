/*
 * Reports messages by severity, writes them to one shared log file, does small 3D vector math, and
 * runs an external simulation program. UserIO formats each message, writes it through the static
 * LogWriter, and then either passes it to a subscriber of UserMessageGenerated or throws when no
 * subscriber is attached and the severity is ERROR or higher. LogWriter holds a single stream for
 * the whole process. Once UseLogFile is set, initLogWriter must have opened that stream or every
 * write throws; otherwise writes are silently dropped. ContamXRunner launches ContamX2.exe from
 * the application folder on a project path and returns true on failure.
 */
using System;
using System.Windows;
using System.IO;
using System.IO.Compression;
using System.Diagnostics;
using System.Windows.Forms;

namespace ContamBase
{
    //
    // ILogger Interface
    //
    public interface ILogger
    {
        void LogError(int severity, string Message);

        void RaiseError(int severity, string Message);

        void RaiseAndLogError(int severity, string Message);

        void LogMessage(string Message);
    }

    //severity of a message, index of UserIO.strSeverity
    public enum MessageType { NOTE, WARNING, ERROR, FATAL }

    public class UserIO : ContamBase.ILogger
    {
        public event UserMessageEventHandler UserMessageGenerated;
        public delegate void UserMessageEventHandler(int severity, string Message);

        /// <summary>
        /// The order matches MessageType, and FormatMessage indexes this array directly. Only
        /// LogError clamps severity, so other callers must pass 0 to 3 or indexing throws.
        /// </summary>
        public readonly string[] strSeverity = new string[] { "NOTE", "WARNING", "ERROR", "FATAL" }; 
        public string AppName = "";


        public string FormatMessage(Int32 severity, String Message)
        {
            // For example, severity 1 with "bad value" gives "WARNING: bad value".
            return String.Format("{0}: {1}", strSeverity[severity], Message);
        }

        public void LogError(Int32 severity, String Message)
        {
            // Out-of-range values are clamped, so -2 logs as NOTE and 7 logs as FATAL.
            if (severity < 0) { severity = 0; }
            if (severity > 3) { severity = 3; }

            LogWriter.WriteLine(FormatMessage(severity, Message));

            // A FATAL message is written to the log before the throw, so the entry survives even
            // though the caller is interrupted.
            if (severity == 3)
            {
                throw new Exception(FormatMessage(severity, Message));
            }
        }

        public void RaiseError(Int32 severity, String Message)
        {
            // Severity is passed to subscribers unclamped, and no exception is thrown when a
            // handler is attached.
            if (UserMessageGenerated != null)
            {
                UserMessageGenerated(severity, Message);
            }
            else
            {
                // With no subscriber, NOTE and WARNING are dropped here, while ERROR and FATAL
                // become exceptions.
                if (severity > 1)
                {
                    throw new Exception(FormatMessage(severity, Message));
                }
            }
        }

        public void RaiseAndLogError(Int32 severity, String Message)
        {
            // LogError throws for any severity of 3 or more, so a FATAL message never reaches the
            // flush or the handler below.
            LogError(severity, Message);

            // Flushing here puts the entry on disk before a handler runs or an exception unwinds
            // the caller.
            LogWriter.Flush();

            if (UserMessageGenerated != null)
            {
                UserMessageGenerated(severity, Message);
            }
            else
            {
                if (severity > 1)
                {
                    throw new Exception(FormatMessage(severity, Message));
                }
            }
        }

        public void LogMessage(string Message)
        {
            LogWriter.WriteLine(Message);
        }
    }

    public class LogWriter
    {
        /// <summary>
        /// This is set only by a successful initLogWriter. While it is false and no stream is open,
        /// every write is ignored instead of throwing.
        /// </summary>
        public static bool UseLogFile;
        static StreamWriter cSrWrite;

        static LogWriter()
        {
 
        }

        public static void CloseFile()
        {
            if (cSrWrite != null)
            {
                cSrWrite.Flush();
                cSrWrite.Close();
            }
        }

        /// <summary>
        /// The result is inverted: true means the log could not be opened, and in that case
        /// UseLogFile is left unchanged.
        /// </summary>
        public static bool initLogWriter(String logFileName)
        {
            try
            {
                cSrWrite = ContamBase.FileIO.GetOutputStream(logFileName, true);
                if (cSrWrite == null)
                {
                    return true;
                }

                UseLogFile = true;
                return false;
            }
            catch
            {
                // Any failure while opening leaves no stream, so later writes are either ignored
                // or throw, depending on UseLogFile.
                cSrWrite = null;
                return true;
            }
        }

        // Writes the message, no carriage return
        public static void Write(string message)
        {
	        if(cSrWrite != null)
	        {
		        cSrWrite.Write(message);
	        }
	        else if (UseLogFile)
	        {
                throw new Exception("Log Writer not initialized.");
	        }
        }

        // Writes the message and a carriage return
        public static void WriteLine(string message)
        {
	        if(cSrWrite != null)
	        {
		        cSrWrite.WriteLine(message);
	        }
	        else if (UseLogFile)
	        {
                throw new Exception("Log Writer not initialized.");
	        }
        }

        public static void Flush()
        {
            if (cSrWrite != null)
            {
                cSrWrite.Flush();
            }
            else if (UseLogFile)
            {
                throw new Exception("Log Writer not initialized.");
            }
        }
    }

    public class Vertex
    {
        /// <summary>
        /// Xvalue
        /// </summary>
        public float x;

        /// <summary>
        /// Yvalue
        /// </summary>
        public float y;

        /// <summary>
        /// Zvalue
        /// </summary>
        public float z;

        /// <summary>
        /// Takes the dot product of this vertex and vertex 'b'.
        /// </summary>
        public float ComputeDotProduct(Vertex b)
        {
            //Returns the dot product between this and b.
            return x * b.x + y * b.y + z * b.z;
        }

        /// <summary>
        /// Computes the length of the vector specified by this vertex.
        /// </summary>
        public float ComputeVectorLength()
        {
            // The dot product of a vector with itself is its squared length; for example, (3,4,0)
            // gives 25, whose square root is 5.
            double dTemp = ComputeDotProduct(this);

            return (float)System.Math.Sqrt(dTemp);
        }

        /// <summary>
        /// Computes the cross product between this vertex and vertex 'b'.
        /// </summary>
        public Vertex ComputeCrossProduct(Vertex b)
        {
            Vertex v = new Vertex();

            // Each component pairs the other two axes. For example, (1,0,0) crossed with (0,1,0)
            // gives (0,0,1).
            v.x = y * b.z - z * b.y;
            v.y = z * b.x - x * b.z;
            v.z = x * b.y - y * b.x;

            return v;
        }
    }

    public static class ContamXRunner
    {
        /// <summary>
        /// Returns true when the run failed and false when ContamX2 exited with code 0.
        /// </summary>
        public static bool runContamX(string projectPath)
        {
            Process contamProcess;
            bool error = false;
            ProcessStartInfo startInfo;

            // The executable is expected in the same folder as the running application.
            string contamX2Path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), @"ContamX2.exe");

            startInfo = new ProcessStartInfo(contamX2Path);
            // Quoting keeps a project path that contains spaces as a single argument.
            startInfo.Arguments = "\"" + projectPath + "\"";
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.UseShellExecute = true;
            contamProcess = Process.Start(startInfo);

            //Wait for the process to finish
            contamProcess.WaitForExit();
            // WaitForExit has already returned, so in practice the result rests on the exit code,
            // and any nonzero code counts as an error.
            if (contamProcess.HasExited)
            {
                if (contamProcess.ExitCode == 0)
                {
                    error = false;
                }
                else
                {
                    error = true;
                }
            }
            else
            {
                error = true;
            }

            return error;
        }
    }

    public class IncreaseISQuotaViewModel
    {
        public long NewQuota;
    }
}
