/*
 * String record written as the COFINSQtde child of NFeCofins200VO. It has qBCProd and vAliqProd
 * where NFeCofinsAliq200VO has vBC and pCOFINS.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeCofinsQtde200VO : XmlDataBaseClass
    {
        public string CST = String.Empty;
        public string qBCProd = String.Empty;
        public string vAliqProd = String.Empty;
        public string vCOFINS = String.Empty;
    }
}
