/*
 * Turns CT-e processing results into the XML bodies an ERP integration receives, and sends them.
 * CallIntegration is the entry point: it fills the document key, gathers the valid and invalid
 * keys and the log document ids, and asks GetIntegrationData for one or more bodies per key. It
 * passes each body to the ERP integration manager and queues success or error log messages in one
 * shared transaction, which is committed at the end together with the process status.
 * GetIntegrationData switches on the process type and builds each body from fixed codes, stored
 * statuses, SEFAZ or DocSearch queries, or schema and TXT re-validation, then patches the rows
 * with tpEmis, a contingency bar code and extra fields. DocSearch polling uses the base class's
 * _waitingForDocSearch and waitingCount, which carry over between calls.
 */
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Integration;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Integration;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Adapter;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Integration;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Transaction;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.CTeServices.Manager.WSManager;
using JalvaTec.eForms.New.CTeServices.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Processor;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Services.Validator;
using JalvaTec.eForms.Services.Validator.Strategy.XML;
using JalvaTec.eForms.Util;
using JalvaTec.eFormsMessages;
using JalvaTec.License.Util;
using JalvaTec.Services.Util;
using JalvaTec.Validation.Core;
using NHibernate;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;
using WSCTeManager = JalvaTec.eForms.New.CTeServices.Manager.WSManager.WSCTeManager;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    /// <summary>
    /// Integration processor for CT-e jobs: the base class supplies _processorDTO, _databaseFacade,
    /// _servicesPool, _xmlHelper, _log and the DocSearch wait state, and this class fills in the
    /// CT-e specific key handling and payload building.
    /// </summary>
    public class CTeIntegrationProcessor : AbstractIntegrationProcessor
    {
        /// <summary>
        /// The same DTO the base receives, held under its concrete IntegrationProcessorDTO type so
        /// members such as TpEmis, LogDocID and TorrelioJob can be read through it and handed to
        /// helpers that take that type.
        /// </summary>
        private IntegrationProcessorDTO processor;
        private IXmlHelperCTe _xmlHelperCTe = null;
        private IProcessorHelperCTe _processorHelperCTe = null;
        /// <summary>
        /// An instance of TxtFileTypeCTe, used only to read the file type constants that
        /// GetFileType returns; the field shares its type's name.
        /// </summary>
        private TxtFileTypeCTe TxtFileTypeCTe = new TxtFileTypeCTe();
        private IERPIntegrationManager _erpIntegrationManager = null;
        private IIntegrationHelper _integrationHelper = null;
        private IContingencyHelper _contingencyHelper = null;
        private IB2BHelperCTe _b2bHelperCTe = null;

        public CTeIntegrationProcessor(ProcessorDTO processorDTO)
            : base(processorDTO)
        {
            // A hard cast, so building this processor with any ProcessorDTO that is not an
            // IntegrationProcessorDTO throws InvalidCastException before any work starts.
            processor = (IntegrationProcessorDTO)processorDTO;
        }

        /// <summary>
        /// Classifies the input file by case-insensitive substrings of its name, such as
        /// "Lote-PED-CAN.txt", which lowercases to contain "ped-can." and yields CTeCancTxt; the
        /// first match wins.
        /// </summary>
        public override string GetFileType()
        {
            // Event requests are tested first and return the event TXT constant that the type
            // defines under the NFeEventTxt name.
            if (_processorDTO.InputFileName.ToLower().Contains("ped-evt."))
                return TxtFileTypeCTe.NFeEventTxt;
            if (_processorDTO.InputFileName.ToLower().Contains("ped-can-inu."))
                return TxtFileTypeCTe.CTeCanInu;
            if (_processorDTO.InputFileName.ToLower().Contains("ped-can."))
                return TxtFileTypeCTe.CTeCancTxt;
            if (_processorDTO.InputFileName.ToLower().Contains("ped-inu."))
                return TxtFileTypeCTe.CTeInutTxt;
            // Any name that matches none of the markers is treated as a send file.
            return TxtFileTypeCTe.CTeEnvTxt;
        }

        /// <summary>
        /// Delegates to the CT-e XML helper, which reads the document keys from the raw input XML
        /// held in _processorDTO.eXml.
        /// </summary>
        public override List<string> GetKeysFromXml()
        {
            return _xmlHelperCTe.GetKeysFromXml(_processorDTO.eXml);
        }
        /// <summary>
        /// Counterpart of GetKeysFromXml; CallIntegration removes these keys from the main list and
        /// integrates them separately at the end, without touching the process status.
        /// </summary>
        public override List<string> GetInvalidKeysFromXml()
        {
            return _xmlHelperCTe.GetInvalidKeysFromXml(_processorDTO.eXml);
        }

        /// <summary>
        /// Strips the separators "/", ".", "-" and ",", so "12.345.678/0001-90" becomes
        /// "12345678000190" and "1.500,00" becomes "150000"; the decimal separator is dropped as
        /// well, which keeps a zero test valid but changes the magnitude.
        /// </summary>
        private string ClearValue(string value)
        {
            return value.Replace("/", string.Empty).Replace(".", string.Empty).Replace("-", string.Empty).Replace(",", string.Empty);
        }

        /// <summary>
        /// Builds the second bar code for the return XML from the CT-e XML: taker UF code, tpEmis,
        /// taker CPF or CNPJ padded to 14, service total padded to 14, the ICMS and ICMS-ST flags,
        /// the day of issue, and a verify digit computed over all of that. Any exception while
        /// parsing or reading elements makes it return an empty string rather than fail the
        /// integration.
        /// </summary>
        private string GetContingencyCodeBar(string xml)
        {
            try
            {
                string codebar = string.Empty;
                XDocument xdoc = XDocument.Parse(xml);

                // The five ICMS values are read with null-conditional lookups under imp/ICMS, so
                // an absent ICMS group or sub-group gives null instead of throwing; only one of
                // them is expected to be filled.
                string vICMS = xdoc.FindElement("imp").FindChild("ICMS")?.FindChild("ICMS00")?.FindChild("vICMS")?.ValueOrDefault();
                string vICMSAnterior = xdoc.FindElement("imp").FindChild("ICMS")?.FindChild("ICMS20")?.FindChild("vICMS")?.ValueOrDefault();
                string vICMSDif = xdoc.FindElement("imp").FindChild("ICMS")?.FindChild("ICMS90")?.FindChild("vICMS")?.ValueOrDefault();
                string vICMSRet = xdoc.FindElement("imp").FindChild("ICMS")?.FindChild("ICMSOutraUF")?.FindChild("vICMSOutraUF")?.ValueOrDefault();
                string vICMSSTRet = xdoc.FindElement("imp").FindChild("ICMS")?.FindChild("ICMS60")?.FindChild("vICMSSTRet")?.ValueOrDefault();

                // The ICMS flag defaults to "2" and becomes "1" when any of the four ICMS values
                // is above zero after ClearValue; for example "0.00" becomes "000", which parses
                // to 0 and leaves the flag at "2".
                string dificms = "2";
                if ((vICMS != null && Convert.ToDouble(ClearValue(vICMS)) > 0) || (vICMSAnterior != null && Convert.ToDouble(ClearValue(vICMSAnterior)) > 0) || (vICMSDif != null && Convert.ToDouble(ClearValue(vICMSDif)) > 0) || (vICMSRet != null && Convert.ToDouble(ClearValue(vICMSRet)) > 0))
                    dificms = "1";

                // The ST flag uses a separate test: "1" when vICMSSTRet is present and non-zero,
                // "2" otherwise.
                string disufr = (vICMSSTRet != null && Convert.ToDouble(ClearValue(vICMSSTRet)) != 0) ? "1" : "2";

                string docNumber = string.Empty;

                // toma3/toma names which party pays the freight; when toma3 is absent the value is
                // null and the payer is read from toma4 instead.
                string toma = xdoc.FindElement("ide").FindChild("toma3")?.FindChild("toma").ValueOrDefault();
                if (toma != null)
                {
                    // Each case takes the party's CPF, falls back to its CNPJ when the CPF is
                    // blank, and appends the numeric UF code of that party's address; a toma value
                    // outside "0" to "3" leaves both the number and the UF empty.
                    switch (toma)
                    {
                        case "0":
                            docNumber = xdoc.FindElement("rem").FindChild("CPF").ValueOrDefault();
                            if (String.IsNullOrWhiteSpace(docNumber))
                                docNumber = xdoc.FindElement("rem").FindChild("CNPJ").ValueOrDefault();

                            codebar += XMLDataUtil.GetcUF(xdoc.FindElement("rem").FindChild("enderReme").FindChild("UF").ValueOrDefault()).ToString();
                            break;

                        case "1":
                            docNumber = xdoc.FindElement("exped").FindChild("CPF").ValueOrDefault();
                            if (String.IsNullOrWhiteSpace(docNumber))
                                docNumber = xdoc.FindElement("exped").FindChild("CNPJ").ValueOrDefault();

                            codebar += XMLDataUtil.GetcUF(xdoc.FindElement("exped").FindChild("enderExped").FindChild("UF").ValueOrDefault()).ToString();
                            break;

                        case "2":
                            docNumber = xdoc.FindElement("receb").FindChild("CPF").ValueOrDefault();
                            if (String.IsNullOrWhiteSpace(docNumber))
                                docNumber = xdoc.FindElement("receb").FindChild("CNPJ").ValueOrDefault();

                            codebar += XMLDataUtil.GetcUF(xdoc.FindElement("receb").FindChild("enderReceb").FindChild("UF").ValueOrDefault()).ToString();
                            break;

                        case "3":
                            docNumber = xdoc.FindElement("dest").FindChild("CPF").ValueOrDefault();
                            if (String.IsNullOrWhiteSpace(docNumber))
                                docNumber = xdoc.FindElement("dest").FindChild("CNPJ").ValueOrDefault();

                            codebar += XMLDataUtil.GetcUF(xdoc.FindElement("dest").FindChild("enderDest").FindChild("UF").ValueOrDefault()).ToString();
                            break;
                    }
                }
                else
                {
                    // toma4 carries the payer's own identification and address, so CPF, CNPJ
                    // fallback and UF are read from it directly.
                    docNumber = xdoc.FindElement("ide").FindChild("toma4").FindChild("CPF").ValueOrDefault();
                    docNumber = String.IsNullOrWhiteSpace(docNumber) ? xdoc.FindElement("ide").FindChild("toma4").FindChild("CNPJ").ValueOrDefault() : docNumber;

                    codebar += XMLDataUtil.GetcUF(
                        xdoc.FindElement("ide").FindChild("toma4").FindChild("enderToma").FindChild("UF").ValueOrDefault()).ToString();

                }

                // The order of the appended parts fixes the layout of the bar code, so it must not
                // be rearranged.
                codebar += xdoc.FindElement("ide").FindChild("tpEmis").ValueOrDefault();
                // A CNPJ such as "12.345.678/0001-90" stays 14 digits after cleaning; a CPF
                // "123.456.789-01" becomes "12345678901" and is padded to "00012345678901".
                codebar += ClearValue(docNumber).PadLeft(14, '0');
                // vTPrest "1500.00" cleans to "150000" and pads to "00000000150000", so the amount
                // is carried in cents without a separator.
                codebar += ClearValue(xdoc.FindElement("vPrest").FindChild("vTPrest").ValueOrDefault()).PadLeft(14, '0');
                codebar += dificms;
                codebar += disufr;
                // Only the two-digit day of dhEmi is used; a dhEmi that cannot be converted throws
                // and the method returns an empty string.
                codebar += Convert.ToDateTime(xdoc.FindElement("ide").FindChild("dhEmi").ValueOrDefault()).ToString("dd");
                // The verify digit is computed over everything appended so far, so it has to be
                // the last part added.
                codebar += XMLDataUtil.CalcVerifyDigit(codebar);

                return codebar;
            }
            catch
            {
                // Any failure gives an empty bar code, which ends up as an empty SegCodBarra
                // element in the return row.
                return string.Empty;
            }
        }

        /// <summary>
        /// Rebuilds the CT-e access key for every number in the nCTIni..nCTFin range of an infInut
        /// request, then looks each key up in the job's log documents and returns the ids of those
        /// found; numbers with no log document are skipped silently.
        /// </summary>
        public override List<long> GetLogDocIDsFromXmlKeys()
        {
            XDocument eXml = XDocument.Parse(_processorDTO.eXml);
            List<string> documentKeys = new List<string>();
            List<long> logDocsIds = new List<long>();

            // The infInut Id attribute supplies the CNPJ, model and series through fixed offsets
            // further down, so it must have at least 23 characters or Substring throws.
            string reference = eXml.FindElement("infInut").Attributes("Id").FirstOrDefault().Value;
            int initialNumber = Convert.ToInt32(eXml.FindElement("nCTIni").ValueOrDefault());
            int finalNumber = Convert.ToInt32(eXml.FindElement("nCTFin").ValueOrDefault());

            // The range is inclusive; when nCTIni is greater than nCTFin the loop does not run and
            // an empty list is returned.
            for (int number = initialNumber; number <= finalNumber; number++)
            {
                // The number is padded to nine digits, so 57 becomes "000000057".
                string documentNumber = Convert.ToString(number).PadLeft(9, '0');
                // Key body: output connection UF padded to two digits, the ano element, the fixed
                // digits "01", 14 Id characters from index 4, 2 from index 18 and 3 from index 20,
                // the nine-digit number, the digit "1", and the number minus its first digit as
                // the eight-digit code, e.g. "00000057" for 57.
                string documenKey = ((CteConnectionVO)_processorDTO.TorrelioJob.TorrelioLinkComponent.OutputConnection).Uf.ToString().PadLeft(2, '0') +
                                    eXml.FindElement("ano").ValueOrDefault() +
                                    "01" +
                                    reference.Substring(4, 14) +
                                    reference.Substring(18, 2) +
                                    reference.Substring(20, 3) +
                                    documentNumber + "1" + documentNumber.Substring(1);

                // The digit from CheckVerifierDigit is computed over the 43-digit body and
                // appended, and the "CTe" prefix matches the form in which keys are stored for the
                // FindLogDocumentByKey lookup.
                documenKey = "CTe" + documenKey + JalvaTec.eForms.DataServices.Extensions.Helper.DataServiceHelper.CheckVerifierDigit(documenKey);
                documentKeys.Add(documenKey);
            }

            if (documentKeys.Count > 0)
            {
                foreach (string docKey in documentKeys)
                {
                    // One single-method database call is made per generated key, so a wide range
                    // costs one query per number.
                    LogDocumentVO logDocument = _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentService.FindLogDocumentByKey(_processorDTO.TorrelioJob.Id, docKey));
                    if (logDocument != null)
                        logDocsIds.Add(logDocument.Id);
                }
            }
            return logDocsIds;
        }

        /// <summary>
        /// Makes sure _processorDTO.DocumentKey is filled: a key already present is kept, a
        /// positive LogDocID loads the stored key, and otherwise the key is read from the input XML
        /// only for the query and rejection process types listed below.
        /// </summary>
        public override void VerifyDocumentKey()
        {
            if (string.IsNullOrEmpty(_processorDTO.DocumentKey))
            {
                // The stored key for the log document is the source whenever a LogDocID exists,
                // whatever the process type.
                if (_processorDTO.LogDocID > 0)
                {
                    if (string.IsNullOrWhiteSpace(_processorDTO.DocumentKey))
                        _processorDTO.DocumentKey = _databaseFacade.InvokeSingleMethod(() =>
                            _servicesPool.LogDocumentService.GetDocumentKeyByLogDocId(_processorDTO.LogDocID));
                }
                else
                {
                    // For any process type not in this list, a DTO with neither key nor LogDocID
                    // keeps an empty DocumentKey.
                    if (_processorDTO.ProcessType.IsEqualsAny(
                    ProcessorEnum.WITHOUTAUTH,
                    ProcessorEnum.WITHOUTAUTHEVENT,
                    ProcessorEnum.NOTAUTHQUERY,
                    ProcessorEnum.ECONNECTIONQUERY,
                    ProcessorEnum.ENTRYREJECTIONNOTASSOCRESULT,
                    ProcessorEnum.PROCESSINGUNITECTE,
                    ProcessorEnum.RETURNAUTHORIZATION,
                    ProcessorEnum.ENTRYREJECTIONINVALIDCERTIFICATEVIGORECTE,
                    ProcessorEnum.ENTRYREJECTIONINVALIDQUERYTYPERESULT)
                    )
                    {
                        // Query-style inputs carry the key either in a chave element or in a chCTe
                        // element, and the presence of the literal "<chave>" decides which one is
                        // read.
                        string tagCTe = _processorDTO.eXml.Contains("<chave>") ? "chave" : "chCTe";
                        string keyInXml = string.Empty;
                        try
                        {
                            // An input that cannot be parsed is ignored, so keyInXml stays empty.
                            keyInXml = XDocument.Parse(_processorDTO.eXml).FindElement(tagCTe).ValueOrDefault();
                        }
                        catch
                        {
                        }
                        // The prefix is always added, so an unreadable input leaves DocumentKey as
                        // just "CTe".
                        _processorDTO.DocumentKey = "CTe" + keyInXml;
                    }
                }
            }
        }

        /// <summary>
        /// After RemoveDocumentKeyPrefix, index 34 of the 44-digit CT-e access key is the tpEmis
        /// digit (2 UF + 4 year-month + 14 CNPJ + 2 model + 3 series + 9 number = 34); a key
        /// shorter than 35 characters throws.
        /// </summary>
        public override string GetTpEmis(string documentKey)
        {
            return documentKey.RemoveDocumentKeyPrefix().Substring(34, 1);
        }

        /// <summary>
        /// Runs one integration round: builds the payloads for every valid key, sends them to the
        /// ERP, queues log messages, then integrates the invalid keys and commits the process
        /// status. It returns false only while DocSearch has not answered, so the caller can retry
        /// later; every other path returns true, and the result of the integration is kept in the
        /// stored process status.
        /// </summary>
        public override bool CallIntegration()
        {
            string stringProcessType = JalvaTec.Util.uUtil.GetEnumDescription(_processorDTO.ProcessType);
            CTeConsultTypeEnum documentConsultType = GetConsultType(_processorDTO.eXml);

            // Must run before the keys and log ids are collected so that _processorDTO.DocumentKey
            // is already filled when they are gathered.
            VerifyDocumentKey();

            ERPCallEnum erpIntegrationType = _integrationHelper.GetERPIntegrationType(_processorDTO.ProcessType);

            // Keys, invalid keys and log ids come from base-class methods; the log ids receive
            // messages for every integrated body, not just for the key being processed.
            List<string> documentKeys = GetDocumentKeys();
            List<string> invalidKeys = GetInvalidKeysFromXml();
            List<long> logDocIds = GetLogDocIds();
            // This transaction manager collects every log message insertion of the round and the
            // final status update, and runs them together at the end of the method.
            ITransactionMethodsManager trans = (ITransactionMethodsManager)SpringContextManager.Instance.GetObject("TransactionMethodsManager");

            // Starts true and is only ever cleared: one failed body, print call or exception for
            // any key marks the whole process as Error.
            bool processStatus = true;
            // Set once any key yields no integration data; after that it stays true for the rest
            // of the round and suppresses the success messages of later keys.
            bool ConsultationWithoutProcess = false;

            ProcessVO process = new ProcessVO();
            process.Id = _processorDTO.ProcessID;
            MessageType msgType = MessageType.Geral;
            // An input holding an infEvento element, or a TXT line marked ";EVENTO" in any case,
            // tags the log messages as event messages; all other inputs, including an empty one,
            // use the general type.
            if (!string.IsNullOrEmpty(_processorDTO.eXml))
                msgType = _processorDTO.eXml.Contains("<infEvento ") || _processorDTO.eXml.ToUpper().Contains(";EVENTO") ? MessageType.Evento : MessageType.Geral;

            if (!documentKeys.Any())
                _log.Debug("Nenhuma chave foi obtida do arquivo para integração. O processo será finalizado");

            // List.Remove drops one occurrence per invalid key, so a key listed twice in
            // documentKeys keeps one copy.
            RemoveInvalidKeys(documentKeys, invalidKeys);

            foreach (string documentKey in documentKeys)
            {
                IList<string> integrationData = null;

                try
                {
                    _log.DebugFormat("Fazendo {0} do documento: {1}, processo {2}", stringProcessType, documentKey, _processorDTO.ProcessID);

                    long idConnection = -1;
                    // The `as` cast gives null for a job that is not an electronic job, and the
                    // dereference that follows then throws into the general catch, which counts as
                    // a failure for this key.
                    TorrelioEletronicJobVO job = _processorDTO.TorrelioJob as TorrelioEletronicJobVO;
                    if (job.Integration != null)
                        idConnection = job.Integration.Id;

                    // Print integrations skip GetIntegrationData entirely: the key is normalised
                    // to the "CTe" prefix and IntegratePrint's result is ANDed into the process
                    // status.
                    if (erpIntegrationType == ERPCallEnum.CallPrint)
                    {
                        string key = "CTe" + documentKey.RemoveDocumentKeyPrefix();
                        processStatus = _erpIntegrationManager.IntegratePrint(job, key, GetPrinted(), Convert.ToInt32(GetTpEmis(documentKey)), GetTpOp(), idConnection, _log) && processStatus;

                    }
                    else
                    {
                        // erpIntegrationType is passed by ref and GetIntegrationData may switch
                        // it, for example to ReturnCancel or B2B, and the new value stays in force
                        // for all later keys and for the invalid-key loop.
                        integrationData = GetIntegrationData(ref erpIntegrationType, documentKey);
                        // While DocSearch has not answered, the round stops here: it waits 3
                        // seconds, counts the wait, and returns false without committing, so
                        // messages queued for earlier keys in this call are not written and no
                        // process status is set.
                        if (_waitingForDocSearch)
                        {
                            if (waitingCount > 10)
                                _log.Debug("DocSearch está demorando para responder, talvez o serviço possa estar parado.");

                            System.Threading.Thread.Sleep(3000);
                            waitingCount++;
                            return false;
                        }
                        else
                            waitingCount = 0;

                        // Every returned body is integrated separately, and each success or
                        // failure queues one message per positive log document id.
                        if (integrationData != null && integrationData.Count > 0)
                        {
                            foreach (string integrationBody in integrationData)
                            {
                                // A body for event type 110111 or a retCancCTe return is
                                // integrated as a cancellation when the job option
                                // IntegrateCancEventsAsCanc is set; the changed type stays in
                                // place for the following bodies.
                                if (integrationBody.Contains("<tpEvento>110111</tpEvento>") || integrationBody.Contains("retCancCTe"))
                                {
                                    if (((TorrelioCteJobVO)_processorDTO.TorrelioJob).JobConfigXmlObject.Fields.IntegrateCancEventsAsCanc)
                                    {
                                        erpIntegrationType = ERPCallEnum.ReturnCancel;
                                    }
                                }

                                // The job's own FileIntegration and integration connection id (-1
                                // when the job has none) are passed so the manager can choose the
                                // output.
                                bool integrateStatus = _erpIntegrationManager.Integrate(job, job.FileIntegration, integrationBody, erpIntegrationType, idConnection, _log);

                                if (integrateStatus)
                                {
                                    processStatus = processStatus && processStatus;

                                    // Success messages are not queued once a key has produced no
                                    // data earlier in the round.
                                    if (!ConsultationWithoutProcess)
                                    {
                                        foreach (long logdocid in logDocIds.Where(logdocid => logdocid > 0))
                                        {
                                            LogDocumentVO logDocument = new LogDocumentVO();
                                            logDocument.Id = logdocid;
                                            Messages sm = GetSucessMessage(erpIntegrationType);
                                            trans.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Sucesso, sm.GetHashCode(), null, msgType));
                                        }
                                    }
                                }
                                else
                                {
                                    // On failure the error message type is chosen from the current
                                    // integration type, as GetSucessMessage is on the success
                                    // path.
                                    processStatus = false;
                                    foreach (long logdocid in logDocIds)
                                    {
                                        if (logdocid > 0)
                                        {
                                            LogDocumentVO logDocument = new LogDocumentVO();
                                            logDocument.Id = logdocid;
                                            Messages em = GetErrorMessage(erpIntegrationType);
                                            trans.AddMethod(() => _servicesPool.LogDocumentMessageService.InsertLogMessage(process, logDocument, MessageKindEnum.Geral, StatusMessages.Erro, em.GetHashCode(), null, msgType));
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An empty result is not an error: the status is left as it is, and
                            // the key is recorded as a query without a process.
                            processStatus = processStatus && true;
                            ConsultationWithoutProcess = true;
                        }
                    }
                }
                catch (JalvaTec.eForms.VO.SEFAZConsultException)
                {
                    // A SEFAZ query failure is handled by queuing a new WITHOUTAUTH integration
                    // process for the document so the query is retried later; this does not change
                    // processStatus.
                    _log.DebugFormat("Criando integração de erro de consulta para o documento {0}, processo {1}", documentKey, _processorDTO.ProcessID);

                    LogDocumentVO errLogDoc = _databaseFacade.InvokeSingleMethod(() =>
                                _servicesPool.LogDocumentService.FindLogDocumentByKey(_processorDTO.TorrelioJob.Id, documentKey));

                    // Without a matching log document nothing can be attached to a new process, so
                    // the key is skipped.
                    if (errLogDoc == null)
                    {
                        _log.DebugFormat("Nenhum documento com a chave {0} foi encontrado na base. O processo de integração de erro será descartado", documentKey);
                        continue;
                    }

                    // A separate transaction manager is used and committed at once, so the retry
                    // process is stored even if the main transaction later fails.
                    ITransactionMethodsManager tr = (ITransactionMethodsManager)SpringContextManager.Instance.GetObject("TransactionMethodsManager");
                    ProcessVO integrationProcess = FillIntegrationProcess(errLogDoc);

                    // The process is created with NotProcessed status so that it is picked up
                    // again.
                    _integrationHelper.CreateIntegrationProcess(_processorDTO.TorrelioJob, integrationProcess, ProcessorEnum.WITHOUTAUTH, tr, ProcessStatusEnum.NotProcessed);
                    _databaseFacade.InvokeTransactionMethods(tr, FlushMode.Auto);


                }
                catch (Exception ex)
                {
                    // Any other exception is logged with the integration data gathered so far,
                    // marks the process as Error, and moves on to the next key.
                    _log.ErrorFormat("Erro fazendo {0} do documento {1}, processo {2} - Conteúdo: {3} - Detalhes: {4}", stringProcessType, documentKey, _processorDTO.ProcessID, integrationData, ExceptionHelper.FormatExceptionMsg(ex));
                    processStatus = false;
                }
            }

            // Invalid keys are still sent to the ERP, but their results are not checked, they
            // queue no log messages, and they do not affect the process status; an exception here
            // is not caught, so it leaves the method before the transaction is committed.
            foreach (string documentKey in invalidKeys)
            {
                IList<string> integrationData = null;
                long idConnection = -1;
                string fileIntegration = string.Empty;
                if (((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).Integration != null)
                    idConnection = ((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).Integration.Id;
                fileIntegration = ((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).FileIntegration;

                // This uses whatever integration type the valid-key loop left in
                // erpIntegrationType, and the DocSearch wait flag is not checked here.
                integrationData = GetIntegrationData(ref erpIntegrationType, documentKey);

                if (integrationData != null && integrationData.Count > 0)
                {
                    foreach (string integrationBody in integrationData)
                    {
                        _erpIntegrationManager.Integrate(_processorDTO.TorrelioJob, fileIntegration, integrationBody,
                            erpIntegrationType, idConnection, _log);
                    }
                }
            }

            // Any failure recorded above makes the whole process Error; otherwise it is Processed.
            process.ProcessStatus = processStatus ? ProcessStatusEnum.Processed : ProcessStatusEnum.Error;
            // AddMethodOnTop puts the status update ahead of the queued log messages so that it
            // runs first when the transaction is executed.
            trans.AddMethodOnTop(() => _servicesPool.ProcessService.SetProcessStatus(process.Id, process.ProcessStatus));
            // Runs every queued method, the status update and all message inserts, in one
            // transaction with automatic flush.
            _databaseFacade.InvokeTransactionMethods(trans, FlushMode.Auto);

            return true;
        }

        /// <summary>
        /// Removes each invalid key from the working list so it is not integrated twice; the
        /// invalid list itself is left unchanged for the final loop.
        /// </summary>
        private void RemoveInvalidKeys(List<string> documentKeys, List<string> invalidKeys)
        {
            foreach (string invalidKey in invalidKeys)
            {
                if (documentKeys.Contains(invalidKey))
                {
                    documentKeys.Remove(invalidKey);
                }
            }
        }

        /// <summary>
        /// Builds the process record used to retry a SEFAZ query: WITHOUTAUTH kind, bound to the
        /// failed log document, the current job and its output connection.
        /// </summary>
        private ProcessVO FillIntegrationProcess(LogDocumentVO logDoc)
        {
            ProcessVO process = new ProcessVO();
            process.LogDocument = logDoc;
            process.Job = _processorDTO.TorrelioJob;
            process.Kind = ProcessorEnum.WITHOUTAUTH;
            // Error is set here, and CreateIntegrationProcess is also given NotProcessed as an
            // explicit status.
            process.ProcessStatus = ProcessStatusEnum.Error;
            process.Connection = _processorDTO.TorrelioJob.TorrelioLinkComponent.OutputConnection;
            return process;
        }

        /// <summary>
        /// Maps the tpConsulta element to CTeConsultTypeEnum when it holds an integer from 0 to 5;
        /// a missing, non-numeric or out-of-range value, or XML that cannot be parsed, falls back
        /// to WebService.
        /// </summary>
        private CTeConsultTypeEnum GetConsultType(string xml)
        {
            try
            {
                XDocument eXml = XDocument.Parse(xml);
                int value = 0;
                if (int.TryParse(eXml.FindElement("tpConsulta").ValueOrDefault(), out value) && value.IsIn(0, 1, 2, 3, 4, 5))
                {
                    return (CTeConsultTypeEnum)value;
                }
                else
                {
                    return CTeConsultTypeEnum.WebService;
                }
            }
            catch (Exception)
            {
                return CTeConsultTypeEnum.WebService;
            }
        }

        /// <summary>
        /// Builds the list of XML bodies to send to the ERP for one key, chosen by the processor
        /// type. Most cases add a single row with a fixed code and text; others read statuses or
        /// messages from the database, query SEFAZ or DocSearch, or re-run validation. The method
        /// may change erpIntegrationType by ref, sets _waitingForDocSearch, and can overwrite
        /// _processorDTO.eXml and eAutXml.
        /// </summary>
        public override IList<string> GetIntegrationData(ref ERPCallEnum erpIntegrationType, string documentkey)
        {
            IList<string> listResultRow = new List<string>();
            string newAutNumber = string.Empty;
            string cabVersionEvent = string.Empty;
            string cabVersionNullify = string.Empty;
            string CNPJNumber = JalvaTec.eForms.Services.Util.DocKeyHelper.GetCNPJFromDocumentKey(documentkey);

            // All of these come from the job's output connection, which must be a CteConnectionVO,
            // and the value read from AmbientType is passed to the helpers as newAutNumber.
            newAutNumber = ((CteConnectionVO)_processorDTO.TorrelioJob.TorrelioLinkComponent.OutputConnection).AmbientType.ToString();
            cabVersionEvent = ((CteConnectionVO)_processorDTO.TorrelioJob.TorrelioLinkComponent.OutputConnection).CabVersionEvent;
            cabVersionNullify = ((CteConnectionVO)_processorDTO.TorrelioJob.TorrelioLinkComponent.OutputConnection).CabVersionNullify;

            TorrelioCteJobVO job = _processorDTO.TorrelioJob as TorrelioCteJobVO;
            // XML integration is assumed when the integration config's file type is "xml" in any
            // case; Default integrations read FileType, and every other type is cast to
            // DatabaseIntegrationVO and reads TypeFile.
            bool integrateAutXmls = (job.Integration.Type == IntegrationType.Default ? ((DefaultIntegrationVO)job.Integration).Config.Fields.FileType.ToLower() : ((DatabaseIntegrationVO)job.Integration).Config.Fields.TypeFile.ToLower()) == "xml";
            // Proc wrapping of returns (procCTe, procEvento, procInut) is used only when the job
            // asks for it and the integration also outputs XML.
            bool integrateProcEvent = job.JobConfigXmlObject.Fields.IntegrateProc && integrateAutXmls;

            // Process types that match no case return an empty list, which CallIntegration treats
            // as a query without a process.
            switch (_processorDTO.ProcessType)
            {
                // These cancel-style rejections need no lookup: each passes a fixed code and
                // message to GetCancelXmlERP with the event header version.
                case ProcessorEnum.RETURNSUBSTITUTION:
                    listResultRow.Add(_xmlHelperCTe.GetCancelXmlERP(documentkey, cabVersionEvent, "001", "Tempo limite para cancelamento esgotado", null, newAutNumber));
                    break;
                case ProcessorEnum.ERRORCANCSUBSTITUTION:
                    listResultRow.Add(_xmlHelperCTe.GetCancelXmlERP(documentkey, cabVersionEvent, "11", "Erro na conversão do arquivo de cancelamento", null, newAutNumber));
                    break;
                case ProcessorEnum.REPROCESSKEYVALIDATION:
                    listResultRow.Add(_xmlHelperCTe.GetCancelXmlERP(documentkey, cabVersionEvent, "15", "Documento reenviado pelo ERP", null, newAutNumber));
                    break;
                case ProcessorEnum.REPROCESSCANC:
                    listResultRow.Add(_xmlHelperCTe.GetCancelXmlERP(documentkey, cabVersionEvent, "18", "Documento em processamento", null, newAutNumber));
                    break;
                case ProcessorEnum.EVENT_NOT_REGISTERED:
                    listResultRow.Add(_xmlHelperCTe.GetCancelXmlERP(documentkey, cabVersionEvent, "28", "Evento não cadastrado", null, newAutNumber));
                    break;
                case ProcessorEnum.INVALIDSEQUENCE:
                    listResultRow.Add(_xmlHelperCTe.GetCancelXmlERP(documentkey, cabVersionEvent, "29", "Sequencial do evento não permitido", null, newAutNumber));
                    break;
                // Send-style rejections use GetSendXmlERP with a fixed code and the tpEmis taken
                // from the key.
                case ProcessorEnum.AUTHORIZATIONNOTIFICATIONERROR:
                    listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 10, "Erro no processamento", newAutNumber, GetTpEmis(documentkey)));
                    break;
                case ProcessorEnum.EVENTNOTIFICATIONERROR:
                    listResultRow.Add(_xmlHelperCTe.GetEventXmlERP(documentkey, 35, "Erro no processamento do evento", newAutNumber, _processorDTO.eXml, null, CNPJNumber));
                    break;
                case ProcessorEnum.REPROCESSCTE:
                    listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 15, "Documento reenviado pelo ERP", newAutNumber, GetTpEmis(documentkey)));
                    break;
                case ProcessorEnum.SERIESNOTINCONTINGENCY:
                    listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 16, "Série de contingência não cadastrada", newAutNumber, GetTpEmis(documentkey)));
                    break;
                case ProcessorEnum.ABORTEDCTE:
                    listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 17, "Documento já abortado", newAutNumber, GetTpEmis(documentkey)));
                    break;
                case ProcessorEnum.ABORTADDSEND:
                    listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 18, "Documento em processamento", newAutNumber, GetTpEmis(documentkey)));
                    break;
                case ProcessorEnum.ABORTSENDCTG:
                case ProcessorEnum.ABORTSENDEPEC:
                    listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 19, "Documento pendente de envio abortado", newAutNumber, GetTpEmis(documentkey)));
                    break;
                case ProcessorEnum.ABORTTRANSMCTG:
                case ProcessorEnum.ABORTTRANSMEPEC:
                    listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 20, "Documento pendente de retorno abortado", newAutNumber, GetTpEmis(documentkey)));
                    break;
                case ProcessorEnum.NETNAMERESERVEDFORCTG:
                    listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 21, "Série reservada para contingência", newAutNumber, GetTpEmis(documentkey)));
                    break;
                case ProcessorEnum.CONTENTEVENTINCORRECT:
                    listResultRow.Add(_xmlHelperCTe.GetEventXmlERP(documentkey, 31, "Evento com conteúdo incorreto", newAutNumber, _processorDTO.eXml, null, CNPJNumber));
                    break;
                // Key conflicts report the previous document that has the same number: every log
                // document found for the key is loaded, and the last one left after filtering is
                // used as the reference.
                case ProcessorEnum.KEYCONFLICT:
                case ProcessorEnum.COMPLEMENTAKEYAVIATION:
                case ProcessorEnum.RETURNAUTHORIZATION:
                    List<LogDocumentVO> logList = new List<LogDocumentVO>();
                    if (!string.IsNullOrEmpty(documentkey))
                    {
                        logList = _databaseFacade.InvokeSingleMethod(() =>
                            _servicesPool.LogDocumentService.FindAllLogDocumentByDocumentNumber(_processorDTO.TorrelioJob.Id, documentkey));
                    }
                    // Drops the current document, documents with UserComplementary status, and
                    // documents whose characters 4-5 are "01" with equal characters 27-34 and
                    // 35-42 if they have a nullify process; the cheap checks run before the
                    // database queries.
                    logList.RemoveAll(doc =>
                    {
                        if (doc.Id == _processorDTO.LogDocID)
                            return true;
                        if (_databaseFacade.InvokeSingleMethod(() =>
                                _servicesPool.LogDocumentStatusService.HasStatus(doc.Id, LogDocumentStatusEnum.UserComplementary)))
                            return true;

                        // These offsets apply to the stored key including its prefix, so a stored
                        // key shorter than 43 characters makes Substring throw.
                        string keyCode = doc.DocumentKey.Substring(4, 2);
                        string firstNumber = doc.DocumentKey.Substring(27, 8);
                        string secondNumber = doc.DocumentKey.Substring(35, 8);
                        if (keyCode == "01" && firstNumber == secondNumber)
                            return _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.HasNullifyProcess(doc.Id));
                        return false;
                    });
                    // Relies on at least one document being left; an empty list makes the indexer
                    // throw ArgumentOutOfRangeException, which CallIntegration's general catch
                    // logs as a failure.
                    LogDocumentVO refLog = logList[logList.Count - 1];

                    // The same code 22 is sent in three forms: a send return with a protocol of
                    // fifteen zeros, an event return, or a cancel return, all quoting the
                    // reference key.
                    if (_processorDTO.ProcessType == ProcessorEnum.KEYCONFLICT)
                        listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 22, "Chave de acesso diverge da chave anterior", newAutNumber, refLog.DocumentKey, GetTpEmis(documentkey), "000000000000000"));
                    else if (_processorDTO.ProcessType == ProcessorEnum.RETURNAUTHORIZATION)
                        listResultRow.Add(_xmlHelperCTe.GetEventXmlERP(documentkey, 22, "Chave de acesso diverge da chave anterior", newAutNumber, _processorDTO.eXml, refLog.DocumentKey, CNPJNumber));
                    else
                        listResultRow.Add(_xmlHelperCTe.GetCancelXmlERP(documentkey, cabVersionEvent, "22", "Chave de acesso diverge da chave anterior", refLog.DocumentKey, newAutNumber));

                    break;
                case ProcessorEnum.INVALIDCERTIFICATEEXPIRY:
                    listResultRow.Add(_xmlHelperCTe.GetCancelXmlERP(documentkey, cabVersionEvent, "27", "Documento bloqueado por expiração de certificado", null, newAutNumber));
                    break;
                case ProcessorEnum.INCONSISTENTNODELICENSE:
                    listResultRow.Add(_xmlHelperCTe.GetCancelXmlERP(documentkey, cabVersionEvent, "34", "Não foi possível assinar o documento", null, newAutNumber));
                    break;
                case ProcessorEnum.NOTAUTHQUERY:
                    listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 24, "Documento não consta na base de processamento", newAutNumber, GetTpEmis(documentkey)));
                    break;
                case ProcessorEnum.PENDINGAUTHQUERY:
                    listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 25, "Documento está pendente de envio", newAutNumber, GetTpEmis(documentkey)));
                    break;
                case ProcessorEnum.PENDINGAUTHETURNQUERY:
                    listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 26, "Documento está pendente de retorno", newAutNumber, GetTpEmis(documentkey)));
                    break;
                case ProcessorEnum.INVALIDLICENSEQUERY:
                    listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 27, "Documento bloqueado por expiração de certificado", newAutNumber, GetTpEmis(documentkey)));
                    break;
                case ProcessorEnum.INCONSISTENTNODELICENSEQUERY:
                    listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 36, "Falha de comunicação com o AD-e", newAutNumber, GetTpEmis(documentkey)));
                    break;
                case ProcessorEnum.EXPIREDLICENSEQUERY:
                    listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 37, "Licença está expirada, favor contatar o responsável pela solução", newAutNumber, GetTpEmis(documentkey)));
                    break;
                case ProcessorEnum.INVALIDLICENSEREGISTEREDCNPJ:
                    listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 38, "CNPJ não está contemplado no licenciamento", newAutNumber, GetTpEmis(documentkey)));
                    break;
                case ProcessorEnum.USERCOMPLEMENTARYCTE:
                    RelatedDocumentVO logRelDocSub = _databaseFacade.InvokeSingleMethod(() =>
                        _servicesPool.RelatedDocumentService.GetRelatedDocumentForSubstitutionIntegration(_processorDTO.LogDocID, _processorDTO.TpEmis));

                    listResultRow.Add(_xmlHelperCTe.GetAbortXml(documentkey, logRelDocSub.LogDocument.DocumentKey));
                    break;
                // These process types already carry the return XML in eAutXml, which is sent as it
                // is.
                case ProcessorEnum.CTEAUTHORIZATION:
                case ProcessorEnum.GETAUTHORIZATION:
                case ProcessorEnum.GETLINK:
                case ProcessorEnum.ADEEXPORT:
                    listResultRow.Add(_processorDTO.eAutXml);
                    break;
                case ProcessorEnum.CTEPROCAUHORIZATION:
                    // When eAutXml is empty, the stored RetXml of the process data is loaded and
                    // written back into the DTO, so later calls reuse it.
                    if (string.IsNullOrWhiteSpace(_processorDTO.eAutXml))
                    {
                        ProcessDataVO retAutCTE = _databaseFacade.InvokeSingleMethod(()
                            => _servicesPool.ProcessDataService.GetById(_processorDTO.ProcessDataID));
                        _processorDTO.eAutXml = retAutCTE.RetXml;
                    }
                    // With proc integration enabled, the sent CT-e and its return are combined
                    // into one document; otherwise only the return is sent.
                    if (integrateProcEvent)
                        listResultRow.Add(_xmlHelperCTe.CreateProcCTe(_processorDTO.eXml, _processorDTO.eAutXml));
                    else
                    {
                        listResultRow.Add(_processorDTO.eAutXml);
                    }

                    break;
                // Same lazy loading and proc choice as the authorization case, but builds an event
                // proc from the event XML and its return.
                case ProcessorEnum.CTEPROCEVENTO:
                    if (string.IsNullOrWhiteSpace(_processorDTO.eAutXml))
                    {
                        ProcessDataVO retAutCTE = _databaseFacade.InvokeSingleMethod(()
                            => _servicesPool.ProcessDataService.GetById(_processorDTO.ProcessDataID));
                        _processorDTO.eAutXml = retAutCTE.RetXml;
                    }
                    if (integrateProcEvent)
                        listResultRow.Add(_xmlHelperCTe.CreateProcEventoCTe(_processorDTO.eXml, _processorDTO.eAutXml));
                    else
                        listResultRow.Add(_processorDTO.eAutXml);
                    break;
                // No lazy load here: eAutXml must already hold the return before the nullify proc
                // is built.
                case ProcessorEnum.NULLIFYCTE:
                case ProcessorEnum.NULLIFYAUTCTE:
                    if (integrateProcEvent)
                        listResultRow.Add(_xmlHelperCTe.CreateProcInutCTe(_processorDTO.eXml, _processorDTO.eAutXml));
                    else
                        listResultRow.Add(_processorDTO.eAutXml);
                    break;
                case ProcessorEnum.ADE:
                    listResultRow.Add(_xmlHelperCTe.ConvertADeReturn(_processorDTO.eAutXml));
                    break;
                // Query results report the newest status of the kind that matches the query, with
                // a protocol taken from the return when one exists.
                case ProcessorEnum.NULLIFYQUERY:
                case ProcessorEnum.AUTHORIZATIONQUERY:
                case ProcessorEnum.CANCQUERY:
                case ProcessorEnum.EVENTQUERY:
                case ProcessorEnum.INVALIDMODELQUERY:
                    // Authorized is the default and stays in place for AUTHORIZATIONQUERY; the
                    // other four query types map to Rejected, AutoReprocess, ModelRejection and
                    // Cancelled.
                    LogDocumentStatusEnum specifcStatus = LogDocumentStatusEnum.Authorized;
                    switch (_processorDTO.ProcessType)
                    {
                        case ProcessorEnum.EVENTQUERY:
                            specifcStatus = LogDocumentStatusEnum.Rejected;
                            break;
                        case ProcessorEnum.NULLIFYQUERY:
                            specifcStatus = LogDocumentStatusEnum.AutoReprocess;
                            break;
                        case ProcessorEnum.INVALIDMODELQUERY:
                            specifcStatus = LogDocumentStatusEnum.ModelRejection;
                            break;
                        case ProcessorEnum.CANCQUERY:
                            specifcStatus = LogDocumentStatusEnum.Cancelled;
                            break;
                    }

                    List<LogDocumentStatusVO> statusList;
                    // Authorization queries look only at statuses recorded by a CTEPRODUCTION
                    // process; the other queries accept any status of the kind.
                    if (_processorDTO.ProcessType == ProcessorEnum.AUTHORIZATIONQUERY)
                        statusList = _databaseFacade.InvokeSingleMethod(()
                            => _servicesPool.LogDocumentStatusService.FindLastLogDocumentStatusByKindAndProcessKind(_processorDTO.LogDocID, ProcessorEnum.CTEPRODUCTION, specifcStatus));
                    else
                        statusList = _databaseFacade.InvokeSingleMethod(()
                            => _servicesPool.LogDocumentStatusService.FindAllLogDocumentStatusByKind(_processorDTO.LogDocID, specifcStatus));
                    // Newest first, so element 0 is the latest status.
                    statusList = statusList.OrderByDescending(x => x.StatusDate).ToList();

                    string xml = _processorDTO.eAutXml;
                    // Falls back to fifteen zeros when there is no return XML or it has no nProt.
                    string stringProt = !string.IsNullOrEmpty(xml) ? XDocument.Parse(xml).FindElement("nProt").ValueOrDefault() : string.Empty;
                    stringProt = string.IsNullOrEmpty(stringProt) ? "000000000000000" : stringProt;
                    MessageKindEnum messageKind = MessageKindEnum.CTe;
                    // With no status of the kind no row is produced, only a debug log, and
                    // CallIntegration then treats the key as having no data.
                    if (statusList.Count > 0)
                    {
                        string queryMessage = _databaseFacade.InvokeSingleMethod(() =>
                            _servicesPool.LogDocumentMessageService.FindMsgDescriptionByCode(_processorDTO.LogDocID, statusList[0].CStat, messageKind));

                        int queryCStat = statusList[0].CStat;
                        // When no stored message text exists the overload that takes the log
                        // document id and protocol is used; with stored text the text is sent with
                        // a zero protocol.
                        if (string.IsNullOrEmpty(queryMessage))
                            listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, queryCStat, newAutNumber, _processorDTO.LogDocID, GetTpEmis(documentkey), stringProt));
                        else
                            listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, queryCStat, queryMessage, newAutNumber, null, GetTpEmis(documentkey), "000000000000000"));
                    }
                    else
                        _log.DebugFormat("Não será criado processo de integração, pois o documento com LogDocId {0} e Kind {1} não existem na tabela de status.", _processorDTO.LogDocID, specifcStatus.GetHashCode());

                    break;
                // Notifies the latest Authorized or Rejected status; when the key's tpEmis is "4"
                // the status looked for is EPECAuthorized instead of Authorized.
                case ProcessorEnum.AUTHORIZATIONNOTIFICATION:
                    string notificationTpEmis = GetTpEmis(documentkey);

                    // FindAllLogDocumentStatusByKind is called here with two kinds, and the newest
                    // of either becomes the reported status.
                    List<LogDocumentStatusVO> statusSendList = _databaseFacade.InvokeSingleMethod(()
                        => _servicesPool.LogDocumentStatusService.FindAllLogDocumentStatusByKind(_processorDTO.LogDocID, notificationTpEmis.Equals("4") ? LogDocumentStatusEnum.EPECAuthorized : LogDocumentStatusEnum.Authorized, LogDocumentStatusEnum.Rejected));
                    statusSendList = statusSendList.OrderByDescending(x => x.StatusDate).ToList();

                    if (statusSendList.Count > 0)
                    {
                        int notificationCStat = statusSendList[0].CStat;
                        // A parent related document, when there is one, takes over the key and
                        // tpEmis in the row, so the ERP receives the status under the parent's
                        // key.
                        RelatedDocumentVO parentRelatedDoc = _servicesPool.RelatedDocumentService.GetParentRelatedDocumentByLogDocId(_processorDTO.LogDocID);
                        string notificationMessage = _databaseFacade.InvokeSingleMethod(() =>
                            _servicesPool.LogDocumentMessageService.FindMsgDescriptionByCode(_processorDTO.LogDocID, notificationCStat, MessageKindEnum.CTe));

                        // Both branches send a protocol of fifteen zeros; only the message source
                        // differs.
                        if (parentRelatedDoc != null)
                        {
                            if (string.IsNullOrEmpty(notificationMessage))
                                listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(parentRelatedDoc.LogDocument.DocumentKey, notificationCStat, newAutNumber, _processorDTO.LogDocID, GetTpEmis(parentRelatedDoc.LogDocument.DocumentKey), "000000000000000"));
                            else
                                listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(parentRelatedDoc.LogDocument.DocumentKey, notificationCStat, notificationMessage, newAutNumber, null, GetTpEmis(parentRelatedDoc.LogDocument.DocumentKey), "000000000000000"));
                        }
                        else
                        {
                            listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, notificationCStat, newAutNumber, _processorDTO.LogDocID, notificationTpEmis, "000000000000000"));
                        }
                    }
                    else
                    {
                        _log.DebugFormat("Não será criado processo de integração, pois o documento com LogDocId {0} e Kind {1} não existem na tabela de status.", _processorDTO.LogDocID, notificationTpEmis.Equals("4") ? LogDocumentStatusEnum.EPECAuthorized.GetHashCode() : LogDocumentStatusEnum.Authorized.GetHashCode());
                    }

                    break;
                // Cancel authorizations read Authorized statuses, and cancel-event authorizations
                // read Cancelled ones.
                case ProcessorEnum.CANCAUTHORIZATION:
                case ProcessorEnum.CANCEVENTAUTHORIZATION:
                    LogDocumentStatusEnum specifcCancStatus = LogDocumentStatusEnum.Authorized;
                    if (_processorDTO.ProcessType == ProcessorEnum.CANCEVENTAUTHORIZATION)
                        specifcCancStatus = LogDocumentStatusEnum.Cancelled;
                    List<LogDocumentStatusVO> cancStatusList = _databaseFacade.InvokeSingleMethod(()
                        => _servicesPool.LogDocumentStatusService.FindAllLogDocumentStatusByKind(_processorDTO.LogDocID, specifcCancStatus));

                    // With no status the row is sent with code 999 and the CTe200 message
                    // factory's text for it, dated now.
                    if (cancStatusList == null || !cancStatusList.Any())
                    {
                        int defaultCancCStat = 999;
                        listResultRow.Add(_xmlHelperCTe.GetCancelXmlERP(documentkey, defaultCancCStat, cabVersionEvent, newAutNumber, DateTime.Now, MessageFactory.CTe200.GetMessage(defaultCancCStat)));
                    }
                    else
                    {
                        // Element 0 is taken in the order the service returns, without the date
                        // sort used by the query cases.
                        int cancCStat = cancStatusList[0].CStat;
                        string cancMessage = _databaseFacade.InvokeSingleMethod(()
                            => _servicesPool.LogDocumentMessageService.FindMsgDescriptionByCode(_processorDTO.LogDocID, cancCStat, MessageKindEnum.CTe));
                        if (string.IsNullOrEmpty(cancMessage))
                            listResultRow.Add(_xmlHelperCTe.GetCancelXmlERP(documentkey, cancCStat, cabVersionEvent, newAutNumber, DateTime.Now, MessageFactory.CTe200.GetMessage(cancCStat)));
                        else
                            listResultRow.Add(_xmlHelperCTe.GetCancelXmlERP(documentkey, cancCStat, cabVersionEvent, newAutNumber, DateTime.Now, cancMessage));
                    }
                    break;
                // Rebuilds the conversion error list for a reprocessed document so the ERP
                // receives the original errors again.
                case ProcessorEnum.CONVERSIONERRORREPROCESS:
                    ProcessVO originalProcess = null;
                    // For a contingency document that must wait for authorization and is not yet
                    // ContingencyAuthorized, the original data is taken from the parent document's
                    // CTEPRODUCTION process, and its key replaces the key being reported.
                    if (_contingencyHelper.IsContingency(processor.TpEmis)
                        && _contingencyHelper.ShouldAwaitAuthorizationOrForbidden(processor.TorrelioJob as TorrelioCteJobVO)
                        && !_servicesPool.LogDocumentStatusService.HasStatus(processor.LogDocID, LogDocumentStatusEnum.ContingencyAuthorized))
                    {
                        LogDocumentVO parentLogDoc = _databaseFacade.InvokeSingleMethod(()
                            => _servicesPool.RelatedDocumentService.GetParentLogDoc(processor.LogDocID));
                        ProcessVO cteSendProcess = _databaseFacade.InvokeSingleMethod(()
                            => _servicesPool.ProcessService.GetProcessByLogDocumentAndProcessorKind(parentLogDoc.Id, ProcessorEnum.CTEPRODUCTION));
                        // documentkey is a parameter, so the new key applies only to the rows
                        // built in this call, including the tpEmis and bar code post-processing
                        // below.
                        documentkey = cteSendProcess.LogDocument.DocumentKey;
                        originalProcess = _databaseFacade.InvokeSingleMethod(()
                            => _servicesPool.ProcessService.GetById(cteSendProcess.RegistryProcess.Id));
                        originalProcess.ProcessData = _databaseFacade.InvokeSingleMethod(()
                            => _servicesPool.ProcessDataService.GetById(originalProcess.ProcessDataId));
                    }
                    else
                    {
                        originalProcess = _databaseFacade.InvokeSingleMethod(()
                            => _servicesPool.ProcessService.GetById(_processorDTO.RegistryProcessID));
                        originalProcess.ProcessData = _databaseFacade.InvokeSingleMethod(()
                            => _servicesPool.ProcessDataService.GetById(originalProcess.ProcessDataId));
                    }

                    // XML inputs are re-validated against the XSD schemas; other inputs are
                    // re-parsed through the TXT adapter.
                    Dictionary<string, string> modalSchemas = new Dictionary<string, string>();
                    if (_processorDTO.InputFileName.ToLower().EndsWith(".xml"))
                    {
                        string schemaPrefix;
                        // A batch (enviCTe) input is validated against the enviCTe schema, and a
                        // single CT-e against the cte schema.
                        if (_processorDTO.eXml.Contains("<enviCTe"))
                            schemaPrefix = "\\enviCTe_v";
                        else
                            schemaPrefix = "\\cte_v";

                        XmlCTeSendValidation sendValidation = new XmlCTeSendValidation();
                        CteConnectionVO cteConnection = (CteConnectionVO)_processorDTO.TorrelioJob.TorrelioLinkComponent.OutputConnection;
                        string schemaVersion = cteConnection.CabVersionSynchronous;
                        string schemaFolder = RegConfig.Instance.ConnectorFolder + "\\schemas\\cte\\" + schemaVersion;
                        // Picks the subfolder whose name sorts last as a string under
                        // schemas\cte\<version>; if the version folder does not exist,
                        // GetDirectories throws.
                        string lastSchemaFolder = Directory.GetDirectories(schemaFolder).OrderByDescending(x => x).FirstOrDefault();
                        modalSchemas.Add("01", lastSchemaFolder + "\\cteModalRodoviario_v" + schemaVersion + ".xsd");
                        modalSchemas.Add("02", lastSchemaFolder + "\\cteModalAereo_v" + schemaVersion + ".xsd");
                        modalSchemas.Add("03", lastSchemaFolder + "\\cteModalAquaviario_v" + schemaVersion + ".xsd");
                        modalSchemas.Add("04", lastSchemaFolder + "\\cteModalFerroviario_v" + schemaVersion + ".xsd");
                        modalSchemas.Add("05", lastSchemaFolder + "\\cteModalDutoviario_v" + schemaVersion + ".xsd");
                        // Modal schemas are registered by modal code, and the multimodal schema
                        // "06" only when the synchronous version is not "1.04".
                        if (schemaVersion != "1.04")
                            modalSchemas.Add("06", lastSchemaFolder + schemaVersion.Replace(".", "") + "\\cteMultiModal_v" + schemaVersion + ".xsd");

                        // The stored input is decompressed before validation, so validation sees
                        // the raw XML.
                        sendValidation.Content = Compression.DeCompress(_processorDTO.eXml);
                        sendValidation.SchemaPath = lastSchemaFolder + schemaPrefix + schemaVersion + ".xsd";
                        sendValidation.ModalSchemaPath = modalSchemas;
                        sendValidation.Validate();

                        // Each schema error becomes a TransformError carrying the line, full path,
                        // parent, element name and message, the form the conversion error XML
                        // expects.
                        List<TransformError> transformErrors = new List<TransformError>();
                        foreach (AbstractErrorResult validationError in sendValidation.Result.GetErrors())
                        {
                            string parent = string.Empty;
                            IHierarchyInfo hierarchy = validationError.Element;
                            if (hierarchy.Parent != null)
                            {
                                parent = hierarchy.Parent;
                            }
                            ILineInfo lineInfo = validationError.Element;
                            transformErrors.Add(new TransformError(lineInfo.LineNumber, hierarchy.FullPath, parent, validationError.Element.Name, validationError.Message));
                        }
                        listResultRow.Add(HelperXml.GetConversionErrorIntegrationXml(documentkey, _processorDTO.InputFileName, transformErrors));
                    }
                    else
                    {
                        // The adapter is taken from the Spring context and given the original
                        // legacy document and file name, with send validation on, so that Parse
                        // fills ConversionErrors.
                        IConvertTXTAdapter originalAdapter = (IConvertTXTAdapter)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetAdapterNameByType(AdapterTypeEnum.CTeConvertTXTAdapter));
                        originalAdapter.TorrelioJob = processor.TorrelioJob;
                        originalAdapter.Document = originalProcess.ProcessData.DocumentLegacy;
                        originalAdapter.DocumentPath = originalProcess.ProcessData.ProcessFileName.ToLower();
                        originalAdapter.ValidateSendDocuments = true;
                        // A trailing FileFinalTag, ignoring trailing whitespace, is cut from its
                        // last occurrence to the end; for "...|FIM\r\n" with tag "FIM", "FIM\r\n"
                        // is removed.
                        if (!string.IsNullOrEmpty(((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).FileFinalTag))
                            if (originalAdapter.Document.TrimEnd().EndsWith(((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).FileFinalTag))
                                originalAdapter.Document = originalAdapter.Document.Remove(originalAdapter.Document.LastIndexOf(((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).FileFinalTag));
                        originalAdapter.Parse();

                        listResultRow.Add(_xmlHelperCTe.GetConversionErrorIntegrationXml(documentkey, originalProcess.ProcessData.ProcessFileName, originalAdapter.ConversionErrors));
                    }
                    break;
                // Re-validates the input against cte_v<version>.xsd directly under the version
                // folder and reports every error to the ERP.
                case ProcessorEnum.SCHEMAVALIDATIONERROR:
                    XmlValidation schemaValidation = null;
                    CteConnectionVO schemaConnection = _processorHelperCTe.GetConnection(processor);
                    string syncVersion = schemaConnection.CabVersionSynchronous;
                    // Unlike CONVERSIONERRORREPROCESS, this path does not look for the newest
                    // subfolder.
                    string schemaPath = RegistryConfiguration.Instance.ConnectorFolder + "\\schemas\\cte\\" + syncVersion + "\\cte_v" + syncVersion + ".xsd";
                    ValidatorHelper validatorHelper = new ValidatorHelper();
                    validatorHelper.ValidateSendCTeXML(schemaPath, _processorDTO.eXml, ref schemaValidation, syncVersion);

                    List<DocumentErrorModel> schemaErrors = new List<DocumentErrorModel>();
                    if (schemaValidation.Result.Exception != null)
                        schemaErrors.Add(new DocumentErrorModel() { Line = 0, IdGroup = "", Group = "", Tag = "", Exception = "Erro ao validar o arquivo", Description = schemaValidation.Result.Exception.Message });

                    foreach (AbstractErrorResult schemaError in schemaValidation.Result.GetErrors())
                    {
                        string parent = string.Empty;
                        IHierarchyInfo hierarchy = schemaError.Element;
                        if (hierarchy.Parent != null)
                        {
                            parent = hierarchy.Parent;
                        }
                        ILineInfo lineInfo = schemaError.Element;
                        schemaErrors.Add(new DocumentErrorModel() { Line = lineInfo.LineNumber, IdGroup = hierarchy.FullPath, Group = parent, Tag = schemaError.Element.Name, Exception = "", Description = schemaError.Message });
                    }
                    // The last argument tells the helper whether the input was a cancellation
                    // file, judged by "ped-can." in the file name.
                    listResultRow.Add(_xmlHelperCTe.GetSchemaValidationErrorIntegrationXml(documentkey, schemaErrors, _processorDTO.InputFileName.ToLower().Contains("ped-can.")));
                    break;
                // Runs the TXT adapter on the current input rather than on a stored original, with
                // the same FileFinalTag trimming.
                case ProcessorEnum.CONVERSIONERROR:
                case ProcessorEnum.CONVERSIONERROREVENT:
                    IConvertTXTAdapter txtAdapter = (IConvertTXTAdapter)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetAdapterNameByType(AdapterTypeEnum.CTeConvertTXTAdapter));
                    txtAdapter.TorrelioJob = processor.TorrelioJob;
                    txtAdapter.Document = _processorDTO.eXml;
                    txtAdapter.DocumentPath = _processorDTO.InputFileName.ToLower();
                    txtAdapter.ValidateSendDocuments = true;
                    // Same trimming rule as in the reprocess case; it applies only when the job
                    // defines a final tag.
                    if (!string.IsNullOrEmpty(((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).FileFinalTag))
                        if (txtAdapter.Document.TrimEnd().EndsWith(((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).FileFinalTag))
                            txtAdapter.Document = txtAdapter.Document.Remove(txtAdapter.Document.LastIndexOf(((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).FileFinalTag));
                    txtAdapter.Parse();

                    listResultRow.Add(_xmlHelperCTe.GetConversionErrorIntegrationXml(documentkey, _processorDTO.InputFileName.ToLower(), txtAdapter.ConversionErrors));
                    break;
                // Asks for the authorization state of a document with no known result, either from
                // DocSearch or directly from SEFAZ, and turns the answer into a send, cancel or
                // event row.
                case ProcessorEnum.WITHOUTAUTH:
                    if (_processorDTO.TorrelioJob is TorrelioCteJobVO)
                    {
                        string autXml = string.Empty;
                        // DocSearch works in two steps: the first call only files a request, and
                        // later calls poll with the protocol stored in the DTO until an answer
                        // arrives.
                        if (GeneralSettingsCache.GeneralSettingsConfig.XmlObject.UseEformsDocSearch)
                        {
                            // An empty answer keeps _waitingForDocSearch set, which makes
                            // CallIntegration sleep and return false so the process is retried.
                            if (!string.IsNullOrEmpty(_processorDTO.DocSearchProtocol))
                            {
                                autXml = WSCTeManager.GetAutXmlFromDocSearch(_processorDTO, false, false, true);
                                _waitingForDocSearch = string.IsNullOrEmpty(autXml);
                            }
                            else
                            {
                                WSCTeManager.CreateRequestToDocSearch(_processorDTO);
                                _waitingForDocSearch = true;
                            }
                        }
                        else
                        {
                            try
                            {
                                // When the helper finds no connection for this processor, the
                                // job's output connection is used.
                                CteConnectionVO authConnection = _processorHelperCTe.GetConnection(processor);
                                if (authConnection == null)
                                {
                                    authConnection = (CteConnectionVO)job.TorrelioLinkComponent.OutputConnection;
                                }
                                // A SEFAZ exception in this call is caught below, so
                                // CallIntegration's catch for it is not reached from this case.
                                autXml = WSCTeManager.GetAutXml(documentkey, this, authConnection, false, false);
                            }
                            catch (JalvaTec.eForms.VO.SEFAZConsultException ex)
                            {
                                _log.DebugFormat("Ocorreu um erro ao consultar a SEFAZ. MENSAGEM: {0}", ex.Message);
                                string sefazMessage = MessageFactory.CTe200.GetMessage(90);
                                _log.DebugFormat("Gerando processo de integração de {0}", sefazMessage);
                                // On a SEFAZ failure a send row with code 90 is added, and autXml
                                // stays empty, so none of the branches below adds anything else.
                                listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 90, newAutNumber, _processorDTO.LogDocID, GetTpEmis(documentkey), "000000000000000"));
                            }
                        }

                        // The checks run in order and the first match wins, so the generic cStat
                        // branch only catches answers that are not cancellations, events or
                        // protocols.
                        if (!string.IsNullOrEmpty(autXml))
                        {
                            // A cStat of 000 is treated as the web service being unreachable and
                            // reported as code 999.
                            if (autXml.Contains("<cStat>000</cStat>"))
                            {
                                _log.Debug("Webservice indisponível");
                                _log.Debug("Gerando processo de integração de Erro não catalogado");
                                listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 999, newAutNumber, _processorDTO.LogDocID, GetTpEmis(documentkey), "000000000000000"));
                            }
                            else if (autXml.Contains("infCanc"))
                            {
                                // A legacy cancellation return is converted to the cancel pattern,
                                // and the integration type switches to ReturnCancel.
                                listResultRow.Add(_xmlHelperCTe.GetRetCancPatternCTe(autXml, cabVersionEvent));
                                erpIntegrationType = ERPCallEnum.ReturnCancel;
                            }
                            else if (autXml.Contains("<tpEvento>110111</tpEvento>") && autXml.Contains("retEventoCTe"))
                            {
                                // Only procEventoCTe elements holding event type 110111 are turned
                                // into rows, so several such events add several rows.
                                XDocument xAutXml = XDocument.Parse(autXml);
                                foreach (XElement procEvento in xAutXml.FindElements("procEventoCTe"))
                                {
                                    if (procEvento.ToString().Contains("<tpEvento>110111</tpEvento>"))
                                    {
                                        XElement infEvento = procEvento.FindChild("retEventoCTe").FindChild("infEvento");
                                        // Depending on the job option, the event becomes a cancel
                                        // return built from its cStat, text, date and protocol, or
                                        // its raw infEvento is sent as B2B.
                                        if (_processorDTO.TorrelioJob.JobConfigXmlObject.Fields.IntegrateCancEventsAsCanc)
                                        {
                                            long canceledProt = 0;
                                            int canceledCStat = Convert.ToInt32(infEvento.FindChild("cStat").ValueOrDefault());
                                            string canceledMotivo = infEvento.FindChild("xMotivo").ValueOrDefault();
                                            string canceledEvento = infEvento.FindChild("xEvento").ValueOrDefault();
                                            DateTime canceledDate = DateTime.Parse(infEvento.FindChild("dhRegEvento").ValueOrDefault());
                                            long.TryParse(infEvento.FindChild("nProt").ValueOrDefault(), out canceledProt);

                                            listResultRow.Add(_xmlHelperCTe.GetCancelXmlERP(documentkey, canceledCStat, cabVersionEvent, newAutNumber, canceledDate, string.IsNullOrEmpty(canceledEvento) ? canceledMotivo : canceledEvento, canceledProt));
                                            erpIntegrationType = ERPCallEnum.ReturnCancel;
                                        }
                                        else
                                        {
                                            // The integration type switched here is also the one
                                            // CallIntegration later uses for every row of this
                                            // key.
                                            listResultRow.Add(infEvento.ToString());
                                            erpIntegrationType = ERPCallEnum.B2B;
                                        }
                                    }
                                }
                            }
                            else if (autXml.Contains("infProt"))
                            {
                                // An answer with infProt is an authorization protocol and is
                                // converted to the reception pattern.
                                listResultRow.Add(_xmlHelperCTe.GetRetReceptionPatternCTe(autXml));
                            }
                            else if (autXml.Contains("</cStat>"))
                            {
                                // Any other answer with a cStat is reported as a send return
                                // carrying that cStat and xMotivo.
                                XDocument xRetXml = XDocument.Parse(autXml);
                                int retCStat = Convert.ToInt32(xRetXml.FindElement("cStat").ValueOrDefault());
                                string retMotivo = xRetXml.FindElement("xMotivo").ValueOrDefault();
                                listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, retCStat, retMotivo, newAutNumber, GetTpEmis(documentkey)));
                            }
                        }
                    }
                    break;
                // Fetches all events bound to the document and sends one row per event, using the
                // same DocSearch or SEFAZ sources as WITHOUTAUTH.
                case ProcessorEnum.WITHOUTAUTHEVENT:
                    if (_processorDTO.TorrelioJob is TorrelioCteJobVO)
                    {
                        string eventsXml = string.Empty;
                        if (GeneralSettingsCache.GeneralSettingsConfig.XmlObject.UseEformsDocSearch)
                        {
                            if (!string.IsNullOrEmpty(_processorDTO.DocSearchProtocol))
                            {
                                eventsXml = WSCTeManager.GetAutXmlFromDocSearch(_processorDTO, false, false, true);
                                _waitingForDocSearch = string.IsNullOrEmpty(eventsXml);
                            }
                            else
                            {
                                WSCTeManager.CreateRequestToDocSearch(_processorDTO);
                                _waitingForDocSearch = true;
                            }
                        }
                        else
                        {
                            // Here a SEFAZ failure is only logged; the empty answer then gives the
                            // "no SEFAZ return" row below, and no connection fallback is applied.
                            try
                            {
                                CteConnectionVO eventConnection = _processorHelperCTe.GetConnection(processor);
                                eventsXml = WSCTeManager.GetAutXml(documentkey, this, eventConnection, false, false);
                            }
                            catch (JalvaTec.eForms.VO.SEFAZConsultException ex)
                            {
                                _log.DebugFormat("Ocorreu um erro ao consultar a SEFAZ. MENSAGEM: {0}", ex.Message);
                            }
                        }

                        if (!string.IsNullOrEmpty(eventsXml))
                        {
                            if (eventsXml.Contains("<cStat>000</cStat>"))
                            {
                                _log.Debug("Webservice indisponível");
                                _log.Debug("Gerando processo de integração de Erro não catalogado");
                                listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 999, newAutNumber, _processorDTO.LogDocID, GetTpEmis(documentkey), "000000000000000"));
                            }
                            else
                            {
                                ((List<string>)listResultRow).AddRange(_xmlHelperCTe.GetRetEventXmls(eventsXml, true));
                                // The list can only be empty at this point if the answer held no
                                // events, so that case is reported as code 31.
                                if (listResultRow.Count == 0)
                                {
                                    listResultRow.Add(_xmlHelperCTe.GetEventXmlERP(documentkey, 31, "Documento sem eventos vinculados", newAutNumber, _processorDTO.eXml, null, CNPJNumber));
                                }
                            }
                        }
                        else
                        {
                            // Also reached while waiting for DocSearch, in which case
                            // CallIntegration discards the round anyway.
                            listResultRow.Add(_xmlHelperCTe.GetEventXmlERP(documentkey, 999, "Não houve retorno da SEFAZ", newAutNumber, _processorDTO.eXml, null, CNPJNumber));
                        }
                    }
                    break;
                // Reports the nullification rejection from the first Authorized status, built from
                // the input request XML, with the stored message text when there is one.
                case ProcessorEnum.NULLIFICATIONREJECTION:
                    List<LogDocumentStatusVO> inutRejectList = _databaseFacade.InvokeSingleMethod(()
                        => _servicesPool.LogDocumentStatusService.FindAllLogDocumentStatusByKind(_processorDTO.LogDocID, LogDocumentStatusEnum.Authorized));
                    MessageKindEnum inutMessageKind = MessageKindEnum.CTe;
                    if (inutRejectList.Count > 0)
                    {
                        string inutMessage = _databaseFacade.InvokeSingleMethod(()
                            => _servicesPool.LogDocumentMessageService.FindMsgDescriptionByCode(_processorDTO.LogDocID, inutRejectList[0].CStat, inutMessageKind));

                        int inutCStat = inutRejectList[0].CStat;

                        if (!string.IsNullOrEmpty(inutMessage))
                            listResultRow.Add(_xmlHelperCTe.GetNullifyXmlERP(_processorDTO.eXml, inutCStat, inutMessage, DocumentKindEnum.CTe, cabVersionNullify, newAutNumber));
                        else
                            listResultRow.Add(_xmlHelperCTe.GetNullifyXmlERP(_processorDTO.eXml, inutCStat, DocumentKindEnum.CTe, cabVersionNullify, newAutNumber));
                    }
                    else
                        _log.DebugFormat("Não será criado processo de integração, pois o documento com LogDocId {0} e Kind {1} não existem na tabela de status.", _processorDTO.LogDocID, LogDocumentStatusEnum.Authorized.GetHashCode());

                    break;
                // These three fixed nullify rows also use the input request XML and the nullify
                // header version.
                case ProcessorEnum.NULLIFYPENDING:
                    listResultRow.Add(_xmlHelperCTe.GetNullifyXmlERP(_processorDTO.eXml, 18, "Documento em processamento", DocumentKindEnum.CTe, cabVersionNullify, newAutNumber));
                    break;
                case ProcessorEnum.NULLIFYREPROCCESSING:
                    listResultRow.Add(_xmlHelperCTe.GetNullifyXmlERP(_processorDTO.eXml, 19, "Documento reenviado pelo ERP", DocumentKindEnum.CTe, cabVersionNullify, newAutNumber));
                    break;
                case ProcessorEnum.NULLIFYCERTIFICATEEXPIRED:
                    listResultRow.Add(_xmlHelperCTe.GetNullifyXmlERP(_processorDTO.eXml, 27, "Documento bloqueado por expiração de certificado", DocumentKindEnum.CTe, cabVersionNullify, newAutNumber));
                    break;
                // Requires at least one EPECAuthorized status; index 0 throws otherwise, and the
                // issuer CNPJ comes from the log document.
                case ProcessorEnum.SENDTHIRDPARTY:
                    List<LogDocumentStatusVO> resultListStatus = _databaseFacade.InvokeSingleMethod(()
                        => _servicesPool.LogDocumentStatusService.FindAllLogDocumentStatusByKind(_processorDTO.LogDocID, LogDocumentStatusEnum.EPECAuthorized));

                    LogDocumentVO logdoc = _databaseFacade.InvokeSingleMethod(()
                        => _servicesPool.LogDocumentService.GetById(_processorDTO.LogDocID));

                    // The EPEC row is dated now with a protocol of fifteen zeros.
                    listResultRow.Add(_xmlHelperCTe.GetEPECXmlERP(documentkey, resultListStatus[0].CStat, logdoc.CNPJEmitStr, newAutNumber, DateTime.Now, "000000000000000"));
                    break;
                // These input rejections are all reported as conversion errors, with the process
                // type itself passed so the helper can choose the detail.
                case ProcessorEnum.INVALIDXMLCONTENT:
                case ProcessorEnum.INVALIDPARAMETERS:
                case ProcessorEnum.CYFORDERQUERY:
                case ProcessorEnum.GROUPSUBSTITUTION:
                case ProcessorEnum.GROUPEVENTQUERY:
                case ProcessorEnum.RETURNINABILITY:
                case ProcessorEnum.PROCESSINGUNITCTE:
                    listResultRow.Add(_xmlHelperCTe.GetConversionErrorIntegrationXml(documentkey, _processorDTO.InputFileName.ToLower(), _processorDTO.ProcessType));
                    break;
                case ProcessorEnum.EVENTTIMELIMITEXPIRED:
                    listResultRow.Add(_xmlHelperCTe.GetEventXmlERP(documentkey, 1, "Tempo limite para cancelamento esgotado", newAutNumber, _processorDTO.eXml, null, CNPJNumber));
                    break;
                case ProcessorEnum.INVALIDLICENSECONNECTION:
                    listResultRow.Add(_xmlHelperCTe.GetEventXmlERP(documentkey, 3, "Cadastro de conexão de saída inexistente", newAutNumber, _processorDTO.eXml, null, CNPJNumber));
                    break;
                case ProcessorEnum.REPROCESSECTE:
                    listResultRow.Add(_xmlHelperCTe.GetEventXmlERP(documentkey, 15, "Documento reenviado pelo ERP", newAutNumber, _processorDTO.eXml, null, CNPJNumber));
                    break;
                case ProcessorEnum.INVALIDLICENSEECTE:
                    listResultRow.Add(_xmlHelperCTe.GetEventXmlERP(documentkey, 18, "Documento em processamento", newAutNumber, _processorDTO.eXml, null, CNPJNumber));
                    break;
                case ProcessorEnum.ECONNECTIONQUERY:
                    listResultRow.Add(_xmlHelperCTe.GetEventXmlERP(documentkey, 24, "Documento não consta na base de processamento", newAutNumber, _processorDTO.eXml, GetTpEmis(documentkey), CNPJNumber));
                    break;
                case ProcessorEnum.INVALIDCERTIFICATEECTE:
                    listResultRow.Add(_xmlHelperCTe.GetEventXmlERP(documentkey, 27, "Documento bloqueado por expiração de certificado", newAutNumber, _processorDTO.eXml, null, CNPJNumber));
                    break;
                case ProcessorEnum.EVENTNOTREGISTEREDECTE:
                    listResultRow.Add(_xmlHelperCTe.GetEventXmlERP(documentkey, 28, "Evento não cadastrado", newAutNumber, _processorDTO.eXml, null, CNPJNumber));
                    break;
                case ProcessorEnum.INVALIDSEQUENCEECTE:
                    listResultRow.Add(_xmlHelperCTe.GetEventXmlERP("CTe" + documentkey.RemoveDocumentKeyPrefix(), 29, "Sequencial do evento não permitido", newAutNumber, _processorDTO.eXml, null, CNPJNumber));
                    break;
                case ProcessorEnum.NOTALLOWEDEVENTECTE:
                    listResultRow.Add(_xmlHelperCTe.GetEventXmlERP(documentkey, 30, "Evento não permitido", newAutNumber, _processorDTO.eXml, null, CNPJNumber));
                    break;
                case ProcessorEnum.NOTASSOCECTE:
                    listResultRow.Add(_xmlHelperCTe.GetEventXmlERP(documentkey, 31, "Documento sem eventos vinculados", newAutNumber, _processorDTO.eXml, null, CNPJNumber));
                    break;
                // Reports an invalid event ID, which requires the event's infEvento Id.
                case ProcessorEnum.PROCESSINGUNITECTE:
                    if (_processorDTO.InputFileName.ToLower().EndsWith(".txt"))
                    {
                        //Executa parser do evento para xml a fim de pegar o ID do evento, pois não é possível enviar o objeto na chamada de Integration.
                        IConvertTXTAdapter eventAdapter = (IConvertTXTAdapter)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetAdapterNameByType(AdapterTypeEnum.CTeConvertTXTAdapter));
                        eventAdapter.TorrelioJob = processor.TorrelioJob;
                        eventAdapter.Document = _processorDTO.eXml;
                        eventAdapter.DocumentPath = _processorDTO.InputFileName.ToLower();
                        eventAdapter.ValidateSendDocuments = true;
                        if (!string.IsNullOrEmpty(((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).FileFinalTag))
                            if (eventAdapter.Document.TrimEnd().EndsWith(((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).FileFinalTag))
                                eventAdapter.Document = eventAdapter.Document.Remove(eventAdapter.Document.LastIndexOf(((TorrelioEletronicJobVO)_processorDTO.TorrelioJob).FileFinalTag));
                        eventAdapter.Parse();

                        // The first parsed event that contains the key replaces
                        // _processorDTO.eXml, and later steps, including GetContingencyCodeBar,
                        // then read that event.
                        foreach (string evtData in eventAdapter.xmlData)
                        {
                            if (evtData.Contains(documentkey))
                            {
                                _processorDTO.eXml = evtData;
                                break;
                            }
                        }
                    }
                    // For a TXT input with no matching event, eXml is still the TXT text and
                    // parsing it throws.
                    string eventId = XDocument.Parse(_processorDTO.eXml).FindElement("infEvento").FindAttribute("Id").ValueOrDefault();
                    listResultRow.Add(_xmlHelper.GetEventXmlERP(documentkey, 32, "ID do evento inválido", newAutNumber, _processorDTO.eXml, null, CNPJNumber, eventId));
                    break;
                case ProcessorEnum.EVENTECTE:
                    listResultRow.Add(_xmlHelperCTe.GetEventXmlERP(documentkey, 33, "Tipo do evento não permitido", newAutNumber, _processorDTO.eXml, null, CNPJNumber));
                    break;
                case ProcessorEnum.NOTAUTHORIZEDCTE:
                    listResultRow.Add(_xmlHelperCTe.GetEventXmlERP(documentkey, 34, "Não foi possível assinar o documento", newAutNumber, _processorDTO.eXml, null, CNPJNumber));
                    break;
                // Event returns for a cancelled document use its first Cancelled status, or code
                // 999 when there is none, always with the key normalised to the "CTe" prefix.
                case ProcessorEnum.CYFORDERECTE:
                    List<LogDocumentStatusVO> statusListEvent = _databaseFacade.InvokeSingleMethod(()
                        => _servicesPool.LogDocumentStatusService.FindAllLogDocumentStatusByKind(_processorDTO.LogDocID, LogDocumentStatusEnum.Cancelled));

                    if (statusListEvent == null || !statusListEvent.Any())
                    {
                        // The final null argument fills the extra parameter of the GetEventXmlERP
                        // overload that takes eight arguments.
                        listResultRow.Add(_xmlHelperCTe.GetEventXmlERP("CTe" + documentkey.RemoveDocumentKeyPrefix(), 999, MessageFactory.CTe200.GetMessage(999), newAutNumber, _processorDTO.eXml, null, JalvaTec.eForms.Services.Util.DocKeyHelper.GetCNPJFromDocumentKey(documentkey), null));
                    }
                    else
                    {
                        int cstat = statusListEvent[0].CStat;
                        string strMessage = _databaseFacade.InvokeSingleMethod(()
                                    => _servicesPool.LogDocumentMessageService.FindMsgDescriptionByCode(_processorDTO.LogDocID, statusListEvent[0].CStat, MessageKindEnum.CTe));
                        if (string.IsNullOrEmpty(strMessage))
                            listResultRow.Add(_xmlHelperCTe.GetEventXmlERP("CTe" + documentkey.RemoveDocumentKeyPrefix(), cstat, MessageFactory.CTe200.GetMessage(cstat), newAutNumber, _processorDTO.eXml, null, JalvaTec.eForms.Services.Util.DocKeyHelper.GetCNPJFromDocumentKey(documentkey), null));
                        else
                            listResultRow.Add(_xmlHelperCTe.GetEventXmlERP("CTe" + documentkey.RemoveDocumentKeyPrefix(), cstat, strMessage, newAutNumber, _processorDTO.eXml, null, JalvaTec.eForms.Services.Util.DocKeyHelper.GetCNPJFromDocumentKey(documentkey), null));
                    }
                    break;
                // Builds an event return from the first Cancelled status and then reads it back to
                // turn it into a cancel return.
                case ProcessorEnum.VALIDATEEVENTCTE:
                    List<LogDocumentStatusVO> eventStatusList = _databaseFacade.InvokeSingleMethod(()
                        => _servicesPool.LogDocumentStatusService.FindAllLogDocumentStatusByKind(_processorDTO.LogDocID, LogDocumentStatusEnum.Cancelled));

                    // Index 0 requires at least one Cancelled status.
                    string canceledEventXml = _xmlHelperCTe.GetEventXmlERP(documentkey, eventStatusList[0].CStat, newAutNumber, _processorDTO.eXml);
                    XDocument xCanceledEvent = XDocument.Parse(canceledEventXml);
                    int corcEvent = Convert.ToInt32(xCanceledEvent.FindElement("cStat").ValueOrDefault());
                    string xmotEvent = xCanceledEvent.FindElement("xMotivo").ValueOrDefault();
                    string xevtEvent = xCanceledEvent.FindElement("xEvento").ValueOrDefault();
                    DateTime dhregEvent = DateTime.Parse(xCanceledEvent.FindElement("dhRegEvento").ValueOrDefault());

                    // xEvento is preferred as the cancel text, and xMotivo is used when it is
                    // empty.
                    listResultRow.Add(_xmlHelperCTe.GetCancelXmlERP(documentkey, corcEvent, cabVersionEvent, newAutNumber, dhregEvent, string.IsNullOrEmpty(xevtEvent) ? xmotEvent : xevtEvent));
                    break;
                // Builds the cancel return directly from the event return in eAutXml; a missing or
                // non-numeric nProt leaves the protocol at 0.
                case ProcessorEnum.VALIDATEPENDINGEVENTCTE:
                    long nProts = 0;
                    string evtPendStr = _processorDTO.eAutXml;
                    XDocument evtPendDoc = XDocument.Parse(evtPendStr);
                    int evtCstat = Convert.ToInt32(evtPendDoc.FindElement("cStat").ValueOrDefault());
                    string evtMsg = evtPendDoc.FindElement("xMotivo").ValueOrDefault();
                    string xEvento = evtPendDoc.FindElement("xEvento").ValueOrDefault();
                    DateTime dhRegEvt = DateTime.Parse(evtPendDoc.FindElement("dhRegEvento").ValueOrDefault());
                    // TryParse keeps nProts at 0 on failure, while a missing cStat or dhRegEvento
                    // still throws above.
                    long.TryParse(evtPendDoc.FindElement("nProt").ValueOrDefault(), out nProts);

                    listResultRow.Add(_xmlHelperCTe.GetCancelXmlERP(documentkey, evtCstat, cabVersionEvent, newAutNumber, dhRegEvt, string.IsNullOrEmpty(xEvento) ? evtMsg : xEvento, nProts));
                    break;
                // The B2B event body is built from the event, its return and the connection's
                // synchronous header version.
                case ProcessorEnum.B2BEVENT:
                    CteConnectionVO connection = _processorHelperCTe.GetConnection(processor);
                    string cabVersionSynchronous = connection.CabVersionSynchronous;
                    listResultRow.Add(_b2bHelperCTe.GetXmlEventB2BCTe(_processorDTO.eXml, _processorDTO.eAutXml, cabVersionSynchronous));
                    break;
                // Entry rejections use the base XML helper and report the input file name with a
                // fixed code and message.
                case ProcessorEnum.ENTRYREJECTIONCYFORDERECTE:
                    listResultRow.Add(_xmlHelper.GetEntryDocumentRejectionXml(_processorDTO.InputFileName, documentkey, 22, "Chave de acesso diverge da chave anterior"));
                    break;
                case ProcessorEnum.ENTRYREJECTIONNOTASSOCRESULT:
                    listResultRow.Add(_xmlHelper.GetEntryDocumentRejectionXml(_processorDTO.InputFileName, documentkey, 24, "Documento não consta na base de processamento"));
                    break;
                case ProcessorEnum.ENTRYREJECTIONINVALIDCERTIFICATEVIGORECTE:
                    listResultRow.Add(_xmlHelper.GetEntryDocumentRejectionXml(_processorDTO.InputFileName, documentkey, 27, "Documento bloqueado por expiração de certificado"));
                    break;
                case ProcessorEnum.ENTRYREJECTIONINVALIDQUERYTYPERESULT:
                    listResultRow.Add(_xmlHelper.GetEntryDocumentRejectionXml(_processorDTO.InputFileName, documentkey, 37, "Tipo de consulta inválido"));
                    break;
                case ProcessorEnum.ENTRYREJECTIONNOTFOUND:
                    listResultRow.Add(_xmlHelper.GetEntryDocumentRejectionXml(_processorDTO.InputFileName, documentkey, 38, "Não foram encontrados processos de integração para o documento consultado"));
                    break;
                // Reuses statusList, declared in the query case, since the whole switch is one
                // scope; index 0 requires a CTePaymentLink status, and its text comes from the ADe
                // message factory.
                case ProcessorEnum.REGISTEREDPAYMENTS:
                    statusList = _databaseFacade.InvokeSingleMethod(()
                        => _servicesPool.LogDocumentStatusService.FindAllLogDocumentStatusByKind(_processorDTO.LogDocID, LogDocumentStatusEnum.CTePaymentLink));
                    listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, statusList[0].CStat, MessageFactory.ADe.GetMessage(statusList[0].CStat), newAutNumber, GetTpEmis(documentkey)));
                    break;
                // Rejects a document whose UF is not the one of the job's output connection, using
                // fixed code 43.
                case ProcessorEnum.TPEMISERROR:
                    listResultRow.Add(_xmlHelperCTe.GetSendXmlERP(documentkey, 43, "Documento com UF diferente da saída cadastrada no job", newAutNumber, GetTpEmis(documentkey)));
                    break;
            }

            // Rows sent as send, cancel or B2B returns are adjusted before they leave; other
            // integration types keep the rows as built.
            if (erpIntegrationType.IsEqualsAny(ERPCallEnum.ReturnSend, ERPCallEnum.ReturnCancel, ERPCallEnum.B2B))
            {
                for (int i = 0; i < listResultRow.Count; i++)
                {
                    if (erpIntegrationType == ERPCallEnum.ReturnSend)
                    {
                        // Send returns always carry tpEmis: when a row lacks it, the element is
                        // inserted after each closing xMotivo tag, e.g.
                        // "</xMotivo><tpEmis>1</tpEmis>".
                        if (!listResultRow[i].Contains("<tpEmis>"))
                            listResultRow[i] = listResultRow[i].Replace("</xMotivo>", "</xMotivo><tpEmis>" + GetTpEmis(documentkey) + "</tpEmis>");
                        if (((TorrelioCteJobVO)_processorDTO.TorrelioJob).JobConfigXmlObject.Fields.IntegrateCodeBarFsda)
                        {
                            // With the bar code option on, SegCodBarra is added after tpEmis; it
                            // has a value only when tpEmis is "5" and is empty otherwise,
                            // including when GetContingencyCodeBar fails.
                            string tpEmis = GetTpEmis(documentkey) == "5" ? GetContingencyCodeBar(_processorDTO.eXml) : string.Empty;
                            listResultRow[i] = listResultRow[i].Replace("</tpEmis>", "</tpEmis><SegCodBarra>" + tpEmis + "</SegCodBarra>");
                        }
                    }
                    // The cStat compatibility step runs last, on the row with its extra elements
                    // already added, for all three integration types.
                    listResultRow[i] = _xmlHelperCTe.CstatCompability(_processorDTO.TorrelioJob, listResultRow[i]);
                }
            }


            //Caso AddDataXml possua o nó CampoAdicional, remove o nó "ComprovanteEntrega"
            //e insere o CampoAdicional no xml principal em todos os registros retornados.
            if (_processorDTO.AddDataXml.IndexOf("CampoAdicional") > -1)
            {
                // Parsed only when the additional data text contains "CampoAdicional", so an
                // AddDataXml without that marker is never parsed here.
                XDocument xRootAdd = XDocument.Parse(_processorDTO.AddDataXml);

                xRootAdd.FindElement("ComprovanteEntrega")?.Remove();

                // Detaching the element means the first row receives it directly, while later rows
                // receive copies, because LINQ to XML clones an element that already has a parent.
                XElement campoAdicional = xRootAdd.FindElement("CampoAdicional");
                campoAdicional.Remove();

                if (campoAdicional.HasElements)
                {
                    for (int i = 0; i < listResultRow.Count; i++)
                    {
                        // Each row is re-parsed and CampoAdicional is appended as the last child
                        // of its root.
                        xRootAdd = XDocument.Parse(listResultRow[i]);
                        xRootAdd.Root.Add(campoAdicional);
                        // Serialising an element with no namespace under a root that has one
                        // writes xmlns="", so that attribute is removed along with the line breaks
                        // from formatting.
                        listResultRow[i] = xRootAdd.ToString().Replace(" xmlns=\"\"", string.Empty)
                                                              .Replace("\n", "").Replace("\r", "");
                    }
                }
            }
            return listResultRow;
        }
        /// <summary>
        /// Reads the stored key of the current log document straight from the service, without the
        /// _databaseFacade.InvokeSingleMethod wrapper that VerifyDocumentKey uses for the same
        /// lookup.
        /// </summary>
        private string GetDocumentKeyByLogDocId() => _servicesPool.LogDocumentService.GetDocumentKeyByLogDocId(_processorDTO.LogDocID);
    }
}
