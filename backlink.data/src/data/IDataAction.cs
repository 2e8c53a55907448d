using System.Collections.Generic;
using backlink.Utility;

namespace backlink.data
{
    /// <summary>
    /// A list of data and the action that saves it to its file.
    /// </summary>
    public abstract class IDataAction<T>
    {
        public SaveAction saveAction;
        public List<T> getDataSource;

        public void save()
        {
            saveAction.save(getDataSource);
        }
    }

    public class KeyCharGroup
    {
    }
}
