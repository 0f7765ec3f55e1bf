/*
 * Five strings: a single qBCMonoRet field next to separate IBS and CBS adRem and value fields.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFegMonoRet400VO : XmlDataBaseClass
    {
        public string qBCMonoRet = string.Empty;
        public string adRemIBSRet = string.Empty;
        public string vIBSMonoRet = string.Empty;
        public string adRemCBSRet = string.Empty;
        public string vCBSMonoRet = string.Empty;
    }
}
