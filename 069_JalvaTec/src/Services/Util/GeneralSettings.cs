/*
 * Holds the process-wide configuration sections and serves them through a lock-guarded singleton.
 * Load fetches each section from IConfigService and substitutes a default object whenever the
 * stored one is null. It also prepares print, datacenter and Cold data, syncs the license package
 * config and looks up the alert e-mail account. Instance hands out a lazily created object that
 * has not run Load, while UpdateInstance swaps in a replacement and pushes its conversion
 * separator to the TxtToXml transformer. The static _lockObject guards both the instance and the
 * cached fixable cstat list.
 */
using System;
using System.Xml.Serialization;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.Services.Business.SELDERIX;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Email;
using JalvaTec.Core;
using JalvaTec.Util.Log;
using System.Collections.Generic;
using JalvaTec.eForms.VO.Config;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;

namespace JalvaTec.Services.Util
{
    public sealed class GeneralSettings
    {
        #region Properties

        public ConfigB2BVO B2BConfig { get; set; }
	    public ConfigDFeVO DFeConfig { get; set; }
        public ConfigGeneralSettingsVO GeneralSettingsConfig { get; set; }
        public ConfigADeVO ADeConfig { get; set; }
        public ConfigConversionParametersVO ConversionParametersConfig { get; set; }
        public ConfigDatacenterVO DatacenterConnectionConfig { get; set; }
        public ConfigPrintVO PrintConfig { get; set; }
        public ConfigColdVO ColdConfig { get; set; }
        public ConfigEntryDocumentsVO EntryDocumentsConfig { get; set; }
        public ConfigContingencyVO ContingencyConfig { get; set; }
        public ConfigRemotePrintVO RemotePrintConfig { get; set; }
        public ConfigAutomaticReprocessingVO AutomaticReprocessingConfig { get; set; }
        public EmailAccountVO TimeoutAlertEmailAccount { get; set; }
        public ConfigFrontEndVO FrontEndConfig { get; set; }
        public ConfigCertificatesVO CertificatesConfig { get; set; }
        public ConfigNumberFailureVO NumberFailureConfig { get; set; }
        public ConfigCentralVO CentralConfig { get; set; }
        public ConfigPixVO PixConfig { get; set; }
        /// <summary>
        /// Static, like its timestamp, so the cache survives UpdateInstance swapping the instance.
        /// </summary>
        private static List<FixableCstatVO> _fixableCstatList;
        /// <summary>
        /// Resolved from the connector factory when each GeneralSettings object is constructed.
        /// </summary>
        private ISelderixService _selderixService = (ISelderixService) ConnectorServiceFactory.Instance.GetService(ServiceConst.Selderix);
        /// <summary>
        /// Fixed at 30000 and not taken from any loaded section.
        /// </summary>
        public int WSTimeOut { get; } = 30000;
        private static object _lockObject = new object();
        private static DateTime _lastFixedCstatDbRead = DateTime.MinValue;

        public List<FixableCstatVO> FixableCstats
        {
            get
            {
                lock (_lockObject)
                {
                    // The list is refetched at most once every five minutes, and only in SELDERIX
                    // mode with the second front-end model. Otherwise the last cached list is
                    // returned, which is null if it was never fetched. FrontEndConfig is only read
                    // when IsSELDERIX is true, so in that mode Load must have run first.
                    if (RegConfig.Instance.IsSELDERIX && FrontEndConfig.UseFrontEndSecondModel && _lastFixedCstatDbRead < DateTime.Now.AddMinutes(-5))
                    {
                    
                        // If this call throws, the timestamp below is not updated, so the next
                        // read tries again. The fetch runs while _lockObject is held, which also
                        // holds off Instance and UpdateInstance.
                        _fixableCstatList = _selderixService.FindAllFixableCstats();
                        _lastFixedCstatDbRead = DateTime.Now;
                    }

                    return _fixableCstatList;
                }
           }
        }
        #endregion

        #region Singleton

        private static GeneralSettings _instance;

        public static GeneralSettings Instance
        {
            get
            {
                lock (_lockObject)
                {
                    // An object created here has every section null until Load runs on it.
                    return _instance ?? (_instance = new GeneralSettings());
                }
            }
        }

        /// <summary>
        /// The replacement must have ConversionParametersConfig set, since its Separator is read
        /// immediately. The static TxtToXml separator is updated under the same lock as the swap.
        /// </summary>
        public static void UpdateInstance(GeneralSettings generalSettings)
        {
            lock (_lockObject)
            {
                _instance = generalSettings;
                eForms.DataServices.ConvertData.TransformEngines.TxtToXml.AbstractTransformToXml.Separator = _instance.ConversionParametersConfig.Separator;
            }
        }

        #endregion constructor

        public GeneralSettings(){}

        /// <summary>
        /// Each GetConfig result falls back to a new default VO when null, so the sections read
        /// outside the try blocks are non-null after Load returns. Exceptions from those reads
        /// propagate; only the datacenter, Cold and e-mail blocks below swallow theirs.
        /// </summary>
        public void Load()
        {
            IConfigService configService = (IConfigService) ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);

            GeneralSettingsConfig = configService.GetConfig<ConfigGeneralSettingsVO>(ParametersType.ParametersGeneralSettings) ?? new ConfigGeneralSettingsVO();

            B2BConfig = configService.GetConfig<ConfigB2BVO>(ParametersType.ParametersB2B) ?? new ConfigB2BVO();

            DFeConfig = configService.GetConfig<ConfigDFeVO>(ParametersType.ParametersDFe) ?? new ConfigDFeVO();

            EntryDocumentsConfig = configService.GetConfig<ConfigEntryDocumentsVO>(ParametersType.ParametersEntryDocuments) ?? new ConfigEntryDocumentsVO();

            ContingencyConfig = configService.GetConfig<ConfigContingencyVO>(ParametersType.ParametersContingency) ?? new ConfigContingencyVO();

            RemotePrintConfig = configService.GetConfig<ConfigRemotePrintVO>(ParametersType.ParametersRemotePrint) ?? new ConfigRemotePrintVO();

            AutomaticReprocessingConfig = configService.GetConfig<ConfigAutomaticReprocessingVO>(ParametersType.ParametersAutomaticReprocessing) ?? new ConfigAutomaticReprocessingVO();

            ConversionParametersConfig = configService.GetConfig<ConfigConversionParametersVO>(ParametersType.ParametersConversion) ?? new ConfigConversionParametersVO();

            // Set right after ConversionParametersConfig is fetched, so the TxtToXml transformer
            // uses the freshly loaded separator, as UpdateInstance also does.
            eForms.DataServices.ConvertData.TransformEngines.TxtToXml.AbstractTransformToXml.Separator = ConversionParametersConfig.Separator;

            ADeConfig = configService.GetConfig<ConfigADeVO>(ParametersType.ParametersADe) ?? new ConfigADeVO();

            PrintConfig = configService.GetConfig<ConfigPrintVO>(ParametersType.ParametersPrint) ?? new ConfigPrintVO();

            // Format fields and logos are loaded right after the print section is fetched,
            // including when it is the default object.
            PrintConfig.LoadFormatFields();
            PrintConfig.LoadLogos();

            FrontEndConfig = configService.GetConfig<ConfigFrontEndVO>(ParametersType.ParametersFrontEnd) ?? new ConfigFrontEndVO();

            CertificatesConfig = configService.GetConfig<ConfigCertificatesVO>(ParametersType.ParametersCertificates) ?? new ConfigCertificatesVO();

            NumberFailureConfig = configService.GetConfig<ConfigNumberFailureVO>(ParametersType.ParametersNumberFailure) ?? new ConfigNumberFailureVO();

            CentralConfig = configService.GetConfig<ConfigCentralVO>(ParametersType.ParameterCentral) ?? new ConfigCentralVO();
            
            PixConfig = configService.GetConfig<ConfigPixVO>(ParametersType.ParameterPix) ?? new ConfigPixVO();

            XmlDataService.SetLogger(LogFactory.Instance.GetLogger(LogFactory.XmlData));


            //ADicionando o pacote de licenças
            var packageConfigVO = new ConfigLicensePackageVO(true);

            // The license package built with the argument true is compared with the stored one and
            // written back only when they differ, so a load with an unchanged package issues no
            // update.
            if (!packageConfigVO.IsEqual(configService.GetConfig<ConfigLicensePackageVO>(ParametersType.ParametersLicensePackageConfig)))
                configService.UpdateConfig(ParametersType.ParametersLicensePackageConfig, packageConfigVO);


            // Failures here are swallowed. If GetConfig throws, the section keeps its previous
            // value, which is null on a fresh object. If MountConnectionString throws, the section
            // is set but its connection string may not be built.
            try
            {
                DatacenterConnectionConfig = configService.GetConfig<ConfigDatacenterVO>(ParametersType.ParametersDatacenter) ?? new ConfigDatacenterVO();
                DatacenterConnectionConfig.MountConnectionString();
            }
            catch
            {}

            try
            {
                // Same pattern for Cold: any exception, including one from the nested
                // FileGeneratorDabaseConnection, is dropped and Load continues.
                ColdConfig = configService.GetConfig<ConfigColdVO>(ParametersType.ParametersCold) ?? new ConfigColdVO();
                ColdConfig.FileGeneratorDabaseConnection.MountConnectionString();
            }
            catch
            {}

            // The account lookup runs only with a non-empty alert address and an EmailAccountID
            // above -1. Lookup failures are swallowed, and TimeoutAlertEmailAccount then keeps its
            // previous value.
            if (!string.IsNullOrEmpty(RegConfig.Instance.AlertEmailAddress) && RegConfig.Instance.EmailAccountID > -1)
            {
                try
                {
                    var emailService = (IEmailService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Email);
                    TimeoutAlertEmailAccount = emailService.FindEmailAccountById((int)RegConfig.Instance.EmailAccountID);
                }
                catch{}

            }
        }
    }
}
