/*
 * Adds CTeOS printer names, PJL strings, driver command lists and formulary objects to the
 * inherited parameters, bound by XmlSerializer under the root element ConvertCTeOSXmlDataVO.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.Parameters
{
    [XmlRoot("ConvertCTeOSXmlDataVO")]
    public class CTeOSXmlDataParameters : AbstractXmlDataParameters
    {
        public bool IsAmbienteCentral { get; set; }
        public bool HideRemDocuments;
        public bool NotPrintDetVag;
        public string RawData = string.Empty;
        public string RawDataContingency = string.Empty;
        public string PjlHeaderCTeOS = string.Empty;
        public string PjlFooterCTeOS = string.Empty;
        public string WaterMark = string.Empty;
        public List<DriverCommand> DriverCommandsCTeOS = new List<DriverCommand>();
        public List<DriverCommand> DriverCommandsContingencyCTeOS = new List<DriverCommand>();
        public int TotalPrint;
        public string PrinterNameCTeOS;
        public string PrinterContingencyNameCTeOS;
        /// <summary>
        /// Field initializers run in the parameterless constructor that XmlSerializer uses, so
        /// these counts stay 3 and 1 when the input omits them.
        /// </summary>
        public int ContingencyTotalPrint = 3;
        public int ContingencyOffLineTotalPrint = 1;

        public FormularyCTeOS FormularyCTeOS;
        public FormularyCTeOS ContingencyFormularyCTeOS;
    }
}
