/*
 * Modal view contract that pairs a DataContext with ShowDialog and an Owner.
 */
namespace ContamBase.nsView
{
    public interface IViewVB
    {
        object DataContext { get; set; }
        bool? ShowDialog();
        object Owner { get; set; }
    }
}
