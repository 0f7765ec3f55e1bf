/*
 * Holds one NFref entry of NFeIDE200VO's list for XmlSerializer: two string elements, then three
 * nested groups, each written only when its field is non-null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;
    
    public class NFRef200VO : XmlDataBaseClass
    {
        public string refNFe = String.Empty;
        public string refCTe = String.Empty;
        public RefNF200VO refNF;
        public RefNFP200VO refNFP;
        public RefECF200VO refECF;
    }
}
