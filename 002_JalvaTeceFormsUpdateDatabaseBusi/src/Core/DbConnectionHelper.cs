/*
 * Prepares an update run against the database behind an UpdateDatabaseConfiguration. It strips
 * filegroup clauses from pending SQL Server commands when TBPARAMETERS has no TYPE 18 row, and
 * rewrites Informix dbspace placeholders to the spaces found in sysblobs. It also recreates an
 * Oracle CREATECOLUMN procedure, reads the patch numbers stored in TBPARAMETERS, and builds a
 * second configuration for the cold-export database from the XML stored there. Every method opens
 * its own connection from updConfig.CreateConnection() and disposes it before returning. The two
 * command-rewriting methods replace each CommandsVersion.DatabaseCommands list, so they must run
 * before those commands are executed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

using JalvaTec.Core.DAL;
using JalvaTec.eForms.UpdateDatabase.Business.Commands;
using JalvaTec.eForms.UpdateDatabase.Business.Commands.UpdateColdExportCommands;
using JalvaTec.eForms.UpdateDatabase.Business.Utils;

namespace JalvaTec.eForms.UpdateDatabase.Business.Core
{
    /// <summary>
    /// Static helpers only; no state is kept between calls, and each query runs on a fresh
    /// connection.
    /// </summary>
    public class DbConnectionHelper
    {
        /// <summary>
        /// Remove as referências à filegroups/filestreams do arquivo .sql
        /// </summary>
        /// <param name="updConfig"></param>
        public static void ChangeSQLFileGroups(UpdateDatabaseConfiguration updConfig)
        {
            try
            {
                // Clauses are stripped only when the database reports no filegroup parameter row;
                // if filegroups exist, the commands are left untouched.
                if (!ExistsSQLFileGroups(updConfig))
                {
                    foreach (CommandsVersion commandsVersion in updConfig.ConnectorVersions)
                    {
                        List<string> changedCommands = new List<string>();
                        foreach (string command in commandsVersion.DatabaseCommands)
                        {
                            // Removes an "ON [eFormsData]" or "ON [eFormsBinData]" clause, plus an
                            // optional trailing "TEXTIMAGE_ON [eFormsBinData]", ignoring case; for
                            // example, "CREATE TABLE T (A INT) ON [eFormsData] TEXTIMAGE_ON
                            // [eFormsBinData]" becomes "CREATE TABLE T (A INT) ". Commands without
                            // such a clause pass through unchanged.
                            string newString = Regex.Replace(command, "ON\\s+\\[(eFormsBinData|eFormsData|eFormsBinData)\\](\\s+TEXTIMAGE_ON\\s+\\[eFormsBinData\\])?", string.Empty, RegexOptions.IgnoreCase);
                            changedCommands.Add(newString);
                        }

                        // A new list is assigned instead of editing in place, because the foreach
                        // above enumerates the old list and that list cannot be changed during
                        // enumeration.
                        commandsVersion.DatabaseCommands = changedCommands;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }            
        }

        /// <summary>
        /// Verifica se a conexão atual do eForms possui filegroups configurados
        /// </summary>
        /// <param name="updConfig">Configuração atual</param>
        /// <returns></returns>
        public static bool ExistsSQLFileGroups(UpdateDatabaseConfiguration updConfig)
        {
            try
            {
                // The connection is opened here and disposed at the end of the using block, so no
                // open connection is left behind for the caller.
                using (IDbConnection conn = updConfig.CreateConnection())
                {
                    conn.Open();

                    IDbCommand transactionCommand = conn.CreateCommand();

                    // Any row with TYPE 18 counts as "filegroups configured"; the row's content is
                    // not read.
                    transactionCommand.CommandText = "SELECT count(*) FROM TBPARAMETERS WHERE TYPE = 18"; 

                    return Convert.ToInt32(transactionCommand.ExecuteScalar().ToString()) > 0;                    
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Atualiza a stored procedure CREATECOLUMN no Oracle.
        /// </summary>
        /// <param name="updConfig">Configuração de atualização atual.</param>
        public static void UpdateProcedureCreateColumnForOracle(UpdateDatabaseConfiguration updConfig)
        {
            // No try/catch: a failure to connect or to compile the procedure reaches the caller
            // unchanged.
            using (IDbConnection conn = updConfig.CreateConnection())
            {
                conn.Open();

                IDbCommand transactionCommand = conn.CreateCommand();
                // "create or replace" lets this run on every update without failing on an existing
                // procedure. The procedure adds the column only if USER_TAB_COLS has no matching
                // name (compared in upper case), and then sets every existing row to
                // P_DEFAULTVALUE, which is inserted as raw SQL text, so a string default must
                // carry its own quotes.
                transactionCommand.CommandText = @"create or replace PROCEDURE  CREATECOLUMN
                        (
                            P_TABLE in VARCHAR2,
                            P_COLUMN in VARCHAR2,
                            P_DATATYPE in VARCHAR2,
                            P_DEFAULTVALUE in VARCHAR2)
                        IS
                        counter number;
                        begin
                            SELECT COUNT(COLUMN_NAME) into counter FROM USER_TAB_COLS WHERE UPPER(TABLE_NAME) = UPPER(P_TABLE) AND UPPER(COLUMN_NAME) = UPPER(P_COLUMN);
                            IF counter = 0 THEN
                                execute immediate 'ALTER TABLE ' || P_TABLE || ' ADD ' || P_COLUMN || ' ' || P_DATATYPE;
                                execute immediate 'UPDATE ' || P_TABLE || ' SET ' || P_COLUMN || ' = ' || P_DEFAULTVALUE;
                            END IF;
                        end;";
                transactionCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Altera os scripts .SQL que possuem referências à DBSpaces antigos para os do client atual.
        /// </summary>
        /// <param name="updConfig">Configuração atual (client, usuário, senha e etc...)</param>
        public static void ChangeInformixInstance(UpdateDatabaseConfiguration updConfig)
        {
            string dbSpaceBlobName = GetBlobDBSpaceName(updConfig);
            // The index dbspace name is taken from the blob name: lowered, with "blob" replaced by
            // "idx1", so "MYDBSBLOB" gives "mydbsidx1". When no blob space is found, both names
            // are empty and both placeholders are removed.
            string dbSpaceIdx1Name = !string.IsNullOrEmpty(dbSpaceBlobName) ? dbSpaceBlobName.ToLower().Replace("blob", "idx1") : string.Empty;

            //Percorre as versões que possuem comandos para o informix
            foreach (CommandsVersion commandsVersion in updConfig.ConnectorVersions)
            {
                List<string> changedCommands = new List<string>();
                //Percorre os comandos do informix dentro de cada versão
                foreach (string command in commandsVersion.DatabaseCommands)
                {
                    // Starts from the original text so that each branch below has an unchanged
                    // value to work on.
                    string commandReplaced = command;

                    //Se encontrar o dbspace válido, substitui
                    if (!string.IsNullOrEmpty(dbSpaceBlobName))
                    {
                        // Only the name is swapped, keeping the surrounding " in " so the command
                        // still names a storage space.
                        commandReplaced = command.Replace("standarddbsblob", dbSpaceBlobName);
                    }
                    else
                    { //Se não, remove totalmente a expressão do comando
                        // The whole " in standarddbsblob" clause, including its leading space, is
                        // dropped so the statement uses the default storage.
                        commandReplaced = command.Replace(" in standarddbsblob", string.Empty);
                    }

                    //Se encontrar o dbspace válido, substitui
                    if (!string.IsNullOrEmpty(dbSpaceIdx1Name))
                    {
                        // Works on the result of the blob step, so both placeholders are handled
                        // in the same command string.
                        commandReplaced = commandReplaced.Replace("standarddbsidx1", dbSpaceIdx1Name);
                    }
                    else
                    { //Se não, remove totalmente a expressão do comando
                        commandReplaced = commandReplaced.Replace(" in standarddbsidx1", string.Empty);
                    }

                    //Add o comando na lista
                    changedCommands.Add(commandReplaced);
                }

                //Atribui a versão de comandos com as mudanças atuais
                commandsVersion.DatabaseCommands = changedCommands;
            }
        }

        /// <summary>
        /// Returns the first sysblobs space whose name ends in "blob", or null on any error. With
        /// no matching row, ExecuteScalar returns null and the ToString call throws, which is
        /// caught here, so "no space" also comes back as null.
        /// </summary>
        private static string GetBlobDBSpaceName(UpdateDatabaseConfiguration updConfig)
        {
            try
            {
                using (IDbConnection conn = updConfig.CreateConnection())
                {
                    conn.Open();

                    IDbCommand transactionCommand = conn.CreateCommand();

                    transactionCommand.CommandText = "SELECT FIRST 1 spacename from sysblobs where spacename like '%blob'";

                    // A DBNull value turns into an empty string, which the caller treats the same
                    // as null.
                    return transactionCommand.ExecuteScalar().ToString();

                }
            }
            catch (Exception)
            {
                // All errors, including a failed connection, are reported as "no blob dbspace", so
                // the caller removes the clauses instead of failing.
                return null;
            }
        }

        /// <summary>
        /// Obtém a versão atual das conexões e modelos na base de dados do eForms
        /// </summary>
        /// <param name="updConfig"></param>
        /// <returns></returns>
        public static List<int> GetActualVersionInDatabase(UpdateDatabaseConfiguration updConfig)
        {
            // The result is empty when no rows match, and null when anything fails; callers must
            // tell these two cases apart.
            List<int> patches = new List<int>();
            try
            {
                using (IDbConnection conn = updConfig.CreateConnection())
                {
                    conn.Open();

                    using (IDbCommand transactionCommand = conn.CreateCommand())
                    {
                        // Rows of type 0 and 100 are returned in ID order, so list position
                        // follows insertion order rather than type.
                        transactionCommand.CommandText = "SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE in (0, 100) ORDER BY ID ASC";
                        using (IDataReader reader = transactionCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Each PARAMETERSXML value must be a plain integer here; a
                                // non-numeric value throws, and the catch turns the whole result
                                // into null.
                                patches.Add(Convert.ToInt32(reader["PARAMETERSXML"]));
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Partial results are dropped: one bad row makes the method return null rather
                // than the rows read so far.
                return null;
            }

            return patches;
        }

        /// <summary>
        /// Recupera os parâmetros de configuração para instanciar o ColdExport
        /// para executar situações que necessitam ser ajustadas através do ColdExport
        /// </summary>
        /// <param name="updConfig"></param>
        /// <param name="toPatch"></param>
        /// <returns></returns>
        public static UpdateDatabaseConfiguration GetUpdatedColdExportConfig(UpdateDatabaseConfiguration updConfig, int toPatch = 0)
        {
            try
            {
                using (IDbConnection conn = updConfig.CreateConnection())
                {
                    conn.Open();

                    IDbCommand transactionCommand = conn.CreateCommand();
                    // Reads the TYPE 2 parameters XML that holds the export database connection;
                    // if there is no such row, there is no cold-export target and null is
                    // returned.
                    transactionCommand.CommandText = "SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 2";

                    object exportConfigXML = transactionCommand.ExecuteScalar();

                    // ExecuteScalar gives null when no row matches; a DBNull value would instead
                    // reach XDocument.Parse below as an empty string.
                    if (exportConfigXML == null)
                        return null;

                    // The same command object is reused with new text on the same open connection.
                    transactionCommand.CommandText = "SELECT PARAMETERSXML FROM TBPARAMETERS WHERE TYPE = 100";

                    object coldExportPatch = transactionCommand.ExecuteScalar();

                    int patchColdExport = 0;
                    // Keeps 0 when the TYPE 100 row is missing or not an integer; for example,
                    // "12" gives 12 and "abc" gives 0.
                    if (coldExportPatch != null && Int32.TryParse(coldExportPatch.ToString(), out int intPatchColdExport))
                        patchColdExport = intPatchColdExport;

                    ConfigDatabaseConnection exportConfig = new ConfigDatabaseConnection();
                    // The element name is looked up exactly as spelled; if it is absent, the calls
                    // below depend on how FindElement and FindChild handle a missing element.
                    XElement fileGeneratorConfigElement = XDocument.Parse(exportConfigXML.ToString()).FindElement("FileGeneratorDabaseConnection");
                    string provider = fileGeneratorConfigElement.FindChild("Provider").ValueOrDefault();
                    exportConfig.Server = fileGeneratorConfigElement.FindChild("Server").ValueOrDefault();
                    exportConfig.Database = fileGeneratorConfigElement.FindChild("Database").ValueOrDefault();
                    exportConfig.User = fileGeneratorConfigElement.FindChild("User").ValueOrDefault();
                    exportConfig.Password = fileGeneratorConfigElement.FindChild("Password").ValueOrDefault();
                    exportConfig.ExtraInfo = fileGeneratorConfigElement.FindChild("ExtraInfo").ValueOrDefault();

                    UpdateDatabaseConfiguration coldExportConfig = null;
                    // Provider codes are compared as strings: "2" is SQL Server, "3" Oracle, "4"
                    // Informix. Each case builds the matching configuration type and connection
                    // string.
                    switch (provider)
                    {
                        case "2":
                            exportConfig.Provider = DBProviders.SQLServer;
                            coldExportConfig = new SqlServerColdExportConfiguration();
                            coldExportConfig.ConnectionString = exportConfig.CreateSqlServerString();
                            break;
                        case "3":
                            exportConfig.Provider = DBProviders.Oracle;
                            coldExportConfig = new OracleColdExportConfiguration();
                            coldExportConfig.ConnectionString = exportConfig.CreateOracleString();
                            break;
                        case "4":
                            exportConfig.Provider = DBProviders.Informix;
                            coldExportConfig = new InformixColdExportConfiguration();
                            coldExportConfig.ConnectionString = exportConfig.CreateInformixString();
                            break;
                        // Any other provider code, including an empty one, means no supported
                        // cold-export database, and null is returned.
                        default:
                            return null;
                    }

                    // The version range is copied from the main configuration, while
                    // ActualPatchVersion comes from the cold-export database's own TYPE 100 row.
                    coldExportConfig.ToPatch = toPatch;
                    coldExportConfig.ActualVersion = updConfig.ActualVersion;
                    coldExportConfig.ToVersion = updConfig.ToVersion;
                    coldExportConfig.ActualPatchVersion = patchColdExport;

                    return coldExportConfig;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
