using JalvaTec.eForms.DataServices.XmlData;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.CTe400
{
    /// <summary>
    /// Issuer (emit) group. XmlSerializer writes public fields in declaration order, so reordering
    /// fields reorders the output elements.
    /// </summary>
    public class CTeEmit400VO : XmlDataBaseClass
    {
        /// <summary>
        /// String fields default to empty rather than null, so each one is written as an empty
        /// element when unset.
        /// </summary>
        public string CNPJ = string.Empty;
        public string IE = string.Empty;
        /// <summary>
        /// IEST is written even when blank. Set it to null to keep the element out of the output.
        /// </summary>
        public string IEST = string.Empty;
        public string xNome = string.Empty;
        public string xFant = string.Empty;
        /// <summary>
        /// Null by default, so XmlSerializer omits enderEmit entirely until an address object is
        /// assigned. It follows xFant, before CRT.
        /// </summary>
        public CTeEnderEmit400VO enderEmit = null;
        public string CRT = string.Empty;
        /// <summary>
        /// Written after CRT because of declaration order; keep this position if the element
        /// sequence matters.
        /// </summary>
        public string ISUFEmit = string.Empty;
    }
}
