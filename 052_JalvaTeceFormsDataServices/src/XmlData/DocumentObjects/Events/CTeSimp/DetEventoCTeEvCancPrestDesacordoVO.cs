/*
 * Defines the detEvento body that cancels a service-in-disagreement event.
 * DetEventoCTeEvCancPrestDesacordoVO nests CTeEvCancPrestDesacordoVO, which holds a fixed
 * description and one 15-character protocol field.
 */
using JalvaTec.eForms.DataServices.XmlData.Builder;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTeSimp
{
    public class DetEventoCTeEvCancPrestDesacordoVO : CTeDetEventoVO
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        /// <summary>
        /// Names the VerifyVersaoEventoCTe400 action, as the delivery-failure cancellation body
        /// does.
        /// </summary>
        [XmlAttribute("versaoEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoCTe400")]
        public string versao;

        [XmlElement("evCancPrestDesacordo", Order = 0)]
        public CTeEvCancPrestDesacordoVO evCancPrestDesacordo;

    }

    public class CTeEvCancPrestDesacordoVO
    {
        /// <summary>
        /// The default text is 46 characters, counting ç and ã once each, so it exactly meets
        /// MaxLenght 46.
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 46, TagName = "descEvento", Order = 2, Optional = false)]
        public string descEvento = "Cancelamento Prestação do Serviço em Desacordo";
        /// <summary>
        /// Starts empty, which is zero characters against its declared exact length of 15.
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 15, TagName = "nProtEvPrestDes", Order = 3, Optional = false)]
        public string nProtEvPrestDes = string.Empty;
    }
}
