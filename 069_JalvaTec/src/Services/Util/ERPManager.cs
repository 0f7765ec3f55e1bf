/*
 * Static helper that passes document results to an ERP integration module loaded from a file path,
 * either by calling it now or by queuing an integration process to run later. Integrate and
 * IntegratePrint check the integration's enable flags, load the module object through
 * ERPIntegrationFactory, call its CallConnection method with the integration id and then call a
 * method chosen by name through reflection. The CreateIntegrationProcess overloads and
 * CreatePrintIntegrationProcess build a NewProcessVO for a processor type. They either save it at
 * once through the shared process service or append an AddProcess item to a list the caller passes
 * in. GetERPIntegrationType and the static processor-type lists map processor types to ERPCall
 * kinds, and CheckDefaultIntegrationFields uses that kind to drop work when a Default integration
 * has no file name pattern for it.
 */
using log4net;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util.ErpIntegration;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Holds no instance state; every member is static and shares the two service fields and the
    /// processor-type lists below.
    /// </summary>
    public class ERPManager
    {
        /// <summary>
        /// Instância do Serviço de Processos utilizado para agilizar o acesso ao serviço, 
        /// evitando criação repetitiva através do Factory.
        /// </summary>
        private static IProcessService _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(Business.ServiceConst.Process);

        /// <summary>
        /// Resolved once, when the class is first used. CanGenerateIntegration reads each
        /// integration's enable flags through it on every call.
        /// </summary>
        private static IIntegrationService _integrationService = (Business.Integration.IIntegrationService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Integration);

        /// <summary>
        /// Método para chamar a interface de integração com o ERP
        /// </summary>
        /// <param name="job">Job em execução</param>
        /// <param name="pathFile">Caminho do .dll para execução</param>
        /// <param name="xmlData">XML do documento</param>
        public static Boolean Integrate(TorrelioJobVO job, string pathFile, string xmlData, ERPCall eERP, long integrationID, ILog log)
        {
            // A kind that is switched off is reported as success (true), so a caller treats a
            // disabled return the same as a completed one. The flags are read again on each call,
            // so configuration changes apply without restarting.
            if (!CanGenerateIntegration(integrationID, eERP))
            {
                // ReturnPix has no case in GetERPEnumDescription, so for that kind the message is
                // logged with an empty name.
                log.DebugFormat("Não será gerada a {0}, pois não está configurado para integrar o documento.", GetERPEnumDescription(eERP));
                return true;
            }
            else if (!String.IsNullOrEmpty(pathFile))
            {
                log.DebugFormat("*********************************************************");
                // Stays empty for any ERPCall the switch below does not list, such as CallPrint.
                // The module object is still loaded and connected in that case, but no data method
                // is called and the result is false.
                var eForm = String.Empty;
                // Picks the public method name to look up on the module. Most names are "Call"
                // plus the enum name, but ReturnConsultNotClosed becomes CallReturnConsNotClosed
                // and CallSubstitute keeps its own name. Each case also writes the whole XML to
                // the debug log.
                switch (eERP)
                {
                    case ERPCall.ReturnSend:
                        log.DebugFormat("ReturnSend: {0}", xmlData);
                        eForm = "CallReturnSend";
                        break;
                    case ERPCall.ReturnCancel:
                        log.DebugFormat("ReturnCancel: {0}", xmlData);
                        eForm = "CallReturnCancel";
                        break;
                    case ERPCall.ReturnInut:
                        log.DebugFormat("ReturnInut: {0}", xmlData);
                        eForm = "CallReturnInut";
                        break;
                    case ERPCall.ReturnError:
                        log.DebugFormat("ReturnError:\n{0}", xmlData);
                        eForm = "CallReturnError";
                        break;
                    case ERPCall.ReturnDPEC:
                        log.DebugFormat("ReturnDPEC: {0}", xmlData);
                        eForm = "CallReturnDPEC";
                        break;
                    case ERPCall.ReturnEPEC:
                        log.DebugFormat("ReturnEPEC: {0}", xmlData);
                        eForm = "CallReturnEPEC";
                        break;                        
                    case ERPCall.CallSubstitute:
                        log.DebugFormat("CallSubstitute: {0}", xmlData);
                        eForm = "CallSubstitute";
                        break;
                    case ERPCall.ReturnEvent:
                        log.DebugFormat("ReturnEvent: {0}", xmlData);
                        eForm = "CallReturnEvent";
                        break;
                    case ERPCall.ReturnProcEvent:
                        log.DebugFormat("ReturnProcEvent: {0}", xmlData);
                        eForm = "CallReturnProcEvent";
                        break;
                    case ERPCall.ReturnRejectionADe:
                        log.DebugFormat("ReturnRejectionADe: {0}", xmlData);
                        eForm = "CallReturnRejectionADe";
                        break;
                    case ERPCall.ReturnAuditorNFe:
                        log.DebugFormat("ReturnAuditorNFe: {0}", xmlData);
                        eForm = "CallReturnAuditorNFe";
                        break;
                    case ERPCall.ReturnConsultNotClosed:
                        log.DebugFormat("ReturnConsNotClosed: {0}", xmlData);
                        eForm = "CallReturnConsNotClosed";
                        break;
                    case ERPCall.ReturnBol:
                        log.DebugFormat("ReturnBol: {0}", xmlData);
                        eForm = "CallReturnBol";
                        break;
                    case ERPCall.ReturnRecopi:
                        log.DebugFormat("ReturnRecopi: {0}", xmlData);
                        eForm = "CallReturnRecopi";
                        break;
                    case ERPCall.ReturnPix:
                        log.DebugFormat("ReturnPix: {0}", xmlData);
                        eForm = "CallReturnPix";
                        break;
                }

                // A null result means the module could not be provided for this path, and the
                // return is logged as not integrated. This is the only failure in this method that
                // is reported as false rather than thrown.
                object objEForm = ERPIntegrationFactory.GetERPInterface(pathFile, eForm);
                if (objEForm == null)
                {
                    log.ErrorFormat("Não foi possível obter a interface de integração do arquivo {0}", pathFile);
                    log.DebugFormat("Integração não realizada para o retorno {0}", xmlData);
                    return false;
                }

                // Every later call goes through reflection on the runtime type, so the module only
                // has to expose public methods with the expected names.
                Type type = objEForm.GetType();

                log.Debug("CallConnection");
                // CallConnection always runs before the data method and receives only the
                // integration id. If the module has no public method with that name, GetMethod
                // returns null and the Invoke call throws. Exceptions thrown inside the module
                // reach the caller wrapped in TargetInvocationException.
                type.GetMethod("CallConnection").Invoke(objEForm, new object[] { integrationID });

                // When no name was chosen, control falls through to the final return false after
                // CallConnection has already run.
                if (eForm != String.Empty)
                {
                    // The lookup is by name only. If the module declares overloads with this name,
                    // GetMethod throws AmbiguousMatchException.
                    var method = type.GetMethod(eForm);
                    var methodParameters = method.GetParameters();

                    // The argument list follows the target's parameter count. For example, a
                    // CallReturnSend with 3 parameters gets (xmlData, integrationID, job.JobKey),
                    // and any other count gets (xmlData, integrationID). job is dereferenced only
                    // in the 3-parameter case, so a null job works with 2-parameter methods.
                    object[] parameters = methodParameters.Length == 3 ? new object[] { xmlData, integrationID, job.JobKey } : new object[] { xmlData, integrationID };

                    // Looks the method up again by the same name, which gives the same method
                    // found above.
                    type.GetMethod(eForm).Invoke(objEForm, parameters);
                    return true;
                }
            }
            // Reached when pathFile is null or empty, or when no method name was chosen for the
            // kind.
            return false;
        }

        /// <summary>
        /// Used only to build log text. Kinds without a case, such as ReturnPix, give an empty
        /// string, so the message still formats.
        /// </summary>
        private static string GetERPEnumDescription(ERPCall erpEnum)
        {
            switch (erpEnum)
            {
                case ERPCall.ReturnSend:
                    return "integração de envio";
                case ERPCall.ReturnCancel:
                    return "integração de cancelamento";
                case ERPCall.ReturnInut:
                    return "integração de inutilização";
                case ERPCall.ReturnError:
                    return "integração de erro";
                case ERPCall.ReturnDPEC:
                    return "integração DPEC";
                case ERPCall.ReturnEPEC:
                    return "integração EPEC";
                case ERPCall.CallSubstitute:
                    return "integração de substituição";
                case ERPCall.ReturnEvent:
                    return "integração de evento";
                case ERPCall.ReturnProcEvent:
                    return "integração de procEvento";
                case ERPCall.ReturnRejectionADe:
                    return "integração ADe";
                case ERPCall.ReturnAuditorNFe:
                    return "integração auditor";
                case ERPCall.CallPrint:
                    return "integração de impressão";
                case ERPCall.ReturnConsultNotClosed:
                    return "integração de consulta de documentos não encerrados";
                case ERPCall.ReturnBol:
                    return "integração de boleto";
                case ERPCall.ReturnRecopi:
                    return "integração do RECOPI";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Fetches the integration record on every call and returns its enable flag for the kind.
        /// Some flag names differ from the kind: ReturnInut reads IntegrateReturnNullify,
        /// CallSubstitute reads IntegrateReturnRelated and ReturnConsultNotClosed reads
        /// IntegrateReturnConsNaoEnc.
        /// </summary>
        private static Boolean CanGenerateIntegration(long integrationId, ERPCall erpEnum)
        {
            var integration = _integrationService.GetIntegration(integrationId);

            switch (erpEnum)
            {
                case ERPCall.ReturnSend:
                    return integration.IntegrateReturnSend;
                case ERPCall.ReturnCancel:
                    return integration.IntegrateReturnCancel;
                case ERPCall.ReturnInut:
                    return integration.IntegrateReturnNullify;
                case ERPCall.ReturnError:
                    return integration.IntegrateReturnError;
                case ERPCall.ReturnDPEC:
                    return integration.IntegrateReturnDPEC;
                case ERPCall.ReturnEPEC:
                    return integration.IntegrateReturnEPEC;
                case ERPCall.CallSubstitute:
                    return integration.IntegrateReturnRelated;
                case ERPCall.ReturnEvent:
                    return integration.IntegrateReturnEvent;
                case ERPCall.ReturnProcEvent:
                    return integration.IntegrateReturnProcEvent;
                case ERPCall.ReturnRejectionADe:
                    return integration.IntegrateReturnADe;
                case ERPCall.ReturnAuditorNFe:
                    return integration.IntegrateReturnAuditorNFe;
                case ERPCall.CallPrint:
                    return integration.IntegrateReturnPrint;
                case ERPCall.ReturnConsultNotClosed:
                    return integration.IntegrateReturnConsNaoEnc;
                case ERPCall.ReturnBol:
                    return integration.IntegrateReturnBol;
                case ERPCall.ReturnRecopi:
                    return integration.IntegrateReturnRecopi;
                case ERPCall.ReturnPix:
                    return integration.IntegrateReturnPix;
                default:
                    // Kinds without a flag, such as CallAbort, are always allowed.
                    return true;
            }
        }

        /// <summary>
        /// Shortest processor-based form. It forwards a null list, so the process is saved at once,
        /// and leaves ProcessDataID as GetNewProcessVO sets it.
        /// </summary>
        public static void CreateIntegrationProcess(ProcessorVO baseProcessor, ProcessorEnum integrationProcessType, NewProcessStatus processStatus = NewProcessStatus.NotProcessed)
        {
            // The null literal cannot convert to long, so this call binds to the List overload
            // below and not the processDataId one.
            CreateIntegrationProcess(baseProcessor, integrationProcessType, null, processStatus);
        }
        /// <summary>
        /// Forwards with a null list to the overload that also sets ProcessDataID.
        /// </summary>
        public static void CreateIntegrationProcess(ProcessorVO baseProcessor, ProcessorEnum integrationProcessType, long processDataId, NewProcessStatus processStatus = NewProcessStatus.NotProcessed)
        {
            CreateIntegrationProcess(baseProcessor, integrationProcessType, null, processDataId, processStatus);
        }
        /// <summary>
        /// Processor-based form that reads the integration and file from the job carried by
        /// baseProcessor. It builds the new process from the processor's OutputConnection.
        /// </summary>
        public static void CreateIntegrationProcess(ProcessorVO baseProcessor, ProcessorEnum integrationProcessType, List<DAOMethodInvocationItem> sameTransactionMethods, NewProcessStatus processStatus = NewProcessStatus.NotProcessed)
        {
            Business.Integration.AbstractIntegrationVO integration;
            string integrationFile;

            // The integration and file come from whichever job type the processor carries. Any job
            // that is neither a filter job nor an entry job must be a TORRELIOEletronicJobVO;
            // otherwise the as-cast gives null and reading Integration throws
            // NullReferenceException.
            if (baseProcessor.TorrelioJob is TorrelioFilterJobVO)
            {
                integration = (baseProcessor.TorrelioJob as TorrelioFilterJobVO).Integration;
                integrationFile = (baseProcessor.TorrelioJob as TorrelioFilterJobVO).FileIntegration;
            }
            else if (baseProcessor.TorrelioJob is TorrelioEntryJobVO)
            {
                integration = (baseProcessor.TorrelioJob as TorrelioEntryJobVO).Integration;
                integrationFile = (baseProcessor.TorrelioJob as TorrelioEntryJobVO).FileIntegration;
            }
            else
            {
                integration = (baseProcessor.TorrelioJob as TORRELIOEletronicJobVO).Integration;
                integrationFile = (baseProcessor.TorrelioJob as TORRELIOEletronicJobVO).FileIntegration;
            }

            // The kind is needed only for the pattern check below. For example,
            // IntegrationEPECAuthorized maps to ReturnEPEC, which requires PatternFileNameEPEC.
            ERPCall eERP = GetERPIntegrationType(integrationProcessType);
            // Only Default-type integrations are checked, and a null integration skips the check.
            // Default type must mean the object is a DefaultIntegrationVO; otherwise the cast
            // throws InvalidCastException.
            if (integration != null && integration.Type == IntegrationType.Default)
                if (!CheckDefaultIntegrationFields(eERP, (DefaultIntegrationVO)integration))
                    return;

            // With no integration file configured, no process is created and nothing is logged.
            if (!String.IsNullOrEmpty(integrationFile))
            {
                var newProcess = ReceiveManager.GetNewProcessVO(baseProcessor.OutputConnection, integrationProcessType, baseProcessor);
                // The caller's status overrides whatever GetNewProcessVO set. By default that is
                // NotProcessed.
                newProcess.Status = processStatus;
                // A null list means save now through the shared process service. Otherwise the
                // process is not saved here; it is only appended as an AddProcess item for the
                // caller to run with its other queued DAO calls.
                if (sameTransactionMethods is null)
                {
                    _processService.AddProcess(newProcess);
                }
                else
                {
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcess));
                }

            }
        }
        /// <summary>
        /// Processor-based form that also stamps ProcessDataID on the new process.
        /// </summary>
        public static void CreateIntegrationProcess(ProcessorVO baseProcessor, ProcessorEnum integrationProcessType, List<DAOMethodInvocationItem> sameTransactionMethods, long processDataId, NewProcessStatus processStatus = NewProcessStatus.NotProcessed)
        {
            // This overload always treats the job as a TORRELIOEletronicJobVO; any other job type
            // makes the as-cast null and the access throws.
            Business.Integration.AbstractIntegrationVO integration = (baseProcessor.TorrelioJob as TORRELIOEletronicJobVO).Integration;

            // Same pattern gate as the overload above. A Default integration without the file name
            // pattern for the mapped kind returns before any process is built.
            ERPCall eERP = GetERPIntegrationType(integrationProcessType);
            if (integration != null && integration.Type == IntegrationType.Default)
                if (!CheckDefaultIntegrationFields(eERP, (DefaultIntegrationVO)integration))
                    return;

            if (!String.IsNullOrEmpty((baseProcessor.TorrelioJob as TORRELIOEletronicJobVO).FileIntegration))
            {
                // Unlike the overload above, the output connection comes from the job's
                // TORRELIOLinkComponent, not from baseProcessor.OutputConnection.
                var newProcess = ReceiveManager.GetNewProcessVO(baseProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection, integrationProcessType, baseProcessor);
                // Links the queued integration process to the given process data record. This is
                // the only difference in the created object besides where the output connection
                // comes from.
                newProcess.ProcessDataID = processDataId;
                // Set after ProcessDataID, and overrides the status GetNewProcessVO gave.
                newProcess.Status = processStatus;
                // Same save-now or defer-to-caller choice as the other overloads.
                if (sameTransactionMethods is null)
                {
                    _processService.AddProcess(newProcess);
                }
                else
                {
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcess));
                }
            }
        }

        //SetIntegrationProcess JOB para funcao de Entrada
        public static void CreateIntegrationProcess(TorrelioJobVO job, NewProcessVO baseProcess, ProcessorEnum integrationProcessType, NewProcessStatus processStatus = NewProcessStatus.NotProcessed)
        {
            // The null literal binds to the List overload that takes a TorrelioJobVO. The process
            // is saved at once and ProcessDataID is left as baseProcess has it.
            CreateIntegrationProcess(job, baseProcess, integrationProcessType, null, processStatus);
        }
        public static void CreateIntegrationProcess(TORRELIOEletronicJobVO job, NewProcessVO baseProcess, ProcessorEnum integrationProcessType, long processDataId, NewProcessStatus processStatus = NewProcessStatus.NotProcessed)
        {
            // Forwards with a null list to the TORRELIOEletronicJobVO overload that sets
            // ProcessDataID.
            CreateIntegrationProcess(job, baseProcess, integrationProcessType, null, processDataId, processStatus);
        }
       
        /// <summary>
        /// Process-based form. It copies an existing NewProcessVO instead of building one from a
        /// connection, then changes only the status and processor type.
        /// </summary>
        public static void CreateIntegrationProcess(TorrelioJobVO job, NewProcessVO baseProcess, ProcessorEnum integrationProcessType, List<DAOMethodInvocationItem> sameTransactionMethods, NewProcessStatus processStatus = NewProcessStatus.NotProcessed)
        {
            // Computed before the job dispatch because only the pattern check uses it.
            ERPCall eERP = GetERPIntegrationType(integrationProcessType);

            AbstractIntegrationVO integration = null;
            String integrationFile;

            // This is the same job-type dispatch as for processors, but the second test is for
            // TorrelioEntryMDFeJobVO instead of TorrelioFilterJobVO. An unmatched job must be a
            // TORRELIOEletronicJobVO.
            if (job is TorrelioEntryJobVO)
            {
                integration = (job as TorrelioEntryJobVO).Integration;
                integrationFile = (job as TorrelioEntryJobVO).FileIntegration;
            }
            else if (job is TorrelioEntryMDFeJobVO)
            {
                integration = (job as TorrelioEntryMDFeJobVO).Integration;
                integrationFile = (job as TorrelioEntryMDFeJobVO).FileIntegration;

            }
            else
            {
                integration = (job as TORRELIOEletronicJobVO).Integration;
                integrationFile = (job as TORRELIOEletronicJobVO).FileIntegration;
            }

            // Skips creation when a Default integration lacks the file name pattern for the mapped
            // kind. CheckDefaultIntegrationFields writes the reason to the integration log.
            if (integration != null && integration.Type == IntegrationType.Default)
                if (!CheckDefaultIntegrationFields(eERP, (DefaultIntegrationVO)integration))
                    return;
            // An empty integration file means no process and no log entry.
            if (!string.IsNullOrEmpty(integrationFile))
            {
                // This overload is the only CreateIntegrationProcess form that logs the process it
                // creates, keyed by the base process's document key.
                ILog integrationLog = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
                integrationLog.DebugFormat("Criando processo de integração tipo {0} para o documento {1}", integrationProcessType, baseProcess.DocumentKey);

                // Every other field of the new process is whatever baseProcess.Clone returns. Only
                // the status, processor type and, in the overload below, ProcessDataID are set
                // here.
                NewProcessVO newProcess = (NewProcessVO)baseProcess.Clone();
                newProcess.Status = processStatus;
                // The processor type decides which integration the queued process performs, and
                // GetERPIntegrationType maps it back to an ERPCall.
                newProcess.ProcessorType = integrationProcessType;
                // Same save-now or defer-to-caller choice as the other overloads.
                if (sameTransactionMethods is null)
                {
                    _processService.AddProcess(newProcess);
                }
                else
                {
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcess));
                }
            }
        }

        /// <summary>
        /// Process-based form for electronic jobs that also sets ProcessDataID on the copy.
        /// </summary>
        public static void CreateIntegrationProcess(TORRELIOEletronicJobVO job, NewProcessVO baseProcess, ProcessorEnum integrationProcessType, List<DAOMethodInvocationItem> sameTransactionMethods, long processDataId, NewProcessStatus processStatus = NewProcessStatus.NotProcessed)
        {
            ERPCall eERP = GetERPIntegrationType(integrationProcessType);
            // Integration and FileIntegration are read straight from the job, since the parameter
            // is already a TORRELIOEletronicJobVO.
            if (job.Integration != null && job.Integration.Type == IntegrationType.Default)
                if (!CheckDefaultIntegrationFields(eERP, (DefaultIntegrationVO)job.Integration))
                    return;

            // With no integration file on the job, nothing is queued.
            if (!string.IsNullOrEmpty(job.FileIntegration))
            {
                // The copy is made only after both checks pass, so a skipped call builds nothing.
                NewProcessVO newProcess = (NewProcessVO)baseProcess.Clone();
                newProcess.ProcessDataID = processDataId;
                newProcess.Status = processStatus;
                newProcess.ProcessorType = integrationProcessType;

                // Same save-now or defer-to-caller choice as the other overloads.
                if (sameTransactionMethods is null)
                {
                    _processService.AddProcess(newProcess);
                }
                else
                {
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcess));
                }
            }
        }

        /// <summary>
        /// Calls the module's CallPrint directly with the print result. Like Integrate, it reports
        /// a disabled or skipped kind as success.
        /// </summary>
        public static Boolean IntegratePrint(TORRELIOEletronicJobVO job, String documentKey, Boolean printed, Int32 tpImp, Int32 tpOp, long integrationID, ILog log)
        {
            // Reads the IntegrateReturnPrint flag through the integration service.
            if (!CanGenerateIntegration(integrationID, ERPCall.CallPrint))
            {
                log.DebugFormat("Não será gerada a {0}, pois não está configurado para integrar o documento.", GetERPEnumDescription(ERPCall.CallPrint));
                return true;
            }

            log.DebugFormat("*********************************************************");

            // Unlike Integrate, this method also checks the Default file name pattern. A missing
            // PatternFileNamePrint is treated as success (true), not as failure.
            if (job.Integration != null && job.Integration.Type == IntegrationType.Default)
                if (!CheckDefaultIntegrationFields(ERPCall.CallPrint, (DefaultIntegrationVO)job.Integration))
                    return true;

            // The method name is fixed to CallPrint and the module path is the job's
            // FileIntegration.
            object objEForm = ERPIntegrationFactory.GetERPInterface(job.FileIntegration, "CallPrint");
            if (objEForm == null)
            {
                log.ErrorFormat("Não foi possível obter a interface de integração do arquivo {0}", job.FileIntegration);
                // The document key and printed state are logged so the missed print return can be
                // traced.
                log.DebugFormat("Integração não realizada para o documento {0} - {1}", documentKey, printed ? "impresso" : "não impresso");
                return false;
            }

            Type type = objEForm.GetType();

            log.Debug("CallConnection");
            // As in Integrate, the connection call comes first and takes only the integration id.
            type.GetMethod("CallConnection").Invoke(objEForm, new object[] { integrationID });

            var method = type.GetMethod("CallPrint");
            var methodParameters = method.GetParameters();

            // Here the job key is added when the count is not 5. For example, a CallPrint
            // declaring 5 parameters gets (documentKey, printed, tpImp, tpOp, integrationID), and
            // one declaring 6 gets job.JobKey as well. Any other count also gets the 6 values, and
            // Invoke then throws TargetParameterCountException.
            object[] parameters = methodParameters.Length == 5 ? new object[] { documentKey, printed, tpImp, tpOp, integrationID } : new object[] { documentKey, printed, tpImp, tpOp, integrationID, job.JobKey };

            log.DebugFormat("CallPrint: {0}", documentKey);
            // Looks CallPrint up again by name, which gives the method already inspected above.
            type.GetMethod("CallPrint").Invoke(objEForm, parameters);

            return true;
        }

        /// <summary>
        /// Forwards with a null list, so the print process is saved at once.
        /// </summary>
        public static void CreatePrintIntegrationProcess(string pathFile, Boolean printed, Int32 tpOp, NewProcessVO baseProcess)
        {
            CreatePrintIntegrationProcess(pathFile, printed, tpOp, baseProcess, null);
        }
        /// <summary>
        /// Queues a print integration process from a copy of baseProcess. Unlike
        /// CreateIntegrationProcess, there is no Default pattern check here. The status is always
        /// NotProcessed.
        /// </summary>
        public static void CreatePrintIntegrationProcess(string pathFile, Boolean printed, Int32 tpOp, NewProcessVO baseProcess, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // An empty or null path means no process is queued.
            if (!String.IsNullOrEmpty(pathFile))
            {
                NewProcessVO newProcess = (NewProcessVO)baseProcess.Clone();
                newProcess.Status = NewProcessStatus.NotProcessed;
                if (printed)
                {
                    // tpOp 1 selects the TpOp1 type, and any other value, such as 0 or 2, selects
                    // TpOp2. For example, printed=true with tpOp=3 gives
                    // IntegrationPrintPrintedTpOp2. All four types are in
                    // callPrintProcessTypeList, so they map back to CallPrint.
                    newProcess.ProcessorType = (tpOp == 1) ? ProcessorEnum.IntegrationPrintPrintedTpOp1 : ProcessorEnum.IntegrationPrintPrintedTpOp2;
                }
                else
                {
                    newProcess.ProcessorType = (tpOp == 1) ? ProcessorEnum.IntegrationPrintNotPrintedTpOp1 : ProcessorEnum.IntegrationPrintNotPrintedTpOp2;
                }

                // Same save-now or defer-to-caller choice as the other overloads.
                if (sameTransactionMethods is null)
                {
                    _processService.AddProcess(newProcess);
                }
                else
                {
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, newProcess));
                }
            }
        }

        /// <summary>
        /// Returns false only when the kind has a pattern field and that field is null or empty.
        /// integration is read only inside the branch for a matching kind, so ReturnBol,
        /// ReturnRecopi, ReturnPix, CallAbort and other kinds pass without touching it.
        /// </summary>
        public static Boolean CheckDefaultIntegrationFields(ERPCall eERP, DefaultIntegrationVO integration)
        {
            // The logger is fetched on every call; only the branches that fail write to it.
            var integrationLog = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);

            if (eERP == ERPCall.ReturnCancel && string.IsNullOrEmpty(integration.PatternFileNameCanc))
            {
                integrationLog.Debug("Integração não realizada, nomeclatura em branco para a configuração do retorno do cancelamento");
                return false;
            }
            else if (eERP == ERPCall.ReturnDPEC && string.IsNullOrEmpty(integration.PatternFileNameDPEC))
            {
                integrationLog.Debug("Integração não realizada, nomeclatura em branco para a configuração do retorno do DPEC");
                return false;
            }
            else if (eERP == ERPCall.ReturnEPEC && string.IsNullOrEmpty(integration.PatternFileNameEPEC))
            {
                integrationLog.Debug("Integração não realizada, nomeclatura em branco para a configuração do retorno do EPEC");
                return false;
            }
            else if (eERP == ERPCall.ReturnSend && string.IsNullOrEmpty(integration.PatternFileNameEnv))
            {
                integrationLog.Debug("Integração não realizada, nomeclatura em branco para a configuração do retorno do envio");
                return false;
            }
            else if (eERP == ERPCall.ReturnError && string.IsNullOrEmpty(integration.PatternFileNameError))
            {
                integrationLog.Debug("Integração não realizada, nomeclatura em branco para a configuração do retorno de erros");
                return false;
            }
            else if (eERP == ERPCall.ReturnEvent && string.IsNullOrEmpty(integration.PatternFileNameEvent))
            {
                integrationLog.Debug("Integração não realizada, nomeclatura em branco para a configuração do retorno de evento");
                return false;
            }
            else if (eERP == ERPCall.ReturnProcEvent && string.IsNullOrEmpty(integration.PatternFileNameProcEvent))
            {
                integrationLog.Debug("Integração não realizada, nomeclatura em branco para a configuração do retorno de procEvento");
                return false;
            }
            else if (eERP == ERPCall.ReturnInut && string.IsNullOrEmpty(integration.PatternFileNameInut))
            {
                integrationLog.Debug("Integração não realizada, nomeclatura em branco para a configuração do retorno da inutilizacao");
                return false;
            }
            else if (eERP == ERPCall.CallPrint && string.IsNullOrEmpty(integration.PatternFileNamePrint))
            {
                integrationLog.Debug("Integração não realizada, nomeclatura em branco para a configuração do retorno da impressão");
                return false;
            }
            else if (eERP == ERPCall.CallSubstitute && string.IsNullOrEmpty(integration.PatternFileNameRelated))
            {
                integrationLog.Debug("Integração não realizada, nomeclatura em branco para a configuração do retorno de relacionamento");
                return false;
            }
            else if (eERP == ERPCall.ReturnRejectionADe && string.IsNullOrEmpty(integration.PatternFileNameADe))
            {
                integrationLog.Debug("Integração não realizada, nomeclatura em branco para a configuração do retorno AD-e");
                return false;
            }
            else if (eERP == ERPCall.ReturnAuditorNFe && string.IsNullOrEmpty(integration.PatternFileNameAuditorNFe))
            {
                integrationLog.Debug("Integração não realizada, nomeclatura em branco para a configuração do retorno do auditor NF-e");
                return false;
            }
            else if (eERP == ERPCall.ReturnConsultNotClosed && string.IsNullOrEmpty(integration.PatternFileNameConsNaoEnc))
            {
                integrationLog.Debug("Integração não realizada, nomeclatura em branco para a configuração do retorno de consulta de documentos não encerrados");
                return false;
            }


            // Reached when the kind's pattern is set or the kind has no pattern to check.
            return true;
        }

        /// <summary>
        /// Maps a processor type to the ERPCall used for pattern checks. No processor type here
        /// maps to ReturnConsultNotClosed, ReturnRecopi or ReturnPix; those fall to CallAbort.
        /// </summary>
        public static ERPCall GetERPIntegrationType(ProcessorEnum processType)
        {
            // Entries are tested in listed order and the first match wins. For example,
            // IntegrationSendAborted appears in both the send list and the abort list, but the
            // ReturnSend entry matches first, so the result is ReturnSend.
            var erpCallSwitch = new Dictionary<Func<ProcessorEnum, bool>, ERPCall>()
            {
                {x => callPrintProcessTypeList.Any(y=>y==x) , ERPCall.CallPrint},
                {x => callReturnSendProcessTypeList.Any(y=>y==x)  , ERPCall.ReturnSend},
                {x => x == ProcessorEnum.IntegrationSubstitution  , ERPCall.CallSubstitute},
                {x => callReturnCancelProcessTypeList.Any(y=>y==x)  , ERPCall.ReturnCancel},
                {x => callReturnErrorProcessTypeList.Any(y=>y==x)  , ERPCall.ReturnError},
                {x => callReturnInutProcessTypeList.Any(y=>y==x)  , ERPCall.ReturnInut},
                {x => callReturnEPECProcessTypeList.Any(y=>y==x)  , ERPCall.ReturnEPEC},
                {x => callReturnEventProcessTypeList.Any(y=>y==x)  , ERPCall.ReturnEvent},
                {x => callReturnProcEventProcessTypeList.Any(y=>y==x)  , ERPCall.ReturnProcEvent},
                {x => x == ProcessorEnum.IntegrationADeRejection  , ERPCall.ReturnRejectionADe},
                {x => callReturnAuditorNFeProcessTypeList.Any(y=>y==x)  , ERPCall.ReturnAuditorNFe},
                {x => x == ProcessorEnum.IntegrationBol  , ERPCall.ReturnBol},
                {x => true  , ERPCall.CallAbort}

            };

            // First never runs out of entries, because the final x => true entry matches any value
            // and returns CallAbort.
            return erpCallSwitch.First(sw => sw.Key(processType)).Value;
        }

        /// <summary>
        /// Exactly the four types CreatePrintIntegrationProcess assigns; all of them map to
        /// CallPrint.
        /// </summary>
        private static List<ProcessorEnum> callPrintProcessTypeList = new List<ProcessorEnum>()
        {
            ProcessorEnum.IntegrationPrintPrintedTpOp1, ProcessorEnum.IntegrationPrintPrintedTpOp2,
            ProcessorEnum.IntegrationPrintNotPrintedTpOp1, ProcessorEnum.IntegrationPrintNotPrintedTpOp2
        };

        /// <summary>
        /// Reverse of GetERPIntegrationType. Named lists are returned by reference, the same
        /// instances GetERPIntegrationType reads, so adding to a returned list also changes that
        /// mapping. Substitute and ADe get a new one-element list on each call.
        /// </summary>
        public static List<ProcessorEnum> GetProcessorsTypeByIntegrationType(ERPCall integrationType)
        {
            switch (integrationType)
            {
                case ERPCall.CallPrint:
                    return callPrintProcessTypeList;
                case ERPCall.ReturnSend:
                    return callReturnSendProcessTypeList;
                case ERPCall.CallSubstitute:
                    return new List<ProcessorEnum>() { ProcessorEnum.IntegrationSubstitution };
                case ERPCall.ReturnCancel:
                    return callReturnCancelProcessTypeList;
                case ERPCall.ReturnError:
                    return callReturnErrorProcessTypeList;
                case ERPCall.ReturnInut:
                    return callReturnInutProcessTypeList;
                case ERPCall.ReturnEPEC:
                    return callReturnEPECProcessTypeList;
                case ERPCall.ReturnEvent:
                    return callReturnEventProcessTypeList;
                case ERPCall.ReturnProcEvent:
                    return callReturnProcEventProcessTypeList;                
                case ERPCall.ReturnRejectionADe:
                    return new List<ProcessorEnum>() { ProcessorEnum.IntegrationADeRejection };
                case ERPCall.ReturnAuditorNFe:
                    return callReturnAuditorNFeProcessTypeList;
                default:
                    // Bol, Recopi, Pix, ConsultNotClosed and CallAbort all get the abort list. So
                    // ReturnBol does not give back IntegrationBol, even though IntegrationBol maps
                    // to ReturnBol.
                    return callReturnAbortProcessTypeList;
            }
        }

        /// <summary>
        /// Processor types that map to ReturnSend. This list includes both aborted types, so
        /// aborted sends and returns are integrated as send returns.
        /// </summary>
        private static List<ProcessorEnum> callReturnSendProcessTypeList = new List<ProcessorEnum>()
        {
            ProcessorEnum.IntegrationSendAborted,ProcessorEnum.IntegrationReturnAborted,ProcessorEnum.IntegrationSendFromSendProcessRetXml,
            ProcessorEnum.IntegrationSendRejected, ProcessorEnum.IntegrationSendRejectedAwaiting, ProcessorEnum.IntegrationSendSchemaFail,
            ProcessorEnum.IntegrationSendDuplicated, ProcessorEnum.IntegrationSendForbidden, ProcessorEnum.IntegrationSendSpecificCStat,
            ProcessorEnum.IntegrationConsult, ProcessorEnum.IntegrationSendRule10, ProcessorEnum.IntegrationSendRule15,
            ProcessorEnum.IntegrationSendRule16, ProcessorEnum.IntegrationSendRule17, ProcessorEnum.IntegrationSendRule18,
            ProcessorEnum.IntegrationSendRule19,ProcessorEnum.IntegrationSendRule20, ProcessorEnum.IntegrationSendRule21,
            ProcessorEnum.IntegrationSendRule22, ProcessorEnum.IntegrationSendRule24, ProcessorEnum.IntegrationSendRule25,
            ProcessorEnum.IntegrationSendRule26, ProcessorEnum.IntegrationSendRule27, ProcessorEnum.IntegrationSendRule36,
            ProcessorEnum.IntegrationLicenseRejectRule110, ProcessorEnum.IntegrationLicenseRejectRule56,
            ProcessorEnum.IntegrationRejectUFBeforeSend
        };

        /// <summary>
        /// Cancel returns, including ones raised from event-process and rejected-event XML. All of
        /// them map to ReturnCancel.
        /// </summary>
        private static List<ProcessorEnum> callReturnCancelProcessTypeList = new List<ProcessorEnum>()
        {
            ProcessorEnum.IntegrationCancelFromCancelProcessRetXml, ProcessorEnum.IntegrationCancelFromCanInuProcessRetXml,ProcessorEnum.IntegrationCancelRule1,
            ProcessorEnum.IntegrationCancelRule11, ProcessorEnum.IntegrationCancelRule15, ProcessorEnum.IntegrationCancelRule18,
            ProcessorEnum.IntegrationCancelRule22, ProcessorEnum.IntegrationCancelRule27, ProcessorEnum.IntegrationCancelRule28,
            ProcessorEnum.IntegrationCancelRule29, ProcessorEnum.IntegrationCancelRule34, ProcessorEnum.IntegrationCancelRule46,
            ProcessorEnum.IntegrationCancelRejected, ProcessorEnum.IntegrationCancelSpecificCStat, ProcessorEnum.IntegrationCancelFromEventProcessRetXml,
            ProcessorEnum.IntegrationCancelFromRejectEventProcessRetXml
        };

        /// <summary>
        /// Error returns, including entry rejections and license rejects as well as conversion and
        /// file-content errors. All of them map to ReturnError.
        /// </summary>
        private static List<ProcessorEnum> callReturnErrorProcessTypeList = new List<ProcessorEnum>()
        {
            ProcessorEnum.IntegrationConversionErrorsSendFromValidateSchema,ProcessorEnum.IntegrationConversionErrorsFromFilter,
            ProcessorEnum.IntegrationCheckFileContentErrorModalFormNotCadastred,ProcessorEnum.IntegrationCheckFileContentErrorBadFormXML,
            ProcessorEnum.IntegrationCheckFileContentErrorInvalidNFeKey,ProcessorEnum.IntegrationCheckFileContentErrorInvalidMDFeKey,
            ProcessorEnum.IntegrationCheckFileContentErrorInvalidCTeKey,ProcessorEnum.IntegrationCheckFileContentErrorInvalidProcEmi,
            ProcessorEnum.IntegrationCheckFileContentErrorFinalTag,ProcessorEnum.IntegrationCheckFileContentErrorInvalidTpEmis,
            ProcessorEnum.IntegrationInvalidNFeNullifyId,ProcessorEnum.IntegrationInvalidCTeNullifyId,
            ProcessorEnum.IntegrationNullifyConversionError, ProcessorEnum.EntryERPIntegrationReject,
            ProcessorEnum.EntryERPIntegrationRejectRule22, ProcessorEnum.EntryERPIntegrationRejectRule24,
            ProcessorEnum.EntryERPIntegrationRejectRule27, ProcessorEnum.EntryERPIntegrationRejectRule37,
            ProcessorEnum.EntryERPIntegrationRejectRule38, ProcessorEnum.EntryERPIntegrationRejectRule39,
            ProcessorEnum.IntegrationLicenseRejectRule159, ProcessorEnum.IntegrationLicenseRejectRule160
        };

        /// <summary>
        /// Nullify returns that map to ReturnInut, whose enable flag is IntegrateReturnNullify.
        /// </summary>
        private static List<ProcessorEnum> callReturnInutProcessTypeList = new List<ProcessorEnum>()
        {
            ProcessorEnum.IntegrationNullifyFromNullifyProcessRetXml,ProcessorEnum.IntegrationNullifyFromCanInuProcessRetXml,ProcessorEnum.IntegrationNullifyRejected,
            ProcessorEnum.IntegrationNullifyRule18, ProcessorEnum.IntegrationNullifyRule27,ProcessorEnum.IntegrationNullifyRule19
        };

        /// <summary>
        /// Both EPEC outcomes, authorized and rejected, map to ReturnEPEC.
        /// </summary>
        private static List<ProcessorEnum> callReturnEPECProcessTypeList = new List<ProcessorEnum>()
        {
            ProcessorEnum.IntegrationEPECAuthorized, ProcessorEnum.IntegrationEPECRejected
        };

        /// <summary>
        /// Event returns that map to ReturnEvent, including consult and checkout types.
        /// </summary>
        private static List<ProcessorEnum> callReturnEventProcessTypeList = new List<ProcessorEnum>()
        {
            ProcessorEnum.IntegrationEventRule1,ProcessorEnum.IntegrationEventRule3,ProcessorEnum.IntegrationEventRule15,
            ProcessorEnum.IntegrationEventRule18,ProcessorEnum.IntegrationEventRule22,ProcessorEnum.IntegrationEventRule24,
            ProcessorEnum.IntegrationEventRule27,ProcessorEnum.IntegrationEventRule28,ProcessorEnum.IntegrationEventRule29,
            ProcessorEnum.IntegrationEventRule30,ProcessorEnum.IntegrationEventRule31,ProcessorEnum.IntegrationEventRule32,
            ProcessorEnum.IntegrationEventRule33,ProcessorEnum.IntegrationEventRule34,ProcessorEnum.IntegrationEventRule35,
            ProcessorEnum.IntegrationConsultEvent,ProcessorEnum.IntegrationConsultEventFromProcess, ProcessorEnum.IntegrationEventSpecificCStat,
            ProcessorEnum.IntegrationEventSpecificCStatForCanInu, ProcessorEnum.IntegrationEventFromEventProcessRetXml,ProcessorEnum.IntegrationEventRule38,
            ProcessorEnum.IntegrationEventRule39, ProcessorEnum.IntegrationCancCheckout, ProcessorEnum.IntegrationEventCheckout
        };

        /// <summary>
        /// Processed-event returns, which map to ReturnProcEvent rather than ReturnEvent.
        /// </summary>
        private static List<ProcessorEnum> callReturnProcEventProcessTypeList = new List<ProcessorEnum>()
        {
            ProcessorEnum.IntegrationProcEventRule35, ProcessorEnum.IntegrationProcEventFromEventProcess, ProcessorEnum.IntegrationEventFromEventProcessProcXml
        };

        /// <summary>
        /// Auditor rejection and return both map to ReturnAuditorNFe.
        /// </summary>
        private static List<ProcessorEnum> callReturnAuditorNFeProcessTypeList = new List<ProcessorEnum>()
        {
            ProcessorEnum.IntegrationAuditorNFeRejection, ProcessorEnum.IntegrationAuditorNFeReturn
        };

        /// <summary>
        /// Returned only by GetProcessorsTypeByIntegrationType for kinds without a list of their
        /// own. Both members are also in the send list, so GetERPIntegrationType maps them to
        /// ReturnSend, not CallAbort.
        /// </summary>
        private static List<ProcessorEnum> callReturnAbortProcessTypeList = new List<ProcessorEnum>()
        {
            ProcessorEnum.IntegrationReturnAborted,ProcessorEnum.IntegrationSendAborted
        };
    }
}
