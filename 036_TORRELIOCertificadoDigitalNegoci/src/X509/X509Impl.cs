using System;
using System.Numerics;
using System.Security.Cryptography.X509Certificates;

namespace TORRELIO.CertificadoDigital.Negocio.X509
{
    public class X509Impl : IX509
    {
        private const string NOM_ALT = "2.5.29.17";
        private const string OID_CNPJ = "2.16.76.1.3.3";
        public X509Certificate2 RetornarCertificado(byte[] pfx, string senha) => new X509Certificate2(pfx, senha);

        /// <summary>
        /// An empty result from CapturarCNPJDeCerticado makes Substring(0, 8) throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string CapturarCNPJRaizDeCerticado(X509Certificate2 x509) => CapturarCNPJDeCerticado(x509).Substring(0, 8);

        public string CapturarCNPJDeCerticado(X509Certificate2 x509)
        {
            var cnpj = string.Empty;

            try
            {
                X509ExtensionEnumerator x509enumerator = x509.Extensions.GetEnumerator(); ;

                // Only the first Subject Alternative Name extension is examined. If the
                // certificate has none, the empty string is returned without an exception.
                while (x509enumerator.MoveNext())
                {
                    X509Extension ext = x509enumerator.Current;
                    if (ext.Oid.Value.Equals(NOM_ALT))
                    {
                        cnpj = ExtrairCNPJCompleto(ext.RawData);

                        if (string.IsNullOrEmpty(cnpj))
                            throw new Exception("Erro ao extrair CNPJ do certificado");

                        return cnpj;
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure is rethrown as a plain Exception with the original as
                // InnerException. This includes an empty CNPJ, a value shorter than 14 characters
                // and parse errors.
                throw new Exception("Erro ao extrair CNPJ do certificado", e);
            }

            return cnpj;
        }

        private string ExtrairCNPJCompleto(byte[] extensao)
        {
            var asn = new ASN1Helper(ref extensao);
            var cnpj = string.Empty;

            for (var i = 0; i < asn.TagList.Count; i++)
            {
                if (asn.TagList[i].TagId == TagID.OBJECT_IDENTIFIER)
                {
                    var otherName = asn.TagList[i].Format(extensao);

                    if (otherName.Equals(OID_CNPJ))
                    {
                        i++;
                        // Skips forward to the first octet, UTF-8 or printable string tag. If none
                        // follows, i reaches the end of the list and the outer loop stops.
                        for (; i < asn.TagList.Count && !(asn.TagList[i].TagId == TagID.OCTET_STRING ||
                                                          asn.TagList[i].TagId == TagID.UTF8_STRING ||
                                                          asn.TagList[i].TagId == TagID.PrintableString);
                             i++) ;

                        if (i < asn.TagList.Count)
                        {
                            var cnpjAlt = asn.TagList[i].Format(extensao);

                            if (otherName.Equals(OID_CNPJ))
                            {
                                cnpj = cnpjAlt.Substring(0, 14);
                                break;
                            }
                        }
                    }
                }
            }

            return cnpj;
        }
    }
}
