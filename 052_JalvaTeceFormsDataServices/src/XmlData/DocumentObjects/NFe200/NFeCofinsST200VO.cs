/*
 * String-only record with the value fields of NFeCofinsOutr200VO but no CST. Each field becomes a
 * child element of the same name, in declaration order.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeCofinsST200VO : XmlDataBaseClass
    {
        public string vBC = String.Empty;
        public string pCOFINS = String.Empty;
        public string qBCProd = String.Empty;
        public string vAliqProd = String.Empty;
        public string vCOFINS = String.Empty;
    }
}
