using FirebirdSql.Data.FirebirdClient;

namespace backlink.Utility.Firebird
{
    public static class FirebirdUtility
    {
        /// <summary>
        /// The Firebird database; by default an embedded database file beside the program.
        /// </summary>
        public static string ConnectionString { get; set; } = "ServerType=1;User=SYSDBA;Database=backlink.fdb;ClientLibrary=libfbclient.so.2";

        /// <summary>
        /// Runs the SQL with the values bound to its ? parameters in order, and returns the rows it changed.
        /// </summary>
        public static int ExecSql(string sql, params object[] values)
        {
            using (FbConnection conn = new FbConnection(ConnectionString))
            {
                conn.Open();
                using (FbCommand cmd = new FbCommand(sql, conn))
                {
                    foreach (object v in values)
                    {
                        cmd.Parameters.Add(new FbParameter { Value = v });
                    }
                    return cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
