/*
 * Checks whether a CTe log document has reached a change scenario during connector filter
 * processing. verifyChangeOccur asks the pool's process and log-document services three questions
 * about the document. Only when all three answers are true does it record a new registry process,
 * set the document's status to finalized and log a general message. Otherwise nothing is written.
 * The shared _filterProcessorRegistryProcess field is overwritten with the created process, so it
 * holds that instance after the call.
 */
using JalvaTec.eForms.New.Core.Business.DTO.ContingencySerie;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocumentKeyKind;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocumentKeyValue;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.IPool;
using static JalvaTec.eForms.New.Core.Util.Extension;
using JalvaTec.eForms.New.ICTeServices.Services.Processor;
using NHibernate;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Tax;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.Filter;
using JalvaTec.eForms.New.Core.Business.DTO.Tax;
using JalvaTec.eFormsMessages;
using StatusMessages = JalvaTec.eForms.New.Core.Business.Model.Enum.StatusMessages;
using MessageType = JalvaTec.eForms.New.Core.Business.Model.Enum.MessageType;
using JalvaTec.eForms.New.Core.Interfaces.Services.FileManager;
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using Formulary_Settings = JalvaTec.eForms.New.Core.Business.Model.VO.Formulary.CTeFormularySettingsVO;
using JalvaTec.eForms.New.Core.Business.Model.VO.LegalEntity;
using IProcessorIntegration = JalvaTec.eForms.New.ICTeServices.Services.Processor;
using JalvaTec.eForms.OblaTo.XmlManipulation.Services.XML.WebService.Interface;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Formulary;
using JalvaTec.eForms.New.Core.Interfaces.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Business.Impl.Utils.Footnote;
using JalvaTec.eForms.New.Core.Business.Model.Enum.XMLManipulation;
using JalvaTec.eForms.New.Core.Business.Model.VO.Document;
using JalvaTec.eForms.New.Core.Business.Model.VO.Keys;
using JalvaTec.eForms.New.Core.Business.Model.VO.ReceiptNumbers;
using JalvaTec.eForms.New.Core.Business.Model;
using JalvaTec.eForms.New.Core.Business.DTO.Relationship;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    public partial class CTeConnectorFilterProcessor : AbstractConnectorFilterProcessor
    {
        /// <summary>
        /// Every write here goes through _pool services, and each one uses the LogDocument and
        /// ProcessData carried by the given process.
        /// </summary>
        private void verifyChangeOccur(ProcessVO process)
        {
            // Each flag is fetched before the branch, so all three service queries run on every
            // call, even when an earlier flag is already false.
            bool hasProcessRegisterToGenerateNewDoc =
            _pool.ProcessService.HasRegisterToGenerateNewDoc(process.LogDocument.Id);

            bool isPendingDocument =
                _pool.LogDocumentService.IsPendingDocument(process.LogDocument);

            bool hasProcessWithPendingStatus =
                _pool.ProcessService.HasPendingProcessesForLogDocument(process.LogDocument.Id);

            MessageType msgType = MessageType.Geral;
             
            // All three conditions must hold; if any one is false, the method returns without
            // creating or updating anything.
            if (hasProcessRegisterToGenerateNewDoc && isPendingDocument && hasProcessWithPendingStatus)
            {

                // ProcessData is created first and attached to the registry process, so the
                // process Create call receives the value the data service returned.
                _filterProcessorRegistryProcess.ProcessData = _pool.ProcessDataService.Create(process.ProcessData);
                _filterProcessorRegistryProcess = _pool.ProcessService.Create(_filterProcessorRegistryProcess);
                // The status entry uses the process returned by Create, not the one passed in,
                // tying the change-scenario log to the new registry record.
                _pool.LogDocumentStatusService.InsertLogStatus(_filterProcessorRegistryProcess, process.LogDocument, null, LogDocumentStatusEnum.ChangeScenarioContinues);

                msgType = MessageType.Geral;

                process.LogDocument.DocumentStatus = (int)LogDocumentPendingStatusEnum.Finalized;
                // The property selector names only DocumentStatus, so the update is given just the
                // field set on the line above.
                _pool.LogDocumentService.UpdateById(process.LogDocument, process.LogDocument.GetPropertyInfo(() => process.LogDocument.DocumentStatus));

                //Operação de cancelamento não foi finalizada e o processamento está parado, aguardando uma ação do operador
                _pool.LogDocumentMessageService.InsertLogMessage(_filterProcessorRegistryProcess, process.LogDocument, MessageKindEnum.Geral, StatusMessages.Erro, Messages.PROCESSOR_CHANGE_PROTECTION_AUTOMATIC_MODIFY_SIGNED_FILE.GetHashCode(), null, msgType);


            }
        }
    }
}
