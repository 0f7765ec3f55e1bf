/*
 * Validates NFe documents against the nfe 4.00 schema placed beside the test binaries, through
 * both the fluent and the direct validator, and inspects the typed errors each reports. The NFe
 * builder makes one document whose cUF, natOp and emit content can be changed to break a single
 * rule at a time. Schemas are added from a path or as inline content, optionally anchored to an
 * element, before Validate fills Result.
 */
using System;
using System.IO;
using System.Linq;
using JalvaTec.Validation.Core;
using JalvaTec.Validation.Core.Xml;
using JalvaTec.Validation.Xml;
using JalvaTec.Validation.Xml.Fluent;
using Xunit;

namespace JalvaTec.Tests
{
    // D4: validate an XML against a schema through XmlValidator and FluentXmlValidator.
    public class ValidationTests
    {
        /// <summary>
        /// Resolved from the binaries folder, so the schemas must be copied to the output.
        /// </summary>
        private static readonly string SchemaPath =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schemas", "nfe", "4.00", "nfe_v4.00.xsd");

        /// <summary>
        /// With the defaults the document is meant to pass. Each argument replaces one piece, so a
        /// test can break a pattern, a length or an element order.
        /// </summary>
        private static string NFe(string cUF = "35", string natOp = "Venda", string emit = "<CNPJ>12345678000195</CNPJ><xNome>Emitente</xNome>")
        {
            return "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe versao=\"4.00\" Id=\"NFe1\"><ide>"
                + "<cUF>" + cUF + "</cUF><cNF>12345678</cNF><natOp>" + natOp + "</natOp><mod>55</mod><serie>1</serie>"
                + "<nNF>10</nNF><dhEmi>2026-12-14T10:00:00-03:00</dhEmi><tpNF>1</tpNF><idDest>1</idDest><cMunFG>3550308</cMunFG><tpImp>1</tpImp>"
                + "<tpEmis>1</tpEmis><cDV>0</cDV><tpAmb>2</tpAmb><finNFe>1</finNFe><indFinal>1</indFinal><indPres>1</indPres><procEmi>0</procEmi><verProc>1.0</verProc>"
                + "</ide><emit>" + emit + "<enderEmit><xLgr>Rua A</xLgr><nro>1</nro><xBairro>Centro</xBairro><cMun>3550308</cMun><xMun>Sao Paulo</xMun><UF>SP</UF>"
                + "</enderEmit><IE>0000000000</IE><CRT>3</CRT></emit><dest><CPF>12345678909</CPF><xNome>Destinatario</xNome><indIEDest>9</indIEDest></dest>"
                + "<det nItem=\"1\"><prod><cProd>1</cProd><xProd>Produto</xProd><vProd>10.00</vProd></prod><imposto><ICMS><ICMS00><orig>0</orig><CST>00</CST></ICMS00>"
                + "</ICMS></imposto></det><total><ICMSTot><vProd>10.00</vProd><vNF>10.00</vNF></ICMSTot></total><transp><modFrete>9</modFrete></transp>"
                + "<pag><detPag><tPag>01</tPag><vPag>10.00</vPag></detPag></pag><infAdic><infCpl>Teste</infCpl></infAdic></infNFe></NFe>";
        }

        [Fact]
        public void FluentValidatorAcceptsValidDocument()
        {
            // Configure takes the document and schema setup in a lambda, and Validate returns the
            // result directly.
            var result = FluentXmlValidator.Configure(c => c.SetDocumentContent(NFe()).AddValidationPath(SchemaPath)).Validate();

            Assert.True(result.IsValid);
            Assert.Null(result.Exception);
            Assert.Empty(result.GetErrors());
        }

        [Fact]
        public void ValidatorReportsPatternLengthAndOrderErrors()
        {
            var validator = new XmlValidator();
            // cUF 3A breaks the pattern, 61 x characters exceed natOp's limit of 60, and xNome
            // placed before CNPJ breaks emit's order.
            validator.SetDocumentContent(NFe(cUF: "3A", natOp: new string('x', 61), emit: "<xNome>Emitente</xNome><CNPJ>12345678000195</CNPJ>"));
            validator.AddValidationPath(SchemaPath);

            validator.Validate();
            var errors = validator.Result.GetErrors().ToList();

            Assert.False(validator.Result.IsValid);
            var pattern = errors.OfType<PatternErrorResult>().Single();
            // FullPath is the rooted path without prefixes, while Parent is only the parent's
            // local name.
            Assert.Equal("/NFe/infNFe/ide/cUF", pattern.Element.FullPath);
            Assert.Equal("ide", pattern.Element.Parent);
            Assert.Equal("3A", pattern.CurrentValue);
            var length = errors.OfType<MaxLengthErrorResult>().Single();
            Assert.Equal("natOp", length.Element.Name);
            // Constraint holds the schema's maximum as a decimal.
            Assert.Equal(60m, length.Constraint);
            // First is taken because the test does not fix the count of order errors.
            var order = errors.OfType<WrongSequenceOrderErrorResult>().First();
            Assert.Equal("emit", order.Element.Name);
            // ExpectedElement is what the schema wanted at that place, and FoundElement is what
            // the document had there.
            Assert.Equal("CNPJ", order.ExpectedElement.LocalName);
            Assert.Equal("xNome", order.FoundElement.LocalName);
        }

        [Fact]
        public void AnchoredSchemaChecksEveryMatchingElementOnEachRun()
        {
            var validator = new XmlValidator();
            // A second det holding only cProd is added before total.
            validator.SetDocumentContent(NFe().Replace("<total>", "<det nItem=\"2\"><prod><cProd>2</cProd></prod></det><total>"));
            validator.AddValidationPath(SchemaPath);
            // The anchored schema takes any content and attributes in det, and it must hold for
            // every det in the document.
            validator.AddValidationContent(Anchor.Element("det"), "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" targetNamespace=\"http://www.portalfiscal.inf.br/nfe\" elementFormDefault=\"qualified\">"
                + "<xs:element name=\"det\"><xs:complexType><xs:sequence><xs:any processContents=\"skip\" maxOccurs=\"unbounded\"/></xs:sequence><xs:anyAttribute processContents=\"skip\"/></xs:complexType></xs:element></xs:schema>");

            validator.Validate();
            // Validate runs a second time on the same validator, which must neither throw nor turn
            // the result invalid.
            validator.Validate();

            Assert.Null(validator.Result.Exception);
            Assert.True(validator.Result.IsValid);
        }

        [Fact]
        public void ChoiceErrorIsReportedOnTheElementThatBreaksIt()
        {
            var validator = new XmlValidator();
            // The first ICMS holds one branch of the choice; the second holds two.
            validator.SetDocumentContent("<r xmlns=\"urn:t\"><ICMS><ICMS00/></ICMS><ICMS><ICMS00/><ICMS20/></ICMS></r>");
            validator.AddValidationContent("<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\" targetNamespace=\"urn:t\" elementFormDefault=\"qualified\"><xs:element name=\"r\"><xs:complexType><xs:sequence>"
                + "<xs:element name=\"ICMS\" maxOccurs=\"unbounded\"><xs:complexType><xs:choice><xs:element name=\"ICMS00\"/><xs:element name=\"ICMS20\"/>"
                + "<xs:sequence minOccurs=\"0\"><xs:element name=\"ICMSPart\"/><xs:element name=\"vBCST\"/></xs:sequence></xs:choice></xs:complexType></xs:element></xs:sequence></xs:complexType></xs:element></xs:schema>");

            validator.Validate();

            Assert.Null(validator.Result.Exception);
            // The error names the second ICMS, with a one-based index, as the element that breaks
            // the choice.
            Assert.Equal("/r/ICMS[2]", validator.Result.GetErrors().OfType<ChoiceOrderErrorResult>().Single().Element.FullPath);
        }

        [Fact]
        public void MissingSchemaFileIsRefused()
        {
            var validator = new XmlValidator();
            // A missing schema file throws at AddValidationPath, before any Validate.
            Assert.Throws<FileNotFoundException>(() => validator.AddValidationPath("schemas/none.xsd"));
        }
    }
}
