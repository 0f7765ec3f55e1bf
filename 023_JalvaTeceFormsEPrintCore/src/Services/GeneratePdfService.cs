/*
 * Fills PDF form templates with register data and reshapes PDFs using iTextSharp. GeneratePdf
 * turns a DataTable into FDF text and merges it into the template's AcroFields under a
 * process-wide lock. It then stamps an optional watermark, QR codes and a logo, and records size,
 * orientation and page count in a PdfFile. The other methods join, split, lay out two-up, or just
 * measure existing PDFs. Where they catch exceptions, they report to the event viewer and the log
 * and return Sucess false; DetachPdfPages and NupPdf let exceptions propagate.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using log4net;
using JalvaTec.eForms.EPrint.Core.Domain.Pdfs;
using JalvaTec.eForms.Utilities.EventViewer;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.IO;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.Logger.Services;
using JalvaTec.eForms.Utilities.PDF;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class GeneratePdfService
    {
        /// <summary>
        /// Static, so every instance shares it: stamping runs one call at a time within the
        /// process, while the FDF building before it runs in parallel.
        /// </summary>
        public static object LockPdfGenerator { get; } = new object();
        public EventViewerService EventViewer { get; set; }

        public IoService IoService { get; set; }

        public ILog Log { get; set; } = LogFactoryService.Instance.GetLogger(LogKeys.GeneratePdfService);

        public GeneratePdfService()
        {
            EventViewer = new EventViewerService();
            IoService = new IoService();
        }

        /// <summary>
        /// Builds the filled PDF for one formulary. The FDF is reconciled against the mask's
        /// fields, and the same bytes are stored in FdfData and read by FdfReader, so the stored
        /// FDF matches the PDF. On any exception a PdfFile is still returned, with Sucess false and
        /// whatever fields were already set.
        /// </summary>
        public virtual PdfFile GeneratePdf(byte[] maskBuffer, DataTable registers, string waterMark, string formularyName)
        {
            PdfFile result = new PdfFile();
            try
            {
                Log.Debug("Gerando FDF - Início.");
                var fdf = new FDF(registers);
                string fdfContent = fdf.GenerateFDF();
                fdfContent = fdf.SincronizeAcroFieldsWithRegisters(fdfContent, maskBuffer, formularyName);
                // Encoding.Default is the machine's active ANSI code page, so field text is
                // encoded in that code page rather than UTF-8.
                byte[] fdfBuffer = new MemoryStream(System.Text.Encoding.Default.GetBytes(fdfContent)).ToArray();
                // Dots are removed, e.g. "1.234" becomes "1234"; a null or blank number gives an
                // empty id.
                result.DocumentId = string.IsNullOrWhiteSpace(fdf.NfNumber) ? string.Empty : fdf.NfNumber.Replace(".", "");
                result.DocumentGuid = Guid.NewGuid().ToString();
                result.FdfData = fdfBuffer;
                Log.Debug("Gerando FDF - Fim.");
                Log.Debug("Gerando PDF - Início.");

                lock (LockPdfGenerator)
                {
                    using (var reader = new PdfReader(maskBuffer))
                    {
                        var outputPdf = new MemoryStream();
                        var stamper = new PdfStamper(reader, outputPdf);
                        stamper.JavaScript = "this.calculateNow();";
                        var fdfReader = new FdfReader(result.FdfData);
                        var fields = stamper.AcroFields;
                        fields.SetFields(fdfReader);
                        // A missing watermark file or an unreadable image only writes a warning,
                        // and the PDF is produced without the watermark.
                        if (waterMark.NotEmptyNullOrWhiteSpace())
                        {
                            if (IoService.FileExists(waterMark))
                            {
                                try
                                {
                                    var image = Image.GetInstance(waterMark);
                                    // iText pages are 1-based, hence i + 1. The position comes
                                    // from the first page's rotated size, e.g. a 595x842 page and
                                    // a 200x100 image give (197.5, 371).
                                    for (int i = 0; i < reader.NumberOfPages; i++)
                                    {
                                        Rectangle pdfHeader = reader.GetPageSizeWithRotation(1);
                                        image.SetAbsolutePosition((pdfHeader.Width - image.Width) / 2,
                                            (pdfHeader.Height - image.Height) / 2);

                                        PdfContentByte overContent = stamper.GetOverContent(i + 1);
                                        overContent.AddImage(image);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    EventViewer.WriteWarningOnEventViewer(
                                        "Problema na leitura da imagem de marca d´água: " + waterMark +
                                        ". Informações adicionais: " + ex.FormatExceptionMsg());
                                }
                            }
                            else
                            {
                                EventViewer.WriteWarningOnEventViewer("O arquivo de imagem da marca d´água: " +
                                                                      waterMark + " não foi encontrado!");
                            }
                        }

                        if (fdf.QrCode.Count > 0)
                            PdfUtil.GenerateQrCodeImage(reader, stamper, fdf.QrCode);

                        // A null Logo makes the ?. comparison false, so no logo is drawn.
                        if (fdf.Logo?.Length > 0)
                            PdfUtil.GenerateLogoImage(reader, stamper, fdf.Logo);

                        // The page size is read before the stamper closes: closing it releases the
                        // reader's pages.
                        var rectangle = reader.GetPageSize(1);
                        // Either a page wider than tall or a rotation of 90 counts as landscape;
                        // e.g. 842x595 unrotated and 595x842 rotated 90 both give true.
                        result.Landscape = rectangle.Width > rectangle.Height || reader.GetPageRotation(1) == 90;
                        result.Width = (int) reader.GetPageSizeWithRotation(1).Width;
                        result.Height = (int) reader.GetPageSizeWithRotation(1).Height;
                        // The stamper must close first so that all its output is written to
                        // outputPdf; MemoryStream.ToArray still works after Close.
                        stamper.Close();
                        outputPdf.Close();
                        reader.Close();
                        result.NumberOfPages = reader.NumberOfPages;

                        result.Value = outputPdf.ToArray();
                        result.Sucess = true;
                        stamper = null;
                        outputPdf = null;
                    }
                }
                Log.Debug("Gerando PDF - fim.");
            }
            catch (Exception ex)
            {
                var errorMsg = "Erro ao gerar o Pdf. Detalhes: " + ex.FormatExceptionMsg();
                EventViewer.WriteWarningOnEventViewer(errorMsg);
                Log.Error(errorMsg);
                result.Sucess = false;
            }

            return result;
        }

        /// <summary>
        /// Concatenates the PDFs in list order with PdfCopy, adding up their page counts and
        /// setting the title only when it is not blank. An empty list leaves a document with no
        /// pages, which iText rejects on Close, so the catch returns Sucess false.
        /// </summary>
        public virtual PdfFile JoinPdfPages(List<byte[]> pdfPages, string title = null)
        {
            PdfFile resultFile = new PdfFile();
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    Document document = new Document();
                    PdfCopy copy = new PdfCopy(document, stream);
                    document.Open();

                    foreach (byte[] pdfPage in pdfPages)
                    {
                        var reader = new PdfReader(pdfPage);
                        int n = reader.NumberOfPages;
                        resultFile.NumberOfPages += n;
                        document.SetPageSize(reader.GetPageSizeWithRotation(1));
                        for (int page = 1; page <= n; page++)
                        {
                            copy.AddPage(copy.GetImportedPage(reader, page));
                        }

                        reader.Close();
                    }

                    if (!string.IsNullOrWhiteSpace(title))
                        document.AddTitle(title);

                    document.Close();
                    document.Dispose();
                    resultFile.Value = stream.ToArray();
                    resultFile.Sucess = true;
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Erro ao unir as paginas do PDF. Detalhes:" + ex.FormatExceptionMsg();
                EventViewer.WriteWarningOnEventViewer(errorMessage);
                Log.Error(errorMessage);
                resultFile.Sucess = false;
            }

            return resultFile;
        }

        /// <summary>
        /// With one argument, a call binds to this overload rather than to the optional-parameter
        /// one, and it forwards with no title.
        /// </summary>
        public virtual PdfFile JoinPdfPages(List<byte[]> pdfPages)
        {
            return this.JoinPdfPages(pdfPages, null);
        }

        /// <summary>
        /// Returns one single-page PDF per source page, in order; an unreadable buffer throws to
        /// the caller.
        /// </summary>
        public virtual List<byte[]> DetachPdfPages(byte[] pdf)
        {
            var result = new List<byte[]>();
            using (var reader = new PdfReader(pdf))
            {
                for (var page = 1; page <= reader.NumberOfPages; page++)
                {
                    var stream = new MemoryStream();
                    var document = new Document();
                    var copy = new PdfCopy(document, stream);
                    document.Open();
                    copy.AddPage(copy.GetImportedPage(reader, page));
                    document.Close();
                    result.Add(stream.ToArray());
                }
            }

            return result;
        }
        /// <summary>
        /// Places two source pages per sheet in a borderless table 95% wide. If the first page is
        /// wider than tall, output is portrait A4 with one column, so the pages stack; otherwise it
        /// is rotated A4 with two columns side by side.
        /// </summary>
        public virtual byte[] NupPdf(byte[] pdfBuffer)
        {
            var outputPdf = new MemoryStream();
            using (var reader = new PdfReader(pdfBuffer))
            {
                var height = reader.GetPageSize(1).Height;
                var width = reader.GetPageSize(1).Width;
                var useLandscapeMode = width > height;

                using (var document = new Document(useLandscapeMode ? PageSize.A4 : PageSize.A4.Rotate(), 0, 0, 0, 0))
                {
                    var table = new PdfPTable(useLandscapeMode ? 1 : 2) { WidthPercentage = 95 };
                    var w = PdfWriter.GetInstance(document, outputPdf);
                    document.Open();
                    table.DefaultCell.Border = 0;
                    // Each page becomes an image cell, so the cells fill rows in order; e.g. 5
                    // pages in two columns give rows (1,2), (3,4), (5, blank).
                    for (var i = 1; i <= reader.NumberOfPages; i++)
                    {
                        if (i % 2 == 1)
                        {
                            document.NewPage();
                        }

                        var page = w.GetImportedPage(reader, i);
                        table.AddCell(Image.GetInstance(page));
                    }

                    // The blank filler completes the last row, because PdfPTable does not render a
                    // row whose cells are not all filled.
                    if (reader.NumberOfPages % 2 == 1)
                    {
                        table.AddCell(" ");
                    }

                    document.Add(table);
                }
            }

            return outputPdf.ToArray();
        }
        /// <summary>
        /// Wraps an existing Base64 PDF without changing it. The decoded bytes become Value, and
        /// only size, orientation and page count are read, using the same landscape rule as above.
        /// Invalid Base64 or an unreadable PDF gives Sucess false.
        /// </summary>
        public virtual PdfFile GeneratePdf(string pdfBase64)
        {
            var result = new PdfFile();
            try
            {
                var pdfBuffer = Convert.FromBase64String(pdfBase64);

                using (var pdf = new PdfReader(pdfBuffer))
                {
                    var pageContent = pdf.GetPageSize(1);
                    result.Landscape = pageContent.Width > pageContent.Height || pdf.GetPageRotation(1) == 90;
                    result.Width = (int)pdf.GetPageSizeWithRotation(1).Width;
                    result.Height = (int)pdf.GetPageSizeWithRotation(1).Height;
                    result.NumberOfPages = pdf.NumberOfPages;
                    result.DocumentGuid = Guid.NewGuid().ToString();
                    result.Value = pdfBuffer;
                    result.Sucess = true;
                    pdf.Close();
                }
            }
            catch (Exception ex)
            {
                var errorMessage = "Erro ao carregar o pdfBase64. Detalhes: " + ex.FormatExceptionMsg();
                EventViewer.WriteWarningOnEventViewer(errorMessage);
                Log.Error(errorMessage);
                result.Sucess = false;
            }

            return result;
        }
    }
}
