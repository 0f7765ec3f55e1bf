/*
 * Record written as the PISAliq child of NFePis200VO. It holds CST, vBC, pPIS and vPIS as text,
 * with no calculation between them.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
   
    public class NFePisAliq200VO : XmlDataBaseClass
    {
        public string CST = String.Empty;
        public string vBC = String.Empty;
        public string pPIS = String.Empty;
        public string vPIS = String.Empty;
    }
}
