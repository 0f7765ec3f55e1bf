using System;
using System.Text;

#if NEGOCIO_X509
namespace TORRELIO.CertificadoDigital.Negocio.X509
#else
namespace TORRELIO.CertificadoDigital.Store
#endif
{
    /// <summary>
    /// One ASN.1 (DER) tag read from a byte array. A constructed tag (SEQUENCE, SET, [n]) only
    /// steps over its own header, so the tags inside it are read next: a list of Tags is the
    /// whole structure flattened.
    /// </summary>
    internal class Tag
    {
        public TagClass TagClass { get; }
        public TagID TagId { get; }
        public bool Construido { get; }
        public int Inicio { get; }
        public int Tamanho { get; }

        public Tag(ref byte[] dados, ref int indice)
        {
            var identificador = dados[indice++];
            TagClass = (TagClass)(identificador & 0xC0);
            Construido = (identificador & 0x20) != 0;
            TagId = (TagID)(identificador & 0x1F);

            int tamanho = dados[indice++];
            if ((tamanho & 0x80) != 0)
            {
                var bytesTamanho = tamanho & 0x7F;
                tamanho = 0;
                for (var i = 0; i < bytesTamanho; i++)
                {
                    tamanho = (tamanho << 8) | dados[indice++];
                }
            }

            Inicio = indice;
            Tamanho = tamanho;
            if (!Construido)
            {
                indice += tamanho;
            }
        }

        /// <summary>
        /// Dotted form of an OBJECT IDENTIFIER, the text of a string tag, hex of anything else.
        /// </summary>
        public string Format(byte[] dados)
        {
            if (TagClass == TagClass.Universal && TagId == TagID.OBJECT_IDENTIFIER)
            {
                return FormatarOid(dados);
            }

            switch (TagId)
            {
                case TagID.OCTET_STRING:
                case TagID.UTF8_STRING:
                case TagID.PrintableString:
                case TagID.IA5String:
                case TagID.T61String:
                case TagID.RFC822NAME:
                    return Encoding.UTF8.GetString(dados, Inicio, Tamanho);
                default:
                    return BitConverter.ToString(dados, Inicio, Tamanho).Replace("-", string.Empty);
            }
        }

        private string FormatarOid(byte[] dados)
        {
            var oid = new StringBuilder();
            long valor = 0;
            for (var i = Inicio; i < Inicio + Tamanho; i++)
            {
                valor = (valor << 7) | (uint)(dados[i] & 0x7F);
                if ((dados[i] & 0x80) != 0)
                {
                    continue;
                }

                if (oid.Length == 0)
                {
                    var primeiro = Math.Min(valor / 40, 2);
                    oid.Append(primeiro).Append('.').Append(valor - primeiro * 40);
                }
                else
                {
                    oid.Append('.').Append(valor);
                }

                valor = 0;
            }

            return oid.ToString();
        }
    }
}
