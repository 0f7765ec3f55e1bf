/*
 * Models one row of a document monitor: identity fields, the document key, and many status flags,
 * each a CStatStatus that reads as a bool and may carry a status code. GetStatus, GetStatusKind
 * and GetLastRelevantCStat walk those flags in nearly the same priority order, so the first flag
 * that is set decides the text, the enum kind and the code. GetMonitorRowColor colours the row
 * from that kind. EmissionType reads the emission flags and falls back to a digit at a fixed
 * offset from the end of DocKey, and DocKeyFormatted builds its label from that result.
 * CStatStatus supplies the bool conversions, and LogDocumentSelectedVO is a flat record of
 * selection fields.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.LogDocument.LogDocumentAdjustments;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.VO;
using JalvaTec.Util;


namespace JalvaTec.Services.Business.LogDocument {
  public class LogDocumentMonitorVO : LogDocumentMonitor {

    #region Main

    private string _docNumber;
    public Int64 DocumentId { get; set; }
    public string DocKey { get; set; }
    public string KeyList { get; set; }
    /// <summary>
    /// Takes the two characters at index 20 of DocKey after RemoveDocumentKeyPrefix; if that result
    /// is shorter than 22 characters, Substring throws ArgumentOutOfRangeException.
    /// </summary>
    public string DocModel { get { return JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(DocKey).Substring(20, 2); } }
    public string TotalValue { get; set; }
    public string TotalValueDFe { get; set; }
    public string XPed { get; set; }
    public Int64 ParentId { get; set; }
    public Int32 DocumentStatus { get; set; }
    public DateTime ShowDate { get; set; }
    public Int64 JobId { get; set; }
    public string JobName { get; set; }
    public JalvaTec.eForms.VO.Job.TorrelioJobType JobKind { get; set; }
    /// <summary>
    /// Each initializer goes through the implicit bool conversion, so every flag starts as its own
    /// CStatStatus with CStat -1. Assigning true or false later also creates a new object with
    /// CStat -1, so a code survives only when the object is built with the two-argument
    /// constructor.
    /// </summary>
    public CStatStatus Authorized = false;
    public CStatStatus Cancelled = false;
    public CStatStatus Rejected = false;
    public CStatStatus Forbidden = false;
    public CStatStatus Printed = false;
    public CStatStatus PrintedInFS = false;
    public CStatStatus PrintedInFSDA = false;
    public CStatStatus PrintedInDPEC = false;
    public CStatStatus PrintedInSVC = false;
    public CStatStatus PrintedInOffline = false;
    public CStatStatus Reprinted = false;
    public CStatStatus Colded = false;
    public CStatStatus SendPendency = false;
    public CStatStatus ReturnPendency = false;
    public CStatStatus Nullify = false;
    public CStatStatus Processed = false;
    public CStatStatus DownloadNotAllowed = false;
    public CStatStatus Failed = false;
    public CStatStatus FailedSchema = false;
    public CStatStatus Duplicated = false;
    public CStatStatus DPECCreated = false;
    public CStatStatus DPECAborted = false;
    public CStatStatus DPECAuthorized = false;
    public CStatStatus DPECRejected = false;
    public CStatStatus Voided = false;
    public CStatStatus Replaced = false;
    public CStatStatus Annulment = false;
    public CStatStatus Substitute = false;
    public CStatStatus ReturnAborted = false;
    public CStatStatus SendAborted = false;
    public CStatStatus Blocked = false;
    public CStatStatus CancelAborted = false;
    public CStatStatus ProcessedEvent = false;
    public CStatStatus CompleteLoad = false;
    public CStatStatus Pendency = false;
    public CStatStatus EventAuthorized = false;
    public CStatStatus Integrated = false;
    public CStatStatus OriginType = false;
    public CStatStatus Closed = false;
    public CStatStatus ClosedAborted = false;
    public CStatStatus PrintedInMDFeContingency = false;
    public CStatStatus CTeEmissionTypeNormal = false;
    public CStatStatus CTeEmissionTypeFS = false;
    public CStatStatus SentToADe = false;
    public CStatStatus SendPendencyADe = false;
    public CStatStatus ReturnPendencyADe = false;
    public CStatStatus CTeEmissionTypeEPEC = false;
    public CStatStatus EPECCreated = false;
    public CStatStatus EPECAborted = false;
    public CStatStatus EPECAuthorized = false;
    public CStatStatus EPECPendingSync = false;
    public CStatStatus EPECRejected = false;
    public CStatStatus PrintedInEPEC = false;
    public CStatStatus NFeEmissionTypeNormal = false;
    public CStatStatus NFeEmissionTypeFS = false;
    public CStatStatus NFeEmissionTypeSCAN = false;
    public CStatStatus NFeEmissionTypeDPEC = false;
    public CStatStatus NFeEmissionTypeFSDA = false;
    public CStatStatus NFeEmissionTypeEPEC = false; 

    /// <summary>
    /// Pads to at least nine digits, so "123" becomes "000000123", and longer values are kept as
    /// they are. A null value makes PadLeft throw.
    /// </summary>
    public string DocNumber {
      get { return _docNumber; }
      set { _docNumber = value.PadLeft(9, '0'); }
    }

    public string DocSeries { get; set; }

    /// <summary>
    /// Both segments are counted back from the end of DocKey. On a 44-character key, the
    /// 3-character segment starts at index 22 and the 9-character segment at index 25, which gives
    /// "Num/Key/EmissionType".
    /// </summary>
    public string DocKeyFormatted {
      get {
        String Key = DocKey.Substring(DocKey.Length - 22, 3);

        String Num = DocKey.Substring(DocKey.Length - 19, 9);

        return Num + "/" + Key + "/" + this.EmissionType;
      }
    }

    /// <summary>
    /// Each document kind is tested in turn. NFe is checked first, then MDFe, and any other key is
    /// handled by the CTe branch.
    /// </summary>
    public string EmissionType {
      get {
        // For NFe, the explicit emission flags win in the order listed; only when none is set does
        // the key digit decide.
        if (IsNFe()) {
          if (NFeEmissionTypeNormal) return "Normal";
          if (NFeEmissionTypeFS) return "FS";
          if (NFeEmissionTypeSCAN) return "SCAN";
          if (NFeEmissionTypeDPEC) return "DPEC/EPEC";
          if (NFeEmissionTypeEPEC) return "DPEC/EPEC";
          if (NFeEmissionTypeFSDA) return "FS-DA";

          // The digit sits 10 characters before the end of DocKey. A non-digit makes
          // Convert.ToInt16 throw FormatException, and a digit such as 6 yields "SVC-AN". Digits
          // not listed give an empty string.
          int tpEmis = Convert.ToInt16(DocKey.Substring(DocKey.Length - 10, 1));
          switch (tpEmis) {
            case 1: return "Normal";
            case 2: return "FS";
            case 3: return "SCAN";
            case 4: return "DPEC/EPEC";
            case 5: return "FS-DA";
            case 6: return "SVC-AN";
            case 7: return "SVC-RS";
            default: return string.Empty;
          }
        }

        // MDFe has no flags of its own here, so only the key digit is read, and just 1 and 2 are
        // mapped.
        if (IsMDFe()) {
          int tpEmis = Convert.ToInt16(DocKey.Substring(DocKey.Length - 10, 1));
          switch (tpEmis) {
            case 1: return "Normal";
            case 2: return "Contingência";
            default: return string.Empty;
          }
        }

        // The CTe flags are checked before the key digit. In the fallback, digits 3 and 6 are not
        // listed, so they return an empty string, like any other unlisted digit.
        if (CTeEmissionTypeNormal) return "Normal";
        else if (CTeEmissionTypeFS) return "FS";
        else if (CTeEmissionTypeEPEC) return "EPEC";
        else {
          int tpEmis = Convert.ToInt16(DocKey.Substring(DocKey.Length - 10, 1));
          switch (tpEmis) {
            case 1: return "Normal";
            case 2: return "OFFLINE";
            case 4: return "EPEC";
            case 5: return "FS-DA";
            case 7: return "SVC-RS";
            case 8: return "SVC-SP";
          }
          return string.Empty;
        }
      }
    }

    public DateTime EmissionDate { get; set; }

    /// <summary>
    /// Computed from the flags on every read; nothing is stored.
    /// </summary>
    public string Status {
      get { return GetStatus(); }
    }
    #endregion

    #region Manifestation
    public bool OperationConfirm { get; set; }
    public bool OperationKnowledge { get; set; }
    public bool OperationNotConfirmed { get; set; }
    public bool OperationUnknown { get; set; }
    public List<EventsVO> ManifestationHistory { get; set; }
    #endregion

    public bool InCold { get; set; }
    public string Dest { get; set; }
    public string DestName { get; set; }
    public string LastRejection { get; set; }
    public string ErpControl { get; set; }
    public string EmitCNPJ { get; set; }
    public Int32 LastRejectionCode { get; set; }
    public string LastEventStatus { get; set; }

    public IEnumerable<LogDocumentStatusEnum> LogDocumentHistory { get; set; }
    
    public int SequenceNumber { get; set; }

    public bool Hidden { get; set; }

    public List<LogDocumentMonitorVO> RelatedDocumentList { get; set; }

    public string Integration { get; set; }
    public DateTime DhIntegration { get; set; }
    public bool Origin { get; set; }

    public DateTime DhProcess { get; set; }

    public Nullable<LogDocumentCorrectionStatusEnum> LogDocumentAdjustStatus { get; set; }

    public LogDocumentCorrectionType LogDocumentCorrectionType { get; set; }


    #region Constructors

    /// <summary>
    /// Only ManifestationHistory is created here. RelatedDocumentList and LogDocumentHistory stay
    /// null until they are assigned.
    /// </summary>
    public LogDocumentMonitorVO() {
      ManifestationHistory = new List<EventsVO>();
      ShowDate = DateTime.MinValue;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Case-sensitive search for "NFe" anywhere in DocKey. A null DocKey throws.
    /// </summary>
    public bool IsNFe() {
      return !(DocKey.IndexOf("NFe") == -1);
    }

    public bool IsMDFe() {
      return !(DocKey.IndexOf("MDFe") == -1);
    }

    /// <summary>
    /// The history must be null or an IList implementation, because any other sequence makes the
    /// cast throw. The last element counts as the latest entry, and a null or empty history falls
    /// back to the status computed from the flags.
    /// </summary>
    public LogDocumentStatusEnum GetLastStatus() {
      IList<LogDocumentStatusEnum> historyAux = (IList < LogDocumentStatusEnum >)LogDocumentHistory;
      if (historyAux != null && historyAux.Count > 0) {
        return historyAux[historyAux.Count - 1];
      }

      return GetStatusKind();
    }

    /// <summary>
    /// The history must be null or an actual List, because the cast needs exactly that type. A null
    /// history returns false.
    /// </summary>
    public bool ContainsStatus(LogDocumentStatusEnum status) {
      List<LogDocumentStatusEnum> historyAux = (List<LogDocumentStatusEnum>)LogDocumentHistory;

      historyAux = historyAux?.FindAll(item => item == status);

      return historyAux != null && historyAux.Count > 0;
    }

    /// <summary>
    /// The first flag that is set wins, so cancellation outranks authorization and authorization
    /// outranks rejection. When SendPendency and EPECPendingSync are both set, the EPEC text is
    /// shown. With no flag set, the text is the same as for a plain send pendency.
    /// </summary>
    public virtual string GetStatus() {
      if (Cancelled) return "Cancelado";
      else if (CancelAborted) return "Cancelamento abortado";
      else if (Closed) return "Encerrado";
      else if (ClosedAborted) return "Encerramento abortado";
      else if (Replaced) return "Substituído";
      else if (Voided) return "Anulado";
      else if (Nullify) return "Inutilizado";
      else if (Authorized) return "Autorizado";
      else if (Forbidden) return "Denegado";
      else if (ReturnAborted) return "Retorno abortado";
      else if (ReturnPendency) return "Pendente de retorno";
      else if (EPECAborted) return "EPEC abortado";
      else if (DPECAborted) return "DPEC abortado";
      else if (SendAborted) return "Envio abortado";
      else if (ReturnPendencyADe) return "Pendente de retorno do AD-e";
      else if (SendPendencyADe) return "Pendente de envio do AD-e";
      else if (SendPendency && EPECPendingSync) return "EPEC pendente de sincronização";
      else if (SendPendency) return "Pendente de envio";
      else if (EPECPendingSync) return "EPEC pendente de sincronização";
      else if (DPECAuthorized) return "DPEC autorizado";
      else if (EventAuthorized) return "Evento autorizado";
      else if (Rejected) return "Rejeitado";
      else if (Duplicated) return "Duplicado";
      else if (FailedSchema) return "Falha de Schema";
      else if (Blocked) return "Bloqueado";
      else if (Processed) return "Processado";
      else if (DownloadNotAllowed) return "Download não permitido";
      else if (Failed) return "Falha";
      else if (ProcessedEvent) return "Evento processado";
      else return "Pendente de envio";
    }

    /// <summary>
    /// Follows the order of GetStatus with a few differences: the step after SendPendency tests
    /// EPECAuthorized and returns EPECPendingSync, FailedSchema maps to SchemaFail, and
    /// DownloadNotAllowed maps to EntryDownloadNotAllowed. GetLastStatus, GetMonitorRowColor and
    /// the cache's kind sort all depend on this result.
    /// </summary>
    public virtual LogDocumentStatusEnum GetStatusKind() {
      if (Cancelled) return LogDocumentStatusEnum.Cancelled;
      else if (CancelAborted) return LogDocumentStatusEnum.CancelAborted;
      else if (Closed) return LogDocumentStatusEnum.Closed;
      else if (ClosedAborted) return LogDocumentStatusEnum.ClosedAborted;
      else if (Replaced) return LogDocumentStatusEnum.Replaced;
      else if (Voided) return LogDocumentStatusEnum.Voided;
      else if (Nullify) return LogDocumentStatusEnum.Nullify;
      else if (Authorized) return LogDocumentStatusEnum.Authorized;
      else if (Forbidden) return LogDocumentStatusEnum.Forbidden;
      else if (ReturnAborted) return LogDocumentStatusEnum.ReturnAborted;
      else if (ReturnPendency) return LogDocumentStatusEnum.ReturnPendency;
      else if (EPECAborted) return LogDocumentStatusEnum.EPECAborted;
      else if (DPECAborted) return LogDocumentStatusEnum.DPECAborted;
      else if (SendAborted) return LogDocumentStatusEnum.SendAborted;
      else if (ReturnPendencyADe) return LogDocumentStatusEnum.ReturnPendencyADe;
      else if (SendPendencyADe) return LogDocumentStatusEnum.SendPendencyADe;
      else if (SendPendency && EPECPendingSync) return LogDocumentStatusEnum.EPECPendingSync;
      else if (SendPendency) return LogDocumentStatusEnum.SendPendency;
      else if (EPECAuthorized) return LogDocumentStatusEnum.EPECPendingSync;
      else if (DPECAuthorized) return LogDocumentStatusEnum.DPECAuthorized;
      else if (EventAuthorized) return LogDocumentStatusEnum.EventAuthorized;
      else if (Rejected) return LogDocumentStatusEnum.Rejected;
      else if (Duplicated) return LogDocumentStatusEnum.Duplicated;
      else if (FailedSchema) return LogDocumentStatusEnum.SchemaFail;
      else if (Blocked) return LogDocumentStatusEnum.Blocked;
      else if (Processed) return LogDocumentStatusEnum.Processed;
      else if (DownloadNotAllowed) return LogDocumentStatusEnum.EntryDownloadNotAllowed;
      else if (Failed) return LogDocumentStatusEnum.Failed;
      else if (ProcessedEvent) return LogDocumentStatusEnum.ProcessedEvent;
      else return LogDocumentStatusEnum.SendPendency;
    }

    /// <summary>
    /// Checks all DPEC flags before any EPEC flag, and within each group follows the order
    /// authorized, aborted, rejected, created.
    /// </summary>
    public LogDocumentStatusEnum GetDPEC_EPECStatus() {
      if (DPECAuthorized) return LogDocumentStatusEnum.DPECAuthorized;
      else if (DPECAborted) return LogDocumentStatusEnum.DPECAborted;
      else if (DPECRejected) return LogDocumentStatusEnum.DPECRejected;
      else if (DPECCreated) return LogDocumentStatusEnum.DPECCreated;
      else if (EPECAuthorized) return LogDocumentStatusEnum.EPECAuthorized;
      else if (EPECAborted) return LogDocumentStatusEnum.EPECAborted;
      else if (EPECRejected) return LogDocumentStatusEnum.EPECRejected;
      else if (EPECCreated) return LogDocumentStatusEnum.EPECCreated;
      else return LogDocumentStatusEnum.SendPendency;
    }

    public LogDocumentStatusEnum GetEPECStatus() {
      return LogDocumentStatusEnum.SendPendency;
    }

    /// <summary>
    /// Appends a two-letter code and a space for each set flag, so a row that is authorized and
    /// printed shows "At Pr ". With no flag set, the result is empty.
    /// </summary>
    public override string ToString() {
      string Output = string.Empty;

      Output += Authorized ? "At " : string.Empty;
      Output += SendPendency ? "PE " : string.Empty;
      Output += ReturnPendency ? "PR " : string.Empty;
      Output += Colded ? "Co " : string.Empty;
      Output += Cancelled ? "Ca " : string.Empty;
      Output += Forbidden ? "De " : string.Empty;
      Output += Rejected ? "Rj " : string.Empty;
      Output += Printed ? "Pr " : string.Empty;
      Output += Reprinted ? "Rp " : string.Empty;
      Output += Nullify ? "In " : string.Empty;
      Output += Failed ? "Fa " : string.Empty;
      Output += Integrated ? "Im " : string.Empty;
      Output += OriginType ? "Or " : string.Empty;
      return Output;
    }

    /// <summary>
    /// RelatedDocumentList must be assigned first, because the constructor leaves it null. An empty
    /// list returns false.
    /// </summary>
    public bool ExistsPendency() {
      foreach (LogDocumentMonitorVO relatedDoc in this.RelatedDocumentList) {
        if (relatedDoc.Pendency) return true;
      }

      return false;
    }


    #endregion

    /// <summary>
    /// Aborted, blocked, denied and rejected kinds show in red; pending and failed kinds show in
    /// orange; all others show in black.
    /// </summary>
    public Color GetMonitorRowColor() {
      LogDocumentStatusEnum kind = GetStatusKind();
      if (kind == LogDocumentStatusEnum.SendAborted
          || kind == LogDocumentStatusEnum.ReturnAborted
          || kind == LogDocumentStatusEnum.Blocked
          || kind == LogDocumentStatusEnum.Forbidden
          || kind == LogDocumentStatusEnum.Rejected
          || kind == LogDocumentStatusEnum.DPECRejected
          || kind == LogDocumentStatusEnum.EPECRejected
          || kind == LogDocumentStatusEnum.DPECAborted
          || kind == LogDocumentStatusEnum.EPECAborted
          || kind == LogDocumentStatusEnum.CancelAborted
          || kind == LogDocumentStatusEnum.SpecificCStatForIntegration) {
        return Color.Red;
      }
      else if (kind == LogDocumentStatusEnum.SendPendency
               || kind == LogDocumentStatusEnum.ReturnPendency
               || kind == LogDocumentStatusEnum.SentToADe
               || kind == LogDocumentStatusEnum.ReturnPendencyADe
               || kind == LogDocumentStatusEnum.SendPendencyADe
               || kind == LogDocumentStatusEnum.Failed
               || kind == LogDocumentStatusEnum.SchemaFail) {
        return Color.Orange;
      }
      return Color.Black;
    }

    /// <summary>
    /// Uses the order of GetStatus without the EventAuthorized step and returns the winning flag's
    /// code. The result is -1 when that flag was set through a plain bool.
    /// </summary>
    public Int32 GetLastRelevantCStat() {
      if (Cancelled) return Cancelled.CStat;
      else if (CancelAborted) return CancelAborted.CStat;
      else if (Closed) return Closed.CStat;
      else if (ClosedAborted) return ClosedAborted.CStat;
      else if (Replaced) return Replaced.CStat;
      else if (Voided) return Voided.CStat;
      else if (Nullify) return Nullify.CStat;
      else if (Authorized) return Authorized.CStat;
      else if (Forbidden) return Forbidden.CStat;
      else if (ReturnAborted) return ReturnAborted.CStat;
      else if (ReturnPendency) return ReturnPendency.CStat;
      else if (EPECAborted) return EPECAborted.CStat;
      else if (DPECAborted) return DPECAborted.CStat;
      else if (SendAborted) return SendAborted.CStat;
      else if (ReturnPendencyADe) return ReturnPendencyADe.CStat;
      else if (SendPendencyADe) return SendPendencyADe.CStat;
      else if (SendPendency && EPECPendingSync) return EPECPendingSync.CStat;
      else if (SendPendency) return SendPendency.CStat;
      else if (EPECPendingSync) return EPECPendingSync.CStat;
      else if (DPECAuthorized) return DPECAuthorized.CStat;
      else if (Rejected) return Rejected.CStat;
      else if (Duplicated) return Duplicated.CStat;
      else if (FailedSchema) return FailedSchema.CStat;
      else if (Blocked) return Blocked.CStat;
      else if (Processed) return Processed.CStat;
      else if (DownloadNotAllowed) return DownloadNotAllowed.CStat;
      else if (Failed) return Failed.CStat;
      else if (ProcessedEvent) return ProcessedEvent.CStat;
      else return SendPendency.CStat;
    }
  }

  /// <summary>
  /// Pairs an active state with a status code. The conversions below let a flag be assigned and
  /// tested like a bool.
  /// </summary>
  public class CStatStatus {
    public bool Active;
    public Int32 CStat = -1;
    public CStatStatus() {
    }
    public CStatStatus(bool act, Int32 cstat) {
      Active = act;
      CStat = cstat;
    }

    /// <summary>
    /// Always builds a new object, so any CStat held by the replaced instance is lost and the new
    /// CStat is -1.
    /// </summary>
    public static implicit operator CStatStatus(bool arg) {
      CStatStatus obj = new CStatStatus();
      obj.Active = arg;
      return obj;
    }
    /// <summary>
    /// Reads Active. Converting a null reference throws NullReferenceException.
    /// </summary>
    public static implicit operator bool(CStatStatus s) {
      return s.Active;
    }
  }


  /// <summary>
  /// CStat defaults to -1, matching CStatStatus when no code is known.
  /// </summary>
  public class LogDocumentSelectedVO {
    public Int64 DocumentId;
    public Int64 JobId;
    public LogDocumentStatusEnum Kind;
    public DateTime StatusDate;
    public DateTime Emissiondate;
    public Int64 ProcessId;
    public string DocNumber;
    public string DocKey;
    public string KeyList;
    public DateTime CreatedDate;
    public Int32 SequenceNumber;
    public bool Hidden;
    public Int32 DocumentStatus;
    public string LasEventStatus;
    public Int32 CStat = -1;
  }
}
