/*
 * Nested XML model for a statistics batch under a Statistics root, keyed by a StatisticID
 * attribute. Most product sections use ProductInOut, which goes CNPJ, then emission date, then a
 * Totals block of counts plus per-city totals. NFC-e uses its own deeper tree (issuer, process
 * date, concentrator, agent) and keeps its counts at agent level. Each product section carries its
 * own license GUID and token.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.License.VO
{
  [XmlRoot("Statistics")]
  public class StatisticsXml
  {
    [XmlAttribute("StatisticID")]
    public long StatisticID { get; set; }

    public ProductNFCe NFCe { get; set; }

    public ProductInOut CTeIn { get; set; }

    public ProductInOut CTeOut { get; set; }

    public ProductInOut NFeIn { get; set; }

    public ProductInOut NFeOut { get; set; }

    public ProductInOut MDFe { get; set; }

    public ProductInOut MDFeIn { get; set; }

    public ProductInOut MDFeOut { get; set; }

    public ProductInOut NFSeIn { get; set; }

    public ProductInOut NFSeOut { get; set; }
  }

  public class ProductInOut
  {
    public Guid LicenseID { get; set; }
    
    public string Token { get; set; }

    [XmlElement("CNPJ")]
    public List<Cnpj> CNPJ { get; set; }

    /// <summary>
    /// Starting CNPJ as an empty list lets callers Add without a null check. An instance with no
    /// entries serializes with no CNPJ elements at all.
    /// </summary>
    public ProductInOut()
    {
      CNPJ = new List<Cnpj>();
    }
  }

  public class Cnpj
  {
    [XmlAttribute]
    public string Valor { get; set; }

    /// <summary>
    /// Each item is written as its own DatasEmissao element directly under Cnpj, with no wrapping
    /// element. Unlike in ProductInOut, no constructor creates this list, so it stays null until
    /// set.
    /// </summary>
    [XmlElement]
    public List<EmissionDate> DatasEmissao { get; set; }
  }

  public class EmissionDate
  {
    [XmlAttribute]
    public string Data { get; set; }

    public Totals Totals { get; set; }

    [XmlArray("TotalByCity")]
    [XmlArrayItem("City")]
    public List<Cidade> TotalByCity { get; set; }

    /// <summary>
    /// Creating Totals and the city list up front means a new date serializes zeroed counts and an
    /// empty TotalByCity element instead of leaving them out.
    /// </summary>
    public EmissionDate()
    {
      this.Totals = new Totals();
      TotalByCity = new List<Cidade>();
    }
  }

  public class Totals
  {
    public Totals()
    {
      SimbolicRegister = false;
    }

    public long TotalAbort { get; set; }

    public long TotalAuthor { get; set; }

    public long TotalCan { get; set; }

    public long TotalDen { get; set; }

    public long TotalInut { get; set; }

    public long TotalAuthorTransfer { get; set; }

    public long TotalCanTransfer { get; set; }

    public bool SimbolicRegister { get; set; }
  }

  public class Cidade
  {
    [XmlAttribute]
    public string cMun { get; set; }

    /// <summary>
    /// XmlText places the count as element content, so each City element has a cMun attribute and a
    /// numeric body.
    /// </summary>
    [XmlText]
    public Int64 Value { get; set; }
  }

  public class ProductNFCe
  {
    public Guid LicenseID { get; set; }

    public string Token { get; set; }

    [XmlArray("Issuers")]
    [XmlArrayItem("Issuer")]
    public List<Issuer> Issuer { get; set; }
  }

  public class Issuer
  {
    [XmlAttribute]
    public string CNPJ { get; set; }

    [XmlArray("ProcessDates")]
    [XmlArrayItem("ProcessDate")]
    public List<ProcessDate> ProcessDate { get; set; }
  }

  public class ProcessDate
  {
    [XmlAttribute]
    public string Data { get; set; }

    [XmlArray("Concentrators")]
    [XmlArrayItem("Concentrator")]
    public List<Concentrator> Concentrator { get; set; }
  }

  public class Concentrator
  {
    [XmlAttribute]
    public long Id { get; set; }

    [XmlArray("Agents")]
    [XmlArrayItem("Agent")]
    public List<Agent> Agents { get; set; }
  }

  public class Agent
  {
    [XmlAttribute]
    public long Id { get; set; }

    public long TotalAuthor { get; set; }

    public long TotalAuthorCont { get; set; }

    public long TotalCan { get; set; }

    public long TotalInut { get; set; }

    public long TotalDen { get; set; }

    public long TotalAbort { get; set; }
  }
}
