/*
 * Runs a fixed list of database upgrade steps in the order they were added in the constructor. The
 * first exception thrown by a step stops the remaining steps and is written to the log instead of
 * being rethrown.
 */
using System;
using System.Collections.Generic;
using backlink.Utility;
using backlink.Utility.Sqlite;
using backlink.Utility.Firebird;
using System.Windows.Forms;

namespace update.DataBase
{
    /// <summary>
    /// 数据库的升级
    /// </summary>
    public class UpdateDb
    {
        List<UpdateDbItemInterface> items;     

        public static UpdateDb getInstance
        {
            get
            {
                return new UpdateDb();
            }
        }

        public UpdateDb()
        {
            items = new List<UpdateDbItemInterface>();
            // List order is execution order.
            items.Add(new UpdateDbItemA());
        }

        /// <summary>
        /// 数据库升级
        /// </summary>
        public void update()
        {
            try
            {
                foreach (var item in items)
                {
                    item.exec();
                }
            }
            catch (Exception ex)
            {
                WriteLog.CreateLog(ex);
            }
        }
    }
}
