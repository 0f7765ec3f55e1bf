/*
 * Wraps job-wide settings in a JobConfig root with a single fields child, the shape TorrelioJobVO
 * uses for its ConfigXml string. FieldsJobConfigXml carries the flags, numbers and texts. Its
 * constructor supplies the non-zero defaults, which XmlSerializer keeps when an element is
 * missing. The encode type appears in XML only as an integer, through EncodeCompressTypeInt, which
 * converts to and from the JobEncodeTypeEnum property.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using JalvaTec.eForms.New.Core.Business.Model.Enum;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Job
{
    #region JobConfigXmlVO

    [XmlRoot("JobConfig")]
    public class JobConfigXmlVO
    {
        /// <summary>
        /// Fields is never null on a new instance, so callers can set values on it directly.
        /// Deserialization replaces it when the fields element is present.
        /// </summary>
        public JobConfigXmlVO()
        {
            Fields = new FieldsJobConfigXml();
        }
        [XmlElement(ElementName = "fields")]
        public FieldsJobConfigXml Fields { get; set; }
    }
    #endregion

    #region FieldsJobConfigXml

    public class FieldsJobConfigXml
    {
        /// <summary>
        /// These values survive deserialization when their elements are absent. Every member not
        /// set here keeps its type default of false, 0 or null.
        /// </summary>
        public FieldsJobConfigXml()
        {
            SVCKind = 7;
            ReconsultInterval = 10;
            ResendInterval = 20;
            SyncParalelism = 10;
            HandleResentDocumentAsStatusFinalIntegration = true;
            UseFSDA = false;
        }

        public string CertificatesAlertsEmails { get; set; }
        public bool GenerateErrorIntegrationOnSchemaFail { get; set; }
        public bool B2BOneOnOne { get; set; }
        public bool SendPdfB2bShortName { get; set; }
        public bool SimplifiedHeader { get; set; }
        public bool CalculateContingencyDate { get; set; }
        public int LotSizeEvents { get; set; }
        public int FileSizeEvents { get; set; }
        public int TimeoutEvents { get; set; }
        public bool IntegrateCancEventsAsCanc { get; set; }
        public bool UseSVC { get; set; }
        public int SVCKind { get; set; }
        public bool AutomateContingencyDocumentsGenerationSendSVC { get; set; }
        public bool AutomateNullifySVC { get; set; }
        public bool ReuseSerieAndNDocSVC { get; set; }
        public int SVCReturnTimeOut { get; set; }
        public bool AutomateCanInuSVC { get; set; }
        public bool AutomateContingencyDocumentsGenerationReturnSVC { get; set; }
        public string B2BCopyEmails { get; set; }
        public bool UseADe { get; set; }
        public bool GenerateADeIntegration { get; set; }
        public string ADeToken { get; set; }
        public int ADeContingencyOption { get; set; }
        public string ADeVersion { get; set; }
        public bool IntegrateOnlyOldCstats { get; set; }
        public bool DontIntegrateEventsCstats { get; set; }
        public bool AutomaticKnowledgeForNegatives { get; set; }
        public bool DownloadDocumentForPositiveEvents { get; set; }
        public bool IntegrateWithTORRELIOConnect { get; set; }

        public bool addvICMSSTOnEPEC { get; set; }
        public bool AddQRCodeValue { get; set; }
        public bool ValidateUFBeforeSend { get; set; }

        /// <summary>
        /// This member and the next three EPEC members use element names that start in lowercase.
        /// XmlSerializer matches names case-sensitively, so XML using the capitalized property
        /// names would not bind to them.
        /// </summary>
        [XmlElement(ElementName = "automateNullifyEPEC")]
        public bool AutomateNullifyEPEC { get; set; }

        [XmlElement(ElementName = "automateContingDocGenEpec")]
        public bool AutomateContingDocGenEpec { get; set; }

        [XmlElement(ElementName = "reuseSerieNdocEPEC")]
        public bool ReuseSerieNdocEPEC { get; set; }
        [XmlElement(ElementName = "useEPEC")]
        public bool UseEPEC { get; set; }
        public bool PrintCCe { get; set; }
        public bool SearchColdDoc { get; set; }
        public bool HandleResentDocumentAsReprint { get; set; }
        public bool HandleResentDocumentAsStatusFinalIntegration { get; set; }
        public bool SearchAutomaticallyB2BForCancel { get; set; }
        public bool SearchAutomaticallyB2BForCCe { get; set; }
        public bool UseB2BLegacyDefaultName { get; set; }
        public bool IntegrateProc { get; set; }
        public int B2BCancBodySubjectId { get; set; }
        /// <summary>
        /// Only this integer is written, under the EncodeCompressTypeID element. The setter turns
        /// the number into text and parses it as the enum, so 2 becomes "2" and then
        /// JobEncodeTypeEnum value 2. Enum.Parse accepts a numeric string even when no member has
        /// that value.
        /// </summary>
        [XmlElement(ElementName = "EncodeCompressTypeID")]
        public int EncodeCompressTypeInt
        {
            get { return (int)EncodeCompressType; }
            set { EncodeCompressType = (JobEncodeTypeEnum)System.Enum.Parse(typeof(JobEncodeTypeEnum), value.ToString()); }
        }

        /// <summary>
        /// Excluded from XML so the encode type is written only once, through
        /// EncodeCompressTypeInt. Code reads and sets this enum directly.
        /// </summary>
        [XmlIgnore]
        public JobEncodeTypeEnum EncodeCompressType { get; set; }
        public int ConnectionOfflineTime { get; set; }
        public int ReconsultInterval { get; set; }
        public int ResendInterval { get; set; }
        public bool UpdateHourOnDhEmiForEpec { get; set; }
        public bool AlwaysWaitReceptionTime { get; set; }
        public bool IntegrateSubWhenAuthorizeOrForbidContingency { get; set; }
        public bool GenerateEPECConciliationPendingIntegration { get; set; }
        /// <summary>
        /// Getter-only and fixed at true. XmlSerializer neither writes nor reads it, and no
        /// configuration value can change it.
        /// </summary>
        public bool EnableSefazUnstableControl => true;

        [XmlElement(ElementName = "SyncParalelism")]
        public int SyncParalelism { get; set; }
        public bool UseDirectPrintConfigFromOutputConn { get; set; }
        public bool IntegrateCodeBarFsda { get; set; }
        public bool ValidateSchemasDocumentsBeforeSend { get; set; }
        public bool AutomateIfOnlySvcIsActive { get; set; }
        public bool AddRenavamToPlate { get; set; }
        public bool RemoveSpecialAndAccentedCharacters { get; set; }
        public bool CreateUserForVeicProp { get; set; }
        public bool CreateUserForRem { get; set; }
        public bool CreateUserForExped { get; set; }
        public bool CreateUserForReceb { get; set; }
        public bool CreateUserForDest { get; set; }
        public string InfAdicInfCplLineBreakerCharacters { get; set; }
        public bool AddRastroToInfAdProd { get; set; }
        public string LogoId { get; set; }
        public string InfCteComplxObsLineBreakerCharacters { get; set; }
        public bool UseFSDA { get; set; }
        public bool SendDeliveryReceiptImageByB2B { get; set; }
        public string EpecContingencySeries { get; set; }
        public bool TORRELIOSpaceDataAnalysis { get; set; }
        public bool UseOffline { get; set; }
    }

    #endregion
}
