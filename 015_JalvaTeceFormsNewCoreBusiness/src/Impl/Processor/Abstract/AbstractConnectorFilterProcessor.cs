/*
 * Turns one input document, read from a file or taken from a database record, into a registered
 * process, parses it into XML strings through an adapter, and writes filter and document log
 * entries. ConvertData picks the adapter by file extension and checks the job's final tag. It then
 * parses, can recompute digit verifiers, and passes the XML list to the subclass through
 * VerifyAndCancelDocument. InsertLog registers the process through SaveRegistryProcess before
 * writing its entry. Failures set the protected fields _checkFileContentError and
 * _errorIntegrationProcessType and always leave as a FilterException. Recovery reacts to that
 * exception by creating an ERP integration process and deleting the ".filter" marker file.
 */
using JalvaTec.eForms.Services.Util;
using FilterException = JalvaTec.Services.Business.Processor.Core.FilterException;
using ConnectorException = JalvaTec.Services.Business.Processor.Core.ConnectorException;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Filter;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Ruleflow;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Filter;
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Adapter;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    /// <summary>
    /// Subclasses supply the document-type hooks: the integration process, contingency checks, key
    /// rebuilding and per-document verification.
    /// </summary>
    public abstract class AbstractConnectorFilterProcessor : AbstractFilterProcessor
    {
        /// <summary>
        /// Path that GetFileContent reads from; this class never assigns it.
        /// </summary>
        protected string _inputFileName;

        /// <summary>
        /// Error process kind, starting as ERP_INTEGRATION_ERROR and overwritten by CheckFinalTag
        /// and ConvertData when parsing fails.
        /// </summary>
        protected ProcessorEnum _errorIntegrationProcessType = ProcessorEnum.ERP_INTEGRATION_ERROR;
        protected Business.Model.VO.Parameters.ParametersGeneralSettingsVO _generalSettingsVO;

        /// <summary>
        /// Error message code; ConvertData compares it with ErroTagFinalizacaoArquivo to tell a
        /// missing final tag from other failures.
        /// </summary>
        protected Messages _checkFileContentError = Messages.ErroValidacaoDadosDocumento;

        protected bool? _isPendingDocumentStatus = null;

        public AbstractConnectorFilterProcessor(ProcessorDTO processor)
            : base(processor)
        {
        }

        #region Methods

        /// <summary>
        /// Called by Recovery after a FilterException, but only when the document content is
        /// already known.
        /// </summary>
        protected abstract void CreateERPIntegrationProcess();

        protected abstract bool IsContingencyEmissionType(IProcessor processor);

        protected abstract void CreateFormsProcess(IProcessor processor, bool contingency);

        protected abstract void CheckFileContent(List<string> eXmlList, IAdapter parser);

        protected abstract bool ValidateContingencySerie(Business.Model.VO.Process.ProcessVO process);

        protected abstract bool ValidateEventAllowed(Business.Model.VO.Process.ProcessVO process, ProcessorEnum eventProcessType);

        protected string GetFileContent()
        {
            // Jobs of type TorrelioFormJobVO are read with ReadSplFile and all others with
            // ReadFile, both using the job's configured encoding.
            string fileContent = _filterProcessor.TorrelioJob is Business.Model.VO.Job.TorrelioFormJobVO ?
                 IOHelper.ReadSplFile(_inputFileName, IOBusinessHelper.GetEncode(_filterProcessor.TorrelioJob.EncodeType)) :
                 IOHelper.ReadFile(_inputFileName, IOBusinessHelper.GetEncode(_filterProcessor.TorrelioJob.EncodeType));

            return fileContent;
        }

        /// <summary>
        /// Calls SaveRegistryProcess first, so _filterProcessorRegistryProcess is set before the
        /// entry is built. It then tries to read the document number and series from the identify
        /// register key of the original document.
        /// </summary>
        protected void InsertLog(FilterProcessorDTO processor, string message)
        {
            _filterProcessorRegistryProcess = SaveRegistryProcess(processor);

            int? docNum = null;
            short? serie = null;

            // Any failure while reading the key, such as a missing register or a non-numeric
            // slice, is swallowed and leaves docNum and serie null, so the log entry is still
            // written.
            try
            {
                string accessKey = string.Empty;
                Register objRegister = _xmlHelper.GetIdentifyRegister(processor.OriginalDocument);
                accessKey = objRegister.Value.RemoveDocumentKeyPrefix();
                if (!string.IsNullOrWhiteSpace(accessKey))
                {
                    // A file name containing "ped-inu" in any case is read only as a 39-character
                    // key; any other name is read only as a 44-character key. A length that does
                    // not match leaves both values null.
                    bool IsContingency = processor.InputFileName
                        .ToLower().Contains("ped-inu");

                    if (accessKey.Length == 39 && IsContingency)
                    {
                        docNum = string.IsNullOrWhiteSpace(accessKey) ? default(int?) : Convert.ToInt32(DocKeyHelper.GetStartDocNumberFromInutDocKey(accessKey));

                        serie = string.IsNullOrWhiteSpace(accessKey) ? default(short?) : Convert.ToInt16(DocKeyHelper.GetSerieFromInutDocKey(accessKey));
                    }
                    else if (accessKey.Length == 44 && !IsContingency)
                    {
                        docNum = string.IsNullOrWhiteSpace(accessKey) ? default(int?) : Convert.ToInt32(DocKeyHelper.GetDocumentNumberFromDocumentKey(accessKey));

                        serie = string.IsNullOrWhiteSpace(accessKey) ? default(short?) : Convert.ToInt16(DocKeyHelper.GetSerieFromDocumentKey(accessKey));
                    }
                }
            }
            catch { }

            LogFilterDocumentVO vo = new LogFilterDocumentVO();
            vo.Process = _filterProcessorRegistryProcess;
            vo.Process.ProcessData.ProcessFileName = processor.InputFileName;
            vo.FilterDate = DateTime.Now;
            vo.Job = processor.TorrelioJob;
            vo.FilterMessage = message;
            vo.DocumentNumber = docNum;
            vo.Serie = serie;
            // Job kinds are compared by hash code with the job type values. NFe, CTe and MDFe map
            // to their own log kinds, and every other kind is logged as NFSe.
            vo.Kind = processor.TorrelioJob.Kind.GetHashCode() == (int)TorrelioJobTypeEnum.NFe ?
                (int)LogFilterDocumentKind.NFe :
                processor.TorrelioJob.Kind.GetHashCode() == (int)TorrelioJobTypeEnum.CTe ?
                    (int)LogFilterDocumentKind.CTe :
                    processor.TorrelioJob.Kind.GetHashCode() == (int)TorrelioJobTypeEnum.MDFe ? (int)LogFilterDocumentKind.MDFe : (int)LogFilterDocumentKind.NFSe;

            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogFilterDocumentService.InsertLogFilterMessage(vo));
        }

        /// <summary>
        /// Database input reuses the stored registry process, while file input creates and stores a
        /// new process. In both cases the returned process carries ProcessData holding the original
        /// document and the file name.
        /// </summary>
        protected Business.Model.VO.Process.ProcessVO SaveRegistryProcess(ProcessorDTO processor)
        {
            var filterProcessor = (FilterProcessorDTO)this._processorDTO;
            var process = new Business.Model.VO.Process.ProcessVO();
            if (filterProcessor.FromDBInput)
            {
                // The status is set on ProcessID, while the process loaded on the next line comes
                // from RegistryProcessID.
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(filterProcessor.ProcessID, ProcessStatusEnum.InProcessing));
                process = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetById(filterProcessor.RegistryProcessID));
                if (process.ProcessData == null)
                {
                    // This rebuilt ProcessData exists only in memory; this branch never stores it.
                    process.ProcessData = new Business.Model.VO.Process.ProcessDataVO(processor.TorrelioJob.JobConfigXmlObject.Fields.EncodeCompressType);
                    process.ProcessData.Id = processor.ProcessDataID;
                    process.ProcessData.DocumentLegacy = ((FilterProcessorDTO)processor).OriginalDocument;
                    process.ProcessData.ProcessFileName = processor.InputFileName;
                }
            }
            else
            {
                process.Job = processor.TorrelioJob;
                process.Connection = filterProcessor.TorrelioJob.TorrelioLinkComponent.OutputConnection;
                process.ProcessData = new Business.Model.VO.Process.ProcessDataVO(processor.TorrelioJob.JobConfigXmlObject.Fields.EncodeCompressType);

                // The file is read only when the DTO has no document yet. The text is kept on the
                // DTO, so ConvertData later parses the same content.
                if (string.IsNullOrEmpty(((FilterProcessorDTO)processor).OriginalDocument))
                    ((FilterProcessorDTO)processor).OriginalDocument = this.GetFileContent();

                process.ProcessData.DocumentLegacy = ((FilterProcessorDTO)processor).OriginalDocument;
                process.ProcessData.ProcessFileName = processor.InputFileName;
                // A file name containing "-ped-evt." in any case makes the process an
                // EVENT_CANCEL; every other name makes it an INTEGRATION.
                process.Kind = processor.InputFileName.ToLower().Contains("-ped-evt.") ? ProcessorEnum.EVENT_CANCEL : ProcessorEnum.INTEGRATION;
                process.ProcessStatus = ProcessStatusEnum.InProcessing;
                // ProcessData is stored before the process that holds it; the identifiers of both
                // are copied back to the DTO afterwards.
                _databaseFacade.InvokeSingleMethod(() =>
                    _servicesPool.ProcessDataService.Create(process.ProcessData));
                _databaseFacade.InvokeSingleMethod(() =>
                    _servicesPool.ProcessService.Create(process));

                // Writing the new identifiers back lets later steps, and the Recovery log message,
                // refer to the stored process.
                filterProcessor.ProcessID = process.Id;
                filterProcessor.ProcessDataID = process.ProcessData.Id;

                // Once the process is stored, the ".filter" marker next to the input file is
                // removed if present.
                if (File.Exists(processor.InputFileName + ".filter"))
                    File.Delete(processor.InputFileName + ".filter");
            }

            return process;
        }

        /// <summary>
        /// Builds a process in memory only, with status NotProcessed. With events set its kind is
        /// EVENT_CANCEL, otherwise INTEGRATION; nothing is written to the database.
        /// </summary>
        protected Business.Model.VO.Process.ProcessVO GetOriginalProcess(FilterProcessorDTO filterProcessor, bool events)
        {
            Business.Model.VO.Process.ProcessVO process = new Business.Model.VO.Process.ProcessVO
            {
                ProcessData = new Business.Model.VO.Process.ProcessDataVO(filterProcessor.TorrelioJob.JobConfigXmlObject.Fields.EncodeCompressType),
                StartDate = DateTime.Now,
                Connection = filterProcessor.TorrelioJob.TorrelioLinkComponent.OutputConnection
            };
            process.ProcessData.DocumentLegacy = filterProcessor.OriginalDocument;
            process.ProcessData.ProcessFileName = filterProcessor.InputFileName;
            process.Job = filterProcessor.TorrelioJob;
            process.Kind = events ? ProcessorEnum.EVENT_CANCEL : ProcessorEnum.INTEGRATION;
            process.ProcessStatus = ProcessStatusEnum.NotProcessed;

            return process;
        }

        /// <summary>
        /// Returns true when the job's link component is a group and at least one child's output
        /// connection is Cold or Form. A link that is not a group, or a group without such a child,
        /// gives false.
        /// </summary>
        protected bool HasColdOrFormsChild(FilterProcessorDTO processor)
        {
            Business.Model.VO.Connection.TORRELIOLinkComponent.TorrelioLinkGroupVO torrelioGroup = processor.TorrelioJob.TorrelioLinkComponent as Business.Model.VO.Connection.TORRELIOLinkComponent.TorrelioLinkGroupVO;
            if (torrelioGroup != null)
            {
                foreach (Business.Model.VO.Connection.TORRELIOLinkComponent.TorrelioLinkComponentVO juncLink in torrelioGroup.Children)
                {
                    switch (juncLink.OutputConnection.ConnectionType)
                    {
                        case OutputConnectionType.Cold: return true;
                        case OutputConnectionType.Form: return true;
                        default: break;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false only when VerifyAndCancelDocument rejects the list and true when it
        /// accepts. Every other failure throws FilterException. The finally block assigns
        /// adapterOut on both return paths.
        /// </summary>
        protected bool ConvertData(out List<string> eXmlList, out IAdapter adapterOut)
        {
            // GetAdapter is given the extension including its dot, such as ".txt".
            IAdapter parser = this.GetAdapter(Path.GetExtension(_filterProcessor.InputFileName));

            eXmlList = null;
            // This check runs before the try block, so this failure is logged once here and never
            // reaches the catch below.
            if (parser == null)
            {
                InsertLog(_filterProcessor, JalvaTec.Services.Util.MessageFactory.Geral.GetMessage(Messages.ErroLayoutNaoCadastrado.GetHashCode()));
                string msgException = string.Format("Erro obtendo parser para o documento: {0} - Job: {1}", this._filterProcessor.InputFileName, _filterProcessor.TorrelioJob.JobName);
                _log.Error(msgException);
                throw new FilterException(msgException);
            }

            try
            {
                parser.Document = this._filterProcessor.OriginalDocument;
                parser.TorrelioJob = this._filterProcessor.TorrelioJob;
                parser.DocumentPath = this._filterProcessor.InputFileName.ToLower();

                // CheckFinalTag may replace parser.Document with the text in front of the final
                // tag. It must therefore run after Document is assigned and before Parse.
                CheckFinalTag(_filterProcessor, ref parser);

                parser.Parse();


                eXmlList = parser.xmlData;

                if (eXmlList.Any())
                {
                    // Digit verifiers are recomputed only when the general setting is on and the
                    // file name ends in ".xml"; entries containing "inutCTe" keep their value.
                    if
                    (
                        Cache.GeneralSettingsCache.ConversionConfig.XmlObject.DigitVerifierXMLEnabled &&
                        _filterProcessor.InputFileName.ToLower().EndsWith(".xml")
                    )
                    {
                        for (int i = 0; i < eXmlList.Count; i++)
                        {
                            if (!eXmlList[i].Contains("inutCTe")) //Validado para inutilizações
                                eXmlList[i] = this._xmlHelper.CalculateDigitVerifier(eXmlList[i]);
                        }
                    }
                }
                else
                {
                    // An empty result collects the conversion error descriptions when the adapter
                    // is an IConvertTXTAdapter. The FilterException thrown here is caught below,
                    // logged as a translation error and rethrown with the generic message.
                    StringBuilder errorAdapter = new StringBuilder(string.Format("Erro na conversão do documento: {0}", _filterProcessor.InputFileName));

                    if (parser is IConvertTXTAdapter)
                    {
                        foreach (IErrorDTO errorDTO in ((IConvertTXTAdapter)parser).ConversionErrors)
                            errorAdapter.AppendLine(string.Format("Detalhes: {0}", errorDTO.Description));
                    }

                    if (_filterProcessor.InputFileName.ToLower().Contains("ped-evt"))
                        _errorIntegrationProcessType = ProcessorEnum.EVENT_CANCEL_ERROR;

                    throw new FilterException(errorAdapter.ToString());
                }

                // The subclass decides per document list whether processing goes on; false is
                // returned to the caller without logging.
                if (!VerifyAndCancelDocument(eXmlList, parser))
                    return false;
            }
            catch (Exception ex)
            {
                // A missing final tag keeps the code and kind CheckFinalTag set; every other
                // failure that reaches this catch is reported as a translation error.
                var finalTagMissing = _checkFileContentError == Messages.ErroTagFinalizacaoArquivo;

                // A ConnectorException is not logged again here; every other failure gets its
                // message (the translation one, or the missing final tag) before it is wrapped.
                if (!(ex is ConnectorException))
                    InsertLog(_filterProcessor, JalvaTec.Services.Util.MessageFactory.Geral.GetMessage((finalTagMissing ? Messages.ErroTagFinalizacaoArquivo : Messages.ErroConversaoArquivo).GetHashCode()));

                // The error kinds are applied in order: XML files first become INTEGRATION_ERROR
                // (unless the final tag is missing), then event files ("ped-evt") are overridden
                // to EVENT_CANCEL_ERROR, so an event file always ends with the event error kind.
                if (_filterProcessor.InputFileName.ToLower().Contains(".xml") && !finalTagMissing)
                    _errorIntegrationProcessType = ProcessorEnum.INTEGRATION_ERROR;

                // The caller sees only this generic message; the original exception is kept as the
                // inner exception.
                string msgException = string.Format("Erro conversão do documento: {0}", _filterProcessor.InputFileName);
                if (!finalTagMissing)
                    _checkFileContentError = Messages.ErroConversaoArquivo;
                if (_filterProcessor.InputFileName.ToLower().Contains("ped-evt"))
                    _errorIntegrationProcessType = ProcessorEnum.EVENT_CANCEL_ERROR;

                _log.Error(msgException, ex);
                // Wrapping every failure as FilterException is what makes Recovery act on it.
                throw new FilterException(msgException, ex);
            }
            finally
            {
                adapterOut = parser;
            }

            return true;
        }

        /// <summary>
        /// Runs only when the job, cast to TorrelioEletronicJobVO, has a FileFinalTag. Trailing
        /// whitespace is ignored when checking that the document ends with the tag. For example,
        /// "A;B\nFIM\n " with tag "FIM" passes, and the adapter gets "A;B\n". A missing tag sets
        /// both error fields before throwing.
        /// </summary>
        protected void CheckFinalTag(FilterProcessorDTO filterProcessor, ref IAdapter adapter)
        {
            if (!string.IsNullOrEmpty(((Business.Model.VO.TorrelioEletronicJobVO)filterProcessor.TorrelioJob).FileFinalTag))
            {
                string document = filterProcessor.OriginalDocument;
                if (!document.TrimEnd().EndsWith(((Business.Model.VO.TorrelioEletronicJobVO)filterProcessor.TorrelioJob).FileFinalTag))
                {
                    string log = $"A tag de finalização \"{((Business.Model.VO.TorrelioEletronicJobVO)filterProcessor.TorrelioJob).FileFinalTag}\" configurada no job não está presente no documento {filterProcessor.InputFileName}, ";
                    _log.Error(log);
                    _checkFileContentError = Messages.ErroTagFinalizacaoArquivo;
                    _errorIntegrationProcessType = ProcessorEnum.FINAL_TAG_NOT_FOUND;
                    throw new FilterException(log);
                }
                // Only the adapter's copy is cut at the last occurrence of the tag;
                // filterProcessor.OriginalDocument keeps the tag.
                adapter.Document = document.Remove(document.LastIndexOf(((Business.Model.VO.TorrelioEletronicJobVO)filterProcessor.TorrelioJob).FileFinalTag));
            }
        }

        /// <summary>
        /// The loop repeats while any nomeArquivo or codigoRastreamento element remains. Origem and
        /// protocoloEnvio are removed once each, and only if their opening tag appears in the raw
        /// text.
        /// </summary>
        private string RemoveTagsXmlDocument(string fullXml)
        {
            var document = XDocument.Parse(fullXml);

            while(document.ElementExists("nomeArquivo") || document.ElementExists("codigoRastreamento"))
            {
                document.FindElement("nomeArquivo")?.Remove();
                document.FindElement("codigoRastreamento")?.Remove();
            }

            if (fullXml.IndexOf("<origem") != -1)
            {
                document.FindElement("origem")?.Remove();
            }

            if (fullXml.IndexOf("<protocoloEnvio") != -1)
            {
                document.FindElement("protocoloEnvio")?.Remove();
            }

            return document.ToString();
        }

        /// <summary>
        /// Fills logDoc from the access key, the XML and the process. Emission type, model and
        /// series are read only from 47- or 48-character keys and otherwise stay 0.
        /// </summary>
        protected void FillLogDocumentValues(string eXml, ProcessorEnum eventProcessType, Register objRegister, Business.Model.VO.Process.ProcessVO process, LogDocumentVO logDoc)
        {
            string docNumber;
            string accessKey = objRegister.Value;
            short emissionType = 0;
            short model = 0;
            short serie = 0;
            XDocument docType = XDocument.Parse(eXml);
            // A CTeSimp element selects "total" instead of "imp" as the parent of vTotDFe.
            bool isCTE = docType.ElementExists("CTeSimp");

            // For MDFe, and a CT-e nullification (its infInut Id), a 41-character key is first rebuilt
            // into a full key by the subclass before it is split.
            if ((process.Kind == ProcessorEnum.MDFE_INTEGRATION || process.Kind == ProcessorEnum.CTeNullify) && accessKey.Length == 41)
            {
                accessKey = CreateDocumentKey(accessKey, docType);
            }

            // In a 47-character key, characters 23-24 give the model, 25-27 the series, 28-36 the
            // document number and 37 the emission type. A 48-character key shifts each slice one
            // place right, for example the number at 29-37.
            if (accessKey.Length == 47)
            {
                docNumber = accessKey.Substring(28, 9);
                emissionType = Convert.ToInt16(accessKey.Substring(37, 1));
                model = Convert.ToInt16(accessKey.Substring(23, 2));
                serie = Convert.ToInt16(accessKey.Substring(25, 3));
            }
            else if (accessKey.Length == 48)
            {
                docNumber = accessKey.Substring(29, 9);
                emissionType = Convert.ToInt16(accessKey.Substring(38, 1));
                model = Convert.ToInt16(accessKey.Substring(24, 2));
                serie = Convert.ToInt16(accessKey.Substring(26, 3));
            }
            else
            {
                // With any other key length the number comes from the XML's identify register; a
                // 47-character value is cut to its nine characters starting at index 28.
                docNumber = _xmlHelper.GetIdentifyRegister(eXml, true).Value;

                if (docNumber.Length == 47)
                    docNumber = docNumber.Substring(28, 9);
            }

            // The flag passed to GetEmissionDate is set only for DCE_INTEGRATION processes.
            DateTime emissionDate = _xmlHelper.GetEmissionDate(eXml, process.Kind == ProcessorEnum.DCE_INTEGRATION);

            // Kinds outside the list below keep Finalized; the listed kinds start as SendPending.
            LogDocumentPendingStatusEnum pendingStatus = LogDocumentPendingStatusEnum.Finalized;

            // These kinds are logged with no pending status. Inutilization is in this group except
            // for NFCe inutilization, which stays Finalized.
            if (JalvaTec.eForms.New.Core.Util.Extension.IsEqualsAny(process.Kind, ProcessorEnum.DCE_INTEGRATION, ProcessorEnum.NFSE, ProcessorEnum.IMPRESSION, ProcessorEnum.FORM_ARCHIVE_INTEGRATION, ProcessorEnum.NFSE_CANCELLATION, ProcessorEnum.CTeSend, ProcessorEnum.MDFE_INTEGRATION, ProcessorEnum.CTE_NORMATIVA58, ProcessorEnum.NFCE_INTEGRATION)
                || process.Kind == ProcessorEnum.CTeNullify && eventProcessType != ProcessorEnum.NFCE_INUTILIZATION)
            {
                pendingStatus = LogDocumentPendingStatusEnum.SendPending;
            }

            string destName = string.Empty;
            string destID = string.Empty;
            // Only NFSE reads the recipient. The serialized dest element is searched for "CNPJ"
            // first, and "CPF" is used only when "CNPJ" is absent.
            if (process.Kind == ProcessorEnum.NFSE)
            {
                if (docType.FindElement("dest") != null)
                {
                    destName = docType.FindElement("dest").FindChild("xNome").ValueOrDefault();

                    var destValue = docType.FindElement("dest")?.ToString() ?? string.Empty;

                    if (destValue.Contains("CNPJ"))
                    {
                        destID = docType.FindElement("dest").FindChild("CNPJ").ValueOrDefault();
                    }
                    else if (destValue.Contains("CPF"))
                    {
                        destID = docType.FindElement("dest").FindChild("CPF").ValueOrDefault();
                    }
                }
            }

            logDoc.DocumentDate = DateTime.Now;
            // A missing emission date, returned as DateTime.MinValue, is replaced by the current
            // time.
            logDoc.EmissionDate = emissionDate != DateTime.MinValue ? emissionDate : DateTime.Now;
            logDoc.DocumentKey = accessKey.RemoveDocumentKeyPrefix();
            // docNumber must be numeric text; Convert.ToInt32 throws otherwise.
            logDoc.DocumentNumber = Convert.ToInt32(docNumber);
            logDoc.Job = process.Job;
            logDoc.DocumentStatus = (int)pendingStatus;
            logDoc.DestName = destName;
            logDoc.Dest = !string.IsNullOrWhiteSpace(destID) ? destID : null;

            string TotNodeLabel = isCTE ? "total" : "imp";
            string vTotDFe = docType.FindElement(TotNodeLabel)?.FindChild("vTotDFe")?.ValueOrDefault();
            // Parsed with the invariant culture, so "1234.50" becomes 1234.5; a blank or missing
            // value stores null.
            logDoc.TotalValueDFe = !string.IsNullOrWhiteSpace(vTotDFe) ? Convert.ToDouble(vTotDFe, System.Globalization.CultureInfo.InvariantCulture) : default(double?);

            logDoc.AccessKey = logDoc.DocumentKey;
            logDoc.EmissionType = emissionType;
            logDoc.Model = model;
            logDoc.Serie = serie;
        }

        /// <summary>
        /// Adds the ProcessedEvent status to the event's log document, creating that log document
        /// first if it has not been stored yet.
        /// </summary>
        protected void VerifyEventProcessLogDocIdAndStatus(Business.Model.VO.Process.ProcessVO eventProcess, bool finalizeLogDocument)
        {
            var process = this._filterProcessorRegistryProcess;

            // Status rows are attached to the registry process when it exists and is stored (Id of
            // at least 1); otherwise they go to the event process itself.
            if (this._filterProcessorRegistryProcess == null || this._filterProcessorRegistryProcess.Id < 1)
                process = eventProcess;

            // A log document that has not been saved yet is created first and then gets
            // ProcessedEvent. An existing one gets the status only once, so repeated calls do not
            // duplicate it.
            if (eventProcess.LogDocument.Id < 1)
            {
                // With finalizeLogDocument set, the new log document is marked Finalized before
                // it is stored.
                if (finalizeLogDocument)
                    eventProcess.LogDocument.DocumentStatus = (int)LogDocumentPendingStatusEnum.Finalized;

                // The stored log document replaces the in-memory one, so the status insert on the
                // next line uses its new Id.
                eventProcess.LogDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.Create(eventProcess.LogDocument));
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, eventProcess.LogDocument, null, LogDocumentStatusEnum.ProcessedEvent));
            }
            else if (!_servicesPool.LogDocumentStatusService.HasStatus(eventProcess.LogDocument.Id, LogDocumentStatusEnum.ProcessedEvent))
            {
                _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentStatusService.InsertLogStatus(process, eventProcess.LogDocument, null, LogDocumentStatusEnum.ProcessedEvent));
            }
        }

        /// <summary>
        /// Returns false to make ConvertData return false without raising an error.
        /// </summary>
        protected abstract bool VerifyAndCancelDocument(List<string> eXmlList, IAdapter adapter);
        protected abstract Business.Model.VO.Process.ProcessVO FillSpecificProcessDetails(ref ProcessorEnum eventProcessType, Business.Model.VO.Process.ProcessVO process);

        /// <summary>
        /// Used by FillLogDocumentValues to expand a 41-character key into a full key before it is
        /// split by position.
        /// </summary>
        protected abstract string CreateDocumentKey(string documentKey, XDocument xdoc);

        #endregion

        #region Properties

        public override string Name
        {
            get
            {
                return "ConnectorFilterProcessor";
            }
        }

        #endregion

        #region Recovery

        /// <summary>
        /// Only a FilterException triggers recovery; other exceptions are ignored. Errors during
        /// recovery are logged with the process id and file name and are not rethrown.
        /// </summary>
        public override void Recovery(Exception ex)
        {
            if (ex is FilterException)
            {
                var filterProcessor = (FilterProcessorDTO)_processorDTO;
                try
                {
                    // Without a document there is nothing to build the integration process from,
                    // so this step is skipped.
                    if (!string.IsNullOrEmpty(filterProcessor.OriginalDocument))
                    {
                        this.CreateERPIntegrationProcess();
                    }

                    // Database input has no marker file; file input has its ".filter" marker
                    // removed.
                    if (!filterProcessor.FromDBInput)
                    {
                        if (File.Exists(filterProcessor.InputFileName + ".filter"))
                            File.Delete(filterProcessor.InputFileName + ".filter");
                    }
                }
                catch (Exception ex2)
                {
                    string logError = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", filterProcessor.ProcessID, filterProcessor.InputFileName);
                    _log.Error(logError, ex2);
                }
            }
        }

        #endregion
    }
}
