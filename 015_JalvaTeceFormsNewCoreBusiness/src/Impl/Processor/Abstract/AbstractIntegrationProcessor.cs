/*
 * Runs one integration step for a queued processor and supplies the shared helpers its subclasses
 * use. Process takes the integration DTO from the processor DTO and calls the subclass's
 * CallIntegration. When that call returns false, the processor puts itself back on the integration
 * queue of the DTO's queue manager so it can run again later. The helpers choose where document
 * keys and log document IDs come from, and which success or error message fits, based on the DTO's
 * process type. Every helper reads integrationProcessorDTO, which is only assigned inside Process,
 * so they are meant to be called from CallIntegration or later. Recovery marks the process as
 * Error in the database, but only for EFormsException failures.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Integration;
using JalvaTec.eForms.New.Core.Business.Model;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Util.Xml;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.Core.Util.ConstantesUtil;
using JalvaTec.eFormsMessages;
using JalvaTec.Util.Log;
using JalvaTec.eForms.New.SpringFactory;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    /// <summary>
    /// Subclasses provide the file-type and key extraction steps, the log document ID lookup, the
    /// integration data and CallIntegration itself. This class fixes the queue-and-retry flow and
    /// the mapping from process type to message.
    /// </summary>
    public abstract class AbstractIntegrationProcessor : AbstractProcessor, IIntegrationProcessor
    {
        /// <summary>
        /// Shared integration logger. In this class it is only written to by Recovery, when setting
        /// the Error status fails.
        /// </summary>
        protected ILog _log = LogFactory.Instance.GetLogger(LogFactory.IntegrationLog);
        /// <summary>
        /// Starts as null and is not assigned here. GetDocumentKeys calls it for non-XML input of
        /// the listed process types, so a subclass that reaches that path must set it first or a
        /// NullReferenceException follows.
        /// </summary>
        protected IXmlHelper _xmlHelper = null;
        protected bool _waitingForDocSearch;
        protected int waitingCount;
        /// <summary>
        /// Typed view of the inherited _processorDTO. It stays null until Process runs, and every
        /// helper below dereferences it.
        /// </summary>
        protected IntegrationProcessorDTO integrationProcessorDTO;

        /// <summary>
        /// Looks up the services pool and the database facade by name in the Spring context and
        /// assigns them to the inherited fields. If the registered object does not implement the
        /// expected interface, the cast throws InvalidCastException and the processor is never
        /// built.
        /// </summary>
        public AbstractIntegrationProcessor(ProcessorDTO processorDTO) : base(processorDTO)
        {
            _servicesPool = (IServicesPool)SpringContextManager.Instance.GetObject("ServicesPool");
            _databaseFacade = (IDatabaseAccessFacade)SpringContextManager.Instance.GetObject("DatabaseAccessFacade");
        }

        public override void Process()
        {
            // This cast runs before the try block, so a processor DTO of another type throws
            // InvalidCastException straight to the caller and is not recorded on ProcessorData.
            integrationProcessorDTO = (IntegrationProcessorDTO)_processorDTO;

            try
            {
                // The same instance is enqueued again, so any state the subclass set on its fields
                // is still there when it is picked up next time. A true result ends the step with
                // no requeue.
                if (!this.CallIntegration())
                    integrationProcessorDTO.QueueManager.IntegrationQueue.Enqueue(this);
            }
            catch (DatabaseException dbex)
            {
                // The database failure is kept on ProcessorData before it is rethrown, so whoever
                // handles the processor afterwards can read it. Exceptions of any other type pass
                // through this method untouched.
                ProcessorData.DBException = dbex;
                throw dbex;
            }
        }

        /// <summary>
        /// In GetDocumentKeys the result is passed to the XML helper as the layout for reading keys
        /// from non-XML text input.
        /// </summary>
        public abstract string GetFileType();

        /// <summary>
        /// GetDocumentKeys calls this for XML input and whenever no single document key is set on
        /// the DTO.
        /// </summary>
        public abstract List<string> GetKeysFromXml();

        public abstract List<string> GetInvalidKeysFromXml();

        /// <summary>
        /// GetLogDocIds uses this only for the four document-type process types it lists. Every
        /// other type takes its ID from the DTO.
        /// </summary>
        public abstract List<long> GetLogDocIDsFromXmlKeys();

        public abstract void VerifyDocumentKey();

        public abstract string GetTpEmis(string documentKey);

        /// <summary>
        /// Collects the document keys in three tiers. The first tier covers the special XML cases.
        /// The second covers listed process types, choosing XML or text parsing by file name. The
        /// third covers everything else, using the DTO's single key or, if that is blank, the XML.
        /// The result can be empty, and keys are not deduplicated.
        /// </summary>
        protected List<string> GetDocumentKeys()
        {
            List<string> documentKeys = new List<string>();

            // For ufrdReceptionFile and BCDocAut the file-name tests call ToLower, so a null
            // InputFileName throws here. Contains matches ".xml" anywhere in the name, so a name
            // like "a.xml.txt" counts as XML. ifDataBackupNFTransmited is not in the list below,
            // so a non-empty DocumentKey sends it to the final else branch.
            if ((integrationProcessorDTO.ProcessType == ProcessorEnum.ufrdReceptionFile && integrationProcessorDTO.InputFileName.ToLower().Contains(".xml")) ||
                (integrationProcessorDTO.ProcessType == ProcessorEnum.ifDataBackupNFTransmited && string.IsNullOrEmpty(integrationProcessorDTO.DocumentKey)) ||
                (integrationProcessorDTO.ProcessType == ProcessorEnum.BCDocAut && integrationProcessorDTO.InputFileName.ToLower().Contains(".xml")
                )) // Processos que trabalham com os DOC tratam o eXml manualmente, como se fosse um DOC unico e sozinho, felizmente vieram em XML com as chaves 
            {
                // Example: ufrdReceptionFile with "NOTA.XML" lowercases to "nota.xml" and lands
                // here. The same type with "nota.txt" fails this test and falls into the list
                // below, where it is parsed as text.
                documentKeys.AddRange(GetKeysFromXml());
            }
            else if (integrationProcessorDTO.ProcessType.IsEqualsAny(
                ProcessorEnum.ufrdReceptionFile,
                ProcessorEnum.ufrdIntegrationAndLayout,
                ProcessorEnum.ufrdIntegrationAndLayoutWithoutTax,
                ProcessorEnum.ufrdIntegrationAndLayoutFiscalTransaction,
                ProcessorEnum.ufrdIntegrationAndLayoutWithoutNF,
                ProcessorEnum.ufrdIntegrationAndLayoutWithXML,
                ProcessorEnum.dataMigration,
                ProcessorEnum.ufrdIntegrationAndLayoutWithoutNFInterno,
                ProcessorEnum.umrdIntegrationAndLayoutWithoutNF,
                ProcessorEnum.ufrdIntegrationAndLayoutServiceContractWithoutNF,
                ProcessorEnum.stockMovementIntegrationAndOP,
                ProcessorEnum.BCDocAut,
                ProcessorEnum.UFRDAttachmentIntegration,
                ProcessorEnum.ufrdIntegrationAndLayoutWithoutNFStock,
                ProcessorEnum.stockMovementIntegration))
            {

                // The file type is fetched even when the input turns out to be XML and the value
                // is never used.
                string fileType = GetFileType();

                // For the listed types the file name alone decides the parser: XML files use the
                // subclass's GetKeysFromXml, and anything else is read from the eXml content as
                // text.
                if (integrationProcessorDTO.InputFileName.ToLower().Contains(".xml"))
                    documentKeys.AddRange(GetKeysFromXml());
                else
                    documentKeys.AddRange(_xmlHelper.GetKeysFromTxt(integrationProcessorDTO.eXml, fileType));

            }
            else
            {
                // IsNullOrWhiteSpace is broader than the IsNullOrEmpty test above. For example,
                // ifDataBackupNFTransmited with the key "  " skips the first branch but still ends
                // up here reading keys from the XML.
                if (string.IsNullOrWhiteSpace(integrationProcessorDTO.DocumentKey))
                    documentKeys.AddRange(GetKeysFromXml());
                else
                    documentKeys.Add(integrationProcessorDTO.DocumentKey);
            }

            // The list may be empty, for example when GetKeysFromXml returns no keys.
            return documentKeys;
        }
        /// <summary>
        /// The four document-type processes take their IDs from the subclass's XML-key lookup,
        /// which replaces the local list entirely. For other types, a LogDocID of zero or less
        /// yields an empty list, and a positive value yields a one-element list.
        /// </summary>
        protected List<long> GetLogDocIds()
        {
            List<long> logDocIDs = new List<long>();

            if (integrationProcessorDTO.ProcessType.IsEqualsAny(ProcessorEnum.BCDocIntegration, ProcessorEnum.cteIntegration, ProcessorEnum.DocBackupNFTransmitedIntegration, ProcessorEnum.DocIntegration))
            {
                logDocIDs = GetLogDocIDsFromXmlKeys();
            }
            else if (integrationProcessorDTO.LogDocID > 0)
            {
                logDocIDs.Add(integrationProcessorDTO.LogDocID);
            }
            return logDocIDs;
        }

        /// <summary>
        /// Any exception from Substring returns an empty string, whether the source is null, the
        /// index is negative or the range runs past the end. Example: on "ABCDE", start 1 with
        /// length 3 gives "BCD", but start 3 with length 5 gives "". Callers therefore cannot tell
        /// a missing field from an empty one.
        /// </summary>
        protected string GetValueFromString(string source, int startIndex, int length)
        {
            try
            {
                return source.Substring(startIndex, length);
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Picks the success message for the current process type. The ERP call type only matters
        /// for Financeiro. Any type not listed falls to the default EFOR0142 message.
        /// </summary>
        protected Messages GetSucessMessage(ERPCallEnum erpIntegrationType)
        {
            switch (integrationProcessorDTO.ProcessType)
            {
                case ProcessorEnum.Choques:
                case ProcessorEnum.Livro:
                case ProcessorEnum.CFOPEntrada:
                case ProcessorEnum.SpedFiscal:
                    return Messages.successfullyIntegratedSpedDocuments;

                case ProcessorEnum.INSSFaturas:
                case ProcessorEnum.INSSFaturasTerceiros:
                    return Messages.successfullyIntegratedInssFaturas;

                case ProcessorEnum.Livrosaidas:
                    return Messages.successfullyIntegratedLivroSaidas;

                case ProcessorEnum.ERPIntegrationBasic:
                case ProcessorEnum.DataMigration:
                case ProcessorEnum.SpedFiscalMigration:
                case ProcessorEnum.LayoutEditor:
                case ProcessorEnum.CFOPEntradaMigration:
                case ProcessorEnum.UFRDAndLayoutIntegration:
                case ProcessorEnum.ufrdReceptionFile:
                case ProcessorEnum.UFRDSearchIntegration:
                case ProcessorEnum.IcmsST:
                case ProcessorEnum.FiscalTransactionIntegration:
                case ProcessorEnum.InternalFiscalNote:
                case ProcessorEnum.AttachmentsMigration:
                case ProcessorEnum.TaxMigration:
                case ProcessorEnum.ufrdIntegrationAndLayoutAttachment:
                case ProcessorEnum.ufrdFlowIntegration:
                case ProcessorEnum.ufrdInvalidationContingency:
                case ProcessorEnum.TaxMigrationEntryNote:
                case ProcessorEnum.TaxMigrationFiscalProduction:
                case ProcessorEnum.ifDataBackupNFTransmited:
                case ProcessorEnum.MigrationDataCollection:
                case ProcessorEnum.ReintegrationXler:
                case ProcessorEnum.ReintegrationDeletedNFXler:
                case ProcessorEnum.ArquivoTransiente:
                case ProcessorEnum.TransientFileCreation:
                case ProcessorEnum.ArchiveIntegration:
                    return Messages.successfullyProcessedDocument;

                case ProcessorEnum.BaixaCR:
                case ProcessorEnum.BaixaCP:
                case ProcessorEnum.TypePaymentIntegration:
                case ProcessorEnum.ufrdIntegrationAndLayout:
                case ProcessorEnum.SPCollectionCardRequestIntegration:
                case ProcessorEnum.SchedulingIntegration:
                case ProcessorEnum.PaymentCalendarIntegration:
                case ProcessorEnum.PrivatePaymentsIntegration:
                case ProcessorEnum.ForwardingEmailIntegration:
                case ProcessorEnum.ARDInvalidate:
                case ProcessorEnum.EmailSearchIntegration:
                case ProcessorEnum.SummaryECFIntegration:
                case ProcessorEnum.SendMessage:
                case ProcessorEnum.MercantilBIntegration:
                case ProcessorEnum.TaxGuideIntegration:
                    return Messages.successfullyIntegratedContasPagarReceber;

                case ProcessorEnum.Financeiro:
                    // Example: Financeiro with Insert reports a processed document, while Update
                    // or any other call type reports the accounts payable and receivable message.
                    return erpIntegrationType == ERPCallEnum.Insert ? Messages.successfullyProcessedDocument : Messages.successfullyIntegratedContasPagarReceber;

                case ProcessorEnum.BCDocIntegration:
                case ProcessorEnum.DocAutIntegration:
                case ProcessorEnum.cteIntegration:
                case ProcessorEnum.DocIntegration:
                case ProcessorEnum.DocBackupNFTransmitedIntegration:
                case ProcessorEnum.DistDFeIntegration:
                    return Messages.successfullyReceivedFile;

                case ProcessorEnum.StatusCheckIntegration:
                case ProcessorEnum.DownloadStatusCheckIntegration:
                    return Messages.statusWithSucess;

                case ProcessorEnum.TaxIntegration:
                case ProcessorEnum.TaxIntegrationFromNF:
                case ProcessorEnum.TaxIntegrationFromProductOrService:
                case ProcessorEnum.GIECalculation:
                case ProcessorEnum.GIEInsert:
                case ProcessorEnum.GIEManualInsert:
                case ProcessorEnum.TaxIntegrationFromFiscalDocument:
                case ProcessorEnum.SpedPisCofins:
                case ProcessorEnum.TaxBaseSimulationIntegration:
                case ProcessorEnum.TaxIntegrationFromProduct:
                case ProcessorEnum.ProductionProcessTaxIntegration:
                case ProcessorEnum.TaxCalculationFromTaxTransaction:
                case ProcessorEnum.ufrdTax:
                case ProcessorEnum.TaxTransactionIntegration:
                // BCDocAut gets the tax-data message here, even though GetDocumentKeys treats it
                // like the reception-file types.
                case ProcessorEnum.BCDocAut:
                case ProcessorEnum.BaseDocumentIntegrationForICMS:
                case ProcessorEnum.BaseDocumentIntegrationForIPI:
                case ProcessorEnum.ReportRegisterNFIntegration:
                case ProcessorEnum.UFRDAttachmentIntegration:
                // On success sendDocumentConfirmation shares the tax-data message, but
                // GetErrorMessage gives it a separate message of its own.
                case ProcessorEnum.sendDocumentConfirmation:
                    return Messages.successfullyTaxDataIntegration;

                case ProcessorEnum.ARDCreateBill:
                case ProcessorEnum.ARDPrintBill:
                    return Messages.successfullyIntegratedARDCreateBill;

                case ProcessorEnum.BillingFile:
                    return Messages.successfullyIntegratedBilling;

                case ProcessorEnum.Reintegration:
                case ProcessorEnum.ufrdIntegrationAndLayoutWithoutTax:
                case ProcessorEnum.ufrdIntegrationAndLayoutServiceContractWithoutNF:
                case ProcessorEnum.ufrdIntegrationAndLayoutFiscalTransaction:
                case ProcessorEnum.dataMigration:
                case ProcessorEnum.ufrdIntegrationAndLayoutWithXML:
                case ProcessorEnum.umrdIntegrationAndLayoutWithoutNF:
                case ProcessorEnum.ufrdIntegrationAndLayoutWithoutNF:
                case ProcessorEnum.ufrdIntegrationAndLayoutWithoutNFStock:
                case ProcessorEnum.stockMovementIntegration:
                case ProcessorEnum.stockMovementIntegrationAndOP:
                case ProcessorEnum.ndContractCreation:
                case ProcessorEnum.ndContractCreationAndFile:
                case ProcessorEnum.ndContractExport:
                case ProcessorEnum.ndContractExportAndFile:
                case ProcessorEnum.ndContractManagement:
                case ProcessorEnum.ufrdIntegrationAndLayoutWithoutNFInterno:
                    return Messages.DocumentoIntegrado;

                default:
                    return Messages.EFOR0142;
            }
        }

        /// <summary>
        /// Picks the error message for the current process type, using the same case groups as
        /// GetSucessMessage. A type that is not listed falls to the default case, the generic
        /// integration failure.
        /// </summary>
        protected Messages GetErrorMessage(ERPCallEnum erpIntegrationType)
        {

            switch (integrationProcessorDTO.ProcessType)
            {
                case ProcessorEnum.Choques:
                case ProcessorEnum.Livro:
                case ProcessorEnum.CFOPEntrada:
                case ProcessorEnum.SpedFiscal:
                    return Messages.errorIntegratingSpedDocument;

                case ProcessorEnum.INSSFaturas:
                case ProcessorEnum.INSSFaturasTerceiros:
                    return Messages.errorIntegratingInssFaturas;

                case ProcessorEnum.Livrosaidas:
                    return Messages.errorIntegratingLivrosaidas;

                case ProcessorEnum.ERPIntegrationBasic:
                case ProcessorEnum.DataMigration:
                case ProcessorEnum.SpedFiscalMigration:
                case ProcessorEnum.LayoutEditor:
                case ProcessorEnum.CFOPEntradaMigration:
                case ProcessorEnum.UFRDAndLayoutIntegration:
                case ProcessorEnum.ufrdReceptionFile:
                case ProcessorEnum.UFRDSearchIntegration:
                case ProcessorEnum.IcmsST:
                case ProcessorEnum.FiscalTransactionIntegration:
                case ProcessorEnum.InternalFiscalNote:
                case ProcessorEnum.AttachmentsMigration:
                case ProcessorEnum.TaxMigration:
                case ProcessorEnum.ufrdIntegrationAndLayoutAttachment:
                case ProcessorEnum.ufrdFlowIntegration:
                case ProcessorEnum.ufrdInvalidationContingency:
                case ProcessorEnum.TaxMigrationEntryNote:
                case ProcessorEnum.TaxMigrationFiscalProduction:
                case ProcessorEnum.ifDataBackupNFTransmited:
                case ProcessorEnum.MigrationDataCollection:
                case ProcessorEnum.ReintegrationXler:
                case ProcessorEnum.ReintegrationDeletedNFXler:
                case ProcessorEnum.ArquivoTransiente:
                case ProcessorEnum.TransientFileCreation:
                case ProcessorEnum.ArchiveIntegration:
                    return Messages.errorIntegratingDocument;

                case ProcessorEnum.BaixaCR:
                case ProcessorEnum.BaixaCP:
                case ProcessorEnum.TypePaymentIntegration:
                case ProcessorEnum.ufrdIntegrationAndLayout:
                case ProcessorEnum.SPCollectionCardRequestIntegration:
                case ProcessorEnum.SchedulingIntegration:
                case ProcessorEnum.PaymentCalendarIntegration:
                case ProcessorEnum.PrivatePaymentsIntegration:
                case ProcessorEnum.ForwardingEmailIntegration:
                case ProcessorEnum.ARDInvalidate:
                case ProcessorEnum.EmailSearchIntegration:
                case ProcessorEnum.SummaryECFIntegration:
                case ProcessorEnum.SendMessage:
                case ProcessorEnum.MercantilBIntegration:
                case ProcessorEnum.TaxGuideIntegration:
                    return Messages.errorIntegratingContasPagarReceber;

                case ProcessorEnum.Financeiro:
                    // Mirrors the success case: Insert reports the document error, and every other
                    // call type reports the accounts payable and receivable error.
                    return erpIntegrationType == ERPCallEnum.Insert ? Messages.errorIntegratingDocument : Messages.errorIntegratingContasPagarReceber;

                case ProcessorEnum.BCDocIntegration:
                case ProcessorEnum.DocAutIntegration:
                case ProcessorEnum.cteIntegration:
                case ProcessorEnum.DocIntegration:
                case ProcessorEnum.DocBackupNFTransmitedIntegration:
                case ProcessorEnum.DistDFeIntegration:
                    return Messages.errorReceivedFile;

                case ProcessorEnum.StatusCheckIntegration:
                case ProcessorEnum.DownloadStatusCheckIntegration:
                    return Messages.statusErrorSendingStatus;

                case ProcessorEnum.TaxIntegration:
                case ProcessorEnum.TaxIntegrationFromNF:
                case ProcessorEnum.TaxIntegrationFromProductOrService:
                case ProcessorEnum.GIECalculation:
                case ProcessorEnum.GIEInsert:
                case ProcessorEnum.GIEManualInsert:
                case ProcessorEnum.TaxIntegrationFromFiscalDocument:
                case ProcessorEnum.SpedPisCofins:
                case ProcessorEnum.TaxBaseSimulationIntegration:
                case ProcessorEnum.TaxIntegrationFromProduct:
                case ProcessorEnum.ProductionProcessTaxIntegration:
                case ProcessorEnum.TaxCalculationFromTaxTransaction:
                case ProcessorEnum.ufrdTax:
                case ProcessorEnum.TaxTransactionIntegration:
                case ProcessorEnum.BCDocAut:
                case ProcessorEnum.BaseDocumentIntegrationForICMS:
                case ProcessorEnum.BaseDocumentIntegrationForIPI:
                case ProcessorEnum.ReportRegisterNFIntegration:
                case ProcessorEnum.UFRDAttachmentIntegration:
                    return Messages.errorTaxDataIntegration;

                case ProcessorEnum.ARDCreateBill:
                case ProcessorEnum.ARDPrintBill:
                    return Messages.errorIntegratingARDCreateBill;

                case ProcessorEnum.BillingFile:
                    return Messages.errorIntegratingBilling;

                case ProcessorEnum.Reintegration:
                case ProcessorEnum.ufrdIntegrationAndLayoutWithoutTax:
                case ProcessorEnum.ufrdIntegrationAndLayoutServiceContractWithoutNF:
                case ProcessorEnum.ufrdIntegrationAndLayoutFiscalTransaction:
                case ProcessorEnum.dataMigration:
                case ProcessorEnum.ufrdIntegrationAndLayoutWithXML:
                case ProcessorEnum.umrdIntegrationAndLayoutWithoutNF:
                case ProcessorEnum.ufrdIntegrationAndLayoutWithoutNF:
                case ProcessorEnum.ufrdIntegrationAndLayoutWithoutNFStock:
                case ProcessorEnum.stockMovementIntegration:
                case ProcessorEnum.stockMovementIntegrationAndOP:
                case ProcessorEnum.ndContractCreation:
                case ProcessorEnum.ndContractCreationAndFile:
                case ProcessorEnum.ndContractExport:
                case ProcessorEnum.ndContractExportAndFile:
                case ProcessorEnum.ndContractManagement:
                case ProcessorEnum.ufrdIntegrationAndLayoutWithoutNFInterno:
                    return Messages.errorIntegratedDocument;

                // This is the only type that has its own case in the error switch but sits inside
                // the tax group in GetSucessMessage.
                case ProcessorEnum.sendDocumentConfirmation:
                    return Messages.errorSendingDocumentConfirmation;

                default:
                    return Messages.FAILURE_WHILE_INTEGRATING_PROCESS;
            }
        }

        /// <summary>
        /// Returns 1 only for Choques and CFOPEntrada, and 2 for every other process type,
        /// including types that are not listed anywhere.
        /// </summary>
        protected int GetTpOp()
        {
            return integrationProcessorDTO.ProcessType == ProcessorEnum.Choques || integrationProcessorDTO.ProcessType == ProcessorEnum.CFOPEntrada ? 1 : 2;
        }

        /// <summary>
        /// True only for Choques and Livro. Every other process type gives false.
        /// </summary>
        protected bool GetPrinted()
        {
            return integrationProcessorDTO.ProcessType == ProcessorEnum.Choques || integrationProcessorDTO.ProcessType == ProcessorEnum.Livro;
        }

        /// <summary>
        /// Translates the ERP call type into the situation value of the same name. UpdateLog,
        /// InsertLog and any value without a case all map to ExistingNoteTreatment, so an
        /// unexpected call type never throws here.
        /// </summary>
        protected ERPSituationNoteEnum GetEntryIntegrationType(ERPCallEnum erpIntegrationType)
        {
            switch (erpIntegrationType)
            {
                case ERPCallEnum.Insert: // Tipo de Integração de Entrada: Somente Inserção
                    return ERPSituationNoteEnum.Insert;
                case ERPCallEnum.SelectAndInsert: // Tipo de Integração de Entrada: Primeiro Seleção caso não exista insere
                    return ERPSituationNoteEnum.SelectAndInsert;
                case ERPCallEnum.InsertAndSelect: // Tipo de Integração de Entrada: Primeiro Seleção caso não exista insere e reinsere caso parâmetro seja validos para reinserir
                    return ERPSituationNoteEnum.InsertAndSelect;
                case ERPCallEnum.ExistingNoteTreatment: // Tipo de Integração de Entrada: Tratamento de nota existente
                    return ERPSituationNoteEnum.ExistingNoteTreatment;
                case ERPCallEnum.Update: // Tipo de Integração de Entrada: Somente Atualização
                    return ERPSituationNoteEnum.Update;
                case ERPCallEnum.UpdateLog:
                case ERPCallEnum.InsertLog:
                default:
                    return ERPSituationNoteEnum.ExistingNoteTreatment;
            }

        }

        /// <summary>
        /// Does the actual work for one pass. Returning false asks Process to put the processor
        /// back on the integration queue. Exceptions go up through Process, and database exceptions
        /// are first recorded on ProcessorData.
        /// </summary>
        public abstract bool CallIntegration();

        /// <summary>
        /// Only this specific EFormsException type triggers a status change; any other exception
        /// leaves the process status as it was. The status update runs through the database facade,
        /// and a failure there is logged rather than thrown, so recovery does not add a second
        /// exception on top of the first.
        /// </summary>
        public override void Recovery(Exception ex)
        {
            if (ex is JalvaTec.eForms.Services.Business.Processor.Core.EFormsException)
            {
                try
                {
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.SetProcessStatus(integrationProcessorDTO.ProcessID, ProcessStatusEnum.Error));
                }
                catch (Exception ex2)
                {
                    // The log text gives the process ID and the document key so the failed
                    // recovery can be traced back to its document.
                    string message = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", integrationProcessorDTO.ProcessID, integrationProcessorDTO.DocumentKey);
                    _log.Error(message, ex2);
                }
            }
        }

        /// <summary>
        /// Returns the constant "Integration" for every subclass that does not override it again.
        /// </summary>
        public override string Name
        {
            get { return "Integration"; }
        }

        /// <summary>
        /// The ERP call type is passed by reference so the implementation can change it. The caller
        /// then sees the updated value, for example before choosing a message with
        /// GetSucessMessage, GetErrorMessage or GetEntryIntegrationType.
        /// </summary>
        public abstract IList<string> GetIntegrationData(ref ERPCallEnum erpIntegrationType, string documentkey);
    }
}
