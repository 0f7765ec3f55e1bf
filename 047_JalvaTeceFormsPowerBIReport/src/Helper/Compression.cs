using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.GZip;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

#if JALVATEC_UTIL
namespace JalvaTec.Util
#else
namespace JalvaTec.eForms.PowerBIReport.Helper
#endif
{
    /// <summary>
    /// BZip2 text compression marks its output with a prefix and passes through text that is
    /// already compressed. GZip helpers carry no marker.
    /// </summary>
    public static class Compression
    {
        #region BZip2
        /// <summary>
        /// Método para comprimir um array de bytes utilizando BZip2
        /// </summary>
        /// <param name="bytesToCompress">Array de bytes para comprimir</param>
        public static byte[] Compress(byte[] bytesToCompress)
        {
            var stream = new MemoryStream();
            // A block size of 1 is the smallest BZip2 block, 100 KB.
            Stream output = new BZip2OutputStream(stream, 1);
            output.Write(bytesToCompress, 0, bytesToCompress.Length);
            output.Close();
            return stream.ToArray();
        }
        #endregion BZip2

        #region Gzip
        /// <summary>
        /// Método para comprimir uma string utilizando BZIP2
        /// </summary>
        /// <param name="stringToCompress">String para comprimir</param>
        /// <param name="encoding">Tipo do Encoding a ser aplicado</param>
        public static string Compress(string stringToCompress, Encoding encoding)
        {
            if (string.IsNullOrEmpty(stringToCompress))
                return string.Empty;

            // "Qlpo" is the Base64 form of the BZip2 "BZh" header, so text that is already
            // compressed is returned unchanged.
            if (stringToCompress.StartsWith("Qlpo") || stringToCompress.StartsWith("{0}Qlpo"))
                return stringToCompress;


            var compressed = Compress(encoding.GetBytes(stringToCompress));
            var compressedString = Convert.ToBase64String(compressed);

            // The "{0}" prefix records UTF-8; unprefixed output is read back as UTF-16, so other
            // encodings decompress wrongly.
            if (!string.IsNullOrEmpty(compressedString) && encoding == Encoding.UTF8)
                compressedString = "{0}" + compressedString;

            return compressedString;
        }

        /// <summary>
        /// Método para descomprimir uma string utilizando BZIP2
        /// </summary>
        /// <param name="stringToDecompress">String para descomprimir</param>
        public static string DeCompress(string stringToDecompress)
        {
            if (string.IsNullOrEmpty(stringToDecompress))
                return string.Empty;

            Encoding tipoDeCenconding = Encoding.Unicode;

            if (stringToDecompress.StartsWith("{0}Qlpo"))
            {
                tipoDeCenconding = Encoding.UTF8;
                stringToDecompress = stringToDecompress.Remove(0, 3);
            }

            // Text without the BZip2 marker is treated as plain text and returned as is.
            if (!stringToDecompress.StartsWith("Qlpo"))
                return stringToDecompress;

            string decompressedString;
            try
            {
                var compressedBytes = Convert.FromBase64String(stringToDecompress.Trim());
                decompressedString = tipoDeCenconding.GetString(DeCompress(compressedBytes));
            }
            catch (NullReferenceException ex)
            {
                return ex.Message;
            }

            return decompressedString;
        }

        /// <summary>
        /// Método para descomprimir uma string utilizando GZIP
        /// </summary>
        /// <param name="stringToDecompress">String para descomprimir</param>
        public static string DeCompressGZip(string stringToDecompress)
        {
            if (string.IsNullOrEmpty(stringToDecompress))
                return string.Empty;

            string decompressedString;

            try
            {
                var compressedBytes = Convert.FromBase64String(stringToDecompress.Trim());
                decompressedString = Encoding.UTF8.GetString(DeCompressGZip(compressedBytes));
            }
            catch (NullReferenceException ex)
            {
                return ex.Message;
            }

            return decompressedString;
        }

        /// <summary>
        /// Método para descomprimir um array de bytes utilizando BZip2
        /// </summary>
        /// <param name="bytesToDecompress">Array de bytes para descomprimir</param>
        public static byte[] DeCompress(byte[] bytesToDecompress)
        {
            // Reads in 4 KB chunks until Read returns 0, which marks the end of the stream.
            var memoryMap = new byte[4096];
            Stream input = new BZip2InputStream(new MemoryStream(bytesToDecompress));
            var outputStream = new MemoryStream();

            while (true)
            {
                var iDecompressedBytes = input.Read(memoryMap, 0, memoryMap.Length);

                if (iDecompressedBytes > 0)
                    outputStream.Write(memoryMap, 0, iDecompressedBytes);
                else
                    break;
            }

            input.Close();
            var result = outputStream.ToArray();
            outputStream.Close();
            return result;
        }

        /// <summary>
        /// Método para descomprimir um array de bytes utilizando GZIP
        /// </summary>
        /// <param name="bytesToDecompress">Array de bytes para descomprimir</param>
        public static byte[] DeCompressGZip(byte[] bytesToDecompress)
        {
            var memoryMap = new byte[4096];
            Stream input = new GZipInputStream(new MemoryStream(bytesToDecompress));
            var outputStream = new MemoryStream();

            while (true)
            {
                var iDecompressedBytes = input.Read(memoryMap, 0, memoryMap.Length);

                if (iDecompressedBytes > 0)
                    outputStream.Write(memoryMap, 0, iDecompressedBytes);
                else
                    break;
            }

            input.Close();
            var result = outputStream.ToArray();
            outputStream.Close();
            return result;
        }

        /// <summary>
        /// Método para buscar o xml selecionado(Gruop no xml) e comprimi-lo  
        /// </summary>
        /// <param name="xml">Xml a ser comprimido </param>
        /// <param name="group">Group que será;a comprimida(deve estar no mesmo pai)</param>
        public static string GenerateSincBase64Xml(XDocument xml, string group)
        {
            // Round-trips through XmlDocument so the element is serialized as OuterXml before it
            // is compressed.
            var xmlDoc = new XmlDocument();

            xmlDoc.LoadXml(xml.FindElement(group).ToString());

            var sincXmlInner = xmlDoc.OuterXml;

            return CompressGZip(sincXmlInner);
        }

        /// <summary>
        /// Método para comprimir uma string utilizando GZIP e converte em base64
        /// </summary>
        /// <param name="stringToCompress">String para comprimir</param>
        public static string CompressGZip(string stringToCompress)
        {
            var data = Encoding.UTF8.GetBytes(stringToCompress);
            var stream = new MemoryStream();
            Stream input = new GZipOutputStream(stream);
            input.Write(data, 0, data.Length);
            input.Close();
            var response = Convert.ToBase64String(stream.ToArray());
            return response;
        }
        #endregion Gzip
    }
}
