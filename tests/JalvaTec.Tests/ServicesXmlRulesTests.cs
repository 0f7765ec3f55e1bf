/*
 * Checks the engine's XML helpers by feeding them small inline documents and asserting on the
 * strings or elements they return. Each test stands alone. The CTe builder makes fiscal documents
 * with a chosen modal, type and extra body. The schema test writes a throwaway XSD into a fresh
 * temp folder. The slip test parses the sorted output back to read the installment order.
 */
using System.IO;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Util;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// Rules of the engine's XML helpers: the CTe modal form check, the already-nullified answer,
    /// the identify register, the XSD check and the installment order of payment slips.
    /// </summary>
    public class ServicesXmlRulesTests
    {
        /// <summary>
        /// Builds a minimal CTe whose ide carries the given tpCTe and modal. The extra text goes
        /// after ide inside infCte, so a test can add body elements such as infCTeNorm.
        /// </summary>
        private static string CTe(string modal, string tpCTe = "0", string extra = "") =>
            "<CTe xmlns=\"http://www.portalfiscal.inf.br/cte\"><infCte versao=\"4.00\" Id=\"CTe35261212345678000190570010000001231000001236\"><ide><tpCTe>" + tpCTe +
            "</tpCTe><modal>" + modal + "</modal></ide>" + extra + "</infCte></CTe>";

        [Fact]
        public void CTeModalForm_NeedsThePageOfTheDocumentsModalAndLoad()
        {
            // Only the RoadModal300 load page is given a file name, so the form has a page for one
            // modal and load alone.
            var form = new FormularyCTe();
            form.RoadModal300.Burden.FileNameFirstPage = "rodo.frm";

            // Modal 01 with tpCTe 0 and no body matches the page that was set, giving true.
            Assert.True(XMLDataUtil.HasModalFormulary(CTe("01"), form));
            // The same modal with a veicNovos load under infCTeNorm gives false, so the load found
            // in the body takes part in the choice of page.
            Assert.False(XMLDataUtil.HasModalFormulary(CTe("01", extra: "<infCTeNorm><veicNovos></veicNovos></infCTeNorm>"), form));
            // Modal 04 has no page set on the form.
            Assert.False(XMLDataUtil.HasModalFormulary(CTe("04"), form));
            // tpCTe 1 with modal 01 also gives false, so the document type is checked as well.
            Assert.False(XMLDataUtil.HasModalFormulary(CTe("01", "1"), form));
        }

        [Fact]
        public void AlreadyNullifiedAnswer_BecomesTheNullificationWithItsProtocol()
        {
            // A cStat 563 answer whose xMotivo carries the earlier request's protocol and receipt
            // time as bracketed nProt and dhRecbto tags.
            string ret = "<retInutNFe xmlns=\"http://www.portalfiscal.inf.br/nfe\" versao=\"4.00\"><infInut><tpAmb>2</tpAmb><cStat>563</cStat>" +
                         "<xMotivo>Rejeicao: Ja existe pedido de inutilizacao com a mesma faixa [nProt:135260000000077][dhRecbto:2026-12-01T10:00:00-03:00]</xMotivo></infInut></retInutNFe>";

            // The key and the range 123 to 125 are passed in, and the answer comes back rewritten
            // as XML to parse.
            XDocument fixedRet = XDocument.Parse(HelperXml.FixXmlReturnNullify(ret, "NFe35261212345678000190550010000001231000001236", 123, 125));

            // cStat becomes 102, nProt is lifted from the bracket in xMotivo, and nNFFin is the
            // last number passed, 125.
            Assert.Equal("102", fixedRet.Root.Element("infInut").Element("cStat").Value);
            Assert.Equal("135260000000077", fixedRet.Root.Element("infInut").Element("nProt").Value);
            Assert.Equal("125", fixedRet.Root.Element("infInut").Element("nNFFin").Value);
        }

        [Fact]
        public void IdentifyRegister_IsTheKeyOfAFiscalXml_OrTheFlaggedRegisterOfAForm()
        {
            string nfe = "<NFe><infNFe versao=\"4.00\" Id=\"NFe35261212345678000190550010000001231000001236\"><ide><nNF>123</nNF></ide></infNFe></NFe>";
            // For a fiscal XML the register is the infNFe Id; with the second argument true it is
            // the document number nNF instead.
            Assert.Equal("NFe35261212345678000190550010000001231000001236", HelperXml.GetIdentifyRegister(nfe).Value);
            Assert.Equal("123", HelperXml.GetIdentifyRegister(nfe, true).Value);

            string form = "<XMLDataFile><register><attribute>PEDIDO</attribute><value>00042</value><identify>true</identify></register></XMLDataFile>";
            // A form register flagged identify gives its value as a number, so 00042 reads 42.
            Assert.Equal("42", HelperXml.GetIdentifyRegister(form).Value);
        }

        [Fact]
        public void SchemaCheck_AcceptsAValidXml_AndDescribesAnInvalidOne()
        {
            // A GUID-named temp folder keeps this run's schema file apart from other runs.
            string folder = Path.Combine(Path.GetTempPath(), "helperxml-xsd-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The schema requires a qualified a element in urn:t holding a single int n.
            File.WriteAllText(Path.Combine(folder, "t.xsd"),
                "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" targetNamespace=\"urn:t\" elementFormDefault=\"qualified\">" +
                "<xs:element name=\"a\"><xs:complexType><xs:sequence><xs:element name=\"n\" type=\"xs:int\"/></xs:sequence></xs:complexType></xs:element></xs:schema>");

            // The plain manager answers only true or false.
            Assert.True(SchemaValidationManager.GetInstance().ValidateSchema(folder, "<a xmlns=\"urn:t\"><n>1</n></a>", "t.xsd"));
            // Here n holds x, not an int, so the entry manager refuses the XML and fills
            // description with the reason.
            Assert.False(EntrySchemaValidationManager.GetInstance().ValidateSchema(folder, "<a xmlns=\"urn:t\"><n>x</n></a>", "t.xsd", null, out string description));
            Assert.False(string.IsNullOrEmpty(description));
        }

        [Fact]
        public void PaymentSlips_AreOrderedByInstallment_OtherDocumentsKeepTheirPlace()
        {
            // Two slips out of order, 7-3 then 7-1, with a document that is not a slip between
            // them.
            string extraDoc = "<extradoc><documentos><documento tipo=\"boleto\"><parcelas>7-3</parcelas></documento><documento><formulario>EVTCCE</formulario></documento>" +
                              "<documento tipo=\"boleto\"><parcelas>7-1</parcelas></documento></documentos></extradoc>";

            var documents = XDocument.Parse(HelperXml.SortInvoicesByInstallment(extraDoc)).Root.Element("documentos").Elements();

            // The slips swap to 7-1 then 7-3, while the EVTCCE document, which has no parcelas and
            // so reads as empty, stays second.
            Assert.Equal(new[] { "7-1", "", "7-3" }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(documents, d => (string)d.Element("parcelas") ?? "")));
        }
    }
}
