/*
 * Presents one logged document as a monitor row: settable fields loaded by callers plus read-only
 * properties that turn codes into display text on every read. Status maps Kind to a Portuguese
 * label through GetStatus, falling back to the numeric DocumentStatus. TypeEmission reads one
 * character of DocKey and picks a per-model table chosen by DocModel, and LastEventStatus maps a
 * stored event code to "true", "false" or "error". GetRowColor chooses red, orange or gray from
 * Kind and, as its last step, from the label GetStatus returns, so labels and colors must change
 * together.
 */
using System;
using System.Drawing;

using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments;
using JalvaTec.Util;

namespace JalvaTec.Services.Business.LogDocument
{
    public class LogDocumentManagerVO
    {
        #region Propriedades
        public long DocumentId { get; set; }
        public long JobId { get; set; }
        public string Serie { get; set; }
        public string DocNumber { get; set; }
        public string Dest { get; set; }
        /// <summary>
        /// Computed on each read from DocKey through GetTypeEmission, so DocKey must already hold a
        /// full key when this is read.
        /// </summary>
        public string TypeEmission
        {
            get
            {
                return GetTypeEmission();
            }
        }

        public DateTime EmissionDate { get; set; }
        /// <summary>
        /// Read by GetStatus only when Kind matched none of its cases; 0 and 1 are the only values
        /// it maps to a label.
        /// </summary>
        public int DocumentStatus { get; set; }
        public string Status
        {
            get
            {
              return GetStatus();
            }
        }

        public bool Cold { get; set; }
        public bool Integration { get; set; }
        public DateTime DhIntegration { get; set; }
        public bool Origin { get; set; }
        public DateTime DhProcess { get; set; }
        public DateTime LastInteraction { get; set; }
        public string LastRejection { get; set; }
        public int LastRejectionCode { get; set; }
        public string ErpControl { get; set; }
        public string EmitCNPJ { get; set; }
        public string DocKey { get; set; }
        /// <summary>
        /// Recomputed on each read by passing DocKey to HelperXml.GetDocumentNumberFields and
        /// returning only its modelo output; the other four outputs are discarded. GetTypeEmission
        /// relies on this value to choose its emission table.
        /// </summary>
        public string DocModel { get {
                string filial;
                string modelo;
                string serie;
                string numero;
                string cNF;
                JalvaTec.Services.Util.HelperXml.GetDocumentNumberFields(this.DocKey, out filial, out modelo, out serie, out numero, out cNF);

            return modelo;

            } }
        public string TotalValue { get; set; }
        public string TotalValueDFe { get; set; }
        public string XPed { get; set; }
        public string DestName { get; set; }
        public LogDocumentStatusEnum Kind { get; set; }
        /// <summary>
        /// Holds the raw event code written through LastEventStatus; the public getter never
        /// returns it directly.
        /// </summary>
        private string _LastEventStatus { get; set; }
        /// <summary>
        /// Reading does not give back what was written: the setter stores the raw code and the
        /// getter returns GetLastEventStatus's mapping, so setting "135" reads back as "true".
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

        public bool Printed { get; set; }
        public LogDocumentStatusEnum DPECEPEC { get; set; }
        public EventEnum LastManifestation { get; set; }
        public LogDocumentCorrectionStatusEnum? LogDocumentAdjustStatus { get; set; }
        public LogDocumentCorrectionType LogDocumentCorrectionType { get; set; }
        #endregion

        /// <summary>
        /// Obtém o status do documento
        /// </summary>
        /// <returns>Descriação do Status</returns>
        private string GetStatus()
        {
            // Kind is checked first. Several kinds share one label (Rejected,
            // SpecificCStatForIntegration, DPECRejected and EPECRejected all give "Rejeitado";
            // DPECCreated and EPECCreated give "Pendente de envio"), so the label alone cannot
            // identify the kind. A Kind with no case here falls through to the DocumentStatus
            // switch.
            switch (this.Kind)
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
                case LogDocumentStatusEnum.Processed:
                    return "Processado";
                case LogDocumentStatusEnum.Failed:
                    return "Falha";
                case LogDocumentStatusEnum.Duplicated:
                    return "Duplicado";
                case LogDocumentStatusEnum.DPECAborted:
                    return "Abortado";
                case LogDocumentStatusEnum.DPECAuthorized:
                    return "DPEC Autorizado";
                case LogDocumentStatusEnum.DPECRejected:
                    return "Rejeitado";
                case LogDocumentStatusEnum.DPECCreated:
                    return "Pendente de envio";
                case LogDocumentStatusEnum.EPECAborted:
                    return "Abortado";
                case LogDocumentStatusEnum.EPECAuthorized:
                    return "EPEC Autorizado";
                case LogDocumentStatusEnum.EPECRejected:
                    return "Rejeitado";
                case LogDocumentStatusEnum.EPECCreated:
                    return "Pendente de envio";
                case LogDocumentStatusEnum.EPECPendingSync:
                    return "EPEC pendente de sincronização";
                case LogDocumentStatusEnum.EPECBlocked:
                    return "EPEC Bloqueado";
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
                case LogDocumentStatusEnum.AbortRequested:
                    return "Abort solicitado";

                // The Entry kinds reuse labels of other kinds, e.g. EntryAuthorized and Authorized
                // both give "Autorizado".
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

                case LogDocumentStatusEnum.EventAuthorized:
                    return "Evento autorizado";

            }

            // Reached only when Kind matched no case above: DocumentStatus 0 gives "Pendente de
            // envio", 1 gives "Pendente de retorno", and any other value an empty string. For
            // example, a Kind with no case and DocumentStatus 1 shows "Pendente de retorno", and
            // GetRowColor then paints the row orange.
            switch (this.DocumentStatus)
            {
                case 1:
                    return "Pendente de retorno";
                case 0:
                    return "Pendente de envio";
            }

            return string.Empty;
        }

        /// <summary>
        /// Obtém o tipo de emissão do documento
        /// </summary>
        /// <returns>Descriação do tipo</returns>
        private string GetTypeEmission()
        {
            // Takes the character at index 34 (the 35th) of the key after RemoveDocumentKeyPrefix;
            // Substring throws ArgumentOutOfRangeException when that string is shorter than 35
            // characters.
            string emission = this.DocKey.RemoveDocumentKeyPrefix().Substring(34, 1);

            // The same digit reads differently per model: with "4", model "55" gives "DPEC/EPEC"
            // and "57" gives "EPEC", while "58" has no case for it and returns empty. Any model
            // other than these three also yields an empty string.
            switch (this.DocModel)
            {
                case "55":
                    return GetNfeEmissionType(emission);
                case "57":
                    return GetCteEmissionType(emission);
                case "58":
                    return GetMdfeEmissionType(emission);
            }

            return string.Empty;
        }

        /// <summary>
        /// Only "1" and "2" are mapped; every other digit returns an empty string.
        /// </summary>
        private string GetMdfeEmissionType(string emission)
        {
            switch (emission)
            {
                case "1":
                    return "Normal";
                case "2":
                    return "Contingência";
            }

            return string.Empty;
        }

        /// <summary>
        /// Digits 3 and 6 have no case here and return an empty string.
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
            }

            return string.Empty;
        }

        /// <summary>
        /// Digit 8 has no case here, unlike in GetCteEmissionType, and returns an empty string.
        /// </summary>
        private string GetNfeEmissionType(string emission) {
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
            }

            return string.Empty;
        }
        /// <summary>
        /// Three outcomes: a null or empty stored code gives "false", one of the five listed codes
        /// gives "true", and any other value gives "error". Matching is exact string comparison, so
        /// " 135" or "0135" is not recognised and reads as "error".
        /// </summary>
        private string GetLastEventStatus() {

            if (string.IsNullOrEmpty(this._LastEventStatus))
                return "false";
            else {
                switch (this._LastEventStatus)
                {
                    case "113":
                    case "128":
                    case "135":
                    case "136":
                    case "155":
                        return "true";
                }
                return "error";
            }
        }


        /// <summary>
        /// Red and orange are first decided from explicit Kind lists; the final branch also checks
        /// the GetStatus label, which catches DPECCreated and EPECCreated (both "Pendente de
        /// envio") and kinds with no GetStatus case whose DocumentStatus is 0 or 1, turning them
        /// orange.
        /// </summary>
        public Color GetRowColor()
        {
            // The red set is exactly these eleven kinds.
            if (this.Kind == LogDocumentStatusEnum.SendAborted ||
                this.Kind == LogDocumentStatusEnum.ReturnAborted ||
                this.Kind == LogDocumentStatusEnum.Blocked ||
                this.Kind == LogDocumentStatusEnum.Forbidden ||
                this.Kind == LogDocumentStatusEnum.Rejected ||
                this.Kind == LogDocumentStatusEnum.DPECRejected ||
                this.Kind == LogDocumentStatusEnum.EPECRejected ||
                this.Kind == LogDocumentStatusEnum.DPECAborted ||
                this.Kind == LogDocumentStatusEnum.EPECAborted ||
                this.Kind == LogDocumentStatusEnum.CancelAborted ||
                this.Kind == LogDocumentStatusEnum.SpecificCStatForIntegration)
            {
                return Color.Red;
            }
            else if (this.Kind == LogDocumentStatusEnum.SendPendency ||
                     this.Kind == LogDocumentStatusEnum.ReturnPendency ||
                     this.Kind == LogDocumentStatusEnum.SentToADe ||
                     this.Kind == LogDocumentStatusEnum.ReturnPendencyADe ||
                     this.Kind == LogDocumentStatusEnum.SendPendencyADe ||
                     this.Kind == LogDocumentStatusEnum.Failed ||
                     this.Kind == LogDocumentStatusEnum.SchemaFail)
            {
                // EntryFailed shares Failed's "Falha" label but is not in this list, so it reaches
                // the final branch and is painted gray.
                return Color.Orange;
            }
            else
            {
                // Compared against the exact strings GetStatus returns, so rewording those two
                // labels changes which rows turn orange; anything else, including an empty label,
                // gets gray RGB(114,114,114).
                string status = this.GetStatus();

                if (status == "Pendente de retorno" || status == "Pendente de envio")
                    return Color.Orange;
                else
                    return Color.FromArgb(0x72, 0x72, 0x72);
            }
        }
    }
}
