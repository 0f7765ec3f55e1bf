using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Xml.Linq;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Processor.Core;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// The B2B e-mail of a document (S3): its subject, body and attachment names filled from the
    /// authorized XML, and the job's copy addresses joined to its recipients.
    /// </summary>
    [Collection("Forms registry")]
    public class B2BHelperTests
    {
        private const string Key = "35261212345678000190550010000001231000001236";

        private const string Document =
            "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe versao=\"4.00\" Id=\"NFe" + Key + "\"><ide><nNF>123</nNF></ide>" +
            "<emit><xNome>Emitente SA</xNome></emit></infNFe></NFe>";

        private const string Aut =
            "<protNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"4.00\"><infProt><chNFe>" + Key + "</chNFe><nProt>135260000000001</nProt></infProt></protNFe>";

        [Fact]
        public void S3_B2BMail_TakesSubjectBodyAndAttachmentNameFromTheAuthorizedXml()
        {
            string proc = B2BHelper.GetXmlB2B(Document, Aut, true);
            var message = new MailMessage { Subject = "NF-e [nNF] de [xNome]", Body = "Protocolo [nProt] [semTag]" };

            B2BHelper.ReplaceDynamicData(message, proc);

            Assert.Equal("NF-e 123 de Emitente SA", message.Subject);
            Assert.Equal("Protocolo 135260000000001 [semTag]", message.Body);
            Assert.Equal("NFe" + Key + "_procNFe.xml", B2BHelper.GetFileName(new B2BDataVO { ProcXML = proc, DocumentKey = Key, Job = new TorrelioJobVO() }));
        }

        [Fact]
        public void ExportFormat_NamesTheXmlByItsMaskAndTheSlipsWithoutExtension()
        {
            string proc = B2BHelper.GetXmlB2B(Document, Aut, true);
            var format = new ExportFileFormatVO { Config = new ExportFileFormatConfigXmlVO { AuthorizationName = "[nNF]_[chNFe]", DocsName = "boletos_[nNF]" } };

            Assert.Equal("123_" + Key + ".xml", B2BHelper.GetJobFileNameCustom(ProcessorEnum.B2B, proc, null, format));
            Assert.Equal("boletos_123", B2BHelper.GetJobFileNameCustom(ProcessorEnum.B2BTicket, proc, null, format));
        }

        [Fact]
        public void CopyAddresses_JoinEachFileTypeGroup_AndLeaveInfCplRecipientsAlone()
        {
            var job = new TorrelioJobVO { B2BCopyEmails = "copia@x.com.br; outra@x.com.br" };
            string extraDoc = "<extradoc><dadosAdic><B2B FileType=\"1\">a@x.com.br</B2B><B2B>b@x.com.br</B2B></dadosAdic></extradoc>";

            var doc = XDocument.Parse(B2BHelper.GetB2BCopyEmails(extraDoc, job));

            Assert.Equal(6, doc.Root.Element("dadosAdic").Elements("B2B").Count());
            Assert.Equal(2, doc.Root.Element("dadosAdic").Elements("B2B").Count(e => (string)e.Attribute("FileType") == "1" && e.Value.EndsWith("x.com.br") && e.Value != "a@x.com.br"));
            Assert.Equal("<extradoc><dadosAdic /></extradoc>", B2BHelper.GetB2BCopyEmails("<extradoc><dadosAdic /></extradoc>", job));
        }

        [Fact]
        public void B2BPdf_FillsTheFormNamedByThePrintDataWithItsRegisters()
        {
            string directory = Path.Combine(Path.GetTempPath(), "b2bpdf_" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            string maskPath = Path.Combine(directory, "danfe.pdf");
            using (var stream = new FileStream(maskPath, FileMode.Create))
            {
                var document = new iTextSharp.text.Document();
                var writer = iTextSharp.text.pdf.PdfWriter.GetInstance(document, stream);
                document.Open();
                document.Add(new iTextSharp.text.Paragraph("DANFE"));
                writer.AddAnnotation(new iTextSharp.text.pdf.TextField(writer, new iTextSharp.text.Rectangle(50, 700, 250, 720), "IDE_NNF").GetTextField());
                document.Close();
            }
            string xmlData = "<XMLDataFile><Groups fileName=\"nfe\"><Form name=\"" + maskPath + "\"><ContentType>XML</ContentType></Form></Groups>" +
                             "<registers><register><attribute>IDE_NNF</attribute><value>123</value></register></registers></XMLDataFile>";

            string pdfPath = B2BHelper.CreatePDFFile(Key, xmlData, new TORRELIOEletronicJobVO(), null, false, directory, enableCancValue: true);

            var reader = new iTextSharp.text.pdf.PdfReader(pdfPath);
            var content = new System.Text.StringBuilder();
            for (int i = 1; i < reader.XrefSize; i++)
                if (reader.GetPdfObject(i) is iTextSharp.text.pdf.PrStream stream)
                    content.Append(System.Text.Encoding.ASCII.GetString(iTextSharp.text.pdf.PdfReader.GetStreamBytes(stream)));
            Assert.Equal(1, reader.NumberOfPages);
            Assert.Contains("(123)", content.ToString());
            Assert.Contains("(CANCELADO)", content.ToString());
            Assert.EndsWith("_" + Key + ".pdf", pdfPath);
            reader.Close();
            Directory.Delete(directory, true);
        }
    }
}
