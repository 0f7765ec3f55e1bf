/*
 * Builds StatisticsVO records for CT-e documents: one list item per number in a nullified range,
 * one item for an issued or received document, one for a cancellation event, and a variant of the
 * single item that uses the HQL lookups and returns null on failure. The single-item methods strip
 * the key prefix and split the access key through the XML helper into state code, CNPJ, model,
 * series, number and emission type. They then fill the issuer CNPJ parts and branch on document
 * direction. Outgoing (Saida) items look up the log document through the database facade and
 * services pool to set Aborted. Incoming (Entrada) items take the recipient CNPJ from the job's
 * certificate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using log4net;
using JalvaTec.eForms.New;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocumentStatus;
using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.Services.Business.Processor;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Util;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using JalvaTec.Security;

namespace JalvaTec.eForms.New.CTeServices.Util
{
    /// <summary>
    /// Keeps no per-call state in its fields; each Create method builds and returns a new
    /// StatisticsVO, reading collaborators through the three fields below.
    /// </summary>
    public class StatisticsHelperCTe : StatisticsHelper, IStatisticsHelperCTe
    {
        /// <summary>
        /// XML helper used for emission dates, access-key splitting and CNPJ cleanup.
        /// </summary>
        private IXmlHelperCTe _xmlHelperCTe = null;
        /// <summary>
        /// Services pool whose log-document and log-document-status services are invoked through
        /// the database facade.
        /// </summary>
        private IServicesPool _pool = null;
        private IDatabaseAccessFacade _databaseAccessFacade = null;

        /// <summary>
        /// Written to only by the catch block of CreateStatisticsItemHQL.
        /// </summary>
        private ILog log = LogFactory.Instance.GetLogger(LogFactory.SendLog);

        /// <summary>
        /// Parses the nullify XML and returns one Nullified, outgoing item per number from nCTIni
        /// to nCTFin inclusive. For example, 10 to 12 gives three items; an end below the start
        /// gives an empty list. Parse and conversion errors are not caught and reach the caller.
        /// </summary>
        public List<StatisticsVO> CreateNullifyStatisticsItems(string nullifyXml, long jobId, short tpAmb)
        {
            var statisticsList = new List<StatisticsVO>();

            var xmll = XDocument.Parse(nullifyXml);
            var CNPJ = xmll.FindElement("CNPJ").Value;
            var mod = Convert.ToInt16(xmll.FindElement("mod").Value);
            var serie = Convert.ToInt16(xmll.FindElement("serie").Value);
            var cUF = Convert.ToInt16(xmll.FindElement("cUF").Value);
            var ano = xmll.FindElement("ano").Value;
            // Despite the nNF names, these hold the CT-e range read from nCTIni and nCTFin.
            var nNFIni = Convert.ToInt32(xmll.FindElement("nCTIni").Value);
            var nNFFin = Convert.ToInt32(xmll.FindElement("nCTFin").Value);
            // A four-character ano keeps only its last two characters so the key start matches the
            // two-digit year slot; a two-character value is used as it is.
            if (ano.Length == 4)
                ano = ano.Substring(2, 2);
            // The return carries no key: the numbers' keys begin with cUF, year and month (not read by the lookup), CNPJ,
            // model and series.
            var documentKey = cUF.ToString("00") + ano + "01" + CNPJ + mod.ToString("00") + serie.ToString("000");

            // Each number in the range costs one log-document lookup and, when a log document is
            // found, one status query.
            for (int nDoc = nNFIni; nDoc <= nNFFin; nDoc++)
            {
                // EmissionDate is today's date at midnight, while StatisticsDateTime keeps the
                // current time. tpAmb 1 maps to Producao and every other value maps to
                // Homologacao.
                var statistics = new StatisticsVO()
                {
                    EmissionDate = DateTime.Today,
                    CNPJStr = CNPJ,
                    Model = mod,
                    Serie = serie,
                    DocNumber = nDoc,
                    CUf = cUF,
                    Kind = StatisticsStatusEnum.Nullified,
                    StatisticsDateTime = DateTime.Now,
                    DocType = StatisticsDocumentTypeEnum.Saida,
                    TpAmb = tpAmb == 1 ? AmbientTypeEnum.Producao : AmbientTypeEnum.Homologacao
                };

                // The lookup key is that key start followed by the number padded to nine digits;
                // for example, number 123 gives the suffix 000000123.
                var logDoc = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.FindLogDocumentByDocumentNumber(jobId, documentKey + nDoc.ToString().PadLeft(9, '0')));
                // With no log document, or one with a negative Id, Aborted keeps its default
                // value.
                if (logDoc != null && logDoc.Id > -1)
                {
                    statistics.Aborted = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.HasStatus(logDoc.Id, LogDocumentStatusEnum.SendAborted, LogDocumentStatusEnum.ReturnAborted));
                }

                statisticsList.Add(statistics);
            }

            return statisticsList;
        }

        /// <summary>
        /// Builds one statistics item from the document XML and its access key. logDocId 0 means
        /// "look it up"; callers that already know the log document's id pass it to skip that
        /// query. Exceptions are not caught.
        /// </summary>
        public StatisticsVO CreateStatisticsItem(string eXml, string accessKey, StatisticsStatusEnum status, StatisticsDocumentTypeEnum docType, TorrelioJobVO job, short tpAmb, long logDocId = 0)
        {
            // A blank key becomes null before the split; otherwise the document-key prefix is
            // removed so the key splits at the expected positions.
            accessKey = String.IsNullOrWhiteSpace(accessKey) ? null : accessKey.RemoveDocumentKeyPrefix();
            var statistics = new StatisticsVO()
            {
                AccessKey = accessKey,
                Kind = status,
                StatisticsDateTime = DateTime.Now,
                DocType = docType,
                TpAmb = tpAmb == 1 ? AmbientTypeEnum.Producao : AmbientTypeEnum.Homologacao,
            };
            
            // GetEmissionDate returning DateTime.MinValue means no date was found, so the current
            // time is used instead.
            statistics.EmissionDate = _xmlHelperCTe.GetEmissionDate(eXml, false);
            if (statistics.EmissionDate == DateTime.MinValue) statistics.EmissionDate = DateTime.Now;

            XDocument xDoc = XDocument.Parse(eXml);
            string strTempAux2, strTempAux5, strTempAux1, strTempAux3, strTempAux4, strTempAux6, strTempAux7, strTempAux8, strTempAux9, strTempAux10;
            // Of the nine outputs only the first and the fourth to seventh are read below: state
            // code, issuer CNPJ, model, series and number.
            _xmlHelperCTe.SplitAccessKey(accessKey, out strTempAux1, out strTempAux2, out strTempAux3, out strTempAux4,
                out strTempAux5, out strTempAux6, out strTempAux7, out strTempAux8, out strTempAux9);

            try
            {
                // tpEmis comes from the ide element. If reading or parsing it throws, the
                // ten-output split is used instead, whose eighth output is the emission type; it
                // lands in strTempAux10.
                statistics.EmissionType = new Nullable<short>(Int16.Parse(xDoc.FindElement("ide").FindChild("tpEmis").Value));
            }
            catch (Exception)
            {
                _xmlHelperCTe.SplitAccessKey(accessKey, out strTempAux1, out strTempAux2, out strTempAux3, out strTempAux4,
                                out strTempAux5, out strTempAux6, out strTempAux7, out strTempAux10, out strTempAux8, out strTempAux9);
                statistics.EmissionType = Convert.ToInt16(strTempAux10);
            }

            statistics.Serie = Convert.ToInt16(strTempAux6);
            statistics.DocNumber = Convert.ToInt32(strTempAux7);
            statistics.CUf = Convert.ToInt16(strTempAux1);
            statistics.Model = Convert.ToInt16(strTempAux5);
            // GetParamsCNPJAlfa may yield null, so the base, order and check-digit parts stay
            // null. CNPJStr keeps the key's raw CNPJ part unless it is blank.
            CNPJCPFAlfanumerico CNPJEmit = (strTempAux4).GetParamsCNPJAlfa();
            statistics.CNPJStr = String.IsNullOrWhiteSpace(strTempAux4) ? null : strTempAux4;
            statistics.CNPJBase = CNPJEmit?.CnpjBase;
            statistics.CNPJOrdem = CNPJEmit?.CnpjOrdem;
            statistics.CNPJDV = CNPJEmit?.CnpjDv;

            // Only Saida and Entrada are handled; any other docType leaves the destination fields
            // and Aborted unset.
            switch (docType)
            {
                case StatisticsDocumentTypeEnum.Saida:
                    var DestCnpj = string.Empty;
                    // The destination CNPJ is read under dest first; if that path throws, a
                    // CNPJ element directly under any dest element is used, or null when none
                    // exists.
                    try
                    {
                        DestCnpj = xDoc.FindElement("dest").FindChild("CNPJ").Value;
                    }
                    catch (Exception)
                    {
                        DestCnpj = xDoc.Descendants().Where(e => e.Name.LocalName == "dest").Elements().Where(e => e.Name.LocalName == "CNPJ").Select(e => e.Value).FirstOrDefault();
                    }
                    

                    // When no destination CNPJ is found, all CNPJDest fields stay null. Otherwise
                    // the stored string is the parsed CnpjStr, not the cleaned input.
                    if (!string.IsNullOrEmpty(DestCnpj))
                    {
                        DestCnpj = _xmlHelperCTe.RemoveSpecialCharacters(DestCnpj);
                        CNPJCPFAlfanumerico CNPJDest = DestCnpj.GetParamsCNPJAlfa();
                        statistics.CNPJDestStr = CNPJDest?.CnpjStr;
                        statistics.CNPJDestBase = CNPJDest?.CnpjBase;
                        statistics.CNPJDestOrdem = CNPJDest?.CnpjOrdem;
                        statistics.CNPJDestDV = CNPJDest?.CnpjDv;
                    }

                    // The lookup runs only when the caller passed no id, and it is matched by job
                    // id and the stripped access key.
                    if(logDocId == 0) logDocId = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.FindLogDocumentByKey(job.Id, accessKey)).Id;

                    // Aborted reflects whether the log document carries the SendAborted or
                    // ReturnAborted status.
                    statistics.Aborted = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.HasStatus(logDocId, LogDocumentStatusEnum.SendAborted, LogDocumentStatusEnum.ReturnAborted));

                    break;
                case StatisticsDocumentTypeEnum.Entrada:

                    // For received documents the recipient CNPJ comes from the job's certificate,
                    // not from the XML. The job must be a TorrelioEntryJobVO; otherwise the
                    // as-cast yields null and reading CertficateName throws.
                    var CNPJEmp = SecurityHelper.GetCnpjCertificate(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj((job as TorrelioEntryJobVO).CertficateName, true));
                    
                    if (!string.IsNullOrEmpty(CNPJEmp))
                    {
                        CNPJEmp = _xmlHelperCTe.RemoveSpecialCharacters(CNPJEmp);
                        CNPJCPFAlfanumerico CNPJDest = CNPJEmp.GetParamsCNPJAlfa();
                        statistics.CNPJDestStr = CNPJDest?.CnpjStr;
                        statistics.CNPJDestBase = CNPJDest?.CnpjBase;
                        statistics.CNPJDestOrdem = CNPJDest?.CnpjOrdem;
                        statistics.CNPJDestDV = CNPJDest?.CnpjDv;
                    }

                    break;
            }

            return statistics;
        }

        /// <summary>
        /// Builds the item for a cancellation event. Kind defaults to Works, and every key field,
        /// emission type included, comes from the ten-output split with no XML fallback. Unlike
        /// CreateStatisticsItem there is no logDocId parameter, so outgoing items always query the
        /// log document.
        /// </summary>
        public StatisticsVO CreateCancelStatisticsItem(string eXml, string accessKey, StatisticsDocumentTypeEnum docType, TorrelioJobVO job, short tpAmb, StatisticsStatusEnum status = StatisticsStatusEnum.Works)
        {
            accessKey = String.IsNullOrWhiteSpace(accessKey) ? null : accessKey.RemoveDocumentKeyPrefix();
            var statistics = new StatisticsVO()
            {
                AccessKey = accessKey,
                StatisticsDateTime = DateTime.Now,
                DocType = docType,
                TpAmb = tpAmb == 1 ? AmbientTypeEnum.Producao : AmbientTypeEnum.Homologacao,
            };
            statistics.Kind = status;
            statistics.EmissionDate = DateTime.Now;
            // A plain substring test on the raw XML decides whether to parse it. Without
            // dhRegEvento the emission date stays at the current time; when present,
            // DateTime.Parse reads its value.
            if (eXml.Contains("dhRegEvento"))
                statistics.EmissionDate = DateTime.Parse(XDocument.Parse(eXml).FindElement("dhRegEvento").ValueOrDefault());

            string _uf, _year, _month, _cnpjEmit, _model, _serie, _nNF, _tpEmis, _cCT, _dv;

            // The ten outputs follow the key layout: state, year, month, issuer CNPJ, model,
            // series, number, emission type, numeric code and check digit.
            _xmlHelperCTe.SplitAccessKey(accessKey, out _uf, out _year, out _month, out _cnpjEmit, out _model, out _serie, out _nNF, out _tpEmis, out _cCT, out _dv);

            statistics.EmissionType = Convert.ToInt16(_tpEmis);
            statistics.Serie = Convert.ToInt16(_serie);
            statistics.DocNumber = Convert.ToInt32(_nNF);
            statistics.CUf = Convert.ToInt16(_uf);
            statistics.Model = Convert.ToInt16(_model);
            CNPJCPFAlfanumerico CNPJEmit = (_cnpjEmit).GetParamsCNPJAlfa();
            statistics.CNPJStr = String.IsNullOrWhiteSpace(_cnpjEmit) ? null : _cnpjEmit;
            statistics.CNPJBase = CNPJEmit?.CnpjBase;
            statistics.CNPJOrdem = CNPJEmit?.CnpjOrdem;
            statistics.CNPJDV = CNPJEmit?.CnpjDv;

            switch (docType)
            {
                case StatisticsDocumentTypeEnum.Saida:
                    // The lookup uses job.Id, so job must be non-null for outgoing items.
                    var logDocId = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.FindLogDocumentByKey(job.Id, accessKey)).Id;

                    statistics.Aborted = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.HasStatus(logDocId, LogDocumentStatusEnum.SendAborted, LogDocumentStatusEnum.ReturnAborted));
                    break;
                case StatisticsDocumentTypeEnum.Entrada:

                    // The job is cast to TorrelioEntryJobVO here too. The cleaned certificate CNPJ
                    // goes to DestCnpj, and the CNPJDest fields are derived from that string.
                    var CNPJEmp = SecurityHelper.GetCnpjCertificate(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj((job as TorrelioEntryJobVO).CertficateName, true));

                    if (!string.IsNullOrEmpty(CNPJEmp))
                    {
                        CNPJEmp = _xmlHelperCTe.RemoveSpecialCharacters(CNPJEmp);
                        statistics.DestCnpj =CNPJEmp;
                    }

                    if (!string.IsNullOrEmpty(statistics.DestCnpj))
                    {
                        CNPJCPFAlfanumerico CNPJDest = (statistics.DestCnpj.ToString()).GetParamsCNPJAlfa();
                        // CNPJDestStr is the cleaned string itself here, whereas
                        // CreateStatisticsItem stores the parsed CnpjStr.
                        statistics.CNPJDestStr = statistics.DestCnpj.ToString();
                        statistics.CNPJDestBase = CNPJDest?.CnpjBase;
                        statistics.CNPJDestOrdem = CNPJDest?.CnpjOrdem;
                        statistics.CNPJDestDV = CNPJDest?.CnpjDv;
                    }

                    break;
            }

            return statistics;
        }

        /// <summary>
        /// Variant of CreateStatisticsItem that uses the HQL lookups. Any exception in the body is
        /// logged together with the inputs and whatever fields were already set, and the method
        /// returns null. It has no tpEmis fallback, so a document without a parseable tpEmis yields
        /// null.
        /// </summary>
        public StatisticsVO CreateStatisticsItemHQL(string eXml, string accessKey, StatisticsStatusEnum status, StatisticsDocumentTypeEnum docType, TorrelioJobVO job, short tpAmb)
        {
            var statistics = new StatisticsVO();
            try
            {
                // Unlike the other methods, a blank key is not mapped to null first.
                accessKey = accessKey.RemoveDocumentKeyPrefix();
                statistics.AccessKey = accessKey;
                statistics.Kind = status;
                statistics.StatisticsDateTime = DateTime.Now;
                statistics.DocType = docType;
                statistics.TpAmb = tpAmb == 1 ? AmbientTypeEnum.Producao : AmbientTypeEnum.Homologacao;
                statistics.EmissionDate = _xmlHelperCTe.GetEmissionDate(eXml, false);
                if (statistics.EmissionDate == DateTime.MinValue) statistics.EmissionDate = DateTime.Now;

                XDocument xDoc = XDocument.Parse(eXml);
                string strTempAux2, strTempAux5, strTempAux1, strTempAux3, strTempAux4, strTempAux6, strTempAux7, strTempAux8, strTempAux9;
                _xmlHelperCTe.SplitAccessKey(accessKey, out strTempAux1, out strTempAux2, out strTempAux3, out strTempAux4,
                    out strTempAux5, out strTempAux6, out strTempAux7, out strTempAux8, out strTempAux9);

                statistics.EmissionType = Int16.Parse(xDoc.FindElement("ide").FindChild("tpEmis").Value);
                // Overwritten a few lines below, where a blank CNPJ part becomes null.
                statistics.CNPJStr = strTempAux4;
                statistics.Serie = Convert.ToInt16(strTempAux6);
                statistics.DocNumber = Convert.ToInt32(strTempAux7);
                statistics.CUf = Convert.ToInt16(strTempAux1);
                statistics.Model = Convert.ToInt16(strTempAux5);
                CNPJCPFAlfanumerico CNPJEmit = (strTempAux4).GetParamsCNPJAlfa();
                statistics.CNPJStr = String.IsNullOrWhiteSpace(strTempAux4) ? null : strTempAux4;
                statistics.CNPJBase = CNPJEmit?.CnpjBase;
                statistics.CNPJOrdem = CNPJEmit?.CnpjOrdem;
                statistics.CNPJDV = CNPJEmit?.CnpjDv;

                switch (docType)
                {
                    case StatisticsDocumentTypeEnum.Saida:
                        // Always looked up below; this variant takes no precomputed id.
                        var logDocId = 0L;
                        var DestCnpj = string.Empty;
                        try
                        {
                            DestCnpj = xDoc.FindElement("dest").FindChild("CNPJ").Value;
                        }
                        catch (Exception)
                        {
                            DestCnpj = xDoc.Descendants().Where(e => e.Name.LocalName == "dest").Elements().Where(e => e.Name.LocalName == "CNPJ").Select(e => e.Value).FirstOrDefault();
                        }


                        if (!string.IsNullOrEmpty(DestCnpj))
                        {
                            DestCnpj = _xmlHelperCTe.RemoveSpecialCharacters(DestCnpj);
                            // DestCnpj is set only when a non-empty value was found, so the
                            // following block runs only then.
                            statistics.DestCnpj = DestCnpj;
                        }

                        if (!string.IsNullOrEmpty(statistics.DestCnpj))
                        {
                            CNPJCPFAlfanumerico CNPJDest = (statistics.DestCnpj.ToString()).GetParamsCNPJAlfa();
                            statistics.CNPJDestStr = statistics.DestCnpj.ToString();
                            statistics.CNPJDestBase = CNPJDest?.CnpjBase;
                            statistics.CNPJDestOrdem = CNPJDest?.CnpjOrdem;
                            statistics.CNPJDestDV = CNPJDest?.CnpjDv;
                        }

                        // FindLogDocumentByKeyHQL and HasStatusHQL replace the lookups used in
                        // CreateStatisticsItem; any failure here ends in the catch block and a
                        // null result.
                        logDocId = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.FindLogDocumentByKeyHQL(job.Id, accessKey)).Id;

                        statistics.Aborted = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.HasStatusHQL(logDocId, LogDocumentStatusEnum.SendAborted, LogDocumentStatusEnum.ReturnAborted));

                        break;
                    case StatisticsDocumentTypeEnum.Entrada:

                        // A job that is not a TorrelioEntryJobVO makes the cast yield null, and
                        // the resulting exception returns null from this method.
                        var CNPJEmp = SecurityHelper.GetCnpjCertificate(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj((job as TorrelioEntryJobVO).CertficateName, true));

                        if (!string.IsNullOrEmpty(CNPJEmp))
                        {
                            CNPJEmp = _xmlHelperCTe.RemoveSpecialCharacters(CNPJEmp);
                            statistics.DestCnpj = CNPJEmp;
                        }

                        if (!string.IsNullOrEmpty(statistics.DestCnpj))
                        {
                            CNPJCPFAlfanumerico CNPJDest = (statistics.DestCnpj.ToString()).GetParamsCNPJAlfa();
                            statistics.CNPJDestStr = statistics.DestCnpj.ToString();
                            statistics.CNPJDestBase = CNPJDest?.CnpjBase;
                            statistics.CNPJDestOrdem = CNPJDest?.CnpjOrdem;
                            statistics.CNPJDestDV = CNPJDest?.CnpjDv;
                        }

                        break;
                }
            }
            catch (Exception e)
            {
                // The message includes the whole document XML and the partly filled fields, so it
                // shows how far the build got before failing.
                log.ErrorFormat("Erro ao criar statistics: " + e.FormatExceptionMsg()
                    + "\n  accessKey: " + accessKey
                    + "\n status: " + status
                    + "\n docType: " + docType
                    + "\n job: " + job
                    + "\n tpAmb: " + tpAmb
                    + "\n statistics.EmissionDate: " + statistics.EmissionDate
                    + "\n statistics.EmissionType: " + statistics.EmissionType
                    + "\n statistics.DestCnpj: " + statistics.DestCnpj
                    + "\n eXml: " + eXml);
                // Callers must handle null, which this method returns in place of throwing.
                return null;
            }

            return statistics;
        }
    }
}
