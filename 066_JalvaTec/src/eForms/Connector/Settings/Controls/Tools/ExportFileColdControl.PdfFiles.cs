/*
 * Turns exported document rows into files on disk, chiefly PDFs. GeneratePdfFiles handles one row
 * at a time: it reads the status and compressed XML columns, collects QR code images and a logo,
 * and loads the page masks through GetDocumentPages. GetPdfPagesBuffer then stamps and fills each
 * page with iTextSharp, and CreateTempPdfFile merges the pages into a temporary PDF. That file is
 * either rewritten by the configured external converter or moved to the name from GetFileName.
 * Every file written here, including images from GenerateCompImg and text from WriteFile, is
 * recorded in _filesToCompress grouped by directory. Progress and abort use the shared _abort,
 * _progress and counter fields, and status updates reach the UI controls through Invoke.
 */
namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    using Infragistics.Win.UltraWinGrid;
    using JalvaTec.Services.Business.Cold;
    using JalvaTec.Services.Business.OutputConnection;
    using System.Threading;
    using JalvaTec.eForms.Services.Business.B2BService.B2BLayouts;
    using System.IO;
    using JalvaTec.Services.Util;
    using JalvaTec.Util;
    using System.Xml.Linq;
    using JalvaTec.eForms.VO.Util;
    using iTextSharp.text.pdf;
    using JalvaTec.eForms.Utilities.PDF;
    using iTextSharp.text;

    public partial class ExportFileColdControl : UserControl
    {
        /// <summary>
        /// Saves the image stored for one event of a row as a jpg. The name is the document key,
        /// "_procEventoCTe", the event type and the sequence, made unique within the folder. The
        /// row's OID, the table name, a fixed 28 and the sequence number select the image. The
        /// sequence must parse as an Int16, so a value like "2" works and a non-numeric value
        /// throws. Nothing is written and _imgCreated is unchanged when the service returns null.
        /// </summary>
        private void GenerateCompImg(DataRow register, ColdConnectionVO cold, string folder, string documentKey, string tpEvent, string nSeq)
        {
            string imgName = documentKey + "_procEventoCTe" + tpEvent + "_" + nSeq;
            imgName = JalvaTec.Util.uIO.VerifyAndDuplicateFile(folder, Path.GetFileNameWithoutExtension(imgName), "jpg");
            long oid = Convert.ToInt64(register["OID"]);
            byte[] compImg = _coldService.GetImgFromDeliveryReceiptEvent(oid, cold.tablename, 28, ((int)Convert.ToInt16(nSeq)));
            if(compImg != null)
            {
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                // The path is joined with a literal backslash, and the file is registered for
                // compression before its bytes are written.
                var fileName = folder + "\\" + imgName;
                AddFileToCompress(fileName);
                File.WriteAllBytes(fileName, compImg);

                _imgCreated++;
            }
        }

        /// <summary>
        /// Writes text as UTF-8 under a cleaned, non-clashing name. The extension comes only from
        /// fileExtension, because any extension on fileName is stripped before the uniqueness
        /// check.
        /// </summary>
        private void WriteFile(string content, string folder, string fileName, string fileExtension)
        {
            uIO.RemoveSpecialCharsFromFileName(ref fileName);

            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            var name = uIO.VerifyAndDuplicateFile(folder, Path.GetFileNameWithoutExtension(fileName), fileExtension);
            fileName = System.IO.Path.Combine(folder, name);
            AddFileToCompress(fileName);
            uIO.WriteFile(fileName, content, Encoding.UTF8);
        }

        /// <summary>
        /// Groups full file paths by their directory, creating each directory's list on first use.
        /// A path added twice appears twice in its list.
        /// </summary>
        private void AddFileToCompress(string fileName)
        {
            var path = Path.GetDirectoryName(fileName);
            if (!_filesToCompress.ContainsKey(path))
            {
                _filesToCompress[path] = new List<string>();
            }

            _filesToCompress[path].Add(fileName);
        }

        /// <summary>
        /// Expects dadosAdics already decompressed, as GeneratePdfFiles does. Only
        /// dadosAdicCodigoBarra entries whose tipo equals "QRCODE" exactly (case-sensitive) produce
        /// an image, stored under "DADOSADIC_" plus campo. A repeated campo overwrites the earlier
        /// image. A null or empty input leaves the dictionary untouched. The query runs lazily, so
        /// an entry missing campo, codigo or tipo throws when Any or the loop enumerates it.
        /// </summary>
        private void GetQrCode(Dictionary<string, byte[]> qrCode, string dadosAdics)
        {
            string decompressedDadosAdics = dadosAdics;

            if (!String.IsNullOrEmpty(decompressedDadosAdics))
            {
                var codes = from code in XDocument.Parse(decompressedDadosAdics).Descendants("dadosAdicCodigoBarra")
                            select new
                            {
                                Campo = code.Element("campo").Value,
                                Codigo = code.Element("codigo").Value,
                                Tipo = code.Element("tipo").Value
                            };

                if (codes.Any())
                {
                    foreach (var code in codes.Where(code => code.Tipo.Equals("QRCODE")))
                    {
                        var key = "DADOSADIC_" + code.Campo;
                        qrCode[key] = QrCode.QRGen(code.Codigo);
                    }
                }
            }
        }
        /// <summary>
        /// The substring test avoids parsing XML that has no QR element. The qrCodMDFe value under
        /// infMDFeSupl is stored compressed, so it is decompressed before the image is generated
        /// under a fixed key.
        /// </summary>
        private void GetQrCodeMDFe(Dictionary<string, byte[]> qrCode, string xmlMDFe)
        {
            if (xmlMDFe.Contains("qrCodMDFe"))
            {
                string qrCodMDFe = XDocument.Parse(xmlMDFe).FindElement("infMDFeSupl").FindChild("qrCodMDFe")?.ValueOrDefault();
                string decompressedQrCode = Compression.DeCompress(qrCodMDFe);

                qrCode["INFMDFESUPL_QRCODMDFE"] = QrCode.QRGen(decompressedQrCode);
            }
        }

        /// <summary>
        /// Returns the cached logo bytes named by the first dadosAdicLogo element in document
        /// order, or null. Null comes back when there is no such text, the name is blank, or the
        /// cache has no logo by that name.
        /// </summary>
        private byte[] GetLogo(string dadosAdics)
        {
            string decompressedDadosAdics = dadosAdics;

            if (!String.IsNullOrEmpty(decompressedDadosAdics) && decompressedDadosAdics.IndexOf("dadosAdicLogo") > -1)
            {
                var logos = from logoData in XDocument.Parse(decompressedDadosAdics).Descendants("dadosAdicLogo")
                            select new
                            {
                                Name = logoData.Value
                            };

                var logo = logos.First();

                if (logo != null && !String.IsNullOrWhiteSpace(logo.Name))
                {
                    JalvaTec.eForms.VO.Logo.LogoVO logoVO = JalvaTec.eForms.Services.Cache.Logos.LogoCacheManager.Instance.FindLogoByName(logo.Name);

                    if (logoVO != null)
                    {
                        return logoVO.Data;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same flow as GetQrCodeMDFe, but reads qrCodCTe under infCTeSupl and stores the image
        /// under the CTe key.
        /// </summary>
        private void GetQrCodeCTe(Dictionary<string, byte[]> qrCode, string xmlCTe)
        {
            if (xmlCTe.Contains("qrCodCTe"))
            {
                string qrCodCTe = XDocument.Parse(xmlCTe).FindElement("infCTeSupl").FindChild("qrCodCTe")?.ValueOrDefault();
                string decompressedQrCode = Compression.DeCompress(qrCodCTe);

                qrCode["INFCTESUPL_QRCODCTE"] = QrCode.QRGen(decompressedQrCode);
            }
        }

        /// <summary>
        /// Maps a document status to a watermark image in the Images folder beside the executable;
        /// for example, Cancelled gives "&lt;exe dir&gt;\Images\cancelled_watermark.png". Any other
        /// status gives an empty string, which GetPdfPagesBuffer treats as "no watermark".
        /// </summary>
        private string GetImageUrl(int status)
        {
            var path = Path.GetDirectoryName(Application.ExecutablePath);

            switch (status)
            {
                case (int)ColdDocumentStatus.Cancelled: 
                    return Path.Combine(path, @"Images\cancelled_watermark.png");
                case (int)ColdDocumentStatus.Forbidden: 
                    return Path.Combine(path, @"Images\forbidden_watermark.png");
                case (int)ColdDocumentStatus.Voided: 
                    return Path.Combine(path, @"Images\annulment_watermark.png");
                case (int)ColdDocumentStatus.Replaced:
                    return Path.Combine(path, @"Images\substituido_watermark.png");
                case (int)ColdDocumentStatus.Closed:
                    return Path.Combine(path, @"Images\closed_watermark.png");
                default: return String.Empty;
            }   
        }

        /// <summary>
        /// Produces one complete PDF byte array per page entry, in list order. Each mask PDF is
        /// stamped in memory with the watermark, the QR codes, the logo and then the form field
        /// values. The watermark path is the same for every page, since it depends only on status.
        /// </summary>
        private List<byte[]> GetPdfPagesBuffer(List<DocumentPage> pageList, int status, Dictionary<string, byte[]> qrCode, byte[] logoData)
        {
            var pdfPagesBuffer = new List<byte[]>();

            foreach (var page in pageList)
            {
                MemoryStream memoryStream = new MemoryStream(); 

                PdfReader pdfReader = new PdfReader(page.MaskFileBuffer);
                pdfReader.RemoveUsageRights();

                PdfStamper pdfStamper = new PdfStamper(pdfReader, memoryStream); 

                var imageUrl = GetImageUrl(status);

                if (!String.IsNullOrWhiteSpace(imageUrl))
                {
                    var image = iTextSharp.text.Image.GetInstance(imageUrl);

                    // Only page 1 of each mask gets the watermark, centred on it. For example, a
                    // 595x842 page and a 300x200 image give the position (147.5, 321).
                    var pdfSize = pdfReader.GetPageSizeWithRotation(1);
                    image.SetAbsolutePosition((pdfSize.Width - image.Width)/2, (pdfSize.Height - image.Height)/2);

                    // Over-content draws above the mask's existing content, so the watermark sits
                    // on top of the page.
                    PdfContentByte cbImage = pdfStamper.GetOverContent(1);
                    cbImage.AddImage(image);
                }

                if (qrCode.Count > 0)
                {
                    PdfUtil.GenerateQrCodeImage(pdfReader, pdfStamper, qrCode);
                }

                if(logoData != null && logoData.Length > 0) {
                    PdfUtil.GenerateLogoImage(pdfReader, pdfStamper, logoData);
                }

                var contentData = page.Content;
                
                // Page content is stored compressed. After decompression its fields are aligned
                // with the mask's AcroFields before being read as FDF.
                contentData = Compression.DeCompress(contentData);
                
                contentData = JalvaTec.eForms.Services.Business.B2BService.FDF.SincronizeAcroFieldsWithRegisters(contentData, page.MaskFileBuffer, page.MaskId);

                // The validated FDF text is turned into bytes with the system default encoding,
                // not UTF-8.
                var fdf = new FdfReader(System.Text.Encoding.Default.GetBytes(HelperXml.ValidateFdf(contentData)));
                pdfStamper.AcroFields.SetFields(fdf);
                // Closing the stamper writes the finished PDF into memoryStream.
                // MemoryStream.ToArray still returns the bytes after the stream is closed.
                pdfStamper.Close();
                pdfReader.Close();

                pdfPagesBuffer.Add(memoryStream.ToArray());
                memoryStream.Close();
            }

            return pdfPagesBuffer;
        }

        /// <summary>
        /// With an export format configured, the name comes from the DocsName template for
        /// OnlyDocPdf and from AuthorizationName otherwise, filled from the row's processed XML.
        /// Without one, it is ticks, the access key and "_docs" for OnlyDocPdf; for example, ticks
        /// 638000000000000000 and key "ABC" give "638000000000000000_ABC_docs.pdf". Either way the
        /// name is then made unique within the folder.
        /// </summary>
        private string GetFileName(DataRow register, ColdConnectionVO cold, string accessKey, string folder, DocumentTypeEnum exportType)
        {
            var fileName = string.Empty;
            
            if (cold.ExportFileFormat != null)
            {
                string xml = string.Empty;
                // Set only for NFe, telling GetProcXml to cut out the NFe and infProt elements.
                var source = false;

                switch (cold.SpecialKind)
                {
                    case SpecialMetadataKind.NFe:
                        source = true;
                        xml = register["XML_NFE"].ToString();
                        break;
                    case SpecialMetadataKind.CTe:
                    case SpecialMetadataKind.CTeSimp:
                    case SpecialMetadataKind.CTeOS:
                        xml = register["XML_CTE"].ToString();
                        break;
                    case SpecialMetadataKind.MDFe:
                        xml = register["XML_MDFE"].ToString();
                        break;
                }

                var xmlAut = register["XML_AUT"].ToString();

                var xmlProc = GetProcXml(xml, xmlAut, source);

                if (exportType == DocumentTypeEnum.OnlyDocPdf)
                {
                    fileName = JalvaTec.eForms.Services.Business.B2BService.B2BHelper.ReplaceDynamicData(cold.ExportFileFormat.Config.DocsName, xmlProc) + ".pdf";
                }
                else
                {
                    fileName = JalvaTec.eForms.Services.Business.B2BService.B2BHelper.ReplaceDynamicData(cold.ExportFileFormat.Config.AuthorizationName, xmlProc) + ".pdf";
                }

                uIO.RemoveSpecialCharsFromFileName(ref fileName);
            }
            else
            {
                fileName = DateTime.Now.Ticks + "_" + accessKey + (exportType == DocumentTypeEnum.OnlyDocPdf ? "_docs" : "")  + ".pdf";
            }

            fileName = Path.GetFileName(uIO.VerifyAndDuplicateFile(folder, Path.GetFileNameWithoutExtension(fileName), "pdf"));

            return fileName;
        }

        /// <summary>
        /// Appends every page of every buffer, in order, into one PDF. The finally block closes the
        /// document even if reading a buffer throws. The caller passes a fresh GUID name, so
        /// OpenOrCreate creates a new file there.
        /// </summary>
        private void CreateTempPdfFile(List<byte[]> pdfPagesBuffer, string tempPdfName)
        {
            using (var fs = new FileStream(tempPdfName, FileMode.OpenOrCreate))
            {
                var document = new Document();
                var pdf = new PdfCopy(document, fs);

                document.Open();
                try
                {
                    foreach (var item in pdfPagesBuffer)
                    {
                        using (var sr = new PdfReader(item))
                        {
                            for (int i = 1; i <= sr.NumberOfPages; i++)
                            {
                                pdf.AddPage(pdf.GetImportedPage(sr, i));
                            }
                        }
                    }
                }
                finally
                {
                    document.Close();
                }
            }
        }

        /// <summary>
        /// Rows with no pages are skipped silently and do not count toward progress. For NFe only
        /// the additional-data QR codes apply.
        /// </summary>
        private void GeneratePdfFiles(DataTable registers, DocumentTypeEnum exportType, SpecialMetadataKind coldType, string tableName
            , ColdMetadataVO metadata, ColdConnectionVO cold, string folder, bool groupFolder)
        {
            foreach (DataRow register in registers.Rows)
            {
                // Checked once per row before any work, so an abort request lets the current row
                // finish.
                if (_abort)
                {
                    lblStatus.Invoke(new DelSetStatus(SetStatus), "A exportação foi interrompida...");

                    return;
                }

                string destFolder = ChangeDirectory(folder, coldType, register, groupFolder);

                string accessKey = register["IDE_ID"].ToString();
                
                int statusDocument = 0;
                string columnToGetXml = null;

                var xml_MDFE = string.Empty;
                var xml_CTE = string.Empty;
                
                switch (coldType)
                {
                    case SpecialMetadataKind.NFe:
                        columnToGetXml = "DOC_NFE";
                        statusDocument = Convert.ToInt32(register["STATUSNFE"]);
                        break;
                    case SpecialMetadataKind.CTe:
                    case SpecialMetadataKind.CTeOS:
                    case SpecialMetadataKind.CTeSimp:
                        columnToGetXml = "DOC_CTE";
                        statusDocument = Convert.ToInt32(register["STATUS_CTE"]);
                        xml_CTE = Compression.DeCompress(register["XML_CTe"].ToString());
                        break;
                    case SpecialMetadataKind.MDFe:
                        columnToGetXml = "DOC_MDFE";
                        statusDocument = Convert.ToInt32(register["STATUS_MDFE"]);
                        xml_MDFE = Compression.DeCompress(register["XML_MDFe"].ToString());
                        break;
                }
                // Decompressed once here and shared by GetQrCode and GetLogo.
                var dadosAdic = Compression.DeCompress(register["XML_DADOSADIC"].ToString());
                var qrCode = new Dictionary<string, byte[]>();

                GetQrCode(qrCode, dadosAdic);

                // QR codes from the document XML are added only for MDFE and plain CTE. CTE_OS and
                // CTeSimp get only the QR codes from the additional data.
                if (coldType == SpecialMetadataKind.MDFe)
                {
                    GetQrCodeMDFe(qrCode, xml_MDFE);
                }

                if (coldType == SpecialMetadataKind.CTe)
                {
                    GetQrCodeCTe(qrCode, xml_CTE);
                }

                var logoData = GetLogo(dadosAdic);

                var pageList = GetDocumentPages(register, columnToGetXml, accessKey, tableName, exportType, metadata);

                if (pageList.Count > 0)
                {
                    var pdfPagesBuffer = GetPdfPagesBuffer(pageList, statusDocument, qrCode, logoData);
                    var newPdfFileName = GetFileName(register, cold, accessKey, destFolder, exportType);

                    var destPdfPath = Path.Combine(destFolder, newPdfFileName);
                    // The temporary file sits in the destination folder, so the later Move stays
                    // on the same volume.
                    var tempPdfPath = Path.Combine(destFolder, Guid.NewGuid().ToString() + ".pdf");

                    if (!Directory.Exists(destFolder))
                    {
                        Directory.CreateDirectory(destFolder);
                    }

                    try
                    {
                        CreateTempPdfFile(pdfPagesBuffer, tempPdfPath); //criar o pdf temporario (nao comprimido) antes de comprimi-lo

                        var processPath = RegConfig.Instance.GSWINCPath;

                        // When a converter path is configured, the temp PDF is rewritten to the
                        // final path at 100 dpi with optimisation. Fonts are not embedded except
                        // those listed in GsEmbedFonts, and the temp file is then deleted. Only
                        // this branch increments _pdfFilesCreated.
                        if (!string.IsNullOrEmpty(processPath))
                        {
                            var fonts = RegConfig.Instance.GsEmbedFonts;
                            var parameters = $"-dNOPAUSE -dBATCH -q -r100 -sDEVICE=pdfwrite -dEmbedAllFonts=false -dOptimize=true -sOutputFile=\"{destPdfPath}\" " +
                                $"-c \".setpdfwrite <</AlwaysEmbed[{fonts}]>> setdistillerparams\" -f \"{tempPdfPath}\"";

                            uUtil.ExecuteProcess(processPath, parameters);

                            _pdfFilesCreated++;
                            File.Delete(tempPdfPath);
                        }
                        else
                        {
                            // File.Move fails if the target exists; GetFileName has already picked
                            // a name that does not clash.
                            File.Move(tempPdfPath, destPdfPath);
                        }

                        // The final PDF is registered only after it exists.
                        AddFileToCompress(destPdfPath);
                    }
                    catch (Exception ex)
                    {
                        // On failure the temp file is removed before rethrowing, so a half-made
                        // PDF is not left behind.
                        if (File.Exists(tempPdfPath))
                        {
                            File.Delete(tempPdfPath);
                        }
                        throw ex;
                    }
                    finally
                    {
                        // Runs in finally, so the progress bar advances for every row with pages,
                        // whether it succeeds or fails. _progress and the status text below only
                        // change on success.
                        pBar.Invoke(new DelSetProgressBarValue(IncrementProgressBarValue));
                    }

                    _progress++;

                    lblStatus.Invoke(new DelSetStatus(SetStatus), string.Format("Gerando arquivos... {0} de {1}", _progress, _totalRegisters));
                }
            }
        }

        /// <summary>
        /// Decompresses the XML and re-serialises it without formatting; auth is decompressed only
        /// when non-empty. For NFe it keeps just the NFe and infProt elements. The result is
        /// cleaned, made canonical and combined with auth for the name templates. Callers pass
        /// DataRow ToString values, which are empty rather than null for DBNull, so Trim does not
        /// see null.
        /// </summary>
        private string GetProcXml(string xml, string auth, bool isNFe)
        {
            Oblato.Parser.XmlManipulation _manipulation = new Oblato.Parser.XmlManipulation();

            xml = XDocument.Parse(Compression.DeCompress(xml)).ToString(SaveOptions.DisableFormatting);

            if (!String.IsNullOrEmpty(auth))
            {
                auth = Compression.DeCompress(auth);
            }

            if (isNFe == true)
            {
                _manipulation.ExecuteXMLReader(xml, "NFe", "NFe", true);
                xml = _manipulation.XMLResult;

                if (auth.Trim() != "")
                {
                    _manipulation.ExecuteXMLReader(auth, "infProt", "infProt", true);
                    auth = _manipulation.XMLResult;
                }
            }

            xml = HelperXml.RemoveExtraDocuments(xml);
            xml = HelperXml.MakeCanonical(xml);
            return JalvaTec.eForms.Services.Business.B2BService.B2BHelper.GetXmlB2B(xml, auth, -1, false);
        }

        /// <summary>
        /// The main form pages are included only for the two DacteDanfeDamdfe types: a single page
        /// built from the row, or all pages from the service when AllowMultiplePages is set.
        /// Extra-document pages are appended for every type except DacteDanfeDamdfePdf. OnlyDocPdf
        /// therefore yields only extra pages, and an empty EXTRADOCS gives an empty list that
        /// GeneratePdfFiles skips.
        /// </summary>
        private List<DocumentPage> GetDocumentPages(DataRow register, string fdfColumn, string acessKey, string tableName, DocumentTypeEnum exportType, ColdMetadataVO metadata)
        {
            var pageList = new List<DocumentPage>();

            if (exportType.IsIn(DocumentTypeEnum.DacteDanfeDamdfePdf, DocumentTypeEnum.DacteDanfeDamdfeAndDocPdf))
            {
                if (metadata.AllowMultiplePages == false)
                {

                    DocumentPage page = new DocumentPage();
                    page.MaskId = register["MascaraID"].ToString();
                    page.Content = register[fdfColumn].ToString();
                    page.MaskFileBuffer = _coldService.RetrieveLayoutFile(register["MascaraID"]);

                    pageList.Add(page);
                }
                else
                {
                    pageList = _coldService.RetrieveAllDocumentPages(metadata, fdfColumn, tableName, acessKey, false);
                }
            }

            // A DataRow indexer returns DBNull rather than null, and its ToString is empty, so the
            // empty-string check below is what filters missing values.
            if (exportType != DocumentTypeEnum.DacteDanfeDamdfePdf && register["EXTRADOCS"] != null)
            {
                var extradocs = register["EXTRADOCS"].ToString();

                if (extradocs != string.Empty)
                {
                    extradocs = Compression.DeCompress(extradocs);
                    var extradocsPages = _coldService.RetrieveExtraDocumentPages(extradocs);

                    pageList.AddRange(extradocsPages);
                }
            }

            return pageList;
        }

        private void gridColdConnections_AfterHeaderCheckStateChanged(object sender, AfterHeaderCheckStateChangedEventArgs e)
        {
            DoOperation();
        }

        /// <summary>
        /// Totals are computed on a new thread so the UI is not blocked. The thread is foreground
        /// by default and is not kept, so the process waits for it on exit.
        /// </summary>
        private void btnTotalDocuments_Click(object sender, EventArgs e)
        {
            Thread totalizeThread = new Thread(new ThreadStart(TotalizeDocumentsByCold));
            totalizeThread.Start();
        }

        /// <summary>
        /// Disposes designer components before the base control cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
