/*
 * Applies pending version scripts to a database and records the reached version and patch in
 * TBPARAMETERS. ExecuteCommands opens one connection and one command object and filters and orders
 * the versions. It hands each non-blank command to ExecuteCommand, which begins and commits a
 * separate transaction on that shared connection. Outcomes go into an ExecutionResultVO instead of
 * being thrown. UpdateTbParameters is separate: it opens its own connection, writes the patch row
 * (TYPE 100) and the version row (TYPE 0) in a single transaction, and rethrows on failure.
 */
using System;

using System.Collections.Generic;
using System.Linq;

using JalvaTec.eForms.UpdateDatabase.Business.Commands;
using JalvaTec.eForms.UpdateDatabase.Business.Model;
using JalvaTec.eForms.UpdateDatabase.Business.Model.Enums;
using JalvaTec.eForms.UpdateDatabase.Business.Utils;
using System.Diagnostics;
using System.Data;
using log4net;
using IBM.Data.Informix;

namespace JalvaTec.eForms.UpdateDatabase.Business.Core
{
    public class CommandsExecutor
    {
        /// <summary>
        /// Value for IDbCommand.CommandTimeout, which ADO.NET reads in seconds, so each script
        /// command may run for up to one hour.
        /// </summary>
        public static readonly int _timeout = 3600;

        /// <summary>
        /// Runs the scripts for the selected versions in order of version and patch number, each
        /// command in its own transaction. A failed command is recorded and the run goes on with the next one.
        /// </summary>
        public static ExecutionResultVO ExecuteCommands(UpdateDatabaseConfiguration updConfig, UpdateKindEnum kind, ILog _log)
        {
            // Prefix for every log line and error message; an UpdateKindEnum value that uUtil does
            // not list gives an empty prefix.
            string methodTag = uUtil.GetUpdateKindEnumDescription(kind);
            var result = new ExecutionResultVO();
            IDbConnection conn = null;
            IDbCommand command = null;

            try
            {
                // ExecuteCommand receives this by value and opens its own transaction, so this
                // local stays null for the whole loop.
                IDbTransaction trans = null;

                // A single connection and command serve every version; ExecuteCommand overwrites
                // CommandText, Transaction and CommandTimeout on each call.
                conn = updConfig.CreateConnection();
                conn.Open();
                command = conn.CreateCommand();

                // Selects later patches of the current version, plus whole versions above the
                // current one up to ToVersion. Sorting is by version number, then patch number, so
                // entries with equal version and patch numbers keep their list order.
                foreach (CommandsVersion version in updConfig.ConnectorVersions.Where(x => (x.VersionNumber == updConfig.ActualVersion && x.PatchNumber > updConfig.ActualPatchVersion) || (x.VersionNumber > updConfig.ActualVersion && !(x.VersionNumber > updConfig.ToVersion))).OrderBy(x => x.VersionNumber).ThenBy(x => x.PatchNumber))
                {
                    _log.Debug($"{methodTag} - Executando comandos da versão {version.VersionNumber} patch {version.PatchNumber}");
                    // Set only by real errors, not alerts, and used only to choose the closing log
                    // line for the version.
                    var AnyError = false;
                    // Blank or whitespace-only entries are skipped without recording a success,
                    // alert or error.
                    foreach (var databaseCommand in version.DatabaseCommands.Where(c => !string.IsNullOrWhiteSpace(c)))
                    {
                        try
                        {
                            _log.Debug($"{methodTag} - Executando comando: " + databaseCommand);
                            ExecuteCommand(command, databaseCommand, updConfig, conn,trans);
                            _log.Debug($"{methodTag} - Comando executado com sucesso.");

                            result.AddSuccess($"[v{version.VersionNumber} p{version.PatchNumber}] {databaseCommand}");
                        }
                        catch (Exception e)
                        {
                            // Failures classed as alerts, such as an Oracle object that already
                            // exists, are recorded as alerts only: no error log line, and AnyError
                            // is not set.
                            if (CommandExceptionClassifier.IsAlert(e))
                            {
                                result.AddAlert($"[v{version.VersionNumber} p{version.PatchNumber}] {e.Message}");
                                continue;
                            }

                            _log.Error($"{methodTag} - Falha na execução do comando. Detalhes: " + e.Message);
                            // The error text includes the full query, so the caller's summary
                            // shows which statement failed.
                            result.AddError($"{methodTag} [v{version.VersionNumber} p{version.PatchNumber}] - QUERY: {databaseCommand} - ERROR: {e.Message}");
                            AnyError = true;
                        }
                    }

                    if (!AnyError)
                    {
                        _log.Debug($"{methodTag} - Todos os comandos da versão {version.VersionNumber} - Patch: {version.PatchNumber} foram executados com sucesso");
                    }
                    else
                    {
                        _log.Warn($"{methodTag} - Alguns comandos da versão {version.VersionNumber} - Patch: {version.PatchNumber} falharam");
                    }
                }

                // The result comes back even when commands failed; the caller has to check
                // HasErrors.
                return result;
            }
            catch (Exception e)
            {
                // Reached when creating or opening the connection, creating the command or logging
                // fails; the message is added without a version prefix and any results gathered so
                // far are kept.
                _log.Error($"{methodTag} - Falha ao executar atualização. Detalhes: " + e.Message);
                result.AddError(e.Message);
                return result;
            }
            finally
            {
                // Runs on every path, so the shared command and connection are released after a
                // successful loop or a failure.
                if (command != null)
                {
                    command.Dispose();
                }

                if (conn != null)
                {
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Writes an error entry to the Windows event log, using the Cold Export source name for
        /// UpdateColdExport and the general source name for every other kind.
        /// </summary>
        private static void WriteErrorEvent(UpdateKindEnum kind, string command)
        {
            EventLog.WriteEntry(kind == UpdateKindEnum.UpdateColdExport ? "JalvaTec eForms UpdateDataBase - Update Cold Export" : "JalvaTec eForms UpdateDataBase", "Erro executando comando: " + command, EventLogEntryType.Error);
        }

        /// <summary>
        /// Stores toPatch in the TYPE 100 row and updConfig.ToVersion in the TYPE 0 row. Returns
        /// ErrorVO(true, null) on success; on any failure it logs and rethrows.
        /// </summary>
        public static ErrorVO UpdateTbParameters(UpdateDatabaseConfiguration updConfig, ILog _log, int toPatch)
        {
            string methodTag = "UpdateTBParameters";

            IDbConnection conn = null;
            IDbTransaction trans = null;

            try
            {
                conn = updConfig.CreateConnection();
                conn.Open();

                IDbCommand command = conn.CreateCommand();

                _log.Debug($"{methodTag} - Atualizado versão da TBPARAMETERS");

                try
                {
                    // Both writes share one transaction, so the patch row and the version row
                    // change together or not at all.
                    trans = conn.BeginTransaction();
                    command.Transaction = trans;

                    // Provider 4 is Informix, matching the factory's case 4. It binds values
                    // through positional ? placeholders, while the other branch writes the
                    // integers straight into the SQL text.
                    if (updConfig.DbProvider == 4)
                    {
                        _log.Debug($"{methodTag} - Atualizando versão da TBPARAMETERS para o Informix");

                        // A current patch of 0 is taken to mean no TYPE 100 row exists yet. For
                        // example, going from patch 0 to patch 2 inserts (100, '2'), while going
                        // from patch 2 to patch 3 updates that row to '3'.
                        if(updConfig.ActualPatchVersion == 0)
                        {
                            command.CommandText = "INSERT INTO TBPARAMETERS (TYPE, PARAMETERSXML) VALUES (100, ?)";
                            var pathNumber = new IfxParameter("PARAMETERSXML", toPatch.ToString()) { DbType = DbType.String };
                            command.Parameters.Add(pathNumber);
                            _log.Debug($"{methodTag} - Inserindo TYPE 100 na TBPARAMETERS banco Informix - Script {command.CommandText}");
                        }
                        else
                        {
                            command.CommandText = "UPDATE TBPARAMETERS SET PARAMETERSXML = ? WHERE TYPE = 100";
                            var pathNumber = new IfxParameter("PARAMETERSXML", toPatch.ToString()) { DbType = DbType.String };

                            command.Parameters.Add(pathNumber);
                            _log.Debug($"{methodTag} - Atualizando parâmetro {toPatch} na TBPARAMETERS para TYPE = 100 banco Informix - Script {command.CommandText}");
                        }

                        command.ExecuteNonQuery();

                        command.CommandText = "UPDATE TBPARAMETERS SET PARAMETERSXML = ? WHERE TYPE = 0";

                        var number = new IfxParameter("PARAMETERSXML", updConfig.ToVersion.ToString()) { DbType = DbType.String };
                        // The reused command still holds the patch parameter, so it is cleared
                        // first, leaving exactly one value for the single placeholder.
                        command.Parameters.Clear();
                        command.Parameters.Add(number);

                        _log.Debug($"{methodTag} - Atualizando versão da TBPARAMETERS (TYPE = 0) para {updConfig.ToVersion} banco informix - Script {command.CommandText}");

                        command.ExecuteNonQuery();
                    }
                    else
                    {
                        // The provider name is used only in log text: 2 is labelled SQL Server and
                        // any other non-Informix value Oracle.
                        var db = updConfig.DbProvider == 2 ? "SQL Server" : "Oracle";
                        _log.Debug($"{methodTag} - Atualizando versão da TBPARAMETERS banco {db}");

                        if (updConfig.ActualPatchVersion == 0)
                        {
                            // toPatch and ToVersion are ints, so the interpolated SQL can only
                            // contain digits and a possible minus sign.
                            command.CommandText = $"INSERT INTO TBPARAMETERS (TYPE, PARAMETERSXML) VALUES (100, {toPatch})";
                            _log.Debug($"{methodTag} - Inserindo TYPE 100 na TBPARAMETERS banco {db} - Script {command.CommandText}");
                        }
                        else
                        {
                            command.CommandText = $"UPDATE TBPARAMETERS SET PARAMETERSXML = {toPatch} WHERE TYPE = 100";
                            _log.Debug($"{methodTag} - Atualizando parâmetro {toPatch} na TBPARAMETERS para TYPE = 100 banco {db} - Script {command.CommandText}");
                        }
                        command.ExecuteNonQuery();                                                                     

                        command.CommandText = $"UPDATE TBPARAMETERS SET PARAMETERSXML = {updConfig.ToVersion} WHERE TYPE = 0";
                        _log.Debug($"{methodTag} - Atualizando versão da TBPARAMETERS (TYPE = 0) para {updConfig.ToVersion} banco {db} - Script {command.CommandText}");
                        command.ExecuteNonQuery();
                    }

                    trans.Commit();
                }
                catch (Exception e)
                {
                    _log.Error($"{methodTag} - Erro atualizando versão do eForms na TBPARAMETERS. Detalhes: " + e.Message);

                    // trans is still null when BeginTransaction itself threw, and in that case no
                    // rollback is attempted.
                    if (trans != null)
                    {
                        trans.Rollback();
                    }

                    // The rethrow also passes through the outer catch, so a failed write is logged
                    // twice, the second time under the connection-failure message.
                    throw;
                }

                _log.Debug($"{methodTag} - Atualização da TBPARAMETERS realizada com sucesso");
                return new ErrorVO(true, null);
            }
            catch (Exception e)
            {
                _log.Error($"{methodTag} - Falha ao abrir conexão com a base de dados. Detalhes: " + e.Message);
                throw;
            }
            finally
            {
                // The connection is closed and disposed before the transaction object is disposed.
                if (conn != null)
                {
                    if (conn.State != ConnectionState.Closed)
                    {
                        conn.Close();
                    }

                    conn.Dispose();
                }

                if (trans != null)
                {
                    trans.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs one script entry in a fresh transaction on conn, committing on success and rolling
        /// back and rethrowing on failure. The trans argument is replaced at once, so the value
        /// passed in is never used.
        /// </summary>
        public static void ExecuteCommand(IDbCommand command, string databaseCommand, UpdateDatabaseConfiguration updConfig, IDbConnection conn, IDbTransaction trans)
        {
            try
            {
                trans = conn.BeginTransaction();

                command.CommandTimeout = _timeout;
                command.Transaction = trans;
                // The cold table placeholder is replaced before any routing, so all three
                // execution paths see the substituted text.
                command.CommandText = databaseCommand.Replace("<<COLD_TABLE_NAME>>", updConfig.ColdTableName);
                // Text without '|' yields a single element, so Count > 1 means the entry holds
                // several statements.
                List<string> complexStatement = new List<string>(command.CommandText.Split('|'));

                // Tool entries are handed to EFormsUpdateMethods with the text between the first
                // and second '@'; for example, "eFormsTool@Foo" passes "Foo".
                if (command.CommandText.Contains("eFormsTool@"))
                {
                    string[] commands = command.CommandText.Split('@');

                    if (commands.Length > 0)
                    {
                        EFormsUpdateMethods.ExecuteEformsUpdateMethods(commands[1], conn, trans);
                    }
                }
                else if (updConfig.DbProvider == 4 && complexStatement.Count > 1)
                {
                    EFormsUpdateMethods.ExecuteInformixComplexStatement(complexStatement, conn, trans);
                }
                else
                {
                    command.ExecuteNonQuery();
                }

                trans.Commit();
            }
            catch
            {
                // Rolls back and disposes before rethrowing, so the shared connection has no open
                // transaction when ExecuteCommands records the error and moves on.
                trans.Rollback();
                trans.Dispose();
                trans = null;
                throw;
            }
            
        }
    }
}
