/*
 * Holds one statistics record for a fiscal document and fills it from the document's XML and
 * access key. Both LoadValues overloads pick an access-key splitter from the job's runtime type
 * and the isNFe flag: NFe, then MDFe, otherwise CTe. They then convert the split pieces into the
 * numeric fields. The overload that takes a status also reads the emission date and, for
 * non-Entrada documents, the recipient CNPJ from the XML. For Entrada documents the recipient CNPJ
 * comes from the job's certificate. Outgoing items are flagged as aborted when their log document
 * carries SendAborted or ReturnAborted. StatisticsServiceImpl builds nullified items through the
 * empty constructor and the setters.
 */
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Security;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Linq;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.Statistics
{
    public class StatisticsItemVO
    {
        private Int64 _statisticsId;
        private string _accessKey;
        private DateTime _emissionDate;
        private string _cnpj;
        private short _model;
        private short _serie;
        private Int32 _docNumber;
        private short _cuf;
        private StatisticsStatus _kind;
        private short _emissionType;
        private DateTime _statisticsDateTime;
        private StatisticsDocumentType _docType;
        private string _destCNPJ;
        private bool _processed;
        private bool _aborted;
        private StatisticsTpAmb _tpAmb;

        /// <summary>
        /// A logDocId of -1 makes LoadValues look up the log document by job id and access key.
        /// </summary>
        public StatisticsItemVO(string eXml, string accessKey, StatisticsStatus status, bool isNFe, StatisticsDocumentType docType, TorrelioJobVO job, int tpAmb, long logDocId = -1)
        {
            LoadValues(eXml, accessKey, status, isNFe, docType, job, tpAmb, logDocId);
        }

        /// <summary>
        /// Leaves Kind and EmissionDate at their defaults, because this LoadValues overload sets
        /// neither.
        /// </summary>
        public StatisticsItemVO(string eXml, string accessKey, bool isNFe, StatisticsDocumentType docType, TorrelioJobVO job, int tpAmb, long logdocId = -1)
        {
            LoadValues(eXml, accessKey, isNFe, docType, job, tpAmb, logdocId);
        }

        public StatisticsItemVO() { }

        public StatisticsTpAmb TpAmb
        {
            get { return _tpAmb; }
            set { _tpAmb = value; }
        }

        public bool Aborted
        {
            get { return _aborted; }
            set { _aborted = value; }
        }

        public long StatisticsId
        {
            get { return _statisticsId; }
            set { _statisticsId = value; }
        }

        public StatisticsDocumentType DocType
        {
            get { return _docType; }
            set { _docType = value; }
        }

        public string DestCNPJ
        {
            get { return _destCNPJ; }
            set { _destCNPJ = value; }
        }

        public bool Processed
        {
            get { return _processed; }
            set { _processed = value; }
        }

        public DateTime StatisticsDateTime
        {
            get { return _statisticsDateTime; }
            set { _statisticsDateTime = value; }
        }

        public short EmissionType
        {
            get { return _emissionType; }
            set { _emissionType = value; }
        }

        public StatisticsStatus Kind
        {
            get { return _kind; }
            set { _kind = value; }
        }

        public short Cuf
        {
            get { return _cuf; }
            set { _cuf = value; }
        }

        public Int32 DocNumber
        {
            get { return _docNumber; }
            set { _docNumber = value; }
        }

        public short Serie
        {
            get { return _serie; }
            set { _serie = value; }
        }

        public short Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public string Cnpj
        {
            get { return _cnpj; }
            set { _cnpj = value; }
        }

        public DateTime EmissionDate
        {
            get { return _emissionDate; }
            set { _emissionDate = value; }
        }

        public string AccessKey
        {
            get { return _accessKey; }
            set { _accessKey = value; }
        }

        public void LoadValues(string eXml, string accessKey, StatisticsStatus kind,
            bool isNFe, StatisticsDocumentType docType, TorrelioJobVO job, int tpAmb, long logDocId)
        {
            _accessKey = accessKey;

            // The emission date is read from the raw XML before the same text is parsed into
            // fileXml below.
            _emissionDate = HelperXml.GetEmissionDate(eXml, isNFe);

            _kind = kind;

            // Records the local time at which the item was built, not when the document was
            // issued.
            _statisticsDateTime = DateTime.Now;

            _docType = docType;

            // Only a tpAmb of exactly 1 maps to enum value 1. Every other input, for example 2 or
            // 0, becomes enum value 0.
            _tpAmb = (StatisticsTpAmb)((tpAmb == 1) ? 1 : 0);

            // The parsed document is only used for the CTe 1.03 tpEmis lookup and the non-Entrada
            // dest CNPJ lookup. Unparseable XML throws here, before any key fields are set.
            var fileXml = XDocument.Parse(eXml);

            string cnpj, uf, model, serie, number, aa, mm, emission, code, digit;

            // The job type and isNFe must agree. For example, an NFe job with isNFe false falls
            // through to the CTe splitter.
            if (((job is TorrelioNfeJobVO) || (job is TorrelioEntryNFeJobVO)) && isNFe == true)
            {
                HelperXml.SplitAccessKeyNFe(accessKey, out uf, out aa, out mm, out cnpj, out model, out serie, out number, out emission, out code, out digit);
                _emissionType = Int16.Parse(emission);
            }
            else if (((job is TorrelioMDFeJobVO) || (job is TorrelioEntryMDFeJobVO) ) && isNFe == false)
            {
                HelperXml.SplitAccessKeyMDFe(accessKey, out uf, out aa, out mm, out cnpj, out model, out serie, out number, out emission, out code, out digit);
                _emissionType = Int16.Parse(emission);
            }
            else
            {
                // The version test is a plain substring search on the raw XML text. For version
                // 1.03 the splitter overload returns no emission piece, so tpEmis is read from the
                // ide element instead.
                if (!eXml.Contains("versao=\"1.03\""))
                {
                    HelperXml.SplitAccessKeyCTe(accessKey, out uf, out aa, out mm, out cnpj, out model, out serie, out number, out emission, out code, out digit);
                    _emissionType = Int16.Parse(emission);
                }
                else
                {
                    HelperXml.SplitAccessKeyCTe(accessKey, out uf, out aa, out mm, out cnpj, out model, out serie, out number, out code, out digit);
                    _emissionType = Int16.Parse(fileXml.FindElement("ide").FindChild("tpEmis").Value.ToString());
                }
            }
            // Convert.ToInt16 and Convert.ToInt32 parse the split strings, so "001" becomes 1. A
            // non-numeric piece throws FormatException and leaves the item partly filled.
            _cnpj = cnpj;
            _serie = Convert.ToInt16(serie);
            _docNumber = Convert.ToInt32(number);
            _cuf = Convert.ToInt16(uf);
            _model = Convert.ToInt16(model);

            // For incoming documents, the recipient is the owner of the job's certificate, so its
            // CNPJ is taken from that certificate rather than from the XML.
            if (docType == StatisticsDocumentType.Entrada)
            {
                string destCnpj = SecurityHelper.GetCnpjCertificate(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(job.CertName, true));

                if (!String.IsNullOrEmpty(destCnpj))
                {
                    destCnpj = HelperXml.RemoveSpecialCharacters(destCnpj);
                    _destCNPJ = destCnpj;
                }
            }
            else
            {
                // The null-conditional calls leave _destCNPJ unset when the XML has no dest
                // element or no CNPJ child.
                string destCnpj = fileXml.FindElement("dest")?.FindChild("CNPJ")?.Value.ToString();

                if (!String.IsNullOrEmpty(destCnpj))
                {
                    destCnpj = HelperXml.RemoveSpecialCharacters(destCnpj);
                    _destCNPJ = destCnpj;
                }

                ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
                // -1 is the caller's "not supplied" marker. The looked-up ID is then tested with >
                // -1, so a lookup result of -1 skips the abort check.
                if (logDocId == -1)
                    logDocId = logDocumentService.FindLogDocumentIDByKey(job.id, accessKey);

                if (logDocId > -1)
                {
                    // Either abort status on the log document marks the item; otherwise _aborted
                    // keeps its previous value.
                    if (logDocumentService.HasStatus(logDocId, LogDocumentStatusEnum.SendAborted) ||
                        logDocumentService.HasStatus(logDocId, LogDocumentStatusEnum.ReturnAborted))
                        _aborted = true;
                }
            }
        }

        /// <summary>
        /// Unlike the overload above, this one never parses the XML. EmissionDate and Kind are not
        /// set, and for a CTe version 1.03 the emission type stays at its prior value (0 on a new
        /// item).
        /// </summary>
        public void LoadValues(string eXml, string accessKey, bool isNFe, StatisticsDocumentType docType, TorrelioJobVO job, int tpAmb, long logDocId)
        {
            _accessKey = accessKey;
            _statisticsDateTime = DateTime.Now;

            _docType = docType;

            _tpAmb = (StatisticsTpAmb)((tpAmb == 1) ? 1 : 0);

            string cnpj, uf, model, serie, number, aa, mm, emission, code, digit;

            if (((job is TorrelioNfeJobVO) || (job is TorrelioEntryNFeJobVO)) && isNFe == true)
            {
                HelperXml.SplitAccessKeyNFe(accessKey, out uf, out aa, out mm, out cnpj, out model, out serie, out number, out emission, out code, out digit);
                _emissionType = Int16.Parse(emission);
            }
            else if (((job is TorrelioMDFeJobVO) || (job is TorrelioEntryMDFeJobVO)) && isNFe == false)
            {
                HelperXml.SplitAccessKeyMDFe(accessKey, out uf, out aa, out mm, out cnpj, out model, out serie, out number, out emission, out code, out digit);
                _emissionType = Int16.Parse(emission);
            }
            else
            {
                // Version 1.03 gets no tpEmis lookup here, so its emission type is not filled.
                if (!eXml.Contains("versao=\"1.03\""))
                {
                    HelperXml.SplitAccessKeyCTe(accessKey, out uf, out aa, out mm, out cnpj, out model, out serie, out number, out emission, out code, out digit);
                    _emissionType = Int16.Parse(emission);
                }
                else
                    HelperXml.SplitAccessKeyCTe(accessKey, out uf, out aa, out mm, out cnpj, out model, out serie, out number, out code, out digit);
            }
            _cnpj = cnpj;
            _serie = Convert.ToInt16(serie);
            _docNumber = Convert.ToInt32(number);
            _cuf = Convert.ToInt16(uf);
            _model = Convert.ToInt16(model);

            // The abort check runs only for Saida here, whereas the first overload runs it for
            // every non-Entrada type. The recipient CNPJ is set only in the Entrada branch.
            if (docType == StatisticsDocumentType.Saida)
            {
                ILogDocumentService logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);
                if (logDocId == -1)
                    logDocId = logDocumentService.FindLogDocumentIDByKey(job.id, accessKey);

                if (logDocId > -1)
                {
                    if (logDocumentService.HasStatus(logDocId, LogDocumentStatusEnum.SendAborted) ||
                        logDocumentService.HasStatus(logDocId, LogDocumentStatusEnum.ReturnAborted))
                        _aborted = true;
                }
            }
            else if (docType == StatisticsDocumentType.Entrada)
            {
                // The certificate is looked up by the job's CertName. The CNPJ is stored only when
                // non-empty, after special characters are removed.
                string destCnpj = SecurityHelper.GetCnpjCertificate(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(job.CertName, true));

                if (!String.IsNullOrEmpty(destCnpj))
                {
                    destCnpj = HelperXml.RemoveSpecialCharacters(destCnpj);
                    _destCNPJ = destCnpj;
                }
            }
        }
    }
}
