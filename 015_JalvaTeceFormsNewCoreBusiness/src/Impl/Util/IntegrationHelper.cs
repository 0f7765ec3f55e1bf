/*
 * Decides whether an integration process should be recorded for a processed document, and then
 * builds and stores it. The public CreateIntegrationProcess overloads read the Integration
 * settings and FileIntegration value from the job, which may be a filter, entry or electronic job.
 * Each overload then calls ValidateIntegration, which maps the process kind to an ERP call with
 * GetERPIntegrationType and checks that call's file-name pattern with
 * CheckDefaultIntegrationFields. If the checks pass, a ProcessVO is built through the processor
 * helper. It is either saved at once through the database facade or added to a caller's
 * transaction manager. CreatePrintIntegrationProcess follows the same save-or-add path for print
 * results.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;

using log4net;

using JalvaTec.Util.Interaction;
using JalvaTec.Util.Log;

using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.Util.Validation;
using JalvaTec.eForms.New.Core.Business.Model.Util;
using JalvaTec.eForms.New.Core.Business.Impl.Util.Validation;
using JalvaTec.eForms.New.Core.Business.Model.Util.Enum;
using JalvaTec.eForms.New.Core.Business.Model.Exception;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.Util.Impl;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.Business.Model.Util.FileValidation.Group;
using JalvaTec.eForms.New.Core.Business.Model.Util.FileValidation.Detail;
using JalvaTec.Util.Ref;
using JalvaTec.eForms.New.Core.Business.Model.Util.Timer;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Log;
using JalvaTec.eForms.New.Core.Business.Cache;
using JalvaTec.eForms.New.Core.Util;

namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    public class IntegrationHelper : JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util.IIntegrationHelper
    {
        /// <summary>
        /// Process service used by every create path to store the new integration process, and by
        /// CreateProcess to reload a stored base process by Id.
        /// </summary>
        private IProcessService _processService = null;

        /// <summary>
        /// Helper that builds the new ProcessVO, from a base process, from full VOs, or from plain
        /// ids in the HQL path.
        /// </summary>
        private IProcessorHelper _processorHelper = null;
        
        /// <summary>
        /// Runs one service call right away. It is used whenever no transaction manager is
        /// supplied, and for the reads in CreateProcess.
        /// </summary>
        private IDatabaseAccessFacade _databaseAccessFacade = null;

        /// <summary>
        /// Service pool. In the shown code it is used only to reach LogDocumentService when a
        /// stored log document must be loaded by id.
        /// </summary>
        private JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services.IServicesPool _pool = null;

        #region Public Methods

        /// <summary>
        /// Cria um processo de integração dado um processData
        /// </summary>
        /// <param name="baseProcessor">Processador</param>
        /// <param name="integrationProcessType">Tipo do processo</param>        
        /// <param name="processDataId">Id do processData</param>
        /// <param name="processStatus">status inicial do processo de integração</param>
        public void CreateIntegrationProcess(IProcessorDTO baseProcessor, ProcessorEnum integrationProcessType, long processDataId, ITransactionMethodsManager transactionMethodsManager, ProcessStatusEnum processStatus = ProcessStatusEnum.Empty) {
                // The base process built here carries only ids copied from the DTO. Its
                // RegistryProcess is a fresh VO whose only value is RegistryProcessID.
                ProcessVO baseProcess = FillProcessVo(baseProcessor);
                // The log document is looked up by id in the current session. The other overload
                // takes it from the caller instead.
                LogDocumentVO logDoc = SessionHelper.GetCurrentSession().Get<LogDocumentVO>(baseProcessor.LogDocID);

            // Only the Id is set. When no integration process is created, the target overload
            // fills this object's document fields from the DTO.
            ProcessDataVO processDataVO = new ProcessDataVO() { Id = processDataId};

                // If the DTO's RegistryProcessID is 0 or less, the target overload passes null as
                // the registry process.
                CreateIntegrationProcess(baseProcessor, integrationProcessType, processDataVO, logDoc, baseProcess.RegistryProcess, transactionMethodsManager, processStatus);            
        }
        /// <summary>
        /// Cria um processo de integração dado um processData
        /// </summary>
        /// <param name="baseProcessor">Processador</param>
        /// <param name="integrationProcessType">Tipo do processo</param>        
        /// <param name="processDataId">Id do processData</param>
        /// <param name="processStatus">status inicial do processo de integração</param>
        public void CreateIntegrationProcess(IProcessorDTO baseProcessor, ProcessorEnum integrationProcessType, long processDataId, ITransactionMethodsManager transactionMethodsManager, LogDocumentVO logDoc, ProcessStatusEnum processStatus = ProcessStatusEnum.Empty) {
            // Same flow as the overload above, except the caller supplies the log document, so no
            // session lookup happens.
            ProcessVO baseProcess = FillProcessVo(baseProcessor);

            ProcessDataVO processDataVO = new ProcessDataVO() { Id = processDataId };
            
            CreateIntegrationProcess(baseProcessor, integrationProcessType, processDataVO, logDoc, baseProcess.RegistryProcess, transactionMethodsManager, processStatus);            
        }

        /// <summary>
        /// Copies the DTO's ids into a new ProcessVO. The registry process and process data are new
        /// VOs that carry only their Id, so any other fields the helper reads from them are unset.
        /// </summary>
        private ProcessVO FillProcessVo(IProcessorDTO baseProcessor)
        {
            ProcessVO baseProcess = new ProcessVO();
            baseProcess.Id = baseProcessor.ProcessID;

            baseProcess.ProcessDataId = baseProcessor.ProcessDataID;
            baseProcess.LogDocId = baseProcessor.LogDocID;
            baseProcess.Job = baseProcessor.TorrelioJob;

            baseProcess.RegistryProcess = new ProcessVO();
            baseProcess.RegistryProcess.Id = baseProcessor.RegistryProcessID;

            baseProcess.ProcessData = new ProcessDataVO();
            baseProcess.ProcessData.Id = baseProcessor.ProcessDataID;
            return baseProcess;
        }

        /// <summary>
        /// Uses the DTO's own ProcessDataID and goes through the overload that loads the log
        /// document from the current session.
        /// </summary>
        public void CreateIntegrationProcess(IProcessorDTO baseProcessor, ProcessorEnum integrationProcessType, ITransactionMethodsManager transactionMethodsManager, ProcessStatusEnum processStatus = ProcessStatusEnum.Empty)
        {
            CreateIntegrationProcess(baseProcessor, integrationProcessType, baseProcessor.ProcessDataID, transactionMethodsManager, processStatus);
        }

        /// <summary>
        /// Cria um processo de integração dado um processData
        /// </summary>
        /// <param name="job">Job</param>
        /// <param name="baseProcess">Processo Base</param>
        /// <param name="integrationProcessType">Tipo do processo</param>
        /// <param name="processStatus">status inicial do processo de integração</param>
        public void CreateIntegrationProcess(TorrelioJobVO job, ProcessVO baseProcess, ProcessorEnum integrationProcessType, ITransactionMethodsManager transactionMethodsManager = null, ProcessStatusEnum processStatus = ProcessStatusEnum.Empty)
        {
            // This overload works from a job and an existing ProcessVO instead of a processor DTO.
            // Unlike the DTO overloads, it does not copy document data when no process is created.
            IntegrationVO integration;
            string fileIntegration;
            // Only entry and electronic jobs are handled here. Any other job type is read as an
            // electronic job.
            if (job is TorrelioEntryJobVO)
            {
                TorrelioEntryJobVO jEntry = job as TorrelioEntryJobVO;
                integration = jEntry.Integration;
                fileIntegration = jEntry.FileIntegration;
            }
            else
            {
                TorrelioEletronicJobVO jEletronic = job as TorrelioEletronicJobVO;
                integration = jEletronic.Integration;
                fileIntegration = jEletronic.FileIntegration;
            }

            // A null integration passes validation here, so a job with no integration settings
            // still creates a process when FileIntegration is set.
            if (ValidateIntegration(integration, integrationProcessType))
            {
                if (!string.IsNullOrEmpty(fileIntegration))
                {
                    // NotProcessed is passed as the status, but CreateProcess then sets the status
                    // to processStatus. The stored process therefore ends up Empty unless the
                    // caller gives another status.
                    CreateProcess(baseProcess, ProcessStatusEnum.NotProcessed, integrationProcessType, transactionMethodsManager, processStatus);
                }
            }
        }

        /// <summary>
        /// Cria um processo de integração dado um processData
        /// </summary>
        /// <param name="baseProcessor">Processador</param>
        /// <param name="integrationProcessType">Tipo do processo</param>
        /// <param name="processData">ProcessData</param>
        /// <param name="logDocument">LogDocument</param>
        /// <param name="registryProcess">Processo base (Recepção)</param>
        /// <param name="processStatus">status inicial do processo de integração</param>
        public void CreateIntegrationProcess(IProcessorDTO baseProcessor, ProcessorEnum integrationProcessType, ProcessDataVO processData, LogDocumentVO logDocument, ProcessVO registryProcess, ITransactionMethodsManager transactionMethodsManager, ProcessStatusEnum processStatus = ProcessStatusEnum.Empty) {
            // Three outcomes are possible. If there is no integration or it fails validation,
            // document data is copied into processData. If it is valid and there is both a
            // processData and a FileIntegration, a process is created. In any other case, document
            // data is copied as well.
            IntegrationVO integration;
            string fileIntegration;
            // Filter jobs are checked first. Any job that is neither filter nor entry is cast to
            // TorrelioEletronicJobVO, and the cast yields null if it is another type.
            if (baseProcessor.TorrelioJob is TorrelioFilterJobVO) {
                TorrelioFilterJobVO jFilter = baseProcessor.TorrelioJob as TorrelioFilterJobVO;
                integration = jFilter.Integration;
                fileIntegration = jFilter.FileIntegration;
            }
            else if (baseProcessor.TorrelioJob is TorrelioEntryJobVO) {
                TorrelioEntryJobVO jEntry = baseProcessor.TorrelioJob as TorrelioEntryJobVO;
                integration = jEntry.Integration;
                fileIntegration = jEntry.FileIntegration;
            }
            else {
                TorrelioEletronicJobVO jEletronic = baseProcessor.TorrelioJob as TorrelioEletronicJobVO;
                integration = jEletronic.Integration;
                fileIntegration = jEletronic.FileIntegration;
            }

            // Unlike ValidateIntegration alone, a null integration sends this overload down the
            // copy branch, so a null integration never creates a process here.
            if (integration == null || !ValidateIntegration(integration, integrationProcessType))
            {
                if (processData != null)
                {
                    // The return XML, legacy XML and input file name from the processor are copied
                    // onto processData, so the caller still gets them when no integration process
                    // is made.
                    processData.RetXml = baseProcessor.eAutXml;
                    processData.DocumentLegacy = baseProcessor.eXml;
                    processData.ProcessFileName = baseProcessor.InputFileName;
                    // ExtraDoc is only set when the processor has a value, so an empty string
                    // never overwrites one already on processData.
                    if (!string.IsNullOrEmpty(baseProcessor.ExtraDoc))
                    {
                        processData.ExtraDoc = baseProcessor.ExtraDoc;
                    }                    
                }
            }
            else if (processData != null && !string.IsNullOrEmpty(fileIntegration))
            {
                // registryProcess must not be null here because its Id is read. An Id of 0 or
                // less, such as the one FillProcessVo copies from an unset RegistryProcessID, is
                // passed on as no registry process.
                if(registryProcess.Id > 0)
                    SpecificCreateIntegrationProcess(baseProcessor, integrationProcessType, processData, logDocument, registryProcess, processStatus, transactionMethodsManager);
                else
                    SpecificCreateIntegrationProcess(baseProcessor, integrationProcessType, processData, logDocument, null, processStatus, transactionMethodsManager);
            }
            else
            {
                // This branch is reached when the integration is valid but processData is null or
                // FileIntegration is empty. It copies the same data as the invalid-integration
                // branch.
                if (processData != null)
                {
                    processData.RetXml = baseProcessor.eAutXml;
                    processData.DocumentLegacy = baseProcessor.eXml;
                    processData.ProcessFileName = baseProcessor.InputFileName;
                    if (!string.IsNullOrEmpty(baseProcessor.ExtraDoc))
                    {
                        processData.ExtraDoc = baseProcessor.ExtraDoc;
                    }
                }
            }            
        }

        /// <summary>
        /// Cria um processo de integração dado um processData
        /// </summary>
        /// <param name="baseProcessor">Processador</param>
        /// <param name="integrationProcessType">Tipo do processo</param>
        /// <param name="processDataId">Id do processData</param>
        /// <param name="logDocumentId">Id LogDocument</param>
        /// <param name="registryProcessId">Id Processo base (Recepção)</param>
        /// <param name="processStatus">status inicial do processo de integração</param>
        public void CreateIntegrationProcessHQL(IProcessorDTO baseProcessor, ProcessorEnum integrationProcessType, long processDataId, long? logDocumentId, long registryProcessId, ITransactionMethodsManager transactionMethodsManager = null, ProcessStatusEnum processStatus = ProcessStatusEnum.Empty)
        {
            // This variant works only with ids. It never copies document data and never loads VOs,
            // and it hands the ids straight to GetProcessVOHQL.
            IntegrationVO integration;
            string fileIntegration;
            if (baseProcessor.TorrelioJob is TorrelioFilterJobVO)
            {
                TorrelioFilterJobVO jFilter = baseProcessor.TorrelioJob as TorrelioFilterJobVO;
                integration = jFilter.Integration;
                fileIntegration = jFilter.FileIntegration;
            }
            else if (baseProcessor.TorrelioJob is TorrelioEntryJobVO)
            {
                TorrelioEntryJobVO jEntry = baseProcessor.TorrelioJob as TorrelioEntryJobVO;
                integration = jEntry.Integration;
                fileIntegration = jEntry.FileIntegration;
            }
            else
            {
                TorrelioEletronicJobVO jEletronic = baseProcessor.TorrelioJob as TorrelioEletronicJobVO;
                integration = jEletronic.Integration;
                fileIntegration = jEletronic.FileIntegration;
            }

            // A null integration passes here, as in ValidateIntegration, unlike the VO overload
            // that treats null as "no process".
            if (!ValidateIntegration(integration, integrationProcessType))
                return;

            // An empty FileIntegration means the job has no integration file, so nothing is
            // created even though validation passed.
            if (!string.IsNullOrEmpty(fileIntegration))
            {
                SpecificCreateIntegrationProcessHQL(baseProcessor, integrationProcessType, processDataId, logDocumentId, registryProcessId, transactionMethodsManager, processStatus);
            }   
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the integration process from full VOs and stores it at once, outside any caller
        /// transaction.
        /// </summary>
        private void SpecificCreateIntegrationProcess(IProcessorDTO baseProcessor, ProcessorEnum integrationProcessType, ProcessDataVO processData, LogDocumentVO logDocument, ProcessVO registryProcess, ProcessStatusEnum processStatus)
        {
            ProcessVO newIntegrationProcess = _processorHelper.GetProcessVO(baseProcessor.OutputConnection, integrationProcessType, baseProcessor, processData, logDocument, registryProcess);
            // ProcessDataId is set from processData.Id after the helper builds the VO, so the new
            // process always points at the given process data.
            newIntegrationProcess.ProcessDataId = processData.Id;

            newIntegrationProcess.ProcessStatus = processStatus;

            // The create runs at once through the facade, so it is committed separately from any
            // other work the caller is doing.
            _databaseAccessFacade.InvokeSingleMethod(() => _processService.Create(newIntegrationProcess));
        }

        /// <summary>
        /// The same steps as above, but the create is queued on the transaction manager. With
        /// no manager, the overload above commits the create immediately.
        /// </summary>
        private void SpecificCreateIntegrationProcess(IProcessorDTO baseProcessor, ProcessorEnum integrationProcessType, ProcessDataVO processData, LogDocumentVO logDocument, ProcessVO registryProcess, ProcessStatusEnum processStatus, ITransactionMethodsManager transactionMethodsManager)
        {
            if (transactionMethodsManager == null)
            {
                // With no manager, this falls back to the immediate overload and returns, so the
                // steps below run only when a manager exists.
                SpecificCreateIntegrationProcess(baseProcessor, integrationProcessType, processData, logDocument, registryProcess, processStatus);
                return;
            }

            ProcessVO newIntegrationProcess = _processorHelper.GetProcessVO(baseProcessor.OutputConnection, integrationProcessType, baseProcessor, processData, logDocument, registryProcess);
            newIntegrationProcess.ProcessDataId = processData.Id;

            newIntegrationProcess.ProcessStatus = processStatus;

            // The lambda captures newIntegrationProcess. Changes made to that object before the
            // manager runs the method are included in what gets created.
            transactionMethodsManager.AddMethod(() => _processService.Create(newIntegrationProcess));
        }

        private void SpecificCreateIntegrationProcessHQL(IProcessorDTO baseProcessor, ProcessorEnum integrationProcessType, long processDataId, long? logDocumentId, long registryProcessId, ITransactionMethodsManager transactionMethodsManager, ProcessStatusEnum processStatus)
        {
            long id;

            // With no output connection, id 0 is passed. For example, a processor whose
            // OutputConnection is null gets a process built with connection id 0.
            if (baseProcessor.OutputConnection != null)
            {
                id = baseProcessor.OutputConnection.Id;
            }
            else
            {
                id = 0;
            }
            
            // The helper builds the process from ids only, so no log document or registry process
            // needs to be loaded first.
            ProcessVO newIntegrationProcess = _processorHelper.GetProcessVOHQL(id, integrationProcessType, baseProcessor, processDataId, logDocumentId, registryProcessId);

            newIntegrationProcess.ProcessStatus = processStatus;

            // As in the other create paths, a null manager means an immediate create through the
            // facade. Otherwise the create is added to the caller's transaction.
            if (transactionMethodsManager == null)
            {                
                _databaseAccessFacade.InvokeSingleMethod(() => _processService.Create(newIntegrationProcess));
            }            
            else
            {
                transactionMethodsManager.AddMethod(() => _processService.Create(newIntegrationProcess));
            }
        }

        #endregion

        #region Print Methods

        /// <summary>
        /// Prepara e cria o processo de integração da impressão
        /// </summary>
        /// <param name="pathFile">Local do arquivo</param>
        /// <param name="printed">Define se o arquivo de retorno é OK ou ERRO</param>
        /// <param name="tpOp">Tipo de operação (Impressão ou DANFEMen)</param>
        /// <param name="baseProcess">Processo base</param>
        public void CreatePrintIntegrationProcess(string pathFile, bool printed, int tpOp, ProcessVO baseProcess, ITransactionMethodsManager _transactionManager = null) {
            // An empty or null path creates no process at all, whatever the printed flag says.
            if (!string.IsNullOrEmpty(pathFile))
            {
                // Kind is set below, so the new process's kind depends only on printed and tpOp,
                // not on the base process.
                ProcessVO newIntegrationProcess = _processorHelper.GetProcessVO(baseProcess);
                newIntegrationProcess.ProcessStatus = ProcessStatusEnum.NotProcessed;

                // Only tpOp equal to 1 counts as a print; any other value is treated as DANFEMen.
                // For example, printed true with tpOp 1 gives Print, printed false with tpOp 1
                // gives PrintError, and printed false with tpOp 2 gives DANFEMenError.
                if (printed)
                    newIntegrationProcess.Kind = (tpOp == 1 ? ProcessorEnum.Print : ProcessorEnum.DANFEMen);
                else
                    newIntegrationProcess.Kind = (tpOp == 1 ? ProcessorEnum.PrintError : ProcessorEnum.DANFEMenError);
                 // Same rule as the other create paths: add the create to the transaction manager
                 // when one is given, otherwise create at once.
                 if(_transactionManager != null)
                     _transactionManager.AddMethod(() => _processService.Create(newIntegrationProcess)); 
                 else
                    _databaseAccessFacade.InvokeSingleMethod(() => _processService.Create(newIntegrationProcess));
            }
        }

        #endregion
        
        #region Integração
        /// <summary>
        /// Returns false only when the file-name pattern for the given ERP call is empty, after
        /// logging which return lacks its pattern. ERP calls not listed here, including None,
        /// return true. For example, ReturnSend with an empty PatternFileNameEnv logs "retorno do
        /// envio" and returns false.
        /// </summary>
        public bool CheckDefaultIntegrationFields(ERPCallEnum eERP, DefaultIntegrationVO integration) {
            // The {0} placeholder is filled with a short description of the return being checked.
            string erpDescription = "Integração não realizada, nomeclatura em branco para a configuração do {0}";
            if (eERP == ERPCallEnum.ReturnCancel && string.IsNullOrEmpty(integration.Config.Fields.PatternFileNameCanc)) {
                _log.DebugFormat(erpDescription, "retorno do cancelamento");
                return false;
            }
            else if (eERP == ERPCallEnum.ReturnDPEC && string.IsNullOrEmpty(integration.Config.Fields.PatternFileNameDPEC)) {
                _log.DebugFormat(erpDescription, "retorno do DPEC");
                return false;
            }
            else if (eERP == ERPCallEnum.ReturnEPEC && string.IsNullOrEmpty(integration.Config.Fields.PatternFileNameEPEC)) {
                _log.DebugFormat(erpDescription, "retorno do EPEC");
                return false;
            }
            else if (eERP == ERPCallEnum.ReturnSend && string.IsNullOrEmpty(integration.Config.Fields.PatternFileNameEnv)) {
                _log.DebugFormat(erpDescription, "retorno do envio");
                return false;
            }
            else if (eERP == ERPCallEnum.ReturnError && string.IsNullOrEmpty(integration.Config.Fields.PatternFileNameError)) {
                _log.DebugFormat(erpDescription, "retorno de erros");
                return false;
            }
            else if (eERP == ERPCallEnum.ReturnEvent && string.IsNullOrEmpty(integration.Config.Fields.PatternFileNameEvent)) {
                _log.DebugFormat(erpDescription, "retorno de evento");
                return false;
            }
            else if (eERP == ERPCallEnum.ReturnProcEvent && string.IsNullOrEmpty(integration.Config.Fields.PatternFileNameProcEvent)) {
                _log.DebugFormat(erpDescription, "retorno de procEvento");
                return false;
            }
            else if (eERP == ERPCallEnum.ReturnInut && string.IsNullOrEmpty(integration.Config.Fields.PatternFileNameInut)) {
                _log.DebugFormat(erpDescription, "retorno da inutilizacao");
                return false;
            }
            else if (eERP == ERPCallEnum.CallPrint && string.IsNullOrEmpty(integration.Config.Fields.PatternFileNamePrint)) {
                _log.DebugFormat(erpDescription, "retorno da impressão");
                return false;
            }
            else if (eERP == ERPCallEnum.ReturnRelated && string.IsNullOrEmpty(integration.Config.Fields.PatternFileNameRelated)) {
                _log.DebugFormat(erpDescription, "retorno de relacionamento");
                return false;
            }
            else if (eERP == ERPCallEnum.ReturnRejectionADe && string.IsNullOrEmpty(integration.Config.Fields.PatternFileNameADe)) {
                _log.DebugFormat(erpDescription, "retorno AD-e");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Groups process kinds by the ERP call whose file-name pattern governs them. For example,
        /// NFeCancel maps to ReturnCancel, so PatternFileNameCanc is checked. Every print and
        /// DANFEMen variant maps to CallPrint.
        /// </summary>
        public ERPCallEnum GetERPIntegrationType(ProcessorEnum processType) {
            switch (processType) {
                case ProcessorEnum.Print:
                case ProcessorEnum.PrintError:
                case ProcessorEnum.DANFEMen:
                case ProcessorEnum.DANFEMenError:                    
                    return ERPCallEnum.CallPrint;
                case ProcessorEnum.CTe:
                case ProcessorEnum.NFe:
                case ProcessorEnum.ManifestSend:
                case ProcessorEnum.NFSESend:
                case ProcessorEnum.MDFe:
                case ProcessorEnum.ManifestNacionalSend:
                case ProcessorEnum.CCeSend:
                case ProcessorEnum.NFSEMultiloteSend:
                case ProcessorEnum.RegisterEventSend:
                case ProcessorEnum.DNFeSend:
                case ProcessorEnum.CTeSubst:
                case ProcessorEnum.CTEPROCAUHORIZATION:
                case ProcessorEnum.NFCESend:
                case ProcessorEnum.NFSEnSend:
                case ProcessorEnum.NFSESPLoteSend:
                case ProcessorEnum.NFSGINFESend:
                case ProcessorEnum.NFCE_Send:
                case ProcessorEnum.NFSLote:
                case ProcessorEnum.NFSTorrelioLoteSend:
                case ProcessorEnum.GINFEManifestSend:
                case ProcessorEnum.ESocial:
                case ProcessorEnum.NC55Send:
                case ProcessorEnum.CTeOSSend:
                case ProcessorEnum.MDFeSend:
                case ProcessorEnum.NFCeCCeSend:
                case ProcessorEnum.ESocialS1060:
                case ProcessorEnum.ESocialS1200:
                case ProcessorEnum.ESocialBatEven:
                case ProcessorEnum.EventGINFERails:
                    return ERPCallEnum.ReturnSend;
                case ProcessorEnum.CompEvent:
                    return ERPCallEnum.ReturnRelated;
                case ProcessorEnum.NFSCancel:
                case ProcessorEnum.MDFeCancel:
                case ProcessorEnum.MDFeCloseEventCancel:
                case ProcessorEnum.EventCancel:
                case ProcessorEnum.NFCe_Cancel:
                case ProcessorEnum.CTeCancel:
                case ProcessorEnum.NFSE_Cancel:
                case ProcessorEnum.CTeOSCancel:
                case ProcessorEnum.NC55Baixa:
                case ProcessorEnum.NC55Canc:
                case ProcessorEnum.NFeCancel:
                case ProcessorEnum.NFSCanc:
                case ProcessorEnum.NFSGINFECanc:
                case ProcessorEnum.MDFeCancelSend:
                    return ERPCallEnum.ReturnCancel;
                case ProcessorEnum.EventEPEC:
                case ProcessorEnum.CTeSubstEpec:
                    return ERPCallEnum.ReturnEPEC;
                case ProcessorEnum.CTeInut:
                case ProcessorEnum.NFSInut:
                case ProcessorEnum.NFCeInut:
                case ProcessorEnum.MDFeInut:
                case ProcessorEnum.NC55Inutilizacao:
                case ProcessorEnum.CTeOSInut:
                    return ERPCallEnum.ReturnInut;
                case ProcessorEnum.NfSError:
                case ProcessorEnum.CTeError:
                case ProcessorEnum.CTeTransp:
                case ProcessorEnum.MDFeError:
                case ProcessorEnum.CCeError:
                case ProcessorEnum.EventTORRELIOError:
                case ProcessorEnum.EventSend:
                case ProcessorEnum.RegisterEventError:
                case ProcessorEnum.DNFeError:
                case ProcessorEnum.NFCeError:
                case ProcessorEnum.NFCEBloqError:
                case ProcessorEnum.CTeOSError:
                case ProcessorEnum.NFDevError:
                case ProcessorEnum.NC55CancAutError:
                case ProcessorEnum.EventGINFEError:
                    return ERPCallEnum.ReturnError;
                case ProcessorEnum.EventEPECEvento:
                case ProcessorEnum.EventEPECProcEvento:
                    return ERPCallEnum.ReturnProcEvent;
                case ProcessorEnum.NFSEActivationRetInst:
                case ProcessorEnum.EventCiencia:
                case ProcessorEnum.EventConfirma:
                case ProcessorEnum.EventCienciaGINFE:
                case ProcessorEnum.EventConfirmaGINFE:
                case ProcessorEnum.EventDesconhecimentoGINFE:
                case ProcessorEnum.EventOperacaoNaoRealisadaGINFE:
                case ProcessorEnum.CTeOSSoft:
                case ProcessorEnum.NC55SoftChecks:
                case ProcessorEnum.NC55SoftProdutos:
                case ProcessorEnum.NC55SoftOrdemVendas:
                case ProcessorEnum.NC55SoftContaReceber:
                case ProcessorEnum.NC55SoftContaPagar:
                case ProcessorEnum.NC55SoftComprovantes:
                case ProcessorEnum.EletronicInvoiceEvent:
                case ProcessorEnum.EventMDeNaoConf:
                    return ERPCallEnum.ReturnEvent;
                case ProcessorEnum.EventMDeOper:
                    return ERPCallEnum.ReturnRejectionADe;
            }
            // Kinds not listed fall through to None. None is not checked in
            // CheckDefaultIntegrationFields, so a Default integration of such a kind always
            // validates.
            return ERPCallEnum.None;
        }

        private bool ValidateIntegration(IntegrationVO integration, ProcessorEnum integrationProcessType)
        {
            // The ERP call is mapped before the checks below, even when a null or non-Default
            // integration makes the result unused.
            ERPCallEnum eERP = GetERPIntegrationType(integrationProcessType);
            // A null integration or any non-Default type passes without checks. Only a Default
            // integration has its file-name pattern for the mapped ERP call checked, and the cast
            // assumes every Default integration is a DefaultIntegrationVO.
            return integration == null || integration.Type != IntegrationType.Default || CheckDefaultIntegrationFields(eERP, (DefaultIntegrationVO)integration);            
        }

        /// <summary>
        /// The status argument is overwritten by processStatus before the process is stored, so
        /// only processStatus decides the saved status.
        /// </summary>
        private void CreateProcess(ProcessVO baseProcess, ProcessStatusEnum status, ProcessorEnum integrationProcessType, ITransactionMethodsManager transactionMethodsManager, ProcessStatusEnum processStatus)
        {

            // The registry process is saved before the base process is replaced by the stored copy
            // below, so it can be put back on the reloaded object.
            ProcessVO registryProcess = baseProcess.RegistryProcess;
            // An Id above 0 means the base process is already stored. Its stored version is
            // reloaded, and its log document and registry process are restored onto it.
            if (baseProcess.Id > 0)
            {
                // The log document is chosen before baseProcess is reassigned, because it reads
                // LogDocId and LogDocument from the original object. A LogDocId of 0 keeps
                // whatever LogDocument the caller attached.
                LogDocumentVO logDoc = baseProcess.LogDocId > 0 ? _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.GetById(baseProcess.LogDocId)) : baseProcess.LogDocument;

                baseProcess = _databaseAccessFacade.InvokeSingleMethod(() => _processService.GetById(baseProcess.Id));
                // The reloaded process gets the log document and registry process resolved above,
                // so GetProcessVO sees the same links as the caller's object.
                baseProcess.LogDocument = logDoc;
                baseProcess.RegistryProcess = registryProcess;
            }
                        
            // The document key is logged only when a log document is present, because it is read
            // from that document.
            if (baseProcess.LogDocument != null)
                _log.DebugFormat("Criando processo de integração tipo {0} para o documento {1}", integrationProcessType, baseProcess.LogDocument.DocumentKey);
            else
                _log.DebugFormat("Criando processo de integração tipo {0}", integrationProcessType);
            
            #region Banco de Dados
            // The new process is built from the base process, possibly reloaded, and its kind and
            // status are then set below.
            ProcessVO newIntegrationProcess = _processorHelper.GetProcessVO(baseProcess);
            newIntegrationProcess.ProcessStatus = status;
            newIntegrationProcess.Kind = integrationProcessType;
            // This replaces the status set two lines above, so the stored process carries
            // processStatus, which is Empty by default.
            newIntegrationProcess.ProcessStatus = processStatus;

            // With no manager, the create is committed at once. Otherwise it joins the caller's
            // transaction.
            if (transactionMethodsManager == null)
            {
                _databaseAccessFacade.InvokeSingleMethod(() => _processService.Create(newIntegrationProcess));
            }
            else
            {
                transactionMethodsManager.AddMethod(() => _processService.Create(newIntegrationProcess));
            }
            #endregion
        }
        #endregion

                
        #region Logging
        /// <summary>
        /// Logger for the integration log. It records missing file-name patterns and each
        /// integration process being created.
        /// </summary>
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
        #endregion
    }
}
