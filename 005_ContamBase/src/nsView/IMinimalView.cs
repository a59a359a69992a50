namespace ContamBase.nsView
{
    /// <summary>
    /// this is the set of things that different views all need to have for
    /// the arguably hacky controller architecture that's been implemented
    /// </summary>
    public interface IMinimalView
    {
        bool? ShowDialog();
        object Owner { get; set; }
    }
}
