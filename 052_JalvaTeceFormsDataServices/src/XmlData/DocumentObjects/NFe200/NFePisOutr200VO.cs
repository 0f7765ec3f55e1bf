/*
 * Record for the PISOutr alternative. It carries both the vBC/pPIS pair and the qBCProd/vAliqProd
 * pair, and since all fields start empty, both pairs are written unless the unused one is set to
 * null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFePisOutr200VO : XmlDataBaseClass
    {
        public string CST = String.Empty;
        public string vBC = String.Empty;
        public string pPIS = String.Empty;
        public string qBCProd = String.Empty;
        public string vAliqProd = String.Empty;
        public string vPIS = String.Empty;
    }
}
