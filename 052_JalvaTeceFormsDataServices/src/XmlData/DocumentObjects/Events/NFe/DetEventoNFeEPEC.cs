/*
 * Models the EPEC event detail and its dest block as plain XML-mapped strings. There is no
 * ValidateInfo metadata and no Order values, so XmlSerializer writes the elements in its default
 * member order and leaves out any null field.
 */
namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe
{
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class DetEventoNFeEPEC : DetEvento
    {
        [XmlAttribute("versao")]
        public string versao;
        [XmlElement("descEvento")]
        public string descEvento;
        [XmlElement("cOrgaoAutor")]
        public string cOrgaoAutor;
        [XmlElement("tpAutor")]
        public string tpAutor;
        [XmlElement("verAplic")]
        public string verAplic;
        [XmlElement("dhEmi")]
        public string dhEmi;
        [XmlElement("tpNF")]
        public string tpNF;
        [XmlElement("IE")]
        public string IE;
        /// <summary>
        /// The recipient block. CNPJ, CPF and idEstrangeiro are separate fields, and only the
        /// non-null ones appear in the XML; a null dest writes no element.
        /// </summary>
        [XmlElement("dest")]
        public EPECDest dest;
    }

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class EPECDest
    {
        [XmlElement("UF")]
        public string UF;
        [XmlElement("CNPJ")]
        public string CNPJ;
        [XmlElement("CPF")]
        public string CPF;
        [XmlElement("idEstrangeiro")]
        public string idEstrangeiro;
        [XmlElement("IE")]
        public string IE;
        [XmlElement("vNF")]
        public string vNF;
        [XmlElement("vICMS")]
        public string vICMS;
        [XmlElement("vST")]
        public string vST;
    }
}
