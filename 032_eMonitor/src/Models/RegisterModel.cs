/*
 * Models for the register consultation screens. The *FormatPage types add display labels and
 * SelectLists for the page. ConsultRegisterFilterModel carries the same filter values without
 * lists and with int Situation and ConsultUF, where the page type uses long. The detail and page
 * wrapper models create their child objects in constructors, so those start non-null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using Foolproof;

namespace eMonitor.Models
{public class ConsultRegisterDetailFormatPage
  {
    /// <summary>
    /// The CadConsult list starts empty, never null.
    /// </summary>
    public ConsultRegisterDetailFormatPage() => this.CadConsult = new List<CadConsultRegisterDetailFormatPage>();

    [Display(Name = "Código")]
    public string CStat { get; set; }    

    [Display(Name = "Descrição")]
    public string Reason { get; set; }

    /// <summary>
    /// Non-nullable, so an unset value is DateTime.MinValue.
    /// </summary>
    [Display(Name = "Data da consulta: ")]
    public DateTime ConsultDate { get; set; }

    /// <summary>
    /// Each entry is one registration with its name, documents, IE and status.
    /// </summary>
    public List<CadConsultRegisterDetailFormatPage> CadConsult { get; set; }
  }
  
  public class CadConsultRegisterDetailFormatPage
  {
    [Display(Name = "Nome")]
    public string Name { get; set; }

    [Display(Name = "CNPJ")]
    public string CNPJ { get; set; }

    [Display(Name = "CPF")]
    public string CPF { get; set; }

    [Display(Name = "IE")]
    public string IE { get; set; }

    [Display(Name = "Situação")]
    public string Status { get; set; }
  }
  
  /// <summary>
  /// Each selected value sits next to the SelectList the view fills it from.
  /// </summary>
  public class ConsultRegisterFilterFormatPage
  {
    [Display(Name = "Situação")]
    public long Situation { get; set; }

    public SelectList SituationList { get; set; }
    
    [Display(Name = "Data inicial")]
    public DateTime StartDate { get; set; }

    [Display(Name = "Data final")]
    public DateTime EndDate { get; set; }

    [Display(Name = "CNPJ do Destinatário")]
    public string CNPJDest { get; set; }

    [Display(Name = "CPF do Destinatário")]
    public string CPFDest { get; set; }

    [Display(Name = "CNPJ")]
    public string ConsultCNPJ { get; set; }

    [Display(Name = "CPF")]
    public string ConsultCPF { get; set; }
    
    [Display(Name = "IE")]
    public string ConsultIE { get; set; }

    /// <summary>
    /// Declared long here but int in ConsultRegisterFilterModel, so copying a value across needs a
    /// conversion.
    /// </summary>
    [Display(Name = "Estado")]
    public long ConsultUF { get; set; }

    public SelectList ConsultUFList { get; set; }

    [Display(Name = "Job")]
    public long ConsultJob { get; set; }

    public SelectList ConsultJobList { get; set; }
  }
  
  /// <summary>
  /// Same filter values as ConsultRegisterFilterFormatPage, without labels or option lists.
  /// </summary>
  public class ConsultRegisterFilterModel
  {
    public int Situation { get; set; }

    public DateTime StartDate { get; set; }

    public DateTime EndDate { get; set; }

    public string CNPJDest { get; set; }

    public string CPFDest { get; set; }

    public string ConsultCNPJ { get; set; }

    public string ConsultCPF { get; set; }

    public string ConsultIE { get; set; }

    public int ConsultUF { get; set; }

    public long ConsultJob { get; set; }
  }

  /// <summary>
  /// One result row; Id has no display name.
  /// </summary>
  public class ConsultRegisterGridModel
  {
    public long Id { get; set; }

    [Display(Name = "Nome")]
    public string Name { get; set; }

    [Display(Name = "CNPJ do Destinatário")]
    public string CNPJDest { get; set; }

    [Display(Name = "CPF do Destinatário")]
    public string CPFDest { get; set; }

    [Display(Name = "Status")]
    public string Status { get; set; }

    [Display(Name = "Data da Consulta")]
    public DateTime ConsultDate { get; set; }
  }

  public class ConsultRegisterModel
  {
    /// <summary>
    /// Filter starts as an empty page filter, so the view can read its properties directly.
    /// </summary>
    public ConsultRegisterModel() => this.Filter = new ConsultRegisterFilterFormatPage();
    
    public ConsultRegisterFilterFormatPage Filter { get; set; }
  }
}
