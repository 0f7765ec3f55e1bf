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
        private static readonly string SchemaPath =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schemas", "nfe", "4.00", "nfe_v4.00.xsd");

        private static string NFe(string cUF = "35", string natOp = "Venda", string emit = "<CNPJ>12345678000195</CNPJ><xNome>Emitente</xNome>")
        {
            return "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe versao=\"4.00\" Id=\"NFe1\"><ide>"
                + "<cUF>" + cUF + "</cUF><cNF>12345678</cNF><natOp>" + natOp + "</natOp><mod>55</mod><serie>1</serie>"
                + "<nNF>10</nNF><dhEmi>2026-12-14T10:00:00-03:00</dhEmi></ide><emit>" + emit + "</emit></infNFe></NFe>";
        }

        [Fact]
        public void FluentValidatorAcceptsValidDocument()
        {
            var result = FluentXmlValidator.Configure(c => c.SetDocumentContent(NFe()).AddValidationPath(SchemaPath)).Validate();

            Assert.True(result.IsValid);
            Assert.Null(result.Exception);
            Assert.Empty(result.GetErrors());
        }

        [Fact]
        public void ValidatorReportsPatternLengthAndOrderErrors()
        {
            var validator = new XmlValidator();
            validator.SetDocumentContent(NFe(cUF: "3A", natOp: new string('x', 61), emit: "<xNome>Emitente</xNome><CNPJ>12345678000195</CNPJ>"));
            validator.AddValidationPath(SchemaPath);

            validator.Validate();
            var errors = validator.Result.GetErrors().ToList();

            Assert.False(validator.Result.IsValid);
            var pattern = errors.OfType<PatternErrorResult>().Single();
            Assert.Equal("/NFe/infNFe/ide/cUF", pattern.Element.FullPath);
            Assert.Equal("ide", pattern.Element.Parent);
            Assert.Equal("3A", pattern.CurrentValue);
            var length = errors.OfType<MaxLengthErrorResult>().Single();
            Assert.Equal("natOp", length.Element.Name);
            Assert.Equal(60m, length.Constraint);
            var order = errors.OfType<WrongSequenceOrderErrorResult>().First();
            Assert.Equal("emit", order.Element.Name);
            Assert.Equal("CNPJ", order.ExpectedElement.LocalName);
            Assert.Equal("xNome", order.FoundElement.LocalName);
        }

        [Fact]
        public void MissingSchemaFileIsRefused()
        {
            var validator = new XmlValidator();
            Assert.Throws<FileNotFoundException>(() => validator.AddValidationPath("schemas/none.xsd"));
        }
    }
}
