/*
 * Upgrade step that moves menu entries 2231, 2233 and 2234 under parent code 2101, showing any
 * error in a message box instead of throwing.
 */
using System;
using backlink.Utility.Firebird;
using System.Windows.Forms;

namespace update.DataBase
{
    public class UpdateDbItemA : UpdateDbItemInterface
    {
        public void exec()
        {
            try
            {
                FirebirdUtility.ExecSql(@"UPDATE Mg_M_MenuInfo set MenuParentCode=2101 where MenuCode=2231 or MenuCode=2233 or MenuCode=2234", new object[0]);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
