/*
 * Converts data to and from compressed form: byte arrays through BZip2 and GZip streams, strings
 * through those byte helpers plus Base64, and DataSets through XML with schema inside a GZip
 * stream. The string BZip2 pair uses prefixes to carry state between calls. Text starting with
 * "Qlpo" counts as already compressed. A leading "{0}" marks UTF-8, and its absence means
 * Encoding.Unicode. The string decoders Trim and Base64-decode their input, then hand the bytes to
 * the matching byte-array decompressor.
 */
using ICSharpCode.SharpZipLib.GZip;
using JalvaTec.License.Util.ExceptionExtension;
using System;
using System.Data;
using System.IO;
using System.Text;

namespace JalvaTec.License.Util
{
    public static class Compression
    {
        /// <summary>
        /// BZip2-compresses the whole array in memory. Closing the BZip2 stream flushes its final
        /// block and closes the MemoryStream, whose ToArray still returns the written bytes after
        /// close.
        /// </summary>
        public static byte[] Compress(byte[] bytesToCompress)
        {
            MemoryStream memStreamCompressed = new MemoryStream();

            Stream zipStream = new ICSharpCode.SharpZipLib.BZip2.BZip2OutputStream(memStreamCompressed);
            zipStream.Write(bytesToCompress, 0, bytesToCompress.Length);
            zipStream.Close();
            return memStreamCompressed.ToArray();
        }

        public static string Compress(string stringToCompress, Encoding encoding)
        {
            // Null or empty input yields an empty string rather than compressed empty data, and
            // DeCompress maps empty back to empty.
            if (string.IsNullOrEmpty(stringToCompress))
            {
                return string.Empty;
            }

            // Input that already carries a compressed prefix is returned as is, so calling
            // Compress on its own output does not compress twice.
            if (stringToCompress.StartsWith("Qlpo") || stringToCompress.StartsWith("{0}Qlpo"))
            {
                return stringToCompress;
            }

            var stringCompress = Convert.ToBase64String(Compress(encoding.GetBytes(stringToCompress)));

            // Only the exact Encoding.UTF8 instance, compared by reference, gets the
            // three-character "{0}" marker. Any other encoding is stored unmarked and is read back
            // by DeCompress as Encoding.Unicode, so only those two encodings round-trip.
            if (!string.IsNullOrEmpty(stringCompress) && encoding == Encoding.UTF8)
            {
                stringCompress = "{0}" + stringCompress;
            }

            return stringCompress;
        }

        public static string DeCompress(string stringToDecompress)
        {
            if (string.IsNullOrEmpty(stringToDecompress))
            {
                return string.Empty;
            }

            // Unmarked compressed text is assumed to have been encoded with Encoding.Unicode.
            var encoding = Encoding.Unicode;

            if (stringToDecompress.StartsWith("{0}Qlpo"))
            {
                encoding = Encoding.UTF8;
                // Drops the three-character "{0}" marker, leaving Base64 that begins with the
                // compressed prefix checked next.
                stringToDecompress = stringToDecompress.Remove(0, 3);
            }

            // Text without the prefix is treated as never compressed and is passed back unchanged.
            if (!stringToDecompress.StartsWith("Qlpo"))
            {
                return stringToDecompress;
            }

            string result;

            try
            {
                var bytesFromString = Convert.FromBase64String(stringToDecompress.Trim());
                result = encoding.GetString(DeCompress(bytesFromString));
            }
            catch (NullReferenceException error)
            {
                // A NullReferenceException while decoding returns its message text as the result.
                // Other exceptions, such as a FormatException from invalid Base64, reach the
                // caller.
                return error.Message;
            }

            return result;
        }

        /// <summary>
        /// Unlike DeCompress, this expects plain Base64 GZip data with no prefix and always decodes
        /// the result as UTF-8. It pairs with CompressGZip.
        /// </summary>
        public static string DeCompressGZip(string stringToDecompress)
        {

            if (string.IsNullOrEmpty(stringToDecompress))
            {
                return string.Empty;
            }

            string result;

            try
            {

                var bytesFromString = Convert.FromBase64String(stringToDecompress.Trim());
                result = Encoding.UTF8.GetString(DeCompressGZip(bytesFromString));
            }
            catch (NullReferenceException error)
            {
                return error.Message;
            }

            return result;
        }

        /// <summary>
        /// Reads the BZip2 stream in 4096-byte chunks until Read returns zero, appending each chunk
        /// to a MemoryStream. A chunk may be shorter than the buffer, so only the bytes actually
        /// read are written.
        /// </summary>
        public static byte[] DeCompress(byte[] bytesToDecompress)
        {
            var bufferSize = 4096;
            var tempBuffer = new byte[bufferSize];
            var zipStream = new ICSharpCode.SharpZipLib.BZip2.BZip2InputStream(new MemoryStream(bytesToDecompress));
            var memStream = new MemoryStream();

            while (true)
            {
                var read = zipStream.Read(tempBuffer, 0, tempBuffer.Length);

                if (read <= 0)
                {
                    break;
                }

                memStream.Write(tempBuffer, 0, read);
            }

            zipStream.Close();
            var result = memStream.ToArray();
            memStream.Close();

            return result;
        }

        /// <summary>
        /// GZip counterpart of the byte-array DeCompress, using the same chunked copy loop.
        /// </summary>
        public static byte[] DeCompressGZip(byte[] bytesToDecompress)
        {
            var memStreamCompressed = new MemoryStream(bytesToDecompress);
            var zipStream = new GZipInputStream(memStreamCompressed);
            var memStream = new MemoryStream();
            var tempBuffer = new byte[4096];
            int read;
            while ((read = zipStream.Read(tempBuffer, 0, tempBuffer.Length)) > 0)
            {
                memStream.Write(tempBuffer, 0, read);
            }
            zipStream.Close();
            memStreamCompressed.Close();
            return memStream.ToArray();
        }

        /// <summary>
        /// There is no empty or null check here, so null input makes Encoding.UTF8.GetBytes throw
        /// ArgumentNullException.
        /// </summary>
        public static string CompressGZip(string stringToCompress)
        {
            var bytesToCompress = Encoding.UTF8.GetBytes(stringToCompress);
            var memStreamCompressed = new MemoryStream();
            var zipStream = new GZipOutputStream(memStreamCompressed);
            zipStream.Write(bytesToCompress, 0, bytesToCompress.Length);
            zipStream.Close();
            return Convert.ToBase64String(memStreamCompressed.ToArray());
        }

        /// <summary>
        /// Writes the DataSet as XML that includes its schema, so DecompressDataSet can rebuild
        /// tables and column types. Any exception, including one from a null ds, returns null
        /// instead of throwing.
        /// </summary>
        public static byte[] CompressDataSet(DataSet ds)
        {
            try
            {
                byte[] buffer;

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // Create an archive and store the stream in memory.
                    using (System.IO.Compression.GZipStream zipArchive =
                        new System.IO.Compression.GZipStream(memoryStream, System.IO.Compression.CompressionMode.Compress))
                    {
                        ds.WriteXml(zipArchive, XmlWriteMode.WriteSchema);
                        zipArchive.Close();
                    }

                    // This runs after the GZipStream is disposed, so the GZip trailer is already
                    // in memoryStream. Disposing the GZipStream also closes memoryStream, but
                    // ToArray still works on a closed MemoryStream.
                    buffer = memoryStream.ToArray();
                    memoryStream.Close();
                }

                return buffer;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Inverse of CompressDataSet, reading the schema stored with the data. Null input,
        /// non-GZip bytes or malformed XML return null.
        /// </summary>
        public static DataSet DecompressDataSet(byte[] data)
        {
            try
            {
                var result = new DataSet();

                using (MemoryStream output = new MemoryStream(data))
                {
                    using (System.IO.Compression.GZipStream zipArchive = new System.IO.Compression.GZipStream(output,
                        System.IO.Compression.CompressionMode.Decompress))
                    {
                        result.ReadXml(zipArchive, XmlReadMode.ReadSchema);
                        zipArchive.Close();
                    }
                    output.Close();
                }

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

    }
}
