/*
 * Reads and writes rows of the MASCARAS table in a cold database, whose provider and connection
 * string come from the ColdConnectionInfo passed to each call. The class holds no state: every
 * method opens a fresh connection, runs one statement and disposes everything before returning.
 * Apart from ListMaskNames, the SQL and parameters come from the dialect for that provider. Write
 * methods count success as at least one affected row. UpsertMaskFile is built only from
 * UpdateMaskFile and InsertMaskFile calls, and RenameAndCompileMask falls back to UpdateMaskFile
 * when the name does not change.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.DanfeRtcUpdater.Connection;
using JalvaTec.eForms.DanfeRtcUpdater.Data.Dialects;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Data
{
    public sealed class ColdMaskRepository
    {
        public List<string> ListMaskNames(ColdConnectionInfo cold)
        {
            var names = new List<string>();
            // A null cold connection or a blank connection string yields an empty list without
            // connecting.
            if (cold == null || string.IsNullOrWhiteSpace(cold.DatabaseConnection)) return names;
            using (var conn = DbConnectionFactory.Create(cold.Provider, cold.DatabaseConnection))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    // This is fixed SQL rather than a dialect property; null names are skipped
                    // while reading.
                    cmd.CommandText = "SELECT NOME FROM MASCARAS";
                    using (var r = cmd.ExecuteReader())
                    {
                        while (r.Read()) if (r[0] != DBNull.Value) names.Add(Convert.ToString(r[0]));
                    }
                }
            }

            return names;
        }

        public byte[] GetMaskFile(ColdConnectionInfo cold, string maskName)
        {
            var dialect = DbDialect.For(cold.Provider);
            using (var conn = DbConnectionFactory.Create(cold.Provider, cold.DatabaseConnection))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = dialect.SelectMaskFileSql;
                    cmd.Parameters.Add(dialect.CreateParameter(cmd, "NOME", maskName));
                    var data = cmd.ExecuteScalar();
                    // Returns null both when no row matches, because ExecuteScalar then gives
                    // null, and when the stored value is database null; any other value is cast
                    // directly to byte[].
                    return data == null || data == DBNull.Value ? null : (byte[])data;
                }
            }
        }

        public bool UpdateMaskFile(ColdConnectionInfo cold, string maskName, byte[] fileBytes)
        {
            // Null or empty content returns false before any connection is opened, so an empty
            // file is never written.
            if (fileBytes == null || fileBytes.Length == 0) return false;
            var dialect = DbDialect.For(cold.Provider);
            using (var conn = DbConnectionFactory.Create(cold.Provider, cold.DatabaseConnection))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = dialect.UpdateMaskFileSql;
                    // Parameters are added in the fixed order ARQUIVO, DATA, NOME; with a provider
                    // that binds by position rather than by name, this order has to match
                    // UpdateMaskFileSql.
                    cmd.Parameters.Add(dialect.CreateParameter(cmd, "ARQUIVO", fileBytes));
                    // DATA takes the local time from DateTime.Now.
                    cmd.Parameters.Add(dialect.CreateParameter(cmd, "DATA", DateTime.Now));
                    cmd.Parameters.Add(dialect.CreateParameter(cmd, "NOME", maskName));
                    return cmd.ExecuteNonQuery() > 0;
                }
            }
        }

        public bool InsertMaskFile(ColdConnectionInfo cold, string maskName, byte[] fileBytes, string description = null)
        {
            if (fileBytes == null || fileBytes.Length == 0 || string.IsNullOrWhiteSpace(maskName)) return false;
            var dialect = DbDialect.For(cold.Provider);
            using (var conn = DbConnectionFactory.Create(cold.Provider, cold.DatabaseConnection))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = dialect.InsertMaskFileSql;
                    cmd.Parameters.Add(dialect.CreateParameter(cmd, "NOME", maskName));
                    cmd.Parameters.Add(dialect.CreateParameter(cmd, "ARQUIVO", fileBytes));
                    cmd.Parameters.Add(dialect.CreateParameter(cmd, "DATA", DateTime.Now));
                    // A null description is stored as an empty string.
                    cmd.Parameters.Add(dialect.CreateParameter(cmd, "DESCRICAO", description ?? string.Empty));
                    return cmd.ExecuteNonQuery() > 0;
                }
            }
        }

        /// <summary>
        /// Grava máscara mesmo sem linha prévia (recompilação / condição dinâmica):
        /// UPDATE; se 0 linhas, INSERT.
        /// </summary>
        public bool UpsertMaskFile(ColdConnectionInfo cold, string maskName, byte[] fileBytes, string description = null)
        {
            if (fileBytes == null || fileBytes.Length == 0 || string.IsNullOrWhiteSpace(maskName)) return false;
            // The update runs first, and an insert is tried only when it touched no row.
            if (UpdateMaskFile(cold, maskName, fileBytes)) return true;
            // Any exception from the insert is discarded and control passes to a second update
            // whose result is returned, so false means both updates touched no row and the insert
            // either returned false or threw.
            try
            {
                if (InsertMaskFile(cold, maskName, fileBytes, description)) return true;
            }
            catch
            {
            }

            return UpdateMaskFile(cold, maskName, fileBytes);
        }

        /// <summary>
        /// Atualiza ARQUIVO + DATA e renomeia MASCARAS.NOME.
        /// Se newName for igual a oldName, chama apenas UpdateMaskFile.
        /// </summary>
        public bool RenameAndCompileMask(ColdConnectionInfo cold, string oldName, string newName, byte[] fileBytes)
        {
            if (fileBytes == null || fileBytes.Length == 0 || string.IsNullOrWhiteSpace(oldName) || string.IsNullOrWhiteSpace(newName)) return false;
            // The names are compared ignoring case, so a case-only change such as "danfe" to
            // "DANFE" takes this branch and runs only UpdateMaskFile with newName; no rename
            // statement is issued.
            if (string.Equals(oldName, newName, StringComparison.OrdinalIgnoreCase))
                return UpdateMaskFile(cold, newName, fileBytes);

            var dialect = DbDialect.For(cold.Provider);
            using (var conn = DbConnectionFactory.Create(cold.Provider, cold.DatabaseConnection))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = dialect.RenameAndCompileMaskSql;
                    // NEWNOME, ARQUIVO, DATA and OLDNOME are added in this order, which a
                    // positional provider needs RenameAndCompileMaskSql to follow.
                    cmd.Parameters.Add(dialect.CreateParameter(cmd, "NEWNOME", newName));
                    cmd.Parameters.Add(dialect.CreateParameter(cmd, "ARQUIVO", fileBytes));
                    cmd.Parameters.Add(dialect.CreateParameter(cmd, "DATA", DateTime.Now));
                    cmd.Parameters.Add(dialect.CreateParameter(cmd, "OLDNOME", oldName));
                    // Returns false when the statement affected no row.
                    return cmd.ExecuteNonQuery() > 0;
                }
            }
        }

        public bool DeleteMask(ColdConnectionInfo cold, string maskName)
        {
            // A blank name returns false without connecting; true means at least one row was
            // deleted.
            if (string.IsNullOrWhiteSpace(maskName)) return false;
            var dialect = DbDialect.For(cold.Provider);
            using (var conn = DbConnectionFactory.Create(cold.Provider, cold.DatabaseConnection))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = dialect.DeleteMaskSql;
                    cmd.Parameters.Add(dialect.CreateParameter(cmd, "NOME", maskName));
                    return cmd.ExecuteNonQuery() > 0;
                }
            }
        }
    }
}
