/*
 * Adapts the shared AbstractPrintManager flow to CT-e documents issued in EPEC contingency. It
 * overrides the base hooks so the workflow records EPEC status codes, DPEC messages and the EPEC
 * sending processor. It also names the manager and reads its registration number from EPEC process
 * data.
 */
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Abstract;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eFormsMessages;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.New.CTeServices.Manager
{
    public class CTeEpecPrintManager : AbstractPrintManager
    {
        /// <summary>
        /// Assigns the inherited _log field from the EPEC print logger, so base-class logging from
        /// this manager goes to that channel.
        /// </summary>
        public CTeEpecPrintManager()
        {
            _log = LogFactory.Instance.GetLogger(LogFactory.EPECPrintManager);
        }

        protected override MessageKindEnum DocMessagesType => MessageKindEnum.DPEC;

        protected override ProcessorEnum DocSendEnum => ProcessorEnum.PROCESSOR_CTE_ENVIO_EPEC;

        protected override LogDocumentStatusEnum DocAutorizedEnum => LogDocumentStatusEnum.EPECAuthorized;

        protected override LogDocumentStatusEnum DocRejectedEnum => LogDocumentStatusEnum.EPECRejected;

        protected override LogDocumentStatusEnum DocAbortedEnum => LogDocumentStatusEnum.EPECAborted;

        protected override LogDocumentStatusEnum DocPrintedEnum => LogDocumentStatusEnum.PrintedInEPEC;

        protected override LogDocumentStatusEnum PrintedBlockedByERPEnum => LogDocumentStatusEnum.PrintBlockedByERP;

        protected override Messages PrintedBlockedByERPMessageEnum => Messages.ImpressaoAutomaticaBloqueadaPeloERP;

        protected override Messages DocPrintedMessageEnum => Messages.DocumentoImpressoContingenciaEletronica;

        /// <summary>
        /// Looks up the registration number by the processor's LogDocID through the EPEC-specific
        /// process service call, wrapped in the database access facade.
        /// </summary>
        protected override string GetNRegDocument(IProcessorDTO processor)
        {
            return _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetNRegEPEC(processor.LogDocID));
        }

		/// <summary>
		/// Returns the fixed label "EPEC" to the base class.
		/// </summary>
		protected override string Name
		{
			get { return "EPEC"; }
		}
	}
}
