/*
 * Runs as a Windows service that publishes ImpressionControl over a .NET Remoting TCP channel and
 * periodically deletes old work files. OnStart sets up logging and an unhandled-exception handler,
 * reads or creates the port in the registry, and registers the remoting type and channel. It then
 * resolves the PRINTED and printstoconfirm folders and starts a cleanup thread that uses them.
 * That thread runs ClearFiles once a day for each folder, each with its own retention, while
 * IsOpen waits a bounded time for a busy file. OnStop only unregisters the channel.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Runtime.Remoting;
using System.Diagnostics;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using JalvaTec.NFe.Impression.Control.Interface;
using log4net;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Util.Manager;

namespace NFE.Impression.Control.Service
{
    public class Service1 : ServiceBase
    {
        /// <summary>
        /// TCP port for the remoting channel, taken from CheckRegeditValues; it is 4195 when the
        /// registry gives no other value.
        /// </summary>
        private int port;

        // Canal Remoting.
        private TcpServerChannel _tcpChannelRemoting;

        // Criação da thread para limpar os arquivos da pasta "printsToConfirm" e Printed.
        private Thread _clearThread;

        // Objeto responsável por armazenar as mensagens de log.
        private ILog _log;

        /// <summary>
        /// Both folder paths stay empty if LoadRegValues fails; ClearFiles then returns early
        /// because Directory.Exists is false for an empty path.
        /// </summary>
        private string _printedPath = string.Empty;

        private string _printsToConfirmPath = string.Empty;

        public Service1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Process entry point: hands the single service instance to the Service Control Manager,
        /// which then calls OnStart and OnStop.
        /// </summary>
        private static void Main()
        {
            ServiceBase[] ServicesToRun;

            ServicesToRun = new ServiceBase[]
			{
				new Service1()
			};

            ServiceBase.Run(ServicesToRun);

        }

        /// <summary>
        /// Iniciará o serviço.
        /// </summary>
        /// <param name="args"></param>
        protected override void OnStart(string[] args)
        {
            // Indica o serviço que o log está sendo gerado.
            LogFactory.CurrentService = CurrentService.ImpressionControlService;

            // Get logger
            _log = LogFactory.Instance.GetLogger(LogFactory.ImpressionControlLog);

            AppDomain currentDomain = AppDomain.CurrentDomain;

            // Registered before the rest of the setup so that exceptions escaping threads started
            // afterwards are still recorded in the event log.
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

            _log.Debug("Iniciando o serviço Impression Control");

            port = CheckRegeditValues();

            _log.DebugFormat("Registrando o canal remoting na porta {0}", port);
            // SingleCall creates a new ImpressionControl for every remote call, so any state that
            // must survive between calls lives in that class's static dictionary.
            RemotingConfiguration.RegisterWellKnownServiceType(
                typeof(ImpressionControl), "ImpressionControl", WellKnownObjectMode.SingleCall);

            // Binding the port can throw, for example when it is already in use; the exception
            // leaves OnStart and the service fails to start.
            _tcpChannelRemoting = new TcpServerChannel(port);

            System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel(_tcpChannelRemoting);
            _log.Debug("Canal remoting registrado com sucesso");

            _log.Debug("Serviço Impression Control iniciado com sucesso");

            // Must run before the cleanup thread starts, because ClearOldFiles reads the paths set
            // here.
            LoadRegValues();

            // Inicializa a thread para limpar os arquivos da pasta "printsToConfirm".
            _clearThread = new Thread(new ThreadStart(ClearOldFiles));

            // Nome do thread de limpeza.
            _clearThread.Name = "TLD";

            // Created without setting IsBackground, so it is a foreground thread that loops until
            // the process ends.
            _clearThread.Start();
        }

        private void LoadRegValues()
        {
            try
            {
                // Caminho das pastas de trabalho.
                RegistryKey rkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + @"\Forms", true);

                string path = (string)rkey.GetValue("PathWorkFolder", "");

                // An empty PathWorkFolder makes Substring(-1, 1) throw
                // ArgumentOutOfRangeException, and a missing Forms key leaves rkey null so
                // GetValue throws; both land in the catch and leave the paths empty.
                if (path.Substring(path.Length - 1, 1) != @"\")
                    path += @"\";

                string workFolder = Path.Combine(path, "Forms\\");

                _printedPath = Path.Combine(workFolder, "PRINTED\\");

                _printsToConfirmPath = Path.Combine(workFolder, "printstoconfirm\\");
            }
            catch(Exception ex)
            {
                string message = string.Format("Erro ao tentar ler valores do registro. Mensagem: {0}", ex.Message);
                // Reported only to the event log and not rethrown, so the service keeps running
                // while ClearFiles skips the empty paths.
                EventLog.WriteEntry("ImpressionControl", message, EventLogEntryType.Error);
            }
        }

        private void ClearFiles(string filePath, int retentionDays)
        {
            DateTime limitDate;
            DateTime creationDate;
            string[] files;

            try
            {
                if (!Directory.Exists(filePath)) return;

                _log.DebugFormat("Iniciando a limpeza do diretório {0}. Removendo arquivos criados a mais de {1} dias", filePath, retentionDays);

                // retentionDays is negative and counts back from midnight today; with -7 on day D,
                // the limit is D-7.
                limitDate = DateTime.Now.Date.AddDays(retentionDays);

                files = Directory.GetFiles(filePath);

                foreach (string file in files)
                {
                    creationDate = File.GetCreationTime(file);

                    // Keeps only files created after the limit day; a file created on the limit
                    // day compares equal and is deleted, so with -1 anything created yesterday or
                    // earlier is removed.
                    if (creationDate.Date.CompareTo(limitDate) > 0) continue;

                    // Tenta remover.
                    try
                    {
                        // Throws after repeated failures; the inner catch then logs the error and
                        // moves on, leaving this file for the next daily pass.
                        IsOpen(file);

                        _log.DebugFormat("Removendo arquivo {0}", file);

                        File.Delete(file);

                        _log.DebugFormat("Arquivo {0} removido com sucesso", file);
                    }
                    catch (Exception ex)
                    {
                        _log.ErrorFormat("Não foi possível remover o arquivo {0} pelo seguinte motivo {1}", file, ex.Message);

                        string message = string.Format("Não foi possível excluir o arquivo: {0}. Mensagem: {1}", file, ex.Message);
                        EventLog.WriteEntry("ImpressionControl", message, EventLogEntryType.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro fazendo a limpeza do diretório {0}. Removendo arquivos criados a mais de {1} dias. Detalhes: {2}", filePath, retentionDays, ex.Message);

                string message = string.Format("Erro ao limpar arquivos do diretório {0}. Mensagem: {1}", filePath, ex.Message);
                EventLog.WriteEntry("ImpressionControl", message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Waits until the file can be moved onto itself, treating a failed move as the file being
        /// busy. Unlike the worker's version, it rethrows after 20 failures, which is about 9.5
        /// seconds of waiting (19 sleeps of 500 ms).
        /// </summary>
        private void IsOpen(string strFile)
        {
            bool isMoveOk = false;
            int attempts = 0;

            // Enquanto não estiver disponivel o arquivo.
            while (!isMoveOk)
            {
                try
                {
                    // Tenta fazer um move para o proprio arquivo, caso consiga significa que o arquivo não esta em uso.
                    File.Move(strFile, strFile);

                    isMoveOk = true;
                }
                catch
                {
                    isMoveOk = false;

                    // Desiste após várias tentativas; o arquivo será tratado na próxima execução.
                    if (++attempts >= 20)
                        throw;

                    // Dorme 500 milisegundos e tenta novamente.
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Thread responsável por remover os arquivos antigos que estão na pasta printsToConfirm e Printed.
        /// </summary>
        private void ClearOldFiles()
        {
            // The first pass runs as soon as the thread starts, then one pass follows each sleep.
            while (true)
            {
                // Remove os arquivos criados a mais de 7 dias.
                ClearFiles(_printedPath, -7);

                // Remove os arquivos criados a mais de um dia.
                ClearFiles(_printsToConfirmPath, -1);

                // 86,400,000 ms is 24 hours.
                Thread.Sleep(86400000);
            }
        }

        /// <summary>
        /// Captura as exceptions não tratadas pelo serviço.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            EventLog log = new EventLog();
            log.Source = "JalvaTec ImpressionControl Service";

            // ExceptionObject need not be an Exception, and writing to the event log can fail; the
            // empty catch absorbs either case so the handler itself never throws.
            try
            {
                Exception ex = (Exception)e.ExceptionObject;
                log.WriteEntry(ex.Message, EventLogEntryType.Error);
                log.WriteEntry(ex.StackTrace, EventLogEntryType.Information);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the remoting port. On first run it creates the ImpressionControl key with Port
        /// "4195" and copies PrintMessageLastExecution from the Forms key when that value exists
        /// there.
        /// </summary>
        private int CheckRegeditValues()
        {
            string regSubKeyName = @"Software\JalvaTec\eForms\ImpressionControl";
            string regSubKeyName2 = @"Software\JalvaTec\eForms\Forms";
            string regValueName = "Port";
            string regValueName2 = "PrintMessageLastExecution";

            // Pegar o valor da porta configurada!

            int port;

            RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regSubKeyName, true);

            if (key == null)
            {
                RegistryKey key2 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(regSubKeyName2, true);
                key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(regSubKeyName);
                key.SetValue(regValueName, "4195");

                if (key2 != null && key2.GetValue("PrintMessageLastExecution") != null)
                    key.SetValue(regValueName2, key2.GetValue("PrintMessageLastExecution").ToString());

                port = 4195;
            }
            else
            {
                // Convert.ToInt16 limits the port to 32767; a non-numeric or larger value throws
                // FormatException or OverflowException, which leaves OnStart uncaught.
                port = Convert.ToInt16(key.GetValue(regValueName, "4195").ToString());
            }

            return port;
        }

        /// <summary>
        /// Irá terminar o serviço.
        /// </summary>
        protected override void OnStop()
        {
            try
            {
                // Unregistering throws if the channel was never registered, for example when
                // OnStart failed before registering it; that is ignored so stopping always
                // completes.
                System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(_tcpChannelRemoting);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Necessário para poder dar dispose no container.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent, so it is null only if that method did
            // not run.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ServiceName must match the name the service is installed under, or the Service Control
        /// Manager cannot start it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "NFEImpressionControl";
        }

        private System.ComponentModel.IContainer components = null;
    }
}
