using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;
using System.Threading;
using System.Diagnostics;
using log4net;

using JalvaTec.Util;
using JalvaTec.Util.Manager;
using JalvaTec.Framework.Win32;
using JalvaTec.Util.Log;
using JalvaTec.NFe.Impression.Control.Interface;

namespace NFE.Impression.Control.Service
{
    public class ImpressionControlImpl : IImpressionControl
    {
        #region PrivateFields

        private static readonly string FormsImpressionConst = "-Forms_";

        private static readonly int FormsConstSize = 7;

        private static readonly int DocumentGuidSize = 36;

        private DateTime _dateExecution;

        private int _lastId;

        private string _workFolderPrinted;

        private string _workFolderPrintsToConfirm;

        private string _serverName;

        private string _instanceServiceName;

        private bool _sendRegister = true;

        // Logging
        private ILog _log;

        // Work thread
        private Thread _workThread;

        // Lista de arquivos de confirmação de impressão que serão removidos após a confirmação do recebimento.
        private List<string> _filesToDelete = new List<string>();

        private object _lockTable = new object();

        //Formato da mensagem de log de excessão.
        private string FormatMessage = "MENSAGEM: {0} {1} SOURCE: {2} {3} STACKTRACE: {4}";

        private string _serverNameFile = string.Empty;

        private Dictionary<string, DataTable> _dicFilesToPrintedCofirm = new Dictionary<string, DataTable>();

        #endregion

        [DllImport("TORRELIOReadEventLog.dll", EntryPoint = "ReadPrintEvents", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr ReadPrintEvents(ref int lastId, ref int sizeReturn);

        [DllImport("ole32.dll", EntryPoint = "CoTaskMemFree")]
        public static extern void CoTaskMemFree(IntPtr ptr);

        /// <summary>
        /// Construtor para o ImpressionControl.
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="instanceServiceName"></param>
        public ImpressionControlImpl(string serverName, string instanceServiceName)
        {
            BuildImpressionControl(serverName, instanceServiceName);
        }

        /// <summary>
        /// Construtor para o ImpressionControl especificando se deverá ou não enviar o registro no LastNSU
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="instanceServiceName"></param>
        /// <param name="sendRegister"></param>
        public ImpressionControlImpl(string serverName, string instanceServiceName, bool sendRegister = true)
        {
            _sendRegister = sendRegister;
            BuildImpressionControl(serverName, instanceServiceName);
        }

        /// <summary>
        /// Contrói o objeto ImpressionControlImpl.
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="instanceServiceName"></param>
        private void BuildImpressionControl(string serverName, string instanceServiceName)
        {
            // Indica o serviço que o log está sendo gerado.
            LogFactory.CurrentService = CurrentService.ImpressionControlService;

            // Get logger
            _log = LogFactory.Instance.GetLogger(LogFactory.ImpressionControlLog);

            string versao = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + @"\Forms").GetValue("Version").ToString();
            _log.Debug("Versão da Solução e-Forms: " + versao);

            _log.DebugFormat(string.Format("Servidor {0}, Instância {1}: Iniciando o serviço...", serverName, instanceServiceName));

            _serverName = serverName;
            _instanceServiceName = instanceServiceName;

            // Caminho das pastas de trabalho.
            Microsoft.Win32.RegistryKey rkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + @"\Forms", true);

            string path = (string)rkey.GetValue("PathWorkFolder", "");

            if (path.Substring(path.Length - 1, 1) != @"\")
                path += @"\";

            string workFolder = Path.Combine(path,"Forms\\");

            _workFolderPrinted = Path.Combine(workFolder,"PRINTED\\");
            _workFolderPrintsToConfirm = Path.Combine(workFolder, "printstoconfirm\\");

            DateTime lastExec;

            // Get last printed messages log execution time from registry
            try
            {
                lastExec = Convert.ToDateTime(Registry.Read(RegistryRoot.LocalMachine, "SOFTWARE\\JalvaTec\\eForms\\ImpressionControl", "PrintMessageLastExecution-" + serverName + instanceServiceName, DateTime.Now.AddMonths(-1).ToString()));
            }
            catch
            {
                Registry.Write(RegistryRoot.LocalMachine, "SOFTWARE\\JalvaTec\\eForms\\ImpressionControl", "PrintMessageLastExecution-" + serverName + instanceServiceName, DateTime.Now.AddMonths(-1).ToString());
                lastExec = DateTime.Now.AddMonths(-1);
            }

            try
            {
                _lastId = Convert.ToInt32(Registry.Read(RegistryRoot.LocalMachine, "SOFTWARE\\JalvaTec\\eForms\\ImpressionControl", "LastId-" + serverName + instanceServiceName, "0"));
            }
            catch
            {
                Registry.Write(RegistryRoot.LocalMachine, "SOFTWARE\\JalvaTec\\eForms\\ImpressionControl", "LastId-" + serverName + instanceServiceName, "0");
            }

            _log.DebugFormat(string.Format("Servidor {0}, Instância {1}: Configurações carregadas com sucesso.", serverName, instanceServiceName));

            updateDataTable(lastExec);

            // Create and start worker thread
            CreateThread();
        }


        /// <summary>
        /// Cria e inicia o thread responsável pela limpeza da lista de arquivos a serem monitorados.
        /// </summary>
        private void CreateThread()
        {
            _workThread = new Thread(new ThreadStart(StartProcess));
            _workThread.IsBackground = true;
            _workThread.Name = GetThreadName();
            _workThread.Priority = ThreadPriority.Normal;
            _workThread.Start();

            //inicializar garbage collector
            var listnerThread = new Thread(new ThreadStart(ExecuteGarbageCollector));
            listnerThread.Name = "TGB";
            listnerThread.Start();
        }

        /// <summary>
        /// Inicia o thread que atualiza a tabela de controle de impressão.
        /// </summary>
        private void StartProcess()
        {
            while (true)
            {
                // Wait
                Thread.Sleep(60000);
                try
                {
                    updateDataTable(DateTime.Now.AddSeconds(-70));
                }
                catch (Exception ex)
                {
                    _log.DebugFormat("Erro no Impression Control Service. Detalhes: {0}", FormatExceptionMsg(ex));
                }
            }
        }

        /// <summary>
        /// Executa o GC
        /// </summary>
        private void ExecuteGarbageCollector()
        {
            while (true)
            {
                _log.Debug("Executando Garbage Collector");
                GC.Collect();
                Thread.Sleep(60000);
            }
        }

        /// <summary>
        /// Formata as informações da exceção para melhor exibição em arquivo de log.
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        private string FormatExceptionMsg(Exception ex)
        {
            if (ex == null)
                return string.Empty;
            else
            {
                string message = string.IsNullOrEmpty(ex.Message) ? "" : ex.Message;
                string source = string.IsNullOrEmpty(ex.Source) ? "" : ex.Source;
                string stackTrace = string.IsNullOrEmpty(ex.StackTrace) ? "" : ex.StackTrace;

                return String.Format(FormatMessage, message, Environment.NewLine,
                    source, Environment.NewLine, stackTrace);
            }
        }


        /// <summary>
        /// Obtém o nome do thread.
        /// </summary>
        /// <returns></returns>
        private string GetThreadName()
        {
            //INSTANCESERVICENAME default nao exibir na descricao do thread
            string instancia = _instanceServiceName.Replace("JalvaTeceFormsConnectorService", "");
            if (string.IsNullOrEmpty(instancia))
                instancia = "Instância padrão";
            else
                instancia = "Instância " + instancia;

            return "TCE:" + _serverName + "_" + instancia;
        }


        /// <summary>
        /// Atualiza a DataTable que armazena as informações dos arquivos a serem monitorados com novos arquivos.
        /// faz a leitura do evento de impressão dos ultimos segundos de acordo com o checkTime
        /// </summary>
        /// <param name="checkTime"></param>
        public void updateDataTable(DateTime checkTime)
        {
            // Data/hora do inicio da execução da rotina. 
            // Ao final da rotina sera salvo na chave do registro
            // O proximo evento disparado irá compara-lo como sendo o evento inicial.            
            _dateExecution = DateTime.Now;

            int count = 0;
            int sizeReturn = 0;
            
            IntPtr obj = ReadPrintEvents(ref _lastId, ref sizeReturn);

            string retorno = Marshal.PtrToStringAnsi(obj);

            CoTaskMemFree(obj);

            // Convert to xml.
            XmlDocument printEventList = new XmlDocument();

            printEventList.LoadXml(retorno);

            XmlNodeList printEventNodeList = printEventList.GetElementsByTagName("Event");




            foreach (XmlNode node in printEventNodeList)
            {
                if (node.FirstChild.Attributes.Count == 0)
                    continue;

                try
                {
                    _lastId = int.Parse(node.ChildNodes[1].InnerText);
                }
                catch
                { }

                // Pegar a data de quando ocorreu as impressões
                DateTime documentPrintDate = DateTime.Parse(node.FirstChild.Attributes[0].Value.Substring(0, 19), System.Globalization.CultureInfo.InvariantCulture);

                if (documentPrintDate < checkTime)
                {
                    //apesar do nome esperado do documento ser o da chave do evento que enviou para fila de impressão
                    //existe uma validação no connector que o arquivo lido deve ser o correspondente do documento em processamento
                    //+ uma segurança na exclusão dos registros do LastNSU (se o XML de confirmação de impressao não existir no diretorio
                    //o trecho de exclusão nao sera executado, liberando a sequencia de processamento do LastNSU

                    continue;
                }

                int startPosition = node.InnerXml.IndexOf(FormsImpressionConst);

                if (startPosition <= 0)
                    continue;

                string document = "";

                // Indica se é um documento de processos transiational ou CCe.
                int indexFile;

                // CT-e, MDF-e
                if (node.InnerText.IndexOf(".pcl") != -1)
                {
                    document = node.InnerXml.Substring(startPosition - DocumentGuidSize, node.InnerXml.IndexOf(".pcl") - (startPosition - DocumentGuidSize));
                    indexFile = 3;
                }
                // CCe
                else
                {
                    document = node.InnerXml;
                    indexFile = 4;
                }

                try
                {
                    // Get serverName in InnerText
                    var arrayData = document.Split('.');
                    _serverNameFile = arrayData[indexFile];
                }
                catch (Exception)
                {
                    _log.DebugFormat("Erro ao extrair nome do servidor do evento de confirmação de impressão. Nome extraído: \"{0}\" para o xml: {1}", _serverNameFile, node.InnerXml);
                }


                // Existe processo transactional a ser confirmado?
                if (!string.IsNullOrEmpty(document) && File.Exists(_workFolderPrintsToConfirm + document + ".txt"))
                {
                    IsOpen(_workFolderPrintsToConfirm + document + ".txt");

                    StreamReader sttr = new StreamReader(_workFolderPrintsToConfirm + document + ".txt");

                    string rowAllText = string.Empty;

                    while ((rowAllText = sttr.ReadLine()) != null)
                    {
                        var start = 0;
                        var end = rowAllText.IndexOf(".");

                        // Evento Event Viewer (ECF)
                        var eventLogId = rowAllText.Substring(start, end);

                        start = rowAllText.IndexOf(".") + 1;
                        end = rowAllText.IndexOf(".", start) - start;

                        // Indica o ID do documento.
                        var logDocId = rowAllText.Substring(start, end);

                        var m = Regex.Match(rowAllText, "(NFe|CTe|MDFe)[A-Za-z0-9]{44}");
                        var fileKey = m.Success ? m.Value.RemoveDocumentKeyPrefix() : String.Empty;

                        SetServerNameInDictionary(_serverNameFile);

                        // Insere os dados do documento na data table.
                        var newRow = _dicFilesToPrintedCofirm[_serverNameFile].NewRow();

                        newRow["LOGDOCID"] = Convert.ToInt64(logDocId);
                        newRow["DATE"] = documentPrintDate;
                        newRow["KEY"] = fileKey;
                        newRow["ID"] = _lastId;

                        lock (_lockTable)
                        {
                            _dicFilesToPrintedCofirm[_serverNameFile].Rows.Add(newRow);
                        }

                        count += 1;
                    }

                    sttr.Close();

                    lock (_lockTable)
                    {
                        _filesToDelete.Add(_workFolderPrintsToConfirm + document + ".txt");
                    }
                }
                // Processo normal
                else
                {
                    // Evento Event Viewer (ECF)
                    var eventLogId = node.InnerXml.Substring(startPosition + FormsConstSize, node.InnerXml.IndexOf(".", startPosition) - (startPosition + FormsConstSize));

                    // Imprime o document GUID apenas para CT-e. Para CCe o GUID do Event Viewer é o próprio id do arquivo impresso.
                    var guid = node.InnerXml.Substring(startPosition - DocumentGuidSize, DocumentGuidSize);

                    startPosition = node.InnerXml.IndexOf(".", startPosition);

                    // Indica o ID do documento.
                    var logDocId = node.InnerXml.Substring(startPosition + 1, node.InnerXml.IndexOf(".", startPosition + 1) - startPosition - 1);

                    // FileKey do documento.
                    startPosition = node.InnerXml.IndexOf(".", startPosition + 1);

                    var fileKey = node.InnerXml.Substring(startPosition + 1, node.InnerXml.IndexOf(".", startPosition + 1) - startPosition - 1);

                    // Nome do server.
                    startPosition = node.InnerXml.IndexOf(".", startPosition + 1);

                    var serverName = node.InnerXml.Substring(startPosition + 1, node.InnerXml.IndexOf(".", startPosition + 1) - startPosition - 1);

                    // Nome da instância.
                    startPosition = node.InnerXml.IndexOf(".", startPosition + 1);

                    var instanceName = node.InnerXml.Substring(startPosition + 1, node.InnerXml.IndexOf(".", startPosition + 1) - startPosition - 1);

                    if (serverName != _serverName || instanceName != _instanceServiceName)
                        continue;


                    if (CheckForPrinteds(eventLogId, logDocId, fileKey, guid))
                    {
                        SetServerNameInDictionary(_serverNameFile);

                        // Insere os dados do documento na data table.
                        var newRow = _dicFilesToPrintedCofirm[_serverNameFile].NewRow();

                        newRow["LOGDOCID"] = Convert.ToInt64(logDocId);
                        newRow["DATE"] = documentPrintDate;
                        newRow["KEY"] = fileKey;
                        newRow["ID"] = _lastId;

                        lock (_lockTable)
                        {
                            _dicFilesToPrintedCofirm[_serverNameFile].Rows.Add(newRow);
                        }

                        count += 1;
                    }                    
                }
            }

            if (count != 0)
            {
                _log.DebugFormat(string.Format("Buscando logs no eventviewer: {0} registro(s) encontrado ", count));
            }
        }

        private void IsOpen(string strFile)
        {
            bool isMoveOk = false;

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

                    // Dorme 500 milisegundos e tenta novamente.
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Verifica a existência do server name no dicionário. 
        /// Se o servidor não existir na lista, será criada a lista e os campos que irão compor cada linha da lista para poder receber mensagens de arquivos processados pdo servidor em específico.
        /// </summary>
        /// <param name="serverNameConnector"></param>
        private void SetServerNameInDictionary(string serverNameConnector)
        {
            if (!_dicFilesToPrintedCofirm.ContainsKey(serverNameConnector))
            {
                _dicFilesToPrintedCofirm.Add(serverNameConnector, new DataTable());

                _dicFilesToPrintedCofirm[serverNameConnector].Columns.Add("LOGDOCID", Type.GetType("System.Int64"));
                _dicFilesToPrintedCofirm[serverNameConnector].Columns.Add("DATE", Type.GetType("System.DateTime"));
                _dicFilesToPrintedCofirm[serverNameConnector].Columns.Add("KEY", Type.GetType("System.String"));
                _dicFilesToPrintedCofirm[serverNameConnector].Columns.Add("ID", Type.GetType("System.Int32"));
            }
        }

        /// <summary>
        /// Verifica se existem xml impressores.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="logDocId"></param>
        /// <param name="documentKey"></param>
        /// <param name="guid"></param>
        /// <returns></returns>
        private bool CheckForPrinteds(string document, string logDocId, string documentKey, string guid) 
        {
            string fullFileXml = string.Format("{0}printed_{1}_{2}_{3}_{4}.txt", _workFolderPrinted, document, logDocId, documentKey, guid);
            if (!File.Exists(fullFileXml))
                return true;
            string text = string.Empty;
            int totalImpressora = 0;
            int totalConfirmacao = 0;
            using (StreamReader streamReader = new StreamReader(new FileStream(fullFileXml, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite)))
            {
                text = streamReader.ReadToEnd();
                string[] registro = text.Split(';');
                //Cuidar para que nao de problema de read/write condition exception
                //que sao gerados quando o conector trabalha com documentos COD058 DACTE SC    
                if (!document.Equals(registro[0]))
                {
                    return false;
                }
                else
                {
                    totalImpressora = int.Parse(registro[1]);
                    totalConfirmacao = int.Parse(registro[2]);

                    if (totalConfirmacao < totalImpressora)
                        totalConfirmacao++;

                    text = registro[0] + ";" + registro[1] + ";" + totalConfirmacao.ToString();
                }
            }

            using (StreamWriter streamWriter2 = new StreamWriter(new FileStream(fullFileXml, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite)))
            {
                streamWriter2.Write(text);
            }
            return totalImpressora == totalConfirmacao;
        }

        /// <summary>
        /// Retorna a DataTable com as informações dos arquivos de impressão confirmada.
        /// </summary>
        /// <returns></returns>
        public DataTable getDocumentsPrinted(string serverName, string instanceServiceName)
        {
            _log.DebugFormat(string.Format("Servidor {0}, Instância {1}. Solicitada impressões pelo Connector", serverName, instanceServiceName));

            DataTable dt;
            // Obtém os dados dos documentos a serem gravados na base.
            lock (_lockTable)
            {
                if (!_dicFilesToPrintedCofirm.ContainsKey(serverName))
                    dt = new DataTable();
                else
                {
                    dt = _dicFilesToPrintedCofirm[serverName].Copy();
                    _dicFilesToPrintedCofirm[serverName].Rows.Clear();
                }
            }
            if(_sendRegister)
            {
                //Atualiza o registro para ser utilizado como o inicio da próxima execucao.
                setLastEventProcessed(serverName, instanceServiceName, _dateExecution.ToString(), _lastId);
            }

            _log.DebugFormat("Servidor {0}, Instância {1}. Retornado {2} registro(s)", serverName, instanceServiceName, dt.Rows.Count);


            return dt;
        }

        /// <summary>
        /// Atualiza informações que serão necessárias para ser usado na proxima execução
        /// </summary>
        /// <param name="serverName">Nome do servidor</param>
        /// <param name="instanceServiceName">Instância</param>
        /// <param name="lastExecDate"></param>
        public void setLastEventProcessed(string serverName, string instanceServiceName, string lastExecDate, int _lastId)
        {
            DateTime dtCheckTime;
            if (!DateTime.TryParse(lastExecDate, out dtCheckTime))
            {
                dtCheckTime = DateTime.Now;
            }

            // Salva o registro de execução.
            Registry.Write(RegistryRoot.LocalMachine, "SOFTWARE\\JalvaTec\\eForms\\ImpressionControl", "PrintMessageLastExecution-" + serverName + instanceServiceName, dtCheckTime.ToString());

            // Salva o ultimo ID.
            Registry.Write(RegistryRoot.LocalMachine, "SOFTWARE\\JalvaTec\\eForms\\ImpressionControl", "LastId-" + serverName + instanceServiceName, _lastId.ToString());

            // Remove os arquivos que estão na lista de arquivos a serem monitorados.
            string[] files;
            lock (_lockTable)
            {
                files = _filesToDelete.ToArray();
            }
            foreach(string file in files)
            {
                try
                {
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }
                }
                catch (Exception ex)
                {
                    string message = string.Format("Não foi possível excluir o arquivo: {0}. Mensagem: {1}", file, ex.Message);
                    EventLog.WriteEntry("ImpressionControl", message, EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// Método que testa a conexão do servidor com o conector.
        /// </summary>
        /// <returns>Retorna true se a conexão for estabelecida.</returns>
        public bool testConnection()
        {
            return true;
        }

        /// <summary>
        /// RETORNA OS REGISTROS DAS IMPRESSÕES REALIZADAS E CONSOLIDADAS E ASSIM COMO OS STATUS CONSOLIDADOS PELOS USUÁRIOS NO MONITOR
        /// </summary>
        /// <param name="serverName">Nome do servidor</param>
        /// <param name="instanceServiceName">Instância</param>
        /// <param name="sendRegister">Valor que indica se será ou não enviado informação de atualização de NSU com o método setLastEventProcessed</param>
        /// <returns></returns>
        public DataTable getDocumentsPrinted(string serverName, string instanceServiceName, bool sendRegister)
        {
            _sendRegister = sendRegister;
            return getDocumentsPrinted(serverName, instanceServiceName);
        }
    }
}
