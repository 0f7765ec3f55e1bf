/*
 * Single nLacre string; NFeVolume400VO holds these in its lacres list.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeLacre400VO : XmlDataBaseClass
    {
        public string nLacre = string.Empty;
    }
}
