/*
 * Open-file dialog contract that returns selections as FileInfo: File for one pick, and Files when
 * Multiselect is set.
 */
using System.Collections.Generic;
using System.IO;

namespace ContamBase.nsView
{

    public interface IOpenFileDialog
    {
        bool? ShowDialog();
        string Filter { get; set; }

        bool Multiselect { get; set; }
        FileInfo File { get; }
        IEnumerable<FileInfo> Files { get; }
    }
}
