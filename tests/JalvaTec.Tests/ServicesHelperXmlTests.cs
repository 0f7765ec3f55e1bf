/*
 * Checks that ColdValidate.IsValid accepts a document whose XmlData agrees with it and refuses one
 * whose XmlData carries another key, naming the divergence in its message.
 */
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.Services.Util;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// The check a document passes before it is archived in Cold (C5, ColdValidate over HelperXml's
    /// XmlData and tag readers).
    /// </summary>
    public class ServicesHelperXmlTests
    {
        private const string Key = "35261212345678000190550010000001231000001236";

        /// <summary>
        /// The key goes into the infNFe Id after "NFe", the same form XmlData's IDE_ID value takes,
        /// so the two agree only when built from one key.
        /// </summary>
        private static string Document(string key) =>
            "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe versao=\"4.00\" Id=\"NFe" + key + "\"><ide><tpEmis>1</tpEmis>" +
            "<dhEmi>2026-12-01T10:00:00-03:00</dhEmi></ide></infNFe><Signature><X509Certificate>x</X509Certificate></Signature></NFe>";

        private static string XmlData(string key) =>
            "<XMLDataFile><register><attribute>IDE_DHEMI</attribute><value>2026-12-01T10:00:00-03:00</value></register>" +
            "<register><attribute>IDE_ID</attribute><value>NFe" + key + "</value></register>" +
            "<register><attribute>IDE_NPROT</attribute><value>135260000000001</value></register></XMLDataFile>";

        /// <summary>
        /// The authorisation always carries Key, so in the second check only the XmlData differs.
        /// </summary>
        private const string Aut = "<protNFe><infProt><chNFe>" + Key + "</chNFe><nProt>135260000000001</nProt><cStat>100</cStat></infProt></protNFe>";

        [Fact]
        public void C5_ColdCheck_AcceptsADocumentMatchingItsXmlData_AndNamesAKeyDivergence()
        {
            // The out message is the assertion's text, so a refusal shows its reason.
            Assert.True(ColdValidate.IsValid(Document(Key), XmlData(Key), Aut, null, out string message), message);

            // The first 43 characters are kept and the last, '6', becomes '9', so the keys differ
            // by one character.
            string otherKey = Key.Substring(0, 43) + "9";
            Assert.False(ColdValidate.IsValid(Document(Key), XmlData(otherKey), Aut, null, out message));
            Assert.Contains("Chave de acesso do documento diverge", message);
        }
    }
}
