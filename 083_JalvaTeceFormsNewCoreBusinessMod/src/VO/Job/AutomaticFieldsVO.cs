/*
 * Maps the automaticfields XML: a root with one fields element that carries a total attribute and
 * a list of TORRELIOAutomaticFieldsVO entries, each written as a field element.
 */
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Model.Util;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Job
{
    [XmlRoot("automaticfields")]
    public class AutomaticFieldsConfigXmlVO
    {
        public AutomaticFieldsConfigXmlVO()
        {
            Fields = new FieldsAutomaticFieldsConfigXml();
        }

        [XmlElement(ElementName = "fields")]
        public FieldsAutomaticFieldsConfigXml Fields { get; set; }
    }

    public class FieldsAutomaticFieldsConfigXml
    {
        [XmlAttribute(AttributeName = "total")]
        public int Total{ get; set; }

        /// <summary>
        /// The constructor creates the fields element, but nothing here creates this list, so it
        /// stays null until assigned or deserialized.
        /// </summary>
        [XmlElement(ElementName = "field")]
        public List<TORRELIOAutomaticFieldsVO> AutomaticFields { get; set; }
    }
}
