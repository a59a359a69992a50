/*
 * Creates empty zip archives and adds files to existing ones through System.IO.Compression,
 * opening and disposing the archive on every call so no handle stays open.
 */
using System.IO;
using System.IO.Compression;

namespace ContamBase.nsZip
{
    public class ZipFile
    {
        public void CreateNewZipFile(string zipfilepath)
        {
            using (System.IO.Compression.ZipArchive archive = System.IO.Compression.ZipFile.Open(zipfilepath, ZipArchiveMode.Create))
            {
            }
        }

        public void AddFileToZipFile(string zipfilepath, string filetoaddpath)
        {
            using (System.IO.Compression.ZipArchive archive = System.IO.Compression.ZipFile.Open(zipfilepath,ZipArchiveMode.Update))
            {
                // The entry is named by the file name alone, without its folders.
                archive.CreateEntryFromFile(filetoaddpath, Path.GetFileName(filetoaddpath));
            }
        }
    }
}
