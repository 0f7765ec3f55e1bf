/*
 * Adds CTe printing settings, key strings and contingency counts to the inherited parameters,
 * bound by XmlSerializer under the root element ConvertCTeXmlDataVO.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.Parameters
{
    [XmlRoot("ConvertCTeXmlDataVO")]
    public class CTeXmlDataParameters : AbstractXmlDataParameters 
    {
        public bool IsAmbienteCentral { get; set; }
        public bool HideRemDocuments;
        public bool NotPrintDetVag;
        public string RawData = string.Empty;
        public string RawDataContingency = string.Empty;
        public string PjlHeaderCTe = string.Empty;
        public string PjlFooterCTe = string.Empty;
        public string InfCteComplxObsLineBreakerCharacters = string.Empty;
        public string WaterMark = string.Empty;

        public string PrivateKey = string.Empty;
        public string PublicKey = string.Empty;
        public string CertName = string.Empty;

        public int TotalPrint;
        public FormularyPrinter PrinterCTe { get; set; }
        public FormularyPrinter PrinterContingencyCTe { get; set; }
        /// <summary>
        /// Defaults of 3, 3, 2 and 1 survive deserialization when the matching elements are absent,
        /// because XmlSerializer builds the object through its parameterless constructor.
        /// </summary>
        public int ContingencyTotalPrint = 3;
        public int ContingencyFSDATotalPrint = 3;
        public int ContingencyGeneralEPECTotalPrint = 2;
        public int ContingencyOffLineTotalPrint = 1;
        /// <summary>
        /// Has no initializer, so it stays 0 when absent from the input.
        /// </summary>
        public int InfCteComplxObsPrintBreaker { get; set; }

        public bool AddQRCodeValue;

        public FormularyCTe FormularyCTe;
        public FormularyCTe ContingencyFormularyCTe;
    }
}
