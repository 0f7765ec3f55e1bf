/*
 * Hands entry documents to a database integration, either inserting them into the integration
 * database or, when the connection is down or the insert fails, saving them as files under a
 * folder for each kind of document, to be replayed later. DatabaseIntegrationImpl resolves the
 * configuration for an entry job, wraps the document in a DocAndEntryJobIDVO and queues an
 * IExecute handler on the thread pool. Each handler may convert the XML to semicolon-separated
 * text, asks DatabaseIntegrationImpl.IsConnected, inserts through the service and otherwise falls
 * back to SetDBOfflineAndCreateIntegrationFile. When a later connection check succeeds,
 * ProcessFiles passes each folder's saved files to a repository processor, which reads each file
 * back into a work item, runs it through a handler and deletes it. Two static locks serialize
 * connection state and file replay across all instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.DAO;
using JalvaTec.Util.Log;
using Oblato.Parser;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Manager;
using JalvaTec.Core.Service;

namespace JalvaTec.eForms.EntryDocuments.DataBaseIntegration
{
    /// <summary>
    /// Contract for a handler that processes one document. The single object parameter matches the
    /// WaitCallback delegate, so Execute can be queued on the thread pool directly as a method
    /// group, as DatabaseIntegrationImpl does.
    /// </summary>
    public interface IExecute
    {
        void Execute(object value);
    }

    /// <summary>
    /// Work item passed to a handler: the raw document text, the entry job it belongs to, and the
    /// integration configuration that decides the output format and the fallback folder. ConfigVO
    /// is set after construction, and handlers assume a caller has filled it.
    /// </summary>
    public class DocAndEntryJobIDVO
    {
        public DocAndEntryJobIDVO()
        {

        }
        public DocAndEntryJobIDVO(string doc, int id)
        {
            Doc = doc;
            EntryJobId = id;
        }
        public int EntryJobId { get; set; }
        public string Doc { get; set; }

        public DatabaseIntegrationVO ConfigVO { get; set; }
    }

    /// <summary>
    /// Shared base for handlers. Subclasses set objdb and _service in their constructors, and both
    /// helpers here depend on those fields and on the work item's ConfigVO being set.
    /// </summary>
    public abstract class AbstractExecuteEntryDocument : IExecute
    {
        /// <summary>
        /// Integration object used to test and mark the connection state of an entry job.
        /// </summary>
        protected DatabaseIntegrationImpl objdb;

        protected IDatabaseIntegrationService _service;
        
        protected ILog _log = LogFactory.Instance.GetLogger(LogFactory.DatabaseIntegration);

        public abstract void Execute(object value);

        /// <summary>
        /// Returns true only when the configured TypeFile is "txt", compared without regard to
        /// case, and the document is well-formed XML. Handlers use this to decide whether the XML
        /// must be turned into text before it is stored. An "xml" type, or a document that is
        /// already plain text, returns false, and the document passes through unchanged.
        /// </summary>
        protected bool CheckIsXML(DocAndEntryJobIDVO docAndID)
        {
            return (docAndID.ConfigVO.TypeFile.Equals("txt", StringComparison.InvariantCultureIgnoreCase) && HelperXml.CheckWellFormedness(docAndID.Doc));
        }

        /// <summary>
        /// Fallback for a failed insert. It marks the job's database connection offline through the
        /// cache, then writes the document as UTF-8 into FilePath/integrationType. integrationType
        /// must equal one of the folder names ProcessFiles scans, or the file is never replayed.
        /// The original Doc is written, not any converted text, so a replay goes through the same
        /// conversion again.
        /// </summary>
        protected void SetDBOfflineAndCreateIntegrationFile(DocAndEntryJobIDVO docAndID, string integrationType, string key)
        {
            objdb.SetOffline(docAndID.EntryJobId);
            _log.DebugFormat("Não foi possível inserir a integração de {0} no BD", integrationType);
            var fileDir = uIO.VerifyAndCreateFolder(docAndID.ConfigVO.FilePath + "/" + integrationType);
            var newPath = uIO.VerifyAndDuplicateFile(fileDir, key, docAndID.ConfigVO.TypeFile);
            // The name returned for the key can carry ':' or '/', which are not usable in a
            // Windows file name, so both become '-' before the path is joined.
            newPath = newPath.Replace(":", "-");
            newPath = newPath.Replace("/", "-");
            _log.DebugFormat("Gravando arquivo {0} no diretório {1}", newPath, fileDir);
            // The result of WriteFile is only logged; nothing is retried here.
            bool write = uIO.WriteFile(fileDir + "/" + newPath, docAndID.Doc, Encoding.UTF8);
            _log.DebugFormat(write ? "Arquivo {0} salvo com sucesso no diretório {1} para posterior inserção" : "Falha ao salvar o arquivo {0} no diretório {1}", newPath, fileDir);
        }
    }

    /// <summary>
    /// Handles AD-e documents. It converts them to text when the configuration asks for txt,
    /// inserts them as EntryKind.ADe, or saves them under the ADe folder when that fails.
    /// </summary>
    public class ExecuteEntryDocumentADe : AbstractExecuteEntryDocument
    {
        public ExecuteEntryDocumentADe(IDatabaseIntegrationService s, DatabaseIntegrationImpl o)
        {
            this.objdb = o;
            this._service = s;
        }

        public override void Execute(object value)
        {

            try
            {
                var document = (DocAndEntryJobIDVO)value;
                // Key for the fallback file: a prefix, the current time in the local culture's
                // format, and the tick count, which adds millisecond-level variation. Colons,
                // slashes and spaces from the formatted time are replaced so the key can be used
                // as a file name.
                string _objectFileName = "AD-e" + System.DateTime.Now.ToString() + System.Environment.TickCount.ToString();
                _objectFileName = _objectFileName.Replace(":", "-");
                _objectFileName = _objectFileName.Replace("/", "-");
                _objectFileName = _objectFileName.Replace(" ", "_");
                int ret = 0;
                StringBuilder indata = new StringBuilder();
                // Semicolons in the source become commas before conversion because the text output
                // uses ';' as its field separator. Without this step, a value containing ';' would
                // shift every later field.
                indata.Append(CheckIsXML(document) ? GetText(document.Doc.Replace(";", ",")) : document.Doc);

                // ret stays 0 when the connection is down, which sends the document to the file
                // fallback below without trying the insert. IsConnected may itself replay files
                // saved earlier, so those reach the database before this document.
                if (objdb.IsConnected(document.EntryJobId))
                {
                    ret = _service.AddDatabaseIntegration(new DatabaseIntegrationDataVO(indata.ToString(), 0, EntryKind.ADe), document.ConfigVO, DBIntegrationType.Input);
                }
                // AddDatabaseIntegration reports success with a positive number; zero or less is
                // handled like a lost connection.
                if (ret > 0)
                {
                    _log.Debug("Integração de cancelamento inserida no BD");
                }
                else
                {
                    base.SetDBOfflineAndCreateIntegrationFile(document, "ADe", _objectFileName);
                }
            }
            catch (Exception ex)
            {
                // Every failure is logged and swallowed. Execute runs as a thread-pool callback,
                // and an exception escaping it would end the process. In that case the document is
                // neither inserted nor saved to a file.
                _log.ErrorFormat("Erro ao executar integração de AD-e. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Builds semicolon-separated text: one header line
        /// chCTe;dtEmiCTe;serieCTe;numCTe;ParamLiberacaoNC, then one line Cod;xDesc;xRec for each
        /// nConfADe element. A line break is written before each detail line, so there is no
        /// trailing newline. With two nConfADe elements the result has three lines, and with none
        /// it has only the header.
        /// </summary>
        private String GetText(String xml)
        {
            _log.Debug("Convertendo integração para formato texto");
            StringBuilder text = new StringBuilder();
            XmlManipulation manip = new XmlManipulation();

            text.Append(manip.TagSeek(xml, "chCTe")).Append(";");
            text.Append(manip.TagSeek(xml, "dtEmiCTe")).Append(";");
            text.Append(manip.TagSeek(xml, "serieCTe")).Append(";");
            text.Append(manip.TagSeek(xml, "numCTe")).Append(";");

            text.Append(manip.TagSeek(xml, "ParamLiberacaoNC"));

            // man iterates over the nConfADe elements, while manip extracts the fields from each
            // element's XMLResult.
            XmlManipulation man = new XmlManipulation();
            man.ExecuteXMLReader(xml, "nConfADe", "nConfADe", true);

            while (man.Read())
            {
                text.AppendLine();
                text.Append(manip.TagSeek(man.XMLResult, "Cod")).Append(";");
                text.Append(manip.TagSeek(man.XMLResult, "xDesc")).Append(";");
                text.Append(manip.TagSeek(man.XMLResult, "xRec"));
            }

            return text.ToString();
        }
    }

    /// <summary>
    /// Handles the shortened cancellation (CancReduzido). It follows the same flow as the AD-e
    /// handler, inserting as EntryKind.CancelCut and falling back to the CancReduzido folder.
    /// </summary>
    public class ExecuteEntryDocumentCanc2 : AbstractExecuteEntryDocument
    {


        public ExecuteEntryDocumentCanc2(IDatabaseIntegrationService s, DatabaseIntegrationImpl o)
        {
            _service = s;
            objdb = o;
        }

        public override void Execute(object value)
        {
            try
            {
                var document = (DocAndEntryJobIDVO)value;

                string _objectFileName = "CancReduzido_" + System.DateTime.Now.ToString() + System.Environment.TickCount.ToString();
                _objectFileName = _objectFileName.Replace(":", "-");
                _objectFileName = _objectFileName.Replace("/", "-");
                _objectFileName = _objectFileName.Replace(" ", "_");
                int ret = 0;
                StringBuilder indata = new StringBuilder();
                indata.Append(CheckIsXML(document) ? GetText(document.Doc.Replace(";", ",")) : document.Doc);

                if (objdb.IsConnected(document.EntryJobId))
                {
                    ret = _service.AddDatabaseIntegration(new DatabaseIntegrationDataVO(indata.ToString(), 0, EntryKind.CancelCut), document.ConfigVO, DBIntegrationType.Input);
                }
                if (ret > 0)
                {
                    _log.Debug("Integração de cancelamento reduzido inserida no BD");
                }
                else
                {
                    base.SetDBOfflineAndCreateIntegrationFile(document, "CancReduzido", _objectFileName);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao executar integração de cancelamento reduzido. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Synchronous variant used by DatabaseIntegrationImpl.GetIntegrationData. It returns the
        /// content that would be integrated, plus a file name, without touching the database. The
        /// name ends in ".txt" when the document was converted and ".xml" otherwise, so a key K
        /// gives "CancReduzido_K.txt" after conversion. It overwrites docAndID.Doc with the
        /// converted text, so the caller's object no longer holds the XML.
        /// </summary>
        public string GetIntegrationData(DocAndEntryJobIDVO docAndID, out string fileName)
        {

            StringBuilder indata = new StringBuilder();
            // GetKey must run before the conversion below replaces Doc with text, because it reads
            // the key out of the XML.
            var filename = "CancReduzido_" + objdb.GetKey(docAndID.Doc).RemoveDocumentKeyPrefix();
            string fileType = "xml";
            if (CheckIsXML(docAndID))
            {
                docAndID.Doc = GetText(docAndID.Doc.Replace(";", ","));
                fileType = "txt";
            }

            indata.Append(docAndID.Doc);

            fileName = filename + "." + fileType;

            return indata.ToString();
        }

        /// <summary>
        /// Produces a single line chave;cStat;xMotivo;nProt;dhRecbto, taking each value through
        /// TagSeekWithAttribute and dropping the document-key prefix from chave. The whole XML is
        /// written to the debug log first.
        /// </summary>
        private String GetText(String xml)
        {
            StringBuilder text = new StringBuilder(5);
            _log.DebugFormat("xml do documento: {0}", xml);
            XmlManipulation manip = new XmlManipulation();
            text.Append(manip.TagSeekWithAttribute(xml, "chave").RemoveDocumentKeyPrefix()).Append(";");
            text.Append(manip.TagSeekWithAttribute(xml, "cStat")).Append(";");
            text.Append(manip.TagSeekWithAttribute(xml, "xMotivo")).Append(";");
            text.Append(manip.TagSeekWithAttribute(xml, "nProt")).Append(";");
            text.Append(manip.TagSeekWithAttribute(xml, "dhRecbto"));

            return text.ToString();
        }



    }
    /// <summary>
    /// Replays documents that were saved to files while the database was unreachable. A subclass
    /// chooses the handler through GetExecuteProcess.
    /// </summary>
    public abstract class AbstractRepositoryProcess
    {
        private int _entryJobId;
        protected DatabaseIntegrationImpl databaseObj;
        protected IDatabaseIntegrationService databaseService;

        public abstract IExecute GetExecuteProcess();

        public string[] Files { get; set; }

        public AbstractRepositoryProcess(IDatabaseIntegrationService s, DatabaseIntegrationImpl objdb, string[] files, int entryJobId)
        {
            this.databaseObj = objdb;
            this.databaseService = s;
            this.Files = files;
            this._entryJobId = entryJobId;
        }

        /// <summary>
        /// Files are handled one at a time on the calling thread. A locked file is skipped and left
        /// in place for a later pass.
        /// </summary>
        public void Execute()
        {
            IExecute execute = GetExecuteProcess();
            foreach (var i in Files)
            {
                if (uIO.IsFileLocked(i)) continue;

                using ( var sr = new StreamReader(i, Encoding.UTF8))
                {
                    var docAndID = new DocAndEntryJobIDVO(sr.ReadToEnd(), this._entryJobId);
                    // The configuration is read straight from the cache here, without the PathTemp
                    // default that GetIntegration applies when nothing is cached.
                    docAndID.ConfigVO = EntryCacheManager.Instance.GetDatabaseIntegration(this._entryJobId);
                    // A handler whose insert fails again writes a fresh copy into its own folder,
                    // while this file is still deleted below. The document therefore stays saved
                    // under a new name.
                    execute.Execute(docAndID);
                }

                // Checked again because the handler ran in between; a file that has become locked
                // is kept rather than deleted.
                if (!uIO.IsFileLocked(i))
                {
                    uIO.DeleteFile(i);
                }
            }
        }
    }

    /// <summary>
    /// Database-integration connector for entry documents. Each entry point queues the matching
    /// handler on the thread pool, and the class also tracks connection state for each entry job
    /// and replays saved files once the database can be reached again.
    /// </summary>
    public class DatabaseIntegrationImpl : AbstractEntryDocuments
    {

        private IIntegrationService _serviceConfig = (IIntegrationService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Integration);
        private IDatabaseIntegrationService _service = (IDatabaseIntegrationService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DatabaseIntegration);
        private IDictionary<long, bool> _checkedConnections = new Dictionary<long, bool>();
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.DatabaseIntegration);
        /// <summary>
        /// Default working folder when no integration is cached for a job. It is the PathWorkFolder
        /// value under the connector's LocalMachine registry key, defaulting to "c:\", with
        /// "DatabaseIntegration" appended directly. The stored value must therefore end with a path
        /// separator, as the default does, for the result to be a subfolder.
        /// </summary>
        public string PathTemp
        {
            get
            {
                var reg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Connector", true);
                return (reg.GetValue("PathWorkFolder", "c:\\").ToString() + "DatabaseIntegration");
            }
        }

        /// <summary>
        /// Static, so only one replay of saved files runs at a time across all instances and
        /// threads.
        /// </summary>
        static object lockObject = new object();

        /// <summary>
        /// Static lock around configuration lookup and the check-and-mark of connection state,
        /// shared by all instances.
        /// </summary>
        static object lockObjectConfig = new object();

        /// <summary>
        /// Resolves the configuration on the calling thread and returns at once. The handler runs
        /// later on the thread pool and reports only through the log. The other entry points below
        /// follow the same pattern, each with its own handler.
        /// </summary>
        public override void Send(string doc, int entryJobId)
        {
            var docAndId = new DocAndEntryJobIDVO(doc, entryJobId);
            docAndId.ConfigVO = GetIntegration(entryJobId);
            System.Threading.ThreadPool.QueueUserWorkItem(new ExecuteEletronicEntrySend(_service, this).Execute, docAndId);
        }

        public override void Cancel(string doc, int entryJobId)
        {
            var docAndId = new DocAndEntryJobIDVO(doc, entryJobId);
            docAndId.ConfigVO = GetIntegration(entryJobId);
            System.Threading.ThreadPool.QueueUserWorkItem(new ExecuteEntryDocumentCanc(_service, this).Execute, docAndId);
        }

        public override void CancelCut(string doc, int entryJobId)
        {
            var docAndId = new DocAndEntryJobIDVO(doc, entryJobId);
            docAndId.ConfigVO = GetIntegration(entryJobId);
            System.Threading.ThreadPool.QueueUserWorkItem(new ExecuteEntryDocumentCanc2(_service, this).Execute, docAndId);
        }

        public override void Event(string doc, int entryJobId)
        {
            var docAndId = new DocAndEntryJobIDVO(doc, entryJobId);
            docAndId.ConfigVO = GetIntegration(entryJobId);
            System.Threading.ThreadPool.QueueUserWorkItem(new ExecuteEntryDocumentEvent(_service, this).Execute, docAndId);
        }

        public override void ProcEvent(string doc, int entryJobId)
        {
            var docAndId = new DocAndEntryJobIDVO(doc, entryJobId);
            docAndId.ConfigVO = GetIntegration(entryJobId);
            System.Threading.ThreadPool.QueueUserWorkItem(new ExecuteEntryDocumentProcEvent(_service, this).Execute, docAndId);
        }

        public override void Reject(string doc, int entryJobId)
        {
            var docAndId = new DocAndEntryJobIDVO(doc, entryJobId);
            docAndId.ConfigVO = GetIntegration(entryJobId);
            System.Threading.ThreadPool.QueueUserWorkItem(new ExecuteEletronicEntryReject(_service, this).Execute, docAndId);

        }

        public override void DestConsult(string doc, int entryJobId)
        {
            var docAndId = new DocAndEntryJobIDVO(doc, entryJobId);
            docAndId.ConfigVO = GetIntegration(entryJobId);
            System.Threading.ThreadPool.QueueUserWorkItem(new ExecuteEntryDocumentDestConsult(_service, this).Execute, docAndId);
        }

        public override void AuditorNFe(string doc, int entryJobId)
        {
            var docAndId = new DocAndEntryJobIDVO(doc, entryJobId);
            docAndId.ConfigVO = GetIntegration(entryJobId);
            System.Threading.ThreadPool.QueueUserWorkItem(new ExecuteEntryDocumentAuditorNFe(_service, this).Execute, docAndId);
        }

        public override void DFe(string doc, int entryJobId)
        {
            var docAndId = new DocAndEntryJobIDVO(doc, entryJobId);
            docAndId.ConfigVO = GetIntegration(entryJobId);
            System.Threading.ThreadPool.QueueUserWorkItem(new ExecuteEntryDocumentDFe(_service, this).Execute, docAndId);
        }

        public override void ADe(string doc, int entryJobId)
        {
            var docAndId = new DocAndEntryJobIDVO(doc, entryJobId);
            docAndId.ConfigVO = GetIntegration(entryJobId);
            System.Threading.ThreadPool.QueueUserWorkItem(new ExecuteEntryDocumentADe(_service, this).Execute, docAndId);
        }

        /// <summary>
        /// Synchronous path that returns the integration content and a file name instead of storing
        /// them. Only Send, Canc, CancCut and ProcEvent are handled; any other CallType returns
        /// null, with fileName also null.
        /// </summary>
        public override String GetIntegrationData(string doc, int entryJobId, out string fileName, CallType callType)
        {
            fileName = null;
            var docAndId = new DocAndEntryJobIDVO(doc, entryJobId);
            docAndId.ConfigVO = GetIntegration(entryJobId);

            switch (callType)
            {
                case CallType.Send:
                    return new ExecuteEletronicEntrySend(_service, this).GetIntegrationData(docAndId, out fileName);
                case CallType.Canc:
                    return new ExecuteEntryDocumentCanc(_service, this).GetIntegrationData(docAndId, out fileName);
                case CallType.CancCut:
                    return new ExecuteEntryDocumentCanc2(_service, this).GetIntegrationData(docAndId, out fileName);
                case CallType.ProcEvent:
                    return new ExecuteEntryDocumentProcEvent(_service, this).GetIntegrationData(docAndId, out fileName);
            }
            return null;
        }

        /// <summary>
        /// Returns the cached configuration for the job. When none is cached, it returns a new
        /// configuration whose FilePath is PathTemp, so the file fallback still has a folder. This
        /// method does not store that new object anywhere, so each such call builds another one.
        /// </summary>
        public DatabaseIntegrationVO GetIntegration(int entryJobId)
        {
            lock (lockObjectConfig)
            {
                DatabaseIntegrationVO config = EntryCacheManager.Instance.GetDatabaseIntegration((long)entryJobId);
                if (config == null)
                {
                    config = new DatabaseIntegrationVO();
                    config.FilePath = PathTemp;
                }
                if (!_checkedConnections.ContainsKey(config.Id))
                    _checkedConnections[config.Id] = false;

                return config;
            }
        }

        /// <summary>
        /// Reports whether inserts should be attempted for the job. When a configuration is cached
        /// and the cache says a check is due, it tests the connection. On success it marks the job
        /// checked and replays the saved files through ProcessFiles before returning, still inside
        /// the lock. The result is true only when ShouldCheckDbIntegration is false afterwards, so
        /// a failed or skipped check returns false while a check is still due.
        /// </summary>
        public bool IsConnected(int entryJobId)
        {
            lock (lockObjectConfig)
            {
                DatabaseIntegrationVO config = EntryCacheManager.Instance.GetDatabaseIntegration((long)entryJobId);
                if (config != null && EntryCacheManager.Instance.ShouldCheckDbIntegration((long)entryJobId))
                {
                    if (_service.CheckConnection(config))
                    {
                        EntryCacheManager.Instance.IntegrationChecked((long)entryJobId);
                        ProcessFiles(entryJobId, config);
                    }
                }
                // The message is chosen by the same cache flag as the return value, so the failure
                // text is logged whenever a check is still due. config?.Id formats as empty when
                // nothing is cached.
                _log.DebugFormat(EntryCacheManager.Instance.ShouldCheckDbIntegration((long)entryJobId) ? "Falha de conexão com o BD da integração ID {0}" : "Conexão com o BD da integração ID {0} OK", config?.Id);
            }
            return !EntryCacheManager.Instance.ShouldCheckDbIntegration((long)entryJobId);
        }

        /// <summary>
        /// Taken under lockObjectConfig so that marking a job offline cannot interleave with the
        /// check and mark in IsConnected.
        /// </summary>
        public void SetOffline(int entryJobId)
        {
            lock (lockObjectConfig)
            {
                EntryCacheManager.Instance.SetDbConnectionToOffLine((long)entryJobId); ;
            }
        }

        #region Utils

        /// <summary>
        /// Extracts the document key. It takes the Id attribute of infNFe when the text contains
        /// "infNFe", otherwise the last chNFe element with its prefix removed, and finally the
        /// chCTe tag when neither gave a value. The infNFe Id keeps its prefix; callers that need
        /// it bare strip it themselves, as the CancReduzido handler does. Input without "infNFe" is
        /// parsed with XDocument, so it must be well-formed XML.
        /// </summary>
        public string GetKey(string xml)
        {
            XmlManipulation manip = new XmlManipulation();
            string key = string.Empty;
            if (xml.Contains("infNFe"))
            {
                key = manip.TagSeekAttribute(xml, "infNFe", "Id");
            }
            else
            {
                // Namespaces are removed first so that chNFe is matched by its plain element name.
                var document = XDocument.Parse(uUtil.RemoveNamespaceFromXml(xml));

                key = document.FindElements("chNFe").LastOrDefault()?.Value?.RemoveDocumentKeyPrefix();
            }

            if (string.IsNullOrEmpty(key))
            {
                key = manip.TagSeek(xml.ToString(), "chCTe");
            }
            return key;
        }

        /// <summary>
        /// Replays saved documents for a job. Each folder is created if missing and listed up
        /// front. Every non-empty folder is then passed to its repository processor in a fixed
        /// order: Envio, Cancelamento, Rejeição, CancReduzido, Evento, ProcEvento, Consulta,
        /// AuditorNFe, DFe, ADe. The folder names must stay equal to the integrationType strings
        /// the handlers pass to SetDBOfflineAndCreateIntegrationFile.
        /// </summary>
        public void ProcessFiles(int entryJobId, DatabaseIntegrationVO configVO)
        {
            lock (lockObject)
            {
                var files = Directory.GetFiles(uIO.VerifyAndCreateFolder(configVO.FilePath + "/Envio"));

                var filesCancel = Directory.GetFiles(uIO.VerifyAndCreateFolder(configVO.FilePath + "/Cancelamento"));

                var filesReject = Directory.GetFiles(uIO.VerifyAndCreateFolder(configVO.FilePath + "/Rejeição"));

                var filesCanc2 = Directory.GetFiles(uIO.VerifyAndCreateFolder(configVO.FilePath + "/CancReduzido"));

                var filesEvent = Directory.GetFiles(uIO.VerifyAndCreateFolder(configVO.FilePath + "/Evento"));

                var filesProcEvent = Directory.GetFiles(uIO.VerifyAndCreateFolder(configVO.FilePath + "/ProcEvento"));

                var filesDestConsult = Directory.GetFiles(uIO.VerifyAndCreateFolder(configVO.FilePath + "/Consulta"));

                var filesAuditoNFe = Directory.GetFiles(uIO.VerifyAndCreateFolder(configVO.FilePath + "/AuditorNFe"));

                var filesDFe = Directory.GetFiles(uIO.VerifyAndCreateFolder(configVO.FilePath + "/DFe"));

                var filesADe = Directory.GetFiles(uIO.VerifyAndCreateFolder(configVO.FilePath + "/ADe"));

                // Files saved while this pass runs are not in these lists, so they wait for the
                // next successful check.
                if (files != null && files.Length > 0)
                {
                    var sendThread = new RepositorySendThread(_service, this, files, entryJobId);

                    sendThread.Execute();
                }

                if (filesCancel != null && filesCancel.Length > 0)
                {
                    var cancelThread = new RepositoryCancThread(_service, this, filesCancel, entryJobId);

                    cancelThread.Execute();
                }
                if (filesReject != null && filesReject.Length > 0)
                {
                    var rejectThread = new RepositoryRejectThread(_service, this, filesReject, entryJobId);

                    rejectThread.Execute();
                }

                if (filesCanc2 != null && filesCanc2.Length > 0)
                {
                    var canc2Thread = new RepositoryCanc2Thread(_service, this, filesCanc2, entryJobId);

                    canc2Thread.Execute();
                }

                if (filesEvent != null && filesEvent.Length > 0)
                {
                    RepositoryEventThread processEventThread = new RepositoryEventThread(_service, this, filesEvent, entryJobId);

                    processEventThread.Execute();
                }

                if (filesProcEvent != null && filesProcEvent.Length > 0)
                {
                    RepositoryProcEventThread processEventThread = new RepositoryProcEventThread(_service, this, filesProcEvent, entryJobId);

                    processEventThread.Execute();
                }

                if (filesDestConsult != null && filesDestConsult.Length > 0)
                {
                    RepositoryConsultThread processConsultThread = new RepositoryConsultThread(_service, this, filesDestConsult, entryJobId);

                    processConsultThread.Execute();
                }

                if (filesAuditoNFe != null && filesAuditoNFe.Length > 0)
                {
                    RepositoryAuditorNFeThread processAuditorNFeThread = new RepositoryAuditorNFeThread(_service, this, filesAuditoNFe, entryJobId);

                    processAuditorNFeThread.Execute();
                }

                if (filesDFe != null && filesDFe.Length > 0)
                {
                    RepositoryDFeThread processAuditorNFeThread = new RepositoryDFeThread(_service, this, filesDFe, entryJobId);

                    processAuditorNFeThread.Execute();
                }

                if (filesADe != null && filesADe.Length > 0)
                {
                    RepositoryADeThread processAuditorNFeThread = new RepositoryADeThread(_service, this, filesADe, entryJobId);

                    processAuditorNFeThread.Execute();
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Handles full cancellations. The flow matches the other handlers, but the text conversion
    /// depends on the entry job's kind and settings, and semicolons are not replaced before
    /// conversion here.
    /// </summary>
    public class ExecuteEntryDocumentCanc : AbstractExecuteEntryDocument
    {
        public ExecuteEntryDocumentCanc(IDatabaseIntegrationService s, DatabaseIntegrationImpl o)
        {
            this.objdb = o;
            this._service = s;
        }

        public override void Execute(object value)
        {

            try
            {
                var document = (DocAndEntryJobIDVO)value;
                string _objectFileName = "Cancelamento_" + System.DateTime.Now.ToString() + System.Environment.TickCount.ToString();
                _objectFileName = _objectFileName.Replace(":", "-");
                _objectFileName = _objectFileName.Replace("/", "-");
                _objectFileName = _objectFileName.Replace(" ", "_");
                int ret = 0;
                StringBuilder indata = new StringBuilder();
                indata.Append(CheckIsXML(document) ? GetText(document) : document.Doc);

                if (objdb.IsConnected(document.EntryJobId))
                {
                    ret = _service.AddDatabaseIntegration(new DatabaseIntegrationDataVO(indata.ToString(), 0, EntryKind.Cancel), document.ConfigVO, DBIntegrationType.Input);
                }
                if (ret > 0)
                {
                    _log.Debug("Integração de cancelamento inserida no BD");
                }
                else
                {
                    base.SetDBOfflineAndCreateIntegrationFile(document, "Cancelamento", _objectFileName);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao executar integração de cancelamento. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Same contract as the CancReduzido variant, except that the name is "Cancelamento_" plus
        /// the key exactly as GetKey returns it, without stripping its prefix. Doc is overwritten
        /// with the converted text when conversion applies.
        /// </summary>
        public string GetIntegrationData(DocAndEntryJobIDVO docAndID, out string fileName)
        {

            StringBuilder indata = new StringBuilder();
            var filename = "Cancelamento_" + objdb.GetKey(docAndID.Doc);
            string fileType = "xml";
            if (CheckIsXML(docAndID))
            {
                docAndID.Doc = GetText(docAndID);
                fileType = "txt";
            }

            indata.Append(docAndID.Doc);

            fileName = filename + "." + fileType;

            return indata.ToString();
        }

        /// <summary>
        /// Looks up the entry job by its id to read its XML settings, then reloads the document
        /// through XmlDocument and works on its InnerXml. LoadXml throws on malformed input, which
        /// Execute logs. Semicolons are neutralised only for NFe, CTe and CTe-OS jobs with
        /// ReplaceSemicolon set. Any other job kind, or the option turned off, converts the XML as
        /// loaded, and ConvertXmlToTxt produces the final text.
        /// </summary>
        private string GetText(DocAndEntryJobIDVO docAndID)
        {
            var calcManager = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);

            var neVO = calcManager.FindTorrelioEntryJobByCode(docAndID.EntryJobId) as TorrelioEntryJobVO;

            var xml = docAndID.Doc;
            var document = new XmlDocument();
            document.LoadXml(xml);
            xml = document.InnerXml;
            switch ((TorrelioJobType)neVO.kind)
            {
                case TorrelioJobType.EntryNFe:
                    var nfeJob = neVO as TorrelioEntryNFeJobVO;
                    if (nfeJob.XMLConfig != null && nfeJob.XMLConfig.ReplaceSemicolon)
                    {
                        // HTML character references are removed and "&amp;" is dropped before
                        // semicolons become commas, so no entity's ";" is turned into a comma.
                        xml = HelperXml.RemoveHTMLCharacter(xml);
                        xml = xml.Replace("&amp;", "");
                        xml = xml.Replace(";", ",");
                    }
                    break;
                case TorrelioJobType.EntryCTe:
                    var cteJob = neVO as TorrelioEntryCTeJobVO;
                    if (cteJob.XMLConfig != null && cteJob.XMLConfig.ReplaceSemicolon)
                    {
                        xml = HelperXml.RemoveHTMLCharacter(xml);
                        xml = xml.Replace("&amp;", "");
                        xml = xml.Replace(";", ",");
                    }
                    break;
                case TorrelioJobType.EntryCTeOS:
                    var cteosjob = neVO as TorrelioEntryCTeOSJobVO;
                    if (cteosjob.XMLConfig != null && cteosjob.XMLConfig.ReplaceSemicolon)
                    {
                        xml = HelperXml.RemoveHTMLCharacter(xml);
                        xml = xml.Replace("&amp;", "");
                        xml = xml.Replace(";", ",");
                    }
                    break;


            }

            return HelperXml.ConvertXmlToTxt(xml);
        }
    }
}
