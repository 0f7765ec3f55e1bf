/*
 * Sends a CTe event to the ERP integration, optionally rebuilding a cancellation event as a signed
 * procCancCTe document. Process first logs the EVENT_BEING_INTEGRATED status and, when reporting
 * is on, records a Cold update report entry. It then reads the conversion flag from the job's XML
 * config and passes the stored document through CstatCompability. When conversion applies, it
 * builds and signs the cancellation document from fields of the event XML. The result goes to
 * EntryDocumentsERPManager as Cancel or ProcEvent, and the process is marked Processed. Failures
 * other than cancellation log ERP_EVENT_WITH_ERROR and become EntryException, the only kind on
 * which Recovery acts.
 */
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe200;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.Services.Business.ColdUpdateReport;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Linq;
using System.Xml.Linq;

namespace JalvaTec.Services.Business.Processor.Impl
{
    /// <summary>
    /// Queue item for integrating one entry CTe event; Process sets the processor field that
    /// Recovery reads.
    /// </summary>
    public class EntryCTeEventIntegrationProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Typed view of _processorVO, set at the start of Process.
        /// </summary>
        private eForms.Services.Business.Processor.Core.EntryProcessorVO processor;

        /// <summary>
        /// Obtained from the connector service factory whenever an instance is constructed, whether
        /// or not reporting is enabled.
        /// </summary>
        protected IColdUpdateReportManagerService _coldUpdateManagerService = (IColdUpdateReportManagerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.MonitorColdUpdateReportService);

        public EntryCTeEventIntegrationProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
        }

        public void Process()
        {
            var logIntegration = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.IntegrationLog);
            try
            {
                processor = (EntryProcessorVO)_processorVO;

                // Logged before any work, so the log document shows the event as being integrated
                // even if a later step fails.
                MessagesManager.InsertLogStatus(processor.ProcessID, processor.LogDocID, ((int)Messages.EVENT_BEING_INTEGRATED), JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Integrated);

                if (GeneralSettings.Instance.ColdConfig.UpdateReport)
                {
                    bool preUpdateRequired = true;
                    // The report entry is created with pre-update required and the ErpIntegration
                    // kind.
                    _coldUpdateManagerService.InsertColdUpdate(
                        _coldUpdateManagerService.CreateColdUpdateManagerReport(_processorVO, string.Empty, preUpdateRequired, ColdUpdateReportKindEnum.ErpIntegration)
                    );
                }

                var IntegrateCancelEventAsProcCanc = false;
                // Any job that is not a CTeOS job is cast as a CTe job; a job of another type
                // throws here and ends up wrapped as EntryException.
                if (processor.TorrelioJob is TorrelioEntryCTeOSJobVO)
                    IntegrateCancelEventAsProcCanc = ((TorrelioEntryCTeOSJobVO)processor.TorrelioJob).XMLConfig.IntegrateCancelEventAsProcCanc;
                else
                    IntegrateCancelEventAsProcCanc = ((TorrelioEntryCTeJobVO)processor.TorrelioJob).XMLConfig.IntegrateCancelEventAsProcCanc;



                // The stored document of the process is the source XML for both the compatibility
                // pass and the conversion.
                Services.Business.Process.NewProcessVO myProcessVO = processor.ProcessService.GetProcess(processor.ProcessID);

                //--> Migra o evento do layout 3 para o 2.
                //substitui o cstat do xml (evento) conforme configuração do cliente

                processor.eXml = HelperXml.CstatCompability(processor.TorrelioJob, myProcessVO.Document);

                // Decides the ERP situation passed to Integrate below: true sends Cancel, false
                // sends ProcEvent.
                bool generateNfeEvent = false;
                // Processes of type EntryCTeIntegrationEvent are never converted. They go to the
                // ERP unchanged, as ProcEvent.
                if (IntegrateCancelEventAsProcCanc && myProcessVO.ProcessorType != ProcessorEnum.EntryCTeIntegrationEvent)
                {
                    // The lookups below use unprefixed element names and run on this
                    // namespace-stripped copy, which also replaces eXml.
                    processor.eXml = JalvaTec.Util.uUtil.RemoveNamespaceFromXml(processor.eXml);
                    XDocument oXml = XDocument.Parse(processor.eXml);

                    // Gera o xml de evento de cancelamento
                    var versaoEvento = oXml.FindElement("eventoCTe").Attributes("versao").FirstOrDefault().Value;

                    // The version of the eventoCTe element is copied to procCancCTe, to cancCTe
                    // and to retCancCTe.
                    CTeProcCancCTe200VO procCancCTe = new CTeProcCancCTe200VO();

                    // The key without its prefix fills the Id attribute as "ID" followed by the
                    // key, and both chCTe fields.
                    var chaveAcesso = JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(processor.DocumentKey);

                    procCancCTe.versao = versaoEvento;                                                          //versaoEvento
                    procCancCTe.cancCTe = new CTeCancCTe200VO();
                    procCancCTe.cancCTe.versao = procCancCTe.versao;
                    procCancCTe.cancCTe.infCanc = new CTeInfCanc200VO();
                    procCancCTe.cancCTe.infCanc.Id = "ID" + chaveAcesso;                                                                                                 //atributo id 
                    procCancCTe.cancCTe.infCanc.tpAmb = oXml.FindElement("tpAmb").Value;                                                          //tpAmb
                    procCancCTe.cancCTe.infCanc.xServ = "CANCELAR";
                    procCancCTe.cancCTe.infCanc.chCTe = chaveAcesso;                                                                          //chCTe
                    // This nProt is taken from the event request's detEvento. The one in the
                    // return block comes from retEventoCTe.
                    procCancCTe.cancCTe.infCanc.nProt = oXml.FindElement("eventoCTe").FindChild("infEvento").FindChild("detEvento").FindChild("nProt").Value;      //nProt
                    procCancCTe.cancCTe.infCanc.xJust = oXml.FindElement("xJust").Value;                                                          //xJust

                    procCancCTe.retCancCTe = new CTeRetCancCTe200VO();
                    procCancCTe.retCancCTe.versao = procCancCTe.versao;
                    procCancCTe.retCancCTe.infCanc = new CTeInfRetCanc200VO();
                    procCancCTe.retCancCTe.infCanc.tpAmb = oXml.FindElement("tpAmb").Value;                                                              //tpAmb
                    procCancCTe.retCancCTe.infCanc.verAplic = oXml.FindElement("verAplic").Value;                                                       //verAplic
                    procCancCTe.retCancCTe.infCanc.cStat = oXml.FindElement("cStat").Value;                                                             //cStat
                    procCancCTe.retCancCTe.infCanc.xMotivo = oXml.FindElement("xMotivo").Value;                                                         //xMotivo
                    // The return block's cUF is filled from the event's cOrgao element.
                    procCancCTe.retCancCTe.infCanc.cUF = oXml.FindElement("cOrgao").Value;                                                              //cOrgao
                    procCancCTe.retCancCTe.infCanc.chCTe = chaveAcesso;                                                                     //chCTe
                    // The registration time is parsed and rewritten to seconds without an offset;
                    // DateTime parsing turns a value that carries an offset into local time.
                    procCancCTe.retCancCTe.infCanc.dhRecbto = Convert.ToDateTime(oXml.FindElement("dhRegEvento").Value).ToString("yyyy-MM-ddTHH:mm:ss");  //dhRegEvento
                    procCancCTe.retCancCTe.infCanc.nProt = oXml.FindElement("retEventoCTe").FindChild("infEvento").FindChild("nProt").Value;            //nProt

                    //PATCH PARA RESOLVER PROBLEMA DO SERIALIZER QUE GERA UM ATRIBUTO ID EM LOCAIS INDEVIDOS.
                    string xmlEvento = CoreUtil.Serialize(procCancCTe, null).Replace(" Id=\"\"", "");

                    //ASSINANDO O XML 
                    int posicaoCancCte = xmlEvento.IndexOf("<cancCTe");
                    // Only the cancCTe element is signed, with the job's certificate name. The
                    // signed text then replaces the unsigned element in the serialized document,
                    // between the text before "<cancCTe" and the text after "</cancCTe>".
                    string cancCte = Convert.ToString(XDocument.Parse(xmlEvento).FindElement("cancCTe"));
                    string cancCteAssinado = HelperXml.SignXML(cancCte, processor.TorrelioJob.CertName, false, HelperXml.SignXmlCancCTe);

                    xmlEvento = xmlEvento.Substring(0, posicaoCancCte - 1) + cancCteAssinado + xmlEvento.Substring(xmlEvento.IndexOf("</cancCTe>") + ("</cancCTe>").Length);

                    // From here on, the signed cancellation document is what is integrated instead
                    // of the event.
                    processor.eXml = xmlEvento;

                    // A converted event is sent to the ERP as a cancellation (Cancel). Anything else goes as
                    // its procEvento (ProcEvent).
                    generateNfeEvent = true;
                }

                logIntegration.DebugFormat(
                    "Disparando integração de evento para o documento {0} processo {1}", processor.DocumentKey, processor.ProcessID);

                // The job is cast to TorrelioEntryJobVO for the ERP manager.
                EntryDocumentsERPManager.Integrate(
                    processor.eXml,
                    generateNfeEvent ? ERPSituationNote.Cancel : ERPSituationNote.ProcEvent,
                    (TorrelioEntryJobVO)processor.TorrelioJob);

                // Processed is set only after Integrate returns without throwing.
                processor.ProcessService.SetProcessStatus(processor.ProcessID, Services.Business.Process.NewProcessStatus.Processed);
            }
            catch (OperationCanceledException)
            {
                // A cancellation is only logged at debug level. The process status is left
                // unchanged and nothing is rethrown.
                logIntegration.DebugFormat(
                    "A assinatura do documento ultrapassou o tempo limite. Processo {0}", processor.ProcessID);
            }
            catch (Exception ex)
            {
                // The ERP_EVENT_WITH_ERROR status is written before wrapping, so the log document
                // records the failure even though the exception propagates.
                string exceptionMessage = "Erro disparando integração de evento";
                MessagesManager.InsertLogStatus(processor.ProcessID, processor.LogDocID, ((int)Messages.ERP_EVENT_WITH_ERROR), JalvaTec.Services.Business.LogDocument.LogDocumentStatusEnum.Integrated);
                throw new eForms.Services.Business.Processor.Core.EntryException(exceptionMessage, ex);
            }
        }

        /// <summary>
        /// Acts only on EntryException and sets the process to Error; a failure there is logged
        /// with the input file name.
        /// </summary>
        public void Recovery(Exception ex)
        {
            if (ex is eForms.Services.Business.Processor.Core.EntryException)
            {
                var entryProcessorVO = (eForms.Services.Business.Processor.Core.EntryProcessorVO)_processorVO;

                try
                {
                    processor.ProcessService.SetProcessStatus(processor.ProcessID, Services.Business.Process.NewProcessStatus.Error);
                }
                catch (Exception ex2)
                {
                    var logProcessor = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.IntegrationLog);
                    var msg = $"Erro no processo de recuperação do processo: {entryProcessorVO.ProcessID} - documento: {entryProcessorVO.InputFileName}";
                    logProcessor.Error(msg, ex2);
                }
            }
        }

        public string Name
        {
            get { return "EntryEventIntegration"; }
        }
    }

}
