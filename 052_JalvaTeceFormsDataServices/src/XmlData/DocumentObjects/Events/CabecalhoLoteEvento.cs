/*
 * Header for a batch of events carrying only the batch id; EnvEvento holds one as CabLoteEvento
 * under XmlIgnore, so it is not serialized there.
 */
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentActionGenerators;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events
{
    public class CabecalhoLoteEvento
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        /// <summary>
        /// ValidateInfo declares a length range of 1 to 15 characters for the batch id.
        /// </summary>
        [XmlElement("idLote")]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 15, TagName = "idLote", UniqueId = "idLote", Order = 1)]
        public string idLote;
    }
}
