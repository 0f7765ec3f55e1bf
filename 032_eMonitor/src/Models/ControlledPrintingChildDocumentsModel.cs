/*
 * Models for the controlled-printing page of child documents: a row type, a page model that holds
 * open and printed rows plus a status filter, and the filter itself. The page model builds its
 * filter and both lists in its constructor, so they start non-null and empty.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace eMonitor.Models
{public class ControlledPrintingChildDocumentsDocumentModel
  {
    /// <summary>
    /// Column captions are fixed Portuguese text rather than resource lookups.
    /// </summary>
    [DisplayName("Ordem")]
    public int SequenceNumber { get; set; }
    
    [DisplayName("Série")]
    public string DocSerie { get; set; }
    
    [DisplayName("Nº Documento")]
    public string DocNumber { get; set; }
    
    [DisplayName("Status SEFAZ")]
    public string Status { get; set; }
    
    [DisplayName("Data")]
    public string Date { get; set; }

    [DisplayName("Boletos")]
    public string BolParc { get; set; }
    /// <summary>
    /// Carries no display name, unlike the labelled fields above it.
    /// </summary>
    public int StatusKind { get; set; }

    public bool Printed { get; set; }

    public long DocumentId { get; set; }

    public string ForeColor { get; set; }

    public bool Bold { get; set; }

    /// <summary>
    /// Every new row starts in black and not bold; any other look has to be set after construction.
    /// </summary>
    public ControlledPrintingChildDocumentsDocumentModel() {
      ForeColor = "Black";
      Bold = false;
    }
  }

  public class ControlledPrintingChildDocumentsModel
  {
    public long MasterId { get; set; }

    public ControlledPrintingChildDocumentsFilterModel Filter { get; set; }

    public List<ControlledPrintingChildDocumentsDocumentModel> OpenDocuments { get; set; }

    public List<ControlledPrintingChildDocumentsDocumentModel> PrintedDocuments { get; set; }

    public bool RequirePrinterSelection { get; set; }

    public bool AllowDisplayPrinterOnlyLinkedUser { get; set; }

    /// <summary>
    /// Views can enumerate both lists and read Filter without null checks on a freshly created
    /// model.
    /// </summary>
    public ControlledPrintingChildDocumentsModel()
    {
      Filter = new ControlledPrintingChildDocumentsFilterModel();
      OpenDocuments = new List<ControlledPrintingChildDocumentsDocumentModel>();
      PrintedDocuments = new List<ControlledPrintingChildDocumentsDocumentModel>();
    }
  }

  /// <summary>
  /// Each flag selects one status group for filtering.
  /// </summary>
  public class ControlledPrintingChildDocumentsFilterModel {
    public bool SelectAll { get; set; }

    [DisplayAttribute(Description = "Autorizados")]
    [DisplayNameAttribute("Autorizados")]
    public bool Authorized { get; set; }
    
    [DisplayAttribute(Description = "Denegados")]
    [DisplayNameAttribute("Denegados")]
    public bool Forbidden { get; set; }

    [DisplayAttribute(Description = "Rejeitados")]
    [DisplayNameAttribute("Rejeitados")]
    public bool Rejected { get; set; }

    [DisplayAttribute(Description = "Pendencia de envio")]
    [DisplayNameAttribute("Pendencia de envio")]
    public bool SendPendency { get; set; }

    [DisplayAttribute(Description = "Pendente de retorno")]
    [DisplayNameAttribute("Pendente de retorno")]
    public bool ReturnPendency { get; set; }

    public ControlledPrintingChildDocumentsFilterModel()
    {
      // The chained assignment sets all six flags to true, so a new filter starts with every
      // status selected.
      SelectAll = Authorized = Forbidden = Rejected = SendPendency = ReturnPendency = true;
    }
  }
}
