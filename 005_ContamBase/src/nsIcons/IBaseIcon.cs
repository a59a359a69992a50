/*
 * Declares an icon contract made up of only a settable nr value.
 */
namespace ContamBase.nsIcons
{
    public interface IBaseIcon
    {
        int nr { get; set; }
    }
}
