using System;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace TORRELIO.MicroServico.Base.Extensoes
{
    /// <summary>
    /// Dados de certificados ICP-Brasil.
    /// </summary>
    public static class X509Certificate2Extensions
    {
        private const string OidNomeAlternativo = "2.5.29.17";

        /// <summary>
        /// DER of the ICP-Brasil CNPJ identifier 2.16.76.1.3.3, which names the otherName entry of
        /// the subject alternative name that holds the CNPJ.
        /// </summary>
        private static readonly byte[] OidCnpj = { 0x06, 0x05, 0x60, 0x4C, 0x01, 0x03, 0x03 };

        /// <summary>
        /// The 14-digit CNPJ of an e-CNPJ certificate; null when the certificate carries none.
        /// </summary>
        public static string PegarCnpj(this X509Certificate2 certificado)
        {
            foreach (var extensao in certificado.Extensions)
            {
                if (extensao.Oid.Value != OidNomeAlternativo)
                {
                    continue;
                }

                var dados = extensao.RawData;
                for (var i = 0; i + OidCnpj.Length < dados.Length; i++)
                {
                    var encontrado = true;
                    for (var j = 0; j < OidCnpj.Length && encontrado; j++)
                    {
                        encontrado = dados[i + j] == OidCnpj[j];
                    }

                    if (!encontrado)
                    {
                        continue;
                    }

                    // [0] EXPLICIT { OCTET STRING | UTF8String | PrintableString }
                    var posicao = i + OidCnpj.Length + 2;
                    var tamanho = dados[posicao + 1];
                    var valor = Encoding.ASCII.GetString(dados, posicao + 2, tamanho);
                    return valor.Length > 14 ? valor.Substring(0, 14) : valor;
                }
            }

            return null;
        }

        public static DateTime PegarDataExpiracao(this X509Certificate2 certificado)
        {
            return certificado.NotAfter;
        }
    }
}
