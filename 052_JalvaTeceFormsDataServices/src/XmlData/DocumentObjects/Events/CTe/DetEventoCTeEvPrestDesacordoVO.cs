/*
 * Defines the detEvento body for a service-in-disagreement event. DetEventoCTeEvPrestDesacordoVO
 * adds a versaoEvento attribute to the CTeDetEventoVO base and wraps a CTeEvPrestDesacordoVO,
 * which holds the description, an indicator and a remark.
 */
using JalvaTec.eForms.DataServices.XmlData.Builder;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTeSimp;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFeSimp;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe
{
    public class DetEventoCTeEvPrestDesacordoVO : CTeDetEventoVO
    {
        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "LineNumber", Optional = true)]
        public string LineNumber;

        [XmlIgnore]
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 7, TagName = "Line", Order = 0, Optional = true)]
        public string Line;

        [XmlAttribute("versaoEvento")]
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 4, TagName = "versao", UniqueId = "versaoDetEvento", Order = 1, CustomVerifyAction = "VerifyVersaoEventoCTe")]
        public string versao;

        /// <summary>
        /// If this is left null, no evPrestDesacordo element is written and detEvento carries only
        /// its attribute.
        /// </summary>
        [XmlElement("evPrestDesacordo", Order = 0)]
        public CTeEvPrestDesacordoVO evPrestDesacordo;

    }

    public class CTeEvPrestDesacordoVO
    {
        /// <summary>
        /// The default text is 33 characters, exactly MaxLenght 33.
        /// </summary>
        [ValidateInfo(DataType = typeof(string), MinLenght = 1, MaxLenght = 33, TagName = "descEvento", Order = 2, Optional = false)]
        public string descEvento = "Prestacao do Servico em Desacordo";
        /// <summary>
        /// Exactly one character, checked by the named custom action instead of a plain string
        /// rule.
        /// </summary>
        [ValidateInfo(DataType = typeof(CustomVerify), MinLenght = 1, MaxLenght = 1, TagName = "indDesacordoOper", Order = 3, CustomVerifyAction = "VerifyIndDesacordoOperCTe300")]
        public string indDesacordoOper;
        [ValidateInfo(DataType = typeof(string), MinLenght = 15, MaxLenght = 255, TagName = "xObs", Order = 4, Optional = false)]
        public string xObs;
    }

}
