/*
 * Save-file dialog contract that yields the chosen target as a Stream through OpenFile.
 */
using System.IO;

namespace ContamBase.nsView
{
    public interface ISaveFileDialog
    {
        bool? ShowDialog();
        string Filter { get; set; }
        Stream OpenFile();
    }
}
