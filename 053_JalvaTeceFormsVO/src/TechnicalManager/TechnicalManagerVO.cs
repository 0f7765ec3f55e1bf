/*
 * Holds a technical manager's registration data and builds from it an infRespTec XML element for a
 * given document key and namespace.
 */
using System.Xml.Linq;
using JalvaTec.Util;
using JalvaTec.Security;

namespace JalvaTec.eForms.VO.TechnicalManager
{
    public class TechnicalManagerVO
    {
        public long Id { get; set; }
        public int Uf { get; set; }
        public int JobType { get; set;}
        public string Cnpj { get; set; }
        public string Contact { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string IdCSRT { get; set; }
        public string CSRT { get; set; }
        public bool IsDefault { get; set; }
        public bool EnableControlledByIssuer { get; set; }

        /// <summary>
        /// Child order follows the Add calls: CNPJ, xContato, email, fone, then the optional idCSRT
        /// and hashCSRT.
        /// </summary>
        public XElement GetInfRespTecNode(string documentKey, XNamespace docNamespace, int idCSRTSize = 2)
        {
            XElement infRespTec = new XElement(docNamespace + "infRespTec");
            // Left-pads Cnpj with zeros to 14 characters, e.g. "123" becomes "00000000000123";
            // longer values stay as they are.
            infRespTec.Add(new XElement(docNamespace + "CNPJ", this.Cnpj.ToString().PadLeft(14, '0')));
            infRespTec.Add(new XElement(docNamespace + "xContato", this.Contact));
            infRespTec.Add(new XElement(docNamespace + "email", this.Email));
            infRespTec.Add(new XElement(docNamespace + "fone", Phone.OnlyNumerics()));

            if (!string.IsNullOrWhiteSpace(this.IdCSRT))
                infRespTec.Add(new XElement(docNamespace + "idCSRT", this.IdCSRT.PadLeft(idCSRTSize, '0')));

            if (!string.IsNullOrWhiteSpace(this.CSRT))
            {
                // The CSRT value itself is never written; only the hash of CSRT followed by
                // documentKey goes into the element.
                string hashCSRT = Cryptography.ConvertToBase64SHA1HashCode(this.CSRT + documentKey);
                infRespTec.Add(new XElement(docNamespace + "hashCSRT", hashCSRT));
            }

            return infRespTec;
        }
    }
}
