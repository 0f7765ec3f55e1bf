/*
 * Sends the outgoing document's XML to the Auditor NF-e web service and records the reply as the
 * process's return XML. On success it marks the process Processed, may release a send process held
 * for the audit, and creates the audit-return integration process. On any exception it instead
 * stores a generated error XML, marks the process Error and creates the rejection integration
 * process.
 */
using System;
using System.Xml.Linq;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.eForms.Services.AuditorNFe;
using JalvaTec.eForms.Services.Business.AuditorNFe;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Audit of an outgoing NF-e, queued by NFeSendProcessor to the AuditingQueue when the job uses the Auditor NF-e;
    /// the output counterpart of EntrySendAuditorNFeProcessor. When the job blocks documents with inconsistencies, the
    /// send process waits in WaitingAuditorNFe and is released here once the auditor reports none.
    /// </summary>
    public class SendAuditorNFeProcessor : AbstractSendAuditorNFeProcessor
    {
        public SendAuditorNFeProcessor(ProcessorVO processorVO) : base(processorVO) { }

        public override string Name
        {
            get { return "SendAuditorNFe"; }
        }

        /// <summary>
        /// Log status reported for this output audit when the auditor finds fiscal inconsistencies.
        /// </summary>
        protected override LogDocumentStatusEnum InconsistencyStatus => LogDocumentStatusEnum.AuditorNFeFiscalInconsistency;

        public override void Process()
        {
            // Starts empty so the catch block can still log it when the call fails before any
            // reply arrives.
            string returnedFromAuditor = "";

            try
            {
                _log.DebugFormat("Enviando documento {0} para o Auditor NF-e", ProcessorData.DocumentKey);

                returnedFromAuditor = this.SendToAuditor(ProcessorData.eXml);

                XDocument rawReturnedFromAuditor = XDocument.Parse(returnedFromAuditor);

                // When the reply's status is anything other than "0", the document key is written
                // as the chNFe attribute of the retorno element, so that reply carries the key.
                if (!rawReturnedFromAuditor.FindElement("status").ValueOrDefault().Equals("0"))
                    rawReturnedFromAuditor.FindElement("retorno").SetAttributeValue("chNFe", ProcessorData.DocumentKey);

                ProcessorData.eAutXml = rawReturnedFromAuditor.ToString();

                // The status and the return XML are saved before the release check, so an
                // exception later on still flips this process to Error.
                ProcessorData.ProcessService.SetProcessStatus(ProcessorData.ProcessID, NewProcessStatus.Processed);
                ProcessorData.ProcessService.SetProcessDataRetXml(ProcessorData.TorrelioJob.id, ProcessorData.ProcessDataID, ProcessorData.eAutXml);

                bool hasInconsistency = this.HasInconsistency(rawReturnedFromAuditor);

                // A send process held back for the audit goes on only when the auditor found nothing.
                var nfeJob = ProcessorData.TorrelioJob as TorrelioNfeJobVO;
                // The cast yields null for jobs that are not NF-e jobs, and then no release
                // happens.
                if (nfeJob != null && nfeJob.AuditorNFeBlockDocumentWithInconsistencies && !hasInconsistency)
                {
                    // Only a send process of this log document and job that is waiting on the
                    // auditor is returned; a null result means nothing is held.
                    var sendProcess = ProcessorData.ProcessService.GetSendProcessWaitingAuditorNFe(ProcessorData.LogDocID, nfeJob.id);
                    if (sendProcess != null)
                    {
                        _log.DebugFormat("Liberando o processo de envio {0} do documento {1} após o Auditor NF-e", sendProcess.ProcessID, ProcessorData.DocumentKey);
                        // Putting the held process back to NotProcessed lets it run again.
                        ProcessorData.ProcessService.SetProcessStatus(sendProcess.ProcessID, NewProcessStatus.NotProcessed);
                    }
                }

                _log.DebugFormat("Criando processo de integração de retorno do Auditor NF-e para o documento {0}", ProcessorData.DocumentKey);
                CreateIntegrationProcess(ProcessorEnum.IntegrationAuditorNFeReturn);
            }
            catch (Exception exception)
            {
                _log.ErrorFormat(
                    "Erro tentando estabelecer comunicação com o webservice do Validador NF-e. Detalhes: {0}.\n " +
                    "Retorno do Auditor: {1}", HelperXml.FormatExceptionMsg(exception), returnedFromAuditor);

                // Builds a fixed error XML for the ERP with code "999" and a communication-failure
                // message, in place of the auditor's reply.
                ProcessorData.eAutXml = HelperXml.GetAuditorNFeXmlERP(ProcessorData.DocumentKey, "999", "Falha de comunicação com Validador NF-e");
                ProcessorData.ProcessService.SetProcessStatus(ProcessorData.ProcessID, NewProcessStatus.Error);
                ProcessorData.ProcessService.SetProcessDataRetXml(ProcessorData.TorrelioJob.id, ProcessorData.ProcessDataID, ProcessorData.eAutXml);

                CreateIntegrationProcess(ProcessorEnum.IntegrationAuditorNFeRejection);
            }
        }

        protected override string SendToAuditor(string xml)
        {
            var currentJob = ProcessorData.TorrelioJob as TorrelioNfeJobVO;

            // The Timeout is in milliseconds, so the call waits at most 60 seconds for the
            // service.
            BasicHttpBinding_IService1 auditorNFeWS = new BasicHttpBinding_IService1()
            {
                Url = currentJob.WSAuditorReceipt,
                Timeout = 60000
            };

            // Passes the XML with an empty second argument, followed by the job's auditor user and
            // password.
            return auditorNFeWS.ValidarNFE(xml, "", currentJob.AuditorUser, currentJob.AuditorPassword);
        }
    }
}
