/*
 * Static file helpers copy a file, write a string builder's or a reader's full text to a file, and
 * open readers and writers by path. The stream openers catch every exception and return null, so
 * callers must check the result, as ReadWeatherFile does. Boolean results use false for success
 * and true for failure.
 */
using System;
using System.IO;
using System.Text;

namespace ContamBase
{
    public class FileIO
    {
        public delegate void FileOutputResultHandler(bool result);

        public static bool ImportFile(StreamReader FileToCopy, string ToFile)
        // Reads a stream to its end and writes it to a file
        {
            // Opened with Append false, so any existing file is replaced by the whole content,
            // read in one call.
            using (StreamWriter swWrite = GetOutputStream(ToFile, false))
            {
                swWrite.Write(FileToCopy.ReadToEnd());
            }
            return false;
        }

        public static Boolean OutputStringToFile(string FileName, StringBuilder StringBuilder, 
            FileIO.FileOutputResultHandler ReturnFunction)
        {
            using (StreamWriter swWrite = GetOutputStream(FileName, false))
            {
                swWrite.Write(StringBuilder.ToString());
            }
            return false;
        }

        /// <summary>
        /// Append false truncates an existing file; true writes after its current end.
        /// </summary>
        public static StreamWriter GetOutputStream(string FileName, bool Append)
        {
            try 
            { 
                return new StreamWriter(FileName, Append); 
            }
            catch 
            { 
                return null; 
            }
        }

        public static StreamReader GetInputStream(string FileName)
        {
            try
            {
                return new StreamReader(FileName);
            }
            catch
            {
                return null;
            }
        }

        public static Boolean FileCopy(string FromFile, string ToFile)
        {
            try
            {
                // Overwrites ToFile if it exists; any exception becomes a true result.
                File.Copy(FromFile, ToFile, true);
            }
            catch
            {
                return true;
            }

            return false;
        }

        public static bool FileExists(string FilePath)
        {
            return File.Exists(FilePath);
        }
    }
}
