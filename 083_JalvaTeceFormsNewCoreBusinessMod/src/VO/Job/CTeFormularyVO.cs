/*
 * Holds CTe formulary settings that are read from and written to XML under a formularycte root,
 * and the constructor always creates the fields element. Each numeric setting appears twice: code
 * uses an int property marked XmlIgnore, and the serializer reads and writes its string twin, so
 * an empty element loads as zero instead of failing.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Model.Util;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Job
{
    [XmlRoot("formularycte")]
    public class CTeFormularyConfigXmlVO
    {
        public CTeFormularyConfigXmlVO()
        {
            Fields = new FieldsCTeFormularyConfigXml();
        }

        [XmlElement(ElementName = "fields")]
        public FieldsCTeFormularyConfigXml Fields { get; set; }
    }

    public class FieldsCTeFormularyConfigXml
    {
        /// <summary>
        /// Empty or null text gives 0; otherwise int.Parse runs, so "12" gives 12 and non-numeric
        /// text such as "x" throws. The getter always writes the number, so an empty element is
        /// written back as 0. A missing element leaves the default of 0.
        /// </summary>
        [XmlElement(ElementName = "totalPrint")]
        public string TotalPrintString
        {
            get
            {
                return TotalPrint.ToString();
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    TotalPrint = 0;
                else
                    TotalPrint = int.Parse(value);

            }
        }

        /// <summary>
        /// Only the string twin is serialized, so setting this directly changes what the twin
        /// writes.
        /// </summary>
        [XmlIgnore]
        public int TotalPrint { get; set; }

        [XmlElement(ElementName = "inicialtag")]
        public string InicialTag { get; set; }

        [XmlElement(ElementName = "finaltag")]
        public string FinalTag { get; set; }

        private int _printerId;
        /// <summary>
        /// Uses the same mapping as TotalPrintString: an empty printerid element loads PrinterId as
        /// 0.
        /// </summary>
        [XmlElement(ElementName = "printerid")]
        public string PrinterIdString
        {
            get
            {
                return PrinterId.ToString();
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    PrinterId = 0;
                else
                    PrinterId = int.Parse(value);

            }
        }


        [XmlIgnore]
        public int PrinterId { get; set; }

        /// <summary>
        /// RawData and RawDataContingency are plain strings, stored as they come.
        /// </summary>
        [XmlElement(ElementName = "rawdata")]
        public string RawData { get; set; }

        /// <summary>
        /// Uses the same empty-to-zero mapping, here for the contingency printer id.
        /// </summary>
        [XmlElement(ElementName = "printercontingencyid")]
        public string PrinterContingencyIdString
        {
            get
            {
                return PrinterContingencyId.ToString();
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    PrinterContingencyId = 0;
                else
                    PrinterContingencyId = int.Parse(value);

            }
        }

        [XmlIgnore]
        public int PrinterContingencyId { get; set; }

        [XmlElement(ElementName = "rawdatacontingency")]
        public string RawDataContingency { get; set; }

        [XmlElement(ElementName = "pjlHeaderCTe")]
        public string PjlHeaderCTe { get; set; }

        [XmlElement(ElementName = "pjlFooterCTe")]
        public string PjlFooterCTe { get; set; }

        /// <summary>
        /// Uses the same mapping: an empty contingencyFormularyId gives
        /// ContingencyFormularySettingsId 0, and other text must parse as an int.
        /// </summary>
        [XmlElement(ElementName = "contingencyFormularyId")]
        public string ContingencyFormularySettingsIdString
        {
            get
            {
                return ContingencyFormularySettingsId.ToString();
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                    ContingencyFormularySettingsId = 0;
                else
                    ContingencyFormularySettingsId = int.Parse(value);

            }
        }


        [XmlIgnore]
        public int ContingencyFormularySettingsId { get; set; }
    }
}
