/*
 * Converts CT-e OS text files (4.00 and 3.00 layouts) into CTeOS XML and back, and builds print
 * data for CT-e OS, CT-e 3.00 and simplified CT-e 4.00 from authorised XML. Each test prepares a
 * fresh engine through DataServicesTests.Setup, runs VerifyText or TransformTextToXml, and reads
 * ListError. Round trips wrap the result in a protocol envelope with Proc, strip its namespace and
 * feed it to an XmlToTxt converter. Print tests pass the wrapped XML to XmlDataService and read
 * named registers back with DataServicesTests.Register. The 3.00 cases reuse the 4.00 text with
 * its version fields replaced.
 */
using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeOS;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using Xunit;

namespace JalvaTec.Tests
{
    // D1/D2 for CT-e OS 3.00/4.00 (TXT to the CTeOS XML and back) and D3 (print data) for CT-e 3.00, simplified CT-e 4.00 and CT-e OS.
    [Collection("DataServices")]
    public class DataServicesD3Tests
    {
        // CT-e OS layout: the CT-e header records (00000/00001/10000), then the document from 11000 on.
        private const string CTeOS400Txt =
            "00000;4.00;ENVIO\n" +
            "00001;000000000000001\n" +
            "10000\n" +
            "11000;4.00;CTe35240112345678000195670010000000011000000019\n" +
            "11100;35;00000001;5353;TRANSPORTE DE PESSOAS;67;1;1;2024-01-15T10:00:00-03:00;1;1;9;2;0;0;1.0;3550308;SAO PAULO;SP;01;6;1;3550308;SAO PAULO;SP;3304557;RIO DE JANEIRO;RJ\n" +
            "12000;12345678000195;123456789012;;TRANSPORTADORA TESTE LTDA;TRANSP;3\n" +
            "12010;RUA A;100;;CENTRO;3550308;SAO PAULO;01001000;SP;1133334444\n" +
            "12500;98765432000198;ISENTO;TOMADOR TESTE SA;;;\n" +
            "12510;RUA B;200;;JARDIM;3550308;SAO PAULO;01002000;SP;1058;BRASIL\n" +
            "13000;100.00;100.00\n" +
            "13110;PASSAGEM;100.00\n" +
            "14000\n" +
            "14100;00;100.00;12.00;12.00\n" +
            "15000;\n" +
            "15100;TRANSPORTE DE PESSOAS\n" +
            "15110;10.0000\n" +
            "15400;4.00\n" +
            "16000;123456789012";

        /// <summary>
        /// Namespace of every CT-e and CT-e OS element these tests build or read.
        /// </summary>
        private static readonly XNamespace Cte = "http://www.portalfiscal.inf.br/cte";

        /// <summary>
        /// Delegates to DataServicesTests.Setup, so both classes configure engines the same way.
        /// </summary>
        private static T Setup<T>(T engine, string txt) where T : AbstractTransformToXmlEngine => DataServicesTests.Setup(engine, txt);

        private static string Register(string data, string name) => DataServicesTests.Register(data, name);

        /// <summary>
        /// Wraps a document in the envelope named by root. It copies versao from the document's
        /// infCte and adds a protCTe whose infProt carries tpAmb 2 and cStat 100, enough for the
        /// converters and the print service to treat the document as authorised.
        /// </summary>
        private static XElement Proc(string root, XElement document) =>
            new XElement(Cte + root, new XAttribute("versao", (string)document.Element(Cte + "infCte").Attribute("versao")), document,
                new XElement(Cte + "protCTe", new XElement(Cte + "infProt", new XElement(Cte + "tpAmb", "2"), new XElement(Cte + "cStat", "100"))));

        [Theory]
        [InlineData("4.00")]
        [InlineData("3.00")]
        public void CTeOS_txt_passes_verification_and_is_converted_to_one_CTeOS_document(string version)
        {
            // Replace changes every occurrence of "4.00". In CTeOS400Txt those are only the
            // version fields of 00000, 11000 and 15400, so the 3.00 case differs in nothing else.
            var txt = CTeOS400Txt.Replace("4.00", version);
            // Conversion and verification each get their own engine built from the same text, so
            // the errors of one step are checked apart from the other.
            var engine = version == "4.00"
                ? Setup<AbstractTransformToXmlEngine>(new TransformToXmlEngineCTeOS400(), txt)
                : Setup<AbstractTransformToXmlEngine>(new TransformToXmlEngineCTeOS300(), txt);

            var verify = version == "4.00"
                ? Setup<AbstractTransformToXmlEngine>(new TransformToXmlEngineCTeOS400(), txt)
                : Setup<AbstractTransformToXmlEngine>(new TransformToXmlEngineCTeOS300(), txt);
            // Verification runs first and must leave ListError empty before the conversion result
            // is read.
            verify.VerifyText(TransformEngineEnum.NFeEnvAssinar);
            Assert.Empty(verify.ListError);

            var xml = XDocument.Parse(engine.TransformTextToXml(TransformEngineEnum.NFeEnvAssinar));

            Assert.Empty(engine.ListError);
            Assert.Equal(Cte + "CTeOS", xml.Root.Name);
            Assert.Equal(version, (string)xml.Root.Attribute("versao"));
            // No idLote means the CT-e OS comes out as the root document, not inside a batch
            // element.
            Assert.Empty(xml.Descendants(Cte + "idLote"));
            var infCte = xml.Root.Elements(Cte + "infCte").Single();
            Assert.Equal("CTe35240112345678000195670010000000011000000019", (string)infCte.Attribute("Id"));
            // vICMS 12.00 comes from the 14100 record and must land in ICMS00 under imp.
            Assert.Equal("12.00", infCte.Element(Cte + "imp").Element(Cte + "ICMS").Element(Cte + "ICMS00").Element(Cte + "vICMS").Value);
            // xDescServ comes from the 15100 record.
            Assert.Equal("TRANSPORTE DE PESSOAS", infCte.Element(Cte + "infCTeNorm").Element(Cte + "infServico").Element(Cte + "xDescServ").Value);
        }

        /// <summary>
        /// Replaces the version in the given text, picks the engine for that version and runs the
        /// verification. It returns the engine so callers can read ListError.
        /// </summary>
        private static AbstractTransformToXmlEngine VerifyCTeOS(string version, string txt)
        {
            var engine = version == "4.00"
                ? Setup<AbstractTransformToXmlEngine>(new TransformToXmlEngineCTeOS400(), txt.Replace("4.00", version))
                : Setup<AbstractTransformToXmlEngine>(new TransformToXmlEngineCTeOS300(), txt.Replace("4.00", version));
            engine.VerifyText(TransformEngineEnum.NFeEnvAssinar);
            return engine;
        }

        // infPercurso (11110) repeats, up to 25 route states, each an abbreviation (TUf); the federal tax values are amounts (TDec_1302).
        [Theory]
        [InlineData("4.00")]
        [InlineData("3.00")]
        public void CTeOS_verification_passes_several_route_states_and_federal_tax_amounts(string version) =>
            Assert.Empty(VerifyCTeOS(version, CTeOS400Txt.Replace("\n12000;", "\n11110;MG\n11110;RJ\n12000;")
                .Replace("12.00\n15000", "12.00\n14500;1500.00;6900.00;1500.00;11000.00;1000.00\n15000")).ListError);

        // A document ending in infCteSub's tomaICMS reference (22000/22200) may end the file, as it may end a document before a 10000.
        [Theory]
        [InlineData("4.00")]
        [InlineData("3.00")]
        public void CTeOS_verification_passes_a_file_ending_in_infCteSub(string version) =>
            Assert.Empty(VerifyCTeOS(version, CTeOS400Txt + "\n22000;35240112345678000195670010000000011000000019\n22200;35240112345678000195550010000000011000000019").ListError);

        // D1 on the connector: the CT-e OS taken out of a batch by its key ends before the next document's 10000 record.
        [Fact]
        public void CTeOS_document_is_extracted_from_a_batch_without_the_next_document()
        {
            // The batch is the sample followed by a second document built from the same text with
            // the key's tail changed and the 00000/00001 header lines skipped. That gives one
            // header and two documents, each starting at 10000.
            var batch = CTeOS400Txt + "\n" + string.Join("\n", CTeOS400Txt.Replace("1000000019", "2000000018").Split('\n').Skip(2));

            // Both engine versions must extract exactly the sample's lines, header included,
            // stopping before the second document's 10000 record.
            foreach (var engine in new AbstractTransformToXmlEngine[] { new TransformToXmlEngineCTeOS400(), new TransformToXmlEngineCTeOS300() })
                Assert.Equal(CTeOS400Txt.Split('\n'), engine.ExtractDocumentFromTxtEnv(batch, "35240112345678000195670010000000011000000019", false)
                    .Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries));
        }

        [Theory]
        [InlineData("4.00", AbstractTransformXmlToTxtEnum.ConvertCTeOS400)]
        [InlineData("3.00", AbstractTransformXmlToTxtEnum.ConvertCTeOS300)]
        public void CTeOS_xml_is_converted_back_to_the_txt_layout(string version, AbstractTransformXmlToTxtEnum kind)
        {
            var txt = CTeOS400Txt.Replace("4.00", version);
            var engine = version == "4.00"
                ? Setup<AbstractTransformToXmlEngine>(new TransformToXmlEngineCTeOS400(), txt)
                : Setup<AbstractTransformToXmlEngine>(new TransformToXmlEngineCTeOS300(), txt);
            var xml = XDocument.Parse(engine.TransformTextToXml(TransformEngineEnum.NFeEnvAssinar));

            // The converted XML is wrapped as cteOSProc and its namespace removed before the
            // XmlToTxt converter reads it.
            var back = new AbstractTransformXmlToTxtCreator().Create(kind).ConvertXmlToTxt(Proc("cteOSProc", xml.Root).ToString().RemoveNamespaceFromXml());

            // Splits on either line ending, drops empty lines and trims trailing ';'. A
            // converter's empty last field then matches a source line that omits it.
            string[] Lines(string t) => t.Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.TrimEnd(';')).ToArray();
            // 40000 lines in the converted text are left out; every other record must match the
            // source in content and in order.
            Assert.Equal(Lines(txt), Lines(back).Where(l => !l.StartsWith("40000")));
        }

        // The referenced document (infDocRef) prints as the first original document.
        [Fact]
        public void CTeOS_print_data_is_built_from_the_authorised_xml()
        {
            var xml = XDocument.Parse(Setup(new TransformToXmlEngineCTeOS400(), CTeOS400Txt).TransformTextToXml(TransformEngineEnum.NFeEnvAssinar));
            // An infDocRef with number 777 is inserted right after infServico, so DOCORIG_NDOC.0
            // has a value to print.
            xml.Descendants(Cte + "infServico").Single().AddAfterSelf(new XElement(Cte + "infDocRef", new XElement(Cte + "nDoc", "777"), new XElement(Cte + "serie", "1"), new XElement(Cte + "dEmi", "2024-01-10")));

            // The logger is static on XmlDataService and is set before each build.
            XmlDataService.SetLogger(log4net.LogManager.GetLogger(typeof(DataServicesD3Tests)));
            var parameters = new CTeOSXmlDataParameters
            {
                Xml = Proc("cteOSProc", xml.Root).ToString(),
                DocumentKey = "35240112345678000195670010000000011000000019",
                FilePath = "cteos.xml",
                FormularyCTeOS = new FormularyCTeOS { Id = 1 }
            };
            // One default formulary plus the CT-e OS road-modal first page, whose
            // original-document list takes 10 items.
            parameters.Formulary.Add(new FormularyDefault { Id = 1, NumberItems = 10, TotalPrint = 1, Path = "dacteos.frm" });
            parameters.FormularyCTeOS.RoadModal.FileNameFirstPage = "dacteos_rodo.frm";
            parameters.FormularyCTeOS.RoadModal.DocOriginNumberItemsFirstPage = 10;

            var data = XmlDataService.GetXmlDataCTeOS(parameters);

            Assert.Equal("1", Register(data, "IDE_NCT"));
            Assert.Equal("TOMADOR TESTE SA", Register(data, "TOMADOR_XNOME"));
            Assert.Equal("TRANSPORTE DE PESSOAS", Register(data, "INFCTENORM_INFSERVICO_XDESCSERV"));
            Assert.Equal("123456789012", Register(data, "INFCTENORM_INFMODAL_RODOOS_TAF"));
            // The .0 suffix indexes the first original document, here the inserted infDocRef.
            Assert.Equal("777", Register(data, "DOCORIG_NDOC.0"));
        }

        [Theory]
        [InlineData("CTe300")]
        [InlineData("CTeSimp400")]
        public void CTe300_and_simplified_CTe_print_data_is_built_from_the_authorised_xml(string kind)
        {
            // One test covers two layouts. The flag picks the engine and sample, the envelope
            // root, and which registers are checked.
            var simp = kind == "CTeSimp400";
            var engine = simp
                ? Setup<AbstractTransformToXmlEngine>(new TransformToXmlEngineCTeSimp400(), DataServicesTests.CTeSimp400Txt)
                : Setup<AbstractTransformToXmlEngine>(new TransformToXmlEngineCTe300(), DataServicesTests.CTe400Txt.Replace("4.00", "3.00"));
            // Send produces a batch, so the CTe or CTeSimp element is taken out of it before Proc
            // wraps it.
            var xml = XDocument.Parse(engine.TransformTextToXml(TransformEngineEnum.Send));

            XmlDataService.SetLogger(log4net.LogManager.GetLogger(typeof(DataServicesD3Tests)));
            var parameters = new CTeXmlDataParameters
            {
                Xml = Proc(simp ? "cteSimpProc" : "cteProc", xml.Descendants(Cte + (simp ? "CTeSimp" : "CTe")).Single()).ToString(),
                DocumentKey = "35240112345678000195570010000000011000000016",
                FilePath = "cte.xml",
                FormularyCTe = new FormularyCTe { Id = 1 }
            };
            parameters.Formulary.Add(new FormularyDefault { Id = 1, NumberItems = 10, TotalPrint = 1, Path = "dacte.frm" });
            parameters.FormularyCTe.RoadModal.FileNameFirstPage = "dacte_rodo.frm";
            // CT-e 3.00 reads its cargo form from RoadModal300.Burden, which is set alongside the
            // 4.00 road-modal page.
            parameters.FormularyCTe.RoadModal300.Burden.FileNameFirstPage = "dacte_carga.frm";
            parameters.FormularyCTe.RoadModal300.Burden.DocOriginNumberItemsFirstPage = 10;

            var data = XmlDataService.GetXmlDataCTe(parameters);

            Assert.Equal("1", Register(data, "IDE_NCT"));
            // The issuer CNPJ prints with its mask, 12.345.678/0001-95.
            Assert.Equal("12.345.678/0001-95", Register(data, "EMIT_CNPJ"));
            if (simp)
            {
                Assert.Equal("5", Register(data, "IDE_TPCTE"));
                // The simplified layout indexes the destination per item (IDE_DESTINO.0) and
                // prints the town alone. The CT-e 3.00 case prints town and state in a single
                // IDE_DESTINO.
                Assert.Equal("RIO DE JANEIRO", Register(data, "IDE_DESTINO.0"));
                Assert.Equal("TOMADOR TESTE SA", Register(data, "TOMADOR_XNOME"));
            }
            else
            {
                Assert.Equal("RIO DE JANEIRO RJ", Register(data, "IDE_DESTINO"));
                Assert.Equal("REMETENTE TESTE SA", Register(data, "REM_XNOME"));
                Assert.Equal("12345678", Register(data, "INFCTENORM_INFMODAL_RODO_RNTRC"));
                // The key of the sender's NF-e from the 15240 record prints as the first
                // electronic original document.
                Assert.Equal("35240198765432000198550010000000011000000019", Register(data, "DOCORIGELE_CHAVE.0"));
            }
        }
    }
}
