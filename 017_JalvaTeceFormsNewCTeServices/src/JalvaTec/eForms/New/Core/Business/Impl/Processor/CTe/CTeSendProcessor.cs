/*
 * Sends CT-e documents onward. Send walks the list of processors, fills a ProcessVO, and loads
 * each document's log record and XML. It then runs a chain of gates: production licence, earlier
 * authorization, schema, contingency series and EPEC prerequisites. Documents that pass go to the
 * job's AD-e queue or batch queue. Gate outcomes are recorded by queuing database actions on
 * _transactionManager and flushing them through _databaseFacade.InvokeTransactionMethods, so the
 * order of AddMethod calls is the order of writes, and any helper that flushes also commits what
 * its caller queued earlier. Print work is built as separate report processes that are persisted
 * first and then enqueued on a forms batch queue thread.
 */
using log4net;
using JalvaTec.eForms.Core.Business.DTO.Batch;
using JalvaTec.eForms.License.Manager;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Forms;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.NFe;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Event;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.FSDA;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Integration;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.SitWebServices;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.InventoryBlock;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.Constants;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Queues;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Interfaces.Pool;
using JalvaTec.eForms.New.Core.Interfaces.SitWS;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.CTeServices.Interfaces.Batch;
using JalvaTec.eForms.New.CTeServices.Processor;
using JalvaTec.eForms.New.CTeServices.Util;
using JalvaTec.eForms.New.CTeServices.Validation.Sefaz;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Batch;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Processor;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Validator.Strategy;
using JalvaTec.eForms.Services.Validator.Strategy.XML;
using JalvaTec.eForms.VO;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Wsc.CTe;
using WscEvents.EPEC;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using ConnectorServiceThreadManager = JalvaTec.eForms.New.Core.Business.Impl.Manager.ServiceThreads.ConnectorServiceThreadManager;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.CTe
{
    /// <summary>
    /// Uses _log, _databaseFacade, _servicesPool, _integrationHelper and _processorHelper, plus
    /// VerifyLicense, CanCreateFormsProcess and GetFormsConnection, which are not declared in this
    /// class and so come from AbstractSendProcessor.
    /// </summary>
    public class CTeSendProcessor : AbstractSendProcessor
    {
        #region Declarations

        private IStatisticsHelperCTe _statisticsHelperCTe = null;
        private IXmlHelperCTe _xmlHelperCTe = null;
        private IContingencyHelper _contingencyHelper = null;
        private IB2BHelper _b2bHelper = null;
        private IEventsHelperCTe _eventsHelperCTe = null;
        /// <summary>
        /// Collects deferred database actions through AddMethod. InvokeTransactionMethods runs
        /// everything collected so far, so actions queued by one method are committed by whichever
        /// later call flushes first.
        /// </summary>
        private ITransactionMethodsManager _transactionManager = null;

        /// <summary>
        /// Static, so one map of job Id to job object is shared by every CTeSendProcessor in the
        /// process. Being private, it is touched only by UpdateCTeSendThread and
        /// KillAllCTeSendThreads, which replace or remove entries for keys already present; neither
        /// inserts a key.
        /// </summary>
        private static IDictionary<long, TorrelioCteJobVO> _jobsDic = new Dictionary<long, TorrelioCteJobVO>();

        #endregion

        #region Constructor

        public CTeSendProcessor(ProcessorDTO processorDTO) :
            base(processorDTO)
        {
        }

        #endregion

        #region IProcessorBehavior Members

        /// <summary>
        /// Swaps in the new job object for a job Id that is already in the map. An Id that is not
        /// present is ignored rather than added.
        /// </summary>
        public static void UpdateCTeSendThread(TorrelioCteJobVO newJob)
        {
            if (_jobsDic.ContainsKey(newJob.Id))
            {
                TorrelioCteJobVO oldJob = _jobsDic[newJob.Id];
                _jobsDic[newJob.Id] = newJob;
            }
        }

        /// <summary>
        /// Drops the map entry for the given job's Id. Only the Id of the argument is used, and an
        /// Id that is not present leaves the map unchanged.
        /// </summary>
        public static void KillAllCTeSendThreads(TorrelioCteJobVO newJob)
        {
            if (_jobsDic.ContainsKey(newJob.Id))
            {
                TorrelioCteJobVO oldJob = _jobsDic[newJob.Id];
                _jobsDic.Remove(newJob.Id);
            }
        }

        /// <summary>
        /// Builds a ProcessVO from the DTO ids. The nested LogDocument, RegistryProcess and
        /// ProcessData objects are new shells holding just ids, plus the legacy document XML on
        /// ProcessData. Send replaces LogDocument with the stored record right after calling this.
        /// </summary>
        private ProcessVO FillProcessVo(CTeProcessorDTO processor)
        {
            ProcessVO processVo = new ProcessVO();
            processVo.Id = processor.ProcessID;
            processVo.ProcessDataId = processor.ProcessDataID;
            processVo.LogDocId = processor.LogDocID;
            processVo.Job = processor.TorrelioJob;
            processVo.LogDocument = new LogDocumentVO { Id = processor.LogDocID };
            // A null, empty or whitespace key leaves DocumentKey at its default instead of copying
            // a blank value.
            if (!String.IsNullOrWhiteSpace(processor.DocumentKey))
                processVo.LogDocument.DocumentKey = processor.DocumentKey;
            processVo.RegistryProcess = new ProcessVO { Id = processor.RegistryProcessID };
            processVo.ProcessData = new ProcessDataVO { Id = processor.ProcessDataID, DocumentLegacy = processor.DocumentsXml };
            return processVo;
        }

        /// <summary>
        /// Returns true when the call failed. A successful EnqueueProcess gives false; any
        /// exception is swallowed after a debug log of its message and stack trace, giving true.
        /// </summary>
        private bool CallRemoting(IRemoting remoting, long id)
        {
            try
            {
                remoting.EnqueueProcess(id);
                return false;
            }
            catch (System.Exception ex)
            {
                _log.DebugFormat("Detalhes do erro: Mensagem: {0}, StackTrace: {1}", ex.Message, ex.StackTrace);
                return true;
            }
        }

        /// <summary>
        /// Returns true when EPEC cannot be used, which means the document is cancelled. Both
        /// checks always run, so a job missing both the EPEC URL and an event executor logs two
        /// reasons. The missing EPEC address message goes into the log document only in a central ambient; the
        /// status and integration error are queued in every case.
        /// </summary>
        private bool ValidateToSendEPEC(ILog log, CTeProcessorDTO processor, ProcessVO process, LogDocumentVO logDocument, TorrelioCteJobVO cteJob, List<long> removeProcs, CteConnectionVO connection)
        {
            #region ValidateToSendEPEC

            // Both checks below can only set cancel to true, never back to false, so either
            // missing prerequisite is enough to block the EPEC send.
            bool cancel = false;

            if (String.IsNullOrEmpty(((CteConnectionVO)connection).CteEPECReceipt))
            {
                log.DebugFormat("Não será criado o XML de Evento EPEC para o documento {0}, pois o endereço do web service de EPEC não está cadastrado na conexão de saída '{1}'", processor.DocumentKey, connection.Name);
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral,
                       StatusMessages.Erro, (int)Messages.OutputConnectionWithoutEPECURL));
                cancel = true;
            }
            if (!_servicesPool.JobService.JobHasEventExecutor(cteJob.Id))
            {
                log.DebugFormat("Não será criado o XML de Evento EPEC para o documento {0}, pois o Job '{1}' não está vinculado a um Executor de Eventos.", processor.DocumentKey, cteJob.JobName);
                cancel = true;
            }
            if (cancel)
            {
                // The status writes and the integration error are queued in this order and written
                // together by the flush below. The EPECBlocked status, the Finalized document and
                // the Processed process are therefore committed as one batch, along with anything
                // else already on the transaction manager.
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument, (int)Messages.OutputConnectionWithoutEPECURL, LogDocumentStatusEnum.EPECBlocked, MessageKindEnum.Geral));
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(logDocument.Id, LogDocumentPendingStatusEnum.Finalized));
                _transactionManager.AddMethod(() => _servicesPool.ProcessService.SetProcessStatus(process.Id, ProcessStatusEnum.Processed));
                _integrationHelper.CreateIntegrationProcess(processor, ProcessorEnum.CTeEPEC_Error68, _transactionManager); //Gerar Erro de Integração
                _databaseFacade.InvokeTransactionMethods(_transactionManager, NHibernate.FlushMode.Auto);
                // Adding the log document id keeps the document in Send's closing debug list of
                // documents not sent; Send then moves to the next document.
                removeProcs.Add(logDocument.Id);
            }
            return cancel;

            #endregion ValidateToSendEPEC
        }

        /// <summary>
        /// Decides per document whether to send through AD-e. An UsarADe tag in the additional data
        /// overrides the job: N disables it at once, S enables it even when the job's UseADe flag
        /// is off, and any other value falls back to the job flag. Enabling also needs a token and
        /// a web service set with a SendUrl for the connection's environment.
        /// </summary>
        private bool UseADe(IProcessor processor)
        {
            #region UseADe

            ILog _logADe = LogFactory.Instance.GetLogger(LogFactory.ADe);
            string tagUsarADe = string.Empty;
            // The substring test avoids parsing the additional data XML when it does not mention
            // the tag. When it does, the value comes from the UsarADe element found by
            // FindElement.
            if (!string.IsNullOrEmpty(processor.ProcessorData.AddDataXml) && processor.ProcessorData.AddDataXml.Contains("<UsarADe>"))
            {
                XDocument dXml = XDocument.Parse(processor.ProcessorData.AddDataXml);
                tagUsarADe = dXml.FindElement("UsarADe").ValueOrDefault();
                if (tagUsarADe == "N")
                    return false;
            }

            // Example: with no tag, job UseADe true, a filled token and AmbientType 1, the
            // production web services are chosen. If their SendUrl is empty, the method logs and
            // returns false.
            if (tagUsarADe == "S" || ((TorrelioCteJobVO)processor.ProcessorData.TorrelioJob).JobConfigXmlObject.Fields.UseADe)
            {
                if (!string.IsNullOrEmpty(((TorrelioCteJobVO)processor.ProcessorData.TorrelioJob).JobConfigXmlObject.Fields.ADeToken))
                {
                    // AmbientType 1 picks the production set from the cached AD-e configuration;
                    // every other value picks the homologation set.
                    ADeWebServices cWebServices = ((CteConnectionVO)processor.ProcessorData.TorrelioJob.TorrelioLinkComponent.OutputConnection)
                            .AmbientType == 1 ? GeneralSettingsCache.ADeConfig.XmlObject.WebServicesProduction :
                            GeneralSettingsCache.ADeConfig.XmlObject.WebServicesHomolog;

                    if (cWebServices != null && !string.IsNullOrEmpty(cWebServices.SendUrl))
                    {
                        return true;
                    }
                    else
                    {
                        _logADe.Debug("Não será utilizado o AD-e pois os webservices não estão preenchidos.");
                        return false;
                    }
                }
                else
                    _logADe.Debug("Não será utilizado o AD-e pois o token não está preenchido.");
            }
            // Reached when neither the tag nor the job enables AD-e, or when the token is empty.
            return false;

            #endregion UseADe
        }

        /// <summary>
        /// Checks the document XML against the XSD of the connection's synchronous layout version.
        /// Returns true only when both the XSD check and the modal check pass, and then queues just
        /// a success message. On failure it queues the rejection records: messages, status 215
        /// SchemaFail, integration errors, the Finalized document status and a Rejected statistics
        /// entry. It also writes a Power BI rejection directly.
        /// </summary>
        private bool ValidateSchemaXML(string xml, ProcessVO process, IProcessor proc, TorrelioCteJobVO cteJob, LogDocumentVO logDocument)
        {
            #region ValidateSchemaXML

            var cteConnVO = cteJob.TorrelioLinkComponent.OutputConnection as CteConnectionVO;
            var cabVersion = cteConnVO.CabVersionSynchronous;
            // The schema folder is ConnectorFolder\schemas\cte\<version>; for example, version
            // 4.00 gives a path ending in schemas\cte\4.00.
            string pathSchemaCte = RegistryConfiguration.Instance.ConnectorFolder + "\\" + @"schemas\cte\" + cabVersion;
            string schemaValidationFile = string.Empty;
            bool result = false;

            // XDocument.Parse throws on XML that is not well formed, and nothing here catches it,
            // so such a document raises out of this method. A CTeSimp element anywhere in the
            // document switches to the simplified CT-e schema.
            var xElementXmlDoc = XDocument.Parse(xml).FindElement("CTeSimp");

            if (xElementXmlDoc != null)
                schemaValidationFile = "cteSimp";
            else
                schemaValidationFile = "cte";

            // For example, a CTeSimp document with version 4.00 is checked against
            // cteSimp_v4.00.xsd, and any other document against cte_v4.00.xsd.
            schemaValidationFile = $"{schemaValidationFile}_v{cabVersion}.xsd";


            // A schema pass with a modal failure still follows the schema-fail path. It records
            // the schema rejection (215) and SchemaValidationFail, but without the element detail the XSD path adds.
            if (SchemaValidationManager.GetInstance().ValidateSchema(pathSchemaCte, xml, schemaValidationFile, null))
            {
                // After the XSD pass, the XML helper checks the modal part of the document
                // separately, and that result alone decides success here.
                if (_xmlHelperCTe.ValidateModal(xml, cteJob, _log, proc.ProcessorData.DocumentKey))
                {
                    _log.DebugFormat("Documento {0} com schema válido", proc.ProcessorData.DocumentKey);
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument,
                   MessageKindEnum.Geral, StatusMessages.Sucesso, (int)Messages.ValidacaoSchemaRealizado));
                    result = true;
                }
                else
                {
                    _log.DebugFormat("Documento {0} com schema inválido", proc.ProcessorData.DocumentKey);
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument,
                    MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.ValidacaoSchemaRealizado));
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument,
                        MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.EntryDocumentoComSchemaInvalido));
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument, 215, LogDocumentStatusEnum.SchemaFail));
                    // This helper flushes the transaction manager, so the two messages and the
                    // status queued above are committed at this point. The Finalized status and
                    // statistics queued after it stay pending until the caller flushes.
                    CreateERPIntegrationProcessForSchemaFail(proc);
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(proc.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    // CreateStatisticsItem can return null, in which case no statistics write is
                    // queued.
                    StatisticsVO statisticItem = _statisticsHelperCTe.CreateStatisticsItem(xml, proc.ProcessorData.DocumentKey, StatisticsStatusEnum.Rejected, StatisticsDocumentTypeEnum.Saida, cteJob, cteConnVO.AmbientType, 0L);
                    if (statisticItem != null)
                        _transactionManager.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));
                    result = false;
                    // The Power BI rejection is recorded immediately, not through the transaction
                    // manager, so it does not wait for the later flush.
                    PowerBIHelperCTe.InsertRejectedCTePowerBI(proc, 215, "Rejeição: Falha no schema XML");
                }
            }
            else
            {
                _log.DebugFormat("Documento {0} com schema inválido", proc.ProcessorData.DocumentKey);
                string msgDescription = String.Empty;
                XmlCTeSendValidation validation = new XmlCTeSendValidation();
                validation.Content = xml;

                // Picks the subdirectory whose name starts with the highest integer before the
                // first space; names without a numeric prefix rank as 0. Example: folders "2 base"
                // and "10 base" give "10 base". This runs outside the try below, so a missing
                // folder, or one with no subdirectories, throws from here.
                var schemaPath = Directory.GetDirectories(pathSchemaCte)
                  .Select(dir =>
                  {
                      int order = 0;
                      return new { Path = dir, Order = int.TryParse(System.IO.Path.GetFileName(dir).Split(' ')[0], out order) ? order : 0 };
                  })
                  .OrderByDescending(x => x.Order)
                  .First();

                _log.Debug("Schema selecionado: " + schemaPath.Path);

                validation.SchemaPath = Path.Combine(
                    schemaPath.Path,
                    schemaValidationFile);
                // The try covers only gathering the error detail. Any failure there is logged and
                // replaced by a fixed rejection text, and the failure records are still queued
                // below.
                try
                {
                    _log.Debug($"Obtendo detalhes da falha de schema do documento {proc.ProcessorData.DocumentKey}.");
                    validation.Validate();
                    foreach (var eItem in validation.Result.GetErrors())
                    {
                        _log.Debug($"Schema Error: {eItem.ToString()}");
                    }
                    // Only the first schema error goes into the message: the text for code 215
                    // plus the full path of the failing element, or "Não identificado" when the
                    // error has no element.
                    var firstError = validation.Result?.GetErrors()?.FirstOrDefault();
                    _log.Debug($"FirstError nulo: {firstError == null}");
                    if (firstError != null)
                    {
                        _log.Debug($"Element nulo: {firstError.Element == null}");
                        var iInfo = firstError.Element;
                        _log.Debug($"IHierarchyInfo nulo: {iInfo == null}");
                        msgDescription = $"{MessageFactory.CTe.GetMessage(215)} (Elemento inválido {iInfo?.FullPath ?? "Não identificado"})";
                    }
                    else
                    {
                        msgDescription = MessageFactory.CTe.GetMessage(215);
                    }
                    _log.Debug($"Detalhes da falha de schema para o documento {proc.ProcessorData.DocumentKey}: {msgDescription}");
                }
                catch (System.Exception e)
                {
                    this._log.Error($"Não foi possível obter os detalhes da falha de schema do documento {proc.ProcessorData.DocumentKey}. {e.Message} {e.StackTrace}");
                    msgDescription = "Rejeição: Falha no schema XML";
                }
                // Same sequence as the modal failure above, except that the schema-invalid message
                // carries the detail text built from the XSD error.
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument,
                MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.ValidacaoSchemaRealizado));
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument,
                    MessageKindEnum.Geral, StatusMessages.Erro, (int)Messages.EntryDocumentoComSchemaInvalido, msgDescription));
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument, 215, LogDocumentStatusEnum.SchemaFail));
                CreateERPIntegrationProcessForSchemaFail(proc);
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(proc.ProcessorData.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                StatisticsVO statisticItem = _statisticsHelperCTe.CreateStatisticsItem(xml, proc.ProcessorData.DocumentKey, StatisticsStatusEnum.Rejected, StatisticsDocumentTypeEnum.Saida, cteJob, cteConnVO.AmbientType, 0L);
                if (statisticItem != null)
                    _transactionManager.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));
                result = false;
                PowerBIHelperCTe.InsertRejectedCTePowerBI(proc, 215, "Rejeição: Falha no schema XML");
            }

            return result;
            #endregion ValidateSchemaXML
        }

        /// <summary>
        /// Queues the integration error for a schema failure and then flushes. The flush commits
        /// everything already queued on the transaction manager, including what ValidateSchemaXML
        /// queued before calling it.
        /// </summary>
        public void CreateERPIntegrationProcessForSchemaFail(IProcessor sendProcessor)
        {
            if (_contingencyHelper.IsContingency(sendProcessor.ProcessorData.TpEmis) &&
                _contingencyHelper.ShouldAwaitAuthorizationOrForbidden(sendProcessor.ProcessorData.TorrelioJob as TorrelioCteJobVO, sendProcessor.ProcessorData.LogDocID) &&
                    !_servicesPool.LogDocumentStatusService.HasStatus(sendProcessor.ProcessorData.LogDocID, LogDocumentStatusEnum.AwaitingForIntegration))
            {
                // Chosen when the document is in contingency, the contingency helper says it
                // should await authorization or is forbidden, and it has no AwaitingForIntegration
                // status yet. A document that already has that status gets the 69 send failure
                // instead.
                _integrationHelper.CreateIntegrationProcess(sendProcessor.ProcessorData, JalvaTec.eForms.New.Core.Business.Model.Enum.ProcessorEnum.CteErrorAwaitingIntegration, _transactionManager); //Gerar Erro de Integração
            }
            else
            {
                _integrationHelper.CreateIntegrationProcess(sendProcessor.ProcessorData, JalvaTec.eForms.New.Core.Business.Model.Enum.ProcessorEnum.CteFailProcess_Send_69, _transactionManager); //Gerar Erro de Integração
            }
            // When the job has a FileIntegration value and asks for an error integration on schema
            // failure, a CTe_Restricted_From_Deletion integration process is also queued, in
            // addition to the one chosen above.
            if (!String.IsNullOrEmpty(((TorrelioEletronicJobVO)sendProcessor.ProcessorData.TorrelioJob).FileIntegration)
                && ((TorrelioEletronicJobVO)sendProcessor.ProcessorData.TorrelioJob).JobConfigXmlObject.Fields.GenerateErrorIntegrationOnSchemaFail)
            {
                _integrationHelper.CreateIntegrationProcess(sendProcessor.ProcessorData, JalvaTec.eForms.New.Core.Business.Model.Enum.ProcessorEnum.CTe_Restricted_From_Deletion, _transactionManager);
            }
            _databaseFacade.InvokeTransactionMethods(_transactionManager, NHibernate.FlushMode.Auto);
        }

        /// <summary>
        /// Returns CteFailProcess_Send_69 when the job's automated contingency generation needs a
        /// contingency series for this issuer and series, and the lookup finds none; otherwise
        /// returns CTeSend_19.
        /// </summary>
        private ProcessorEnum CheckContingency(TorrelioCteJobVO cteJob, CTeProcessorDTO processor, string tpEmis, ref Messages errorMsgMonitor)
        {
            #region CheckContingency

            // The document stays a normal send (CTeSend_19) unless some automated contingency
            // generation is enabled and no matching contingency series is found. In that case
            // errorMsgMonitor is set to the missing contingency series message and the failure type 69 is returned.
            ProcessorEnum processorType = ProcessorEnum.CTeSend_19;
            string numCNPJ, serie;
            // Only the CNPJ and the series are taken from the access key. The series is later
            // turned into a short with Convert.ToInt16, which throws on a non-numeric value.
            _xmlHelperCTe.SplitAccessKey(processor.DocumentKey, out _, out _, out _, out numCNPJ, out _, out serie, out _, out _, out _);

            //Valida contingencia FSDA/EPEC/SVC
            if (cteJob.AutomateContingencyDocumentsGenerationReturn ||
                cteJob.JobConfigXmlObject.Fields.AutomateContingencyDocumentsGenerationReturnSVC ||
                cteJob.JobConfigXmlObject.Fields.AutomateContingDocGenEpec ||
                (cteJob.AutomateContingencyDocumentsGenerationSend && !cteJob.ReuseSerieAndDocNumber) ||
                (cteJob.JobConfigXmlObject.Fields.AutomateContingencyDocumentsGenerationSendSVC &&
                !cteJob.JobConfigXmlObject.Fields.ReuseSerieAndNDocSVC) ||
                ((cteJob.AutomateContingencyDocumentsGenerationSend && !cteJob.JobConfigXmlObject.Fields.ReuseSerieNdocEPEC)))
            {
                // Despite its name, cancel is true when no lookup was needed or the last lookup
                // found a series, and false when the last lookup found none. It starts true, so a
                // document that matches none of the lookups below passes. Each lookup overwrites
                // it, so the last one run decides.
                bool cancel = true;
                // First lookup: the job uses FSDA or offline, and either the emission type is 7 or
                // 8 with an SVC automation active, or the type is 1 without EPEC and a normal send
                // or return automation active.
                if ((cteJob.JobConfigXmlObject.Fields.UseFSDA || cteJob.JobConfigXmlObject.Fields.UseOffline) &&
                  ((tpEmis.IsEqualsAny("7", "8") &&
                   (cteJob.JobConfigXmlObject.Fields.AutomateContingencyDocumentsGenerationReturnSVC ||
                   (cteJob.JobConfigXmlObject.Fields.AutomateContingencyDocumentsGenerationSendSVC && !cteJob.JobConfigXmlObject.Fields.ReuseSerieAndNDocSVC)))
                || (tpEmis == "1" && !cteJob.JobConfigXmlObject.Fields.UseEPEC &&
                  (cteJob.AutomateContingencyDocumentsGenerationReturn ||
                  (cteJob.AutomateContingencyDocumentsGenerationSend && !cteJob.ReuseSerieAndDocNumber)))))
                {
                    // FSDA is always searched. Contingencia, SVC and OFFLINE are added for the
                    // job's UseFSDA, UseSVC and UseOffline flags respectively. Example: UseFSDA
                    // and UseSVC give FSDA, Contingencia and SVC.
                    var kinds = new List<ContingencySeriesEmissionTypeEnum> { ContingencySeriesEmissionTypeEnum.FSDA };

                    var fields = cteJob.JobConfigXmlObject.Fields;

                    if (fields.UseFSDA)
                        kinds.Add(ContingencySeriesEmissionTypeEnum.Contingencia);
                    
                    if (fields.UseSVC)
                        kinds.Add(ContingencySeriesEmissionTypeEnum.SVC);

                    if (fields.UseOffline)
                        kinds.Add(ContingencySeriesEmissionTypeEnum.OFFLINE);

                    cancel = _databaseFacade.InvokeSingleMethod<bool>(() => _servicesPool.ContingencySeriesService.ExistsContingencySerie(numCNPJ,
                        Convert.ToInt16(serie), ContingencySeriesTypeEnum.CTe, true,
                        kinds.ToArray()));
                }

                // For emission type 4 with EPEC automation that does not reuse series and number,
                // exactly two kinds are searched: FSDA, plus SVC when UseSVC is set, else
                // Contingencia when UseFSDA is set, else OFFLINE.
                if (tpEmis == "4" && cteJob.JobConfigXmlObject.Fields.AutomateContingDocGenEpec &&
                !cteJob.JobConfigXmlObject.Fields.ReuseSerieNdocEPEC &&
                (cteJob.JobConfigXmlObject.Fields.UseFSDA ||
                cteJob.JobConfigXmlObject.Fields.UseOffline))
                {
                    var kinds = new List<ContingencySeriesEmissionTypeEnum> { ContingencySeriesEmissionTypeEnum.FSDA };

                    kinds.Add(cteJob.JobConfigXmlObject.Fields.UseSVC ? 
                    ContingencySeriesEmissionTypeEnum.SVC : 
                    (cteJob.JobConfigXmlObject.Fields.UseFSDA ? ContingencySeriesEmissionTypeEnum.Contingencia : ContingencySeriesEmissionTypeEnum.OFFLINE));

                    cancel = _databaseFacade.InvokeSingleMethod<bool>(() => _servicesPool.ContingencySeriesService.ExistsContingencySerie(numCNPJ,
                          Convert.ToInt16(serie), ContingencySeriesTypeEnum.CTe, true,
                          kinds.ToArray()));
                }

                // Requiring cancel to still be true means these lookups run only if no earlier
                // lookup already failed, so a failure found above is kept.
                if (cancel && tpEmis == "1" && cteJob.JobConfigXmlObject.Fields.UseEPEC)
                {

                    if (cteJob.JobConfigXmlObject.Fields.AutomateContingDocGenEpec &&
                        (cteJob.JobConfigXmlObject.Fields.UseFSDA ||
                        cteJob.JobConfigXmlObject.Fields.UseOffline))
                    {
                        // Example: type 1 with UseEPEC, UseFSDA, AutomateContingDocGenEpec and the
                        // return automation set, and ReuseSerieNdocEPEC off. The two-automation
                        // lookup for EPECCTe runs, and if it finds nothing the method returns 69.
                        // With ReuseSerieNdocEPEC on, the FSDA and EPECCTe lookup runs instead.
                        if ((cteJob.AutomateContingencyDocumentsGenerationReturn ||
                            (cteJob.AutomateContingencyDocumentsGenerationSend && !cteJob.ReuseSerieAndDocNumber))
                            && !cteJob.JobConfigXmlObject.Fields.ReuseSerieNdocEPEC)
                        {
                            cancel = _databaseFacade
                                .InvokeSingleMethod<bool>(() => _servicesPool.ContingencySeriesService
                                .ExistsContingencySerieForTwoAutomations(numCNPJ,
                                  Convert.ToInt16(serie),
                                  ContingencySeriesEmissionTypeEnum.EPECCTe,
                                  ContingencySeriesTypeEnum.CTe));
                        }
                        else
                        if ((cteJob.AutomateContingencyDocumentsGenerationReturn ||
                            (cteJob.AutomateContingencyDocumentsGenerationSend && !cteJob.ReuseSerieAndDocNumber))
                            && cteJob.JobConfigXmlObject.Fields.ReuseSerieNdocEPEC)
                        {
                            cancel = _databaseFacade.
                                InvokeSingleMethod<bool>(() => _servicesPool.ContingencySeriesService.
                                ExistsContingencySerie(numCNPJ,
                                  Convert.ToInt16(serie), ContingencySeriesTypeEnum.CTe, true,
                                  new ContingencySeriesEmissionTypeEnum[] { ContingencySeriesEmissionTypeEnum.FSDA, ContingencySeriesEmissionTypeEnum.EPECCTe }));
                        }
                    }
                    else
                    if ((cteJob.AutomateContingencyDocumentsGenerationReturn ||
                        (cteJob.AutomateContingencyDocumentsGenerationSend && !cteJob.ReuseSerieAndDocNumber)))
                    {
                        // Without EPEC automation, or without FSDA or offline, an active normal
                        // automation falls back to searching FSDA and EPECCTe series.
                        cancel = _databaseFacade
                            .InvokeSingleMethod<bool>(() => _servicesPool.ContingencySeriesService.
                            ExistsContingencySerie(numCNPJ,
                              Convert.ToInt16(serie), ContingencySeriesTypeEnum.CTe, true,
                              new ContingencySeriesEmissionTypeEnum[] { ContingencySeriesEmissionTypeEnum.FSDA, ContingencySeriesEmissionTypeEnum.EPECCTe }));
                    }
                }
                else
                if (cancel && tpEmis == "1" && cteJob.JobConfigXmlObject.Fields.UseSVC)
                {
                    // The SVC branch is reached only when the EPEC branch was not taken, and it
                    // mirrors that branch. The two-automation lookup uses Contingencia when
                    // UseFSDA is set, else OFFLINE, and the fallbacks search FSDA and SVC.
                    if ((cteJob.JobConfigXmlObject.Fields.AutomateContingencyDocumentsGenerationSendSVC ||
                        cteJob.JobConfigXmlObject.Fields.AutomateContingencyDocumentsGenerationReturnSVC) &&
                        (cteJob.JobConfigXmlObject.Fields.UseFSDA ||
                        cteJob.JobConfigXmlObject.Fields.UseOffline))
                    {
                        if ((cteJob.AutomateContingencyDocumentsGenerationReturn ||
                            (cteJob.AutomateContingencyDocumentsGenerationSend && !cteJob.ReuseSerieAndDocNumber))
                            && !cteJob.JobConfigXmlObject.Fields.ReuseSerieAndNDocSVC)
                        {
                            cancel = _databaseFacade
                                .InvokeSingleMethod<bool>(() => _servicesPool.ContingencySeriesService
                                .ExistsContingencySerieForTwoAutomations(numCNPJ,
                                  Convert.ToInt16(serie),
                                  ((cteJob.JobConfigXmlObject.Fields.UseFSDA ?
                                  ContingencySeriesEmissionTypeEnum.Contingencia : ContingencySeriesEmissionTypeEnum.OFFLINE)),
                                  ContingencySeriesTypeEnum.CTe));
                        }
                        else
                        if ((cteJob.AutomateContingencyDocumentsGenerationReturn ||
                            (cteJob.AutomateContingencyDocumentsGenerationSend && !cteJob.ReuseSerieAndDocNumber)))
                        {
                            cancel = _databaseFacade.
                                InvokeSingleMethod<bool>(() => _servicesPool.ContingencySeriesService.
                                ExistsContingencySerie(numCNPJ,
                                  Convert.ToInt16(serie), ContingencySeriesTypeEnum.CTe, true,
                                  new ContingencySeriesEmissionTypeEnum[] { ContingencySeriesEmissionTypeEnum.FSDA, ContingencySeriesEmissionTypeEnum.SVC }));
                        }
                    }
                    else
                    if ((cteJob.AutomateContingencyDocumentsGenerationReturn ||
                        (cteJob.AutomateContingencyDocumentsGenerationSend && !cteJob.ReuseSerieAndDocNumber)))
                    {
                        cancel = _databaseFacade
                            .InvokeSingleMethod<bool>(() => _servicesPool.ContingencySeriesService.
                            ExistsContingencySerie(numCNPJ,
                              Convert.ToInt16(serie), ContingencySeriesTypeEnum.CTe, true,
                              new ContingencySeriesEmissionTypeEnum[] { ContingencySeriesEmissionTypeEnum.FSDA, ContingencySeriesEmissionTypeEnum.SVC }));
                    }
                }

                // errorMsgMonitor is written only on failure, so on success the caller's value is
                // left as it was.
                if (!cancel)
                {
                    _log.DebugFormat("Série de contingência não cadastrada para o documento: {0}", ((ProcessorDTO)processor).DocumentKey);
                    errorMsgMonitor = Messages.SerieDeContingenciaNaoCadastrada;
                    processorType = ProcessorEnum.CteFailProcess_Send_69;
                }
            }

            return processorType;

            #endregion CheckContingency
        }

        #region EnqueAuthorizer

        /// <summary>
        /// Builds print (report) processes for a document. An FSDA print block on the job, or
        /// BloquearImpressao in the additional data, only queues a message and a status, leaving
        /// them on the transaction manager for a later flush. Otherwise each forms connection
        /// returned for the document gets its own report process, which is persisted and then
        /// enqueued on the forms batch queue.
        /// </summary>
        public override void CreateFormsProcess(IProcessor processor, List<LogDocumentStatusEnum> documentStatus,
            TorrelioEletronicJobVO job, ProcessVO process, string tpEmis, LogDocumentVO logDocument)
        {
            #region CreateFormsProcess
            if (!FSDAPrintBlockerManager.Instance.CanPrint(processor.ProcessorData.TorrelioJob.Id))
            {
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument,
                        MessageKindEnum.Geral, StatusMessages.Sucesso, (int)Messages.ImpressaoAutomaticaFSDABloqueada));
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument,
                    null, LogDocumentStatusEnum.SendPendency));
            }
            else if (processor.ProcessorData.AddDataXml.Contains("BloquearImpressao"))
            {
                // Contains is a plain substring test, so the text anywhere in AddDataXml blocks
                // automatic printing.
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument,
                        MessageKindEnum.Geral, StatusMessages.Sucesso, (int)Messages.ImpressaoAutomaticaBloqueadaPeloERP));
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument,
                    null, LogDocumentStatusEnum.PrintBlockedByERP));
            }
            else
            {
                // CanCreateFormsProcess, given the document's statuses, can stop the method here
                // before any forms connection is read.
                if (!CanCreateFormsProcess(processor, documentStatus)) return;

                var formsConns = GetFormsConnection(processor);

                foreach (var currForm in formsConns)
                {
                    // For emission types 2 and 5, when the job takes its direct-print setting from
                    // the output connection, connections not marked PrintDirect are skipped.
                    if (tpEmis.IsIn("2", "5")
                        && job.JobConfigXmlObject.Fields.UseDirectPrintConfigFromOutputConn
                        && !currForm.PrintDirect)
                        continue;

                    LogDocumentStatusEnum printStatus;
                    Messages printMessage;
                    string suffix;

                    // Type 5 gets the FSDA print status, message and -fsda-imp.xml suffix. Every
                    // other type, including 2, gets the OFFLINE variants.
                    if (tpEmis.IsIn("5"))
                    {
                        printStatus = LogDocumentStatusEnum.Printed;
                        printMessage = Messages.DocumentoEnviadoImpressaoContingenciaFSDA;
                        suffix = "-fsda-imp.xml";
                    }
                    else
                    {
                        printStatus = LogDocumentStatusEnum.PrintedInOFFLINE;
                        printMessage = Messages.DocumentoEnviadoImpressaoContingenciaOFFLINE;
                        suffix = "-offline-imp.xml";
                    }

                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument,
                        MessageKindEnum.Geral, StatusMessages.Sucesso, (int)printMessage));
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument,
                        null, printStatus));

                    ProcessVO formProcess = _processorHelper.GetProcessVO(currForm, ProcessorEnum.Report, processor.ProcessorData);

                    var msgIntegration = String.Empty;
                    FormsProcessorDTO formDto = ((FormsProcessorDTO)_processorHelper.GetFormsProcessorDTO(processor, currForm,
                        ref msgIntegration, true, _xmlHelperCTe.IsCTeContingencyEmis(tpEmis)));

                    // A null DTO returns from the whole method, so later connections are not
                    // handled, and the message and status queued above stay on the transaction
                    // manager.
                    if (formDto == null)
                        return;

                    // Example: for type 5, a file name CTe123.xml becomes CTe123-fsda-imp.xml.
                    formProcess.ProcessData.ProcessFileName =
                        Path.GetFileNameWithoutExtension(formProcess.ProcessData.ProcessFileName) + suffix;

                    formDto.InputFileName = formProcess.ProcessData.ProcessFileName;

                    _transactionManager.AddMethod(() => _servicesPool.ProcessService.Create(formProcess));
                    // When the contingency helper says the document should await authorization,
                    // its awaiting-integration entry is moved to InProcessing in the same flush.
                    if (_contingencyHelper.ShouldAwaitAuthorizationOrForbidden(job as TorrelioCteJobVO, processor.ProcessorData.LogDocID))
                    {
                        _transactionManager.AddMethod(() => AwaitingIntegrationManager.UpdateAwaitingIntegration(processor.ProcessorData.LogDocID, ProcessStatusEnum.InProcessing));
                    }
                    _integrationHelper.CreatePrintIntegrationProcess(job.FileIntegration, true, 1, formProcess, _transactionManager);
                    // The flush runs ProcessService.Create before formProcess.Id is copied into
                    // the DTO below, so the forms processor gets the id of the stored process.
                    _databaseFacade.InvokeTransactionMethods(_transactionManager, NHibernate.FlushMode.Auto);

                    formDto.ProcessID = formProcess.Id;
                    // The report processor is resolved from Spring by processor type and job, and
                    // is built with the DTO as its constructor argument.
                    IProcessor formsProcessor =
                        (IProcessor)SpringContextManager.Instance.GetObject(
                            SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.Report, formDto.TorrelioJob), new object[] { formDto });

                    // The forms batch queue is obtained from the connector thread manager under a
                    // fixed name and group. The new processor is queued on it and runs outside
                    // this call.
                    var batchQueueManager = ConnectorServiceThreadManager.Instance.CreateThread(
                        "FormsBatchQueueManager", "GLF", ThreadPriority.Normal, false) as IFormsBatchQueueManager;

                    batchQueueManager.EnqueueProcessor(formsProcessor);
                }
            }

            #endregion
        }

        /// <summary>
        /// Reprint path for a document that is already authorized. A PrintBlockedByERP status left
        /// from an earlier send is queued for removal first, because the ERP block text is not
        /// tested here. The stored report data is used instead of the send XML, and files get the
        /// -imp.xml suffix.
        /// </summary>
        public override void CreateFormsProcessToDocumentsAlreadyPrinted(IProcessor processor, TorrelioEletronicJobVO job, ProcessVO process, LogDocumentVO logDocument)
        {
            #region CreateFormsProcessToDocumentsAlreadyPrinted
            if (_servicesPool.LogDocumentStatusService.HasStatus(process.LogDocId, LogDocumentStatusEnum.PrintBlockedByERP))
            {
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.RemoveByLogDocIdAndStatusHQL(process.LogDocId, LogDocumentStatusEnum.PrintBlockedByERP));
            }

            // The FSDA print block still applies here; it queues only a message and a SendPendency
            // status.
            if (!FSDAPrintBlockerManager.Instance.CanPrint(processor.ProcessorData.TorrelioJob.Id))
            {
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument,
                        MessageKindEnum.Geral, StatusMessages.Sucesso, (int)Messages.ImpressaoAutomaticaFSDABloqueada));
                _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument,
                    null, LogDocumentStatusEnum.SendPendency));
            }
            else
            {
                if (!CanCreateFormsProcess(processor)) return;

                var formsConns = GetFormsConnection(processor);

                foreach (var currForm in formsConns)
                {
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument,
                        MessageKindEnum.Geral, StatusMessages.Sucesso, (int)Messages.DocumentoReImpresso));
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument,
                        null, LogDocumentStatusEnum.DACTEBuilding));

                    ProcessVO formProcess = _processorHelper.GetProcessVO(currForm, ProcessorEnum.Report, processor.ProcessorData);

                    var msgIntegration = String.Empty;
                    // Loads the report data stored for this log document under CTeReportDataCreate
                    // with ReportDataCreated. That XML, not the original document, feeds the forms
                    // DTO.
                    var xml = _databaseFacade.InvokeSingleMethod<ProcessDataVO>(() => _servicesPool.ProcessDataService.GetProcessData(processor.ProcessorData.LogDocID,
                      ProcessorEnum.CTeReportDataCreate,
                        LogDocumentStatusEnum.ReportDataCreated));

                    FormsProcessorDTO formDto = ((FormsProcessorDTO)_processorHelper.GetFormsProcessorDTO(xml, processor, currForm, ref msgIntegration, true, _xmlHelperCTe.IsCTeContingencyEmis(processor.ProcessorData.TpEmis)));

                    // As in CreateFormsProcess, a null DTO ends the whole method.
                    if (formDto == null)
                        return;

                    formProcess.ProcessData.ProcessFileName = Path.GetFileNameWithoutExtension(formProcess.ProcessData.ProcessFileName) + "-imp.xml";

                    formDto.InputFileName = formProcess.ProcessData.ProcessFileName;

                    _transactionManager.AddMethod(() => _servicesPool.ProcessService.Create(formProcess));
                    _integrationHelper.CreatePrintIntegrationProcess(job.FileIntegration, true, 1, formProcess, _transactionManager);
                    _databaseFacade.InvokeTransactionMethods(_transactionManager, NHibernate.FlushMode.Auto);

                    formDto.ProcessID = formProcess.Id;
                    IProcessor formsProcessor =
                        (IProcessor)SpringContextManager.Instance.GetObject(
                            SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.Report, formDto.TorrelioJob), new object[] { formDto });

                    var batchQueueManager = ConnectorServiceThreadManager.Instance.CreateThread(
                 "FormsBatchQueueManager", "GLF", ThreadPriority.Normal, false) as IFormsBatchQueueManager;

                    batchQueueManager.EnqueueProcessor(formsProcessor);
                }
            }
            #endregion
        }
        #endregion

        #endregion

        #region Send

        /// <summary>
        /// Sends the documents of this step. Each is loaded (its XML and log document). In production the issuer's
        /// licence is checked first. A document already authorized is not sent again: it is printed again when the job
        /// handles a resent document as a reprint, and finalized. The schema is checked when the job or the general
        /// settings ask for it; the contingency series the job's automations need must exist; an EPEC document needs
        /// the EPEC address and an event executor. A document refused on the way is finalized here (the checks record
        /// why); the others go to AD-e when it is used for them, else to the job's batch queue.
        /// </summary>
        public override void Send(List<IProcessor> processors)
        {
            // Collects log document ids of documents stopped by a check; it is used only for the
            // closing debug line.
            var removeProcs = new List<long>();
            // The job thread manager is fetched once per call and supplies each document's batch
            // queue below.
            var jobThreadManager = (IJobThreadManager)SpringContextManager.Instance.GetObject("JobThreadManager");

            foreach (IProcessor sendProcessor in processors)
            {
                var processor = (CTeProcessorDTO)sendProcessor.ProcessorData;
                var cteJob = (TorrelioCteJobVO)processor.TorrelioJob;
                var connection = (CteConnectionVO)cteJob.TorrelioLinkComponent.OutputConnection;

                ProcessVO process = FillProcessVo(processor);
                // The stored log document replaces the id-only shell from FillProcessVo, so later
                // status and message writes use the full record.
                LogDocumentVO logDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.GetById(processor.LogDocID));
                process.LogDocument = logDocument;

                // When the DTO carries no XML, it is read from the document's process data.
                if (string.IsNullOrEmpty(processor.eXml))
                    processor.eXml = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetById(processor.ProcessDataID)).DocumentLegacy;

                string numCNPJ;
                _xmlHelperCTe.SplitAccessKey(processor.DocumentKey, out _, out _, out _, out numCNPJ, out _, out _, out _, out _, out _);
                string tpEmis = processor.TpEmis;

                // Issuing in production stays behind the issuer's licence; a refusal marks the document failed.
                if (connection.AmbientType == 1 && !VerifyLicense(process, numCNPJ, JalvaTec.License.VO.Enum.ProductCode.CTe))
                {
                    // Only the process status is written here, directly rather than through the
                    // transaction manager; this branch queues nothing.
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(processor.ProcessID, ProcessStatusEnum.Processed));
                    removeProcs.Add(processor.LogDocID);
                    continue;
                }

                List<LogDocumentStatusEnum> documentStatus = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.FindAllLogDocumentStatusEnum(processor.LogDocID));
                // Checking for Authorized first keeps a document resent by the ERP from being sent
                // to the authority again.
                if (documentStatus.Contains(LogDocumentStatusEnum.Authorized))
                {
                    _log.DebugFormat("Documento {0} reenviado pelo ERP já está autorizado e não será enviado novamente", processor.DocumentKey);
                    if (cteJob.JobConfigXmlObject.Fields.HandleResentDocumentAsReprint)
                        CreateFormsProcessToDocumentsAlreadyPrinted(sendProcessor, cteJob, process, logDocument);
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    _transactionManager.AddMethod(() => _servicesPool.ProcessService.SetProcessStatus(processor.ProcessID, ProcessStatusEnum.Processed));
                    // This flush also commits whatever CreateFormsProcessToDocumentsAlreadyPrinted
                    // left queued without flushing, such as the FSDA block message and status.
                    _databaseFacade.InvokeTransactionMethods(_transactionManager, NHibernate.FlushMode.Auto);
                    removeProcs.Add(processor.LogDocID);
                    continue;
                }

                if ((cteJob.JobConfigXmlObject.Fields.ValidateSchemasDocumentsBeforeSend || GeneralSettingsCache.GeneralSettingsConfig.XmlObject.UseValidateSchemasDocumentsBeforeSend)
                    && !ValidateSchemaXML(processor.eXml, process, sendProcessor, cteJob, logDocument))
                {
                    // ValidateSchemaXML has already queued the rejection records and flushed part
                    // of them. This flush commits the rest together with the Processed status.
                    _transactionManager.AddMethod(() => _servicesPool.ProcessService.SetProcessStatus(processor.ProcessID, ProcessStatusEnum.Processed));
                    _databaseFacade.InvokeTransactionMethods(_transactionManager, NHibernate.FlushMode.Auto);
                    removeProcs.Add(processor.LogDocID);
                    continue;
                }

                // SemErro is the starting value; CheckContingency changes it only when it returns
                // 69.
                Messages errorMsgMonitor = Messages.SemErro;
                if (CheckContingency(cteJob, processor, tpEmis, ref errorMsgMonitor) == ProcessorEnum.CteFailProcess_Send_69)
                {
                    // A missing contingency series finalizes the document with the message set by
                    // CheckContingency, a Failed status and a 69 integration error, all committed
                    // in one flush.
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Erro, (int)errorMsgMonitor));
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, logDocument, null, LogDocumentStatusEnum.Failed));
                    _transactionManager.AddMethod(() => _servicesPool.LogDocumentService.SetDocumentStatus(processor.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                    _transactionManager.AddMethod(() => _servicesPool.ProcessService.SetProcessStatus(processor.ProcessID, ProcessStatusEnum.Processed));
                    _integrationHelper.CreateIntegrationProcess(processor, ProcessorEnum.CteFailProcess_Send_69, _transactionManager);
                    _databaseFacade.InvokeTransactionMethods(_transactionManager, NHibernate.FlushMode.Auto);
                    removeProcs.Add(processor.LogDocID);
                    continue;
                }

                // ValidateToSendEPEC finalizes a refused EPEC document itself and lists it in removeProcs.
                if (tpEmis == "4" && ValidateToSendEPEC(_log, processor, process, logDocument, cteJob, removeProcs, connection))
                    continue;

                // The batch queue comes from the job thread manager for this job and document; the
                // cast requires it to be an ICTeBatchQueueManager.
                var batchQueue = (ICTeBatchQueueManager)jobThreadManager.GetBatchQueue(cteJob, processor);
                // AD-e documents go to the queue's AD-e manager one at a time; the others are
                // added to the batch queue as a one-item list.
                if (UseADe(sendProcessor))
                    batchQueue.ADeQueueManager.AddProcessorToSend(sendProcessor);
                else
                    batchQueue.AddProcessorsList(new List<IProcessor> { sendProcessor });
            }

            // The list holds the log document ids of every document refused in this call, in the
            // order they were handled.
            if (removeProcs.Count > 0)
                _log.DebugFormat("Documentos não enviados (LOGDOCID): {0}", string.Join(", ", removeProcs));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Fixed name that identifies this processor type.
        /// </summary>
        public override string Name
        {
            get { return "CTeSend"; }
        }

        #endregion
    }
}
