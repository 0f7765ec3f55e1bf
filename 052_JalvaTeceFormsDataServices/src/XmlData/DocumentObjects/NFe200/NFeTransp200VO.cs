/*
 * Maps the transp group of NFeInfNFe200VO, written in declaration order: modFrete; the transporta,
 * retTransp and veicTransp groups when set; any reboque elements; vagao and balsa; then any vol
 * elements. Each list writes one sibling element per item and nothing when it is empty.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Collections;
    using System.Xml.Serialization;
   
    public class NFeTransp200VO : XmlDataBaseClass
    {
        public string modFrete = String.Empty;
        public NFeTransporta200VO transporta;
        public NFeRetTransp200VO retTransp;
        public NFeVeicTransp200VO veicTransp;
        [XmlElement(ElementName="reboque", Type=typeof(NFeReboque200VO))]
        public ArrayList reboque = new ArrayList();
        public string vagao = String.Empty;
        public string balsa = String.Empty;
        [XmlElement(ElementName="vol", Type=typeof(NFeVolume200VO))]
        public ArrayList vol = new ArrayList();
    }
}
