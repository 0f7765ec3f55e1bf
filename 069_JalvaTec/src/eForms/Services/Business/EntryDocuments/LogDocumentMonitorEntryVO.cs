/*
 * Holds the monitor row data of a document and derives three things from its boolean flags and the
 * flags inherited from LogDocumentMonitorVO: a status text, a status kind and a row colour.
 * GetStatus and GetStatusKind walk the flags in a fixed priority order, so when several flags are
 * set the first matching branch wins. GetColor maps the kind to red, orange or black, and
 * MonitorRowColor exposes that colour. The two status methods are separate code with nearly the
 * same order, but they differ in places.
 */
using System;
using System.Drawing;

using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.Services.Business.LogDocument;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public class LogDocumentMonitorEntryVO
       : LogDocumentMonitorVO
    {

        /// <summary>
        /// Recebeu Processamento do Cancelamento de Evento?
        /// </summary>
        public bool ProcCancReceived { get; set; }

        public string CorporateName { get; set; }
        public double TotalValue { get; set; }
        public double TotalValueDFe { get; set; }
        public DateTime EmissionDate { get; set; }
        public string CNPJ { get; set; }
        public string CNPJDest { get; set; }
        public string CNPJToma { get; set; }
        /// <summary>
        /// Checked first in both status methods, so it outranks every other flag.
        /// </summary>
        public bool Ignored { get; set; }
        /// <summary>
        /// Not read by GetStatus or GetStatusKind.
        /// </summary>
        public bool IgnoredSefaz { get; set; }
        public bool Closed { get; set; }
        public bool WaitingConfirmation { get; set; }
        public bool RejectedConfirmation { get; set; }
        public bool WaitingCancellation { get; set; }
        public bool WaitingAuthorization { get; set; }
        public bool Processing { get; set; }
        public bool Confirmated { get; set; }
        public bool ConfirmationOK { get; set; }
        public bool CancelledOutOfDate { get; set; }
        public bool AuthorizedOutOfDate { get; set; }

        /// <summary>
        /// The getter returns WaitingConfirmation &amp;&amp; !ConfirmationOK when Cancelled is set,
        /// and true otherwise. The setter writes ConfirmationOK, so assigning this property changes
        /// a flag that both status methods read.
        /// </summary>
        [Obsolete("A validação do status do documento ocorrerá nas ações específicas")]
        public bool EnableCheck
        {
            get
            {
                #region Obsolete Code
                if ((bool)Cancelled)
                    return WaitingConfirmation && !ConfirmationOK;

                return true;

                #endregion
            }
            set { ConfirmationOK = value; }
        }
        public string Serie { get; set; }
        public string CnpjEmit { get; set; }
        /// <summary>
        /// A stored value; GetStatusKind does not read it and derives the kind from the flags
        /// alone.
        /// </summary>
        public LogDocumentStatusEnum Kind { get; set; }
        public bool Cold { get; set; }
        /// <summary>
        /// Status da ultima manifestação
        /// </summary>
        public EventEnum LastManifestation { get; set; }
        public DateTime LastInteraction { get; set; }

        /// <summary>
        /// Falls back to "Em processamento" when no flag matches. Example: Ignored plus Cancelled
        /// gives "Ignorado" because Ignored is tested first. WaitingConfirmation with
        /// ConfirmationOK and Confirmated set skips both confirmation branches and continues down
        /// to Cancelled, Authorized and the rest.
        /// </summary>
        public override string GetStatus()
        {
            string result = "Em processamento";
            if (Ignored)
                result = "Ignorado";
            else if (WaitingConfirmation && !ConfirmationOK && !WaitingCancellation)
                result = "Aguardando Confirmação";
            else if (WaitingConfirmation && ConfirmationOK && !Confirmated && !RejectedConfirmation && !WaitingCancellation)
                result = "Confirmação em andamento";
            else if (WaitingCancellation && !ProcCancReceived)
                result = "Aguardando Cancelamento";
            else if ((bool)Cancelled) result = "Cancelado";
            else if (CancelledOutOfDate) result = "Cancelado fora do prazo";
            else if (Closed) result = "Encerrado";
            else if (RejectedConfirmation && !Confirmated) result = "Confirmação Rejeitada";
            else if ((bool)Authorized) result = "Autorizado";
            else if (AuthorizedOutOfDate) result = "Autorizado fora do prazo";
            else if ((bool)Forbidden) result = "Denegado";
            else if ((bool)ConfirmationOK) result = "Confirmação Aprovada";
            else if ((bool)DownloadNotAllowed) result = "Download não permitido";
            else if ((bool)Failed) result = "Falha";
            else if ((bool)ProcessedEvent) result = "Evento processado";

            return result;
        }

        /// <summary>
        /// The first three cases return at once. The in-progress test is nested, so when its inner
        /// condition fails, for example because Confirmated is set, control falls through to the
        /// chain below instead of returning.
        /// </summary>
        public override LogDocumentStatusEnum GetStatusKind()
        {
            LogDocumentStatusEnum result = LogDocumentStatusEnum.EntryProcessing;
            if (Ignored)
            {
                return LogDocumentStatusEnum.EntryIgnored;
            }
            else if (WaitingConfirmation && !ConfirmationOK && !WaitingCancellation)
            {
                return LogDocumentStatusEnum.EntryWaitingConfirmation;
            }
            else if (WaitingConfirmation && ConfirmationOK)
            {
                if (!Confirmated && !RejectedConfirmation && !WaitingCancellation)
                    return LogDocumentStatusEnum.EntryConfirmationInProgress;
            }

            if (WaitingCancellation && !ProcCancReceived)
                result = LogDocumentStatusEnum.EntryWaitingCancellation;
            else if ((bool)Cancelled)
                result = LogDocumentStatusEnum.EntryCancelled;
            else if (CancelledOutOfDate)
                result = LogDocumentStatusEnum.EntryCancelledOutOfDate;
            else if (Closed)
                result = LogDocumentStatusEnum.Closed;
            else if (WaitingCancellation)
                result = LogDocumentStatusEnum.EntryWaitingCancellation;
            else if (RejectedConfirmation && !Confirmated)
                result = LogDocumentStatusEnum.EntryRejectedConfirmation;
            else if ((bool)Authorized)
                result = WaitingConfirmation && !ConfirmationOK ? LogDocumentStatusEnum.EntryAuthorizedOutOfDate : LogDocumentStatusEnum.EntryAuthorized;
            else if (AuthorizedOutOfDate)
                result = LogDocumentStatusEnum.EntryAuthorizedOutOfDate;
            else if ((bool)Forbidden)
                result = LogDocumentStatusEnum.Forbidden;
            else if ((bool)ConfirmationOK)
                result = LogDocumentStatusEnum.EntryConfirmationOK;
            else if ((bool)DownloadNotAllowed)
                result = LogDocumentStatusEnum.EntryDownloadNotAllowed;
            else if ((bool)Failed)
                result = LogDocumentStatusEnum.EntryFailed;
            else if ((bool)ProcessedEvent)
                result = LogDocumentStatusEnum.ProcessedEvent;

            return result;
        }

        /// <summary>
        /// Red covers aborted, rejected, ignored, forbidden and waiting-cancellation kinds; orange
        /// covers pending, waiting, failed and in-progress kinds; every other kind is black.
        /// Example: Authorized alone gives EntryAuthorized, which is black, while Ignored gives
        /// EntryIgnored, which is red.
        /// </summary>
        private Color GetColor()
        {
            switch (this.GetStatusKind())
            {
                case LogDocumentStatusEnum.SendAborted:
                case LogDocumentStatusEnum.ReturnAborted:
                case LogDocumentStatusEnum.Blocked:
                case LogDocumentStatusEnum.Forbidden:
                case LogDocumentStatusEnum.Rejected:
                case LogDocumentStatusEnum.CancelAborted:
                case LogDocumentStatusEnum.EntryWaitingCancellation:
                case LogDocumentStatusEnum.EntryIgnored:
                case LogDocumentStatusEnum.EntryIgnoredSefaz:
                case LogDocumentStatusEnum.EntryRejectedConfirmation:
                case LogDocumentStatusEnum.SpecificCStatForIntegration:
                    return Color.Red;
                case LogDocumentStatusEnum.SendPendency:
                case LogDocumentStatusEnum.ReturnPendency:
                case LogDocumentStatusEnum.SentToADe:
                case LogDocumentStatusEnum.ReturnPendencyADe:
                case LogDocumentStatusEnum.SendPendencyADe:
                case LogDocumentStatusEnum.EntryWaitingConfirmation:
                case LogDocumentStatusEnum.EntryWaitingAuthorization:
                case LogDocumentStatusEnum.Failed:
                case LogDocumentStatusEnum.SchemaFail:
                case LogDocumentStatusEnum.EntryFailed:
                case LogDocumentStatusEnum.EntryProcessing:
                case LogDocumentStatusEnum.EntryConfirmationInProgress:
                    return Color.Orange;
                default:
                    return Color.Black;
            }
        }
        /// <summary>
        /// Recomputed on every read and never cached, so it follows flag changes at once.
        /// </summary>
        public Color MonitorRowColor
        {
            get
            {
                return this.GetColor();
            }
        }
    }
}
