/*
 * Connects key-char group data to a save action and a DataSeting source; ProcessListGroup declares
 * no members.
 */
using backlink.config;
using backlink.Utility;
namespace backlink.data
{
    public class KeyCharDataGroup : IDataAction<KeyCharGroup>
    {
        public  KeyCharDataGroup()
		{
            // The save action comes from getInstance, keyed by the key-char group file name.
            saveAction = SaveAction.getInstance(STATIC.KEYCHAR_GROUP_FILENAME);
            getDataSource = DataSeting.ListKeyCharGroup;
        }
    }

    public class ProcessListGroup
    {
		public ProcessListGroup()
		{
		}
    }
}
