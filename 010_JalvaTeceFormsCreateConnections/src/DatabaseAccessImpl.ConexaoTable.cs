/*
 * Checks for and creates the pairs of Conexao rows with ids in the 300000 range: 300001 and 300002
 * for CTe, 300003 and 300004 for MDFe. Each method opens its own connection from
 * Utility.CreateConnection. That call also refreshes Utility.Provider from the registry, which is
 * the only state the methods share. InsertConnections writes provider-neutral ?NAME? placeholders
 * and rewrites them into the SQL Server or Oracle marker before binding one parameter per name.
 */
using System;
using System.Data;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Data.OracleClient;

namespace JalvaTec.eForms.CreateConnections
{
    public class DatabaseAccessImpl
    {
        public static bool Has300Connection(ConnectionKind eKind)
        {
            switch (eKind)
            {
                case ConnectionKind.CTe:
                    using (var idbCon = Utility.CreateConnection())
                    {
                        idbCon.Open();
                        using (var cmd = idbCon.CreateCommand())
                        {
                            // Each matching row yields 'Existe'. ExecuteScalar returns the first
                            // of them, or null when no row matches, and Convert.ToString turns
                            // null into an empty string. The result is therefore true when at
                            // least one of the two ids exists: with only 300001 present it still
                            // gives true.
                            cmd.CommandText = "SELECT 'Existe' AS Resultado FROM Conexao C WHERE C.CONEXAOID IN (300001, 300002)";
                            cmd.CommandTimeout = 900;
                            return Convert.ToString(cmd.ExecuteScalar()) == "Existe";
                        }
                    }
                case ConnectionKind.MDFe:
                    using (var idbCon = Utility.CreateConnection())
                    {
                        idbCon.Open();
                        using (var cmd = idbCon.CreateCommand())
                        {
                            // Same test for the MDFe pair.
                            cmd.CommandText = "SELECT 'Existe' AS Resultado FROM Conexao C WHERE C.CONEXAOID IN (300003, 300004)";
                            cmd.CommandTimeout = 900;
                            return Convert.ToString(cmd.ExecuteScalar()) == "Existe";
                        }
                    }
                default:
                    throw new ArgumentException("ConnectionKind not supported", "eKind");
            }
        }

        public static void InsertConnections(ConnectionKind eKind)
        {
            string strSql = null;

            switch (eKind)
            {
                case ConnectionKind.CTe:
                    // Both INSERTs travel in one command text separated by a semicolon, and each
                    // placeholder appears twice, once per row, bound by a single parameter of that
                    // name.
                    strSql = @"INSERT INTO Conexao (CONEXAOID, NOME, SERVIDOR, BANCO, LOGIN, SENHA) VALUES (300001, 'Conexao 300001', ?SERVIDOR?, ?BANCO?, ?LOGIN?, ?SENHA?);
                    INSERT INTO Conexao (CONEXAOID, NOME, SERVIDOR, BANCO, LOGIN, SENHA) VALUES (300002, 'Conexao 300002', ?SERVIDOR?, ?BANCO?, ?LOGIN?, ?SENHA?);";
                    break;
                case ConnectionKind.MDFe:
                    strSql = @"INSERT INTO Conexao (CONEXAOID, NOME, SERVIDOR, BANCO, LOGIN, SENHA) VALUES (300003, 'Conexao 300003', ?SERVIDOR?, ?BANCO?, ?LOGIN?, ?SENHA?);
                    INSERT INTO Conexao (CONEXAOID, NOME, SERVIDOR, BANCO, LOGIN, SENHA) VALUES (300004, 'Conexao 300004', ?SERVIDOR?, ?BANCO?, ?LOGIN?, ?SENHA?);";
                    break;
                default:
                    throw new ArgumentException("ConnectionKind not supported", "eKind");
            }
                
            // CreateConnection must run before the switch below, since it is what loads
            // Utility.Provider from the registry.
            using (var idbCon = Utility.CreateConnection())
            {
                switch (Utility.Provider)
                {
                    // For example ?SERVIDOR? becomes @SERVIDOR here and :SERVIDOR for Oracle;
                    // provider 6 gets a MySQL connection from CreateConnection but lands in the
                    // default branch and throws before opening.
                    case 2: // SQL server
                        strSql = strSql.Replace("?SERVIDOR?", "@SERVIDOR");
                        strSql = strSql.Replace("?BANCO?", "@BANCO");
                        strSql = strSql.Replace("?LOGIN?", "@LOGIN");
                        strSql = strSql.Replace("?SENHA?", "@SENHA");
                        break;
                    case 3: //Oracle
                        strSql = strSql.Replace("?SERVIDOR?", ":SERVIDOR");
                        strSql = strSql.Replace("?BANCO?", ":BANCO");
                        strSql = strSql.Replace("?LOGIN?", ":LOGIN");
                        strSql = strSql.Replace("?SENHA?", ":SENHA");
                        break;
                    default:
                        throw new ArgumentException("The provider code found in registry is not correct for the kind of connection. 2 for SQL Server and 3 for Oracle.", "Utility.Provider");
                }

                // Opened only after the text is rewritten, so an unsupported provider never
                // reaches the database.
                idbCon.Open();
                
                using (var cmd = idbCon.CreateCommand())
                {
                    cmd.CommandText = strSql;
                    cmd.CommandTimeout = 900;
                    AddParameter(cmd, "SERVIDOR", "db.example:1521");
                    AddParameter(cmd, "BANCO", "OEFORMS");
                    AddParameter(cmd, "LOGIN", "__DB_LOGIN__");
                    AddParameter(cmd, "SENHA", "__DB_PASSWORD__");
                    // Runs both INSERTs in a single call.
                    cmd.ExecuteNonQuery();   
                }
            }
        }

        /// <summary>
        /// Creates the parameter through the command so it matches the connection's provider,
        /// letting one helper serve SqlClient and OracleClient alike.
        /// </summary>
        private static void AddParameter(IDbCommand cmd, string name, object value)
        {
            var para = cmd.CreateParameter();
            para.ParameterName = name;
            para.Value = value;
            cmd.Parameters.Add(para);
        }
    }
}
