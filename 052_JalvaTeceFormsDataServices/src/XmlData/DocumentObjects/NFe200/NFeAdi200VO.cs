/*
 * Maps one adi item of NFeDI200VO's adi list. Its four string fields become child elements in
 * declaration order, and each starts empty rather than null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeAdi200VO : XmlDataBaseClass
    {
        public string nAdicao = String.Empty;
        public string nSeqAdic = String.Empty;
        public string cFabricante = String.Empty;
        public string vDescDI = String.Empty;
    }
}
