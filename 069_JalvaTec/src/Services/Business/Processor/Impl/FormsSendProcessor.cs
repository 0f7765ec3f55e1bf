/*
 * Sends one document to a forms server, either through the DCS client for a remote address or by
 * moving the generated XML data file into a local folder, and then schedules the work that follows
 * the send. Process lets a send go ahead only when the job's FormsSequentialControl entry for the
 * destination address is empty or names this process; otherwise the processor goes back onto the
 * print queue. Send builds XmlData from the stored document when it is missing, writes it through
 * Repository, delivers it and logs the result. It then queues cold-send and print-confirmation
 * processes and commits all pending DAO calls in one InvokeDAOMethods call before the new
 * processors are enqueued. A failed local delivery claims the address for this process and
 * requeues it with ReProcess set, and a FormsException passed to Recovery marks the process as
 * Error.
 */
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using JalvaTec.eFormsMessages;
using JalvaTec.Util;
using DCSCLIENTCOMPONENTLib;
using DCSClient = DCSCLIENTCOMPONENTLib;
using System.Text.RegularExpressions;

namespace JalvaTec.Services.Business.Processor.Impl
{
    /// <summary>
    /// Processor reported as "FormsSend". The casts throughout assume _processorVO is a
    /// FormsProcessorVO whose OutputConnection is a FormConnectionVO.
    /// </summary>
    class FormsSendProcessor : AbstractProcessor, IProcessor
    {
        public FormsSendProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {

        }

        /// <summary>
        /// Entry point for each pass. The destination address works as a lock: the process that
        /// failed there last is stored in FormsSequentialControl, and every other process for that
        /// address is re-enqueued until the holder succeeds and Send clears the entry.
        /// </summary>
        public void Process()
        {
            ILog log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);
            FormsProcessorVO processor = (FormsProcessorVO)_processorVO;
            FormConnectionVO connection = (FormConnectionVO)processor.OutputConnection;
            // Runs before the try block, so an exception here reaches the caller as it is, not
            // wrapped in FormsException.
            processor.AlternativeFormsConnection = GetAlternativeFormsConnection(processor, connection.id);

            try
            {
                log.DebugFormat("Inicio do processo envio para o forms. Job: {0} e Documento: {1} ", processor.TorrelioJob.jobName, processor.InputFileName);
                // The stored holder is compared as a string with ProcessID.ToString(), matching
                // the way Send stores it.
                if (processor.TorrelioJob.FormsSequentialControl[connection.destAddress] == null ||
                    processor.TorrelioJob.FormsSequentialControl[connection.destAddress].ToString() == processor.ProcessID.ToString())
                {
                    Send(processor, connection);
                }
                else
                {
                    // Only the first hold-back logs the reprocessing and non-conforming
                    // print-error messages; setting ReProcess stops later passes from logging them
                    // again.
                    if (!processor.ReProcess)
                    {
                        MessagesManager.InsertLogMessage(this, Messages.ReprocessingDocument);
                        MessagesManager.InsertLogMessage(this, Messages.PrintError, StatusMessages.NONCONFORM, null);
                        processor.ReProcess = true;
                    }

                    // The same processor object is enqueued, so XmlData, eXml and the other fields
                    // built on this pass are kept for the next one.
                    processor.QueueManager.PrintQueue.Enqueue(this);
                }
            }
            catch (DataBaseException exData)
            {
                // A database failure is stored and the processor is put back at the head of the
                // print queue. No exception leaves Process, so Recovery never marks the process as
                // Error for this case.
                ProcessorData.DBException = exData;
                ProcessorData.QueueManager.PrintQueue.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                // Every other failure is logged and wrapped in a new FormsException, including a
                // FormsException already thrown by Send. Recovery sets the process status to Error
                // only for this exception type.
                string message = string.Format("Erro no envio do documento: {0}", processor.InputFileName);
                log.Error(message, ex);
                throw new FormsException(message, ex);
            }
        }

        /// <summary>
        /// Scans the job's link group for the first link whose output connection has
        /// parentConnectionId as its id and is of type Form. Returns null when the job's link
        /// component is not a group or when no link matches.
        /// </summary>
        private FormConnectionVO GetAlternativeFormsConnection(FormsProcessorVO processor, int parentConnectionId)
        {
            if (processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO)
            {
                foreach (TORRELIOLinkComponentVO link in ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    if (link.OutputConnection.id == parentConnectionId)
                    {
                        if (link.OutputConnection.ConnectionType == OutputConnectionType.Form)
                        {
                            return (FormConnectionVO)link.OutputConnection;
                        }
                    }
                }
            }

            return null;
        }

        private void Send(FormsProcessorVO processor, FormConnectionVO connection)
        {
            // Only the local branch can leave this false; a failed remote send returns early
            // instead.
            bool sended = false;
            bool isRemote = false;

            var xmlManipulation = new XmlManipulation();

            if (connection.destAddress != "127.0.0.1" &&
           connection.destAddress.ToLower() != "localhost")
                isRemote = true;

            ILog log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);

            // When the document text is missing, the stored process supplies the document, the
            // authorization XML and the document number. It also supplies the extra document, but
            // only if the record has one; otherwise ExtraDoc keeps its current value.
            if (string.IsNullOrEmpty(processor.eXml))
            {
                NewProcessVO process = processor.ProcessService.GetProcess(processor.ProcessID);
                processor.eXml = process.Document;
                processor.eAutXml = process.AutXml;

                if (!string.IsNullOrEmpty(process.ExtraDoc)) processor.ExtraDoc = process.ExtraDoc;

                processor.DocumentNumber = HelperXml.GetIdentifyRegister(processor.eXml, true, TorrelioJobType.Forms).Value;
            }
            // Form jobs use the document XML directly as XmlData. For the other job types, XmlData
            // is built below only when it is empty, so a value built on an earlier pass is reused.
            if (processor.TorrelioJob is TorrelioFormJobVO && string.IsNullOrEmpty(processor.XmlData)) processor.XmlData = processor.eXml;

            if (string.IsNullOrEmpty(processor.XmlData))
            {
                if (processor.TorrelioJob is TorrelioNfeJobVO)
                {
                    // A document containing "<evento" is converted as an event: it is combined
                    // with the authorization XML and converted directly, skipping the parameter
                    // chain used for regular NFe documents.
                    if (processor.eXml.Contains("<evento"))
                    {
                        string xmlEventNFe = B2BHelper.GetXmlEventB2BNFe(processor.eXml, processor.eAutXml);
                        processor.XmlData = HelperXml.CreateXmlDataFromProcEventNFe(xmlEventNFe, (TorrelioNfeJobVO)processor.TorrelioJob);
                    }
                    else
                    {
                        // Each HelperXml call takes the previous Xml as its input, so the order
                        // forms a chain: the Nprot step first, then the EPEC registration (only
                        // when the job uses EPEC), then the original description and the reprint
                        // message, both keyed by LogDocID.
                        NFeXmlDataParameters xmlDataParameters = new NFeXmlDataParameters();

                        xmlDataParameters.FillConvertNFeXmlDataVO((TorrelioNfeJobVO)processor.TorrelioJob);
                        xmlDataParameters.VerifyNotPrintFormulary = true;
                        xmlDataParameters.FilePath = processor.InputFileName;
                        xmlDataParameters.Xml = HelperXml.GetXmlWithNprot(processor);

                        if (((TorrelioNfeJobVO)processor.TorrelioJob).UseEPEC)
                            xmlDataParameters.Xml = HelperXml.GetXmlWithNRegEPEC(processor, xmlDataParameters.Xml);

                        xmlDataParameters.Xml = HelperXml.GetXmlWithDescDocOriginal(processor.LogDocID, xmlDataParameters.Xml);
                        xmlDataParameters.Xml = HelperXml.GetXmlWithRePrintMessage(processor.LogDocID, xmlDataParameters.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, true);

                        // Only the NFe path sorts the extra document's invoices by installment,
                        // and only when print control is on.
                        xmlDataParameters.ExtraDoc = processor.HasPrintControl ? HelperXml.SortInvoicesByInstallment(processor.ExtraDoc) : processor.ExtraDoc;
                        // A PrinterId of zero or less passes no printer to the converter.
                        xmlDataParameters.FillConvertPrinterVO(processor.PrinterId > 0L ? PrinterCacheManager.Instance.GetPrinter(processor.PrinterId) : null);

                        xmlDataParameters.DocumentKey = processor.DocumentKey;
                        processor.XmlData = XmlDataService.GetXmlDataNFe(xmlDataParameters);
                    }
                }
                else if (processor.TorrelioJob is TorrelioCteJobVO)
                {
                    CTeXmlDataParameters xmlDataParameters = new CTeXmlDataParameters();
                    xmlDataParameters.FillConvertCTeXmlDataVO((TorrelioCteJobVO)processor.TorrelioJob);
                    xmlDataParameters.VerifyNotPrintFormulary = true;
                    xmlDataParameters.FilePath = processor.InputFileName;
                    xmlDataParameters.Xml = HelperXml.GetXmlWithNprot(processor);
                    // Unlike the NFe path, the EPEC step runs here regardless of any job flag.
                    xmlDataParameters.Xml = HelperXml.GetXmlWithNRegEPEC(processor, xmlDataParameters.Xml);
                    xmlDataParameters.Xml = HelperXml.GetXmlWithDescDocOriginal(processor.LogDocID, xmlDataParameters.Xml);
                    xmlDataParameters.Xml = HelperXml.GetXmlWithRePrintMessage(processor.LogDocID, xmlDataParameters.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, true);
                    xmlDataParameters.ExtraDoc = processor.ExtraDoc;
                    xmlDataParameters.FillConvertPrinterVO(processor.PrinterId > 0L ? PrinterCacheManager.Instance.GetPrinter(processor.PrinterId) : null);
                    xmlDataParameters.DocumentKey = processor.DocumentKey;
                    // CTe and MDFe data are built with ConvertCodesToString set; the NFe
                    // parameters leave it at its default.
                    xmlDataParameters.ConvertCodesToString = true;
                    processor.XmlData = XmlDataService.GetXmlDataCTe(xmlDataParameters);
                }
                else if (processor.TorrelioJob is TorrelioMDFeJobVO)
                {
                    var torrelioJob = (TorrelioMDFeJobVO)processor.TorrelioJob;

                    MDFeXmlDataParameters xmlDataParameters = new MDFeXmlDataParameters();
                    xmlDataParameters.FillConvertMDFeXmlDataVO((TorrelioMDFeJobVO)processor.TorrelioJob);
                    xmlDataParameters.VerifyNotPrintFormulary = true;
                    xmlDataParameters.FilePath = processor.InputFileName;
                    xmlDataParameters.Xml = HelperXml.GetXmlWithNprot(processor);
                    xmlDataParameters.Xml = HelperXml.GetXmlWithDescDocOriginal(processor.LogDocID, xmlDataParameters.Xml);
                    xmlDataParameters.Xml = HelperXml.GetXmlWithRePrintMessage(processor.LogDocID, xmlDataParameters.Xml, GeneralSettings.Instance.PrintConfig.MsgRePrint, true);
                    xmlDataParameters.ExtraDoc = processor.ExtraDoc;
                    xmlDataParameters.FillConvertPrinterVO(processor.PrinterId > 0L ? PrinterCacheManager.Instance.GetPrinter(processor.PrinterId) : null);
                    // TimeZone is set only when the job's own link output connection is an
                    // MdfeConnectionVO; otherwise it keeps its default.
                    if (torrelioJob.TORRELIOLinkComponent.OutputConnection is MdfeConnectionVO) xmlDataParameters.TimeZone = (torrelioJob.TORRELIOLinkComponent.OutputConnection as MdfeConnectionVO).TimeZone;
                    xmlDataParameters.DocumentKey = processor.DocumentKey;
                    xmlDataParameters.ConvertCodesToString = true;
                    processor.XmlData = XmlDataService.GetXmlDataMDFe(xmlDataParameters);
                }

                // Reached when no branch produced data, for example when the job is none of NFe,
                // CTe, MDFe or Form, or when the converter returns empty. Process then wraps this
                // exception again.
                if (string.IsNullOrEmpty(processor.XmlData))
                {
                    log.ErrorFormat("Reimpressão não realizada. Não foi possível gerar o xmldata para o processo {0}", processor.ProcessID);
                    throw new FormsException("Reimpressão não realizada. Não foi possível gerar o xmldata para o processo " + processor.ProcessID.ToString());
                }
            }

            // The ZPL print runs before, and in addition to, the forms send below. Any exception
            // it throws ends Send before a file is written.
            if (processor.TorrelioJob.UseZplPrint)
                SendZplToPrint(processor, log);

            // The name starts with the current time as HHmmssfff. The placeholders are filled
            // with: document number, LogDocID, type, key without its prefix, @printer@, server,
            // connector service and extension. For example, at 14:05:09.123 with number 42,
            // LogDocID 7, NFe, key K, printer P, server S, service V and no marker, the result is
            // "140509123_42.7.NFeK@P@.S.V.xml". For Form jobs tpEmit stays null and formats as
            // empty text.
            string filename = DateTime.Now.ToString("HHmmssfff") + "_{0}.{1}.{2}{3}@{4}@.{5}.{6}.{7}";
            string destinyFile = string.Empty;

            string tpEmit = null;
            if (_processorVO.TorrelioJob is TorrelioCteJobVO) tpEmit = "CTe";
            if (_processorVO.TorrelioJob is TorrelioNfeJobVO) tpEmit = "NFe";
            if (_processorVO.TorrelioJob is TorrelioMDFeJobVO) tpEmit = "MDFe";

            destinyFile = string.Format(filename,
                _processorVO.DocumentNumber,
                _processorVO.LogDocID,
                tpEmit,
                _processorVO.DocumentKey.RemoveDocumentKeyPrefix(),
                GetPrinterName(),
                GeneralSettings.Instance.GeneralSettingsConfig.ServerName,
                OutCacheManager.Instance.ConnectorInstance.ServiceName,
                processor.XmlData.ToLower().IndexOf("#pcl5ovllot") > -1 ? "OVL" : "xml");

            // When the data has that marker but does not contain "filename" anywhere (any letter
            // case), a fileName attribute is added to every "<Groups" tag. Its value is the target
            // name with "@printer@" removed and ".OVL" turned into ".xml":
            // "..._42.7.NFeK@P@.S.V.OVL" becomes "..._42.7.NFeK.S.V.xml".
            if (processor.XmlData.ToLower().Contains("#pcl5ovllot") && !processor.XmlData.ToLower().Contains("filename"))
            {
                string fileOVL = destinyFile.Replace("@" + GetPrinterName() + "@", string.Empty).Replace(".OVL", ".xml");
                processor.XmlData = processor.XmlData.Replace("<Groups", "<Groups fileName=\"" + fileOVL + "\" ");
            }

            // The returned path is what gets sent or moved. It is deleted further down if it still
            // exists.
            string originalFile = Repository.WriteFile(processor.XmlData, destinyFile, processor.TorrelioJob.InputConnection.name);

            // Skipped on requeued passes, where ReProcess is already true.
            if (!processor.ReProcess) MessagesManager.InsertLogMessage(this, Messages.ReprocessingDocument);

            log.DebugFormat("Enviando documento: {0} para Forms Principal: {1}", _processorVO.DocumentNumber, connection.destAddress);

            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            // Every job type except Form always goes to the forms server. A Form job goes only
            // when its connection has Print set; otherwise Send skips straight to releasing the
            // address and scheduling follow-up processes.
            if (processor.TorrelioJob.GetType() != typeof(TorrelioFormJobVO) || (processor.TorrelioJob is TorrelioFormJobVO && connection.Print))
            {
                if (isRemote)
                {
                    // Makes at most two attempts, one second apart, through TryDCSCommunication.
                    DCSClientRET sendInfo = TryDCSCommunication(processor, log, connection.destAddress, originalFile, 1);
                    log.DebugFormat("Retorno da comunicação para Forms Principal: {0}", sendInfo);

                    // After both attempts fail, the process is set to Error in a batch of its own.
                    // Send then returns without requeuing, without claiming the address and
                    // without any of the scheduling below.
                    if (sendInfo != DCSClient.DCSClientRET.DCS_OK)
                    {
                        List<DAOMethodInvocationItem> sameTransaction = new List<DAOMethodInvocationItem>();
                        sameTransaction.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Error }));
                        log.DebugFormat("Adicionado processID {0} para ser finalizado na base com status de erro.", processor.ProcessID);
                        processor.ProcessService.InvokeDAOMethods(sameTransaction);
                        return;
                    }

                    sended = sendInfo == DCSClientRET.DCS_OK;
                }
                else
                {
                    try
                    {
                        // LocalDirectory overrides the RegConfig folder, and the folder is created
                        // if it is missing. File.Move throws when the target already exists, and
                        // that counts as a failed send.
                        string destinyPath = !string.IsNullOrEmpty(connection.LocalDirectory) ? connection.LocalDirectory : RegConfig.Instance.FormsFolder;
                        destinyFile = destinyPath + "\\" + destinyFile;
                        if (!Directory.Exists(destinyPath))
                        {
                            DirectoryInfo directoryInfo = new DirectoryInfo(destinyPath);
                            directoryInfo.Create();
                        }

                        File.Move(originalFile, destinyFile);
                        sended = true;
                    }
                    catch (Exception ex)
                    {
                        log.Error("Erro ao mover o arquivo para o diretório do forms.", ex);
                        sended = false;
                    }
                }

                // The written file remains here after a remote send or a failed move; after a
                // successful move it is already gone.
                if (File.Exists(originalFile)) File.Delete(originalFile);

                // Only a failed local move reaches this point. The address is claimed for this
                // process, so Process holds back other documents for that address until this one
                // succeeds. The processor is requeued with ReProcess set, and FormsSendError is
                // logged only on the first failure.
                if (!sended)
                {
                    if (!processor.ReProcess) MessagesManager.InsertLogMessage(this, Messages.FormsSendError, StatusMessages.NONCONFORM, null);
                    if (!processor.TorrelioJob.FormsSequentialControl.ContainsKey(connection.destAddress)) processor.TorrelioJob.FormsSequentialControl.Add(connection.destAddress, processor.ProcessID.ToString());
                    else processor.TorrelioJob.FormsSequentialControl[connection.destAddress] = processor.ProcessID.ToString();
                    processor.ReProcess = true;
                    processor.QueueManager.PrintQueue.Enqueue(this);
                    return;
                }
                else
                {
                    // Print confirmation is logged only on the first pass. For Form jobs the
                    // log-document status is also set to Processed. Both calls receive
                    // sameTransactionMethods, the list that is committed further down.
                    if (!processor.ReProcess)
                    {
                        if (processor.TorrelioJob is TorrelioFormJobVO)
                            MessagesManager.AddLogMessageAndStatus(this, LogDocumentStatusEnum.Processed, Messages.PrintConfirmation, StatusMessages.CONFORM, sameTransactionMethods, null);
                        else
                            MessagesManager.AddLogMessage(this, Messages.PrintConfirmation, StatusMessages.CONFORM, sameTransactionMethods);
                    }
                }

                log.DebugFormat("Envio do documento {0} realizado para forms: {1}", _processorVO.DocumentNumber, connection.destAddress);
            }

            // Releases the address whether or not the send branch ran, so the next document for
            // this destination can proceed.
            if (processor.TorrelioJob.FormsSequentialControl[connection.destAddress] != null) processor.TorrelioJob.FormsSequentialControl[connection.destAddress] = null;

            #region Monta processos de frio e impressão

            //Dicionario contendo os processos de frio
            IDictionary<ProcessorVO, NewProcessVO> lstColdProcess = new Dictionary<ProcessorVO, NewProcessVO>();

            // Cold processes are built only for Form jobs with a link group, and only when the log
            // document is not already marked Colded.
            if (!processor.LogDocumentService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Colded))
            {
                if (processor.TorrelioJob is TorrelioFormJobVO && processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO)
                {
                    foreach (var TorrelioChild in ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                    {
                        // Only links of type Cold are acted on; links of every other connection
                        // type are passed over.
                        switch (TorrelioChild.OutputConnection.ConnectionType)
                        {
                            case OutputConnectionType.Cold:

                                List<string> formCold = new List<string>();
                                // Each element is one Formulary fragment from XmlData that matched
                                // a formulary for this link.
                                formCold = GetXmlDataForCold(processor.XmlData, TorrelioChild);

                                foreach (string element in formCold)
                                {
                                    bool formCanColdProcess = true;

                                    //Caso for formularios que devem ser feitos a impresão do frio verifica o nome do formulario a ser feito e qual formulario pertence para poder validar sua conexão de envio ao frio
                                    if (processor.TorrelioJob is TorrelioFormJobVO)
                                    {
                                        formCanColdProcess = false;
                                        // Matching ignores letter case and adds ".pdf" to the
                                        // fragment's Form name. For example, the name "Invoice"
                                        // matches a formulary path ending in "INVOICE.pdf".
                                        string formName = xmlManipulation.TagSeekAttribute(element, "Form", "name");
                                        foreach (FormularyVO form in processor.TorrelioJob.Formulary)
                                        {
                                            if (Path.GetFileName(form.Path).ToLower() == formName.ToLower() + ".pdf")
                                            {
                                                // A formulary marked InsertInCold with no
                                                // ColdConnection qualifies for any cold link. One
                                                // with a ColdConnection qualifies only for the link
                                                // with that id.
                                                if (form.InsertInCold && form.ColdConnection == null)
                                                {
                                                    formCanColdProcess = true;
                                                    break;
                                                }
                                                else if (form.InsertInCold && form.ColdConnection.id == TorrelioChild.OutputConnection.id)
                                                {
                                                    formCanColdProcess = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    if (formCanColdProcess)
                                    {
                                        // Each qualifying fragment yields two objects: a
                                        // NotProcessed ColdSend row to insert, and the
                                        // ColdProcessorVO that will run it. They are paired in
                                        // lstColdProcess so the ProcessID can be copied over after
                                        // the insert.
                                        ColdProcessorVO coldProcessor = new ColdProcessorVO();

                                        NewProcessVO newProcessObj = new NewProcessVO();
                                        newProcessObj.ConnectionID = TorrelioChild.OutputConnection.id;
                                        newProcessObj.InputFileName = processor.InputFileName;
                                        newProcessObj.DocumentKey = _processorVO.DocumentNumber;
                                        newProcessObj.JobID = processor.TorrelioJob.id;
                                        newProcessObj.ProcessorType = ProcessorEnum.ColdSend;
                                        newProcessObj.Status = NewProcessStatus.NotProcessed;
                                        newProcessObj.RegistryProcessID = processor.RegistryProcessID;
                                        newProcessObj.Document = processor.eXml;
                                        newProcessObj.ProcessDataID = processor.ProcessDataID;
                                        newProcessObj.LogDocId = processor.LogDocID;

                                        coldProcessor.LogDocID = processor.LogDocID;
                                        coldProcessor.OutputConnection = TorrelioChild.OutputConnection;
                                        coldProcessor.ExtraDoc = processor.ExtraDoc;
                                        coldProcessor.eAutXml = processor.eAutXml;
                                        coldProcessor.eXml = processor.eXml;
                                        coldProcessor.TorrelioJob = processor.TorrelioJob;
                                        // Each cold processor receives only its own fragment,
                                        // wrapped in a minimal XMLDataFile/Groups document with
                                        // empty PJL header and footer attributes.
                                        coldProcessor.XmlData = @"<?xml version=""1.0"" encoding=""utf-8""?><XMLDataFile><Groups pjlHeaderData="""" pjlFooterData="""">" + element + "</Groups></XMLDataFile>";

                                        lstColdProcess[coldProcessor] = newProcessObj;

                                        // The insert is only queued here; it runs with the rest of
                                        // the batch further down.
                                        sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { newProcessObj }));
                                    }
                                }
                                break;
                        }
                    }
                }
            }

            // This process's Processed status goes into the same batch as the inserted cold and
            // confirmation processes.
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { processor.ProcessID, NewProcessStatus.Processed }));

            //Dicionario contendo os processos de confirmação de impressão
            IDictionary<PrintJobVO, NewProcessVO> lstPrintProcess = new Dictionary<PrintJobVO, NewProcessVO>();

            // When the PDFs go to the repository, no confirmation is created. Otherwise, with
            // AbortConfirmImpression and InsertStatusPrintedDocument both off, a FormsReceive
            // process is scheduled unless ExtraDoc names the EVTCCE formulary. With
            // InsertStatusPrintedDocument on, the printed status is written at once instead. With
            // only AbortConfirmImpression on, nothing is added.
            if (!SendToRepository(processor))
            {
                log.DebugFormat("Documento: {0} enviado para o forms e banco atualizado", _processorVO.DocumentNumber);
                if (!(GeneralSettings.Instance.GeneralSettingsConfig.AbortConfirmImpression || GeneralSettings.Instance.GeneralSettingsConfig.InsertStatusPrintedDocument))
                {
                    if (!processor.ExtraDoc.Contains("<formulario>EVTCCE</formulario>"))
                        CreateFormsReceiveProcessor(sameTransactionMethods, lstPrintProcess);
                }
                else if (GeneralSettings.Instance.GeneralSettingsConfig.InsertStatusPrintedDocument)
                    InsertStatusPrintedDocument();
            }
            else
            {
                log.DebugFormat("Documento: {0} enviado para o repositório", _processorVO.DocumentNumber);
            }

            // Commits every queued DAO call together. The loops below copy ProcessID from the
            // inserted NewProcessVO objects, so they must run after this call.
            processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);

            #region Envia o processo de frio pra fila de processamento

            foreach (ProcessorVO coldProcessor in lstColdProcess.Keys)
            {
                coldProcessor.ProcessID = lstColdProcess[coldProcessor].ProcessID;
                coldProcessor.ProcessDataID = lstColdProcess[coldProcessor].ProcessDataID;

                // The factory builds the processor from the stored ProcessorType, which is
                // ColdSend for every entry, and it goes to the cold queue.
                IProcessor printProcessor = ProcessorFactory.Instance.CreateProcessor(lstColdProcess[coldProcessor].ProcessorType, coldProcessor);
                processor.QueueManager.ColdQueue.Enqueue(printProcessor);
            }

            #endregion

            #region Envia o processo de confirmação pra fila de processamento


            // Each print job is handed to PrintControl once it carries the ProcessID of its
            // FormsReceive row.
            foreach (PrintJobVO printJob in lstPrintProcess.Keys)
            {
                printJob.ProcessID = lstPrintProcess[printJob].ProcessID;
                PrintControl.Instance.AddPrintJob(printJob);
            }


            #endregion

            #endregion

            // Reached only at the end of Send; the early returns for a failed send skip it.
            List<IProcessor> lstProcessor = new List<IProcessor>();
            lstProcessor.Add(this);
            HelperXml.FreeMemory(lstProcessor);
        }

        /// <summary>
        /// Fills the job's ZPL model from XmlData and sends the text to the printer chosen by
        /// GetPrinterName. An empty or null name is passed through as it is.
        /// </summary>
        private void SendZplToPrint(FormsProcessorVO processor, ILog log)
        {
            log.Debug($"Iniciando extração de ZPL para processId: {processor.ProcessID}");
            string zplText = ExtractZplText(processor, log);

            string printerName = GetPrinterName();
            log.Debug($"Enviando ZPL para impressora: {printerName}, processId: {processor.ProcessID}");

            ZplHelper.SendZplTextToPrinter(printerName, zplText);
            log.Debug($"ZPL enviado para processId: {processor.ProcessID}");
        }

        /// <summary>
        /// XmlData must be well-formed XML; LoadXml throws otherwise, and that ends Send.
        /// </summary>
        private static string ExtractZplText(FormsProcessorVO processor, ILog log)
        {
            string zplText = processor.TorrelioJob.ZplModel;
            log.Debug("Modelo ZPL: " + zplText);

            log.Debug("Atributos mapeados: " + processor.XmlData);
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(processor.XmlData);

            zplText = ReplaceZplAttributes(zplText, xmlDoc);
            log.Debug("ZPL extraído: " + zplText);
            return zplText;
        }

        /// <summary>
        /// Placeholders have the form {name} with no closing brace inside. Values come from every
        /// "register" element in the document, keyed by its "attribute" child; a later register
        /// with the same key overwrites an earlier one. For example, a model "^FD{code}^FS" with a
        /// register whose attribute is code and whose value is " 123 " becomes "^FD123^FS".
        /// </summary>
        private static string ReplaceZplAttributes(string zplText, XmlDocument xmlDoc)
        {
            MatchCollection matches = Regex.Matches(zplText, @"\{([^\}]+)\}");
            var atributos = new Dictionary<string, string>();
            XmlNodeList nodeList = xmlDoc.SelectNodes("//register");
            foreach (XmlNode node in nodeList)
            {
                string attribute = node.SelectSingleNode("attribute")?.InnerText;
                // A register without a value child maps to a single space, as does any placeholder
                // with no matching register.
                string value = node.SelectSingleNode("value")?.InnerText.Trim() ?? " ";
                if (!string.IsNullOrEmpty(attribute))
                {
                    atributos[attribute] = value;
                }
            }

            foreach (Match match in matches)
            {
                string tag = match.Groups[1].Value;
                string substituicao = atributos.ContainsKey(tag) ? atributos[tag] : " ";
                zplText = zplText.Replace(match.Value, substituicao);
            }

            return zplText;
        }

        /// <summary>
        /// Retries by recursion, with count starting at 1. A failure while count is below 2 logs
        /// FormsNotAvailable, blocks the thread for one second and tries again, so at most two
        /// sends are made. The second failure logs a print error and NoConnectionServerForms and
        /// returns its code to Send. LastLogEntry is stamped on every failure.
        /// </summary>
        private DCSClient.DCSClientRET TryDCSCommunication(FormsProcessorVO processor, ILog log, string destAddress, string filePath, int count)
        {
            log.DebugFormat("Tentativa {0} de se conectar ao servidor Forms de endereço: {1} ", count, destAddress);
            DCSClientRET sendInfo = processor.DCSManager.SendFile(destAddress, filePath, "eFormsXML", string.Empty);

            if (sendInfo != DCSClient.DCSClientRET.DCS_OK)
            {
                log.DebugFormat("Documento {0} não foi enviado para servidor Forms de endereço: {1} o mesmo encontra-se indisponivel.", _processorVO.DocumentNumber, destAddress);
                _processorVO.LastLogEntry = DateTime.Now;

                if (count < 2)
                {
                    MessagesManager.InsertLogMessage(this, Messages.FormsNotAvailable);
                    Thread.Sleep(1000);
                    return TryDCSCommunication(processor, log, destAddress, filePath, count + 1);
                }
                else
                {
                    MessagesManager.InsertLogMessage(this, Messages.PrintError, StatusMessages.NONCONFORM, null);
                    MessagesManager.InsertLogMessage(this, Messages.NoConnectionServerForms, StatusMessages.NONCONFORM, null);
                    log.Debug("Tentativa de conexão ao servidor Forms não foi realizada.");
                    return sendInfo;
                }
            }
            else
            {
                log.Debug("Tentativa de conexão ao servidor Forms realizada.");
                return sendInfo;
            }
        }

        /// <summary>
        /// A printer chosen by PrinterId wins when its name is not empty. Otherwise the name comes
        /// from the job: from the job itself for CTe, and from the first formulary for NFe, MDFe
        /// and Form jobs, which can yield null. Any other job type yields an empty string.
        /// </summary>
        private string GetPrinterName()
        {
            string printerName = string.Empty;

            bool contingency = false;

            if (_processorVO.PrinterId > 0L)
            {
                IPrinterService printerService = (IPrinterService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Printer);

                var impressoraVo = printerService.GetPrinter(Convert.ToInt32(_processorVO.PrinterId), string.Empty);
                if (!string.IsNullOrEmpty(impressoraVo.name))
                    return impressoraVo.name;
            }

            // A file name containing "-imp.xml" but not "-dpec-imp.xml" selects the contingency
            // printer. For example, "x-imp.xml" selects contingency and "x-dpec-imp.xml" does not.
            // Form jobs ignore this and always use the normal printer.
            if (_processorVO.InputFileName.IndexOf("-imp.xml") > -1)
                if (!_processorVO.InputFileName.Contains("-dpec-imp.xml"))
                    contingency = true;

            if (_processorVO.TorrelioJob is TorrelioCteJobVO)
                printerName = contingency ? ((TorrelioCteJobVO)_processorVO.TorrelioJob).PrinterContingency.name : ((TorrelioCteJobVO)_processorVO.TorrelioJob).Printer.name;
            else if (_processorVO.TorrelioJob is TorrelioNfeJobVO)
                printerName = contingency ? ((FormularyDefault)((TorrelioNfeJobVO)_processorVO.TorrelioJob).Formulary[0]).PrinterContingency?.Name : ((FormularyDefault)((TorrelioNfeJobVO)_processorVO.TorrelioJob).Formulary[0]).Printer?.Name;
            else if (_processorVO.TorrelioJob is TorrelioMDFeJobVO)
                printerName = contingency ? ((FormularyDefault)((TorrelioMDFeJobVO)_processorVO.TorrelioJob).Formulary[0]).PrinterContingency?.Name : ((FormularyDefault)((TorrelioMDFeJobVO)_processorVO.TorrelioJob).Formulary[0]).Printer?.Name;
            else if (_processorVO.TorrelioJob is TorrelioFormJobVO)
                printerName = ((FormularyDefault)((TorrelioFormJobVO)_processorVO.TorrelioJob).Formulary[0]).Printer?.Name;

            return printerName;
        }

        /// <summary>
        /// Writes the printed record and the Printed status right away, outside the batch that Send
        /// commits. Any error is only logged, so Send carries on.
        /// </summary>
        private void InsertStatusPrintedDocument()
        {
            ILog log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);
            ILogService logService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
            FormsProcessorVO formsProcessor = (FormsProcessorVO)_processorVO;

            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            log.DebugFormat("Inserindo status de impresso com base na configuração de confirmação de impressão antecipada para o documento: {0}", formsProcessor.DocumentNumber.OnlyNumerics());

            LogDocPrintedVO logDocPrinted = new LogDocPrintedVO();
            logDocPrinted.LogDocId = formsProcessor.LogDocID;
            logDocPrinted.Printed = true;
            logDocPrinted.DatePrinted = DateTime.Now;

            try
            {
                logService.InsertPrintedDocument(logDocPrinted);
                MessagesManager.InsertLogMessageAndStatus(formsProcessor.ProcessID, formsProcessor.LogDocID, LogDocumentStatusEnum.Printed, Messages.PrintedDocument, StatusMessages.CONFORM);
            }
            catch (Exception exception)
            {
                log.ErrorFormat("O documento ID {0} não foi atualizado na base. Detalhes: {1}", logDocPrinted.LogDocId, HelperXml.FormatExceptionMsg(exception));
            }
        }

        /// <summary>
        /// Queues the insert of a FormsReceive process for the same connection and pairs it with a
        /// PrintJobVO describing what to confirm. Send copies the generated ProcessID into the
        /// print job after the batch commits.
        /// </summary>
        private void CreateFormsReceiveProcessor(List<DAOMethodInvocationItem> sameTransactionMethods, IDictionary<PrintJobVO, NewProcessVO> formsReceiveProcessDic)
        {
            FormsProcessorVO formProcessorVO = (FormsProcessorVO)_processorVO;

            NewProcessVO formsReceiverProcessVO = new NewProcessVO();

            ILog log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);
            log.DebugFormat("Criando processo de confirmação de impressão para o documento: {0}", formProcessorVO.DocumentNumber);

            formsReceiverProcessVO.ConnectionID = formProcessorVO.OutputConnection.id;
            formsReceiverProcessVO.InputFileName = formProcessorVO.InputFileName;
            formsReceiverProcessVO.DocumentKey = formProcessorVO.DocumentKey;
            formsReceiverProcessVO.Document = formProcessorVO.eXml;
            formsReceiverProcessVO.JobID = formProcessorVO.TorrelioJob.id;
            formsReceiverProcessVO.ProcessorType = ProcessorEnum.FormsReceive;
            formsReceiverProcessVO.Status = NewProcessStatus.NotProcessed;
            formsReceiverProcessVO.RegistryProcessID = formProcessorVO.RegistryProcessID;
            formsReceiverProcessVO.ProcessDataID = formProcessorVO.ProcessDataID;
            formsReceiverProcessVO.LogDocId = formProcessorVO.LogDocID;

            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, new object[] { formsReceiverProcessVO }));

            PrintJobVO printJob = new PrintJobVO();
            printJob.DocumentKey = formProcessorVO.DocumentKey;

            // Form jobs leave FileIntegration and Integration at their defaults; only the NFe, CTe
            // and MDFe types set them.
            if (formProcessorVO.TorrelioJob is TorrelioNfeJobVO) printJob.FileIntegration = ((TorrelioNfeJobVO)formProcessorVO.TorrelioJob).FileIntegration;
            else if (formProcessorVO.TorrelioJob is TorrelioCteJobVO) printJob.FileIntegration = ((TorrelioCteJobVO)formProcessorVO.TorrelioJob).FileIntegration;
            else if (formProcessorVO.TorrelioJob is TorrelioMDFeJobVO) printJob.FileIntegration = ((TorrelioMDFeJobVO)formProcessorVO.TorrelioJob).FileIntegration;

            printJob.Kind = GetPrintStatusKind();
            printJob.LogDocID = formProcessorVO.LogDocID;
            printJob.StartDate = DateTime.Now;
            printJob.ConnectionID = formsReceiverProcessVO.ConnectionID;
            printJob.DestAddress = ((FormConnectionVO)formProcessorVO.OutputConnection).destAddress;
            if (formProcessorVO.TorrelioJob is TorrelioCteJobVO || formProcessorVO.TorrelioJob is TorrelioNfeJobVO || formProcessorVO.TorrelioJob is TorrelioMDFeJobVO)
                printJob.Integration = ((TORRELIOEletronicJobVO)formProcessorVO.TorrelioJob).Integration;

            formsReceiveProcessDic[printJob] = formsReceiverProcessVO;
        }

        /// <summary>
        /// Returns a log status as an int; for an enum, GetHashCode gives its underlying value.
        /// tpEmis starts as "1" and is then mapped: "4" gives EPEC, or DPEC for an NFe job without
        /// EPEC; "5" gives FSDA; "2" gives MDFe contingency, offline for CTe, or FS otherwise; "6",
        /// "7" or "8" gives SVC; any other value gives Printed.
        /// </summary>
        private int GetPrintStatusKind()
        {
            int kind = LogDocumentStatusEnum.Printed.GetHashCode();

            string tpEmis = "1";

            bool fromMDFe = _processorVO.DocumentKey.StartsWith("MDFe");
            // Only a CTe connection has this version (read for MDFe keys below); the NFe job's connection is no CTe one.
            string schemaVersion = (_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection as CteConnectionVO)?.CabSynchronous;

            // For NFe or CTe keys, and for MDFe keys unless schemaVersion is "1.03", TpEmis is
            // used as given. For example, an MDFe key on a non-CTe connection has a null
            // schemaVersion, so TpEmis "2" gives PrintedInMDFeContingency. In the remaining cases
            // tpEmis becomes "2" only when the log document has the CTeFS status.
            if ((_processorVO.DocumentKey.StartsWith("NFe") ||
                _processorVO.DocumentKey.StartsWith("CTe")) ||
                (fromMDFe && schemaVersion != "1.03"))
            {
                tpEmis = _processorVO.TpEmis;
            }
            else
            {
                if (_processorVO.LogDocumentService.HasStatus(_processorVO.LogDocID, LogDocumentStatusEnum.CTeFS)) tpEmis = "2";
            }

            if (tpEmis == "4")
            {
                if (_processorVO.TorrelioJob is TorrelioNfeJobVO)
                {
                    kind = ((TorrelioNfeJobVO)_processorVO.TorrelioJob).UseEPEC ? LogDocumentStatusEnum.PrintedInEPEC.GetHashCode() : LogDocumentStatusEnum.PrintedInDPEC.GetHashCode();
                }
                else if (_processorVO.TorrelioJob is TorrelioCteJobVO)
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
                if (fromMDFe) kind = LogDocumentStatusEnum.PrintedInMDFeContingency.GetHashCode();
                else if (_processorVO.DocumentKey.StartsWith("CTe") || _processorVO.TorrelioJob is TorrelioCteJobVO) kind = LogDocumentStatusEnum.PrintedInOffline.GetHashCode();
                else kind = LogDocumentStatusEnum.PrintedInFS.GetHashCode();
            }
            else if (tpEmis.IsEqualsAny(new string[] { "6", "7", "8" }))
            {
                kind = LogDocumentStatusEnum.PrintedInSVC.GetHashCode();
            }

            return kind;
        }

        /// <summary>
        /// Reads each Formulary element under Groups. An element is kept when it contains an exact,
        /// case-sensitive '&lt;Form name="X"&gt;', where X is a formulary's file name without
        /// extension and that formulary either has no ColdConnection or one matching this link.
        /// </summary>
        private List<string> GetXmlDataForCold(string xmlData, TORRELIOLinkComponentVO TorrelioChild)
        {
            List<string> formCold = new List<string>();
            XmlManipulation xmlManip = new XmlManipulation();

            xmlManip.ExecuteXMLReader(xmlData, "Groups", "Formulary", true);
            while (xmlManip.Read())
            {
                foreach (FormularyVO form in _processorVO.TorrelioJob.Formulary)
                {
                    if (form.ColdConnection == null)
                    {
                        // There is no break on this branch, so one fragment is added once for
                        // every matching formulary without a ColdConnection. The InsertInCold
                        // check is left to the caller.
                        if (xmlManip.XMLResult.IndexOf("<Form name=\"" + Path.GetFileNameWithoutExtension(form.Path) + "\">") > -1)
                            formCold.Add(xmlManip.XMLResult);//Form default
                    }
                    else if (form.ColdConnection.id == TorrelioChild.OutputConnection.id &&
                        xmlManip.XMLResult.IndexOf("<Form name=\"" + Path.GetFileNameWithoutExtension(form.Path) + "\">") > -1)
                    {
                        formCold.Add(xmlManip.XMLResult);
                        break;
                    }
                }
            }
            return formCold;
        }

        /// <summary>
        /// Verificar se terá que enviar para o repositório os pdfs dos formularios.
        /// </summary>
        /// <param name="processor">processor</param>
        /// <returns> </returns>
        private bool SendToRepository(FormsProcessorVO processor)
        {
            // Stays false for job types other than CTe, MDFe, NFe and Form.
            bool sendedToRepository = false;
            string rawData = string.Empty;

            if (processor.TorrelioJob is TorrelioCteJobVO)
            {
                // For CTe and MDFe jobs, the job's own raw data is checked, using the contingency
                // variant when IsContingency is set; the marker is matched in any letter case.
                rawData = processor.IsContingency ? ((TorrelioCteJobVO)(processor.TorrelioJob)).RawDataContingency : ((TorrelioCteJobVO)(processor.TorrelioJob)).RawData;

                sendedToRepository = rawData.ToLower().IndexOf("#pcl5:pdfrepository") != -1;
            }
            else if (processor.TorrelioJob is TorrelioMDFeJobVO)
            {
                rawData = processor.IsContingency ? ((TorrelioMDFeJobVO)(processor.TorrelioJob)).RawDataContingency : ((TorrelioMDFeJobVO)(processor.TorrelioJob)).RawData;

                sendedToRepository = rawData.ToLower().IndexOf("#pcl5:pdfrepository") != -1;
            }
            else if (processor.TorrelioJob is TorrelioNfeJobVO || processor.TorrelioJob is TorrelioFormJobVO)
            {
                // For NFe and Form jobs the answer is true only when every formulary carries the
                // marker.
                sendedToRepository = SendToRepository(processor.TorrelioJob.Formulary, processor.IsContingency);
            }

            return sendedToRepository;
        }

        /// <summary>
        /// Starts true and turns false at the first formulary whose raw data lacks the marker, so
        /// an empty list returns true. Every formulary is cast to FormularyDefault.
        /// </summary>
        private bool SendToRepository(List<FormularyVO> lstFormulary, bool isContingency)
        {
            bool sendedToRepository = true;
            string rawData = string.Empty;

            foreach (FormularyVO form in lstFormulary)
            {
                rawData = isContingency ? ((FormularyDefault)(form)).RawDataContingency : ((FormularyDefault)(form)).RawData;

                if (rawData.ToLower().IndexOf("#pcl5:pdfrepository") == -1)
                {
                    sendedToRepository = false;
                    break;
                }
            }

            return sendedToRepository;
        }

        /// <summary>
        /// Acts only on FormsException, which is what Process throws for any failure other than a
        /// database one; other exception types are ignored. A failed status update is only logged.
        /// </summary>
        public void Recovery(Exception ex)
        {
            if (ex is FormsException)
            {
                FormsProcessorVO processor = (FormsProcessorVO)_processorVO;

                try
                {
                    processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception e)
                {
                    ILog log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);
                    string message = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", processor.ProcessID, processor.InputFileName);
                    log.Error(message, e);
                }
            }
        }

        /// <summary>
        /// Fixed name identifying this processor type.
        /// </summary>
        string IProcessor.Name
        {
            get { return "FormsSend"; }
        }
    }
}
