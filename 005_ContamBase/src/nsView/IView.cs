/*
 * Window contract with a data context, a tag and a settable nullable DialogResult, shown through
 * Show and raising Closed.
 */
using System;

namespace ContamBase.nsView
{
    public interface IView
    {
        object DataContext { get; set; }
        object Tag { get; set; }
        bool? DialogResult { get; set; }

        void Show();
        event EventHandler Closed;
        object Title { get; set; }
    }
}
