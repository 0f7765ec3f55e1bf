/*
 * Describes the retConsNFeDest response for XmlSerializer as public string fields, and the values
 * are neither parsed nor checked. The root object holds status fields such as cStat, ultNSU and
 * indCont, plus a list of ret entries. Each Ret exposes resNFe, resCanc and resCCe summaries, and
 * any of these missing from an entry stays null after deserialization.
 */
using System.Collections;
using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe;

/// <summary>
/// XmlRoot binds this class to the retConsNFeDest document element, so deserializing a document
/// with a different root name throws.
/// </summary>
[XmlRoot(ElementName = "retConsNFeDest")]
public class RetConsNFeDestVO
{
    [XmlAttribute(AttributeName = "versao")]
    public string versao;

    [XmlElement(ElementName = "tpAmb")]
    public string tpAmb;

    [XmlElement(ElementName = "verAplic")]
    public string verAplic;

    [XmlElement(ElementName = "cStat")]
    public string cStat;

    [XmlElement(ElementName = "xMotivo")]
    public string xMotivo;

    [XmlElement(ElementName = "dhResp")]
    public string dhResp;

    [XmlElement(ElementName = "indCont")]
    public string indCont;

    [XmlElement(ElementName = "ultNSU")]
    public string ultNSU;

    /// <summary>
    /// Each repeated ret element, with no wrapper element, becomes one item in this list. The Type
    /// argument tells the serializer the item type of the untyped ArrayList, so an item that is not
    /// a Ret makes serialization throw. The list starts empty, so a response with no ret entries
    /// gives an empty list rather than null.
    /// </summary>
    [XmlElement(ElementName = "ret", Type = typeof(Ret))]
    public ArrayList ret = [];
}

public class Ret
{
    [XmlElement("resNFe")]
    public ResNFe resNFe;

    [XmlElement("resCanc")]
    public ResCanc resCanc;

    [XmlElement("resCCe")]
    public ResCCe resCCe;
}

/// <summary>
/// ResNFe and ResCanc map the same thirteen values, the NSU attribute and twelve elements. They
/// differ only in the element name that selects them inside Ret.
/// </summary>
public class ResNFe
{
    [XmlAttribute(AttributeName = "NSU")]
    public string NSU;

    [XmlElement(ElementName = "chNFe")]
    public string chNFe;

    [XmlElement(ElementName = "CNPJ")]
    public string CNPJ;

    [XmlElement(ElementName = "CPF")]
    public string CPF;

    [XmlElement(ElementName = "xNome")]
    public string xNome;

    [XmlElement(ElementName = "IE")]
    public string IE;

    [XmlElement(ElementName = "dEmi")]
    public string dEmi;

    [XmlElement(ElementName = "tpNF")]
    public string tpNF;

    [XmlElement(ElementName = "vNF")]
    public string vNF;

    [XmlElement(ElementName = "digVal")]
    public string digVal;

    [XmlElement(ElementName = "dhRecbto")]
    public string dhRecbto;

    [XmlElement(ElementName = "cSitNFe")]
    public string cSitNFe;

    [XmlElement(ElementName = "cSitConf")]
    public string cSitConf;
}

public class ResCanc
{
    [XmlAttribute(AttributeName = "NSU")]
    public string NSU;

    [XmlElement(ElementName = "chNFe")]
    public string chNFe;

    [XmlElement(ElementName = "CNPJ")]
    public string CNPJ;

    [XmlElement(ElementName = "CPF")]
    public string CPF;

    [XmlElement(ElementName = "xNome")]
    public string xNome;

    [XmlElement(ElementName = "IE")]
    public string IE;

    [XmlElement(ElementName = "dEmi")]
    public string dEmi;

    [XmlElement(ElementName = "tpNF")]
    public string tpNF;

    [XmlElement(ElementName = "vNF")]
    public string vNF;

    [XmlElement(ElementName = "digVal")]
    public string digVal;

    [XmlElement(ElementName = "dhRecbto")]
    public string dhRecbto;

    [XmlElement(ElementName = "cSitNFe")]
    public string cSitNFe;

    [XmlElement(ElementName = "cSitConf")]
    public string cSitConf;
}

/// <summary>
/// Unlike the other two summaries, this one carries event fields such as tpEvento, nSeqEvento and
/// xCorrecao, and has no issuer identification or value fields.
/// </summary>
public class ResCCe
{
    [XmlAttribute(AttributeName = "NSU")]
    public string NSU;

    [XmlElement(ElementName = "chNFe")]
    public string chNFe;

    [XmlElement(ElementName = "dhEvento")]
    public string dhEvento;

    [XmlElement(ElementName = "tpEvento")]
    public string tpEvento;

    [XmlElement(ElementName = "nSeqEvento")]
    public string nSeqEvento;

    [XmlElement(ElementName = "descEvento")]
    public string descEvento;

    [XmlElement(ElementName = "xCorrecao")]
    public string xCorrecao;

    [XmlElement(ElementName = "tpNF")]
    public string tpNF;

    [XmlElement(ElementName = "dhRecbto")]
    public string dhRecbto;
}
