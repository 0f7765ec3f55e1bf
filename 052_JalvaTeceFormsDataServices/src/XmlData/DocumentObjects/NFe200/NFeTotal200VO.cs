/*
 * Groups the three total records, each written as ICMSTot, ISSQNtot or retTrib only when it is
 * non-null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System.Xml.Serialization;
   
    public class NFeTotal200VO : XmlDataBaseClass
    {
        public NFeICMSTotal200VO ICMSTot;
        public NFeISSQNTotal200VO ISSQNtot;
        public NFeRetTribTotal200VO retTrib;
    }
}
