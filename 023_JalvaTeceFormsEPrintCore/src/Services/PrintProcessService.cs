/*
 * Sends formularies to their print outputs. PCL jobs are built either from mask buffers with XML
 * registers or from rendered PDFs. Other outputs are direct Ghostscript PDF printing, DPS, LPR,
 * merged PDF files, and XML envelopes carrying base64 PDF or PCL. Each Process method returns at
 * once on an empty list, and several build either one job per formulary or one combined job,
 * depending on the group's PrintSeparately flag. The methods that read PdfFile expect
 * GenerateFormulariesPdf to have filled it first; ProcessNup calls it itself. Collaborating
 * services are settable properties created in the constructor.
 */
#region using directives
using JalvaTec.eForms.EPrint.Core.Domain.Configs;
using JalvaTec.eForms.EPrint.Core.Domain.Formularies;
using JalvaTec.eForms.EPrint.Core.Domain.Pcls;
using JalvaTec.eForms.EPrint.Core.Domain.Pdfs;
using JalvaTec.eForms.EPrint.Core.Domain.PrintFiles;
using JalvaTec.eForms.EPrint.Core.Domain.Xmls;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.IO;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.Logger.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using iTextSharp.text.pdf;
using iTextSharp.text;
using log4net;
using JalvaTec.eForms.EPrint.Core.DTO;
#endregion

namespace JalvaTec.eForms.EPrint.Core.Services
{
    /// <summary>
    /// Every method is virtual, and the class keeps no per-call state; its properties hold only
    /// configuration, services and the logger.
    /// </summary>
    public class PrintProcessService
    {
        #region Properties

        public GeneratePdfService PdfService { get; set; }
        public GhostScriptService GsService { get; set; }
        public WinSpoolService PrintService { get; set; }
        public LinePrintRemoteService LprService { get; set; }
        public DpsService DpsService { get; set; }
        public IoService IoService { get; set; }
        /// <summary>
        /// Supplies TempFolder, ErrorFolder, EFormsFolder, PrintToConfirmFolder and
        /// ForcePclBuilder, which the methods below read directly, so it must be set before any of
        /// them run.
        /// </summary>
        public EPrintConfig Config { get; set; }
        public WindowsRegistryService RegistryService { get; set; }
        public PrintProcessPclService ProcessPcl { get; set; }
        public ConfirmPrintService ConfirmPrint { get; set; }
        /// <summary>
        /// Created at construction from the shared logger factory under the PrintProcessService
        /// key.
        /// </summary>
        public ILog Log { get; set; } = LogFactoryService.Instance.GetLogger(LogKeys.PrintProcessService);
        #endregion

        #region Constructor

        /// <summary>
        /// The config is stored and also handed to the PCL processor; every other service is built
        /// with no arguments and can be swapped afterwards through its property.
        /// </summary>
        public PrintProcessService(EPrintConfig config)
        {
            Config = config;
            ProcessPcl = new PrintProcessPclService(config);
            PdfService = new GeneratePdfService();
            GsService = new GhostScriptService();
            PrintService = new WinSpoolService();
            LprService = new LinePrintRemoteService();
            DpsService = new DpsService();
            IoService = new IoService();
            RegistryService = new WindowsRegistryService();
            ConfirmPrint = new ConfirmPrintService();
            
        }

        #endregion

        #region Methods

        /// <summary>
        /// Overlay path: pages are built from the formulary's mask buffer plus its XML data
        /// registers, not from a PDF. With PrintSeparately, each formulary becomes its own job.
        /// Otherwise all formularies share one job that carries only the group PJL data.
        /// </summary>
        public virtual void ProcessPcl5Ovl(PrintGroup group, List<PrintFormulary> formularies, string xmlFilePath)
        {
            if (!formularies.Any())
                return;

            if (group.PrintSeparately)
            {
                foreach (var formulary in formularies)
                {
                    // The five-argument selector receives both the formulary's and the group's PJL
                    // header and footer, together with the formulary's own PrintSeparately flag.
                    var pjlSelector = new PjlSelector(formulary.PrintSeparately, formulary.PjlHeaderData, formulary.PjlFooterData, group.PjlHeaderData, group.PjlFooterData);
                    var job = new PclBuilderJob(pjlSelector);
                    var page = new PclBuilderPage
                    {
                        Commands = formulary.PrintCommand.GetOrderedCommands(),
                        MaskBuffer = formulary.MaskBuffer,
                        XmlDataRegisters = formulary.BuildXmlDataWithRegisters(),
                        isPaperA5 = formulary.PrintCommand.IsPaperA5,
                        PositionH = formulary.PrintCommand.PositionH,
                        PositionV = formulary.PrintCommand.PositionV
                    };
                    job.Pages.Add(page);
                    ProcessPcl.ProcessPclBuilderJob(job, formulary, false, xmlFilePath);

                }
            }
            else
            {
                var pjlSelector = new PjlSelector(group.PjlHeaderData, group.PjlFooterData);
                var job = new PclBuilderJob(pjlSelector);
                foreach (var formulary in formularies)
                {
                    var page = new PclBuilderPage
                    {
                        Commands = formulary.PrintCommand.GetOrderedCommands(),
                        MaskBuffer = formulary.MaskBuffer,
                        XmlDataRegisters = formulary.BuildXmlDataWithRegisters(),
                        isPaperA5 = formulary.PrintCommand.IsPaperA5,
                        PositionH = formulary.PrintCommand.PositionH,
                        PositionV = formulary.PrintCommand.PositionV
                    };

                    job.Pages.Add(page);
                }


                // The combined job is handed over with the last formulary as its context; Last()
                // cannot throw here because the empty case returned earlier.
                var lastFormulary = formularies.Last();
                // The false flag distinguishes this call from the lot variant, which passes true
                // for the same job type.
                ProcessPcl.ProcessPclBuilderJob(job, lastFormulary, false, xmlFilePath);
                
            }
        } 

        /// <summary>
        /// Produces one Ghostscript print per formulary; the temp folder is set on each print file
        /// before it is sent.
        /// </summary>
        public virtual void ProcessPrintPdfDirect(List<PrintFormulary> formularies)
        {
            if (!formularies.Any())
                return;

            foreach (var formulary in formularies)
            {
                var gsPrintFile = formulary.GetGsPrint();
                gsPrintFile.TempFolder = Config.TempFolder;
                GsService.SendPdfToPrinter(gsPrintFile);
            }
        }

        /// <summary>
        /// Each DPS print file is built with both the eForms folder and the temp folder from the
        /// config.
        /// </summary>
        public virtual void ProcessDps(List<PrintFormulary> formularies)
        {
            if (!formularies.Any())
                return;

            foreach (var formulary in formularies)
            {
                var dpsPrintFile = formulary.GetDpsPrint(Config.EFormsFolder, Config.TempFolder);
                DpsService.Process(dpsPrintFile);
            }
        }

        /// <summary>
        /// Sends one LPR submission per formulary, with the temp folder set on each file first.
        /// </summary>
        public virtual void ProcessLpr(List<PrintFormulary> formularies)
        {
            if (!formularies.Any())
                return;

            foreach (var formulary in formularies)
            {
                var lprPrintFile = formulary.GetLprPrint();
                lprPrintFile.TempFolder = Config.TempFolder;
                LprService.Send(lprPrintFile);
            }
        }

        /// <summary>
        /// Merges every formulary's PDF page by page into one temp file, then passes it to the
        /// compressor with the repository path. The repository path and the file name come from the
        /// first formulary only. Formularies without PDF bytes are logged and skipped. For example,
        /// inputs of 2 pages, none and 3 pages give a 5-page file.
        /// </summary>
        public virtual void ProcessPdfRepository(List<PrintFormulary> formularies)
        {
            if (!formularies.Any())
                return;

            Log.Debug($"Iniciando o processamento dos formulários que tem o comando PdfRepository. Quantidade de formulários {formularies.Count}");

            var pdfRepositoryPath = formularies[0].PrintCommand.PdfRepositoryPath;
            var newPdfFileName = formularies[0].PdfFile.GetPdfName();
            var newPdfFilePath = Path.Combine(Config.TempFolder, newPdfFileName + ".pdf");
            var pagesAdded = 0;

            // FileMode.Create overwrites any temp file that already has the same name.
            using (var fs = new FileStream(newPdfFilePath, FileMode.Create))
            {
                var document = new iTextSharp.text.Document();
                var copy = new PdfCopy(document, fs);
                document.Open();

                foreach (var formulary in formularies)
                {
                    if (formulary.PdfFile.Value != null)
                    {
                        // The bytes are wrapped and copied straight back with ToArray, so the
                        // reader works on a byte array.
                        var ms = new MemoryStream(formulary.PdfFile.Value,true);
                        using (var reader = new PdfReader(ms.ToArray()))
                        {
                            // iTextSharp numbers pages from 1, so the loop runs from 1 to
                            // NumberOfPages inclusive.
                            for (var pageNumber = 1; pageNumber <= reader.NumberOfPages; pageNumber++)
                            {
                                copy.AddPage(copy.GetImportedPage(reader, pageNumber));
                                pagesAdded++;
                            }
                        }
                    }
                    else
                    {
                        Log.Debug($"Não foi possivel gravar o pdf no repositório {formulary.PrintCommand.PdfRepositoryPath} pois o mesmo não foi gerado corretamente. FormName {formulary.Name}. GroupName {formulary.GroupFileName}");
                    }

                }

                if (pagesAdded > 0)
                {
                    document.Close();
                    document.Dispose();
                }
            }

            // When no page was copied, compression is skipped and nothing reaches the repository.
            if (pagesAdded == 0)
                return;

            // The merged file is referred to only by its base name and the temp folder, so
            // newPdfFileName must match the name used when the file was created above.
            GsService.CompressPdf(pdfRepositoryPath, Config.TempFolder, newPdfFileName);

        }

        /// <summary>
        /// The target comes from the first formulary's PdfDocFilePath after its name placeholders
        /// are resolved. For a resolved path of C:\out\doc.pdf, the folder is C:\out and the name
        /// is doc. All PDFs are joined in list order and written only if the join succeeds. A
        /// failed join is not logged.
        /// </summary>
        public virtual void ProcessPdfDoc(List<PrintFormulary> formularies)
        {
            if (!formularies.Any())
                return;

            Log.Debug($"Iniciando o processamento dos formulários que tem o comando PdfDoc. Quantidade de formulários que serão unidos {formularies.Count}");

            var formulary = formularies.First();
            var command = formulary.PrintCommand;
            var filePath = command.ReplacePdfNameData(command.PdfDocFilePath);
            var folderPath = Path.GetDirectoryName(filePath);
            var newGroupFileName = Path.GetFileNameWithoutExtension(filePath);
            var allPdfContent = formularies.Select(x => x.PdfFile.Value).ToList();
            var pdfFile = PdfService.JoinPdfPages(allPdfContent);

            if (pdfFile.Sucess)
            {
                GsService.CompressPdf(folderPath, Config.TempFolder, newGroupFileName, pdfFile);
            }
        }

        /// <summary>
        /// Joins the PDFs and compresses the result in the temp folder. The compressed bytes are
        /// then wrapped in an XML envelope marked PDF and written as an .xml file to the first
        /// formulary's PrtDataFilePath.
        /// </summary>
        public virtual void ProcessPrtDataPdf(PrintGroup group, List<PrintFormulary> formularies)
        {
            if (!formularies.Any())
                return;

            Log.Debug($"Iniciando o processamento dos formulários que tem o comando PrtData. Quantidade de formulários que serão unidos em um pdf {formularies.Count}");

            var formulary = formularies.First();
            var command = formulary.PrintCommand;
            var folderPath = command.PrtDataFilePath;


            // The envelope's file name depends on the first formulary's printer name.
            var newXmlFileName = command.GetPrtDataXmlDataName(formulary.PrinterName);

            var allPdfContent = formularies.Select(x => x.PdfFile.Value).ToList();
            var pdfFile = PdfService.JoinPdfPages(allPdfContent);

            if (pdfFile.Sucess)
            {
                var compressedPdf = GsService.CompressPdf(Config.TempFolder, Config.TempFolder, pdfFile);
                var xmlData = BuildXmlDataFile(group, formulary, newXmlFileName, compressedPdf, "PDF");
                // WriteFile takes the extension separately, so the extension is stripped from the
                // generated name and "xml" is supplied instead.
                IoService.WriteFile(folderPath, Path.GetFileNameWithoutExtension(newXmlFileName), "xml", xmlData);
            }
        }

        /// <summary>
        /// Follows the same steps as ProcessPrtDataPdf, but converts the compressed PDF to PCL with
        /// Ghostscript, using the first formulary's device and resolution, before wrapping it as
        /// PCL.
        /// </summary>
        public virtual void ProcessPrtDataPcl(PrintGroup group, List<PrintFormulary> formularies)
        {
            if (!formularies.Any())
                return;

            Log.Debug($"Iniciando o processamento dos formulários que tem o comando PrtData. Quantidade de formulários que serão unidos em um pcl {formularies.Count}");

            var formulary = formularies.First();
            var command = formulary.PrintCommand;
            var folderPath = command.PrtDataFilePath;

            var newXmlFileName = command.GetPrtDataXmlDataName(formulary.PrinterName);

            var allPdfContent = formularies.Select(x => x.PdfFile.Value).ToList();
            var pdfFile = PdfService.JoinPdfPages(allPdfContent);

            if (pdfFile.Sucess)
            {
                var compressedPdf = GsService.CompressPdf(Config.TempFolder, Config.TempFolder, pdfFile);

                var pclRequest = new PclGeneratorParameters();
                pclRequest.WorkFolder = Config.TempFolder;
                pclRequest.PdfBuffer = compressedPdf;
                pclRequest.Device = command.Device;
                pclRequest.Resolution= command.Resolution;
                // This must run after PdfBuffer is assigned, because the orientation is read from
                // that buffer.
                pclRequest.ExtractLandscapeFromPdf();

                var pclResponse = GsService.GeneratePcl(pclRequest);
                var xmlData = BuildXmlDataFile(group, formulary, newXmlFileName, pclResponse.ConvertToByte(), "PCL");

                IoService.WriteFile(folderPath, Path.GetFileNameWithoutExtension(newXmlFileName), "xml", xmlData);
            }

        }

        /// <summary>
        /// Builds the whole group, including any null group or empty formulary list handled at the
        /// top, into a single overlay job with group PJL data only. Unlike ProcessPcl5Ovl, each
        /// page records its GroupFileName, and the job is submitted with the lot flag set to true.
        /// </summary>
        public virtual void ProcessPcl5OvlLot(PrintGroup group, string xmlFilePath)
        {
            if (group == null || group.Formularies.Count <= 0)
                return;

            Log.Debug($"Iniciando a montagem da impressão do grupo {group.FileName} de Pcl5OvlLot com {group.Formularies.Count} formulários.");

            var pjlSelector = new PjlSelector(group.PjlHeaderData, group.PjlFooterData);
            var job = new PclBuilderJob(pjlSelector);
            foreach (var formulary in group.Formularies)
            {
                var page = new PclBuilderPage();
                page.GroupFileName = formulary.GroupFileName;
                page.Commands = formulary.PrintCommand.GetOrderedCommands();
                page.MaskBuffer = formulary.MaskBuffer;
                page.XmlDataRegisters = formulary.BuildXmlDataWithRegisters();
                page.isPaperA5 = formulary.PrintCommand.IsPaperA5;
                page.PositionH = formulary.PrintCommand.PositionH;
                page.PositionV = formulary.PrintCommand.PositionV;

                job.Pages.Add(page);
            }


            // As in ProcessPcl5Ovl, the last formulary serves as the context for the whole job.
            var lastFormulary = group.Formularies.Last();
            ProcessPcl.ProcessPclBuilderJob(job, lastFormulary, true, xmlFilePath);
        }

        /// <summary>
        /// Renders the PDFs, joins those that exist, compresses them and applies n-up. The result
        /// is converted to PCL and spooled as one file to the first formulary's printer. A confirm
        /// file is then written that links every included group to that spool name. Nothing is
        /// printed or confirmed if the join fails.
        /// </summary>
        public virtual void  ProcessNup(List<PrintFormulary> formularies)
        {
            if (!formularies.Any())
                return;


            Log.Debug($"Iniciando o processamento dos formulários que tem o comando Nup. Quantidade de formulários que serão unidos em um pdf {formularies.Count}");

            // PDFs are generated here rather than by the caller, honouring the configured
            // ForcePclBuilder setting.
            GenerateFormulariesPdf(formularies, Config.ForcePclBuilder);

            var formulary = formularies.First();
            var command = formulary.PrintCommand;
            // Generation may leave PdfFile unset for binary formularies or for missing masks, so
            // those are filtered out before joining.
            var allPdfContent = formularies.Where(x => x.PdfFile != null).Select(x => x.PdfFile.Value).ToList();
            var allPdf = PdfService.JoinPdfPages(allPdfContent);

            if (allPdf.Sucess)
            {
                var compressedPdf = GsService.CompressPdf(Config.TempFolder, Config.TempFolder, allPdf);
                var nupedPdf = PdfService.NupPdf(compressedPdf);
                var pclRequest = new PclGeneratorParameters();
                pclRequest.WorkFolder = Config.TempFolder;
                pclRequest.PdfBuffer = nupedPdf;
                pclRequest.Device = command.Device;
                pclRequest.Resolution = command.Resolution;
                // Orientation is taken from the n-up PDF, not the originals, because n-up can
                // change it.
                pclRequest.ExtractLandscapeFromPdf();
                
                var pclResponse = GsService.GeneratePcl(pclRequest);

                // The same spool file name goes to the printer and into the confirm file, which
                // ties the two together.
                var winSpoolFileName = formulary.GetPrintName(".pcl");
                var fileToPrint = new WinSpoolPrintFile(formulary.PrinterName, winSpoolFileName, pclResponse.ConvertToByte());
                PrintService.SendFileToPrinter(fileToPrint);

                // The confirm file lists every group with a PDF against the one spool file name,
                // because they were all printed as a single job.
                var groupFileNames = formularies.Where(x => x.PdfFile != null).Select(x => x.GroupFileName).ToList();
                ConfirmPrint.CreatePrintConfirmFile(groupFileNames, winSpoolFileName, Config.PrintToConfirmFolder);
            }
        }

        /// <summary>
        /// PDF-based PCL path: each formulary's PDF becomes PCL pages through BuildPclPages.
        /// Formularies without a PdfFile are skipped in both modes. With PrintSeparately, each
        /// formulary is its own job; otherwise one job with group PJL data holds all pages.
        /// </summary>
        public virtual void ProcessPcl5(PrintGroup group, List<PrintFormulary> formularies)
        {
            if (!formularies.Any())
                return;

            if (group.PrintSeparately)
            {
                foreach (var formulary in formularies)
                {
                    if (formulary.PdfFile != null)
                    {
                        var pclList = BuildPclPages(formulary);
                        var pjlSelector = new PjlSelector(formulary.PrintSeparately, formulary.PjlHeaderData, formulary.PjlFooterData, group.PjlHeaderData, group.PjlFooterData);
                        var job = new PclJob(pjlSelector);
                        job.Pages.AddRange(pclList);
                        ProcessPcl.ProcessPclJob(job, formulary);

                    }


                }
            }
            else
            {
                var pjlSelector = new PjlSelector(group.PjlHeaderData, group.PjlFooterData);
                var job = new PclJob(pjlSelector);
                foreach (var formulary in formularies)
                {
                    if (formulary.PdfFile != null)
                    {
                        var pclList = BuildPclPages(formulary);
                        job.Pages.AddRange(pclList);
                    }

                }


                // The last formulary is passed as job context even when it had no PdfFile and so
                // added no pages.
                var lastFormulary = formularies.Last();
                ProcessPcl.ProcessPclJob(job, lastFormulary);
            }


        }
        
        /// <summary>
        /// Converts one formulary's PDF into PclPage objects. A duplex PDF with more than one page
        /// is split and converted page by page; anything else is converted in one piece. For
        /// example, a duplex 3-page PDF yields 3 entries, while a simplex 3-page PDF yields 1.
        /// </summary>
        public virtual List<PclPage> BuildPclPages(PrintFormulary formulary)
        {
            var pclPages = new List<PclPage>();
            var pclRequest = new PclGeneratorParameters()
            {
                WorkFolder = Config.TempFolder,
                Device = formulary.PrintCommand.Device,
                Landscape = formulary.PdfFile.Landscape,
                Resolution = formulary.PrintCommand.Resolution
            };

            // The split happens only when both conditions hold; a single-page duplex PDF takes the
            // single-conversion branch.
            if (formulary.PrintCommand.IsDuplex && formulary.PdfFile.NumberOfPages > 1)
            {
                var splitedPdf = PdfService.DetachPdfPages(formulary.PdfFile.Value);
                foreach (var pdfPageBuffer in splitedPdf)
                {
                    // The same request object is reused, and only PdfBuffer changes between
                    // iterations.
                    pclRequest.PdfBuffer = pdfPageBuffer;
                    var pclValue = GsService.GeneratePcl(pclRequest);
                    // A page object is requested for every converted buffer, and its PCL data is
                    // set from that buffer's conversion.
                    var pclPage = formulary.GetPclPage();
                    pclPage.PclData = pclValue;
                    pclPages.Add(pclPage);
                }
            }
            else
            {
                pclRequest.PdfBuffer = formulary.PdfFile.Value;
                var pclValue = GsService.GeneratePcl(pclRequest);
                var pclPage = formulary.GetPclPage();
                pclPage.PclData = pclValue;
                pclPages.Add(pclPage);
            }

            return pclPages;
        }

        /// <summary>
        /// Fills the DTO with the group's PJL data and the formulary's user and printer, using the
        /// fixed title "No Name" and the given content type. The content goes in base64 into a body
        /// attribute named Content; for example, bytes 1, 2, 3 become "AQID". The serialized text
        /// is then returned.
        /// </summary>
        public virtual string BuildXmlDataFile(PrintGroup group, PrintFormulary formulary, string newGroupFileName, byte[] content, string contentType)
        {
            var xmlData = string.Empty;
            var xmlDataFile = new XmlDataFileDTO();
            xmlDataFile.Groups.FileName = newGroupFileName;
            xmlDataFile.Groups.PjlFooterData = group.PjlFooterData;
            xmlDataFile.Groups.PjlHeaderData = group.PjlHeaderData;
            xmlDataFile.Groups.XmlHead.DocumentTitle = "No Name";
            xmlDataFile.Groups.XmlHead.DocumentUser = formulary.DocumentUser;
            xmlDataFile.Groups.XmlHead.PrinterName = formulary.PrinterName;
            xmlDataFile.Groups.XmlHead.ContentType = contentType;
            xmlDataFile.Groups.XmlBody.Attribute = "Content";
            xmlDataFile.Groups.XmlBody.ValueStr = Convert.ToBase64String(content);
            xmlData = xmlDataFile.Serialize();
            // The result is the serialized DTO preceded by an XML declaration that names utf-8.
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + xmlData;
        }

        /// <summary>
        /// Fills PdfFile according to the content type. Formularies that IsFormularyBin reports as
        /// binary are left untouched. XML formularies are rendered from their mask, registers table
        /// and watermark. All other formularies are decoded from PdfBase64. In each generated case,
        /// the group file name is copied onto the result.
        /// </summary>
        public virtual void GenerateFormulariesPdf(List<PrintFormulary> formularies, bool forcePclBuilder)
        {
            foreach (var formulary in formularies)
            {
                // No PDF is produced for binary formularies; their PdfFile stays as it was.
                if (formulary.IsFormularyBin(forcePclBuilder))
                {
                }
                else if (formulary.ContentType == FormularyContentTypeEnum.Xml)
                {
                    if (formulary.MaskBuffer != null)
                    {
                        var registersTable = formulary.GetRegistersTable();
                        var pdfFile =
                            PdfService.GeneratePdf(formulary.MaskBuffer, registersTable, formulary.WaterMark, formulary.Name);
                        pdfFile.GroupFileName = formulary.GroupFileName;

                        // The result is assigned even when generation fails, so later steps see
                        // Sucess false instead of a missing file.
                        formulary.PdfFile = pdfFile;

                        // On a failed render that still produced FDF data, the FDF is written to
                        // the error folder under the PDF's name with an fdf extension.
                        if (!pdfFile.Sucess && pdfFile.FdfData != null)
                        {
                            var pdfName = pdfFile.GetPdfName();
                            IoService.WriteFile(Config.ErrorFolder, pdfName, "fdf", pdfFile.FdfData);
                        }
                    }
                    else
                    {
                        // When the mask is missing, only a debug entry is written and PdfFile is
                        // not set.
                        Log.Debug($"Não foi possível gerar o Pdf do grupo {formulary.GroupFileName}, pois o formulário {formulary.Name} não foi encontrado.");
                    }
                }
                else
                {
                    formulary.PdfFile = PdfService.GeneratePdf(formulary.PdfBase64);
                    formulary.PdfFile.GroupFileName = formulary.GroupFileName;
                }


            }
        }

        /// <summary>
        /// Returns null in two cases. Empty or whitespace content is logged, and the file stays in
        /// place. Any exception while reading or parsing is logged, the file is moved to the error
        /// folder under the same name and extension, and null is returned.
        /// </summary>
        public virtual XmlData LoadXmlDataFile(string xmlFilePath)
        {
            try
            {
                var fileContent = IoService.ReadText(xmlFilePath);

                if (fileContent.EmptyNullOrWhiteSpace())
                {
                    Log.Error($"Não foi possivél carregar o conteúdo do arquivo {xmlFilePath}. O mesmo não existe ou está vazio.");
                    return null;
                }

                var xmlData = new XmlData(fileContent, xmlFilePath, Config);
                return xmlData;
            }
            catch (Exception ex)
            {
                Log.Error($"Erro ao carregar o XmlData do arquivo {xmlFilePath}. Detalhes: {ex.FormatExceptionMsg()}");

                // The move is attempted only if the file still exists, so a missing file produces
                // just the log entry.
                if (IoService.FileExists(xmlFilePath))
                    IoService.MoveFile(xmlFilePath, Config.ErrorFolder, Path.GetFileNameWithoutExtension(xmlFilePath), Path.GetExtension(xmlFilePath));

                return null;
            }
        }

        /// <summary>
        /// Advances the dynamic tray at most once per call, not once per formulary. The last tray
        /// for the printer thread is read from the registry, and the next tray is computed from the
        /// first matching command. The same new tray is applied to every dynamic-tray formulary in
        /// every group, and then it is stored for the next call.
        /// </summary>
        public virtual void ReplaceDynamicTray(string printerThreadName, List<PrintGroup> groups)
        {
            var anyFormularyUsesDynamicTray = groups.Exists(x => x.AnyFormularyUseDynamicTray);
            if (anyFormularyUsesDynamicTray)
            {
                var lastTray = RegistryService.GetLastDynamicTray(printerThreadName);
                // The template is the first dynamic-tray formulary in the first flagged group;
                // this relies on a flagged group containing at least one formulary with
                // UseDynamicTray.
                var templateCommand = groups.Find(x => x.AnyFormularyUseDynamicTray).Formularies.Find(y => y.PrintCommand.UseDynamicTray).PrintCommand;
                var newTray = templateCommand.GetNextDynamicTray(lastTray);

                foreach (var group in groups)
                {
                    if (group.AnyFormularyUseDynamicTray)
                    {
                        foreach (var formulary in group.Formularies)
                        {
                            if(formulary.PrintCommand.UseDynamicTray)
                                formulary.PrintCommand.ReplaceDynamicTray(newTray);
                        }
                            
                    }
                }

                // The tray is saved only after all replacements, so the registry value and the
                // trays applied in this call match.
                RegistryService.SetLastDynamicTray(printerThreadName, newTray);
            }
        }

        #endregion
    }
}
