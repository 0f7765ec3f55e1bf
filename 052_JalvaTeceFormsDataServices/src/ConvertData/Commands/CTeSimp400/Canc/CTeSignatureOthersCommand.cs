/*
 * Appends an XML-DSig Signature element when the engine parameters ask for it. Execute adds
 * whatever AssinarCancNFe returns, which is either a fixed literal Signature block or an empty
 * string. The record data given to the constructor is never read. Nothing in the block is computed
 * from the document in sb, so the digest, signature value and certificate in the output are the
 * same for every input.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using JalvaTec.eForms.DataServices.Models.Configuration;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Canc
{
    public class CTeSignatureOthersCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// The data is stored by the base class but not used by this command.
        /// </summary>
        public CTeSignatureOthersCommand(string data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            // Appending an empty string leaves sb unchanged, so this command can sit in the
            // sequence whatever the signature setting is.
            sb.Append(AssinarCancNFe());
        }

        /// <summary>
        /// Only reads Engine.Parans; it does not change the engine or the builder.
        /// </summary>
        private string AssinarCancNFe()
        {
            var retorno = string.Empty;
            // Only the InsertAssign state produces output. Every other SignatureState leaves
            // retorno empty.
            if (Engine.Parans.Signature == SignatureState.InsertAssign)
            {
                // The literal holds SignedInfo with canonicalization, signature and digest method
                // identifiers and a single Reference with enveloped-signature and canonicalization
                // transforms. It also holds a DigestValue, a SignatureValue and an X509Certificate
                // in KeyInfo.
                retorno = "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo><CanonicalizationMethod Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\" /><SignatureMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#rsa-sha1\" /><Reference URI=\"#NFe42070662691043001270550010000000012200000019\"><Transforms><Transform Algorithm=\"http://www.w3.org/2000/09/xmldsig#enveloped-signature\" /><Transform Algorithm=\"http://www.w3.org/TR/2001/REC-xml-c14n-20010315\" /></Transforms><DigestMethod Algorithm=\"http://www.w3.org/2000/09/xmldsig#sha1\" /><DigestValue>+M9LkGHfG7J+WDSh5WH2Vo+LDtE=</DigestValue></Reference></SignedInfo><SignatureValue>QoCZ9TED7ZmsWijZleiieiYpaetSWeh3RjFreatlh1cncMCEygliZjXdbhG5J/jAxsApUnL4Wz1OrtF1Bc1AeJq1/0o3gWZcamdDbbGX5sMGKgkZ2baYFUCMMczv7+yPAZ5RtdvcA0MDzf+gT7cHhgC+OqSMhrYOoXdGC8xRSzM=</SignatureValue><KeyInfo><X509Data><X509Certificate>MIIFUjCCBDqgAwIBAgIEQ+EeujANBgkqhkiG9w0BAQUFADBaMQswCQYDVQQGEwJicjETMBEGA1UEChMKSUNQLUJyYXNpbDEgMB4GA1UECxMXQ2FpeGEgRWNvbm9taWNhIEZlZGVyYWwxFDASBgNVBAMTC0FDIENBSVhBIFBKMB4XDTA2MDQwNDEyMzkwN1oXDTA5MDQwNDEzMDkwN1owgaExCzAJBgNVBAYTAmJyMRMwEQYDVQQKEwpJQ1AtQnJhc2lsMSAwHgYDVQQLExdDYWl4YSBFY29ub21pY2EgRmVkZXJhbDEUMBIGA1UECxMLQUMgQ0FJWEEgUEoxRTAYBgNVBAUTEUM5MzM4NTQwNDk5MS0xMTExMCkGA1UEAxMiTkRESUdJVEFMIERFU0VOVi4gREUgU0lTVEVNQVMgTFREQTCBnzANBgkqhkiG9w0BAQEFAAOBjQAwgYkCgYEAnuX7fHL2YytiQDVVrnb9B/EuAilGsU9mPq1P9zKKubnJQQ8OT9jnGceDR+688EX2owSEKhtVwbEAVnBPQzqck6FE1px4Zyh49bDz80rW2xqZm//mcNdw6UtgsPvKlwKHVmYQRsYL3ww5sOviS2tIZCXvWWK3QKu0x06ypCIbmeUCAwEAAaOCAlowggJWMA4GA1UdDwEB/wQEAwIF4DArBgNVHRAEJDAigA8yMDA2MDQwNDEyMzkwN1qBDzIwMDkwMzI0MTMwOTA3WjBXBgNVHSAEUDBOMEwGBmBMAQIDCTBCMEAGCCsGAQUFBwIBFjRodHRwOi8vaWNwLmNhaXhhLmdvdi5ici9yZXBvc2l0b3Jpby9kcGNhY2NhaXhhcGoucGRmMIG7BgNVHREEgbMwgbCBGGphY2tzb25AbmRkaWdpdGFsLmNvbS5icqA+BgVgTAEDBKA1BDMyOTA5MTk3NzkzMzg1NDA0OTkxMTI0NTIwMDA5NDAwMDAwMTI0NTIwMDA5NDBTU1AgU0OgIAYFYEwBAwKgFwQVSkFDS1NPTiBBTlRPTklPIENFTkNJoBkGBWBMAQMDoBAEDjA2MjU1NjkyMDAwMTAzoBcGBWBMAQMHoA4EDDAwMDAwMDAwMDAwMDCBuAYDVR0fBIGwMIGtMHGgb6BtpGswaTELMAkGA1UEBhMCYnIxEzARBgNVBAoTCklDUC1CcmFzaWwxIDAeBgNVBAsTF0NhaXhhIEVjb25vbWljYSBGZWRlcmFsMRQwEgYDVQQDEwtBQyBDQUlYQSBQSjENMAsGA1UEAxMEQ1JMMTA4oDagNIYyaHR0cDovL2ljcC5jYWl4YS5nb3YuYnIvcmVwb3NpdG9yaW8vQUNDQUlYQVBKMS5jcmwwHwYDVR0jBBgwFoAUMK8t9TN1Y4hKtCZpHhrjtKBqVgQwCQYDVR0TBAIwADAZBgkqhkiG9n0HQQAEDDAKGwRWNy4wAwIDqDANBgkqhkiG9w0BAQUFAAOCAQEACDpvDI02T31Jg1RiXOuAYjgKptqDEqB8rrUodw9eVfem++a3S822yEX2TBy8o56P1jUhpJicdz3BykbTzIDknQZDeKevFQcLYHCVg2ZPDB/gYqy2PxsPG4Cfxz+JMzIDze4bB/hR4uKPE4eGqUeT2yOpl2ViuOHFZHVvQ3hSDdry7LcwTqrL+eFAW52o1WzJzNm4XW6V0SKLR4JpEN17k7/St6zjWEe54X53QcRgR0zbW33+lD5z1b7ZFS8HmmWmIzknXT/cUE0cCjVRUfh1B/n6aZ+1uCzUXmw0YRGFHTUVAnkTuOF5tyEWsR2A/3MmiDGR1BB6UaaAv7b49ccJHA==</X509Certificate></X509Data></KeyInfo></Signature>";
            }

            // An empty string when no signature is requested.
            return retorno;
        }
    }
}
