/*
 * Handles the rejected side of a CTe send and the follow-up work after a batch: creating forms and
 * Cold processes, the receive process, the pending-lot process and Cold users for the CTe's
 * parties. ProcessoReject does not write at once; it queues its writes on the caller's transaction
 * manager, which ProcessReturn commits right after it, together with the batch status. The
 * exception is the Power BI insert, which runs immediately. Rejection integrations are also
 * queued, one per document key in IdentifyList, and each looks up its processor in DicProcessors.
 * CreateColdUserAutomatic feeds CreateUser, and CreateUser grants permissions on the Cold
 * connections that GetColdConnections gathers from the job's link component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Integration;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.Business.Model.VO.Cold;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.User;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.Context.CTe;
using JalvaTec.eForms.VO.PowerBI.Enum;
using JalvaTec.Services.Util;
using EFormsMessages = JalvaTec.eFormsMessages.Messages;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    public abstract partial class AbstractBatchProcessor : AbstractProcessor, IBatchProcessor
    {
        /// <summary>
        /// Here chcte is the document key and infCte is the "CTe"-prefixed id. From ProcessReturn,
        /// xmlCTe arrives with its namespace already removed and infProtXml is the reception
        /// protocol pattern.
        /// </summary>
        private void ProcessoReject(ITransactionMethodsManager transactionManager, string chcte, string infCte, int cstat, string msgDescription, string xmlCTe, string infProtXml, LogDocumentVO logdocument)
        {
            try
            {
                log.DebugFormat("Documento: {0} - lote: {1} - REJEITADO", chcte, _processor.LotID);
                var process = new ProcessVO
                {
                    Id = _processor.ProcessID,
                    ProcessData = new ProcessDataVO()
                    {
                        Id = _processor.ProcessDataID,
                        ProcessFileName = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetInputFileName(_processor.ProcessDataID))
                    }
                };

                // The protocol is kept on the shared processor DTO as well as on the process data,
                // so later steps that read eAutXml see the rejection return.
                _processor.eAutXml = infProtXml;
                process.ProcessData.RetXml = _processor.eAutXml;
                process.ProcessStatus = ProcessStatusEnum.Processed;
                process.Id = _processor.ProcessID;
                process.Job = _processor.TorrelioJob;
                process.LogDocId = _processor.LogDocID;
                process.LogDocument = logdocument;

                // LOGDOCUMENTSTATUS
                if (cstat == 204)
                {
                    // The status code is stored on the status row, so the Blocked status keeps the
                    // exact cstat; only cstat 204 takes this branch, and it writes no error
                    // message.
                    transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(_processor.ProcessID, _processor.LogDocID, cstat, LogDocumentStatusEnum.Blocked, process));

                    // Integration work only happens outside the central ambient, both in this
                    // branch and in the rejected branch below.
                    if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        // Para Transições referenciando Eventos ou Registros precisamos aguardar a sua devida autorização para que esta integração possa ser processada            
                        if (_contingencyHelper.IsContingency(_processor.TpEmis) && _contingencyHelper.ShouldAwaitAuthorizationOrForbidden(_processor.TorrelioJob as TorrelioCteJobVO, _processor.LogDocID))
                        {
                            // Runs only for a contingency emission whose awaited authorisation
                            // check passes; it resets the awaiting integration to NotProcessed
                            // inside the same transaction.
                            transactionManager.AddMethod(() => AwaitingIntegrationManager.UpdateAwaitingIntegration(_processor.LogDocID, ProcessStatusEnum.NotProcessed));
                        }

                        // The helper receives the transaction manager, so the verification
                        // integration commits or fails together with the status rows.
                        _integrationHelper.CreateIntegrationProcess(_processor, ProcessorEnum.VERIFICA_ENVIO_INTEGRACAO, transactionManager);
                    }
                }
                else
                {
                    // Every code other than 204 gets both an error message carrying msgDescription
                    // and a Rejected status, each bound to the same process object.
                    transactionManager.AddMethod(() => _servicesPool.LogDocumentMessageService.Create(_processor.ProcessID, _processor.LogDocID, MessageKindEnum.CTe, StatusMessages.Erro, cstat, msgDescription, MessageType.Geral, process));
                    transactionManager.AddMethod(() => _servicesPool.LogDocumentStatusService.Create(_processor.ProcessID, _processor.LogDocID, cstat, LogDocumentStatusEnum.Rejected, process));

                    // The contingency case creates one verification integration, but only when the
                    // document is not already waiting for retransmission; otherwise each batch
                    // document gets its own rejection integration.
                    if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        // Para Transições referenciando Eventos ou Registros precisamos aguardar a sua devida autorização para que esta integração possa ser processada
                        if (_contingencyHelper.IsContingency(_processor.TpEmis) && _contingencyHelper.ShouldAwaitAuthorizationOrForbiddenHQL(_processor.TorrelioJob as TorrelioCteJobVO, _processor.LogDocID)
                            && !_servicesPool.LogDocumentStatusService.HasStatus(_processor.LogDocID, LogDocumentStatusEnum.AguardandoRetransmissao))
                        {
                            _integrationHelper.CreateIntegrationProcess(_processor, ProcessorEnum.VERIFICA_ENVIO_INTEGRACAO, transactionManager);
                        }
                        else
                        {
                            // A null IdentifyList adds nothing. Every key in it must be present in
                            // DicProcessors, or the indexer throws KeyNotFoundException while the
                            // methods are still being queued.
                            _processor.IdentifyList?.ForEach(key =>
                            {
                                var recProcessor = _processor.DicProcessors[key];

                                // The integration is deferred, so it runs only when the caller
                                // invokes the transaction methods, after the status rows above.
                                transactionManager.AddMethod(() => CreateRejectionIntegration(cstat, recProcessor));
                            });
                        }
                    }
                }

                if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    // The statistics item counts the document as a rejected outgoing document for
                    // the connection's ambient. A null item means no statistics write is queued.
                    var statisticItem = _statisticsHelperCTe.CreateStatisticsItem(xmlCTe, infCte, StatisticsStatusEnum.Rejected, StatisticsDocumentTypeEnum.Saida, _processor.TorrelioJob, _cteConnection.AmbientType, 0);
                    if (statisticItem != null) transactionManager.AddMethod(() => _servicesPool.StatisticsService.InsertOrUpdateStatisticsItem(statisticItem));
                }

                // Inser os dados do Power BI
                var torrelioJob = _processor.TorrelioJob;
                // The Power BI insert runs only when data analysis is enabled in the job config,
                // and outside the transaction, so it is not undone if the later commit fails.
                if (torrelioJob.JobConfigXmlObject.Fields.TORRELIOSpaceDataAnalysis)
                {
                    var legacyDocument = _xmlHelperCTe.RemoveNamespaceFromXml(xmlCTe);
                    // The reason text comes from the local message factory for cstat, not from the
                    // xMotivo in the return, so it may differ from the SEFAZ text.
                    var xMotivo = MessageFactory.CTe200.GetMessage(cstat);
                    var infProtDocument = _xmlHelperCTe.MountInfProt(legacyDocument, cstat, xMotivo);

                    var cteEmissionContext = new CTeEmissionContext
                    {
                        JobId = torrelioJob.Id,
                        ClientId = torrelioJob.PowerBIConfigObject.ClientId,
                        ClientSecret = torrelioJob.PowerBIConfigObject.ClientSecret,
                        DocumentKey = _processor.DocumentKey,
                        DocumentLegacy = legacyDocument,
                        RetXml = infProtDocument,
                        DocumentType = DocumentTypeEnum.Documento
                    };

                    // The document key here is the processor's key as it stands, whereas
                    // InsertRejectedCTePowerBI strips its prefix first.
                    PowerBIManager.InsertCTeEmission(cteEmissionContext);
                }
            }
            catch (System.Exception ex)
            {
                // Rethrowing with throw ex replaces the stack trace with this line's.
                throw ex;
            }
        }

        /// <summary>
        /// Process data is created first only when it exists and has no id yet (id 0 or less). This
        /// lets the process reference it, and already saved data is not created twice.
        /// </summary>
        private void CreateColdProcess(ProcessorDTO coldProcessor, ProcessVO coldProcess)
        {
            if (coldProcess.ProcessData != null && coldProcess.ProcessDataId <= 0)
                _servicesPool.ProcessDataService.Create(coldProcess.ProcessData);

            _servicesPool.ProcessService.Create(coldProcess);

            // The process Id, as it stands after Create, is copied onto the DTO. The processor
            // built from this DTO then refers to the new row.
            coldProcessor.ProcessID = coldProcess.Id;
        }

        /// <summary>
        /// Same steps as CreateColdProcess, applied to the forms process and its DTO.
        /// </summary>
        private void CreateFormsProcess(ProcessorDTO formsProcessor, ProcessVO formsProcess)
        {
            if (formsProcess.ProcessData != null && formsProcess.ProcessDataId <= 0)
                _servicesPool.ProcessDataService.Create(formsProcess.ProcessData);

            _servicesPool.ProcessService.Create(formsProcess);

            formsProcessor.ProcessID = formsProcess.Id;
        }


        /// <summary>
        /// Requires a non-empty processors list, since the CTe branch reads processors[0] for the
        /// queue manager, registry process, input file and log document. For a job that is not a
        /// CTe job, only memory is freed and sessions are cleared; no receive processor is queued.
        /// </summary>
        protected virtual void CreateReceiveProcess(string xmlBatch, BatchVO batch, string strRetorno, List<IProcessor> processors, int cstat, ProcessorEnum processorType)
        {
            IDictionary<string, IProcessor> dicProcessors = new Dictionary<string, IProcessor>();
            List<string> indentifyList = new List<string>();

            log.DebugFormat("Lote OK: ID = {0} - processo: {1} - CSTAT: {2}", batch.Id, _processor.ProcessID, cstat);
            log.DebugFormat("Criando processo de recepção do lote: ID = {0}", batch.Id);

            // Libera a memória consumida pela XmlDocument
            MemoryHelper.FreeMemoryOfProcessors(processors);

            processors.ForEach(processor =>
            {
                // With duplicate document keys, the dictionary keeps the last processor while the
                // list holds the key twice.
                dicProcessors[processor.ProcessorData.DocumentKey] = processor;
                indentifyList.Add(processor.ProcessorData.DocumentKey);

                // Limpa a sessão do hibernate
                SessionHelper.GetCurrentSession().Clear();
            });

            if (_processor.TorrelioJob is TorrelioCteJobVO)
            {
                // CTe
                var cteDTO = new CTeProcessorDTO
                {
                    DicProcessors = dicProcessors,
                    IdentifyList = indentifyList,
                    QueueManager = processors[0].ProcessorData.QueueManager,
                    TorrelioJob = _processor.TorrelioJob,
                    eReceptionXml = strRetorno,
                    LotID = batch.Id.ToString(),
                    eLotXml = xmlBatch,
                    RegistryProcessID = processors[0].ProcessorData.RegistryProcessID,
                    InputFileName = processors[0].ProcessorData.InputFileName,
                    LogDocID = processors[0].ProcessorData.LogDocID,
                    SchemaValidated = _processor.SchemaValidated
                };

                // The processor type chosen by processorType and the job is built from the
                // "Receive" context with the DTO as its constructor argument. It then goes onto
                // the first processor's receive queue.
                var receiveProcessor = (IProcessor)SpringContextManager.Instance.GetObjectFromContext("Receive", SpringObjectsConstants.GetProcessorNameByType(processorType, cteDTO.TorrelioJob), new object[] { cteDTO });
                cteDTO.QueueManager.ReceiveQueue.Enqueue(receiveProcessor);
            }

        }

        /// <summary>
        /// Only the normal (non-contingency) path creates the pending-lot process; the transaction
        /// manager is passed through and may be null.
        /// </summary>
        protected void CreateSendPendingLotProcess(string xmlBatch, List<IProcessor> processors, bool isContingency, int cstat, long batchId, DateTime batchDate, ITransactionMethodsManager transactionMethodsManager = null)
        {
            // Somente para ambiente normal, em contingência não gera o processo
            if (!isContingency)
                _batchHelper.CreateSendPendingLotProcess(xmlBatch, batchId, processors, cstat, _processor, batchDate, _outputConnection, transactionMethodsManager);
        }

        /// <summary>
        /// Each of the four job flags enables one party: sender (rem), shipper (exped), receiver
        /// (receb) and recipient (dest). The XML is parsed only when at least one flag is set.
        /// </summary>
        private void CreateColdUserAutomatic(TorrelioCteJobVO job, string xml)
        {
            bool createUserForRem = job.JobConfigXmlObject.Fields.CreateUserForRem;
            bool createUserForExped = job.JobConfigXmlObject.Fields.CreateUserForExped;
            bool createUserForReceb = job.JobConfigXmlObject.Fields.CreateUserForReceb;
            bool createUserForDest = job.JobConfigXmlObject.Fields.CreateUserForDest;

            if (createUserForRem || createUserForExped || createUserForReceb || createUserForDest)
            {
                XDocument xDoc = XDocument.Parse(_xmlHelperCTe.RemoveNamespaceFromXml(xml));

                if (createUserForRem)
                {
                    // A missing infCte, party or CNPJ element yields null through the ?. chain,
                    // and the party is then skipped, for example when the party is identified by
                    // CPF.
                    var remCNPJ = xDoc.FindElement("infCte")?.FindChild("rem")?.FindChild("CNPJ").ValueOrDefault();
                    // The field name must match a search field name in the Cold connection
                    // metadata, because CreateUser grants the permission only on connections that
                    // allow it.
                    if (!string.IsNullOrEmpty(remCNPJ)) CreateUser(remCNPJ, "REM_CNPJ");
                }

                if (createUserForExped)
                {
                    var expedCNPJ = xDoc.FindElement("infCte")?.FindChild("exped")?.FindChild("CNPJ").ValueOrDefault();
                    if (!string.IsNullOrEmpty(expedCNPJ)) CreateUser(expedCNPJ, "EXPED_CNPJ");
                }

                if (createUserForReceb)
                {
                    var recebCNPJ = xDoc.FindElement("infCte")?.FindChild("receb")?.FindChild("CNPJ").ValueOrDefault();
                    if (!string.IsNullOrEmpty(recebCNPJ)) CreateUser(recebCNPJ, "RECEB_CNPJ");
                }

                if (createUserForDest)
                {
                    var destCNPJ = xDoc.FindElement("infCte")?.FindChild("dest")?.FindChild("CNPJ").ValueOrDefault();
                    if (!string.IsNullOrEmpty(destCNPJ)) CreateUser(destCNPJ, "DEST_CNPJ");
                }
            }
        }

        /// <summary>
        /// Outside the EPEC sync case, the rejection integration is always created. In that case it
        /// is created exactly once, when the count of 641 rejections reaches the configured
        /// attempts plus one: with 3 attempts, only the 4th rejection triggers it, and the earlier
        /// and later ones create nothing.
        /// </summary>
        private void CreateRejectionIntegration(int cstat, IProcessor recProcessor)
        {
            if (GeneralSettingsCache.AutomaticReprocessingConfig.XmlObject.SyncPendingEPEC && cstat == 641)
            {
                var rejectCount = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.GetRejectedStatusCount(recProcessor.ProcessorData.LogDocID, 641));
                if (rejectCount == GeneralSettingsCache.AutomaticReprocessingConfig.XmlObject.NumberOfAttemptsEPEC + 1)
                {
                    log.DebugFormat("Tentativas de sincronização do EPEC esgotadas para a chave " + recProcessor.ProcessorData.DocumentKey);
                    // The "attempts exhausted" message and the CompletedEPECSyncAttempts status
                    // are written in their own single calls, separate from the queued transaction
                    // that runs this method.
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, MessageKindEnum.Geral, StatusMessages.Informativo, EFormsMessages.TentativasDeSincronizacaoEPECEsgotadas.GetHashCode()));
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, null, LogDocumentStatusEnum.CompletedEPECSyncAttempts));

                    _integrationHelper.CreateIntegrationProcessHQL(recProcessor.ProcessorData, ProcessorEnum.RETORNO_REJEITADO, recProcessor.ProcessorData.ProcessDataID, recProcessor.ProcessorData.LogDocID, recProcessor.ProcessorData.RegistryProcessID);
                }
            }
            else
            {
                _integrationHelper.CreateIntegrationProcessHQL(recProcessor.ProcessorData, ProcessorEnum.RETORNO_REJEITADO, recProcessor.ProcessorData.ProcessDataID, recProcessor.ProcessorData.LogDocID, recProcessor.ProcessorData.RegistryProcessID);
            }
        }

        /// <summary>
        /// The user name is the CNPJ. An existing user is reused, and only missing Cold permissions
        /// are added to it.
        /// </summary>
        private void CreateUser(string cnpj, string fieldName)
        {
            var user = _servicesPool.UserService.FindByName(cnpj);
            
            // Verifica se o usuário já foi criado anteriormente
            if (user == null)
            {
                // Cria o usuário
                UserVO newUser = new UserVO
                {
                    ChangePassword = true,
                    IsAdmin = false,
                    IsMaster = false,
                    Name = cnpj,
                    Password = CryptographyHelper.Encrypt(CryptographyHelper.DefaultKey, cnpj),
                    TabMonitor = (short)JalvaTec.eForms.Services.Business.User.TabMonitor.ProcessedDocuments.GetHashCode(),                    
                };
                
                // A new user can download from the Cold and make requests, and every monitor
                // screen and reprocess option below is turned off.
                newUser.UserConfigXml.Fields.AllowDownloadCold = true;
                newUser.UserConfigXml.Fields.AllowRequests = true;
                newUser.UserConfigXml.Fields.AllowDisplayScreenForProcessedDocuments = false;
                newUser.UserConfigXml.Fields.AllowDisplayScreenForInvalidDocuments = false;
                newUser.UserConfigXml.Fields.AllowDisplayScreenForRelatedDocuments = false;
                newUser.UserConfigXml.Fields.AllowDisplayScreenForControlledPrint = false;
                newUser.UserConfigXml.Fields.AllowDisplayScreenForEntryDocuments = false;
                newUser.UserConfigXml.Fields.AllowDisplayScreenForInvalidEntryDocuments = false;
                newUser.UserConfigXml.Fields.AllowDisplayScreenForProcessManager = false;
                newUser.UserConfigXml.Fields.AllowDisplayScreenForUnauthorizedEvents = false;
                newUser.UserConfigXml.Fields.Processes.ReprocessLastRejectedEvent = false;
                newUser.UserConfigXml.Fields.Processes.CreateAdjustProcess = false;

                // The returned instance is used from here on, so the permission rows below carry
                // the saved user's Id.
                user = _servicesPool.UserService.SaveOrUpdate(newUser);
            }

            // GetColdConnections returns null when the job has no link component, and foreach then
            // throws NullReferenceException.
            foreach (var connection in GetColdConnections((TorrelioCteJobVO)_processor.TorrelioJob))
            {
                var metadataXmlDocument = XDocument.Parse(connection.MetadataFile);
                // A connection is used only if its metadata has a search element whose name
                // attribute equals fieldName and whose allowable attribute is exactly "True".
                if (metadataXmlDocument.FindElements("search").Any(x => x.Attribute("name").ValueOrDefault() == fieldName && x.Attribute("allowable").ValueOrDefault() == "True"))
                {
                    List<ColdPermissionVO> userColdPermissions = _servicesPool.ColdPermissionService.FindUserColdPermissions(user.Id, connection.Id);
                    // Padding and the four inserts format the digits as a CNPJ mask, for example
                    // "123" becomes "00000000000123" and then "00.000.000/0001-23"; the insert
                    // positions count the characters already inserted.
                    var maskedCNPJ = cnpj
                        .PadLeft(14, '0')
                        .Insert(2, ".")
                        .Insert(6, ".")
                        .Insert(10, "/")
                        .Insert(15, "-");

                    // An existing permission on the same field whose expression contains the
                    // masked CNPJ counts as a duplicate, so repeated authorisations add no second
                    // row.
                    if (!userColdPermissions.Any(x => x.FieldName == fieldName && x.Expression != null && x.Expression.Contains(maskedCNPJ)))
                    {
                        ColdPermissionVO newUserColdPermission = new ColdPermissionVO();
                        newUserColdPermission.ColdConnectionId = connection.Id;
                        newUserColdPermission.UserId = user.Id;
                        newUserColdPermission.Expression = maskedCNPJ;
                        newUserColdPermission.FieldName = fieldName;

                        _servicesPool.ColdPermissionService.SaveOrUpdate(newUserColdPermission);
                    }
                }
            }
        }

        /// <summary>
        /// Collects the job's direct Cold output connection plus each group child whose output
        /// connection type is Cold. The group check reads _processor.TorrelioJob, which is the same
        /// job in the shown callers.
        /// </summary>
        private List<ColdConnectionVO> GetColdConnections(TorrelioCteJobVO job)
        {
            if (job.TorrelioLinkComponent == null)
                return null;

            var connections = new List<ColdConnectionVO>();
            if (job.TorrelioLinkComponent.OutputConnection is ColdConnectionVO)
            {
                connections.Add((ColdConnectionVO)job.TorrelioLinkComponent.OutputConnection);
            }

            // A group with no children adds nothing, and a job whose output is not Cold and that
            // has no group yields an empty list.
            if (_processor.TorrelioJob.TorrelioLinkComponent is TorrelioLinkGroupVO && ((TorrelioLinkGroupVO)_processor.TorrelioJob.TorrelioLinkComponent).Children.Count > 0)
            {
                foreach (TorrelioLinkComponentVO child in ((TorrelioLinkGroupVO)_processor.TorrelioJob.TorrelioLinkComponent).Children)
                {
                    if (child.OutputConnection.ConnectionType == OutputConnectionType.Cold)
                    {
                        connections.Add(child.OutputConnection as ColdConnectionVO);
                    }
                }
            }

            return connections;
        }

        /// <summary>
        /// Records a rejected CTe for the given processor instead of the current one, and only when
        /// its job has data analysis enabled. It uses the document key without its prefix and the
        /// processor's eXml as the legacy document.
        /// </summary>
        private void InsertRejectedCTePowerBI(IProcessor processor, int cstat, string xMotivo)
        {
            var torrelioJob = processor.ProcessorData.TorrelioJob;
            if (torrelioJob.JobConfigXmlObject.Fields.TORRELIOSpaceDataAnalysis)
            {
                var documentKey = processor.ProcessorData.DocumentKey.RemoveDocumentKeyPrefix();
                var legacyDocument = processor.ProcessorData.eXml;
                // The infProt is built from the cstat and xMotivo the caller passes in, so the
                // reason recorded here is whatever text the caller supplies.
                var infProtDocument = _xmlHelperCTe.MountInfProt(legacyDocument, cstat, xMotivo);

                var cteEmissionContext = new CTeEmissionContext
                {
                    JobId = torrelioJob.Id,
                    ClientId = torrelioJob.PowerBIConfigObject.ClientId,
                    ClientSecret = torrelioJob.PowerBIConfigObject.ClientSecret,
                    DocumentKey = documentKey,
                    DocumentLegacy = legacyDocument,
                    RetXml = infProtDocument,
                    DocumentType = DocumentTypeEnum.Documento
                };

                PowerBIManager.InsertCTeEmission(cteEmissionContext);
            }
        }
    }
}
