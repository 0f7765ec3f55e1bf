/*
 * Exercises the ePrint code four ways: the folder watcher turning a dropped job XML into an
 * archived PDF, the platform generation service filling a mask from an XML string, the PDF
 * generator filling a field inside a summary block, and the parsing of a print command's RawData
 * options. Each test builds its own one-field mask with MaskWithField, so no form file has to
 * exist beforehand. Only the watcher test writes the registry keys, and it does so before asking
 * ConfigService for the config it then uses.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using iTextSharp.text;
using iTextSharp.text.pdf;
using JalvaTec.eForms.EPrint.Core.Domain.Configs;
using JalvaTec.eForms.EPrint.Core.Domain.Formularies;
using JalvaTec.eForms.EPrint.Core.Services;
using JalvaTec.eForms.Utilities.WindowsComponents;
using Microsoft.Win32;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// 023/057 ePrint (T6): a print job dropped in the XML folder is filled into its form mask and
    /// archived as a PDF through Ghostscript (stubs/Ghostscript hands on to Debian's gs).
    /// </summary>
    // Mono's registry is not safe for two threads opening and closing one key at once: the tests
    // that write HKLM\...\eForms\Forms run one after the other.
    [Collection("Forms registry")]
    public class EPrintTests
    {
        /// <summary>
        /// SystemExit is overridden to do nothing, so if the watcher calls it through
        /// ComponentService, the test process keeps running.
        /// </summary>
        private class StayAlive : WindowsComponentsService
        {
            public override void SystemExit() { }
        }

        /// <summary>
        /// Walks up from the test binaries' folder one directory at a time until one holds
        /// BackEnd.sln. If no folder matches, GetDirectoryName eventually returns null and the next
        /// Path.Combine throws.
        /// </summary>
        private static string RepoRoot()
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "BackEnd.sln"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>
        /// The result is an A4 PDF with one line of text and one AcroForm text field of the given
        /// name in the rectangle (100,700)-(400,730). Closing the document before ToArray makes the
        /// writer finish its output into the stream.
        /// </summary>
        private static byte[] MaskWithField(string fieldName)
        {
            using (var ms = new MemoryStream())
            {
                var document = new Document(PageSize.A4);
                var writer = PdfWriter.GetInstance(document, ms);
                document.Open();
                document.Add(new Paragraph("Mask"));
                var field = new TextField(writer, new Rectangle(100, 700, 400, 730), fieldName);
                writer.AddAnnotation(field.GetTextField());
                document.Close();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// A DANFE mask and a job whose RawData holds #pdfrepository=archive are written first,
        /// then the watcher starts. The PDF is looked for under archive joined with the current
        /// year, ending in _0001 like the group's NFe_0001.xml.
        /// </summary>
        [Fact]
        public void JobDroppedInXmlFolder_ComesOutAsPdfInTheArchiveFolder()
        {
            var work = Path.Combine(Path.GetTempPath(), "eprint-" + Guid.NewGuid().ToString("N"));
            var archive = Path.Combine(work, "archive");
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\Forms"))
                key.SetValue("PathWorkFolder", work);
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec\eForms\gslib"))
                key.SetValue("gs_path", Path.Combine(RepoRoot(), "stubs", "Ghostscript"));

            var config = new ConfigService().GetEPrintConfig(string.Empty);
            config.SecondsToAbortThread = 1;
            // The folders are created up front so that the mask and the job file can be written
            // into them before the watcher starts.
            Directory.CreateDirectory(config.FormularyFolder);
            Directory.CreateDirectory(config.XmlFolder);
            Directory.CreateDirectory(config.TempFolder);
            File.WriteAllBytes(Path.Combine(config.FormularyFolder, "DANFE.pdf"), MaskWithField("NOME"));
            File.WriteAllText(Path.Combine(config.XmlFolder, "job1.xml"),
                "<XMLDataFile><Groups fileName=\"NFe_0001.xml\"><Form name=\"DANFE\"><RawData>#pdfrepository=" + archive + "</RawData></Form></Groups>" +
                "<registers><register><attribute>NOME</attribute><value>Cliente Teste</value></register></registers></XMLDataFile>");

            var watcher = new FileWatcherService { ComponentService = new StayAlive() };
            watcher.StartWatcher(config);
            var yearFolder = Path.Combine(archive, DateTime.Now.Year.ToString());
            string pdf = null;
            // Polls every 500 ms for at most 60 rounds, about 30 seconds, and stops as soon as a
            // matching file shows up.
            for (int i = 0; i < 60 && pdf == null; i++)
            {
                Thread.Sleep(500);
                pdf = Directory.Exists(yearFolder) ? Directory.GetFiles(yearFolder, "*_0001.pdf").FirstOrDefault() : null;
            }
            config.StopAlert = true;

            Assert.NotNull(pdf);
            Thread.Sleep(500);
            var reader = new PdfReader(File.ReadAllBytes(pdf));
            Assert.Equal(1, reader.NumberOfPages);
            // A processed job is expected to be gone from XmlFolder.
            Assert.False(File.Exists(Path.Combine(config.XmlFolder, "job1.xml")));
        }

        /// <summary>
        /// The service gets the work folder for both of its folder arguments and the stub
        /// gswinc.exe. The test expects the lowercase form name cce in the XML to find the mask
        /// named CCE.
        /// </summary>
        [Fact]
        public void GenerationApi_FillsTheMaskAndReturnsTheCompressedPdf()
        {
            var work = Path.Combine(Path.GetTempPath(), "eprint-api-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            var service = new GeradorPdfPlataformaService(work, work, Path.Combine(RepoRoot(), "stubs", "Ghostscript", "gswinc.exe"));
            var masks = new System.Collections.Generic.List<FormularyMask> { new FormularyMask { Name = "CCE", MaskBuffer = MaskWithField("NOME") } };

            var pdf = service.Process("<XMLDataFile><Groups><Form name=\"cce\"/></Groups><registers><register><attribute>NOME</attribute><value>Carta</value></register></registers></XMLDataFile>", masks, "Carta de correção");

            Assert.NotNull(pdf);
            Assert.Equal(1, new PdfReader(pdf).NumberOfPages);
        }

        /// <summary>
        /// The NOME row sits between the ITENS__RESUME_START and ITENS__RESUME_END rows. The test
        /// expects it to be filled into the mask's field all the same.
        /// </summary>
        [Fact]
        public void PdfGeneration_FillsASummaryBlockThatEndsTheRegisters()
        {
            var registers = new System.Data.DataTable();
            registers.Columns.Add("attribute");
            registers.Columns.Add("value");
            registers.Rows.Add("ITENS__RESUME_START", "");
            registers.Rows.Add("NOME", "Carta");
            registers.Rows.Add("ITENS__RESUME_END", "1");

            var pdf = new GeneratePdfService().GeneratePdf(MaskWithField("NOME"), registers, null, "cce");

            Assert.Equal("Carta", new PdfReader(pdf.Value).AcroFields.GetField("NOME"));
        }

        /// <summary>
        /// RawData carries both #pcl5 and #pdfrepository. The command is expected to pick the
        /// repository and append the current year to its path, so /arch becomes /arch joined with
        /// that year.
        /// </summary>
        [Fact]
        public void PrintCommand_PdfRepositoryWinsOverPcl5AndArchivesByYear()
        {
            var command = new PrintCommand("#pcl5:device=ljet4#pdfrepository=/arch", "NFe_1.xml");

            Assert.True(command.IsPdfRepository);
            Assert.False(command.IsPcl5);
            Assert.Equal(Path.Combine("/arch", DateTime.Now.Year.ToString()), command.PdfRepositoryPath);
        }
    }
}
