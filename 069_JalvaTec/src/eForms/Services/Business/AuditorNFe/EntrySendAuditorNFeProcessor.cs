/*
 * Sends an incoming NF-e's XML to the auditor web service, stores the reply as the return XML,
 * marks the process Processed and queues a return integration. Any exception on that path instead
 * stores a generated failure XML, marks the process Error and queues a rejection integration.
 * SendToAuditor builds the SOAP client from the entry job's configuration.
 */
using System;

using System.Xml.Linq;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.AuditorNFe;

namespace JalvaTec.eForms.Services.Business.AuditorNFe
{
    public class EntrySendAuditorNFeProcessor : AbstractSendAuditorNFeProcessor
    {
        public override string Name
        {
            get { return "EntrySendAuditorNFe"; }
        }

        protected override LogDocumentStatusEnum InconsistencyStatus => LogDocumentStatusEnum.EntryAuditorNFeFiscalInconsistency;

        public override void Process()
        {
            string returnedFromAuditor = "";

            try
            {
                _log.DebugFormat("Enviando documento {0} para o Auditor NF-e", ProcessorData.DocumentKey);

                returnedFromAuditor = this.SendToAuditor(ProcessorData.eXml);

                XDocument rawReturnedFromAuditor = XDocument.Parse(returnedFromAuditor);

                // When the reply's status is anything other than "0", the document key is stamped
                // as chNFe on the retorno element of the stored XML.
                if (!rawReturnedFromAuditor.FindElement("status").ValueOrDefault().Equals("0"))
                    rawReturnedFromAuditor.FindElement("retorno").SetAttributeValue("chNFe", ProcessorData.DocumentKey);

                ProcessorData.eAutXml = rawReturnedFromAuditor.ToString();

                ProcessorData.ProcessService.SetProcessStatus(ProcessorData.ProcessID, JalvaTec.Services.Business.Process.NewProcessStatus.Processed);
                ProcessorData.ProcessService.SetProcessDataRetXml(ProcessorData.TorrelioJob.id, ProcessorData.ProcessDataID, ProcessorData.eAutXml);

                // Called for the log status and message it records; the return integration is
                // queued whether or not issues are found.
                this.HasInconsistency(rawReturnedFromAuditor);

                _log.DebugFormat("Criando processo de integração de retorno do Auditor NF-e para o documento {0}", ProcessorData.DocumentKey);
                CreateIntegrationProcess(ProcessorEnum.IntegrationAuditorNFeReturn);
            }
            catch (Exception exception)
            {
                // Any exception in the try block lands here, including a parse failure of the
                // reply, in which case returnedFromAuditor still holds the raw text for the log.
                // If the failure comes after the Processed status was set, that status is
                // overwritten with Error.
                _log.ErrorFormat(
                    "Erro tentando estabelecer comunicação com o webservice do Validador NF-e. Detalhes: {0}.\n " +
                    "Retorno do Auditor: {1}", HelperXml.FormatExceptionMsg(exception), returnedFromAuditor);

                _log.DebugFormat(
                    "Criando processo de integração de rejeição para o Processo {0}, pois não foi possível obter retorno do Validador NF-e.",
                    ProcessorData.ProcessID
                );

                // The generated return uses code "999" and a communication-failure text for this
                // document key.
                ProcessorData.eAutXml = HelperXml.GetAuditorNFeXmlERP(ProcessorData.DocumentKey, "999", "Falha de comunicação com Validador NF-e");
                ProcessorData.ProcessService.SetProcessStatus(ProcessorData.ProcessID, JalvaTec.Services.Business.Process.NewProcessStatus.Error);
                ProcessorData.ProcessService.SetProcessDataRetXml(ProcessorData.TorrelioJob.id, ProcessorData.ProcessDataID, ProcessorData.eAutXml);

                CreateIntegrationProcess(ProcessorEnum.IntegrationAuditorNFeRejection);
            }
        }

        public EntrySendAuditorNFeProcessor(ProcessorVO processorVO) : base(processorVO) { }
        protected override string SendToAuditor(string xml)
        {
            // Expects a TorrelioEntryNFeJobVO; the auditor URL and credentials come from its
            // XMLConfig.
            var currentJob = ProcessorData.TorrelioJob as TorrelioEntryNFeJobVO;

            // Timeout is in milliseconds, so the call waits up to 60 seconds; a timeout surfaces
            // as an exception handled in Process.
            BasicHttpBinding_IService1 auditorNFeWS = new BasicHttpBinding_IService1()
            {
                Url = currentJob.XMLConfig.WSAuditorReceipt,
                Timeout = 60000
            };

            return auditorNFeWS.ValidarNFE(xml, "", currentJob.XMLConfig.AuditorUser, currentJob.XMLConfig.AuditorPassword);
        }
    }
}
