/*
 * Partial class members for the CTe connector filter: they check incoming CTe XML batches before
 * processing, send error or nullification notices straight to the ERP integration, and create the
 * forms (printing) process for a document. CheckFileContent runs every document through
 * well-formedness, access key, event ID, emission digit, duplicate and modal formulary checks. It
 * throws a FilterException on the first failure. CreateFormsProcess reads the processor's eXml and
 * AddDataXml, writes log messages and statuses, and then queues a form generation processor.
 * Several members read the job from _filterProcessor, and the duplicate check keeps keys in the
 * shared _cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Text;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Filter;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.FSDA;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Adapter;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Integration;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eFormsMessages;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;
using JalvaTec.Services.Util;
using FilterException = JalvaTec.Services.Business.Processor.Core.FilterException;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    public partial class CTeConnectorFilterProcessor : AbstractConnectorFilterProcessor
    {
        #region Validação de Inutilização

        /// <summary>
        /// Builds a minimal infInut fragment for the given key and sends it to the ERP as a
        /// ReturnInut call. It returns the integration result, or false when the job has no file
        /// integration or its integration id is not positive.
        /// </summary>
        private bool CreateDirectSchemaFailInutIntegration(string documentkey)
        {
            var cteJob = (TorrelioCteJobVO) _filterProcessor.TorrelioJob;

            if (cteJob.FileIntegration != null && cteJob.Integration.Id > 0)
            {
                // The connection supplies the nullification header version and ambient type for
                // the wrapping XML.
                var connection = _xmlHelperCTe.GetCTeConnectionFromJob(cteJob);

                var doc = new StringBuilder();

                doc.Append("<infInut Id=\"" + documentkey + "\">");
                // The "yy" format keeps only the last two digits of the current year.
                doc.Append("<ano>" + DateTime.Now.ToString("yy") + "</ano>");
                doc.Append("</infInut>");

                var xmlInut =_xmlHelperCTe.GetNullifyXmlERP(doc.ToString(),
                    215, DocumentKindEnum.CTe,
                    connection.CabVersionNullify, connection.AmbientType.ToString());

                return _erpIntegrationManager.Integrate(cteJob, cteJob.FileIntegration, xmlInut,
                    ERPCallEnum.ReturnInut, cteJob.Integration.Id,_log);
            }

            return false;
        }
        #endregion

        #region Validação de Detalhes do Erro

        /// <summary>
        /// Re-parses the original input through the CTe TXT conversion adapter to collect its
        /// conversion errors, then sends them to the ERP as a ReturnError call. It returns false
        /// when the job has no file integration or a non-positive integration id.
        /// </summary>
        private bool CreateDirectErrorDetailsIntegration(string documentkey)
        { 
        	var cteJob = (TorrelioCteJobVO)_filterProcessor.TorrelioJob;

        	if (cteJob.FileIntegration != null && cteJob.Integration.Id > 0)
        	{
                // The adapter comes from the Spring context, so it must be given the job, document
                // and path before Parse is called.
                var adapterXml = (IConvertTXTAdapter)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetAdapterNameByType(AdapterTypeEnum.CTeConvertTXTAdapter));
                        
                adapterXml.TorrelioJob = cteJob;
                adapterXml.Document = _filterProcessor.OriginalDocument;
                adapterXml.DocumentPath = _filterProcessor.InputFileName.ToLower();

                adapterXml.ValidateSendDocuments = true;
                // If the trimmed document ends with the job's final tag, everything from the last
                // occurrence of that tag onward is cut. For example, "...data<END>\r\n" with final
                // tag "<END>" becomes "...data", so the adapter does not parse the terminator as
                // content.
                if (!string.IsNullOrEmpty(((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).FileFinalTag))
                	if (adapterXml.Document.TrimEnd().EndsWith(((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).FileFinalTag))
                        adapterXml.Document = adapterXml.Document.Remove(adapterXml.Document.LastIndexOf(((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).FileFinalTag)); 

                // Parse fills ConversionErrors, which is read on the next step.
                adapterXml.Parse();

                var xmlDetErro =_xmlHelperCTe.GetConversionErrorIntegrationXml(documentkey, _filterProcessor.InputFileName, adapterXml.ConversionErrors);

                return _erpIntegrationManager.Integrate(cteJob, cteJob.FileIntegration, xmlDetErro,
                    ERPCallEnum.ReturnError, cteJob.Integration.Id, _log);
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Returns true when the document's tpEmis value is one of the listed codes. A missing
        /// tpEmis matches none of them and gives false.
        /// </summary>
        protected override bool IsContingencyEmissionType(IProcessor processor)
        {
            //Todos os tipos de emissão diferente de Normal (1)
            string[] emissionTypes = new string[] { "2", "4", "5", "7", "8" };
            var xDoc = XDocument.Parse(processor.ProcessorData.eXml);
            var emissionTypeValue = xDoc.FindElement("tpEmis").ValueOrDefault();

            return emissionTypes.Contains(emissionTypeValue);
        }

        /// <summary>
        /// Returns Processed for every process and output connection.
        /// </summary>
        protected override ProcessStatusEnum GetNewProcessStatus(ProcessVO process, OutputConnectionVO outConn)
        {
            if((_filterProcessor.TorrelioJob as TorrelioCteJobVO).UseOnlyFormsOutput &&
               process.Kind == ProcessorEnum.ProcessorCTeErrorDetailedErrorAnalysis)
            {
                return ProcessStatusEnum.Processed;
            }

            return ProcessStatusEnum.Processed;
        }

        /// <summary>
        /// Decides whether a form generation process is created for the processed document.
        /// Job-level print blocking, a CTe of type Anulacao, the NaoImprimirDocumento tag and the
        /// BloquearImpressao tag each stop it. Otherwise it logs, creates the process record and
        /// queues the forms processor.
        /// </summary>
        protected override void CreateFormsProcess(IProcessor processor, bool contingency)
        {
            // The process and log document are loaded up front because the ERP-block and normal
            // branches log against these objects rather than against the raw IDs.
            var processProxy = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.LoadById(processor.ProcessorData.ProcessID));
            var logDocumentProxy = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.LoadById(processor.ProcessorData.LogDocID));

            // Printing blocked for the whole job is logged as ErrorCheckingPrintingConfig. No
            // document content is parsed in this branch.
            if (!FSDAPrintBlockerManager.Instance.CanPrint(_filterProcessor.TorrelioJob.Id))
            {
                _databaseAccessFacade.InvokeSingleMethod(() =>
                    _pool.LogDocumentMessageService.Create(_filterProcessor.ProcessID, _filterProcessor.LogDocID,
                    MessageKindEnum.Geral, 
                    StatusMessages.Informativo, Messages.MSG342.GetHashCode()));

                _databaseAccessFacade.InvokeSingleMethod(() =>
                    _pool.LogDocumentStatusService.Create(
                    _filterProcessor.ProcessID, _filterProcessor.LogDocID,
                        null,
                        LogDocumentStatusEnum.ErrorCheckingPrintingConfig));

                _log.DebugFormat(
                    "Não será gerado processo de impressão para o documento {0} pois as impressões estão bloqueadas para o job {1} ",
                    processor.ProcessorData.DocumentKey, _filterProcessor.TorrelioJob.JobName);
            }
            else
            {
                var xDoc = XDocument.Parse(processor.ProcessorData.eXml);

                // Only send processors are checked for tpCTe. int.Parse throws if that element's
                // value is not an integer.
                if (processor is CTeSendProcessor)
                {
                    CTeTypeEnum cTeType = (CTeTypeEnum)int.Parse(xDoc.FindElement("tpCTe").ValueOrDefault());
                    if (cTeType == CTeTypeEnum.Anulacao)
                    {
                        _log.DebugFormat(
                            "Não será gerado processo de impressão para o documento {0} pois é um CTe de anulação",
                            processor.ProcessorData.DocumentKey);

                        return;
                    }
                }

                // NaoImprimirDocumento is checked before BloquearImpressao. When both tags are
                // present, the document is only debug-logged and no message or status is stored.
                if (processor.ProcessorData.AddDataXml.InvariantContains("<NaoImprimirDocumento"))
                {
                    _log.DebugFormat(
                        "Não será gerado processo de impressão para o documento {0} pois tem a tag indicando para não imprimir o documento",
                        processor.ProcessorData.DocumentKey);
                }
                else if (processor.ProcessorData.AddDataXml.InvariantContains("<BloquearImpressao"))
                {
                    _log.DebugFormat(
                        "Não será gerado processo de impressão para o documento {0} pois foi informada a tag de bloqueio de impressão",
                        processor.ProcessorData.DocumentKey);

                    _databaseAccessFacade.InvokeSingleMethod(() =>
                        _pool.LogDocumentMessageService.InsertLogMessage(processProxy,
                            logDocumentProxy, MessageKindEnum.Geral,
                            StatusMessages.Informativo, Messages.MSG345.GetHashCode()));

                    _databaseAccessFacade.InvokeSingleMethod(() =>
                        _pool.LogDocumentStatusService.InsertLogStatus(
                            processProxy, 
                            logDocumentProxy,
                            null,
                            LogDocumentStatusEnum.PrintBlockedByERP));
                }
                else
                {
                    var formConnection = _outputConnectionHelper.GetFormsConnection(processor);
                    var emissionType = xDoc.FindElement("tpEmis").ValueOrDefault();

                    // A missing forms connection or forms DTO ends the method silently, before any
                    // log message, status or process is written.
                    if (formConnection == null)
                        return;

                    var fileNameExtensionPrint = string.Empty;
                    var formDTO = _processorHelper.GetFormsProcessorDTO(processor, formConnection, ref fileNameExtensionPrint, true, contingency);

                    if (formDTO == null)
                        return;

                    // Contingency documents get their message and status from the emission type.
                    // Normal ones get MSG0025 and ProcessCreated.
                    if (contingency)
                    {
                        InsertLogMessageAndStatus(processor, emissionType);
                    }
                    else
                    {
                        _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(processProxy, 
                            logDocumentProxy, MessageKindEnum.Geral,
                            StatusMessages.Informativo, Messages.MSG0025.GetHashCode()));

                        _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(
                            processProxy, logDocumentProxy,
                            null, LogDocumentStatusEnum.ProcessCreated));
                    }

                    var formProcess = _processorHelper.GetProcessVO(formConnection, ProcessorEnum.ProcessorFormGeneration, processor.ProcessorData);

                    // This runs before the file name is copied below, so any change it makes to
                    // formProcess is reflected in formDTO.InputFileName.
                    if (contingency)
                        InsertFileNameExtension(emissionType, ref formProcess);
                    
                    formDTO.InputFileName = formProcess.ProcessData.ProcessFileName;
                    // The process must be stored first so its Id is on the DTO before the DTO is
                    // passed to the processor's constructor.
                    formDTO.ProcessID = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.Create(formProcess).Id);

                    var formProcessor = (IProcessor)SpringContextManager.Instance.GetObject(
                        SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.ProcessorFormGeneration, _processorDTO.TorrelioJob), new object[] { formDTO });
                    // The processor is queued before the print integration process is created for
                    // the same form process.
                    _formsBatchQueueManager.EnqueueProcessor(formProcessor);
                    _integrationHelper.CreatePrintIntegrationProcess(
                        ((TorrelioEletronicJobVO)processor.ProcessorData.TorrelioJob).FileIntegration, true, 1, formProcess);
                }
            }
        }

        /// <summary>
        /// Checks every XML in the batch and throws a FilterException describing the first failure
        /// found. Event-email processors skip all checks.
        /// </summary>
        protected override void CheckFileContent(List<string> eXmlList, IAdapter adapter)
        {
            if (adapter.ProcessorType == ProcessorEnum.ProcessorSendEventEmail) return;

            var filterDTO = (FilterProcessorDTO)_processorDTO;

            var hasMalformedXmlDocument = false;
            var hasInvalidAccessKeyDocument = false;
            var conflictOfValues = false;
            var hasChildInvalid = false;
            var hasUfInvalidSection = false;
            var hasInvalidEventId = false;
            var hasDuplicatedDocument = false;

            foreach (var eXml in eXmlList)
            {
                // Each failure flag only ever turns on, so a flag set by one document survives to
                // the throw after the loop.
                if (!_xmlHelperCTe.CheckWellFormedness(eXml)) hasMalformedXmlDocument = true;

                if (!_xmlHelperCTe.isValidCTeKey(eXml)) hasInvalidAccessKeyDocument = true;

                if (adapter.ProcessorType == ProcessorEnum.ProcessorCTeErrorDetailedErrorAnalysis)
                {
                    if (!_xmlHelperCTe.isValidCTeKey(eXml)) hasInvalidAccessKeyDocument = true;
                }

                // Duplicate detection only runs in a central ambient. It depends on the
                // short-lived entries IsDuplicated keeps in _cache.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient &&
                    IsDuplicated(eXml, adapter))
                {
                    hasDuplicatedDocument = true;
                }

                string modelo = string.Empty;

                if (_processorDTO.TorrelioJob is TorrelioEletronicJobVO)
                {
                    var identifyDTO = _xmlHelperCTe.GetIdentifyRegister(eXml);

                    // In a 44-character key, offset 34 holds the emission type digit. Any value
                    // outside 1, 2, 4, 5, 7 and 8 marks the document invalid. Shorter keys, or
                    // jobs that are not electronic, leave modelo empty and skip this check.
                    var _key = identifyDTO.Value.RemoveDocumentKeyPrefix();
                    if (_key.Length == 44)
                    {
                        modelo = _key.Substring(34, 1);
                        hasUfInvalidSection = !modelo.IsEqualsAny(new string[] {"1", "2", "4", "5", "7", "8"});
                    }
                }

                if (!_eventsHelperCTe.IsValidCTeEventID(eXml))
                    hasInvalidEventId = true;

                // The loop stops at the first document that fails any of these checks, so later
                // documents are not examined.
                if (hasMalformedXmlDocument || hasInvalidAccessKeyDocument || conflictOfValues || hasInvalidEventId || hasUfInvalidSection || hasDuplicatedDocument)
                {
                    break;
                }

                if (adapter.ProcessorType == ProcessorEnum.ProcessorCTeErrorDetailedErrorAnalysis)
                {
                    if (HasColdOrFormsChild(filterDTO))
                    {
                        var job = (TorrelioCteJobVO)filterDTO.TorrelioJob;
                        var cteFormularyConfig = job.CteFormularySettings;
                        // When the emission digit is not "1" and a contingency formulary id is
                        // configured, the contingency formulary settings replace the job's normal
                        // ones. An empty modelo also counts as not "1".
                        int FormularyID = job.CteFormularyConfigXmlObject.Fields.ContingencyFormularySettingsId;

                        if ((modelo != "1") && (FormularyID > 0))
                        {
                            cteFormularyConfig = _databaseAccessFacade.InvokeSingleMethod(() => _pool.FormularySettingsService.GetById(FormularyID));
                        }

                        #region Verifica se possui formulario modal nos documentos
                        bool acceptModalFormulary = false;

                        // A document without a modal formulary accepted by the chosen settings
                        // marks the batch invalid and ends the loop.
                        acceptModalFormulary = _xmlDataHelper.HasModalFormularyCTe(eXml, cteFormularyConfig.SettingsFormularyXmlConfig);

                        if (!acceptModalFormulary)
                        {
                            hasChildInvalid = true;
                            break;
                        }
                        #endregion
                    }
                }
            }

            // hasChildInvalid can trigger the exception, but it is not among the values passed to
            // GenerateErrorIntegration.
            if (hasChildInvalid || hasMalformedXmlDocument || hasInvalidAccessKeyDocument || conflictOfValues || hasUfInvalidSection || hasInvalidEventId || hasDuplicatedDocument)
            {
                var exceptionMessage = GenerateErrorIntegration(hasMalformedXmlDocument, hasInvalidAccessKeyDocument, hasInvalidEventId, conflictOfValues, hasUfInvalidSection, hasDuplicatedDocument,
                    filterDTO);
                throw new FilterException(exceptionMessage);
            }
        }

        /// <summary>
        /// Builds an identity string for the document and reports whether the same string was seen
        /// within the last five seconds. The first sighting stores it and returns false. A repeat
        /// inside that window returns true. Any exception, including a parse failure or a key too
        /// short for Substring, returns false.
        /// </summary>
        private bool IsDuplicated(string eXml, IAdapter adapter)
        {
            try
            {
                XDocument _doc = XDocument.Parse(eXml);

                var _cnpj = string.Empty;
                var _modelo = string.Empty;
                var _serie = string.Empty;
                var _numero = string.Empty;
                var _emissao = string.Empty;
                var _sequencia = string.Empty;
                var _tipoEvento = string.Empty;
                var _chaveAcesso = string.Empty;

                switch (adapter.ProcessorType)
                {
                    // Detailed error analysis reads identity fields directly from the XML
                    // elements. Absent mod, serie, nCT or tpEmis values become empty parts of the
                    // string.
                    case ProcessorEnum.ProcessorCTeErrorDetailedErrorAnalysis:

                        _cnpj = _doc.FindElement("CNPJ").ValueOrDefault();
                        _modelo = _doc.FindElement("mod")?.Value;
                        _serie = _doc.FindElement("serie")?.Value;
                        _numero = _doc.FindElement("nCT")?.Value;
                        _emissao = _doc.FindElement("tpEmis")?.Value;

                        break;
                    case ProcessorEnum.ProcessorCTeEvent:

                        // For events, the identity comes from the prefix-free access key: 14
                        // digits of CNPJ at offset 6, then 2 of model, 3 of series, 9 of number
                        // and 1 of emission type. The event sequence and type are added later to
                        // tell apart different events for one document.
                        var chCTe = _doc.FindElement("chCTe").ValueOrDefault();
                        var _key = chCTe.RemoveDocumentKeyPrefix();
                        
                        _cnpj = _key.Substring(6, 14);
                        _modelo = _key.Substring(20, 2);
                        _serie = _key.Substring(22, 3);
                        _numero = _key.Substring(25, 9);
                        _emissao = _key.Substring(34, 1);
                        _sequencia = _doc.FindElement("nSeqEvento")?.Value;
                        _tipoEvento = _doc.FindElement("tpEvento")?.Value;

                        break;
                }

                // The CNPJ is left-padded to 14 digits, so "123" becomes "00000000000123". For
                // processor types outside both cases every part stays empty, so all such documents
                // share one string.
                _chaveAcesso = $"{_cnpj.PadLeft(14, '0')}-{_modelo}-{_serie}-{_numero}-{_emissao}";

                if (adapter.ProcessorType == ProcessorEnum.ProcessorCTeEvent)
                    _chaveAcesso += $"-{_sequencia}-{_tipoEvento}";


                if (!_cache.Contains(_chaveAcesso))
                {
                    var cacheItemPolicy = new CacheItemPolicy();
                    // Absolute expiration means a repeat is only detected within five seconds of
                    // the first sighting, however often the key is checked in between.
                    cacheItemPolicy.AbsoluteExpiration = DateTimeOffset.Now.AddSeconds(5);

                    _cache.Set(_chaveAcesso, _chaveAcesso, cacheItemPolicy);

                    return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
