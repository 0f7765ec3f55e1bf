using System;
using System.Text;

namespace TORRELIO.Space.Base.Extensions
{
    /// <summary>
    /// One ASN.1 (DER) tag read from a byte array at index. A constructed tag (SEQUENCE, SET,
    /// context [n] constructed) only moves index past its header, so its children are read next;
    /// a primitive tag moves index past its content. Lets ASN1Helper list a structure flat.
    /// </summary>
    public class Tag
    {
        public TagID TagId { get; }
        public TagClass TagClass { get; }
        public bool Construida { get; }
        public int Inicio { get; }
        public int InicioConteudo { get; }
        public int Tamanho { get; }

        public Tag(ref byte[] rawData, ref int index)
        {
            Inicio = index;
            byte identificador = rawData[index++];
            TagClass = (TagClass)(identificador & 0xC0);
            Construida = (identificador & 0x20) != 0;
            TagId = (TagID)(identificador & 0x1F);

            int tamanho = 0;
            if (index < rawData.Length)
            {
                byte primeiro = rawData[index++];
                if ((primeiro & 0x80) == 0)
                    tamanho = primeiro;
                else
                {
                    int bytes = primeiro & 0x7F;
                    for (int i = 0; i < bytes && index < rawData.Length; i++)
                        tamanho = (tamanho << 8) | rawData[index++];
                }
            }

            InicioConteudo = index;
            Tamanho = Math.Max(0, Math.Min(tamanho, rawData.Length - index));

            if (!Construida)
                index += Tamanho;
        }

        /// <summary>
        /// The content as text: an OBJECT IDENTIFIER in dotted form, an INTEGER in hex, anything
        /// else as its characters.
        /// </summary>
        public string Format(byte[] rawData)
        {
            if (TagId == TagID.OBJECT_IDENTIFIER && TagClass == TagClass.Universal)
                return FormatarOid(rawData);

            if (TagId == TagID.INTEGER && TagClass == TagClass.Universal)
            {
                var hex = new StringBuilder();
                for (int i = 0; i < Tamanho; i++)
                    hex.Append(rawData[InicioConteudo + i].ToString("X2"));
                return hex.ToString();
            }

            return Encoding.UTF8.GetString(rawData, InicioConteudo, Tamanho);
        }

        private string FormatarOid(byte[] rawData)
        {
            if (Tamanho == 0)
                return string.Empty;

            var oid = new StringBuilder();
            byte primeiro = rawData[InicioConteudo];
            oid.Append(primeiro / 40).Append('.').Append(primeiro % 40);

            long valor = 0;
            for (int i = 1; i < Tamanho; i++)
            {
                byte b = rawData[InicioConteudo + i];
                valor = (valor << 7) | (long)(b & 0x7F);
                if ((b & 0x80) == 0)
                {
                    oid.Append('.').Append(valor);
                    valor = 0;
                }
            }

            return oid.ToString();
        }
    }
}
