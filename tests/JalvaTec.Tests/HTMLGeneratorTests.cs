/*
 * Round-trips an XML fragment through HTMLGenerator. GenerateHTML builds the form, the test pulls
 * a field's attr-guid out of the markup, SetTagValue edits by backslash path plus that guid, and
 * GenerateXML rebuilds the document.
 */
using System.Text.RegularExpressions;
using JalvaTec.eForms.Eletronic.HTMLGeneratorLibrary;
using Xunit;

namespace JalvaTec.Tests
{
    // D8: an XML document becomes an editable HTML form, and the edited form becomes XML again.
    public class HTMLGeneratorTests
    {
        [Fact]
        public void Html_form_round_trips_to_xml_with_an_edited_value()
        {
            var generator = new HTMLGenerator();
            string html = generator.GenerateHTML("<evento versao=\"1.00\"><infEvento><xCorrecao>texto antigo</xCorrecao><nSeq>1</nSeq></infEvento></evento>");
            // The capture group yields the attr-guid of the input named xCorrecao, which
            // SetTagValue requires.
            string guid = Regex.Match(html, "name=\"xCorrecao\" attr-guid=\"([^\"]+)\"").Groups[1].Value;

            generator.SetTagValue(@"evento\infEvento\xCorrecao", guid, "texto novo & certo");
            string xml = generator.GenerateXML();

            // The ampersand comes back escaped, and the untouched element and root attribute
            // survive the round trip.
            Assert.Contains("<xCorrecao>texto novo &amp; certo</xCorrecao>", xml);
            Assert.Contains("<nSeq>1</nSeq>", xml);
            Assert.Contains("versao=\"1.00\"", xml);
        }

        [Fact]
        public void Html_form_round_trips_to_xml_with_an_edited_attribute_of_a_value()
        {
            var generator = new HTMLGenerator();
            string html = generator.GenerateHTML("<evento versao=\"1.00\"><infEvento><xCorrecao tipo=\"1\">texto</xCorrecao></infEvento></evento>");
            string guid = Regex.Match(html, "name=\"tipo\" attr-guid=\"([^\"]+)\"").Groups[1].Value;

            // An attribute is addressed as one more path segment after its element.
            generator.SetTagValue(@"evento\infEvento\xCorrecao\tipo", guid, "2");
            string xml = generator.GenerateXML();

            Assert.Contains("tipo=\"2\"", xml);
            Assert.Contains("texto</xCorrecao>", xml);
        }
    }
}
