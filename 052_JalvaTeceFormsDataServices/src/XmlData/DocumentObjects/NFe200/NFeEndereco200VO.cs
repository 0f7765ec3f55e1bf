/*
 * Address record reused by NFeEmit200VO and NFeDest200VO. The element name comes from the holding
 * field, enderEmit or enderDest. The eleven string fields are written as children in declaration
 * order, so reordering them changes the output.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.NFe200
{
    using System;
    using System.Xml.Serialization;

    public class NFeEndereco200VO : XmlDataBaseClass
    {
        public string xLgr = String.Empty;
        public string nro = String.Empty;
        public string xCpl = String.Empty;
        public string xBairro = String.Empty;
        public string cMun = String.Empty;
        public string xMun = String.Empty;
        public string UF = String.Empty;
        public string CEP = String.Empty;
        public string cPais = String.Empty;
        public string xPais = String.Empty;
        public string fone = String.Empty;
    }
}
