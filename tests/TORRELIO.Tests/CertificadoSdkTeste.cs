/*
 * Builds self-signed RSA certificates that carry a CNPJ for the tests, and exports them as
 * password-protected PKCS#12 bytes.
 */
using System;
using System.Formats.Asn1;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace TORRELIO.Tests
{
    /// <summary>
    /// e-CNPJ-like test certificate made at test time: RSA 2048, the CNPJ in the subject
    /// alternative name under ICP-Brasil's 2.16.76.1.3.3.
    /// </summary>
    internal static class CertificadoSdkTeste
    {
        /// <summary>
        /// Validity starts one day in the past, so the certificate is already valid when made, and
        /// ends diasValidade days plus minutosValidade minutes from now; the defaults 365 and 0
        /// give one year.
        /// </summary>
        public static X509Certificate2 Criar(string cnpj, int diasValidade = 365, int minutosValidade = 0)
        {
            using var rsa = RSA.Create(2048);
            var requisicao = new CertificateRequest($"CN=EMPRESA TESTE:{cnpj}", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);

            // Builds the subject alternative name by hand: a GeneralNames sequence holding one
            // otherName [0], with the OID followed by the CNPJ as an explicit [0] octet string of
            // ASCII digits.
            var asn = new AsnWriter(AsnEncodingRules.DER);
            asn.PushSequence();
            asn.PushSequence(new Asn1Tag(TagClass.ContextSpecific, 0));
            asn.WriteObjectIdentifier("2.16.76.1.3.3");
            asn.PushSequence(new Asn1Tag(TagClass.ContextSpecific, 0, true));
            asn.WriteOctetString(Encoding.ASCII.GetBytes(cnpj));
            // Each pop must carry the same tag as its push, or AsnWriter throws.
            asn.PopSequence(new Asn1Tag(TagClass.ContextSpecific, 0, true));
            asn.PopSequence(new Asn1Tag(TagClass.ContextSpecific, 0));
            asn.PopSequence();
            requisicao.CertificateExtensions.Add(new X509Extension("2.5.29.17", asn.Encode(), false));

            using var certificado = requisicao.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(diasValidade).AddMinutes(minutosValidade));
            // Round-tripping through PKCS#12 with Exportable keys yields a certificate whose
            // private key Pfx can export again; the instance from CreateSelfSigned is disposed.
            return new X509Certificate2(certificado.Export(X509ContentType.Pkcs12, "senha"), "senha", X509KeyStorageFlags.Exportable);
        }

        /// <summary>
        /// Each call re-exports with the given password, so a test can hand out the same
        /// certificate under any password.
        /// </summary>
        public static byte[] Pfx(X509Certificate2 certificado, string senha)
        {
            return certificado.Export(X509ContentType.Pkcs12, senha);
        }
    }
}
