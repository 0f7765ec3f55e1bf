/*
 * Totals pending or deferred document counts by processor type into named groups, and keeps the
 * earliest date seen in each group. A static table maps each ProcessorEnum value to a group key
 * string, and many processor types share one key. Each instance builds one ProcessSummary per
 * distinct key when it is constructed, so callers can read every known group even if it never
 * received data. Callers feed counts with SetValues, which adds to the group's total and keeps its
 * earliest date. They read results back with GetTotal, GetMinDate and IsMinDate, either by key
 * string or by processor type. SimpleJobVO and PendingItemVO only hold values, and this class
 * never reads the Job field.
 */
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.Processor.Core;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Tool
{
    /// <summary>
    /// classe utilizada nas funcoes de pending e a de deferido para totalizar o numero de documentos e obter a propria vo de Job 
    /// </summary>
	public class JobPendingOrDeferredProcess
    {
        /// <summary>
        /// Shared by every instance and filled once by the static constructor. The strings are the
        /// group names used as keys in ProcessSummaries. A processor type missing from this table
        /// is ignored by SetValues but makes the enum overloads of GetTotal throw
        /// KeyNotFoundException.
        /// </summary>
        private static IDictionary<ProcessorEnum, string> _keysByProcessorType;
        /// <summary>
        /// No member of this class reads or writes this field, so it holds whatever a caller
        /// assigns and is null otherwise.
        /// </summary>
        public SimpleJobVO Job;
        /// <summary>
        /// Runs once before the first instance is created, so the instance constructor always sees
        /// the complete table. Entries are assigned through the indexer, so assigning the same enum
        /// value twice overwrites its key instead of throwing.
        /// </summary>
        static JobPendingOrDeferredProcess()
        {
            _keysByProcessorType = new Dictionary<ProcessorEnum, string>();
            // Several processor types map to the same key; NFeSend, CTeSend and MDFeSend all land
            // in "Envio", so their counts are added into one summary.
            _keysByProcessorType[ProcessorEnum.NFeSend] = "Envio";
            _keysByProcessorType[ProcessorEnum.CTeSend] = "Envio";
            _keysByProcessorType[ProcessorEnum.MDFeSend] = "Envio";
            _keysByProcessorType[ProcessorEnum.NFeCancel] = "Cancelamento";
            _keysByProcessorType[ProcessorEnum.CTeCancel] = "Cancelamento";
            _keysByProcessorType[ProcessorEnum.NFeNullify] = "Inutilização";
            _keysByProcessorType[ProcessorEnum.CTeNullify] = "Inutilização";
            _keysByProcessorType[ProcessorEnum.ColdSend] = "AutCold";
            _keysByProcessorType[ProcessorEnum.ColdSendCanc] = "CancCold";
            _keysByProcessorType[ProcessorEnum.FormsSend] = "Forms";
            // A key need not resemble its enum name; FormsReceive is grouped under
            // "ImpressionControl".
            _keysByProcessorType[ProcessorEnum.FormsReceive] = "ImpressionControl";
            _keysByProcessorType[ProcessorEnum.NFeCancelOrInut] = "Canc-Inut";
            _keysByProcessorType[ProcessorEnum.ColdUpdateVoided] = "ColdUpdateVoided";
            _keysByProcessorType[ProcessorEnum.ColdUpdateReplaced] = "ColdUpdateReplaced";
            _keysByProcessorType[ProcessorEnum.CTeCancelOrInut] = "Canc-Inut CTe";
            _keysByProcessorType[ProcessorEnum.B2B] = "B2B";
            _keysByProcessorType[ProcessorEnum.B2BDirectory] = "B2BDirectory";
            _keysByProcessorType[ProcessorEnum.ColdUpdateRelated] = "Cold - Relacionamento";
            _keysByProcessorType[ProcessorEnum.Registry] = "Doc. original";
            _keysByProcessorType[ProcessorEnum.Reception] = "Recepção";
            _keysByProcessorType[ProcessorEnum.RetReception] = "Retorno da recepção";
            _keysByProcessorType[ProcessorEnum.NFeAdjust] = "Ajuste";
            _keysByProcessorType[ProcessorEnum.CTeAdjust] = "Ajuste";
            _keysByProcessorType[ProcessorEnum.MDFeAdjust] = "Ajuste";
            // All four print integration variants share one group, so totals cannot be split
            // afterwards by printed or not printed, or by operation type.
            _keysByProcessorType[ProcessorEnum.IntegrationPrintPrintedTpOp1] = "Integração de impressão";
            _keysByProcessorType[ProcessorEnum.IntegrationPrintPrintedTpOp2] = "Integração de impressão";
            _keysByProcessorType[ProcessorEnum.IntegrationPrintNotPrintedTpOp1] = "Integração de impressão";
            _keysByProcessorType[ProcessorEnum.IntegrationPrintNotPrintedTpOp2] = "Integração de impressão";
            _keysByProcessorType[ProcessorEnum.IntegrationSubstitution] = "Integração de substituição";
            _keysByProcessorType[ProcessorEnum.IntegrationSendFromSendProcessRetXml] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendRejected] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendRejectedByADe] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendSchemaFail] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendDuplicated] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendForbidden] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendSpecificCStat] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendRule10] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendRule15] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendRule16] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendRule17] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendRule18] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendRule19] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendRule20] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendRule21] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendRule22] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendRule24] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendRule25] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendRule26] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendRule27] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendRule36] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationSendAborted] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationReturnAborted] = "Integração de envio";
            _keysByProcessorType[ProcessorEnum.IntegrationCancelFromCancelProcessRetXml] = "Integração de cancelamento";
            _keysByProcessorType[ProcessorEnum.IntegrationCancelFromCanInuProcessRetXml] = "Integração de cancelamento";
            _keysByProcessorType[ProcessorEnum.IntegrationCancelRule1] = "Integração de cancelamento";
            _keysByProcessorType[ProcessorEnum.IntegrationCancelRule11] = "Integração de cancelamento";
            _keysByProcessorType[ProcessorEnum.IntegrationCancelRule15] = "Integração de cancelamento";
            _keysByProcessorType[ProcessorEnum.IntegrationCancelRule18] = "Integração de cancelamento";
            _keysByProcessorType[ProcessorEnum.IntegrationCancelRule22] = "Integração de cancelamento";
            _keysByProcessorType[ProcessorEnum.IntegrationCancelRule27] = "Integração de cancelamento";
            _keysByProcessorType[ProcessorEnum.IntegrationCancelRule34] = "Integração de cancelamento";
            _keysByProcessorType[ProcessorEnum.IntegrationCancelRejected] = "Integração de cancelamento";
            _keysByProcessorType[ProcessorEnum.IntegrationCancelSpecificCStat] = "Integração de cancelamento";
            _keysByProcessorType[ProcessorEnum.IntegrationCancelFromEventProcessRetXml] = "Integração de cancelamento";
            _keysByProcessorType[ProcessorEnum.IntegrationCancelFromRejectEventProcessRetXml] = "Integração de cancelamento";
            _keysByProcessorType[ProcessorEnum.IntegrationCancelRule28] = "Integração de cancelamento";
            _keysByProcessorType[ProcessorEnum.IntegrationConversionErrorsSendFromValidateSchema] = "Integração de erros";
            _keysByProcessorType[ProcessorEnum.IntegrationConversionErrorsFromFilter] = "Integração de erros";
            _keysByProcessorType[ProcessorEnum.IntegrationCheckFileContentErrorModalFormNotCadastred] = "Integração de erros";
            _keysByProcessorType[ProcessorEnum.IntegrationCheckFileContentErrorBadFormXML] = "Integração de erros";
            _keysByProcessorType[ProcessorEnum.IntegrationCheckFileContentErrorInvalidNFeKey] = "Integração de erros";
            _keysByProcessorType[ProcessorEnum.IntegrationCheckFileContentErrorInvalidCTeKey] = "Integração de erros";
            _keysByProcessorType[ProcessorEnum.IntegrationCheckFileContentErrorInvalidProcEmi] = "Integração de erros";
            _keysByProcessorType[ProcessorEnum.IntegrationCheckFileContentErrorInvalidTpEmis] = "Integração de erros";
            _keysByProcessorType[ProcessorEnum.IntegrationInvalidCTeNullifyId] = "Integração de erros";
            _keysByProcessorType[ProcessorEnum.IntegrationInvalidNFeNullifyId] = "Integração de erros";
            _keysByProcessorType[ProcessorEnum.IntegrationNullifyConversionError] = "Integração de erros";
            _keysByProcessorType[ProcessorEnum.IntegrationCheckFileContentErrorFinalTag] = "Integração de erros";
            _keysByProcessorType[ProcessorEnum.IntegrationADeRejection] = "Integração de erros";
            _keysByProcessorType[ProcessorEnum.IntegrationConsult] = "Integração - consulta";
            _keysByProcessorType[ProcessorEnum.IntegrationNullifyFromNullifyProcessRetXml] = "Integração de inutilização";
            _keysByProcessorType[ProcessorEnum.IntegrationNullifyFromCanInuProcessRetXml] = "Integração de inutilização";
            _keysByProcessorType[ProcessorEnum.IntegrationNullifyRejected] = "Integração de inutilização";
            _keysByProcessorType[ProcessorEnum.IntegrationNullifyRule18] = "Integração de inutilização";
            _keysByProcessorType[ProcessorEnum.IntegrationNullifyRule27] = "Integração de inutilização";

            _keysByProcessorType[ProcessorEnum.IntegrationEPECAuthorized] = "Integração EPEC";
            _keysByProcessorType[ProcessorEnum.IntegrationEPECRejected] = "Integração EPEC";

            _keysByProcessorType[ProcessorEnum.EntryProcNFe] = "ProcNFe";
            _keysByProcessorType[ProcessorEnum.EntryProcCancNFe] = "ProcCancNFe";
            _keysByProcessorType[ProcessorEnum.EntryProcCTe] = "ProcCTe";
            _keysByProcessorType[ProcessorEnum.EntryProcCTeSimp] = "ProcCTeSimp";
            _keysByProcessorType[ProcessorEnum.EntryProcCTeOS] = "ProcCTeOS";
            _keysByProcessorType[ProcessorEnum.EntryProcCancCTe] = "ProcCancCTe";
            _keysByProcessorType[ProcessorEnum.EntryColdNFeCteAuthSend] = "Cold - Autorização";
            _keysByProcessorType[ProcessorEnum.EntryColdMDFeAuthSend] = "Cold - Autorização";
            _keysByProcessorType[ProcessorEnum.EntryColdCancSend] = "Cold - Cancelamento";
            // The ERP integration entries split into authorization, cancellation and rejection
            // groups, and every reject rule variant below adds into the single rejection total.
            _keysByProcessorType[ProcessorEnum.EntryERPIntegrationProc] = "Integração - Autorização";
            _keysByProcessorType[ProcessorEnum.EntryERPIntegrationProcCanc] = "Integração - Cancelamento";
            _keysByProcessorType[ProcessorEnum.EntryERPIntegrationReject] = "Integração - Rejeição";
            _keysByProcessorType[ProcessorEnum.EntryERPIntegrationRejectRule22] = "Integração - Rejeição";
            _keysByProcessorType[ProcessorEnum.EntryERPIntegrationRejectRule24] = "Integração - Rejeição";
            _keysByProcessorType[ProcessorEnum.EntryERPIntegrationRejectRule27] = "Integração - Rejeição";
            _keysByProcessorType[ProcessorEnum.EntryERPIntegrationRejectRule37] = "Integração - Rejeição";
            _keysByProcessorType[ProcessorEnum.EntryERPIntegrationRejectRule38] = "Integração - Rejeição";
            _keysByProcessorType[ProcessorEnum.EntryERPIntegrationRejectRule39] = "Integração - Rejeição";
			
            _keysByProcessorType[ProcessorEnum.B2BEvent] = "B2BEvento";
            _keysByProcessorType[ProcessorEnum.B2BEventDirectory] = "B2BEventoDirectory";
            _keysByProcessorType[ProcessorEnum.ColdSendEvent] = "ColdSendEvent";

            // Event processor types for NFe, MDFe and CTe all fall into one "Evento" group, which
            // is kept separate from the "EventIntegration" group further down.
            _keysByProcessorType[ProcessorEnum.NFeCCe] = "Evento";
            _keysByProcessorType[ProcessorEnum.NFeCancelEvent] = "Evento";
            _keysByProcessorType[ProcessorEnum.NFeRequestOfExtensionFirstTimeEvent] = "Evento";
            _keysByProcessorType[ProcessorEnum.NFeRequestOfExtensionSecondTimeEvent] = "Evento";
            _keysByProcessorType[ProcessorEnum.NFeCancelOfRequestOfExtensionFirstTimeEvent] = "Evento";
            _keysByProcessorType[ProcessorEnum.NFeCancelOfRequestOfExtensionSecondTimeEvent] = "Evento";
            _keysByProcessorType[ProcessorEnum.MDFeCancelEvent] = "Evento";
            _keysByProcessorType[ProcessorEnum.MDFeCloseEvent] = "Evento";
            _keysByProcessorType[ProcessorEnum.MDFeConductorInclusionEvent] = "Evento";
            _keysByProcessorType[ProcessorEnum.MDFeTransportPaymentEvent] = "Evento";
            _keysByProcessorType[ProcessorEnum.MDFeOperationConfirmEvent] = "Evento";
            _keysByProcessorType[ProcessorEnum.MDFePaymentAlterationEvent] = "Evento";
            _keysByProcessorType[ProcessorEnum.CTeCCeEvent] = "Evento";
            _keysByProcessorType[ProcessorEnum.CTeCancEvent] = "Evento";
            _keysByProcessorType[ProcessorEnum.CTeMultimodalEvent] = "Evento";

            _keysByProcessorType[ProcessorEnum.EventLot] = "LoteDeEvento";
            _keysByProcessorType[ProcessorEnum.RegistryEvent] = "DocOriginalEvento";

            _keysByProcessorType[ProcessorEnum.IntegrationEventFromEventProcessProcXml] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationEventFromEventProcessRetXml] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationEventSpecificCStat] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationEventSpecificCStatForCanInu] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationConsultEventFromProcess] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationConsultEvent] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationEventRule1] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationEventRule15] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationEventRule18] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationEventRule22] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationEventRule24] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationEventRule27] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationEventRule28] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationEventRule29] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationEventRule30] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationEventRule31] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationEventRule32] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationEventRule34] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationEventRule35] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationProcEventFromEventProcess] = "EventIntegration";
            _keysByProcessorType[ProcessorEnum.IntegrationProcEventRule35] = "EventIntegration";

            // Event searches for NFe, CTe and CTeOS share one group and cannot be told apart in
            // the totals.
            _keysByProcessorType[ProcessorEnum.EntrySearchEventsNFe] = "EventSearch";
            _keysByProcessorType[ProcessorEnum.EntrySearchEventsCTe] = "EventSearch";
            _keysByProcessorType[ProcessorEnum.EntrySearchEventsCTeOS] = "EventSearch";
            _keysByProcessorType[ProcessorEnum.EntryIntegrationEvent] = "EventIntegrationEntry";
            _keysByProcessorType[ProcessorEnum.EntryCTeIntegrationEvent] = "EventIntegrationEntry";
            _keysByProcessorType[ProcessorEnum.EntryColdSendEvent] = "ColdSendEventEntry";

            // These as-ProcCanc entries reuse "EventIntegrationEntry", so they add into the same
            // total as EntryIntegrationEvent and EntryCTeIntegrationEvent.
            _keysByProcessorType[ProcessorEnum.EntryIntegrationEventAsProcCanc] = "EventIntegrationEntry";
            _keysByProcessorType[ProcessorEnum.EntryCTeIntegrationEventAsProcCanc] = "EventIntegrationEntry";
        }

        /// <summary>
        /// Created by the field initializer, which runs before the constructor body, and keyed by
        /// group name rather than by processor type. The field is public, so callers can also add
        /// or replace entries directly.
        /// </summary>
        public IDictionary<string, ProcessSummary> ProcessSummaries = new Dictionary<string, ProcessSummary>();

        /// <summary>
        /// Seeds a zeroed summary for every group, so GetTotal and GetMinDate by key do not throw
        /// for a known group that has received no data.
        /// </summary>
        public JobPendingOrDeferredProcess()
        {
            // Values yields a key once for each processor type mapped to it. Assigning through the
            // indexer makes a repeated key replace the empty summary, not add a second one, so the
            // result is one summary per distinct key.
            foreach (var key in _keysByProcessorType.Values)
            {
                ProcessSummaries[key] = new ProcessSummary();
            }
        }

        /// <summary>
        /// SetValues
        /// </summary>
        public void SetValues(ProcessorEnum procType, int total, DateTime minDate)
        {
            // Processor types with no mapping are skipped without an error, and their counts are
            // not recorded anywhere.
            if (_keysByProcessorType.ContainsKey(procType))
            {
                // A MinDate of DateTime.MinValue marks the group as not yet set, so the first call
                // for a group always stores its date and later calls can only lower it. For
                // example, calls at 10:00 and then 09:00 leave 09:00, and a further call at 09:30
                // changes nothing. Passing DateTime.MinValue itself stores that value, which the
                // next call and IsMinDate again treat as not set.
                if (ProcessSummaries[_keysByProcessorType[procType]].MinDate == DateTime.MinValue ||
                    minDate < ProcessSummaries[_keysByProcessorType[procType]].MinDate)
                    ProcessSummaries[_keysByProcessorType[procType]].MinDate = minDate;
                // Totals accumulate across calls, including calls for different processor types
                // that share a key. For example, SetValues(NFeSend, 3, d) followed by
                // SetValues(CTeSend, 4, d) leaves "Envio" at 7.
                ProcessSummaries[_keysByProcessorType[procType]].Total += total;
            }
        }


        /// <summary>
        /// Reads the group directly by key; a key not present in ProcessSummaries throws
        /// KeyNotFoundException.
        /// </summary>
        public int GetTotal(string procTypeKey)
        {
            return ProcessSummaries[procTypeKey].Total;
        }


        /// <summary>
        /// Translates the processor type to its group key first, so the result is the whole group's
        /// total, not the count for this type alone. An unmapped type throws KeyNotFoundException
        /// from the static table, unlike SetValues, which ignores it.
        /// </summary>
        public int GetTotal(ProcessorEnum procType)
        {
            return ProcessSummaries[_keysByProcessorType[procType]].Total;
        }

        /// <summary>
        /// Adds up group totals once per argument; an empty argument list returns 0.
        /// </summary>
        public int GetTotal(params ProcessorEnum[] procType)
        {
            int total = 0;
            foreach (var item in procType)
            {
                // Each argument is looked up on its own, so two arguments that share a group add
                // that group twice. With "Envio" at 7, GetTotal(NFeSend, CTeSend) returns 14. Any
                // unmapped argument throws, and no partial sum is returned.
                total += ProcessSummaries[_keysByProcessorType[item]].Total;
            }

            return total;
        }

        /// <summary>
        /// Returns DateTime.MinValue for a group that has had no SetValues call, because that is
        /// the field's default. A key not present in ProcessSummaries throws KeyNotFoundException.
        /// </summary>
        public DateTime GetMinDate(string procTypeKey)
        {

            return ProcessSummaries[procTypeKey].MinDate;
        }


        /// <summary>
        /// verifica se o processo passado como parâmetro possui a menor minDate de todos os processos
        /// </summary>
        /// <param name="procTypeKey"></param>
        public bool IsMinDate(string procTypeKey)
        {
            // The search starts from the current time, so only dates strictly before now can win.
            // A group whose earliest date is now or later is never reported as the minimum.
            DateTime compareMinDate = DateTime.Now;
            // Stays string.Empty when no group has a usable date, and every mapped key then gets
            // false.
            string minDateKey = string.Empty;
            foreach (var key in ProcessSummaries.Keys)
            {
                // Groups still at the not-set value are skipped, so they are never taken as the
                // earliest date.
                if (ProcessSummaries[key].MinDate != DateTime.MinValue)
                {
                    // The strict comparison keeps the first key the enumeration reaches when dates
                    // tie. If two groups hold the same earliest date, only one of them returns
                    // true.
                    if (ProcessSummaries[key].MinDate < compareMinDate)
                    {
                        compareMinDate = ProcessSummaries[key].MinDate;
                        minDateKey = key;
                    }

                }
            }

            // Compares the argument with the winning key using ordinal string equality. For
            // example, if "Envio" holds 09:00 and "Evento" holds 08:00, both before now, then
            // IsMinDate("Evento") is true and IsMinDate("Envio") is false.
            return procTypeKey == minDateKey;

        }
    }

    /// <summary>
    /// classe utilizada em JobPendingOrDeferredProcess, que totaliza os documentos e pega a data
    /// </summary>
    public class ProcessSummary
    {
        /// <summary>
        /// Sum of every total passed to SetValues for this group's processor types; it starts at 0.
        /// </summary>
        public int Total;
        /// <summary>
        /// Stays at DateTime.MinValue until the first SetValues call, and both SetValues and
        /// IsMinDate read that value as not set.
        /// </summary>
        public DateTime MinDate;
    }

    /// <summary>
    /// Holds values only and has no behavior; nothing in this class creates or reads it.
    /// </summary>
    public class PendingItemVO
    {
        public long JobID;
        public string DocumentKey;
        public string Message;
    }
    /// <summary>
    /// Stores job data through plain properties, and no member validates or derives anything from
    /// the assigned values.
    /// </summary>
    public class SimpleJobVO {
		private int _id;
		private string _jobName;
        private string _fileIntegration;
		/// <summary>
		/// Has no initializer, so Kind starts at the enum's zero value until it is assigned.
		/// </summary>
		JalvaTec.eForms.VO.Job.TorrelioJobType _kind;

        /// <summary>
        /// Auto-property with no initializer, so it stays null until assigned.
        /// </summary>
        public TORRELIOLinkComponentVO LinkComponent { get; set; }
        /// <summary>
        /// Starts at InitField.iNumberOpt rather than the type default, and ExecutorId uses the
        /// same initial value.
        /// </summary>
        private long _integrationId = JalvaTec.eForms.VO.Util.InitField.iNumberOpt;
        public long IntegrationId
        {
            get { return _integrationId; }
            set { _integrationId = value; }
        }

		private long _executorId = JalvaTec.eForms.VO.Util.InitField.iNumberOpt;
		public long ExecutorId	{
			get{ return this._executorId;  }
			set{
				this._executorId = value; 
			
			}
		}
		public JalvaTec.eForms.VO.Job.TorrelioJobType Kind{
			get{ return this._kind;  }
			set{
				this._kind = value;
			}
		}
		/// <summary>
		/// Id
		/// </summary>
		public int Id {
			get { return this._id; }
			set {
				// The field is only written when the new value differs; an equal value leaves it
				// unchanged, and the stored result is the same either way.
				if(value != this._id)
					this._id = value;
			}
		}
		/// <summary>
		/// JobName
		/// </summary>
		public string JobName {
			get { return this._jobName; }
			set {
				// For strings, != compares by value, so assigning an equal string keeps the
				// instance already stored.
				if(value != this._jobName)
					this._jobName = value;
			}
		}
        /// <summary>
        /// Follows the same pattern as JobName and stays null until a value is assigned.
        /// </summary>
        public string FileIntegration
        {
			get { return this._fileIntegration; }
			set {
				if(value != this._fileIntegration)
					this._fileIntegration = value;
			} 
        }
	}
}
