// Stand-in for Microsoft.Owin.Security.DataHandler.Encoder.TextEncodings: base64url (RFC 4648 §5) text encoding.
using System;

namespace Microsoft.Owin.Security.DataHandler.Encoder
{
    /// <summary>
    /// Unlike Owin's ITextEncoder, this stub declares only Decode and has no Encode.
    /// </summary>
    public interface ITextEncoder
    {
        byte[] Decode(string text);
    }

    public static class TextEncodings
    {
        private static readonly ITextEncoder base64Url = new Base64UrlTextEncoder();

        public static ITextEncoder Base64Url { get { return base64Url; } }
    }

    public class Base64UrlTextEncoder : ITextEncoder
    {

        public byte[] Decode(string text)
        {
            if (text == null) throw new ArgumentNullException("text");
            var s = text.Replace('-', '+').Replace('_', '/');
            switch (s.Length % 4)
            {
                case 2: s += "=="; break;
                case 3: s += "="; break;
            }
            return Convert.FromBase64String(s);
        }
    }
}
