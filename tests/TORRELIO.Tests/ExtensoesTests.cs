/*
 * Checks the XmlDocument signing extension on an NFe. The signature lands right after infNFe, uses
 * RSA-SHA1 with a SHA-1 digest, and verifies against the certificate. An element without an Id is
 * refused with ArgumentException.
 */
using System.Security.Cryptography.Xml;
using System.Xml;
using TORRELIO.MicroServico.Base.Extensoes;
using Xunit;

namespace TORRELIO.Tests
{
    public class ExtensoesTests
    {
        private const string NFe = "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe Id=\"NFe35200114200166000187550010000000011000000019\" versao=\"4.00\"><ide><cUF>35</cUF></ide></infNFe></NFe>";

        [Fact]
        public void D11_AssinarDocumentoXml_assina_infNFe_com_RSA_SHA1_e_a_assinatura_confere()
        {
            using var certificado = CertificadoSdkTeste.Criar("14200166000187");
            // PreserveWhitespace is not set here; the sample has no whitespace between elements.
            var documento = new XmlDocument();
            documento.LoadXml(NFe);

            documento.AssinarDocumentoXml(certificado, "infNFe");

            var assinatura = (XmlElement)documento.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0];
            // The Signature is inserted as the next sibling of infNFe, inside NFe.
            Assert.Equal("infNFe", assinatura.PreviousSibling.LocalName);
            var signedXml = new SignedXml(documento);
            signedXml.LoadXml(assinatura);
            Assert.Equal(SignedXml.XmlDsigRSASHA1Url, signedXml.SignatureMethod);
            // The reference digest is SHA-1 as well, not only the signature method.
            Assert.Equal(SignedXml.XmlDsigSHA1Url, ((Reference)signedXml.SignedInfo.References[0]).DigestMethod);
            Assert.True(signedXml.CheckSignature(certificado, true));
        }

        [Fact]
        public void D11_AssinarDocumentoXml_recusa_elemento_sem_Id()
        {
            using var certificado = CertificadoSdkTeste.Criar("14200166000187");
            var documento = new XmlDocument();
            // This infNFe has no Id attribute, which is the case the extension must refuse.
            documento.LoadXml("<NFe><infNFe versao=\"4.00\"/></NFe>");

            Assert.Throws<System.ArgumentException>(() => documento.AssinarDocumentoXml(certificado, "infNFe"));
        }

    }
}
