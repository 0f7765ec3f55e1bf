/*
 * Puts IBS and CBS fields in one class, unlike the separate NFegIBSMonoAdRem and NFegCBSMonoAdRem
 * subgroups; all five values are plain strings.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFegMonoPadrao400VO : XmlDataBaseClass
    {
        public string qBCMono = string.Empty;
        public string adRemIBS = string.Empty;
        public string adRemCBS = string.Empty;
        public string vIBSMono = string.Empty;
        public string vCBSMono = string.Empty;
    }
}
