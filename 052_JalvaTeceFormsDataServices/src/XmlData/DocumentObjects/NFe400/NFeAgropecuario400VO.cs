/*
 * Shapes an agropecuario block with one guiaTransito child and any number of defensivo children.
 * The guide starts null and is omitted until set, while the list starts empty.
 */
using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeAgropecuario400VO : XmlDataBaseClass
    {
        [XmlElement(ElementName = "guiaTransito", Type = typeof(NFeGuiaTransito400VO))]
        public NFeGuiaTransito400VO guiaTransito;
        /// <summary>
        /// Every item must be an NFeDefensivo400VO, and each becomes its own defensivo element,
        /// with no wrapper.
        /// </summary>
        [XmlElement(ElementName = "defensivo", Type = typeof(NFeDefensivo400VO))]
        public System.Collections.ArrayList defensivo  = new System.Collections.ArrayList();
    }

    public class NFeGuiaTransito400VO : XmlDataBaseClass
    {
        public string tpGuia = string.Empty;
        public string UFGuia = string.Empty;
        public string serieGuia = string.Empty;
        public string nGuia = string.Empty;
    }

    public class NFeDefensivo400VO : XmlDataBaseClass
    {
        public string nReceituario = string.Empty;
        public string CPFRespTec = string.Empty;
    }
}
