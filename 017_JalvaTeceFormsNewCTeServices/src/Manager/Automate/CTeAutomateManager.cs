/*
 * Polls for CT-e documents marked for automatic reissue and turns each one into a new document
 * with a new emission type (tpEmis), a new access key and, when needed, a new number and series.
 * Start loops while the instance is alive and reads the pending automate rows. Inside one session
 * scope it loads each row's process data, send process, job and CT-e type, and it may reserve a
 * number from a contingency series. CreateNewLogDocumentAndProcess then opens its own session and
 * rewrites the XML, and the TXT when the input was TXT. It stores a new log document, registry
 * process and send process, signs the XML and deletes the automate row. The new send process is
 * wrapped in a processor taken from the Spring context and queued on the job's executor; rows that
 * cannot be automated mostly get an error message, status or integration process and are then
 * deleted.
 */
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Security;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Cache.OutDocuments;
using JalvaTec.eForms.New.Core.Business.Impl.Cache.Settings;
using JalvaTec.eForms.New.Core.Business.Impl.Manager;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Automate;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Contingency;
using JalvaTec.eForms.New.Core.Business.Model.VO.Executor;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Message;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.Status;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.VO;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using Spring.Data.NHibernate.Support;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.FSDA;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.CTeServices.Manager.OutputConnection;
using NHibernate;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.Services.Business.Automate;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;

namespace JalvaTec.eForms.New.CTeServices.Manager.Automate
{
    /// <summary>
    /// Classe responsável pelo gerenciamento dos tipos de automatização.
    /// </summary>
    public class CTeAutomateManager : IThreadManager
    {
        /// <summary>
        /// Management logger used by Start, IntegrateError, AddQRCodeLink and the technical-manager
        /// call; the document-generation steps write to a separate logger that
        /// CreateNewLogDocumentAndProcess creates.
        /// </summary>
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

        /// <summary>
        /// Service pool for every data access in this class. Most calls go through
        /// _databaseAccessFacade.InvokeSingleMethod; the JobService.JobHasEventExecutor checks call
        /// the pool directly.
        /// </summary>
        private IServicesPool _pool = null;
        private IDatabaseAccessFacade _databaseAccessFacade = null;
        private IIntegrationHelper _integrationHelper = null;
        private IXmlHelper _xmlHelper = null;
        private IProcessorHelper _processorHelper = null;
        private IOutputConnectionHelper _outputConnectionHelper = null;
        private IContingencyHelper _contingencyHelper = null;
        private IB2BHelper _b2bHelper = null;
        private ITechnicalManagerHelper _technicalManagerHelperCTe = null;
        /// <summary>
        /// Static, so one lock object is shared by every instance of this class. Only AddQRCodeLink
        /// takes it.
        /// </summary>
        protected static object lockObject = new object();

        /// <summary>
        /// Inicializa o Thread que controla a automatização dos tipos de contingência
        /// </summary>
        public void Start()
        {
            // Polls until the instance is no longer alive, sleeping three seconds after each pass.
            // A failed lookup only logs at debug level and leaves automatesVO empty, so that pass
            // does nothing but sleep.
            while (InstanceManager.InstanceIsAlive)
            {
                List<AutomateVO> automatesVO = new List<AutomateVO>();

                try
                {
                    // Only automate rows for this connector instance's id are fetched.
                    automatesVO = _databaseAccessFacade.InvokeSingleMethod(() => _pool.AutomateService.FindDocumentsToAutomate(OutCacheManager.Instance.ConnectorInstance.Id));
                }
                catch (Exception ex)
                {
                    _log.DebugFormat("Erro durante a busca de documentos para geração. Detalhes: {0}", ex);
                }

                if (automatesVO.Count > 0)
                {
                    _log.DebugFormat("Foram encontrados {0} documentos para geração", automatesVO.Count);
                    foreach (AutomateVO automate in automatesVO)
                    {
                        ProcessVO baseSendProcess = null;
                        TorrelioCteJobVO cteJob = null;
                        CTeTypeEnum cteType;

                        ProcessDataVO automateProcessData = null;

                        // Zero means the row has no number or series yet and becomes an empty
                        // string, which triggers the series lookup below. Other values are
                        // zero-padded to the widths used in the access key: DocumentNumber 123
                        // gives "000000123" and Serie 1 gives "001".
                        string docNumber = automate.DocumentNumber == 0 ? string.Empty : automate.DocumentNumber.ToString().PadLeft(9, '0');
                        string serie = automate.Serie == 0 ? string.Empty : automate.Serie.ToString().PadLeft(3, '0');

                        // The first phase reads the data and reserves a number inside this scope.
                        // The scope is closed before CreateNewLogDocumentAndProcess opens its own.
                        using (SessionScope session = SessionHelper.CreateSessionScope())
                        {
                            try
                            {
                                _log.DebugFormat("Iniciando criação automática de novo documento para ID {0} - ProcessData {1}", automate.Id, automate.ProcessDataId);
                                // Both reads use the row's ProcessDataId. The process data
                                // supplies the XML that is reissued; the send process supplies the
                                // log document, job and registry process.
                                automateProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(automate.ProcessDataId));
                                baseSendProcess = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetSendProcessByProcessDataId(automate.ProcessDataId));
                                // tpCTe is read from the stored XML and cast to CTeTypeEnum.
                                // Non-numeric text makes int.Parse throw, which ends this pass at
                                // the catch below.
                                cteType = (CTeTypeEnum)int.Parse(XDocument.Parse(automateProcessData.DocumentLegacy).FindElement("tpCTe").ValueOrDefault());
                                // The job is taken from OutCacheManager by the send process's job
                                // id and cast to TorrelioCteJobVO. Its config flags (EPEC, SVC,
                                // FSDA, offline) drive every contingency choice that follows.
                                cteJob = (TorrelioCteJobVO)OutCacheManager.Instance.GetJobById(baseSendProcess.Job.Id);

                                // When FSDA is enabled but the output connection's Uf is not 31,
                                // UseFSDA is turned off on this job object. GenerateNewCTeTpEmis
                                // then no longer picks FSDA ("5") for documents of this job.
                                if (cteJob.JobConfigXmlObject.Fields.UseFSDA && ((EletronicOutputConnectionVO)cteJob.TorrelioLinkComponent.OutputConnection as CteConnectionVO).Uf != 31)
                                {
                                    cteJob.JobConfigXmlObject.Fields.UseFSDA = false;
                                }

                                // Se tem sequência de número de documento, e não tem número e série no tb_automate,
                                // buscar o proximo numero e serie da tb_contingencyseries
                                if (!automate.KeepNumericValues && (string.IsNullOrEmpty(docNumber) || string.IsNullOrEmpty(serie)))
                                {
                                    _log.DebugFormat("Buscando novos número e série para ID {0} - ProcessData {1} - LOGDOCID anterior {2}", automate.Id, automate.ProcessDataId, baseSendProcess.LogDocument.Id);
                                    // docNumber and serie are passed by ref and are only
                                    // overwritten when a contingency series is found; otherwise
                                    // they stay empty.
                                    GetNewDocNumberAndSerie(ref docNumber, ref serie, cteJob, baseSendProcess.LogDocument, automate, cteType);

                                    // An empty value means no contingency series was found. The
                                    // document is handed to the error integration, and its
                                    // automate row is deleted.
                                    if (string.IsNullOrWhiteSpace(docNumber) || string.IsNullOrWhiteSpace(serie))
                                    {
                                        _log.DebugFormat("Erro buscando série e número de contingência para o ID {0} - ProcessData {1} - LOGDOCID anterior {2}", automate.Id, automate.ProcessDataId, baseSendProcess.LogDocument.Id);
                                        IntegrateError(baseSendProcess, automate, cteJob, ProcessorEnum.FailureDocumentPrinting);
                                        // continue runs the finally block, which closes the scope,
                                        // and moves on to the next row.
                                        continue;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                _log.ErrorFormat("Erro na criação de novos documentos.");
                                ExceptionHelper.LogAllInnerException(ex, _log);
                                // break abandons the rest of this batch. The remaining rows are
                                // read again on the next poll, three seconds later.
                                break;
                            }
                            finally
                            {
                                session.Close();
                                session.Dispose();
                            }
                        }
                        try
                        {
                            if (baseSendProcess != null && cteJob != null)
                            {
                                // Returns null when no emission type fits, when the
                                // RespTecContingencias data has no key, or when generation threw.
                                // In those cases nothing is queued for this row.
                                ProcessVO newSendProcess = CreateNewLogDocumentAndProcess(baseSendProcess, automate, cteJob, docNumber, serie, cteType, automateProcessData);
                                if (newSendProcess is not null)
                                {
                                    _log.DebugFormat("Enfileirando novo processo de envio: {0}", newSendProcess.Id);
                                    // The processor is built from the new send process and handed
                                    // to InstanceManager.AddProcess for the job's executor.
                                    IProcessor newProcessor = CreateNewProcessor(newSendProcess, cteJob);
                                    InstanceManager.AddProcess(cteJob.Executor, newProcessor);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            _log.ErrorFormat("Erro na criação de novos documentos.");
                            ExceptionHelper.LogAllInnerException(ex, _log);
                        }
                    }
                }
                // Fixed three-second pause between polls, also after a pass that found no rows.
                Thread.Sleep(3000);
            }
        }

        /// <summary>
        /// Hands a failed row to an integration process of the given kind, then deletes the
        /// automate row. Start calls it while its session scope is still open. The automate object
        /// is merged into the current session before Delete runs, since it was loaded by an earlier
        /// call.
        /// </summary>
        private void IntegrateError(ProcessVO baseSendProcess, AutomateVO automate, TorrelioCteJobVO cteJob, ProcessorEnum integrationProcessorKind)
        {
            _integrationHelper.CreateIntegrationProcess(cteJob, baseSendProcess, integrationProcessorKind);

            // Exclui registro da automatização
            _log.DebugFormat("Excluindo registro de automatização {0}", automate.Id);
            automate = SessionHelper.GetCurrentSession().Merge(automate);
            _databaseAccessFacade.InvokeSingleMethod(() => _pool.AutomateService.Delete(automate));
        }

        private IProcessor CreateNewProcessor(ProcessVO processvo, TorrelioCteJobVO cteJob)
        {
            // Copies the ids, key, file name and XML of the new send process into a ProcessorDTO.
            // The processor helper then picks a kind-specific DTO. The Spring context builds the
            // processor under a name derived from the process kind and job, with that DTO as its
            // only constructor argument.
            ProcessorDTO processorDTO = new ProcessorDTO();

            // Characters are replaced only in the XML given to the processor; the stored
            // DocumentLegacy is not reassigned.
            processorDTO.eXml = _xmlHelper.ReplaceCharactersInXML(processvo.ProcessData.DocumentLegacy);
            if (!string.IsNullOrEmpty(processvo.ProcessData.ExtraDoc)) processorDTO.ExtraDoc = processvo.ProcessData.ExtraDoc;
            processorDTO.ProcessID = processvo.Id;
            processorDTO.ProcessDataID = processvo.ProcessDataId;
            processorDTO.DocumentKey = processvo.LogDocument.DocumentKey;
            // The document number is taken from the access key, not from
            // LogDocument.DocumentNumber.
            processorDTO.DocumentNumber = processvo.LogDocument.DocumentKey.GetDocumentNumberFromDocumentKey();
            processorDTO.TorrelioJob = cteJob;
            processorDTO.InputFileName = processvo.ProcessData.ProcessFileName;
            processorDTO.LogDocID = processvo.LogDocument.Id;
            processorDTO.RegistryProcessID = processvo.RegistryProcess.Id;

            // PrinterId stays unset when the process has no printer.
            if (processvo.Printer != null)
                processorDTO.PrinterId = processvo.Printer.Id;

            var newProcessorDTO = _processorHelper.GetSpecificProcessor(processvo.Kind, processorDTO);
            IProcessor newProcessor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(processvo.Kind, cteJob), new object[] { newProcessorDTO });

            return newProcessor;
        }

        /// <summary>
        /// Reserves the next number of a matching contingency series and writes it into the ref
        /// strings as padded text. For example, CurrentNumber 57 and ContingencySerie 900 give
        /// "000000057" and "900", and the series counter is saved as 58 so the next call takes a
        /// different number. When no series is found, both outputs are left as they were.
        /// </summary>
        private void GetNewDocNumberAndSerie(ref string newDocNumber, ref string newSerie, TorrelioCteJobVO cteJob, LogDocumentVO oldLogDocument,
                                                AutomateVO automate, CTeTypeEnum cteType)
        {
            // Get ContingencySerie
            ContingencySerieVO contingSerie = GetContingencySerie(cteJob, oldLogDocument, ContingencySeriesTypeEnum.CTe, cteType);

            if (contingSerie != null)
            {

                // Get atualiza número dos documentos
                newDocNumber = contingSerie.CurrentNumber.ToString().PadLeft(9, '0');
                newSerie = contingSerie.ContingencySerie.ToString().PadLeft(3, '0');

                // The counter advances only after the padded strings are built, so the document
                // uses the value read from the series.
                contingSerie.CurrentNumber += 1;
                automate.DocumentNumber = (int)contingSerie.CurrentNumber;
                automate.Serie = contingSerie.ContingencySerie;

                ITransactionMethodsManager transactionMethodsManager = (ITransactionMethodsManager)SpringContextManager.Instance.GetObject("TransactionMethodsManager");
                // Both updates are queued on a TransactionMethodsManager and run through
                // InvokeTransactionMethods. Only the properties named here are written:
                // CurrentNumber on the series, and DocumentNumber and Serie on the automate row.
                transactionMethodsManager.AddMethod(() => _pool.ContingencySeriesService.UpdateById(contingSerie, contingSerie.GetPropertyInfo(() => contingSerie.CurrentNumber)));
                transactionMethodsManager.AddMethod(() => _pool.AutomateService.UpdateById(automate, automate.GetPropertyInfo(() => automate.DocumentNumber), automate.GetPropertyInfo(() => automate.Serie)));
                _databaseAccessFacade.InvokeTransactionMethods(transactionMethodsManager, FlushMode.Auto);
            }
        }

        /// <summary>
        /// Looks up a contingency series for the old document's emitter CNPJ and the given series
        /// kind, in up to four steps. It tries OFFLINE with the old series, then OFFLINE with -1,
        /// then the emission type derived from the old key's tpEmis with the old series, then that
        /// type with -1. The first non-null result wins; null after all four means no series.
        /// </summary>
        private ContingencySerieVO GetContingencySerie(TorrelioCteJobVO cteJob, LogDocumentVO oldLogDocument, ContingencySeriesTypeEnum contingSerieKind, CTeTypeEnum cteType)
        {
            // Try to find contingency serie by old serie
            ContingencySerieVO contingSerie = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ContingencySeriesService.FindContingencySerie(oldLogDocument.CNPJEmitStr, ContingencySeriesEmissionTypeEnum.OFFLINE, contingSerieKind, oldLogDocument.Serie))
               ?? _databaseAccessFacade.InvokeSingleMethod(() => _pool.ContingencySeriesService.FindContingencySerie(oldLogDocument.CNPJEmitStr, ContingencySeriesEmissionTypeEnum.OFFLINE, contingSerieKind, -1));

            // If contingency serie is null, check if automate was for another kind of contingency
            if (contingSerie == null)
            {
                // Try to find contingency serie by document kind
                string tpEmis = JalvaTec.eForms.Services.Util.DocKeyHelper.GetEmissionTypeFromDocumentKey(oldLogDocument.DocumentKey);
                int uf = Convert.ToUInt16(oldLogDocument.DocumentKey.Substring(0, 2));

                // The derived emission type depends on the job's contingency flags and the old
                // tpEmis; see GetContingencyEmissionTypeBytpEmis.
                ContingencySeriesEmissionTypeEnum emissType = GetContingencyEmissionTypeBytpEmis(cteJob, tpEmis, cteType, uf);

                // Try to find contingency serie by old serie
                contingSerie = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ContingencySeriesService.FindContingencySerie(oldLogDocument.CNPJEmitStr, emissType, contingSerieKind, oldLogDocument.Serie))
                   ?? _databaseAccessFacade.InvokeSingleMethod(() => _pool.ContingencySeriesService.FindContingencySerie(oldLogDocument.CNPJEmitStr, emissType, contingSerieKind, -1));
            }

            return contingSerie;
        }

        /// <summary>
        /// Maps the old tpEmis to a series emission type, checking in this order. "1" with EPEC on
        /// and CanGenerateEPEC true gives EPECCTe; "1" or "4" with SVC on gives SVC; "1", "6" or
        /// "7" with offline on gives OFFLINE. Each case also needs a Normal or Complemento CT-e,
        /// and anything else gives All, so tpEmis "5" always maps to All.
        /// </summary>
        private ContingencySeriesEmissionTypeEnum GetContingencyEmissionTypeBytpEmis(TorrelioCteJobVO cteJob, string tpEmis, CTeTypeEnum cteType, int uf)
        {
            bool canContingency = cteType.IsEqualsAny(CTeTypeEnum.Normal, CTeTypeEnum.Complemento);
            if (tpEmis == "1" && cteJob.JobConfigXmlObject.Fields.UseEPEC
                && canContingency && CanGenerateEPEC(uf, cteJob, cteJob.SVCConnection)) return ContingencySeriesEmissionTypeEnum.EPECCTe;
            else if (tpEmis.IsEqualsAny("1", "4") && cteJob.JobConfigXmlObject.Fields.UseSVC && canContingency) return ContingencySeriesEmissionTypeEnum.SVC;
            else if (tpEmis.IsEqualsAny("1", "6", "7") && cteJob.JobConfigXmlObject.Fields.UseOffline && canContingency) return ContingencySeriesEmissionTypeEnum.OFFLINE;
            return ContingencySeriesEmissionTypeEnum.All;
        }

        private ProcessVO CreateNewLogDocumentAndProcess(ProcessVO baseSendProcess, AutomateVO automate, TorrelioCteJobVO cteJob, string generatedDocNumber, string generatedSerie, CTeTypeEnum cteType, ProcessDataVO automateProcessData)
        {
            // done ends the while loop; every path in the body sets it, so the body runs once.
            bool done = false;
            ProcessVO newSendProcess = null;
            // A separate logger for document generation. It is passed to the helpers below, so
            // their messages go to the same place.
            ILog generateNewDocensLog = LogFactory.Instance.GetLogger(LogFactory.GenerateNewDocumens);

            // Generate new tpEmis and dados de contingencia
            string newTpEmis = "2";
            // The loop ends after any exception, because the catch sets done. A record whose
            // automate row was not deleted is picked up again by a later poll.
            while (!done)
                using (SessionScope session = SessionHelper.CreateSessionScope())
                {
                    try
                    {
                        // The objects loaded in Start's closed session are merged into this new
                        // session, and the merged copies are used from here on. Because the
                        // parameters are not ref, the caller's variables are not replaced.
                        baseSendProcess = SessionHelper.GetCurrentSession().Merge(baseSendProcess);
                        automate = SessionHelper.GetCurrentSession().Merge(automate);
                        baseSendProcess.LogDocument = SessionHelper.GetCurrentSession().Merge(baseSendProcess.LogDocument);

                        // The process data read in Start is attached to both objects, so
                        // DocumentLegacy and ExtraDoc below come from it.
                        automate.ProcessData = automateProcessData;
                        baseSendProcess.ProcessData = automate.ProcessData;

                        // The new log document copies the old one's fields. Its key, and its
                        // number when a new number is used, are set further down.
                        LogDocumentVO newLogDocument = GenerateNewLogDocument(baseSendProcess);
                        // Type 0 lets the job configuration choose the new emission type. Any
                        // other Type requests a specific one (4, 5, 7 or 8), and a document that
                        // does not qualify is refused with a logged message.
                        if (automate.Type == 0)
                        {
                            string auxUf = string.Empty, auxYear = string.Empty, auxMonth = string.Empty, auxCnpj = string.Empty, auxModel = string.Empty;
                            string auxSerie = string.Empty, auxDocNumber = string.Empty, auxTpEmis = string.Empty, auxCode = string.Empty, auxDV = string.Empty;
                            // The old key is split so the new key can reuse UF, year, month, CNPJ,
                            // model and code, and change only series, number, tpEmis and DV.
                            this._xmlHelper.SplitAccessKey(baseSendProcess.LogDocument.DocumentKey, out auxUf, out auxYear, out auxMonth, out auxCnpj, out auxModel, out auxSerie, out auxDocNumber, out auxTpEmis, out auxCode, out auxDV);
                            // The old series from the key is the one ValidaSerieCadastrada
                            // compares against the job's EPEC series list.
                            newTpEmis = GenerateNewCTeTpEmis(baseSendProcess.LogDocument.DocumentKey, Convert.ToInt32(auxUf), auxTpEmis, cteJob, generateNewDocensLog, cteType, baseSendProcess, auxSerie);
                            // Empty means no emission type fits. The row is deleted so later polls
                            // do not retry it, and the method returns null.
                            if (string.IsNullOrEmpty(newTpEmis))
                            {
                                generateNewDocensLog.Debug(String.Format("Excluindo registro de automatização de ID '{0}'", automate.Id));
                                _databaseAccessFacade.InvokeSingleMethod(() => _pool.AutomateService.Delete(automate));

                                done = true;
                                continue;
                            }

                            // Defaults keep the old key's parts. A KeepNumericValues row uses them
                            // as they are, apart from tpEmis and DV.
                            string newSerie = auxSerie;
                            string newDocNumber = auxDocNumber;
                            string newDV = auxDV;
                            string newAccessKey = baseSendProcess.LogDocument.DocumentKey;

                            TechnicalManagerHelper technicalManagerHelper = new TechnicalManagerHelper();

                            // Get newXmlDocument
                            string newXmlDocument = baseSendProcess.ProcessData.DocumentLegacy;
                            bool keepTechnicalManager = false;
                            bool skipTechnicalManager = false;

                            // When ExtraDoc carries a RespTecContingencias group, the new key and
                            // DV come from that group instead of being built here.
                            if (baseSendProcess.ProcessData.ExtraDoc?.Contains("<RespTecContingencias") ?? false)
                            {
                                // Está em contingência que depende do grupo respTec
                                // Não realizar a automatização e excluir da TBAUTOMATE

                                if (!ProcessRespTecContingencias(baseSendProcess, newLogDocument, automate, newTpEmis, generateNewDocensLog, ref newXmlDocument, ref newAccessKey, ref newDV, ref keepTechnicalManager, ref skipTechnicalManager))
                                {
                                    done = true;
                                    continue;
                                }
                            }
                            else
                            {
                                // Only rows without KeepNumericValues take the number and series
                                // reserved in Start.
                                if (!automate.KeepNumericValues)
                                {
                                    newDocNumber = generatedDocNumber;
                                    newLogDocument.DocumentNumber = Convert.ToInt32(newDocNumber);
                                    newSerie = generatedSerie;
                                }

                                // Builds the new key from the old parts plus the chosen series,
                                // number and tpEmis.
                                GetNewAccessKeyAndDV(out newDV, out newAccessKey, auxUf, auxYear, auxMonth, auxCnpj, auxModel, newSerie, newDocNumber, newTpEmis, auxCode);
                            }

                            generateNewDocensLog.DebugFormat("Processando registro de automatização {0} - LOGDOCID anterior: {1} - nova chave de acesso: {2}", automate.Id, baseSendProcess.LogDocument.Id, newAccessKey);
                            newLogDocument.DocumentKey = newAccessKey;

                            XDocument xDocNewXml = XDocument.Parse(newXmlDocument);
                            string newTXTDocument = null;

                            // When the send process has no file name, it is taken from the
                            // registry process's data, because the TXT check below depends on the
                            // file name.
                            if (baseSendProcess.ProcessData != null && string.IsNullOrEmpty(baseSendProcess.ProcessData.ProcessFileName))
                            {
                                if (baseSendProcess.RegistryProcess != null)
                                {
                                    ProcessVO registryProcess = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetById(baseSendProcess.RegistryProcess.Id));
                                    ProcessDataVO processData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(registryProcess.ProcessDataId));
                                    baseSendProcess.ProcessData.ProcessFileName = processData.ProcessFileName;
                                }
                            }

                            // A file name ending in "txt", in any case, means the input was TXT. A
                            // TXT copy is then regenerated and kept in step with the XML.
                            if (baseSendProcess.ProcessData.ProcessFileName.ToLower().EndsWith("txt"))
                            {
                                newTXTDocument = GenerateNewTxtDocument(baseSendProcess, cteJob);
                            }

                            // Every tpEmis element in the XML gets the new value.
                            foreach (XElement node in xDocNewXml.FindElements("tpEmis"))
                                node.Value = newTpEmis;

                            // The TXT takes the numbers without padding: "000000057" becomes "57"
                            // and "001" becomes "1".
                            if (!string.IsNullOrEmpty(newTXTDocument))
                                newTXTDocument = ReplaceValuesInIdeLine(cteJob, newTXTDocument, newTpEmis, int.Parse(newDocNumber).ToString(), int.Parse(newSerie).ToString(), newDV);

                            // nCT, serie and cDV are written only when they changed, so a
                            // KeepNumericValues row keeps its original number and series text.
                            if (auxDocNumber != newDocNumber)
                            {
                                xDocNewXml.FindElement("ide").FindChild("nCT").Value = int.Parse(newDocNumber).ToString();
                            }

                            if (auxSerie != newSerie)
                                xDocNewXml.FindElement("ide").FindChild("serie").Value = int.Parse(newSerie).ToString();
                            if (auxDV != newDV)
                                xDocNewXml.FindElement("cDV").Value = newDV;

                            newXmlDocument = xDocNewXml.ToString();

                            // Every occurrence of the old key without its prefix becomes the new
                            // key.
                            newXmlDocument = newXmlDocument.Replace(baseSendProcess.LogDocument.DocumentKey.RemoveDocumentKeyPrefix(), newAccessKey.RemoveDocumentKeyPrefix());
                            // Re-parsed so that AddContingencyTags works on text that already
                            // holds the new key.
                            xDocNewXml = XDocument.Parse(newXmlDocument);

                            if (!string.IsNullOrEmpty(newTXTDocument))
                            {
                                // oldSubKey is the old key without its last character, the DV. At
                                // each place it occurs, the 44 characters starting there (the old
                                // key with its DV) are replaced by the full new key. The search
                                // repeats until no occurrence is left.
                                string oldSubKey = baseSendProcess.LogDocument.DocumentKey.RemoveDocumentKeyPrefix().Substring(0, 43);
                                string newSubKey = newAccessKey.RemoveDocumentKeyPrefix();
                                string internalSubKey = newSubKey.Substring(0, 43);
                                // Condição para nao entrar em loop frenético
                                if (internalSubKey != oldSubKey)
                                {
                                    // If the first 43 characters were equal, replacing would not
                                    // remove oldSubKey and the loop would not end. The check above
                                    // keeps that case out.
                                    var index = newTXTDocument.IndexOf(oldSubKey);
                                    while (index > -1)
                                    {
                                        var sub = newTXTDocument.Substring(index, 44);
                                        newTXTDocument = newTXTDocument.Replace(sub, newSubKey);
                                        index = newTXTDocument.IndexOf(oldSubKey);
                                    }
                                }
                            }

                            // Only tpEmis "2" and "5" get the contingency date and justification
                            // tags, and printing for the job is blocked through
                            // FSDAPrintBlockerManager.
                            if (newTpEmis.IsEqualsAny("2", "5"))
                            {
                                AddContingencyTags(baseSendProcess, automate, cteJob, ref newXmlDocument, xDocNewXml, ref newTXTDocument);
                                FSDAPrintBlockerManager.Instance.BlockPrintForJob(cteJob.Id, baseSendProcess, _b2bHelper);
                            }

                            // The new log document is stored before the registry and send
                            // processes that point to it.
                            InsertNewLogDocument(baseSendProcess, automate, generateNewDocensLog, newAccessKey, newLogDocument);

                            // The registry process stores the regenerated input: the TXT when
                            // there is one, otherwise the XML before the technical-manager tags,
                            // QR code and signature are added.
                            ProcessVO newRegistryProcess = GenerateNewRegistryProcess(baseSendProcess, automate, cteJob, newTXTDocument, newXmlDocument, generateNewDocensLog, newAccessKey);

                            // This local hides the _xmlHelper field. It is the CT-e helper from
                            // the Spring context, used below for the QR code and the signature.
                            IXmlHelperCTe _xmlHelper = (IXmlHelperCTe)SpringContextManager.Instance.GetObject("XmlHelperCTe");

                            // Attach new xml technical manager
                            if (!skipTechnicalManager)
                                newXmlDocument = _technicalManagerHelperCTe.AddTechnicalManagerTags(newXmlDocument, TorrelioJobTypeEnum.CTe, ((CteConnectionVO)cteJob.TorrelioLinkComponent.OutputConnection).Uf, _log, keepTechnicalManager);

                            newXmlDocument = AddQRCodeLink(baseSendProcess, newXmlDocument, cteJob, _xmlHelper, newAccessKey);

                            // Signing comes after every edit of the XML, because an XML signature
                            // no longer validates once the signed content changes. The online
                            // status of the certificate and output connection is passed along.
                            newXmlDocument = _xmlHelper.SignCTe(newXmlDocument, cteJob.CertficateName, SettingsOutputConnectionStatusManager.Instance.IsOnline(cteJob.CertficateName, cteJob.TorrelioLinkComponent.OutputConnection.Id));

                            // The send process holds the signed XML, points to the new registry
                            // process, and keeps the old ExtraDoc and file name.
                            newSendProcess = CreateNewSendProcess(baseSendProcess, automate, newXmlDocument, newRegistryProcess, generateNewDocensLog, newLogDocument, newAccessKey);
                            AddAutomatedStatus(newLogDocument, newSendProcess);

                            generateNewDocensLog.DebugFormat("Excluindo registro de automatização {0}", automate.Id);
                            // The automate row is deleted only after the new records are stored,
                            // so a failure earlier leaves it for a later poll.
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.AutomateService.Delete(automate));

                            // When the job should await authorization and another contingency
                            // exists for the old key, one AwaitAuthorization process with status
                            // AwaitingAuthorizationOrForbidden is created for the old document,
                            // unless it already has one. Otherwise a plain AwaitAuthorization
                            // integration process is created.
                            if (_contingencyHelper.ShouldAwaitAuthorizationOrForbidden(cteJob) && _contingencyHelper.HasOtherContingency(baseSendProcess.LogDocument.DocumentKey, cteJob))
                            {
                                if (!_databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.HasProcess(baseSendProcess.LogDocument.Id, ProcessorEnum.AwaitAuthorization, ProcessStatusEnum.AwaitingAuthorizationOrForbidden)))
                                    _integrationHelper.CreateIntegrationProcess(cteJob, baseSendProcess, ProcessorEnum.AwaitAuthorization, null, ProcessStatusEnum.AwaitingAuthorizationOrForbidden);
                            }
                            else
                            {
                                _integrationHelper.CreateIntegrationProcess(cteJob, baseSendProcess, ProcessorEnum.AwaitAuthorization);
                            }

                            done = true;
                        }
                        else
                        {
                            // Same steps as the Type 0 branch, with two differences.
                            // GenerateNewCTeTpEmis receives the requested Type with
                            // ignoreJobConfig set, and the final delete and await step goes
                            // through ExcludeFromTbAutomate.
                            string b_uf = null, b_year = null, b_month = null, b_cnpj = null, b_model = null;
                            string b_serie = null, b_docNumber = null, b_tpEmis = null, b_code = null, b_DV = null;
                            this._xmlHelper.SplitAccessKey(baseSendProcess.LogDocument.DocumentKey, out b_uf, out b_year, out b_month, out b_cnpj, out b_model, out b_serie, out b_docNumber, out b_tpEmis, out b_code, out b_DV);
                            // With ignoreJobConfig true, the SVC connection is looked up even when
                            // UseSVC is off, so a requested SVC type can still be honoured.
                            newTpEmis = GenerateNewCTeTpEmis(baseSendProcess.LogDocument.DocumentKey, automate.Type, Convert.ToInt32(b_uf), b_tpEmis, cteJob, generateNewDocensLog, cteType, baseSendProcess, true);

                            // Empty means the requested type was refused. A message has already
                            // been written on the document, and the row is deleted.
                            if (string.IsNullOrEmpty(newTpEmis))
                            {
                                generateNewDocensLog.Debug(String.Format("Não foi possível automatizar o documento '{0}'. Excluindo registro de automatização de ID '{1}'", baseSendProcess.LogDocument.DocumentKey, automate.Id));
                                _databaseAccessFacade.InvokeSingleMethod(() => _pool.AutomateService.Delete(automate));

                                done = true;
                                continue;
                            }

                            string newSerie = b_serie;
                            string newDocNumber = b_docNumber;
                            string newDV = b_DV;
                            string newAccessKey = baseSendProcess.LogDocument.DocumentKey;

                            TechnicalManagerHelper technicalManagerHelper = new TechnicalManagerHelper();

                            // Get newXmlDocument
                            string newXmlDocument = baseSendProcess.ProcessData.DocumentLegacy;
                            bool keepTechnicalManager = false;
                            bool skipTechnicalManager = false;

                            if (baseSendProcess.ProcessData.ExtraDoc?.Contains("<RespTecContingencias") ?? false)
                            {
                                // Está em contingência de EPEC ou SVC e tem o grupo respTec na extraDoc, só que nao recebeu a chave de acesso da contingencia
                                // Não realizar a automatização e excluir da TBAUTOMATE

                                if (!ProcessRespTecContingencias(baseSendProcess, newLogDocument, automate, newTpEmis, generateNewDocensLog, ref newXmlDocument, ref newAccessKey, ref newDV, ref keepTechnicalManager, ref skipTechnicalManager))
                                {
                                    done = true;
                                    continue;
                                }
                            }
                            else
                            {
                                // As in the Type 0 branch, only rows without KeepNumericValues use
                                // the number and series reserved in Start.
                                if (!automate.KeepNumericValues)
                                {
                                    newDocNumber = generatedDocNumber;
                                    newLogDocument.DocumentNumber = Convert.ToInt32(newDocNumber);
                                    newSerie = generatedSerie;
                                }

                                GetNewAccessKeyAndDV(out newDV, out newAccessKey, b_uf, b_year, b_month, b_cnpj, b_model, newSerie, newDocNumber, newTpEmis, b_code);
                            }

                            generateNewDocensLog.DebugFormat("Processando registro de automatização {0} - LOGDOCID anterior: {1} - nova chave de acesso: {2}", automate.Id, baseSendProcess.LogDocument.Id, newAccessKey);
                            newLogDocument.DocumentKey = newAccessKey;

                            XDocument xDocNewXml = XDocument.Parse(newXmlDocument);
                            string newTXTDocument = null;

                            if (baseSendProcess.ProcessData != null && string.IsNullOrEmpty(baseSendProcess.ProcessData.ProcessFileName))
                            {
                                if (baseSendProcess.RegistryProcess != null)
                                {
                                    ProcessVO registryProcess = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetById(baseSendProcess.RegistryProcess.Id));
                                    ProcessDataVO processData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(registryProcess.ProcessDataId));
                                    baseSendProcess.ProcessData.ProcessFileName = processData.ProcessFileName;
                                }
                            }

                            // Same TXT detection as in the Type 0 branch; the file name may have
                            // just been recovered from the registry process.
                            if (baseSendProcess.ProcessData.ProcessFileName.ToLower().EndsWith("txt"))
                            {
                                newTXTDocument = GenerateNewTxtDocument(baseSendProcess, cteJob);
                            }

                            foreach (XElement node in xDocNewXml.FindElements("tpEmis"))
                                node.Value = newTpEmis;

                            if (!string.IsNullOrEmpty(newTXTDocument))
                                newTXTDocument = ReplaceValuesInIdeLine(cteJob, newTXTDocument, newTpEmis, int.Parse(newDocNumber).ToString(), int.Parse(newSerie).ToString(), newDV);

                            // Only changed values are written, exactly as in the Type 0 branch.
                            if (b_docNumber != newDocNumber)
                            {
                                xDocNewXml.FindElement("ide").FindChild("nCT").Value = int.Parse(newDocNumber).ToString();
                            }

                            if (b_serie != newSerie)
                                xDocNewXml.FindElement("ide").FindChild("serie").Value = int.Parse(newSerie).ToString();
                            if (b_DV != newDV)
                                xDocNewXml.FindElement("cDV").Value = newDV;

                            newXmlDocument = xDocNewXml.ToString();

                            newXmlDocument = newXmlDocument.Replace(baseSendProcess.LogDocument.DocumentKey.RemoveDocumentKeyPrefix(), newAccessKey.RemoveDocumentKeyPrefix());
                            xDocNewXml = XDocument.Parse(newXmlDocument);

                            // Same 43/44-character key replacement in the TXT as in the Type 0
                            // branch.
                            if (!string.IsNullOrEmpty(newTXTDocument))
                            {
                                string oldSubKey = baseSendProcess.LogDocument.DocumentKey.RemoveDocumentKeyPrefix().Substring(0, 43);
                                string newSubKey = newAccessKey.RemoveDocumentKeyPrefix();
                                string internalSubKey = newSubKey.Substring(0, 43);
                                // Condição para nao entrar em loop frenético
                                if (internalSubKey != oldSubKey)
                                {
                                    var index = newTXTDocument.IndexOf(oldSubKey);
                                    while (index > -1)
                                    {
                                        var sub = newTXTDocument.Substring(index, 44);
                                        newTXTDocument = newTXTDocument.Replace(sub, newSubKey);
                                        index = newTXTDocument.IndexOf(oldSubKey);
                                    }
                                }
                            }

                            // Contingency tags and the print block apply only to tpEmis "2" and
                            // "5".
                            if (newTpEmis.IsEqualsAny("2", "5"))
                            {
                                AddContingencyTags(baseSendProcess, automate, cteJob, ref newXmlDocument, xDocNewXml, ref newTXTDocument);
                                FSDAPrintBlockerManager.Instance.BlockPrintForJob(cteJob.Id, baseSendProcess, _b2bHelper);
                            }

                            InsertNewLogDocument(baseSendProcess, automate, generateNewDocensLog, newAccessKey, newLogDocument);

                            ProcessVO newRegistryProcess = GenerateNewRegistryProcess(baseSendProcess, automate, cteJob, newTXTDocument, newXmlDocument, generateNewDocensLog, newAccessKey);

                            IXmlHelperCTe _xmlHelper = (IXmlHelperCTe)SpringContextManager.Instance.GetObject("XmlHelperCTe");

                            // Attach new xml technical manager
                            if (!skipTechnicalManager)
                                newXmlDocument = _technicalManagerHelperCTe.AddTechnicalManagerTags(newXmlDocument, TorrelioJobTypeEnum.CTe, ((CteConnectionVO)cteJob.TorrelioLinkComponent.OutputConnection).Uf, _log, keepTechnicalManager);

                            newXmlDocument = AddQRCodeLink(baseSendProcess, newXmlDocument, cteJob, _xmlHelper, newAccessKey);

                            // Signed last, after the technical-manager tags and the QR code, as in
                            // the Type 0 branch.
                            newXmlDocument = _xmlHelper.SignCTe(newXmlDocument, cteJob.CertficateName, SettingsOutputConnectionStatusManager.Instance.IsOnline(cteJob.CertficateName, cteJob.TorrelioLinkComponent.OutputConnection.Id));

                            newSendProcess = CreateNewSendProcess(baseSendProcess, automate, newXmlDocument, newRegistryProcess, generateNewDocensLog, newLogDocument, newAccessKey);
                            AddAutomatedStatus(newLogDocument, newSendProcess);

                            // Deletes the row and schedules the await-authorization step, the same
                            // steps the Type 0 branch runs inline.
                            ExcludeFromTbAutomate(baseSendProcess, automate, cteJob, generateNewDocensLog);

                            done = true;
                        }
                    }
                    catch (Exception e)
                    {
                        // The error is logged and the loop ends. A later poll tries the
                        // record again while its automate row exists.
                        done = true;
                        generateNewDocensLog.ErrorFormat("Erro ao gerar novos logdocument e processos para registro de automatização {0} - LOGDOCID {1}", automate.Id, baseSendProcess.LogDocument.Id);
                        ExceptionHelper.LogAllInnerException(e, generateNewDocensLog);
                    }
                    finally
                    {
                        // The scope is closed on every path, including continue and exceptions,
                        // before the while condition is checked again.
                        session.Close();
                        session.Dispose();
                    }
                }

            // Null unless a send process was created.
            return newSendProcess;
        }

        /// <summary>
        /// Deletes the automate row, then schedules the await-authorization step for the old
        /// document. The HasProcess check keeps a second AwaitAuthorization process with status
        /// AwaitingAuthorizationOrForbidden from being created.
        /// </summary>
        private void ExcludeFromTbAutomate(ProcessVO baseSendProcess, AutomateVO automate, TorrelioCteJobVO cteJob, ILog log)
        {
            log.DebugFormat("Excluindo registro de automatização {0}", automate.Id);
            _databaseAccessFacade.InvokeSingleMethod(() => _pool.AutomateService.Delete(automate));

            if (_contingencyHelper.ShouldAwaitAuthorizationOrForbidden(cteJob) && _contingencyHelper.HasOtherContingency(baseSendProcess.LogDocument.DocumentKey, cteJob))
            {
                if (!_databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.HasProcess(baseSendProcess.LogDocument.Id, ProcessorEnum.AwaitAuthorization, ProcessStatusEnum.AwaitingAuthorizationOrForbidden)))
                    _integrationHelper.CreateIntegrationProcess(cteJob, baseSendProcess, ProcessorEnum.AwaitAuthorization, null, ProcessStatusEnum.AwaitingAuthorizationOrForbidden);
            }
            else
            {
                _integrationHelper.CreateIntegrationProcess(cteJob, baseSendProcess, ProcessorEnum.AwaitAuthorization);
            }
        }

        private string AddQRCodeLink(ProcessVO process, string newXML, TorrelioCteJobVO job, IXmlHelperCTe helper, string newKey)
        {
            // Runs only when AddQRCodeValue is set; otherwise the XML is returned unchanged.
            if (job.JobConfigXmlObject.Fields.AddQRCodeValue)
            {
                // The lock keeps the assignment of QrCodeCTeURL on the helper and the
                // GenerateQRCodeForCTe call that follows it together when several threads run this
                // method.
                lock (lockObject)
                {
                    XDocument xDocCTe = XDocument.Parse(newXML);
                    newXML = helper.AdjustCTeQRCodeTags(xDocCTe);
                    // tpAmb and tpEmis are read from the XML as parsed before AdjustCTeQRCodeTags.
                    // The null-conditional yields null when the element is missing.
                    string tpAmb = xDocCTe.FindElement("ide").FindChild("tpAmb")?.ValueOrDefault();
                    string tpEmis = xDocCTe.FindElement("ide").FindChild("tpEmis")?.ValueOrDefault();
                    // tpEmis "7" or "8" takes the QR code URL from the job's SVC connection,
                    // falling back to the output connection when the job has none. Any other value
                    // uses the output connection.
                    CteConnectionVO svcConnection = tpEmis.IsEqualsAny("7", "8") ? (CteConnectionVO)job.SVCConnection : (CteConnectionVO)job.TorrelioLinkComponent.OutputConnection;
                    svcConnection = svcConnection != null ? svcConnection : (CteConnectionVO)job.TorrelioLinkComponent.OutputConnection;
                    helper.QrCodeCTeURL = svcConnection.cteQrcode;
                    // tpEmis "2", "4" or "5" sets the off-line flag passed to
                    // GenerateQRCodeForCTe.
                    bool emissaoOffLine = tpEmis.IsEqualsAny("2", "4", "5");

                    _log.DebugFormat("Adicionando link do QRCode no documento: {0}", newKey);
                    _log.Debug($"Thread : {System.Threading.Thread.CurrentThread.ManagedThreadId} , DocumentKey : {newKey.RemoveDocumentKeyPrefix()}, TpAmb : {tpAmb}, CertName : {job.CertficateName}");

                    newXML = helper.GenerateQRCodeForCTe(newXML, newKey.RemoveDocumentKeyPrefix(), tpAmb, xDocCTe, emissaoOffLine, job.CertficateName);

                    _log.DebugFormat("Link QRCode adicionado no documento: {0}", newKey);
                }
            }

            return newXML;
        }

        /// <summary>
        /// Records an Automated status that links the new log document to its new send process,
        /// dated with local time.
        /// </summary>
        private void AddAutomatedStatus(LogDocumentVO newLogDocument, ProcessVO newSendProcess)
        {
            LogDocumentStatusVO statusvo = new LogDocumentStatusVO();
            statusvo.Kind = LogDocumentStatusEnum.Automated;
            statusvo.Document = newLogDocument;
            statusvo.Process = newSendProcess;
            statusvo.StatusDate = DateTime.Now;

            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.Create(statusvo));
        }

        private ProcessVO CreateNewSendProcess(ProcessVO baseSendProcess, AutomateVO automate, string newXmlDocument, ProcessVO newRegistryProcess, ILog log, LogDocumentVO newLogDocument, string newAccessKey)
        {
            // The new send process copies connection, kind and job from the old one. It gets fresh
            // process data whose encoding follows the job's EncodeCompressType.
            ProcessVO newSendProcess = new ProcessVO()
            {
                LogDocument = newLogDocument,
                Connection = baseSendProcess.Connection,
                Kind = baseSendProcess.Kind,
                Job = baseSendProcess.Job,
                RegistryProcess = newRegistryProcess,
                ProcessData = new ProcessDataVO(baseSendProcess.Job.JobConfigXmlObject.Fields.EncodeCompressType)
                {
                    DocumentLegacy = newXmlDocument,
                    ProcessFileName = baseSendProcess.ProcessData.ProcessFileName,
                    ExtraDoc = baseSendProcess.ProcessData.ExtraDoc
                }
            };

            log.DebugFormat("Inserindo novo Processo de envio para LOGDOCID {0} registro de automatização {1} - chave de acesso: {2}", newLogDocument.Id, automate.Id, newAccessKey);
            // ProcessData is created before the process that refers to it.
            _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.Create(newSendProcess.ProcessData));
            _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.Create(newSendProcess));
            return newSendProcess;
        }

        private ProcessVO GenerateNewRegistryProcess(ProcessVO baseSendProcess, AutomateVO automate, TorrelioCteJobVO cteJob, string newTXTDocument, string newXmlDocument, ILog log, string newAccessKey)
        {
            // The registry process keeps the regenerated source document and is stored already in
            // Processed status.
            ProcessVO newRegistryProcess = new ProcessVO();
            newRegistryProcess.ProcessData = new ProcessDataVO(cteJob.JobConfigXmlObject.Fields.EncodeCompressType);
            newRegistryProcess.Connection = baseSendProcess.Connection;
            newRegistryProcess.ProcessData.ProcessFileName = baseSendProcess.ProcessData.ProcessFileName;
            newRegistryProcess.ProcessData.DocumentLegacy = !string.IsNullOrEmpty(newTXTDocument) ? newTXTDocument : newXmlDocument;
            // FileFinalTag is appended again, matching GenerateNewTxtDocument, which strips it
            // from the text it reads.
            if (!string.IsNullOrEmpty(cteJob.FileFinalTag)) newRegistryProcess.ProcessData.DocumentLegacy += cteJob.FileFinalTag;
            newRegistryProcess.Kind = ProcessorEnum.RegistryGeneratedDocument;
            newRegistryProcess.ProcessStatus = ProcessStatusEnum.Processed;
            newRegistryProcess.Job = baseSendProcess.Job;

            log.DebugFormat("Inserindo novo Processo original para registro de automatização {0} - chave de acesso: {1}", automate.Id, newAccessKey);
            // As with the send process, the data row is created before the process row.
            _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.Create(newRegistryProcess.ProcessData));
            _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.Create(newRegistryProcess));

            return newRegistryProcess;
        }

        /// <summary>
        /// Stores the new log document and its Automated status, hides the old document when
        /// numbers are kept, and links the new document into the related-document tree.
        /// </summary>
        private void InsertNewLogDocument(ProcessVO baseSendProcess, AutomateVO automate, ILog log, string newAccessKey, LogDocumentVO newLogDocument)
        {
            log.DebugFormat("Inserindo novo LOGDOCUMENT para registro de automatização {0} - LOGDOCID anterior: {1} - nova chave de acesso: {2}", automate.Id, baseSendProcess.LogDocument.Id, newAccessKey);
            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.Create(newLogDocument));
            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(baseSendProcess, newLogDocument, null, LogDocumentStatusEnum.Automated));

            log.DebugFormat("Novo LOGDOCID: {0} - registro de automatização {1} - nova chave de acesso: {2}", newLogDocument.Id, automate.Id, newAccessKey);

            // With KeepNumericValues the new document reuses the old number and series, and the
            // old log document is hidden. Only its Hidden column is updated.
            if (automate.KeepNumericValues)
            {
                baseSendProcess.LogDocument.Hidden = true;

                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.UpdateById(baseSendProcess.LogDocument, baseSendProcess.LogDocument.GetPropertyInfo(() => baseSendProcess.LogDocument.Hidden)));
            }

            // The new document is linked under the old document's parent entry. When the old
            // document has none, a root entry without a parent is created for it first; for
            // example, the first automation of document A creates root(A) and then B under
            // root(A).
            RelatedDocumentVO parentRelatedDocument = _databaseAccessFacade.InvokeSingleMethod(() => _pool.RelatedDocumentService.GetParentRelatedDocumentByLogDocId(baseSendProcess.LogDocument.Id));
            parentRelatedDocument ??= _databaseAccessFacade.InvokeSingleMethod(() => _pool.RelatedDocumentService.Create(new RelatedDocumentVO() { Parent = null, LogDocument = baseSendProcess.LogDocument }));

            _databaseAccessFacade.InvokeSingleMethod(() => _pool.RelatedDocumentService.Create(new RelatedDocumentVO() { Parent = parentRelatedDocument, LogDocument = newLogDocument }));
        }

        private void AddContingencyTags(ProcessVO baseSendProcess, AutomateVO automate, TorrelioCteJobVO cteJob, ref string newXmlDocument, XDocument xDocNewXml, ref string newTXTDocument)
        {
            string dhCont = null;
            // xJust starts from the automate row. ExtraDoc values replace both fields when
            // ExtraDoc carries DHCONT and JUSTCONT.
            string xJust = string.IsNullOrEmpty(automate.xJust) ? null : automate.xJust;

            if (!string.IsNullOrEmpty(baseSendProcess.ProcessData.ExtraDoc) && baseSendProcess.ProcessData.ExtraDoc.Contains("DHCONT") && baseSendProcess.ProcessData.ExtraDoc.Contains("JUSTCONT"))
            {
                var extraDoc = XDocument.Parse(baseSendProcess.ProcessData.ExtraDoc);
                dhCont = extraDoc.FindElement("dadosAdic").FindChild("DHCONT").ValueOrDefault();
                xJust = extraDoc.FindElement("dadosAdic").FindChild("JUSTCONT").ValueOrDefault();
            }

            // If either value is still missing, both are rebuilt: the justification falls back to
            // "Falha de comunicacao" and dhCont is computed from a date.
            if (string.IsNullOrEmpty(dhCont) || string.IsNullOrEmpty(xJust))
            {
                xJust = string.IsNullOrEmpty(automate.xJust) ? "Falha de comunicacao" : automate.xJust;

                var cteVersionSynchronous = ((CteConnectionVO)(cteJob.TorrelioLinkComponent.OutputConnection)).CabVersionSynchronous;

                if (cteJob.JobConfigXmlObject.Fields.CalculateContingencyDate)
                {
                    // Current time shifted by the connection's TimeZone minutes. If that lands on
                    // a later day than the emission date, the day is set back to the emission day
                    // and the time of day is kept; for example, emission on day 10 and a shifted
                    // time of day 11 at 14:30:00 give day 10 at 14:30:00.
                    DateTime dt = DateTime.Now.AddMinutes(((CteConnectionVO)cteJob.TorrelioLinkComponent.OutputConnection).ConfigXmlObject.Fields.TimeZone);
                    if (dt.Date > baseSendProcess.LogDocument.EmissionDate.Date)
                        dt = new DateTime(baseSendProcess.LogDocument.EmissionDate.Year, baseSendProcess.LogDocument.EmissionDate.Month, baseSendProcess.LogDocument.EmissionDate.Day, dt.Hour, dt.Minute, dt.Second);

                    // Layout versions 3.00 and 4.00 include the UTC offset (zzz); other versions
                    // write the time without an offset.
                    if (cteVersionSynchronous.IsEqualsAny("3.00", "4.00"))
                        dhCont = dt.ToString("yyyy-MM-ddTHH:mm:sszzz");
                    else
                        dhCont = dt.ToString("yyyy-MM-ddTHH:mm:ss");
                }
                else
                {
                    // Without CalculateContingencyDate, dhCont is the old document's emission date
                    // in the same version-dependent format.
                    if (cteVersionSynchronous.IsEqualsAny("3.00", "4.00"))
                    {
                        dhCont = baseSendProcess.LogDocument.EmissionDate.ToString("yyyy-MM-ddTHH:mm:sszzz");
                    }
                    else
                        dhCont = baseSendProcess.LogDocument.EmissionDate.ToString("yyyy-MM-ddTHH:mm:ss");
                }
            }

            // An existing dhCont element is updated in place together with xJust, and the TXT
            // 11200 line is rewritten. Otherwise both elements are appended before the closing ide
            // tag, and an 11200 line is inserted into the TXT.
            if (newXmlDocument.Contains("<dhCont>"))
            {
                xDocNewXml.FindElement("ide").FindChild("dhCont").Value = dhCont;
                xDocNewXml.FindElement("ide").FindChild("xJust").Value = xJust;
                newXmlDocument = xDocNewXml.ToString();

                if (!string.IsNullOrEmpty(newTXTDocument))
                    newTXTDocument = ReplaceValuesInContingencyLine(newTXTDocument, dhCont, xJust);
            }
            else
            {
                // xJust is escaped for XML here. The TXT line gets it unescaped, with ';' between
                // its fields.
                newXmlDocument = newXmlDocument.Replace("</ide>", "<dhCont>" + dhCont + "</dhCont><xJust>" + SecurityElement.Escape(xJust) + "</xJust></ide>");

                if (!string.IsNullOrEmpty(newTXTDocument))
                {
                    newTXTDocument = InsertContingencyLineInTxt(newTXTDocument, string.Format("{0};{1};{2}", "11200", dhCont, xJust));
                }
            }
        }

        private string GenerateNewTxtDocument(ProcessVO baseSendProcess, TorrelioCteJobVO cteJob)
        {
            // The TXT is rebuilt from the registry process's stored input, which is loaded here
            // and attached to the registry process.
            baseSendProcess.RegistryProcess.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(baseSendProcess.RegistryProcess.ProcessDataId));
            string txt = baseSendProcess.RegistryProcess.ProcessData.DocumentLegacy;
            bool connectionCte400 = ((CteConnectionVO)cteJob.TorrelioLinkComponent.OutputConnection).ConnectionCte400;
            AbstractTransformToXmlEngine engine = null;

            // The transform engine depends on the connection: 3.00 when ConnectionCte400 is off;
            // otherwise the simplified-CT-e 4.00 engine when the text contains "ENVIOSIMP", and
            // the regular 4.00 engine when it does not.
            if (!connectionCte400)
            {
                engine = new DataServices.ConvertData.TransformEngines.TxtToXml.CTe.TransformToXmlEngineCTe300();
            }
            else
            {
                if (txt.Contains("ENVIOSIMP"))
                {
                    engine = new DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp.TransformToXmlEngineCTeSimp400();
                }
                else
                {
                    engine = new DataServices.ConvertData.TransformEngines.TxtToXml.CTe.TransformToXmlEngineCTe400();
                }
            }
            // Everything from the last occurrence of FileFinalTag to the end of the text is
            // removed before extraction.
            if (!string.IsNullOrEmpty(cteJob.FileFinalTag) && txt.Contains(cteJob.FileFinalTag)) txt = txt.Remove(txt.LastIndexOf(cteJob.FileFinalTag));
            // Extracts the document for the old key from the TXT batch. The digit-verifier setting
            // comes from the general conversion config.
            txt = engine.ExtractDocumentFromTxtEnv(txt, baseSendProcess.LogDocument.DocumentKey, GeneralSettingsCache.ConversionConfig.XmlObject.DigitVerifierEnabled);

            return txt;
        }

        private void GetNewAccessKeyAndDV(out string newDV, out string newAccessKey, string cuf, string year, string month, string cnpj, string model, string newSerie, string newDocNumber, string newTpEmis, string docCode)
        {
            // Concatenates the parts in key order, computes the verifier digit over them, and
            // returns the key with a "CTe" prefix and the digit at the end. In the standard CT-e
            // layout (UF 2, year 2, month 2, CNPJ 14, model 2, series 3, number 9, tpEmis 1, code
            // 8) the body has 43 digits and the key 44, the split used when the TXT is rewritten.
            newAccessKey = cuf + year + month + cnpj + model + newSerie + newDocNumber + newTpEmis + docCode;
            newDV = JalvaTec.eForms.DataServices.Extensions.Helper.DataServiceHelper.CheckVerifierDigit(newAccessKey);
            newAccessKey = "CTe" + newAccessKey + newDV;
        }

        private string GenerateNewCTeTpEmis(string documentKey, int uf, string tpEmis, TorrelioCteJobVO cteJob, ILog log, CTeTypeEnum cteType, ProcessVO process, string serie)
        {
            // Chooses the new tpEmis from the job's flags and the old tpEmis, checking the
            // branches in order. The first branch whose condition holds decides, even when its
            // inner check leaves the result empty.
            log.DebugFormat("TpEmiss {0}", tpEmis);

            CteConnectionVO cteConnectionVO = cteJob.TorrelioLinkComponent.OutputConnection as CteConnectionVO;
            string newTpEmis = string.Empty;

            CteConnectionVO svcConnection = cteJob.JobConfigXmlObject.Fields.UseSVC ? _outputConnectionHelper.GetCTeSVCConnection(cteJob.JobConfigXmlObject.Fields.SVCKind, cteJob.SVCConnection) : null;
            bool isCTe = cteType.IsEqualsAny(CTeTypeEnum.Normal, CTeTypeEnum.Complemento);

            // EPEC ("4") needs old tpEmis "1", EPEC enabled, an EPEC receipt URL on the
            // connection, an event executor on the job, CanGenerateEPEC true and a Normal or
            // Complemento CT-e. The series must also pass ValidaSerieCadastrada, or the result
            // stays empty.
            if (tpEmis == "1" && cteJob.JobConfigXmlObject.Fields.UseEPEC && !string.IsNullOrEmpty(cteConnectionVO.CteEPECReceipt) && _pool.JobService.JobHasEventExecutor(cteJob.Id) && CanGenerateEPEC(uf, cteJob, svcConnection)
                && isCTe)
            {
                if (ValidaSerieCadastrada(cteJob, log, process, serie)) newTpEmis = "4";
            }
            else if (tpEmis.IsEqualsAny("1", "4") && cteJob.JobConfigXmlObject.Fields.UseSVC && svcConnection != null
                && isCTe)
            {
                // UseSVC is always true inside this branch, so tpEmis "1" takes the configured
                // SVCKind. tpEmis "4" falls through to FSDA ("5") and then to offline ("2").
                if (cteJob.JobConfigXmlObject.Fields.UseSVC && tpEmis != "4")
                {
                    newTpEmis = Convert.ToString(cteJob.JobConfigXmlObject.Fields.SVCKind);
                }
                else if (cteJob.JobConfigXmlObject.Fields.UseFSDA)
                {
                    newTpEmis = "5";
                }
                else if (cteJob.JobConfigXmlObject.Fields.UseOffline)
                {
                    newTpEmis = "2";
                }
            }

            else if (tpEmis.IsEqualsAny("7", "8") && (cteJob.JobConfigXmlObject.Fields.UseEPEC && !string.IsNullOrEmpty(cteConnectionVO.CteEPECReceipt) && _pool.JobService.JobHasEventExecutor(cteJob.Id))
                && isCTe)
            {
                // An SVC document (tpEmis "7" or "8") can move to EPEC under the same connection,
                // executor and type checks, without CanGenerateEPEC.
                if (ValidaSerieCadastrada(cteJob, log, process, serie)) newTpEmis = "4";
            }
            else if (cteJob.JobConfigXmlObject.Fields.UseFSDA)
            {
                // Fallback when no earlier branch matched: FSDA first, then offline. With neither
                // enabled the result stays empty and the caller deletes the row.
                newTpEmis = "5";
            }
            else if (cteJob.JobConfigXmlObject.Fields.UseOffline)
            {
                newTpEmis = "2";
            }

            // Status messages are written whatever was chosen, based on the old tpEmis and the
            // job's flags.
            InsereMensagensStatus(documentKey, tpEmis, cteJob, log, cteType, process, cteConnectionVO);

            return newTpEmis;
        }

        private void InsereMensagensStatus(string documentKey, string tpEmis, TorrelioCteJobVO cteJob, ILog log, CTeTypeEnum cteType, ProcessVO process, CteConnectionVO connection)
        {
            // Only logs or records why a contingency cannot apply; it never changes the chosen
            // tpEmis.
            bool isCTe = cteType.IsEqualsAny(CTeTypeEnum.Normal, CTeTypeEnum.Complemento);
            //Tratamento para automatização EPEC
            if (cteJob.JobConfigXmlObject.Fields.UseEPEC)
            {
                if (string.IsNullOrEmpty(connection.CteEPECReceipt)) log.DebugFormat("Não será possível automatizar o documento {0} para EPEC, pois o endereço do web service de EPEC não está cadastrado na conexão de saída '{1}'.", documentKey, connection.Name);

                if (!_pool.JobService.JobHasEventExecutor(cteJob.Id)) log.DebugFormat("Não será possível automatizar o documento {0} para EPEC, pois o Job '{1}' não está vinculado a um Executor de Eventos.", documentKey, cteJob.JobName);

                // Only a tpEmis "1" document of another CT-e type gets an EPEC error message and
                // Failed status. The two checks above only log.
                if (tpEmis == "1" && !isCTe)
                {
                    log.DebugFormat("O documento {0} não pode ser automatizado para EPEC porque o tpCTe é diferente de 0 e 5.", documentKey);
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.DocNaoAutomatizadoParaEpecPorTpCTeDiferenteDeZero, null, MessageType.Geral));
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, process.LogDocument, 720, LogDocumentStatusEnum.Failed));
                }
            }

            //Tratamento para automatização SVC/Scan
            if (cteJob.JobConfigXmlObject.Fields.UseSVC)
            {
                // For SVC the type check ignores tpEmis. Whenever UseSVC is on, a document that is
                // neither Normal nor Complemento gets a message and a Failed status.
                if (!isCTe)
                {
                    log.DebugFormat("O documento {0} não pode ser automatizado para SVC porque o tpCTe é diferente de 0 e 5.", documentKey);
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.DocNaoAutomatizadoParaSvcPorTpCTeDiferenteDeZero, null, MessageType.Geral));
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, process.LogDocument, 517, LogDocumentStatusEnum.Failed));
                }
            }
        }

        private bool ValidaSerieCadastrada(TorrelioCteJobVO cteJob, ILog log, ProcessVO process, string serie)
        {
            // Comma-separated list of series allowed for EPEC from the job config.
            string epecContingencySeries = cteJob.JobConfigXmlObject.Fields.EpecContingencySeries;

            List<string> epecSeries = new List<string>();

            if (!string.IsNullOrEmpty(epecContingencySeries))
            {
                // Entries are normalised through int.Parse, so "1,002" gives ["1","2"] and
                // document series "001" matches "1". A non-numeric entry makes int.Parse throw.
                epecSeries = epecContingencySeries.Split(',')?.Select(s => int.Parse(s).ToString())?.ToList();
            }

            log.DebugFormat("Lista de series configuradas para contingência epec {0}", string.Join(",", epecSeries));
            log.DebugFormat("Serie do documento {0} ", serie);

            // An empty list allows every series. A refused series gets an error message on the
            // document, and the caller receives false.
            if (epecSeries.Count > 0 && !epecSeries.Contains(int.Parse(serie).ToString()))
            {
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.SerieDocumentoNaoCongituradaEnvioAutomaticoContingenciaEpec, null, MessageType.Geral));

                return false;
            }

            return true;
        }

        private string GenerateNewCTeTpEmis(string documentKey, short type, int uf, string tpEmis, TorrelioCteJobVO cteJob, ILog log, CTeTypeEnum cteType, ProcessVO process, bool ignoreJobConfig)
        {
            CteConnectionVO cteConnectionVO = cteJob.TorrelioLinkComponent.OutputConnection as CteConnectionVO;
            string newTpEmis = string.Empty;

            // The SVC connection is looked up when UseSVC is on or ignoreJobConfig is true;
            // otherwise it stays null and SVC types are refused.
            CteConnectionVO svcConnection = cteJob.JobConfigXmlObject.Fields.UseSVC || ignoreJobConfig ? _outputConnectionHelper.GetCTeSVCConnection(cteJob.JobConfigXmlObject.Fields.SVCKind, cteJob.SVCConnection) : null;
            bool acceptedCTeType = cteType.IsEqualsAny(CTeTypeEnum.Normal, CTeTypeEnum.Complemento);

            // type is the automate row's requested emission type. Only 4, 5, 7 and 8 can produce a
            // result; any refusal writes a ContingenciaNaoPermitida message and returns empty.
            switch (type)
            {
                case 4:
                    // EPEC needs an old tpEmis other than "4" or "5", an EPEC receipt URL, an
                    // event executor on the job and an accepted CT-e type. The reasons below are
                    // checked in that order, and only the first one found is recorded.
                    if (!tpEmis.IsIn("4", "5") && !string.IsNullOrEmpty(cteConnectionVO.CteEPECReceipt) && _pool.JobService.JobHasEventExecutor(cteJob.Id)
                        && acceptedCTeType && cteConnectionVO != null)
                    {
                        newTpEmis = "4";
                    }
                    else
                    {
                        string message = null;
                        if (tpEmis.IsIn("4", "5"))
                        {
                            log.Error($"O documento {documentKey} não pode ser automatizado para contingência EPEC pois seu tipo de emissão é '{tpEmis}'.");
                            message = "Tipo de emissão não suportado para contingência EPEC";
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.ContingenciaNaoPermitida, message, MessageType.Geral));
                        }
                        else if (string.IsNullOrEmpty(cteConnectionVO.CteEPECReceipt))
                        {
                            log.Error($"Não será possível automatizar o documento {documentKey} para EPEC, pois o endereço do web service de EPEC não está cadastrado na conexão de saída '{cteConnectionVO.Name}'.");
                            message = "A conexão de saída não possúi o endereço do WebService de EPEC";
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.ContingenciaNaoPermitida, message, MessageType.Geral));
                        }
                        else if (!_pool.JobService.JobHasEventExecutor(cteJob.Id))
                        {
                            log.Error($"Não será possível automatizar o documento {documentKey} para EPEC, pois o Job '{cteJob.JobName}' não está vinculado a um Executor de Eventos.");
                            message = "Job sem executor de eventos vinculado";
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.ContingenciaNaoPermitida, message, MessageType.Geral));
                        }
                        else if (!acceptedCTeType)
                        {
                            log.Error($"O documento {documentKey} não pode ser automatizado para EPEC porque o tpCTe é diferente de 0.");
                            message = "O documento possui tpCTe diferente de 0 e 5";
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.ContingenciaNaoPermitida, message, MessageType.Geral));
                        }
                        else if (cteConnectionVO == null)
                        {
                            log.Error($"O documento {documentKey} não pode ser automatizado para contingência EPEC pois não foi encontrada nenhuma conexão de saída para o Job '{cteJob.JobName}'.");
                            message = "Job sem conexão de saída";
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.ContingenciaNaoPermitida, message, MessageType.Geral));
                        }
                    }
                    break;
                case 5:
                    // FSDA refuses only documents whose tpEmis is already "5". Otherwise the
                    // requested type becomes the new tpEmis.
                    if (tpEmis != "5" && cteConnectionVO != null)
                    {
                        newTpEmis = type.ToString();
                    }
                    else
                    {
                        string message = null;
                        if (tpEmis == "5")
                        {
                            log.Error($"O documento {documentKey} não pode ser automatizado para contingência FSDA pois seu tipo de emissão é '{tpEmis}'.");
                            message = "Tipo de emissão não suportado para contingência FSDA";
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.ContingenciaNaoPermitida, message, MessageType.Geral));
                        }
                        else if (cteConnectionVO == null)
                        {
                            log.Error($"O documento {documentKey} não pode ser automatizado para contingência FSDA pois não foi encontrada nenhuma conexão de saída para o Job '{cteJob.JobName}'.");
                            message = "Job sem conexão de saída";
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.ContingenciaNaoPermitida, message, MessageType.Geral));
                        }
                    }
                    break;
                case 7:
                case 8:
                    // SVC accepts only tpEmis "1" or "4", an accepted CT-e type and an SVC
                    // connection. The requested 7 or 8 becomes the new tpEmis as it is.
                    if (tpEmis.IsEqualsAny("1", "4") && acceptedCTeType && svcConnection != null)
                    {
                        newTpEmis = type.ToString();
                    }
                    else
                    {
                        string message = null;

                        if (!tpEmis.IsIn("1", "4"))
                        {
                            log.Error($"O documento '{documentKey}' não pode ser automatizado para contingência SVC pois seu tipo de emissão é '{tpEmis}'.");
                            message = "Tipo de emissão não suportado para contingência SVC";
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.ContingenciaNaoPermitida, message, MessageType.Geral));
                        }
                        else if (!acceptedCTeType)
                        {
                            log.Error($"O documento '{documentKey}' não pode ser automatizado para SVC porque o tpCTe é diferente de 0.");
                            message = "O documento possui tpCTe diferente de 0 e 5";
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.ContingenciaNaoPermitida, message, MessageType.Geral));
                        }
                        else if (svcConnection == null)
                        {
                            log.Error($"O documento '{documentKey}' não pode ser automatizado para contingência SVC pois não foi possível encontrar uma conexão SVC para a UF do Job '{cteJob.JobName}'.");
                            message = "Conexão SVC não encontrada";
                            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.ContingenciaNaoPermitida, message, MessageType.Geral));
                        }
                    }
                    break;
                default:
                    // Any other Type is refused with a generic message and an empty result.
                    _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.ContingenciaNaoPermitida, null, MessageType.Geral));
                    break;
            }

            return newTpEmis;
        }

        private bool CanGenerateEPEC(int uf, TorrelioCteJobVO job, CteConnectionVO svcConnection)
        {
            // EPEC is allowed unless the job uses SVC with a known SVC connection and that
            // connection is online for the UF and certificate. In that case GenerateNewCTeTpEmis
            // moves on and can choose SVC.
            if (svcConnection != null && job.JobConfigXmlObject.Fields.UseSVC)
            {
                // Documento vai ser gerado em contingencia.
                return !SVCConnectionStatusManager.Instance.IsSVCOnline(uf, svcConnection, job.CertficateName);
            }
            return true;
        }

        private LogDocumentVO GenerateNewLogDocument(ProcessVO baseSendProcess)
        {
            // New log document in SendPending status that copies the old one's identity, dates and
            // totals. DocumentDate is now, and the document is neither deletable nor hidden.
            // DocumentStatus takes the enum's integer value through GetHashCode. DocumentKey is
            // not copied; the caller sets it.
            LogDocumentVO newLogDocument = new LogDocumentVO()
            {
                DocumentStatus = LogDocumentPendingStatusEnum.SendPending.GetHashCode(),
                DocumentNumber = baseSendProcess.LogDocument.DocumentNumber,
                EmissionDate = baseSendProcess.LogDocument.EmissionDate,
                ErpControl = baseSendProcess.LogDocument.ErpControl,
                DestName = baseSendProcess.LogDocument.DestName,
                Dest = baseSendProcess.LogDocument.Dest,
                Job = baseSendProcess.LogDocument.Job,
                TotalValueDFe = baseSendProcess.LogDocument.TotalValueDFe,
                DocumentDate = DateTime.Now,
                AllowDelete = false,
                Hidden = false,
                Model = baseSendProcess.LogDocument.Model,
                Serie = baseSendProcess.LogDocument.Serie,
                AccessKey = baseSendProcess.LogDocument.AccessKey,
                EmissionType = baseSendProcess.LogDocument.EmissionType
            };

            return newLogDocument;
        }

        /// <summary>
        /// Método que coloca os novos valores na linha IDE
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="newTpEmis"></param>
        /// <param name="newDocNumber"></param>
        /// <param name="newSerie"></param>
        /// <param name="newDV"></param>
        /// <returns></returns>
        private string ReplaceValuesInIdeLine(TorrelioCteJobVO cteJob, string txt, string newTpEmis, string newDocNumber, string newSerie, string newDV)
        {
            // Field positions depend on the layout version. Version 3.00 uses tpEmis 10, cDV 11,
            // serie 6 and nCT 7; every other version shifts each position by one.
            string cabVersion = ((CteConnectionVO)cteJob.TorrelioLinkComponent.OutputConnection).CabVersionSynchronous;

            int tpEmisPos, cDVPos, serieCTePos, docCTePos;
            string idePos;

            if (cabVersion == "3.00")
            {
                tpEmisPos = 10; cDVPos = 11; serieCTePos = 6; docCTePos = 7;
                idePos = "\n11100";
            }
            else
            {
                tpEmisPos = 11; cDVPos = 12; serieCTePos = 7; docCTePos = 8;
                idePos = "\n11100";
            }

            // Get ide line
            int startIndex = txt.IndexOf(idePos + AbstractTransformToXml.Separator) + 1;
            // startIndex points at "11100", one past the preceding newline, and the line runs up
            // to the next newline.
            int endIndex = txt.IndexOf("\n", startIndex);
            var auxLine = txt.Substring(startIndex, endIndex - startIndex);

            // Replace values
            var idLine = auxLine.Split(AbstractTransformToXml.Separator);
            // Only these four fields change; all other fields of the ide line are joined back as
            // they were.
            idLine[tpEmisPos] = newTpEmis;
            idLine[cDVPos] = newDV;
            idLine[serieCTePos] = newSerie;
            idLine[docCTePos] = newDocNumber;

            var newIdLine = String.Join(AbstractTransformToXml.Separator.ToString(), idLine);
            // The whole text is searched, so every identical copy of the old line is replaced.
            return txt.Replace(auxLine, newIdLine);
        }

        /// <summary>
        /// Métodos que inserem a linha de contingência no documento TXT
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="contingLine"></param>
        /// <returns></returns>
        private string InsertContingencyLineInTxt(string txt, string contingLine)
        {
            if (txt.IndexOf("\n11300") > -1)
            {
                // The contingency line goes before 11300 if present, else before 12000, else right
                // after the newline before 2200. Before 11300 or 12000 it is inserted with a
                // leading newline, so it stays on its own line.
                return txt.Insert(txt.IndexOf("\n11300" + AbstractTransformToXml.Separator), "\n" + contingLine);
            }
            else if (txt.IndexOf("\n12000") > -1)
            {
                return txt.Insert(txt.IndexOf("\n12000" + AbstractTransformToXml.Separator), "\n" + contingLine);
            }

            // With neither 11300 nor 12000 present, the line is inserted without a newline of its
            // own.
            return txt.Insert(txt.IndexOf("\n2200" + AbstractTransformToXml.Separator) + 1, contingLine);
        }

        /// <summary>
        /// Método que coloca os novos valores na linha de contingência
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="newDhCont"></param>
        /// <param name="newXJust"></param>
        /// <returns></returns>
        private string ReplaceValuesInContingencyLine(string txt, string newDhCont, string newXJust)
        {
            // The 11200 line runs from its code to the newline before 11300, or before 12000 when
            // there is no 11300. Fields 1 and 2 hold dhCont and xJust and are replaced; the other
            // fields are kept.
            int startIndex = txt.IndexOf("\n11200" + AbstractTransformToXml.Separator) + 1;
            int endIndex = txt.IndexOf("\n11300") > -1 ? txt.IndexOf("\n11300" + AbstractTransformToXml.Separator) : txt.IndexOf("\n12000" + AbstractTransformToXml.Separator);
            var auxLine = txt.Substring(startIndex, endIndex - startIndex);

            // Replace values
            var idLine = auxLine.Split(AbstractTransformToXml.Separator);
            idLine[1] = newDhCont;
            idLine[2] = newXJust;
            string newIdLine = string.Empty;
            foreach (string line in idLine)
                newIdLine += line + AbstractTransformToXml.Separator;
            // The loop adds a separator after every field, so the last one is removed to rebuild
            // the line in its original form.
            newIdLine = newIdLine.Remove(newIdLine.Length - 1);

            return txt.Replace(auxLine, newIdLine);
        }

        /// <summary>
        /// Processa contingencias que usam o grupo RespTecContingencias em vez de respTec
        /// </summary>
        /// <param name="baseSendProcess"></param>
        /// <param name="newLogDocument"></param>
        /// <param name="automate"></param>
        /// <param name="newTpEmis"></param>
        /// <param name="log"></param>
        /// <param name="newXmlDocument"></param>
        /// <param name="newAccessKey"></param>
        /// <param name="newDV"></param>
        /// <param name="keepTechnicalManager"></param>
        /// <param name="skipTechnicalManager"></param>
        /// <returns></returns>
        private bool ProcessRespTecContingencias(ProcessVO baseSendProcess, LogDocumentVO newLogDocument, AutomateVO automate, string newTpEmis, ILog log, ref string newXmlDocument, ref string newAccessKey, ref string newDV, ref bool keepTechnicalManager, ref bool skipTechnicalManager)
        {
            log.DebugFormat("Inicio controle de responsável técnico. Chave: {0}, tpEmis: {1}", baseSendProcess.LogDocument.DocumentKey, newTpEmis);
            // Takes the last contingency entry in ExtraDoc for the new tpEmis. Its key replaces
            // the key that would otherwise be built.
            ContingencyInfo newContingency = ContingencyInfo.XmlProcessingTechnicalService.GetLastContingency(baseSendProcess.ProcessData.ExtraDoc, newTpEmis);

            // No entry or no key means an error message, a Failed status only in a central
            // environment, and deletion of the automate row. The method then returns false, so the
            // caller stops without creating any records.
            if (string.IsNullOrEmpty(newContingency?.Chave))
            {
                log.DebugFormat("Automatização da contingência NÃO realizada. Não foi localizada nova chave de acesso válida nos dados adicionais. Chave: {0}, tpEmis: {1}", baseSendProcess.LogDocument.DocumentKey, newTpEmis);
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(baseSendProcess, baseSendProcess.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.AutomatizacaoContingenciaNaoRealizada, null, MessageType.Geral));
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient) _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(baseSendProcess, baseSendProcess.LogDocument, (int)Messages.AutomatizacaoContingenciaNaoRealizada, LogDocumentStatusEnum.Failed));
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.AutomateService.Delete(automate));
                return false;
            }

            // Atualiza variaveis de chave acesso e dv
            newAccessKey = newContingency.Chave;
            // The DV is the last character of the key from ExtraDoc.
            newDV = newAccessKey.Substring(newAccessKey.Length - 1, 1);
            // Trata informações de hashCSRT do grupo respTec
            if (!string.IsNullOrEmpty(newContingency.HashCSRT))
            {
                // A HashCSRT from the group is written into the XML's respTec, and
                // keepTechnicalManager is passed on to AddTechnicalManagerTags.
                newXmlDocument = ContingencyInfo.XmlProcessingTechnicalService.UpdateHashRespTec(newXmlDocument, newContingency.HashCSRT);
                log.DebugFormat("Finalizado controle responsável técnico. Chave anterior: {0} Nova chave: {1}",
                                baseSendProcess.LogDocument.DocumentKey, newAccessKey);
                keepTechnicalManager = true;
            }
            else
            {
                log.DebugFormat("HashCSRT não informado para a contingência tpEmis {0} no grupo 'RespTecContingencias'. Chave anterior: {1} Nova chave: {2}",
                                newTpEmis, baseSendProcess.LogDocument.DocumentKey, newAccessKey);
                // Without a hash, infRespTec is removed and skipTechnicalManager stops the caller
                // from adding technical-manager tags.
                newXmlDocument = ContingencyInfo.XmlProcessingTechnicalService.RemoveInfRespTec(newXmlDocument);
                skipTechnicalManager = true;
            }
            return true;
        }
    }
}
