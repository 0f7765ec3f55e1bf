/*
 * Drives the TXT-to-XML engines for NF-e 4.00, CT-e 3.00/4.00, simplified CT-e 4.00 and MDF-e
 * 3.00. It covers their record verification, the XML-to-TXT converters and the print-data service,
 * all fed from the sample layouts held in constants. Tests build a configured engine with Setup,
 * edit a sample with string Replace to provoke one rule, and assert on ListError or on the
 * produced XML. Round trips feed the engine's output, namespace stripped, to a converter and
 * compare chosen records with AssertSameRecords. Print tests wrap the converted document in a
 * protocol element, pass it to XmlDataService and read registers back with Register. Setup,
 * Register and two samples are shared with DataServicesD3Tests.
 */
using System.Linq;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Event;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.XmlToTxt;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using Xunit;

namespace JalvaTec.Tests
{
    // D1/D2/D3: the NF-e 4.00, CT-e 3.00/4.00 and MDF-e 3.00 TXT layouts (records 0000..6510, ';' separated) converted to the enviNFe XML,
    // and the verification (field chains and record-order tree) the engine runs before sending.
    [Collection("DataServices")]
    public class DataServicesTests
    {
        /// <summary>
        /// One NF-e with a single item: header 0000/1000, key record 2000, ide 2100, issuer
        /// 2200/2210, recipient 2300/2310, item 3000 with ICMS 3100 and records 3200/3300, totals
        /// 4000, freight 5000 and payment 6500/6510. Tests derive variants with Replace, which
        /// changes every copy. Each substring they replace must therefore occur once here.
        /// </summary>
        private const string NFe400Txt =
            "0000;4.00;1\n" +
            "1000;000000000000001\n" +
            "2000;4.00;NFe35240112345678000195550010000000011000000019\n" +
            "2100;35;00000001;VENDA;55;1;1;2024-01-15T10:00:00-03:00;;1;1;3550308;1;1;9;2;1;1;1;0;1.0;;;;;;\n" +
            "2200;12345678000195;EMPRESA TESTE LTDA;TESTE;123456789012;;;;3;;\n" +
            "2210;RUA A;100;;CENTRO;3550308;SAO PAULO;SP;01001000;1058;BRASIL;1133334444\n" +
            "2300;98765432000198;CLIENTE TESTE SA;9;;;;cliente@teste.com\n" +
            "2310;RUA B;200;;JARDIM;3550308;SAO PAULO;SP;01002000;1058;BRASIL;1144445555\n" +
            "3000;P001;SEM GTIN;PRODUTO TESTE;61091000;;;;;;;5102;UN;2.0000;50.0000000000;100.00;SEM GTIN;UN;2.0000;50.0000000000;;;;;1;;;\n" +
            "3100;0;00;3;100.00;18.00;18.00;;\n" +
            "3200;01;100.00;1.65;1.65\n" +
            "3300;01;100.00;7.60;7.60\n" +
            "4000;100.00;18.00;0.00;;;;0.00;0.00;0.00;0.00;0.00;100.00;0.00;0.00;0.00;0.00;0.00;0.00;1.65;7.60;0.00;100.00\n" +
            "5000;9\n" +
            "6500\n" +
            "6510;01;100.00";

        // CT-e 4.00 layout (records 00000..16000); the 3.00 layout takes the same records.
        internal const string CTe400Txt =
            "00000;4.00;1\n" +
            "00001;000000000000001\n" +
            "10000\n" +
            "11000;4.00;CTe35240112345678000195570010000000011000000016\n" +
            "11100;35;00000001;5353;PRESTACAO DE SERVICO DE TRANSPORTE;57;1;1;2024-01-15T10:00:00-03:00;1;1;6;2;0;0;1.0;;3550308;SAO PAULO;SP;01;0;3550308;SAO PAULO;SP;3304557;RIO DE JANEIRO;RJ;1;;1;\n" +
            "11110;0\n" +
            "12000;12345678000195;123456789012;;TRANSPORTADORA TESTE LTDA;TRANSP;3;\n" +
            "12010;RUA A;100;;CENTRO;3550308;SAO PAULO;01001000;SP;1133334444\n" +
            "12100;98765432000198;ISENTO;REMETENTE TESTE SA;;;\n" +
            "12110;RUA B;200;;JARDIM;3550308;SAO PAULO;01002000;SP;1058;BRASIL\n" +
            "12400;11222333000181;ISENTO;DESTINATARIO TESTE SA;;;\n" +
            "12410;RUA C;300;;CENTRO;3304557;RIO DE JANEIRO;20010000;RJ;1058;BRASIL\n" +
            "13000;100.00;100.00\n" +
            "13110;FRETE PESO;100.00\n" +
            "14000\n" +
            "14100;00;100.00;12.00;12.00\n" +
            "15000\n" +
            "15100;5000.00;PRODUTOS DIVERSOS;;\n" +
            "15110;01;PESO BRUTO;100.0000\n" +
            "15200\n" +
            "15240;35240198765432000198550010000000011000000019;;\n" +
            "15900;4.00\n" +
            "16000;12345678";

        // MDF-e 3.00 layout (records 00000..19000).
        private const string MDFe300Txt =
            "00000;3.00;1\n" +
            "00001;000000000000001\n" +
            "10000\n" +
            "11000;3.00;MDFe35240112345678000195580010000000011000000010\n" +
            "12000;35;2;2;;58;1;1;00000001;0;1;2024-01-15T10:00:00-03:00;1;0;1.0;SP;RJ;;;\n" +
            "12100;3550308;SAO PAULO\n" +
            "13000;12345678000195;123456789012;TRANSPORTADORA TESTE LTDA;TRANSP\n" +
            "13100;RUA A;100;;CENTRO;3550308;SAO PAULO;01001000;SP;1133334444;\n" +
            "13900;3.00\n" +
            "14000;\n" +
            "14200;001;ABC1D23;;10000;20000;100;02;02;SP\n" +
            "14220;MOTORISTA TESTE;12345678909\n" +
            "18000\n" +
            "18100;3304557;RIO DE JANEIRO\n" +
            "18130;35240198765432000198550010000000011000000019;;\n" +
            "19000;;1;;5000.00;01;100.0000";

        // Simplified CT-e 4.00 layout (records 00000..22000).
        internal const string CTeSimp400Txt =
            "00000;4.00;1;CTe35240112345678000195570010000000011000000016\n" +
            "10000;35;00000001;5353;PRESTACAO DE SERVICO DE TRANSPORTE;57;1;1;2024-01-15T10:00:00-03:00;1;1;6;2;5;0;1.0;3550308;SAO PAULO;SP;01;0;SP;RJ;1;;\n" +
            "12000;12345678000195;123456789012;;TRANSPORTADORA TESTE LTDA;TRANSP;3;\n" +
            "12010;RUA A;100;;CENTRO;3550308;SAO PAULO;01001000;SP;1133334444\n" +
            "13000;0;1;98765432000198;ISENTO;TOMADOR TESTE SA;;;\n" +
            "13010;RUA B;200;;JARDIM;3550308;SAO PAULO;01002000;SP;1058;BRASIL\n" +
            "14000;5000.00;PRODUTOS DIVERSOS;;\n" +
            "14010;01;PESO BRUTO;100.0000\n" +
            "15000;3550308;SAO PAULO;3304557;RIO DE JANEIRO;100.00;100.00\n" +
            "15010;FRETE PESO;100.00\n" +
            "15100;35240198765432000198550010000000011000000019;;\n" +
            "15900;4.00\n" +
            "16000;12345678\n" +
            "21000\n" +
            "21100;00;100.00;12.00;12.00\n" +
            "22000;100.00;100.00;";

        // The engine set to read the TXT unsigned, as the tests here and in DataServicesD3Tests run it.
        internal static T Setup<T>(T engine, string txt) where T : AbstractTransformToXmlEngine
        {
            // Fills the engine's Parans in place and returns the same instance, so callers can
            // chain VerifyText or TransformTextToXml. ';' is the separator of every sample here,
            // and SignatureNone keeps the output unsigned.
            engine.Parans.StringTxt = txt;
            engine.Parans.SplitterCharacter = ';';
            engine.Parans.Signature = SignatureState.SignatureNone;
            engine.Parans.AutomaticVerProc = "1.0";
            return engine;
        }

        /// <summary>
        /// "4.00" picks the CT-e 4.00 engine and any other string the 3.00 engine. The cast gives
        /// both arms of the conditional one type.
        /// </summary>
        private static AbstractTransformToXmlEngine CTeEngine(string version, string txt) =>
            Setup(version == "4.00" ? new TransformToXmlEngineCTe400() : (AbstractTransformToXmlEngine)new TransformToXmlEngineCTe300(), txt);

        private static TransformToXmlEngineNFe400 Engine(string txt) => Setup(new TransformToXmlEngineNFe400(), txt);

        /// <summary>
        /// Converts the unchanged sample and checks values taken from its records: the 2000 key as
        /// the infNFe Id, the only item numbered 1, vICMS 18.00 from 3100, vNF 100.00 from 4000 and
        /// payment type 01 from 6510.
        /// </summary>
        [Fact]
        public void NFe400_txt_is_converted_to_the_enviNFe_xml()
        {
            var engine = Engine(NFe400Txt);

            var xml = XDocument.Parse(engine.TransformTextToXml(TransformEngineEnum.Send));

            Assert.Empty(engine.ListError);
            XNamespace nfe = "http://www.portalfiscal.inf.br/nfe";
            var infNFe = xml.Descendants(nfe + "infNFe").Single();
            Assert.Equal("NFe35240112345678000195550010000000011000000019", (string)infNFe.Attribute("Id"));
            Assert.Equal("1", (string)infNFe.Element(nfe + "det").Attribute("nItem"));
            Assert.Equal("18.00", infNFe.Descendants(nfe + "ICMS00").Single().Element(nfe + "vICMS").Value);
            Assert.Equal("100.00", infNFe.Element(nfe + "total").Element(nfe + "ICMSTot").Element(nfe + "vNF").Value);
            Assert.Equal("01", infNFe.Element(nfe + "pag").Element(nfe + "detPag").Element(nfe + "tPag").Value);
        }

        // The B2B file name record (10101) sits between the typed B2B and its file type (10110); FileType goes on B2B.
        [Fact]
        public void NFe400_B2B_file_type_goes_on_the_typed_B2B_element()
        {
            // Appends a B2B block after the payment. 10000 opens it, 10100 gives the type NFe with
            // inline content, 10101 the file name and 10110 the file type. Both attributes are
            // read from the single B2B element.
            var engine = Engine(NFe400Txt + "\n10000\n10100;NFe;<x>1</x>\n10101;nota.xml\n10110;PDF");

            var xml = XDocument.Parse(engine.TransformTextToXml(TransformEngineEnum.Send));

            Assert.Empty(engine.ListError);
            XNamespace nfe = "http://www.portalfiscal.inf.br/nfe";
            var b2b = xml.Descendants(nfe + "B2B").Single();
            Assert.Equal("PDF", (string)b2b.Attribute("FileType"));
            Assert.Equal("NFe", (string)b2b.Attribute("Type"));
        }

        [Fact]
        public void Special_character_removal_keeps_an_event_description_inside_a_CDATA_block()
        {
            // Outside the CDATA block the accented word loses its accents (Observação becomes
            // Observacao). Inside it the text must survive unchanged, and one Contains check
            // covers both.
            var txt = "5000;9\n6000;<![CDATA[Imobilização de Item]]>;Observação".RemoveSpecialCaracters();

            Assert.Contains("<![CDATA[Imobilização de Item]]>;Observacao", txt);
        }

        [Fact]
        public void NFe400_verification_passes_a_well_formed_txt()
        {
            var engine = Engine(NFe400Txt);

            engine.VerifyText(TransformEngineEnum.Send);

            Assert.Empty(engine.ListError);
        }

        [Fact]
        public void NFe400_verification_reports_a_bad_field_and_a_wrong_check_digit()
        {
            // Two faults at once. The CFOP field of item record 3000 gets a letter (5102 becomes
            // 51X2), and only the last digit of the key changes, from 9 to 2.
            var txt = NFe400Txt.Replace(";5102;", ";51X2;").Replace("1000000019", "1000000012");
            var engine = Engine(txt);

            engine.VerifyText(TransformEngineEnum.Send);

            Assert.Contains(engine.ListError, e => e.IdGroup == "3000" && e.Tag == "CFOP");
            // The key error belongs to record 2000, and its description quotes '9', the digit the
            // unchanged key ended with.
            Assert.Contains(engine.ListError, e => e.IdGroup == "2000" && e.Description.Contains("'9'"));
        }

        [Fact]
        public void NFe400_verification_reports_a_bad_ICMS90_operation_value()
        {
            // Replaces the only ICMS00 record 3100 with an ICMS90 pair, 3126 then 3127. The
            // verification must reject the vICMSOp field of 3127.
            var txt = NFe400Txt.Replace("3100;0;00;3;100.00;18.00;18.00;;", "3126;0;90\n3127;3;100.00;;18.00;18.00;;;;;100.0;100.0000;18.00;;;");
            var engine = Engine(txt);

            engine.VerifyText(TransformEngineEnum.Send);

            Assert.Contains(engine.ListError, e => e.IdGroup == "3127" && e.Tag == "vICMSOp");
        }

        [Fact]
        public void NFe400_verification_reports_records_out_of_order()
        {
            var lines = NFe400Txt.Split('\n').ToList();
            // Indexes follow NFe400Txt: 0 is 0000, 1 is 1000, 2 is 2000, 3 is 2100, 4 and 5 are
            // 2200/2210, 6 and 7 are 2300/2310. The range taken is therefore the issuer pair.
            var emit = lines.GetRange(4, 2);
            // After the removal the recipient pair sits at 4 and 5, so inserting at 6 gives the
            // order 2100, 2300, 2310, 2200, 2210.
            lines.RemoveRange(4, 2);
            lines.InsertRange(6, emit); // emitente after destinatario

            var engine = Engine(string.Join("\n", lines));
            engine.VerifyText(TransformEngineEnum.Send);

            // Both ends of the swap are reported: 2300 now follows 2100, and 2200 follows 2310.
            Assert.Contains(engine.ListError, e => e.IdGroup == "2300");
            Assert.Contains(engine.ListError, e => e.IdGroup == "2200");
        }

        [Fact]
        public void NFe400_verification_accepts_items_closing_with_the_simples_nacional_IBS_CBS_group()
        {
            // gTribSN (3520..3522) may be followed by impostoDevol (3500), the next item (3000) or the totals (4000).
            string item = NFe400Txt.Substring(NFe400Txt.IndexOf("3000;"), NFe400Txt.IndexOf("4000;") - NFe400Txt.IndexOf("3000;"));
            // snItem is the sample item (3000 up to, but not including, 4000) followed by 3466 and
            // the gTribSN records 3520..3522.
            string snItem = item + "3466;000;000001\n3520\n3521;1.00;1.00\n3522;0.90;0.90\n";
            // Three items replace the one. The first gTribSN is followed by the next 3000, the
            // second by 3500/3501, and the third by the totals 4000, so each allowed successor is
            // met once.
            var engine = Engine(NFe400Txt.Replace(item, snItem + snItem + "3500;100.00\n3501;0.00\n" + snItem));

            engine.VerifyText(TransformEngineEnum.Send);

            Assert.Empty(engine.ListError);
        }

        [Fact]
        public void NFe400_xml_is_converted_back_to_the_txt_layout()
        {
            var xml = Engine(NFe400Txt).TransformTextToXml(TransformEngineEnum.Send);

            // RemoveNamespaceFromXml strips the namespace before the converter reads the XML, as
            // in every round trip here.
            var txt = new AbstractTransformXmlToTxtCreator().Create(AbstractTransformXmlToTxtEnum.ConvertNFe400)
                .ConvertXmlToTxt(xml.RemoveNamespaceFromXml());

            // Only the listed records are compared; the other records of the sample are not
            // checked.
            AssertSameRecords(NFe400Txt, txt, "2000", "2100", "2200", "2210", "2300", "2310", "3100", "3200", "3300", "5000");
            // 6510 is compared by prefix, so anything the converter writes after the amount does
            // not affect the result.
            Assert.StartsWith("6510;01;100.00", Lines(txt).Single(l => l.StartsWith("6510;")));
        }

        [Theory]
        [InlineData("4.00", AbstractTransformXmlToTxtEnum.ConvertCTe400)]
        [InlineData("3.00", AbstractTransformXmlToTxtEnum.ConvertCTe300)]
        public void CTe_xml_is_converted_back_to_the_txt_layout(string version, AbstractTransformXmlToTxtEnum kind)
        {
            // In CTe400Txt "4.00" occurs only in the version fields of 00000, 11000 and 15900. The
            // edited text is both the engine input and the comparison source.
            var source = CTe400Txt.Replace("4.00", version);
            var engine = CTeEngine(version, source);
            var xml = engine.TransformTextToXml(TransformEngineEnum.Send);

            var txt = new AbstractTransformXmlToTxtCreator().Create(kind).ConvertXmlToTxt(xml.RemoveNamespaceFromXml());

            // Records of the ide, parties, values, tax, cargo and modal sections are compared
            // field for field.
            AssertSameRecords(source, txt, "11000", "11110", "12100", "12400", "13000", "13110", "14100", "15110", "15900", "16000");
        }

        [Theory]
        [InlineData("MDFe300")]
        [InlineData("CTeSimp400")]
        public void MDFe_and_simplified_CTe_xml_are_converted_back_to_the_txt_layout(string kind)
        {
            // The flag picks the engine, the converter and the record list. The compared records
            // differ per layout because the two layouts share no record codes for these sections.
            var mdfe = kind == "MDFe300";
            var source = mdfe ? MDFe300Txt : CTeSimp400Txt;
            var engine = Setup(mdfe
                ? new TransformToXmlEngineMDFe300()
                : (AbstractTransformToXmlEngine)new TransformToXmlEngineCTeSimp400(), source);
            var xml = engine.TransformTextToXml(TransformEngineEnum.Send);

            var txt = new AbstractTransformXmlToTxtCreator()
                .Create(mdfe ? AbstractTransformXmlToTxtEnum.ConvertMDFe300 : AbstractTransformXmlToTxtEnum.ConvertCTeSimp400)
                .ConvertXmlToTxt(xml.RemoveNamespaceFromXml());

            if (mdfe)
                AssertSameRecords(source, txt, "12100", "13000", "14200", "14220", "18100", "18130");
            else
                AssertSameRecords(source, txt, "12000", "14010", "15000", "15010", "15100", "21100");
        }

        /// <summary>
        /// Splits on either line ending and drops empty lines, so a trailing newline or CRLF output
        /// adds no records.
        /// </summary>
        private static string[] Lines(string txt) =>
            txt.Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries);

        // The converter may end a record with an empty trailing field; the fields themselves must match.
        private static void AssertSameRecords(string source, string converted, params string[] records)
        {
            // Each listed code must start exactly one line on each side, because Single throws on
            // none or several. Matching code plus ';' keeps a code from matching a longer one that
            // begins with it. TrimEnd makes "15100;5000.00;PRODUTOS DIVERSOS;;" and
            // "15100;5000.00;PRODUTOS DIVERSOS" compare equal.
            foreach (var record in records)
                Assert.Equal(Lines(source).Single(l => l.StartsWith(record + ";")).TrimEnd(';'),
                             Lines(converted).Single(l => l.StartsWith(record + ";")).TrimEnd(';'));
        }

        [Theory]
        [InlineData("4.00")]
        [InlineData("3.00")]
        public void CTe_txt_is_converted_to_the_enviCTe_xml_and_passes_verification(string version)
        {
            // Verification and conversion each get their own engine from the same text, so each
            // step's error list is checked alone.
            var txt = CTe400Txt.Replace("4.00", version);
            var verify = CTeEngine(version, txt);
            verify.VerifyText(TransformEngineEnum.Send);
            Assert.Empty(verify.ListError);

            var convert = CTeEngine(version, txt);
            var xml = XDocument.Parse(convert.TransformTextToXml(TransformEngineEnum.Send));
            Assert.Empty(convert.ListError);
            XNamespace cte = "http://www.portalfiscal.inf.br/cte";
            var infCte = xml.Descendants(cte + "infCte").Single();
            Assert.Equal("CTe35240112345678000195570010000000011000000016", (string)infCte.Attribute("Id"));
            // toma 0 is read from the sample's 11110 record.
            Assert.Equal("0", infCte.Element(cte + "ide").Element(cte + "toma3").Element(cte + "toma").Value);
            Assert.Equal("12.00", infCte.Descendants(cte + "ICMS00").Single().Element(cte + "vICMS").Value);
            // RNTRC 12345678 comes from the road record 16000.
            Assert.Equal("12345678", infCte.Descendants(cte + "rodo").Single().Element(cte + "RNTRC").Value);
        }

        // The ePrint server address (50280) may follow "do not print" (50270), as 50270 allows.
        [Theory]
        [InlineData("4.00")]
        [InlineData("3.00")]
        public void CTe_verification_passes_the_ePrint_address_after_do_not_print(string version)
        {
            // Appends a 50000 block after 16000, with 50270 set to 1 followed by an address in
            // 50280.
            var txt = CTe400Txt.Replace("4.00", version) + "\n50000\n50270;1\n50280;http://127.0.0.1:8080";
            var verify = CTeEngine(version, txt);

            verify.VerifyText(TransformEngineEnum.Send);

            Assert.Empty(verify.ListError);
        }

        // An 11120 toma4 record without its optional email (field 7) and a 15100 record without its optional xOutCat and
        // vCargaAverb convert with toma4 and infCarga closed and no error.
        [Theory]
        [InlineData("4.00")]
        [InlineData("3.00")]
        public void CTe_records_without_their_optional_trailing_fields_are_converted_and_closed(string version)
        {
            // Two edits. The toma3 record 11110 becomes a toma4 pair 11120/11121 whose record ends
            // in empty fields, and 15100 loses its two trailing empty fields altogether.
            var txt = CTe400Txt.Replace("4.00", version).Replace("11110;0\n", "11120;4;98765432000198;ISENTO;TOMADOR TESTE SA;;\n" +
                "11121;RUA B;200;;JARDIM;3550308;SAO PAULO;01002000;SP;1058;BRASIL\n")
                .Replace("15100;5000.00;PRODUTOS DIVERSOS;;", "15100;5000.00;PRODUTOS DIVERSOS");
            var engine = CTeEngine(version, txt);
            var xml = XDocument.Parse(engine.TransformTextToXml(TransformEngineEnum.Send));
            Assert.Empty(engine.ListError);
            XNamespace cte = "http://www.portalfiscal.inf.br/cte";
            Assert.Equal("TOMADOR TESTE SA", xml.Descendants(cte + "toma4").Single().Element(cte + "xNome").Value);
            Assert.Equal("PRODUTOS DIVERSOS", xml.Descendants(cte + "infCarga").Single().Element(cte + "proPred").Value);
        }

        // With automatic fields on, an empty versao in a voiding or cancelling request takes the configured version, no error.
        [Theory]
        [InlineData("4.00", TransformEngineEnum.Inut, "00000;;3\n00010;ID35241234567800019557001000000001000000010;2;INUTILIZAR;35;24;12345678000195;57;1;1;10;teste de inutilizacao")]
        [InlineData("3.00", TransformEngineEnum.Inut, "00000;;3\n00010;ID35241234567800019557001000000001000000010;2;INUTILIZAR;35;24;12345678000195;57;1;1;10;teste de inutilizacao")]
        [InlineData("4.00", TransformEngineEnum.Canc, "00000;;2\n00010;ID35240112345678000195570010000000011000000016;2;CANCELAR;35240112345678000195570010000000011000000016;135240000000001;cancelamento de teste")]
        public void CTe_request_with_an_empty_version_takes_the_automatic_version(string version, TransformEngineEnum kind, string txt)
        {
            // InsertAutomaticFields lets the engine fill the empty versao of header 00000 from
            // AutomaticVersion. The root's versao must then equal the configured version.
            var engine = CTeEngine(version, txt);
            engine.Parans.InsertAutomaticFields = true;
            engine.Parans.AutomaticVersion = version;
            var xml = XDocument.Parse(engine.TransformTextToXml(kind));
            Assert.Empty(engine.ListError);
            Assert.Equal(version, (string)xml.Root.Attribute("versao"));
        }

        // D1: an error found from the ide record on is tied to that CT-e's number.
        [Fact]
        public void CTe400_verification_error_carries_the_document_number()
        {
            // Only the CFOP field of ide record 11100 changes (5353 to 53X3). The error must carry
            // the document number as well as the tag.
            var engine = Setup(new TransformToXmlEngineCTe400(), CTe400Txt.Replace(";5353;", ";53X3;"));

            engine.VerifyText(TransformEngineEnum.Send);

            Assert.Contains(engine.ListError, e => e.Tag == "CFOP" && e.DocumentNumber == "000000001");
        }

        [Fact]
        public void MDFe300_txt_is_converted_to_the_enviMDFe_xml_and_passes_verification()
        {
            // Separate engines again, one for verification and one for conversion.
            var verify = Setup(new TransformToXmlEngineMDFe300(), MDFe300Txt);
            verify.VerifyText(TransformEngineEnum.Send);
            Assert.Empty(verify.ListError);

            var convert = Setup(new TransformToXmlEngineMDFe300(), MDFe300Txt);
            var xml = XDocument.Parse(convert.TransformTextToXml(TransformEngineEnum.Send));
            Assert.Empty(convert.ListError);
            XNamespace mdfe = "http://www.portalfiscal.inf.br/mdfe";
            var infMDFe = xml.Descendants(mdfe + "infMDFe").Single();
            // placa comes from 14200, the NF-e key from 18130, and qNFe counts that single NF-e.
            Assert.Equal("ABC1D23", infMDFe.Descendants(mdfe + "veicTracao").Single().Element(mdfe + "placa").Value);
            Assert.Equal("35240198765432000198550010000000011000000019", infMDFe.Descendants(mdfe + "chNFe").Single().Value);
            Assert.Equal("1", infMDFe.Element(mdfe + "tot").Element(mdfe + "qNFe").Value);
        }

        // D4 on the MDFe event schemas: the cancellation event the engine builds from the TXT passes the envelope schema and
        // its evCancMDFe detail the cancellation schema, as EventsHelper.ValidateSchemaXML checks them; a short
        // justification fails the detail.
        [Fact]
        public void MDFe300_cancel_event_follows_the_event_schemas_and_a_short_justification_fails()
        {
            const string key = "35240112345678000195580010000000011000000010";
            // Builds one cancellation event text (header, 20000/21000 event data carrying the
            // MDF-e key, and 30000 with the given justification) and converts it unsigned. Only
            // the justification varies between calls.
            string Event(string xJust)
            {
                var e = new TransformToXmlEngineMDFe300();
                e.Parans.StringTxt = "00000;3.00;1\n10000;1\n20000;3.00\n21000;ID110111" + key + "01;35;2;12345678000195;" + key
                    + ";2024-01-15T11:00:00-03:00;110111;1\n30000;3.00;Cancelamento;135240000000001;" + xJust;
                e.Parans.SplitterCharacter = ';';
                e.Parans.Signature = SignatureState.SignatureNone;
                return e.TransformTextToXml(TransformEngineEnum.Event);
            }
            // Schemas are read from schemas/mdfe/3.00 under the test's base directory, so those
            // files must be in the test output.
            string folder = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "schemas", "mdfe", "3.00");
            var schemas = JalvaTec.Services.Util.SchemaValidationManager.GetInstance();
            // Cuts the evCancMDFe element out of the event, matched by local name whatever its
            // namespace, so it can be validated alone against its own schema.
            string Detail(string xml) => XDocument.Parse(xml).Descendants().First(x => x.Name.LocalName == "evCancMDFe").ToString();

            string errors;
            string good = Event("Cancelamento de teste do manifesto");
            // On failure the message shows the validator's errors followed by the event XML.
            Assert.True(schemas.ValidateSchema(folder, good, "eventoMDFe_v3.00.xsd", null, out errors), errors + good);
            Assert.True(schemas.ValidateSchema(folder, Detail(good), "evCancMDFe_v3.00.xsd", null, out errors), errors);
            // "Curta" has five characters. The detail schema must reject it, and the error text
            // must name xJust.
            Assert.False(schemas.ValidateSchema(folder, Detail(Event("Curta")), "evCancMDFe_v3.00.xsd", null, out errors));
            Assert.Contains("xJust", errors);
        }

        // A payment group ending in its PIX record (34150) may be followed by the next payment (34100).
        [Fact]
        public void MDFe300_event_verification_accepts_a_payment_after_a_pix_record()
        {
            var verify = new JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Events.VerifyMDFeEvent();
            // The first payment group (34100, 34110, 34150) ends in the PIX record, and the second
            // (34100, 34110, 34130) follows it directly. Each line carries only its code and one
            // field.
            verify.Lines = new[] { "00000;3.00;1", "10000;1", "20000;3.00", "21000;1", "34000;1", "34100;1", "34110;1", "34150;1",
                "34100;1", "34110;1", "34130;1" };

            verify.Validate();

            Assert.Empty(verify.ErrorList);
        }

        // D1: the separator inside a CDATA justification is masked while the record is split and is put back in the event.
        [Fact]
        public void MDFe300_cancel_event_keeps_the_separator_inside_a_CDATA_justification()
        {
            const string key = "35240112345678000195580010000000011000000010";
            // The justification holds a ';' inside CDATA. Split plainly, it would become two
            // fields and shift the rest of the record.
            var engine = Setup(new TransformToXmlEngineMDFe300(), "00000;3.00;1\n10000;1\n20000;3.00\n21000;ID110111" + key + "01;35;2;12345678000195;" + key
                + ";2024-01-15T11:00:00-03:00;110111;1\n30000;3.00;Cancelamento;135240000000001;<![CDATA[Carga devolvida; manifesto refeito]]>");

            var xml = XDocument.Parse(engine.TransformTextToXml(TransformEngineEnum.Event));

            // The expected value keeps the CDATA markers as text, so the whole justification,
            // separator included, is compared.
            Assert.Equal("<![CDATA[Carga devolvida; manifesto refeito]]>", xml.Descendants().Single(x => x.Name.LocalName == "xJust").Value);
        }

        // D4 on the MDFe document schema: the MDFe the engine converts from the TXT passes mdfe_v3.00.xsd and then its rodo
        // block the road modal schema, the two stages of MDFeSendProcessor.ValidateSchemaXML; a bad key in the Id and a
        // missing tot group fail the document schema.
        [Fact]
        public void MDFe300_document_follows_the_mdfe_schema_and_a_bad_key_or_missing_totals_fail()
        {
            XNamespace mdfe = "http://www.portalfiscal.inf.br/mdfe";
            // The MDFe element is taken out of the converted output so it can be validated on its
            // own.
            var doc = XDocument.Parse(Setup(new TransformToXmlEngineMDFe300(), MDFe300Txt).TransformTextToXml(TransformEngineEnum.Send))
                .Descendants(mdfe + "MDFe").Single();
            string folder = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "schemas", "mdfe", "3.00");
            var schemas = JalvaTec.Services.Util.SchemaValidationManager.GetInstance();

            string errors;
            Assert.True(schemas.ValidateSchema(folder, doc.ToString(), "mdfe_v3.00.xsd", null, out errors), errors + doc);
            // The rodo block is validated separately against the road-modal schema.
            Assert.True(schemas.ValidateSchema(folder, doc.Descendants(mdfe + "rodo").Single().ToString(), "mdfeModalRodoviario_v3.00.xsd", null, out errors), errors);

            // new XElement(doc) copies the element. Each negative case edits its own copy, and doc
            // stays intact for the next one.
            var badKey = new XElement(doc);
            // The Id keeps its MDFe prefix but the key is cut short.
            badKey.Element(mdfe + "infMDFe").SetAttributeValue("Id", "MDFe3524011234567800019558001");
            Assert.False(schemas.ValidateSchema(folder, badKey.ToString(), "mdfe_v3.00.xsd", null, out errors));
            Assert.Contains("Id", errors);

            var noTotals = new XElement(doc);
            // Removing tot must fail the document schema, with tot named in the errors.
            noTotals.Element(mdfe + "infMDFe").Element(mdfe + "tot").Remove();
            Assert.False(schemas.ValidateSchema(folder, noTotals.ToString(), "mdfe_v3.00.xsd", null, out errors));
            Assert.Contains("tot", errors);
        }

        [Fact]
        public void MDFe300_verification_reports_a_document_outside_its_unloading_town()
        {
            // The NF-e record (18130) must hang under an unloading-town record (18100).
            var engine = new TransformToXmlEngineMDFe300();
            // Removing 18100 leaves 18130 directly after 18000. This engine is given only the text
            // and the separator, not the rest of Setup.
            engine.Parans.StringTxt = MDFe300Txt.Replace("18100;3304557;RIO DE JANEIRO\n", "");
            engine.Parans.SplitterCharacter = ';';

            engine.VerifyText(TransformEngineEnum.Send);

            Assert.Contains(engine.ListError, e => e.IdGroup == "18130");
        }

        [Fact]
        public void NFe_event_verification_reports_records_out_of_order()
        {
            var verify = new VerifyNFeEvent();
            // 0000 and 1000 are swapped.
            verify.Lines = new[] { "1000;1", "0000;1.00" };

            verify.Validate();

            // NumberLine counts from 1, and each misplaced record is reported on its own line.
            Assert.Contains(verify.ErrorList, e => e.IdGroup == "1000" && e.NumberLine == 1);
            Assert.Contains(verify.ErrorList, e => e.IdGroup == "0000" && e.NumberLine == 2);
        }

        // A child record (4110) or a B2B file name (10101) may be followed by what it allows next: 2000, 10000, 11000.
        [Fact]
        public void NFe_event_verification_accepts_the_records_a_child_record_allows_next()
        {
            // Each allowance is met once: 4110 followed by 2000, 4110 followed by 10000, 10100
            // followed by 2000, and 10101 followed by 11000.
            var verify = new VerifyNFeEvent();
            verify.Lines = new[] { "0000;1.00", "1000;1", "2000;1", "2100;1", "4100;1", "4110;1", "2000;1", "2100;1", "4100;1", "4110;1",
                "10000", "10100;1", "2000;1", "2100;1", "3100;1", "10000", "10100;1", "10101;1", "11000;1" };

            verify.Validate();

            Assert.Empty(verify.ErrorList);
        }

        [Fact]
        public void Emission_dates_are_moved_to_the_state_time_zone()
        {
            // 13:00 UTC is 10:00 at UTC-3, the offset expected for state code 35. For 12 the clock
            // reads 08:00, five hours behind UTC, and only that prefix is checked.
            var utc = new System.DateTime(2024, 1, 15, 13, 0, 0, System.DateTimeKind.Utc);

            Assert.Equal("2024-01-15T10:00:00-03:00", DataServiceHelper.ChangeDate(utc, 35)); // SP
            Assert.StartsWith("2024-01-15T08:00:00", DataServiceHelper.ChangeDate(utc, 12)); // AC
        }

        // D3: print data (the register list the forms are filled from) of an authorised NF-e 4.00.
        [Fact]
        public void NFe400_print_data_is_built_from_the_authorised_xml()
        {
            var xml = XDocument.Parse(Engine(NFe400Txt).TransformTextToXml(TransformEngineEnum.Send));
            XNamespace nfe = "http://www.portalfiscal.inf.br/nfe";
            // nfeProc wraps the converted NFe with a protNFe whose infProt carries tpAmb 2, the
            // key, a protocol number and status 100.
            var proc = new XElement(nfe + "nfeProc", new XAttribute("versao", "4.00"),
                xml.Descendants(nfe + "NFe").Single(),
                new XElement(nfe + "protNFe", new XAttribute("versao", "4.00"),
                    new XElement(nfe + "infProt",
                        new XElement(nfe + "tpAmb", "2"),
                        new XElement(nfe + "chNFe", "35240112345678000195550010000000011000000019"),
                        new XElement(nfe + "nProt", "135240000000001"),
                        new XElement(nfe + "cStat", "100"))));

            // The logger is static on XmlDataService and is set before each build.
            XmlDataService.SetLogger(log4net.LogManager.GetLogger(typeof(DataServicesTests)));
            var parameters = new NFeXmlDataParameters
            {
                Xml = proc.ToString(),
                DocumentKey = "35240112345678000195550010000000011000000019",
                FilePath = "nota.xml"
            };
            // A single formulary, marked IsDanfe.
            parameters.Formulary.Add(new FormularyDefault { Id = 1, NumberItems = 10, TotalPrint = 1, IsDanfe = true, Path = "danfe.frm" });

            var data = XmlDataService.GetXmlDataNFe(parameters);

            Assert.Equal("1", Register(data, "IDE_NNF"));
            // The issuer CNPJ of 2200 prints with its mask.
            Assert.Equal("12.345.678/0001-95", Register(data, "EMIT_CNPJ"));
            // The .0 suffix indexes the first, and here only, item.
            Assert.Equal("PRODUTO TESTE", Register(data, "DET_PROD_XPROD.0"));
            Assert.Equal("18.00", Register(data, "DET_IMPOSTO_ICMS_ICMS_VICMS.0"));
            // Freight mode 9 from record 5000 prints together with its description.
            Assert.Equal("9 - Sem Frete", Register(data, "TRANSP_MODFRETE"));
            Assert.Equal("100.00", Register(data, "TOTAL_ICMSTOT_VNF"));
        }

        // A fuel item's CIDE rate and the recipient's IE indicator print in their own registers, and the FCP note
        // (AddFCPInfCpl) takes the invoice total from ICMSTot, not the first item's amount.
        [Theory]
        [InlineData("DET_PROD_COMB_CIDE_VALIQPROD.0", "0.5000")]
        [InlineData("DEST_INDIEDEST", "9")]
        [InlineData("INFADIC_INFCPL", "Valor do ICMS de desoneração: R$ 0,00 Valor Total do FCP (Fundo de Combate à Pobreza): R$ 3,00 " +
            "Valor Total do FCP(Fundo de Combate à Pobreza) retido por Substituição Tributária: R$ 0,00")]
        public void NFe400_print_data_puts_each_value_in_its_register(string register, string expected)
        {
            var xml = XDocument.Parse(Engine(NFe400Txt).TransformTextToXml(TransformEngineEnum.Send));
            XNamespace nfe = "http://www.portalfiscal.inf.br/nfe";
            // A comb group with CIDE is added to the only item, so DET_PROD_COMB_CIDE_VALIQPROD.0
            // must read 0.5000.
            xml.Descendants(nfe + "prod").Single().Add(new XElement(nfe + "comb", new XElement(nfe + "cProdANP", "320102001"), new XElement(nfe + "descANP", "GASOLINA C COMUM"),
                new XElement(nfe + "UFCons", "SP"), new XElement(nfe + "CIDE", new XElement(nfe + "qBCProd", "10.0000"), new XElement(nfe + "vAliqProd", "0.5000"), new XElement(nfe + "vCIDE", "5.00"))));
            // The item's vFCP is 1.00 while ICMSTot's is set to 3.00. The expected note quotes R$
            // 3,00, the total, written with a decimal comma.
            xml.Descendants(nfe + "ICMS00").Single().Add(new XElement(nfe + "vFCP", "1.00"));
            xml.Descendants(nfe + "ICMSTot").Single().SetElementValue(nfe + "vFCP", "3.00");
            var proc = new XElement(nfe + "nfeProc", new XAttribute("versao", "4.00"), xml.Descendants(nfe + "NFe").Single(),
                new XElement(nfe + "protNFe", new XAttribute("versao", "4.00"), new XElement(nfe + "infProt", new XElement(nfe + "tpAmb", "2"), new XElement(nfe + "cStat", "100"))));
            XmlDataService.SetLogger(log4net.LogManager.GetLogger(typeof(DataServicesTests)));
            // AddFCPInfCpl puts the FCP note into INFADIC_INFCPL. The DEST_INDIEDEST value 9 comes
            // from the converted sample, since nothing here sets it.
            var parameters = new NFeXmlDataParameters { Xml = proc.ToString(), DocumentKey = "35240112345678000195550010000000011000000019", FilePath = "nota.xml", AddFCPInfCpl = true };
            parameters.Formulary.Add(new FormularyDefault { Id = 1, NumberItems = 10, TotalPrint = 1, IsDanfe = true, Path = "danfe.frm" });

            var data = XmlDataService.GetXmlDataNFe(parameters);

            Assert.Equal(expected, Register(data, register));
        }

        // Grouped lots: the item's row keeps only its first lot and the second is printed once, on its own row.
        [Fact]
        public void NFe400_grouped_lots_print_each_lot_once()
        {
            var xml = XDocument.Parse(Engine(NFe400Txt).TransformTextToXml(TransformEngineEnum.Send));
            XNamespace nfe = "http://www.portalfiscal.inf.br/nfe";
            // Lot builds one rastro with the given lot number; both lots go on the same item.
            XElement Lot(string n) => new XElement(nfe + "rastro", new XElement(nfe + "nLote", n), new XElement(nfe + "qLote", "1.000"),
                new XElement(nfe + "dFab", "2024-01-01"), new XElement(nfe + "dVal", "2025-01-01"));
            xml.Descendants(nfe + "prod").Single().Add(Lot("L1"), Lot("L2"));
            var proc = new XElement(nfe + "nfeProc", new XAttribute("versao", "4.00"), xml.Descendants(nfe + "NFe").Single(),
                new XElement(nfe + "protNFe", new XAttribute("versao", "4.00"), new XElement(nfe + "infProt", new XElement(nfe + "tpAmb", "2"),
                    new XElement(nfe + "chNFe", "35240112345678000195550010000000011000000019"), new XElement(nfe + "nProt", "135240000000001"), new XElement(nfe + "cStat", "100"))));
            XmlDataService.SetLogger(log4net.LogManager.GetLogger(typeof(DataServicesTests)));
            var parameters = new NFeXmlDataParameters { Xml = proc.ToString(), DocumentKey = "35240112345678000195550010000000011000000019", FilePath = "nota.xml", AgroupProductLots = true };
            parameters.Formulary.Add(new FormularyDefault { Id = 1, NumberItems = 10, TotalPrint = 1, IsDanfe = true, Path = "danfe.frm" });

            var data = XmlDataService.GetXmlDataNFe(parameters);

            // The first index is the print row and the second the lot within the row. Row 0 holds
            // L1 only, its second lot slot is empty, and L2 has row 1 to itself.
            Assert.Equal("L1", Register(data, "DET_PROD_RASTRO_NLOTE.0.0"));
            Assert.Equal("", Register(data, "DET_PROD_RASTRO_NLOTE.0.1"));
            Assert.Equal("L2", Register(data, "DET_PROD_RASTRO_NLOTE.1.0"));
        }

        // Two formularies print the same items: an item's additional field (obs.0) is written on both, the second time
        // under the name the first one already cut at the dot.
        [Theory]
        [InlineData("4.00")]
        [InlineData("3.10")]
        [InlineData("2.00")]
        public void NFe_item_additional_field_prints_on_every_formulary(string version)
        {
            var xml = XDocument.Parse(Engine(NFe400Txt).TransformTextToXml(TransformEngineEnum.Send));
            XNamespace nfe = "http://www.portalfiscal.inf.br/nfe";
            // The version is overwritten on infNFe and on nfeProc/protNFe alike. Each case runs
            // the print path for that version with the same 4.00 content.
            xml.Descendants(nfe + "infNFe").Single().Attribute("versao").Value = version;
            var proc = new XElement(nfe + "nfeProc", new XAttribute("versao", version), xml.Descendants(nfe + "NFe").Single(),
                new XElement(nfe + "protNFe", new XAttribute("versao", version), new XElement(nfe + "infProt", new XElement(nfe + "tpAmb", "2"), new XElement(nfe + "cStat", "100"))));
            XmlDataService.SetLogger(log4net.LogManager.GetLogger(typeof(DataServicesTests)));
            var parameters = new NFeXmlDataParameters { Xml = proc.ToString(), DocumentKey = "35240112345678000195550010000000011000000019", FilePath = "nota.xml",
                AddDataXml = "<dadosAdic><obs.0>LOTE 7</obs.0></dadosAdic>" };
            parameters.Formulary.Add(new FormularyDefault { Id = 1, NumberItems = 10, TotalPrint = 1, IsDanfe = true, Path = "danfe.frm" });
            parameters.Formulary.Add(new FormularyDefault { Id = 2, NumberItems = 10, TotalPrint = 1, Path = "romaneio.frm" });

            var data = XmlDataService.GetXmlDataNFe(parameters);

            // Exactly two matches, one per formulary, both under the full name DADOSADIC_obs.0.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(data, "<attribute>DADOSADIC_obs.0</attribute><value>LOTE 7</value>").Count);
        }

        // A medicine's lot text (infAdProd) broken over rows by a DET_INFADPROD rule, with xProd and infAdProd clearable and the
        // first medical line ignored or a medical summary line: the next product is merged into the first continuation row
        // instead of a row of its own.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void NFe400_lot_text_rows_take_the_next_product(bool summaryLine)
        {
            var xml = XDocument.Parse(Engine(NFe400Txt).TransformTextToXml(TransformEngineEnum.Send));
            XNamespace nfe = "http://www.portalfiscal.inf.br/nfe";
            var det = xml.Descendants(nfe + "det").Single();
            // The copy is made before the lot is added, so item 2 has no rastro and differs only
            // in nItem and xProd.
            var next = new XElement(det);
            next.Attribute("nItem").Value = "2";
            next.Descendants(nfe + "xProd").Single().Value = "PRODUTO DOIS";
            det.AddAfterSelf(next);
            det.Element(nfe + "prod").Add(new XElement(nfe + "rastro", new XElement(nfe + "nLote", "L1"), new XElement(nfe + "qLote", "1.000"),
                new XElement(nfe + "dFab", "2024-01-01"), new XElement(nfe + "dVal", "2025-01-01")));
            var proc = new XElement(nfe + "nfeProc", new XAttribute("versao", "4.00"), xml.Descendants(nfe + "NFe").Single(),
                new XElement(nfe + "protNFe", new XAttribute("versao", "4.00"), new XElement(nfe + "infProt", new XElement(nfe + "tpAmb", "2"), new XElement(nfe + "cStat", "100"))));
            XmlDataService.SetLogger(log4net.LogManager.GetLogger(typeof(DataServicesTests)));
            var parameters = new NFeXmlDataParameters { Xml = proc.ToString(), DocumentKey = "35240112345678000195550010000000011000000019", FilePath = "nota.xml",
                AddRastroToInfAdProd = true, IgnoreFirstMedicalLine = !summaryLine, UseMedicalSummaryLine = summaryLine, ClearableFields = new ClearableFields(), DynamicField = new DynamicFields() };
            parameters.ClearableFields.ClearableFieldsCollection.Add(new ClearableField("prod.xProd"));
            parameters.ClearableFields.ClearableFieldsCollection.Add(new ClearableField("infAdProd"));
            // A 30-character BreakField on DET_INFADPROD spreads the item text over several rows.
            parameters.DynamicField.Fields.Add(new BreakField { FieldPDF = "DET_INFADPROD", CharacterAmount = 30 });
            parameters.Formulary.Add(new FormularyDefault { Id = 1, NumberItems = 10, TotalPrint = 1, IsDanfe = true, Path = "danfe.frm" });

            var data = XmlDataService.GetXmlDataNFe(parameters);

            Assert.Equal("PRODUTO TESTE", Register(data, "DET_PROD_XPROD.0"));
            // Register .1 is the row after the first item's row, and it must hold PRODUTO DOIS.
            Assert.Equal("PRODUTO DOIS", Register(data, "DET_PROD_XPROD.1"));
        }

        [Fact]
        public void CTe400_print_data_is_built_from_the_authorised_xml()
        {
            var xml = XDocument.Parse(Setup(new TransformToXmlEngineCTe400(), CTe400Txt).TransformTextToXml(TransformEngineEnum.Send));
            XNamespace cte = "http://www.portalfiscal.inf.br/cte";
            // protCTe here carries only tpAmb and status.
            var proc = new XElement(cte + "cteProc", new XAttribute("versao", "4.00"),
                xml.Descendants(cte + "CTe").Single(),
                new XElement(cte + "protCTe", new XElement(cte + "infProt", new XElement(cte + "tpAmb", "2"), new XElement(cte + "cStat", "100"))));

            XmlDataService.SetLogger(log4net.LogManager.GetLogger(typeof(DataServicesTests)));
            var parameters = new CTeXmlDataParameters
            {
                Xml = proc.ToString(),
                DocumentKey = "35240112345678000195570010000000011000000016",
                FilePath = "cte.xml",
                FormularyCTe = new FormularyCTe { Id = 1 }
            };
            parameters.Formulary.Add(new FormularyDefault { Id = 1, NumberItems = 10, TotalPrint = 1, Path = "dacte.frm" });
            parameters.FormularyCTe.RoadModal.FileNameFirstPage = "dacte_rodo.frm";
            parameters.FormularyCTe.RoadModal300.Burden.FileNameFirstPage = "dacte_carga.frm";
            parameters.FormularyCTe.RoadModal300.Burden.DocOriginNumberItemsFirstPage = 10;

            var data = XmlDataService.GetXmlDataCTe(parameters);

            Assert.Equal("1", Register(data, "IDE_NCT"));
            // IDE_ORIGEM joins the start town and state of 11100.
            Assert.Equal("SAO PAULO SP", Register(data, "IDE_ORIGEM"));
            // The sender CNPJ of 12100 prints masked.
            Assert.Equal("98.765.432/0001-98", Register(data, "REM_CPFCNPJ"));
            // FRETE PESO is the first component, taken from 13110.
            Assert.Equal("FRETE PESO", Register(data, "VPREST_COMP_XNOME.0"));
            // The sender's NF-e (infNFe) prints as the first original document.
            Assert.Equal("35240198765432000198550010000000011000000019", Register(data, "DOCORIGELE_CHAVE.0"));
        }

        // The authorised CT-e 4.00 of CTe400Txt, with an observation (compl/xObs) when one is given.
        private static CTeXmlDataParameters CTe400PrintParameters(string xObs = null)
        {
            var xml = XDocument.Parse(Setup(new TransformToXmlEngineCTe400(), CTe400Txt).TransformTextToXml(TransformEngineEnum.Send));
            XNamespace cte = "http://www.portalfiscal.inf.br/cte";
            // compl is added right after ide only when an observation is given, so callers without
            // one get the plain document.
            if (xObs != null)
                xml.Descendants(cte + "ide").Single().AddAfterSelf(new XElement(cte + "compl", new XElement(cte + "xObs", xObs)));
            var proc = new XElement(cte + "cteProc", new XAttribute("versao", "4.00"), xml.Descendants(cte + "CTe").Single(),
                new XElement(cte + "protCTe", new XElement(cte + "infProt", new XElement(cte + "tpAmb", "2"), new XElement(cte + "cStat", "100"))));
            XmlDataService.SetLogger(log4net.LogManager.GetLogger(typeof(DataServicesTests)));
            var parameters = new CTeXmlDataParameters { Xml = proc.ToString(), DocumentKey = "35240112345678000195570010000000011000000016", FilePath = "cte.xml", FormularyCTe = new FormularyCTe { Id = 1 } };
            parameters.Formulary.Add(new FormularyDefault { Id = 1, NumberItems = 10, TotalPrint = 1, Path = "dacte.frm" });
            parameters.FormularyCTe.RoadModal.FileNameFirstPage = "dacte_rodo.frm";
            parameters.FormularyCTe.RoadModal300.Burden.FileNameFirstPage = "dacte_carga.frm";
            return parameters;
        }

        // An extra document (ExtraDoc, read back indented) whose bar code comes first is printed with its field once.
        [Fact]
        public void CTe400_extra_document_with_its_bar_code_first_is_printed()
        {
            var parameters = CTe400PrintParameters();
            // A second formulary chosen at runtime, with InitialTag RECIBO, the value the extra
            // document names in formulario.
            parameters.Formulary.Add(new FormularyDefault { Id = 2, TotalPrint = 1, Path = "recibo.frm", RuntimeChoiced = true, InitialTag = "RECIBO" });
            // Inside documento the bar code block comes before formulario and NOME. DOCUMENTO_CB
            // must take the code 123, and NOME must be written only once.
            parameters.ExtraDoc = "<extradoc><documentos><documento><codigobarra><campo>CB</campo><codigo>123</codigo><tipo>CB_128C</tipo></codigobarra>" +
                "<formulario>RECIBO</formulario><NOME>CLIENTE</NOME></documento></documentos></extradoc>";

            var data = XmlDataService.GetXmlDataCTe(parameters);

            Assert.Equal("123", Register(data, "DOCUMENTO_CB"));
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(data, "<attribute>DOCUMENTO_NOME</attribute>").Cast<object>());
        }

        // A file name carrying only the user marker ({@user@}) gets the default title, and the print data is still built.
        [Fact]
        public void CTe400_print_data_is_built_for_a_file_name_with_only_a_user_marker()
        {
            var parameters = CTe400PrintParameters();
            // Apart from cte and .xml, the name holds only the {@user1@} marker. With
            // SequentialPrint set, the output must carry user1 as DocumentUser and the default
            // title No Name.
            parameters.FilePath = "cte{@user1@}.xml";
            parameters.SequentialPrint = true;

            var data = XmlDataService.GetXmlDataCTe(parameters);

            Assert.Contains("<DocumentUser>user1</DocumentUser><DocumentTitle>No Name</DocumentTitle>", data);
            Assert.Equal("1", Register(data, "IDE_NCT"));
        }

        // An observation split over three pages (one holding ">"): every page gets its piece and keeps the sender's CPFCNPJ.
        [Fact]
        public void CTe400_observation_pages_each_get_their_piece_and_the_sender_id()
        {
            var parameters = CTe400PrintParameters("AAAA > BBBB CCCC DDDD EEEE FFFF GGGG HHHH IIII JJJJ");
            // A breaker of 20 cuts the observation into pieces of at most 20 characters ending on
            // a space. The expected pieces are 17, 20 and 15 characters long.
            parameters.InfCteComplxObsPrintBreaker = 20;
            // A second-page file with its own item count is set so the pieces after the first have
            // a page to go on.
            parameters.FormularyCTe.RoadModal.FileNameSecondPage = "dacte_rodo2.frm";
            parameters.FormularyCTe.RoadModal.DocOriginNumberItemsSecondPage = 10;

            var data = XmlDataService.GetXmlDataCTe(parameters);

            string[] Values(string name) => System.Text.RegularExpressions.Regex.Matches(data, "<attribute>" + name + "</attribute><value>([^<]*)</value>")
                .Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "AAAA > BBBB CCCC ", "DDDD EEEE FFFF GGGG ", "HHHH IIII JJJJ " }, Values("COMPL_XOBS"));
            // REM_CPFCNPJ must appear once per page, three times in all.
            Assert.Equal(new[] { "98.765.432/0001-98", "98.765.432/0001-98", "98.765.432/0001-98" }, Values("REM_CPFCNPJ"));
        }

        [Fact]
        public void MDFe300_print_data_is_built_from_the_authorised_xml()
        {
            var xml = XDocument.Parse(Setup(new TransformToXmlEngineMDFe300(), MDFe300Txt).TransformTextToXml(TransformEngineEnum.Send));
            XNamespace mdfe = "http://www.portalfiscal.inf.br/mdfe";
            var proc = new XElement(mdfe + "mdfeProc", new XAttribute("versao", "3.00"),
                xml.Descendants(mdfe + "MDFe").Single(),
                new XElement(mdfe + "protMDFe", new XElement(mdfe + "infProt", new XElement(mdfe + "tpAmb", "2"), new XElement(mdfe + "cStat", "100"))));

            XmlDataService.SetLogger(log4net.LogManager.GetLogger(typeof(DataServicesTests)));
            var parameters = new MDFeXmlDataParameters
            {
                Xml = proc.ToString(),
                DocumentKey = "35240112345678000195580010000000011000000010",
                FilePath = "mdfe.xml",
                FormularyMDFe = new FormularyMDFe { Id = 1 }
            };
            parameters.Formulary.Add(new FormularyDefault { Id = 1, NumberItems = 10, TotalPrint = 1, Path = "damdfe.frm" });
            parameters.FormularyMDFe.RoadModal.FileNameFirstPage = "damdfe_rodo.frm";

            var data = XmlDataService.GetXmlDataMDFe(parameters);

            // The plate comes from 14200, the driver's CPF from 14220 (printed masked) and the
            // unloading town from 18100.
            Assert.Equal("ABC1D23", Register(data, "INFMODAL_RODO_VEICTRACAO_PLACA"));
            Assert.Equal("123.456.789-09", Register(data, "INFMODAL_RODO_VEICTRACAO_CONDUTOR_CPF.0"));
            Assert.Equal("RIO DE JANEIRO", Register(data, "INFDOC_INFMUNDESCARGA_XMUNDESCARGA.0"));
            Assert.Equal("EMITIDO EM AMBIENTE DE HOMOLOGAÇÃO - SEM VALOR FISCAL", Register(data, "IDE_HOMOLOG_INFO"));
        }

        // Plates with RENAVAM on an air-modal MDF-e (no road section), and a comment among an unloading
        // municipality's documents: the print data is still built, with the original documents.
        [Theory]
        [InlineData("aereo")]
        [InlineData("comment")]
        public void MDFe300_print_data_is_built_for_an_air_modal_and_a_commented_unloading_municipality(string kind)
        {
            var xml = XDocument.Parse(Setup(new TransformToXmlEngineMDFe300(), MDFe300Txt).TransformTextToXml(TransformEngineEnum.Send));
            XNamespace mdfe = "http://www.portalfiscal.inf.br/mdfe";
            if (kind == "aereo")
            {
                // Modal 2, with the rodo block replaced by an aereo block, so the document has no
                // road section.
                xml.Descendants(mdfe + "ide").Single().Element(mdfe + "modal").Value = "2";
                xml.Descendants(mdfe + "rodo").Single().ReplaceWith(new XElement(mdfe + "aereo", new XElement(mdfe + "nac", "1"), new XElement(mdfe + "matr", "1"),
                    new XElement(mdfe + "nVoo", "AB1234"), new XElement(mdfe + "cAerEmb", "SBGR"), new XElement(mdfe + "cAerDes", "SBGL"), new XElement(mdfe + "dVoo", "2024-01-15")));
            }
            else
                xml.Descendants(mdfe + "infMunDescarga").Single().Add(new XComment(" documentos "));
            var proc = new XElement(mdfe + "mdfeProc", new XAttribute("versao", "3.00"), xml.Descendants(mdfe + "MDFe").Single(),
                new XElement(mdfe + "protMDFe", new XElement(mdfe + "infProt", new XElement(mdfe + "tpAmb", "2"), new XElement(mdfe + "cStat", "100"))));
            XmlDataService.SetLogger(log4net.LogManager.GetLogger(typeof(DataServicesTests)));
            // AddRenavamToPlate runs with no road plates present; PrintOriginaryDoc enables the
            // DOCORIG registers checked below.
            var parameters = new MDFeXmlDataParameters { Xml = proc.ToString(), DocumentKey = "35240112345678000195580010000000011000000010", FilePath = "mdfe.xml",
                FormularyMDFe = new FormularyMDFe { Id = 1 }, AddRenavamToPlate = true, PrintOriginaryDoc = true };
            parameters.Formulary.Add(new FormularyDefault { Id = 1, NumberItems = 10, TotalPrint = 1, Path = "damdfe.frm" });
            // Road and air modals get the same first page, so either modal finds a formulary.
            foreach (var modal in new[] { parameters.FormularyMDFe.RoadModal, parameters.FormularyMDFe.WayAirModal })
            {
                modal.FileNameFirstPage = "damdfe_modal.frm";
                modal.DocOriginNumberItemsFirstPage = 10;
            }

            var data = XmlDataService.GetXmlDataMDFe(parameters);

            Assert.Equal("RIO DE JANEIRO", Register(data, "INFDOC_INFMUNDESCARGA_XMUNDESCARGA.0"));
            // The original document's key is the NF-e key of record 18130.
            Assert.Equal("35240198765432000198550010000000011000000019", Register(data, "DOCORIG_CHAVE.0"));
        }

        // A rail MDF-e (1.00 and 3.00): each wagon's number prints in its own INFMODAL_FERROV_VAG_NVAG register, as the wagon's series does.
        [Theory]
        [InlineData("1.00")]
        [InlineData("3.00")]
        public void MDFe_rail_print_data_writes_the_wagon_number_in_its_register(string version)
        {
            var xml = XDocument.Parse(Setup(new TransformToXmlEngineMDFe300(), MDFe300Txt).TransformTextToXml(TransformEngineEnum.Send));
            XNamespace mdfe = "http://www.portalfiscal.inf.br/mdfe";
            xml.Descendants(mdfe + "infMDFe").Single().Attribute("versao").Value = version;
            // Modal 4, with the rodo block replaced by a ferrov block holding a train and one
            // wagon.
            xml.Descendants(mdfe + "ide").Single().Element(mdfe + "modal").Value = "4";
            xml.Descendants(mdfe + "rodo").Single().ReplaceWith(new XElement(mdfe + "ferrov",
                new XElement(mdfe + "trem", new XElement(mdfe + "xPref", "T01"), new XElement(mdfe + "xOri", "SPO"), new XElement(mdfe + "xDest", "RJO"), new XElement(mdfe + "qVag", "1")),
                new XElement(mdfe + "vag", new XElement(mdfe + "serie", "ABC"), new XElement(mdfe + "nVag", "12345"), new XElement(mdfe + "TU", "10.000"))));
            var proc = new XElement(mdfe + "mdfeProc", new XAttribute("versao", version), xml.Descendants(mdfe + "MDFe").Single(),
                new XElement(mdfe + "protMDFe", new XElement(mdfe + "infProt", new XElement(mdfe + "tpAmb", "2"), new XElement(mdfe + "cStat", "100"))));
            XmlDataService.SetLogger(log4net.LogManager.GetLogger(typeof(DataServicesTests)));
            var parameters = new MDFeXmlDataParameters { Xml = proc.ToString(), DocumentKey = "35240112345678000195580010000000011000000010", FilePath = "mdfe.xml",
                FormularyMDFe = new FormularyMDFe { Id = 1 } };
            parameters.Formulary.Add(new FormularyDefault { Id = 1, NumberItems = 10, TotalPrint = 1, Path = "damdfe.frm" });
            parameters.FormularyMDFe.RailRoadModal.FileNameFirstPage = "damdfe_ferrov.frm";

            var data = XmlDataService.GetXmlDataMDFe(parameters);

            Assert.Equal("ABC", Register(data, "INFMODAL_FERROV_VAG_SERIE.0"));
            Assert.Equal("12345", Register(data, "INFMODAL_FERROV_VAG_NVAG.0"));
        }

        /// <summary>
        /// Escape keeps the dots in names such as DET_PROD_XPROD.0 literal. Returns the first
        /// match's value, or an empty string when the register is absent.
        /// </summary>
        internal static string Register(string data, string name) =>
            System.Text.RegularExpressions.Regex.Match(data, "<attribute>" + System.Text.RegularExpressions.Regex.Escape(name) + "</attribute><value>([^<]*)</value>").Groups[1].Value;

        [Fact]
        public void CTeSimp400_verification_accepts_the_technical_contact_after_the_xml_readers()
        {
            // infRespTec (24000) follows the autXML records (23000), the order the command chain reads them in.
            var engine = Setup(new TransformToXmlEngineCTeSimp400(),
                CTeSimp400Txt + "\n23000;98765432000198\n24000;12345678000195;FULANO;fulano@teste.com;1133334444;;");

            engine.VerifyText(TransformEngineEnum.Send);

            Assert.Empty(engine.ListError);
        }

        [Fact]
        public void CTeSimp400_txt_is_converted_to_the_CTeSimp_xml_and_verified()
        {
            AbstractTransformToXmlEngine Simp(string txt) => Setup(new TransformToXmlEngineCTeSimp400(), txt);

            var verify = Simp(CTeSimp400Txt);
            verify.VerifyText(TransformEngineEnum.Send);
            Assert.Empty(verify.ListError);

            // Only the CFOP field of 10000 changes (5353 to 53X3), and the error must belong to
            // 10000.
            var badCfop = Simp(CTeSimp400Txt.Replace(";5353;", ";53X3;"));
            badCfop.VerifyText(TransformEngineEnum.Send);
            Assert.Contains(badCfop.ListError, e => e.IdGroup == "10000" && e.Tag == "CFOP");

            var convert = Simp(CTeSimp400Txt);
            var xml = XDocument.Parse(convert.TransformTextToXml(TransformEngineEnum.Send));
            Assert.Empty(convert.ListError);
            XNamespace cte = "http://www.portalfiscal.inf.br/cte";
            var det = xml.Descendants(cte + "det").Single();
            Assert.Equal("1", (string)det.Attribute("nItem"));
            // xMunFim is the second town of 15000, and vTRec 100.00 comes from the same record.
            Assert.Equal("RIO DE JANEIRO", det.Element(cte + "xMunFim").Value);
            Assert.Equal("100.00", xml.Descendants(cte + "total").Single().Element(cte + "vTRec").Value);
        }

        // The verification's record order (interpreters) and field rules (chains).
        [Fact]
        public void NFe400_verification_reports_a_bad_document_field_tag_under_its_own_record()
        {
            // Appends a document block 21000/21100/21200 whose field tag 1nome starts with a
            // digit. The error must belong to 21200 and name tag.
            var engine = Engine(NFe400Txt + "\n21000\n21100;RECIBO\n21200;1nome;CLIENTE");

            engine.VerifyText(TransformEngineEnum.Send);

            Assert.Contains(engine.ListError, e => e.IdGroup == "21200" && e.Tag == "tag");
        }

        // 10295 may follow 10290; 3200 and 3210 may follow a product detail (3020) as the other PIS records may.
        [Theory]
        [InlineData("6510;01;100.00", "6510;01;100.00\n10000\n10290;danfe.frm\n10295;35240112345678000195550010000000011000000019;aGFzaA==;1")]
        [InlineData("3100;0;00;3;100.00;18.00;18.00;;\n3200;01;100.00;1.65;1.65", "3020;ISENTO;10.00;\n3210;03;100.0000;0.0165;1.65")]
        [InlineData("3100;0;00;3;100.00;18.00;18.00;;\n3200", "3020;ISENTO;10.00;\n3200")]
        public void NFe400_verification_accepts_records_the_neighbour_records_allow(string from, string to)
        {
            // Each case swaps part of the sample for records the neighbour allows: 10290/10295
            // after the payment, 3020 followed by 3210, and 3020 followed by the original 3200.
            // The last two drop the ICMS record 3100.
            var engine = Engine(NFe400Txt.Replace(from, to));

            engine.VerifyText(TransformEngineEnum.Send);

            Assert.Empty(engine.ListError);
        }

        // An air-modal document (17000..17200) ending in its fare may be followed by the next document (10000).
        [Theory]
        [InlineData("3.00")]
        [InlineData("4.00")]
        public void CTe_verification_accepts_a_document_ending_in_the_air_fare_before_the_next_document(string version)
        {
            var txt = CTe400Txt.Replace("4.00", version);
            // The modal field of 11100 goes from 01 to 02, and the road record 16000 becomes the
            // air records 17000, 17100 and 17200.
            var air = txt.Replace(";SP;01;0;", ";SP;02;0;").Replace("16000;12345678", "17000;;;2024-01-20\n17100;\n17200;G;;100.00");
            // The second document is the same text from its first 10000 on, without the
            // 00000/00001 header. The file therefore holds one header and two documents.
            var engine = CTeEngine(version, air + "\n" + txt.Substring(txt.IndexOf("10000\n")));

            engine.VerifyText(TransformEngineEnum.Send);

            Assert.Empty(engine.ListError);
        }

        // Request headers without their version field, and the NF-e event text layout.
        [Theory]
        [InlineData(typeof(TransformToXmlEngineNFe400), TransformEngineEnum.DFe)]
        [InlineData(typeof(TransformToXmlEngineNFe400), TransformEngineEnum.Canc)]
        [InlineData(typeof(TransformToXmlEngineCTeSimp400), TransformEngineEnum.DFe)]
        [InlineData(typeof(TransformToXmlEngineCTe400), TransformEngineEnum.DFe)]
        [InlineData(typeof(TransformToXmlEngineCTe300), TransformEngineEnum.DFe)]
        public void A_request_header_without_its_version_field_is_reported_as_missing_fields(System.Type engineType, TransformEngineEnum kind)
        {
            // The whole text is the bare code 0000 with no version field, for each engine and
            // request kind.
            var engine = Setup((AbstractTransformToXmlEngine)System.Activator.CreateInstance(engineType), "0000");

            engine.TransformTextToXml(kind);

            // The description is matched exactly, including the Portuguese text.
            Assert.Contains(engine.ListError, e => e.IdGroup == "0000" && e.Description == "Faltou campos necessários");
        }

        // The authority's reply to an extension request (411500..411503) has a record of its own, not the 4000 of a
        // cancelled delivery receipt.
        [Fact]
        public void NFe_authority_reply_event_is_written_with_its_own_record_code()
        {
            const string key = "35240112345678000195550010000000011000000019";
            // A processed reply event with tpEvento 411500, whose detail carries the id of the
            // request it answers.
            var xml = "<procEventoNFe xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><evento versao=\"1.00\">"
                + "<infEvento xsi:type=\"NFeInfEvento\" Id=\"ID411500" + key + "01\"><cOrgao>35</cOrgao><tpAmb>2</tpAmb>"
                + "<CNPJ>12345678000195</CNPJ><chNFe>" + key + "</chNFe><dhEvento>2024-01-15T10:00:00-03:00</dhEvento>"
                + "<tpEvento>411500</tpEvento><nSeqEvento>1</nSeqEvento><verEvento>1.00</verEvento>"
                + "<detEvento xsi:type=\"DetEventoNFeEnvFisco\" versao=\"1.00\"><descEvento>Prorrogacao</descEvento>"
                + "<idPedido>ID111500" + key + "01</idPedido><respPedido><statPrazo>1</statPrazo><itemPedido numItem=\"1\">"
                + "<statPedido>1</statPedido><justStatus>1</justStatus></itemPedido></respPedido></detEvento></infEvento></evento></procEventoNFe>";

            var txt = new AbstractTransformXmlToTxtCreator().Create(AbstractTransformXmlToTxtEnum.ConvertEventNFe).ConvertXmlToTxt(xml);

            // The reply must come out as a 4700 record that starts with the detail's version,
            // description and request id.
            Assert.Contains(Lines(txt), l => l.StartsWith("4700;1.00;Prorrogacao;ID111500"));
            Assert.DoesNotContain(Lines(txt), l => l.StartsWith("4000;"));
        }

        // Element order of the CT-e 4.00 service value and cargo groups and of the NF-e and CT-e IBS/CBS refund groups.
        [Fact]
        public void CTe400_service_value_writes_the_net_total_after_the_amount_receivable()
        {
            // 13000 gets a third amount. The XML order must be vTPrest, vRec, vTPrestLiq, then the
            // component Comp from 13110.
            var engine = Setup(new TransformToXmlEngineCTe400(), CTe400Txt.Replace("13000;100.00;100.00", "13000;100.00;90.00;95.00"));

            var xml = XDocument.Parse(engine.TransformTextToXml(TransformEngineEnum.Send));

            Assert.Empty(engine.ListError);
            XNamespace cte = "http://www.portalfiscal.inf.br/cte";
            Assert.Equal(new[] { "vTPrest", "vRec", "vTPrestLiq", "Comp" },
                xml.Descendants(cte + "vPrest").Single().Elements().Select(e => e.Name.LocalName));
        }

        // The insured cargo value (CT-e 15100, simplified CT-e 14000, field 4) comes back in its own column, after the cargo
        // value, product and other features.
        [Theory]
        [InlineData("CTe400")]
        [InlineData("CTeSimp400")]
        public void CTe_cargo_with_an_insured_value_is_converted_back_to_the_txt_layout(string kind)
        {
            var simp = kind == "CTeSimp400";
            // These are the record codes of each layout: 15100/15110 for CT-e and 14000/14010 for
            // simplified CT-e.
            string cargo = simp ? "14000" : "15100", quantity = simp ? "14010" : "15110";
            // The two empty trailing fields of the cargo record become PALETES and 4500.00, so
            // both optional columns are filled and must survive the round trip.
            var source = (simp ? CTeSimp400Txt : CTe400Txt).Replace(cargo + ";5000.00;PRODUTOS DIVERSOS;;", cargo + ";5000.00;PRODUTOS DIVERSOS;PALETES;4500.00");
            var xml = Setup(simp ? new TransformToXmlEngineCTeSimp400() : (AbstractTransformToXmlEngine)new TransformToXmlEngineCTe400(), source)
                .TransformTextToXml(TransformEngineEnum.Send);

            var txt = new AbstractTransformXmlToTxtCreator()
                .Create(simp ? AbstractTransformXmlToTxtEnum.ConvertCTeSimp400 : AbstractTransformXmlToTxtEnum.ConvertCTe400)
                .ConvertXmlToTxt(xml.RemoveNamespaceFromXml());

            AssertSameRecords(source, txt, cargo, quantity);
        }

        // Each gDevTrib (state, municipal and CBS) writes the refunded value before its optional rate, the order of the line.
        [Fact]
        public void NFe400_IBS_CBS_refund_groups_write_the_value_before_the_rate()
        {
            // item is the sample's item records, from 3000 up to the totals.
            string item = NFe400Txt.Substring(NFe400Txt.IndexOf("3000;"), NFe400Txt.IndexOf("4000;") - NFe400Txt.IndexOf("3000;"));
            // Appended after the item: 3466 opens the IBS/CBS block, followed by the state,
            // municipal and CBS records. Three gDevTrib groups must result.
            var engine = Engine(NFe400Txt.Replace(item, item + "3466;000;000001\n3467;100.00\n3468;0.10;0.10\n3470;0.10;100.00\n" +
                "3474;0.05;0.05\n3476;0.05;100.00\n3478;0.15\n3480;0.90;0.90\n3482;0.90;100.00\n"));

            var xml = XDocument.Parse(engine.TransformTextToXml(TransformEngineEnum.Send));

            Assert.Empty(engine.ListError);
            XNamespace nfe = "http://www.portalfiscal.inf.br/nfe";
            var groups = xml.Descendants(nfe + "gDevTrib").ToList();
            Assert.Equal(3, groups.Count);
            // Each group must hold exactly vDevTrib then pDevTrib, in that order.
            Assert.All(groups, g => Assert.Equal(new[] { "vDevTrib", "pDevTrib" }, g.Elements().Select(e => e.Name.LocalName)));
        }

        // Payee ids of the MDF-e payment event and record order of the NF-e XML -> TXT conversion.
        [Fact]
        public void MDFe300_payment_event_keeps_a_foreign_payee_id_that_has_letters()
        {
            const string key = "35240112345678000195580010000000011000000010";
            // A payment event 34000 whose payee record 34100 carries the foreign id AB1234567,
            // letters included.
            var engine = Setup(new TransformToXmlEngineMDFe300(), "00000;3.00;1\n10000;1\n20000;3.00\n21000;ID110116" + key + "01;35;2;12345678000195;" + key
                + ";2024-01-15T11:00:00-03:00;110116;1\n34000;3.00;Pagamento Operacao MDF-e;135240000000001;00001;00001\n34100;PAGADOR EXTERIOR;AB1234567;100.00;0\n34110;01;100.00\n34130;001;1234");

            var xml = XDocument.Parse(engine.TransformTextToXml(TransformEngineEnum.Event));

            Assert.Equal("AB1234567", xml.Descendants().Single(x => x.Name.LocalName == "idEstrangeiro").Value);
        }

        // An imported vehicle or fuel: its import declaration (3001) comes right after the product (3000), before the
        // vehicle (3010) or fuel (3040) record, in the layout's order.
        [Theory]
        [InlineData("2.00", AbstractTransformXmlToTxtEnum.ConvertNFe200, "<veicProd><chassi>9BWZZZ377VT004251</chassi></veicProd>", "3010")]
        [InlineData("2.00", AbstractTransformXmlToTxtEnum.ConvertNFe200, "<comb><cProdANP>320102001</cProdANP></comb>", "3040")]
        [InlineData("3.10", AbstractTransformXmlToTxtEnum.ConvertNFe310, "<comb><cProdANP>320102001</cProdANP></comb>", "3040")]
        [InlineData("4.00", AbstractTransformXmlToTxtEnum.ConvertNFe400, "<veicProd><chassi>9BWZZZ377VT004251</chassi></veicProd>", "3010")]
        public void NFe_xml_to_txt_writes_the_vehicle_or_fuel_record_after_the_import_record(string version, AbstractTransformXmlToTxtEnum kind, string group, string record)
        {
            // A minimal nfeProc with one item: an import declaration DI followed by the vehicle or
            // fuel group, and nothing else.
            var xml = "<nfeProc><NFe><infNFe versao=\"" + version + "\" Id=\"NFe35240112345678000195550010000000011000000019\"><det nItem=\"1\"><prod>"
                + "<cProd>P001</cProd><xProd>PRODUTO</xProd><DI><nDI>1234567890</nDI></DI>" + group + "</prod></det></infNFe></NFe></nfeProc>";

            var txt = new AbstractTransformXmlToTxtCreator().Create(kind).ConvertXmlToTxt(xml);

            // Only codes starting with 30 are kept, so the item's records must be exactly 3000,
            // 3001 and then 3010 or 3040.
            Assert.Equal(new[] { "3000", "3001", record }, Lines(txt).Select(l => l.Split(';')[0]).Where(r => r.StartsWith("30")).ToArray());
        }

        // The same for the CT-e 4.00 (14466, 14474, 14484) and simplified CT-e 4.00 (21926, 21936, 21946) refund groups.
        [Theory]
        [InlineData("CTe400", "14100;00;100.00;12.00;12.00", "14450;14460;14462;14466;14470;14474;14478;14480;14484")]
        [InlineData("CTeSimp400", "21100;00;100.00;12.00;12.00", "21900;21910;21920;21926;21930;21936;21939;21940;21946")]
        public void CTe_IBS_CBS_refund_groups_write_the_value_before_the_rate(string kind, string icms, string records)
        {
            // records lists nine codes. ibsCbs gives them the same fields as the NF-e refund
            // test's 3466..3482 lines and is inserted right after each layout's ICMS record.
            var r = records.Split(';');
            var ibsCbs = $"{r[0]};000;000001\n{r[1]};100.00\n{r[2]};0.10;0.10\n{r[3]};0.10;100.00\n{r[4]};0.05;0.05\n{r[5]};0.05;100.00\n" +
                         $"{r[6]};0.15\n{r[7]};0.90;0.90\n{r[8]};0.90;100.00";
            var txt = (kind == "CTe400" ? CTe400Txt : CTeSimp400Txt).Replace(icms, icms + "\n" + ibsCbs);
            AbstractTransformToXmlEngine CTe() =>
                Setup(kind == "CTe400" ? new TransformToXmlEngineCTe400() : (AbstractTransformToXmlEngine)new TransformToXmlEngineCTeSimp400(), txt);

            // Verification and conversion each get a fresh engine from the same text.
            var verify = CTe();
            verify.VerifyText(TransformEngineEnum.Send);
            var engine = CTe();
            var xml = XDocument.Parse(engine.TransformTextToXml(TransformEngineEnum.Send));

            Assert.Empty(verify.ListError);
            Assert.Empty(engine.ListError);
            XNamespace cte = "http://www.portalfiscal.inf.br/cte";
            var groups = xml.Descendants(cte + "gDevTrib").ToList();
            // Three groups must result, as in the NF-e case.
            Assert.Equal(3, groups.Count);
            Assert.All(groups, g => Assert.Equal(new[] { "vDevTrib", "pDevTrib" }, g.Elements().Select(e => e.Name.LocalName)));
        }
    }
}
