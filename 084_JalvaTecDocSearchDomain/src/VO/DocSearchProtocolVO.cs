using System;
using System.Globalization;

namespace JalvaTec.DocSearch.Domain.VO
{
    /// <summary>
    /// The protocol handed to callers: "ProtocolID;SupportedType". The type lets GetResponse find
    /// the service (table) that holds the request.
    /// </summary>
    public class DocSearchProtocolVO
    {
        public long ProtocolID { get; set; }

        public string SupportedType { get; set; }

        public override string ToString()
        {
            return ProtocolID.ToString(CultureInfo.InvariantCulture) + ";" + SupportedType;
        }

        /// <summary>
        /// Parses "ProtocolID;SupportedType"; a malformed value throws FormatException.
        /// </summary>
        public static explicit operator DocSearchProtocolVO(string protocol)
        {
            var parts = (protocol ?? string.Empty).Split(';');
            if (parts.Length != 2 || !long.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out long id))
                throw new FormatException("Protocolo inválido: '" + protocol + "'.");
            return new DocSearchProtocolVO { ProtocolID = id, SupportedType = parts[1] };
        }
    }
}
