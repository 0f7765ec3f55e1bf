using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Event;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Adapter;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Util;
using FilterException = JalvaTec.Services.Business.Processor.Core.FilterException;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    /// <summary>
    /// The filter run itself: reads the input, converts it into CT-e documents and turns each one, after the checks
    /// of the other pieces, into its specific process and processor.
    /// </summary>
    public partial class CTeConnectorFilterProcessor : AbstractConnectorFilterProcessor
    {
        // The pieces reach the base's services pool and database facade under these names.
        private IServicesPool _pool => _servicesPool;
        private IDatabaseAccessFacade _databaseAccessFacade => _databaseFacade;

        // SEFAZ emission type codes (tpEmis) of the contingency modes VerifyContingencyTags checks.
        private enum EmissionType { Scan = 3, Svc_AN = 6 }

        // The CTe TXT layout's ide record code, the line ReplaceValuesInTxtLine rewrites.
        private enum eConvertionLayout { LayoutCTe = 11100 }

        // The pending status a log document is left with when it gives way to a previous one: next value after
        // LogDocumentPendingStatusEnum.Finalized, not known from the code.
        private enum eDocumentStatus { SemStatus = 3 }

        /// <summary>
        /// The adapter's kind of input (from the file name suffix) gives the kind of each specific process. Plain CT-e
        /// and CT-e simplified documents (the adapter's default) are sends.
        /// </summary>
        private static readonly Dictionary<ProcessorEnum, ProcessorEnum> _specificProcessKinds = new Dictionary<ProcessorEnum, ProcessorEnum>
        {
            { ProcessorEnum.CteCancelamentoXML, ProcessorEnum.CTeCancelEvent },
            { ProcessorEnum.CteInutilizacaoXML, ProcessorEnum.CTeNullify },
            { ProcessorEnum.CteCancInutGenerico, ProcessorEnum.CTeInutilizacao },
            { ProcessorEnum.CteConsultagGenerico, ProcessorEnum.CTeConsult },
            { ProcessorEnum.CteAbortagemXML, ProcessorEnum.CTeAbort },
            { ProcessorEnum.CteAjusteXML, ProcessorEnum.CTeAdjust },
            { ProcessorEnum.CteEventosNoEventGeric, ProcessorEnum.Event },
        };

        /// <summary>
        /// Reads the document (the claimed ".filter" file, or the stored process for database input), hands print,
        /// service status and (central) status consult requests to their own handlers, and converts the rest. Each
        /// converted document becomes a specific process; a document a check stops is handled by that check and
        /// dropped. The processes are stored under the registry process, the input is finished and the processors
        /// are queued.
        /// </summary>
        protected override void ProcessFilter()
        {
            var job = _filterProcessor.TorrelioJob;
            _connection = job.TorrelioLinkComponent.OutputConnection as CteConnectionVO;
            _inputFileName = _filterProcessor.InputFileName + ".filter";
            _log.DebugFormat("Iniciando conversão do documento {0} - Job: {1}", _filterProcessor.InputFileName, job.JobName);

            if (string.IsNullOrEmpty(_filterProcessor.OriginalDocument))
            {
                if (!_filterProcessor.FromDBInput)
                {
                    if (new FileInfo(_inputFileName).Length == 0)
                    {
                        InsertLog(_filterProcessor, MessageFactory.Geral.GetMessage(Messages.E0121.GetHashCode()));
                        throw new FilterException("Arquivo vazio documento: " + _filterProcessor.InputFileName);
                    }

                    _filterProcessor.OriginalDocument = GetFileContent();
                }
                else
                    _filterProcessor.OriginalDocument = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(_filterProcessor.ProcessDataID)).DocumentLegacy;
            }

            var fileName = _filterProcessor.InputFileName.ToLower();
            if (fileName.Contains("ped-print."))
            {
                PedPrintProcessor();
                return;
            }
            if (fileName.Contains("ped-status."))
            {
                PedSefazServicetatusProcessor();
                return;
            }
            if (fileName.Contains("ped-cons.") && GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                PedStatusConsultProcessor();
                return;
            }

            List<string> eXmlList;
            IAdapter adapter;
            if (!ConvertData(out eXmlList, out adapter))
                return;

            CheckRemoveEventNamespaces(eXmlList, adapter);
            CheckFileContent(eXmlList, adapter);
            AddAdditionalData(job, eXmlList, adapter);

            ProcessorEnum kind;
            if (!_specificProcessKinds.TryGetValue(adapter.ProcessorType, out kind))
                kind = ProcessorEnum.CTeSend;

            // Database input already has its registry process; file input gets one in memory, stored once there is
            // a process to hang under it (or earlier, by a check that rejects a document).
            _filterProcessorRegistryProcess = _filterProcessor.FromDBInput
                ? SaveRegistryProcess(_filterProcessor)
                : GetOriginalProcess(_filterProcessor, kind == ProcessorEnum.Event);

            var especificos = new List<ProcessVO>();
            var processors = new List<IProcessor>();
            try
            {
                foreach (var item in eXmlList)
                {
                    var especific = CreateSpecificProcess(item, kind, out ProcessorEnum eventProcessType);
                    if (ValidateSpecificProcess(especific, eventProcessType))
                    {
                        if (especific.Kind == ProcessorEnum.Event)
                            especific.Kind = eventProcessType;
                        especificos.Add(especific);
                    }
                }

                if (especificos.Count > 0)
                {
                    if (_filterProcessorRegistryProcess.Id < 1)
                    {
                        _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.Create(_filterProcessorRegistryProcess.ProcessData));
                        _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.Create(_filterProcessorRegistryProcess));
                    }

                    CreateSpecificProcessesFromList(especificos);
                    foreach (var especific in especificos)
                    {
                        if (especific.LogDocument != null && especific.LogDocument.Id < 1)
                            especific.LogDocument = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.Create(especific.LogDocument));
                        CheckConditionsToCreateProcess(especific);
                        if (_eventsHelperCTe.IsEventProcessTypeCTe(especific.Kind))
                            VerifyEventProcessLogDocIdAndStatus(especific, false);
                    }
                }

                // The input is finished: the claimed file is removed, a stored input marked processed.
                if (_filterProcessor.FromDBInput)
                {
                    _filterProcessorProcess.ProcessStatus = ProcessStatusEnum.Processed;
                    SetCompletionToFilterProcessor();
                }
                else if (File.Exists(_inputFileName))
                    File.Delete(_inputFileName);

                especificos.ForEach(especific => processors.Add(CreateSpecificProcessor(especific)));
            }
            catch (Exception ex) when (!(ex is FilterException))
            {
                InsertLog(_filterProcessor, MessageFactory.Geral.GetMessage(Messages.ConvertedDocument_ProblemFilterProcess.GetHashCode()));
                if (_filterProcessor.FromDBInput)
                {
                    _filterProcessorProcess.ProcessStatus = ProcessStatusEnum.Error;
                    SetInErrorToFilterProcessor();
                }
                throw new FilterException("Problema na gravação dos processors", ex);
            }

            _log.DebugFormat("Criados {0} processos para o arquivo: {1}", especificos.Count, _filterProcessor.InputFileName);

            foreach (var processor in processors)
            {
                if (((TorrelioEletronicJobVO)job).UseOnlyFormsOutput)
                    CreateFormsProcess(processor, IsContingencyEmissionType(processor));
                // A cancellation event goes to the main queue, as InstanceManager.AddProcess routes it (an events
                // executor has no cancel/nullify queue thread).
                else if (processor.ProcessorData.ProcessType.IsEqualsAny(ProcessorEnum.CTeNullify, ProcessorEnum.CTeInutilizacao))
                    _filterProcessor.QueueManager.CanInuQueue.Enqueue(processor);
                else
                    EnqueueOnSpecificProcessor(processor);
            }
        }

        /// <summary>
        /// Builds the specific process of one converted document, with its extra data split off, its event details
        /// and its log document: the stored one for the access key within the job, or a new one from the document.
        /// </summary>
        private ProcessVO CreateSpecificProcess(string eXml, ProcessorEnum kind, out ProcessorEnum eventProcessType)
        {
            var job = _filterProcessor.TorrelioJob;
            var extraDoc = SeparateExtraDoc(ref eXml);

            var process = new ProcessVO
            {
                Kind = kind,
                Job = job,
                Connection = job.TorrelioLinkComponent.OutputConnection,
                StartDate = DateTime.Now,
                ProcessStatus = ProcessStatusEnum.NotProcessed,
                ProcessData = new ProcessDataVO(job.JobConfigXmlObject.Fields.EncodeCompressType)
                {
                    DocumentLegacy = eXml,
                    ExtraDoc = string.IsNullOrEmpty(extraDoc) ? _filterProcessor.ExtraDoc : extraDoc,
                    ProcessFileName = _filterProcessor.InputFileName
                }
            };

            eventProcessType = kind;
            FillSpecificProcessDetails(ref eventProcessType, process);

            var register = _xmlHelperCTe.GetIdentifyRegister(eXml);
            var stored = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.FindLogDocumentByKey(job.Id, register.Value.RemoveDocumentKeyPrefix()));
            if (stored != null)
                process.LogDocument = stored;
            else
            {
                process.LogDocument = new LogDocumentVO();
                FillLogDocumentValues(eXml, eventProcessType, register, process, process.LogDocument);
            }

            return process;
        }

        /// <summary>
        /// Runs the pieces' checks and changes on one specific process, in the order of the other connector filters.
        /// False means a check stopped the document (and recorded why); it gets no process of its own.
        /// </summary>
        private bool ValidateSpecificProcess(ProcessVO process, ProcessorEnum eventProcessType)
        {
            var job = (TorrelioEletronicJobVO)_filterProcessor.TorrelioJob;
            var isSend = process.Kind == ProcessorEnum.CTeSend;
            var isEvent = process.Kind == ProcessorEnum.Event;

            SearchAutomaticallyB2BForCancel(process, eventProcessType);
            SearchAutomaticallyB2BForCCe(process, eventProcessType);
            SetErpControlValue(process);
            if (isSend)
                RemovePreConfiguredTags(process);

            if (isEvent)
            {
                // The cancellation's time zone and the delivery receipt's hash are set where the event is signed.
                if (!ValidateEventAllowed(process, eventProcessType) || !ValidateEventSequentialNumber(process, eventProcessType) || !ValidateDeliveryReceiptEvent(process))
                    return false;
            }

            // With forms-only output every check down to signing is skipped.
            if (job.UseOnlyFormsOutput)
                return true;

            if (isSend)
            {
                if (!ValidateContingencySerie(process))
                    return false;
                ValidateAditionalKeys(process);
                if (ContainsTomador(process) && !ValidateTomador(process))
                    return false;
            }

            // Outside the central environment every kind is compared with the previous key; inside it only sends.
            var changedByPreviousDocument = false;
            if ((isSend || !GeneralSettings.Instance.CentralConfig.IsCentralAmbient) && !ValidatePreviousDocumentKey(process, eventProcessType, ref changedByPreviousDocument))
                return false;

            if (isSend && !ValidateUFBeforaSend(process.ProcessData.DocumentLegacy, process))
                return false;

            if (!ValidatePendingDocument(process, eventProcessType))
                return false;

            if (isSend)
            {
                VerifyXNomeTags(process);
                VerifyContingencyTags(process);
            }
            else if (process.Kind == ProcessorEnum.CTeNullify)
                ValidateVersion(process);

            if (!SignXMLAndValidateCertificate(process))
            {
                HandleCertificateError(process, "Certificado digital não encontrado: " + ((TorrelioCteJobVO)job).CertficateName);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The stored process's processor, as the Spring module defines it for its kind, with the document, extra
        /// data and ids of the process (event kinds get the event DTO with the event's type and sequence, the others
        /// the CT-e DTO their processors take).
        /// </summary>
        private IProcessor CreateSpecificProcessor(ProcessVO especific)
        {
            ProcessorDTO dto;
            if (_eventsHelperCTe.IsEventProcessTypeCTe(especific.Kind))
            {
                var eventDTO = _processorHelper.CreateDefaultProcessorDTOByProcess<EventProcessorDTO>(especific, _filterProcessor.QueueManager);
                eventDTO.EventType = especific.Event.TpEvento;
                eventDTO.EventSequentialNumber = Convert.ToInt16(especific.Event.NSeq);
                dto = eventDTO;
            }
            else
                dto = _processorHelper.CreateDefaultProcessorDTOByProcess<CTeProcessorDTO>(especific, _filterProcessor.QueueManager);

            dto.eXml = especific.ProcessData.DocumentLegacy;
            dto.ExtraDoc = especific.ProcessData.ExtraDoc;
            dto.Event = especific.Event;
            dto.ProcessType = especific.Kind;
            dto.DocumentNumber = especific.LogDocument?.DocumentNumber.ToString();

            var processor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(especific.Kind, _filterProcessor.TorrelioJob), new object[] { dto });

            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                RemoveAdditionalTagsFromXml(especific, dto);

            return processor;
        }

        /// <summary>
        /// A cancellation request file (cancCTe) is turned into the CT-e cancellation event (tpEvento 110111) the
        /// SEFAZ takes, addressed to the key's UF and issuer, and goes on through the filter as that event; the list
        /// is changed in place. Other inputs pass unchanged.
        /// </summary>
        protected override bool VerifyAndCancelDocument(List<string> eXmlList, IAdapter adapter)
        {
            if (adapter.ProcessorType != ProcessorEnum.CteCancelamentoXML)
                return true;

            var events = eXmlList.Select(eXml =>
            {
                var documentKey = XDocument.Parse(eXml).FindElement("chCTe").ValueOrDefault().RemoveDocumentKeyPrefix();
                return _eventsHelperCTe.ConvertCTeCancToEvt(eXml, documentKey.Substring(0, 2), documentKey.Substring(6, 14), (TorrelioCteJobVO)_filterProcessor.TorrelioJob);
            }).ToList();

            eXmlList.Clear();
            eXmlList.AddRange(events);
            adapter.ProcessorType = ProcessorEnum.CteEventosNoEventGeric;
            return true;
        }

        private bool HasPendingProcess(ProcessVO process)
        {
            return _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.HasPendingProcessesForLogDocument(process.LogDocument.Id));
        }

        private int GetAmbientType()
        {
            return ((CteConnectionVO)_filterProcessor.TorrelioJob.TorrelioLinkComponent.OutputConnection).AmbientType;
        }

        /// <summary>
        /// Writes a specific process's kind, file and document to the filter debug log.
        /// </summary>
        private void SaveSpecificDataInFileDebug(ProcessVO process)
        {
            _log.DebugFormat("Processo específico {0} - arquivo {1}: {2}", process.Kind, process.ProcessData?.ProcessFileName, process.ProcessData?.DocumentLegacy);
        }
    }
}
