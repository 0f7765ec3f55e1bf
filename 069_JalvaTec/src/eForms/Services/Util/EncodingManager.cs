using System;
using System.IO;
using System.Text;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Manager;

namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// Text encodings the engine needs: the one a job compresses its documents with, and reading
    /// mail attachments (encoding detection and uudecoding).
    /// </summary>
    public static class EncodingManager
    {
        /// <summary>The job's compression encoding (UTF-8 for UTF8 jobs, Unicode otherwise, also for an unknown job).</summary>
        public static Encoding GetEncodingToCompress(long jobId)
        {
            var jobService = (ITorrelioJobService)ServiceFactory.Instance.Factory.GetService(ServiceConst.TorrelioJob);
            var job = jobService.FindTorrelioJobById(jobId);
            return job == null ? Encoding.Unicode : job.GetEncodingCompressType;
        }

        /// <summary>
        /// The encoding of a text by its byte order mark; without one, UTF-8 when the bytes are valid
        /// UTF-8, else Latin-1.
        /// </summary>
        public static Encoding DetectTextByteArrayEncoding(byte[] data)
        {
            if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xFE && data[2] == 0 && data[3] == 0)
                return Encoding.UTF32;
            if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF)
                return Encoding.UTF8;
            if (data.Length >= 2 && data[0] == 0xFF && data[1] == 0xFE)
                return Encoding.Unicode;
            if (data.Length >= 2 && data[0] == 0xFE && data[1] == 0xFF)
                return Encoding.BigEndianUnicode;
            try
            {
                new UTF8Encoding(false, true).GetString(data);
                return Encoding.UTF8;
            }
            catch (DecoderFallbackException)
            {
                return Encoding.GetEncoding("ISO-8859-1");
            }
        }

        /// <summary>Decodes a uuencoded attachment ("begin ... end") and reads the result as text.</summary>
        public static string UUDecode(byte[] encoded)
        {
            var output = new MemoryStream();
            var lines = Encoding.ASCII.GetString(encoded).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            bool inBody = false;
            foreach (var line in lines)
            {
                if (!inBody)
                {
                    inBody = line.StartsWith("begin ");
                    continue;
                }
                if (line == "end" || line.Length == 0)
                    break;
                int length = (line[0] - 32) & 63;
                if (length == 0)
                    continue;
                var bytes = new byte[length];
                int written = 0;
                for (int i = 1; written < length; i += 4)
                {
                    int c0 = Char6(line, i), c1 = Char6(line, i + 1), c2 = Char6(line, i + 2), c3 = Char6(line, i + 3);
                    if (written < length) bytes[written++] = (byte)((c0 << 2) | (c1 >> 4));
                    if (written < length) bytes[written++] = (byte)((c1 << 4) | (c2 >> 2));
                    if (written < length) bytes[written++] = (byte)((c2 << 6) | c3);
                }
                output.Write(bytes, 0, length);
            }
            var data = output.ToArray();
            return DetectTextByteArrayEncoding(data).GetString(data);
        }

        private static int Char6(string line, int index)
        {
            return index < line.Length ? (line[index] - 32) & 63 : 0;
        }
    }
}
