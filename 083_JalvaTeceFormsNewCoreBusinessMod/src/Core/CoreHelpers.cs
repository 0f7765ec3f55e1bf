/*
 * Gives New Core code its own names for shared utility classes. DomainHelper and CompressionHelper
 * hand each static call on unchanged to DomainManager and Compression. CryptographyHelper inherits
 * Cryptography and adds nothing. None of them keeps state, so their results and exceptions are
 * those of the classes they wrap.
 */
using System.Text;
using JalvaTec.Util;
using JalvaTec.Util.Manager;

namespace JalvaTec.eForms.New.Core.Util
{
    /// <summary>
    /// New Core name of JalvaTec.Util.Manager.DomainManager.
    /// </summary>
    public static class DomainHelper
    {
        /// <summary>
        /// Calls DomainManager.Instance() again on each access instead of caching it here.
        /// </summary>
        public static DomainManager Instance
        {
            get { return DomainManager.Instance(); }
        }

        public static string AddDomainToServiceName(string serviceName)
        {
            return DomainManager.AddDomainToServiceName(serviceName);
        }

        public static string AddDomainToVirtualKey(string virtualKeyString)
        {
            return DomainManager.AddDomainToVirtualKey(virtualKeyString);
        }
    }

    /// <summary>
    /// New Core name of JalvaTec.Security.Cryptography.
    /// </summary>
    public class CryptographyHelper : JalvaTec.Security.Cryptography
    {
    }

    /// <summary>
    /// New Core name of JalvaTec.Util.Compression.
    /// </summary>
    public static class CompressionHelper
    {
        public static byte[] Compress(byte[] bytesToCompress)
        {
            return Compression.Compress(bytesToCompress);
        }

        public static string Compress(string stringToCompress, Encoding encoding)
        {
            return Compression.Compress(stringToCompress, encoding);
        }

        public static byte[] DeCompress(byte[] bytesToDecompress)
        {
            return Compression.DeCompress(bytesToDecompress);
        }

        /// <summary>
        /// Unlike the string Compress overload, this one takes no encoding, so how the text is
        /// decoded is up to Compression.DeCompress.
        /// </summary>
        public static string DeCompress(string stringToDecompress)
        {
            return Compression.DeCompress(stringToDecompress);
        }
    }
}
