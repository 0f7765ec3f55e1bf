/*
 * A name and value pair, written as name and value elements.
 */
using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Job
{
    #region TORRELIOAutomaticFieldsVO

    [Serializable]
    public class TORRELIOAutomaticFieldsVO
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create the object before it fills
        /// the properties.
        /// </summary>
        public TORRELIOAutomaticFieldsVO()
        {
        }

        public TORRELIOAutomaticFieldsVO(string name, string value) 
        {
            this.Name = name;
            this.Value = value;
        }
        [XmlElement(ElementName = "name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "value")]
        public string Value { get; set; }
    }

    #endregion
}
