/*
 * Builds the downloadable PDF and XML files for one stored document record chosen in the web UI. A
 * constructor fixes which outputs are wanted and the record's OID, and loads the two work folders.
 * GetDocumentFile or GetDocumentFiles then reads the record, pulls its status, XML, QR codes and
 * logo out of it, and fills the layout PDF's form fields page by page with iTextSharp. The
 * download path merges the pages and has Ghostscript write an optimized file, then writes the
 * requested XML files. The grid path keeps one PDF per document and renders JPEG previews, which
 * GeneratePdfDocument later merges by selection. GetValuesFromDataRow fills the qrCode and
 * _logoData fields that StampPdf reads, so it must run before any page is stamped.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.eColdWeb.Helpers;
using JalvaTec.eForms.eColdWeb.Models;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Cache.Logos;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Utilities.PDF;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Framework;
using JalvaTec.Framework.Win32;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web.Mvc;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace JalvaTec.eForms.eColdWeb.Classes {
    /// <summary>
    /// Holds one request's output choices and the per-record QR and logo data; qrCode and _logoData
    /// are filled per record and nothing here clears them, so an instance serves a single record.
    /// </summary>
    public class PDFXMLGenerator {

        #region Public Variables

        /// <summary>
        /// Chooses the name template in GenerateFinalName: FiscalDocument and AssociatedDocuments
        /// name PDF files, the Proc values name XML files.
        /// </summary>
        public enum FormatFile {
            FiscalDocument,
            AssociatedDocuments,
            ProcXML = 3,
            ProcCancXML = 4,
            ProcEventXML = 5,
            ProcEventCancXML = 6
        }

        #endregion Public Variables

        #region Local Variables

        /// <summary>
        /// Passed to B2BHelper.GetXmlB2B when the authorization XML is built; only the first
        /// constructor sets it.
        /// </summary>
        private bool _simplifiedHeader;
        /// <summary>
        /// Output flags read through the Is... helpers further down: the fiscal and associated
        /// flags select PDF content, the proc flags select XML files.
        /// </summary>
        private bool _fiscalDocument;
        private bool _associatedDocs;
        private bool _procXML;
        private bool _procCancXML;
        private bool _procEventXML;
        private bool _allEvent;
        /// <summary>
        /// Primary key of the record that GetDocument loads; every build reads this single record.
        /// </summary>
        private long _oid;

        /// <summary>
        /// Supplies the store context for metadata and connections, the HTTP response, and the
        /// physical application path used for watermark images.
        /// </summary>
        private Controller _page;

        /// <summary>
        /// Name templates whose {0} GenerateFinalName fills with the access key, or with the form
        /// name when there is no key.
        /// </summary>
        private readonly string PDFDanfeDacteName = "{0}.pdf";
        private readonly string PDFAssociatedDocName = "{0}_docs.pdf";
        private readonly string XMLProcNFeName = "{0}_procNFe.xml";
        private readonly string XMLProcMDFeName = "{0}_procMDFe.xml";
        private readonly string XMLProcCTeName = "{0}_procCTe.xml";
        private readonly string XMLProcCTeOSName = "{0}_procCTeOS.xml";
        private readonly string XMLProcCancNFeName = "{0}_procCancNFe.xml";
        private readonly string XMLProcCancCTeName = "{0}_procCancCTe.xml";
        private readonly string XMLProcEventNFeName = "{0}_procEventoNFe.xml";
        private readonly string XMLProcEventMDFeName = "{0}_procEventoMDFe.xml";
        private readonly string XMLProcEventCTeName = "{0}_procEventoCTe.xml";
        private readonly string XMLProcEventCancName = "{0}_procEventoCancNFe.xml";
        private readonly string XMLProcEventCancCTeName = "{0}_procEventoCancCTe.xml";
        private readonly string XMLProcEventCancCTeOSName = "{0}_procEventoCancCTeOS.xml";

        #endregion Local Variables

        #region Constructor

        /// <summary>
        /// item is split on '_' and only its first segment is parsed as the OID, so "1234_abc"
        /// gives 1234; a non-numeric first segment makes long.Parse throw before any folder is
        /// loaded.
        /// </summary>
        public PDFXMLGenerator(Controller page, bool fiscalDocument, bool associatedDocs, bool procXml, bool procCancXml, bool procEventXML, bool allEvent, string item, bool simplifiedHeader) {
            _simplifiedHeader = simplifiedHeader;
            _page = page;
            _fiscalDocument = fiscalDocument;
            _associatedDocs = associatedDocs;
            _procXML = procXml;
            _procCancXML = procCancXml;
            _procEventXML = procEventXML;
            _allEvent = allEvent;
            var valores = item.Split('_');
            _oid = long.Parse(valores[0]);
            // The work folders must be set before any file is built, so both constructors end by
            // loading them.
            SetParameters();
        }

        /// <summary>
        /// Preview constructor: both PDF flags on and every XML flag off, so IsXMLDownloadRequest
        /// is false and _simplifiedHeader keeps its default false.
        /// </summary>
        public PDFXMLGenerator(Controller page, long documentId) {
            _page = page;
            _fiscalDocument = true;
            _associatedDocs = true;
            _oid = documentId;
            SetParameters();
        }

        /// <summary>
        /// Sends a built file to the browser as an attachment; typeFile becomes the MIME subtype,
        /// so "pdf" gives application/pdf and a zip gives application/octet-stream.
        /// </summary>
        public static void SaveOpenDocument(string fileName, string nameToUser, string typeFile, Controller page) {
            var temp = "application/" + typeFile;
            if (typeFile.ToLower() == "zip") {

                // When a downloads address is configured, zip files are not streamed at all:
                // fileName is used as the redirect target and the method returns at once.
                if (!string.IsNullOrEmpty(GeneralSettings.Instance.ColdConfig.DownloadsAddress)) {
                    page.Response.Redirect(fileName);
                    return;
                }
                temp = "application/octet-stream";
            }
            page.Response.ContentType = temp;
            page.Response.Clear();
            page.Response.AddHeader("content-disposition", "attachment; filename=" + nameToUser);

            // Zip files go out through TransmitFile, which sends the file from disk without first
            // reading it into a buffer here.
            if (typeFile.ToLower() == "zip") {
                page.Response.TransmitFile(fileName);//after the zip is create
                //Quando ocorre esse erro derruba serviço de IIS da aplicação
                //Ocorre esse erro porque usuario clica em Download, não espera baixar e clica em outro link de download
                //O codigo abaixo resolve o problema de ter que reiniciar o IIS.
                try {
                    page.Response.End();
                } catch { }

            } else {//Physical copy and download
                // Other files are read completely into one byte array and written in a single
                // BinaryWrite, so memory use grows with the file's size.
                FileStream fs = new FileStream(fileName, FileMode.OpenOrCreate);

                byte[] fileByteArray = new byte[fs.Length];

                fs.Read(fileByteArray, 0, fileByteArray.Length);
                page.Response.BinaryWrite(fileByteArray);
                //Quando ocorre esse erro derruba serviço de IIS da aplicação
                //Ocorre esse erro porque usuario clica em Download, não espera baixar e clica em outro link de download
                //O codigo abaixo resolve o problema de ter que reiniciar o IIS.
                try {
                    page.Response.End();
                } catch { }
                fs.Close();
                fs.Dispose();
            }
        }

        /// <summary>
        /// Reads both folder paths from the Cold key under HKLM into DocumentParameters, which
        /// every method in this class reads, so all instances share whatever the last constructor
        /// loaded.
        /// </summary>
        private void SetParameters() {
            var key = Registry.Read(RegistryRoot.LocalMachine, "Software\\JalvaTec\\eForms\\Cold", "PDFFormWorkFolder", null).ToString();
            // PDFFormWorkFolder receives the files handed to the user; PDFWorkFolder holds page
            // files, merge files and preview images.
            DocumentParameters.PDFFormWorkFolder = key;
            key = Registry.Read(RegistryRoot.LocalMachine, "Software\\JalvaTec\\eForms\\Cold", "PDFWorkFolder", null).ToString();
            DocumentParameters.PDFWorkFolder = key;
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Builds every requested file for the record and returns their paths, PDF first and then
        /// XML, or null instead of an empty list when nothing was produced.
        /// </summary>
        public List<string> GetDocumentFile() {
            var fileNameList = new List<string>();
            var metadata = StoreContext.GetMetadataByName(_page, StoreContext.GetSelectedMetadataName(_page));
            var conn = StoreContext.GetColdConnection(_page, metadata.name);

            // The connection holds only the export-format id; the full format, with its name
            // templates, is loaded so that files get configured names instead of the
            // GenerateFinalName templates.
            if (conn.ExportFileFormat != null && conn.ExportFileFormat.Id > 0) {
                var service = (JalvaTec.eForms.Services.Business.ExportFileFormat.IExportFileFormatService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ExportFileFormatService);
                conn.ExportFileFormat = service.GetById(conn.ExportFileFormat.Id);
            }

            var dataTable = GetDocument(conn);

            //ADICIONA DOCUMENTOS QUE NÃO POSSUEM XML, A PARTIR DE ALGUM EXISTENTE NA MESMA CHAVE DE ACESSO
            Helper.AdjustXmlDocuments(dataTable);

            // Only the first row is used; the lookup by _oid is expected to return the record as
            // row 0, and an empty table makes this indexer throw.
            var row = dataTable.Rows[0];

            if (IsPDFDownloadRequest())
                GetPDFFile(row, fileNameList, conn.ExportFileFormat);

            if (IsXMLDownloadRequest())
                GetXmlFile(row, fileNameList, conn.ExportFileFormat);

            if (fileNameList.Count == 0)
                fileNameList = null;

            return fileNameList;
        }

        /// <summary>
        /// Grid variant: builds per-document PDFs with JPEG previews for the viewer and ignores
        /// every XML flag.
        /// </summary>
        public List<DownloadDocumentGridModel> GetDocumentFiles() {
            var metadata = StoreContext.GetMetadataByName(_page, StoreContext.GetSelectedMetadataName(_page));
            var conn = StoreContext.GetColdConnection(_page, metadata.name);

            if (conn.ExportFileFormat != null && conn.ExportFileFormat.Id > 0) {
                var service = (JalvaTec.eForms.Services.Business.ExportFileFormat.IExportFileFormatService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ExportFileFormatService);
                conn.ExportFileFormat = service.GetById(conn.ExportFileFormat.Id);
            }

            var dataTable = GetDocument(conn);

            //ADICIONA DOCUMENTOS QUE NÃO POSSUEM XML, A PARTIR DE ALGUM EXISTENTE NA MESMA CHAVE DE ACESSO
            Helper.AdjustXmlDocuments(dataTable);

            var row = dataTable.Rows[0];

            List<DownloadDocumentGridModel> documentsList = GetPDFFile(row, conn.ExportFileFormat);

            return documentsList;
        }

        /// <summary>
        /// Merges the grid entries whose Id appears in selectedsIds, in documentList order rather
        /// than selection order, then has Ghostscript write an optimized copy whose path is
        /// returned.
        /// </summary>
        public string GeneratePdfDocument(List<string> selectedsIds, List<DownloadDocumentGridModel> documentList) {
            // The "_grouped" suffix marks a temporary merge file in PDFWorkFolder; it is deleted
            // once Ghostscript has read it, on success and on failure.
            var finalTicks = DocumentParameters.PDFWorkFolder + '\\' + DateTime.Now.Ticks.ToString() + "_grouped.pdf";
            string folderPdfFileName = string.Empty;
            try {
                //Merge into one PDF
                using (var fs = new System.IO.FileStream(finalTicks, FileMode.OpenOrCreate)) {
                    var doc = new Document();
                    var copy = new PdfCopy(doc, fs);
                    doc.Open();
                    try {
                        foreach (var file in documentList) {
                            // Ids arrive as strings, so each entry's numeric Id is compared
                            // through ToString; entries not selected are skipped.
                            if (selectedsIds.Exists(x => x == file.Id.ToString())) {
                                using (var reader = new PdfReader(file.PdfFilePath)) {
                                    // iTextSharp page numbers start at 1, so the loop runs from 1
                                    // to NumberOfPages inclusive and copies every page.
                                    for (int i = 1; i <= reader.NumberOfPages; i++) {
                                        copy.AddPage(copy.GetImportedPage(reader, i));
                                    }
                                }
                            }
                        }
                    } finally {
                        // Closing the document in finally writes the PDF trailer even when a
                        // reader fails, before the using block disposes the stream.
                        doc.Close();
                    }
                }

                //set a folder name
                folderPdfFileName = selectedsIds.Exists(x => x == "1") ? documentList.Find(x => x.Id == 1).PdfFileName : documentList.Last().PdfFileName;
                // GsEmbedFonts lists the fonts that must still be embedded; all others stay
                // unembedded through -dEmbedAllFonts=false, while -r100 and -dOptimize=true keep
                // the rewritten file small.
                var workFolder = RegConfig.Instance.GsEmbedFonts;
                string arguments = "-dNOPAUSE -dBATCH -q -r100 -sDEVICE=pdfwrite -dEmbedAllFonts=false -dOptimize=true -sOutputFile=\"" + folderPdfFileName + "\" -c \".setpdfwrite <</AlwaysEmbed[" + workFolder + "]>> setdistillerparams\" -f \"" + finalTicks + "\"";
                uUtil.ExecuteProcess(RegConfig.Instance.GSWINCPath, arguments);

                //delete temporary PDF
                Utils.DeleteFile(finalTicks);
                // Each successful build also sweeps work files older than one day from both
                // folders.
                DeleteFileMore24Hours();
            } catch (System.Exception e) {
                // On failure only the temporary merge file is removed before the exception is
                // rethrown to the caller.
                Utils.DeleteFile(finalTicks);
                throw e;
            }
            return folderPdfFileName;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Grid variant: stamps all pages in parallel, joins the fiscal pages into one entry with
        /// Id 1, gives each associated page its own entry, then renders everything to JPEGs and
        /// hands them out to the entries in page order.
        /// </summary>
        private List<DownloadDocumentGridModel> GetPDFFile(DataRow row, VO.ExportFileFormat.ExportFileFormatVO fileFormat) {
            var filesToDownload = new List<DownloadDocumentGridModel>();
            string xmlAuth = string.Empty;
            string xmlCTe = string.Empty;
            string finalTicks = string.Empty;

            try {
                string byc = string.Empty;
                var id = GetFormID(row);
                var metadata = StoreContext.GetMetadataByName(_page, StoreContext.GetSelectedMetadataName(_page));
                // The status starts at -1, which matches no watermark case in StampPdf; the call
                // below replaces it only for non-generic records and, by position, puts the
                // document XML in xmlAuth and the access key used for file names in byc.
                var dataGetXmlCTe = -1;

                //busca dados referentes aos documentos fiscais
                GetValuesFromDataRow(metadata, row, ref xmlAuth, ref xmlCTe, ref byc, ref dataGetXmlCTe);

                //faz a busca do arquivo que é o modelo do layout

                var documentpages = GetDocumentPages(row, GetFDFColumnIndex(row));
                // With no pages there is nothing to show, so an empty list is returned; the
                // download variant throws in the same case.
                if (documentpages.Count == 0)
                    return filesToDownload;

                #region Generate all pages in parallel

                // Pages are copied into a synchronized collection and stamped concurrently, at
                // most 15 at a time; each GeneratePDF call writes only its own page's PdfBuffer,
                // while the record-level qrCode and logo data are read by every call.
                var allPages = new System.Collections.Generic.SynchronizedCollection<DocumentPage>();
                documentpages.ForEach(x => allPages.Add(x));
                Parallel.ForEach(allPages, new ParallelOptions { MaxDegreeOfParallelism = 15 },
                                 file => GeneratePDF(dataGetXmlCTe, xmlCTe, file));
                #endregion Generate all pages in parallel



                #region Showing the files in the view table

                string filePath = string.Empty;
                string fileTemp = string.Empty;

                //1. Documentos fiscais + eventos fiscais
                //2. Documentos associados + eventos de documentos associados
                var auxiliar1 = new List<DocumentPage>();
                var auxiliar2 = new List<DocumentPage>();

                // Pages are split by IsFiscalDocument while keeping collection order, which is the
                // order in which preview images are matched later.
                foreach (var page in allPages) {
                    if (page.IsFiscalDocument)
                        auxiliar1.Add(page);
                    else
                        auxiliar2.Add(page);
                }

                //Prepara Documentos fiscais + eventos fiscais
                if (auxiliar1.Count > 0) {

                    // A GUID file name keeps concurrent requests from writing to the same merged
                    // fiscal file.
                    string finalTicksFiscalDocs = DocumentParameters.PDFWorkFolder + '\\' + Guid.NewGuid().ToString() + ".pdf";

                    // With an export format the name comes from the format's authorization
                    // template; otherwise from GenerateFinalName, or from the first identifier
                    // field for generic records, prefixed with the current ticks.
                    if (fileFormat != null)
                        filePath = DocumentParameters.PDFFormWorkFolder + "\\" + GetExportFileNamePdf(row, fileFormat, false);
                    else {
                        FormatFile formatFile = FormatFile.FiscalDocument;

                        if (metadata.SpecialKind != SpecialMetadataKind.Outros)
                            fileTemp = GenerateFinalName(byc, id, metadata.SpecialKind, formatFile);
                        else {
                            // Generic records name the file after the first identifier field's
                            // value, so a value of 4711 gives "4711.pdf".
                            var identifierFieldName = metadata.GetIdentifierFieldList()[0].name;
                            fileTemp = row[identifierFieldName].ToString() + ".pdf";
                        }

                        filePath = DocumentParameters.PDFFormWorkFolder + '\\' + DateTime.Now.Ticks.ToString() + "_" + fileTemp;
                    }

                    //Monta o objeto model a ser retornado na tela
                    var downloadDocumentModel = new DownloadDocumentGridModel();
                    // Id 1 is reserved for the fiscal entry; GeneratePdfDocument looks for "1" in
                    // the selection to choose the output name.
                    downloadDocumentModel.Id = 1;
                    downloadDocumentModel.PdfFileName = filePath;
                    downloadDocumentModel.DocumentType = "Documento Fiscal";
                    // Only NFe, CTe and MDFe get a display name here; other kinds leave Name
                    // unset.
                    switch (metadata.SpecialKind) {
                        case SpecialMetadataKind.NFe: downloadDocumentModel.Name = "DANFE"; break;
                        case SpecialMetadataKind.CTe: downloadDocumentModel.Name = "DACTE"; break;
                        case SpecialMetadataKind.MDFe: downloadDocumentModel.Name = "DAMDFE"; break;
                    }

                    // Counts every merged page so the preview loop knows how many images belong to
                    // this entry.
                    int fullNumberOfPages = 0;

                    using (var fs = new System.IO.FileStream(finalTicksFiscalDocs, FileMode.OpenOrCreate)) {
                        var doc = new Document();
                        var copy = new PdfCopy(doc, fs);
                        doc.Open();
                        try {
                            foreach (var file in auxiliar1) {
                                using (var reader = new PdfReader(file.PdfBuffer)) {
                                    fullNumberOfPages += reader.NumberOfPages;

                                    for (int i = 1; i <= reader.NumberOfPages; i++) {
                                        copy.AddPage(copy.GetImportedPage(reader, i));
                                    }
                                }
                            }
                        } finally {
                            // The entry is completed and added inside finally, so it is recorded
                            // even when a reader fails, although the exception still reaches the
                            // outer catch.
                            doc.Close();

                            downloadDocumentModel.PdfFilePath = finalTicksFiscalDocs;
                            downloadDocumentModel.NumberOfPages = fullNumberOfPages;

                            filesToDownload.Add(downloadDocumentModel);
                        }
                    }
                }

                //Prepara Documentos associados + eventos de documentos associados

                int currentDocId = filesToDownload.Count + 1;
                // Associated entry Ids continue after the fiscal entry, starting at 2 when one
                // exists and at 1 otherwise; this counter only feeds the "Documento N" label.
                int assocDocCounter = 1; //Auxiliar para escrever o nome "Documento X" em cada pagina do doc associado

                if (auxiliar2.Count > 0) {
                    // Every associated entry shares one PdfFileName, built from the docs template
                    // or from the AssociatedDocuments name.
                    if (fileFormat != null)
                        filePath = DocumentParameters.PDFFormWorkFolder + "\\" + GetExportFileNamePdf(row, fileFormat, true);
                    else {
                        FormatFile formatFile = FormatFile.AssociatedDocuments;

                        if (metadata.SpecialKind != SpecialMetadataKind.Outros)
                            fileTemp = GenerateFinalName(byc, id, metadata.SpecialKind, formatFile);
                        else {
                            var identifierFieldName = metadata.GetIdentifierFieldList()[0].name;
                            fileTemp = row[identifierFieldName].ToString() + ".pdf";
                        }

                        filePath = DocumentParameters.PDFFormWorkFolder + '\\' + DateTime.Now.Ticks.ToString() + "_" + fileTemp;
                    }

                    foreach (var page in auxiliar2) {
                        var downloadDocumentModel = new DownloadDocumentGridModel();
                        // Each associated page becomes its own entry counted as exactly one page,
                        // which the image matching below relies on.
                        downloadDocumentModel.NumberOfPages = 1;
                        downloadDocumentModel.PdfFileName = filePath;
                        downloadDocumentModel.Id = currentDocId;
                        downloadDocumentModel.Name =  $"Documento {assocDocCounter}"; 
                        downloadDocumentModel.DocumentType = "Documento Associado";

                        var uniqueTicks = DocumentParameters.PDFWorkFolder + '\\' + Guid.NewGuid().ToString() + ".pdf";
                        // Each page buffer goes to its own GUID-named file so the viewer and
                        // GeneratePdfDocument can open it by path.
                        File.WriteAllBytes(uniqueTicks, page.PdfBuffer);

                        downloadDocumentModel.PdfFilePath = uniqueTicks;
                        filesToDownload.Add(downloadDocumentModel);

                        assocDocCounter++;
                        currentDocId++;
                    }
                }

                #endregion Showing the files in the view table

                //Junta todos os PDFs em 1 único arquivo, para ser mostrado em full screen
                if (auxiliar2.Count > 0) {
                    // When associated entries exist, all entries are merged in list order into one
                    // grouped file so the renderer produces every preview in a single run.
                    finalTicks = DocumentParameters.PDFWorkFolder + '\\' + DateTime.Now.Ticks.ToString() + "_grouped.pdf";

                    //Merge into one PDF
                    var portion = DateTime.Now;
                    using (var fs = new System.IO.FileStream(finalTicks, FileMode.OpenOrCreate)) {
                        var doc = new Document();
                        var copy = new PdfCopy(doc, fs);
                        doc.Open();
                        try {
                            foreach (var model in filesToDownload) {
                                using (var reader = new PdfReader(model.PdfFilePath)) {
                                    for (int i = 1; i <= reader.NumberOfPages; i++) {
                                        copy.AddPage(copy.GetImportedPage(reader, i));
                                    }
                                }
                            }
                        } finally {
                            doc.Close();
                        }
                    }

                } else {
                    // Without associated pages the fiscal entry must exist, because documentpages
                    // was not empty, so its merged file is rendered directly.
                    finalTicks = filesToDownload[0].PdfFilePath;
                }

                var prefixo = Guid.NewGuid().ToString();
                // The renderer replaces the %d pattern with a running page number, giving names
                // such as Image_<guid>_1.jpg and Image_<guid>_2.jpg.
                var imageTicks = System.IO.Path.Combine(DocumentParameters.PDFWorkFolder, "Image_" + prefixo + "_%0000d.jpg");
                // Renders every page to JPEG at 100 dpi with anti-aliased text.
                string arguments = "-dNOPAUSE -dBATCH -sDEVICE=jpeg -r100 -dTextAlphaBits=4 -sOutputFile=" + imageTicks + " " + finalTicks;
                uUtil.ExecuteProcess(RegConfig.Instance.GSWINCPath, arguments);

                // Only this request's images are picked up, through the GUID prefix shared by all
                // of them.
                var files = Directory.GetFiles(DocumentParameters.PDFWorkFolder, "Image_" + prefixo + "*.jpg");

                // A GUID contains hyphens but no underscores, so splitting on '_' puts the page
                // number at index 2; sorting numerically keeps page 10 after page 9, which a text
                // sort would not.
                files = files
                    .OrderBy(x => Convert.ToInt32(Path.GetFileNameWithoutExtension(x).Split('_')[2])) //ordena pela divisão da string ('_')arquivando o ultimo fragmento (numero da página)
                    .ToArray();

                // Images are consumed in order across entries: an entry of 3 pages takes the next
                // 3 images, so the entries' page counts must add up to the number of rendered
                // pages.
                int nextFileIndex = 0;
                if (files != null && files.Length != 0) {
                    foreach (var file in filesToDownload) {
                        for (int page = 1, imageId = 1; page <= file.NumberOfPages; page++) {
                            // A single-page entry gets one image with no navigation; for 3 pages
                            // the Back/Next flags run (false, true), (true, true), (true, false).
                            if (file.NumberOfPages == 1) {
                                file.Images.Add(new DownloadImageGridModel {
                                    Id = 1,
                                    CanBack = false,
                                    CanNext = false,
                                    ImageFilePath = files[nextFileIndex]
                                });
                            } else {
                                var image = new DownloadImageGridModel();
                                image.ImageFilePath = files[nextFileIndex];
                                image.Id = imageId;

                                if (page == 1) {
                                    image.CanBack = false;
                                    image.CanNext = true;
                                } else if (page == file.NumberOfPages) {
                                    image.CanBack = true;
                                    image.CanNext = false;
                                } else {
                                    image.CanBack = true;
                                    image.CanNext = true;
                                }

                                file.Images.Add(image);
                            }
                            nextFileIndex++;
                            imageId++;
                        }
                    }

                    // Only a grouped merge file is deleted; a fiscal-only render used the entry's
                    // own file, which the grid still needs.
                    if (finalTicks.IndexOf("grouped") > -1)
                        Utils.DeleteFile(finalTicks);

                    DeleteFileMore24Hours();
                }
            } catch (System.Exception e) {
                // Removes the grouped file and rethrows; per-entry files already written are left
                // for the age-based sweep.
                Utils.DeleteFile(finalTicks);
                throw e;
            }

            return filesToDownload;
        }

        /// <summary>
        /// Download variant: stamps each page into its own temporary file in sequence, merges them,
        /// has Ghostscript write the final file into PDFFormWorkFolder and appends its path to
        /// fileNameList.
        /// </summary>
        private void GetPDFFile(DataRow row, List<string> fileNameList, VO.ExportFileFormat.ExportFileFormatVO fileFormat) {
            string[] temp = null;
            string fileForGroup = string.Empty;
            string arquivo = string.Empty;
            try {
                string xmlAuth = string.Empty;
                string id = GetFormID(row);
                ColdMetadataVO metadata = StoreContext.GetMetadataByName(_page, StoreContext.GetSelectedMetadataName(_page));
                var dataGetXmlCTe = -1;
                string xmlCTe = null;
                string chave = null;

                // By position, chave receives the document XML and xmlAuth receives the access key
                // that later names the file; xmlCTe and the status follow.
                GetValuesFromDataRow(metadata, row, ref chave, ref xmlCTe, ref xmlAuth, ref dataGetXmlCTe);

                //faz a busca do arquivo que é o modelo do layout
                var documentpages = GetDocumentPages(row, GetFDFColumnIndex(row));
                // An empty page list is an error here, and the message differs when associated
                // documents were requested.
                if (documentpages.Count == 0) {
                    string errorMessage = IsPDFAssociatedDocs() ? "Não foi possível gerar o arquivo. Não foi encontrado nenhum documento associado." : "Não foi possível gerar o arquivo. Para o formato selecionado.";
                    throw new BusinessException(errorMessage);
                }

                #region Generate all pages

                int indexPage = 1;
                temp = new string[documentpages.Count];
                foreach (var docPage in documentpages) {
                    // Page files carry the current ticks and a 1-based page suffix, such as
                    // ..._p2.pdf; temp keeps them in page order for the merge.
                    var ticks = DocumentParameters.PDFWorkFolder + '\\' + DateTime.Now.Ticks.ToString() + "_p" + indexPage.ToString() + ".pdf";
                    using (var fout = new System.IO.FileStream(ticks, FileMode.Create)) {
                        GeneratePDF(dataGetXmlCTe, xmlCTe, docPage, fout);
                        temp[indexPage - 1] = ticks;
                    }
                    indexPage++;
                }

                #endregion Generate all pages

                #region Merge into one PDF

                fileForGroup = DocumentParameters.PDFWorkFolder + '\\' + DateTime.Now.Ticks.ToString() + "_grouped.pdf";

                string fileTemp;

                // The AssociatedDocuments template is used only when associated documents were
                // requested without the fiscal document; requesting both names the file as the
                // fiscal document.
                if (metadata.SpecialKind != SpecialMetadataKind.Outros) {
                    FormatFile formatFile = FormatFile.FiscalDocument;

                    if (IsPDFAssociatedDocs() && !IsPDFDanfeDacte())
                        formatFile = FormatFile.AssociatedDocuments;

                    fileTemp = GenerateFinalName(xmlAuth, id, metadata.SpecialKind, formatFile);
                } else {
                    var identifierFieldName = metadata.GetIdentifierFieldList()[0].name;
                    fileTemp = row[identifierFieldName].ToString() + ".pdf";
                }

                //THE USER WILL CHOOSE THE PDF NAME
                if (fileFormat == null)
                    arquivo = DocumentParameters.PDFFormWorkFolder + '\\' + DateTime.Now.Ticks.ToString() + "_" + fileTemp;
                else arquivo = DocumentParameters.PDFFormWorkFolder + "\\" + GetExportFileNamePdf(row, fileFormat, !IsPDFDanfeDacte() && IsPDFAssociatedDocs());

                // The page files are merged in temp order into the grouped file, which Ghostscript
                // then rewrites to arquivo.
                using (var fs = new System.IO.FileStream(fileForGroup, FileMode.OpenOrCreate)) {
                    var doc = new Document();
                    var copy = new PdfCopy(doc, fs);
                    doc.Open();
                    try {
                        foreach (var path in temp) {
                            using (var reader = new PdfReader(path)) {
                                for (int i = 1; i <= reader.NumberOfPages; i++) {
                                    copy.AddPage(copy.GetImportedPage(reader, i));
                                }
                            }
                        }
                    } finally {
                        doc.Close();
                    }
                }

                // Same rewrite as in GeneratePdfDocument: fonts outside GsEmbedFonts stay
                // unembedded and the output is optimized at 100 dpi.
                var workFolder = RegConfig.Instance.GsEmbedFonts;
                string arguments = "-dNOPAUSE -dBATCH -q -r100 -sDEVICE=pdfwrite -dEmbedAllFonts=false -dOptimize=true -sOutputFile=\"" + arquivo + "\" -c \".setpdfwrite <</AlwaysEmbed[" + workFolder + "]>> setdistillerparams\" -f \"" + fileForGroup + "\"";
                uUtil.ExecuteProcess(RegConfig.Instance.GSWINCPath, arguments);

                #endregion Merge into one PDF

                // Intermediate files are removed once the final file exists; the age sweep runs
                // only after page files were created.
                Utils.DeleteFile(fileForGroup);
                if (temp != null) {
                    foreach (var t in temp) {
                        Utils.DeleteFile(t);
                    }

                    DeleteFileMore24Hours();
                }
            } catch (System.Exception e) {
                // On failure every intermediate file is removed and the exception rethrown, so
                // fileNameList gets no entry for the PDF.
                Utils.DeleteFile(fileForGroup);
                if (temp != null) {
                    foreach (var t in temp) {
                        Utils.DeleteFile(t);
                    }
                }
                throw e;
            }
            fileNameList.Add(arquivo);
        }

        /// <summary>
        /// Reads the document XML, access key and status for fiscal kinds, and fills the qrCode and
        /// _logoData fields that StampPdf uses; for generic records (Outros) nothing is read and
        /// every ref keeps its value.
        /// </summary>
        private void GetValuesFromDataRow(ColdMetadataVO metadata, DataRow row, ref string xml, ref string xmlCTe, ref string accessKey, ref int eStatus) {
            if (metadata.SpecialKind != SpecialMetadataKind.Outros) {
                var name = GetXmlFieldName(metadata);
                xml = row[name].ToString();

                name = GetXmlDadosAdicFieldName(metadata);
                var xmlDadosAdic = row[name].ToString();
                // Additional data is optional; when present it is stored compressed and must
                // decompress to well-formed XML for the parse below.
                if (!string.IsNullOrEmpty(xmlDadosAdic)) {
                    xmlDadosAdic = Compression.DeCompress(xmlDadosAdic);

                    var xdoc = XDocument.Parse(xmlDadosAdic);

                    // Each dadosAdicCodigoBarra element needs campo, codigo and tipo children,
                    // because .Value is read from each of them.
                    var barCodeCollection = xdoc.Descendants("dadosAdicCodigoBarra").Select(code => new {
                        Campo = code.Element("campo").Value,
                        Codigo = code.Element("codigo").Value,
                        Tipo = code.Element("tipo").Value,
                    });

                    if (barCodeCollection.Any()) {
                        // Only QRCODE entries become images, keyed by field name, so campo "PIX"
                        // gives key "DADOSADIC_PIX"; a later entry with the same key replaces an
                        // earlier one.
                        foreach (var code in barCodeCollection.Where(code => code.Tipo.Equals("QRCODE"))) {
                            string qrcodeXFieldName = "DADOSADIC_" + code.Campo;
                            qrCode[qrcodeXFieldName] = QrCode.QRGen(code.Codigo);
                        }
                    }

                    // Only the first dadosAdicLogo value is used; it names a logo in the logo
                    // cache, and a name not found there leaves _logoData unchanged.
                    if (xmlDadosAdic.IndexOf("dadosAdicLogo") > -1) {

                        var logoElements = xdoc.Descendants("dadosAdicLogo").Select(logoData => new {
                            Name = logoData.Value
                        });

                        if (logoElements != null) {
                            var logoDataTemp = logoElements.First();

                            if (logoDataTemp != null && !string.IsNullOrWhiteSpace(logoDataTemp.Name)) {
                                var logo = LogoCacheManager.Instance.FindLogoByName(logoDataTemp.Name);

                                if (logo != null)
                                    _logoData = logo.Data;
                            }
                        }
                    }
                }

                // The document XML is decompressed only here, after the additional data has been
                // handled.
                xml = Compression.DeCompress(xml);
                if (metadata.SpecialKind == SpecialMetadataKind.MDFe) {
                    // MDFe and CTe carry their QR text in the supplementary info element; that
                    // text is turned into an image under a fixed field name.
                    if (xml.Contains("qrCodMDFe")) {
                        //get infMDFeSupl from XML
                        var xDoc = System.Xml.Linq.XDocument.Parse(xml);
                        var infCTeSupl = xDoc.FindElement("infMDFeSupl");
                        var temp2 = (infCTeSupl.FindChild("qrCodMDFe")?.ValueOrDefault());
                        qrCode["INFMDFESUPL_QRCODMDFE"] = QrCode.QRGen(temp2);
                    }
                }

                if (metadata.SpecialKind == SpecialMetadataKind.CTe) {
                    if (xml.Contains("qrCodCTe")) {
                        //get infCTeSupl from XML
                        var xDoc = System.Xml.Linq.XDocument.Parse(xml);
                        var infCTeSupl = xDoc.FindElement("infCTeSupl");
                        var temp2 = (infCTeSupl.FindChild("qrCodCTe")?.ValueOrDefault());
                        qrCode["INFCTESUPL_QRCODCTE"] = QrCode.QRGen(temp2);
                    }
                }

                // NFe XML is cut down to its NFe element; CTe and CTeOS XML is kept in xmlCTe for
                // the CST and tpDoc replacement in StampPdf.
                if (metadata.SpecialKind == SpecialMetadataKind.NFe) {
                    var parser = new XmlManipulation();
                    parser.ExecuteXMLReader(xml, "NFe", "NFe", true);
                    xml = parser.XMLResult;
                } else if (metadata.SpecialKind == SpecialMetadataKind.CTe || metadata.SpecialKind == SpecialMetadataKind.CTeOS) {
                    xmlCTe = xml;
                }

                // The access key is read from the XML as reduced above, so for NFe it is found
                // directly under the NFe root.
                accessKey = GetAccessKeyValue(metadata, xml);

                name = GetStatusFieldName(metadata);
                // The status column must hold an integer; StampPdf uses it to choose the
                // watermark.
                eStatus = Convert.ToInt32(row[name]);
            }
        }


        /// <summary>
        /// Fills the docs template when onlyDocs is true, otherwise the authorization template,
        /// using data from the B2B proc XML, strips characters not allowed in file names and
        /// appends ".pdf".
        /// </summary>
        private string GetExportFileNamePdf(DataRow row, ExportFileFormatVO fileFormat, bool onlyDocs) {
            string xmlAuth = GetProcXml(row);
            string temp = B2BHelper.ReplaceDynamicData(onlyDocs ? fileFormat.Config.DocsName : fileFormat.Config.AuthorizationName, xmlAuth, null);
            uIO.RemoveSpecialCharsFromFileName(ref temp);
            return temp + ".pdf";
        }
        /// <summary>
        /// Deletes files created more than one day ago: PDFs and JPEGs in PDFWorkFolder, and PDFs,
        /// ZIPs and XMLs in PDFFormWorkFolder; called at 10:00, the limit is 10:00 on the previous
        /// day.
        /// </summary>
        private void DeleteFileMore24Hours() {
            var dataLimite = DateTime.Now.AddDays(-1);
            var folder = DocumentParameters.PDFWorkFolder;
            string[] fileEntries = Directory.GetFiles(folder, "*.pdf");

            //remove PDFs
            foreach (string fileName in fileEntries) {
                DateTime fileCreation = System.IO.File.GetCreationTime(fileName);
                if (fileCreation < dataLimite)
                    System.IO.File.Delete(fileName);
            }

            //remove Images
            fileEntries = Directory.GetFiles(folder, "*.jpg");
            foreach (string fileName in fileEntries) {
                DateTime fileCreation = System.IO.File.GetCreationTime(fileName);
                if (fileCreation < dataLimite)
                    System.IO.File.Delete(fileName);
            }

            folder = DocumentParameters.PDFFormWorkFolder;
            //Remove PDFs if existing
            fileEntries = Directory.GetFiles(folder, "*.pdf");
            foreach (string fileName in fileEntries) {
                DateTime fileCreation = System.IO.File.GetCreationTime(fileName);
                if (fileCreation < dataLimite)
                    System.IO.File.Delete(fileName);
            }

            //Remove ZIPs if existing
            fileEntries = Directory.GetFiles(folder, "*.zip");
            foreach (string fileName in fileEntries) {
                DateTime fileCreation = System.IO.File.GetCreationTime(fileName);
                if (fileCreation < dataLimite)
                    System.IO.File.Delete(fileName);
            }

            //Remove XMLs if existing
            fileEntries = Directory.GetFiles(folder, "*.xml");
            foreach (string fileName in fileEntries) {
                DateTime fileCreation = System.IO.File.GetCreationTime(fileName);
                if (fileCreation < dataLimite)
                    System.IO.File.Delete(fileName);
            }
        }

        /// <summary>
        /// Writes the requested XML files into PDFFormWorkFolder: event files, the cancellation and
        /// the authorization XML are gathered in generatedFiles keyed by file name, then written
        /// out and their paths appended to fileNameList.
        /// </summary>
        private void GetXmlFile(DataRow row, List<string> fileNameList, VO.ExportFileFormat.ExportFileFormatVO fileFormat) {
            var parser = new XmlManipulation();
            ColdMetadataVO metadata = StoreContext.GetMetadataByName(_page, StoreContext.GetSelectedMetadataName(_page));
            string fieldNameXML = GetXmlFieldName(metadata);
            string fieldAuth = GetAuthorizationFieldName(metadata);

            // The status stays -1 for generic records, so a cancellation request for them fails
            // the status check below.
            var status = -1;
            if (metadata.SpecialKind != SpecialMetadataKind.Outros) {
                var statusName = GetStatusFieldName(metadata);
                status = Convert.ToInt32(row[statusName]);
            }

            var generatedFiles = new Dictionary<string, string>();
            var fileContent = row[fieldNameXML].ToString();
            fileContent = Compression.DeCompress(fileContent);

            // For NFe the XML is reduced to the NFe element before the access key is read from it.
            if (metadata.SpecialKind == SpecialMetadataKind.NFe) {
                parser.ExecuteXMLReader(fileContent, "NFe", "NFe", true);
                fileContent = parser.XMLResult;
            }

            var accessKey = GetAccessKeyValue(metadata, fileContent);

            if (IsXMLProcEvent()) {
                var connection = StoreContext.GetColdConnection(_page, metadata.name);
                var service = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
                service.ConnectionData = connection;
                // Base name without extension: access key K on an NFe gives "K_procEventoNFe", and
                // each event then becomes "K_procEventoNFe_<code>_<seq>.xml".
                var xmlName = GenerateFinalName(accessKey, "default", metadata.SpecialKind, FormatFile.ProcEventXML).Replace(".xml", String.Empty);
                var oid = 0L;
                // A non-numeric OID column leaves oid at 0 for the event lookup.
                long.TryParse(row["OID"].ToString(), out oid);
                var events = service.FindEventsByOid(oid, service.ConnectionData.Tablename);
                // Without IsAllEvent only the first event of each TpEvento, in the order returned,
                // is kept; this map records which types were already taken.
                var hashCodeEvents = new Dictionary<byte, ColdNFeEventVO>();
                int eventFilesCounter = 1;

                foreach (var evt in events) {
                    if (IsAllEvent() || (!IsAllEvent() && !hashCodeEvents.ContainsKey(evt.TpEvento))) {
                        var eventCode = EventsHelper.GetTpEventoCode((EventEnum)evt.TpEvento);
                        var eventFileName = $"{xmlName}_{eventCode}_{evt.NSeq}.xml";

                        if (fileFormat != null) {
                            // With an export format the event template is filled from the event's
                            // own proc XML rather than from the document.
                            eventFileName = B2BHelper.ReplaceDynamicDataForEvent(fileFormat.Config.EventName, evt.XmlProcEvento, null) + ".xml";

                            //Se ja existe algum arquivo com esse nome, aplica uma numeração diferenciadora
                            if (generatedFiles.ContainsKey(eventFileName)) {
                                // Clashing names get a counter suffix shared by all events: the
                                // first clash on "X.xml" gives "X(1).xml", and the next clash on
                                // any name gets (2).
                                eventFileName = eventFileName.Replace(".xml", $"({eventFilesCounter}).xml");
                                eventFilesCounter++;
                            }

                            uIO.RemoveSpecialCharsFromFileName(ref eventFileName);
                        }
                        // Add rejects a key already present, so the final event names must be
                        // distinct.
                        generatedFiles.Add(eventFileName, evt.XmlProcEvento);

                        // Anexa DOC correspondente a manifestação de ator interessado - Lei 13.874 de 2019
                        if (evt.TpEvento == EventEnum.NFeDeliveryReceipt.GetHashCode() && evt.EventExtraDoc != null) {
                            // A delivery-receipt event with an extra document adds that document
                            // as accessKey_code_seq plus its own extension, kept as Base64 text
                            // for writing below.
                            evt.EventExtraDoc.FileName = $"{accessKey}_{eventCode}_{evt.NSeq}";
                            generatedFiles.Add(evt.EventExtraDoc.FileNameWithExtension, evt.EventExtraDoc.FileBase64);
                        }

                        // Recording the type here makes later events of the same type fail the
                        // check above.
                        if (!IsAllEvent())
                            hashCodeEvents.Add(evt.TpEvento, evt);
                    }
                }

                //Descompacta os eventos que foram obtidos do banco de dados
                var tempFiles = new Dictionary<string, string>();
                // Event XML is stored compressed, so apostrophes are stripped and the text
                // decompressed; entries whose extension is not ".xml" pass through unchanged.
                foreach (var keyValuePair in generatedFiles) {
                    var value = keyValuePair.Value;
                    if (System.IO.Path.GetExtension(keyValuePair.Key) == ".xml")
                        value = Compression.DeCompress(value.Replace("'", ""));
                    tempFiles.Add(keyValuePair.Key, value);
                }
                generatedFiles.Clear();
                generatedFiles = tempFiles;
            }

            if (IsXMLProcCanc()) {
                var nameFile = String.Empty;
                // Only records with status 101 or 151 carry a cancellation; any other status,
                // including -1, throws a business error.
                if (status != 101 && status != 151)
                    throw new BusinessException("Este documento não possui cancelamento.");
                string xmlCan = Convert.ToString(row[GetCancelFieldName(metadata)]);
                xmlCan = Compression.DeCompress(xmlCan.Replace("'", ""));

                //Se não encontrou o cancelamento na tabela original, obtém na tabela de eventos
                if (string.IsNullOrEmpty(xmlCan) && metadata.HasEvent) {
                    var oid = 0L;
                    long.TryParse(row["OID"].ToString(), out oid);
                    var connection = StoreContext.GetColdConnection(_page, metadata.name);
                    var service = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
                    service.ConnectionData = connection;
                    // The last NFe or CTe cancellation event in the list is taken; when none
                    // exists, xmlCan stays empty.
                    var cancel = service.FindEventsByOid(oid, service.ConnectionData.Tablename).LastOrDefault(e => e.TpEvento == (int)EventEnum.NFeCanc
                                                                                                                || e.TpEvento == (int)EventEnum.CTeCanc);
                    if (cancel != null) {

                        nameFile = GenerateFinalName(accessKey, "default", metadata.SpecialKind, FormatFile.ProcEventCancXML);
                        xmlCan = cancel.XmlProcEvento;
                        // Cancellation events whose Signature tag has no namespace get the
                        // XML-DSig namespace added to it.
                        if (!xmlCan.Contains("<Signature xmlns"))
                            xmlCan = cancel.XmlProcEvento.Replace("<Signature>", "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\">");

                    }
                } else
                    nameFile = GenerateFinalName(accessKey, "default", metadata.SpecialKind, FormatFile.ProcCancXML);

                if (fileFormat != null) {
                    nameFile = B2BHelper.ReplaceDynamicDataForEvent(fileFormat.Config.CancellationName, xmlCan, null) + ".xml";
                    uIO.RemoveSpecialCharsFromFileName(ref nameFile);
                }

                // The indexer replaces an event file of the same name instead of throwing as Add
                // would.
                generatedFiles[nameFile] = xmlCan;
            }

            if (IsXMLProc()) {
                // The authorization column may be empty; it is decompressed only when it holds
                // text.
                var authorization = row[fieldAuth].ToString();
                // The XML is read again from the row and serialized without formatting, so
                // whitespace between elements is dropped before the document is canonicalized.
                fileContent = XDocument.Parse(Compression.DeCompress(row[fieldNameXML].ToString())).ToString(SaveOptions.DisableFormatting);

                if (!string.IsNullOrEmpty(authorization))
                    authorization = Compression.DeCompress(authorization);

                if (metadata.SpecialKind == SpecialMetadataKind.NFe) {
                    parser.ExecuteXMLReader(fileContent, "NFe", "NFe", true);
                    fileContent = parser.XMLResult;
                    // For NFe a non-empty authorization is cut down to its infProt element before
                    // being joined to the document.
                    if (authorization.Trim() != "") {
                        parser.ExecuteXMLReader(authorization, "infProt", "infProt", true);
                        authorization = parser.XMLResult;
                    }
                }

                //Remove documentos extras do Xml, que são armazenados na tabela de cancelamento
                fileContent = HelperXml.RemoveExtraDocuments(fileContent);
                fileContent = HelperXml.MakeCanonical(fileContent);                

                string fileName;

                // The document and authorization are joined into the B2B proc XML; with an export
                // format that XML also fills the authorization name template.
                var fileXml = B2BHelper.GetXmlB2B(fileContent, authorization, -1, _simplifiedHeader);
                if (fileFormat == null)
                    fileName = GenerateFinalName(accessKey, "default", metadata.SpecialKind, FormatFile.ProcXML);
                else {
                    fileName = B2BHelper.ReplaceDynamicData(fileFormat.Config.AuthorizationName, fileXml, null) + ".xml";
                    uIO.RemoveSpecialCharsFromFileName(ref fileName);
                }
                generatedFiles[fileName] = fileXml;
            }

            // Each entry is written into PDFFormWorkFolder; the delete step is retried, with
            // attempts 1 and 2 failing into a 500 ms sleep and the third failure rethrowing.
            foreach (var key in generatedFiles.Keys) {
                var arquivo = DocumentParameters.PDFFormWorkFolder + '\\' + key;

                //erro "n" parte do fonte: acesso negado ao tentar deletar arquivo existente. Tenta até 3 vezes com dalay de 0,5 segundos. Depois, retorna o erro final no caso de falha
                int n = 0;
                var fileHasDeleted = false;                
                while (!fileHasDeleted) {
                    try {
                        if (!File.Exists(arquivo))
                            File.Delete(arquivo);
                        fileHasDeleted = true;
                    } catch (Exception ex) {
                        n++;
                        if (n < 3)
                            System.Threading.Thread.Sleep(500);
                        else
                            throw ex;
                    }    
                }

                // XML and text entries are written as UTF-8 text; anything else is decoded from
                // Base64 and written as bytes.
                if (Path.GetExtension(arquivo).IsIn(".xml", ".txt"))
                    File.WriteAllText(arquivo, generatedFiles[key], Encoding.UTF8);
                else
                    File.WriteAllBytes(arquivo, Convert.FromBase64String(generatedFiles[key]));
                fileNameList.Add(arquivo);
            }
        }

        /// <summary>
        /// Builds the same B2B proc XML as the IsXMLProc branch of GetXmlFile, so PDF name
        /// templates can take their data from it.
        /// </summary>
        private string GetProcXml(DataRow row) {
            var parser = new XmlManipulation();
            var metadata = StoreContext.GetMetadataByName(_page, StoreContext.GetSelectedMetadataName(_page));
            var fieldNameXML = GetXmlFieldName(metadata);
            var fieldAuth = GetAuthorizationFieldName(metadata);

            var aux = row[fieldNameXML].ToString();
            var fileAuth = row[fieldAuth].ToString();
            aux = XDocument.Parse(Compression.DeCompress(aux)).ToString(SaveOptions.DisableFormatting);

            if (!string.IsNullOrEmpty(fileAuth))
                fileAuth = Compression.DeCompress(fileAuth);

            if (metadata.SpecialKind == SpecialMetadataKind.NFe) {
                parser.ExecuteXMLReader(aux, "NFe", "NFe", true);
                aux = parser.XMLResult;

                if (fileAuth.Trim() != "") {
                    parser.ExecuteXMLReader(fileAuth, "infProt", "infProt", true);
                    fileAuth = parser.XMLResult;
                }
            }

            //Remove documentos extras do Xml, que são armazenados na tabela de cancelamento
            aux = HelperXml.RemoveExtraDocuments(aux);
            aux = HelperXml.MakeCanonical(aux);

            return B2BHelper.GetXmlB2B(aux, fileAuth, -1, _simplifiedHeader);           
        }

        /// <summary>
        /// Stamps one page straight into fout and closes the stream; used by the sequential
        /// download path.
        /// </summary>
        private void GeneratePDF(int eStatus, string xmlCTe, DocumentPage docPage, FileStream fout) {
            var reader = new PdfReader(docPage.MaskFileBuffer);
            // Reader-extension rights are dropped so the modified PDF does not claim usage rights
            // that the changes would break.
            reader.RemoveUsageRights();
            var pdfStamper = new PdfStamper(reader, fout);

            StampPdf(eStatus, xmlCTe, reader, pdfStamper, docPage);

            pdfStamper.Close();
            reader.Close();
            fout.Close();
        }

        /// <summary>
        /// Stamps one page in memory and stores the bytes in docPage.PdfBuffer; used by the
        /// parallel grid path, so it writes no shared file.
        /// </summary>
        private void GeneratePDF(int eStatus, string xmlCTe, DocumentPage docPage) {
            var reader = new PdfReader(docPage.MaskFileBuffer);
            reader.RemoveUsageRights();
            var ms = new MemoryStream();
            var pdfStamper = new PdfStamper(reader, ms);

            StampPdf(eStatus, xmlCTe, reader, pdfStamper, docPage);

            pdfStamper.Close();
            reader.Close();
            docPage.PdfBuffer = ms.ToArray();
            ms.Close();
        }

        /// <summary>
        /// QR images filled by GetValuesFromDataRow, keyed by form field name and drawn on every
        /// page of the record.
        /// </summary>
        private Dictionary<string, byte[]> qrCode = new Dictionary<string, byte[]>();
        /// <summary>
        /// Logo bytes taken from the logo cache; null means no logo is drawn.
        /// </summary>
        private byte[] _logoData = null;

        /// <summary>
        /// Applies, in this order, a status watermark on page 1, the QR codes, the logo, and
        /// finally the form field values from the page's FDF.
        /// </summary>
        private void StampPdf(int eStatus, string xmlCTe, PdfReader pdfReader, PdfStamper stamp, DocumentPage docPage) {
            // Each handled status picks an image from the application's Content\Images\Watermarks
            // folder; any other status, including -1, adds no watermark.
            switch (eStatus) {
                case 101:
                case 151:
                    var watermark = _page.Request.PhysicalApplicationPath + "Content\\Images\\Watermarks\\cancelled_watermark.png";
                    var img = iTextSharp.text.Image.GetInstance(watermark);
                    var pagesize = pdfReader.GetPageSizeWithRotation(1);
                    // The image is centred on page 1: on a 595 x 842 page a 400 x 300 image is
                    // placed at (97.5, 271).
                    img.SetAbsolutePosition((pagesize.Width - img.Width) / 2f, (pagesize.Height - img.Height) / 2f);
                    var content = stamp.GetOverContent(1);
                    content.AddImage(img);

                    break;
                case 110:
                    watermark = _page.Request.PhysicalApplicationPath + "Content\\Images\\Watermarks\\forbidden_watermark.png";
                    img = iTextSharp.text.Image.GetInstance(watermark);
                    pagesize = pdfReader.GetPageSizeWithRotation(1);
                    img.SetAbsolutePosition((pagesize.Width - img.Width) / 2f, (pagesize.Height - img.Height) / 2f);
                    content = stamp.GetOverContent(1);
                    content.AddImage(img);

                    break;
                case 128:
                    watermark = _page.Request.PhysicalApplicationPath + "Content\\Images\\Watermarks\\annulment_watermark.png";
                    img = iTextSharp.text.Image.GetInstance(watermark);
                    pagesize = pdfReader.GetPageSizeWithRotation(1);
                    img.SetAbsolutePosition((pagesize.Width - img.Width) / 2f, (pagesize.Height - img.Height) / 2f);
                    content = stamp.GetOverContent(1);
                    content.AddImage(img);

                    break;
                case 129:  //Sugstituido não está cancelado, ele deve disponibilizar o PDF da NFe
                    watermark = _page.Request.PhysicalApplicationPath + "Content\\Images\\Watermarks\\substituido_watermark.png";
                    img = iTextSharp.text.Image.GetInstance(watermark);
                    pagesize = pdfReader.GetPageSizeWithRotation(1);
                    img.SetAbsolutePosition((pagesize.Width - img.Width) / 2f, (pagesize.Height - img.Height) / 2f);
                    content = stamp.GetOverContent(1);
                    content.AddImage(img);

                    break;
                case 132:  //Encerrado
                    watermark = _page.Request.PhysicalApplicationPath + "Content\\Images\\Watermarks\\closed_watermark.png";
                    img = iTextSharp.text.Image.GetInstance(watermark);
                    pagesize = pdfReader.GetPageSizeWithRotation(1);
                    img.SetAbsolutePosition((pagesize.Width - img.Width) / 2f, (pagesize.Height - img.Height) / 2f);
                    content = stamp.GetOverContent(1);
                    content.AddImage(img);

                    break;

            }

            // Record-level and page-level QR codes are both drawn whenever either set is
            // non-empty.
            if (qrCode.Count > 0 || docPage.QrCode.Count > 0) {
                PdfUtil.GenerateQrCodeImage(pdfReader, stamp, qrCode);
                PdfUtil.GenerateQrCodeImage(pdfReader, stamp, docPage.QrCode);
            }

            if (_logoData != null)
                PdfUtil.GenerateLogoImage(pdfReader, stamp, _logoData);

            // The FDF is decompressed, aligned with the mask's form fields, adjusted with CTe
            // values when xmlCTe is set, validated, then parsed from bytes in the system default
            // encoding and applied to the stamper's fields.
            var temp = docPage.Content;
            AcroFields fields;
            temp = Compression.DeCompress(temp);
            temp = FDF.SincronizeAcroFieldsWithRegisters(temp, docPage.MaskFileBuffer, docPage.MaskId);
            if (!string.IsNullOrEmpty(xmlCTe))
                temp = HelperXml.ReplaceFDFCSTAndTpDocValues(temp, xmlCTe);
            FdfReader fdfReader = new FdfReader(Encoding.Default.GetBytes(HelperXml.ValidateFdf(temp)));
            fields = stamp.AcroFields;
            fields.SetFields(fdfReader);
        }

        /// <summary>
        /// Picks a template by format and kind and fills {0} with accessKey, or formName when
        /// accessKey is empty: FiscalDocument with key "K" gives "K.pdf", and an empty key with
        /// "default" gives "default.pdf".
        /// </summary>
        private string GenerateFinalName(string accessKey, string formName, SpecialMetadataKind kind, FormatFile format) {
            string result = string.Empty;

            switch (format) {
                case FormatFile.FiscalDocument:
                    result = PDFDanfeDacteName;
                    break;

                case FormatFile.AssociatedDocuments:
                    result = PDFAssociatedDocName;
                    break;

                // Kinds without a dedicated template fall back to "{0}_default.xml"; for events,
                // every kind other than NFe and MDFe uses the CTe template.
                case FormatFile.ProcXML:
                    if (kind == SpecialMetadataKind.NFe)
                        result = XMLProcNFeName;
                    else if (kind == SpecialMetadataKind.CTe || kind == SpecialMetadataKind.CTeSimp)
                        result = XMLProcCTeName;
                    else if (kind == SpecialMetadataKind.CTeOS)
                        result = XMLProcCTeOSName;
                    else if (kind == SpecialMetadataKind.MDFe)
                        result = XMLProcMDFeName;
                    else
                        result = "{0}_default.xml";
                    break;

                case FormatFile.ProcCancXML:
                    if (kind == SpecialMetadataKind.NFe)
                        result = XMLProcCancNFeName;
                    else if (kind == SpecialMetadataKind.CTe || kind == SpecialMetadataKind.CTeSimp || kind == SpecialMetadataKind.CTeOS)
                        result = XMLProcCancCTeName;
                    else
                        result = "{0}_default.xml";
                    break;

                case FormatFile.ProcEventXML:
                    if (kind == SpecialMetadataKind.NFe)
                        result = XMLProcEventNFeName;
                    else if (kind == SpecialMetadataKind.MDFe)
                        result = XMLProcEventMDFeName;
                    else
                        result = XMLProcEventCTeName;
                    break;

                case FormatFile.ProcEventCancXML:
                    if (kind == SpecialMetadataKind.NFe)
                        result = XMLProcEventCancName;
                    else if (kind == SpecialMetadataKind.CTe || kind == SpecialMetadataKind.CTeSimp)
                        result = XMLProcEventCancCTeName;
                    else if (kind == SpecialMetadataKind.CTeOS)
                        result = XMLProcEventCancCTeOSName;
                    else
                        result = "{0}_default.xml";
                    break;
            }

            string filePath = string.Format(result, string.IsNullOrEmpty(accessKey) ? formName : accessKey);
            return filePath;
        }

        /// <summary>
        /// True only for CTe, CTeSimp or CTeOS records whose decompressed XML has a tpCTe value of
        /// "2".
        /// </summary>
        private bool IsNullifyCTe(ColdMetadataVO metadata, DataRow row) {
            if (metadata.SpecialKind == SpecialMetadataKind.CTe || metadata.SpecialKind == SpecialMetadataKind.CTeSimp || metadata.SpecialKind == SpecialMetadataKind.CTeOS) {
                var parser = new XmlManipulation();
                string fieldNameXML = GetXmlFieldName(metadata);

                string aux = row[fieldNameXML].ToString();

                aux = Compression.DeCompress(aux);

                var nullify = parser.TagSeek(aux, "tpCTe");

                if (nullify == "2")
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The layout mask id comes from the MascaraID column.
        /// </summary>
        private string GetFormID(DataRow row) {
            var idName = row["MascaraID"].ToString();
            return idName;
        }

        /// <summary>
        /// Collects the pages to stamp: fiscal pages when that flag is set, then associated pages
        /// when that flag is set, so fiscal pages always come first.
        /// </summary>
        private List<DocumentPage> GetDocumentPages(DataRow row, int fdfColumnIndex) {
            var metadata = StoreContext.GetMetadataByName(_page, StoreContext.GetSelectedMetadataName(_page));
            var pagelist = new List<DocumentPage>();
            var connection = StoreContext.GetColdConnection(_page, metadata.name);
            var service = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            service.ConnectionData = connection;

            //Retrieve the documents
            if (IsPDFDanfeDacte()) {
                // Single-page metadata builds one page from this row's FDF column and layout;
                // multi-page metadata loads every page from the store.
                if (!metadata.AllowMultiplePages) {
                    //Case it will be a document
                    DocumentPage page = new DocumentPage();
                    page.MaskId = GetFormID(row);
                    page.Content = row[fdfColumnIndex].ToString();
                    page.MaskFileBuffer = GetDocumentLayoutFile(row);
                    page.IsFiscalDocument = true;
                    pagelist.Add(page);
                } else {
                    //It will be a multipaged document
                    DocumentFieldVO docField = GetDocumentFieldFromMetadata(metadata);

                    if (metadata.SpecialKind != SpecialMetadataKind.Outros) {
                        //Case is a DANFE, DACTE or DAMDFE
                        var accessKeyfield = metadata.findFieldByName(metadata.AdditionalAttributes["accesskeyfield"]);
                        var accessKeyValue = row[accessKeyfield.databaseName].ToString();
                        pagelist = service.RetrieveAllDocumentPages(metadata, docField.databaseName, connection.Tablename, accessKeyValue, false);
                    } else {
                        //Case it's a generic document.
                        List<QueryItemVO> itemList = CreateQueryItems(metadata, row);
                        pagelist = service.RetrieveAllDocumentPages(metadata, docField.databaseName, connection.Tablename, itemList);
                    }
                }
            }

            //Associated documents
            if (IsPDFAssociatedDocs()) {
                // Associated pages come from the compressed EXTRADOCS XML; an empty value adds
                // none.
                if (row["EXTRADOCS"] != null) {
                    string xmldoc = row["EXTRADOCS"].ToString();

                    if (xmldoc != string.Empty) {
                        xmldoc = Compression.DeCompress(xmldoc);
                        List<DocumentPage> temp = service.RetrieveExtraDocumentPages(xmldoc);

                        foreach (var pagina in temp) {

                            //Gera QrCodes
                            if (pagina.Content.Contains("BOLETO_QRCODE")) {

                                // The text between "/V(" and the next ") >>" becomes the QR image,
                                // so "(BOLETO_QRCODE) /V(ABC) >>" gives "ABC"; the DOCUMENTO_
                                // variant takes precedence when present.
                                string qrCodeKey = "BOLETO_QRCODE";
                                string valueName = "(BOLETO_QRCODE) /V(";

                                if (pagina.Content.Contains("DOCUMENTO_BOLETO_QRCODE")) {
                                    qrCodeKey = "DOCUMENTO_BOLETO_QRCODE";
                                    valueName = "(DOCUMENTO_BOLETO_QRCODE) /V(";
                                }

                                int indexBegin = pagina.Content.IndexOf(valueName);
                                int indexEnd = pagina.Content.IndexOf(") >>", indexBegin);
                                var valueQrCode = pagina.Content.Substring(indexBegin + valueName.Length, indexEnd - (indexBegin + valueName.Length));

                                // The Replace that follows changes every occurrence of the chosen
                                // key in the FDF, and the DOCUMENTO_ key is replaced as a whole.
                                pagina.QrCode[qrCodeKey] = QrCode.QRGen(valueQrCode);

                                //Substitui os campos Boleto_QrCode/Documento_Boleto_QrCode pelo PixCopiaECola que vai ser colocado na mesma posição do qrcode
                                pagina.Content = pagina.Content.Replace(qrCodeKey, "BOLETO_PIXCOPIAECOLA");
                            }

                            //Caso do PIX_QRCODE
                            if (pagina.Content.Contains("PIX_QRCODE")) {
                                // The PIX value is read the same way, then the whole field entry
                                // is cut from the FDF so only the QR image appears there.
                                string key = "PIX_QRCODE";
                                string startTag = "<< /T(PIX_QRCODE) /V(";

                                int indexBegin = pagina.Content.IndexOf(startTag);
                                int indexEnd = pagina.Content.IndexOf(") >>", indexBegin);
                                var valueQrCode = pagina.Content.Substring(indexBegin + startTag.Length, indexEnd - (indexBegin + startTag.Length));

                                pagina.QrCode[key] = QrCode.QRGen(valueQrCode);
                                pagina.Content = pagina.Content.Replace(startTag + valueQrCode + ") >>", string.Empty);
                            }

                            pagelist.Add(pagina);
                        }
                    }
                }
            }

            return pagelist;
        }

        /// <summary>
        /// Maps the authorizationfield attribute to its metadata field and returns that field's
        /// database column; the helpers below follow the same lookup.
        /// </summary>
        private string GetAuthorizationFieldName(ColdMetadataVO metadata) {
            var name = "authorizationfield";
            var authFieldName = metadata.AdditionalAttributes[name];
            var authField = metadata.findFieldByName(authFieldName);
            return authField.databaseName;
        }

        /// <summary>
        /// NFe is the default; CTe kinds use ctefield and MDFe uses mdfefield.
        /// </summary>
        private string GetXmlFieldName(ColdMetadataVO metadata) {
            string name = "nfefield";
            if (metadata.SpecialKind == SpecialMetadataKind.CTe || metadata.SpecialKind == SpecialMetadataKind.CTeSimp || metadata.SpecialKind == SpecialMetadataKind.CTeOS)
                name = "ctefield";
            else if (metadata.SpecialKind == SpecialMetadataKind.MDFe)
                name = "mdfefield";
            var xmlFieldName = metadata.AdditionalAttributes[name];
            var xmlField = metadata.findFieldByName(xmlFieldName);
            return xmlField.databaseName;
        }

        private string GetXmlDadosAdicFieldName(ColdMetadataVO metadata) {
            var name = "additionaldatafield";
            var xmlDadAdField = metadata.AdditionalAttributes[name];
            var adField = metadata.findFieldByName(xmlDadAdField);
            return adField.databaseName;
        }

        private string GetCancelFieldName(ColdMetadataVO metadata) {
            string name = "cancelfield";
            var cancFieldName = metadata.AdditionalAttributes[name];
            var cancField = metadata.findFieldByName(cancFieldName);
            return cancField.databaseName;
        }

        /// <summary>
        /// Returns the first document-type field, or null when the metadata has none.
        /// </summary>
        private DocumentFieldVO GetDocumentFieldFromMetadata(ColdMetadataVO metadata) {
            foreach (ColdFieldVO field in metadata.fields) {
                if (field is DocumentFieldVO) {
                    return field as DocumentFieldVO;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds one equality condition per identifier field; DATETIME values are reformatted to
        /// ColdMetadataConstants.DefaultDateTimeFormat.
        /// </summary>
        private List<QueryItemVO> CreateQueryItems(ColdMetadataVO metadata, DataRow currentRow) {
            List<QueryItemVO> itens = new List<QueryItemVO>();

            foreach (ColdFieldVO field in metadata.GetIdentifierFieldList()) {
                QueryItemVO item = new QueryItemVO();
                item.FieldName = field.databaseName;
                item.OperationString = "=";

                string value = currentRow[field.databaseName].ToString();

                if (field.type == FieldType.DATETIME) {
                    value = Convert.ToDateTime(value).ToString(ColdMetadataConstants.DefaultDateTimeFormat);
                }
                item.QueryValue = value;
                itens.Add(item);
            }
            return itens;
        }

        private string GetStatusFieldName(ColdMetadataVO metadata) {
            var name = "statusfield";
            var statusFieldName = metadata.AdditionalAttributes[name];
            var statusField = metadata.findFieldByName(statusFieldName);
            return statusField.databaseName;
        }

        /// <summary>
        /// Returns the Id attribute of the first infNFe, infCte or infMDFe element directly under
        /// the root, so &lt;NFe&gt;&lt;infNFe Id="K"&gt; gives "K"; deeper elements are not
        /// searched and "" is returned when none matches.
        /// </summary>
        private string GetAccessKeyValue(ColdMetadataVO metadata, string docXml) {
            var xmlDoc = new XmlDocument();

            xmlDoc.LoadXml(docXml);

            var root = xmlDoc.DocumentElement;
            var nodes = root.ChildNodes;
            string name = "infNFe";
            if (metadata.SpecialKind == SpecialMetadataKind.CTe || metadata.SpecialKind == SpecialMetadataKind.CTeSimp || metadata.SpecialKind == SpecialMetadataKind.CTeOS)
                name = "infCte";
            else if (metadata.SpecialKind == SpecialMetadataKind.MDFe)
                name = "infMDFe";

            foreach (XmlNode node in nodes) {
                if (node.Name == name) {
                    return node.Attributes["Id"].Value;
                }
            }

            return "";
        }

        /// <summary>
        /// Returns the column index of the FDF document field; with several such fields the last
        /// one wins, and with none the result is 0.
        /// </summary>
        private int GetFDFColumnIndex(DataRow data) {
            ColdMetadataVO metadata = StoreContext.GetMetadataByName(_page, StoreContext.GetSelectedMetadataName(_page));
            int i = 0;
            foreach (ColdFieldVO field in metadata.fields) {
                if (field is DocumentFieldVO) {
                    DocumentFieldVO docField = (DocumentFieldVO)field;

                    if (docField.typedoc == JalvaTec.Services.Business.Cold.DocumentType.FDF) {
                        i = data.Table.Columns.IndexOf(docField.databaseName);
                    }
                }
            }

            return i;
        }

        /// <summary>
        /// Starts a program hidden, waits for it to exit, and passes any exception to
        /// uUtil.WriteExceptionOnEventViewer instead of throwing.
        /// </summary>
        public void ExecuteProcess(string processPath, string command) {
            var psi = new ProcessStartInfo();
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.CreateNoWindow = true;
            psi.FileName = processPath;
            psi.Arguments = command;
            psi.UseShellExecute = false;

            try {
                Process procEmailMonitor = Process.Start(psi);
                procEmailMonitor.WaitForExit();
                procEmailMonitor.Close();
                procEmailMonitor.Dispose();
            } catch (Exception ex) {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-ColdWeb");
            }
        }

        private bool IsPDFDanfeDacte() {
            return _fiscalDocument;
        }

        private bool IsPDFAssociatedDocs() {
            return _associatedDocs;
        }

        /// <summary>
        /// Either PDF flag counts as a PDF request.
        /// </summary>
        private bool IsPDFDownloadRequest() {
            return _fiscalDocument || _associatedDocs;
        }

        private bool IsXMLProc() {
            return _procXML;
        }

        private bool IsXMLProcCanc() {
            return _procCancXML;
        }

        private bool IsXMLProcEvent() {
            return _procEventXML;
        }

        private bool IsAllEvent() {
            return _allEvent;
        }

        private bool IsXMLDownloadRequest() {
            return IsXMLProc() || IsXMLProcCanc() || IsXMLProcEvent();
        }

        /// <summary>
        /// Loads the record by _oid from the connection's table.
        /// </summary>
        private DataTable GetDocument(ColdConnectionVO conn) {
            var service = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            service.ConnectionData = conn;
            var resultTable = service.GetDocument(conn.Tablename, _oid);
            return resultTable;
        }

        /// <summary>
        /// Fetches the layout PDF for the row's mask id; the connection is looked up by the
        /// selected metadata name.
        /// </summary>
        private byte[] GetDocumentLayoutFile(DataRow row) {
            var id = GetFormID(row);
            //Retrieves the layout
            var service = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
            ColdConnectionVO conn = StoreContext.GetColdConnection(_page, StoreContext.GetSelectedMetadataName(_page));
            service.ConnectionData = conn;

            return service.RetrieveLayoutFile(id);
        }
        #endregion Private Methods
    }
}
