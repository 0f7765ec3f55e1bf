using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using log4net;
using Microsoft.Win32;
using JalvaTec.eForms.Connector.DatabaseIntegration;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Util.Manager;
using Oblato.Parser;


namespace JalvaTec.NFe.DatabaseIntegration
{
    /// <summary>
    /// Implementação da Interface de integração com o Sql Server.
    /// </summary>
    public class DatabaseIntegrationImpl
        : IERPIntegration
    {
        #region Members


        /// <summary>
        /// _lockObjectConfig guards configuration lookup and the connection-state map. lockObject
        /// serialises ProcessFiles. Both locks are static and shared by every instance, while
        /// _checkedConnections belongs to each instance.
        /// </summary>
        private static readonly object _lockObjectConfig = new object();
        private static readonly object lockObject = new object();

        private IDatabaseIntegrationService _service;

        private IIntegrationService _integrationService;

        private ILog _log;

        /// <summary>
        /// Holds one entry per integration id. An entry is true once a connection check succeeded,
        /// and false before the first check or after SetOffline. Entries are created only in
        /// GetIntegration. IsConnected and SetOffline index the map directly, so the configuration
        /// passed to IsConnected must have come from GetIntegration on this same instance or the
        /// lookup throws KeyNotFoundException.
        /// </summary>
        private IDictionary<long, bool> _checkedConnections = new Dictionary<long, bool>();

        #endregion //Members

        #region Constructor

        /// <summary>
        /// Construtor.
        /// </summary>
        public DatabaseIntegrationImpl()
        {
            _service = (IDatabaseIntegrationService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DatabaseIntegration);
            _integrationService = (IIntegrationService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Integration);
            _log = LogFactory.Instance.GetLogger(LogFactory.DatabaseIntegration);
        }

        #endregion //Constructor

        /// <summary>
        /// Consulta as configurações da integração.
        /// </summary>
        /// <param name="id">Id da integração.</param>
        /// <returns>Configuração de integração.</returns>
        private DatabaseIntegrationVO GetIntegration(long id)
        {
            lock (_lockObjectConfig)
            {
                _log.Debug("Buscando configuração de integração para realizar a montagem do retorno.");
                DatabaseIntegrationVO integration = (DatabaseIntegrationVO)_integrationService.GetIntegration(id);

                // An unknown id yields a new configuration whose only assigned value is FilePath,
                // taken from the registry work folder. Every other field keeps the VO's own
                // defaults.
                if (integration == null)
                {
                    integration = new DatabaseIntegrationVO();

                    //Verifica se existe o valor no registro.
                    integration.FilePath = PathTemp;
                }

                _log.Debug("Configuração de integração carregada com sucesso.");

                // An existing entry is never overwritten here, so an integration already known to
                // be online stays online across repeated lookups.
                if (!_checkedConnections.ContainsKey(integration.Id))
                    _checkedConnections[integration.Id] = false;
                
                return integration;
            }
        }

        public bool IsConnected(DatabaseIntegrationVO integration)
        {
            lock (_lockObjectConfig)
            {
                // The check only runs while the flag is false. Once it is true, the database is
                // not probed again until SetOffline resets it, so a failed insert is what triggers
                // the next check.
                if (!_checkedConnections[integration.Id])
                {
                    // The replay below runs inside this lock. GetIntegration, SetOffline and other
                    // IsConnected callers wait until every pending file has been processed, and so
                    // do the Call* methods, which hold up their callers.
                    _checkedConnections[integration.Id] = _service.CheckConnection(integration);

                    //Executa síncrono, pois está com a trava (lock) setada
                    if (_checkedConnections[integration.Id])
                        ProcessFiles(integration);
                }
            }

            // This read happens after the lock is released. The result is whatever the map holds
            // at that moment, and another thread may already have changed it through SetOffline.
            if (_checkedConnections[integration.Id])
                _log.Debug(string.Format("Conexão com a tabela \"{0}\" está estável para a integração \"{1}\" (ID {2}).", integration.TableName, integration.Name, integration.Id));
            else
                _log.Error(string.Format("Falha de conexão com a tabela \"{0}\" para a integração \"{1}\" (ID {2}).", integration.TableName, integration.Name, integration.Id));
            
            return _checkedConnections[integration.Id];
        }

        /// <summary>
        /// After this call, the next IsConnected probes the database again and replays pending
        /// files if the probe succeeds.
        /// </summary>
        public void SetOffline(DatabaseIntegrationVO integration)
        {
            lock (_lockObjectConfig)
            {
                _checkedConnections[integration.Id] = false;
            }
        }

        /// <summary>
        /// Diretório temporário da aplicação, onde estarão todos os arquivos de integração caso a
        /// integração não esteja configurada.
        /// </summary>
        public string PathTemp
        {
            get
            {
                // The key is opened writable. A missing PathWorkFolder falls back to "c:\\". No
                // separator is added, so the stored value must end with a backslash. For example,
                // "c:\\" gives "c:\\DatabaseIntegration".
                RegistryKey oKey = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Connector", true);
                return (string)oKey.GetValue("PathWorkFolder", "c:\\") + "DatabaseIntegration";
            }
        }


        #region Interface
        /// <summary>
        /// Envia os arquivos para integração da NFe,
        /// </summary>
        /// <param name="xml">XML de retorno do Sefaz.</param>
        /// <param name="integrationId">Id da integração.</param>
        public void CallReturnSend(string xml, long integrationId)
        {
            // Each Call* method resolves the configuration synchronously on the caller's thread,
            // including any registry read, and then queues the work. It returns before the insert
            // happens, and queued items have no guaranteed order between them.
            DatabaseIntegrationVO integration = GetIntegration(integrationId);
            ThreadPool.QueueUserWorkItem(new ExecuteReturnSend(_service, this, integration).Execute, xml);
        }

        /// <summary>
        /// Envia os arquivos para integração da DPEC,
        /// </summary>
        /// <param name="xml">XML de retorno do Sefaz.</param>
        /// <param name="integrationId">Id da integração.</param>
        public void CallReturnDPEC(string xml, long integrationId)
        {
            DatabaseIntegrationVO integration = GetIntegration(integrationId);
            ThreadPool.QueueUserWorkItem(new ExecuteReturnDPEC(_service, this, integration).Execute, xml);
        }

        /// <summary>
        /// Envia os arquivos para integração da EPEC
        /// </summary>
        /// <param name="xml">XML de retorno do Sefaz.</param>
        /// <param name="integrationId">Id da integração.</param>
        public void CallReturnEPEC(string xml, long integrationId)
        {
            DatabaseIntegrationVO integration = GetIntegration(integrationId);
            ThreadPool.QueueUserWorkItem(new ExecuteReturnEPEC(_service, this, integration).Execute, xml);
        }

        /// <summary>
        /// Envia os arquivos para integração de cancelamento de NFe,
        /// </summary>
        /// <param name="xml">XML de retorno do Sefaz.</param>
        /// <param name="integrationId">Id da integração.</param>
        public void CallReturnCancel(string xml, long integrationId)
        {
            DatabaseIntegrationVO integration = GetIntegration(integrationId);
            ThreadPool.QueueUserWorkItem(new ExecuteReturnCanc(_service, this, integration).Execute, xml);
        }

        /// <summary>
        /// Envia os arquivos para integração de inutilização de NFe.
        /// </summary>
        /// <param name="xml">XML de retorno do Sefaz.</param>
        /// <param name="integrationId">Id da integração.</param>
        public void CallReturnInut(string xml, long integrationId)
        {
            DatabaseIntegrationVO integration = GetIntegration(integrationId);
            ThreadPool.QueueUserWorkItem(new ExecuteReturnInut(_service, this, integration).Execute, xml);
        }

        /// <summary>
        /// Intentionally empty for this integration kind, as is CallConnection.
        /// </summary>
        public void CallAbort(string key, long integrationId)
        {

        }

        public void CallConnection(long integrationId)
        {

        }

        /// <summary>
        /// Grava a impressão da impressão.
        /// </summary>
        /// <param name="key">Chave da NFe.</param>
        /// <param name="printed">Status da Impressão.</param>
        /// <param name="integrationId">Id da integração.</param>
        public void CallPrint(string key, bool printed, int tpImp, int tpOp, long integrationId)
        {
            DatabaseIntegrationVO integration = GetIntegration(integrationId);
            // PrintVO exists to bundle the four values, because a WaitCallback accepts only one
            // state object.
            ThreadPool.QueueUserWorkItem(new ExecuteReturnPrint(_service, this, integration).Execute, new PrintVO(key, printed, tpImp, tpOp));
        }

        /// <summary>
        /// Envio do arquivo de retorno de erro.
        /// </summary>
        /// <param name="txt">Erro.</param>
        /// <param name="integrationID">Id da integração.</param>
        public void CallReturnError(string txt, long integrationID)
        {
            var integration = GetIntegration(integrationID);
            ThreadPool.QueueUserWorkItem(new ExecuteReturnError(_service, this, integration).Execute, txt);
        }

        /// <summary>
        /// Envia os arquivos para integração de substituicao
        /// </summary>
        /// <param name="xml">XML de retorno do Sefaz.</param>
        /// <param name="integrationID">Id da integração.</param>
        public void CallSubstitute(string xml, long integrationID)
        {
            //CT-e
            DatabaseIntegrationVO integration = GetIntegration(integrationID);
            ThreadPool.QueueUserWorkItem(new ExecuteReturnRelated(_service, this, integration).Execute, xml);
        }

        /// <summary>
        /// Envia os arquivos para integração de evento
        /// </summary>
        /// <param name="xml">XML de retorno do Sefaz.</param>
        /// <param name="integrationID">Id da integração.</param>
        public void CallReturnEvent(string xml, long integrationID)
        {
            DatabaseIntegrationVO integration = GetIntegration(integrationID);
            ThreadPool.QueueUserWorkItem(new ExecuteReturnEvent(_service, this, integration).Execute, xml);
        }

        /// <summary>
        /// Envia os arquivos para integração de procEvento
        /// </summary>
        /// <param name="xml">XML de retorno do Sefaz.</param>
        /// <param name="integrationID">Id da integração.</param>
        public void CallReturnProcEvent(string xml, long integrationID)
        {
            DatabaseIntegrationVO integration = GetIntegration(integrationID);
            ThreadPool.QueueUserWorkItem(new ExecuteReturnProcEvent(_service, this, integration).Execute, xml);
        }

        /// <summary>
        /// Envia os arquivos de retorno de rejeicao da AD-e
        /// </summary>
        /// <param name="xml">XML de retorno do Sefaz.</param>
        /// <param name="integrationID">Id da integração.</param>
        public void CallReturnRejectionADe(string xml, long integrationID)
        {
            DatabaseIntegrationVO integration = GetIntegration(integrationID);
            ThreadPool.QueueUserWorkItem(new ExecuteReturnADe(_service, this, integration).Execute, xml);
        }

        /// <summary>
        /// Envia os arquivos de retorno do Auditor NF-e
        /// </summary>
        /// <param name="xml">XML de retorno do Sefaz.</param>
        /// <param name="integrationID">Id da integração.</param>
        public void CallReturnAuditorNFe(string xml, long integrationID)
        {
            DatabaseIntegrationVO integration = GetIntegration(integrationID);
            ThreadPool.QueueUserWorkItem(new ExecuteReturnAuditorNFe(_service, this, integration).Execute, xml);
        }

        /// <summary>
        /// Envia os arquivos de retorno de NFes não encerradas.
        /// </summary>
        /// <param name="xml">XML de retorno do Sefaz.</param>
        /// <param name="integrationID">Id da integração.</param>
        public void CallReturnConsNotClosed(string xml, long integrationID)
        {
            DatabaseIntegrationVO integration = GetIntegration(integrationID);
            ThreadPool.QueueUserWorkItem(new ExecuteReturnConsNotClosed(_service, this, integration).Execute, xml);
        }

        /// <summary>
        /// Envia os arquivos de retorno de boleto.
        /// </summary>
        /// <param name="xml">XML de retorno do Sefaz.</param>
        /// <param name="integrationID">Id da integração.</param>
        public void CallReturnBol(string xml, long integrationID)
        {
            DatabaseIntegrationVO integration = GetIntegration(integrationID);
            ThreadPool.QueueUserWorkItem(new ExecuteReturnBol(_service, this, integration).Execute, xml);
        }

        /// <summary>
        /// Envia os arquivos de retorno do RECOPI.
        /// </summary>
        /// <param name="xml">XML de retorno do Sefaz.</param>
        /// <param name="integrationID">Id da integração.</param>
        public void CallReturnRecopi(string xml, long integrationID)
        {
            DatabaseIntegrationVO integration = GetIntegration(integrationID);
            ThreadPool.QueueUserWorkItem(new ExecuteReturnRecopi(_service, this, integration).Execute, xml);
        }

        /// <summary>
        /// Envia os arquivos de retorno de Pix.
        /// </summary>
        /// <param name="xml">XML de retorno do Sefaz.</param>
        /// <param name="integrationID">Id da integração.</param>
        public void CallReturnPix(string xml, long integrationID)
        {
            DatabaseIntegrationVO integration = GetIntegration(integrationID);
            ThreadPool.QueueUserWorkItem(new ExecuteReturnPix(_service, this, integration).Execute, xml);
        }
        #endregion //Interface

        /// <summary>
        /// Obtém a chave do arquivo.
        /// </summary>
        /// <param name="xml">XML</param>
        /// <returns>Chave do arquivo.</returns>
        public static string GetKey(string xml)
        {
            // Precedence works like this. First comes the Id of the proc wrapper (NF-e, CT-e or
            // MDF-e). A DocumentErrors key then overrides it. After that come the fallback tags in
            // the listed order, each tried only while the key is still null or empty. The result
            // can remain null or empty when no tag matches.
            var xmlManipulation = new XmlManipulation();

            string key = null;
            if (xml.IndexOf("<nfeProc") > -1)
                key = xmlManipulation.TagSeekAttribute(xml.ToString(), "infNFe", "Id")?.RemoveDocumentKeyPrefix();
            else if (xml.IndexOf("<cteProc") > -1)
                key = xmlManipulation.TagSeekAttribute(xml.ToString(), "infCte", "Id")?.RemoveDocumentKeyPrefix();
            else if (xml.IndexOf("<mdfeProc") > -1)
                key = xmlManipulation.TagSeekAttribute(xml.ToString(), "infMDFe", "Id")?.RemoveDocumentKeyPrefix();

            // This is deliberately not an else-if, so a DocumentErrors key replaces a key already
            // taken from a proc wrapper.
            if (xml.IndexOf("<DocumentErrors>") > -1)
                key = xmlManipulation.TagSeek(uUtil.RemoveNamespaceFromXml(xml), "DocumentKey", "DocumentErrors").RemoveDocumentKeyPrefix();

            if (string.IsNullOrEmpty(key))
                key = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "chNFe");
            if (string.IsNullOrEmpty(key))
                key = xmlManipulation.TagSeek(xml.ToString(), "chCTe");
            if (string.IsNullOrEmpty(key))
                key = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "chMDFe");
            if (string.IsNullOrEmpty(key))
                key = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "chaveOriginal");
            if (string.IsNullOrEmpty(key))
                key = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "chave");
            if (string.IsNullOrEmpty(key))
                key = xmlManipulation.TagSeekAttribute(xml.ToString(), "validNFe", "chNFe")?.RemoveDocumentKeyPrefix();

            return key;
        }

        
        /// <summary>
        /// Cria o diretório caso o mesmo não exista. 
        /// </summary>
        /// <param name="pPath">Diretório a ser verificado</param>
        /// <returns>Caminho.</returns>
        private string VerifyAndCreateFolder(string pPath)
        {
            if (!Directory.Exists(pPath))
                Directory.CreateDirectory(pPath);

            return pPath;
        }

        /// <summary>
        /// Realiza o processamento de arquivos pendentes.
        /// </summary>
        /// <param name="config">Configurações da integração.</param>
        public void ProcessFiles(DatabaseIntegrationVO config)
        {
            // The lock is static, so replays for different integrations also run one at a time.
            lock (lockObject)
            {
                _log.DebugFormat("Recuperando arquivos de integração pendentes dos subdiretórios de {0}", config.FilePath);

                // Each folder is created before it is listed, so a first run finds empty folders
                // instead of throwing DirectoryNotFoundException. These names must match the
                // subfolders the Execute classes write to when the database is down.
                var files = Directory.GetFiles(VerifyAndCreateFolder(config.FilePath + "\\Envio"));
                var fileCanc = Directory.GetFiles(VerifyAndCreateFolder(config.FilePath + "\\Cancelamento"));
                var fileInut = Directory.GetFiles(VerifyAndCreateFolder(config.FilePath + "\\Inutilizacao"));
                var filePrint = Directory.GetFiles(VerifyAndCreateFolder(config.FilePath + "\\Impressao"));
                var fileDPEC = Directory.GetFiles(VerifyAndCreateFolder(config.FilePath + "\\DPEC"));
                var fileError = Directory.GetFiles(VerifyAndCreateFolder(config.FilePath + "\\Erro"));
                var fileRelated = Directory.GetFiles(VerifyAndCreateFolder(config.FilePath + "\\Relacionamento"));
                var fileEvent = Directory.GetFiles(VerifyAndCreateFolder(config.FilePath + "\\Evento"));
                var fileProcEvent = Directory.GetFiles(VerifyAndCreateFolder(config.FilePath + "\\ProcEvento"));
                var fileAde = Directory.GetFiles(VerifyAndCreateFolder(config.FilePath + "\\ADe"));
                var fileAuditorNFe = Directory.GetFiles(VerifyAndCreateFolder(config.FilePath + "\\AuditorNFe"));
                var fileConsNotClosed = Directory.GetFiles(VerifyAndCreateFolder(config.FilePath + "\\ConsNaoEnc"));
                var fileBol = Directory.GetFiles(VerifyAndCreateFolder(config.FilePath + "\\Bol"));
                var fileRecopi = Directory.GetFiles(VerifyAndCreateFolder(config.FilePath + "\\Recopi"));

                // Categories are replayed in this fixed order, starting with issuance. Each
                // repository's Execute is called directly on this thread while both locks are
                // held.
                if (files != null && files.Length > 0)
                {
                    _log.DebugFormat("Recuperando {0} arquivos de integração de envio pendentes", files.Length);
                    var repSendThread = new RepositorySendThread(_service, this, config, files);
                    repSendThread.Execute();
				}

				if (fileCanc != null && fileCanc.Length > 0)
                {
                    _log.DebugFormat("Recuperando {0} arquivos de integração de cancelamento pendentes", fileCanc.Length);
					var repCancThread = new RepositoryCancThread(_service, this, config, fileCanc);
					repCancThread.Execute();
				}

                if (fileInut != null && fileInut.Length > 0)
                {
                    _log.DebugFormat("Recuperando {0} arquivos de integração de inutilização pendentes", fileInut.Length);
					var repInutThread = new RepositoryInutThread(_service, this, config, fileInut);
					repInutThread.Execute();
				}

				if (filePrint != null && filePrint.Length > 0)
                {
                    _log.DebugFormat("Recuperando {0} arquivos de integração de impressão pendentes", filePrint.Length);

                    var repPrintThread = new RepositoryPrintThread(_service, this, config, filePrint);
					repPrintThread.Execute();
				}

				if (fileDPEC != null && fileDPEC.Length > 0)
                {
                    _log.DebugFormat("Recuperando {0} arquivos de integração DPEC pendentes", fileDPEC.Length);

                    var repDPECThread = new RepositoryDPECThread(_service, this, config, fileDPEC);
				    repDPECThread.Execute();
				}

				if (fileError != null && fileError.Length > 0)
                {
                    _log.DebugFormat("Recuperando {0} arquivos de integração de erro pendentes", fileError.Length);

                    var repErrorThread = new RepositoryErrorThread(_service, this, config, fileError);
					repErrorThread.Execute();
				}

                if (fileRelated != null && fileRelated.Length > 0)
                {
                    _log.DebugFormat("Recuperando {0} arquivos de integração de relacionamento pendentes", fileRelated.Length);

                    var repRelatedThread = new RepositoryRelatedThread(_service, this, config, fileRelated);
                    repRelatedThread.Execute();
                }

                if (fileEvent != null && fileEvent.Length > 0)
                {
                    _log.DebugFormat("Recuperando {0} arquivos de integração de evento pendentes", fileEvent.Length);

                    var repEventThread = new RepositoryEventThread(_service, this, config, fileEvent);
                    repEventThread.Execute();
                }

                if (fileProcEvent != null && fileProcEvent.Length > 0)
                {
                    _log.DebugFormat("Recuperando {0} arquivos de integração de procEvento pendentes", fileProcEvent.Length);

                    var repProcEventThread = new RepositoryProcEventThread(_service, this, config, fileProcEvent);
                    repProcEventThread.Execute();
                }

                if (fileAde != null && fileAde.Length > 0)
                {
                    _log.DebugFormat("Recuperando {0} arquivos de integração de rejeição AD-e pendentes", fileAde.Length);

                    var repAdeThread = new RepositoryADeThread(_service, this, config, fileAde);
                    repAdeThread.Execute();
                }

                if (fileAuditorNFe != null && fileAuditorNFe.Length > 0)
                {
                    _log.DebugFormat("Recuperando {0} arquivos de integração do Auditor NF-e", fileAuditorNFe.Length);

                    var repAuditorNFeThread = new RepositoryAuditorNFeThread(_service, this, config, fileAuditorNFe);
                    repAuditorNFeThread.Execute();
                }

                if (fileConsNotClosed != null && fileConsNotClosed.Length > 0)
                {
                    _log.DebugFormat("Recuperando {0} arquivos de integração de consulta de documentos não encerrados", fileConsNotClosed.Length);

                    var repConsNotClosedThread = new RepositoryConsNotClosedThread(_service, this, config, fileConsNotClosed);
                    repConsNotClosedThread.Execute();
                }

                if (fileBol != null && fileBol.Length > 0)
                {
                    _log.DebugFormat("Recuperando {0} arquivos de integração de boleto", fileBol.Length);

                    var repBolThread = new RepositoryBolThread(_service, this, config, fileBol);
                    repBolThread.Execute();
                }

                if (fileRecopi != null && fileRecopi.Length > 0)
                {
                    _log.DebugFormat("Recuperando {0} arquivos de integração do RECOPI", fileRecopi.Length);

                    var repRecopiThread = new RepositoryRecopiThread(_service, this, config, fileRecopi);
                    repRecopiThread.Execute();
                }
            }
        }
    }

    /// <summary>
    /// Carries one print notification as the single state object handed to ExecuteReturnPrint.
    /// </summary>
    public class PrintVO
    {
        public PrintVO() { }

        public PrintVO(string key, bool printed, int tpImp, int tpOp)
        {
            Key = key;
            Printed = printed;
            TpImp = tpImp;
            TpOp = tpOp;
        }

        public string Key { get; set; }

        public bool Printed { get; set; }

        public int TpImp { get; set; }

        public int TpOp { get; set; }
    }
}
