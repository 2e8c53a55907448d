namespace update
{
    /// <summary>
    /// A download's size and how much of it has come; setting either refreshes the item showing it.
    /// </summary>
    public interface IProgress
    {
        int getMax { get; set; }
        int getValue { get; set; }
    }

    public interface IProgressItem
    {
        void refresh();
    }
}
