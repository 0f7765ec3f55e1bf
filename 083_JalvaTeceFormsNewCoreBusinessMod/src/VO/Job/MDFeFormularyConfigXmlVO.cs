/*
 * Describes MDFe printing settings under a formularyMDFe root with a single fields child. The
 * settings are formulary and contingency formulary ids, a print count, printer ids with raw data
 * for normal and contingency printing, start and end tags, and PJL header and footer text. Each
 * member has an explicit, mostly lowercase element name, so the XML must use those exact names to
 * bind.
 */
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Job
{
    #region MDFeFormularyConfigXmlVO

    [XmlRoot("formularyMDFe")]
    public class MDFeFormularyConfigXmlVO
    {
        /// <summary>
        /// Creates Fields so a new instance can be filled in directly.
        /// </summary>
        public MDFeFormularyConfigXmlVO()
        {
            Fields = new FieldsMDFeFormularyConfigXml();
        }
        [XmlElement(ElementName = "fields")]
        public FieldsMDFeFormularyConfigXml Fields { get; set; }
    }
    #endregion

    #region FieldsMDFeFormularyConfigXml

    /// <summary>
    /// Has no constructor defaults: ids and TotalPrint are 0 and the strings are null unless the
    /// XML supplies them.
    /// </summary>
    public class FieldsMDFeFormularyConfigXml
    {
        [XmlElement(ElementName = "formularyId")]
        public long FormularyId { get; set; }
        [XmlElement(ElementName = "totalPrint")]
        public int TotalPrint { get; set; }
        [XmlElement(ElementName = "inicialtag")]
        public string InicialTag { get; set; }
        [XmlElement(ElementName = "finaltag")]
        public string FinalTag { get; set; }
        [XmlElement(ElementName = "printerid")]
        public long PrinterId { get; set; }
        [XmlElement(ElementName = "rawdata")]
        public string RawData { get; set; }
        [XmlElement(ElementName = "printercontingencyid")]
        public long PrinterContingencyId { get; set; }
        [XmlElement(ElementName = "rawdatacontingency")]
        public string RawDataContingency { get; set; }
        [XmlElement(ElementName = "pjlHeaderMDFe")]
        public string PjlHeaderMDFe { get; set; }
        [XmlElement(ElementName = "pjlFooterMDFe")]
        public string PjlFooterMDFe { get; set; }
        [XmlElement(ElementName = "contingencyFormularyId")]
        public long ContingencyFormularyId { get; set; }
    }

    #endregion
}
