/*
 * Tests XmlManipulation. Changes queued by UpdateTagValue and DeleteTag are applied when
 * ProcessXML runs over a document, and the text of untouched elements keeps its escaped
 * characters. SelectTag returns the markup of the element whose attribute matches, or an empty
 * string when none does.
 */
using Oblato.Parser;
using Xunit;

namespace JalvaTec.Tests
{
    // D12: the Oblato XML parser edits a document by the actions queued on it.
    public class OblatoParserTests
    {
        [Fact]
        public void ProcessXml_applies_the_queued_update_and_delete()
        {
            var parser = new XmlManipulation();
            parser.UpdateTagValue("serie", "7");
            // Both calls only queue actions; nothing changes until ProcessXML runs.
            parser.DeleteTag("obs");

            string result = parser.ProcessXML("<NFe><ide><serie>1</serie><nNF>10</nNF></ide><obs>x</obs></NFe>");

            Assert.Contains("<serie>7</serie>", result);
            Assert.Contains("<nNF>10</nNF>", result);
            // No "obs" anywhere means both the opening and closing tags are gone, along with the
            // content.
            Assert.DoesNotContain("obs", result);
        }

        [Fact]
        public void ProcessXml_keeps_escaped_characters_of_the_text()
        {
            var parser = new XmlManipulation();
            parser.UpdateTagValue("serie", "7");

            string result = parser.ProcessXML("<NFe><emit><xNome>A &amp; B Ltda</xNome></emit><ide><serie>1</serie></ide></NFe>");

            // "&amp;" must stay escaped; writing a bare "&" would leave invalid XML.
            Assert.Contains("<xNome>A &amp; B Ltda</xNome>", result);
        }

        [Fact]
        public void SelectTag_returns_the_element_whose_attribute_matches()
        {
            var parser = new XmlManipulation();
            string xml = "<det nItem=\"1\"><prod>A</prod></det><det nItem=\"2\"><prod>B</prod></det>";

            Assert.Equal("<det nItem=\"2\"><prod>B</prod></det>", parser.SelectTag(xml, "det", "nItem", "2"));
            // No det has nItem="3", so the result is "" rather than null.
            Assert.Equal("", parser.SelectTag(xml, "det", "nItem", "3"));
        }
    }
}
