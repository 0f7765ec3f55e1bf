/*
 * Builds the lists of DF-e return kinds and event kinds the code handles. It also turns
 * distribution-service XML into RetDistDFeVO objects and builds synthetic RetDistDFeVO replies
 * from results stored in the database. Parsing runs DeserializeXmlReturned, then
 * DeserializeLoteDistDFe, then DeserializeDocZip. The stored-result path (GetDFeDocuments or
 * GetDFeDocumentsByDockey, then CreateFakeReturnForDocuments) reuses DeserializeDocZip without
 * gzip, so both paths fill the same LoteDistDFeInt shape. The kind lists and the service
 * connections read GeneralSettings.Instance on every call, so configuration changes apply to the
 * next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalvaTec.Services.Business;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.eForms.DataServices;

namespace JalvaTec.eForms.Services.Business.DFeService.Helper
{
    /// <summary>
    /// Static and holds no fields; every method builds its result from its arguments, the global
    /// settings and the services it looks up.
    /// </summary>
    public static class DFeHelper
    {
        /// <summary>
        /// Builds a new list on each call, so the returned array never reflects an earlier call's
        /// configuration. The base list repeats some kinds, and nothing here removes duplicates, so
        /// the array holds them as written.
        /// </summary>
        public static DFeReturnKindEnum[] GetNFeReturnKinds()
        {
            var result = new List<DFeReturnKindEnum>
            {
                DFeReturnKindEnum.procNFe,
                DFeReturnKindEnum.procNFe,
                DFeReturnKindEnum.NFeOperationConfirmEvent,
                DFeReturnKindEnum.NFeOperationConfirmEvent,
                DFeReturnKindEnum.NFeOperationUnknownEvent,
                DFeReturnKindEnum.NFeOperationNotConfirmedEvent,
                DFeReturnKindEnum.resNFe,
                DFeReturnKindEnum.resNFe,
                DFeReturnKindEnum.NFeOperationKnowledgeEvent,
                DFeReturnKindEnum.NFeOperationConfirmEvent,
                DFeReturnKindEnum.NFeOperationConfirmEvent,
                DFeReturnKindEnum.procNFe,
                DFeReturnKindEnum.resNFe,
                DFeReturnKindEnum.NFeOperationKnowledgeEvent,
                DFeReturnKindEnum.NFeOperationConfirmEvent,
                DFeReturnKindEnum.NFeOperationKnowledgeEvent,
                DFeReturnKindEnum.NFeOperationUnknownEvent,
                DFeReturnKindEnum.NFeOperationNotConfirmedEvent,
                DFeReturnKindEnum.NFeOperationKnowledgeEvent,
                DFeReturnKindEnum.NFeOperationKnowledgeEvent,
                DFeReturnKindEnum.NFeOperationKnowledgeEvent,
                DFeReturnKindEnum.NFeOperationKnowledgeEvent,
                DFeReturnKindEnum.NFeOperationUnknownEvent,
                DFeReturnKindEnum.NFeOperationNotConfirmedEvent,
            };
            // Evaluated at call time: with IsCentralAmbient true, the array also carries the extra
            // NFe kinds plus CTe and MDF-e authorization, CCe and cancel kinds; otherwise only the
            // base list is returned.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);

                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.NFeCTeAuthorization);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.NFeMDFeAuthorization);
                result.Add(DFeReturnKindEnum.NFeCTeAuthorization);
                result.Add(DFeReturnKindEnum.NFeCCeEvent);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.NFeOperationUnknownEvent);
                result.Add(DFeReturnKindEnum.NFeCancEvent);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.procNFe);
                result.Add(DFeReturnKindEnum.resNFe);
                result.Add(DFeReturnKindEnum.NFeOperationKnowledgeEvent);
            }
            // ToArray copies the list, so a caller changing the returned array does not affect
            // other callers.
            return result.ToArray();
        }

        /// <summary>
        /// Returns the List itself rather than an array. It is freshly built per call, so callers
        /// may add or remove entries without affecting later calls. Repeated entries are kept as
        /// written.
        /// </summary>
        public static List<DataServices.XmlData.DocumentObjects.Events.EventEnum> GetSuportedEvents()
        {
            var result = new List<DataServices.XmlData.DocumentObjects.Events.EventEnum>
            {
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCCe,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationConfirm,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCanc,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeAverbationForExport,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.CTeAuthorizedMDFe,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.CTeCanceledMDFe,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCTeAuthorization,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCTeCanc,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationUnknown,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationNotConfirmed,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCTeCanc,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationKnowledge,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationKnowledge,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCCe,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationConfirm,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeMDFeAuthorization,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationNotConfirmed,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeMDFeCanc,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeInsuccess,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeMDFeCanc,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCancelInsuccess,
                DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeOperationKnowledge

            };
            // Only in the central ambient are pass-record, MDF-e with CTe and extension-request
            // events added; several of them appear twice in this block and stay duplicated in the
            // result.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFePassRecord);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFePassRecordCancel);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFePassRecordBRID);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFePassRecordMDFe);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFePassRecordMDFeWithCTe);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCancPassRecordMDFeWithCTe);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeAutomaticPassRecordMDFe);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeAutomaticPassRecordMDFeWithCTe);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.CTePassRecord);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.CTeAutomaticPassRecord);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeMDFeAuthorizationWithCTe);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCancMDFeAuthorizationWithCTe);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeRequestOfExtensionFirstTime);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeRequestOfExtensionSecondTime);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCancelOfRequestOfExtensionFirstTime);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCancelOfRequestOfExtensionSecondTime);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeResponseOfRequestOfExtensionFirstTime);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeResponseOfRequestOfExtensionSecondTime);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeResponseOfCancelOfRequestOfExtensionFirstTime);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeResponseOfCancelOfRequestOfExtensionSecondTime);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFePassRecord);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFePassRecordCancel);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFePassRecordBRID);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFePassRecordMDFe);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFePassRecordMDFeWithCTe);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCancPassRecordMDFeWithCTe);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeAutomaticPassRecordMDFe);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeAutomaticPassRecordMDFeWithCTe);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.CTePassRecord);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.CTeAutomaticPassRecord);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeMDFeAuthorizationWithCTe);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.CTeCanceledMDFe);
                result.Add(DataServices.XmlData.DocumentObjects.Events.EventEnum.NFeCTeAuthorization);
            }
            return result;
        }

        /// <summary>
        /// This follows the same pattern for CTe kinds: a base list, extended only when
        /// IsCentralAmbient is true at call time.
        /// </summary>
        /// <summary>
        /// The MDF-e results of the DF-e distribution: procMDFe and the MDF-e events (066's DF-e instance dialog
        /// removes them for a CNPJ).
        /// </summary>
        public static DFeReturnKindEnum[] GetDFeResultMDFeKinds()
        {
            // Unlike the NFe and CTe lists, this set is fixed and does not depend on
            // IsCentralAmbient.
            return new[] { DFeReturnKindEnum.procMDFe, DFeReturnKindEnum.MDFeCancelEvent, DFeReturnKindEnum.MDFeClosingEvent,
                DFeReturnKindEnum.MDFeConductorInclusionEvent, DFeReturnKindEnum.MDFeDFeInclusionEvent, DFeReturnKindEnum.MDFeClosingEventFisco };
        }

        /// <summary>
        /// Declared as IList so the configuration-dependent block below can Add to it before it is
        /// copied to an array.
        /// </summary>
        public static DFeReturnKindEnum[] GetDFeReturnCTeKinds()
        {
            IList<DFeReturnKindEnum> result = new List<DFeReturnKindEnum>()
            {
                DFeReturnKindEnum.procCTe,
                DFeReturnKindEnum.procCTe,
                DFeReturnKindEnum.procCTe,
                DFeReturnKindEnum.procCTe,
                DFeReturnKindEnum.CTeCancEvent,
                DFeReturnKindEnum.CTeCancEvent,
                DFeReturnKindEnum.procCTe,
                DFeReturnKindEnum.CTePassRecord,
                DFeReturnKindEnum.CTeCCeEvent,
                DFeReturnKindEnum.CTeCCeEvent,
                DFeReturnKindEnum.procCTe,
                DFeReturnKindEnum.procCTe,
            };
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                result.Add(DFeReturnKindEnum.procCTe);
                result.Add(DFeReturnKindEnum.procCTe);
                result.Add(DFeReturnKindEnum.procCTe);
                result.Add(DFeReturnKindEnum.procCTe);
                result.Add(DFeReturnKindEnum.procCTe);
                result.Add(DFeReturnKindEnum.procCTe);
                result.Add(DFeReturnKindEnum.CTePassRecord);
                result.Add(DFeReturnKindEnum.CTeCCeEvent);
                result.Add(DFeReturnKindEnum.CTeCCeEvent);
            }
            return result.ToArray();
        }

        /// <summary>
        /// XDocument.Parse throws on malformed XML. Only the first retDistDFeInt match is used, and
        /// First throws InvalidOperationException when there is none. The ignoreNsu flag is handed
        /// down unchanged to the lot parser.
        /// </summary>
        public static RetDistDFeVO DeserializeXmlReturned(string xmlReturned, bool ignoreNsu = false)
        {
            var root = XDocument.Parse(xmlReturned);
            var distDFeInt = root.FindElements("retDistDFeInt").Select(tag => new RetDistDFeVO()
            {
                versao = tag.FindAttribute("versao").Value,
                tpAmb = tag.FindChild("tpAmb").Value,
                verAplic = tag.FindChild("verAplic").Value,
                cStat = tag.FindChild("cStat").Value,
                xMotivo = tag.FindChild("xMotivo").Value,
                dhResp = tag.FindChild("dhResp").Value,
                ultNSU = tag.ContainsChild("ultNSU") ? tag.FindChild("ultNSU").Value : "0",
                maxNSU = tag.ContainsChild("maxNSU") ? tag.FindChild("maxNSU").Value : "0",
                loteDistDFeInt = DeserializeLoteDistDFe(tag.FindChild("loteDistDFeInt"), ignoreNsu)
            }).First();

            return distDFeInt;
        }

        /// <summary>
        /// When loteDistDFe is null, the loop is skipped and an empty LoteDistDFeInt is returned,
        /// so callers get an empty lot rather than null.
        /// </summary>
        private static LoteDistDFeInt DeserializeLoteDistDFe(XElement loteDistDFe, bool ignoreNsu = false)
        {
            var result = new LoteDistDFeInt();

            if (loteDistDFe != null)
            {

                foreach (var docZIP in loteDistDFe.FindChildren("docZip"))
                {
                    // The null-conditional makes a docZip without an NSU attribute yield a null
                    // string rather than throwing here.
                    var numNsu = docZIP.FindAttribute("NSU")?.Value;
                    var nsu = 0;
                    // With ignoreNsu, a blank or missing NSU leaves nsu at 0. Without it,
                    // Convert.ToInt32 also returns 0 for null, but throws FormatException for
                    // whitespace or non-digits. Either way, values beyond the Int32 range throw
                    // OverflowException.
                    if (ignoreNsu)
                    {//Na integração com o ICNF o retorno síncrono da consulta não altera o NSU da eRP
                        if (!string.IsNullOrWhiteSpace(numNsu))
                            nsu = Convert.ToInt32(numNsu);
                    }
                    else
                    {
                        nsu = Convert.ToInt32(numNsu);
                    }
                    // Documents from the web service arrive gzip-compressed, so decompression is
                    // requested; reprocess is 0 because these are not stored results.
                    DeserializeDocZip(docZIP.Value, nsu, result, true, 0);
                }
            }

            return result;
        }

        /// <summary>
        /// Adds one DocZip to lote.docZip for every document. Documents whose text starts with
        /// "&lt;resNFe" are additionally deserialized into lote.resNFe, and that entry is added
        /// before the DocZip entry.
        /// </summary>
        private static void DeserializeDocZip(string docZip, long NSU, LoteDistDFeInt lote, bool decompressGzip, int reprocess)
        {
            var docZipVO = new DocZip();
            // Stored results are passed with decompressGzip false because their Document text is
            // used as is; only web-service payloads are gunzipped.
            docZipVO.Value = decompressGzip ? Compression.DeCompressGZip(docZip) : docZip;
            docZipVO.NSU = NSU;
            docZipVO.Reprocess = reprocess;

            // Ordinal, case-sensitive prefix test. A document beginning with an XML declaration or
            // whitespace does not match and lands only in docZip.
            if (docZipVO.Value.AsSpan().StartsWith("<resNFe".AsSpan(), StringComparison.Ordinal))
            {
                string doczip = string.Empty;
                // The character fix and the namespace removal run before deserialization into the
                // resNFe type; namespaces are stripped so the XML goes to the serializer without
                // them.
                doczip = JalvaTec.Services.Util.HelperXml.FixCommercialECharacter(docZipVO.Value);
                lote.resNFe.Add(CoreUtil.Deserialize(uUtil.RemoveNamespaceFromXml(doczip), typeof(resNFe)));
                doczip = null;
            }

            // Runs for every document, whether or not it was a resNFe, so docZip keeps the full
            // sequence in input order.
            lote.docZip.Add(docZipVO);
        }

        /// <summary>
        /// Asks the DF-e config service for the last NSU recorded for this CNPJ and document kind;
        /// GetDFeDocuments uses this value as maxNSU.
        /// </summary>
        public static long GetLastNSUFromDFeService(string CNPJ, DFeDocumentKindEnum documentKind)
        {
            var configService = JalvaTec.Services.Manager.ServiceFactory.Instance.Factory.GetService(ServiceConst.DFeConfigService) as IDFeConfigService;
            // Points the service at the separate DF-e database when
            // DFeServiceTablesInOtherDatabase is set, otherwise sets ConnectionData to null; the
            // same choice is repeated before every service query in this class.
            configService.ConnectionData = GeneralSettings.Instance.DFeConfig.DFeServiceTablesInOtherDatabase ? GeneralSettings.Instance.DFeConfig.DFeDabaseConnection : null;
            return configService.GetLastNSU(CNPJ, documentKind);
        }

        /// <summary>
        /// Reads stored results starting from NSU and wraps them in a synthetic reply. Example:
        /// stored NSUs 5, 7 and 9 with a last recorded NSU of 20 give cStat 138, ultNSU "9" and
        /// maxNSU "20". With no results, cStat is 137 and both ultNSU and maxNSU are "20".
        /// </summary>
        public static RetDistDFeVO GetDFeDocuments(string CNPJ, DFeDocumentKindEnum documentKind, long NSU, DFeConsultTypeEnum consultType,
            bool utilizeManualDFe, params DFeReturnKindEnum[] returnKinds)
        {
            var dfeResultService = JalvaTec.Services.Manager.ServiceFactory.Instance.Factory.GetService(ServiceConst.DFeResultService) as IDFeResultService;
            dfeResultService.ConnectionData = GeneralSettings.Instance.DFeConfig.DFeServiceTablesInOtherDatabase ? GeneralSettings.Instance.DFeConfig.DFeDabaseConnection : null;
            var dfeResults = dfeResultService.FindResults(CNPJ, NSU, consultType, utilizeManualDFe, returnKinds);
            // Fetched after the results, so maxNSU reflects the recorded last NSU at that moment,
            // not the highest NSU among the results.
            var maxNSU = GetLastNSUFromDFeService(CNPJ, documentKind);
            return dfeResults.Count > 0 ? CreateFakeReturnForDocuments(dfeResults, maxNSU) : CreateFakeReturnNoDocuments(maxNSU);
        }

        /// <summary>
        /// Searches by document key, with no NSU window. maxNSU is passed as 0, so the reply always
        /// reports maxNSU "0"; ultNSU is the highest result NSU, or "0" when nothing is found.
        /// </summary>
        public static RetDistDFeVO GetDFeDocumentsByDockey(string CNPJ, string dockey, params DFeReturnKindEnum[] returnKinds)
        {
            var dfeResultService = JalvaTec.Services.Manager.ServiceFactory.Instance.Factory.GetService(ServiceConst.DFeResultService) as IDFeResultService;
            dfeResultService.ConnectionData = GeneralSettings.Instance.DFeConfig.DFeServiceTablesInOtherDatabase ? GeneralSettings.Instance.DFeConfig.DFeDabaseConnection : null;
            var dfeResults = dfeResultService.FindResultsByDockey(CNPJ, dockey, returnKinds);
            return dfeResults.Count > 0 ? CreateFakeReturnForDocuments(dfeResults, 0) : CreateFakeReturnNoDocuments(0);
        }

        /// <summary>
        /// Returns raw DFeResultVO rows instead of a reply object, with the manual-DFe option fixed
        /// to false.
        /// </summary>
        public static List<DFeResultVO> GetDFeResultDocuments(string CNPJ, DFeDocumentKindEnum documentKind, long NSU, DFeConsultTypeEnum consultType,
            params DFeReturnKindEnum[] returnKinds)
        {
            var dfeResultService = JalvaTec.Services.Manager.ServiceFactory.Instance.Factory.GetService(ServiceConst.DFeResultService) as IDFeResultService;
            dfeResultService.ConnectionData = GeneralSettings.Instance.DFeConfig.DFeServiceTablesInOtherDatabase ? GeneralSettings.Instance.DFeConfig.DFeDabaseConnection : null;

            // For Manifestacao, results are further cut to NSU strictly greater than the requested
            // one. For example, a request at 10 with stored 10 and 11 returns only 11. Other kinds
            // return whatever FindResults gives.
            if (documentKind == DFeDocumentKindEnum.Manifestacao)
                return dfeResultService.FindResults(CNPJ, NSU, consultType, utilizeManualDFe: false, returnKinds).Where(x => x.NSU > NSU).ToList();
            else
                return dfeResultService.FindResults(CNPJ, NSU, consultType, utilizeManualDFe: false, returnKinds);
        }

        /// <summary>
        /// The "nothing found" reply (cStat 137) sets ultNSU equal to maxNSU and carries an empty
        /// lot, never null.
        /// </summary>
        public static RetDistDFeVO CreateFakeReturnNoDocuments(long maxNSU)
        {
            var ret = new RetDistDFeVO();
            ret.cStat = "137";
            // DateTime.Now has Local kind, so the "K" specifier writes the local UTC offset after
            // the seconds.
            ret.dhResp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK");
            ret.maxNSU = maxNSU.ToString();
            ret.ultNSU = maxNSU.ToString();
            ret.tpAmb = "1";
            ret.verAplic = "Oblato Enterprise";
            ret.versao = "1.00";
            ret.xMotivo = "Nenhum documento localizado";
            ret.loteDistDFeInt = new LoteDistDFeInt();
            return ret;
        }

        /// <summary>
        /// Max throws on an empty list; both callers here reach this method only when Count &gt; 0,
        /// and otherwise use CreateFakeReturnNoDocuments.
        /// </summary>
        private static RetDistDFeVO CreateFakeReturnForDocuments(List<DFeResultVO> dfeResults, long maxNSU)
        {
            // Takes the largest NSU rather than the last element's, so ultNSU is correct even if
            // the results are unordered.
            var nsu = dfeResults.Max(x => x.NSU);

            var ret = new RetDistDFeVO();
            ret.cStat = "138";
            ret.dhResp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK");
            ret.maxNSU = maxNSU.ToString();
            ret.ultNSU = nsu.ToString();
            ret.tpAmb = "1";
            ret.verAplic = "Oblato Enterprise";
            ret.versao = "1.00";
            ret.xMotivo = "Documento localizado";

            var lote = new LoteDistDFeInt();
            foreach (var dfeResult in dfeResults)
                DeserializeDocZip(dfeResult.Document, dfeResult.NSU, lote, false, dfeResult.Reprocess);

            ret.loteDistDFeInt = lote;

            return ret;
        }

        /// <summary>
        /// Synthetic reply with cStat 506 for the per-key request limit: zero NSUs and an empty
        /// lot, built without any service lookup.
        /// </summary>
        public static RetDistDFeVO CreateFakeReturnLimitRequest()
        {
            var ret = new RetDistDFeVO();
            ret.cStat = "506";
            ret.dhResp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK");
            ret.maxNSU = "0";
            ret.ultNSU = "0";
            ret.tpAmb = "1";
            ret.verAplic = "Oblato Enterprise";
            ret.versao = "1.00";
            ret.xMotivo = "Limite atingido de pedido de DFe por chave";
            ret.loteDistDFeInt = new LoteDistDFeInt();
            return ret;
        }

        /// <summary>
        /// Prefers distNSU.ultNSU, then consNSU.NSU, else zero. Left-padding to 15 zeros does not
        /// change the parsed value: "123" becomes "000000000000123", which parses to 123. A longer
        /// string is left as is, and non-digits make long.Parse throw FormatException.
        /// </summary>
        public static long GetNSUManualConsult(ConsDistDFeVO consultItem)
        {
            var nsuNext = long.Parse((consultItem.distNSU != null ?
                                    consultItem.distNSU.ultNSU.PadLeft(15, '0') :
                                    (consultItem.consNSU != null ? consultItem.consNSU.NSU.PadLeft(15, '0') : "000000000000000")));
            return nsuNext;
        }

        /// <summary>
        /// Plain ordinal substring checks in a fixed order, so XML holding both "&lt;ultNSU&gt;"
        /// and "&lt;NSU&gt;" is classed as ultNSU. Tags with attributes or a namespace prefix do
        /// not match and fall through to None. A null xml throws.
        /// </summary>
        public static DFeConsultTypeEnum GetConsultTypeEnum(string xml)
        {
            if (xml.Contains("<ultNSU>"))
                return DFeConsultTypeEnum.ultNSU;
            else if (xml.Contains("<NSU>"))
                return DFeConsultTypeEnum.NSU;
            else if (xml.Contains("<chNFe>"))
                return DFeConsultTypeEnum.chNFe;
            else
                return DFeConsultTypeEnum.None;
        }

    }
}
