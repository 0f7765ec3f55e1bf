/*
 * Decides which ERP integration processes to queue for an incoming CT-e job file after its content
 * has been checked, and handles print requests. CreateERPIntegrationProcess picks a branch from
 * markers in the lower-cased input file name. It reads document keys from the original TXT or XML
 * content, through the CTe helper or the two key readers at the end. It then queues integration
 * processes or sends direct error integrations, depending on the stored content-check result and
 * the job's configuration flags. PedPrintProcessor reads a TXT or XML print request, looks up each
 * requested document's stored key, writes the collected keys to a file in a registry-configured
 * directory, and then finishes the input. Failures for single entries are reported one by one as
 * error-return integrations.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Microsoft.Win32;
using JalvaTec.eForms.New.CTeServices.Util;
using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Filter;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.Util.Manager;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.DTO.Processor;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eFormsMessages;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    public partial class CTeConnectorFilterProcessor : AbstractConnectorFilterProcessor
    {
        #region Path

        /// <summary>
        /// The branches below are tested in order and the first match wins, so a ped-*.txt name is
        /// handled by its ped branch and never reaches the generic .txt branch. IndexOf(...) &gt; 0
        /// matches only when the marker follows at least one character of the name; a name that
        /// starts with the marker falls through to later tests.
        /// </summary>
        protected override void CreateERPIntegrationProcess()
        {
            // The cast throws when the processor DTO is not a FilterProcessorDTO.
            var filterProcessor = ((JalvaTec.eForms.New.Core.Business.DTO.Processor.Filter.FilterProcessorDTO) _processorDTO);
            TorrelioCteJobVO torrelioJobCte;
            // Only TorrelioCteJobVO jobs with a non-empty FileIntegration get any integration; for
            // every other job the method returns at once.
            if (filterProcessor.TorrelioJob is TorrelioCteJobVO &&
                !String.IsNullOrEmpty(((TorrelioCteJobVO) filterProcessor.TorrelioJob).FileIntegration))
            {
                torrelioJobCte = (TorrelioCteJobVO) filterProcessor.TorrelioJob;
            }
            else
                return;
            // A name containing "-cons." matches this branch, which queues nothing, so such a file
            // never reaches the .txt or .xml branches further down.
            if (filterProcessor.InputFileName.ToLower().IndexOf("-cons.") > 0)
            {
            }
            else if (filterProcessor.InputFileName.ToLower().IndexOf("ped-inu.") > 0)
            {
                // Records whether the schema-fail integration was created, so the
                // error-integration step below can avoid a second integration for the same
                // document.
                var createDirectSchemaFailInutIntegration = false;
                string nullifyDocumentKey = null;
                // Both schema-fail steps run only when the content check stored MSG154; this first
                // step also needs the job's GenerateErrorIntegrationOnSchemaFail flag.
                if (_checkFileContentError == Messages.MSG154 && torrelioJobCte.JobConfigXmlObject.Fields.GenerateErrorIntegrationOnSchemaFail)
                {
                    nullifyDocumentKey = GetNullifyDocumentKey(filterProcessor);
                    if (!string.IsNullOrWhiteSpace(nullifyDocumentKey))
                        createDirectSchemaFailInutIntegration = this.CreateDirectSchemaFailInutIntegration(nullifyDocumentKey);
                    else
                        _log.DebugFormat("O processo de integração de erro de Inutilização não será criado pois o ID do documento é inválido ou não foi encontrado. Processo: {0} - Job: {1} - Documento {2}", _processorDTO.ProcessID, _processorDTO.TorrelioJob.JobName, _processorDTO.InputFileName);
                }
                if (_checkFileContentError == Messages.MSG154 && torrelioJobCte.UseErrorIntegration)
                {
                    // Reuses the key read by the previous step, and reads it again only when that
                    // step was skipped or found no valid key.
                    if (string.IsNullOrWhiteSpace(nullifyDocumentKey))
                        nullifyDocumentKey = GetNullifyDocumentKey(filterProcessor);
                    if (!string.IsNullOrWhiteSpace(nullifyDocumentKey))
                    {
                        // This return leaves the whole method, so when both flags are on, only the
                        // schema-fail integration is created for the document.
                        if (createDirectSchemaFailInutIntegration)
                            return;
                        CreateDirectErrorDetailsIntegration(nullifyDocumentKey);
                    }
                    else
                        _log.DebugFormat("O processo de integração de erro de Inutilização não será criado pois o ID do documento é inválido ou não foi encontrado. Processo: {0} - Job: {1} - Documento {2}", _processorDTO.ProcessID, _processorDTO.TorrelioJob.JobName, _processorDTO.InputFileName);
                }

                // A separate case for an MSG132 result on a name containing ".xml": it rereads the
                // key and sends an error-details integration without checking either job flag.
                if (_checkFileContentError == Messages.MSG132 && filterProcessor.InputFileName.Contains(".xml"))
                {
                    nullifyDocumentKey = GetNullifyDocumentKey(filterProcessor);
                    if (!string.IsNullOrWhiteSpace(nullifyDocumentKey))
                    {
                        CreateDirectErrorDetailsIntegration(nullifyDocumentKey);
                    }
                    else
                    {
                        _log.DebugFormat(
                            "O processo de integração de erro de can-inu não será criado pois a chave do documento é inválido ou não foi encontrado. Processo: {0} - Job: {1} - Documento {2}",
                            filterProcessor.ProcessID, filterProcessor.TorrelioJob.JobName, filterProcessor.InputFileName);
                    }
                }
            }
            else if (filterProcessor.InputFileName.ToLower().IndexOf("ped-sit.") > 0)
            {
                // This branch and the ped-abort and ped-ajuste branches below return without
                // queueing anything, which keeps these names out of the later .txt and .xml
                // branches.
                return;
            }
            else if (filterProcessor.InputFileName.ToLower().IndexOf("ped-can-inu.") > 0)
            {
                // Same flow as the ped-inu branch, but the key comes from GetCanInuDocumentKey (44
                // characters) instead of GetNullifyDocumentKey (39), while the schema-fail step
                // still calls CreateDirectSchemaFailInutIntegration.
                var createDirectSchemaFailCanInuIntegration = false;
                string canInuDocumentKey = null;
                if (_checkFileContentError == Messages.MSG154 && torrelioJobCte.JobConfigXmlObject.Fields.GenerateErrorIntegrationOnSchemaFail) {
                    canInuDocumentKey = GetCanInuDocumentKey(filterProcessor);
                    if (!string.IsNullOrWhiteSpace(canInuDocumentKey))
                        createDirectSchemaFailCanInuIntegration = this.CreateDirectSchemaFailInutIntegration(canInuDocumentKey);
                    else
                        _log.DebugFormat(
                            "O processo de integração de erro de can-inu não será criado pois a chave do documento é inválida ou não foi encontrada. Processo: {0} - Job: {1} - Documento {2}",
                            filterProcessor.ProcessID, filterProcessor.TorrelioJob.JobName, filterProcessor.InputFileName);
                }
                if (_checkFileContentError == Messages.MSG154 && torrelioJobCte.UseErrorIntegration)
                {
                    if (string.IsNullOrWhiteSpace(canInuDocumentKey))
                        canInuDocumentKey = GetCanInuDocumentKey(filterProcessor);
                    if (!string.IsNullOrWhiteSpace(canInuDocumentKey))
                    {
                        if (createDirectSchemaFailCanInuIntegration)
                            return;
                        CreateDirectErrorDetailsIntegration(canInuDocumentKey);
                    }
                    else
                        _log.DebugFormat("O processo de integração de erro de can-inu não será criado pois a chave do documento é inválida ou não foi encontrada. Processo: {0} - Job: {1} - Documento {2}", filterProcessor.ProcessID, filterProcessor.TorrelioJob.JobName, filterProcessor.InputFileName);
                }

                if (_checkFileContentError == Messages.MSG132 && filterProcessor.InputFileName.Contains(".xml"))
                {
                    canInuDocumentKey = GetCanInuDocumentKey(filterProcessor);
                    if (!string.IsNullOrWhiteSpace(canInuDocumentKey))
                    {
                        CreateDirectErrorDetailsIntegration(canInuDocumentKey);
                    }
                    else
                    {
                        _log.DebugFormat(
                            "O processo de integração de erro de can-inu não será criado pois a chave do documento é inválido ou não foi encontrado. Processo: {0} - Job: {1} - Documento {2}",
                            filterProcessor.ProcessID, filterProcessor.TorrelioJob.JobName, filterProcessor.InputFileName);
                    }
                }
            }
            else if (filterProcessor.InputFileName.ToLower().IndexOf("ped-abort.") > 0)
            {
                return;
            }
            else if (filterProcessor.InputFileName.ToLower().IndexOf("ped-ajuste.") > 0)
            {
                return;
            }
            else if (filterProcessor.InputFileName.ToLower().IndexOf("ped-evt.") > 0)
            {
                // A .txt event file is read with the NFeEventTxt layout and anything else as XML;
                // any key found queues one integration of the currently stored
                // _errorIntegrationProcessType.
                List<string> invalidKeys = filterProcessor.InputFileName.ToLower().Contains(".txt")
                    ? _xmlHelperCTe.GetKeysFromTxt(
                        filterProcessor.OriginalDocument, TxtFileTypeCTe.NFeEventTxt)
                    : _xmlHelperCTe.GetKeysFromXml(filterProcessor.OriginalDocument);
                if (invalidKeys.Count > 0) {
                    _integrationHelper.CreateIntegrationProcessHQL(filterProcessor, _errorIntegrationProcessType,
                        filterProcessor.ProcessDataID,
                        filterProcessor.LogDocID, filterProcessor.RegistryProcessID);
                }
            }
            else if (filterProcessor.InputFileName.ToLower().IndexOf("ped-can.") > 0 && !(filterProcessor.TorrelioJob is TorrelioFilterJobVO))
            {
                // Only a ped-can.txt name is handled here, and only for jobs that are not
                // TorrelioFilterJobVO; any other ped-can file matches the branch but queues
                // nothing.
                if (filterProcessor.InputFileName.ToLower().Contains("ped-can.txt"))
                {
                    List<string> invalidKeys =
                        _xmlHelperCTe.GetKeysFromTxt(filterProcessor.OriginalDocument, TxtFileTypeCTe.CTeCancTxt);
                    if (invalidKeys.Count > 0)
                    {
                        // The cancellation-request integration is queued first, whatever the
                        // content-check result was.
                        _integrationHelper.CreateIntegrationProcessHQL(filterProcessor, ProcessorEnum.CTeCancReqIntegrationTxt,
                            filterProcessor.ProcessDataID,
                            filterProcessor.LogDocID, filterProcessor.RegistryProcessID);
                        if (torrelioJobCte.JobConfigXmlObject.Fields.GenerateErrorIntegrationOnSchemaFail) {
                            var errorIntegrationType = ProcessorEnum.FileTxtIntegration;
                            // An MSG181 result keeps the TXT file integration type; any other
                            // result uses the stored error type. Example: with MSG154 stored, two
                            // integrations are queued, CTeCancReqIntegrationTxt and then
                            // _errorIntegrationProcessType.
                            if (_checkFileContentError != Messages.MSG181) {
                                errorIntegrationType = _errorIntegrationProcessType;
                            }
                            _integrationHelper.CreateIntegrationProcessHQL(filterProcessor, errorIntegrationType,
                                filterProcessor.ProcessDataID,
                                filterProcessor.LogDocID, filterProcessor.RegistryProcessID);
                        }
                    }
                }
            }
            else if (filterProcessor.InputFileName.ToLower().Contains(".txt"))
            {
                // Importação do arquivo CTe txt
                List<string> invalidKeys =
                    _xmlHelperCTe.GetKeysFromTxt(filterProcessor.OriginalDocument, TxtFileTypeCTe.CTeEnvTxt);

                // Any key found in the CTeEnvTxt layout queues the TXT send-request integration.
                if (invalidKeys.Count > 0)
                {
                    _integrationHelper.CreateIntegrationProcessHQL(filterProcessor, ProcessorEnum.CTeEnvReqIntegrationTxt,
                        filterProcessor.ProcessDataID,
                        filterProcessor.LogDocID, filterProcessor.RegistryProcessID);
                    if (torrelioJobCte.UseErrorIntegration) {
                        var errorIntegrationType = ProcessorEnum.FileTxtIntegration;
                        // Unlike the cancellation branch, this step is gated by
                        // UseErrorIntegration. A stored FileXmlIntegration type is also replaced
                        // by FileTxtIntegration, so a TXT input never gets the XML file
                        // integration as its error integration.
                        if (_checkFileContentError != Messages.MSG181 && _errorIntegrationProcessType != ProcessorEnum.FileXmlIntegration) {
                            errorIntegrationType = _errorIntegrationProcessType;
                        }
                        _integrationHelper.CreateIntegrationProcessHQL(filterProcessor, errorIntegrationType,
                            filterProcessor.ProcessDataID,
                            filterProcessor.LogDocID, filterProcessor.RegistryProcessID);
                    }
                }
            }
            else if (filterProcessor.InputFileName.ToLower().Contains(".xml") && !(filterProcessor.TorrelioJob is TorrelioFilterJobVO))
            {
                // XML inputs are handled only when the stored type is one of these five. Two key
                // lists are read, and a hit in either one queues a single CTeEnvReqIntegrationTxt.
                if ((_errorIntegrationProcessType == ProcessorEnum.FileXmlIntegration ||
                    _errorIntegrationProcessType == ProcessorEnum.CTeCancReqIntegration ||
                    _errorIntegrationProcessType == ProcessorEnum.CTeEnvReqIntegration ||
                    _errorIntegrationProcessType == ProcessorEnum.CTeEnvReqIntegrationTxt ||
                    _errorIntegrationProcessType == ProcessorEnum.CTeDownloadDoneIntegration))
                {
                    var xmlInvalidKeys = _xmlHelperCTe.GetKeysFromXml(filterProcessor.OriginalDocument);
                    var txtInvalidKeys = _xmlHelperCTe.GetInvalidKeysFromXml(filterProcessor.OriginalDocument);

                    if (xmlInvalidKeys.Count > 0 || txtInvalidKeys.Count > 0)
                    {
                        _integrationHelper.CreateIntegrationProcessHQL(filterProcessor, ProcessorEnum.CTeEnvReqIntegrationTxt,
                            filterProcessor.ProcessDataID,
                            filterProcessor.LogDocID, filterProcessor.RegistryProcessID);
                    }
                }
            }
        }

        // Tratamento do PED-PRINT
        private void PedPrintProcessor() {
            // A name containing ".xml" anywhere uses the XML reader; every other name uses the TXT
            // reader.
            bool isXml = _filterProcessor.InputFileName.ToLower().Contains(".xml");

            string erpPrintDocument = string.Empty;
            // Any exception from the readers, such as malformed XML, a non-numeric number or
            // series, or a job that is not TorrelioCteJobVO, is logged and the input is still
            // finished. Keys gathered before the failure are dropped and no print file is written,
            // but error integrations already sent for earlier entries stay sent.
            try {
                if (isXml) {
                    erpPrintDocument = ProcessPedPrintXml(_filterProcessor);
                } else {
                    erpPrintDocument = ProcessPedPrintTxt(_filterProcessor);
                }
            } catch (Exception e) {
                _log.DebugFormat("Ocorreu um erro durante a leitura do arquivo ped-print: {0}", e.Message);
                this.EndPedPrintProcess();
                return;
            }
            // An empty result, for example when every entry failed or the 500 limit was exceeded,
            // writes no print file; the input is finished either way.
            if (!string.IsNullOrEmpty(erpPrintDocument)) this.CreateDirectPedPrintIntegration(erpPrintDocument);
            this.EndPedPrintProcess();
        }

        private string ProcessPedPrintTxt(JalvaTec.eForms.New.Core.Business.DTO.Processor.Filter.FilterProcessorDTO filterProcessor)
        {
            // A request with more than 500 document lines is rejected as a whole: only a log entry
            // is written and an empty string is returned.
            int maxValues = 500;
            StringBuilder newEnv = new StringBuilder();
            var first = true;

            List<string> lines = ToLineArray(filterProcessor.OriginalDocument).ToList();
            // Only lines starting with 10000; or 20000; count toward the limit, and only those
            // lines produce entries.
            var documentLines = lines.Count(line => line.StartsWith("10000;") || line.StartsWith("20000;"));

            if (documentLines > maxValues)
            {
                var warningMessage =
                    $"Não é permitido o envio de mais de {maxValues} documentos no intervalo do pedido de impressão";
                _log.DebugFormat(warningMessage);
            }
            else
            {
                foreach (var line in lines)
                {
                    string documentInvoice = string.Empty, serieInvoice = string.Empty, documentDaccKey = string.Empty, printerCode = string.Empty;
                    if (line.StartsWith("10000;"))
                    {
                        // Layout: 10000;number;series;[fourth field];[fifth field]. The optional
                        // fields are read only when they are present.
                        var info = line.Split(';');

                        documentInvoice = info[1];
                        serieInvoice = info[2];
                        documentDaccKey = info.Count() > 3 ? info[3] : string.Empty;
                        printerCode = info.Count() > 4 ? info[4] : string.Empty;
                    }
                    else if (line.StartsWith("20000;"))
                    {
                        var info = line.Split(';');

                        // Layout: 20000;key;[third field];[fourth field]. In the 44-digit access
                        // key the series is the 3 digits at offset 22 and the number the 9 digits
                        // at offset 25. For example, "001" at 22–24 and "000000123" at 25–33 give
                        // series "001" and number "000000123".
                        var nfeKey = info[1];
                        if (nfeKey.Length == 44) {
                            documentInvoice = nfeKey.Substring(25, 9);
                            serieInvoice = nfeKey.Substring(22, 3);
                        } else {
                            // A key of any other length reports an error but leaves number and
                            // series empty, so the check below then skips the line.
                            this.CreateDirectErrorDetailsIntegrationPedPrint(string.Format("Impressão: Chave com formato inválido"));
                        }
                        documentDaccKey = info.Count() > 2 ? info[2] : string.Empty;
                        printerCode = info.Count() > 3 ? info[3] : string.Empty;
                    }

                    if (!string.IsNullOrEmpty(documentInvoice) && !string.IsNullOrEmpty(serieInvoice))
                    {
                        // The conversion drops leading zeros, so "000000123" and "001" are looked
                        // up as "123" and 1. A non-numeric value throws, which aborts the whole
                        // request in PedPrintProcessor.
                        Int64 numberNumeric = Convert.ToInt64(documentInvoice);
                        Int32 seriesNumeric = Convert.ToInt32(serieInvoice);

                        // The lookup is scoped to the current job's Id, and a found row's key has
                        // its prefix removed before it is appended.
                        LogDocumentVO rowKey = _databaseAccessFacade.InvokeSingleMethod(() =>
                            _pool.LogDocumentService.FindDocumentKeyForPrint(filterProcessor.TorrelioJob.Id,
                                numberNumeric.ToString(), seriesNumeric));

                        if (rowKey != null) {
                            var key = JalvaTec.eForms.New.Core.Util.Extension.RemoveDocumentKeyPrefix(rowKey.DocumentKey);
                            // The optional third or fourth field (documentDaccKey) is written as
                            // the printer column of the output line.
                            GenerateERPPrintDocument(key, ref first, newEnv, documentDaccKey);
                        }
                        else
                        {
                            // A missing row is reported for that entry alone, and processing
                            // continues with the next line.
                            this.CreateDirectErrorDetailsIntegrationPedPrint(string.Format("Impressão: Chave não encontrada para o documento {0} - Série {1}", documentInvoice, serieInvoice));
                        }
                    }
                }
            }

            return newEnv.ToString();
        }

        private string ProcessPedPrintXml(JalvaTec.eForms.New.Core.Business.DTO.Processor.Filter.FilterProcessorDTO filterProcessor) {
            int maxValues = 500;
            StringBuilder newEnv = new StringBuilder();
            var first = true;

            // XDocument.Parse throws on malformed XML, and PedPrintProcessor catches that
            // exception.
            XDocument xml = XDocument.Parse(filterProcessor.OriginalDocument);

            var impressionItem = xml.FindElements("impressionitem");
            // Uses the same 500 limit as the TXT reader, counted on impressionitem elements.
            if (impressionItem.Count() > maxValues) {
                var warningMessage =
                    $"Não é permitido o envio de mais de {maxValues} documentos no intervalo do pedido de impressão";
                _log.DebugFormat(warningMessage);
            } else {
                foreach (var item in impressionItem)
                {
                    // An invoice child means number and serie children are used directly; without
                    // it, the documentkey child is split the same way as in the TXT 20000 layout.
                    string documentInvoice = item.FindChild("invoice").ValueOrDefault(), serieInvoice = string.Empty, documentDaccKey = string.Empty, printerCode = string.Empty;
                    if (string.IsNullOrEmpty(documentInvoice))
                    {
                        var nfeKey = item.FindChild("documentkey").ValueOrDefault();
                        if (nfeKey.Length == 44) {
                            documentInvoice = nfeKey.Substring(25, 9);
                            serieInvoice = nfeKey.Substring(22, 3);
                        } else {
                            this.CreateDirectErrorDetailsIntegrationPedPrint(string.Format("Impressão: Chave com formato inválido"));
                        }
                    }
                    else
                    {
                        serieInvoice = item.FindChild("serie").ValueOrDefault();
                    }
                    // The printer child becomes the printer column of the output line.
                    documentDaccKey = item.FindChild("printer").ValueOrDefault();
                    printerCode = item.FindChild("serverprinter").ValueOrDefault();

                    // Items without both a number and a series, including those whose key had the
                    // wrong length, are skipped without a lookup.
                    if (string.IsNullOrEmpty(documentInvoice) || string.IsNullOrEmpty(serieInvoice))
                        continue;

                    Int64 numberNumeric = Convert.ToInt64(documentInvoice);
                    Int32 seriesNumeric = Convert.ToInt32(serieInvoice);

                    LogDocumentVO rowKey = _databaseAccessFacade.InvokeSingleMethod(() =>
                        _pool.LogDocumentService.FindDocumentKeyForPrint(filterProcessor.TorrelioJob.Id,
                            numberNumeric.ToString(), seriesNumeric));

                    if (rowKey != null) {
                        var key = JalvaTec.eForms.New.Core.Util.Extension.RemoveDocumentKeyPrefix(rowKey.DocumentKey);
                        GenerateERPPrintDocument(key, ref first, newEnv, documentDaccKey);
                    }
                    else
                    {
                        this.CreateDirectErrorDetailsIntegrationPedPrint(string.Format("Impressão: Chave não encontrada para o documento {0} - Série {1}", documentInvoice, serieInvoice));
                    }
                }
            }

            return newEnv.ToString();
        }

        // Tratamento do PED-PRINT
        private void CreateDirectErrorDetailsIntegrationPedPrint(String message)
        {
            TorrelioCteJobVO torrelioJobCte;
            // The cast throws when the job is not a TorrelioCteJobVO; when called from the
            // readers, that exception reaches the catch in PedPrintProcessor.
            torrelioJobCte = (TorrelioCteJobVO)this._filterProcessor.TorrelioJob;

            string NfeKey = "00000000000000000000000000000000000000000000";

            // The placeholders are filled in order: {0} the environment from GetAmbientType, {1}
            // NfeKey, {2} the local time as yyyy-MM-ddTHH:mm:ss, and {3} the message prefixed with
            // "Erro no processamento - ".
            var msgError = "ID000000000;{0};E-FORMS JALVATEC;{1};{2};000000000000000;YznhNlbhqGNzcijME65Vnbt3vyg=;010;{3};1;;";
            string appEnviroment = this.GetAmbientType().ToString();
            string appDefaultMessageError = string.Format(msgError, appEnviroment, NfeKey, DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"), "Erro no processamento - " + message);

            // The line is sent as an ERPCallEnum.ReturnError integration only when the job has a
            // FileIntegration and an integration with a positive Id; otherwise it is only written
            // to the debug log.
            if (torrelioJobCte.FileIntegration != null && torrelioJobCte.Integration?.Id > 0)
                this._erpIntegrationManager.Integrate(torrelioJobCte, torrelioJobCte.FileIntegration, appDefaultMessageError, ERPCallEnum.ReturnError, torrelioJobCte.Integration.Id, this._log);
            else
                _log.DebugFormat(appDefaultMessageError);
        }

        // Tratamento do ped-print
        private void CreateDirectPedPrintIntegration(string env)
        {
            // The output directory is the PrintERPDirectory value under the Connector subkey of
            // the domain's VirtualPath in HKEY_LOCAL_MACHINE. The key is opened read-only, and the
            // directory is created when it does not exist.
            RegistryKey rootRegister = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Connector", false);
            string printErpDirectory = rootRegister.GetValue("PrintERPDirectory", "").ToString();
            if (!Directory.Exists(printErpDirectory))
                Directory.CreateDirectory(printErpDirectory);

            // The file name comes from the local time of day to the millisecond. For example,
            // 14:05:09.123 gives 140509123_print.env, which is then joined to the directory.
            string outputFile = DateTime.Now.ToString("HHmmssfff") + "_print.env";
            outputFile = Path.Combine(printErpDirectory,outputFile);

            // The stream is opened for writing and the whole string is written in one call;
            // closing the writer flushes it before the file stream is closed.
            FileStream fileStream = new FileStream(outputFile, FileMode.OpenOrCreate, FileAccess.Write);
            StreamWriter strmWriter = new StreamWriter(fileStream);
            strmWriter.Write(env);
            strmWriter.Close();
            fileStream.Close();
        }

        /// <summary>
        /// first is passed by ref across all calls for one request, so a newline is written before
        /// every entry except the first, and the text has no leading or trailing newline. Example:
        /// key A with no printer, then key B with printer P, gives "A", a newline, then "B;P".
        /// </summary>
        private void GenerateERPPrintDocument(string key, ref bool first, StringBuilder sb, string printer)
        {
            if (first)
            {
                first = false;
            }
            else
            {
                sb.Append(Environment.NewLine);
            }
            if (!string.IsNullOrWhiteSpace(printer))
            {
                sb.Append(key + ";" + printer);
            }
            else
            {
                sb.Append(key);
            }
        }

        /// <summary>
        /// Called once per request, after both success and read failure. A file-based input is
        /// deleted from disk, while a database input instead has its registry process set to
        /// Processed.
        /// </summary>
        private void EndPedPrintProcess()
        {
            if (!_filterProcessor.FromDBInput)
            {
                if (File.Exists(_inputFileName))
                    File.Delete(_inputFileName);
            }
            else
            {
                _log.DebugFormat("Alterando status do processo original para Processado. Documento {0}",
                    _filterProcessor.InputFileName);
                _databaseAccessFacade.InvokeSingleMethod(() =>
                    _pool.ProcessService.SetProcessStatus(_filterProcessor.RegistryProcessID, ProcessStatusEnum.Processed));
            }
        }

        #endregion

        private string[] ToLineArray(string source)
        {
            // Splitting on CRLF before CR and LF keeps a Windows line break from yielding an empty
            // piece, and RemoveEmptyEntries drops blank lines.
            return source.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        private string GetCanInuDocumentKey(JalvaTec.eForms.New.Core.Business.DTO.Processor.Filter.FilterProcessorDTO filterProcessor)
        {
            string canInuDocumentKey = string.Empty;
            // For TXT, the whole document is split on semicolons and the third field is taken; for
            // XML, the chCTe element value is used. Any exception, such as too few fields, gives
            // null.
            try
            {
                if (filterProcessor.InputFileName.ToLower().EndsWith("txt"))
                    canInuDocumentKey = JalvaTec.eForms.New.Core.Util.Extension.RemoveDocumentKeyPrefix(filterProcessor.OriginalDocument.Split(';')[2]);
                else
                {
                    canInuDocumentKey = JalvaTec.eForms.New.Core.Util.Extension.RemoveDocumentKeyPrefix(xMan.TagSeek(filterProcessor.OriginalDocument, "chCTe"));
                }
            }
            catch
            {
                return null;
            }

            // Only a key of exactly 44 characters after prefix removal is returned; an empty value
            // or any other length gives null, which the callers treat as not found.
            if (string.IsNullOrWhiteSpace(canInuDocumentKey) || canInuDocumentKey.Length != 44)
                return null;

            return canInuDocumentKey;
        }

        private string GetNullifyDocumentKey(JalvaTec.eForms.New.Core.Business.DTO.Processor.Filter.FilterProcessorDTO filterProcessor)
        {
            string nullifyDocumentKey = string.Empty;
            try {
                // For TXT, the first line starting with 00010; or 1000 supplies its second field;
                // for XML, the Id attribute of infInut is used. A TXT document with no such line
                // leaves the empty string.
                if (filterProcessor.InputFileName.ToLower().EndsWith("txt")) {
                    using (var reader = new StringReader(filterProcessor.OriginalDocument)) {
                        var line = reader.ReadLine();
                        while (line != null) {
                            if (line.StartsWith("00010;") || line.StartsWith("1000")) {
                                nullifyDocumentKey =
                                    JalvaTec.eForms.New.Core.Util.Extension.RemoveDocumentKeyPrefix(line.Split(';')[1]);
                                break;
                            }

                            line = reader.ReadLine();
                        }
                    }
                } else {
                    nullifyDocumentKey =
                        JalvaTec.eForms.New.Core.Util.Extension.RemoveDocumentKeyPrefix(xMan.TagSeekAttribute(filterProcessor.OriginalDocument, "infInut",
                            "Id"));
                }
            } catch {
                return null;
            }

            // A nullify key must be exactly 39 characters after prefix removal; anything else,
            // including an empty result, gives null.
            if (string.IsNullOrWhiteSpace(nullifyDocumentKey) || nullifyDocumentKey.Length != 39)
                return null;

            return nullifyDocumentKey;
        }
    }
}
