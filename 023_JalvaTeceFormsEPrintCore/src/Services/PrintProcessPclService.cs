/*
 * Builds PCL output for a print job and sends it through the Windows spooler. ProcessPclBuilderJob
 * drives PclBuilderService in this order: PJL header, each page's commands and formulary with its
 * XML registers, PJL footer, then the bytes. When any page asks for A5 paper or a horizontal or
 * vertical position, the output is split into page pieces, edited as text and joined again. Failed
 * pages leave a copy of the XML in the error folder, and successful ones can be listed in a print
 * confirmation file. ProcessPclJob sends prebuilt PCL text unchanged.
 */
using log4net;
using JalvaTec.eForms.EPrint.Core.Domain.Configs;
using JalvaTec.eForms.EPrint.Core.Domain.Formularies;
using JalvaTec.eForms.EPrint.Core.Domain.PrintFiles;
using JalvaTec.eForms.EPrint.Core.Services;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.IO;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.Logger.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using JalvaTec.eForms.EPrint.Core.Domain.Pcls;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class PrintProcessPclService
    {
        /// <summary>
        /// ESC (character 27), used to build the PCL escape sequences below.
        /// </summary>
        private static readonly string _splEscRepresentation = ((char)27).ToString();
        /// <summary>
        /// Orientation and paper sequence searched for in each page piece; it is swapped for the
        /// next field only on A5 pages.
        /// </summary>
        private readonly string _splOriginalPaperAndTray = $"&l0O{_splEscRepresentation}&l26A";
        private readonly string _splReplacePaperAndTray = $"&l1O\x1B&l25A"; // 25A for A5
        /// <summary>
        /// Text replaced with the page positions. Its halves "-20u" and "0Z" stay as defaults when
        /// only one position is given.
        /// </summary>
        private readonly string _splOriginalPositions = $"-20u0Z";
        /// <summary>
        /// Used as a Regex pattern to split pages. The trailing "&amp;l" is consumed by the split
        /// and added back by GetListAuxPages.
        /// </summary>
        private readonly string _splPageSeparator = $"\x1B&a0p0h0V\x1B&l";
        #region Properties

        public WinSpoolService PrintService { get; set; }
        public PclBuilderService PclBuilderService { get; set; }
        public IoService IoService { get; set; }
        public EPrintConfig Config { get; set; }
        public ConfirmPrintService ConfirmPrint { get; set; }
        public ILog Log { get; set; } = LogFactoryService.Instance.GetLogger(LogKeys.PrintProcessPclService);

        #endregion Properties

        public PrintProcessPclService(EPrintConfig config)
        {
            this.Config = config;
            this.PrintService = new WinSpoolService();
            this.PclBuilderService = new PclBuilderService();
            this.IoService = new IoService();
            this.ConfirmPrint = new ConfirmPrintService();
        }

        public virtual void ProcessPclBuilderJob(PclBuilderJob jobBuilder, PrintFormulary formulary, bool confirmPrint, string xmlFilePath)
        {
            var job = PclBuilderService.CreateJob();

            if (jobBuilder.PjlSelector.PjlHeader.NotEmptyNullOrWhiteSpace())
                PclBuilderService.AddCommand(job, jobBuilder.PjlSelector.PjlHeader);

            // Holds the group file names of pages that added successfully; it is filled only when
            // confirmation is requested.
            var groupFileNameProcessed = new List<string>();

 

            foreach (var jobBuilderPage in jobBuilder.Pages)
            {
                if (jobBuilderPage.Commands.NotEmptyNullOrWhiteSpace())
                    PclBuilderService.AddCommand(job, jobBuilderPage.Commands);

                var xmlRegisters = jobBuilderPage.GetXmlDataRegistersFormated();
                var result = PclBuilderService.AddFormulary(job, jobBuilderPage.MaskBuffer, xmlRegisters, formulary.Name);

                // A failed page is skipped and the loop moves on to the next page; the job is
                // still printed with the pages that succeeded.
                if (!result)
                {
                    var fileNameOnly = Path.GetFileNameWithoutExtension(formulary.GroupFileName);
                    Log.Debug("Não foi possível adicionar o formulário na impressão.");
                    if (IoService.VerifyFileNameDuplicity(Config.ErrorFolder, fileNameOnly, "xml") == fileNameOnly) // Não há arquivo registrado.
                    {
                        Log.Debug("Será armazenado uma cópia do XMLData no diretório de erro. O processo continuará com o próximo formulário.");
                        IoService.CopyFile(xmlFilePath,
                            Config.ErrorFolder,
                            fileNameOnly,
                            "xml");
                    }
                }
                else
                {
                    if (confirmPrint)
                        groupFileNameProcessed.Add(jobBuilderPage.GroupFileName);
                        
                }
            }

            if (jobBuilder.PjlSelector.PjlFooter.NotEmptyNullOrWhiteSpace())
                PclBuilderService.AddCommand(job, jobBuilder.PjlSelector.PjlFooter);

            var data = PclBuilderService.GetBytes(job);

            if (PagesIsA5AndHasPositions(jobBuilder))
            {
                // Must implement a transformation on the orientation based in the forms. A5 paper size is represented by bits 15-27 instead of library default at 2.
                var asciiString = data.ConvertToString();
                // Editing works on a char-per-byte string, so every piece maps back to the same
                // bytes when it is converted again.
                var auxPages = GetListAuxPages(asciiString);
                var newList = new List<string>(auxPages);
                // step 2 iterate on pages
                int i = 0;
                int piece = -1;
                // Pieces in front of the pages, such as a PJL header piece, are not matched to
                // pages. With 5 pieces and 3 pages, pieces 0 and 1 are skipped and piece 2 pairs
                // with page 0.
                int leadingPieces = Math.Max(0, auxPages.Count - jobBuilder.Pages.Count);
                foreach (var asciiPage in auxPages)
                {
                    piece++;
                    // Skipped pieces still advance piece but not i, so i counts only the pieces
                    // that were paired with a page.
                    if (string.IsNullOrEmpty(asciiPage) || asciiPage.Length < 10 || piece < leadingPieces)
                    {
                        continue;
                    }

                    // i indexes jobBuilder.Pages, while piece indexes both auxPages and newList.
                    bool isA5 = jobBuilder.Pages[i].isPaperA5;

                    if (isA5)
                    {
                        newList[piece] = auxPages[piece].Replace(_splOriginalPaperAndTray, _splReplacePaperAndTray);
                    }
                    //else ignores this page, because it's not A5.

                    // Definir posições H e V
                    if (!string.IsNullOrEmpty(jobBuilder.Pages[i].PositionH) && !string.IsNullOrEmpty(jobBuilder.Pages[i].PositionV))
                    {
                        // With both positions, the whole "-20u0Z" becomes PositionH followed by
                        // PositionV. With only PositionH, the text becomes PositionH + "0Z". With
                        // only PositionV, it becomes "-20u" + PositionV.
                        newList[piece] = newList[piece].Replace(_splOriginalPositions, $"{jobBuilder.Pages[i].PositionH}{jobBuilder.Pages[i].PositionV}");
                    }
                    else if (!string.IsNullOrEmpty(jobBuilder.Pages[i].PositionH))
                    {
                        newList[piece] = newList[piece].Replace(_splOriginalPositions, jobBuilder.Pages[i].PositionH + "0Z");

                    }
                    else if (!string.IsNullOrEmpty(jobBuilder.Pages[i].PositionV))
                    {
                        newList[piece] = newList[piece].Replace(_splOriginalPositions, "-20u" + jobBuilder.Pages[i].PositionV);
                    }

                    // Rebuilt from the whole newList on every pass, so the last pass carries all
                    // edits. ESC&a0p0h0V ESC goes before each piece, and the piece supplies the
                    // "&l" that completes the separator. If every piece is skipped, asciiString
                    // stays the unedited output.
                    asciiString = _splEscRepresentation + "&a0p0h0V" + _splEscRepresentation +
                        string.Join(_splEscRepresentation + "&a0p0h0V" + _splEscRepresentation, newList);
                    i++;
                }

                // Converted back only once, after all pages are edited.
                data = asciiString.ConvertToByte();

            }

            var name = formulary.GetPrintName(".pcl");
            var winSpoolPrintFile = new WinSpoolPrintFile(formulary.PrinterName, name, data);
            PrintService.SendFileToPrinter(winSpoolPrintFile);

            if (confirmPrint)
            {
                // The confirmation lists only the pages that succeeded, under the same print name
                // sent to the spooler.
                ConfirmPrint.CreatePrintConfirmFile(groupFileNameProcessed, name, Config.PrintToConfirmFolder);
            }

            // The native job is released only after its bytes were copied and sent.
            PclBuilderService.DeleteJob(job);
        }

        /// <summary>
        /// Splits on the separator pattern, drops blank pieces and puts back the "&amp;l" that the
        /// split removed from the start of each piece.
        /// </summary>
        private List<string> GetListAuxPages(string pclData)
        {
            List<string> list = Regex.Split(pclData, _splPageSeparator)
                .OfType<string>()
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => "&l" + x)
                .ToList();

            return list;
        }
        /// <summary>
        /// Maps each byte to the char with the same code (0–255), so no text encoding is applied.
        /// </summary>
        public string ConvertByteArrayString(byte[] byteArray)
        {
            char[] asciiChars = new char[byteArray.Length];
            for (int i = 0; i < asciiChars.Length; i++)
            {
                asciiChars[i] = (char)byteArray[i];
            }
            return new string(asciiChars);
        }

        /// <summary>
        /// Each char is cast to byte, which keeps only the low 8 bits; chars above 255 do not
        /// round-trip.
        /// </summary>
        public byte[] ConvertStringByteArray(string data)
        {
            char[] chars = data.ToCharArray();
            byte[] bytes = new byte[chars.Length];
            for (int i = 0; i < chars.Length; i++)
            {
                bytes[i] = (byte)chars[i];
            }
            return bytes;
        }

        /// <summary>
        /// True when any page needs A5 or has either position set; this decides whether the text
        /// rewrite runs.
        /// </summary>
        private bool PagesIsA5AndHasPositions(PclBuilderJob jobBuilder)
        {
            return jobBuilder.Pages.Exists(x => x.isPaperA5) ||
                jobBuilder.Pages.Exists(x => x.PositionH.NotEmptyNullOrWhiteSpace()) ||
                jobBuilder.Pages.Exists(x => x.PositionV.NotEmptyNullOrWhiteSpace());
        }

        /// <summary>
        /// No page editing is done here: the job's PCL text is converted to bytes and spooled under
        /// the formulary's printer.
        /// </summary>
        public virtual void ProcessPclJob(PclJob pclJob, PrintFormulary formulary)
        {
            var name = formulary.GetPrintName(".pcl");
            var jobStringPcl = pclJob.GetJobPclData();
            var data = jobStringPcl.ConvertToByte();
            var winSpoolPrintFile = new WinSpoolPrintFile(formulary.PrinterName, name, data);
            PrintService.SendFileToPrinter(winSpoolPrintFile);
        }
    }
}
