/*
 * File dialog contract opened by a void Show, which reports its outcome through DialogClosed and a
 * nullable DialogResult.
 */
using System;

namespace ContamBase.nsView
{
    public interface IFileDialog
    {
        void Show();
        bool? DialogResult { get; }

        string Filter { get; set; }
        string FileName { get; set; }
        string Title { get; set; }
        event EventHandler DialogClosed;
    }
}
