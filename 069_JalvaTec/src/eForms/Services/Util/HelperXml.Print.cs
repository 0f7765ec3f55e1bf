/*
 * Prepares document XML for printing and for SEFAZ, and fills the parameter objects that turn a
 * document into print data. The HelperXml half edits the document as text, mostly by inserting
 * tags just before </ide>. It also rebuilds lot and event-lot envelopes from the process records a
 * lot names, checks the cancellation time window and builds a payment slip's print data. Every
 * service it uses is fetched from ConnectorServiceFactory at the moment of the call, so nothing is
 * kept between calls. The XMLDataUtil half copies a job's print settings onto an XmlData
 * parameters object in a fixed order: FillCommon or FillEntryCommon first (which also copies the
 * job's formularies), then the type-specific fields, then general-settings overrides that apply
 * only when positive. GenerateXmlDataFromBoleto joins the two halves by filling NFe parameters
 * from the job before converting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.Log;
using JalvaTec.Util;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Marks the XML of a document before it is printed or sent to forms, as 015's XmlHelper and the
    /// CTe helper do, reading what they need (reprint status, original document, EPEC register) from
    /// the log document and process services. Any failure leaves the XML as it was.
    /// </summary>
    public static partial class HelperXml
    {
        /// <summary>
        /// Adds msgRePrint to ide: always when verifyStatus is false, else only when the document was
        /// already printed (Reprinted status).
        /// </summary>
        public static string GetXmlWithRePrintMessage(long logDocId, string eXml, string msgReprint, bool verifyStatus = true)
        {
            try
            {
                // The || short-circuits, so with verifyStatus false the log document service is
                // never asked. Replace acts on every </ide> in the text, so a document with one
                // ide group gets one msgRePrint, and one with no </ide> comes back unchanged.
                if (!verifyStatus || LogDocumentService.HasStatus(logDocId, LogDocumentStatusEnum.Reprinted))
                    eXml = eXml.Replace("</ide>", string.Format("<msgRePrint>{0}</msgRePrint>", msgReprint) + "</ide>");
            }
            catch { }
            return eXml;
        }

        /// <summary>
        /// For a document not issued normally (tpEmis other than 1) that has an original document,
        /// adds descDocOriginal (the original's number and series) to ide.
        /// </summary>
        public static string GetXmlWithDescDocOriginal(long logDocId, string eXml)
        {
            try
            {
                // The check is a substring test on the raw text. For example, "<tpEmis>1</tpEmis>"
                // is left alone, while "<tpEmis>9</tpEmis>" goes on to the parent lookup.
                if (!eXml.Contains("<tpEmis>1"))
                {
                    // A parent id of 0 or less means there is no original, and FindLogDocumentById
                    // is then not called.
                    long parentId = LogDocumentService.GetParentLogDocId(logDocId);
                    LogDocumentVO parentLogDoc = parentId > 0 ? LogDocumentService.FindLogDocumentById(parentId) : null;
                    if (parentLogDoc != null)
                    {
                        // Example: a parent with number 123 and series 1 gives
                        // "<descDocOriginal>Documento original: Nº 123 Série 1</descDocOriginal>",
                        // inserted as the last child of ide.
                        var descDocOriginal = string.Format("<descDocOriginal>Documento original: Nº {0} Série {1}</descDocOriginal>", parentLogDoc.DocumentNumber, parentLogDoc.Serie);
                        eXml = eXml.Replace("</ide>", descDocOriginal + "</ide>");
                    }
                }
            }
            catch { }
            return eXml;
        }

        /// <summary>
        /// The processor's document with the protocol of its authorisation answer in ide.
        /// </summary>
        public static string GetXmlWithNprot(this ProcessorVO processor)
        {
            // Uses the processor's current document and authorisation answer, so both must already
            // be set on it when this is called.
            return GetXmlWithNprot(processor.eXml, processor.eAutXml);
        }

        /// <summary>
        /// Takes eXml apart from the processor, so a caller can pass XML already marked by earlier
        /// steps; only the log document id comes from the processor.
        /// </summary>
        public static string GetXmlWithNRegEPEC(this ProcessorVO processor, string eXml)
        {
            return GetXmlWithNRegEPEC(processor.LogDocID, eXml);
        }

        /// <summary>
        /// For an EPEC document (tpEmis 4) with a log document, adds its EPEC register number as the
        /// last child of ide.
        /// </summary>
        public static string GetXmlWithNRegEPEC(long logDocId, string eXml)
        {
            try
            {
                // The logDocId check keeps the process service from being asked about an id of 0
                // or less.
                if (eXml.IndexOf("<tpEmis>4") > -1 && logDocId > 0)
                {
                    var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
                    // A null or empty register leaves the XML unchanged.
                    string nRegEPEC = processService.GetNRegEPEC(logDocId);
                    if (!string.IsNullOrEmpty(nRegEPEC))
                        eXml = eXml.Replace("</ide>", "<nRegEPEC>" + nRegEPEC + "</nRegEPEC></ide>");
                }
            }
            catch { }
            return eXml;
        }

        /// <summary>
        /// The XmlData of an NFe event (correction letter) on the form given, else on the job's
        /// event form (initial tag EVTCCE).
        /// </summary>
        public static string CreateXmlDataFromProcEventNFe(string procEventNFe, TorrelioNfeJobVO job, FormularyVO formulary = null)
        {
            // An explicit formulary wins. Otherwise First throws when the job has no EVTCCE
            // formulary, and nothing here catches that, so the exception reaches the caller.
            FormularyDefault form = formulary ?? (FormularyDefault)job.Formulary.First(x => x.InitialTag == "EVTCCE");
            // Passes the NFe tag names (evento, retEvento, chNFe), so the shared event extraction
            // reads the NFe layout.
            return XmlDataFromProcEvent(EventFields(procEventNFe, "evento", "retEvento", "chNFe"), form);
        }

        public static string CreateXmlDataFromProcEventCTe(string procEventCTe, TorrelioCteJobVO job)
        {
            // Picks the job's EVTCCE formulary and hands off to the formulary overload; First
            // throws InvalidOperationException when the job has none.
            return CreateXmlDataFromProcEventCTe(procEventCTe, (FormularyDefault)job.Formulary.First(x => x.InitialTag == "EVTCCE"));
        }

        /// <summary>
        /// The answers to the ERP of a job that integrates cancellation events as cancellations
        /// carry the cancellation statuses (135 as 101, 155 as 151, with their messages); an answer
        /// without a namespace gets the one of its key's family.
        /// </summary>
        public static string CstatCompability(TorrelioJobVO job, string xml)
        {
            // Parse throws on malformed XML and nothing here catches it, so the caller sees the
            // exception.
            XDocument doc = XDocument.Parse(xml);
            // Each job family keeps this flag in a different place: emission NFe and CTe jobs
            // carry it on the job, entry jobs on their XML config. Any other job type, or an entry
            // job with no config, gives false.
            bool cancAsCanc = job is TorrelioNfeJobVO ? ((TorrelioNfeJobVO)job).IntegrateCancEventsAsCanc
                : job is TorrelioCteJobVO ? ((TorrelioCteJobVO)job).IntegrateCancEventsAsCanc
                : EntryConfig(job) != null && EntryConfig(job).IntegrateCancelEventAsProcCanc;
            // The answer counts as a cancellation if any element is a tpEvento with value 110111,
            // or if any element's local name starts with retCanc.
            bool cancelling = doc.Descendants().Any(x => x.Name.LocalName == "tpEvento" && x.Value == "110111")
                || doc.Descendants().Any(x => x.Name.LocalName.StartsWith("retCanc"));
            // Only the first cStat and the first xMotivo in document order are considered.
            XElement cStat = doc.Descendants().FirstOrDefault(x => x.Name.LocalName == "cStat");
            XElement xMotivo = doc.Descendants().FirstOrDefault(x => x.Name.LocalName == "xMotivo");
            // Example: a cancellation event answer with cStat 135 becomes 101, and 155 becomes
            // 151. Any other status, such as 573, stays as it is, and nothing changes when the
            // job's flag is off.
            if (cancAsCanc && cancelling && cStat != null && (cStat.Value == "135" || cStat.Value == "155"))
            {
                cStat.Value = cStat.Value == "135" ? "101" : "151";
                // The message table is chosen by text: any chCTe in the XML picks the CTe
                // messages, and everything else, NFe and MDFe alike, gets the NFe ones.
                var messages = xml.Contains("chCTe") ? MessageFactory.CTe : MessageFactory.NFe;
                // The message is looked up by the rewritten code, so xMotivo matches the new
                // cStat. Without an xMotivo element only cStat changes.
                if (xMotivo != null) xMotivo.Value = messages.GetMessage(Convert.ToInt32(cStat.Value));
            }

            // The test is on the original string, so an xmlns anywhere, even on one inner element,
            // skips this step entirely.
            if (!xml.Contains("xmlns"))
            {
                // MDFe is tested before CTe, and CTe before NFe, so an answer mentioning several
                // key kinds takes the first match. With no recognised key the XML stays without a
                // namespace.
                string ns = xml.Contains("chMDFe") || xml.Contains("<chave>MDFe") ? "http://www.portalfiscal.inf.br/mdfe"
                    : xml.Contains("chCTe") || xml.Contains("<chave>CTe") ? "http://www.portalfiscal.inf.br/cte"
                    : xml.Contains("chNFe") || xml.Contains("<chave>NFe") ? "http://www.portalfiscal.inf.br/nfe" : null;
                // Only elements with no namespace are moved into ns; elements that already have
                // one keep it.
                if (ns != null)
                    foreach (XElement element in doc.Descendants().Where(x => x.Name.Namespace == XNamespace.None))
                        element.Name = XName.Get(element.Name.LocalName, ns);
            }
            // DisableFormatting keeps the answer on one line, without added indentation.
            return doc.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Returns the XML config of the three entry job types that have one; any other job gives
        /// null, which CstatCompability reads as the flag being off.
        /// </summary>
        private static XMLEntryConfigVO EntryConfig(TorrelioJobVO job)
        {
            if (job is TorrelioEntryNFeJobVO) return ((TorrelioEntryNFeJobVO)job).XMLConfig;
            if (job is TorrelioEntryCTeJobVO) return ((TorrelioEntryCTeJobVO)job).XMLConfig;
            if (job is TorrelioEntryCTeOSJobVO) return ((TorrelioEntryCTeOSJobVO)job).XMLConfig;
            return null;
        }

        #region Lots

        /// <summary>
        /// The lot as it goes to SEFAZ, rebuilt from its documents in the database (the processes
        /// the lot names): NFe lots in enviNFe (synchronous when forced), MDFe lots in enviMDFe.
        /// Null when the lot is not in that status.
        /// </summary>
        public static string GetLotXml(long lotId, LotStatus status, TorrelioJobVO job, bool forceSync = false)
        {
            var logService = (ILogService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Log);
            var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
            // GetLot filters by both id and status, so a lot in another status yields no rows and
            // the method returns null.
            DataTable lots = logService.GetLot(new LotVO { Lotid = lotId, Status = status });
            if (lots == null || lots.Rows.Count == 0) return null;

            var documents = new StringBuilder();
            // PROCESSIDLIST is read as free text: every run of digits is one process id, whatever
            // the separator. For example, "12;15,20" gives processes 12, 15 and 20, in that order.
            foreach (Match id in Regex.Matches(Convert.ToString(lots.Rows[0]["PROCESSIDLIST"]), @"\d+"))
            {
                NewProcessVO process = processService.GetProcess(Convert.ToInt64(id.Value));
                // A process that is missing or has no document is skipped without notice, and the
                // lot is built from the rest. Removing the XML declaration and every CR, LF and
                // tab lets the documents sit side by side inside one envelope.
                if (process != null && !string.IsNullOrEmpty(process.Document))
                    documents.Append(RemoveXmlDefinition(process.Document).Replace("\r", "").Replace("\n", "").Replace("\t", "").Trim());
            }

            // The lot number is the id left-padded with zeros to 15 digits; for example, 42
            // becomes 000000000000042.
            string lotNumber = lotId.ToString().PadLeft(15, '0');
            var mdfeConnection = job?.TORRELIOLinkComponent?.OutputConnection as MdfeConnectionVO;
            // && binds tighter than ||, so a lot is MDFe when the connection is an MDFe one or
            // when the job kind is MDFe. An MDFe-kind job without an MDFe connection passes an
            // empty CabReceipt to the header.
            if (mdfeConnection != null || job != null && job.kind == (int)TorrelioJobType.MDFe)
                return GetMDFeLotHeader(mdfeConnection != null ? mdfeConnection.CabReceipt : string.Empty, lotNumber, forceSync) + documents + MDFeLotFooter;

            // Every lot not taken as MDFe goes out as enviNFe, including one with a null job,
            // whose versao attribute is then empty. indSinc is 1 only when forceSync is set.
            var nfeConnection = job?.TORRELIOLinkComponent?.OutputConnection as NfeConnectionVO;
            return "<enviNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"" + (nfeConnection != null ? nfeConnection.CabReceipt : string.Empty) + "\"><idLote>"
                + lotNumber + "</idLote><indSinc>" + (forceSync ? "1" : "0") + "</indSinc>" + documents + "</enviNFe>";
        }

        /// <summary>
        /// The event lot as it goes to SEFAZ, rebuilt from its event documents: NFe events in an
        /// envEvento lot; MDFe and CTe events go one by one, without a lot wrapper.
        /// </summary>
        public static string GetEventLotXml(long lotId, TorrelioJobVO job)
        {
            var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
            // Here the process ids come from the process service rather than from the lot table,
            // and a lot with none gives null.
            string processIds = processService.GetLotsProcessID(lotId);
            if (string.IsNullOrEmpty(processIds)) return null;

            var events = new StringBuilder();
            // Same digit-run parsing as GetLotXml; missing or empty processes are skipped the same
            // way.
            foreach (Match id in Regex.Matches(processIds, @"\d+"))
            {
                NewProcessVO process = processService.GetProcess(Convert.ToInt64(id.Value));
                if (process != null && !string.IsNullOrEmpty(process.Document))
                    events.Append(RemoveXmlDefinition(process.Document).Replace("\r", "").Replace("\n", "").Replace("\t", "").Trim());
            }

            var nfeConnection = job?.TORRELIOLinkComponent?.OutputConnection as NfeConnectionVO;
            // Without a job, the family is judged from the content: an "<evento " tag marks NFe. A
            // job whose connection is not an NFe one is never treated as NFe, and its events are
            // returned concatenated with no envelope.
            bool nfe = nfeConnection != null || job == null && events.ToString().Contains("<evento ");
            if (!nfe) return events.ToString();
            // With no NFe connection (the null-job case), the version defaults to 1.00; the lot
            // number uses the same 15-digit padding as GetLotXml.
            return GetEventLotHeader(nfeConnection != null ? nfeConnection.CabEvents : "1.00", lotId.ToString().PadLeft(15, '0'), "nfe") + events + EventLotFooter;
        }

        #endregion

        #region Cancellation time limit

        /// <summary>
        /// Whether the document can still be cancelled: with a time limit (the connection controls
        /// the cancellation time, or the document's tempoLimite gives an offset in minutes; "n"
        /// turns the check off), the minutes since the authorisation receipt, plus seven of margin,
        /// must stay under the connection's limit (1440 minutes when it controls none). The
        /// receipt date comes from the authorisation answer given, else from the document's
        /// authorised process; without one the cancellation is refused.
        /// </summary>
        public static bool ValidateCancellingTime(NfeConnectionVO connection, ProcessorVO processor, string retAut, ILog log)
        {
            // Both public overloads only take the three settings out of their connection type and
            // share the private check below.
            return ValidateCancellingTime(connection.ControlCancelTime, connection.TimeLimitCanc, connection.TimeZone, processor, retAut, log);
        }

        public static bool ValidateCancellingTime(MdfeConnectionVO connection, ProcessorVO processor, string retAut, ILog log)
        {
            return ValidateCancellingTime(connection.ControlCancelTime, connection.TimeLimitCanc, connection.TimeZone, processor, retAut, log);
        }

        private static bool ValidateCancellingTime(bool controlCancelTime, int timeLimitCanc, int connectionTimeZone, ProcessorVO processor, string retAut, ILog log)
        {
            // tempoLimite is read from the processor's TimeLimitXml after its namespaces are
            // removed; with no TimeLimitXml it stays empty.
            string timeLimit = string.IsNullOrEmpty(processor.TimeLimitXml) ? string.Empty : GetTagValue(uUtil.RemoveNamespaceFromXml(processor.TimeLimitXml), "tempoLimite");
            // Case and surrounding spaces are ignored, so " N " also turns the check off.
            if (timeLimit.Trim().ToLower() == "n") return true;

            int timeZone;
            // 999 marks "no usable offset": it lies outside the -120 to 120 range tested next.
            if (!int.TryParse(timeLimit, out timeZone)) timeZone = 999;
            // Without connection control, only a valid offset between -120 and 120 minutes keeps
            // the check on. An empty or non-numeric tempoLimite then allows the cancellation
            // without looking at any date.
            if (!controlCancelTime && (timeZone < -120 || timeZone > 120)) return true;
            // With connection control, a missing or out-of-range offset falls back to the
            // connection's time zone.
            if (timeZone < -120 || timeZone > 120) timeZone = connectionTimeZone;

            string autXml = retAut;
            // A retAut without dhRecbto is treated as no answer, and the answer of the document's
            // authorised process is used instead.
            if (string.IsNullOrEmpty(autXml) || !autXml.Contains("dhRecbto"))
            {
                var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
                NewProcessVO authorized = processService.GetProcess(processor.LogDocID, LogDocumentStatusEnum.Authorized);
                autXml = authorized != null ? authorized.AutXml : null;
            }
            string dhRecbto = string.IsNullOrEmpty(autXml) ? string.Empty : GetTagValue(uUtil.RemoveNamespaceFromXml(autXml), "dhRecbto");
            DateTime authorizedAt;
            // DateTime.TryParse reads the text with the current culture, and an ISO value carrying
            // an offset is converted to local time. A date that cannot be read refuses the
            // cancellation.
            if (!DateTime.TryParse(dhRecbto, out authorizedAt))
            {
                log.DebugFormat("Não foi possível encontrar a data de autorização do documento {0} para realizar a validação de tempo limite de cancelamento, finalizando processo {1} com erro", processor.DocumentKey, processor.ProcessID);
                return false;
            }

            // Without connection control the limit is a fixed 1440 minutes (24 hours).
            int limit = controlCancelTime ? timeLimitCanc : 1440;
            // Worked example: with offset 0 and a receipt at 10:00, now at 11:00 gives 60 + 7 = 67
            // minutes, under 1440, so the cancellation is allowed. At 09:53 the next day it gives
            // 1433 + 7 = 1440, which equals the limit and is refused. The offset shifts the
            // current time, not the receipt.
            double minutes = DateTime.Now.AddMinutes(timeZone).Subtract(authorizedAt).TotalMinutes + 7;
            if (minutes >= limit)
            {
                log.DebugFormat("Tempo limite de cancelamento esgotado para o documento {0}, finalizando processo {1} com erro", processor.DocumentKey, processor.ProcessID);
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// The XmlData of a payment slip (the boleto group of a boleto document): the NFe it is
        /// linked to (its first key's send process) converted with the slip as extra document on the
        /// job's forms, the DANFE forms left out, so that the slip's forms remain. Empty when the
        /// NFe is not found or the conversion fails.
        /// </summary>
        public static string GenerateXmlDataFromBoleto(string boletoXml, TorrelioJobVO job, ILog log)
        {
            // Parsing, lookup and conversion all sit inside this try, so any exception ends in the
            // catch below with a logged message and an empty result.
            try
            {
                XDocument boleto = XDocument.Parse(boletoXml);
                // The first chave element that is not blank after trimming is taken as the linked
                // NFe key; a slip without one logs and returns empty.
                string key = boleto.Descendants().Where(x => x.Name.LocalName == "chave").Select(x => x.Value.Trim()).FirstOrDefault(x => x.Length > 0);
                var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
                // Only the NFe send process of that key is looked up.
                NewProcessVO nfe = string.IsNullOrEmpty(key) ? null : processService.GetProcess(key, ProcessorEnum.NFeSend);
                // Jobs that are not NFe jobs are refused too, since the parameter fill below needs
                // a TorrelioNfeJobVO.
                if (nfe == null || string.IsNullOrEmpty(nfe.Document) || !(job is TorrelioNfeJobVO))
                {
                    log.DebugFormat("Boleto sem NFe vinculada encontrada (chave {0}); XmlData do boleto não gerado", key);
                    return string.Empty;
                }

                var parameters = new NFeXmlDataParameters();
                // The job's settings are filled first; the per-document fields (Xml, ExtraDoc,
                // DocumentKey) are set after that.
                JalvaTec.eForms.Services.Util.XMLDataUtil.FillConvertNFeXmlDataVO(parameters, (TorrelioNfeJobVO)job);
                // The NFe is given its authorisation protocol before conversion.
                parameters.Xml = GetXmlWithNprot(nfe.Document, nfe.AutXml);
                // Every boleto element of the slip is serialised without formatting, and all of
                // them are joined inside one extradoc root; with none, extradoc is empty.
                parameters.ExtraDoc = "<extradoc>" + string.Concat(boleto.Descendants().Where(x => x.Name.LocalName == "boleto").Select(x => x.ToString(SaveOptions.DisableFormatting))) + "</extradoc>";
                parameters.DocumentKey = nfe.DocumentKey;
                return RemoveDanfeFormulary(JalvaTec.eForms.DataServices.XmlData.XmlDataService.GetXmlDataNFe(parameters));
            }
            catch (Exception ex)
            {
                log.DebugFormat("Erro gerando o XmlData do boleto: {0}", FormatExceptionMsg(ex));
                return string.Empty;
            }
        }

        /// <summary>
        /// Resolved on each access, not cached, so every use asks the factory again.
        /// </summary>
        private static ILogDocumentService LogDocumentService
        {
            get { return (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument); }
        }
    }
}

namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// XMLDataUtil's fills from the jobs' print settings; they stand here, with the other print
    /// helpers of the engine.
    /// </summary>
    public static partial class XMLDataUtil
    {
        #region Emission jobs

        /// <summary>
        /// Common settings and formularies come first, then the NFe item and layout settings;
        /// PrintCCe is stored as 1 or 0.
        /// </summary>
        public static void FillConvertNFeXmlDataVO(this NFeXmlDataParameters parameters, TorrelioNfeJobVO job)
        {
            FillCommon(parameters, job);
            parameters.UseMedicalSummaryLine = job.UseMedicalSummaryLine;
            parameters.IgnoreFirstMedicalLine = job.IgnoreFirstMedicalLine;
            parameters.IgnoreMedicalData = job.IgnoreMedicalData;
            parameters.AgroupProductLots = job.AgroupProductLots;
            parameters.CreateAllProductsLine = job.CreateAllProductsLine;
            parameters.ReplicateNfciToInfAdProd = job.ReplicateNfciToInfAdProd;
            parameters.AddRastroToInfAdProd = job.AddRastroToInfAdProd;
            parameters.AddFCPInfCpl = job.AddFCPInfCpl;
            parameters.OrderItemsAlphabetically = job.OrderItemsAlphabetically;
            parameters.PrintPortal = job.PrintPortal;
            parameters.DynamicField = job.DynamicField;
            parameters.InfAdicPrintBreaker = job.InfAdicPrintBreaker;
            parameters.InfAdicInfCplLineBreakerCharacters = job.InfAdicInfCplLineBreakerCharacters ?? string.Empty;
            parameters.ItemsDuplicatePage1 = job.ItemsDuplicatePage1;
            parameters.ItemsDuplicatePage2 = job.ItemsDuplicatePage2;
            parameters.ALTERNATIVECONTINGENCYTYPE = job.ContingencyType;
            parameters.PRINTCCE = job.PrintCCe ? 1 : 0;
            parameters.ContingencyJobEPECTotalPrint = job.ContingencyEPECTotalPrint;

            // General settings override job values only when present and positive: a
            // ContingencyFSDATotalPrintNFe of 0 leaves ContingencyFSDATotalPrint untouched.
            // RemoveCDATAInfAdProd is copied whatever its value.
            var settings = GeneralSettings.Instance.GeneralSettingsConfig;
            if (settings != null)
            {
                parameters.RemoveCDATAInfAdProd = settings.RemoveCDATAInfAdProd;
                if (settings.ContingencyFSDATotalPrintNFe > 0) parameters.ContingencyFSDATotalPrint = settings.ContingencyFSDATotalPrintNFe;
                if (settings.ContingencyEPECTotalPrintNFe > 0) parameters.ContingencyGeneralEPECTotalPrint = settings.ContingencyEPECTotalPrintNFe;
            }
        }

        /// <summary>
        /// Same order as the NFe fill: the common part, then the CTe fields with null strings
        /// turned into empty ones, then the positive general overrides.
        /// </summary>
        public static void FillConvertCTeXmlDataVO(this CTeXmlDataParameters parameters, TorrelioCteJobVO job)
        {
            FillCommon(parameters, job);
            // IsAmbienteCentral is false when there is no central config at all.
            parameters.IsAmbienteCentral = GeneralSettings.Instance.CentralConfig != null && GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
            parameters.HideRemDocuments = job.HideRemDocuments;
            parameters.NotPrintDetVag = job.NotPrintDetVag;
            parameters.AddQRCodeValue = job.AddQRCodeValue;
            parameters.RawData = job.RawData ?? string.Empty;
            parameters.RawDataContingency = job.RawDataContingency ?? string.Empty;
            parameters.PjlHeaderCTe = job.PjlHeaderCTe ?? string.Empty;
            parameters.PjlFooterCTe = job.PjlFooterCTe ?? string.Empty;
            parameters.InfCteComplxObsLineBreakerCharacters = job.InfCteComplxObsLineBreakerCharacters ?? string.Empty;
            parameters.InfCteComplxObsPrintBreaker = job.InfCteComplxObsPrintBreaker;
            parameters.TotalPrint = job.TotalPrint;
            parameters.FormularyCTe = job.FormularyCTe;
            parameters.ContingencyFormularyCTe = job.ContingencyFormularyCTe;
            // Both the normal and the contingency printer go through ToFormularyPrinter.
            parameters.PrinterCTe = ToFormularyPrinter(job.Printer);
            parameters.PrinterContingencyCTe = ToFormularyPrinter(job.PrinterContingency);

            var settings = GeneralSettings.Instance.GeneralSettingsConfig;
            if (settings != null)
            {
                if (settings.ContingencyFSDATotalPrintCTe > 0) parameters.ContingencyFSDATotalPrint = settings.ContingencyFSDATotalPrintCTe;
                if (settings.ContingencyEPECTotalPrintCTe > 0) parameters.ContingencyGeneralEPECTotalPrint = settings.ContingencyEPECTotalPrintCTe;
                if (settings.ContingencyOffLineTotalPrintCTe > 0) parameters.ContingencyOffLineTotalPrint = settings.ContingencyOffLineTotalPrintCTe;
            }
        }

        /// <summary>
        /// The New Connector's form (015 holds its jobs and printers by id): the CT-e job and the
        /// printer chosen for the document (0 or less: none) read from the engine's database.
        /// </summary>
        public static void FillConvertCTeXmlDataVO(this CTeXmlDataParameters parameters, long jobId, long printerId)
        {
            var jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            // The job id is narrowed to int for the lookup, and the job found is cast to
            // TorrelioCteJobVO before the job fill runs.
            parameters.FillConvertCTeXmlDataVO((TorrelioCteJobVO)jobService.FindTorrelioJobByCode((int)jobId));
            // A printer id of 0 or less skips the printer lookup, and the printers set by the job
            // fill stand.
            if (printerId > 0)
                parameters.FillConvertPrinterVO(((JalvaTec.Services.Business.Printer.IPrinterService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Printer)).GetPrinter((int)printerId));
        }

        /// <summary>
        /// In the central environment the job's orientation flag picks the portrait or landscape
        /// DAMDFE forms; elsewhere the portrait ones print.
        /// </summary>
        public static void FillConvertMDFeXmlDataVO(this MDFeXmlDataParameters parameters, TorrelioMDFeJobVO job)
        {
            FillCommon(parameters, job);
            bool central = GeneralSettings.Instance.CentralConfig != null && GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
            // Landscape needs all three conditions: the central environment, a job that does not
            // ask for portrait, and a landscape form set. Otherwise the portrait forms serve both
            // normal and contingency.
            bool landscape = central && !job.PrintDAMDFeInPortrait && job.LandscapeFormularyMDFe != null;
            parameters.IsAmbienteCentral = central;
            parameters.HideRemDocuments = job.HideRemDocuments;
            parameters.NotPrintDetVag = job.NotPrintDetVag;
            parameters.AddRenavamToPlate = job.AddRenavamToPlate;
            parameters.AddValueQRCode = job.AddValueQRCode;
            parameters.PrintOriginaryDoc = job.PrintOriginaryDoc;
            parameters.ConstrastCNPJCPFSerieNumberDoc = job.ConstrastCNPJCPFSerieNumberDoc;
            parameters.RawData = job.RawData ?? string.Empty;
            parameters.RawDataContingency = job.RawDataContingency ?? string.Empty;
            parameters.PjlHeaderMDFe = job.PjlHeaderMDFe ?? string.Empty;
            parameters.PjlFooterMDFe = job.PjlFooterMDFe ?? string.Empty;
            parameters.InfAdicInfCplLineBreakerCharacters = job.InfAdicInfCplLineBreakerCharacters ?? string.Empty;
            parameters.InfAdicPrintBreaker = job.InfAdicPrintBreaker;
            parameters.TotalPrint = job.TotalPrint;
            parameters.FormularyMDFe = landscape ? job.LandscapeFormularyMDFe : job.PortraitFormularyMDFe;
            parameters.ContingencyFormularyMDFe = landscape ? job.LandscapeContingencyFormularyMDFe : job.PortraitContingencyFormularyMDFe;
            parameters.PrinterMDFe = ToFormularyPrinter(job.Printer);
            parameters.PrinterContingencyMDFe = ToFormularyPrinter(job.PrinterContingency);

            var settings = GeneralSettings.Instance.GeneralSettingsConfig;
            // Only the single contingency copy count is overridden from general settings, and only
            // when it is above zero.
            if (settings != null && settings.ContingencyTotalPrintMDFe > 0)
                parameters.ContingencyTotalPrint = settings.ContingencyTotalPrintMDFe;
        }

        #endregion

        #region Entry jobs

        /// <summary>
        /// The two-part DANFE of the entry job (upper part with the lower part beneath it), with the
        /// landscape forms; when the document has no delivery or withdrawal place and forms without
        /// that block are set, those print.
        /// </summary>
        public static void FillConvertEntryNFeXmlDataVO(this NFeXmlDataParameters parameters, TorrelioEntryNFeJobVO job, bool hasDeliveryOrWithdraw, bool converterCodigosParaString)
        {
            // The entry job's XMLConfig supplies nearly every value here, so it must be set before
            // this is called.
            var config = job.XMLConfig;
            // FillEntryCommon copies the job's formularies, but the Formulary list is replaced at
            // the end, so only the two-part DANFE built below prints.
            FillEntryCommon(parameters, job, converterCodigosParaString);
            parameters.IgnoreMedicalData = config.IgnoreMedicalData;
            parameters.InfAdicPrintBreaker = config.InfAdicPrintBreaker;
            parameters.DynamicField = job.DynamicField;

            // Upper part: first in order, one copy each in portrait and landscape, marked
            // InsertInCold.
            var upper = new FormularyVO
            {
                IsDanfe = true,
                InsertInCold = true,
                Norder = 1,
                TotalPrint = 1,
                TotalPrintLandscape = 1,
                RawData = config.RawData ?? string.Empty,
                Path = config.Formulary1,
                NumberItems = config.QtyItemsFormulary1,
                PathLandscape = config.FormularyLandscape1,
                NumberItemsLandscape = config.QtyItemsFormularyLandscape1,
                PathWithoutDeliveryOrWithdrawLandscape = config.LandscapeWithoutDeliveryOrWithdraw1,
                NumberItemsWithoutDeliveryOrWithdrawLandscape = config.QtyItemsLandscapeWithoutDeliveryOrWithdraw1
            };
            // Lower part: order 2, linked back to the upper part as its parent.
            var lower = new FormularyVO
            {
                IsDanfe = true,
                InsertInCold = true,
                Norder = 2,
                TotalPrint = 1,
                TotalPrintLandscape = 1,
                RawData = config.RawData ?? string.Empty,
                Path = config.Formulary2,
                NumberItems = config.QtyItemsFormulary2,
                PathLandscape = config.FormularyLandscape2,
                NumberItemsLandscape = config.QtyItemsFormularyLandscape2,
                PathWithoutDeliveryOrWithdrawLandscape = config.LandscapeWithoutDeliveryOrWithdraw2,
                NumberItemsWithoutDeliveryOrWithdrawLandscape = config.QtyItemsLandscapeWithoutDeliveryOrWithdraw2,
                ParentFormulary = upper
            };

            // Without a delivery or withdrawal place, each part's portrait path and item count
            // switch to the "without" forms, but only where such a form is set with a positive
            // item count.
            if (!hasDeliveryOrWithdraw)
            {
                UseWithoutDeliveryOrWithdraw(upper, config.PortraitWithoutDeliveryOrWithdraw1, config.QtyItemsPortraitWithoutDeliveryOrWithdraw1);
                UseWithoutDeliveryOrWithdraw(lower, config.PortraitWithoutDeliveryOrWithdraw2, config.QtyItemsPortraitWithoutDeliveryOrWithdraw2);
            }

            // Contingency reuses the normal paths and counts. This is copied after the switch
            // above, so contingency prints the same forms as the normal print.
            upper.PathContingency = upper.Path;
            upper.NumberItemsContingency = upper.NumberItems;
            upper.PathContingencyLandscape = upper.PathLandscape;
            upper.NumberItemsContingencyLandscape = upper.NumberItemsLandscape;
            lower.PathContingency = lower.Path;
            lower.NumberItemsContingency = lower.NumberItems;
            lower.PathContingencyLandscape = lower.PathLandscape;
            lower.NumberItemsContingencyLandscape = lower.NumberItemsLandscape;

            // The lower part is added as a secondary form of the upper only when it has a portrait
            // path; otherwise only the upper part prints.
            if (!string.IsNullOrEmpty(lower.Path))
                upper.Formularies.Add(lower);
            parameters.Formulary = new List<FormularyDefault> { upper };
        }

        /// <summary>
        /// Entry CTe prints one copy and uses its normal form for contingency too.
        /// </summary>
        public static void FillConvertEntryCTeXmlDataVO(this CTeXmlDataParameters parameters, TorrelioEntryCTeJobVO job, bool converterCodigosParaString)
        {
            FillEntryCommon(parameters, job, converterCodigosParaString);
            parameters.IsAmbienteCentral = GeneralSettings.Instance.CentralConfig != null && GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
            parameters.TotalPrint = 1;
            parameters.FormularyCTe = job.FormularyCTe;
            parameters.ContingencyFormularyCTe = job.FormularyCTe;
        }

        /// <summary>
        /// The CTe OS form of the job (its normal form also serves in contingency), one copy.
        /// </summary>
        public static void FillConvertCTeOSXmlDataVO(this CTeOSXmlDataParameters parameters, TorrelioEntryCTeOSJobVO job, bool converterCodigosParaString)
        {
            FillEntryCommon(parameters, job, converterCodigosParaString);
            parameters.IsAmbienteCentral = GeneralSettings.Instance.CentralConfig != null && GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
            parameters.TotalPrint = 1;
            parameters.FormularyCTeOS = job.FormularyCTeOS;
            parameters.ContingencyFormularyCTeOS = job.FormularyCTeOS;
        }

        /// <summary>
        /// Entry wrapper that never converts codes to strings.
        /// </summary>
        public static void FillConvertEntryCTeOSXmlDataVO(this CTeOSXmlDataParameters parameters, TorrelioEntryCTeOSJobVO job)
        {
            FillConvertCTeOSXmlDataVO(parameters, job, false);
        }

        /// <summary>
        /// Same pattern for entry MDFe: one copy, the normal form also used in contingency, and
        /// codes never converted.
        /// </summary>
        public static void FillConvertEntryMDFeXmlDataVO(this MDFeXmlDataParameters parameters, TorrelioEntryMDFeJobVO job)
        {
            FillEntryCommon(parameters, job, false);
            parameters.IsAmbienteCentral = GeneralSettings.Instance.CentralConfig != null && GeneralSettings.Instance.CentralConfig.IsCentralAmbient;
            parameters.TotalPrint = 1;
            parameters.FormularyMDFe = job.FormularyMDFe;
            parameters.ContingencyFormularyMDFe = job.FormularyMDFe;
        }

        #endregion

        #region Private

        /// <summary>
        /// Boolean automation flags are stored as 1 or 0. Null PJL data becomes empty and a null
        /// format collection an empty FormatFields, while ClearableFields is passed on as it is.
        /// </summary>
        private static void FillCommon(AbstractXmlDataParameters parameters, TORRELIOEletronicJobVO job)
        {
            parameters.JobName = job.jobName;
            parameters.Grouped = job.Grouped;
            parameters.SequentialPrint = job.SequentialPrint;
            parameters.PjlHeader = job.PjlHeaderData ?? string.Empty;
            parameters.PjlFooter = job.PjlFooterData ?? string.Empty;
            parameters.FormatFields = job.FormatFieldsCollection ?? new FormatFields();
            parameters.ClearableFields = job.ClearableFieldsCollection;
            parameters.AUTOMATENULLIFYNORMAL = job.AutomateNullifyNormal ? 1 : 0;
            parameters.AUTOMATECANINU = job.AutomateCanInu ? 1 : 0;
            parameters.AUTOMATECONTINGDOCGEN = job.AutomateContingencyDocumentsGenerationSend ? 1 : 0;
            parameters.AUTOMATECONTINGDOCGENRET = job.AutomateContingencyDocumentsGenerationReturn ? 1 : 0;
            parameters.REUSESERIENDOCNORMAL = job.ReuseSerieAndNDocNormal ? 1 : 0;
            FillJobFormularies(parameters, job);
        }

        /// <summary>
        /// Entry jobs always print grouped, and unlike FillCommon no automation flags are set.
        /// </summary>
        private static void FillEntryCommon(AbstractXmlDataParameters parameters, TorrelioEntryJobVO job, bool converterCodigosParaString)
        {
            parameters.JobName = job.jobName;
            parameters.Grouped = true;
            parameters.PjlHeader = job.PjlHeaderData ?? string.Empty;
            parameters.PjlFooter = job.pjlFooterData ?? string.Empty;
            parameters.ConvertCodesToString = converterCodigosParaString;
            FillJobFormularies(parameters, job);
        }

        private static void FillJobFormularies(AbstractXmlDataParameters parameters, TorrelioJobVO job)
        {
            // Copies (with copies of their secondary formularies), so that the print-time changes of
            // a formulary (landscape, without delivery) leave the job's own as they are.
            parameters.Formulary = job.Formulary != null ? job.Formulary.Select(x => CopyFormulary(x, null)).ToList() : new List<FormularyDefault>();
            parameters.AutomaticFields = job.AutomaticFields ?? new List<AutomaticField>();
        }

        /// <summary>
        /// ClonePrimary copies the formulary itself, and its secondary list is rebuilt here by
        /// recursion, each child pointing at its copied parent. A top-level copy keeps the
        /// original's parent reference.
        /// </summary>
        private static FormularyDefault CopyFormulary(FormularyDefault formulary, FormularyDefault parent)
        {
            FormularyDefault copy = JalvaTec.eForms.DataServices.Extensions.ObjectCopyExtensions.ClonePrimary(formulary);
            copy.ParentFormulary = parent ?? formulary.ParentFormulary;
            copy.Formularies = formulary.Formularies != null ? formulary.Formularies.Select(x => CopyFormulary(x, copy)).ToList() : new List<FormularyDefault>();
            return copy;
        }

        private static void UseWithoutDeliveryOrWithdraw(FormularyDefault formulary, string path, int numberItems)
        {
            // A blank path or an item count of 0 or less leaves the form unchanged; for example, a
            // path with a count of 0 keeps the normal portrait form.
            if (string.IsNullOrWhiteSpace(path) || numberItems <= 0) return;
            formulary.Path = path;
            formulary.NumberItems = numberItems;
            formulary.PathWithoutDeliveryOrWithdraw = path;
            formulary.NumberItemsWithoutDeliveryOrWithdraw = numberItems;
        }

        #endregion
    }
}
