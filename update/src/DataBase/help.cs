/*
 * Static SQLite probes that report whether a table, a column or matching rows exist. Each method
 * gets a connection from the shared connection string, runs one query through SQLiteHelper and
 * reduces the reader to a bool. A null or empty argument throws ArgumentNullException before any
 * query runs.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using backlink.Utility.Sqlite;

namespace update.DataBase
{
    /// <summary>
    /// 帮助类
    /// </summary>
    public abstract  class help
    {
        /// <summary>
        /// 该表是否存在
        /// </summary>
        /// <param name="tbName"></param>
        /// <returns></returns>
        public static bool IsExistsTable(string tbName)
        {
            if (string.IsNullOrEmpty(tbName))
            {
                throw new ArgumentNullException();
            }

            int flag = 0;

            // The name is trimmed and its single quotes are doubled so it stays inside the string
            // literal, e.g. a'b becomes 'a''b'.
            string sql = string.Format(@"select count(*) from sqlite_master where type='table' and name='{0}'", tbName.Trim().Replace("'", "''"));

            using (SQLiteConnection sqlCon = SQLiteHelper.getConn(SQLiteHelper.ConnectionString))
            using (SQLiteDataReader dr = SQLiteHelper.ExecuteReader(sqlCon, sql, new object[0]))
            {
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        // count(*) yields one row, and any value above zero means sqlite_master
                        // lists a table with exactly that name, so the method returns true at
                        // once.
                        flag = dr.IsDBNull(0) ? 0 : dr.GetInt32(0);
                        if (flag > 0)
                        {
                            return true;
                        }
                    }
                }
                sqlCon.Close();
            }

            return false;
        }

        /// <summary>
        /// 查找字段
        /// </summary>
        /// <param name="tbName"></param>
        /// <param name="tbCol"></param>
        /// <returns></returns>
        public static bool SearchTableColumn(string tbName, string tbCol)
        {
            if (String.IsNullOrEmpty(tbName) || String.IsNullOrEmpty(tbCol))
            {
                throw new ArgumentNullException();
            }

            bool flag = false;

            string sqlStr = string.Format(@"PRAGMA table_info('{0}')", tbName.Trim().Replace("'", "''"));

            string cid = string.Empty;

            using (SQLiteConnection conn = SQLiteHelper.getConn(SQLiteHelper.ConnectionString))
            {
                conn.Open();
                using (SQLiteDataReader dr = SQLiteHelper.ExecuteReader(conn, sqlStr, new object[0]))
                {
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            cid = dr.IsDBNull(1) ? string.Empty : dr.GetString(1);
                            // The match ignores case and trims tbCol, so "ID " matches a column
                            // named id; the loop stops at the first match.
                            if (!string.IsNullOrEmpty(cid) && string.Compare(cid, tbCol.Trim(), true) == 0)
                            {
                                flag = true;
                                break;
                            }
                        }
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// IsExistsRows
        /// </summary>
        /// <param name="sql"></param>
        /// <returns></returns>
        public static bool IsExistsRows(string sql)
        {
            if (string.IsNullOrEmpty(sql)){
                throw new ArgumentNullException();
            }

            bool flag = false;

            using (SQLiteConnection sqlCon = SQLiteHelper.getConn(SQLiteHelper.ConnectionString))
            using (SQLiteDataReader dr = SQLiteHelper.ExecuteReader(sqlCon, sql, new object[0]))
            {
                // Only the presence of at least one row counts, and no value is read, so a
                // count(*) query reports true even when the count is 0.
                if (dr.HasRows)
                {
                    flag = true;
                }
            }
            return flag;
        }
    }
}
