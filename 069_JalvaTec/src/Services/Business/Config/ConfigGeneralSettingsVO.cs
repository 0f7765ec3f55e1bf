/*
 * Holds general application settings as a mutable property bag with no behaviour of its own;
 * callers read and set the public properties directly. The constructor seeds defaults for most
 * properties, so a new instance already carries usable values for printing, contingency, server
 * and cache settings.
 */
using JalvaTec.eForms.VO.Util;
using System;

namespace JalvaTec.Services.Business.Config
{
    public class ConfigGeneralSettingsVO
    {
        public bool AbortConfirmImpression { get; set; }
        public int AbortConfirmImpressionTimeOut { get; set; }
        public int PortImpressionControl { get; set; }
        public bool PrintDocWithContingencyEmissionType { get; set; }
        public bool KeepRepository { get; set; }
        public string ServerName { get; set; }
        public string EnviromentName { get; set; }
        public string LinkeMonitor { get; set; }
        public string LinkColdWeb { get; set; }
        /// <summary>
        /// Print counts per document type and contingency mode. The constructor sets NFe to 2 for
        /// FSDA and 1 for EPEC, CTe to 3, 2 and 1 for FSDA, EPEC and offline, and MDFe to 2.
        /// </summary>
        public int ContingencyFSDATotalPrintNFe { get; set; }
        public int ContingencyEPECTotalPrintNFe { get; set; }
        public int ContingencyFSDATotalPrintCTe { get; set; }
        public int ContingencyEPECTotalPrintCTe { get; set; }
        public int ContingencyOffLineTotalPrintCTe { get; set; }
        public int ContingencyTotalPrintMDFe { get; set; }
        public bool UseEformsDocSearch { get; set; }
        public bool StoreSefazServiceStatus { get; set; }
        public bool InsertStatusPrintedDocument { get; set; }
        public bool RequirePrinterSelection { get; set; }
        public bool UseEventReason { get; set; }
        public bool RemoveCDATAInfAdProd { get; set; }
        public bool UseValidateSchemasDocumentsBeforeSend { get; set; }
        public bool UseLinkNewseMonitor { get; set; }
        public string LinkNewseMonitor { get; set; }
        public string MessagemToolTipNewseMonitor { get; set; }
        /// <summary>
        /// Host and port in a single string; the default points at port 6379 on the local machine.
        /// </summary>
        public String RedisAddress { get; set; }
        public int CacheUpdateInterval { get; set; }

        /// <summary>
        /// Properties not assigned here keep C# defaults: null for EnviromentName, LinkeMonitor,
        /// LinkColdWeb, LinkNewseMonitor and MessagemToolTipNewseMonitor, and false for the
        /// remaining booleans. Code that reads those strings must handle null.
        /// </summary>
        public ConfigGeneralSettingsVO()
        {
            UseEformsDocSearch = false;
            ContingencyTotalPrintMDFe = 2;
            StoreSefazServiceStatus = false;
            ContingencyFSDATotalPrintCTe = 3;
            ContingencyEPECTotalPrintCTe = 2;
            ContingencyOffLineTotalPrintCTe = 1;
            ContingencyFSDATotalPrintNFe = 2;
            ContingencyEPECTotalPrintNFe = 1;
            ServerName = "SERVIDOR250";
            KeepRepository = true;
            PortImpressionControl = 4195;
            AbortConfirmImpressionTimeOut = 30;
            AbortConfirmImpression = false;
            InsertStatusPrintedDocument = false;
            RequirePrinterSelection = false;
            UseEventReason = false;
            UseValidateSchemasDocumentsBeforeSend = false;
            RedisAddress = "localhost:6379";
            CacheUpdateInterval = 60;
        }

    }
}
