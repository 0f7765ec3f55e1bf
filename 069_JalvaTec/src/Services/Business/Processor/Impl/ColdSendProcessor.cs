/*
 * Sends one processed document to a cold store, either by writing a process file through a local
 * cold service or by calling the cold web service asynchronously and handling its completion
 * event. Process is the entry point and sets the processor and connection fields. It runs
 * InsertDocument only when at least one minute has passed since LastExecution; otherwise it puts
 * itself back on the cold queue. InsertDocument loads the document XML, builds the additional-data
 * XML and the per-job-type xmldata, validates them, resolves the cold instance and then picks the
 * local-file path or the web service path. InsertDocumentCompleted turns the service's
 * OperationStatus into process status commands, success or error messages, or a retry through
 * Enqueue. The fields are shared across these methods and the callback, so Process must run before
 * any of them.
 */
namespace JalvaTec.Services.Business.Processor.Impl
{
    using log4net;
    using TORRELIO.Space.Base.Domain;
    using JalvaTec.eForms.Core;
    using JalvaTec.eForms.DataServices.XmlData;
    using JalvaTec.eForms.DataServices.XmlData.Parameters;
    using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
    using JalvaTec.eForms.Services.Business.Cold;
    using JalvaTec.eForms.Services.Business.ColdInstance;
    using JalvaTec.eForms.Services.Business.TorrelioJob;
    using JalvaTec.eForms.Services.Business.OutputConnection;
    using JalvaTec.eForms.Services.Business.Process;
    using JalvaTec.eForms.Services.Business.Processor.Core;
    using JalvaTec.eForms.Services.Util;
    using JalvaTec.eForms.VO.ColdInstance;
    using JalvaTec.eForms.VO.Connection;
    using JalvaTec.eForms.VO.Formulary;
    using JalvaTec.eForms.VO.Job;
    using JalvaTec.eForms.VO.ThreadJob;
    using JalvaTec.eFormsMessages;
    using JalvaTec.License.SupportComponent;
    using JalvaTec.Services.Business.Cold;
    using JalvaTec.Services.Business.TorrelioJob;
    using JalvaTec.Services.Business.OutputConnection;
    using JalvaTec.Services.Business.Process;
    using JalvaTec.Services.Business.Processor.Core;
    using JalvaTec.Services.Manager;
    using JalvaTec.Services.Util;
    using JalvaTec.Util.Log;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Net;
    using System.Net.Security;
    using System.Reflection;
    using System.Security.Cryptography.X509Certificates;
    using System.Xml;
    using System.Xml.Serialization;

    [SuppressMessage("Microsoft.Design", "CA1062:Validar os argumentos de métodos públicos", Justification = "Desnecessário nesse momento.")]
    public class ColdSendProcessor : AbstractProcessor, IProcessor
    {
        #region Atributos

        /// <summary>
        /// Typed view of the base _processorVO, assigned on every Process call. It holds the
        /// document, job, services, queue manager and retry state (ReProcess, LastExecution) that
        /// InsertDocument, InsertDocumentCompleted and Enqueue all read and write. It is null until
        /// Process has run.
        /// </summary>
        private ColdProcessorVO processor;
        /// <summary>
        /// Output connection of the processor, cast to ColdConnectionVO in Process. Its
        /// webServiceAddress becomes the service URL, and its id goes with every file or web
        /// service insert.
        /// </summary>
        private ColdConnectionVO connection;

        #endregion

        #region Construtor

        /// <summary>
        /// Only hands the VO to the base class; processor and connection are left unset here and
        /// are filled in by Process.
        /// </summary>
        public ColdSendProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
        }

        #endregion

        #region Metodos Públicos
        /// <summary>
        /// Called each time the processor is taken from the cold queue. It re-reads the fields from
        /// _processorVO, so a re-enqueued instance picks up any changes made to the VO in the
        /// meantime.
        /// </summary>
        public void Process()
        {
            try
            {
                this.processor = (ColdProcessorVO)this._processorVO;
                this.connection = (ColdConnectionVO)this.processor.OutputConnection;

                // Throttle: a document is attempted at most once per minute. Example:
                // LastExecution 10:00:30 and now 10:01:10 gives 0.67 minutes, so the processor is
                // re-enqueued; at 10:01:30 the difference is 1.0 and InsertDocument runs.
                if (DateTime.Now.Subtract(this.processor.LastExecution).TotalMinutes >= 1)
                {
                    // Stamped before the insert starts. Retries queued later by the callback or by
                    // Enqueue stamp it again, so every retry waits at least another minute before
                    // reaching InsertDocument.
                    this.processor.LastExecution = DateTime.Now;
                    InsertDocument();
                }
                else
                    this.processor.QueueManager.ColdQueue.Enqueue(this);
            }
            catch (DataBaseException dbe)
            {
                // Only DataBaseException is caught here; it is stored on ProcessorData and the
                // processor goes to the head of the cold queue, so it runs before the others. Any
                // other exception, including the ColdException thrown by InsertDocument, leaves
                // Process; Recovery is the member that handles ColdException.
                this.ProcessorData.DBException = dbe;
                this.ProcessorData.QueueManager.ColdQueue.EnqueueOnTop(this);
            }
        }

        /// <summary>
        /// Insere no cold.
        /// </summary>
        private void InsertDocument()
        {
            // Builds the inputs for the insert step by step and ends on one of two paths: a local
            // process file or an asynchronous web service call.
            ILog log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);

            // After this log line, isBoletoMixin is true only for NFe jobs whose input file name
            // contains "-ped-bol". Such documents skip xmldata generation below and are handled by
            // the boleto branches of both send paths.
            log.DebugFormat("Iniciando processo de inserção Cold  no processo: {0}", this.processor.ProcessID);

            // Caso nfe seja boleto-nfe e boleto-nfse irá solicitar a geração do xmldata
            bool isBoletoMixin = this.processor.TorrelioJob is TorrelioNfeJobVO && this.processor.InputFileName.Contains("-ped-bol");

            #region Configurações do WebService

            // The URL is set from the connection on every run, so a changed address takes effect
            // on the next attempt. The local path below also reads this URL to decide whether the
            // service is local.
            this.processor.ColdService.Url = this.connection.webServiceAddress;
            // ServicePointManager.ServerCertificateValidationCallback is process-wide. Assigning
            // it here replaces the callback for every HTTPS call in the AppDomain. The lambda
            // accepts a server certificate only when SslPolicyErrors is None.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback((sender, certificate, chain, policyErrors) =>
            {
                return policyErrors == SslPolicyErrors.None;
            });


            // The proxy is applied only when ProxyManager reports one is in use; otherwise the
            // service keeps whatever proxy setting it already had.
            if (ProxyManager.UseProxy)
            {
                this.processor.ColdService.Proxy = ProxyManager.Proxy;
            }

            #endregion Configurações do WebService

            #region Obtem o XML e Eventos

            // The document is loaded from the stored process only when eXml is still empty, so a
            // retried processor reuses what it already loaded. AutXml and ExtraDoc are copied only
            // when non-empty, so existing values are never overwritten with blanks.
            if (string.IsNullOrEmpty(this.processor.eXml))
            {
                var process = this.processor.ProcessService.GetProcess(this.processor.ProcessID);
                this.processor.eXml = process.Document;

                if (!string.IsNullOrEmpty(process.AutXml))
                    this.processor.eAutXml = process.AutXml;

                if (!string.IsNullOrEmpty(process.ExtraDoc))
                    this.processor.ExtraDoc = process.ExtraDoc;
            }
            #endregion Obtem o XML e Eventos

            //Dados Adicionais
            string addData = this.processor.AddDataXml;

            // Adds the job's logo name as dadosAdicLogo. When additional data already exists, the
            // tag is inserted before every "</dadosAdic>" through Replace. Example:
            // "<dadosAdic><a/></dadosAdic>" with logo "x.png" becomes
            // "<dadosAdic><a/><dadosAdicLogo>x.png</dadosAdicLogo></dadosAdic>".
            if (this.processor.TorrelioJob.Logo != null)
            {
                if (string.IsNullOrWhiteSpace(addData))
                {
                    addData = "<dadosAdic><dadosAdicLogo>" + this.processor.TorrelioJob.Logo.Name + "</dadosAdicLogo></dadosAdic>";
                }
                else
                {
                    addData = addData.Replace("</dadosAdic>", "<dadosAdicLogo>" + this.processor.TorrelioJob.Logo.Name + "</dadosAdicLogo></dadosAdic>");
                }
            }

            // Needs both HasPrintControl and a WayPrintControl on the job. Because it runs after
            // the logo step, the print control XML is placed after the logo tag inside dadosAdic,
            // and it creates the wrapper only when addData is still blank.
            if (this.processor.HasPrintControl && this.processor.TorrelioJob.WayPrintControl != null)
            {
                if (string.IsNullOrWhiteSpace(addData))
                    addData = "<dadosAdic>" + this.processor.PrintControlXml + "</dadosAdic>";
                else
                    addData = addData.Replace("</dadosAdic>", this.processor.PrintControlXml + "</dadosAdic>");
            }

            // Any "<EVENTO_ID>" in DocumentsXml marks the log entry as an event message rather
            // than a document message.
            MessageType msgType = this.processor.DocumentsXml.Contains("<EVENTO_ID>") ? MessageType.Evento : MessageType.Document;

            // The "sent to cold" message is written only on the first attempt; retries set
            // ReProcess, which suppresses this duplicate entry.
            if (!this.processor.ReProcess)
                MessagesManager.InsertLogMessage(this.processor.ProcessID, this.processor.LogDocID, Messages.SendColdOk, StatusMessages.Informativo, msgType);

            #region Gerar Xml de Cold/Xmldata
            // Gera o xmlData apenas se ainda não tiver sido gerado
            if (string.IsNullOrEmpty(this.processor.XmlData) && !isBoletoMixin)
            {
                // The NFe branch injects the protocol into the XML, applies EPEC when configured,
                // adds the original-document description and the reprint message, and then asks
                // XmlDataService for the NFe xmldata.
                if (this.processor.TorrelioJob is TorrelioNfeJobVO)
                {
                    // When the loaded XML has no infNFe element, the authorized NFeSend process of
                    // the same LogDocID is looked up. Its document, authorization XML and extra
                    // doc are copied onto ProcessorData; nothing changes when no such process
                    // exists.
                    if (!this.processor.eXml.Contains("infNFe"))
                    {
                        var process = ProcessorData.ProcessService.GetProcess(this.processor.LogDocID, ProcessorEnum.NFeSend, LogDocument.LogDocumentStatusEnum.Authorized);
                        if (process != null)
                        {
                            ProcessorData.eXml = process.Document;
                            ProcessorData.eAutXml = process.AutXml;
                            ProcessorData.ExtraDoc = process.ExtraDoc;
                        }
                    }

                    // The parameters are filled from the NFe job's configuration before the file
                    // path, XML, extra doc and key are set on top.
                    var nfeXmlDataParam = new NFeXmlDataParameters();
                    nfeXmlDataParam.FillConvertNFeXmlDataVO((TorrelioNfeJobVO)this.processor.TorrelioJob);
                    nfeXmlDataParam.FilePath = this.processor.InputFileName;
                    nfeXmlDataParam.Xml = this.processor.GetXmlWithNprot();

                    // EPEC registration data is added only for NFe jobs with UseEPEC set; the CTe
                    // branch applies it unconditionally.
                    if (((TorrelioNfeJobVO)this.processor.TorrelioJob).UseEPEC)
                        nfeXmlDataParam.Xml = this.processor.GetXmlWithNRegEPEC(nfeXmlDataParam.Xml);

                    nfeXmlDataParam.Xml = HelperXml.GetXmlWithDescDocOriginal(this.processor.LogDocID, nfeXmlDataParam.Xml);
                    // The reprint message is passed with -1 as its first argument, the same value
                    // every branch uses.
                    nfeXmlDataParam.Xml = HelperXml.GetXmlWithRePrintMessage(-1, nfeXmlDataParam.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint);

                    if (!string.IsNullOrEmpty(this.processor.ExtraDoc))
                        nfeXmlDataParam.ExtraDoc = this.processor.ExtraDoc;

                    nfeXmlDataParam.DocumentKey = this.processor.DocumentKey;
                    this.processor.XmlData = XmlDataService.GetXmlDataNFe(nfeXmlDataParam);

                    // Passes the source XML, the generated xmldata, the authorization XML and the
                    // document key, labelled with this caller name, so ColdValidate can log any
                    // access-key mismatch between them.
                    ColdValidate.TryLogAccessKeyDivergence(
                        "ColdSendProcessor.NFe",
                        this.processor.eXml,
                        this.processor.XmlData,
                        this.processor.eAutXml,
                        this.processor.DocumentKey,
                        this.processor.ProcessID,
                        this.processor.LogDocID);

                    // For a correction letter (ExtraDoc carrying the EVTCCE formulary), the DANFE
                    // formulary and the DANFE information are removed from the xmldata, leaving
                    // the correction-letter content.
                    if (this.processor.ExtraDoc != null && this.processor.ExtraDoc.Contains("<formulario>EVTCCE</formulario>"))
                    {
                        this.processor.XmlData = this.processor.XmlData.RemoveDanfeFormulary();
                        this.processor.XmlData = HelperXml.RemoveDanfeInfoFromCceXmlData(this.processor.XmlData);
                    }
                }
                else if (this.processor.TorrelioJob is TorrelioFilterJobVO)
                {
                    // A filter job is converted into a temporary NFe job by copying its thread
                    // job, formularies and link component. AutomaticFields is copied and then
                    // replaced with an empty list, so no automatic fields reach the xmldata.
                    var torrelioFiltroJob = new TorrelioNfeJobVO();
                    torrelioFiltroJob.ThreadTORRELIOJob = (this.processor.TorrelioJob as TorrelioFilterJobVO).ThreadTORRELIOJob;
                    torrelioFiltroJob.AutomaticFields = (this.processor.TorrelioJob as TorrelioFilterJobVO).AutomaticFields;
                    torrelioFiltroJob.Formulary = (this.processor.TorrelioJob as TorrelioFilterJobVO).Formulary;
                    torrelioFiltroJob.TORRELIOLinkComponent = (this.processor.TorrelioJob as TorrelioFilterJobVO).TORRELIOLinkComponent;
                    torrelioFiltroJob.AutomaticFields = new List<JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.AutomaticField>();

                    // For an enum, GetHashCode returns its underlying integer value, so kind gets
                    // the numeric value of TorrelioJobType.NFe.
                    torrelioFiltroJob.kind = TorrelioJobType.NFe.GetHashCode();

                    // Every formulary, and the first nested formulary when one exists, is flagged
                    // InsertInCold so the xmldata service includes them for the cold insert. These
                    // objects are the filter job's own formularies, so the flag stays set on the
                    // job afterwards.
                    foreach (var formulario in torrelioFiltroJob.Formulary)
                    {
                        // Gera o xmldata e envia para o Cold Paperless
                        formulario.InsertInCold = true;
                        if (formulario.Formularies != null && formulario.Formularies.Count > 0)
                            formulario.Formularies[0].InsertInCold = true;
                    }

                    var nfeXmlDataParam = new NFeXmlDataParameters();
                    nfeXmlDataParam.FillConvertNFeXmlDataVO(torrelioFiltroJob);
                    nfeXmlDataParam.FilePath = this.processor.InputFileName;
                    // Unlike the NFe branch, the filter branch uses eXml as loaded, without
                    // protocol, EPEC or original-document additions; only the reprint message is
                    // applied.
                    nfeXmlDataParam.Xml = this.processor.eXml;
                    nfeXmlDataParam.Xml = HelperXml.GetXmlWithRePrintMessage(-1, nfeXmlDataParam.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint);

                    if (!string.IsNullOrEmpty(this.processor.ExtraDoc))
                        nfeXmlDataParam.ExtraDoc = this.processor.ExtraDoc;

                    nfeXmlDataParam.DocumentKey = this.processor.DocumentKey;
                    this.processor.XmlData = XmlDataService.GetXmlDataNFe(nfeXmlDataParam);
                }
                else if (this.processor.TorrelioJob is TorrelioCteJobVO)
                {
                    // The CTe branch follows the same steps as NFe, but always adds EPEC data and
                    // skips the access-key divergence check. ConvertCodesToString is switched off
                    // before generating.
                    var cteXmlDataParam = new CTeXmlDataParameters();
                    cteXmlDataParam.FillConvertCTeXmlDataVO((TorrelioCteJobVO)this.processor.TorrelioJob);
                    cteXmlDataParam.FilePath = this.processor.InputFileName;
                    cteXmlDataParam.Xml = this.processor.GetXmlWithNprot();
                    cteXmlDataParam.Xml = this.processor.GetXmlWithNRegEPEC(cteXmlDataParam.Xml);
                    cteXmlDataParam.Xml = HelperXml.GetXmlWithDescDocOriginal(this.processor.LogDocID, cteXmlDataParam.Xml);
                    cteXmlDataParam.Xml = HelperXml.GetXmlWithRePrintMessage(-1, cteXmlDataParam.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint);

                    if (!string.IsNullOrEmpty(this.processor.ExtraDoc))
                        cteXmlDataParam.ExtraDoc = this.processor.ExtraDoc;

                    cteXmlDataParam.DocumentKey = this.processor.DocumentKey;

                    cteXmlDataParam.ConvertCodesToString = false;
                    this.processor.XmlData = XmlDataService.GetXmlDataCTe(cteXmlDataParam);
                }
                else if (this.processor.TorrelioJob is TorrelioMDFeJobVO)
                {
                    // The MDFe branch takes the time zone from the link component's output
                    // connection only when that connection is an MdfeConnectionVO; otherwise
                    // TimeZone keeps its default.
                    var mdfeTorrelioJobVO = (TorrelioMDFeJobVO)this.processor.TorrelioJob;

                    var mdfeXmlDataParam = new MDFeXmlDataParameters();
                    mdfeXmlDataParam.FillConvertMDFeXmlDataVO((TorrelioMDFeJobVO)this.processor.TorrelioJob);
                    mdfeXmlDataParam.FilePath = this.processor.InputFileName;
                    mdfeXmlDataParam.Xml = this.processor.GetXmlWithNprot();

                    mdfeXmlDataParam.Xml = HelperXml.GetXmlWithDescDocOriginal(this.processor.LogDocID, mdfeXmlDataParam.Xml);
                    mdfeXmlDataParam.Xml = HelperXml.GetXmlWithRePrintMessage(-1, mdfeXmlDataParam.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint);

                    if (!string.IsNullOrEmpty(this.processor.ExtraDoc))
                        mdfeXmlDataParam.ExtraDoc = this.processor.ExtraDoc;

                    if (mdfeTorrelioJobVO.TORRELIOLinkComponent.OutputConnection is MdfeConnectionVO)
                        mdfeXmlDataParam.TimeZone = (mdfeTorrelioJobVO.TORRELIOLinkComponent.OutputConnection as MdfeConnectionVO).TimeZone;

                    mdfeXmlDataParam.DocumentKey = this.processor.DocumentKey;

                    mdfeXmlDataParam.ConvertCodesToString = false;
                    this.processor.XmlData = XmlDataService.GetXmlDataMDFe(mdfeXmlDataParam);
                }
                else if (this.processor.TorrelioJob is TorrelioFormJobVO)
                {
                    // For form jobs the document itself is used as the xmldata, with no
                    // conversion.
                    this.processor.XmlData = this.processor.eXml;
                }

                // Se depois de tudo o XMLDATA estiver vazio envia um Erro para o LOG.
                if (string.IsNullOrEmpty(this.processor.XmlData))
                {
                    // This check also catches job types that match none of the branches above,
                    // since they leave XmlData empty. The thrown ColdException is not caught by
                    // Process.
                    log.ErrorFormat("envio para o COLD não realizado. Não foi possível gerar o xmldata para o processo {0}", this.processor.ProcessID);
                    throw new ColdException("Não foi possível gerar o xmldata para o processo " + this.processor.ProcessID);
                }
            }
            #endregion Gerar Xml de Cold/Xmldata

            // Retira \n e \r das strings do processo
            string xml = this.processor.eXml.Replace("\n", "").Replace("\r", "");
            // Both strings have CR and LF removed before logging, validation and sending; the
            // stored XmlData keeps its line breaks, which is why it is logged in both forms below.
            string xmlData = this.processor.XmlData.Replace("\n", "").Replace("\r", "");

            // The detail logger receives the full payloads: document, xmldata, additional data,
            // authorization XML, and the connection and job ids.
            ILog logDetails = LogFactory.Instance.GetLogger(LogFactory.ColdDetails);
            logDetails.DebugFormat(Environment.NewLine + "NOTA {0}", xml);
            logDetails.DebugFormat(Environment.NewLine + "XMLDATA {0}", xmlData);
            logDetails.DebugFormat(Environment.NewLine + "XMLDATA {0}", this.processor.XmlData);
            logDetails.DebugFormat(Environment.NewLine + "DADOSADIC {0}", addData);
            logDetails.DebugFormat(Environment.NewLine + "AUTXML {0}", this.processor.eAutXml);
            logDetails.DebugFormat(Environment.NewLine + "CONEXAO {0} - JOB {1}", connection.id, this.processor.TorrelioJob.id);

            // Collects the DAO commands (status changes plus those added by MessagesManager) so
            // each path runs them in a single InvokeDAOMethods call.
            var lstCommands = new List<DAOMethodInvocationItem>();

            string validateMessage;

            // Validation is skipped for filter jobs and for correction letters. For any other
            // document a failed ColdValidate.IsValid sets the process to Error, adds a validation
            // message and returns before anything is sent.
            if (!(this.processor.TorrelioJob is TorrelioFilterJobVO) &&
                (this.processor.ExtraDoc == null || !this.processor.ExtraDoc.Contains("<formulario>EVTCCE</formulario>")) &&
                !ColdValidate.IsValid(xml, xmlData, this.processor.eAutXml, addData, out validateMessage))
            {
                log.ErrorFormat("documento: {0} não será inserido pelo(s) seguinte(s) motivo(s): {1}", this.processor.DocumentKey, validateMessage);
                lstCommands.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, this.processor.ProcessID, NewProcessStatus.Error));
                MessagesManager.AddLogMessage(this, Messages.ColdValidationError, StatusMessages.Erro, lstCommands);
                this.processor.ProcessService.InvokeDAOMethods(lstCommands);
                return;
            }

            #region Obtém a instancia do Cold
            // The cold instance comes from the thread job first, then from an NFe events executor,
            // then from an MDFe events executor. It stays null when none applies, and a null
            // instance forces the web service path below.
            ColdInstanceVO coldInstance = null;

            if (this.processor.TorrelioJob.ThreadTORRELIOJob != null)
                coldInstance = this.processor.TorrelioJob.ThreadTORRELIOJob.ColdInstance;
            else if ((this.processor.TorrelioJob is TorrelioNfeJobVO) && ((TorrelioNfeJobVO)this.processor.TorrelioJob).EventsExecutor != null)
                coldInstance = ((TorrelioNfeJobVO)this.processor.TorrelioJob).EventsExecutor.ColdInstance;
            else if ((this.processor.TorrelioJob is TorrelioMDFeJobVO) && ((TorrelioMDFeJobVO)this.processor.TorrelioJob).EventsExecutor != null)
                coldInstance = ((TorrelioMDFeJobVO)this.processor.TorrelioJob).EventsExecutor.ColdInstance;
            #endregion

            if (RegConfig.Instance.ColdUseNewService && !string.IsNullOrEmpty(RegConfig.Instance.ColdFileSaveDirectory) &&
                (this.processor.ColdService.Url.ToLower().IndexOf("localhost") != -1
                || this.processor.ColdService.Url.ToLower().IndexOf("127.0.0.1") != -1
                || RegConfig.Instance.ColdForceLocal)
                && coldInstance != null)
            {
                // The web service object is cleared because this path writes files through the
                // cold service from the factory instead.
                this.processor.ColdService = null;

                // Filter jobs send an empty authorization XML on this path, while the web service
                // path sends "FILTRO".
                if (this.processor.TorrelioJob is TorrelioFilterJobVO)
                    this.processor.eAutXml = string.Empty;

                IColdService coldService = (IColdService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Cold);

                string outputPath;

                // The process is read again so the branches can inspect its stored Document and
                // use its LogDocId and ProcessID.
                var process = this.processor.ProcessService.GetProcess(this.processor.ProcessID);

                try
                {
                    // The cold service writes its files under the work path of the resolved cold
                    // instance.
                    coldService.WorkPath = coldInstance.WorkPath;

                    if (this.processor.TorrelioJob is TorrelioFormJobVO)
                    {
                        // Form documents are written with the xmldata only.
                        string fileName = coldService.CreateFormsProcessFile(connection.id, xmlData, out outputPath, process.LogDocId, process.ProcessID);

                        log.DebugFormat("Documento de Forms: {0} gerado com sucesso para posterior inserção. Processo {1}", fileName, this.processor.ProcessID);
                    }
                    else
                    {
                        // An NFe correction letter whose stored document is neither an event nor
                        // an ajustar document is written as a normal send file, with the CCe
                        // formulary removed from the xmldata.
                        if (this.processor.TorrelioJob is TorrelioNfeJobVO && this.processor.ExtraDoc != null && this.processor.ExtraDoc.Contains("<formulario>EVTCCE</formulario>") &&
                            !process.Document.Contains("<evento") && !process.Document.Contains("<ajustar"))
                        {
                            string xmlDataWithoutForm = xmlData.RemoveCCeFormularyFromXmlData();
                            string fileName = coldService.CreateSendProcessFile(
                                connection.id, 
                                this.processor.eAutXml, 
                                xml, 
                                xmlDataWithoutForm, 
                                addData, 
                                out outputPath, 
                                this.processor.LogDocID, 
                                this.processor.ProcessID, 
                                this.processor.IsForbidden);

                            log.DebugFormat(this.processor.IsForbidden ? "Documento denegado: {0} gerado com sucesso para posterior inserção. Processo {1}" : "Documento: {0} gerado com sucesso para posterior inserção. Processo {1}", fileName, this.processor.ProcessID);
                        }
                        else if (this.processor.TorrelioJob is TorrelioNfeJobVO && this.processor.ExtraDoc != null && this.processor.ExtraDoc.Contains("<formulario>EVTCCE</formulario>"))
                        {
                            // A correction letter whose stored document is an event or ajustar
                            // document gets only the CCe formulary extracted from the xmldata,
                            // written as an extra-doc file keyed by DocumentKey.
                            string cceFormulary = xmlData.GetCCeFormularyFromXmlData();
                            string fileName = coldService.CreateExtraDocProcessFile(connection.id, cceFormulary, this.processor.DocumentKey, this.processor.LogDocID, this.processor.ProcessID);

                            log.DebugFormat("Documento de Carta de Correção: {0} gerado com sucesso para posterior inserção. Processo {1}", fileName, this.processor.ProcessID);
                        }
                        else if (!process.Document.Contains("<evento") && !process.Document.Contains("<ajustar") && !isBoletoMixin)
                        {
                            // Ordinary documents that are not events, ajustar documents or
                            // boleto-mixed NFe are written as a send file with any CCe formulary
                            // removed.
                            string xmlDataWithoutForm = xmlData.RemoveCCeFormularyFromXmlData();
                            string fileName = coldService.CreateSendProcessFile(
                                connection.id, 
                                this.processor.eAutXml, 
                                xml, 
                                xmlDataWithoutForm, 
                                addData, 
                                out outputPath,
                                this.processor.LogDocID, 
                                this.processor.ProcessID, 
                                this.processor.IsForbidden);
                            
                            log.DebugFormat(this.processor.IsForbidden ? "Documento denegado: {0} gerado com sucesso para posterior inserção. Processo {1}" :
                                "Documento: {0} gerado com sucesso para posterior inserção. Processo {1}", fileName, this.processor.ProcessID);
                        }
                        else if (isBoletoMixin)
                        {
                            // Caso nfe seja boleto-nfe e boleto-nfse irá solicitar a geração do xmldata
                            var xmlDataBoleto = string.IsNullOrEmpty(this.processor.XmlData) ? HelperXml.GenerateXmlDataFromBoleto(this.processor.eXml, this.processor.TorrelioJob, log) : this.processor.XmlData;

                            // For boleto-mixed NFe, the xmldata is generated from eXml by
                            // GenerateXmlDataFromBoleto unless XmlData was already set, and it is
                            // written as an extra-doc file.
                            string fileName = coldService.CreateExtraDocProcessFile(connection.id, xmlDataBoleto, this.processor.DocumentKey, this.processor.LogDocID, this.processor.ProcessID);

                            log.DebugFormat("Documento de Boleto: {0} gerado com sucesso para posterior inserção. Processo {1}", fileName, this.processor.ProcessID);
                        }
                    }

                    // Reached after any branch, including the case where none matched (an event or
                    // ajustar document that is neither a correction letter nor a boleto); the
                    // process is marked Processed in every one of these cases.
                    lstCommands.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, process.ProcessID, NewProcessStatus.Processed));
                }
                catch (Exception ex)
                {
                    // Any failure while creating the file marks the process as Error and adds a
                    // validation-error message. The commands still run right after the try block.
                    log.ErrorFormat("documento: {0} do processo {1} não teve o arquivo criado. Detalhes: {2}", this.processor.DocumentKey, this.processor.ProcessID, HelperXml.FormatExceptionMsg(ex));
                    lstCommands.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, process.ProcessID, NewProcessStatus.Error));
                    MessagesManager.AddLogMessage(this, Messages.ColdValidationError, StatusMessages.Erro, lstCommands);
                }

                this.processor.ProcessService.InvokeDAOMethods(lstCommands);
            }
            else
            {
                #region Envia para o Cold

                try
                {
                    // Filter jobs have no authorization XML, so the literal "FILTRO" is sent in
                    // its place.
                    if (this.processor.TorrelioJob is TorrelioFilterJobVO)
                        this.processor.eAutXml = "FILTRO";

                    // The handler is removed before it is added because the same processor object,
                    // and the same ColdService, are reused on every retry. Without the removal,
                    // each retry would add another subscription and the completion would be
                    // handled several times.
                    this.processor.ColdService.InsertDocumentCompleted -= new eForms.Services.wsCold.InsertDocumentCompletedEventHandler(InsertDocumentCompleted);
                    this.processor.ColdService.InsertDocumentCompleted += new JalvaTec.eForms.Services.wsCold.InsertDocumentCompletedEventHandler(InsertDocumentCompleted);

                    // isBoleto is true for boleto-mixed NFe and for NFe correction letters; it
                    // goes as the last argument of the insert and is logged as ExtraDoc.
                    bool isBoleto = isBoletoMixin || (this.processor.TorrelioJob is TorrelioNfeJobVO && this.processor.ExtraDoc != null && this.processor.ExtraDoc.Contains("<formulario>EVTCCE</formulario>"));
                    log.DebugFormat("enviando documento: {0} pelo ColdService - processo: {1}, ExtraDoc {2}", this.processor.DocumentKey, this.processor.ProcessID, isBoleto);
                    // The call returns at once. The outcome, including errors raised by the
                    // service, arrives in InsertDocumentCompleted, which sets the process status.
                    this.processor.ColdService.InsertDocumentAsync(xml, xmlData, addData, this.processor.eAutXml, connection.id, this.processor.TorrelioJob.id, this.processor.LogDocID, this.processor.ProcessID, this.processor.IsForbidden, isBoleto);
                    log.DebugFormat("documento: {0} enviado - processo: {1}", this.processor.DocumentKey, this.processor.ProcessID);
                }
                catch (Exception ex)
                {
                    // A failure to start the call is only logged at debug level; no status or
                    // message is recorded and nothing is re-enqueued here.
                    log.DebugFormat("falha ao enviar o documento: {0} pelo ColdService - Process: {1} - Erro: {2}", this.processor.DocumentKey, this.processor.ProcessID, ex.Message);
                }

                #endregion Envia para o Cold

                // On this path no command has been added to the list, because the only earlier
                // additions return before reaching here.
                this.processor.ProcessService.InvokeDAOMethods(lstCommands);
            }

            // Releases memory through HelperXml.FreeMemory with this processor as the only item.
            // It runs on both send paths but not after an early return.
            var lst = new List<IProcessor> { (IProcessor)this };
            HelperXml.FreeMemory(lst);
        }

        /// <summary>
        /// Completion handler of the asynchronous insert. It reads the OperationSummary, adds
        /// status commands or messages according to its Status, or re-enqueues the processor, and
        /// finally runs the collected commands.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Neste caso sempre que ocorrer um erro no processo de inserção do processo a recuperação deve ser chamada.")]
        private void InsertDocumentCompleted(object sender, eForms.Services.wsCold.InsertDocumentCompletedEventArgs e)
        {
            ILog log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);
            string errors = string.Empty;
            var lstCommands = new List<DAOMethodInvocationItem>();

            try
            {
                log.DebugFormat("Obtendo retorno da inserção cold, processo {0}", this.processor.ProcessID);
                // For event-based service proxies, reading Result throws TargetInvocationException
                // when the call failed, wrapping the real error; that case is handled by the catch
                // below.
                eForms.Services.wsCold.OperationSummary operationSummary = e.Result;

                // Builds a multi-line detail text. Failed detail items are appended with no
                // separator between them, e.g. "Campo1: msgCampo2: msg".
                string message = "Retorno da inserção cold do processo {0} - Detalhes: {1}";
                string details = Environment.NewLine;
                details += ">> Documento: " + operationSummary.DocumentKey;
                details += Environment.NewLine + ">> Status: " + operationSummary.Status.ToString();
                details += Environment.NewLine + ">> Insert query: " + operationSummary.InsertQuery;
                if (operationSummary.Status == eForms.Services.wsCold.OperationStatusEnum.Error)
                    foreach (var item in operationSummary.DetailList)
                        if (item.Status == eForms.Services.wsCold.OperationStatusEnum.Error)
                            details += item.FieldName + ": " + item.Message;

                log.DebugFormat(message, this.processor.ProcessID, details);

                // The process is reloaded to get the current ProcessID for the status commands.
                var newProcess = this.processor.ProcessService.GetProcess(this.processor.ProcessID);

                switch (operationSummary.Status)
                {
                    // FileCreated means the service only stored the document for a later insert;
                    // the process is marked Processed without the Colded document status.
                    case eForms.Services.wsCold.OperationStatusEnum.FileCreated:
                        if (this.processor.IsForbidden)
                        {
                            log.DebugFormat("Documento denegado: {0} gerado com sucesso para posterior inserção.", operationSummary.DocumentKey);
                        }
                        else
                        {
                            log.DebugFormat("Documento: {0} gerado com sucesso para posterior inserção.", operationSummary.DocumentKey);
                        }
                        lstCommands.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, newProcess.ProcessID, NewProcessStatus.Processed));
                        break;

                    // On a real insert the process becomes Processed, the log document may be
                    // deleted (SetAllowDelete true), and the document status changes to Colded
                    // with a success message.
                    case eForms.Services.wsCold.OperationStatusEnum.Success:
                        if (this.processor.IsForbidden)
                        {
                            log.DebugFormat("Documento denegado: {0} inserido com sucesso", operationSummary.DocumentKey);
                        }
                        else
                        {
                            log.DebugFormat("Documento: {0} inserido com sucesso", operationSummary.DocumentKey);
                        }
                        lstCommands.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, newProcess.ProcessID, NewProcessStatus.Processed));
                        lstCommands.Add(new DAOMethodInvocationItem(DAOMethod.SetAllowDelete, this.processor.LogDocID, true));
                        MessagesManager.AddLogMessageAndStatus(this, LogDocument.LogDocumentStatusEnum.Colded, Messages.ColdOk, StatusMessages.Sucesso, lstCommands);
                        break;

                    // A database connection error on the service side triggers a retry: ReProcess
                    // and LastExecution are set and the processor is re-enqueued. It returns
                    // without running commands or freeing memory, so Process retries no sooner
                    // than one minute later.
                    case eForms.Services.wsCold.OperationStatusEnum.DataBaseConnectionError:
                        this.processor.ReProcess = true;
                        if (this.processor.IsForbidden)
                        {
                            log.DebugFormat("Tentando novamente a inserção do documento denegado: {0} do processo {1}", this.processor.InputFileName, this.processor.ProcessID);
                        }
                        else
                        {
                            log.DebugFormat("Tentando novamente a inserção do documento: {0} do processo {1}", this.processor.InputFileName, this.processor.ProcessID);
                        }
                        this.processor.LastExecution = DateTime.Now;
                        this.processor.QueueManager.ColdQueue.Enqueue(this);
                        return;

                    // An InsertQuery starting with "ERRO: " is treated as a validation failure:
                    // Error status and message, commands run at once, and no retry.
                    case eForms.Services.wsCold.OperationStatusEnum.Error:
                        if (operationSummary.InsertQuery.StartsWith("ERRO: "))
                        {
                            if (this.processor.IsForbidden)
                            {
                                log.ErrorFormat("documento denegado: {0} não será inserido pelo(s) seguinte(s) motivo(s): {1}", operationSummary.DocumentKey, operationSummary.InsertQuery);
                            }
                            else
                            {
                                log.ErrorFormat("documento: {0} não será inserido pelo(s) seguinte(s) motivo(s): {1}", operationSummary.DocumentKey, operationSummary.InsertQuery);
                            }
                            lstCommands.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, newProcess.ProcessID, NewProcessStatus.Error));
                            MessagesManager.AddLogMessage(this, Messages.ColdValidationError, StatusMessages.Erro, lstCommands);
                            this.processor.ProcessService.InvokeDAOMethods(lstCommands);
                            return;
                        }
                        if (this.processor.IsForbidden)
                        {
                            log.DebugFormat("Erro inserindo o documento denegado: {0} do processo {1}", this.processor.InputFileName, this.processor.ProcessID);
                        }
                        else
                        {
                            log.DebugFormat("Erro inserindo o documento: {0} do processo {1}", this.processor.InputFileName, this.processor.ProcessID);
                        }

                        // The failed detail items are concatenated into errors, which the checks
                        // below and the final error block inspect.
                        foreach (var item in operationSummary.DetailList)
                            if (item.Status == eForms.Services.wsCold.OperationStatusEnum.Error)
                                errors += item.FieldName + ": " + item.Message;

                        // The duplicate-hash error means the document is already stored, so it is
                        // handled as success: Colded status and ColdOk message, then Processed,
                        // and the method returns.
                        if (errors.IndexOf("Hash Code inválido. O documento já existe.") != -1)
                        {
                            MessagesManager.AddLogMessageAndStatus(this, LogDocument.LogDocumentStatusEnum.Colded, Messages.ColdOk, StatusMessages.Sucesso, lstCommands);
                            lstCommands.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, newProcess.ProcessID, NewProcessStatus.Processed));
                            this.processor.ProcessService.InvokeDAOMethods(lstCommands);
                            return;
                        }

                        // Oracle error ORA-03114 in the details causes a retry through Enqueue
                        // instead of an error status.
                        if (errors.IndexOf("ORA-03114") != -1)
                        {
                            Enqueue();
                            return;
                        }

                        // Any other Error falls through to the errors block after the try.
                        // Statuses without a case add no commands.
                        break;
                }
            }
            catch (System.Net.WebException webEx)
            {
                // A WebException while reading the result is logged and retried through Enqueue,
                // with no status change.
                if (this.processor.IsForbidden)
                {
                    log.ErrorFormat("WebException obtendo retorno da inserção do documento denegado: {0} do processo {1} - Detalhes: {2}", this.processor.InputFileName, this.processor.ProcessID, HelperXml.FormatExceptionMsg(webEx));
                }
                else
                {
                    log.ErrorFormat("WebException obtendo retorno da inserção do documento: {0} do processo {1} - Detalhes: {2}", this.processor.InputFileName, this.processor.ProcessID, HelperXml.FormatExceptionMsg(webEx));
                }

                Enqueue();
                return;
            }
            catch (TargetInvocationException tie)
            {
                // The inner exception is logged as well because it carries the service's actual
                // error; the document is then retried through Enqueue.
                if (this.processor.IsForbidden)
                {
                    log.ErrorFormat("TargetInvocationException obtendo retorno da inserção do documento denegado: {0} do processo {1} - Detalhes: {2}", this.processor.InputFileName, this.processor.ProcessID, HelperXml.FormatExceptionMsg(tie));
                    log.ErrorFormat("InnerException obtendo retorno da inserção do documento denegado: {0} do processo {1} - Detalhes: {2}", this.processor.InputFileName, this.processor.ProcessID, HelperXml.FormatExceptionMsg(tie.InnerException));
                }
                else
                {
                    log.ErrorFormat("TargetInvocationException obtendo retorno da inserção do documento: {0} do processo {1} - Detalhes: {2}", this.processor.InputFileName, this.processor.ProcessID, HelperXml.FormatExceptionMsg(tie));
                    log.ErrorFormat("InnerException obtendo retorno da inserção do documento: {0} do processo {1} - Detalhes: {2}", this.processor.InputFileName, this.processor.ProcessID, HelperXml.FormatExceptionMsg(tie.InnerException));
                }

                Enqueue();
                return;
            }

            // Runs only when Error details were collected and no earlier case returned.
            if (errors.Length > 0)
            {
                try
                {
                    // Se o erro é de layout não cadastrado então envia uma mensagem curta
                    if (errors.IndexOf("O layout informado não foi cadastrado.") != -1 ||
                        errors.IndexOf("O arquivo de layout referente a este documento") != -1)
                    {
                        // Layout-not-registered errors get the short layout message; this branch
                        // adds no Error status command.
                        MessagesManager.AddLogMessage(this, Messages.ColdLayoutError, StatusMessages.Erro, lstCommands);
                    }
                    else // Caso Contrário envia a mensagem padrão
                    {
                        string messageText = string.Empty;

                        if (this.processor.IsForbidden)
                        {
                            messageText = string.Format("Erro no processo de inserção no cold do processo: {0} - documento denegado: {1} - Detalhes: {2}", this.processor.ProcessID, this.processor.InputFileName, errors);
                        }
                        else
                        {
                            messageText = string.Format("Erro no processo de inserção no cold do processo: {0} - documento: {1} - Detalhes: {2}", this.processor.ProcessID, this.processor.InputFileName, errors);
                        }

                        log.Error(messageText);

                        // The generic error message is added, followed by the Error status
                        // command, and both run in the final InvokeDAOMethods call.
                        MessagesManager.AddLogMessage(this, Messages.ColdError, StatusMessages.Erro, lstCommands);
                        lstCommands.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, this.processor.ProcessID, NewProcessStatus.Error));
                    }
                }
                catch (Exception ex)
                {
                    // A failure while building the error messages is only logged; the commands
                    // collected so far still run below.
                    string messageText = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", this.processor.ProcessID, this.processor.InputFileName);
                    log.Error(messageText, ex);
                }
            }

            // This may run an empty list, for example for a status without a case and no collected
            // errors.
            this.processor.ProcessService.InvokeDAOMethods(lstCommands);

            var lst = new List<IProcessor> { (IProcessor)this };
            HelperXml.FreeMemory(lst);
        }

        /// <summary>
        /// Shared retry step. The error message is written only on the first failure, since
        /// ReProcess is false until then and is set right after, so repeated retries add no further
        /// entries. LastExecution makes Process wait at least one minute before trying again.
        /// </summary>
        private void Enqueue()
        {
            ILog log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);

            if (!this.processor.ReProcess)
                MessagesManager.InsertLogMessage(this, Messages.ColdError, StatusMessages.Erro);

            log.DebugFormat("Tentando novamente a inserção do documento: {0} do processo {1}", this.processor.InputFileName, this.processor.ProcessID);
            this.processor.ReProcess = true;
            this.processor.LastExecution = DateTime.Now;
            this.processor.QueueManager.ColdQueue.Enqueue(this);
        }
        #endregion

        #region IProcessor Members
        /// <summary>
        /// Recupera a execução do processo, caso o processo tenha a exceção acatada, esta será tratada.
        /// </summary>
        public void Recovery(Exception ex)
        {
            // Only ColdException is handled; any other exception passed in is ignored. It writes
            // the error message and sets the process status to Error directly, instead of through
            // a command list.
            if (ex is ColdException)
            {
                // This local variable shadows the processor field and is used for the message
                // text; the service call below goes through the field, which Process sets.
                ColdProcessorVO processor = (ColdProcessorVO)this._processorVO;
                ILog log = LogFactory.Instance.GetLogger(LogFactory.ColdLog);

                try
                {
                    string message = string.Format("Erro no processo de inserção no cold do processo: {0} - documento: {1} - Detalhes: {2}", processor.ProcessID, processor.InputFileName, ex.Message);
                    log.Error(message, ex);

                    MessagesManager.InsertLogMessage(this, Messages.ColdError, StatusMessages.Erro);
                    this.processor.ProcessService.SetProcessStatus(this.processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception e)
                {
                    // A failure while recording the error is only logged, so Recovery itself never
                    // throws.
                    string messageText = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", processor.ProcessID, processor.InputFileName);
                    log.Error(messageText, e);
                }
            }
        }
        #endregion


        #region IProcessor Members


        /// <summary>
        /// Declared with new, so it hides the base member: "ColdSend" is returned only when Name is
        /// read through this type or the IProcessor interface it maps to, not through an
        /// AbstractProcessor reference.
        /// </summary>
        public new string Name
        {
            get { return "ColdSend"; }
        }
        #endregion
    }
}
