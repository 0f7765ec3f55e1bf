/*
 * XML shape of a license document. Root attributes carry the version, name, id, grace time and
 * validation limit. Nested lists hold products (each listing enterprises with license type and
 * expiry) and tokens. Every scalar property maps to an attribute, and only the three lists become
 * child elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace JalvaTec.License.VO
{
  [XmlRoot("nddlicense")]
  public class LicenseVO
  {
    [XmlAttribute("version")]
    public string Version { get; set; }

    [XmlAttribute("name")]
    public string Name { get; set; }

    [XmlAttribute("licenseId")]
    public Guid LicenseId { get; set; }

    [XmlAttribute("graceTimeForUnregistered")]
    public string GraceTimeForUnregistered { get; set; }

    [XmlAttribute("limitForValidation")]
    public int LimitForValidation { get; set; }

    [XmlArray("products")]
    [XmlArrayItem("product")]
    public List<Product> Products { get; set; }

    [XmlArray("tks")]
    [XmlArrayItem("tk")]
    public List<string> Tokens { get; set; }
  }

  public class Product
  {
    [XmlAttribute("code")]
    public byte Code { get; set; }

    [XmlAttribute("description")]
    public string Description { get; set; }

    [XmlArray("enterprises")]
    [XmlArrayItem("enterprise")]
    public List<Enterprise> Enterprises { get; set; }
  }

  public class Enterprise
  {
    [XmlAttribute("identification")]
    public string Identification { get; set; }

    [XmlAttribute("licType")]
    public string LicenseType { get; set; }

    /// <summary>
    /// XmlSerializer parses this attribute as an xs:dateTime value, so text in any other format
    /// makes deserialization fail.
    /// </summary>
    [XmlAttribute("expireDate")]
    public DateTime ExpireDate { get; set; }
  }
}
