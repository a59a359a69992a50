/*
 * Message box contract with Show overloads that take a title or omit it.
 */
using ContamBase.nsUnits;

namespace ContamBase.nsView
{
    public interface IModalMessageBox
    {
        void Show(string Message, string Title);
        void Show(string Message);
    }
}
