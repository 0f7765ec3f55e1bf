/*
 * Record for the COFINSOutr alternative. It carries both the vBC/pCOFINS pair and the
 * qBCProd/vAliqProd pair, and since all fields start empty, both pairs are written unless the
 * unused one is set to null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFeCofinsOutr200VO : XmlDataBaseClass
    {
        public string CST = String.Empty;
        public string vBC = String.Empty;
        public string pCOFINS = String.Empty;
        public string qBCProd = String.Empty;
        public string vAliqProd = String.Empty;
        public string vCOFINS = String.Empty;
    }
}
