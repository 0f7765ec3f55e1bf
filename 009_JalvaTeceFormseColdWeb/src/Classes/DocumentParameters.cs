/*
 * Holds process-wide static PDF settings: two work folder paths and a bar-encode pattern that
 * start empty, and PDFBuilder, which picks a PDF engine by comparison with the PDFTK (0) and
 * ASPOSE (1) constants and defaults to PDFTK.
 */
using iTextSharp.text.pdf;
using Telerik.Web.Mvc.Extensions;
using JalvaTec.eForms.GoogleMail;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Utilities;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Email;
using JalvaTec.Util;
using System.Security;
using System.Web.Mvc;

namespace JalvaTec.eForms.eColdWeb.Classes
{
    public sealed class DocumentParameters
    {
        public static string PDFWorkFolder = string.Empty;
        public static string PDFFormWorkFolder = string.Empty;
        public static int PDFBuilder = PDFTK;
        public static string BarEncodePattern = string.Empty;
        public const int PDFTK = 0;
        public const int ASPOSE = 1;
    }
}
