/*
 * Holds print settings as serialized ids together with the objects loaded from them, which are
 * excluded from XML. There are format field ids for NF-e, CT-e, CT-e OS and MDF-e, and logo ids
 * for these plus their entry variants. LoadFormatFields and LoadLogos fetch each object from its
 * service through ConnectorServiceFactory. Until those calls run, every XmlIgnore property stays
 * null, and only ids above zero are ever looked up.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.VO.Logo;
using JalvaTec.eForms.VO.Util;
using System.Xml.Serialization;

namespace JalvaTec.eForms.Services.Business.Config
{
    public class ConfigPrintVO
    {
        public long FormatFieldsIdNFe { get; set; }
        public long FormatFieldsIdCTe { get; set; }
        public long FormatFieldsIdCTeOS { get; set; }
        public long FormatFieldsIdMDFe { get; set; }

        public long LogotipoIdNFe { get; set; }
        public long LogotipoIdEntryNFe { get; set; }
        public long LogotipoIdCTe { get; set; }
        public long LogotipoIdEntryCTe { get; set; }
        public long LogotipoIdEntryCTeOS { get; set; }
        public long LogotipoIdMDFe { get; set; }
        public long LogotipoIdEntryMDFe { get; set; }

        /// <summary>
        /// Filled only by LoadFormatFields; only FormatFieldsIdNFe reaches the XML.
        /// </summary>
        [XmlIgnore()]
        public JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.FormatFields FormatFieldsNFe { get; set; }

        [XmlIgnore()]
        public JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.FormatFields FormatFieldsCTe { get; set; }

        [XmlIgnore()]
        public JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.FormatFields FormatFieldsCTeOS { get; set; }

        [XmlIgnore()]
        public JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.FormatFields FormatFieldsMDFe { get; set; }


        /// <summary>
        /// Filled only by LoadLogos from LogotipoIdNFe; the same holds for each logo property below
        /// with its own id.
        /// </summary>
        [XmlIgnore()]
        public LogoVO LogotipoNFe { get; set; }

        [XmlIgnore()]
        public LogoVO LogotipoEntryNFe { get; set; }

        [XmlIgnore()]
        public LogoVO LogotipoCTe { get; set; }

        [XmlIgnore()]
        public LogoVO LogotipoEntryCTe { get; set; }

        [XmlIgnore()]
        public LogoVO LogotipoEntryCTeOS { get; set; }

        [XmlIgnore()]
        public LogoVO LogotipoMDFe { get; set; }

        [XmlIgnore()]
        public LogoVO LogotipoEntryMDFe { get; set; }

        /// <summary>
        /// Reprint text, which the constructor sets to REIMPRESSÃO.
        /// </summary>
        public string MsgRePrint { get; set; }
        public bool RemoveCDATAInfAdProd { get; set; }

        public ConfigPrintVO()
        {
            this.MsgRePrint = "REIMPRESSÃO";
        }

        /// <summary>
        /// An id of zero or less is skipped and its property is left as it was. A cleared id
        /// therefore does not clear an object loaded by an earlier call.
        /// </summary>
        public void LoadFormatFields()
        {
            // The factory result is cast to IFormatFieldsService; the cast throws if the
            // registered service has another type.
            var service = (JalvaTec.eForms.Services.Business.FormatFields.IFormatFieldsService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.FormatFields);

            if (FormatFieldsIdNFe > 0) FormatFieldsNFe = service.FindFormatFieldsById(FormatFieldsIdNFe);
            if (FormatFieldsIdCTe > 0) FormatFieldsCTe = service.FindFormatFieldsById(FormatFieldsIdCTe);
            if (FormatFieldsIdCTeOS > 0) FormatFieldsCTeOS = service.FindFormatFieldsById(FormatFieldsIdCTeOS);
            if (FormatFieldsIdMDFe > 0) FormatFieldsMDFe = service.FindFormatFieldsById(FormatFieldsIdMDFe);
        }

        /// <summary>
        /// Follows the same rule as LoadFormatFields for seven logo ids. CT-e OS has only an entry
        /// logo, with no outgoing one.
        /// </summary>
        public void LoadLogos()
        {
            var service = (JalvaTec.eForms.Services.Business.Logos.ILogoService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.LogoService);

            if (LogotipoIdNFe > 0) LogotipoNFe = service.GetLogoById(LogotipoIdNFe);
            if (LogotipoIdEntryNFe > 0) LogotipoEntryNFe = service.GetLogoById(LogotipoIdEntryNFe);
            if (LogotipoIdCTe > 0) LogotipoCTe = service.GetLogoById(LogotipoIdCTe);
            if (LogotipoIdEntryCTe > 0) LogotipoEntryCTe = service.GetLogoById(LogotipoIdEntryCTe);
            if (LogotipoIdEntryCTeOS > 0) LogotipoEntryCTeOS = service.GetLogoById(LogotipoIdEntryCTeOS);
            if (LogotipoIdMDFe > 0) LogotipoMDFe = service.GetLogoById(LogotipoIdMDFe);
            if (LogotipoIdEntryMDFe > 0) LogotipoEntryMDFe = service.GetLogoById(LogotipoIdEntryMDFe);
        }
    }
}
