using iTextSharp.text.pdf;
using JalvaTec.eForms.Utilities.EventViewer;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.eForms.Utilities.PDF
{
    /// <summary>
    /// Stamps images onto the AcroForm fields of a PDF. Failures are reported to the event viewer
    /// and never thrown to the caller.
    /// </summary>
    public static class PdfUtil
    {
        private static JalvaTec.eForms.Utilities.EventViewer.EventViewerService _eventService;
        /// <summary>
        /// Created lazily without a lock, so concurrent first calls may each build an instance.
        /// </summary>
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
            // The logo goes to every field named "LOGOTIPO". A form without that field gets no
            // logo and no warning.
            StampImage(pdfReader, stamp, logo, "LOGOTIPO");
        }

        public static void GenerateQrCodeImage(this PdfReader pdfReader, PdfStamper stamp, Dictionary<string, byte[]> qrCode)
        {
            // Each dictionary key is a form field name. Empty image arrays are skipped, while a
            // null value throws before any stamping.
            foreach (var code in qrCode.Where(code => code.Value.Length > 0))
            {
                StampImage(pdfReader, stamp, code.Value, code.Key);
            }
        }

        private static void StampImage(PdfReader pdfReader, PdfStamper stamp, byte[] document, string type)
        {
            try
            {
                var image = iTextSharp.text.Image.GetInstance(document);

                if (image != null)
                    for (var pageNumber = 0; pageNumber < pdfReader.NumberOfPages; pageNumber++)
                    {
                        // A missing field is skipped silently rather than reported.
                        if (!stamp.AcroFields.Fields.ContainsKey(type)) continue;

                        var fieldPositions = stamp.AcroFields.GetFieldPositions(type).ToList();
                        if (fieldPositions == null) continue;

                        foreach (var renderPlaceCoordinatesTag in fieldPositions)
                        {
                            var rectangle = renderPlaceCoordinatesTag.position;

                            // The image is stretched to the exact field rectangle, so its aspect
                            // ratio is not preserved.
                            image.ScaleAbsolute(rectangle.Width, rectangle.Height);
                            image.SetAbsolutePosition(rectangle.Left, rectangle.Bottom);
                            // The image is drawn on the page the field belongs to, on top of the
                            // existing content.
                            stamp.GetOverContent(renderPlaceCoordinatesTag.page).AddImage(image);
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
