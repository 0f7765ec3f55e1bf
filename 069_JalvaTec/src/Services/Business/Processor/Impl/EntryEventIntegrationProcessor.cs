/*
 * Integrates an incoming entry event document into the ERP for one process. Process loads the
 * process record, writes log status 100 as Integrated, optionally records a cold update report,
 * then branches on the runtime type of the job. NFe and CTe jobs may rebuild the event XML as a
 * signed cancellation envelope before integrating it. CTeOS jobs integrate the
 * compatibility-adjusted XML, and any other job is treated as an MDFe job and integrates the raw
 * document. On a general failure, status 999 is logged and an EntryException is thrown, which
 * Recovery handles by marking the process as Error using the processor field that Process assigns.
 */
using log4net;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eFormsMessages;
using JalvaTec.Services;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Business.ColdUpdateReport;

namespace JalvaTec.Services.Business.Processor.Impl
{
   public class EntryEventIntegrationProcessor : AbstractProcessor, IProcessor
   {

        /// <summary>
        /// Resolved from the service factory when the instance is created, and used only when the
        /// cold config's UpdateReport flag is on.
        /// </summary>
        protected IColdUpdateReportManagerService _coldUpdateManagerService = (IColdUpdateReportManagerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.MonitorColdUpdateReportService);
        /// <summary>
        /// Assigned at the start of Process and read again by Recovery, which uses it to set the
        /// Error status.
        /// </summary>
        private EntryProcessorVO processor;

        public EntryEventIntegrationProcessor(ProcessorVO processorVO)
              : base(processorVO)
        {

        }
        public void Process()
        {
            ILog integrationLog = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
            // Both the cast and the process lookup run before the try block, so failures here
            // propagate as they are rather than as EntryException.
            processor = (EntryProcessorVO)this._processorVO;
            NewProcessVO process = processor.ProcessService.GetProcess(processor.ProcessID);

            try
            {
                // Status 100 is written before any integration work; the general catch writes 999
                // for the same log document if anything below fails.
                MessagesManager.InsertLogStatus(process.ProcessID, process.LogDocId, 100, Business.LogDocument.LogDocumentStatusEnum.Integrated);

                if (GeneralSettings.Instance.ColdConfig.UpdateReport)
                {
                    bool hasUpdate = true;
                    _coldUpdateManagerService.InsertColdUpdate(_coldUpdateManagerService.CreateColdUpdateManagerReport(_processorVO, string.Empty, hasUpdate, ColdUpdateReportKindEnum.ErpIntegration, null));
                }

                // Stays false unless an NFe or CTe cancellation envelope is built; it selects
                // ProcEvent over Event when calling Integrate.
                bool hasCstat = false;

                if (processor.TorrelioJob is TorrelioEntryNFeJobVO)
                {

                    TorrelioEntryNFeJobVO torrelioEntryJob = (TorrelioEntryNFeJobVO)processor.TorrelioJob;

                    // Every later step in this branch, including the cancellation rebuild, reads
                    // the XML returned here rather than the stored document.
                    processor.eXml = HelperXml.CstatCompability(torrelioEntryJob, process.Document);

                    // O evento precisa ser customizada na conexão de saida
                    if (torrelioEntryJob.XMLConfig.IntegrateCancelEventAsProcCanc && !(process.ProcessorType == ProcessorEnum.EntryIntegrationEvent))
                    {
                        // Namespaces are stripped before parsing, so the FindElement lookups below
                        // use bare element names.
                        processor.eXml = uUtil.RemoveNamespaceFromXml(processor.eXml);
                        XDocument xDocument = XDocument.Parse(processor.eXml);
                        NFeProcCancNFe200VO procCancNFeVO = new NFeProcCancNFe200VO();
                        // The key without its prefix fills both chNFe fields and the Id, which
                        // becomes "ID" followed by the key.
                        string chNFe = processor.DocumentKey.RemoveDocumentKeyPrefix();
                        OutputConnectionVO connectionvo = JalvaTec.eForms.Services.Business.OutputConnection.OutputConnectionManager.Instance.GetOutputConnection(processor.ConnectionID);

                        // The version comes from CabCanceling when it is non-empty and otherwise
                        // from CabEvents. For example, if CabCanceling is empty and CabEvents is
                        // "2.00", both versao fields get "2.00".
                        procCancNFeVO.versao = String.IsNullOrEmpty((connectionvo as NfeConnectionVO).CabCanceling) ? (connectionvo as NfeConnectionVO).CabEvents : (connectionvo as NfeConnectionVO).CabCanceling;
                        procCancNFeVO.cancNFe = new NFeCancNFe200VO();
                        procCancNFeVO.cancNFe.versao = procCancNFeVO.versao;
                        procCancNFeVO.cancNFe.infCanc = new NFeInfCanc200VO();
                        procCancNFeVO.cancNFe.infCanc.Id = "ID" + chNFe;
                        procCancNFeVO.cancNFe.infCanc.tpAmb = xDocument.FindElement("tpAmb").Value;
                        procCancNFeVO.cancNFe.infCanc.xServ = "CANCELAR";
                        procCancNFeVO.cancNFe.infCanc.chNFe = chNFe;
                        // This protocol comes from the event's own detEvento, while the return
                        // part's nProt below comes from retEvento, so the two fields can differ.
                        procCancNFeVO.cancNFe.infCanc.nProt = xDocument.FindElement("evento").FindChild("infEvento").FindChild("detEvento").FindChild("nProt").Value;
                        procCancNFeVO.cancNFe.infCanc.xJust = xDocument.FindElement("xJust").Value;

                        procCancNFeVO.retCancNFe = new NFeRetCancNFe200VO();
                        procCancNFeVO.retCancNFe.versao = procCancNFeVO.versao;
                        procCancNFeVO.retCancNFe.infCanc = new NFeInfRetCanc200VO();
                        procCancNFeVO.retCancNFe.infCanc.tpAmb = xDocument.FindElement("tpAmb").Value;
                        procCancNFeVO.retCancNFe.infCanc.verAplic = xDocument.FindElement("verAplic").Value;
                        procCancNFeVO.retCancNFe.infCanc.cStat = xDocument.FindElement("cStat").Value;
                        procCancNFeVO.retCancNFe.infCanc.xMotivo = xDocument.FindElement("xMotivo").Value;
                        // The return part's cUF is filled from the event's cOrgao element.
                        procCancNFeVO.retCancNFe.infCanc.cUF = xDocument.FindElement("cOrgao").Value;
                        procCancNFeVO.retCancNFe.infCanc.chNFe = chNFe;
                        // The registration timestamp is parsed and rewritten without a time zone
                        // offset, because the format string has no offset part.
                        procCancNFeVO.retCancNFe.infCanc.dhRecbto = Convert.ToDateTime(xDocument.FindElement("dhRegEvento").Value).ToString("yyyy-MM-ddTHH:mm:ss");
                        procCancNFeVO.retCancNFe.infCanc.nProt = xDocument.FindElement("retEvento").FindChild("infEvento").FindChild("nProt").Value;

                        // Empty Id attributes produced by serialization are removed, so only the
                        // infCanc Id set above remains.
                        string xml = CoreUtil.Serialize(procCancNFeVO, null).Replace(" Id=\"\"", "");
                        // The start offset is taken from the unsigned text and is used below to
                        // splice the signed element back in.
                        int index = xml.IndexOf("<cancNFe");

                        string xmlToSign = Convert.ToString(XDocument.Parse(xml).FindElement("cancNFe"));
                        // The cancNFe element alone is signed with the job's certificate. An
                        // OperationCanceledException from this step is handled by the first catch,
                        // which treats it as a signing timeout.
                        string xmlSigned = HelperXml.SignXML(xmlToSign, torrelioEntryJob.CertName, false, new Func<string, string, bool, string>(HelperXml.SignXmlCancNFe));
                        // Rebuilds the envelope from the text before the unsigned cancNFe, the
                        // signed element, and everything after the closing </cancNFe> tag.
                        xml = xml.Substring(0, index - 1) + xmlSigned + xml.Substring(xml.IndexOf("</cancNFe>") + "</cancNFe>".Length);

                        processor.eXml = xml;
                        hasCstat = true;
                    }
                    integrationLog.DebugFormat("Disparando integração de evento para o documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);
                    // If the envelope was built it is sent as ProcEvent; otherwise the
                    // compatibility-adjusted event is sent as Event.
                    EntryDocumentsERPManager.Integrate(processor.eXml, hasCstat ? ERPSituationNote.ProcEvent : ERPSituationNote.Event, torrelioEntryJob);
                }
                else if (processor.TorrelioJob is TorrelioEntryCTeJobVO)
                {

                    TorrelioEntryCTeJobVO torrelioEntryJob = (TorrelioEntryCTeJobVO)processor.TorrelioJob;

                    // Mirrors the NFe branch, using CTe types, the CteConnectionVO headers and the
                    // eventoCTe and retEventoCTe element names.
                    processor.eXml = HelperXml.CstatCompability(torrelioEntryJob, process.Document);


                    // O evento precisa ser customizada na conexão de saida
                    if (torrelioEntryJob.XMLConfig.IntegrateCancelEventAsProcCanc && !(process.ProcessorType == ProcessorEnum.EntryIntegrationEvent))
                    {
                        processor.eXml = uUtil.RemoveNamespaceFromXml(processor.eXml);
                        XDocument xDocument = XDocument.Parse(processor.eXml);
                        CTeProcCancCTe200VO procCancCTeVO = new CTeProcCancCTe200VO();
                        string chCTe = processor.DocumentKey.RemoveDocumentKeyPrefix();
                        OutputConnectionVO connectionvo = JalvaTec.eForms.Services.Business.OutputConnection.OutputConnectionManager.Instance.GetOutputConnection(processor.ConnectionID);

                        // Uses the same version rule as the NFe branch: CabCanceling if it is
                        // non-empty, otherwise CabEvents.
                        procCancCTeVO.versao = String.IsNullOrEmpty((connectionvo as JalvaTec.Services.Business.OutputConnection.CteConnectionVO).CabCanceling) ? (connectionvo as JalvaTec.Services.Business.OutputConnection.CteConnectionVO).CabEvents : (connectionvo as JalvaTec.Services.Business.OutputConnection.CteConnectionVO).CabCanceling;
                        procCancCTeVO.cancCTe = new CTeCancCTe200VO();
                        procCancCTeVO.cancCTe.versao = procCancCTeVO.versao;
                        procCancCTeVO.cancCTe.infCanc = new CTeInfCanc200VO();
                        procCancCTeVO.cancCTe.infCanc.Id = "ID" + chCTe;
                        procCancCTeVO.cancCTe.infCanc.tpAmb = xDocument.FindElement("tpAmb").Value;
                        procCancCTeVO.cancCTe.infCanc.xServ = "CANCELAR";
                        procCancCTeVO.cancCTe.infCanc.chCTe = chCTe;
                        // Reads the protocol from the event's detEvento, while the return part's
                        // nProt below comes from retEventoCTe.
                        procCancCTeVO.cancCTe.infCanc.nProt = xDocument.FindElement("eventoCTe").FindChild("infEvento").FindChild("detEvento").FindChild("nProt").Value;
                        procCancCTeVO.cancCTe.infCanc.xJust = xDocument.FindElement("xJust").Value;

                        procCancCTeVO.retCancCTe = new CTeRetCancCTe200VO();
                        procCancCTeVO.retCancCTe.versao = procCancCTeVO.versao;
                        procCancCTeVO.retCancCTe.infCanc = new CTeInfRetCanc200VO();
                        procCancCTeVO.retCancCTe.infCanc.tpAmb = xDocument.FindElement("tpAmb").Value;
                        procCancCTeVO.retCancCTe.infCanc.verAplic = xDocument.FindElement("verAplic").Value;
                        procCancCTeVO.retCancCTe.infCanc.cStat = xDocument.FindElement("cStat").Value;
                        procCancCTeVO.retCancCTe.infCanc.xMotivo = xDocument.FindElement("xMotivo").Value;
                        procCancCTeVO.retCancCTe.infCanc.cUF = xDocument.FindElement("cOrgao").Value;
                        procCancCTeVO.retCancCTe.infCanc.chCTe = chCTe;
                        procCancCTeVO.retCancCTe.infCanc.dhRecbto = Convert.ToDateTime(xDocument.FindElement("dhRegEvento").Value).ToString("yyyy-MM-ddTHH:mm:ss");
                        procCancCTeVO.retCancCTe.infCanc.nProt = xDocument.FindElement("retEventoCTe").FindChild("infEvento").FindChild("nProt").Value;

                        string xml = CoreUtil.Serialize(procCancCTeVO, null).Replace(" Id=\"\"", "");
                        int index = xml.IndexOf("<cancCTe");

                        string xmlToSign = Convert.ToString(XDocument.Parse(xml).FindElement("cancCTe"));
                        // Signs only the cancCTe element, using the CTe-specific signing delegate
                        // and the job's certificate.
                        string xmlSigned = HelperXml.SignXML(xmlToSign, torrelioEntryJob.CertName, false, new Func<string, string, bool, string>(HelperXml.SignXmlCancCTe));
                        // Replaces the unsigned cancCTe element with the signed one, keeping the
                        // text on both sides.
                        xml = xml.Substring(0, index - 1) + xmlSigned + xml.Substring(xml.IndexOf("</cancCTe>") + "</cancCTe>".Length);

                        processor.eXml = xml;

                        hasCstat = true;
                    }
                    integrationLog.DebugFormat("Disparando integração de evento para o documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);
                    EntryDocumentsERPManager.Integrate(processor.eXml, hasCstat ? ERPSituationNote.ProcEvent : ERPSituationNote.Event, torrelioEntryJob);
                }
                else if (processor.TorrelioJob is TorrelioEntryCTeOSJobVO)
                {
                    TorrelioEntryCTeOSJobVO torrelioEntryJob = (TorrelioEntryCTeOSJobVO)processor.TorrelioJob;

                    // No cancellation envelope is built for CTeOS, so hasCstat is still false and
                    // the event is integrated as Event.
                    processor.eXml = HelperXml.CstatCompability(torrelioEntryJob, process.Document);
                    integrationLog.DebugFormat("Disparando integração de evento para o documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);
                    EntryDocumentsERPManager.Integrate(processor.eXml, hasCstat ? ERPSituationNote.ProcEvent : ERPSituationNote.Event, torrelioEntryJob);
                }
                else
                {
                    processor.eXml = process.Document;
                    // Any job that is not one of the three types above is cast to the MDFe job
                    // type. A job of another type throws here and ends in the general catch as an
                    // EntryException.
                    TorrelioEntryMDFeJobVO mdfJobVo = (TorrelioEntryMDFeJobVO)processor.TorrelioJob;
                    // Uses a different Integrate overload that takes the job's integration
                    // settings and id. It always sends ProcEvent and sends the stored document
                    // without the compatibility step.
                    EntryDocumentsERPManager.Integrate(processor.eXml, ERPSituationNote.ProcEvent, mdfJobVo.Integration, mdfJobVo.FileIntegration, mdfJobVo.id);
                }

                // The process is marked Processed and the success message is written only after
                // Integrate returns without throwing.
                processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Processed);
                MessagesManager.InsertLogMessage(processor.ProcessID, processor.LogDocID, Messages.ProcessingEnded, StatusMessages.Sucesso, MessageType.Informative, null);
            }
            catch (OperationCanceledException)
            {
                // The exception is not rethrown and no status is written, so a timed-out process
                // is left neither Processed nor Error by this method.
                integrationLog.DebugFormat("A assinatura do documento ultrapassou o tempo limite. Processo {0}", processor.ProcessID);
            }
            catch (Exception ex)
            {
                // Status 999 marks the failed integration for the same log document that received
                // 100 at the start.
                MessagesManager.InsertLogStatus(process.ProcessID, process.LogDocId, 999, Business.LogDocument.LogDocumentStatusEnum.Integrated);
                MessagesManager.InsertLogMessage(processor.ProcessID, processor.LogDocID, Messages.ProcessingEnded, StatusMessages.Erro, MessageType.Informative, null);
                string msg = "Erro disparando integração de evento";
                // Wrapping the error in EntryException is what makes Recovery set the process to
                // Error.
                throw new EntryException(msg, ex);
            }
        }

        /// <summary>
        /// Acts only on EntryException; any other exception type leaves the process status
        /// unchanged.
        /// </summary>
        public void Recovery(Exception ex)
        {
            if (ex is EntryException)
            {
                EntryProcessorVO vo = (EntryProcessorVO)this._processorVO;

                try
                {
                    // A failure to write the Error status is logged with the process ID and input
                    // file name and is not rethrown.
                    processor.ProcessService.SetProcessStatus(processor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception e)
                {
                    ILog log = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                    string msgLog = String.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", vo.ProcessID, vo.InputFileName);
                    log.Error(msgLog, e);
                }
            }
        }

        public string Name
        {
            // A fixed identifier for this processor, independent of the process being handled.
            get { return "EntryEventIntegration"; }
        }
    }
}
