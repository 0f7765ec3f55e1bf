/*
 * Exposes an ASMX web service that turns Cold requests (document insertion, cancellation,
 * inutilization, events and status updates) into process files by calling the IColdService that
 * ConnectorServiceFactory returns. Each of these operations returns an OperationSummary. It
 * carries a status and, where set, a document key, plus either the created file's name or the
 * error text in InsertQuery. The insert, cancellation, inutilization and update operations first
 * check RegConfig.ColdUseNewService and return one shared error summary when it is off; most
 * operations also register providers before resolving services. GetPDFFiles fetches a document's
 * stored pages and stamps each page's mask PDF with a watermark, QR codes and FDF field values
 * into temporary files. It then merges the parts, compresses the result with Ghostscript under a
 * lock, returns the bytes and deletes the temporary files.
 */
using System;
using System.IO;
using System.Web;
using System.Web.Services;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using JalvaTec.Util;
using JalvaTec.Framework.Win32;
using System.Data.OleDb;
using JalvaTec.Framework;
using System.Data;
using System.ComponentModel;
using System.Threading;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using Oblato.Parser;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business;
using JalvaTec.eForms.Utilities.PDF;
using iTextSharp.text.pdf;
using iTextSharp.text;
using System.Text;


namespace JalvaTec.eForms.ColdWebService
{
    /// <summary>
    /// Summary description for ColdWebService
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class ColdWebService : WebService
    {
        #region Atributos
        /// <summary>
        /// Lock object for the Ghostscript compression step in GetPDFFiles; being an instance
        /// field, it only serializes calls made through the same service instance.
        /// </summary>
        object _obj;
        /// <summary>
        /// Returned as is whenever ColdUseNewService is off, so every such caller receives this
        /// same instance with an Error status and the fixed message.
        /// </summary>
        OperationSummary _summaryError = new OperationSummary(OperationStatusEnum.Error, "O módulo Cold Processor Service não está instalado.");
        /// <summary>
        /// Designer container; nothing here assigns it, so Dispose only disposes it if something
        /// else sets it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// QR images keyed by form field name, used while stamping pages in GetPDFFiles. On each
        /// page that enters the QR branch it is replaced by that page's own dictionary. Because it
        /// keeps the last value, a later page with no codes of its own still enters that branch
        /// (and the logo step) once an earlier page had codes.
        /// </summary>
        Dictionary<string, byte[]> qrCode = new Dictionary<string, byte[]>();
        #endregion

        #region Construtores
        public ColdWebService()
        {
            // Creates the lock object used around the Ghostscript call.
            _obj = new object();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Standard dispose pattern: managed components are released only on an explicit
            // Dispose, never from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion  //Construtores

        #region InsertDocument

        /// <summary>
        /// With its End counterpart, this follows the ASMX Begin/End naming pattern, so the pair is
        /// published as one asynchronous InsertDocument operation. The work runs through the
        /// delegate's BeginInvoke, and the returned IAsyncResult must be passed back to
        /// EndInsertDocument.
        /// </summary>
        [WebMethod]
        public IAsyncResult BeginInsertDocument(string xmlDocument, string xmlData, string xmlAdditionalData, string xmlAuthorization, int connectionId,
                                                int torrelioJobId, long logDocId, long processId, bool isForbidden, bool isExtraDocProcess,
                                                AsyncCallback callback, object asyncState)
        {

            // Wraps the synchronous InsertDocument so it can be started with BeginInvoke; all
            // parameters are passed through unchanged.
            InsertDocumentAsyncStub insertDocStub = new InsertDocumentAsyncStub(InsertDocument);

            return
                insertDocStub.BeginInvoke(xmlDocument, xmlData, xmlAdditionalData, xmlAuthorization, connectionId, torrelioJobId, logDocId,
                                          processId, isForbidden, isExtraDocProcess, callback, asyncState);
        }

        [WebMethod]
        public OperationSummary EndInsertDocument(IAsyncResult call)
        {
            // Recovers the delegate that started the call from the remoting AsyncResult and
            // completes it. EndInvoke returns InsertDocument's summary, or rethrows any exception
            // raised outside InsertDocument's try block, such as one from the config check or the
            // service lookup.
            return ((InsertDocumentAsyncStub)((System.Runtime.Remoting.Messaging.AsyncResult)call).AsyncDelegate).EndInvoke(call);
        }


        /// <summary>
        /// Details Thread state
        /// </summary>
        public class ServiceState
        {
            /// <summary>
            /// Caller-supplied async state carried alongside the delegate.
            /// </summary>
            public Object PreviousState
            {
                get;
                set;
            }

            /// <summary>
            /// Delegate whose EndInvoke completes the call started with this state.
            /// </summary>
            public InsertDocumentAsyncStub AsyncStub
            {
                get;
                set;
            }

            public ServiceState()
            {

            }
        }

        /// <summary>
        /// Definição do delegate respectivo.
        /// </summary>
        public delegate OperationSummary InsertDocumentAsyncStub(
            string xmlDocument, string xmlData, string xmlAdditionalData,
            string xmlAuthorization, int connectionId, int torrelioJobId,
            long logDocId, long processId, bool isForbidden, bool isExtraDocProcess
            );

        /// <summary>
        /// Creates one of three Cold process files and reports it. It uses the extra-document file
        /// when isExtraDocProcess is set, the forms file when xmlData lacks "IDE_ID", and the send
        /// file otherwise. On success the summary holds the document key, the file name and
        /// FileCreated.
        /// </summary>
        public OperationSummary InsertDocument(string xmlDocument, string xmlData,
            string xmlAdditionalData, string xmlAuthorization,
            int connectionId, int torrelioJobId, long logDocId, long processId,
            bool isForbidden, bool isExtraDocProcess)
        {
            // Checked before any other work, so nothing is created when the new service is
            // disabled.
            if (!JalvaTec.Services.Util.RegConfig.Instance.ColdUseNewService)
                return _summaryError;

            OperationSummary summary = new OperationSummary();

            // Resolved outside the try block, so a failure here escapes to the caller instead of
            // becoming an error summary.
            var _coldService = (IColdService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);

            try
            {
                // The literal "FILTRO" is treated as no authorization at all.
                if (xmlAuthorization == "FILTRO")
                    xmlAuthorization = String.Empty;

                // Providers are registered before the cold service does any work; each operation
                // below repeats this call.
                JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();

                // A plain substring test: xmlData "<r><IDE_ID>5</IDE_ID></r>" gives isCall false
                // (send path), while "<r><X>5</X></r>" gives true (forms path). A null xmlData
                // throws here and ends as DataBaseConnectionError.
                bool isCall = !xmlData.Contains("IDE_ID");

                string path = String.Empty;
                string documentKey = String.Empty;

                // The extra-document branch is checked first, so isCall is ignored whenever
                // isExtraDocProcess is true.
                if (isExtraDocProcess)
                {
                    // Key taken from the authorization and document XML first.
                    documentKey = _coldService.GetAccessKeyValue(xmlAuthorization, xmlDocument);

                    // A blank or whitespace key falls back to the key stored on the process with
                    // id processId.
                    if (String.IsNullOrWhiteSpace(documentKey))
                    {
                        var ps = (IProcessService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Process);
                        var proc = ps.GetProcess(processId);

                        documentKey = proc.DocumentKey;
                    }

                    // The extra-document file is built from xmlData with the resolved key; the
                    // other two branches produce the key themselves through out parameters.
                    path = _coldService.CreateExtraDocProcessFile(connectionId, xmlData, documentKey, logDocId, processId);
                }
                else
                    if (isCall)
                    path = _coldService.CreateFormsProcessFile(connectionId, xmlData, out documentKey, logDocId, processId);
                else
                    path = _coldService.CreateSendProcessFile(connectionId, xmlAuthorization, xmlDocument, xmlData, xmlAdditionalData,
                                                                    out documentKey, logDocId, processId, isForbidden);

                // Key as resolved by the chosen branch, returned so the caller can track the
                // document.
                summary.DocumentKey = documentKey;
                // Only the file name is returned, not the directory the cold service wrote to.
                summary.InsertQuery = Path.GetFileName(path);
                summary.Status = OperationStatusEnum.FileCreated;
                // An empty array rather than null, on success and failure alike.
                summary.DetailList = new FieldSummary[] { };
            }
            catch (JalvaTec.eForms.VO.BusinessException ex)
            {
                // Business rule failures map to Error, while any other exception maps to
                // DataBaseConnectionError below; both carry the message in InsertQuery and are
                // logged.
                summary.Status = OperationStatusEnum.Error;
                summary.InsertQuery = ex.Message;
                summary.DetailList = new FieldSummary[] { };
                uUtil.WriteExceptionOnEventViewer(ex, "ColdService");

            }
            catch (Exception ex)
            {
                // Any non-business exception, including a null xmlData, is reported with this
                // status.
                summary.Status = OperationStatusEnum.DataBaseConnectionError;
                summary.InsertQuery = ex.Message;
                summary.DetailList = new FieldSummary[] { };
                uUtil.WriteExceptionOnEventViewer(ex, "ColdService");
            }

            return summary;
        }

        #endregion

        #region Cancellation

        /// <summary>
        /// Validates a CT-e cancellation XML, reads its chCTe access key and asks the cold service
        /// to create the cancel process file. On success only the status is set; no key or file
        /// name is returned.
        /// </summary>
        [WebMethod]
        public OperationSummary CancelCte(string cancelXml, int connectionId, long logDocId, long processId)
        {

            if (!JalvaTec.Services.Util.RegConfig.Instance.ColdUseNewService)
                return _summaryError;

            string msg;
            OperationSummary summary = new OperationSummary();

            // Invalid XML is logged and returned as Error with the validator's message, without
            // touching the cold service.
            if (!ColdValidate.IsValid(cancelXml, out msg))
            {
                uUtil.WriteLogOnEventViewer(msg);
                summary.Status = OperationStatusEnum.Error;
                summary.InsertQuery = msg;
                return summary;
            }

            try
            {
                var _coldService = (IColdService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
                var xml = new XmlManipulation(cancelXml);
                // The access key is read from the chCTe tag and passed with the full XML to the
                // cancel file creation.
                var chave = xml.TagSeek("chCTe");
                _coldService.CreateCancelProcessFile(connectionId, cancelXml, chave, logDocId, processId);
                // Any exception from parsing or file creation becomes Error with its message
                // below.
                summary.Status = OperationStatusEnum.FileCreated;
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex);
                summary.Status = OperationStatusEnum.Error;
                summary.InsertQuery = ex.Message;
            }

            return summary;
        }

        /// <summary>
        /// Same flow as CancelCte for an NF-e cancellation, reading the key from the chNFe tag.
        /// </summary>
        [WebMethod]
        public OperationSummary CancelNfe(string cancelXml, int connectionId, long logDocId, long processId)
        {
            if (!JalvaTec.Services.Util.RegConfig.Instance.ColdUseNewService)
                return _summaryError;

            string msg;
            OperationSummary summary = new OperationSummary();

            // Rejected input never reaches the cold service and is returned as Error with the
            // validator's message.
            if (!ColdValidate.IsValid(cancelXml, out msg))
            {
                uUtil.WriteLogOnEventViewer(msg);
                summary.Status = OperationStatusEnum.Error;
                summary.InsertQuery = msg;
                return summary;
            }

            try
            {
                JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();
                var _coldService = (IColdService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
                var xml = new XmlManipulation(cancelXml);
                // chNFe holds the access key for this document type.
                var chave = xml.TagSeek("chNFe");
                _coldService.CreateCancelProcessFile(connectionId, cancelXml, chave, logDocId, processId);
                summary.Status = OperationStatusEnum.FileCreated;
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex);
                summary.Status = OperationStatusEnum.Error;
                summary.InsertQuery = ex.Message;
            }

            return summary;
        }

        #endregion

        #region Inutilização

        /// <summary>
        /// Inutilization counterpart: the XML is checked with IsValidProcInut, the key is read from
        /// the chNFe tag and an inutilization process file is created.
        /// </summary>
        [WebMethod]
        public OperationSummary InutNfe(string inutXml, int connectionId, long logDocId, long processId)
        {
            if (!JalvaTec.Services.Util.RegConfig.Instance.ColdUseNewService)
                return _summaryError;

            string msg;
            OperationSummary summary = new OperationSummary();

            // Uses the inutilization validator, not the cancellation one.
            if (!ColdValidate.IsValidProcInut(inutXml, out msg))
            {
                uUtil.WriteLogOnEventViewer(msg);
                summary.Status = OperationStatusEnum.Error;
                summary.InsertQuery = msg;
                return summary;
            }

            try
            {

                JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();
                var _coldService = (IColdService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
                var xml = new XmlManipulation(inutXml);
                // The key is read from the chNFe tag and handed with the XML to
                // CreateInutProcessFile.
                var chave = xml.TagSeek("chNFe");
                _coldService.CreateInutProcessFile(connectionId, inutXml, chave, logDocId, processId);
                summary.Status = OperationStatusEnum.FileCreated;
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex);
                summary.Status = OperationStatusEnum.Error;
                summary.InsertQuery = ex.Message;
            }

            return summary;
        }

        /// <summary>
        /// Same as InutNfe, but the key is read from the chCTe tag.
        /// </summary>
        [WebMethod]
        public OperationSummary InutCte(string inutXml, int connectionId, long logDocId, long processId)
        {
            if (!JalvaTec.Services.Util.RegConfig.Instance.ColdUseNewService)
                return _summaryError;

            string msg;
            OperationSummary summary = new OperationSummary();

            if (!ColdValidate.IsValidProcInut(inutXml, out msg))
            {
                uUtil.WriteLogOnEventViewer(msg);
                summary.Status = OperationStatusEnum.Error;
                summary.InsertQuery = msg;
                return summary;
            }

            try
            {
                JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();
                var _coldService = (IColdService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
                var xml = new XmlManipulation(inutXml);
                // chCTe is the tag read for this operation.
                var chave = xml.TagSeek("chCTe");
                _coldService.CreateInutProcessFile(connectionId, inutXml, chave, logDocId, processId);
                summary.Status = OperationStatusEnum.FileCreated;
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex);
                summary.Status = OperationStatusEnum.Error;
                summary.InsertQuery = ex.Message;
            }

            return summary; ;
        }

        #endregion

        /// <summary>
        /// Creates an event process file for an existing document. Unlike the operations above, it
        /// does not check ColdUseNewService first.
        /// </summary>
        [WebMethod]
        public OperationSummary Event(int connectionId, string eventXml, long eventId, string documentKey,
                                      long tpEvento, short nSeq, long logDocId, long processId, string extraDoc)
        {
            OperationSummary summary = new OperationSummary();

            try
            {
                JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();
                var _coldService = (IColdService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
                // tpEvento is cast straight to EventEnum, so a value with no matching member
                // passes through unchecked.
                string path = _coldService.CreateEventProcessFile(connectionId, eventXml, eventId, documentKey, (EventEnum)tpEvento, nSeq, logDocId, processId, extraDoc);

                // An empty or null path from the cold service is reported as
                // DataBaseConnectionError rather than Error. For example, "" gives
                // DataBaseConnectionError and "a.xml" gives FileCreated.
                summary.Status = string.IsNullOrEmpty(path) ? OperationStatusEnum.DataBaseConnectionError : OperationStatusEnum.FileCreated;
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex);
                summary.Status = OperationStatusEnum.Error;
                summary.InsertQuery = ex.Message;
            }

            return summary;
        }

        /// <summary>
        /// Returns the status number the cold service reports for a document key in the
        /// connection's table. There is no try block, so any exception reaches the caller as a SOAP
        /// fault.
        /// </summary>
        [WebMethod]
        public int GetDocumentStatus(string documentKey, int coldConnectionId)
        {
            JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();
            var coldConnection = GetColdConnection(coldConnectionId);
            var _coldService = (IColdService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            // The connection must be set on the service before GetDocumentStatus so that it
            // queries the right database.
            _coldService.ConnectionData = coldConnection;
            return _coldService.GetDocumentStatus(documentKey, coldConnection.Tablename);
        }

        #region Update Status

        /// <summary>
        /// Creates a CT-e status update file and reports the access key as the document key.
        /// </summary>
        [WebMethod]
        public OperationSummary UpdateStatusCTe(string ide_id, string accessKey, int connectionId, int status, long logDocId, long processId)
        {
            if (!JalvaTec.Services.Util.RegConfig.Instance.ColdUseNewService)
                return _summaryError;

            OperationSummary summary = new OperationSummary();

            try
            {
                JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();
                var _coldService = (IColdService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
                // The status value is passed through as given; the returned path is reduced to a
                // file name below.
                var path = _coldService.CreateUpdateCteFile(ide_id, accessKey, connectionId, status, logDocId, processId);

                summary.DocumentKey = accessKey;
                summary.InsertQuery = Path.GetFileName(path);
                summary.Status = OperationStatusEnum.FileCreated;
                summary.DetailList = new FieldSummary[] { };
            }
            catch (Exception ex)
            {
                summary.Status = OperationStatusEnum.Error;
                summary.InsertQuery = ex.Message;
                summary.DetailList = new FieldSummary[] { };
                uUtil.WriteExceptionOnEventViewer(ex, "ColdService");
            }

            return summary;
        }

        /// <summary>
        /// Creates a file linking ide_id to ide_id_related; the summary's document key is ide_id.
        /// </summary>
        [WebMethod]
        public OperationSummary UpdateRelatedDocument(string ide_id, string ide_id_related, int connectionId, long logDocId, long processId)
        {
            if (!JalvaTec.Services.Util.RegConfig.Instance.ColdUseNewService)
                return _summaryError;

            OperationSummary summary = new OperationSummary();

            try
            {
                JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();
                var _coldService = (IColdService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
                var path = _coldService.CreateUpdateRelatedFile(ide_id, ide_id_related, connectionId, logDocId, processId);

                summary.DocumentKey = ide_id;
                summary.InsertQuery = Path.GetFileName(path);
                summary.Status = OperationStatusEnum.FileCreated;
                summary.DetailList = new FieldSummary[] { };
            }
            catch (Exception ex)
            {
                summary.Status = OperationStatusEnum.Error;
                summary.InsertQuery = ex.Message;
                summary.DetailList = new FieldSummary[] { };
                uUtil.WriteExceptionOnEventViewer(ex, "ColdService");
            }

            return summary;
        }


        #endregion

        #region GetColdTableNamesByUserAndPassword

        /// <summary>
        /// Looks up the Cold connections matching the credentials and returns each (int, string)
        /// pair as a two-element object array, in the order the lookup returns them.
        /// </summary>
        [WebMethod]
        public object[] GetColdTableNamesByUserAndPassword(string user, string password)
        {
            JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();
            var l = GetColdConnectionByUserAndPassword(user, password);
            var _coldService = (IColdService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            // For example, pairs (3, "A") and (8, "B") become [[3, "A"], [8, "B"]].
            var array = l
                .Select(t => new object[] { t.Item1, t.Item2 }).ToArray();

            return array;
        }



        #endregion

        #region Métodos Privados que dão suporte a todo sistema

        /// <summary>
        /// Método que retorna a conexão
        /// </summary>
        /// <param name="connectionId"></param>
        /// <returns></returns>
        private ColdConnectionVO GetColdConnection(int connectionId)
        {
            // Resolves the Cold connection settings by code through the output connection service.
            IOutputConnectionService service = (IOutputConnectionService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            return service.FindColdByCode(connectionId);
        }

        private List<Tuple<int, string>> GetColdConnectionByUserAndPassword(string user, string password)
        {
            // Delegates the credential lookup to the output connection service.
            IOutputConnectionService service = (IOutputConnectionService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            return service.FindColdByUserAndPassword(user, password);
        }

        /// <summary>
        /// Builds the printable PDF for a document key. It writes each stored page as a stamped
        /// temporary PDF in the PDFWorkFolder directory, merges them, compresses the merge with
        /// Ghostscript and returns the compressed bytes. Any failure after the folder is read is
        /// logged and yields null.
        /// </summary>
        [WebMethod]
        public byte[] GetPDFFiles(long coldId, string keyNFe)
        {
            JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();
            RegistryRoot HKEY = RegistryRoot.LocalMachine;
            string subKey = @"Software\JalvaTec\eForms\Cold";

            // The work folder comes from the PDFWorkFolder value under the HKLM Cold key; this
            // read happens outside any try block.
            string printPDFTemp = ((object)Registry.Read(HKEY, subKey, "PDFWorkFolder", null)).ToString();

            // Ensures a trailing separator so names can be appended, for example "C:\Work" becomes
            // "C:\Work\".
            if (!printPDFTemp.EndsWith(@"\"))
                printPDFTemp += @"\";


            byte[] bResult;

            IOutputConnectionService conn = (IOutputConnectionService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            ColdConnectionVO coldConnection;

            //Retrieve Metadata
            ColdMetadataVO cmd = new ColdMetadataVO();
            try
            {
                // Connection and metadata failures are logged and return null before any file is
                // created.
                coldConnection = conn.FindColdByCode((int)coldId);
                cmd.LoadFields(coldConnection.MetadataFile, false);
            }
            catch (Exception ex)
            {
                JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "Cold Service (Web)");
                return null;
            }

            //Cria uma instância do objeto IColdService
            IColdService _cService = (IColdService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            // The connection must be set before isCancell and the page lookups query the Cold
            // table.
            _cService.ConnectionData = coldConnection;

            //Path with all parts that will be merged in Group File
            List<string> docParts = new List<string>();
            // Stays null until pages are fetched, which lets the catch block know whether part
            // files may exist. Temporary names combine coldId, a new GUID and a suffix; for coldId
            // 7 the merged file is "7_<guid>_grouped.pdf".
            string[] docPartsToDelete = null;
            //Grouped File
            string printGroupedPDFZip = printPDFTemp + coldId.ToString() + "_" + Guid.NewGuid().ToString() + "_grouped.pdf";
            string printPDFZip;
            try
            {
                // The pages are fetched by keyNFe from the connection's table.
                List<DocumentPage> docs = GetDocumentPages(cmd, coldConnection, keyNFe);
                // One-based part counter, used both in file names and as slot nParts - 1 in
                // docPartsToDelete.
                int nParts = 1;
                // Sized before the empty check. An empty page list throws a BusinessException,
                // which the catch below logs before returning null.
                docPartsToDelete = new string[docs.Count];

                //check if document is not empty
                if (docs.Count == 0)
                    throw new JalvaTec.eForms.VO.BusinessException("Documento não disponível, pois ainda não foi inserido na base do Cold.");

                // Also outputs the internal ERP status, which is used only when the document is
                // not cancelled, so the cancelled watermark takes precedence.
                bool isCancell = _cService.isCancell(coldConnection.Tablename, keyNFe, cmd, out int nInternalERPStatus );

                foreach (DocumentPage doc in docs)
                {
                    // Each page gets its own file; for coldId 7 the second page is
                    // "7_<guid>_p2.pdf".
                    string printPDF = printPDFTemp + coldId.ToString() + "_" + Guid.NewGuid().ToString() + "_p" + nParts.ToString() + ".pdf";

                    using (FileStream fsPrintPDF = new FileStream(printPDF, FileMode.Create))
                    {
                        PdfReader pr;
                        PdfStamper ps;

                        // Each page starts from its mask PDF buffer.
                        pr = new PdfReader(doc.MaskFileBuffer);

                        // Reader usage rights are stripped before the stamper modifies the
                        // document.
                        pr.RemoveUsageRights();
                        ps = new PdfStamper(pr, fsPrintPDF);

                        string fileImage = string.Empty;

                        if (isCancell)
                            fileImage = "Resources\\Images\\cancelled_watermark.png";
                        else
                        {
                            // Statuses 110, 128, 129 and 132 each pick a watermark image; 130, 131
                            // and any other value leave fileImage empty, so no watermark is drawn.
                            switch (nInternalERPStatus)
                            {
                                case 110:
                                    fileImage = "Resources\\Images\\forbidden_watermark.png";
                                    break;
                                case 128:
                                    fileImage = "Resources\\Images\\annulment_watermark.png";
                                    break;
                                case 129:
                                    fileImage = "Resources\\Images\\substituido_watermark.png";
                                    break;
                                case 132:
                                    fileImage = "Resources\\Images\\closed_watermark.png";
                                    break;
                                case 130:
                                case 131:
                                    break;
                            }
                        }

                        if (!string.IsNullOrWhiteSpace(fileImage))
                        {
                            // Image paths are relative to the application's physical folder and
                            // need an active HttpContext.
                            string path = HttpContext.Current.Request.PhysicalApplicationPath + fileImage;

                            Image imgWatermark = iTextSharp.text.Image.GetInstance(path);
                            var pageSize = pr.GetPageSizeWithRotation(1);
                            // Centers the image on page 1 using its rotated size. For a 595x842
                            // page and a 400x200 image the position is (97.5, 321).
                            imgWatermark.SetAbsolutePosition((pageSize.Width - imgWatermark.Width) / 2, (pageSize.Height - imgWatermark.Height) / 2);

                            PdfContentByte contentWatermark;
                            // The watermark is drawn over the existing content of the first page
                            // only.
                            contentWatermark = ps.GetOverContent(1);
                            contentWatermark.AddImage(imgWatermark);
                        }


                        // These searches run on doc.Content before it is decompressed below. The
                        // QR data is the text between the field's "/V(" marker and the next ")
                        // >>". For example, "(BOLETO_QRCODE) /V(123) >>" yields "123".
                        if (doc.Content.Contains("/T(BOLETO_QRCODE"))
                        {
                            //Fixo, é a chave usada na geração do pdf, que substitui o conteudo XML pelo QrCode
                            string keyQrCode = "BOLETO_QRCODE";
                            string conteudo = "(BOLETO_QRCODE) /V(";
                            string keyPix = "BOLETO_PIXCOPIAECOLA";

                            // The DOCUMENTO_ variant takes precedence, so the image is stored
                            // under its longer key.
                            if (doc.Content.Contains("DOCUMENTO_BOLETO_QRCODE"))
                            {
                                keyQrCode = "DOCUMENTO_BOLETO_QRCODE";
                                conteudo = "(DOCUMENTO_BOLETO_QRCODE) /V(";
                            }
                            // If the marker is missing, IndexOf returns -1 and the next IndexOf
                            // throws, so the whole call ends in the catch block and returns null.
                            int indexPos = doc.Content.IndexOf(conteudo);
                            int indexPosEnd = doc.Content.IndexOf(") >>", indexPos);
                            string dadosNaoCompactadosBoleto = doc.Content.Substring(indexPos + conteudo.Length, indexPosEnd - (indexPos + conteudo.Length));
                            doc.QrCode[keyQrCode] = JalvaTec.eForms.VO.Util.QrCode.QRGen(dadosNaoCompactadosBoleto);
                            // Every occurrence of the QR key is renamed to BOLETO_PIXCOPIAECOLA,
                            // so the raw text fills that field while the image goes to the QR
                            // field.
                            doc.Content = doc.Content.Replace(keyQrCode, keyPix);
                        }

                        // For a PIX code, the image is generated from the field value and the
                        // whole "<< /T(PIX_QRCODE) /V(...) >>" entry is then removed. For example,
                        // "<< /T(PIX_QRCODE) /V(abc) >>" produces an image of "abc" and disappears
                        // from the content.
                        if (doc.Content.Contains("PIX_QRCODE"))/*Quando contém o XML, tem que remover o conteudo XML e utilizar QrCode;*/
                        {
                            string keyQrCode = "PIX_QRCODE";
                            string conteudo = "<< /T(PIX_QRCODE) /V(";
                            int indexPos = doc.Content.IndexOf(conteudo);
                            int indexPosEnd = doc.Content.IndexOf(") >>", indexPos);
                            string dadosNaoCompactadosPix = doc.Content.Substring(indexPos + conteudo.Length, indexPosEnd - (indexPos + conteudo.Length));
                            doc.QrCode[keyQrCode] = JalvaTec.eForms.VO.Util.QrCode.QRGen(dadosNaoCompactadosPix);
                            doc.Content = doc.Content.Replace(conteudo + dadosNaoCompactadosPix + ") >>", String.Empty);
                        }

                        // QR images, and the logo, are drawn only when this branch is entered.
                        if (qrCode.Count > 0 || doc.QrCode.Count > 0)
                        {
                            this.qrCode = doc.QrCode;
                            // Draws the current dictionary's QR images onto the stamped page.
                            PdfUtil.GenerateQrCodeImage(pr, ps, qrCode);

                            if (doc.Logo != null && doc.Logo.Length > 0)
                                PdfUtil.GenerateLogoImage(pr, ps, doc.Logo);
                        }

                        string content = doc.Content;
                        // The stored content is decompressed and then aligned with the mask's form
                        // fields before being read as FDF.
                        content = JalvaTec.Util.Compression.DeCompress(content);

                        content = JalvaTec.eForms.Services.Business.B2BService.FDF.SincronizeAcroFieldsWithRegisters(content, doc.MaskFileBuffer, doc.MaskId);
                        // Bytes use the system default ANSI code page, and the text is passed
                        // through ValidateFdf before FdfReader parses it.
                        FdfReader reader = new FdfReader(Encoding.Default.GetBytes(JalvaTec.Services.Util.HelperXml.ValidateFdf(content)));
                        AcroFields fields1 = ps.AcroFields;
                        // Fills the stamper's form fields from the FDF values.
                        fields1.SetFields(reader);

                        // The stamper must be closed before the reader so the stamped PDF is fully
                        // written to the file stream.
                        ps.Close();
                        pr.Close();
                        fsPrintPDF.Close();
                        // A slot is filled only after its page is written, so the slots of pages
                        // that failed or were never reached stay null.
                        docPartsToDelete[nParts - 1] = printPDF;
                    }
                    nParts++;
                }

                //All Files merged into pages List
                docParts.AddRange(docPartsToDelete);

                // PdfCopy imports every page of each part in turn into one grouped PDF.
                using (FileStream fsGrouped = new FileStream(printGroupedPDFZip, FileMode.Create))
                {
                    using (Document doc = new Document())
                    {
                        PdfCopy copy = new PdfCopy(doc, fsGrouped);
                        doc.Open();
                        try
                        {
                            foreach (string z in docParts)
                            {
                                PdfReader reader = new PdfReader(z);
                                for (int pageNumber = 1; pageNumber <= reader.NumberOfPages; pageNumber++)
                                {
                                    copy.AddPage(copy.GetImportedPage(reader, pageNumber));
                                }
                            }
                        }
                        finally
                        {
                            // Closing the document in finally completes the grouped file even if
                            // importing a part fails.
                            doc.Close();
                        }
                    }
                }


                //Compact
                lock (_obj)
                {
                    //Create new
                    printPDFZip = printPDFTemp + coldId.ToString() + "_" + Guid.NewGuid().ToString() + ".pdf";
                    // Fonts listed in GsEmbedFonts are placed in Ghostscript's AlwaysEmbed array;
                    // all other fonts are left unembedded.
                    var GSEmbedFonts = JalvaTec.Services.Util.RegConfig.Instance.GsEmbedFonts;

                    // Ghostscript runs in batch mode (no pauses, quiet) with the pdfwrite device
                    // at 100 dpi and optimization on. The -c PostScript sets the distiller
                    // parameters before -f names the grouped file as input.
                    string gsOption = "-dNOPAUSE -dBATCH -q -r100 -sDEVICE=pdfwrite -dEmbedAllFonts=false -dOptimize=true -sOutputFile=\"" + printPDFZip + "\" "
                                                            + "-c \".setpdfwrite <</AlwaysEmbed[" + GSEmbedFonts + "]>> setdistillerparams\" "
                                                            + "-f \"" + printGroupedPDFZip + "\"";
                    
                    // Runs the external Ghostscript executable configured as GSWINCPath;
                    // uUtil.ExecuteProcess is called here, not this class's ExecuteProcess.
                    uUtil.ExecuteProcess(JalvaTec.Services.Util.RegConfig.Instance.GSWINCPath, gsOption);
                }

                // getArrayBytes returns null on a read failure, so null can also be returned on
                // this path.
                bResult = getArrayBytes(printPDFZip);
                // On success the compressed file, every part and the grouped file are deleted.
                Util.DeleteFile(printPDFZip);

                foreach (string filePath in docParts)
                {
                    Util.DeleteFile(filePath);
                }

                Util.DeleteFile(printGroupedPDFZip);
            }
            catch (Exception ex)
            {
                // Failures are logged, and the grouped file and any part files are deleted before
                // returning null.
                JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "Cold Service (Web)");
                Util.DeleteFile(printGroupedPDFZip);
                if (docPartsToDelete != null)
                {
                    foreach (string filePath in docPartsToDelete)
                    {
                        Util.DeleteFile(filePath);
                    }
                }
                return null;
            }

            return bResult;
        }

        /// <summary>
        /// Reads the whole file with a single Read call into a buffer sized to its length; any
        /// exception yields null.
        /// </summary>
        byte[] getArrayBytes(string printPDFZip)
        {
            try
            {
                FileStream fs = new FileStream(printPDFZip, FileMode.Open);
                byte[] arrayBytes = new byte[fs.Length];
                fs.Read(arrayBytes, 0, arrayBytes.Length);
                fs.Close();
                return arrayBytes;
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Retira da query o campo que indica o caming da tabela que é apenas para join e 
        /// retorna todos as paginas do documento
        /// </summary>
        /// <param name="metadata"></param>
        /// <param name="conn"></param>
        /// <param name="keyNFe"></param>
        /// <returns></returns>
        private List<DocumentPage> GetDocumentPages(ColdMetadataVO metadata, ColdConnectionVO conn, string keyNFe)
        {
            // Uses the metadata's document field column to fetch every page of the document stored
            // under keyNFe.
            List<DocumentPage> listPage = new List<DocumentPage>();

            DocumentFieldVO documentField = GetDocumentFieldFromMetadata(metadata);

            //Cria uma instância do objeto IColdService
            var coldService = (IColdService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            coldService.ConnectionData = conn;

            // The document field's databaseName names the column that holds the page data.
            listPage = coldService.RetrieveAllDocumentPages(metadata, documentField.databaseName, conn.Tablename, keyNFe, true);

            return listPage;
        }

        /// <summary>
        /// Runs an executable hidden with both output streams redirected and waits for it to exit.
        /// The captured text is not returned, and failures are only logged.
        /// </summary>
        public void ExecuteProcess(string processPath, string command)
        {
            ProcessStartInfo p = new ProcessStartInfo();

            p.WindowStyle = ProcessWindowStyle.Hidden;
            p.CreateNoWindow = true;
            p.FileName = processPath;
            p.Arguments = command;

            p.UseShellExecute = false;
            // Redirect the output stream of the child process. 
            p.RedirectStandardOutput = true;
            p.RedirectStandardError = true;

            try
            {
                Process exeProcess = Process.Start(p);

                MyStreamReader output = new MyStreamReader(exeProcess.StandardOutput);
                MyStreamReader error = new MyStreamReader(exeProcess.StandardError);

                // Each stream is drained on its own thread; reading one synchronously while the
                // child fills the other pipe's buffer can block both processes.
                Thread outputThread = new Thread(output.Go);
                Thread errorThread = new Thread(error.Go);

                outputThread.Start();
                errorThread.Start();
                outputThread.Join();
                errorThread.Join();
                // Waits for exit only after both readers have reached end of stream.
                exeProcess.WaitForExit();

                exeProcess.Close();
                exeProcess.Dispose();
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-ColdWeb");
            }
        }

        /// <summary>
        /// Retorna o metadado que representa os documentos
        /// </summary>
        /// <param name="metadata"></param>
        /// <returns></returns>
        private DocumentFieldVO GetDocumentFieldFromMetadata(ColdMetadataVO metadata)
        {
            // Returns the first DocumentFieldVO in field order, or null when the metadata has
            // none.
            foreach (ColdFieldVO f in metadata.fields)
            {
                if (f is DocumentFieldVO)
                {
                    return f as DocumentFieldVO;
                }
            }

            return null;
        }

        #endregion
    } //Web Service

    #region Métodos das classes
    /// <summary>
    /// Reads an entire stream into Text when Go runs, so it can be used as a thread entry point.
    /// </summary>
    internal class MyStreamReader
    {
        private StreamReader _sr;

        public string Text { get; private set; }

        public MyStreamReader(StreamReader sr)
        {
            // Text stays null until Go has finished reading.
            Text = null;
            _sr = sr;
        }

        public void Go()
        {
            // Blocks until the stream ends, which for a redirected process stream means the child
            // has closed it.
            Text = _sr.ReadToEnd();
        }
    }
    #endregion

    /// <summary>
    /// Classe que indica as informações sobre um campo da operação.
    /// </summary>
    public class FieldSummary
    {
        #region Atributos
        /// <summary>
        /// Backing fields for the public properties below.
        /// </summary>
        private OperationStatusEnum _status;
        private string _fieldName;
        private string _fieldDescription;
        private string _message;

        #endregion

        #region Construtores
        /// <summary>
        /// A public parameterless constructor is required by the XML serializer that ASMX uses for
        /// results.
        /// </summary>
        public FieldSummary()
        { }
        #endregion

        #region Properties

        /// <summary>
        /// Indica o status do campo.
        /// </summary>
        public OperationStatusEnum Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Indica o nome do campo.
        /// </summary>
        public string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }

        /// <summary>
        /// Indica a mensagem descritiva do status do campo.
        /// </summary>
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// Descriptive text for the field, kept separately from Message.
        /// </summary>
        public string FieldDescription
        {
            get { return _fieldDescription; }
            set { _fieldDescription = value; }
        }


        #endregion
    }
}
