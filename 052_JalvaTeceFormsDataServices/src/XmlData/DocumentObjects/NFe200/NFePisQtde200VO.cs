/*
 * Record for the PISQtde alternative of NFePis200VO, with qBCProd and vAliqProd where
 * NFePisAliq200VO has vBC and pPIS.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFePisQtde200VO : XmlDataBaseClass
    {
        public string CST = String.Empty;
        public string qBCProd = String.Empty;
        public string vAliqProd = String.Empty;
        public string vPIS = String.Empty;
    }
}
