/*
 * Mixes optional single groups, null until set, with the reboque and vol lists. Items in those
 * lists must be NFeReboque400VO and NFeVolume400VO, and each is written as a flat repeated
 * element.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe400
{
    public class NFeTransp400VO : XmlDataBaseClass
    {
        public string modFrete = string.Empty;
        public NFeTransporta400VO transporta;
        public NFeRetTransp400VO retTransp;
        public NFeVeicTransp400VO veicTransp;
        [XmlElement(ElementName = "reboque", Type = typeof(NFeReboque400VO))]
        public ArrayList reboque = new ArrayList();
        /// <summary>
        /// vagao and balsa start empty rather than null.
        /// </summary>
        public string vagao = string.Empty;
        public string balsa = string.Empty;
        [XmlElement(ElementName = "vol", Type = typeof(NFeVolume400VO))]
        public ArrayList vol = new ArrayList();
    }
}
