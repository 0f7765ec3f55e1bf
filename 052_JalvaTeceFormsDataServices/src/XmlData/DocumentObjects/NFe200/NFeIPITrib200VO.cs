/*
 * Record for the IPITrib child of NFeIPI200VO. It holds both the vBC/pIPI pair and the qUnid/vUnid
 * pair, and since all fields start empty, both pairs are written unless the unused one is set to
 * null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;

    public class NFeIPITrib200VO : XmlDataBaseClass
    {
        public String CST = String.Empty;
        public String vBC = String.Empty;
        public String pIPI = String.Empty;
        public String qUnid = String.Empty;
        public String vUnid = String.Empty;
        public String vIPI = String.Empty;
    }
}
