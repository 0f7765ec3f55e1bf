/*
 * Holds one entry document's row data for display and derives readable text from stored codes.
 * Status maps Kind to a Portuguese label, and TypeEmission reads the model and emission characters
 * out of DocKey. LastEventStatus and Integration turn stored return codes into the strings "true",
 * "false" or "error", and GetRowColor sorts Kind values into red, orange or black. The derived
 * getters compute on every read and keep no cache, so DocKey must be set before DocModel or
 * TypeEmission is read, and the backing codes can be replaced at any time through the setters.
 */
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.LogDocument;
using System;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    /// <summary>
    /// Plain property bag: only the derived getters and GetRowColor contain logic, and none of them
    /// changes state.
    /// </summary>
    public class EntryDocumentManagerVO
    {
        public long DocumentId { get; set; }
        public long JobId { get; set; }
        public string Serie { get; set; }
        public string DocNumber { get; set; }
        /// <summary>
        /// Takes the two characters at zero-based offsets 20 and 21 of DocKey, so a null DocKey
        /// throws NullReferenceException and a key shorter than 22 characters throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string DocModel { get { return DocKey.Substring(20, 2); } }
        /// <summary>
        /// Recomputed on every read through GetTypeEmission, which needs DocKey to be at least 35
        /// characters long; a shorter key throws instead of returning empty.
        /// </summary>
        public string TypeEmission { get { return GetTypeEmission(); } }
        /// <summary>
        /// The single input to both Status and GetRowColor; changing it changes both on the next
        /// read.
        /// </summary>
        public LogDocumentStatusEnum Kind { get; set; }
        /// <summary>
        /// Reads as an empty string when Kind has no case in GetStatus.
        /// </summary>
        public string Status { get { return GetStatus(); } }
        public bool Cold { get; set; }
        public bool Authorized { get; set; }
        public bool Cancelled { get; set; }
        public DateTime LastInteraction { get; set; }
        /// <summary>
        /// Raw event return code, returned unchanged by LastEventStatusCode and translated by
        /// GetLastEventStatus for LastEventStatus.
        /// </summary>
        private string _LastEventStatus { get; set; }
        private string _LastIntegrationStatus { get; set; }
        /// <summary>
        /// Getter and setter do not round-trip: assigning "135" and reading back gives "true", not
        /// "135", so code that needs the stored value must read LastEventStatusCode.
        /// </summary>
        public string LastEventStatus
        {
            get
            {
                return GetLastEventStatus();
            }
            set
            {
                _LastEventStatus = value;
            }
        }
        public EventEnum LastManifestation { get; set; }
        public DateTime EmissionDate { get; set; }
        public string CnpjEmit { get; set; }
        public string CnpjDest { get; set; }
        public string CorporateName { get; set; }
        public double TotalValue { get; set; }
        public double TotalValueDFe { get; set; }
        public string DocKey { get; set; }
        public string XPed { get; set; }
        public string DestName { get; set; }
        public int LastRejectionCode { get; set; }
        public string LastRejection { get; set; }
        public string LastEventStatusCode { get { return _LastEventStatus; } }
        /// <summary>
        /// Same asymmetry as LastEventStatus: the setter stores the raw code and the getter gives
        /// "true" only for "100" and "false" otherwise, and no property exposes the raw integration
        /// code.
        /// </summary>
        public string Integration { get { return GetLastIntegrationStatus(); } set { _LastIntegrationStatus = value; } }
        public DateTime DhIntegration { get; set; }
        public EntryDocumentsEntryTypeEnum Origin { get; set; }
        public DateTime DhProcess { get; set; }

        /// <summary>
        /// Maps each listed Kind to a fixed label. Several Kinds share one label, for example
        /// Rejected and SpecificCStatForIntegration both give "Rejeitado", and Authorized and
        /// EntryAuthorized both give "Autorizado", so Status alone cannot tell those Kinds apart.
        /// </summary>
        private string GetStatus()
        {
            switch (Kind)
            {
                case LogDocumentStatusEnum.SendPendency:
                    return "Pendente de envio";
                case LogDocumentStatusEnum.ReturnPendency:
                    return "Pendente de retorno";
                case LogDocumentStatusEnum.Voided:
                    return "Anulado";
                case LogDocumentStatusEnum.Replaced:
                    return "Substituído";
                case LogDocumentStatusEnum.Annulment:
                    return "Anulação";
                case LogDocumentStatusEnum.Substitute:
                    return "Substituição";
                case LogDocumentStatusEnum.Authorized:
                    return "Autorizado";
                case LogDocumentStatusEnum.Cancelled:
                    return "Cancelado";
                case LogDocumentStatusEnum.Colded:
                    return "Inserido no Cold";
                case LogDocumentStatusEnum.Forbidden:
                    return "Denegado";
                case LogDocumentStatusEnum.Printed:
                    return "Impresso";
                case LogDocumentStatusEnum.Rejected:
                    return "Rejeitado";
                case LogDocumentStatusEnum.SpecificCStatForIntegration:
                    return "Rejeitado";
                case LogDocumentStatusEnum.SchemaFail:
                    return "Falha de Schema";
                case LogDocumentStatusEnum.Reprinted:
                    return "Reimpresso";
                case LogDocumentStatusEnum.Nullify:
                    return "Inutilizado";
                case LogDocumentStatusEnum.PrintedInFS:
                    return "Impresso em contingência FS";
                case LogDocumentStatusEnum.PrintedInFSDA:
                    return "Impresso em contingência FSDA";
                case LogDocumentStatusEnum.PrintedInDPEC:
                    return "Impresso em contingência DPEC";
                case LogDocumentStatusEnum.PrintedInEPEC:
                    return "Impresso em contingência EPEC";
                case LogDocumentStatusEnum.Processed:
                    return "Processado";
                case LogDocumentStatusEnum.EntryDownloadNotAllowed:
                    return "Download não permitido";
                case LogDocumentStatusEnum.Failed:
                    return "Falha";
                case LogDocumentStatusEnum.Duplicated:
                    return "Duplicado";
                case LogDocumentStatusEnum.DPECAborted:
                    return "DPEC abortado";
                case LogDocumentStatusEnum.DPECAuthorized:
                    return "DPEC autorizado";
                case LogDocumentStatusEnum.DPECRejected:
                    return "DPEC rejeitado";
                case LogDocumentStatusEnum.DPECCreated:
                    return "Arquivo DPEC criado";
                case LogDocumentStatusEnum.EPECAborted:
                    return "EPEC abortado";
                case LogDocumentStatusEnum.EPECAuthorized:
                    return "EPEC autorizado";
                case LogDocumentStatusEnum.EPECRejected:
                    return "EPEC rejeitado";
                case LogDocumentStatusEnum.EPECCreated:
                    return "Arquivo EPEC criado";
                case LogDocumentStatusEnum.ReturnAborted:
                    return "Retorno abortado";
                case LogDocumentStatusEnum.SendAborted:
                    return "Envio abortado";
                case LogDocumentStatusEnum.Blocked:
                    return "Bloqueado";
                case LogDocumentStatusEnum.ProcessedEvent:
                    return "Evento processado";
                case LogDocumentStatusEnum.CTeNormal:
                    return "CTe tpEmis normal";
                case LogDocumentStatusEnum.CTeFS:
                    return "CTe tpEmis FS";
                case LogDocumentStatusEnum.CTeEPEC:
                    return "CTe tpEmis EPEC";
                case LogDocumentStatusEnum.CancelAborted:
                    return "Cancelamento abortado";
                case LogDocumentStatusEnum.NFeNormal:
                    return "NFe tpEmis normal";
                case LogDocumentStatusEnum.NFeFS:
                    return "NFe tpEmis FS";
                case LogDocumentStatusEnum.NFeSCAN:
                    return "NFe tpEmis SCAN";
                case LogDocumentStatusEnum.NFeDPEC:
                    return "NFe tpEmis DPEC";
                case LogDocumentStatusEnum.NFeFSDA:
                    return "NFe tpEmis FSDA";
                case LogDocumentStatusEnum.PrintedInSVC:
                    return "Impresso em contingência SVC";
                case LogDocumentStatusEnum.PrintedInOffline:
                    return "Impresso em contingência OFFLINE";
                case LogDocumentStatusEnum.OperationConfirm:
                    return "Confirmação da operação";
                case LogDocumentStatusEnum.OperationKnowledge:
                    return "Ciência da operação";
                case LogDocumentStatusEnum.OperationNotConfirmed:
                    return "Operação não realizada";
                case LogDocumentStatusEnum.OperationUnknown:
                    return "Desconhecimento da operação";
                case LogDocumentStatusEnum.SentToADe:
                    return "Enviado para o AD-e";
                case LogDocumentStatusEnum.SendPendencyADe:
                    return "Pendente de envio AD-e";
                case LogDocumentStatusEnum.ReturnPendencyADe:
                    return "Pendente de retorno AD-e";
                case LogDocumentStatusEnum.ReturnedByADe:
                    return "Retornado pelo AD-e";
                case LogDocumentStatusEnum.RejectedByADe:
                    return "Rejeitado pelo AD-e";
                case LogDocumentStatusEnum.Closed:
                    return "Encerrado";
                case LogDocumentStatusEnum.ClosedAborted:
                    return "Encerramento abortado";
                case LogDocumentStatusEnum.EntryAuthorized:
                    return "Autorizado";
                case LogDocumentStatusEnum.EntryCancelled:
                    return "Cancelado";
                case LogDocumentStatusEnum.EntryIgnored:
                    return "Ignorado";
                case LogDocumentStatusEnum.EntryWaitingConfirmation:
                    return "Aguardando confirmação";
                case LogDocumentStatusEnum.EntryConfirmationInProgress:
                    return "Confirmação em andamento";
                case LogDocumentStatusEnum.EntryWaitingCancellation:
                    return "Aguardando cancelamento";
                case LogDocumentStatusEnum.EntryRejectedConfirmation:
                    return "Confirmação rejeitada";
                case LogDocumentStatusEnum.EntryConfirmationOK:
                    return "Confirmação aprovada";
                case LogDocumentStatusEnum.EntryFailed:
                    return "Falha";
                case LogDocumentStatusEnum.EntryProcessing:
                    return "Em processamento";
            }

            // Reached for any Kind without a case above, so callers get an empty label rather than
            // an exception.
            return string.Empty;
        }

        /// <summary>
        /// Takes the character at offset 34 of DocKey as the emission digit and picks the table by
        /// DocModel: "55" uses GetNfeEmissionType, "57" GetCteEmissionType and "58"
        /// GetMdfeEmissionType, and any other model gives empty. The Substring at offset 34 runs
        /// before the model check, so a short key throws even when the model is not in the list.
        /// </summary>
        private string GetTypeEmission()
        {
            string emission = DocKey.Substring(34, 1);
            switch (DocModel)
            {
                case "55":
                    return GetNfeEmissionType(emission);
                case "57":
                    return GetCteEmissionType(emission);
                case "58":
                    return GetMdfeEmissionType(emission);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only digits "1" and "2" have labels here; any other digit gives an empty string.
        /// </summary>
        private string GetMdfeEmissionType(string emission)
        {
            switch (emission)
            {
                case "1":
                    return "Normal";
                case "2":
                    return "Contingência";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The same digit can mean different things per table: "2" is "OFFLINE" here but "FS" in
        /// GetNfeEmissionType, while "5" is "FS-DA" in both.
        /// </summary>
        private string GetCteEmissionType(string emission)
        {
            switch (emission)
            {
                case "1":
                    return "Normal";
                case "2":
                    return "OFFLINE";
                case "4":
                    return "EPEC";
                case "5":
                    return "FS-DA";
                case "7":
                    return "SVC-RS";
                case "8":
                    return "SVC-SP";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Digit "4" gives one shared label for DPEC and EPEC; digits not listed, such as "8" or
        /// "9", give an empty string.
        /// </summary>
        private string GetNfeEmissionType(string emission)
        {
            switch (emission)
            {
                case "1":
                    return "Normal";
                case "2":
                    return "FS";
                case "3":
                    return "SCAN";
                case "4":
                    return "DPEC/EPEC";
                case "5":
                    return "FS-DA";
                case "6":
                    return "SVC-AN";
                case "7":
                    return "SVC-RS";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gives a three-way result as text: no stored code gives "false", "135", "136" or "155"
        /// give "true", and any other stored code gives "error". Example: a stored "573" reads back
        /// as "error", while an empty string reads back as "false".
        /// </summary>
        private string GetLastEventStatus()
        {
            if (string.IsNullOrEmpty(_LastEventStatus))
                return "false";
            switch (_LastEventStatus)
            {
                case "135":
                case "136":
                case "155":
                    return "true";
                default:
                    return "error";
            }
        }

        /// <summary>
        /// Has no "error" outcome, unlike GetLastEventStatus: an empty code and every code other
        /// than "100" both give "false", so a stored non-"100" code reads the same as no code at
        /// all.
        /// </summary>
        private string GetLastIntegrationStatus()
        {
            if (string.IsNullOrEmpty(_LastIntegrationStatus))
                return "false";
            switch (_LastIntegrationStatus)
            {
                case "100":
                    return "true";
                default:
                    return "false";
            }
        }

        /// <summary>
        /// Checks Kind against two fixed sets in order, so a Kind in the red set never reaches the
        /// orange check. A Kind in neither set gives black, for example Authorized, Cancelled or
        /// Processed.
        /// </summary>
        public System.Drawing.Color GetRowColor()
        {
            if (this.Kind == LogDocumentStatusEnum.SendAborted ||
                this.Kind == LogDocumentStatusEnum.ReturnAborted ||
                this.Kind == LogDocumentStatusEnum.Blocked ||
                this.Kind == LogDocumentStatusEnum.Forbidden ||
                this.Kind == LogDocumentStatusEnum.Rejected ||
                this.Kind == LogDocumentStatusEnum.CancelAborted ||
                this.Kind == LogDocumentStatusEnum.EntryWaitingCancellation ||
                this.Kind == LogDocumentStatusEnum.EntryIgnored ||
                this.Kind == LogDocumentStatusEnum.EntryIgnoredSefaz ||
                this.Kind == LogDocumentStatusEnum.EntryRejectedConfirmation ||
                this.Kind == LogDocumentStatusEnum.SpecificCStatForIntegration)
            {
                // Red set: aborted, blocked, denied, rejected, ignored and
                // waiting-for-cancellation states.
                return System.Drawing.Color.Red;
            }
            else if (this.Kind == LogDocumentStatusEnum.EntryConfirmationInProgress ||
                this.Kind == LogDocumentStatusEnum.SendPendency ||
                this.Kind == LogDocumentStatusEnum.ReturnPendency ||
                this.Kind == LogDocumentStatusEnum.SentToADe ||
                this.Kind == LogDocumentStatusEnum.ReturnPendencyADe ||
                this.Kind == LogDocumentStatusEnum.SendPendencyADe ||
                this.Kind == LogDocumentStatusEnum.EntryWaitingConfirmation ||
                this.Kind == LogDocumentStatusEnum.EntryWaitingAuthorization ||
                this.Kind == LogDocumentStatusEnum.Failed ||
                this.Kind == LogDocumentStatusEnum.SchemaFail ||
                this.Kind == LogDocumentStatusEnum.EntryFailed ||
                this.Kind == LogDocumentStatusEnum.EntryProcessing)
            {
                // Orange set: pending, waiting, in-progress, processing and failure states.
                return System.Drawing.Color.Orange;
            }
            else
                return System.Drawing.Color.Black;
        }
    }
}
