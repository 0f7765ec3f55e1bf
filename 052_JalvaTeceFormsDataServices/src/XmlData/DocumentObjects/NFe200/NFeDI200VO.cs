/*
 * One entry of NFeProduct200VO's DI list: six string elements followed by repeated adi elements.
 * Because of declaration order, the adi items are always written after cExportador.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Collections;
    using System.Xml.Serialization;
   
    public class NFeDI200VO : XmlDataBaseClass
    {
        public string nDI = String.Empty;
        public string dDI = String.Empty;
        public string xLocDesemb = String.Empty;
        public string UFDesemb = String.Empty;
        public string dDesemb = String.Empty;
        public string cExportador = String.Empty;
        /// <summary>
        /// Items must be NFeAdi200VO. Each is written as a sibling adi element with no wrapper, and
        /// when reading, every adi element found is appended to this list.
        /// </summary>
        [XmlElement(ElementName="adi", Type=typeof(NFeAdi200VO))]
        public ArrayList adi = new ArrayList();
    }
}
