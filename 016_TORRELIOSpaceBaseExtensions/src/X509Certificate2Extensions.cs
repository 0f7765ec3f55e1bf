/*
 * Reads a CNPJ from an X.509 certificate and returns the first one found among three sources tried
 * in order. The first is the value after the CNPJ OID inside the Subject Alternative Name
 * extension, parsed into a flat list with Tag. The next is the text after the last colon of the
 * simple name, and the last is any standalone 14-character match in the full subject.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;

namespace TORRELIO.Space.Base.Extensions
{
    public static class X509Certificate2Extensions
    {
        /// <summary>ICP-Brasil otherName that holds the company's CNPJ in the Subject Alternative Name.</summary>
        private const string OID_CNPJ = "2.16.76.1.3.3";
        private const string OID_SUBJECT_ALTERNATIVE_NAME = "2.5.29.17";

        /// <summary>
        /// The certificate's CNPJ: first from the ICP-Brasil otherName of the Subject Alternative
        /// Name, else from the subject's common name in the "NAME:CNPJ" form, else the first
        /// 14-character CNPJ in the subject. Null when none is there.
        /// </summary>
        public static string ObterCnpjDoCerticado(this X509Certificate2 certificado)
        {
            var extensao = certificado.Extensions.Cast<X509Extension>()
                .FirstOrDefault(e => e.Oid?.Value == OID_SUBJECT_ALTERNATIVE_NAME);

            if (extensao != null)
            {
                var cnpj = ExtrairCnpjDaExtensao(extensao.RawData);
                if (!string.IsNullOrEmpty(cnpj))
                    return cnpj;
            }

            var nomeComum = certificado.GetNameInfo(X509NameType.SimpleName, false) ?? string.Empty;
            var posicao = nomeComum.LastIndexOf(':');
            if (posicao >= 0)
            {
                var candidato = nomeComum.Substring(posicao + 1).Trim();
                // Twelve digits or uppercase letters followed by two digits, so alphanumeric CNPJs
                // match as well as numeric ones; "ACME:AB12CD34EF5601" yields AB12CD34EF5601.
                if (Regex.IsMatch(candidato, "^[0-9A-Z]{12}[0-9]{2}$"))
                    return candidato;
            }

            var encontrado = Regex.Match(certificado.Subject ?? string.Empty, "(?<![0-9A-Z])[0-9A-Z]{12}[0-9]{2}(?![0-9A-Z])");
            return encontrado.Success ? encontrado.Value : null;
        }

        private static string ExtrairCnpjDaExtensao(byte[] extensao)
        {
            var tags = new List<Tag>();
            int indice = 0;
            // Tag moves indice past only the header of a constructed tag, so nested elements are
            // listed flat, in document order.
            while (indice < extensao.Length)
                tags.Add(new Tag(ref extensao, ref indice));

            for (int i = 0; i < tags.Count; i++)
            {
                if (tags[i].TagId != TagID.OBJECT_IDENTIFIER || tags[i].Format(extensao) != OID_CNPJ)
                    continue;

                // This loop shares i with the outer one. The first string-typed tag after the OID
                // decides the result, and if none follows, both loops end and null is returned.
                for (i++; i < tags.Count; i++)
                {
                    var id = tags[i].TagId;
                    if (id == TagID.OCTET_STRING || id == TagID.UTF8_STRING || id == TagID.PrintableString)
                    {
                        var valor = tags[i].Format(extensao);
                        // A value shorter than 14 characters gives null without trying the other
                        // sources; a longer one keeps only its first 14 characters.
                        return valor.Length >= 14 ? valor.Substring(0, 14) : null;
                    }
                }
            }

            return null;
        }
    }
}
