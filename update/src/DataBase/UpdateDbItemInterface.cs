namespace update.DataBase
{
    /// <summary>
    /// One step of the database upgrade.
    /// </summary>
    public interface UpdateDbItemInterface
    {
        void exec();
    }
}
