/*
 * Adds MDFe printing, plate, QR code and line-break settings to the inherited parameters, bound by
 * XmlSerializer under the root element ConvertMDFeXmlDataVO.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.Parameters
{
    [XmlRoot("ConvertMDFeXmlDataVO")]
    public class MDFeXmlDataParameters : AbstractXmlDataParameters
    {
        public bool IsAmbienteCentral { get; set; }
        public bool HideRemDocuments;
        public bool AddRenavamToPlate;
        public bool AddValueQRCode;
        public bool NotPrintDetVag;
        public string RawData = string.Empty;
        public string RawDataContingency = string.Empty;
        public string PjlHeaderMDFe = string.Empty;
        public string PjlFooterMDFe = string.Empty;
        public string InfAdicInfCplLineBreakerCharacters = string.Empty;
        public string PrivateKey = string.Empty;
        public string PublicKey = string.Empty;
        public string CertName = string.Empty;

        public FormularyMDFe FormularyMDFe;
        public FormularyMDFe ContingencyFormularyMDFe;

        public int TotalPrint;
        /// <summary>
        /// The only contingency count here; it defaults to 3 when absent, while TotalPrint,
        /// TimeZone and InfAdicPrintBreaker default to 0.
        /// </summary>
        public int ContingencyTotalPrint = 3;
        public int TimeZone;
        public int InfAdicPrintBreaker;
        public string WaterMark = string.Empty;
        /// <summary>
        /// Properties serialized as elements alongside the public fields.
        /// </summary>
        public FormularyPrinter PrinterMDFe { get; set; }
        public FormularyPrinter PrinterContingencyMDFe { get; set; }
    }
}
