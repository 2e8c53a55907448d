using backlink.config;
using backlink.Utility;
using System.Runtime.CompilerServices;
namespace backlink.data
{
    public class KeyCharDataGroup : IDataAction<KeyCharGroup>
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
        public  KeyCharDataGroup()
		{
            // Saves go to the key-char group file, while reads use DataSeting.ListKeyCharGroup
            // below.
            saveAction = SaveAction.getInstance(STATIC.KEYCHAR_GROUP_FILENAME);
            getDataSource = DataSeting.ListKeyCharGroup;
        }
    }

    public class ProcessListGroup
    {
	[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessListGroup()
		{
		}
    }
}
