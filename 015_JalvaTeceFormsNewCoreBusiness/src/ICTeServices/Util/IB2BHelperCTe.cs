
/*
 * Extends IB2BHelper with two CTe builders. Each takes a request XML, its return XML and a version
 * string, and returns one string.
 */
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;

namespace JalvaTec.eForms.New.ICTeServices.Interfaces.Util
{
    /// <summary>
    /// Implemented by B2BHelperCTe in JalvaTec.eForms.New.CTeServices.
    /// </summary>
    public interface IB2BHelperCTe : IB2BHelper
    {
        /// <summary>
        /// Event variant.
        /// </summary>
        string GetXmlEventB2BCTe(string eventXml, string retEventXml, string version);

        /// <summary>
        /// Nullify variant, with the same three-string shape as the event builder.
        /// </summary>
        string GetXmlNullifyB2BCTe(string nullifyXml, string retNullifyXml, string version);
    }
}
