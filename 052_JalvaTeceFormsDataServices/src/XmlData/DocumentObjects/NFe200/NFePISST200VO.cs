/*
 * String record with the value fields of NFePisOutr200VO but no CST. Each field is written as a
 * child element in declaration order.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFePISST200VO : XmlDataBaseClass
    {
        public string vBC = String.Empty;
        public string pPIS = String.Empty;
        public string qBCProd = String.Empty;
        public string vAliqProd = String.Empty;
        public string vPIS = String.Empty;
    }
}
