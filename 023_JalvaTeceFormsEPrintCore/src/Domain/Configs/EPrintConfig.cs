/*
 * Holds the print service settings. Every folder property is recomputed on each read from
 * EFormsFolder, so changing EFormsFolder moves all of them. For example, "D:\eForms" gives
 * WorkFolder "D:\eForms\Forms" and NupFolder "D:\eForms\Forms\XML\NupFiles".
 */
using JalvaTec.eForms.Utilities.Extensions;
using System.IO;

namespace JalvaTec.eForms.EPrint.Core.Domain.Configs
{
    public class EPrintConfig
    {
        public EPrintConfig()
        {
            // This default applies unless a caller sets the property afterwards.
            SecondsToAbortThread = 120;
        }

        public virtual string EFormsFolder { get; set; }
        /// <summary>
        /// Path.Combine throws on a null argument, so reading any derived folder before
        /// EFormsFolder is set throws.
        /// </summary>
        public virtual string WorkFolder => Path.Combine(EFormsFolder, "Forms");
        public virtual string FormularyFolder => Path.Combine(WorkFolder, "FRM");
        public virtual string XmlFolder => Path.Combine(WorkFolder, "XML");
        public virtual string NupFolder => Path.Combine(XmlFolder, "NupFiles");
        public virtual string ErrorFolder => Path.Combine(WorkFolder, "ERRO");
        public virtual string UnprocessedFolder => Path.Combine(WorkFolder, "Unprocessed");
        public virtual string PrintedFolder => Path.Combine(WorkFolder, "PRINTED");
        public virtual string PrintToConfirmFolder => Path.Combine(WorkFolder, "printstoconfirm");
        public virtual string TempFolder => Path.Combine(WorkFolder, "FilesToSend");
        public virtual string XmlCaptureFolder => Path.Combine(WorkFolder, "XMLCapture");
        public virtual bool PrintPdfDirect { get; set; }
        public virtual bool ForcePclBuilder { get; set; }
        public virtual string PdfDocCommand { get; set; }
        /// <summary>
        /// This is evaluated from PdfDocCommand on every read rather than stored.
        /// </summary>
        public virtual bool IsPdfDocCommand => PdfDocCommand.NotEmptyNullOrWhiteSpace();
        public virtual string StaticPrinterName { get; set; }
        public virtual bool EnablePrintControlSequence { get; set; }
        public virtual int PrintControlSequenceTimeWait { get; set; }
        public virtual int PrintControlSequenceBytesToCheck { get; set; }
        public virtual int PrintControlSequenceBytesToForm { get; set; }
        public virtual bool EnableXmlCapture { get; set; }
        public virtual bool StopAlert { get; set; }
        public virtual int SecondsToAbortThread { get; set; }
        public virtual bool PdfRepositoryWithoutGhostScript { get; set; }
    }
}
