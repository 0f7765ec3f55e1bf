/*
 * Collects a batch of document processors into one XML data file and delivers it to a Forms print
 * server, either through the DCS client for a remote address or by moving the file into a local
 * Forms folder. Process first asks SequentialFormsManager whether the batch may print now. If it
 * may not, Process records retry messages and puts this instance back on the batch queue manager;
 * if it may, it hands over to Send. Send reloads any missing document XML, builds and merges each
 * document's Groups data, writes the file to a temp folder and sends it, falling back to an
 * alternative Forms connection when the primary fails. Outcomes are recorded through process
 * statuses, log-document messages, a re-enqueue or print-confirmation jobs. The first entry of
 * ProcessorsList leads the batch, and the per-processor Reprocess flag stops the same messages
 * from being inserted again on later passes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using log4net;
using DCSCLIENTCOMPONENTLib;
using System.IO;
using System.Xml;
using NHibernate;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.Util.Log;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using ConnectorServiceThreadManager = JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads.ConnectorServiceThreadManager;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Forms;
using JalvaTec.eForms.New.Core.Business.DTO.Print;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Cache.OutDocuments;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Forms;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.PrintManager;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eFormsMessages;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Forms
{
    /// <summary>
    /// Runs as a queued processor over the batch held in ProcessorsList; when delivery is deferred
    /// or fails locally, it re-enqueues itself so that Process runs again later on the same list.
    /// </summary>
    public class FormsBatchSendProcessor : AbstractProcessor, IFormsBatchSendProcessor
    {
        /// <summary>
        /// Created lazily on the first Process call and reused after that; after a successful send
        /// it receives the print jobs that wait for confirmation.
        /// </summary>
        protected IPrintControlManager _printControlManager;
        /// <summary>
        /// Batch queue thread obtained in the constructor; Process and Send enqueue this same
        /// instance on it whenever the batch must be tried again.
        /// </summary>
        protected IFormsBatchQueueManager _formsBatchQueueManager;
        /// <summary>
        /// Element 0 is read as the batch leader: its job, output connection, document number, key
        /// and printer drive the batch file name and routing, so the list must not be empty when
        /// Process runs.
        /// </summary>
        private List<JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO.IProcessorDTO> _processorsList;

        /// <summary>
        /// Used by Send to build CTe event data and to apply the protocol, EPEC, original-document
        /// and reprint changes; it starts null and is not assigned anywhere in this class.
        /// </summary>
        protected IXmlHelperCTe _xmlHelperCTe = null;
        
        /// <summary>
        /// Used by Send to read a document number from reloaded document XML; it starts null and is
        /// not assigned in this class.
        /// </summary>
        protected IXmlHelper _xmlHelper = null;
        
        /// <summary>
        /// Used by Send to write the combined batch file into a temp folder before delivery; it
        /// starts null and is not assigned in this class.
        /// </summary>
        protected IRepositoryHelper _repositoryHelper = null;
        
        /// <summary>
        /// Used after a successful send to create receive processors or to insert the printed
        /// status; it starts null and is not assigned in this class.
        /// </summary>
        protected IProcessorHelper _processorHelper = null;

        protected log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);

        /// <summary>
        /// Each processor instance has its own DCSManager, and TryDCSCommunication sends the batch
        /// file through it.
        /// </summary>
        private DCSManager DCSManager = new DCSManager();

        /// <summary>
        /// Builds an empty batch list and asks the connector thread manager for the
        /// "FormsBatchQueueManager" thread. It also resolves the inherited service pool and
        /// database facade from the Spring context, so every later database call goes through those
        /// two objects.
        /// </summary>
        public FormsBatchSendProcessor(eForms.New.Core.Business.DTO.ProcessorDTO processorDTO)
            : base(processorDTO)
        {
            _processorsList = new List<JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO.IProcessorDTO>();

            _formsBatchQueueManager = (IFormsBatchQueueManager)ConnectorServiceThreadManager.Instance.CreateThread("FormsBatchQueueManager", "GLF", ThreadPriority.Normal, false);

            _servicesPool = (IServicesPool)SpringContextManager.Instance.GetObject("ServicesPool");
            _databaseFacade = (IDatabaseAccessFacade)SpringContextManager.Instance.GetObject("DatabaseAccessFacade");
        }

        public List<IProcessorDTO> ProcessorsList
        {
            get { return _processorsList; }
            set { _processorsList = value; }
        }

        /// <summary>
        /// Passes a null processor DTO to the base class; the batch contents arrive later through
        /// ProcessorsList, and Process sets _processorDTO to the leader before it re-enqueues.
        /// </summary>
        public FormsBatchSendProcessor()
            : this(null)
        {
        }

        /// <summary>
        /// Entry point of the queued work. It either sends the batch now or defers it, and it turns
        /// unexpected errors into FormsException so that Recovery can react to them.
        /// </summary>
        public override void Process()
        {
            // Throws if the list is empty or if its first entry is not a FormsProcessorDTO; both
            // happen before the try block, so neither handler below catches them.
            FormsProcessorDTO formProcessor = (FormsProcessorDTO)_processorsList[0];

            FormConnectionVO formConnection = (FormConnectionVO)formProcessor.OutputConnection;

            // Runs outside the try block, so an error while looking up the alternative connection
            // is not caught by the handlers below.
            formProcessor.AlternativeFormsConnection = GetAlternativeFormsConnection(formProcessor, formConnection.Id);
            
            try
            {

                if (_printControlManager == null)
                    _printControlManager = (IPrintControlManager)ConnectorServiceThreadManager.Instance.CreateThread("PrintControlManager", "GCI", ThreadPriority.AboveNormal, true);

                _log.DebugFormat("Inicio do processo envio de {0} documentos para o Forms. Job: {1} ", ProcessorsList.Count, formProcessor.TorrelioJob.JobName);

                // CanPrint is keyed by job id, destination address and the leader's process id,
                // the same key that Send passes to SequentialFormsManager.Add after a local
                // delivery failure.
                if (SequentialFormsManager.CanPrint(formProcessor.TorrelioJob.Id, formConnection.DestAddress, formProcessor.ProcessID))
                    Send(formProcessor, formConnection);
                else
                {
                    // Deferred path: each processor not yet flagged gets a "sending" message and a
                    // "trying to communicate again" message once. Setting Reprocess keeps later
                    // deferrals of the same batch from repeating those inserts.
                    foreach (ProcessorDTO processor in _processorsList)
                    {
                        if (!processor.Reprocess)
                        {
                            JalvaTec.eForms.New.Core.Business.Model.VO.Process.ProcessVO process = new JalvaTec.eForms.New.Core.Business.Model.VO.Process.ProcessVO();

                            process.Id = processor.LogDocID;
                            process.LogDocument = new JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument.LogDocumentVO();
                            process.LogDocument.Id = processor.LogDocID;
                            var logdoc = process.LogDocument;

                            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logdoc, Model.Enum.MessageKindEnum.Geral, Model.Enum.StatusMessages.Sucesso, Messages.EnviandoDocumentoForms.GetHashCode()));
                            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logdoc, Model.Enum.MessageKindEnum.Geral, Model.Enum.StatusMessages.Erro, Messages.TentandoComunicarNovamente.GetHashCode()));
                            
                            processor.Reprocess = true;
                        }
                    }

                    // The leader becomes this instance's own processor DTO before the instance
                    // goes back on the queue.
                    _processorDTO = formProcessor;

                    _formsBatchQueueManager.EnqueueProcessor(this);
                }
            }
            catch (DatabaseException ex)
            {
                // A database error is stored on ProcessorData and the batch is re-enqueued with no
                // rethrow, so the caller never sees this exception.
                ProcessorData.DBException = ex;

                _formsBatchQueueManager.EnqueueProcessor(this);

                return;
            }
            catch (Exception ex)
            {
                string msg = string.Format("Erro no envio de {0} documentos para o Forms ", ProcessorsList.Count);
                _log.Error(msg, ex);

                // Every other failure is rethrown as FormsException, and that is the only
                // exception type for which Recovery marks the batch's processes as Error.
                throw new JalvaTec.Services.Business.Processor.Core.FormsException(msg, ex);
            }
        }

        /// <summary>
        /// Builds the combined XMLDataFile from every processor, writes it to temp and delivers it.
        /// Then it records success (WaitingConfirm status and confirmation jobs) or failure (Error
        /// status, or Reprocess plus a re-enqueue).
        /// </summary>
        private void Send(FormsProcessorDTO formProcessor, FormConnectionVO connection)
        {
            bool IsSucess = false;
            bool mustConnectToServer = false;

            StringBuilder xmlDataBuilder = new StringBuilder();
            
            // One file holds the whole batch: this header, then the Groups element of each
            // document, then the closing tag appended after the loop.
            xmlDataBuilder.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?><XMLDataFile>");

            if (!(connection.DestAddress.Equals("127.0.0.1") || connection.DestAddress.ToLower().Equals("localhost")))
                mustConnectToServer = true;

            foreach (ProcessorDTO processor in _processorsList)
            {
                // An empty eXml means the document XML is not in memory. It is reloaded from the
                // process data: the legacy document into eXml, RetXml into eAutXml, ExtraDoc only
                // when non-empty so an existing value is kept, and the document number read from
                // the identification register.
                if (string.IsNullOrEmpty(processor.eXml))
                {
                    var process = _databaseFacade.InvokeSingleMethod<ProcessVO>(() => _servicesPool.ProcessService.LoadById(processor.ProcessID));
                    process.ProcessData = _databaseFacade.InvokeSingleMethod<JalvaTec.eForms.New.Core.Business.Model.VO.Process.ProcessDataVO>(() => _servicesPool.ProcessDataService.GetById(process.ProcessDataId));

                    processor.eXml = process.ProcessData.DocumentLegacy;
                    processor.eAutXml = process.ProcessData.RetXml;

                    if (!string.IsNullOrEmpty(process.ProcessData.ExtraDoc))
                        processor.ExtraDoc = process.ProcessData.ExtraDoc;

                    processor.DocumentNumber = _xmlHelper.GetIdentifyRegister(processor.eXml, true).Value;
                }

                // XmlData is rebuilt when it is empty or is an empty XMLDataFile element; it is
                // cleared first, and only CTe jobs are rebuilt in the block below.
                if (string.IsNullOrEmpty(processor.XmlData) || processor.XmlData == "<XMLDataFile></XMLDataFile>")
                {
                    processor.XmlData = string.Empty;

                    if (processor.TorrelioJob is JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO)//se for lote cte
                    {                            
                        // A CTe document whose XML contains "<evento" is treated as an event. Its
                        // XML is combined with the authorization XML, and event XmlData is built
                        // from the result and the job.
                        if (processor.eXml.Contains("<evento"))//se for um processo de evento de  cte
                        {
                            string inutilizacaorCte = _xmlHelperCTe.GetXmlEventB2B(processor.eXml, processor.eAutXml);

                            processor.XmlData = _xmlHelperCTe.CreateXmlDataFromProcEventCTe(inutilizacaorCte, (JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO)processor.TorrelioJob);
                        }
                        else
                        {
                            // For a regular CTe, the parameters are filled from the job and
                            // printer. The document XML then passes through a chain in which each
                            // step takes the previous step's output: contingency protocol, EPEC
                            // registration, original-document description from the parent log
                            // document, and reprint message.
                            CTeXmlDataParameters cTeXmlDataParameters = new CTeXmlDataParameters();
                            XMLDataUtil.FillConvertCTeXmlDataVO(cTeXmlDataParameters, processor.TorrelioJob.Id, processor.PrinterId);

                            cTeXmlDataParameters.VerifyNotPrintFormulary = true;
                            cTeXmlDataParameters.FilePath = processor.InputFileName;

                            //Tratado protocolo de contingencia
                            cTeXmlDataParameters.Xml = _xmlHelperCTe.GetXmlWithNprot(processor.eXml, processor.eAutXml);

                            //Tratado EPEC
                            cTeXmlDataParameters.Xml = _xmlHelperCTe.GetXmlWithNRegEPEC(processor, cTeXmlDataParameters.Xml);

                            //Adiciona nó: descricaoDocOriginal caso exista
                            var parentDoc =
                                _databaseFacade.InvokeSingleMethod<LogDocumentVO>(() => _servicesPool.RelatedDocumentService.GetParentLogDoc(processor.LogDocID));

                            // Whether the log document already has the Reprinted status decides
                            // how GetXmlWithRePrintMessage applies the configured reprint message
                            // two steps later.
                            var containReprint = _databaseFacade.InvokeSingleMethod<bool>(() => _servicesPool.LogDocumentStatusService.HasStatus(processor.LogDocID, Model.Enum.LogDocumentStatusEnum.Reprinted));

                            cTeXmlDataParameters.Xml = _xmlHelperCTe.GetXmlWithDescDocOriginal(processor.LogDocID, cTeXmlDataParameters.Xml, parentDoc);

                            cTeXmlDataParameters.Xml = _xmlHelperCTe.GetXmlWithRePrintMessage(processor.LogDocID, cTeXmlDataParameters.Xml, GeneralSettingsCache.PrintConfig.XmlObject.MsgRePrint, true, containReprint);

                            cTeXmlDataParameters.ExtraDoc = processor.ExtraDoc;
                            cTeXmlDataParameters.DocumentKey = processor.DocumentKey;

                            cTeXmlDataParameters.ConvertCodesToString = true;

                            //gera o xmldata
                            processor.XmlData = XmlDataService.GetXmlDataCTe(cTeXmlDataParameters);
                        }                            

                        // If CTe XmlData cannot be produced, the whole batch is aborted. Process
                        // catches this FormsException and wraps it in another FormsException,
                        // which Recovery then acts on.
                        if (string.IsNullOrEmpty(processor.XmlData))
                        {
                            _log.ErrorFormat("Reimpressão não realizada. Não foi possível gerar o xmldata para o processo {0}", processor.ProcessID);
                            throw new JalvaTec.Services.Business.Processor.Core.FormsException("Reimpressão não realizada. Não foi possível gerar o xmldata para o processo " + processor.ProcessID);
                        }
                    }                        
                }

                // The label comes from the concrete job type, with later checks overriding earlier
                // ones; it stays null when the job is none of the three types.
                string jobType = null;

                if (processor.TorrelioJob is JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioNfeJobVO) jobType = "NFe";
                if (processor.TorrelioJob is JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO) jobType = "CTe";
                if (processor.TorrelioJob is JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioMdfeJobVO) jobType = "MDFe";

                // The per-document name is a time prefix plus number, log-doc id, type and key,
                // server and service. At 14:30:05.1234 with number 123, log-doc 456, a CTe job,
                // key K, server S and service V, the result is 1430051234_123.456.CTeK.S.V.xml.
                string xmlFileNameFormat = DateTime.Now.ToString("HHmmssffff") + "_{0}.{1}.{2}{3}.{4}.{5}.xml";

                string xmlFileName = string.Format(xmlFileNameFormat,
                                                    processor.DocumentNumber,
                                                    processor.LogDocID,
                                                    jobType,
                                                    processor.DocumentKey.RemoveDocumentKeyPrefix(),
                                                    GeneralSettingsCache.GeneralSettingsConfig.XmlObject.ServerName,
                                                    OutCacheManager.Instance.ConnectorInstance.ServiceName);

                // Everything from the first "<Groups" to the end of the last "</Groups>" is kept,
                // which drops each document's own declaration and XMLDataFile wrapper. Each
                // "<Groups" opening then gets a fileName attribute.
                int IndexOfGroups = processor.XmlData.IndexOf("<Groups");
                int LastIndexOfGroups = processor.XmlData.LastIndexOf("</Groups>") + "</Groups>".Length;

                xmlDataBuilder.AppendLine(processor.XmlData.Substring(IndexOfGroups, LastIndexOfGroups - IndexOfGroups).Replace("<Groups", "<Groups fileName=\"" + xmlFileName + "\" "));

                // Clearing the NHibernate session after each document keeps loaded entities from
                // building up over a large batch.
                SessionHelper.GetCurrentSession().Clear();
            }            

            xmlDataBuilder.Append("</XMLDataFile>");
            // The batch name uses the leader's data: time prefix, number, log-doc id, type and
            // key, printer name between @ signs, server, service and an extension.
            string batchfileNameFormat = DateTime.Now.ToString("HHmmssffff") + "_{0}.{1}.{2}{3}@{4}@.{5}.{6}.{7}";

            string jobTypeStr = null;

            if (formProcessor.TorrelioJob is JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO) jobTypeStr = "CTe";
            if (formProcessor.TorrelioJob is JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioNfeJobVO) jobTypeStr = "NFe";
            if (formProcessor.TorrelioJob is JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioMdfeJobVO) jobTypeStr = "MDFe";

            string batchFileName = string.Format(batchfileNameFormat,
                                                       formProcessor.DocumentNumber,
                                                       formProcessor.LogDocID,
                                                       jobTypeStr,
                                                       formProcessor.DocumentKey.RemoveDocumentKeyPrefix(),
                                                       GetPrinterName(formProcessor),
                                                       GeneralSettingsCache.GeneralSettingsConfig.XmlObject.ServerName,
                                                       OutCacheManager.Instance.ConnectorInstance.ServiceName,
                                                       xmlDataBuilder.ToString().ToLower().IndexOf("#pcl5ovllot") > -1 ? "OVL" : "xml");

            //Opcional: Escreve o arquivo em diretorio temporario antes que o DCS mova-o para o Forms
            string filePath = _repositoryHelper.WriteFilesOnFormsTemp(xmlDataBuilder.ToString(), batchFileName, formProcessor.TorrelioJob.InputConnection.Name);

            // Processors not yet flagged get a "sending to Forms" message. It is typed as an event
            // message when DocumentsXml contains <DOCUMENTO_EVENTO_ID>, and as a general message
            // otherwise.
            foreach (ProcessorDTO item in _processorsList)
            {
                if (!item.Reprocess)
                {
                    Model.Enum.MessageType msgType = item.DocumentsXml.Contains("<DOCUMENTO_EVENTO_ID>") ? Model.Enum.MessageType.Evento : Model.Enum.MessageType.Geral;

                    var process = new JalvaTec.eForms.New.Core.Business.Model.VO.Process.ProcessVO();
                    process.Id = item.ProcessID;

                    var logdoc = new JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument.LogDocumentVO();
                    logdoc.Id = item.LogDocID;

                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logdoc, Model.Enum.MessageKindEnum.Geral, Model.Enum.StatusMessages.Sucesso, Messages.EnviandoDocumentoForms.GetHashCode(), messageType: msgType));
                }
            }

            var msg = string.Format("Enviando {0} documentos para Forms Principal: {1}", _processorsList.Count, connection.DestAddress);
            _log.DebugFormat(msg);

            FormConnectionVO alternativeFormsConnection = null;

            if (mustConnectToServer)
            {
                // The primary server is tried first; TryDCSCommunication makes at most two
                // attempts, one second apart.
                DCSClientRET result = TryDCSCommunication(connection.DestAddress, filePath, 1);

                msg = string.Format("Retorno da comunicação para Forms Principal: {0}", result);
                _log.DebugFormat(msg);

                // The alternative is tried only when it exists and its address differs from the
                // primary's. Because it is assigned only here, a non-null
                // alternativeFormsConnection after success means the alternative delivered the
                // file.
                if (result != DCSClientRET.DCS_OK)
                {
                    alternativeFormsConnection = formProcessor.AlternativeFormsConnection;

                    if (alternativeFormsConnection != null && !alternativeFormsConnection.DestAddress.Equals(connection.DestAddress))
                    {
                        msg = string.Format("Enviando {0} documentos para Forms Alternativo: {1}", _processorsList.Count, alternativeFormsConnection.DestAddress);
                        _log.DebugFormat(msg);

                        result = TryDCSCommunication(alternativeFormsConnection.DestAddress, filePath, 1);

                        msg = string.Format("Retorno da comunicação para Forms Alternativo: {0}", result);
                        _log.DebugFormat(msg);
                    }
                }

                // When both servers fail, every process is set to Error in one transaction and the
                // temp file is removed. The method then returns with no re-enqueue and no
                // SequentialFormsManager entry.
                if (result != DCSClientRET.DCS_OK)
                {
                    ITransactionMethodsManager transactionMethodsManager = (ITransactionMethodsManager)SpringContextManager.Instance.GetObject("TransactionMethodsManager");

                    foreach (ProcessorDTO processor in _processorsList)
                    {
                        // Each lambda captures the foreach variable, and since C# 5 that variable
                        // is a new one on each iteration, so each queued call sets the status of
                        // its own process.
                        transactionMethodsManager.AddMethod(() => _servicesPool.ProcessService.SetProcessStatus(processor.ProcessID, JalvaTec.eForms.New.Core.Business.Model.Enum.ProcessStatusEnum.Error));

                        msg = string.Format("Adicionado processID {0} para ser finalizado na base com status de erro.", processor.ProcessID);
                        _log.DebugFormat(msg);
                    }

                    _databaseFacade.InvokeTransactionMethods(transactionMethodsManager, FlushMode.Auto);

                    if (File.Exists(filePath)) File.Delete(filePath);

                    return;
                }

                // Reached only when result is DCS_OK, because the failing case returned above.
                IsSucess = result == DCSClientRET.DCS_OK;
            }
            else
            {
                try
                {
                    // For local delivery, the target folder is the connection's LocalDirectory, or
                    // the registry Forms folder when that is empty. The folder is created if it is
                    // missing, and then the temp file is moved there under the batch name.
                    string printDir = (!string.IsNullOrEmpty(connection.LocalDirectory)) ? connection.LocalDirectory : RegistryConfiguration.Instance.FormsFolder;

                    string newFilePath = printDir + "\\" + batchFileName;

                    //Verifica a existência do diretório do Forms local e se não existir cria.
                    if (!Directory.Exists(printDir))
                    {
                        DirectoryInfo dir = new DirectoryInfo(printDir);
                        dir.Create();
                    }

                    File.Move(filePath, newFilePath);

                    IsSucess = true;
                }
                catch (Exception ex)
                {
                    // Any error while creating the folder or moving the file is logged and leads
                    // to the failure branch below instead of propagating.
                    _log.Error("Erro ao mover o arquivo para o diretório do Forms.", ex);

                    IsSucess = false;
                }
            }

            //Tratamento para retirar o XML que esta escrito em arquivo na pasta temp.
            if (File.Exists(filePath)) File.Delete(filePath);

            // Failure here can only come from the local move, since remote failure has already
            // returned. Messages go only to unflagged processors, but every processor is flagged.
            // The batch key is registered with SequentialFormsManager and the instance is
            // re-enqueued.
            if (!IsSucess)
            {
                foreach (ProcessorDTO processor in _processorsList)
                {
                    if (!processor.Reprocess)
                    {
                        var process = new JalvaTec.eForms.New.Core.Business.Model.VO.Process.ProcessVO();
                        process.Id = processor.ProcessID;

                        var logDocument = new JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument.LogDocumentVO();
                        logDocument.Id = processor.LogDocID;

                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, Model.Enum.MessageKindEnum.Geral, Model.Enum.StatusMessages.Erro, Messages.ErroComunicacaoServidorForms.GetHashCode()));
                    }

                    processor.Reprocess = true;
                }

                SequentialFormsManager.Add(formProcessor.TorrelioJob.Id, connection.DestAddress, formProcessor.ProcessID);

                _processorDTO = formProcessor;

                _formsBatchQueueManager.EnqueueProcessor(this);
            }
            else
            {
                // The address shown in the log is the one that actually received the file.
                var destAddress = (alternativeFormsConnection != null) ? alternativeFormsConnection.DestAddress : connection.DestAddress;

                foreach (ProcessorDTO processor in _processorsList)
                {                    
                    if (!processor.Reprocess)
                    {
                        Model.Enum.MessageType msgType = processor.DocumentsXml.Contains("<DOCUMENTO_EVENTO_ID>") ? Model.Enum.MessageType.Evento : Model.Enum.MessageType.Geral;

                        var process = new JalvaTec.eForms.New.Core.Business.Model.VO.Process.ProcessVO();
                        process.Id = processor.ProcessID;

                        var logDocument = new JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument.LogDocumentVO();
                        logDocument.Id = processor.LogDocID;

                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, Model.Enum.MessageKindEnum.Geral, Model.Enum.StatusMessages.Informativo, Messages.DocumentoEnviadoParaForms.GetHashCode(), messageType: msgType));                        
                    }

                    _log.DebugFormat("Envio do documento {0} realizado para forms: {1} - LogDocId: {2}", processor.DocumentNumber, destAddress, processor.LogDocID);

                    // The entry is removed under the primary address, the same key that the
                    // failure branch adds.
                    SequentialFormsManager.Remove(formProcessor.TorrelioJob.Id, connection.DestAddress);

                    // After delivery each process waits for print confirmation rather than being
                    // finished.
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(processor.ProcessID, JalvaTec.eForms.New.Core.Business.Model.Enum.ProcessStatusEnum.WaitingConfirm));
                }

                // The map is filled only by CreateFormsReceiveProcessors. Each key then gets its
                // process id from its value and is queued on the print control manager.
                var logDcoumentStatus = new Dictionary<JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO.IReceivePrintProcessDTO, JalvaTec.eForms.New.Core.Business.Model.VO.Process.ProcessVO>();

                // Repository batches only log. Otherwise receive processors are created when
                // neither AbortConfirmImpression nor InsertStatusPrintedDocument is set, the
                // printed status is inserted when InsertStatusPrintedDocument is set, and nothing
                // more is done when only AbortConfirmImpression is set.
                if (!SendToRepository())
                {
                    _log.DebugFormat("{0} documento(s) enviado(s) para o Forms e banco atualizado", _processorsList.Count);

                    if (!GeneralSettingsCache.GeneralSettingsConfig.XmlObject.AbortConfirmImpression && !GeneralSettingsCache.GeneralSettingsConfig.XmlObject.InsertStatusPrintedDocument)
                        _processorHelper.CreateFormsReceiveProcessors(alternativeFormsConnection, logDcoumentStatus, _processorsList);
                    else if (GeneralSettingsCache.GeneralSettingsConfig.XmlObject.InsertStatusPrintedDocument)
                        _processorHelper.InsertStatusPrintedDocument(_processorsList);

                }
                else
                {
                    _log.DebugFormat("{0} documento(s) enviado(s) para o repositório", _processorsList.Count);
                }

                // Each key is cast to ReceivePrintProcessDTO, so every entry the helper adds must
                // be of that class.
                foreach (ReceivePrintProcessDTO receivePrintProcessDTO in logDcoumentStatus.Keys)
                {
                    receivePrintProcessDTO.ProcessID = logDcoumentStatus[receivePrintProcessDTO].Id;

                    _printControlManager.AddPrintJob(receivePrintProcessDTO);
                }
                
                // Processor memory is released only on the success path; deferred or failed
                // batches keep their data for the next pass.
                MemoryHelper.FreeMemoryOfProcessors(_processorsList);                
            }
        }

        /// <summary>
        /// Builds a ProcessVO carrying the processor's id and its in-memory document, authorization
        /// and extra XML.
        /// </summary>
        private ProcessVO FillProcess(ProcessorDTO processor)
        {
            JalvaTec.eForms.New.Core.Business.Model.VO.Process.ProcessVO process = new JalvaTec.eForms.New.Core.Business.Model.VO.Process.ProcessVO();

            process.Id = processor.ProcessID;

            process.ProcessDataId = process.ProcessDataId;
            process.ProcessData = new JalvaTec.eForms.New.Core.Business.Model.VO.Process.ProcessDataVO();

            process.ProcessData.DocumentLegacy = processor.eXml;
            process.ProcessData.RetXml = processor.eAutXml;

            process.ProcessData.ExtraDoc = processor.ExtraDoc;

            return process;
        }

        /// <summary>
        /// Sends the file once through DCS. After a failure it records messages for every
        /// processor, waits one second and calls itself again while count is below 2, so calling it
        /// with count 1 gives at most two attempts.
        /// </summary>
        private DCSClientRET TryDCSCommunication(string destAddress, string filePath, int count)
        {
            _log.DebugFormat("Tentativa {0} de se conectar ao servidor Forms de endereço: {1} ", count, destAddress);
            // The call passes the fixed type name "eFormsXML" and an empty last argument.
            DCSClientRET result = DCSManager.SendFile(destAddress, filePath, "eFormsXML", string.Empty);

            if (result != DCSClientRET.DCS_OK)
            {
                foreach (ProcessorDTO processor in _processorsList)
                {
                    _log.DebugFormat("Documento {0} não foi enviado para servidor Forms de endereço: {1} o mesmo encontra-se indisponivel.", processor.DocumentNumber, destAddress);
                    
                    // LastLogEntry is refreshed for every processor on each failed attempt.
                    processor.LastLogEntry = DateTime.Now;

                    JalvaTec.eForms.New.Core.Business.Model.VO.Process.ProcessVO process = new JalvaTec.eForms.New.Core.Business.Model.VO.Process.ProcessVO();

                    process.Id = processor.ProcessID;

                    var logDocument = new JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument.LogDocumentVO();
                    logDocument.Id = processor.LogDocID;

                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, Model.Enum.MessageKindEnum.Geral, Model.Enum.StatusMessages.Erro, Messages.TentandoComunicarNovamente.GetHashCode()));

                    // On attempt 1 a failure adds an "attempting connection" message. On attempt 2
                    // it adds a "Forms server unavailable" error message. Both attempts first add
                    // the "trying again" error message.
                    if (count < 2)
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, Model.Enum.MessageKindEnum.Geral, Model.Enum.StatusMessages.Sucesso, Messages.DCS_AttemptingConnection.GetHashCode()));
                    else
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, Model.Enum.MessageKindEnum.Geral, Model.Enum.StatusMessages.Erro, Messages.ServidorFormsIndisponivel.GetHashCode()));

                }


                // Starting from 1: attempt 1 fails, then sleep and attempt 2; if that fails too, 2
                // < 2 is false and the failing result is returned to Send.
                if (count < 2)
                {
                    System.Threading.Thread.Sleep(1000);
                    return TryDCSCommunication(destAddress, filePath, (count + 1));
                }
                else
                {
                    _log.Debug("Tentativa de conexão ao servidor Forms não foi realizada.");

                    return result;
                }
            }
            else
            {
                _log.Debug("Tentativa de conexão ao servidor Forms realizada.");

                return result;
            }
        }

        /// <summary>
        /// Checks only CTe processors, choosing the contingency raw data or the normal raw data for
        /// each. Scanning stops at the first one without "#pcl5:pdfrepository". So the result is
        /// true only when there is at least one CTe processor and every one has the marker; for
        /// example, a CTe with the marker plus an NFe gives true, and no CTe at all gives false.
        /// </summary>
        private bool SendToRepository()
        {
            bool isPdfRepository = false;
            string rawData = string.Empty;

            foreach (ProcessorDTO processor in _processorsList)
            {
                if (processor.TorrelioJob is JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO)
                {
                    rawData = (processor.IsContingency) ? ((JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO)processor.TorrelioJob).CteFormularyConfigXmlObject.Fields.RawDataContingency : ((JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO)processor.TorrelioJob).CteFormularyConfigXmlObject.Fields.RawData;
                    isPdfRepository = (rawData.ToLower().IndexOf("#pcl5:pdfrepository") != -1);

                    if (!isPdfRepository)
                    {
                        break;
                    }
                }
            }

            return isPdfRepository;
        }

        /// <summary>
        /// Supplies the printer name placed between the @ signs of the batch file name. An explicit
        /// PrinterId whose printer has a name wins. Otherwise, for CTe jobs, the formulary's normal
        /// or contingency printer is looked up; for other jobs the name is empty.
        /// </summary>
        private string GetPrinterName(ProcessorDTO processor)
        {
            string printerName = string.Empty;
            bool isContingency = false;

            if (processor.PrinterId > 0)
            {
                PrinterVO printer = _databaseFacade.InvokeSingleMethod<PrinterVO>(() => _servicesPool.PrinterService.GetPrinter(processor.PrinterId));
                if (!string.IsNullOrEmpty(printer.Name))
                    return printer.Name;
            }

            //Verifica se é um processo de Contingência envs-imp
            if (processor.InputFileName.IndexOf("-imp.xml") > -1)
                if (!processor.InputFileName.Contains("-dpec-imp.xml"))
                    isContingency = true;

            if (processor.TorrelioJob is JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO)
            {
                var printerID = (isContingency) ? ((JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO)(processor.TorrelioJob)).CteFormularyConfigXmlObject.Fields.PrinterContingencyId : ((JalvaTec.eForms.New.Core.Business.Model.VO.Job.TorrelioCteJobVO)(processor.TorrelioJob)).CteFormularyConfigXmlObject.Fields.PrinterId;
                printerName = _databaseFacade.InvokeSingleMethod<string>(() => _servicesPool.PrinterService.GetPrinter(printerID).Name);
            }

            return printerName;
        }

        /// <summary>
        /// Only a grouped link component is searched. It returns the first child whose output
        /// connection id equals the given id and whose type is Form, and null in every other case.
        /// </summary>
        private FormConnectionVO GetAlternativeFormsConnection(FormsProcessorDTO processor, long parentConnectionId)
        {
            if (processor.TorrelioJob.TorrelioLinkComponent is TorrelioLinkGroupVO)
            {
                foreach (var item in ((processor.TorrelioJob.TorrelioLinkComponent as TorrelioLinkGroupVO).Children))
                {
                    if (item.OutputConnection.Id == parentConnectionId)
                    {
                        if (item.OutputConnection.ConnectionType == Model.Enum.OutputConnectionType.Form)
                        {
                            return (FormConnectionVO)item.OutputConnection;
                        }
                    }
                }

            }

            return null;
        }

        /// <summary>
        /// Recovery do processo de batch do Forms
        /// </summary>
        public override void Recovery(Exception ex)
        {
            // Only FormsException leads to status changes; any other exception type leaves the
            // processes untouched.
            if (ex is JalvaTec.Services.Business.Processor.Core.FormsException)
            {
                foreach (ProcessorDTO item in _processorsList)
                {
                    var processor = (FormsProcessorDTO)item;

                    try
                    {
                        // Each status update has its own try block, so one failing process is
                        // logged and the loop goes on with the rest.
                        _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(processor.ProcessID, JalvaTec.eForms.New.Core.Business.Model.Enum.ProcessStatusEnum.Error));                    
                    }
                    catch (Exception subEx)
                    {
                        string message = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", processor.ProcessID, processor.InputFileName);
                        _log.Error(message, subEx);
                    }
                }
            }
        }

        /// <summary>
        /// Explicit IProcessor name for this processor, reported as "FormsLotSend".
        /// </summary>
        string IProcessor.Name
        {
            get { return "FormsLotSend"; }
        }
    }
}
