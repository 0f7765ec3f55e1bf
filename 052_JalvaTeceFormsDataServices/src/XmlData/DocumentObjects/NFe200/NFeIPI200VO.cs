/*
 * Holds five scalar fields followed by two alternative sub-records; String here is the same type
 * as string. Each nested record is written as IPITrib or IPINT only when it is non-null.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;

    public class NFeIPI200VO : XmlDataBaseClass
    {
        public String clEnq = String.Empty;
        public String CNPJProd = String.Empty;
        public String cSelo = String.Empty;
        public String qSelo = String.Empty;
        public String cEnq = String.Empty;
        public NFeIPITrib200VO IPITrib;
        public NFeIPINT200VO IPINT;
    }
}
