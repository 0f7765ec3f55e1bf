/*
 * Filters incoming electronic fiscal document XML before sending and records rejections.
 * CheckFileContent runs each XML string through shared checks first: well-formedness, emission
 * type and, in a central ambient, a short-lived duplicate guard from IsDuplicated. It then applies
 * type-specific checks on the access key and procEmi. When the job's link group has a Form or Cold
 * child, it also checks that a formulary exists for the document's modal. Each failure stores a
 * message in _checkFileContentError and an integration type in _errorIntegrationProcessType before
 * calling ReturnFilterError. InsertLog obtains a process ID from SaveRegistryProcess before
 * writing the filter log, and the remaining helpers build registry records, test emission types
 * and pick the Forms connection.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Parser;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Caching;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public partial class ConnectorFilterProcessor : FilterProcessor
    {

        #region FilterProcess

        /// <summary>
        /// Validates every XML string in eXmlList against rules chosen by parser.ProcessorType. The
        /// checks are separate if statements, not else branches, so whether later checks still run
        /// after a failure is decided inside ReturnFilterError.
        /// </summary>
        public void CheckFileContent(List<string> eXmlList, IParser parser)
        {
            // Cancellation, adjustment, consult, status and the specific event types listed here
            // skip content checking entirely, returning before any document is read. NFeSend,
            // CTeSend, MDFeSend and the generic NFeEvent, CTeEvent and MDFeEvent types are not
            // listed and fall through.
            if (parser.ProcessorType.IsEqualsAny(ProcessorEnum.FilterSend, ProcessorEnum.NFeAbort, ProcessorEnum.NFeAdjust, ProcessorEnum.NFeCancel,
                                                 ProcessorEnum.NFeNullify, ProcessorEnum.NFeConsult, ProcessorEnum.NFeCancelOrInut, ProcessorEnum.NFeServiceStatus,
                                                 ProcessorEnum.BoletoNFe, ProcessorEnum.FormsSend, ProcessorEnum.CTeAbort, ProcessorEnum.CTeAdjust,
                                                 ProcessorEnum.CTeCancel, ProcessorEnum.CTeNullify, ProcessorEnum.CTeConsult, ProcessorEnum.CTeCancelOrInut,
                                                 ProcessorEnum.CTeDeliveryReceiptEvent, ProcessorEnum.CTeCancDeliveryReceiptEvent, ProcessorEnum.CTeInsuccessEvent,
                                                 ProcessorEnum.CTeCancelInsuccessEvent, ProcessorEnum.CTePaymentLinkEvent, ProcessorEnum.CTeCancelPaymentLinkEvent,
                                                 ProcessorEnum.MDFeAbort, ProcessorEnum.MDFeAdjust, ProcessorEnum.MDFeConsult, ProcessorEnum.MDFeConsultDocNotClosed,
                                                 ProcessorEnum.NFERecopi, ProcessorEnum.NFeFinancialConciliationEvent, ProcessorEnum.NFeCancelFinancialConciliationEvent,
                                                 ProcessorEnum.NFeEffectivePaymentEvent, ProcessorEnum.NFeCBSTransferEvent, ProcessorEnum.NFeIBSTransferEvent,
                                                 ProcessorEnum.NFeGenericCancellationEvent, ProcessorEnum.NFeImportALCZFMEvent, ProcessorEnum.NFeLossOrTheftBySupplierEvent,
                                                 ProcessorEnum.NFeNoSupplyWithAdvancePaymentEvent, ProcessorEnum.NFeUpdateEstimatedDeliveryDateEvent, ProcessorEnum.NFePaymentLinkEvent)) return;

            // The cast assumes _processorVO holds a FilterProcessorVO; this same object is passed
            // to every ReturnFilterError call below.
            FilterProcessorVO processor = (FilterProcessorVO)_processorVO;
            foreach (var eXml in eXmlList)
            {
                // Each failing rule writes its message and integration type into the two shared
                // fields just before ReturnFilterError reads them; the same pattern repeats for
                // every rule below.
                if (!HelperXml.CheckWellFormedness(eXml))
                {
                    _checkFileContentError = Messages.CHECK_FILE_CONTENT_ERROR_BAD_FORM_XML;
                    _errorIntegrationProcessType = ProcessorEnum.IntegrationCheckFileContentErrorBadFormXML;
                    ReturnFilterError(_checkFileContentError, processor);
                }

                // Besides validating, this yields the document's tpEmis, which the CTe and MDFe
                // branches later use to choose a contingency formulary.
                if (!ValidateEmissionType(parser, eXml, out var tpEmis))
                {
                    _checkFileContentError = Messages.CHECK_FILE_CONTENT_ERROR_INVALID_TPEMIS;
                    _errorIntegrationProcessType = ProcessorEnum.IntegrationCheckFileContentErrorInvalidTpEmis;
                    ReturnFilterError(_checkFileContentError, processor);
                }

                // The && short-circuit means IsDuplicated, and the cache write it makes, only
                // happens in a central ambient.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && this.IsDuplicated(eXml, parser))
                {
                    _checkFileContentError = Messages.CHECK_FILE_CONTENT_ERROR_DUPLICATED;
                    _errorIntegrationProcessType = ProcessorEnum.IntegrationSendRule15;
                    ReturnFilterError(_checkFileContentError, processor);
                }

                // Any processor type that passed the early-return list but is not one of the six
                // cases here falls to the default branch.
                switch (parser.ProcessorType)
                {
                    case ProcessorEnum.NFeSend:

                        if (!HelperXml.isValidNFeKey(eXml))
                        {
                            _checkFileContentError = Messages.CHECK_FILE_CONTENT_ERROR_INVALID_NFEKEY;
                            _errorIntegrationProcessType = ProcessorEnum.IntegrationCheckFileContentErrorInvalidNFeKey;
                            ReturnFilterError(_checkFileContentError, processor);
                        }
                        // This is a plain substring test, so the procEmi text must start with 0
                        // directly after the opening tag. For example, <procEmi>0</procEmi>
                        // passes, while <procEmi>3</procEmi>, a prefixed tag or leading whitespace
                        // fails.
                        if (eXml.IndexOf("<procEmi>0") == -1)
                        {
                            _checkFileContentError = Messages.CHECK_FILE_CONTENT_ERROR_INVALID_PROCEMI;
                            _errorIntegrationProcessType = ProcessorEnum.IntegrationCheckFileContentErrorInvalidProcEmi;
                            ReturnFilterError(_checkFileContentError, processor);
                        }
                        break;

                    case ProcessorEnum.CTeSend:
                        // CTeFileContent decides key validity for CTe, and a false result is
                        // reported with the invalid CTe key message.
                        if (!this.CTeFileContent(parser, eXml))
                        {
                            _checkFileContentError = Messages.CHECK_FILE_CONTENT_ERROR_INVALID_CTEKEY;
                            _errorIntegrationProcessType = ProcessorEnum.IntegrationCheckFileContentErrorInvalidCTeKey;
                            ReturnFilterError(_checkFileContentError, processor);
                        }
                        if (eXml.IndexOf("<procEmi>0") == -1)
                        {
                            _checkFileContentError = Messages.CHECK_FILE_CONTENT_ERROR_INVALID_PROCEMI;
                            _errorIntegrationProcessType = ProcessorEnum.IntegrationCheckFileContentErrorInvalidProcEmi;
                            ReturnFilterError(_checkFileContentError, processor);
                        }

                        // The modal formulary is only required when a link group sends to a Form
                        // or Cold connection; single-connection jobs skip this check.
                        if (this.HasColdOrFormsChild(processor))
                        {
                            // The job is assumed to be a CTe job here, and the cast fails for any
                            // other job type.
                            var cteJob = (TorrelioCteJobVO)processor.TorrelioJob;
                            var cteFormulary = cteJob.FormularyCTe;

                            // A configured contingency formulary (Id above zero) replaces the
                            // normal one for any tpEmis other than "1". For example, tpEmis "5"
                            // with a contingency Id of 0 keeps FormularyCTe.
                            if (tpEmis != "1" && cteJob.ContingencyFormularyCTe.Id > 0)
                                cteFormulary = cteJob.ContingencyFormularyCTe;

                            if (!XMLDataUtil.HasModalFormulary(eXml, cteFormulary))
                            {
                                _checkFileContentError = Messages.CHECK_FILE_CONTENT_ERROR_MODAL_FORM_NOT_CADASTRED;
                                _errorIntegrationProcessType = ProcessorEnum.IntegrationCheckFileContentErrorModalFormNotCadastred;
                                ReturnFilterError(_checkFileContentError, processor);
                            }
                        }
                        break;

                    case ProcessorEnum.MDFeSend:
                        if (!HelperXml.isValidMDFeKey(eXml))
                        {
                            _checkFileContentError = Messages.CHECK_FILE_CONTENT_ERROR_INVALID_MDFEKEY;
                            _errorIntegrationProcessType = ProcessorEnum.IntegrationCheckFileContentErrorInvalidMDFeKey;
                            ReturnFilterError(_checkFileContentError, processor);
                        }
                        if (eXml.IndexOf("<procEmi>0") == -1)
                        {
                            _checkFileContentError = Messages.CHECK_FILE_CONTENT_ERROR_INVALID_PROCEMI;
                            _errorIntegrationProcessType = ProcessorEnum.IntegrationCheckFileContentErrorInvalidProcEmi;
                            ReturnFilterError(_checkFileContentError, processor);
                        }

                        if (this.HasColdOrFormsChild(processor))
                        {
                            var mdFeJob = (TorrelioMDFeJobVO)processor.TorrelioJob;
                            FormularyMDFe useFormulary = null;

                            // In a central ambient, the orientation flag picks the normal
                            // formulary. For contingency, the portrait contingency formulary wins
                            // whenever it is configured, even when landscape printing is set; the
                            // landscape one is used only when portrait has Id 0.
                            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            {
                                useFormulary = mdFeJob.PrintDAMDFeInPortrait ? mdFeJob.PortraitFormularyMDFe : mdFeJob.LandscapeFormularyMDFe;

                                if (tpEmis != "1" && mdFeJob.PortraitContingencyFormularyMDFe.Id > 0)
                                    useFormulary = mdFeJob.PortraitContingencyFormularyMDFe;
                                else if (tpEmis != "1" && mdFeJob.LandscapeContingencyFormularyMDFe.Id > 0)
                                    useFormulary = mdFeJob.LandscapeContingencyFormularyMDFe;
                            }
                            else
                            {
                                // Outside a central ambient only portrait formularies are
                                // considered, normal or contingency.
                                useFormulary = mdFeJob.PortraitFormularyMDFe;
                                if (tpEmis != "1" && mdFeJob.PortraitContingencyFormularyMDFe.Id > 0)
                                    useFormulary = mdFeJob.PortraitContingencyFormularyMDFe;
                            }

                            // The formulary chosen above, normal or contingency, must cover the
                            // modal found in the XML.
                            if (!XMLDataUtil.HasModalFormulary(eXml, useFormulary))
                            {
                                _checkFileContentError = Messages.CHECK_FILE_CONTENT_ERROR_MODAL_FORM_NOT_CADASTRED;
                                _errorIntegrationProcessType = ProcessorEnum.IntegrationCheckFileContentErrorModalFormNotCadastred;
                                ReturnFilterError(_checkFileContentError, processor);
                            }
                        }
                        break;

                    case ProcessorEnum.NFeEvent:
                        // Event documents are checked only for a valid event ID; no procEmi or
                        // formulary rule applies to them.
                        if (!EventsHelper.IsValidNFeEventID(eXml))
                        {
                            _checkFileContentError = Messages.CHECK_FILE_CONTENT_ERROR_INVALID_EVENT_ID;
                            _errorIntegrationProcessType = ProcessorEnum.IntegrationEventRule32;
                            ReturnFilterError(_checkFileContentError, processor);
                        }
                        break;

                    case ProcessorEnum.CTeEvent:
                        if (!EventsHelper.IsValidCTeEventID(eXml))
                        {
                            _checkFileContentError = Messages.CHECK_FILE_CONTENT_ERROR_INVALID_MDFE_EVENT_ID;
                            _errorIntegrationProcessType = ProcessorEnum.IntegrationEventRule32;
                            ReturnFilterError(_checkFileContentError, processor);
                        }
                        break;

                    case ProcessorEnum.MDFeEvent:
                        if (!EventsHelper.IsValidMDFeEventID(eXml))
                        {
                            _checkFileContentError = Messages.CHECK_FILE_CONTENT_ERROR_INVALID_MDFE_EVENT_ID;
                            _errorIntegrationProcessType = ProcessorEnum.IntegrationEventRule32;
                            ReturnFilterError(_checkFileContentError, processor);
                        }
                        break;

                    // Unlisted processor types get the generic content error with
                    // ProcessorEnum.Filter as the integration type, after the shared checks above
                    // have already run.
                    default:
                        _checkFileContentError = Messages.CHECK_FILE_CONTENT_ERROR;
                        _errorIntegrationProcessType = ProcessorEnum.Filter;
                        ReturnFilterError(_checkFileContentError, processor);
                        break;
                }
            }
        }
        #endregion

        #region AdditionalFilter

        #region Duplicated

        /// <summary>
        /// Builds an identity key for the document and reports a duplicate if the same key is
        /// already in _cache. The first sighting stores the key for five seconds and returns false.
        /// Any parse or substring exception also returns false, so malformed input is never flagged
        /// as a duplicate.
        /// </summary>
        private bool IsDuplicated(string eXml, IParser parser)
        {
            try
            {
                var xdoc = XDocument.Parse(eXml);
                String cnpj = string.Empty;
                String mod = string.Empty;
                String serie = string.Empty;
                String nnf = string.Empty;
                String tpEmis = string.Empty;
                String nSeqEvento = string.Empty;
                String tpEvento = string.Empty;
                string key;

                // Send documents read identity fields straight from their elements. Events slice
                // them from the 44-digit access key, following its standard layout of UF,
                // year-month, CNPJ, model, series, number and emission type.
                switch (parser.ProcessorType)
                {
                    case ProcessorEnum.NFeSend:
                    case ProcessorEnum.MDFeSend:
                        cnpj = xdoc.FindElement("CNPJ").ValueOrDefault();
                        // Fields read with ?.Value become null when the element is absent, and
                        // string interpolation renders null as empty in the key.
                        mod = xdoc.FindElement("mod")?.Value;
                        serie = xdoc.FindElement("serie")?.Value;
                        tpEmis = xdoc.FindElement("tpEmis")?.Value;
                        nnf = parser.ProcessorType == ProcessorEnum.NFeSend ? xdoc.FindElement("nNF")?.Value : xdoc.FindElement("nMDF")?.Value;
                        break;
                    case ProcessorEnum.NFeEvent:

                        var chaveNFe = xdoc.FindElement("chNFe").ValueOrDefault();
                        // Adding the "NFe" prefix when it is missing gives a fixed 3-character
                        // offset. The CNPJ then starts at 9 (3 + 6 digits of UF and year-month),
                        // and tpEmis sits at 37. A key shorter than expected throws, which the
                        // catch turns into false.
                        if (!chaveNFe.Contains("NFe")) chaveNFe = "NFe" + chaveNFe;
                        cnpj = chaveNFe.Substring(9, 14);
                        mod = chaveNFe.Substring(23, 2);
                        serie = chaveNFe.Substring(25, 3);
                        nnf = chaveNFe.Substring(28, 9);
                        tpEmis = chaveNFe.Substring(37, 1);
                        nSeqEvento = xdoc.FindElement("nSeqEvento")?.Value;
                        tpEvento = xdoc.FindElement("tpEvento")?.Value;
                        break;
                    case ProcessorEnum.MDFeEvent:
                        var chaveMDFe = xdoc.FindElement("chMDFe").ValueOrDefault();
                        // This uses the same slicing as the NFe case, but the 4-character "MDFe"
                        // prefix shifts every start index up by one.
                        if (!chaveMDFe.Contains("MDFe")) chaveMDFe = "MDFe" + chaveMDFe;
                        cnpj = chaveMDFe.Substring(10, 14);
                        mod = chaveMDFe.Substring(24, 2);
                        serie = chaveMDFe.Substring(26, 3);
                        nnf = chaveMDFe.Substring(29, 9);
                        tpEmis = chaveMDFe.Substring(38, 1);
                        nSeqEvento = xdoc.FindElement("nSeqEvento")?.Value;
                        tpEvento = xdoc.FindElement("tpEvento")?.Value;
                        break;
                }
                // Example: CNPJ 123, mod 55, serie 1, nNF 10 and tpEmis 1 give
                // 00000000000123-55-1-10-1.
                key = $"{cnpj.PadLeft(14, '0')}-{mod}-{serie}-{nnf}-{tpEmis}";

                // Events also append sequence and event type, so different events for the same
                // document get different keys.
                if (parser.ProcessorType == ProcessorEnum.NFeEvent || parser.ProcessorType == ProcessorEnum.MDFeEvent)
                    key += $"-{nSeqEvento}-{tpEvento}";

                // Expiration is absolute and the key is only set when absent, so a repeat found in
                // the cache does not extend its five-second window.
                if (!_cache.Contains(key))
                {
                    var policy = new CacheItemPolicy() { AbsoluteExpiration = DateTimeOffset.Now.AddSeconds(5) };
                    _cache.Set(key, key, policy);
                    return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Writes a filter rejection log for the input file. It attaches the document number and
        /// series when they can be read from the original document's identifying register.
        /// </summary>
        private void InsertLog(FilterProcessorVO processor, string message)
        {
            int? NrDocFis = null;
            short? SerieDocFis = null;

            try
            {
                // Any failure while extracting number and series is swallowed by the empty catch,
                // leaving both null, and logging still goes ahead.
                var register = HelperXml.GetIdentifyRegister(processor.OriginalDocument, (TorrelioJobType)processor.TorrelioJob.kind);

                var docKey = register.Value.RemoveDocumentKeyPrefix();

                if (!string.IsNullOrWhiteSpace(docKey))
                {
                    // File names containing ped-inu are handled as Inut requests, whose key may be
                    // 41 characters long.
                    var isInut = processor.InputFileName.ToLower().Contains("ped-inu");

                    // Example: a 44-character key always qualifies, and a 41-character key
                    // qualifies only for a ped-inu file. Any other length logs without number or
                    // series.
                    if (docKey.Length == 44 || (docKey.Length == 41 && isInut))
                    {
                        if (isInut)
                        {
                            // Inut keys give the start of the number range and the series through
                            // the Inut-specific helpers. Convert throws on non-numeric text, and
                            // the catch absorbs it.
                            NrDocFis = !string.IsNullOrWhiteSpace(docKey) ? Convert.ToInt32(docKey.GetStartDocNumberFromInutDocKey()) : (int?)null;
                            SerieDocFis = !string.IsNullOrWhiteSpace(docKey) ? Convert.ToInt16(docKey.GetSerieFromInutDocKey()) : (short?)null;
                        }
                        else
                        {
                            // Regular keys give number and series through the document-key
                            // helpers.
                            NrDocFis = !string.IsNullOrWhiteSpace(docKey) ? Convert.ToInt32(docKey.GetDocumentNumberFromDocumentKey()) : (int?)null;
                            SerieDocFis = !string.IsNullOrWhiteSpace(docKey) ? Convert.ToInt16(docKey.GetSerieFromDocumentKey()) : (short?)null;
                        }
                    }
                }
            }
            catch { }

            // The registry process must exist before the log entry because its ID becomes the
            // log's ProcessId; the ID is also kept in _filterProcessID.
            this._filterProcessID = SaveRegistryProcess(processor);

            var logVO = new LogFilterDocumentVO();
            logVO.FileName = processor.InputFileName;
            logVO.FilterDate = DateTime.Now;
            logVO.Jobid = processor.TorrelioJob.id;
            logVO.Message = message;
            logVO.ProcessId = _filterProcessID;
            logVO.DocumentNumber = NrDocFis;
            logVO.Serie = SerieDocFis;

            processor.LogDocumentService.InsertLogFilterMessage(logVO, processor.TorrelioJob.kind);
        }

        /// <summary>
        /// Returns the process ID that the filter log refers to. Input read from the database
        /// already has a process, which is set to Aborted, and its RegistryProcessID is returned.
        /// File input gets a new Aborted registry process, whose IDs are written back onto the
        /// filter processor VO.
        /// </summary>
        private long SaveRegistryProcess(ProcessorVO processor)
        {
            long result;
            // Flags and IDs are read from and written to _processorVO, while services, the job and
            // the file name come from the processor argument.
            var filterProcessor = (FilterProcessorVO)_processorVO;

            if (filterProcessor.FromDBInput)
            {
                processor.ProcessService.SetProcessStatus(filterProcessor.ProcessID, NewProcessStatus.Aborted);
                result = filterProcessor.RegistryProcessID;
            }
            else
            {
                var process = new NewProcessVO()
                {
                    ConnectionID = ((ConnectionVO)processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection).id,
                    Document = null,
                    OriginalDocument = ((FilterProcessorVO)processor).OriginalDocument,
                    InputFileName = processor.InputFileName
                };

                // The document key here is the hash code of the input file name as text, not a
                // fiscal access key.
                process.DocumentKey = process.InputFileName.GetHashCode().ToString();
                process.JobID = processor.TorrelioJob.id;
                // Input files whose lowercased name contains -ped-evt. are registered as event
                // registries, and all others as plain registries.
                process.ProcessorType = processor.InputFileName.ToLower().Contains("-ped-evt.") ? ProcessorEnum.RegistryEvent : ProcessorEnum.Registry;
                process.Status = NewProcessStatus.Aborted;
                result = processor.ProcessService.AddProcess(process);
                filterProcessor.ProcessID = result;
                filterProcessor.ProcessDataID = process.ProcessDataID;

                // After registering, the sidecar file named after the input plus .filter is
                // deleted if it exists.
                if (File.Exists(processor.InputFileName + ".filter")) File.Delete(processor.InputFileName + ".filter");
            }

            return result;
        }

        /// <summary>
        /// Recupera a entrada original
        /// </summary>
        private NewProcessVO GetOriginalProcess(FilterProcessorVO filterProcessor, bool events)
        {
            // Builds, without saving, a registry record for the original entry with status
            // Processed. It mirrors the new-process branch of SaveRegistryProcess, except that the
            // caller picks the event or non-event type.
            NewProcessVO proc = new NewProcessVO()
            {
                ConnectionID = ((ConnectionVO)filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection).id,
                Document = null,
                OriginalDocument = filterProcessor.OriginalDocument,
                InputFileName = filterProcessor.InputFileName
            };

            proc.DocumentKey = proc.InputFileName.GetHashCode().ToString();
            proc.JobID = filterProcessor.TorrelioJob.id;
            proc.ProcessorType = events ? ProcessorEnum.RegistryEvent : ProcessorEnum.Registry;
            proc.Status = NewProcessStatus.Processed;

            return proc;
        }

        /// <summary>
        /// Only a link group can qualify: the check returns true on its first child whose output is
        /// Form or Cold. A single non-group component returns false even when its own connection is
        /// a Form.
        /// </summary>
        private bool HasColdOrFormsChild(FilterProcessorVO processor)
        {
            if (processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO)
            {
                foreach (var component in ((TORRELIOLinkGroupVO)processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    switch (component.OutputConnection.ConnectionType)
                    {
                        case OutputConnectionType.Form:
                        case OutputConnectionType.Cold:
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads tpEmis from the processor's XML. The values 2 and 5 count for every processor,
        /// while 4 counts only for an NFeSendProcessor, because &amp;&amp; binds tighter than ||.
        /// </summary>
        private bool IsContingencyEmissionType(IProcessor processor)
        {
            XmlManipulation xml = new XmlManipulation(processor.ProcessorData.eXml);
            string tpEmis = xml.TagSeek("tpEmis");

            return tpEmis.IsEqualsAny("2", "5") || processor is NFeSendProcessor && (tpEmis).Equals("4");
        }

        /// <summary>
        /// Resolves the Forms connection for output. In a group, the first Form child decides: a
        /// connection matched to the additional-data XML is preferred, otherwise that child's own
        /// connection, and later Form children are ignored. Without a group Form child, the
        /// component's own connection is returned if it is a Form, else null.
        /// </summary>
        private FormConnectionVO GetFormsConnection(IProcessor processor)
        {
            if (processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
            {
                foreach (var component in ((TORRELIOLinkGroupVO)processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent)
                {
                    switch (component.OutputConnection.ConnectionType)
                    {
                        case OutputConnectionType.Form:
                            //no caso de grupo de conecão sempre pega a primeira conexão do lik component
                            //verifica se tem uma conexão especifica de acordo com o extra doc
                            var conn = OutputConnectionManager.Instance.GetFormsConnectionByExtraDoc(processor.ProcessorData.AddDataXml);
                            return conn ?? (FormConnectionVO)component.OutputConnection;
                    }
                }
            }
            //no caso de simples conexão sempre pega o azsociado a conexão do linkcomp.. nao tem logica de extra doc nesse caso
            if (processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent.OutputConnection.ConnectionType == OutputConnectionType.Form)
                return (FormConnectionVO)processor.ProcessorData.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

            return null;
        }
        #endregion
    }

}
