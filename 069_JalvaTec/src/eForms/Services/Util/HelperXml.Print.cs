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
                if (!eXml.Contains("<tpEmis>1"))
                {
                    long parentId = LogDocumentService.GetParentLogDocId(logDocId);
                    LogDocumentVO parentLogDoc = parentId > 0 ? LogDocumentService.FindLogDocumentById(parentId) : null;
                    if (parentLogDoc != null)
                    {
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
            return GetXmlWithNprot(processor.eXml, processor.eAutXml);
        }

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
                if (eXml.IndexOf("<tpEmis>4") > -1 && logDocId > 0)
                {
                    var processService = (IProcessService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
                    string nRegEPEC = processService.GetNRegEPEC(logDocId);
                    if (!string.IsNullOrEmpty(nRegEPEC))
                        eXml = eXml.Replace("</ide>", "<nRegEPEC>" + nRegEPEC + "</nRegEPEC></ide>");
                }
            }
            catch { }
            return eXml;
        }

        private static ILogDocumentService LogDocumentService
        {
            get { return (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument); }
        }
    }
}
