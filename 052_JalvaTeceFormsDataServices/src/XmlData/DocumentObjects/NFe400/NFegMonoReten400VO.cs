/*
 * Same layout as NFegMonoRet400VO with Reten names: one qBCMonoReten field followed by adRem and
 * value strings for IBS and then CBS.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFegMonoReten400VO : XmlDataBaseClass
    {
        public string qBCMonoReten = string.Empty;
        public string adRemIBSReten = string.Empty;
        public string vIBSMonoReten = string.Empty;
        public string adRemCBSReten = string.Empty;
        public string vCBSMonoReten = string.Empty;
    }
}
