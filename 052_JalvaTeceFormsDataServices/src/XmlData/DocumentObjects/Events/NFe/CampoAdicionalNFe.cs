/*
 * Optional extra block of an NFe event. It holds a Motivo text of 1 to 250 characters and a
 * ComprovanteEntrega string, both written as elements and both marked optional.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    public class CampoAdicionalNFe
    {
        [XmlElement("Motivo")]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 250, TagName = "Motivo", UniqueId = "Motivo", Order = 0, Optional = true)]
        public string Motivo;

        [XmlElement("ComprovanteEntrega")]
        [ValidateInfo(DataType = typeof(string), TagName = "ComprovanteEntrega", UniqueId = "ComprovanteEntrega", Order = 0, Optional = true)]
        public string ComprovanteEntrega;
    }
}
