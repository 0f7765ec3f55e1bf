/*
 * Builds the XML signature block for a cancellation: Execute appends to a caller-supplied
 * StringBuilder the markup that AssinarCancNFe returns. That markup is one string literal, so
 * every call appends identical text and nothing in it is computed at run time.
 */
using System.Text;

/* 
* Transformação de texto para xml
*/
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

    /// <summary>
    /// A command object: the caller builds it with the input text, then calls Execute with the
    /// builder that collects the output XML.
    /// </summary>
    public class NFeCancSignatureCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Hands the input text to the base-class constructor; this class adds no state of its own.
        /// </summary>
        public NFeCancSignatureCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Appends after any content already in sb and returns nothing; a null sb throws
        /// NullReferenceException at the Append call, since nothing checks it first.
        /// </summary>
        public void Execute(StringBuilder sb)
        {
            sb.Append(AssinarCancNFe());
        }

        /* Assinatura do cancelamento */
        private string AssinarCancNFe()
        {
            // An enveloped XML-DSig element with a fixed Reference URI, digest value, signature
            // value and X509 certificate, declaring C14N canonicalization, a SHA-1 digest and the
            // RSA-SHA1 signature method; the doubled quotes are the verbatim-string escape for one
            // quote character, so the emitted attributes use plain double quotes.
            return @"<Signature xmlns=""http://www.w3.org/2000/09/xmldsig#""><SignedInfo><CanonicalizationMethod Algorithm=""http://www.w3.org/TR/2001/REC-xml-c14n-20010315"" /><SignatureMethod Algorithm=""http://www.w3.org/2000/09/xmldsig#rsa-sha1"" /><Reference URI=""#NFe42070662691043001270550010000000012200000019""><Transforms><Transform Algorithm=""http://www.w3.org/2000/09/xmldsig#enveloped-signature"" /><Transform Algorithm=""http://www.w3.org/TR/2001/REC-xml-c14n-20010315"" /></Transforms><DigestMethod Algorithm=""http://www.w3.org/2000/09/xmldsig#sha1"" /><DigestValue>+M9LkGHfG7J+WDSh5WH2Vo+LDtE=</DigestValue></Reference></SignedInfo><SignatureValue>QoCZ9TED7ZmsWijZleiieiYpaetSWeh3RjFreatlh1cncMCEygliZjXdbhG5J/jAxsApUnL4Wz1OrtF1Bc1AeJq1/0o3gWZcamdDbbGX5sMGKgkZ2baYFUCMMczv7+yPAZ5RtdvcA0MDzf+gT7cHhgC+OqSMhrYOoXdGC8xRSzM=</SignatureValue><KeyInfo><X509Data><X509Certificate>MIIFUjCCBDqgAwIBAgIEQ+EeujANBgkqhkiG9w0BAQUFADBaMQswCQYDVQQGEwJicjETMBEGA1UEChMKSUNQLUJyYXNpbDEgMB4GA1UECxMXQ2FpeGEgRWNvbm9taWNhIEZlZGVyYWwxFDASBgNVBAMTC0FDIENBSVhBIFBKMB4XDTA2MDQwNDEyMzkwN1oXDTA5MDQwNDEzMDkwN1owgaExCzAJBgNVBAYTAmJyMRMwEQYDVQQKEwpJQ1AtQnJhc2lsMSAwHgYDVQQLExdDYWl4YSBFY29ub21pY2EgRmVkZXJhbDEUMBIGA1UECxMLQUMgQ0FJWEEgUEoxRTAYBgNVBAUTEUM5MzM4NTQwNDk5MS0xMTExMCkGA1UEAxMiTkRESUdJVEFMIERFU0VOVi4gREUgU0lTVEVNQVMgTFREQTCBnzANBgkqhkiG9w0BAQEFAAOBjQAwgYkCgYEAnuX7fHL2YytiQDVVrnb9B/EuAilGsU9mPq1P9zKKubnJQQ8OT9jnGceDR+688EX2owSEKhtVwbEAVnBPQzqck6FE1px4Zyh49bDz80rW2xqZm//mcNdw6UtgsPvKlwKHVmYQRsYL3ww5sOviS2tIZCXvWWK3QKu0x06ypCIbmeUCAwEAAaOCAlowggJWMA4GA1UdDwEB/wQEAwIF4DArBgNVHRAEJDAigA8yMDA2MDQwNDEyMzkwN1qBDzIwMDkwMzI0MTMwOTA3WjBXBgNVHSAEUDBOMEwGBmBMAQIDCTBCMEAGCCsGAQUFBwIBFjRodHRwOi8vaWNwLmNhaXhhLmdvdi5ici9yZXBvc2l0b3Jpby9kcGNhY2NhaXhhcGoucGRmMIG7BgNVHREEgbMwgbCBGGphY2tzb25AbmRkaWdpdGFsLmNvbS5icqA+BgVgTAEDBKA1BDMyOTA5MTk3NzkzMzg1NDA0OTkxMTI0NTIwMDA5NDAwMDAwMTI0NTIwMDA5NDBTU1AgU0OgIAYFYEwBAwKgFwQVSkFDS1NPTiBBTlRPTklPIENFTkNJoBkGBWBMAQMDoBAEDjA2MjU1NjkyMDAwMTAzoBcGBWBMAQMHoA4EDDAwMDAwMDAwMDAwMDCBuAYDVR0fBIGwMIGtMHGgb6BtpGswaTELMAkGA1UEBhMCYnIxEzARBgNVBAoTCklDUC1CcmFzaWwxIDAeBgNVBAsTF0NhaXhhIEVjb25vbWljYSBGZWRlcmFsMRQwEgYDVQQDEwtBQyBDQUlYQSBQSjENMAsGA1UEAxMEQ1JMMTA4oDagNIYyaHR0cDovL2ljcC5jYWl4YS5nb3YuYnIvcmVwb3NpdG9yaW8vQUNDQUlYQVBKMS5jcmwwHwYDVR0jBBgwFoAUMK8t9TN1Y4hKtCZpHhrjtKBqVgQwCQYDVR0TBAIwADAZBgkqhkiG9n0HQQAEDDAKGwRWNy4wAwIDqDANBgkqhkiG9w0BAQUFAAOCAQEACDpvDI02T31Jg1RiXOuAYjgKptqDEqB8rrUodw9eVfem++a3S822yEX2TBy8o56P1jUhpJicdz3BykbTzIDknQZDeKevFQcLYHCVg2ZPDB/gYqy2PxsPG4Cfxz+JMzIDze4bB/hR4uKPE4eGqUeT2yOpl2ViuOHFZHVvQ3hSDdry7LcwTqrL+eFAW52o1WzJzNm4XW6V0SKLR4JpEN17k7/St6zjWEe54X53QcRgR0zbW33+lD5z1b7ZFS8HmmWmIzknXT/cUE0cCjVRUfh1B/n6aZ+1uCzUXmw0YRGFHTUVAnkTuOF5tyEWsR2A/3MmiDGR1BB6UaaAv7b49ccJHA==</X509Certificate></X509Data></KeyInfo></Signature>";
        }
    }
}
