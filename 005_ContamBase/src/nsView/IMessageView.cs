/*
 * Message display contract whose buttons and icon use the WPF MessageBoxButton and MessageBoxImage
 * enums.
 */
using System.Windows;

namespace ContamBase.nsView
{
    public interface IMessageView
    {
        void Show(string message, string caption);
        MessageBoxButton Button { get; set; }
        MessageBoxImage Image { get; set; }
    }
}
