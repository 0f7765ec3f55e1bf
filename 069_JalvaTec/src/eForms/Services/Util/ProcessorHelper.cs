/*
 * Turns a stored pending process record into a runtime processor and routes it to the queue that
 * matches its processor type. Cancellation XML is rebuilt along the way for cold-send
 * cancellations bound to NFe or CTe connections. RegConfig.Instance.ShortMemory gates all XML
 * work: when it is set, the XML is neither normalized nor parsed for the document number. The file
 * also registers an ADe entry process for CTe entry jobs, picks the NFe output connection by
 * emission type, and maps an entry job to its document type.
 */
using System;
using System.Linq;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using log4net;
using JalvaTec.Util.Log;
using Oblato.Parser;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.Services.Manager;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Util
{
    public class ProcessorHelper
    {
        /// <summary>
        /// Cria o processador do processo pendente informado, conforme o seu tipo, e o encaminha
        /// para a fila correspondente.
        /// </summary>
        public static void CreatePendingProcessors(NewProcessVO processvo, TorrelioJobVO job, QueueManager queueManager)
        {
            ILog log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            XmlManipulation xmlManipulation = new XmlManipulation();
            ProcessorVO provo = new ProcessorVO();
            // Only non-empty values are copied, so a null or empty field on the record leaves the
            // new ProcessorVO's default in place.
            if (!string.IsNullOrEmpty(processvo.AutXml))
                provo.eAutXml = processvo.AutXml;
            if (!string.IsNullOrEmpty(processvo.Document))
                provo.eXml = processvo.Document;

            if (!string.IsNullOrEmpty(processvo.ExtraDoc))
                provo.ExtraDoc = processvo.ExtraDoc;

            ProcessorVO processorVO;

            // In short-memory mode all XML preparation is skipped, character replacement included,
            // and the XML reaches the processor as stored.
            if (!RegConfig.Instance.ShortMemory)
            {
                // Only cold-send cancellations bound to an NFe or CTe output connection get their
                // XML rebuilt; every other case just has its characters replaced.
                if (processvo.ProcessorType == ProcessorEnum.ColdSendCanc
                    && (job.TORRELIOLinkComponent.OutputConnection is NfeConnectionVO ||
                    job.TORRELIOLinkComponent.OutputConnection is CteConnectionVO))
                {
                    try
                    {
                        string xmlCancRetorno = "";
                        if (job.TORRELIOLinkComponent.OutputConnection is NfeConnectionVO)
                        {
                            var outputConnection = (NfeConnectionVO)job.TORRELIOLinkComponent.OutputConnection;
                            string xmlCanc = provo.eXml;

                            // When the stored XML has the nfeCancInut form, a new cancel XML is
                            // built from its xMotivoCanc justification and the nProt protocol of
                            // the authorization XML, then signed with the job's certificate;
                            // otherwise the stored XML is used as it is.
                            if (xmlCanc.Contains("nfeCancInut"))
                            {
                                string xmlJust = xmlManipulation.TagSeek(xmlCanc, "xMotivoCanc");
                                string xmlProt = xmlManipulation.TagSeek(provo.eAutXml, "nProt");
                                xmlCanc = HelperXml.CreateXmlCancelNFe(outputConnection, processvo.DocumentKey, xmlProt, xmlJust);

                                xmlCanc = HelperXml.SignXML(xmlCanc, job.CertName, false, HelperXml.SignXmlCancNFe);
                            }

                            // The cancel XML, rebuilt or not, is handed to B2BHelper together with
                            // the complete cancellation XML derived from the authorization and the
                            // connection's CabCanceling.
                            xmlCancRetorno = B2BHelper.GetXmlCancB2B(xmlCanc, HelperXml.GetCompleteXmlCancNFe(provo.eAutXml, processvo.DocumentKey, outputConnection.CabCanceling, true, true), outputConnection.CabCanceling);
                        }
                        else
                        {
                            var outputConnection = (CteConnectionVO)job.TORRELIOLinkComponent.OutputConnection;
                            string xmlCanc = provo.eXml;

                            // Same steps as the NFe branch, keyed on cteCancInut and signed with
                            // the CTe cancel option; GetCompleteXmlCancCTe takes one flag fewer
                            // than the NFe variant.
                            if (xmlCanc.Contains("cteCancInut"))
                            {
                                string xmlJust = xmlManipulation.TagSeek(xmlCanc, "xMotivoCanc");
                                string xmlProt = xmlManipulation.TagSeek(provo.eAutXml, "nProt");
                                xmlCanc = HelperXml.CreateXmlCancelCTe(outputConnection, processvo.DocumentKey, xmlProt, xmlJust);
                                xmlCanc = HelperXml.SignXML(xmlCanc, job.CertName, false, HelperXml.SignXmlCancCTe);
                            }

                            xmlCancRetorno = B2BHelper.GetXmlCancB2B(xmlCanc, HelperXml.GetCompleteXmlCancCTe(provo.eAutXml, processvo.DocumentKey, outputConnection.CabCanceling, true), outputConnection.CabCanceling);
                        }
                        // Character replacement runs only after the B2B XML is composed, so it
                        // covers the final text.
                        provo.eXml = HelperXml.ReplaceCharactersInXML(xmlCancRetorno);
                    }
                    catch (OperationCanceledException)
                    {
                        // A signing timeout surfaces as OperationCanceledException: an ERP
                        // integration process of type IntegrationCancelRule34 with status
                        // NotProcessed is created instead, and nothing is enqueued. Other
                        // exceptions propagate.
                        log.DebugFormat("A assinatura do documento ultrapassou o tempo limite. Processo {0}", processvo.ProcessID);
                        ERPManager.CreateIntegrationProcess(job, processvo, ProcessorEnum.IntegrationCancelRule34, NewProcessStatus.NotProcessed);
                        return;
                    }
                }
                else
                {
                    provo.eXml = HelperXml.ReplaceCharactersInXML(provo.eXml);
                }
            }

            // These fields are copied whatever the ShortMemory setting is.
            provo.OutputConnection = job.TORRELIOLinkComponent.OutputConnection;
            provo.ProcessID = processvo.ProcessID;
            provo.ProcessDataID = processvo.ProcessDataID;
            provo.DocumentKey = processvo.DocumentKey;
            provo.DocSearchProtocol = processvo.DocSearchProtocol;

            if (!RegConfig.Instance.ShortMemory)
            {
                // Identifiers of 47 or 48 characters are cut to the 9 characters that start at
                // index 28 or 29; for example, a 48-character value keeps characters 29 through
                // 37.
                provo.DocumentNumber = HelperXml.GetIdentifyRegister(provo.eXml, true).Value;
                // AsCTeOsLayout - numero de escrituracao
                if (provo.DocumentNumber.Length == 47)
                    provo.DocumentNumber = provo.DocumentNumber.Substring(28, 9);
                // AsNFeMultiModelo -numero de escrituracao
                if (provo.DocumentNumber.Length == 48)
                    provo.DocumentNumber = provo.DocumentNumber.Substring(29, 9);
            }

            provo.TorrelioJob = job;
            provo.InputFileName = processvo.InputFileName;
            provo.LogDocID = processvo.LogDocId;
            provo.RegistryProcessID = processvo.RegistryProcessID;
            provo.QueueManager = queueManager;
            // Every type except ColdSend is marked as reprocessing.
            if (processvo.ProcessorType != ProcessorEnum.ColdSend)
            {
                provo.ReProcess = true;
            }
            provo.PrinterId = processvo.PrinterID;

            // Somente alguns processos obtem conexao de sada da coluna de banco. Para os outros, a conexao de sada deve 
            // ser obtida atravs do algoritmo
            if (processvo.ProcessorType == ProcessorEnum.PrintHomolog ||
                processvo.ProcessorType == ProcessorEnum.ColdSend ||
                processvo.ProcessorType == ProcessorEnum.ColdSendForbidden ||
                processvo.ProcessorType == ProcessorEnum.ColdSendCanc
            )
            {
                processorVO = ProcessManager.GetSpecificProcessor(processvo.ProcessorType, provo, processvo.ConnectionID);
            }
            else
            {
                processorVO = ProcessManager.GetSpecificProcessor(processvo.ProcessorType, provo);
            }

            // Only these three send types carry the record's StartDate into the send queue start
            // date.
            if (processvo.ProcessorType == ProcessorEnum.NFeSend || processvo.ProcessorType == ProcessorEnum.CTeSend || processvo.ProcessorType == ProcessorEnum.MDFeSend)
            {
                processorVO.StartDateInSendQueue = processvo.StartDate;
            }
            // When no output connection was resolved, no processor is created or enqueued and only
            // a debug line is logged.
            if (processorVO.OutputConnection != null)
            {
                IProcessor processor = ProcessorFactory.Instance.CreateProcessor(processvo.ProcessorType, processorVO);
                // FormsSend goes to the shared FormsLotManager rather than to the per-job
                // queueManager; the cold, cancel or nullify, and adjust groups each have their own
                // queue on queueManager.
                if (processvo.ProcessorType == ProcessorEnum.FormsSend)
                {
                    FormsLotManager.Instance.EnqueueProcessor(processor);
                }
                else if (processvo.ProcessorType == ProcessorEnum.ColdSend ||
                         processvo.ProcessorType == ProcessorEnum.ColdSendCanc ||
                         processvo.ProcessorType == ProcessorEnum.ColdUpdateVoided ||
                         processvo.ProcessorType == ProcessorEnum.ColdUpdateReplaced ||
                         processvo.ProcessorType == ProcessorEnum.ColdUpdateRelated ||
                         processvo.ProcessorType == ProcessorEnum.ColdSendForbidden)
                {
                    queueManager.ColdQueue.Enqueue(processor);
                }
                else if (processvo.ProcessorType == ProcessorEnum.NFeCancel ||
                         processvo.ProcessorType == ProcessorEnum.CTeCancel ||
                         processvo.ProcessorType == ProcessorEnum.NFeNullify ||
                         processvo.ProcessorType == ProcessorEnum.CTeNullify ||
                         processvo.ProcessorType == ProcessorEnum.NFeCancelOrInut ||
                         processvo.ProcessorType == ProcessorEnum.CTeCancelOrInut)
                {
                    queueManager.CanInuQueue.Enqueue(processor);
                }
                else if (processvo.ProcessorType == ProcessorEnum.NFeAdjust || processvo.ProcessorType == ProcessorEnum.MDFeAdjust)
                {
                    queueManager.AdjustQueue.Enqueue(processor);
                }
                else
                {
                    // Remaining types reach the main queue only when the record is NotProcessed;
                    // any other status drops the processor without a log entry.
                    if (processvo.Status == NewProcessStatus.NotProcessed)
                        queueManager.Enqueue(processor);
                }
            }
            else
            {
                log.DebugFormat("Processo ID {0} tipo {1} do documento {2} não será recuperado pois não foi possível localizar a conexão de saída vinculada", processvo.ProcessID, processvo.ProcessorType, processvo.DocumentKey);
            }
        }

        /// <summary>
        /// Adds at most one pending EntrySendADe process per log document: nothing happens when the
        /// job's XML config has UseADe off or when the service already reports a pending ADe
        /// process for logdocid.
        /// </summary>
        public static void ADeAuditorProces(TorrelioEntryCTeJobVO job, IProcessService processService, long logdocid, long processDataId)
        {
            if (job.XMLConfig.UseADe)
            {
                if (!processService.HasPendingADeProcess(logdocid))
                {
                    NewProcessVO newProcProcessor = new NewProcessVO();
                    newProcProcessor.ProcessDataID = processDataId;
                    newProcProcessor.JobID = job.id;
                    newProcProcessor.LogDocId = logdocid;
                    newProcProcessor.ProcessorType = ProcessorEnum.EntrySendADe;
                    newProcProcessor.Status = NewProcessStatus.NotProcessed;
                    processService.AddProcess(newProcProcessor);
                }
            }
        }

        /// <summary>
        /// Obtém o conector NF-e vinculado ao processador.
        /// </summary>
        /// <param name="processor">Processador.</param>
        /// <returns>Vínculo de conexão.</returns>
        public static NfeConnectionVO GetNFeConnection(NFeProcessorVO processor)
        {
            // Types "6" and "7" use the SVC connection looked up by the numeric type and the job's
            // SVCConnection, which needs the job to be a TorrelioNfeJobVO for the cast; any other
            // type casts the link component's output connection to NfeConnectionVO.
            string tpEmis = processor.TpEmis;
            return tpEmis.IsIn("6", "7") ?
                OutputConnectionManager.Instance.GetNFeSVCConnection(Convert.ToInt32(tpEmis), ((TorrelioNfeJobVO)processor.TorrelioJob).SVCConnection) :
                (NfeConnectionVO)processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
        }

        /// <summary>
        /// Recupera o tipo de documento de entrada.
        /// </summary>
        /// <param name="entryJob">Job de entrada.</param>
        /// <returns>Tipo de documento.</returns>
        public static EntryDocTypeEnum GetEntryDocType(TorrelioEntryJobVO entryJob)
        {
            // Any job that is neither an NFe nor a CTe entry job, null included, maps to MDFe.
            return entryJob is TorrelioEntryNFeJobVO ? EntryDocTypeEnum.NFe
                : entryJob is TorrelioEntryCTeJobVO ? EntryDocTypeEnum.CTe
                : EntryDocTypeEnum.MDFe;
        }
    }
}
