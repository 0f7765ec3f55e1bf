/*
 * Base for processors that send an NF-e document to an auditor web service. Subclasses supply
 * Process, SendToAuditor, Name and InconsistencyStatus. They use HasInconsistency and
 * CreateIntegrationProcess to record results and queue the follow-up integration step.
 */
using System;
using System.Xml.Linq;
using log4net;

using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.Business.AuditorNFe
{
    public abstract class AbstractSendAuditorNFeProcessor : AbstractProcessor, IProcessor
    {
        protected log4net.ILog _log = JalvaTec.Util.Log.LogFactory.Instance.GetLogger(JalvaTec.Util.Log.LogFactory.AuditorNFe);

        protected AbstractSendAuditorNFeProcessor(ProcessorVO processorVO) : base(processorVO) { }

        public abstract void Process();

        /// <summary>
        /// Reads qtdeCriticas and qtdeSugestoes under validNFe. If either count is present and not
        /// "0", it records the subclass's InconsistencyStatus plus an error message and returns
        /// true. For example, critiques "3" with suggestions "0" gives true, while both "0" or
        /// blank gives false.
        /// </summary>
        protected bool HasInconsistency(XDocument xmlReturned)
        {
            var auditorNFeModelVO = xmlReturned.FindElement("validNFe");
            var auditorNFeModelCriticVO = auditorNFeModelVO.FindChild("qtdeCriticas").ValueOrDefault();
            var auditorNFeModelSugVO = auditorNFeModelVO.FindChild("qtdeSugestoes").ValueOrDefault();

            if ((!(string.IsNullOrWhiteSpace(auditorNFeModelCriticVO) || auditorNFeModelCriticVO.Equals("0"))) || (!string.IsNullOrWhiteSpace(auditorNFeModelSugVO) && !auditorNFeModelSugVO.Equals("0")))
            {
                MessagesManager.InsertLogStatus(ProcessorData.ProcessID, ProcessorData.LogDocID, (int)eFormsMessages.Messages.AuditorNFeValidationResultWithIssues, InconsistencyStatus, eFormsMessages.MessageFactoryType.Geral);
                MessagesManager.InsertLogMessage(ProcessorData.ProcessID, ProcessorData.LogDocID, eFormsMessages.Messages.AuditorNFeValidationResultWithIssues, eFormsMessages.StatusMessages.Erro);

                return true;
            }
            
            return false;
        }

        protected abstract string SendToAuditor(string xml);
        public abstract string Name { get; }
        protected abstract LogDocumentStatusEnum InconsistencyStatus { get; }
        /// <summary>
        /// Queues a new integration process of the given type for the same processor data, starting
        /// as NotProcessed.
        /// </summary>
        protected void CreateIntegrationProcess(ProcessorEnum integrationType)
        {
            ERPManager.CreateIntegrationProcess(ProcessorData, integrationType, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);
        }
        public void Recovery(Exception ex) { }
    }
}
