/*
 * Checks whether a connection table already holds rows with receipt version 3.00, and runs a list
 * of SQL statements for CTe or MDFe inside one transaction. Each method opens its own connection
 * from Utility.CreateConnection and disposes it on exit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

namespace JalvaTec.eForms.CreateConnections
{
    public class DatabaseAccessImpl
    {
        /// <summary>
        /// Returns true when the count of rows with CABVERSIONRECEIPT '3.00' is above zero; a count
        /// of 0 gives false, 2 gives true.
        /// </summary>
        public static bool Has300Connection(ConnectionKind kind)
        {
            using (IDbConnection conn = Utility.CreateConnection())
            {
                conn.Open();
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    // Only CTe reads TBCTECONNECTION; every other kind reads TBMDFECONNECTION.
                    cmd.CommandText = string.Format("SELECT COUNT(ID) FROM {0} WHERE CABVERSIONRECEIPT = '3.00'", kind == ConnectionKind.CTe ? "TBCTECONNECTION" : "TBMDFECONNECTION");
                    return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
                }
            }
        }

        public static void InsertConnections(ConnectionKind kind)
        {
            using (IDbConnection conn = Utility.CreateConnection())
            {
                conn.Open();

                using (IDbTransaction t = conn.BeginTransaction())
                using (IDbCommand cmd = conn.CreateCommand())
                try
                {
                    // Statements run in the order the command source returns them; any kind other
                    // than CTe takes the MDFe list.
                    foreach (string s in (kind == ConnectionKind.CTe ? ((IEnumerable<string>)CTeCommands.GetCommands()) : ((IEnumerable<string>)MDFeCommands.GetCommands())))
                    {
                        // Binding each command to t makes all statements commit or roll back
                        // together.
                        cmd.Transaction = t;
                        cmd.CommandText = s;
                        cmd.ExecuteNonQuery();
                    }
                    t.Commit();
                    
                }
                catch 
                {
                    // A failing statement undoes every earlier one, then the bare throw rethrows
                    // the original exception with its stack trace.
                    t.Rollback();
                    throw;
                }
            }
        }
    }
}
