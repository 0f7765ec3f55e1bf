/*
 * Turns a Base64 string holding GZip-compressed data back into text: the string is decoded to
 * bytes, decompressed through a GZipStream, gathered in a memory buffer and read as UTF-8.
 * Malformed Base64 throws FormatException before any decompression starts.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace TORRELIO.MicroServico.Base.Criptografia
{
    public class Compactador
    {
        public static string DescompactarGZip(string textoParaDescompactar)
        {
            var outputStreamStringBuilder = new MemoryStream(Convert.FromBase64String(textoParaDescompactar));
            var decompressedBytes = new byte[2048];

            // reads the entire previous stream (decompress)
            using (var stringBuilderStreamDecompressed = new MemoryStream())
            {
                using (var gZipStream = new GZipStream(outputStreamStringBuilder, CompressionMode.Decompress))
                {
                    int decompressedByteCount;

                    // Read returns 0 only at the end of the compressed data, so 2048-byte chunks
                    // are copied until everything has been collected.
                    while ((decompressedByteCount = gZipStream.Read(decompressedBytes, 0, decompressedBytes.Length)) > 0)
                    {
                        stringBuilderStreamDecompressed.Write(decompressedBytes, 0, decompressedByteCount);
                    }
                }

                return System.Text.Encoding.UTF8.GetString(stringBuilderStreamDecompressed.ToArray());
            }
        }
    }
}
