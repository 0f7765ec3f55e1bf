using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace JalvaTec.eForms.VO.CData
{
    /// <summary>
    /// Text wrapper that writes itself either as a CDATA section or, when long, as gzip-compressed
    /// BinHex, with a "compacted" attribute telling the reader which form follows.
    /// </summary>
    public class CDATA : IXmlSerializable
    {
        /// <summary>
        /// Default threshold of 10240; it is compared to the string length in characters, not to an
        /// encoded byte count.
        /// </summary>
        private static readonly int CompactedSize = 10 * 1024;

        private string _text = null;
        /// <summary>
        /// Each instance starts with the default threshold and may change it before writing.
        /// </summary>
        private int _minBytesToCompact = CDATA.CompactedSize;

        /// <summary>
        /// Tamanho mínimo em bytes para realizar a compactação
        /// </summary>
        public int MinBytesToCompact
        {
            get { return _minBytesToCompact; }
            set { _minBytesToCompact = value; }
        }

        /// <summary>
        /// Texto
        /// </summary>
        public string Text
        {
            get => _text;
            set => _text = value;
        }

        public CDATA()
        {
            _text = string.Empty;
        }

        public CDATA(string text)
        {
            _text = text;
        }

        /// <summary>
        /// Método interno
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Metódo que realiza a leitura de um CDATA
        /// </summary>
        /// <param name="reader">Reader com o CDDATA</param>
        public void ReadXml(XmlReader reader)
        {
            // Without the attribute nothing is read and Text keeps its previous value; the element
            // is not consumed either.
            string compacted = reader.GetAttribute("compacted");

            if (compacted == null)
                return;

            // bool.Parse throws for any value other than "true" or "false" (case-insensitive).
            bool isCompacted = bool.Parse(compacted);

            string result;

            if (isCompacted)
            {
                byte[] buffer = new byte[2048];

                using (MemoryStream ms = new MemoryStream())
                {
                    int bytes;
                    // Reads the BinHex content in 2048-byte chunks until it returns 0.
                    while ((bytes = reader.ReadElementContentAsBinHex(buffer, 0, buffer.Length)) > 0)
                        ms.Write(buffer, 0, bytes);

                    // Rewinds so decompression starts at the first compressed byte.
                    ms.Position = 0;

                    result = Descompact(ms);
                }

                buffer = null;             
            }
            else
                result = reader.ReadElementString();

            // Restores the newlines that WriteXml replaced with the {@E@} marker; literal {@E@}
            // text in the original also turns into a newline.
            _text = result.Replace("{@E@}", Environment.NewLine);
        }

        /// <summary>
        /// Método que grava um CDATA
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            // Newlines are swapped for a marker before writing, so the platform newline survives
            // the XML round trip; a null Text throws here.
            string txt = _text.Replace(Environment.NewLine, "{@E@}");

            byte[] buffer;

            // Compression is chosen by length, e.g. 12000 characters with the default 10240
            // threshold is compressed, 9000 is written as CDATA.
            if (Compact(txt, out buffer))
            {
                writer.WriteAttributeString("compacted", "true");

                writer.WriteBinHex(buffer, 0, buffer.Length);

                buffer = null;
            }
            else
            {
                writer.WriteAttributeString("compacted", "false");

                writer.WriteCData(txt);
            }
        }

        /// <summary>
        /// Realiza a compactação
        /// </summary>
        /// <param name="txt">Texto a ser compactado</param>
        private bool Compact(string txt, out byte[] result)
        {
            result = null;

            // Text exactly at the threshold length is compressed.
            if (txt.Length >= _minBytesToCompact)
            {
                #region COMPACTAÇÃO

                using (MemoryStream ms = new MemoryStream())
                {
                    // The gzip stream must be disposed before ToArray, otherwise the final
                    // compressed block is missing from the result.
                    using (GZipStream stream = new GZipStream(ms, CompressionMode.Compress))
                    {
                        // UTF-8 holds every character and is the same on every machine, so the
                        // reader gets the text back whatever its code page.
                        byte[] buffer = Encoding.UTF8.GetBytes(txt);
                        stream.Write(buffer, 0, buffer.Length);
                    }

                    result = ms.ToArray();

                    return true;
                }

                #endregion COMPACTAÇÃO
            }
            else
                return false;
        }

        /// <summary>
        /// Realiza a descompactação do stream binário
        /// </summary>
        /// <param name="ms"></param>
        /// <returns></returns>
        private string Descompact(MemoryStream ms)
        {
            string result = string.Empty;

            byte[] buffer = new byte[2048];

            using (MemoryStream resultMs = new MemoryStream())
            {
                // Disposing the gzip stream also closes the input MemoryStream, which the caller
                // does not use afterwards.
                using (GZipStream stream = new GZipStream(ms, CompressionMode.Decompress))
                {
                    int bytes = 0;
                    while ((bytes = stream.Read(buffer, 0, buffer.Length)) > 0)
                        resultMs.Write(buffer, 0, bytes);
                }

                // Decoded with the same UTF-8 used when compressing.
                result = Encoding.UTF8.GetString(resultMs.ToArray());
            }

            return result;
        }

        /// <summary>
        /// Verifica se texto em CDATA é nulo ou vazio.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return string.IsNullOrEmpty(_text);
            }
        }
    }
}
