/*
 * Turns processing data for fiscal documents into the objects each later stage needs, and records
 * the results of processing. Conversion methods copy a processor's DTO into the concrete DTO kind
 * for the next step (CTe, event, Forms, filter or Cold), generating CTe XML data along the way.
 * Other methods build ProcessVO records from DTOs or stored processes, and CreatePendingProcessors
 * rebuilds a stored process into a live processor and routes it to a queue. Bookkeeping methods
 * mark processes Processed, create integration processes, print confirmations and printed
 * statuses, and keep automatic-reprocess statuses per rejection code. Database work goes through
 * _databaseAccessFacade over services in _pool, and each HQL-suffixed method mirrors its twin
 * using HQL service calls.
 */
using log4net;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.ImpressionControl.Interface;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Cold;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Filter;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Forms;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using ConnectorServiceThreadManager = JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads.ConnectorServiceThreadManager;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Base;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Event;
using JalvaTec.eForms.New.Core.Business.Model.VO.FDF;
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.Print;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Batch;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using Spring.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    /// <summary>
    /// Classe de apoio ao tratamento de processos
    /// </summary>
    public class ProcessorHelper : IProcessorHelper
    {
        /// <summary>
        /// Collaborators start as null and are not assigned anywhere in this class, so they must be
        /// set from outside before any method runs; the methods dereference them without null
        /// checks.
        /// </summary>
        protected IOutputConnectionHelper _outputConnectionHelper = null;
        /// <summary>
        /// Creates the integration processes (ERP schema errors, timeout rejects, generic
        /// integrations) that several methods here request.
        /// </summary>
        protected IIntegrationHelper _integrationHelper = null;
        /// <summary>
        /// Entity services for processes, process data, log documents, statuses, printers and
        /// related documents; most calls are wrapped in _databaseAccessFacade.InvokeSingleMethod,
        /// but the schema-fail and auto-reprocess paths call some services directly.
        /// </summary>
        protected IServicesPool _pool = null;
        /// <summary>
        /// CTe XML builder used to enrich document XML (protocol, EPEC registration,
        /// original-document description, reprint message) and to build cancellation XML.
        /// </summary>
        protected IXmlHelperCTe _xmlHelperCTe = null;
        /// <summary>
        /// Runs service calls as single methods or as a batch through a transaction manager; almost
        /// every read and write in this class goes through it.
        /// </summary>
        protected IDatabaseAccessFacade _databaseAccessFacade = null;
        /// <summary>
        /// Decides from TpEmis whether a document is in contingency and whether the job waits for
        /// authorization or denial.
        /// </summary>
        protected IContingencyHelper _contingencyHelper = null;

        /// <see cref="IProcessorHelper.CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum,IProcessorDTO)"/>
        public void CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum integrationProcessType, IProcessorDTO processor)
        {
            // Passes no base process, so the target overload builds the integration from the DTO
            // and uses the processor's own ProcessDataID.
            CreateIntegrationProcessAndFinalizeProcess(integrationProcessType, null, processor, processor.ProcessDataID);
        }

        /// <see cref="IProcessorHelper.CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum,ProcessVO,IProcessorDTO)"/>
        public void CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum integrationProcessType, ProcessVO baseIntegrationProcess, IProcessorDTO processor)
        {
            // With a non-null base process the target overload ignores the processDataId passed
            // here and builds the integration from the job and the base process.
            CreateIntegrationProcessAndFinalizeProcess(integrationProcessType, baseIntegrationProcess, processor, processor.ProcessDataID);
        }

        /// <see cref="IProcessorHelper.CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum,ProcessVO,IProcessorDTO,long)"/>
        public void CreateIntegrationProcessAndFinalizeProcess(ProcessorEnum integrationProcessType, ProcessVO baseIntegrationProcess, IProcessorDTO processor, long processDataId)
        {
            // The transaction manager is taken from the Spring context on each call;
            // CreateIntegrationProcess only queues its steps on it, and they run together in the
            // InvokeTransactionMethods call at the end.
            ITransactionMethodsManager transactionMethodsManager =
              (ITransactionMethodsManager)SpringFactory.SpringContextManager.Instance.GetObject("TransactionMethodsManager");

            // Reloads the current process by ProcessID; the Processed status is written through
            // its own InvokeSingleMethod call, separate from the transaction manager that later
            // carries the integration creation.
            ProcessVO process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetById(processor.ProcessID));
            process.ProcessStatus = ProcessStatusEnum.Processed;
            // Only the ProcessStatus property is passed to UpdateById as the field to update.
            _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.UpdateById(
            process, process.GetPropertyInfo(() => process.ProcessStatus)));

            // The two branches differ in source: without a base process the new integration is
            // built from the DTO and processDataId; with one, from the job and base process. Both
            // start in InProcessing.
            if (baseIntegrationProcess == null)
                _integrationHelper.CreateIntegrationProcess(processor, integrationProcessType, processDataId, transactionMethodsManager, ProcessStatusEnum.InProcessing);
            else
                _integrationHelper.CreateIntegrationProcess(processor.TorrelioJob, baseIntegrationProcess, integrationProcessType, transactionMethodsManager, ProcessStatusEnum.InProcessing);
            // Executes every step queued on the transaction manager above, with NHibernate
            // FlushMode.Auto.
            _databaseAccessFacade.InvokeTransactionMethods(transactionMethodsManager, NHibernate.FlushMode.Auto);
        }

        /// <summary>
        /// Always creates exactly one schema-error integration, the plain kind or the
        /// await-in-contingency kind, and adds an ERP_XML_AUT_SCHEMA_ERROR integration when the job
        /// has a FileIntegration and its config sets GenerateErrorIntegrationOnSchemaFail; a null
        /// transactionMethodsManager is passed through to the integration helper as is.
        /// </summary>
        public void CreateERPIntegrationProcessForSchemaFail(IProcessor sendProcessor, ILog log, ITransactionMethodsManager transactionMethodsManager = null)
        {
            //verifica se documento em contingencia, se o usuario desejar aguardar, 
            //com documento nao autorizado ou denegado, ou que nao aguarda autorizacao 
            //ira gerar integracao de erro por schema invalido

            bool enableErpError = true;

            // The await variant is chosen only when all three checks hold: TpEmis is a contingency
            // type, the helper says to await authorization or denial for this job and document,
            // and the document has no ContingencyInProcess status yet. A failure of any one, for
            // example a non-contingency TpEmis, leaves enableErpError true. A job that is not a
            // TorrelioCteJobVO reaches the helper as null through the as-cast.
            if (_contingencyHelper.IsContingency(sendProcessor.ProcessorData.TpEmis) && 
                _contingencyHelper.ShouldAwaitAuthorizationOrForbidden(sendProcessor.ProcessorData.TorrelioJob as TorrelioCteJobVO, sendProcessor.ProcessorData.LogDocID) &&
                !_pool.LogDocumentStatusService.HasStatus(sendProcessor.ProcessorData.LogDocID,
                        LogDocumentStatusEnum.ContingencyInProcess)
                )
            {
                enableErpError = false;
            }

            if (enableErpError)
            {
                // Plain schema-error integration, used when the document is not waiting in
                // contingency.
                _integrationHelper.CreateIntegrationProcess(sendProcessor.ProcessorData, ProcessorEnum.ERP_SCHEMA_ERROR, transactionMethodsManager,
                    ProcessStatusEnum.InProcessing);
            }
            else
            {
                // Await variant, used when the document is in contingency and the job waits for
                // authorization or denial.
                _integrationHelper.CreateIntegrationProcess(sendProcessor.ProcessorData, ProcessorEnum.ERP_SCHEMA_ERROR_AWAIT_IN_CONTINGENCY, transactionMethodsManager,
                    ProcessStatusEnum.InProcessing);
            }

            // Both casts are unchecked: a job that is not a TorrelioEletronicJobVO and a
            // TorrelioJobVO throws InvalidCastException here, after the first integration call
            // above has already run.
            if (!string.IsNullOrEmpty(((TorrelioEletronicJobVO)sendProcessor.ProcessorData.TorrelioJob).FileIntegration) && 
                ((TorrelioJobVO)sendProcessor.ProcessorData.TorrelioJob).JobConfigXmlObject.Fields.GenerateErrorIntegrationOnSchemaFail)
            {
               _integrationHelper.CreateIntegrationProcess(sendProcessor.ProcessorData, ProcessorEnum.ERP_XML_AUT_SCHEMA_ERROR, transactionMethodsManager,
                    ProcessStatusEnum.InProcessing);
            }
        }

        /// <summary>
        /// HQL twin of CreateERPIntegrationProcessForSchemaFail: the same decision, but it loads
        /// the registry process and its data itself and passes their ids, together with LogDocID,
        /// explicitly to CreateIntegrationProcessHQL.
        /// </summary>
        public void CreateERPIntegrationProcessForSchemaFailHQL(IProcessor sendProcessor, ILog log, ITransactionMethodsManager transactionMethodsManager = null)
        {
            //verifica se documento em contingencia, se o usuario desejar aguardar, 
            //com documento nao autorizado ou denegado, ou que nao aguarda autorizacao 
            //ira gerar integracao de erro por schema invalido

            //processo de registro
            ProcessVO registryProcess = _pool.ProcessService.GetByIdHQL(sendProcessor.ProcessorData.RegistryProcessID);
            // Attaches the registry process's stored data so its Id can be handed to each
            // integration created below.
            registryProcess.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() =>_pool.ProcessDataService.GetByIdHQL(registryProcess.ProcessDataId));
            bool enableErpError = true;
            if (registryProcess != null)
            {
                // Same three-part contingency test as the non-HQL method, using the HQL variants
                // of the await and status checks.
                if (_contingencyHelper.IsContingency(sendProcessor.ProcessorData.TpEmis) &&
                _contingencyHelper.ShouldAwaitAuthorizationOrForbiddenHQL(sendProcessor.ProcessorData.TorrelioJob as TorrelioCteJobVO, sendProcessor.ProcessorData.LogDocID) &&
                !_pool.LogDocumentStatusService.HasStatusHQL(sendProcessor.ProcessorData.LogDocID,
                        LogDocumentStatusEnum.ContingencyInProcess)
                )
                {
                    enableErpError = false;
                }

                if (enableErpError)
                {
                    // Each integration is tied to the registry process and its process data
                    // instead of the sending process.
                    _integrationHelper.CreateIntegrationProcessHQL(sendProcessor.ProcessorData, ProcessorEnum.ERP_SCHEMA_ERROR, registryProcess.ProcessData.Id, 
                        sendProcessor.ProcessorData.LogDocID, registryProcess.Id,  transactionMethodsManager, ProcessStatusEnum.InProcessing);

                }
                else
                {
                    _integrationHelper.CreateIntegrationProcessHQL(sendProcessor.ProcessorData, ProcessorEnum.ERP_SCHEMA_ERROR_AWAIT_IN_CONTINGENCY, registryProcess.ProcessData.Id, 
                        sendProcessor.ProcessorData.LogDocID, registryProcess.Id, transactionMethodsManager,ProcessStatusEnum.InProcessing);
                }

                // Same unchecked casts and condition as in the non-HQL method; the extra
                // integration is created in addition to the one chosen above.
                if (!string.IsNullOrEmpty(((TorrelioEletronicJobVO)sendProcessor.ProcessorData.TorrelioJob).FileIntegration) &&
                    ((TorrelioJobVO)sendProcessor.ProcessorData.TorrelioJob).JobConfigXmlObject.Fields.GenerateErrorIntegrationOnSchemaFail)
                {
                    _integrationHelper.CreateIntegrationProcessHQL(sendProcessor.ProcessorData, ProcessorEnum.ERP_XML_AUT_SCHEMA_ERROR, registryProcess.ProcessData.Id, 
                        sendProcessor.ProcessorData.LogDocID, registryProcess.Id, transactionMethodsManager, ProcessStatusEnum.InProcessing);
                }
            }
        }

        /// <summary>
        /// Builds, but does not save, an already Processed STORE_FDF_FILE process whose data holds
        /// the FDF mounted from the document's XML data; it returns null when no XML data exists or
        /// can be produced.
        /// </summary>
        public ProcessVO CreateStoreFDFProcessor(IProcessorDTO process)
        {
            // Uses the DTO's XmlData when present. Otherwise it generates data, which works only
            // for CTe jobs, so a non-CTe DTO without XmlData returns null below.
            string xmlData = string.IsNullOrEmpty(process.XmlData) ? GetXmlData(process) : process.XmlData;

            if (string.IsNullOrEmpty(xmlData))
                return null;

            // The generator is given the XML data, and its Mount result becomes the process data's
            // DocumentLegacy.
            FdfGenerator generator = new FdfGenerator(xmlData);

            // The process copies the job, connection, log document and registry ids from the DTO;
            // the file name is fixed, not taken from the input file.
            ProcessVO formsProcess = new ProcessVO
            {
                Job = process.TorrelioJob,
                ConnectionId = process.ConnectionID,
                LogDocId = process.LogDocID,
                RegistryProcessId = process.RegistryProcessID,
                Kind = ProcessorEnum.STORE_FDF_FILE,
                ProcessStatus = ProcessStatusEnum.Processed,
                ProcessData = new ProcessDataVO
                {
                    ProcessFileName = "PlataformaTORRELIO_FDF_Emissao.xml",
                    DocumentLegacy = generator.Mount()
                }
            };

            return formsProcess;
        }

        /// <summary>
        /// Generates CTe XML data for a DTO whose job is a TorrelioCteJobVO; for any other job type
        /// it returns string.Empty, which callers treat as no data.
        /// </summary>
        private string GetXmlData(IProcessorDTO processor)
        {
            string xmlData = string.Empty;
            if (processor.TorrelioJob is TorrelioCteJobVO)
            {
                CTeXmlDataParameters parameters = new CTeXmlDataParameters();

                // Fills the job- and printer-driven settings first; the assignments after it then
                // set the document-specific values.
                XMLDataUtil.FillConvertCTeXmlDataVO(parameters, processor.TorrelioJob.Id, processor.PrinterId);

                // Combines the document XML with the authorization XML through GetXmlWithNprot
                // before generation.
                parameters.Xml = JalvaTec.Services.Util.HelperXml.GetXmlWithNprot(processor.eXml, processor.eAutXml);
                parameters.ExtraDoc = processor.ExtraDoc;
                parameters.DocumentKey = processor.DocumentKey;

                // Any TpEmis other than "1" sets all three contingency print totals to 1; with "1"
                // they keep whatever FillConvertCTeXmlDataVO set. Example: TpEmis "5" gives
                // ContingencyFSDATotalPrint, ContingencyGeneralEPECTotalPrint and
                // ContingencyTotalPrint all equal to 1.
                if (processor.TpEmis != "1")
                {
                    parameters.ContingencyFSDATotalPrint = 1;
                    parameters.ContingencyGeneralEPECTotalPrint = 1;
                    parameters.ContingencyTotalPrint = 1;
                }

                // Produces the XML data string from the filled parameters.
                xmlData = XmlDataService.GetXmlDataCTe(parameters);
            }

            return xmlData;
        }

        /// <summary>
        /// One print-confirmation (FormsReceive) process per document sent to the Forms server, on
        /// the alternative connection when one was used, and the print job the print control
        /// follows for it. Correction-letter events get none unless their input is a "-ped-bol" file.
        /// </summary>
        public void CreateFormsReceiveProcessors(FormConnectionVO alternativeConnection, Dictionary<IReceivePrintProcessDTO, ProcessVO> formsReceiveProcessDic, List<IProcessorDTO> processorsList)
        {
            // All messages go to the Forms log.
            var log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);

            // One session scope holds every creation in the loop, so the single Flush at the end
            // writes them together.
            using (SessionHelper.CreateSessionScope())
            {
                // The foreach casts each IProcessorDTO to ProcessorDTO, so an element of another
                // implementation throws InvalidCastException.
                foreach (ProcessorDTO processor in processorsList)
                {
                    // Plain substring tests: the tag must appear exactly as written, and a null
                    // ExtraDoc or InputFileName throws here.
                    if (processor.ExtraDoc.Contains("<formulario>EVTCCE</formulario>") && !processor.InputFileName.Contains("-ped-bol"))
                        continue;

                    log.DebugFormat("criando processo de confirmação de impressão para o documento: {0}", processor.DocumentNumber);

                    // A non-null alternative connection is used for every document in the list;
                    // otherwise each document's own OutputConnection must be a FormConnectionVO or
                    // the cast throws.
                    FormConnectionVO connection = alternativeConnection ?? (FormConnectionVO)processor.OutputConnection;

                    // GetProcessVO loads the process data, log document and registry process by id
                    // and sets Waiting; the status is overridden before saving so the confirmation
                    // starts as NotProcessed.
                    ProcessVO process = GetProcessVO(connection, ProcessorEnum.FormsReceive, processor);
                    process.ProcessStatus = ProcessStatusEnum.NotProcessed;
                    // The saved entity returned by Create replaces the local instance that the
                    // dictionary stores below.
                    process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.Create(process));

                    // The print job carries what the print control needs to follow this document:
                    // key, log document, connection and destination, and a status kind from
                    // GetPrintStatusKind.
                    var printJob = new JalvaTec.eForms.New.Core.Business.DTO.Print.ReceivePrintProcessDTO
                    {
                        DocumentKey = processor.DocumentKey,
                        Kind = GetPrintStatusKind(processor),
                        LogDocID = processor.LogDocID,
                        StartDate = DateTime.Now,
                        ConnectionID = connection.Id,
                        DestAddress = connection.DestAddress
                    };

                    // Only electronic jobs carry FileIntegration and Integration; for other jobs
                    // these stay unset on the print job.
                    if (processor.TorrelioJob is TorrelioEletronicJobVO)
                    {
                        printJob.FileIntegration = ((TorrelioEletronicJobVO)processor.TorrelioJob).FileIntegration;
                        printJob.Integration = ((TorrelioEletronicJobVO)processor.TorrelioJob).Integration;
                    }

                    // Indexer assignment, so a print job equal to an existing key replaces its
                    // process instead of throwing as Add would.
                    formsReceiveProcessDic[printJob] = process;
                }

                // The print-confirmation processes are written before their print jobs go to the print control (ids
                // drawn from a sequence leave the insert to the flush).
                SessionHelper.GetCurrentSession().Flush();
            }
        }

        /// <summary>
        /// For each document except correction-letter events, writes a printed LogDocumentPrint row
        /// stamped with the current time and then a success message and Printed status. Documents
        /// whose log document no longer exists are skipped, and any exception is logged so the loop
        /// goes on with the next document.
        /// </summary>
        public void InsertStatusPrintedDocument(List<IProcessorDTO> processorsList)
        {
            var log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);

            foreach (IProcessorDTO processor in processorsList)
            {
                // Unlike CreateFormsReceiveProcessors, the "-ped-bol" input name gives no
                // exception here: every EVTCCE event is skipped.
                if (processor.ExtraDoc.Contains("<formulario>EVTCCE</formulario>"))
                {
                    //não gera o tratamento para evento de carta de correção eletrônica.
                    continue;
                }

                log.DebugFormat("Inserindo status de impresso com base na configuração de confirmação de impressão antecipada para o documento: {0}", processor.DocumentNumber);
                LogDocumentPrintVO docPrinted = new LogDocumentPrintVO();
                try
                {
                    // Copied into a local so the lambdas below capture one plain value.
                    long logDocId = processor.LogDocID;

                    // Checks existence first so LoadById is not called for a log document that is
                    // gone.
                    var hasLogDoc = _databaseAccessFacade.InvokeSingleMethod<bool>(() => _pool.LogDocumentService.LogDocExists(logDocId));

                    if (!hasLogDoc)
                    {
                        continue;
                    }

                    docPrinted.LogDocument = _databaseAccessFacade.InvokeSingleMethod<LogDocumentVO>(() => _pool.LogDocumentService.LoadById(logDocId));

                    docPrinted.PrintedStatus = true;
                    docPrinted.PrintedDate = DateTime.Now;

                    // The print row is created before the message and status; an exception from
                    // InsertLogMessageAndStatus is caught below after this Create call has already
                    // run.
                    _databaseAccessFacade.InvokeSingleMethod<LogDocumentPrintVO>(() => _pool.LogDocumentPrintService.Create(docPrinted));

                    this.InsertLogMessageAndStatus(processor);
                }
                catch (Exception e)
                {
                    // The exception is only logged; nothing is rethrown and the loop continues.
                    log.ErrorFormat("O documento ID {0} não foi atualizado na base. Detalhes: {1}", processor.LogDocID, ExceptionHelper.FormatExceptionMsg(e));
                }
            }
        }

        /// <summary>
        /// Método para inserir mensagem e status.
        /// </summary>
        /// <param name="processor">objeto de DTO</param>
        private void InsertLogMessageAndStatus(IProcessorDTO processor)
        {
            // Cria as mensagens e os status.
            ProcessVO process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.LoadById(processor.ProcessID));
            // Both entities are loaded so the message and the status are attached to this process
            // and log document.
            LogDocumentVO logDocument = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.LoadById(processor.LogDocID));

            // GetHashCode on the enum value yields its integer value, which serves as the message
            // code.
            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Sucesso, eFormsMessages.Messages.DocumentoImpresso.GetHashCode(), null));
            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, null, LogDocumentStatusEnum.Printed));
        }

        /// <see cref="IProcessorHelper.GetListProcess(List{IProcessor})"/>
        public List<ProcessVO> GetListProcess(List<IProcessor> processors)
        {
            // One GetById per processor, in list order, so the result lines up by index with the
            // input list.
            List<ProcessVO> lstProcess = new List<ProcessVO>();

            processors.ForEach(processor => lstProcess.Add
                (_databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetById(processor.ProcessorData.ProcessID))));

            return lstProcess;
        }
        #region TP PROCESSOS
        /// <see cref="IProcessorHelper.GetSpecificProcessor(ProcessorEnum,IProcessorDTO,OutputConnectionVO)"/>
        public IProcessorDTO GetSpecificProcessor(ProcessorEnum type, IProcessorDTO processor,
            OutputConnectionVO connection = null, long connectionId = -1)
        {
            // Chooses the concrete DTO by processor type: CTe kinds give CTeProcessorDTO on a CTe
            // connection, CTe event kinds give EventProcessorDTO with an event type, the two Forms
            // generator kinds give FormsProcessorDTO on a Form connection, FILTER_XML gives
            // FilterProcessorDTO on a File connection, and every other type falls into the Cold
            // DTO. It then copies the shared fields and resolves the output connection.
            ProcessorDTO returnDto = new ProcessorDTO();

            if (returnDto.Event == null)
                returnDto.Event = new EventVO();

            OutputConnectionType connType;

            //CONVERTER CTE
            if (type.IsEqualsAny(ProcessorEnum.CTeSend, ProcessorEnum.IMPRESSION_CTE, ProcessorEnum.IMPRESSION_CTE_EPEC, ProcessorEnum.IMPRESSION_CTE_FSDA, ProcessorEnum.IMPRESSION_CTE_SVC,
                ProcessorEnum.ECAC_REQUEST_CTE, ProcessorEnum.ECAC_STATUS_GENERATION_CTE, ProcessorEnum.ECAC_STATUS_INUTILIZED_CTE,
                ProcessorEnum.ECAC_REQUEST_CTE_DATA, ProcessorEnum.IMPRESSION_CTE_OS))
            {
                returnDto = new CTeProcessorDTO();
                connType = OutputConnectionType.CTe;
            }
            //EVENTOS DE CTE
            else if (type.IsEqualsAny(ProcessorEnum.CTE_EVENT_CARTA_CORRECAO, ProcessorEnum.CTE_EVENT_CONH_ARMAZEM, ProcessorEnum.CTE_EVENT_CONH_TRANS_AEREO, 
                ProcessorEnum.CTE_EVENT_INCORPORACAO, ProcessorEnum.CTE_EVENT_PRESTACAO_SERVICO, ProcessorEnum.CTE_EVENT_DEST_OP_NAO_REAL,
                ProcessorEnum.CTE_EVENT_GTV_IDA, ProcessorEnum.CTE_EVENT_GTV_RETORNO, ProcessorEnum.CTE_EVENT_EPEC_CONTINGENCY, ProcessorEnum.CTE_EVENT_CONTINGENCY_FSDA))
            {
                returnDto = new EventProcessorDTO();
                ((EventProcessorDTO)returnDto).Event = new EventVO();
                // GTV_IDA and GTV_RETORNO both map to CTeGTV, and EPEC_CONTINGENCY and
                // CONTINGENCY_FSDA both map to CTeEPEC; CTE_EVENT_INCORPORACAO and
                // CTE_EVENT_DEST_OP_NAO_REAL have no case, so their TpEvento stays as the new
                // EventVO leaves it.
                switch (type)
                {
                    case ProcessorEnum.CTE_EVENT_CARTA_CORRECAO : ((EventProcessorDTO)returnDto).Event.TpEvento = EventEnum.CTeCCe; break;
                    case ProcessorEnum.CTE_EVENT_CONH_ARMAZEM : ((EventProcessorDTO)returnDto).Event.TpEvento = EventEnum.CTeDeliveryReceipt; break;
                    case ProcessorEnum.CTE_EVENT_CONH_TRANS_AEREO : ((EventProcessorDTO)returnDto).Event.TpEvento = EventEnum.CTeMultimodal; break;
                    case ProcessorEnum.CTE_EVENT_PRESTACAO_SERVICO: ((EventProcessorDTO)returnDto).Event.TpEvento = EventEnum.CTeServiceDeliveryInDisagreement; break;
                    case ProcessorEnum.CTE_EVENT_GTV_RETORNO: ((EventProcessorDTO)returnDto).Event.TpEvento = EventEnum.CTeGTV; break;
                    case ProcessorEnum.CTE_EVENT_GTV_IDA: ((EventProcessorDTO)returnDto).Event.TpEvento = EventEnum.CTeGTV; break;
                    case ProcessorEnum.CTE_EVENT_EPEC_CONTINGENCY: ((EventProcessorDTO)returnDto).Event.TpEvento = EventEnum.CTeEPEC; break;
                    case ProcessorEnum.CTE_EVENT_CONTINGENCY_FSDA: ((EventProcessorDTO)returnDto).Event.TpEvento = EventEnum.CTeEPEC; break;
                }
                connType = OutputConnectionType.CTe;
            }
            //PROCESSO FORMS
            else if (type == ProcessorEnum.INSERT_DOCUMENT_TO_FORMS_GENERATOR || type == ProcessorEnum.REPRINT_DOCUMENT_TO_FORMS_GENERATOR)
            {
                returnDto = new FormsProcessorDTO();
                connType = OutputConnectionType.Form;
            } //PROCESSO FILTRO
            else if (type == ProcessorEnum.FILTER_XML)
            {
                returnDto = new FilterProcessorDTO();
                connType = OutputConnectionType.File;
            }//PROCESSO COLD
            else
            {
                // Fallback for every type not listed above, including
                // ECAC_PROPOSALS_GENERATION_CTE and the Cold application kinds.
                returnDto = new ColdProcessorDTO();
                connType = OutputConnectionType.Cold;
            }


            returnDto.InputFileName = processor.InputFileName;

            // ECAC_PROPOSALS_GENERATION_CTE is not in the CTe list, so it always reaches the Cold
            // branch and the as-cast yields a ColdProcessorDTO here.
            if (type == ProcessorEnum.ECAC_PROPOSALS_GENERATION_CTE)
                (returnDto as ColdProcessorDTO).IsForbidden = true;

            returnDto.ProcessID = processor.ProcessID;
            returnDto.ProcessDataID = processor.ProcessDataID;
            returnDto.QueueManager = processor.QueueManager;
            returnDto.eXml = processor.eXml;
            returnDto.PrinterId = processor.PrinterId;
            returnDto.IsContingency = processor.IsContingency;

            // A Forms DTO for a form job takes the raw document XML as its ready XML data, so no
            // generation happens later.
            if (returnDto is FormsProcessorDTO && processor.TorrelioJob is TorrelioFormJobVO)
                returnDto.XmlData = processor.eXml;

            // Three filter cases by the XML content. With "<infNFe", DocumentTxt comes from the
            // DTO, or, when that is empty, from the registry process's stored DocumentLegacy. With
            // "<infCanc", DocumentTxt is copied as is. Otherwise DocumentTxt becomes the incoming
            // eXml and eXml is replaced by the registry process's DocumentLegacy, so the two
            // fields trade contents.
            if(returnDto is FilterProcessorDTO && processor.TorrelioJob is TorrelioFilterJobVO)
            {
                if(processor.eXml.Contains("<infNFe"))
                {
                    if (string.IsNullOrEmpty(processor.DocumentTxt))
                    {
                        // The registry process is loaded first, then its data by ProcessDataId,
                        // because DocumentLegacy lives on the data record.
                        var formsProcess = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetById(processor.RegistryProcessID));
                        formsProcess.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(formsProcess.ProcessDataId));
                        returnDto.DocumentTxt = formsProcess.ProcessData.DocumentLegacy;
                    }
                    else
                        returnDto.DocumentTxt = processor.DocumentTxt;
                }
                else
                {
                    if (processor.eXml.Contains("<infCanc"))
                    {
                        returnDto.DocumentTxt = processor.DocumentTxt;
                    }
                    else
                    {
                        // Same two-step load as above; here the stored text becomes eXml instead
                        // of DocumentTxt.
                        var formsProcess = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetById(processor.RegistryProcessID));
                        formsProcess.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(formsProcess.ProcessDataId));
                        returnDto.DocumentTxt = processor.eXml;
                        returnDto.eXml = formsProcess.ProcessData.DocumentLegacy;
                    }
                }
            }

            returnDto.TorrelioJob = processor.TorrelioJob;
            returnDto.RegistryProcessID = processor.RegistryProcessID;
            returnDto.DocumentKey = processor.DocumentKey;
            returnDto.DocumentNumber = processor.DocumentNumber;

            // Connection priority: an explicit connection wins; otherwise
            // INSERT_DOCUMENT_TO_FORMS_GENERATOR with a positive connectionId loads that
            // connection by id; otherwise the helper resolves one from the DTO, the connection
            // type chosen above and connectionId (default -1).
            if (connection != null)
            {
                returnDto.OutputConnection = connection;
            }
            else if (type == ProcessorEnum.INSERT_DOCUMENT_TO_FORMS_GENERATOR && connectionId > 0)
            {
                returnDto.OutputConnection = _databaseAccessFacade.InvokeSingleMethod(() => _pool.OutputConnectionService.GetById(connectionId));
            }
            else
            {
                returnDto.OutputConnection = _outputConnectionHelper.GetOutputConnection(processor, connType, connectionId);
            }

            returnDto.LogDocID = processor.LogDocID;
            returnDto.Reprocess = processor.Reprocess;
            returnDto.eAutXml = processor.eAutXml;
            returnDto.ExtraDoc = processor.ExtraDoc;
            returnDto.DocSearchProtocol = processor.DocSearchProtocol;

            return returnDto;
        }

        /// <summary>
        /// Shortcut: no dynamic printer, no contingency and XML generation allowed.
        /// </summary>
        public IFormsProcessorDTO GetFormsProcessorDTO(IProcessor processor, OutputConnectionVO outConn, ref string xmlData)
        {
            return GetFormsProcessorDTO(processor.ProcessorData, outConn, ref xmlData, false, false, false);
        }
        /// <summary>
        /// Passes notGenerateXmlData as false, so a CTe job without XML data gets it generated.
        /// </summary>
        public IFormsProcessorDTO GetFormsProcessorDTO(IProcessor processor, OutputConnectionVO outConn, ref string xmlData, bool chooseDynamicPrinter, bool contingencyTpEmis)
        {
            return GetFormsProcessorDTO(processor.ProcessorData, outConn, ref xmlData, chooseDynamicPrinter, contingencyTpEmis, false);
        }
        /// <summary>
        /// Builds an intermediate DTO whose XML comes from the stored process data (RetXml as
        /// eAutXml, DocumentLegacy as eXml) and whose other fields come from newProcessor, then
        /// hands it to the main overload, which copies them again into the FormsProcessorDTO it
        /// returns.
        /// </summary>
        public IFormsProcessorDTO GetFormsProcessorDTO(ProcessDataVO processData, IProcessor newProcessor, OutputConnectionVO outConn, ref string xmlData, bool chooseDynamicPrinter, bool contingencyTpEmis)
        {
            ProcessorDTO returnDto = new FormsProcessorDTO();

            returnDto.eAutXml = processData.RetXml;

            returnDto.eXml = processData.DocumentLegacy;


            returnDto.TorrelioJob = newProcessor.ProcessorData.TorrelioJob;

            returnDto.ExtraDoc = newProcessor.ProcessorData.ExtraDoc;

            returnDto.InputFileName = newProcessor.ProcessorData.InputFileName;

            returnDto.QueueManager = newProcessor.ProcessorData.QueueManager;

            returnDto.RegistryProcessID = newProcessor.ProcessorData.RegistryProcessID;

            returnDto.OutputConnection = outConn;

            returnDto.LogDocID = newProcessor.ProcessorData.LogDocID;

            returnDto.DocumentKey = newProcessor.ProcessorData.DocumentKey;

            returnDto.DocumentNumber = newProcessor.ProcessorData.DocumentNumber;

            returnDto.PrinterId = newProcessor.ProcessorData.PrinterId;

            returnDto.ProcessDataID = newProcessor.ProcessorData.ProcessDataID;

            return GetFormsProcessorDTO(returnDto, outConn, ref xmlData, chooseDynamicPrinter, contingencyTpEmis, false);
        }


        /// <summary>
        /// Main Forms conversion. It copies the DTO, optionally swaps in a dynamic printer, then
        /// settles XmlData: a given xmlData survives only if no formulary is both RuntimeChoiced
        /// and NotPrint, and it is marked as an invalid reprint when the document lacks Authorized
        /// status. Without xmlData, a CTe job gets fresh data unless notGenerateXmlData is set. Any
        /// exception is logged and null is returned, meaning no print process.
        /// </summary>
        public IFormsProcessorDTO GetFormsProcessorDTO(IProcessorDTO processor, OutputConnectionVO outConn, ref string xmlData, bool chooseDynamicPrinter, bool contingencyTpEmis, bool notGenerateXmlData)
        {
            try
            {
                //CONVERT CTE -> FORMS
                var returnDto = new FormsProcessorDTO();

                returnDto.eAutXml = processor.eAutXml;

                returnDto.eXml = processor.eXml;

                returnDto.TorrelioJob = processor.TorrelioJob;

                returnDto.ExtraDoc = processor.ExtraDoc;

                returnDto.InputFileName = processor.InputFileName;

                returnDto.QueueManager = processor.QueueManager;

                returnDto.RegistryProcessID = processor.RegistryProcessID;

                returnDto.OutputConnection = outConn;

                returnDto.LogDocID = processor.LogDocID;

                returnDto.DocumentKey = processor.DocumentKey;

                returnDto.DocumentNumber = processor.DocumentNumber;

                returnDto.PrinterId = processor.PrinterId;

                returnDto.ProcessDataID = processor.ProcessDataID;

                // The printer key is read under dadosAdic in AddDataXml: ContingencyPrinterKey
                // when contingencyTpEmis is set, PrinterKey otherwise. A key that maps to a
                // printer replaces PrinterId and clears xmlData so the data is generated again for
                // that printer.
                if (chooseDynamicPrinter)
                {
                    string printerKey = string.Empty;

                    if (!String.IsNullOrEmpty(returnDto.AddDataXml))
                    {
                        XDocument xdoc = XDocument.Parse(returnDto.AddDataXml);
                        if (contingencyTpEmis)
                        {
                            // The Contains check keeps FindChild from being called when the tag is
                            // absent; printerKey then stays empty and no lookup happens.
                            if (returnDto.AddDataXml.Contains("<ContingencyPrinterKey>"))
                                printerKey = xdoc.FindElement("dadosAdic").FindChild("ContingencyPrinterKey").ValueOrDefault();
                        }
                        else
                        {
                            if (returnDto.AddDataXml.Contains("<PrinterKey>"))
                                printerKey = xdoc.FindElement("dadosAdic").FindChild("PrinterKey").ValueOrDefault();
                        }
                    }

                    if (!string.IsNullOrEmpty(printerKey))
                    {
                        PrinterVO printer = _databaseAccessFacade.InvokeSingleMethod(() => _pool.PrinterKeyService.GetPrinterByPrinterKey(printerKey));
                        if (printer != null)
                        {
                            // xmlData is a ref parameter, so clearing it here also changes the
                            // caller's string and routes this call into regeneration below.
                            xmlData = String.Empty;
                            returnDto.PrinterId = printer.Id;
                        }
                    }
                }

                // Stops at the first formulary that is both RuntimeChoiced and NotPrint and
                // empties xmlData. The cast to TorrelioEletronicJobVO throws for other job types,
                // and the catch turns that into a null result.
                if (!string.IsNullOrEmpty(xmlData))
                {
                    foreach ( FormularyVO formulary in((TorrelioEletronicJobVO)processor.TorrelioJob).Formularys)
                    {
                        if ( formulary.RuntimeChoiced && formulary.NotPrint)
                        {
                            xmlData = String.Empty;
                            break;
                        }
                        if (string.IsNullOrEmpty(xmlData))
                        {
                            break;
                        }
                    }
                }

                if (!String.IsNullOrEmpty(xmlData))
                {
                    // Only a document without Authorized status has its data rewritten: every
                    // "MSG_REPRINT" becomes "MSG_REPRINT_INVALID" and the result is stored in
                    // XmlData. For an authorized document the ref xmlData keeps its value but
                    // XmlData stays unset.
                    if (_databaseAccessFacade.InvokeSingleMethod(() => !_pool.LogDocumentStatusService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Authorized)))
                    {
                        xmlData = xmlData.Replace("MSG_REPRINT", "MSG_REPRINT_INVALID");
                        returnDto.XmlData = xmlData;
                    }
                }
                else if (returnDto.TorrelioJob is TorrelioCteJobVO && !notGenerateXmlData)
                {
                    // Each XML step takes the previous step's output, in this order: protocol
                    // merge, EPEC registration number, original-document description, reprint
                    // message.
                    CTeXmlDataParameters parameters = new CTeXmlDataParameters();

                    XMLDataUtil.FillConvertCTeXmlDataVO(parameters, returnDto.TorrelioJob.Id, returnDto.PrinterId);
                    parameters.VerifyNotPrintFormulary = true;
                    parameters.FilePath = returnDto.InputFileName;

                    parameters.Xml = _xmlHelperCTe.GetXmlWithNprot(returnDto.eXml, returnDto.eAutXml);
                    parameters.Xml = _xmlHelperCTe.GetXmlWithNRegEPEC(returnDto, parameters.Xml);

                    // The parent log document of a related document is needed to describe the
                    // original document in the XML.
                    var doc = _databaseAccessFacade.InvokeSingleMethod(()
                    => _pool.RelatedDocumentService.GetParentLogDoc(processor.LogDocID));
                    var hasCancStatus = _databaseAccessFacade.InvokeSingleMethod(()
                                                => _pool.LogDocumentStatusService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Authorized));

                    parameters.Xml = _xmlHelperCTe.GetXmlWithDescDocOriginal(processor.LogDocID, parameters.Xml, doc);

                    // The reprint message comes from the cached print configuration; LogDocID and
                    // true are passed here, while the Cold path passes -1 and false.
                    parameters.Xml = _xmlHelperCTe.GetXmlWithRePrintMessage(processor.LogDocID, parameters.Xml, GeneralSettingsCache.PrintConfig.XmlObject.MsgRePrint, true, hasCancStatus);
                    parameters.ExtraDoc = returnDto.ExtraDoc;

                    parameters.DocumentKey = returnDto.DocumentKey;
                    // Codes are turned into text for Forms output; the Cold path keeps them as
                    // codes.
                    parameters.ConvertCodesToString = true;

                    // The generated data goes both to the ref xmlData and to XmlData.
                    xmlData = XmlDataService.GetXmlDataCTe(parameters);
                    returnDto.XmlData = xmlData;
                }
                return returnDto;
            }
            catch (Exception e)
            {
                // The message says no print process will be created; the caller sees this as a
                // null return.
                var log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);
                log.ErrorFormat("Erro criando FormsProcessorVO para documento {0}. Não será criado processo de impressão. Detalhes: {1}", processor.DocumentKey, ExceptionHelper.FormatExceptionMsg(e));
                return null;
            }

        }

        /// <summary>
        /// HQL twin of the main Forms conversion. It requires a CTeProcessorDTO (any other type
        /// throws and returns null through the catch), takes the printer from the CTe job's
        /// formulary config, using the contingency printer when contingencyTpEmis is set, and falls
        /// back to the DTO's PrinterId only when the job is null. Lookups use HQL services.
        /// </summary>
        public IFormsProcessorDTO GetFormsProcessorDTOHQL(IProcessorDTO processor, OutputConnectionVO outConn, ref string xmlData, bool chooseDynamicPrinter, bool contingencyTpEmis, bool notGenerateXmlData)
        {
            try
            {
                long printerId = 0;
                CTeProcessorDTO cteprocessor = (CTeProcessorDTO)processor;
                TorrelioCteJobVO job = (TorrelioCteJobVO)cteprocessor.TorrelioJob;
                // Casting a null job yields null instead of throwing, which is how the fallback to
                // the DTO's printer is reached.
                if (job != null)
                {
                    if (contingencyTpEmis)
                        printerId = job.CteFormularyConfigXmlObject.Fields.PrinterContingencyId;
                    else
                        printerId = job.CteFormularyConfigXmlObject.Fields.PrinterId;
                }
                else
                {
                    printerId = processor.PrinterId;
                }
                var returnDto = new FormsProcessorDTO
                {
                    eAutXml = processor.eAutXml,

                    eXml = processor.eXml,

                    TorrelioJob = processor.TorrelioJob,

                    ExtraDoc = processor.ExtraDoc,

                    InputFileName = processor.InputFileName,

                    QueueManager = processor.QueueManager,

                    RegistryProcessID = processor.RegistryProcessID,

                    OutputConnection = outConn,

                    LogDocID = processor.LogDocID,

                    DocumentKey = processor.DocumentKey,

                    DocumentNumber = processor.DocumentNumber,

                    PrinterId = printerId,

                    ProcessDataID = processor.ProcessDataID
                };


                if (chooseDynamicPrinter)
                {
                    string printerKey = string.Empty;

                    if (!String.IsNullOrEmpty(returnDto.AddDataXml))
                    {
                        XDocument xdoc = XDocument.Parse(returnDto.AddDataXml);
                        if (contingencyTpEmis)
                        {
                            if (returnDto.AddDataXml.Contains("<ContingencyPrinterKey>"))
                                printerKey = xdoc.FindElement("dadosAdic").FindChild("ContingencyPrinterKey").ValueOrDefault();
                        }
                        else
                        {
                            if (returnDto.AddDataXml.Contains("<PrinterKey>"))
                                printerKey = xdoc.FindElement("dadosAdic").FindChild("PrinterKey").ValueOrDefault();
                        }
                    }

                    if (!string.IsNullOrEmpty(printerKey))
                    {
                        // Same key rule as the non-HQL method, with the printer looked up through
                        // the HQL variant.
                        PrinterVO printer = _databaseAccessFacade.InvokeSingleMethod(() => _pool.PrinterKeyService.GetPrinterByPrinterKeyHQL(printerKey));
                        if (printer != null)
                        {
                            xmlData = String.Empty;
                            returnDto.PrinterId = printer.Id;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(xmlData))
                {
                    // Same unchecked cast to TorrelioEletronicJobVO; a failure is caught below and
                    // returns null.
                    foreach (FormularyVO formulary in ((TorrelioEletronicJobVO)processor.TorrelioJob).Formularys)
                    {
                        if (formulary.RuntimeChoiced && formulary.NotPrint)
                        {
                            xmlData = String.Empty;
                            break;
                        }
                        if (string.IsNullOrEmpty(xmlData))
                        {
                            break;
                        }
                    }
                }

                if (!String.IsNullOrEmpty(xmlData))
                {
                    // Same reprint rewrite as the non-HQL method, with the Authorized status
                    // checked through HQL.
                    if (_databaseAccessFacade.InvokeSingleMethod(() => !_pool.LogDocumentStatusService.HasStatusHQL(processor.LogDocID, LogDocumentStatusEnum.Authorized)))
                    {
                        xmlData = xmlData.Replace("MSG_REPRINT", "MSG_REPRINT_INVALID");
                        returnDto.XmlData = xmlData;
                    }
                }
                else if (returnDto.TorrelioJob is TorrelioCteJobVO && !notGenerateXmlData)
                {
                    CTeXmlDataParameters parameters = new CTeXmlDataParameters();

                    XMLDataUtil.FillConvertCTeXmlDataVO(parameters, returnDto.TorrelioJob.Id, returnDto.PrinterId);
                    // Read before the XML is built here, while the non-HQL method reads it after
                    // the parent document lookup; both feed it to GetXmlWithRePrintMessageHQL.
                    var hasCancStatus = _databaseAccessFacade.InvokeSingleMethod(()
                                                => _pool.LogDocumentStatusService.HasStatusHQL(processor.LogDocID, LogDocumentStatusEnum.Authorized));
                    parameters.VerifyNotPrintFormulary = true;
                    parameters.FilePath = returnDto.InputFileName;

                    parameters.Xml = _xmlHelperCTe.GetXmlWithNprot(returnDto.eXml, returnDto.eAutXml);
                    // Same step order as the non-HQL method, each step through its HQL variant.
                    parameters.Xml = _xmlHelperCTe.GetXmlWithNRegEPECHQL(returnDto, parameters.Xml);

                    var doc = _databaseAccessFacade.InvokeSingleMethod(()
                    => _pool.RelatedDocumentService.GetParentLogDocHQL(processor.LogDocID));

                    parameters.Xml = _xmlHelperCTe.GetXmlWithDescDocOriginalHQL(processor.LogDocID, parameters.Xml, doc);

                    parameters.Xml = _xmlHelperCTe.GetXmlWithRePrintMessageHQL(processor.LogDocID, parameters.Xml, GeneralSettingsCache.PrintConfig.XmlObject.MsgRePrint, true, hasCancStatus);
                    parameters.ExtraDoc = returnDto.ExtraDoc;

                    parameters.DocumentKey = returnDto.DocumentKey;
                    parameters.ConvertCodesToString = true;

                    xmlData = XmlDataService.GetXmlDataCTe(parameters);
                    returnDto.XmlData = xmlData;
                }
                return returnDto;
            }
            catch (Exception e)
            {
                var log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);
                log.ErrorFormat("Erro criando FormsProcessorVO para documento {0}. Não será criado processo de impressão. Detalhes: {1}", processor.DocumentKey, ExceptionHelper.FormatExceptionMsg(e));
                return null;
            }

        }

        /// <summary>
        /// Shortcut with the dynamic printer disabled.
        /// </summary>
        public IProcessorDTO GetProcessorDTO(IProcessor processor)
        {
            return GetProcessorDTO(processor, false);
        }
        /// <summary>
        /// Builds a plain ProcessorDTO; ProcessID, ProcessDataID and OutputConnection are not
        /// copied. With chooseDynamicPrinter, AddDataXml is parsed without a prior empty check, so
        /// it must hold valid XML or XDocument.Parse throws; IsContingency picks which key is read.
        /// </summary>
        public IProcessorDTO GetProcessorDTO(IProcessor processor, bool chooseDynamicPrinter)
        {
            //CONVERT CTE -> FORMS
            ProcessorDTO returnDto = new ProcessorDTO();

            returnDto.eAutXml = processor.ProcessorData.eAutXml;

            returnDto.eXml = processor.ProcessorData.eXml;

            returnDto.TorrelioJob = processor.ProcessorData.TorrelioJob;

            returnDto.ExtraDoc = processor.ProcessorData.ExtraDoc;

            returnDto.InputFileName = processor.ProcessorData.InputFileName;

            returnDto.QueueManager = processor.ProcessorData.QueueManager;

            returnDto.RegistryProcessID = processor.ProcessorData.RegistryProcessID;

            returnDto.LogDocID = processor.ProcessorData.LogDocID;

            returnDto.DocumentKey = processor.ProcessorData.DocumentKey;

            returnDto.DocumentNumber = processor.ProcessorData.DocumentNumber;

            returnDto.PrinterId = processor.ProcessorData.PrinterId;

            if (chooseDynamicPrinter)
            {
                XDocument xdoc = XDocument.Parse(processor.ProcessorData.AddDataXml);
                string printerKey = "";

                if (processor.ProcessorData.IsContingency)
                {
                    if (processor.ProcessorData.AddDataXml.Contains("<ContingencyPrinterKey>"))
                        printerKey = xdoc.FindElement("dadosAdic").FindChild("ContingencyPrinterKey").ValueOrDefault();
                }
                else
                {
                    if (processor.ProcessorData.AddDataXml.Contains("<PrinterKey>"))
                        printerKey = xdoc.FindElement("dadosAdic").FindChild("PrinterKey").ValueOrDefault();
                }


                // A key that matches no printer leaves the copied PrinterId in place.
                if (!String.IsNullOrEmpty(printerKey))
                {
                    PrinterVO printer = _databaseAccessFacade.InvokeSingleMethod(() => _pool.PrinterKeyService.GetPrinterByPrinterKey(printerKey));
                    if (printer != null)
                        returnDto.PrinterId = printer.Id;
                }
            }
            return returnDto;
        }

        /// <summary>
        /// Builds a Cold update DTO for a referenced document: eXml and DocumentKey both receive
        /// referencedDocumentKey, ReferencedDocumentKey receives the processor's own DocumentKey,
        /// and LogDocID comes from the parameter, not from the processor.
        /// </summary>
        public IColdUpdateProcessorDTO GetColdUpdateProcessorDTO(IProcessor processor, OutputConnectionVO outConn, string referencedDocumentKey, long logDocId)
        {
            ColdUpdateProcessorDTO dto = new ColdUpdateProcessorDTO();

            dto.eXml = referencedDocumentKey;

            dto.TorrelioJob = processor.ProcessorData.TorrelioJob;

            dto.QueueManager = processor.ProcessorData.QueueManager;

            dto.RegistryProcessID = processor.ProcessorData.RegistryProcessID;

            dto.OutputConnection = outConn;

            dto.LogDocID = logDocId;

            dto.DocumentKey = referencedDocumentKey;

            dto.ReferencedDocumentKey = processor.ProcessorData.DocumentKey;

            return dto;
        }

        /// <summary>
        /// Nullify conversion: the throwaway xml string is passed only to fill the ref parameter,
        /// and isNullify makes GetColdProcessorDTO return right after copying, with no XML data.
        /// </summary>
        public IColdProcessorDTO GetNullifyColdProcessorDTO(IProcessorDTO processor, OutputConnectionVO outConn)
        {
            string xml = string.Empty;
            return GetColdProcessorDTO(processor, outConn, ref xml, false, true);
        }
        /// <summary>
        /// Cold conversion. After the copy, a nullify call returns at once. For CTe jobs a given
        /// xmlData survives only if no RuntimeChoiced and NotPrint formulary exists, and gets a
        /// MSG_REPRINT register when it has none; without xmlData, data is generated. Non-CTe jobs
        /// get no XmlData. isHQL selects the HQL lookups.
        /// </summary>
        public IColdProcessorDTO GetColdProcessorDTO(IProcessorDTO processor, OutputConnectionVO outConn, ref string xmlData, bool isHQL = false, bool isNullify = false)
        {
            //CONVERT CTE -> COLD
            ColdProcessorDTO coldProcessorDTO = new ColdProcessorDTO();

            coldProcessorDTO.eAutXml = processor.eAutXml;

            coldProcessorDTO.eXml = processor.eXml;

            coldProcessorDTO.TorrelioJob = processor.TorrelioJob;

            coldProcessorDTO.ExtraDoc = processor.ExtraDoc;

            coldProcessorDTO.InputFileName = processor.InputFileName;

            coldProcessorDTO.QueueManager = processor.QueueManager;

            coldProcessorDTO.RegistryProcessID = processor.RegistryProcessID;

            coldProcessorDTO.OutputConnection = outConn;

            coldProcessorDTO.LogDocID = processor.LogDocID;

            coldProcessorDTO.DocumentKey = processor.DocumentKey;

            coldProcessorDTO.DocumentNumber = processor.DocumentNumber;

            coldProcessorDTO.PrinterId = processor.PrinterId;

            coldProcessorDTO.ProcessDataID = processor.ProcessDataID;

            if (isNullify)
                return coldProcessorDTO;

            if (!string.IsNullOrEmpty(xmlData))
            {
                // Same formulary rule and unchecked cast as in the Forms conversions, but with no
                // catch here, so the exception reaches the caller.
                foreach (FormularyVO formulary in ((TorrelioEletronicJobVO)processor.TorrelioJob).Formularys)
                {
                    if (formulary.RuntimeChoiced && formulary.NotPrint)
                    {
                        xmlData = String.Empty;
                        break;
                    }
                    if (string.IsNullOrEmpty(xmlData))
                    {
                        break;
                    }
                }
            }

            // When the data already contains "MSG_REPRINT" nothing changes and XmlData stays
            // unset. Otherwise a register is inserted right after each "<XMLBody>", for example
            // "<XMLBody>..." becomes
            // "<XMLBody><register><attribute>MSG_REPRINT</attribute><value>text</value></register>...",
            // with the configured MsgRePrint as text.
            if (!String.IsNullOrEmpty(xmlData) && coldProcessorDTO.TorrelioJob is TorrelioCteJobVO)
            {
                if (!xmlData.Contains("MSG_REPRINT"))
                {
                    xmlData = xmlData.Replace("<XMLBody>", "<XMLBody><register><attribute>MSG_REPRINT</attribute><value>" + GeneralSettingsCache.PrintConfig.XmlObject.MsgRePrint + "</value></register>");
                    coldProcessorDTO.XmlData = xmlData;
                }
            }
            else if (coldProcessorDTO.TorrelioJob is TorrelioCteJobVO)
            {
                CTeXmlDataParameters parameters = new CTeXmlDataParameters();
                XMLDataUtil.FillConvertCTeXmlDataVO(parameters, coldProcessorDTO.TorrelioJob.Id, coldProcessorDTO.PrinterId);

                parameters.FilePath = coldProcessorDTO.InputFileName;
                // Starts from the document XML merged with its authorization protocol.
                parameters.Xml = _xmlHelperCTe.GetXmlWithNprot(coldProcessorDTO.eXml, coldProcessorDTO.eAutXml);
                bool hasCancStatus;

                // Essa busca deve ser por ultimo, quando tudo fica ok estando em Contigencia, o XML sofre alteração de NRegEPEC, fazendo invalidar a consulta do LOG.
                if (isHQL)
                {
                    var doc = _databaseAccessFacade.InvokeSingleMethod(()
                        => _pool.RelatedDocumentService.GetParentLogDocHQL(processor.LogDocID));

                    parameters.Xml = _xmlHelperCTe.GetXmlWithNRegEPECHQL(coldProcessorDTO, parameters.Xml);

                    parameters.Xml = _xmlHelperCTe.GetXmlWithDescDocOriginalHQL(processor.LogDocID, parameters.Xml, doc);

                    hasCancStatus = _databaseAccessFacade.InvokeSingleMethod(()
                                        => _pool.LogDocumentStatusService.HasStatusHQL(processor.LogDocID, LogDocumentStatusEnum.Authorized));
                }
                else
                {

                    var doc = _databaseAccessFacade.InvokeSingleMethod(()
                        => _pool.RelatedDocumentService.GetParentLogDoc(processor.LogDocID));

                    parameters.Xml = _xmlHelperCTe.GetXmlWithNRegEPEC(coldProcessorDTO, parameters.Xml);

                    parameters.Xml = _xmlHelperCTe.GetXmlWithDescDocOriginal(processor.LogDocID, parameters.Xml, doc);

                    hasCancStatus = _databaseAccessFacade.InvokeSingleMethod(()
                                        => _pool.LogDocumentStatusService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.Authorized));
                }

                // Passes -1 and false, unlike the Forms conversions, which pass the log document
                // id and true.
                parameters.Xml = _xmlHelperCTe.GetXmlWithRePrintMessage(-1, parameters.Xml, GeneralSettingsCache.PrintConfig.XmlObject.MsgRePrint, false, hasCancStatus);
                parameters.ExtraDoc = coldProcessorDTO.ExtraDoc;

                // Forces a single copy for this Cold generation and restores the configured total
                // right after it.
                int totalPrint = parameters.TotalPrint;
                parameters.TotalPrint = 1;

                parameters.DocumentKey = coldProcessorDTO.DocumentKey;
                // Cold keeps codes as codes; the Forms conversions set this to true.
                parameters.ConvertCodesToString = false;

                xmlData = XmlDataService.GetXmlDataCTe(parameters);
                parameters.TotalPrint = totalPrint;

                coldProcessorDTO.XmlData = xmlData;
            }

            return coldProcessorDTO;
        }

        #endregion
        #region VO PROCESS
        /// <see cref="IProcessorHelper.GetProcessVO(OutputConnectionVO,ProcessorEnum,IProcessor)"/>
        public ProcessVO GetProcessVO(OutputConnectionVO outConn, ProcessorEnum type, IProcessor processor)
        {
            // Delegates to the DTO overload, which loads the process data, log document and
            // registry process from the database.
            return GetProcessVO(outConn, type, processor.ProcessorData);
        }

        /// <summary>
        /// Id-based builder: no entities are loaded. A connection id of zero or less falls back to
        /// the job's link component connection, so that component must exist. LogDocIdNullable is
        /// set only for positive ids: 0 or null gives null, 15 gives 15. Status starts as Waiting.
        /// </summary>
        public ProcessVO GetProcessVOHQL(long outConnectionId, ProcessorEnum type, IProcessorDTO processor, long processDataId, long? logDocumentId, long registryProcessId)
        {
            var returnVO = new ProcessVO();
            returnVO.ConnectionId = outConnectionId;
            if(outConnectionId <= 0)
                returnVO.ConnectionId = processor.TorrelioJob.TorrelioLinkComponent.OutputConnection.Id;
            returnVO.ProcessDataId = processDataId;
            returnVO.LogDocIdNullable = (logDocumentId.HasValue && logDocumentId.Value > 0) ? logDocumentId : null;
            returnVO.LogDocId = processor.LogDocID;
            returnVO.Job = processor.TorrelioJob;
            returnVO.JobId = processor.TorrelioJob.Id;
            returnVO.Kind = type;
            returnVO.ProcessStatus = ProcessStatusEnum.Waiting;

            returnVO.RegistryProcessId = registryProcessId;

            returnVO.PrinterId = processor.PrinterId;

            return returnVO;
        }
        /// <see cref="IProcessorHelper.GetProcessVO(OutputConnectionVO,ProcessorEnum,IProcessor)"/>
        public ProcessVO GetProcessVO(OutputConnectionVO outConn, ProcessorEnum type, IProcessorDTO processor, ProcessDataVO processData, LogDocumentVO logDocument, ProcessVO registryProcess)
        {
            // Connection comes from outConn, else from the job's link component; if both are
            // missing, Connection stays unset.
            ProcessVO returnVO = new ProcessVO();
            if (outConn != null)
                returnVO.Connection = outConn; 
            else if (processor.TorrelioJob.TorrelioLinkComponent != null)
                returnVO.Connection = processor.TorrelioJob.TorrelioLinkComponent.OutputConnection;
            returnVO.ProcessData = processData;
            returnVO.LogDocument = logDocument;

            // The passed process data object is changed in place: RetXml, DocumentLegacy and
            // ProcessFileName take the DTO's values, and ExtraDoc is overwritten only when the DTO
            // has a non-empty one.
            if (returnVO.ProcessData != null)
            {
                returnVO.ProcessData.RetXml = processor.eAutXml;
                returnVO.ProcessData.DocumentLegacy = processor.eXml;
                returnVO.ProcessData.ProcessFileName = processor.InputFileName;

                if (!String.IsNullOrEmpty(processor.ExtraDoc))
                    returnVO.ProcessData.ExtraDoc = processor.ExtraDoc;
            }

            returnVO.Job = processor.TorrelioJob;
            // TorrelioJob must be non-null here; its Id is read without a check.
            returnVO.JobId = processor.TorrelioJob.Id;

            returnVO.LogDocId = processor.LogDocID;

            returnVO.Kind = type;

            returnVO.ProcessStatus = ProcessStatusEnum.Waiting;

            returnVO.RegistryProcess = registryProcess;

            // NHibernate's Get returns null when no printer has that id, leaving Printer null.
            returnVO.Printer = SessionHelper.GetCurrentSession().Get<PrinterVO>(processor.PrinterId);
            return returnVO;
        }

        /// <see cref="IProcessorHelper.GetProcessVO(OutputConnectionVO,ProcessorEnum,IProcessor)"/>
        public ProcessVO GetProcessVO(OutputConnectionVO outConn, ProcessorEnum type, IProcessorDTO processor)
        {
            // Loads the three related records by the ids carried in the DTO and passes them to the
            // entity-based overload.
            return GetProcessVO(outConn, type, processor,
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(processor.ProcessDataID)),
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.GetById(processor.LogDocID)),
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetById(processor.RegistryProcessID))
            );
        }

        /// <see cref="IProcessorHelper.GetProcessVO(ProcessVO)"/>
        public ProcessVO GetProcessVO(ProcessVO baseProcess)
        {
            // Builds a new Waiting process of the same kind from a base process; Id, JobId and
            // LogDocId are not copied, so the result is a fresh record pointing at the same
            // connection, data, log document, job, registry process and printer.
            ProcessVO returnVO = new ProcessVO();
            returnVO.Connection = baseProcess.Connection;
            returnVO.ProcessData = baseProcess.ProcessData;
            returnVO.ProcessDataId = baseProcess.ProcessDataId;
            returnVO.LogDocument = baseProcess.LogDocument;
            returnVO.Job = baseProcess.Job;

            returnVO.Kind = baseProcess.Kind;

            returnVO.ProcessStatus = ProcessStatusEnum.Waiting;
            returnVO.RegistryProcess = baseProcess.RegistryProcess;

            returnVO.Printer = baseProcess.Printer;

            return returnVO;
        }

        /// <summary>
        /// Builds a Waiting APP_COLD_API_CANC process. It loads the process data and log document
        /// and changes them in memory: DocumentLegacy becomes the cancellation XML, ProcessFileName
        /// the input file name, and DocumentKey the DTO's key. A missing data or log document
        /// record makes these assignments throw.
        /// </summary>
        public ProcessVO GetColdCancProcessVO(ColdConnectionVO outConn, string xmlCanc, IProcessor processor)
        {
            ProcessVO returnVO = new ProcessVO();
            returnVO.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(processor.ProcessorData.ProcessDataID));
            returnVO.LogDocument = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.GetById(processor.ProcessorData.LogDocID));
            returnVO.Connection = outConn;
            returnVO.ProcessData.DocumentLegacy = xmlCanc;
            returnVO.ProcessData.ProcessFileName = processor.ProcessorData.InputFileName;
            returnVO.LogDocument.DocumentKey = processor.ProcessorData.DocumentKey;

            returnVO.Job = processor.ProcessorData.TorrelioJob;


            returnVO.Kind = ProcessorEnum.APP_COLD_API_CANC;

            returnVO.ProcessStatus = ProcessStatusEnum.Waiting;
            returnVO.RegistryProcess = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetById(processor.ProcessorData.RegistryProcessID));

            // ExtraDoc is replaced only when the processor carries a non-empty one.
            if (!string.IsNullOrEmpty(processor.ProcessorData.ExtraDoc))
                returnVO.ProcessData.ExtraDoc = processor.ProcessorData.ExtraDoc;

            return returnVO;
        }
        #endregion

        /// <summary>
        /// Rebuilds a stored process into a live processor and queues it. It reloads the data,
        /// builds a default DTO, adjusts the XML, derives the document number, converts the DTO by
        /// kind, creates the processor through Spring and routes it by kind and status. A process
        /// with no output connection is only logged.
        /// </summary>
        public void CreatePendingProcessors(ProcessVO processvo, JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IQueueManager queueManager, ILog log)
        {
            // The process data is reloaded by ProcessDataId so its XML is current, replacing any
            // data already attached to the process.
            processvo.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(processvo.ProcessDataId));

            // Copies connection, ids, job, queue manager, file name and document key from the
            // process into a plain ProcessorDTO.
            var tempDTO = this.CreateDefaultProcessorDTOByProcess<ProcessorDTO>(processvo, queueManager);

            if (processvo.ProcessData != null)
            {
                tempDTO.eAutXml = processvo.ProcessData.RetXml;
                tempDTO.eXml = processvo.ProcessData.DocumentLegacy;
                tempDTO.ExtraDoc = processvo.ProcessData.ExtraDoc;
            }

            // With ShortMemory set, the XML is left as stored and DocumentNumber is not derived
            // below.
            if (!RegistryConfiguration.Instance.ShortMemory)
            {
                // For a CTe event on a CTe connection, the payload is replaced by the
                // combined cancellation XML. The catch only handles OperationCanceledException.
                if (processvo.Kind == ProcessorEnum.EVENT_CTE_PROCESSOR
                && processvo.Job.TorrelioLinkComponent.OutputConnection is CteConnectionVO)
                {
                    try
                    {
                        // Taken from the Spring context on each call instead of using the
                        // _xmlHelperCTe field.
                        var xmlHelperCTe = (IXmlHelperCTe)SpringContextManager.Instance.GetObject("XmlHelperCTe");
                        var outCon = (CteConnectionVO)processvo.Job.TorrelioLinkComponent.OutputConnection;
                        var inXml = tempDTO.eXml;
                        // When the stored XML contains "cteCancInut", the cancellation XML is
                        // rebuilt from its xMotivoCanc and nProt values and signed with the job's
                        // certificate before being combined below.
                        if (inXml.Contains("cteCancInut"))
                        {
                            XDocument xDoc = XDocument.Parse(inXml);
                            var xMotivoCanc = xDoc.FindElement("xMotivoCanc").ValueOrDefault();
                            var nProt = xDoc.FindElement("nProt").ValueOrDefault();
                            inXml = xmlHelperCTe.CreateXmlCancelCTe(outCon, processvo.LogDocument.DocumentKey, nProt, xMotivoCanc);
                            inXml = xmlHelperCTe.SignXML(inXml, ((TorrelioCteJobVO)processvo.Job).CertficateName, false, xmlHelperCTe.SignXmlCancCTe);
                        }
                        // Combines the cancellation request with the complete cancellation XML
                        // built from eAutXml, using the connection's cancellation version.
                        var xmlTmp = xmlHelperCTe.GetXmlCancB2B(inXml, xmlHelperCTe.GetCompleteXmlCancCTe(tempDTO.eAutXml, processvo.LogDocument.DocumentKey, outCon.CabVersionCanceling, true), outCon.CabVersionCanceling);
                        tempDTO.eXml = xmlHelperCTe.ReplaceCharactersInXML(xmlTmp);

                    }
                    catch (OperationCanceledException)
                    {
                        // On timeout a PROCCESSOR_TIMEOUT_REJECT integration is created and the
                        // method returns, so the process is not queued.
                        log.DebugFormat("A assinatura do documento ultrapassou o tempo limite. Processo {0}", processvo.Id);
                        this._integrationHelper.CreateIntegrationProcess(processvo.Job, processvo, ProcessorEnum.PROCCESSOR_TIMEOUT_REJECT, null);
                        return;
                    }


                }
                else
                {
                    // Every other kind only has its characters normalised through
                    // ReplaceCharactersInXML.
                    tempDTO.eXml = _xmlHelperCTe.ReplaceCharactersInXML(tempDTO.eXml);
                }
            }

            tempDTO.DocSearchProtocol = processvo.DocSearchProtocol;

            if (!RegistryConfiguration.Instance.ShortMemory)
            {
                // The identifying register read from the XML becomes DocumentNumber; a value 47 or
                // 48 characters long is passed to GetDocumentNumberFromDocumentKey, and any other
                // length is kept as read.
                tempDTO.DocumentNumber = _xmlHelperCTe.GetIdentifyRegister(tempDTO.eXml, true).Value;
                if (tempDTO.DocumentNumber.Length.IsIn(47, 48))
                    tempDTO.DocumentNumber = JalvaTec.eForms.Services.Util.DocKeyHelper.GetDocumentNumberFromDocumentKey(tempDTO.DocumentNumber);
            }

            tempDTO.TorrelioJob = processvo.Job;
            // Every kind except CONVERT_CTE is flagged as a reprocess.
            if (processvo.Kind != ProcessorEnum.CONVERT_CTE)
                tempDTO.Reprocess = true;

            if (processvo.Printer != null)
                tempDTO.PrinterId = processvo.Printer.Id;

            // These five kinds keep the stored process's connection; any other kind lets
            // GetSpecificProcessor resolve one, with connectionId -1.
            var dtoCreated = processvo.Kind.IsEqualsAny(ProcessorEnum.INSERT_DOCUMENT_TO_FORMS_GENERATOR,
                                                            ProcessorEnum.EVENT_CTE_PROCESSOR,
                                                            ProcessorEnum.CONVERT_CTE,
                                                            ProcessorEnum.ECAC_PROPOSALS_GENERATION_CTE,
                                                            ProcessorEnum.GENERAL_EPEC_IMPRESSION_CTE) ?
                this.GetSpecificProcessor(processvo.Kind, tempDTO, processvo.Connection) :
                this.GetSpecificProcessor(processvo.Kind, tempDTO);

            // Keeps the original queue start date for these three kinds.
            if (processvo.Kind.IsEqualsAny(ProcessorEnum.PROCESSOR_ENUM_NFE_INPUT, ProcessorEnum.IMPRESSION_CTE, ProcessorEnum.GENERAL_EPEC_PROCESSOR))
                dtoCreated.StartDateInSendQueue = processvo.StartDate;

            if (dtoCreated.OutputConnection != null)
            {
                // The processor object name comes from the kind and job, and the converted DTO is
                // passed as the constructor argument.
                var processor = (IProcessor)SpringContextManager.Instance.GetObject(
                    SpringObjectsConstants.GetProcessorNameByType(processvo.Kind, processvo.Job), new object[] { dtoCreated });

                if (processvo.Kind == ProcessorEnum.INSERT_DOCUMENT_TO_FORMS_GENERATOR)
                {
                    // Forms generator processes go to the FormsBatchQueueManager thread; the
                    // as-cast yields null if the created thread has another type.
                    var formsBatchQueue = (ConnectorServiceThreadManager.Instance.CreateThread("FormsBatchQueueManager", "GLF", ThreadPriority.Normal, false)
                                            as JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues.IFormsBatchQueueManager);
                    formsBatchQueue.EnqueueProcessor(processor);
                }
                else if (processvo.Kind.IsEqualsAny(ProcessorEnum.CONVERT_CTE, ProcessorEnum.EVENT_CTE_PROCESSOR,
                    ProcessorEnum.APP_COLD, ProcessorEnum.APP_COLD_CANC, ProcessorEnum.APP_COLD_API_CONSULTATION, ProcessorEnum.ECAC_PROPOSALS_GENERATION_CTE,
                    ProcessorEnum.GENERAL_EPEC_IMPRESSION_CTE))
                {
                    queueManager.ColdQueue.Enqueue(processor);
                }
                else if (processvo.Kind.IsEqualsAny(ProcessorEnum.PROCESSOR_ENUM_NFE, ProcessorEnum.IMPRESSION_CTE_FSDA, ProcessorEnum.PROCESSOR_ENUM_ERP_INTEGRATION,
                    ProcessorEnum.IMPRESSION_CTE_EPEC, ProcessorEnum.APP_EVENT_CCE, ProcessorEnum.ECAC_STATUS_INUTILIZED_CTE))
                {
                    queueManager.CanInuQueue.Enqueue(processor);
                }
                else
                {
                    // The remaining kinds go to the general queue when their status is the enum
                    // default or Deferred. Otherwise they go to the job's CTe batch queue, to the
                    // ADe send, consult or return list by the three Waiting statuses; any other
                    // status leaves the processor unqueued and unlogged.
                    if (processvo.ProcessStatus.IsEqualsAny(default(ProcessStatusEnum), ProcessStatusEnum.Deferred))
                    {
                        queueManager.Enqueue(processor);
                    }
                    else
                    {
                        // The job must be a TorrelioCteJobVO here; the cast throws otherwise.
                        var batchQueue = (ICTeBatchQueueManager)((IJobThreadManager)SpringContextManager.Instance.GetObject("JobThreadManager"))
                            .GetBatchQueue((TorrelioCteJobVO)processvo.Job, processor.ProcessorData);

                        if (processvo.ProcessStatus == ProcessStatusEnum.WaitingADeSend)
                            batchQueue.ADeQueueManager.AddProcessorToSend(processor, true);
                        else if (processvo.ProcessStatus == ProcessStatusEnum.WaitingADeConsult)
                            batchQueue.ADeQueueManager.AddProcessorToConsult(processor, true);
                        else if (processvo.ProcessStatus == ProcessStatusEnum.WaitingADeReturn)
                            batchQueue.ADeQueueManager.AddProcessorToReturn(processor, true);
                    }
                }
            }
            else
            {
                // Reads LogDocument.DocumentKey, so a process without a log document throws here
                // instead of logging.
                log.DebugFormat("Processo ID {0} tipo {1} do documento {2} não será enfileirado pois não foi possível localizar a conexão de saída vinculada", processvo.Id, processvo.Kind, processvo.LogDocument.DocumentKey);
            }
        }

        /// <see cref="IProcessorHelper.CreateDefaultProcessorDTOByProcess{T}(ProcessVO,IQueueManager)"/>
        public T CreateDefaultProcessorDTOByProcess<T>(ProcessVO process, IQueueManager queueManager) where T : IProcessorDTO
        {
            // Activator needs a public parameterless constructor on T. Missing data, log document
            // or registry process leave the matching ids at their defaults.
            T returnDTO = Activator.CreateInstance<T>();
            returnDTO.OutputConnection = process.Connection;
            returnDTO.ProcessID = process.Id;
            returnDTO.TorrelioJob = process.Job;
            returnDTO.QueueManager = queueManager;

            if (process.ProcessData != null)
            {
                returnDTO.InputFileName = process.ProcessData.ProcessFileName;
                returnDTO.ProcessDataID = process.ProcessData.Id;
            }

            if (process.LogDocument != null)
            {
                returnDTO.DocumentKey = process.LogDocument.DocumentKey;
                returnDTO.LogDocID = process.LogDocument.Id;
            }

            if (process.RegistryProcess != null)
                returnDTO.RegistryProcessID = process.RegistryProcess.Id;

            return returnDTO;
        }

        /// <see cref="IProcessorHelper.VerifyProcessForAutoReprocess"/>
        public void VerifyProcessForAutoReprocessHQL(long processId, int cStat, long logDocId, ILog log)
        {
            // Keeps the automatic-reprocess statuses of a log document in step with the return
            // code cStat. Nothing happens when the config is missing or AutReprocessRejectedDoc is
            // off. Otherwise the code is looked up in the comma list OutputCStatReject to decide
            // between clearing and scheduling.
            JalvaTec.eForms.Services.Business.Config.ConfigAutomaticReprocessingVO configAutomaticReprocessing = GeneralSettings.Instance.AutomaticReprocessingConfig;

            if (configAutomaticReprocessing == null)
                return;

            if (!configAutomaticReprocessing.AutReprocessRejectedDoc)
                return;

            // The code is compared as its decimal string against the split entries without
            // trimming: with "12,34", cStat 34 matches, but with "12, 34" the entry " 34" does
            // not.
            string[] str = configAutomaticReprocessing.OutputCStatReject.Split(',');

            // Not a listed code: all AutoReprocess statuses are removed, or, only when there are
            // none, all AutoCancReprocess statuses.
            if (!str.Contains(Convert.ToString(cStat)))
            {
                if (_pool.LogDocumentStatusService.HasStatusHQL(
                    logDocId, LogDocumentStatusEnum.AutoReprocess))
                {
                    log.DebugFormat("Removendo todos os status {0} para o logDocId {1}",
                        LogDocumentStatusEnum.AutoReprocess, logDocId);
                    _pool.LogDocumentStatusService.RemoveByLogDocIdAndStatusHQL(
                        logDocId, LogDocumentStatusEnum.AutoReprocess);
                }
                else if (_pool.LogDocumentStatusService.HasStatusHQL(
                    logDocId, LogDocumentStatusEnum.AutoCancReprocess))
                {
                    log.DebugFormat("Removendo todos os status {0} para o logDocId {1}",
                        LogDocumentStatusEnum.AutoCancReprocess, logDocId);
                    _pool.LogDocumentStatusService.RemoveByLogDocIdAndStatusHQL(logDocId, LogDocumentStatusEnum.AutoCancReprocess);
                }
            }
            else
            {
                // A listed code records one AutoReprocessOld status, unless an AutoCancReprocess
                // or AutoReprocessOld status already exists.
                if (!_pool.LogDocumentStatusService.HasStatusHQL(logDocId,
                    new LogDocumentStatusEnum[] { LogDocumentStatusEnum.AutoCancReprocess, LogDocumentStatusEnum.AutoReprocessOld }))
                {
                    _pool.LogDocumentStatusService.InsertLogStatusHQL(logDocId, processId,
                        cStat, LogDocumentStatusEnum.AutoReprocessOld, DateTime.Now);
                }

                //verifica se ja tem os status de reprocessamento automatico para não incluir novamente
                if (!_pool.LogDocumentStatusService.HasStatusHQL(logDocId, new LogDocumentStatusEnum[] { LogDocumentStatusEnum.AutoReprocess,
                    LogDocumentStatusEnum.AutoCancReprocess }))
                {
                    // Schedules one AutoReprocess status per attempt, each dated one hour after
                    // the previous: with 3 attempts, now+1h, now+2h and now+3h. NumberOfAttempts
                    // of zero or less inserts none.
                    for (int i = 1; i <= configAutomaticReprocessing.NumberOfAttempts; ++i)
                    {
                        log.DebugFormat("Inserindo o status {0} para o logDocId {1} referente tentativa de número {2}",
                            LogDocumentStatusEnum.AutoReprocess, logDocId, i);
                        _pool.LogDocumentStatusService.InsertLogStatusHQL(logDocId, processId,
                            cStat, LogDocumentStatusEnum.AutoReprocess, DateTime.Now.AddHours(i));
                    }
                }
                else if (_pool.LogDocumentStatusService.HasStatusHQL(logDocId, processId, new LogDocumentStatusEnum[] { LogDocumentStatusEnum.AutoReprocess,
                    LogDocumentStatusEnum.AutoCancReprocess }))
                {
                    log.DebugFormat("Atualizando o status {0} para o logDocId {1}",
                            LogDocumentStatusEnum.AutoReprocess, logDocId);
                    _pool.LogDocumentStatusService.UpdateLogStatus(logDocId, processId,
                        cStat, LogDocumentStatusEnum.AutoReprocess);
                }
                else
                {
                    //remover do log status os que eventualmente ja estão lá e que não tem essa forma de IN
                    if (_pool.LogDocumentStatusService.HasStatusHQL(logDocId,
                           LogDocumentStatusEnum.AutoReprocess))
                    {
                        log.DebugFormat("Removendo o status {0} mais antigo para o logDocId {1}",
                            LogDocumentStatusEnum.AutoReprocess, logDocId);
                        _pool.LogDocumentStatusService.RemoveLogStatusOlderHQL(logDocId, LogDocumentStatusEnum.AutoReprocess);
                    }
                    else if (_pool.LogDocumentStatusService.HasStatusHQL(logDocId,
                           LogDocumentStatusEnum.AutoCancReprocess))
                    {
                        log.DebugFormat("Removendo o status {0} mais antigo para o logDocId {1}",
                            LogDocumentStatusEnum.AutoCancReprocess, logDocId);
                        _pool.LogDocumentStatusService.RemoveLogStatusOlderHQL(logDocId, LogDocumentStatusEnum.AutoCancReprocess);
                    }
                }
            }
        }
        /// <summary>
        /// Non-HQL twin of VerifyProcessForAutoReprocessHQL with the same rules; it takes the
        /// process and log document entities, removes statuses through arrays and inserts them
        /// through the entity-based InsertLogStatus.
        /// </summary>
        public void VerifyProcessForAutoReprocess(int cStat, ILog log, ProcessVO process, LogDocumentVO logDocument)
        {
            JalvaTec.eForms.Services.Business.Config.ConfigAutomaticReprocessingVO configAutomaticReprocessing = GeneralSettings.Instance.AutomaticReprocessingConfig;

            if (configAutomaticReprocessing == null)
                return;

            if (!configAutomaticReprocessing.AutReprocessRejectedDoc)
                return;

            string[] str = configAutomaticReprocessing.OutputCStatReject.Split(',');

            // Same unlisted-code rule: AutoReprocess rows go first, AutoCancReprocess rows only
            // when no AutoReprocess exists.
            if (!str.Contains(Convert.ToString(cStat)))
            {
                if (_pool.LogDocumentStatusService.HasStatus(
                    logDocument.Id, LogDocumentStatusEnum.AutoReprocess))
                {
                    log.DebugFormat("Removendo todos os status {0} para o logDocId {1}",
                        LogDocumentStatusEnum.AutoReprocess, logDocument.Id);
                    _pool.LogDocumentStatusService.RemoveByLogDocIdAndStatus(
                        logDocument.Id, new[] { LogDocumentStatusEnum.AutoReprocess });
                }
                else if (_pool.LogDocumentStatusService.HasStatus(
                    logDocument.Id, LogDocumentStatusEnum.AutoCancReprocess))
                {
                    log.DebugFormat("Removendo todos os status {0} para o logDocId {1}",
                        LogDocumentStatusEnum.AutoCancReprocess, logDocument.Id);
                    _pool.LogDocumentStatusService.RemoveByLogDocIdAndStatus(logDocument.Id, new[] { LogDocumentStatusEnum.AutoCancReprocess });
                }
            }
            else
            {
                if (!_pool.LogDocumentStatusService.HasStatus(logDocument.Id,
                    new LogDocumentStatusEnum[] { LogDocumentStatusEnum.AutoCancReprocess, LogDocumentStatusEnum.AutoReprocessOld }))
                {
                    _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument,
                        cStat, LogDocumentStatusEnum.AutoReprocessOld, DateTime.Now);
                }

                //verifica se ja tem os status de reprocessamento automatico para não incluir novamente
                if (!_pool.LogDocumentStatusService.HasStatus(logDocument.Id, new LogDocumentStatusEnum[] { LogDocumentStatusEnum.AutoReprocess,
                    LogDocumentStatusEnum.AutoCancReprocess }))
                {
                    // Same hourly schedule: attempt i is dated i hours from now.
                    for (int i = 1; i <= configAutomaticReprocessing.NumberOfAttempts; ++i)
                    {
                        log.DebugFormat("Inserindo o status {0} para o logDocId {1} referente tentativa de número {2}",
                            LogDocumentStatusEnum.AutoReprocess, logDocument.Id, i);
                        _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument,
                            cStat, LogDocumentStatusEnum.AutoReprocess, DateTime.Now.AddHours(i));
                    }
                }
                else if (_pool.LogDocumentStatusService.HasStatus(logDocument.Id, process.Id, new LogDocumentStatusEnum[] { LogDocumentStatusEnum.AutoReprocess,
                    LogDocumentStatusEnum.AutoCancReprocess }))
                {
                    log.DebugFormat("Atualizando o status {0} para o logDocId {1}",
                            LogDocumentStatusEnum.AutoReprocess, logDocument.Id);
                    _pool.LogDocumentStatusService.UpdateLogStatus(logDocument.Id, process.Id,
                        cStat, LogDocumentStatusEnum.AutoReprocess);
                }
                else
                {
                    //remover do log status os que eventualmente ja estão lá e que não tem essa forma de IN
                    if (_pool.LogDocumentStatusService.HasStatus(logDocument.Id,
                           LogDocumentStatusEnum.AutoReprocess))
                    {
                        log.DebugFormat("Removendo o status {0} mais antigo para o logDocId {1}",
                            LogDocumentStatusEnum.AutoReprocess, logDocument.Id);
                        _pool.LogDocumentStatusService.RemoveLogStatusOlder(logDocument.Id, LogDocumentStatusEnum.AutoReprocess);
                    }
                    else if (_pool.LogDocumentStatusService.HasStatus(logDocument.Id,
                           LogDocumentStatusEnum.AutoCancReprocess))
                    {
                        log.DebugFormat("Removendo o status {0} mais antigo para o logDocId {1}",
                            LogDocumentStatusEnum.AutoCancReprocess, logDocument.Id);
                        _pool.LogDocumentStatusService.RemoveLogStatusOlder(logDocument.Id, LogDocumentStatusEnum.AutoCancReprocess);
                    }
                }
            }
        }
        #region Métodos "Privados"
        /// <summary>
        /// Returns the integer code of the print status to record. Printed is the default, and
        /// TpEmis picks a more specific one. When modeloFiscal is not "55" or "57", TpEmis is
        /// derived as "2" for documents with ContingencyAuthorized status and "1" otherwise.
        /// Example: "57" with TpEmis "5" gives PrintedInFSDA.
        /// </summary>
        private int GetPrintStatusKind(ProcessorDTO processor)
        {
            var printStatus = LogDocumentStatusEnum.Printed.GetHashCode();

            // Needs DocKeyWithoutPrefix of at least 22 characters; shorter keys throw
            // ArgumentOutOfRangeException.
            var modeloFiscal = processor.DocKeyWithoutPrefix.Substring(20, 2);

            var tpEmis = modeloFiscal.Equals("55") || modeloFiscal.Equals("57") ?
                                                    processor.TpEmis :
                                                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.ContingencyAuthorized)) ? "2" : "1";

            switch (tpEmis)
            {
                // A job that is neither NFe nor CTe keeps the default Printed.
                case "4": // Epec
                    if (processor.TorrelioJob is TorrelioNfeJobVO)
                        printStatus = LogDocumentStatusEnum.PrintedInDPEC.GetHashCode();
                    else if (processor.TorrelioJob is TorrelioCteJobVO)
                        printStatus = LogDocumentStatusEnum.PrintedInEPEC.GetHashCode();
                    break;
                case "5":// FSDA
                    printStatus = LogDocumentStatusEnum.PrintedInFSDA.GetHashCode();
                    break;

                case "2":// Contingency OnSetted Authorization
                    printStatus = LogDocumentStatusEnum.PrintedInFS.GetHashCode();
                    break;

                case "7": //SCAN NFe
                case "8": //EPEC NFe
                    printStatus = LogDocumentStatusEnum.PrintedInSVC.GetHashCode();
                    break;
            }
            // Values with no case, including "1", return Printed.
            return printStatus;
        }
        #endregion
    }
}
