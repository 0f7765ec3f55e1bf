/*
 * Holds one formulary's data and its parsed PrintCommand, and turns them into what each print path
 * consumes: Ghostscript, LPR and DPS print files built from the PdfFile, and a PclPage built from
 * the command. The PJL header and footer come from the command when it carries them, and otherwise
 * from values set on the formulary; either one makes PrintSeparately true. Register data is merged
 * into one XML document and can be read back as a DataTable. The Get*Print methods read PdfFile
 * and PrintCommand, so both must be set first.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using JalvaTec.eForms.EPrint.Core.Domain.Pdfs;
using JalvaTec.eForms.EPrint.Core.Domain.PrintFiles;
using JalvaTec.eForms.Utilities.Extensions;

namespace JalvaTec.eForms.EPrint.Core.Domain.Formularies
{
    public class PrintFormulary
    {
        /// <summary>
        /// GetPrintName fills this with the document user, a GUID and the index taken from the
        /// group file name.
        /// </summary>
        private static readonly string _printNameFormat = "eFormsP0.{0}_{1}-Forms_{2}";
        private string _documentUser;
        private string _pjlHeaderData;
        private string _pjlFooterData;

        public virtual string Name { get; set; }

        public virtual PrintCommand PrintCommand { get; set; }

        public virtual string PrinterName { get; set; }

        public virtual string WaterMark { get; set; }

        public virtual string DocumentUser
        {
            get
            {
                // A blank user falls back to "FormsUser", which then appears in print names.
                if (this._documentUser.EmptyNullOrWhiteSpace())
                    return "FormsUser";

                return this._documentUser;
            }
            set
            {
                this._documentUser = value;
            }
        }

        public virtual string AutomaticFields { get; set; }

        public virtual string Registers { get; set; }

        public virtual string PdfBase64 { get; set; }

        public virtual string GroupFileName { get; set; }

        public virtual string GroupFilePath { get; set; }

        public virtual byte[] MaskBuffer { get; set; }

        public virtual string PjlHeaderData
        {
            get
            {
                // A headerpjl= value in the command overrides the one assigned here; the setter's
                // value is returned only when the command has none.
                if (this.PrintCommand.PjlHeader.NotEmptyNullOrWhiteSpace())
                    return this.PrintCommand.PjlHeader;
                else
                    return this._pjlHeaderData;
            }
            set
            {
                this._pjlHeaderData = value;
            }
        }

        public virtual string PjlFooterData
        {
            get
            {
                if (this.PrintCommand.PjlFooter.NotEmptyNullOrWhiteSpace())
                    return this.PrintCommand.PjlFooter;
                else
                    return this._pjlFooterData;
            }
            set
            {
                this._pjlFooterData = value;
            }
        }

        public virtual FormularyContentTypeEnum ContentType { get; set; }

        public virtual bool PrintSeparately
        {
            get
            {
                // A header or a footer alone is enough. The check goes through the properties, so
                // values from the command count too.
                return this.PjlHeaderData.NotEmptyNullOrWhiteSpace() || this.PjlFooterData.NotEmptyNullOrWhiteSpace();
            }
        }

        public virtual PdfFile PdfFile { get; set; }

        public virtual DataTable GetRegistersTable()
        {
            var xml = this.BuildXmlDataWithRegisters();

            DataSet dataSet = new DataSet();
            // The XML is encoded as UTF-8 to match its declaration and read into a DataSet. The
            // "register" table is returned, or null when no register element produced one.
            dataSet.ReadXml(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
            return dataSet.Tables["register"];
        }

        public virtual string BuildXmlDataWithRegisters()
        {
            var registerFromAutoFields = this.GetRegisterFromAutomaticFields();
            // Registers and the automatic-field register are joined as raw text inside one root
            // element, so each must already be a well-formed XML fragment.
            var xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                      $"<XMLDataFile>{this.Registers}{registerFromAutoFields}</XMLDataFile>";

            return xml;
        }

        public virtual string GetRegisterFromAutomaticFields()
        {
            var register = string.Empty;
            if (this.AutomaticFields.NotEmptyNullOrWhiteSpace())
            {
                // Everything before the first "<register>" is dropped and the rest is kept.
                // Without that tag, or when the fields are blank, the result is empty.
                var index = this.AutomaticFields.IndexOf("<register>");
                if (index != -1)
                    register = this.AutomaticFields.Remove(0, index);
            }

            return register;
        }

        public virtual string GetPrintName(string extension)
        {
            var printName = string.Empty;
            // A blank group file name yields an empty print name.
            if (this.GroupFileName.NotEmptyNullOrWhiteSpace())
            {
                var groupFile = Path.GetFileNameWithoutExtension(GroupFileName);
                // The index is the second '_'-separated piece of the name without its extension,
                // or the whole name when there is no '_'. For example, "123_456_x.xml" with no
                // PdfFile and the default user gives "eFormsP0.FormsUser_<new guid>-Forms_456"
                // plus the extension, which must include its dot.
                var indexSource = groupFile.Split('_');
                var index = indexSource.Length > 1 ? indexSource[1] : indexSource[0];

                var grupFileName = string.Empty;
                // Using the PdfFile GUID gives the same name on every call; without a PdfFile,
                // each call produces a new GUID.
                if(this.PdfFile != null)
                    grupFileName = this.PdfFile.DocumentGuid;
                else
                    grupFileName = Guid.NewGuid().ToString();

                printName = string.Format(_printNameFormat, this.DocumentUser, grupFileName, index) + extension;
            }

            return printName;
        }

        public virtual GhostScriptPrintFile GetGsPrint()
        {
            var print = new GhostScriptPrintFile();
            print.Landscape = this.PdfFile.Landscape;
            print.PdfBuffer = this.PdfFile.Value;
            print.PdfHeight = this.PdfFile.Height;
            print.PdfWidth = this.PdfFile.Width;
            print.PrintCommand = this.PrintCommand;
            print.PrinterName = this.PrinterName;
            print.PrintName = this.GetPrintName(".pdf");
            return print;
        }

        public virtual LinePrintRemotePrintFile GetLprPrint()
        {
            var print = new LinePrintRemotePrintFile();
            print.PdfBuffer = this.PdfFile.Value;
            // LPR receives the whole raw command text and the PDF's own name rather than a
            // generated print name.
            print.PrintCommand = this.PrintCommand.Command;
            print.PrinterName = this.PrinterName;
            print.PrintName = this.PdfFile.GetPdfName();
            return print;
        }

        public virtual DpsPrintFile GetDpsPrint(string eFormsFolder, string tempFolder)
        {
            var print = new DpsPrintFile(eFormsFolder);
            print.IsDuplex = this.PrintCommand.IsDuplex;
            print.PdfBufer = this.PdfFile.Value;
            print.PrintName = this.PdfFile.GetPdfName();
            print.Pgs = this.PrintCommand.Pgs;
            print.TempFolder = tempFolder;
            return print;
        }

        public virtual Domain.Pcls.PclPage GetPclPage()
        {
            // Only tray, duplex, paper, PJL and position settings are copied; PclData is left
            // unset.
            var print = new Domain.Pcls.PclPage();
            print.IsDuplex = this.PrintCommand.IsDuplex;
            print.IsPaperA5 = this.PrintCommand.IsPaperA5;
            print.PrescribeTray = this.PrintCommand.PrescribeTray;
            print.Tray = this.PrintCommand.Tray;
            print.Duplex = this.PrintCommand.DuplexValue;
            print.PjlFooter = this.PjlFooterData;
            print.PjlHeader = this.PjlHeaderData;
            print.PositionH = this.PrintCommand.PositionH;
            print.PositionV = this.PrintCommand.PositionV;
            return print;
        }

        public virtual bool IsFormularyBin(bool forcePclBuilder)
        {
            // Overlay commands always produce binary output; plain PCL5 does so only when the PCL
            // builder is forced.
            return this.PrintCommand.IsOvl || this.PrintCommand.IsOvlLot || (forcePclBuilder && this.PrintCommand.IsPcl5);
        }

        public virtual string GetFormularyExtension(bool forcePclBuilder)
        {
            // Returned without a leading dot, unlike the argument GetPrintName expects.
            string extension = "pdf";
            if (this.IsFormularyBin(forcePclBuilder))
                extension = "bin";

            return extension;
        }  
    }
}
