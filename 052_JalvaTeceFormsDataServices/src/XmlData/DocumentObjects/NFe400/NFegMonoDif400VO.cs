/*
 * Four strings, pDifIBS, vIBSMonoDif, pDifCBS and vCBSMonoDif; none is computed from another here.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFegMonoDif400VO : XmlDataBaseClass
    {
        public string pDifIBS = string.Empty;
        public string vIBSMonoDif = string.Empty;
        public string pDifCBS = string.Empty;
        public string vCBSMonoDif = string.Empty;
    }
}
