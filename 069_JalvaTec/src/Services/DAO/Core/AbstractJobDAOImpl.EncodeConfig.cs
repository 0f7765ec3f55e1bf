/*
 * Turns a job value object into the XML text stored as that job's configuration, as one part of a
 * partial DAO class. The single method works in three stages. First it declares a local for every
 * setting, each with a default. Then it overwrites those locals from whichever job subtype it
 * receives. Finally it writes every local out in a fixed order. Because reading and writing are
 * separate, most elements appear for every job type and hold defaults where a subtype has no such
 * setting. GeneralSettings.Instance.CentralConfig.IsCentralAmbient is read twice and decides two
 * MDFe-only values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;

namespace JalvaTec.Services.DAO.Core
{
    public abstract partial class AbstractJobDAOImpl : AbstractDAOImpl
    {
        /// <summary>
        /// Builds the XML stored for a job: a JobConfig root holding a single fields element.
        /// Inside fields come the scalar settings, then the CNPJ, CPF and DFe CNPJ lists. Values
        /// come from whichever job subtype objTorrelioJob is. Element names and casing are matched
        /// exactly when the XML is read back, so they must not be renamed. Booleans are written
        /// with bool.ToString, as True or False.
        /// </summary>
        public string EncodeJobConfigXml(TorrelioJobVO objTorrelioJob)
        {
            // The three lists start empty and are replaced only by the NFe and MDFe branches
            // below; MDFe replaces the DFe list only in the central ambient. Every other job type
            // still gets the CNPJList, CPFList and DFeCNPJList wrappers, with no children. A list
            // taken from the job replaces the empty one by reference. The loops at the end then
            // need it non-null, since foreach over a null list throws NullReferenceException.
            List<string> cnpjList = new List<string>();
            List<string> cpfList = new List<string>();
            List<string> dfeCnpjList = new List<string>();
            // The XmlTextWriter buffers into this StringWriter, whose text becomes the return
            // value once the writer is closed at the end.
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter tw = new XmlTextWriter(stringWriter);
            // Indented formatting puts each element on its own line with nesting indentation. No
            // WriteStartDocument call is made, so the returned text has no XML declaration and
            // begins directly with the JobConfig start tag.
            tw.Formatting = Formatting.Indented;

            // JobConfig stays open until the two closing calls at the end, with fields nested
            // inside it, so every element written before those calls lands inside fields, the
            // lists included.
            tw.WriteStartElement("JobConfig");
            tw.WriteStartElement("fields");

            // CertificatesAlertsEmails, and later B2BCopyEmails, are read straight from the base
            // job type, so they are written for every subtype. This is also the first member
            // access on objTorrelioJob, so a null job fails here with a NullReferenceException and
            // nothing is returned. A null email string is written as an empty element.
            tw.WriteElementString("CertificatesAlertsEmails",
                objTorrelioJob.CertificatesAlertsEmails);

            // Every setting the XML can carry starts here as a local with its default. The default
            // reaches the output whenever no branch below assigns the local, which is how a
            // setting that does not apply to a subtype is still written. For example, a
            // TorrelioEntryCTeJobVO never touches useSVC, so it writes UseSVC as False.
            string adeToken = string.Empty;
            string infCteComplxObsLineBreakerCharacters = string.Empty;
            int aDeContingencyOptioOrdenal = 0;
            int infCteComplxObsPrintBreaker = 0;
            int infCteComplxObsPrintBreakerLandscape = 0;
            string ADeVersion = string.Empty;
            string logoId = null;
            string infAdicInfCplLineBreakerCharacters = string.Empty;
            int infAdicPrintBreaker = 0;
            int infAdicPrintBreakerLandscape = 0;
            int dynamicLandscapeFieldId = 0;
            int itemsDuplicatePage1 = 0;
            int itemsDuplicatePage2 = 0;
            int itemsDuplicateLandscapePage1 = 0;
            int itemsDuplicateLandscapePage2 = 0;
            // syncParalelismAmount starts at 10 rather than 0. The NFe, MDFe and CTe branches
            // replace it with the job's SyncParalelism, while the entry and form jobs write 10.
            int syncParalelismAmount = 10;

            bool remotePrintPackageGenerated = false;
            bool generateErrorIntegrationOnSchemaFail = false;
            bool b2bOneOnOne = false;
            bool simplifiedHeader = false;
            bool handleResentDocumentAsReprint = false;
            bool handleResentDocumentAsStatusFinalIntegration = false;
            bool sendPdfB2bShortName = false;
            bool useDirectPrintConfigFromOutputConn = false;
            bool validateSchemasDocumentsBeforeSend = false;
            bool generateDateHour = false;
            bool dontModifyInfCpl = false;
            bool validateUFBeforeSend = false;
            bool integrateProc = false;
            bool integrateProcEvt = false;

            bool calculateContingencyDate = false;
            bool waitPendingCancOrCloseEvents = false;
            bool waitCancOrCloseEvents = false;
            bool createUserForVeicProp = false;
            bool addRenavamToPlate = false;
            bool addQrCodeValue = false;
            bool useADe = false;

            bool useSVC = false;
            bool blockSendWithoutPix = false;
            bool automateContingencyDocumentsGenerationSendSVC = false;
            bool automateNullifySVC = false;
            bool reuseSerieAndNDocSVC = false;
            int SVCReturnTimeOut = 0;
            bool automateCanInuSVC = false;
            bool automateContingencyDocumentsGenerationReturnSVC = false;
            // SVCKind defaults to 7. Only the NFe and CTe branches set it, through Convert.ToInt32
            // on the job's SvcKind, so every other job type writes 7.
            int SVCKind = 7;
            bool dontIntegrateEventsCstats = false;
            bool IntegrateOnlyOldCstats = false;
            bool automaticKnowledgeForNegatives = false;
            bool downloadDocumentForPositiveEvents = false;
            // encodeCompressId keeps 3 only for a job that matches none of the subtype branches.
            // Each of the seven branches sets it from EncodeCompressType through Convert.ToInt32.
            int encodeCompressId = 3;
            bool printCCe = false;
            bool printPortal = false;
            bool addFCPInfCpl = false;
            bool deliveryProhibited = false;
            bool integrateWithTORRELIOConnect = false;
            bool integrateManifestResend = false;
            bool automateNullifyEPEC = false;
            bool automateContingDocGenEpec = false;
            bool reuseSerieAndNDocEPEC = false;
            bool useEPEC = false;
            bool searchColdDoc = false;
            bool useOffline = false;

            bool compareAccessKeyWithInfNfe = false;
            bool printOriginaryDoc = false;
            bool constrastCNPJCPFSerieNumberDoc = false;
            string wSAuditorReceipt = string.Empty;
            string auditorUser = string.Empty;
            string auditorPassword = string.Empty;
            bool createNewColdUserAutomatic = false;
            bool blockDocumentWithInconsistencies = false;
            int AuditorNFeContingencyOptionOrdenal = 0;
            bool useB2BLegacyDefaultName = false;
            bool automatedb2bCanc = false;
            bool automatedb2bCCe = false;
            bool useEmailDestForSendB2B = false;
            bool sendDeliveryReceiptImageByB2B = false;
            // active defaults to true and only the NFe branch reads the job's Active, so every
            // other job type writes Active as True.
            bool active = true;
            bool generateEPECConciliationPendingIntegration = false;

            bool generateADeIntegration = false;

            int LotSizeEvents = 0;
            int FileSizeEvents = 0;
            int TimeOutEvents = 0;
            int ERPState = 0;
            int b2bCancBodySubjectId = 0;
            int b2bTicketBodySubjectId = 0;
            // ReconsultInterval and ResendInterval default to 10 and 20, and only the NFe and CTe
            // branches overwrite them. An MDFe job, for example, writes ReconsultInterval 10 and
            // ResendInterval 20.
            int ReconsultInterval = 10;
            int ResendInterval = 20;
            int ConnectionOfflineTime = 0;

            bool integrateCancEventsAsCanc = false;
            bool IntegrateSubWhenAuthorizeOrForbidContingency = false;
            bool fileEnvAsPrintBatch = false;
            bool reduceInfAdFiscoTag = false;
            bool removeSpecialCharacters = false;
            bool replicateNfciToInfAdProd = false;
            bool addRastroToInfAdProd = false;

            bool integrateCodeBarFSDA = false;
            bool updateHourOnDhEmiForEpec = false;
            bool alwaysWaitReceptionTime = false;
            bool processB2BInContingency = false;
            int epecTotalPrint = 0;
            bool useFSDA = false;
            bool createUserForRem = false;
            bool createUserForExped = false;
            bool createUserForReceb = false;
            bool createUserForDest = false;
            bool addvICMSSTOnEPEC = false;
            bool agroupProductLots = false;
            bool orderItemsAlphabetically = false;
            bool torrelioSpaceDataAnalysis = false;
            bool torrelioSpaceFinancialReconciliation = false;
            bool blockCanInuUntilEpecSync = false;
            // enableSefazUnstableControl is, with active, one of the two flags that start as true.
            // Only the NFe and CTe branches replace it.
            bool enableSefazUnstableControl = true;
            string epecContingencySeries = String.Empty;
            bool addDadosAdicToIntegrations = false;
            bool dHBusinessOperationOnAutomateIfSvcOnly = false;
            bool printDAMDFeInPortrait = false;


            // This check stands apart from the if/else-if chain below, so these values are read
            // whenever the job is a TORRELIOEletronicJobVO, whichever branch of that chain also
            // runs. A job that fails this check writes False for each of these flags.
            if (objTorrelioJob is TORRELIOEletronicJobVO)
            {
                remotePrintPackageGenerated = ((TORRELIOEletronicJobVO)objTorrelioJob).RemotePrintPackageGenerated;
                generateErrorIntegrationOnSchemaFail = ((TORRELIOEletronicJobVO)objTorrelioJob).GenerateErrorIntegrationOnSchemaFail;
                b2bOneOnOne = ((TORRELIOEletronicJobVO)objTorrelioJob).SendB2BOneToOne;
                simplifiedHeader = ((TORRELIOEletronicJobVO)objTorrelioJob).SimplifiedHeader;
                handleResentDocumentAsReprint = ((TORRELIOEletronicJobVO)objTorrelioJob).HandleResentDocumentAsReprint;
                handleResentDocumentAsStatusFinalIntegration = ((TORRELIOEletronicJobVO)objTorrelioJob).HandleResentDocumentAsStatusFinalIntegration;
                sendPdfB2bShortName = ((TORRELIOEletronicJobVO)objTorrelioJob).SendPdfB2bShortName;
                useDirectPrintConfigFromOutputConn = ((TORRELIOEletronicJobVO)objTorrelioJob).UseDirectPrintConfigFromOutputConn;
                validateSchemasDocumentsBeforeSend = ((TORRELIOEletronicJobVO)objTorrelioJob).ValidateSchemasDocumentsBeforeSend;
                generateDateHour = ((TORRELIOEletronicJobVO)objTorrelioJob).GenerateDateHour;
                dontModifyInfCpl = ((TORRELIOEletronicJobVO)objTorrelioJob).DontModifyInfCpl;
                validateUFBeforeSend = ((TORRELIOEletronicJobVO)objTorrelioJob).ValidateUFBeforeSend;
                integrateProc = ((TORRELIOEletronicJobVO)objTorrelioJob).IntegrateProc;
                integrateProcEvt = ((TORRELIOEletronicJobVO)objTorrelioJob).IntegrateProcEvt;
            }

            // The null-conditional operator makes logoId null when the job has no Logo, and the
            // LogoId element is then written empty. Otherwise it holds the Id as text. This runs
            // for every job type.
            logoId = objTorrelioJob.Logo?.Id.ToString();

            // These first flags come from the TORRELIOEletronicJobVO block just above, so they are
            // written before the subtype branch runs. That block's other flags, such as
            // HandleResentDocumentAsReprint and IntegrateProc, are written much further down. The
            // element name B2BOneOnOne differs from the job property SendB2BOneToOne that feeds
            // it.
            tw.WriteElementString("GenerateErrorIntegrationOnSchemaFail",
                generateErrorIntegrationOnSchemaFail.ToString());
            tw.WriteElementString("B2BOneOnOne",
                b2bOneOnOne.ToString());
            tw.WriteElementString("SendPdfB2bShortName",
                sendPdfB2bShortName.ToString());
            tw.WriteElementString("SimplifiedHeader",
                simplifiedHeader.ToString());
            tw.WriteElementString("RemotePrintPackageGenerated",
                remotePrintPackageGenerated.ToString());
            tw.WriteElementString("UseDirectPrintConfigFromOutputConn",
                useDirectPrintConfigFromOutputConn.ToString());
            tw.WriteElementString("ValidateSchemasDocumentsBeforeSend",
                validateSchemasDocumentsBeforeSend.ToString());
            tw.WriteElementString("GenerateDateHour",
                generateDateHour.ToString());
            tw.WriteElementString("DontModifyInfCpl",
                dontModifyInfCpl.ToString());
            tw.WriteElementString("ValidateUFBeforeSend",
                validateUFBeforeSend.ToString());
            tw.WriteElementString("LogoId",
                logoId);

            // Only the first subtype test that matches runs, so an object passing more than one
            // test gets only the earlier branch's values. A job matching none keeps every default
            // apart from the base-type values read outside the chain. Branches overlap in which
            // locals they set, for example dontIntegrateEventsCstats or epecTotalPrint, and the
            // write step below cannot tell which branch filled a local.
            if (objTorrelioJob is TorrelioNfeJobVO)
            {
                // The NFe branch sets the widest range of locals. It alone sets the auditor
                // settings and the item duplication counts. It shares the lot, file and timeout
                // sizes with the entry branches.
                LotSizeEvents = (objTorrelioJob as TorrelioNfeJobVO).LotSizeEvents;
                FileSizeEvents = (objTorrelioJob as TorrelioNfeJobVO).FileSizeEvents;
                TimeOutEvents = (objTorrelioJob as TorrelioNfeJobVO).TimeOutEvents;
                integrateCancEventsAsCanc = (objTorrelioJob as TorrelioNfeJobVO).IntegrateCancEventsAsCanc;
                printPortal = (objTorrelioJob as TorrelioNfeJobVO).PrintPortal;
                addFCPInfCpl = (objTorrelioJob as TorrelioNfeJobVO).AddFCPInfCpl;
                deliveryProhibited = (objTorrelioJob as TorrelioNfeJobVO).DeliveryProhibited;
                // EncodeCompressType is read through the base type and converted with
                // Convert.ToInt32, so EncodeCompressTypeID carries its numeric value.
                encodeCompressId = Convert.ToInt32(objTorrelioJob.EncodeCompressType);

                #region SVC

                useSVC = (objTorrelioJob as TorrelioNfeJobVO).UseSVC;
                blockSendWithoutPix = (objTorrelioJob as TorrelioNfeJobVO).BlockSendWithoutPix;
                // SvcKind is converted to its integer value, replacing the default 7 that job
                // types outside the NFe and CTe branches write.
                SVCKind = Convert.ToInt32((objTorrelioJob as TorrelioNfeJobVO).SvcKind);
                automateContingencyDocumentsGenerationSendSVC = (objTorrelioJob as TorrelioNfeJobVO).AutomateContingencyDocumentsGenerationSendSVC;
                automateNullifySVC = (objTorrelioJob as TorrelioNfeJobVO).AutomateNullifySVC;
                reuseSerieAndNDocSVC = (objTorrelioJob as TorrelioNfeJobVO).ReuseSerieAndNDocSVC;
                SVCReturnTimeOut = (objTorrelioJob as TorrelioNfeJobVO).SVCReturnTimeOut;
                automateCanInuSVC = (objTorrelioJob as TorrelioNfeJobVO).AutomateCanInuSVC;
                automateContingencyDocumentsGenerationReturnSVC = (objTorrelioJob as TorrelioNfeJobVO).AutomateContingencyDocumentsGenerationReturnSVC;

                #endregion

                epecTotalPrint = (objTorrelioJob as TorrelioNfeJobVO).ContingencyEPECTotalPrint;
                printCCe = (objTorrelioJob as TorrelioNfeJobVO).PrintCCe;
                dontIntegrateEventsCstats = (objTorrelioJob as TorrelioNfeJobVO).DontIntegrateEventsCstats;
                IntegrateOnlyOldCstats = (objTorrelioJob as TorrelioNfeJobVO).IntegrateOnlyOldCstats;
                // The job's UseAuditorNFe is held in compareAccessKeyWithInfNfe and written back
                // under the UseAuditorNFe element name. The local's name therefore does not match
                // the element it feeds.
                compareAccessKeyWithInfNfe = (objTorrelioJob as TorrelioNfeJobVO).UseAuditorNFe;
                // The auditor receipt, user and password strings are copied as they are. The
                // writer only applies XML text escaping, such as turning an ampersand into an
                // entity, and null strings become empty elements.
                wSAuditorReceipt = (objTorrelioJob as TorrelioNfeJobVO).WSAuditorReceipt;
                auditorUser = (objTorrelioJob as TorrelioNfeJobVO).AuditorUser;
                auditorPassword = (objTorrelioJob as TorrelioNfeJobVO).AuditorPassword;
                blockDocumentWithInconsistencies = (objTorrelioJob as TorrelioNfeJobVO).AuditorNFeBlockDocumentWithInconsistencies;
                // The contingency option is stored as the result of calling GetHashCode on it and
                // turned into text at write time. The CTe branch does the same for
                // ADeContingencyOption.
                AuditorNFeContingencyOptionOrdenal = (objTorrelioJob as TorrelioNfeJobVO).AuditorNFeContingencyOption.GetHashCode();
                ERPState = (objTorrelioJob as TorrelioNfeJobVO).ERPState;
                automateNullifyEPEC = (objTorrelioJob as TorrelioNfeJobVO).AutomateNullifyEPEC;
                automateContingDocGenEpec = (objTorrelioJob as TorrelioNfeJobVO).AutomateAlternativeContingencyDocumentsGenerationEPEC;
                reuseSerieAndNDocEPEC = (objTorrelioJob as TorrelioNfeJobVO).ReuseSerieAndNDocEPEC;
                useEPEC = (objTorrelioJob as TorrelioNfeJobVO).UseEPEC;
                automatedb2bCanc = (objTorrelioJob as TorrelioNfeJobVO).SearchAutomaticallyB2BForCancel;
                automatedb2bCCe = (objTorrelioJob as TorrelioNfeJobVO).SearchAutomaticallyB2BForCCe;
                useB2BLegacyDefaultName = (objTorrelioJob as TorrelioNfeJobVO).UseB2BLegacyDefaultName;
                useEmailDestForSendB2B = (objTorrelioJob as TorrelioNfeJobVO).UseEmailDestForSendB2B;
                active = (objTorrelioJob as TorrelioNfeJobVO).Active;
                createNewColdUserAutomatic = (objTorrelioJob as TorrelioNfeJobVO).CreateNewColdUserAutomatic;
                generateEPECConciliationPendingIntegration = (objTorrelioJob as TorrelioNfeJobVO).GenerateEPECConciliationPendingIntegration;
                // ReconsultInterval, ResendInterval and ConnectionOfflineTime replace their
                // defaults here. ConnectionOfflineTime is also read by the MDFe and CTe branches,
                // while the two intervals are read only here and in the CTe branch.
                ReconsultInterval = (objTorrelioJob as TorrelioNfeJobVO).ReconsultInterval;
                ResendInterval = (objTorrelioJob as TorrelioNfeJobVO).ResendInterval;
                ConnectionOfflineTime = (objTorrelioJob as TorrelioNfeJobVO).ConnectionOfflineTime;
                fileEnvAsPrintBatch = (objTorrelioJob as TorrelioNfeJobVO).FileEnvAsPrintBatch;
                reduceInfAdFiscoTag = (objTorrelioJob as TorrelioNfeJobVO).ReduceInfAdFiscoTag;
                updateHourOnDhEmiForEpec = (objTorrelioJob as TorrelioNfeJobVO).UpdateHourOnDhEmiForEpec;
                alwaysWaitReceptionTime = (objTorrelioJob as TorrelioNfeJobVO).AlwaysWaitReceptionTime;
                IntegrateSubWhenAuthorizeOrForbidContingency = (objTorrelioJob as TorrelioNfeJobVO).IntegrateSubWhenAuthorizeOrForbidContingency;
                processB2BInContingency = (objTorrelioJob as TorrelioNfeJobVO).ProcessB2BInContingency;
                enableSefazUnstableControl = (objTorrelioJob as TorrelioNfeJobVO).EnableSefazUnstableControl;
                replicateNfciToInfAdProd = (objTorrelioJob as TorrelioNfeJobVO).ReplicateNfciToInfAdProd;
                addRastroToInfAdProd = (objTorrelioJob as TorrelioNfeJobVO).AddRastroToInfAdProd;
                // The InfAdic line-breaker characters and print breakers come from the NFe job
                // itself. The TorrelioEntryNFeJobVO branch instead takes its breakers from its
                // XMLConfig object.
                infAdicInfCplLineBreakerCharacters = (objTorrelioJob as TorrelioNfeJobVO).InfAdicInfCplLineBreakerCharacters;
                infAdicPrintBreaker = (objTorrelioJob as TorrelioNfeJobVO).InfAdicPrintBreaker;
                infAdicPrintBreakerLandscape = (objTorrelioJob as TorrelioNfeJobVO).InfAdicPrintBreakerLandscape;
                dynamicLandscapeFieldId = (objTorrelioJob as TorrelioNfeJobVO).DynamicFieldLandscapeId;
                itemsDuplicatePage1 = (objTorrelioJob as TorrelioNfeJobVO).ItemsDuplicatePage1;
                itemsDuplicatePage2 = (objTorrelioJob as TorrelioNfeJobVO).ItemsDuplicatePage2;
                itemsDuplicateLandscapePage1 = (objTorrelioJob as TorrelioNfeJobVO).ItemsDuplicateLandscapePage1;
                itemsDuplicateLandscapePage2 = (objTorrelioJob as TorrelioNfeJobVO).ItemsDuplicateLandscapePage2;
                addDadosAdicToIntegrations = (objTorrelioJob as TorrelioNfeJobVO).AddDadosAdicToIntegrations;
                dHBusinessOperationOnAutomateIfSvcOnly = (objTorrelioJob as TorrelioNfeJobVO).AutomateIfOnlySvcIsActive;

                // B2BCancBodySubjectId is also read by the MDFe and CTe branches.
                // B2BTicketBodySubjectId is read only here, so other job types write 0 for it.
                b2bCancBodySubjectId
                    = (objTorrelioJob as TorrelioNfeJobVO).B2BCancBodySubjectId;

                b2bTicketBodySubjectId
                    = (objTorrelioJob as TorrelioNfeJobVO).B2BTicketBodySubjectId;

                // RemoveSpecialAndAccentedCharacters is a base-type property, yet it is read only
                // inside the NFe, MDFe and CTe branches, so entry and form jobs write False for
                // it.
                removeSpecialCharacters = objTorrelioJob.RemoveSpecialAndAccentedCharacters;

                // Only this branch fills all three lists, replacing the empty lists declared at
                // the top.
                cnpjList = (objTorrelioJob as TorrelioNfeJobVO).CNPJs;
                cpfList = (objTorrelioJob as TorrelioNfeJobVO).CPFs;
                dfeCnpjList = (objTorrelioJob as TorrelioNfeJobVO).DFeCNPJs;
                agroupProductLots = (objTorrelioJob as TorrelioNfeJobVO).AgroupProductLots;
                orderItemsAlphabetically = (objTorrelioJob as TorrelioNfeJobVO).OrderItemsAlphabetically;

                // SyncParalelism replaces the default 10. EpecContingencySeries is read here or in
                // the CTe branch and stays String.Empty for every other job.
                syncParalelismAmount = (objTorrelioJob as TorrelioNfeJobVO).SyncParalelism;
                epecContingencySeries = (objTorrelioJob as TorrelioNfeJobVO).EpecContingencySeries;
                torrelioSpaceDataAnalysis = (objTorrelioJob as TorrelioNfeJobVO).TORRELIOSpaceDataAnalysis;
                torrelioSpaceFinancialReconciliation =  (objTorrelioJob as TorrelioNfeJobVO).TORRELIOSpaceFinancialReconciliation;
                blockCanInuUntilEpecSync = (objTorrelioJob as TorrelioNfeJobVO).BlockCanInuUntilEpecSync;
            }
            else if (objTorrelioJob is TorrelioMDFeJobVO)
            {
                // The MDFe branch alone sets the waiting flags, the vehicle-owner user flag, the
                // RENAVAM flag, PrintOriginaryDoc and ConstrastCNPJCPFSerieNumberDoc. It also
                // fills shared values such as the offline time and the B2B options.
                calculateContingencyDate = (objTorrelioJob as TorrelioMDFeJobVO).CalculateContingencyDate;
                dontIntegrateEventsCstats = (objTorrelioJob as TorrelioMDFeJobVO).DontIntegrateEventsCstats;
                IntegrateOnlyOldCstats = (objTorrelioJob as TorrelioMDFeJobVO).IntegrateOnlyOldCstats;
                encodeCompressId = Convert.ToInt32(objTorrelioJob.EncodeCompressType);
                printOriginaryDoc = (objTorrelioJob as TorrelioMDFeJobVO).PrintOriginaryDoc;
                constrastCNPJCPFSerieNumberDoc = (objTorrelioJob as TorrelioMDFeJobVO).ConstrastCNPJCPFSerieNumberDoc;
                automatedb2bCanc = (objTorrelioJob as TorrelioMDFeJobVO).SearchAutomaticallyB2BForCancel;
                useB2BLegacyDefaultName = (objTorrelioJob as TorrelioMDFeJobVO).UseB2BLegacyDefaultName;
                useEmailDestForSendB2B = (objTorrelioJob as TorrelioMDFeJobVO).UseEmailDestForSendB2B;
                ConnectionOfflineTime = (objTorrelioJob as TorrelioMDFeJobVO).ConnectionOfflineTime;
                alwaysWaitReceptionTime = (objTorrelioJob as TorrelioMDFeJobVO).AlwaysWaitReceptionTime;

                waitPendingCancOrCloseEvents = (objTorrelioJob as TorrelioMDFeJobVO).WaitPendingCancOrCloseEvents;
                waitCancOrCloseEvents = (objTorrelioJob as TorrelioMDFeJobVO).WaitCancOrCloseEvents;
                createUserForVeicProp = (objTorrelioJob as TorrelioMDFeJobVO).CreateUserForVeicProp;
                addRenavamToPlate = (objTorrelioJob as TorrelioMDFeJobVO).AddRenavamToPlate;
                addQrCodeValue = (objTorrelioJob as TorrelioMDFeJobVO).AddValueQRCode;
                infAdicInfCplLineBreakerCharacters = (objTorrelioJob as TorrelioMDFeJobVO).InfAdicInfCplLineBreakerCharacters;
                removeSpecialCharacters = objTorrelioJob.RemoveSpecialAndAccentedCharacters;

                // The CNPJ and CPF lists are taken for every MDFe job, unlike the DFe list inside
                // the check below.
                cnpjList = (objTorrelioJob as TorrelioMDFeJobVO).CNPJs;
                cpfList = (objTorrelioJob as TorrelioMDFeJobVO).CPFs;

                b2bCancBodySubjectId
                    = (objTorrelioJob as TorrelioMDFeJobVO).B2BCancBodySubjectId;

                syncParalelismAmount
                    = (objTorrelioJob as TorrelioMDFeJobVO).SyncParalelism;

                // When this global setting is false, an MDFe job keeps printDAMDFeInPortrait False
                // and an empty DFe list. The later check reads the same setting again to decide
                // whether the PrintDAMDFeInPortrait element is written at all.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    printDAMDFeInPortrait = (objTorrelioJob as TorrelioMDFeJobVO).PrintDAMDFeInPortrait;
                    dfeCnpjList = (objTorrelioJob as TorrelioMDFeJobVO).DFeCNPJs;
                }
            }
            else if (objTorrelioJob is TorrelioCteJobVO)
            {
                // The CTe branch alone sets SearchColdDoc, UseOffline,
                // SendDeliveryReceiptImageByB2B, the FSDA values, the complementary-observation
                // breakers and the four user-creation flags other than the vehicle owner's. It
                // shares the SVC and EPEC settings with the NFe branch.
                calculateContingencyDate = (objTorrelioJob as TorrelioCteJobVO).CalculateContingencyDate;
                useSVC = (objTorrelioJob as TorrelioCteJobVO).UseSVC;
                SVCKind = Convert.ToInt32((objTorrelioJob as TorrelioCteJobVO).SvcKind);
                automateContingencyDocumentsGenerationSendSVC = (objTorrelioJob as TorrelioCteJobVO).AutomateContingencyDocumentsGenerationSendSVC;
                automateNullifySVC = (objTorrelioJob as TorrelioCteJobVO).AutomateNullifySVC;
                reuseSerieAndNDocSVC = (objTorrelioJob as TorrelioCteJobVO).ReuseSerieAndNDocSVC;
                SVCReturnTimeOut = (objTorrelioJob as TorrelioCteJobVO).SVCReturnTimeOut;
                automateCanInuSVC = (objTorrelioJob as TorrelioCteJobVO).AutomateCanInuSVC;
                automateContingencyDocumentsGenerationReturnSVC = (objTorrelioJob as TorrelioCteJobVO).AutomateContingencyDocumentsGenerationReturnSVC;
                // The ADe settings, UseADe, GenerateADeIntegration, ADeToken, ADeVersion and
                // ADeContingencyOption, are set by no other branch.
                useADe = (objTorrelioJob as TorrelioCteJobVO).UseADe;
                addQrCodeValue = (objTorrelioJob as TorrelioCteJobVO).AddQRCodeValue;
                generateADeIntegration = (objTorrelioJob as TorrelioCteJobVO).GenerateADeIntegration;
                adeToken = (objTorrelioJob as TorrelioCteJobVO).ADeToken;
                infCteComplxObsLineBreakerCharacters = (objTorrelioJob as TorrelioCteJobVO).InfCteComplxObsLineBreakerCharacters;
                infCteComplxObsPrintBreaker = (objTorrelioJob as TorrelioCteJobVO).InfCteComplxObsPrintBreaker;
                infCteComplxObsPrintBreakerLandscape = (objTorrelioJob as TorrelioCteJobVO).InfCteComplxObsPrintBreakerLandscape;
                ADeVersion = (objTorrelioJob as TorrelioCteJobVO).ADeVersion;
                // The GetHashCode result of ADeContingencyOption is what reaches the
                // ADeContingencyOption element. Other job types write 0.
                aDeContingencyOptioOrdenal = (objTorrelioJob as TorrelioCteJobVO).ADeContingencyOption.GetHashCode();
                printCCe = (objTorrelioJob as TorrelioCteJobVO).PrintCCe;
                searchColdDoc = (objTorrelioJob as TorrelioCteJobVO).SearchColdDoc;
                dontIntegrateEventsCstats = (objTorrelioJob as TorrelioCteJobVO).DontIntegrateEventsCstats;
                integrateCancEventsAsCanc = (objTorrelioJob as TorrelioCteJobVO).IntegrateCancEventsAsCanc;
                automateNullifyEPEC = (objTorrelioJob as TorrelioCteJobVO).AutomateNullifyEPEC;
                // The EPEC automation and series-reuse values come from properties named
                // differently from the NFe ones, AutomateAlternativeContingencyDocumentsGeneration
                // and ReuseSerieNDocEPEC. They land in the same locals and elements.
                automateContingDocGenEpec = (objTorrelioJob as TorrelioCteJobVO).AutomateAlternativeContingencyDocumentsGeneration;
                reuseSerieAndNDocEPEC = (objTorrelioJob as TorrelioCteJobVO).ReuseSerieNDocEPEC;
                useEPEC = (objTorrelioJob as TorrelioCteJobVO).UseEPEC;
                useOffline = (objTorrelioJob as TorrelioCteJobVO).UseOffline;
                encodeCompressId = Convert.ToInt32(objTorrelioJob.EncodeCompressType);
                automatedb2bCanc = (objTorrelioJob as TorrelioCteJobVO).SearchAutomaticallyB2BForCancel;
                automatedb2bCCe = (objTorrelioJob as TorrelioCteJobVO).SearchAutomaticallyB2BForCCe;
                useB2BLegacyDefaultName = (objTorrelioJob as TorrelioCteJobVO).UseB2BLegacyDefaultName;
                sendDeliveryReceiptImageByB2B = (objTorrelioJob as TorrelioCteJobVO).SendDeliveryReceiptImageByB2B;
                useEmailDestForSendB2B = (objTorrelioJob as TorrelioCteJobVO).UseEmailDestForSendB2B;
                removeSpecialCharacters = objTorrelioJob.RemoveSpecialAndAccentedCharacters;
                integrateCodeBarFSDA = (objTorrelioJob as TorrelioCteJobVO).IntegrateCodeBarFsda;
                ConnectionOfflineTime = (objTorrelioJob as TorrelioCteJobVO).ConnectionOfflineTime;
                ReconsultInterval = (objTorrelioJob as TorrelioCteJobVO).ReconsultInterval;
                ResendInterval = (objTorrelioJob as TorrelioCteJobVO).ResendInterval;
                updateHourOnDhEmiForEpec = (objTorrelioJob as TorrelioCteJobVO).UpdateHourOnDhEmiForEpec;
                alwaysWaitReceptionTime = (objTorrelioJob as TorrelioCteJobVO).AlwaysWaitReceptionTime;
                IntegrateSubWhenAuthorizeOrForbidContingency = (objTorrelioJob as TorrelioCteJobVO).IntegrateSubWhenAuthorizeOrForbidContingency;
                enableSefazUnstableControl = (objTorrelioJob as TorrelioCteJobVO).EnableSefazUnstableControl;
                dHBusinessOperationOnAutomateIfSvcOnly = (objTorrelioJob as TorrelioCteJobVO).AutomateIfOnlySvcIsActive;

                b2bCancBodySubjectId
                    = (objTorrelioJob as TorrelioCteJobVO).B2BCancBodySubjectId;

                removeSpecialCharacters = objTorrelioJob.RemoveSpecialAndAccentedCharacters;

                // These four flags feed the CreateUserForRem, Exped, Receb and Dest elements,
                // which are written next to the MDFe CreateUserForVeicProp. Non-CTe jobs write
                // False for them.
                createUserForRem = (objTorrelioJob as TorrelioCteJobVO).CreateUserForRem;
                createUserForExped = (objTorrelioJob as TorrelioCteJobVO).CreateUserForExped;
                createUserForReceb = (objTorrelioJob as TorrelioCteJobVO).CreateUserForReceb;
                createUserForDest = (objTorrelioJob as TorrelioCteJobVO).CreateUserForDest;
                epecTotalPrint = (objTorrelioJob as TorrelioCteJobVO).ContingencyEPECTotalPrint;
                useFSDA = (objTorrelioJob as TorrelioCteJobVO).UseFSDA;
                addvICMSSTOnEPEC = (objTorrelioJob as TorrelioCteJobVO).AddvICMSSTOnEPEC;
                epecContingencySeries = (objTorrelioJob as TorrelioCteJobVO).EpecContingencySeries;
                syncParalelismAmount = (objTorrelioJob as TorrelioCteJobVO).SyncParalelism;
                torrelioSpaceDataAnalysis = (objTorrelioJob as TorrelioCteJobVO).TORRELIOSpaceDataAnalysis;
            }
            else if (objTorrelioJob is TorrelioEntryNFeJobVO)
            {
                // Each of the three entry branches casts once into entryJob. They read lotSize,
                // FileSize and TimeOutEvents into the same LotSizeEvents, FileSizeEvents and
                // TimeOutEvents locals the NFe branch fills, so for an entry job those three
                // elements carry the entry job's values.
                TorrelioEntryNFeJobVO entryJob = (TorrelioEntryNFeJobVO)objTorrelioJob;
                // Both print breakers are read from the job's XMLConfig and converted with
                // Convert.ToInt32 before being stored in the locals the NFe branch also fills.
                infAdicPrintBreaker = Convert.ToInt32(entryJob.XMLConfig.InfAdicPrintBreaker);
                infAdicPrintBreakerLandscape = Convert.ToInt32(entryJob.XMLConfig.InfAdicPrintBreakerLandscape);
                LotSizeEvents = entryJob.lotSize;
                FileSizeEvents = entryJob.FileSize;
                TimeOutEvents = entryJob.TimeOutEvents;
                IntegrateOnlyOldCstats = entryJob.IntegrateOnlyOldCstats;
                dontIntegrateEventsCstats = entryJob.DontIntegrateEventsCstats;
                // AutomaticKnowledgeForNegatives, IntegrateWithTORRELIOConnect and
                // IntegrateManifestResend are set by no other branch, so every other job writes
                // False for them.
                automaticKnowledgeForNegatives = entryJob.AutomaticKnowledgeForNegatives;
                integrateWithTORRELIOConnect = entryJob.IntegrateWithTORRELIOConnect;
                integrateManifestResend = entryJob.IntegrateManifestResend;
                encodeCompressId = Convert.ToInt32(objTorrelioJob.EncodeCompressType);
                dynamicLandscapeFieldId = Convert.ToInt32(objTorrelioJob.DynamicFieldLandscapeId);
                // TORRELIOSpaceDataAnalysis is read through the base type here and in the CTe
                // entry branch, and through casts in the NFe and CTe branches. MDFe, CTeOS entry
                // and form jobs write False.
                torrelioSpaceDataAnalysis = (objTorrelioJob).TORRELIOSpaceDataAnalysis;
            }
            else if (objTorrelioJob is TorrelioEntryCTeJobVO)
            {
                TorrelioEntryCTeJobVO entryJob = (TorrelioEntryCTeJobVO)objTorrelioJob;
                FileSizeEvents = entryJob.FileSize;
                TimeOutEvents = entryJob.TimeOutEvents;
                LotSizeEvents = entryJob.lotSize;
                IntegrateOnlyOldCstats = entryJob.IntegrateOnlyOldCstats;
                dontIntegrateEventsCstats = entryJob.DontIntegrateEventsCstats;
                encodeCompressId = Convert.ToInt32(objTorrelioJob.EncodeCompressType);
                torrelioSpaceDataAnalysis = (objTorrelioJob).TORRELIOSpaceDataAnalysis;
            }
            else if (objTorrelioJob is TorrelioEntryCTeOSJobVO)
            {
                // The CTeOS entry branch sets the same event sizing and Cstat values as the CTe
                // entry branch, but not TORRELIOSpaceDataAnalysis.
                TorrelioEntryCTeOSJobVO entryJob = (TorrelioEntryCTeOSJobVO)objTorrelioJob;
                FileSizeEvents = entryJob.FileSize;
                TimeOutEvents = entryJob.TimeOutEvents;
                LotSizeEvents = entryJob.lotSize;
                IntegrateOnlyOldCstats = entryJob.IntegrateOnlyOldCstats;
                dontIntegrateEventsCstats = entryJob.DontIntegrateEventsCstats;
                encodeCompressId = Convert.ToInt32(objTorrelioJob.EncodeCompressType);
            }
            else if (objTorrelioJob is TorrelioFormJobVO)
            {
                // Only the form branch writes elements itself. UseZplPrint, ZplModel and
                // ZplFileName go out here, before CalculateContingencyDate, so they exist only in
                // form job XML and sit near the top of fields. Every other branch only assigns
                // locals.
                encodeCompressId = Convert.ToInt32(objTorrelioJob.EncodeCompressType);

                tw.WriteElementString("UseZplPrint", objTorrelioJob.UseZplPrint.ToString());
                tw.WriteElementString("ZplModel", objTorrelioJob.ZplModel);
                tw.WriteElementString("ZplFileName", objTorrelioJob.ZplFileName.ToString());
            }

            // From here on every local is written whatever the subtype, in a fixed order. Each
            // value is whatever its branch set, or else its default. CalculateContingencyDate, for
            // instance, can be True only when an MDFe or CTe job set it.
            tw.WriteElementString("CalculateContingencyDate",
                calculateContingencyDate.ToString());

            // LotSizeEvents, FileSizeEvents and TimeOutEvents come from the NFe branch or one of
            // the three entry branches. MDFe, CTe and form jobs write 0.
            tw.WriteElementString("LotSizeEvents",
                LotSizeEvents.ToString());
            tw.WriteElementString("FileSizeEvents",
                FileSizeEvents.ToString());
            tw.WriteElementString("TimeOutEvents",
                TimeOutEvents.ToString());

            tw.WriteElementString("IntegrateCancEventsAsCanc",
                integrateCancEventsAsCanc.ToString());
            tw.WriteElementString("UseOffline",
                useOffline.ToString());

            // The SVC block is filled by the NFe and CTe branches, and BlockSendWithoutPix by NFe
            // alone. Other job types write False for these flags, 0 for SVCReturnTimeOut and 7 for
            // SVCKind.
            tw.WriteElementString("UseSVC",
                useSVC.ToString());
            tw.WriteElementString("BlockSendWithoutPix",
                blockSendWithoutPix.ToString());
            tw.WriteElementString("SVCKind",
                SVCKind.ToString());
            tw.WriteElementString("AutomateContingencyDocumentsGenerationSendSVC",
                automateContingencyDocumentsGenerationSendSVC.ToString());
            tw.WriteElementString("AutomateNullifySVC",
                automateNullifySVC.ToString());
            tw.WriteElementString("ReuseSerieAndNDocSVC",
                reuseSerieAndNDocSVC.ToString());
            tw.WriteElementString("SVCReturnTimeOut",
                SVCReturnTimeOut.ToString());
            tw.WriteElementString("AutomateCanInuSVC",
                automateCanInuSVC.ToString());
            tw.WriteElementString("AutomateContingencyDocumentsGenerationReturnSVC",
                automateContingencyDocumentsGenerationReturnSVC.ToString());
            // B2BCopyEmails comes directly from the base job rather than from a local, so it is
            // written for every subtype.
            tw.WriteElementString("B2BCopyEmails",
                objTorrelioJob.B2BCopyEmails);
            tw.WriteElementString("UseADe",
                useADe.ToString());
            tw.WriteElementString("GenerateADeIntegration",
                generateADeIntegration.ToString());
            // ADeToken and ADeVersion are strings set only by the CTe branch. Other jobs write
            // them from their String.Empty defaults.
            tw.WriteElementString("ADeToken",
                adeToken);
            tw.WriteElementString("ADeVersion",
                ADeVersion);
            tw.WriteElementString("ADeContingencyOption",
                aDeContingencyOptioOrdenal.ToString());
            // DontIntegrateEventsCstats is set by every branch except the form branch.
            // IntegrateOnlyOldCstats is set by every branch except the CTe and form branches.
            tw.WriteElementString("DontIntegrateEventsCstats",
                dontIntegrateEventsCstats.ToString());
            tw.WriteElementString("IntegrateOnlyOldCstats",
                IntegrateOnlyOldCstats.ToString());
            tw.WriteElementString("AutomaticKnowledgeForNegatives",
                automaticKnowledgeForNegatives.ToString());
            tw.WriteElementString("DownloadDocumentForPositiveEvents",
                downloadDocumentForPositiveEvents.ToString());
            tw.WriteElementString("IntegrateWithTORRELIOConnect",
                integrateWithTORRELIOConnect.ToString());
            tw.WriteElementString("IntegrateManifestResend",
                integrateManifestResend.ToString());
            // These four EPEC element names start with a lower-case letter, and reuseSerieNdocEPEC
            // is spelled differently from the local reuseSerieAndNDocEPEC. The writer emits each
            // name exactly as given.
            tw.WriteElementString("automateNullifyEPEC",
                automateNullifyEPEC.ToString());
            tw.WriteElementString("automateContingDocGenEpec",
                automateContingDocGenEpec.ToString());
            tw.WriteElementString("reuseSerieNdocEPEC",
                reuseSerieAndNDocEPEC.ToString());
            tw.WriteElementString("useEPEC",
                useEPEC.ToString());
            tw.WriteElementString("ContingencyEPECTotalPrint",
                epecTotalPrint.ToString());
            tw.WriteElementString("PrintCCe",
                printCCe.ToString());
            tw.WriteElementString("PrintPortal",
                printPortal.ToString());
            tw.WriteElementString("AddFCPInfCpl",
                addFCPInfCpl.ToString());
            tw.WriteElementString("DeliveryProhibited",
                deliveryProhibited.ToString());
            tw.WriteElementString("SearchColdDoc",
                searchColdDoc.ToString());
            tw.WriteElementString("HandleResentDocumentAsReprint",
                handleResentDocumentAsReprint.ToString());
            tw.WriteElementString("HandleResentDocumentAsStatusFinalIntegration",
                handleResentDocumentAsStatusFinalIntegration.ToString());
            // EncodeCompressTypeID carries the integer from Convert.ToInt32, or 3 when no branch
            // matched.
            tw.WriteElementString("EncodeCompressTypeID",
                encodeCompressId.ToString());
            // The element names PrinterOriginaryKeyDoc and ConstrastCNPJCPFSerieNumberDocument
            // differ from the locals that feed them. Both values are set only in the MDFe branch.
            tw.WriteElementString("PrinterOriginaryKeyDoc",
                printOriginaryDoc.ToString());
            tw.WriteElementString("ConstrastCNPJCPFSerieNumberDocument",
                constrastCNPJCPFSerieNumberDoc.ToString());
            tw.WriteElementString("UseAuditorNFe",
                compareAccessKeyWithInfNfe.ToString());
            tw.WriteElementString("WSAuditorReceipt",
                wSAuditorReceipt);
            tw.WriteElementString("AuditorUser",
                auditorUser);
            tw.WriteElementString("AuditorPassword",
                auditorPassword);
            tw.WriteElementString("AuditorNFeBlockDocumentWithInconsistencies",
                blockDocumentWithInconsistencies.ToString());
            // AuditorNFeContingencyOption carries the GetHashCode result taken in the NFe branch,
            // or 0 for any other job.
            tw.WriteElementString("AuditorNFeContingencyOption",
                AuditorNFeContingencyOptionOrdenal.ToString());
            tw.WriteElementString("Active",
                active.ToString());
            tw.WriteElementString("CreateNewColdUserAutomatic",
                createNewColdUserAutomatic.ToString());
            // SyncParalelism sits between the two interval elements. Element order in the output
            // follows these calls, not the order in which the locals were declared or filled.
            tw.WriteElementString("ReconsultInterval",
                ReconsultInterval.ToString());
            tw.WriteElementString("SyncParalelism",
                syncParalelismAmount.ToString());
            tw.WriteElementString("ResendInterval",
                ResendInterval.ToString());
            tw.WriteElementString("ConnectionOfflineTime",
                ConnectionOfflineTime.ToString());
            tw.WriteElementString("GenerateEPECConciliationPendingIntegration",
                generateEPECConciliationPendingIntegration.ToString());
            tw.WriteElementString("SearchAutomaticallyB2BForCancel",
                automatedb2bCanc.ToString());
            tw.WriteElementString("SearchAutomaticallyB2BForCCe",
                automatedb2bCCe.ToString());
            tw.WriteElementString("UseB2BLegacyDefaultName",
                useB2BLegacyDefaultName.ToString());
            tw.WriteElementString("SendDeliveryReceiptImageByB2B",
                sendDeliveryReceiptImageByB2B.ToString());
            tw.WriteElementString("UseEmailDestForSendB2B",
                useEmailDestForSendB2B.ToString());
            tw.WriteElementString("ERPState",
                ERPState.ToString());
            tw.WriteElementString("FileEnvAsPrintBatch",
                fileEnvAsPrintBatch.ToString());
            tw.WriteElementString("ReduceInfAdFiscoTag",
                reduceInfAdFiscoTag.ToString());
            // IntegrateProc and IntegrateProcEvt are filled only in the TORRELIOEletronicJobVO
            // check near the top, yet are written here, apart from the other flags from that
            // check.
            tw.WriteElementString("IntegrateProc",
                integrateProc.ToString());
            tw.WriteElementString("IntegrateProcEvt",
                integrateProcEvt.ToString());
            tw.WriteElementString("RemoveSpecialAndAccentedCharacters",
                removeSpecialCharacters.ToString());
            tw.WriteElementString("IntegrateCodeBarFsda",
               integrateCodeBarFSDA.ToString());
            tw.WriteElementString("UpdateHourOnDhEmiForEpec",
               updateHourOnDhEmiForEpec.ToString());
            tw.WriteElementString("AlwaysWaitReceptionTime",
               alwaysWaitReceptionTime.ToString());
            tw.WriteElementString("IntegrateSubWhenAuthorizeOrForbidContingency",
                IntegrateSubWhenAuthorizeOrForbidContingency.ToString());
            tw.WriteElementString("ProcessB2BInContingency",
                processB2BInContingency.ToString());
            tw.WriteElementString("EnableSefazUnstableControl",
                enableSefazUnstableControl.ToString());
            tw.WriteElementString("ReplicateNfciToInfAdProd",
                replicateNfciToInfAdProd.ToString());
            tw.WriteElementString("AddRastroToInfAdProd",
                addRastroToInfAdProd.ToString());
            // The line-breaker string can come from the NFe or the MDFe branch. MDFe sets only
            // this one of the InfAdic values, so an MDFe job writes 0 for the two print breakers.
            tw.WriteElementString("InfAdicInfCplLineBreakerCharacters",
                infAdicInfCplLineBreakerCharacters);
            tw.WriteElementString("InfAdicPrintBreaker",
                infAdicPrintBreaker.ToString());
            tw.WriteElementString("InfAdicPrintBreakerLandscape",
                infAdicPrintBreakerLandscape.ToString());
            tw.WriteElementString("DynamicFieldLandscapeId",
                dynamicLandscapeFieldId.ToString());
            // The four item duplication counts are set only by the NFe branch, and all other jobs
            // write 0.
            tw.WriteElementString("ItemsDuplicatePage1",
                itemsDuplicatePage1.ToString());
            tw.WriteElementString("ItemsDuplicatePage2",
                itemsDuplicatePage2.ToString());
            tw.WriteElementString("ItemsDuplicateLandscapePage1",
                itemsDuplicateLandscapePage1.ToString());
            tw.WriteElementString("ItemsDuplicateLandscapePage2",
                itemsDuplicateLandscapePage2.ToString());
            tw.WriteElementString("UseDirectPrintConfigFromOutputConn",
                useDirectPrintConfigFromOutputConn.ToString());

            // MDFe

            tw.WriteElementString("WaitPendingCancOrCloseEvents",
                waitPendingCancOrCloseEvents.ToString());
            tw.WriteElementString("WaitCancOrCloseEvets",
                waitCancOrCloseEvents.ToString());
            // The creation flags here come from different job types. CreateUserForVeicProp comes
            // from MDFe and the other four from CTe. Since only one branch runs, only one of the
            // two groups can be True for a given job.
            tw.WriteElementString("CreateUserForVeicProp",
                createUserForVeicProp.ToString());
            tw.WriteElementString("CreateUserForRem",
                createUserForRem.ToString());
            tw.WriteElementString("CreateUserForExped",
                createUserForExped.ToString());
            tw.WriteElementString("CreateUserForReceb",
                createUserForReceb.ToString());
            tw.WriteElementString("CreateUserForDest",
                createUserForDest.ToString());
            tw.WriteElementString("AddRenavamToPlate",
                addRenavamToPlate.ToString());

            // AddQRCodeValue is filled by MDFe from AddValueQRCode or by CTe from AddQRCodeValue,
            // so two differently named properties feed one element.
            tw.WriteElementString("AddQRCodeValue",
                addQrCodeValue.ToString());
            tw.WriteElementString("AddDadosAdicToIntegrations",
                addDadosAdicToIntegrations.ToString());
            // The AutomateIfOnlySvcIsActive element is fed by the local
            // dHBusinessOperationOnAutomateIfSvcOnly. That local is set from the job property
            // AutomateIfOnlySvcIsActive in the NFe and CTe branches.
            tw.WriteElementString("AutomateIfOnlySvcIsActive",
                dHBusinessOperationOnAutomateIfSvcOnly.ToString());
            // B2BCancBodySubjectId reaches this element from NFe, MDFe or CTe jobs, while
            // B2BTicketBodySubjectId comes from NFe only.
            tw.WriteElementString("B2BCancBodySubjectId",
                b2bCancBodySubjectId.ToString());
            tw.WriteElementString("B2BTicketBodySubjectId",
               b2bTicketBodySubjectId.ToString());
            //CTe
            tw.WriteElementString("InfCteComplxObsLineBreakerCharacters",
              infCteComplxObsLineBreakerCharacters);
            // The complementary-observation breakers are CTe values. The landscape one is emitted
            // under a lower-case element name.
            tw.WriteElementString("InfCteComplxObsPrintBreaker",
               infCteComplxObsPrintBreaker.ToString());
            tw.WriteElementString("infCteComplxObsPrintBreakerLandscape",
                infCteComplxObsPrintBreakerLandscape.ToString());

            // UseFSDA and addvICMSSTOnEPEC come from the CTe branch only, and the second is
            // emitted with a lower-case name.
            tw.WriteElementString("UseFSDA",
                useFSDA.ToString());

            tw.WriteElementString("addvICMSSTOnEPEC",
                addvICMSSTOnEPEC.ToString());

            tw.WriteElementString("EpecContingencySeries",
                epecContingencySeries);

            // agroupProductLots and OrderItemsAlphabetically come from the NFe branch only, and
            // the first is emitted lower-case.
            tw.WriteElementString("agroupProductLots",
               agroupProductLots.ToString());

           tw.WriteElementString("OrderItemsAlphabetically",
                orderItemsAlphabetically.ToString());

            tw.WriteElementString("TORRELIOSpaceDataAnalysis",
               torrelioSpaceDataAnalysis.ToString());

            // TORRELIOSpaceFinancialReconciliation and BlockCanInuUntilEpecSync are read only by
            // the NFe branch.
            tw.WriteElementString("TORRELIOSpaceFinancialReconciliation",
               torrelioSpaceFinancialReconciliation.ToString());


            tw.WriteElementString("BlockCanInuUntilEpecSync",
               blockCanInuUntilEpecSync.ToString());

            #region Landscape MDF

            // This second read of IsCentralAmbient decides whether the element exists, not just
            // its value. Outside the central ambient no job writes PrintDAMDFeInPortrait. Inside
            // it every job writes the element, with False unless an MDFe job set the flag.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                tw.WriteElementString("PrintDAMDFeInPortrait",
                    printDAMDFeInPortrait.ToString());
            }

            #endregion

            // The lists go last, each in its own wrapper even when empty. Each entry becomes one
            // child element in list order, with its string as it is, so duplicates and empty
            // entries pass through unchanged.
            tw.WriteStartElement("CNPJList");

            foreach (string cnpj in cnpjList)
                tw.WriteElementString("CNPJ", cnpj);

            tw.WriteEndElement();

            tw.WriteStartElement("CPFList");

            foreach (string cpf in cpfList)
                tw.WriteElementString("CPF", cpf);

            tw.WriteEndElement();

            // For MDFe jobs the DFe list has entries only in the central ambient.
            tw.WriteStartElement("DFeCNPJList");

            foreach (string cnpj in dfeCnpjList)
                tw.WriteElementString("DFeCNPJ", cnpj);

            tw.WriteEndElement();

            // The first WriteEndElement closes fields and the second closes JobConfig. The lists
            // have to be written before these calls to stay inside fields.
            tw.WriteEndElement();
            tw.WriteEndElement();

            // Closing flushes everything the writer buffered into stringWriter, so reading the
            // text earlier could miss the last output. It also closes the StringWriter, whose
            // ToString still returns the accumulated text.
            tw.Close();

            // Only the finished XML text is returned. This method does not store it; the caller
            // decides where it goes.
            return stringWriter.ToString();
        }
    }
}
