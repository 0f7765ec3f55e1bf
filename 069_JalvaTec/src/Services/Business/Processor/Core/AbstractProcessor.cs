/*
 * Provides a base for processors that wrap a ProcessorVO, plus a shared license check for
 * lot-sending documents. VerifyLicense validates the cnpj for a product outside the central
 * ambient. For an unregistered or expired status, it queues blocking steps through
 * CreateIntegrationProcessor into the caller's sameTransactionMethods list and returns false.
 */
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;

namespace JalvaTec.Services.Business.Processor.Core
{
    public abstract class AbstractProcessor
    {
        /// <summary>
        /// The constructor replaces this default instance with its argument, so ProcessorData
        /// returns whatever was passed, null included.
        /// </summary>
        protected ProcessorVO _processorVO = new ProcessorVO();

        public AbstractProcessor(ProcessorVO processorVO)
        {
            this._processorVO = processorVO;
        }

        public ProcessorVO ProcessorData
        {
            get { return _processorVO; }
        }

        public static bool VerifyLicense(EletronicSendVO processor, string cnpj, License.VO.Enum.ProductCode product, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // In the central ambient no validation happens and the method returns true.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                int cnpjStatus = JalvaTec.License.SupportComponent.Manager.LicenseManager.Instance.ValidateCnpj(cnpj, product, DateTime.Now);

                // Any status other than the four cases listed falls through to true, so only those
                // four block the document.
                switch ((JalvaTec.License.VO.Enum.CnpjStatusEnum)cnpjStatus)
                {
                    case License.VO.Enum.CnpjStatusEnum.NotRegisteredCNPJ:
                    case License.VO.Enum.CnpjStatusEnum.ProductNotRegistered:
                        //REGRA 110
                        CreateIntegrationProcessor(processor, ProcessorEnum.IntegrationLicenseRejectRule110, eFormsMessages.Messages.LicencaInexistente, sameTransactionMethods);
                        return false;
                    case License.VO.Enum.CnpjStatusEnum.ExpiredLicense:
                    case License.VO.Enum.CnpjStatusEnum.SendStatisticExpired:
                        //REGRA 056
                        CreateIntegrationProcessor(processor, ProcessorEnum.IntegrationLicenseRejectRule56, eFormsMessages.Messages.LicencaExpirada, sameTransactionMethods);
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds the log document's Finalized status to sameTransactionMethods as a
        /// DAOMethodInvocationItem. It then passes the same list to the log message call with
        /// status Blocked, and to ERPManager.CreateIntegrationProcess with the given integration
        /// type and NotProcessed.
        /// </summary>
        protected static void CreateIntegrationProcessor(EletronicSendVO processor,
                                                            ProcessorEnum integrationProcessType,
                                                            eFormsMessages.Messages message,
                                                            List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetDocumentStatus,
                                                                    processor.LogDocID,
                                                                    LogDocumentPendingStatusEnum.Finalized));
            MessagesManager.AddLogMessageAndStatus(processor.ProcessID,
                                                   processor.LogDocID,
                                                   LogDocumentStatusEnum.Blocked,
                                                   (eFormsMessages.Messages)message,
                                                   (eFormsMessages.StatusMessages)(ushort)2,
                                                   sameTransactionMethods);
            ERPManager.CreateIntegrationProcess((ProcessorVO)processor, integrationProcessType, sameTransactionMethods, NewProcessStatus.NotProcessed);
        }
    }
}
