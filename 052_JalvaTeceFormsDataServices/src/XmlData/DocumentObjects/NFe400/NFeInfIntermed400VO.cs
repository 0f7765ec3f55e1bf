/*
 * Two strings, CNPJ and idCadIntTran, each starting empty rather than null.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeInfIntermed400VO : XmlDataBaseClass
    {
        public string CNPJ = string.Empty;
        public string idCadIntTran = string.Empty;
    }
}
