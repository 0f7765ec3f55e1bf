/*
 * ColdRequestVO holds one extraction request: its tracking fields, the raw request XML and the
 * parsed form of that XML. Assigning RequestDataXML sets the request type by searching the raw
 * text. The text is parsed into ColdRequestDataVO only on demand, by DeserializeXmlData or by the
 * first read of DocsToProcess, and at most once per instance. The other classes define the XML
 * layout through XmlSerializer attributes. Their Order values fix the element sequence: root
 * RequestData, then options, documents, queries and display flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using JalvaTec.eForms.VO.CData;

namespace JalvaTec.eForms.VO.Cold
{
    [Serializable]
    public class ColdRequestVO
    {
        private int _docsToProcess;
        private string _requestDataXML;
        private RequestType _requestType;
        /// <summary>
        /// Set once the XML has been parsed, so DeserializeXmlData and DocsToProcess do not parse
        /// it again.
        /// </summary>
        private bool _isDeserialized;

        public ColdRequestVO()
        {
            // Gives RequestData a non-null empty value until parsing replaces it, so members can
            // be read before the XML is loaded.
            RequestData = new ColdRequestDataVO();
            _isDeserialized = false;
        }

        public long RequestId { get; set; }
        public string RequestName { get; set; }
        public long ColdConnectionId { get; set; }
        public DateTime RequestDate { get; set; }
        public DateTime FinishDate { get; set; }
        public string UserName { get; set; }
        public string Domain { get; set; }
        public RequestStatus RequestStatus { get; set; }
        public ColdRequestDataVO RequestData { get; set; }
        public bool RequestDistributed { get; set; }
        public List<RequestInstance> InstanceList { get; set; }
        public int Percentage { get; set; }

        /// <summary>
        /// The first read parses the XML and then returns the number of parsed documents. Any value
        /// assigned before that read is overwritten. After parsing, the getter returns whatever was
        /// last stored, including later setter values.
        /// </summary>
        public int DocsToProcess
        {
            get
            {
                if (!_isDeserialized)
                {
                    DeserializeXmlData();
                    _docsToProcess = RequestData.Documents.Count;
                }
                return _docsToProcess;
            }
            set { _docsToProcess = value; }
        }

        public string RequestDataXML
        {
            get { return _requestDataXML; }
            set
            {
                _requestDataXML = value;

                // The checks run in this order, and the first match wins. For example, text
                // holding both <emailOptions> and <isCSV>true is classified as Email. Text
                // matching none of the checks is Download. The type comes only from this string,
                // so assigning RequestData directly leaves RequestType unchanged.
                if (value.Contains("<emailOptions>"))
                    _requestType = RequestType.Email;
                else if (value.Contains("<directoryRequest>true</directoryRequest>"))
                    _requestType = RequestType.Repository;
                else if (value.Contains("<isCSV>true"))
                    _requestType = RequestType.CSV;
                else if (value.Contains("<isReport>true"))
                {
                    _requestType = RequestType.Report;
                }
                else
                    _requestType = RequestType.Download;
            }
        }

        public string Status
        {
            get
            {
                // Maps six statuses to Portuguese labels. Every other status value, including any
                // added later, shows "Em processamento".
                switch (RequestStatus)
                {
                    case RequestStatus.Finished:
                        return "Finalizado";
                    case RequestStatus.Canceled:
                        return "Cancelado";
                    case RequestStatus.GeneratingEmail:
                        return "Gerando e-mail";
                    case RequestStatus.EmailSended:
                        return "Enviado";
                    case RequestStatus.ErrorSending:
                        return "Erro no envio";
                    case RequestStatus.ErrorRequest:
                        return "Erro na solicitação";
                    default:
                        return "Em processamento";
                }
            }
        }

        public RequestType RequestType
        {
            get { return _requestType; }
        }

        public string Type
        {
            get
            {
                // Download and any type not listed here both show "Download".
                switch (_requestType)
                {
                    case RequestType.CSV:
                        return "CSV";

                    case RequestType.Email:
                        return "E-mail";

                    case RequestType.Repository:
                        return "Repositório";

                    case RequestType.Report:
                        return "Relatório";

                    default:
                        return "Download";
                }
            }
        }

        public void DeserializeXmlData()
        {
            // RequestDataXML must hold the serialized ColdRequestDataVO before this call, because
            // it is read through a StringReader.
            if (!_isDeserialized)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ColdRequestDataVO));
                // Replaces the whole RequestData object, including the empty one the constructor
                // created.
                RequestData = (ColdRequestDataVO)serializer.Deserialize(new StringReader(RequestDataXML));
                // A parsed payload with no documents list gives 0 instead of failing.
                _docsToProcess = RequestData.Documents != null ? RequestData.Documents.Count : 0;
                _isDeserialized = true;
            }
        }
    }

    /// <summary>
    /// Serialized with the root element RequestData. The element names below are the tags the
    /// request XML must use.
    /// </summary>
    [XmlRoot("RequestData")]
    public class ColdRequestDataVO
    {
        [XmlElement("versao", Order = 0)]
        public string Versao = "2.0";

        [XmlElement("options", Order = 1)]
        public TPRequestDataOptions Options;

        [XmlArray("documents", Order = 2)]
        [XmlArrayItem("document")]
        public List<ColdRequestDocumentVO> Documents;

        [XmlElement("CSVQuery", Order = 3)]
        public CSVQueryVO CSVQuery { get; set; }

        [XmlElement("reportQuery", Order = 4)]
        public ReportQueryVO reportQuery { get; set; }

        [XmlElement("MonitorFilter", Order = 5, Type = typeof(CDATA))]
        public CDATA MonitorFilter { get; set; }

        /// <summary>
        /// Atributo para identificar a origem da solicitação de extração, caso seja no frontend monitor de requisições
        /// o arquivo retornado realiza a atualização da tela.
        /// </summary>
        [XmlElement("RequestSource", Order = 6)]
        public RequestSource RequestSource { get; set; }

        /// <summary>
        /// The XML tag is ShowDescColumn, not the property name, so payloads must use
        /// ShowDescColumn.
        /// </summary>
        [XmlElement("ShowDescColumn", Order = 7)]
        public bool ShowDestColumn { get; set; }

        [XmlElement("ShowEmitCnpjColumn", Order = 8)]
        public bool ShowEmitCnpjColumn { get; set; }

        [XmlElement("ShowLastRejectionColumn", Order = 9)]
        public bool ShowLastRejectionColumn { get; set; }

        [XmlElement("DocumentsCount", Order = 10)]
        public int DocumentsCount { get; set; }

        /// <summary>
        /// An instance created in code starts with non-null Options, an empty Documents list and
        /// RequestSource Cold.
        /// </summary>
        public ColdRequestDataVO()
        {
            Options = new TPRequestDataOptions();
            Documents = new List<ColdRequestDocumentVO>();
            RequestSource = RequestSource.Cold;
        }
    }

    public class CSVQueryVO
    {
        [XmlElement("query", Order = 0, Type = typeof(CDATA))]
        public CDATA Query { get; set; }

        [XmlArray("parametersList", Order = 1)]
        [XmlArrayItem("parameter")]
        public List<Parameter> ParametersList { get; set; }
    }

    public class ReportQueryVO
    {
        [XmlElement("query", Order = 0, Type = typeof(CDATA))]
        public CDATA Query { get; set; }

        [XmlArray("parametersList", Order = 1)]
        [XmlArrayItem("parameter")]
        public List<Parameter> ParametersList { get; set; }

        /// <summary>
        /// The query text is copied into a new CDATA object, but ParametersList is the same list
        /// instance. Adding a parameter to the clone therefore also changes the original. Query
        /// must be non-null.
        /// </summary>
        public ReportQueryVO Clone()
        {
            ReportQueryVO reportQuery = new ReportQueryVO();
            reportQuery.Query = new CDATA();
            reportQuery.Query.Text = Query.Text;
            reportQuery.ParametersList = ParametersList;
            return reportQuery;
        }
    }

    public class Parameter
    {
        [XmlElement("kind", Order = 0)]
        public int Kind { get; set; }

        [XmlElement("name", Order = 1)]
        public string Name { get; set; }

        [XmlElement("value", Order = 2, Type = typeof(CDATA))]
        public CDATA Value { get; set; }
    }

    /// <summary>
    /// Only oid, status, fromLinkedServer and eventId go through XML. The XmlIgnore fields below
    /// are filled and used only in memory.
    /// </summary>
    public class ColdRequestDocumentVO
    {
        [XmlElement("oid", Order = 0)]
        public long OID;

        [XmlElement("status", Order = 1)]
        public int Status;

        /// <summary>
        /// With IsNullable, a null value is written as an element marked xsi:nil rather than being
        /// left out. The default is an empty string, not null.
        /// </summary>
        [XmlElement("fromLinkedServer", Order = 2, IsNullable = true)]
        public string FromLinkedServer = string.Empty;

        [XmlElement("eventId", Order = 3)]
        public long EventId;

        [XmlIgnore]
        public long RequestDocumentId;

        [XmlIgnore]
        public string FileName;

        [XmlIgnore]
        public byte[] DocumentData;

        [XmlIgnore]
        public RequestInstance Package;
    }

    /// <summary>
    /// XmlSerializer writes bools as true/false. So IsCSV set to true produces &lt;isCSV&gt;true,
    /// and a non-null EmailOptions produces &lt;emailOptions&gt;. Those are the markers that the
    /// RequestDataXML setter looks for.
    /// </summary>
    public class TPRequestDataOptions
    {
        [XmlElement("fiscalDocuments", Order = 0)]
        public bool FiscalDocuments;

        [XmlElement("associatedDocs", Order = 1)]
        public bool AssociatedDocs;

        [XmlElement("procXml", Order = 2)]
        public bool ProcXml;

        [XmlElement("procCancXml", Order = 3)]
        public bool ProcCancXml;

        [XmlElement("isReseller", Order = 4)]
        public bool IsReseller;

        [XmlElement("procEventoXml", Order = 5)]
        public bool ProcEventoXml;

        [XmlElement("allEvents", Order = 6)]
        public bool AllEvents;

        [XmlElement("groupPDFs", Order = 7)]
        public bool GroupPDFs;

        /// <summary>
        /// When this is null, XmlSerializer omits the element, so the request is not classified as
        /// Email.
        /// </summary>
        [XmlElement("emailOptions", Order = 8)]
        public TPEmailOptions EmailOptions;

        [XmlElement("simplifiedHeader", Order = 9)]
        public bool SimplifiedHeader;

        [XmlElement("downloadBI", Order = 10)]
        public string DownloadBI;

        [XmlElement("isCSV", Order = 11)]
        public bool IsCSV;

        [XmlElement("directoryOptions", Order = 12)]
        public TPDirectoryOptions DirectoryOptions;

        [XmlElement("procInutXml", Order = 13)]
        public bool ProcInutXml;

        [XmlElement("otherPDFs", Order = 14)]
        public string OtherPDFs;

        /// <summary>
        /// Atributo para identificar se deve ser gerado um relatório
        /// </summary>
        [XmlElement("isReport", Order = 15)]
        public bool IsReport;

        /// <summary>
        /// Atributo para tipo de relatorio gerado
        /// </summary>
        [XmlElement("reportType", Order = 16)]
        public ReportType ReportType;
    }

    public class TPEmailOptions
    {
        [XmlElement("emailAccountId", Order = 0)]
        public int EmailAccountId { get; set; }

        [XmlElement("destAddress", Order = 1)]
        public string DestinationAddress { get; set; }

        [XmlElement("subject", Order = 2)]
        public System.Xml.XmlCDataSection CDataSubject;

        [XmlIgnore]
        public string Subject
        {
            get { return CDataSubject.Value; }
            // Each assignment wraps the text in a CDATA section created from a new XmlDocument.
            // The getter needs CDataSubject to be non-null, either assigned or deserialized first.
            set { CDataSubject = (new System.Xml.XmlDocument()).CreateCDataSection(value); }
        }

        [XmlElement("body", Order = 3)]
        public System.Xml.XmlCDataSection CDataBody;

        [XmlIgnore]
        public string Body
        {
            get { return CDataBody.Value; }
            // Same wrapping as Subject. Reading Body requires CDataBody to be set first.
            set { CDataBody = (new System.Xml.XmlDocument()).CreateCDataSection(value); }
        }
    }
}
