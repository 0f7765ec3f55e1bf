/*
 * Declares creation of integration processes and two checks on ERP integration. Six
 * CreateIntegrationProcess overloads accept an IProcessorDTO or a job with a ProcessVO, plus
 * either ids or loaded objects; each ends with a ProcessStatusEnum that defaults to Empty, so
 * callers that omit it get that value. GetERPIntegrationType maps a ProcessorEnum to an
 * ERPCallEnum, and CheckDefaultIntegrationFields tests a DefaultIntegrationVO against one.
 */
using System;
using System.IO;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using log4net;
using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util
{
    /// <summary>
    /// Integration Helper, as IntegrationHelper (015) implements it.
    /// </summary>
    public interface IIntegrationHelper
    {
        /// <summary>
        /// The transaction manager is required in this overload, the two after it and the one
        /// taking ProcessDataVO; only the job, HQL and print variants let it default to null.
        /// </summary>
        void CreateIntegrationProcess(IProcessorDTO baseProcessor, ProcessorEnum integrationProcessType, long processDataId, ITransactionMethodsManager transactionMethodsManager, LogDocumentVO logDoc, ProcessStatusEnum processStatus = ProcessStatusEnum.Empty);
        void CreateIntegrationProcess(IProcessorDTO baseProcessor, ProcessorEnum integrationProcessType, long processDataId, ITransactionMethodsManager transactionMethodsManager, ProcessStatusEnum processStatus = ProcessStatusEnum.Empty);
        void CreateIntegrationProcess(IProcessorDTO baseProcessor, ProcessorEnum integrationProcessType, ITransactionMethodsManager transactionMethodsManager, ProcessStatusEnum processStatus = ProcessStatusEnum.Empty);
        void CreateIntegrationProcess(TorrelioJobVO job, ProcessVO baseProcess, ProcessorEnum integrationProcessType, ITransactionMethodsManager transactionMethodsManager = null, ProcessStatusEnum processStatus = ProcessStatusEnum.Empty);
        void CreateIntegrationProcess(IProcessorDTO baseProcessor, ProcessorEnum integrationProcessType, ProcessDataVO processData, LogDocumentVO logDocument, ProcessVO registryProcess, ITransactionMethodsManager transactionMethodsManager, ProcessStatusEnum processStatus = ProcessStatusEnum.Empty);
        /// <summary>
        /// Takes ids in place of the ProcessDataVO, LogDocumentVO and ProcessVO objects of the
        /// overload above; the log document id is nullable, so it may be absent.
        /// </summary>
        void CreateIntegrationProcessHQL(IProcessorDTO baseProcessor, ProcessorEnum integrationProcessType, long processDataId, long? logDocumentId, long registryProcessId, ITransactionMethodsManager transactionMethodsManager = null, ProcessStatusEnum processStatus = ProcessStatusEnum.Empty);
        ERPCallEnum GetERPIntegrationType(ProcessorEnum processType);
        void CreatePrintIntegrationProcess(string pathFile, bool printed, int tpOp, ProcessVO baseProcess, ITransactionMethodsManager _transactionManager = null);
        bool CheckDefaultIntegrationFields(ERPCallEnum eERP, DefaultIntegrationVO integration);
    }
}
