/*
 * File dialog contract whose ShowDialog returns the nullable outcome directly.
 */
namespace ContamBase.nsView
{
    public interface IFileDlgView
    {
        string Filter { get; set; }
        string FileName { get; set; }
        string Title { get; set; }
        bool? ShowDialog();
    }
}
