/*
 * Sends a lot of documents, held as a list of processor records, to a Forms server as one
 * XMLDataFile and then records the outcome. Process first checks the job's per-address
 * sequential-control map. If another lot holds the address, each document is flagged for reprocess
 * and this processor is put back at the end of the print queue. Otherwise Send builds or reuses
 * each document's XML data, tags every Groups node with a generated fileName, and writes the
 * combined file to the repository. It delivers the file over DCS to a remote host, with a retry
 * and an optional alternative connection, or by moving it into a local folder. On success it
 * batches status changes and may create FormsReceive confirmation processes; on failure it claims
 * the address and hands itself to FormsLotManager. The first list entry supplies the connection,
 * naming and job settings for the whole lot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using log4net;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Printer;
using JalvaTec.eForms.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System.Xml;
using JalvaTec.Services.Business.Processor.Core;
using System.IO;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Manager;
using JalvaTec.eForms.DataServices.Util;

namespace JalvaTec.Services.Business.Processor.Impl
{ 
    class FormsLotSendProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// The documents of the lot. Process reads entry 0 as the lead document and casts it to
        /// FormsProcessorVO, so the list must be filled with at least one such entry before Process
        /// runs.
        /// </summary>
        private List<JalvaTec.Services.Business.Processor.Core.ProcessorVO> _processorsList;

        public List<JalvaTec.Services.Business.Processor.Core.ProcessorVO> ProcessorsList
        {
            get { return _processorsList; }
            set { _processorsList = value; }
        }

        /// <summary>
        /// One DCS client wrapper per processor instance, used by every send attempt in
        /// TryDCSCommunication.
        /// </summary>
        private JalvaTec.Services.Util.DCSManager DCSManager = new JalvaTec.Services.Util.DCSManager();

        /// <summary>
        /// Only forwards processorVO to the base and starts with an empty lot; callers add the
        /// documents through ProcessorsList.
        /// </summary>
        public FormsLotSendProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
            _processorsList = new List<JalvaTec.Services.Business.Processor.Core.ProcessorVO>();
        }

        /// <summary>
        /// Passes a null processorVO to the base; Process and Send assign _processorVO from the
        /// lead document before re-enqueuing this instance.
        /// </summary>
        public FormsLotSendProcessor() : this(null)
        {
        }

        public void Process()
        {

            ILog log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);

            // This cast and the next lines sit outside the try, so an empty list or a non-Forms
            // entry raises a plain exception here rather than a FormsException.
            FormsProcessorVO processor1 = (FormsProcessorVO)_processorsList[0];            

            FormConnectionVO origConection = (FormConnectionVO)processor1.OutputConnection;
            // The alternative connection is resolved once per call and stored on the lead
            // document; Send reads it only when the primary address fails.
            processor1.AlternativeFormsConnection = GetAlternativeFormsConnection(processor1, origConection.id);

            try
            {
                log.DebugFormat("Inicio do processo envio de {0} documentos para o Forms. Job: {1} ", _processorsList.Count, processor1.TorrelioJob.jobName);

                // A null entry means no lot holds this Forms address. An entry equal to this lot's
                // ProcessID means this lot claimed the address after its own failed send, so it
                // may send again. Any other value blocks the send and requeues the lot.
                if (processor1.TorrelioJob.FormsSequentialControl[origConection.destAddress] == null || processor1.TorrelioJob.FormsSequentialControl[origConection.destAddress].ToString() == processor1.ProcessID.ToString())
                {
                    Send(processor1, origConection);
                }
                else
                {
                    // Operação não permitida enquanto exiistir processo de envio para o mesmo forms em andamento. Adiciona para colocar no fim da fila.
                    foreach (ProcessorVO processor in _processorsList)
                    {
                        // ReProcess keeps the two messages from being logged again each time the
                        // same lot is requeued while the address stays busy.
                        if (!processor.ReProcess)
                        {
                            MessagesManager.InsertLogMessage(processor, Messages.EnviandoDocumentoForms, StatusMessages.Sucesso, null);
                            MessagesManager.InsertLogMessage(processor, Messages.ErroComunicacaoServidorForms, StatusMessages.Erro, null); // Registra erro de impressao de comunicação, pois foi encontrado forms aberto de acordo com a configuração Operacao-Sequencial
                            processor.ReProcess = true;
                        }
                    }

                    // The instance re-enters the print queue carrying the lead document as its
                    // base data.
                    _processorVO = processor1;
                    processor1.QueueManager.PrintQueue.Enqueue(this);
                }
            }
            catch (DataBaseException dbe)
            {
                // Database failures are stored on the processor data and the lot goes to the top
                // of the queue, so it is retried first and Recovery is not triggered.
                ProcessorData.DBException = dbe;
                ProcessorData.QueueManager.PrintQueue.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                // Any other failure, including a FormsException from Send, is wrapped in a new
                // FormsException, which is the only type Recovery acts on.
                string msg = string.Format("Erro no envio de {0} documentos para o Forms ", _processorsList.Count);
                log.Error(msg, ex);
                throw new FormsException(msg, ex);
            }
        }

        /// <summary>
        /// Looks for an alternative only when the job's link component is a group. It returns the
        /// first member whose output connection has the given id and is of Form type, else null.
        /// Send uses the result only if its destAddress differs from the primary one.
        /// </summary>
        private FormConnectionVO GetAlternativeFormsConnection(FormsProcessorVO processor, int parentConnectionId)
        {
            if (processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO)
            {
                foreach (var linkComponent in (processor.TorrelioJob.TORRELIOLinkComponent as TORRELIOLinkGroupVO).TORRELIOLinkComponent)
                    if (linkComponent.OutputConnection.id == parentConnectionId)
                        if (linkComponent.OutputConnection.ConnectionType == OutputConnectionType.Form)
                            return (FormConnectionVO)linkComponent.OutputConnection;
            }
            return null;
        }

        private void Send(FormsProcessorVO processor1, FormConnectionVO connection)
        {
            bool result = false;
            bool otherHost = false;
            // Cleared when a single document's whole XmlData replaces the buffer, because that
            // text already carries its own root element.
            bool needCloseRootElement = true;

            StringBuilder documentsXml = new StringBuilder();
            // The root opened here is closed after the loop unless the single-document path
            // replaced the builder.
            documentsXml.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?><XMLDataFile>");

            if (connection.destAddress != "127.0.0.1" && connection.destAddress.ToLower() != "localhost")
                otherHost = true;

            ILog log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);

            foreach (JalvaTec.Services.Business.Processor.Core.ProcessorVO processor in _processorsList)
            {
                // A document without its XML is reloaded from its stored process. DocumentNumber
                // is then taken from the identifying register of that XML, so later file names use
                // it.
                if (string.IsNullOrEmpty(processor.eXml))
                {
                    NewProcessVO newProcess = processor.ProcessService.GetProcess(processor.ProcessID);
                    processor.eXml = newProcess.Document;
                    processor.eAutXml = newProcess.AutXml;
                    if (!string.IsNullOrEmpty(newProcess.ExtraDoc))
                        processor.ExtraDoc = newProcess.ExtraDoc;

                    processor.DocumentNumber = HelperXml.GetIdentifyRegister(processor.eXml).Value;
                }

                // XmlData is built only when empty, so a lot requeued after a failed send reuses
                // the data built on the earlier attempt.
                if (string.IsNullOrEmpty(processor.XmlData))
                {
                    if (processor.TorrelioJob is TorrelioNfeJobVO)
                    {
                        // An NFe whose XML contains "<evento" is treated as an event and built
                        // through the B2B event path, without the parameter object used below.
                        if (processor.eXml.Contains("<evento"))
                        {
                            var xml = B2BHelper.GetXmlEventB2BNFe(processor.eXml, processor.eAutXml, string.Empty);
                            processor.XmlData = HelperXml.CreateXmlDataFromProcEventNFe(xml, (TorrelioNfeJobVO)processor.TorrelioJob, null);
                        }
                        else
                        {
                            var param = new JalvaTec.eForms.DataServices.XmlData.Parameters.NFeXmlDataParameters();
                            XMLDataUtil.FillConvertNFeXmlDataVO(param, (TorrelioNfeJobVO)processor.TorrelioJob);

                            param.VerifyNotPrintFormulary = true;
                            param.FilePath = processor.InputFileName;
                            // Each enrichment step takes the previous step's output, so the order
                            // is: protocol, EPEC register when UseEPEC is on, original-document
                            // description, then the reprint message.
                            param.Xml = HelperXml.GetXmlWithNprot(processor);
                            if ((processor.TorrelioJob as TorrelioNfeJobVO).UseEPEC)
                                param.Xml = HelperXml.GetXmlWithNRegEPEC(processor, param.Xml);
                            param.Xml = HelperXml.GetXmlWithDescDocOriginal(processor.LogDocID, param.Xml);
                            param.Xml = HelperXml.GetXmlWithRePrintMessage(processor.LogDocID, param.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint);
                            // With print control, the extra document's invoices are sorted by
                            // installment before conversion; otherwise it passes through
                            // unchanged.
                            param.ExtraDoc = processor.HasPrintControl ? HelperXml.SortInvoicesByInstallment(processor.ExtraDoc) : processor.ExtraDoc;
                            // The printer is looked up in the cache only for a positive PrinterId;
                            // zero or less passes null.
                            XMLDataUtil.FillConvertPrinterVO(param, processor.PrinterId > 0 ? PrinterCacheManager.Instance.GetPrinter(processor.PrinterId) : null);
                            param.DocumentKey = processor.DocumentKey;

                            processor.XmlData = JalvaTec.eForms.DataServices.XmlData.XmlDataService.GetXmlDataNFe(param);
                        }
                    }
                    else if (processor.TorrelioJob is TorrelioCteJobVO)
                    {
                        var param = new JalvaTec.eForms.DataServices.XmlData.Parameters.CTeXmlDataParameters();
                        XMLDataUtil.FillConvertCTeXmlDataVO(param, (TorrelioCteJobVO)processor.TorrelioJob);

                        param.VerifyNotPrintFormulary = true;
                        param.FilePath = processor.InputFileName;
                        param.Xml = HelperXml.GetXmlWithNprot(processor);
                        // The CTe path applies the EPEC register step with no UseEPEC check,
                        // unlike the NFe path.
                        param.Xml = HelperXml.GetXmlWithNRegEPEC(processor, param.Xml);
                        param.Xml = HelperXml.GetXmlWithDescDocOriginal(processor.LogDocID, param.Xml);
                        param.Xml = HelperXml.GetXmlWithRePrintMessage(processor.LogDocID, param.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint);
                        param.ExtraDoc = processor.ExtraDoc;
                        XMLDataUtil.FillConvertPrinterVO(param, processor.PrinterId > 0 ? PrinterCacheManager.Instance.GetPrinter(processor.PrinterId) : null);
                        param.DocumentKey = processor.DocumentKey;
                        param.ConvertCodesToString = true;

                        processor.XmlData = JalvaTec.eForms.DataServices.XmlData.XmlDataService.GetXmlDataCTe(param);
                    }
                    else if (processor.TorrelioJob is TorrelioMDFeJobVO)
                    {
                        var job = (TorrelioMDFeJobVO)processor.TorrelioJob;
                        var param = new JalvaTec.eForms.DataServices.XmlData.Parameters.MDFeXmlDataParameters();
                        XMLDataUtil.FillConvertMDFeXmlDataVO(param, (TorrelioMDFeJobVO)processor.TorrelioJob);
                        param.VerifyNotPrintFormulary = true;
                        param.FilePath = processor.InputFileName;
                        // An MDFe whose log document already has Closed status is rendered with
                        // the closed watermark image.
                        if (processor.LogDocumentService.HasStatus(processor.LogDocID, JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Closed))
                        {
                            param.WaterMark = "closed_watermark.png";
                        }
                        param.Xml = HelperXml.GetXmlWithNprot(processor);
                        param.Xml = HelperXml.GetXmlWithDescDocOriginal(processor.LogDocID, param.Xml);
                        param.Xml = HelperXml.GetXmlWithRePrintMessage(processor.LogDocID, param.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint);
                        param.ExtraDoc = processor.ExtraDoc;
                        XMLDataUtil.FillConvertPrinterVO(param, processor.PrinterId > 0 ? PrinterCacheManager.Instance.GetPrinter(processor.PrinterId) : null);
                        // The time zone is copied only when the job's output connection is an
                        // MdfeConnectionVO; otherwise the parameter keeps its default.
                        if (job.TORRELIOLinkComponent.OutputConnection is eForms.Services.Business.OutputConnection.MdfeConnectionVO)
                            param.TimeZone = (job.TORRELIOLinkComponent.OutputConnection as eForms.Services.Business.OutputConnection.MdfeConnectionVO).TimeZone;
                        param.DocumentKey = processor.DocumentKey;
                        param.ConvertCodesToString = true;
                        
                        processor.XmlData = JalvaTec.eForms.DataServices.XmlData.XmlDataService.GetXmlDataMDFe(param);
                    }

                    // Reached for any job type, including ones none of the branches above handles.
                    // The exception leaves Send, and Process wraps it again.
                    if (string.IsNullOrEmpty(processor.XmlData))
                    {
                        log.ErrorFormat("Reimpressão não realizada. Não foi possível gerar o xmldata para o processo {0}", processor.ProcessID);
                        throw new FormsException("Reimpressão não realizada. Não foi possível gerar o xmldata para o processo " + processor.ProcessID);
                    }
                }

                // Stays null for job types other than NFe, CTe and MDFe; string.Format then
                // renders it as an empty string in the file names.
                string strJobDocument = null;

                string fileIntName = String.Empty;
                string fileName = String.Empty;

                if (processor.TorrelioJob is TorrelioNfeJobVO)
                {
                    strJobDocument = "NFe";
                }

                if (processor.TorrelioJob is TorrelioCteJobVO)
                {
                    strJobDocument = "CTe";
                }

                if (processor.TorrelioJob is TorrelioMDFeJobVO)
                {
                    strJobDocument = "MDFe";
                }

                // The job must be a TORRELIOEletronicJobVO; the cast throws otherwise.
                var eletronicJob = (TORRELIOEletronicJobVO)processor.TorrelioJob;
                // True when the job is not Grouped, as the negation reads.
                var groupJob = !eletronicJob.Grouped;
                var singleLot = connection.MaxDocumentsOnLot == 1;
                var isNotBol = !processor1.InputFileName.Contains("-ped-bol");
                var isNotPendingPrinter = !processor.HasPrintControl;

                // The whole document is sent as its own file only when all four hold: the job is
                // not Grouped, the connection allows one document per lot, the lead document's
                // input file lacks "-ped-bol", and this document has no print control. Note that
                // the "-ped-bol" test reads the lead document for every entry.
                if (groupJob && singleLot && isNotBol && isNotPendingPrinter)
                {
                    var xmlData = new XmlDocument();
                    xmlData.LoadXml(processor.XmlData);
                    // Replacing the builder drops the declaration and root opened earlier and
                    // anything appended for previous entries; this document's own XML becomes the
                    // entire file content.
                    documentsXml = new StringBuilder();

                    var groups = xmlData.DocumentElement.SelectNodes("Groups");
                    foreach (XmlNode group in groups)
                    {
                        fileIntName = DateTime.Now.ToString("HHmmssffff") + "_{0}.{1}.{2}{3}.{4}.{5}.xml";
                        // Example: at 15:30:12.1234 with number 123, LogDocID 45, type NFe and key
                        // K, the name is "1530121234_123.45.NFeK.<server>.<service>.xml". The
                        // one-millisecond sleep after each group makes the next group's timestamp
                        // differ.
                        fileName = string.Format(fileIntName, processor.DocumentNumber, processor.LogDocID, strJobDocument, processor.DocumentKey.RemoveDocumentKeyPrefix(), GeneralSettings.Instance.GeneralSettingsConfig.ServerName, OutCacheManager.Instance.ConnectorInstance.ServiceName);
                        var fileNameAttr = xmlData.CreateAttribute("fileName");
                        fileNameAttr.InnerText = fileName;
                        group.Attributes.Append(fileNameAttr);
                        System.Threading.Thread.Sleep(1);
                    }

                    documentsXml.AppendLine(xmlData.InnerXml);
                    needCloseRootElement = false;
                }
                else
                {
                    // The slice runs from the first "<Groups" to the end of the last "</Groups>";
                    // 9 is that closing tag's length. It is wrapped in a temporary <root> so
                    // several sibling Groups parse as one document. Without a "<Groups" tag
                    // startPos is -1 and Substring throws.
                    int startPos = processor.XmlData.IndexOf("<Groups");
                    int endPos = processor.XmlData.LastIndexOf("</Groups>") + 9;

                    var rawNode = "<root>" + processor.XmlData.Substring(startPos, endPos - startPos) + "</root>";
                    var xmlData = new XmlDocument();
                    xmlData.LoadXml(rawNode);

                    var groups = xmlData.DocumentElement.SelectNodes("Groups");
                    foreach (XmlNode group in groups)
                    {
                        fileIntName = DateTime.Now.ToString("HHmmssffff") + "_{0}.{1}.{2}{3}.{4}.{5}.xml";
                        fileName = string.Format(fileIntName, processor.DocumentNumber, processor.LogDocID, strJobDocument, processor.DocumentKey.RemoveDocumentKeyPrefix(), GeneralSettings.Instance.GeneralSettingsConfig.ServerName, OutCacheManager.Instance.ConnectorInstance.ServiceName);
                        var fileNameAttr = xmlData.CreateAttribute("fileName");
                        fileNameAttr.InnerText = fileName;
                        group.Attributes.Append(fileNameAttr);
                        System.Threading.Thread.Sleep(1);
                    }

                    // Only the children of the temporary root are appended, so the wrapper never
                    // reaches the file.
                    documentsXml.AppendLine(xmlData.DocumentElement.InnerXml);
                }
            }

            if (needCloseRootElement)
                documentsXml.Append("</XMLDataFile>");

            // Verifica se possui tag de documento do exclusivo do boleto no xml
            if (_processorsList.Where(x => x.DocumentsXml.Contains("<documento tipo=\"boleto\">")).Any())
            {
                documentsXml = documentsXml.Replace("</XMLBody>", "<register><attribute>DOCUMENTO_ORIGEM</attribute><value>PEDBOLETO</value></register></XMLBody>");
            }

            // The lot file name uses millisecond precision and puts the printer name between @
            // signs. Its extension is "OVL" when the content contains "#pcl5ovllot" in any case,
            // and "xml" otherwise. All parts come from the lead document.
            string filePatternName = DateTime.Now.ToString("HHmmssfff") + "_{0}.{1}.{2}{3}@{4}@.{5}.{6}.{7}";
            string fileName1 = string.Empty;
            string strJobDocument1 = null;

            if (processor1.TorrelioJob is TorrelioCteJobVO)
            {
                strJobDocument1 = "CTe";
            }

            if (processor1.TorrelioJob is TorrelioNfeJobVO)
            {
                strJobDocument1 = "NFe";
            }

            if (processor1.TorrelioJob is TorrelioMDFeJobVO)
            {
                strJobDocument1 = "MDFe";
            }

            fileName1 = string.Format(filePatternName, processor1.DocumentNumber, processor1.LogDocID, strJobDocument1, processor1.DocumentKey.RemoveDocumentKeyPrefix(), GetPrinterName(processor1), GeneralSettings.Instance.GeneralSettingsConfig.ServerName, OutCacheManager.Instance.ConnectorInstance.ServiceName, documentsXml.ToString().ToLower().IndexOf("#pcl5ovllot") > -1 ? "OVL" : "xml");

            // The returned path is the file that DCS sends or that local delivery moves; it is
            // removed again further down.
            string filePath = Repository.WriteFile(documentsXml.ToString(), fileName1, ((FormsProcessorVO)processor1).TorrelioJob.InputConnection.name);

            foreach (var processor in _processorsList)
            {
                // Documents whose XML carries "<EVENTO_ID>" are logged with the B2B message type.
                MessageType messageType = (processor.DocumentsXml.Contains("<EVENTO_ID>")) ? MessageType.B2B : MessageType.NONE;
                if (!processor.ReProcess)
                    MessagesManager.InsertLogMessage(processor.ProcessID, processor.LogDocID, Messages.EnviandoDocumentoForms, StatusMessages.Sucesso, messageType, null);
            }

            log.DebugFormat("Enviando {0} documentos para Forms Principal: {1}", _processorsList.Count, connection.destAddress);
            FormConnectionVO alternativeConnection = null;
            if (otherHost)
            {
                // Each address gets up to two DCS attempts about a second apart; see
                // TryDCSCommunication.
                var ret = TryDCSCommunication(log, connection.destAddress, filePath, 1);
                log.DebugFormat("Retorno da comunicação para Forms Principal: {0}", ret);

                if (ret != DCSCLIENTCOMPONENTLib.DCSClientRET.DCS_OK)
                {
                    // alternativeConnection stays null when the primary succeeds. When the
                    // alternative later succeeds, the success branch uses its address and id for
                    // logging and confirmation processes.
                    alternativeConnection = processor1.AlternativeFormsConnection;
                    // An alternative with the same address as the primary is not tried, so ret
                    // keeps the primary's failure.
                    if (alternativeConnection != null && !alternativeConnection.destAddress.Equals(connection.destAddress))
                    {
                        log.DebugFormat("Enviando {0} documentos para Forms Alternativo: {1}", _processorsList.Count, alternativeConnection.destAddress);
                        ret = TryDCSCommunication(log, alternativeConnection.destAddress, filePath, 1);
                        log.DebugFormat("Retorno da comunicação para Forms Alternativo: {0}", ret);


                    }
                }

                // When every address failed, each process is set to Error in one DAO batch and the
                // written file is deleted. The method then returns without the ReProcess flags,
                // the address claim or the FormsLotManager requeue that the later failure branch
                // applies.
                if (ret != DCSCLIENTCOMPONENTLib.DCSClientRET.DCS_OK)
                {
                    var lstdaoIvc = new List<DAOMethodInvocationItem>();

                    foreach (var processor in _processorsList)
                    {
                        lstdaoIvc.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Error));
                        log.DebugFormat("Adicionado processID {0} para ser finalizado na base com status de erro.", processor.ProcessID);

                    }

                    processor1.ProcessService.InvokeDAOMethods(lstdaoIvc);

                    if (File.Exists(filePath)) 
                        File.Delete(filePath);

                    return;
                }
                result = ret == DCSCLIENTCOMPONENTLib.DCSClientRET.DCS_OK;
            }
            else
            {
                try
                {
                    // The connection's LocalDirectory wins; the registry Forms folder is used only
                    // when it is empty.
                    string filesFolder = !string.IsNullOrEmpty(connection.LocalDirectory) ? connection.LocalDirectory : RegConfig.Instance.FormsFolder;
                    string newFileDetinationPath = filesFolder + "\\" + fileName1;

                    //1- Move file           
                    if (!Directory.Exists(filesFolder))
                    {
                        DirectoryInfo di = new DirectoryInfo(filesFolder);
                        di.Create();
                    }

                    // A move failure, for example when a file with that name already exists in the
                    // folder, is caught below and turns result false.
                    File.Move(filePath, newFileDetinationPath);
                    result = true;
                    

                    // With a PDF folder configured, a second file is moved beside the first. It
                    // holds the same groups with fresh fileName attributes and the first RawData
                    // content changed to the PDF repository setting. Replace changes every
                    // occurrence of that content, not only the first one. An exception here is
                    // logged and leaves result as it is, because the main file is already delivered.
                    try
                    {
                    if (!string.IsNullOrEmpty(RegConfig.Instance.FormsFolderPDF))
                    {
                        string strJobDocument = null;
                        if (processor1.TorrelioJob is TorrelioNfeJobVO)
                        {
                            strJobDocument = "NFe";
                        }
                        if (processor1.TorrelioJob is TorrelioCteJobVO)
                        {
                            strJobDocument = "CTe";
                        }
                        if (processor1.TorrelioJob is TorrelioMDFeJobVO)
                        {
                            strJobDocument = "MDFe";
                        }
                        var fileInt = string.Empty;
                        var file = string.Empty;

                        // The slice is taken from the delivered lot content, so its Groups already
                        // carry fileName attributes; the new attributes are appended to them.
                        int startPos = documentsXml.ToString().IndexOf("<Groups");
                        int endPos = documentsXml.ToString().LastIndexOf("</Groups>") + 9;

                        var rawNode = "<root>" + documentsXml.ToString().Substring(startPos, endPos - startPos) + "</root>";

                        var xmlData = new XmlDocument();
                        xmlData.LoadXml(rawNode);

                        var groups = xmlData.DocumentElement.SelectNodes("Groups");

                        foreach (XmlNode group in groups)
                        {
                            fileInt = DateTime.Now.ToString("HHmmssffff") + "_{0}.{1}.{2}{3}.{4}.{5}.xml";
                            file = string.Format(fileInt, processor1.DocumentNumber, processor1.LogDocID, strJobDocument, processor1.DocumentKey.RemoveDocumentKeyPrefix(), GeneralSettings.Instance.GeneralSettingsConfig.ServerName, OutCacheManager.Instance.ConnectorInstance.ServiceName);
                            var fileNameAttr = xmlData.CreateAttribute("fileName");
                            fileNameAttr.InnerText = file;
                            group.Attributes.Append(fileNameAttr);

                            System.Threading.Thread.Sleep(1);
                        }

                        string rawDataNode = "<RawData>";
                        string documentsXml2 = "<?xml version=\"1.0\" encoding=\"utf-8\"?><XMLDataFile>" + xmlData.DocumentElement.InnerXml + "</XMLDataFile>";

                        // Without a "<RawData>" element iStart is -1 and the next IndexOf throws;
                        // the inner catch logs it and the main delivery stands.
                        var iStart = documentsXml2.IndexOf(rawDataNode);
                        var iEnd = documentsXml2.IndexOf("</RawData>", iStart);
                        var sOld = documentsXml2.Substring(iStart + rawDataNode.Length, iEnd - (iStart + rawDataNode.Length));
                        documentsXml2 = documentsXml2.Replace(sOld, "#pcl5:Pdfrepository=" + RegConfig.Instance.FormsFolderPDF);

                        filePatternName = DateTime.Now.ToString("HHmmssfff") + "_{0}.{1}.{2}{3}@{4}@.{5}.{6}.{7}";
                        // fileName1 is rebuilt with a fresh timestamp so the second file gets its
                        // own name. The extension is still decided from the original lot content,
                        // and the groups use strJobDocument while this name uses strJobDocument1.
                        fileName1 = string.Format(filePatternName, processor1.DocumentNumber, processor1.LogDocID, strJobDocument1, processor1.DocumentKey.RemoveDocumentKeyPrefix(), GetPrinterName(processor1), GeneralSettings.Instance.GeneralSettingsConfig.ServerName, OutCacheManager.Instance.ConnectorInstance.ServiceName, documentsXml.ToString().ToLower().IndexOf("#pcl5ovllot") > -1 ? "OVL" : "xml");

                        var filePath2 = Repository.WriteFile(documentsXml2, fileName1, ((FormsProcessorVO)processor1).TorrelioJob.InputConnection.name);
                        newFileDetinationPath = filesFolder + "\\" + fileName1;
                        File.Move(filePath2, newFileDetinationPath);
                    }
                    }
                    catch (Exception pdfEx)
                    {
                        log.Error("Erro ao gerar o arquivo PDF para o diretório do Forms.", pdfEx);
                    }
                }
                catch (Exception ex)
                {
                    log.Error("Erro ao mover o arquivo para o diretório do Forms.", ex);
                    result = false;
                }
            }

            // After a DCS send or a failed move the repository copy still exists and is removed;
            // after a successful move it is no longer at this path.
            if (File.Exists(filePath))
                File.Delete(filePath);

            // Every document is flagged for reprocess, with the error message logged once. The
            // primary address is claimed with the lead ProcessID, so the next Process call for
            // this lot passes its check while other lots for that address are requeued. The lot
            // then goes to FormsLotManager.
            if (!result) // COM ERRO
            {
                foreach (var processor in _processorsList)
                {
                    if (!processor.ReProcess)
                        MessagesManager.InsertLogMessage(processor, Messages.ErroEnviandoDocumentoDCS, StatusMessages.Erro, null);
                    processor.ReProcess = true;
                }

                if (!processor1.TorrelioJob.FormsSequentialControl.ContainsKey(connection.destAddress))
                    processor1.TorrelioJob.FormsSequentialControl.Add(connection.destAddress, processor1.ProcessID.ToString());
                else
                    processor1.TorrelioJob.FormsSequentialControl[connection.destAddress] = processor1.ProcessID.ToString();

                _processorVO = processor1;

                FormsLotManager.Instance.EnqueueProcessor(this);
            }
            else // DEU CERTO
            {
                // Success messages, Processed statuses and any confirmation processes are
                // collected here and run together in the single InvokeDAOMethods call below.
                List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();
                var forms = alternativeConnection != null ? alternativeConnection.destAddress : connection.destAddress;

                foreach (var processor in _processorsList)
                {
                    MessageType messageType = (processor.DocumentsXml.Contains("<EVENTO_ID>")) ? MessageType.B2B : MessageType.NONE;
                    if (!processor.ReProcess)
                        MessagesManager.AddLogMessage(processor, Messages.DocumentoEnviadoParaForms, StatusMessages.Sucesso, sameTransactionMethods, messageType, null);

                    log.DebugFormat("envio do documento {0} realizado para forms: {1} - LogDocId: {2}", processor.DocumentNumber, forms, processor.LogDocID);

                    // Releases the address claim on each document's own job once the lot is
                    // delivered.
                    if (processor.TorrelioJob.FormsSequentialControl[connection.destAddress] != null)
                        processor.TorrelioJob.FormsSequentialControl[connection.destAddress] = null;

                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processor.ProcessID, NewProcessStatus.Processed));
                }

                var formsReceiveProcessDic = new Dictionary<PrintJobVO, NewProcessVO>();

                // True only when every form's raw data targets the PDF repository; in that case no
                // print confirmation or printed status is created.
                if (!SendToRepository())
                {
                    log.DebugFormat("{0} documento(s) enviado(s) para o Forms e banco atualizado", _processorsList.Count);
                    // Confirmation processes are created only when neither setting is on.
                    // InsertStatusPrintedDocument marks documents printed directly. With only
                    // AbortConfirmImpression on, nothing further is done.
                    if ((!GeneralSettings.Instance.GeneralSettingsConfig.AbortConfirmImpression) && (!GeneralSettings.Instance.GeneralSettingsConfig.InsertStatusPrintedDocument))
                    {
                        CreateFormsReceiveProcessors(alternativeConnection, sameTransactionMethods, formsReceiveProcessDic);
                    }
                    else
                    {
                        if (GeneralSettings.Instance.GeneralSettingsConfig.InsertStatusPrintedDocument)
                        {
                            InsertStatusPrintedDocument();
                        }
                    }
                }
                else
                {
                    log.DebugFormat("{0} documento(s) enviado(s) para o repositório", _processorsList.Count);
                }

                processor1.ProcessService.InvokeDAOMethods(sameTransactionMethods);

                // This loop runs after InvokeDAOMethods, so the AddProcess items in the batch have
                // run before each new process's ProcessID is copied to its print job and
                // registered with PrintControl.
                foreach (var key in formsReceiveProcessDic.Keys)
                {
                    key.ProcessID = formsReceiveProcessDic[key].ProcessID;
                    PrintControl.Instance.AddPrintJob(key);
                }

                HelperXml.FreeMemory(_processorsList);
            }

        }

        /// <summary>
        /// Makes one send attempt and recurses once on failure: with count starting at 1, there are
        /// at most two SendFile calls about one second apart. Each failed attempt logs two messages
        /// per document: a retry notice on the first, a not-found message on the second. The last
        /// result is returned.
        /// </summary>
        private DCSCLIENTCOMPONENTLib.DCSClientRET TryDCSCommunication(ILog log, string destAddress, string filePath, int count)
        {
            log.DebugFormat("Tentativa {0} de se conectar ao servidor Forms de endereço: {1} ", count, destAddress);
            DCSCLIENTCOMPONENTLib.DCSClientRET result = DCSManager.SendFile(destAddress, filePath, "eFormsXML", String.Empty);
            if (result != DCSCLIENTCOMPONENTLib.DCSClientRET.DCS_OK)
            {
                foreach (var processor in _processorsList)
                {
                    log.DebugFormat("Documento {0} não foi enviado para servidor Forms de endereço: {1} o mesmo encontra-se indisponivel.", processor.DocumentNumber, destAddress);
                    processor.LastLogEntry = DateTime.Now;
                    MessagesManager.InsertLogMessage(processor, Messages.ErroComunicacaoServidorForms, StatusMessages.Erro, null);

                    if (count < 2)
                        MessagesManager.InsertLogMessage(processor, Messages.TentandoComunicarNovamente, StatusMessages.MSG0126TRUE, null);
                    else
                        MessagesManager.InsertLogMessage(processor, Messages.ConexaoDCSNaoEncontrada, StatusMessages.Erro, null);

                }

                if (count < 2)
                {
                    System.Threading.Thread.Sleep(1000);
                    return TryDCSCommunication(log, destAddress, filePath, count + 1);
                }
                else
                {
                    log.Debug("Tentativa de conexão ao servidor Forms não foi realizada.");
                    return result;
                }
            }
            else
            {
                log.Debug("Tentativa de conexão ao servidor Forms realizada.");
                return result;
            }
        }

        /// <summary>
        /// A non-empty name from the printer service wins when PrinterId is positive. Otherwise the
        /// job's printer is used, or its contingency printer for pre-printed input. NFe and Form
        /// jobs read the first formulary and may yield null, which the caller's string.Format
        /// renders as empty.
        /// </summary>
        private string GetPrinterName(ProcessorVO processor)
        {
            var fileName = string.Empty;

            var isPrePrinted = false;

            if (processor.PrinterId > 0)
            {
                var printerService = (IPrinterService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Printer);
                var printerVO = printerService.GetPrinter(Convert.ToInt32(processor.PrinterId), string.Empty);
                if (!string.IsNullOrEmpty(printerVO.name))
                    return printerVO.name;
            }

            // Example: "a-imp.xml" counts as pre-printed, while "a-epec-imp.xml" does not.
            if (processor.InputFileName.IndexOf("-imp.xml") > -1)
                if (!processor.InputFileName.Contains("-epec-imp.xml"))
                    isPrePrinted = true;

            if (processor.TorrelioJob is TorrelioCteJobVO)
                fileName = isPrePrinted ? ((TorrelioCteJobVO)processor.TorrelioJob).PrinterContingency.name : ((TorrelioCteJobVO)processor.TorrelioJob).Printer.name;

            if (processor.TorrelioJob is TorrelioMDFeJobVO)
                fileName = isPrePrinted ? ((TorrelioMDFeJobVO)processor.TorrelioJob).PrinterContingency.name : ((TorrelioMDFeJobVO)processor.TorrelioJob).Printer.name;

            else if (processor.TorrelioJob is TorrelioNfeJobVO)
                fileName = isPrePrinted ? ((JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)((TorrelioNfeJobVO)processor.TorrelioJob).Formulary[0]).PrinterContingency?.Name : ((JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)((TorrelioNfeJobVO)processor.TorrelioJob).Formulary[0]).Printer?.Name;

            else if (processor.TorrelioJob is TorrelioFormJobVO)
                fileName = ((JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)((TorrelioFormJobVO)processor.TorrelioJob).Formulary[0]).Printer?.Name;

            return fileName;
        }

        /// <summary>
        /// Marks each document printed right away, skipping EVTCCE forms. A database failure for
        /// one document is logged and the loop continues with the next.
        /// </summary>
        private void InsertStatusPrintedDocument()
        {
            ILog log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);

            ILogService logService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);

            foreach (ProcessorVO processor in _processorsList)
            {
                if(processor.ExtraDoc.Contains("<formulario>EVTCCE</formulario>"))
                    continue;

                log.DebugFormat("Inserindo status de impresso com base na configuração de confirmação de impressão antecipada para o documento: {0}", processor.DocumentNumber.RemoveDocumentKeyPrefix());

                var logDocPrintedVO = new LogDocPrintedVO();
                logDocPrintedVO.LogDocId = processor.LogDocID;
                logDocPrintedVO.Printed = true;
                logDocPrintedVO.DatePrinted = DateTime.Now;

                try
                {
                    logService.InsertPrintedDocument(logDocPrintedVO);
                    MessagesManager.InsertLogMessageAndStatus(processor.ProcessID, processor.LogDocID, LogDocumentStatusEnum.Printed, Messages.DocumentoImpresso, StatusMessages.Sucesso);
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("O documento ID {0} não foi atualizado na base. Detalhes: {1}", logDocPrintedVO.LogDocId, JalvaTec.Services.Util.HelperXml.FormatExceptionMsg(ex));
                }
            }
        }

        /// <summary>
        /// Creates one FormsReceive process per document, skipping EVTCCE forms unless the input
        /// file has "-ped-bol". Each process is added to the shared batch, and its print job is
        /// stored in the dictionary for registration after the batch runs. Connection id and
        /// address come from the alternative connection when it was used.
        /// </summary>
        private void CreateFormsReceiveProcessors(FormConnectionVO alternativeConnection, List<DAOMethodInvocationItem> sameTransactionMethods, IDictionary<PrintJobVO, NewProcessVO> formsReceiveProcessDic)
        {
            ILog log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);

            foreach (ProcessorVO processor in _processorsList)
            {
                if (processor.ExtraDoc.Contains("<formulario>EVTCCE</formulario>") && !processor.InputFileName.Contains("-ped-bol"))
                    continue;

                NewProcessVO newProcess = new NewProcessVO();

                log.DebugFormat("criando processo de confirmação de impressão para o documento: {0}", processor.DocumentNumber);

                newProcess.ConnectionID = alternativeConnection != null ? alternativeConnection.id : processor.OutputConnection.id;
                newProcess.InputFileName = processor.InputFileName;
                newProcess.DocumentKey = processor.DocumentKey;
                newProcess.Document = processor.eXml;
                newProcess.JobID = processor.TorrelioJob.id;
                newProcess.ProcessorType = ProcessorEnum.FormsReceive;
                newProcess.Status = NewProcessStatus.NotProcessed;
                newProcess.RegistryProcessID = processor.RegistryProcessID;
                newProcess.ProcessDataID = processor.ProcessDataID ;
                newProcess.LogDocId = processor.LogDocID;

                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcess));

                PrintJobVO printJobVO = new PrintJobVO();
                printJobVO.DocumentKey = processor.DocumentKey;

                if (processor.TorrelioJob is TorrelioNfeJobVO)
                    printJobVO.FileIntegration = ((TorrelioNfeJobVO)processor.TorrelioJob).FileIntegration;
                else if (processor.TorrelioJob is TorrelioCteJobVO)
                    printJobVO.FileIntegration = ((TorrelioCteJobVO)processor.TorrelioJob).FileIntegration;
                else if (processor.TorrelioJob is TorrelioMDFeJobVO)
                    printJobVO.FileIntegration = ((TorrelioMDFeJobVO)processor.TorrelioJob).FileIntegration;

                printJobVO.Kind = GetPrintStatusKind(processor);
                printJobVO.LogDocID = processor.LogDocID;
                printJobVO.StartDate = DateTime.Now;
                printJobVO.ConnectionID = alternativeConnection != null ? alternativeConnection.id : processor.OutputConnection.id;
                printJobVO.DestAddress = alternativeConnection != null ? alternativeConnection.destAddress : ((FormConnectionVO)processor.OutputConnection).destAddress;

                // Integration is copied only for the NFe, CTe and MDFe job types, which are cast
                // to the eletronic job type.
                if (processor.TorrelioJob is TorrelioCteJobVO || processor.TorrelioJob is TorrelioNfeJobVO || processor.TorrelioJob is TorrelioMDFeJobVO)
                    printJobVO.Integration = ((TORRELIOEletronicJobVO)processor.TorrelioJob).Integration;

                formsReceiveProcessDic[printJobVO] = newProcess;
            }
        }

        /// <summary>
        /// Maps the emission type to the printed status code, with enum values converted by
        /// GetHashCode. It defaults to Printed for "1" and for any code not listed. Example: a CTe
        /// key with CabSynchronous "1.03" and a CTeFS status gets tpEmis "2", giving
        /// PrintedInOffline.
        /// </summary>
        private int GetPrintStatusKind(ProcessorVO processor)
        {
            int kind = LogDocumentStatusEnum.Printed.GetHashCode();
            string tpEmis = "1";
            bool isMDFe = processor.DocumentKey.StartsWith("MDFe");
            bool isNFe = processor.DocumentKey.StartsWith("NFe");
            bool isCTe = processor.DocumentKey.StartsWith("CTe");
            string cabSynchronous = "";

            // CabSynchronous is read only when the job's output connection is a CteConnectionVO;
            // otherwise it stays empty.
            if (processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection is CteConnectionVO is_CTe)
            {
                cabSynchronous = is_CTe.CabSynchronous;
            }

            // NFe and MDFe keys, and CTe keys not on CabSynchronous "1.03", use the processor's
            // own TpEmis; the rest derive "2" from a CTeFS status or keep "1".
            if ((isNFe || (isCTe && cabSynchronous != "1.03")) || (isMDFe))
            {
                tpEmis = processor.TpEmis;
            }
            else
            {
                if (processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.CTeFS))
                    tpEmis = "2";
            }

            // Type "4" gives EPEC or DPEC for NFe depending on UseEPEC, and EPEC for CTe; an MDFe
            // keeps Printed.
            if (tpEmis == "4")
            {
                if (processor.TorrelioJob is TorrelioNfeJobVO)
                {
                    kind = ((TorrelioNfeJobVO)processor.TorrelioJob).UseEPEC ? LogDocumentStatusEnum.PrintedInEPEC.GetHashCode() : LogDocumentStatusEnum.PrintedInDPEC.GetHashCode();
                }
                else if (processor.TorrelioJob is TorrelioCteJobVO)
                {
                    kind = LogDocumentStatusEnum.PrintedInEPEC.GetHashCode();
                }
            }
            else if (tpEmis == "5")
            {
                kind = LogDocumentStatusEnum.PrintedInFSDA.GetHashCode();
            }
            else if (tpEmis == "2")
            {
                if (isMDFe) kind = LogDocumentStatusEnum.PrintedInMDFeContingency.GetHashCode();
                else if (isCTe || processor.TorrelioJob is TorrelioCteJobVO) kind = LogDocumentStatusEnum.PrintedInOffline.GetHashCode();
                else kind = LogDocumentStatusEnum.PrintedInFS.GetHashCode();
            }
            else if (tpEmis.IsEqualsAny("6", "7", "8"))
            {
                kind = LogDocumentStatusEnum.PrintedInSVC.GetHashCode();
            }

            return kind;
        }

        /// <summary>
        /// Walks the lot and stops at the first document whose raw data lacks the
        /// "#pcl5:pdfrepository" marker (case-insensitive). Job types not listed leave the flag
        /// unchanged, so an empty lot, or one holding only such types, returns false. The
        /// contingency raw data is used for contingency documents.
        /// </summary>
        private bool SendToRepository()
        {
            bool isRepository = false;
            string rawData = string.Empty;
            foreach (ProcessorVO processor in _processorsList)
            {
                if (processor.TorrelioJob is TorrelioCteJobVO)
                {
                    rawData = processor.IsContingency ? ((TorrelioCteJobVO)processor.TorrelioJob).RawDataContingency : ((TorrelioCteJobVO)processor.TorrelioJob).RawData;
                    isRepository = (rawData.ToLower().IndexOf("#pcl5:pdfrepository") != -1);
                    if (!isRepository)
                    {
                        break;
                    }
                }
                else if (processor.TorrelioJob is TorrelioMDFeJobVO)
                {
                    rawData = processor.IsContingency ? ((TorrelioMDFeJobVO)processor.TorrelioJob).RawDataContingency : ((TorrelioMDFeJobVO)processor.TorrelioJob).RawData;
                    isRepository = (rawData.ToLower().IndexOf("#pcl5:pdfrepository") != -1);
                    if (!isRepository)
                    {
                        break;
                    }
                }
                else if (processor.TorrelioJob is TorrelioNfeJobVO || processor.TorrelioJob is TorrelioFormJobVO)
                {
                    isRepository = SendToRepository(processor.TorrelioJob.Formulary, processor.IsContingency);
                    if (!isRepository)
                    {
                        break;
                    }
                }
            }

            return isRepository;
        }

        /// <summary>
        /// True unless some formulary's raw data lacks the marker, so an empty formulary list
        /// counts as repository output.
        /// </summary>
        private bool SendToRepository(List<eForms.VO.Formulary.FormularyVO> lstFormulary, bool isContingency)
        {
            bool isRepository = true;
            string rawData = string.Empty;
            foreach (eForms.VO.Formulary.FormularyVO formulary in lstFormulary)
            {
                rawData = isContingency ? ((JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)formulary).RawDataContingency : ((JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault)formulary).RawData;
                if (rawData.ToLower().IndexOf("#pcl5:pdfrepository") == -1)
                {
                    isRepository = false;
                    break;
                }
            }

            return isRepository;
        }

        /// <summary>
        /// Acts only on FormsException. It sets every document's process to Error, and a failure on
        /// one document is logged without stopping the others.
        /// </summary>
        public void Recovery(Exception ex)
        {
            if (ex is FormsException)
            {

                foreach (ProcessorVO processor in ProcessorsList)
                {
                    var pr = (FormsProcessorVO)processor;

                    try
                    {
                        pr.ProcessService.SetProcessStatus(pr.ProcessID, NewProcessStatus.Error);
                    }
                    catch (Exception ex1)
                    {
                        ILog log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);
                        string msg = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", pr.ProcessID, pr.InputFileName);
                        log.Error(msg, ex1);
                    }
                }
            }
        }

        /// <summary>
        /// Name exposed through the IProcessor interface only.
        /// </summary>
        string IProcessor.Name { get { return "FormsLotSend"; } }

    }
}
