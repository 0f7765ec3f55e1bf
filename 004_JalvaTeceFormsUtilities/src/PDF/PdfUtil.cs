/*
 * Draws image bytes over named form fields of a PDF that is being stamped. The logo goes into the
 * field named LOGOTIPO, and each QR code into the field named by its dictionary key. StampImage
 * does the work for both and reports errors through EventViewerService instead of throwing.
 */
using iTextSharp.text.pdf;
using JalvaTec.eForms.Utilities.EventViewer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.Utilities.PDF
{
    public static class PdfUtil
    {
        /// <summary>
        /// Created on first use of eventService and then reused by every later call.
        /// </summary>
        private static JalvaTec.eForms.Utilities.EventViewer.EventViewerService _eventService;
        public static JalvaTec.eForms.Utilities.EventViewer.EventViewerService eventService
        {
            get
            {
                if (_eventService == null)
                    _eventService = new JalvaTec.eForms.Utilities.EventViewer.EventViewerService();
                return _eventService;
            }
        }

        public static void GenerateLogoImage(this PdfReader pdfReader, PdfStamper stamp, byte[] logo)
        {
            StampImage(pdfReader, stamp, logo, "LOGOTIPO");
        }

        public static void GenerateQrCodeImage(this PdfReader pdfReader, PdfStamper stamp, Dictionary<string, byte[]> qrCode)
        {
            // Entries with an empty byte array are skipped, so no field is touched for them.
            foreach (var code in qrCode.Where(code => code.Value.Length > 0))
            {
                StampImage(pdfReader, stamp, code.Value, code.Key);
            }
        }

        private static void StampImage(PdfReader pdfReader, PdfStamper stamp, byte[] document, string type)
        {
            try
            {
                // Bytes in a format iTextSharp cannot read throw here and land in the catch below.
                var image = iTextSharp.text.Image.GetInstance(document);

                if (image != null)
                    for (var pageNumber = 0; pageNumber < pdfReader.NumberOfPages; pageNumber++)
                    {
                        // A document without this field gets nothing stamped and no warning.
                        if (!stamp.AcroFields.Fields.ContainsKey(type)) continue;

                        // One group of five values per field box: page, llx, lly, urx, ury.
                        var fieldPositions = stamp.AcroFields.GetFieldPositions(type);
                        if (fieldPositions == null) continue;

                        // The condition stops before an incomplete group; e.g. 10 values give
                        // boxes starting at 0 and 5.
                        for (var box = 0; box + 4 < fieldPositions.Length; box += 5)
                        {
                            var rectangle = new iTextSharp.text.Rectangle(fieldPositions[box + 1], fieldPositions[box + 2], fieldPositions[box + 3], fieldPositions[box + 4]);

                            // The image is stretched to the exact box size, so its aspect ratio is
                            // not kept; the same Image object is rescaled for each box before it
                            // is added.
                            image.ScaleAbsolute(rectangle.Width, rectangle.Height);
                            image.SetAbsolutePosition(rectangle.Left, rectangle.Bottom);
                            // The group's first value is the page number; the over-content layer
                            // draws the image above the existing page content.
                            stamp.GetOverContent((int)fieldPositions[box]).AddImage(image);
                        }
                    }
                else
                {
                    eventService.WriteWarningOnEventViewer("Problema na renderização da imagem (QRCODE\\LOGOTIPO)");
                }
            }
            catch (Exception exception)
            {
                eventService.WriteExceptionOnEventViewer(exception);
            }
        }
    }
}
