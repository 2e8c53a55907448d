/*
 * Runs SQLite queries: getConn makes a connection left closed, and ExecuteReader opens it when
 * needed, binds the values and returns a reader over the result.
 */
using System.Data.SQLite;

namespace backlink.Utility.Sqlite
{
    public static class SQLiteHelper
    {
        /// <summary>
        /// Names the SQLite database file.
        /// </summary>
        public static string ConnectionString { get; set; } = "Data Source=backlink.db";

        public static SQLiteConnection getConn(string connectionString)
        {
            return new SQLiteConnection(connectionString);
        }

        public static SQLiteDataReader ExecuteReader(SQLiteConnection connection, string sql, params object[] values)
        {
            if (connection.State != System.Data.ConnectionState.Open)
            {
                connection.Open();
            }
            SQLiteCommand cmd = new SQLiteCommand(sql, connection);
            // Each value becomes an unnamed parameter, bound in the order given.
            foreach (object v in values)
            {
                cmd.Parameters.Add(new SQLiteParameter { Value = v });
            }
            // The connection stays open on return, since the reader reads through it.
            return cmd.ExecuteReader();
        }
    }
}
