/*
 * Starts the updater either as a window or, with the silent option, as a headless run. A silent
 * run resolves a database connection, performs a rollback, preview or update through
 * UpdateOrchestrator, and reports the outcome both in a result file next to the executable and as
 * the process exit code. The connection comes from command-line arguments first, then from the
 * registry. Without one, the run continues in a connector-less mode, except for rollback, which
 * fails. One FileProcessLogger serves every path and is disposed before the process ends.
 */
using System;
using System.IO;
using System.Windows.Forms;
using JalvaTec.eForms.DanfeRtcUpdater.Core;
using JalvaTec.eForms.DanfeRtcUpdater.Logging;
using JalvaTec.eForms.DanfeRtcUpdater.Models;
using JalvaTec.eForms.DanfeRtcUpdater.UI;

namespace JalvaTec.eForms.DanfeRtcUpdater
{
    internal static class Program
    {
        private const string SilentResultFileName = "DanfeRtc.result";

        [STAThread]
        private static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var options = CliOptions.Parse(args);
            var logger = new FileProcessLogger();

            try
            {
                if (options.Silent)
                {
                    var resolved = ResolveConnection(options, logger);
                    // Without a resolved connection the orchestrator still runs, given a
                    // ConnectionInfo whose HasConnector is false.
                    var silentConn = resolved ?? new ConnectionInfo { HasConnector = false };
                    var silentOrchestrator = new UpdateOrchestrator(silentConn, logger, AppDomain.CurrentDomain.BaseDirectory);
                    UpdateResult silentResult;
                    if (options.Rollback)
                    {
                        // Rollback is the one silent action that refuses to run without a
                        // connection; it exits as a failure.
                        if (resolved == null)
                        {
                            logger.Error("Rollback requer conexão com Connector.", null);
                            logger.Dispose();
                            return ExitSilent(false);
                        }

                        silentResult = silentOrchestrator.Rollback(RollbackKind.Automatic);
                    }
                    else if (options.Preview)
                        silentResult = silentOrchestrator.Preview();
                    else
                    {
                        // Publishing to the data center happens when the command line asks for it
                        // or when the orchestrator reports IsDataCenter by itself.
                        bool dc = options.PublishDc || silentOrchestrator.IsDataCenter;
                        silentResult = silentOrchestrator.Execute(options.Force, options.DryRun, dc);
                    }

                    logger.Info("Resultado: " + silentResult.Message);
                    // Environment.Exit in ExitSilent ends the process without running pending
                    // finally blocks, so the log is disposed here first.
                    logger.Dispose();
                    return ExitSilent(silentResult.Success);
                }

                using (logger)
                {
                    Application.Run(new MainForm(logger));
                }

                return 0;
            }
            catch (Exception ex)
            {
                logger.Error("Falha fatal na ferramenta.", ex);
                logger.Dispose();
                if (!options.Silent)
                    MessageBox.Show("Falha ao iniciar: " + ex.Message, "DANFE RTC Updater", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    TryWriteSilentResult(false);
                // After a fatal error both modes exit with code 0, and silent mode also writes "0"
                // to the result file.
                Environment.Exit(0);
                return 0;
            }
        }

        private static int ExitSilent(bool success)
        {
            TryWriteSilentResult(success);
            // Success maps to exit code 1 and failure to 0, the same digits written to the result
            // file.
            int code = success ? 1 : 0;
            Environment.Exit(code);
            return code;
        }

        private static void TryWriteSilentResult(bool success)
        {
            try
            {
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SilentResultFileName);
                // Write errors are swallowed so the exit code is still set after a failed write.
                File.WriteAllText(path, success ? "1" : "0");
            }
            catch
            {
                /* ignored */
            }
        }

        internal static ConnectionInfo ResolveConnection(CliOptions options, FileProcessLogger logger)
        {
            // Command-line arguments take precedence over the registry, and a provider left out
            // defaults to SQL Server.
            if (!string.IsNullOrWhiteSpace(options.ConnectionString))
            {
                return new ConnectionInfo
                {
                    ConnectionString = options.ConnectionString,
                    Provider = options.Provider ?? Connection.DbProviderKind.SqlServer,
                    Source = "Argumentos",
                    HasConnector = true
                };
            }

            var connection = new Connection.RegistryConnectionReader().TryReadConnector();
            if (connection != null)
            {
                logger.Info("Conexão obtida do registro (" + connection.Provider + ").");
                return connection;
            }

            logger.Warn("Connector não encontrado no registro. Modo e-Print/FRM.");
            // Null tells silent callers that there is no connector.
            return null;
        }
    }
}
