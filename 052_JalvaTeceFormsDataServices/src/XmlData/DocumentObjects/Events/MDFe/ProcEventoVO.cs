using System.Xml.Serialization;

namespace JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.MDFe;

/// <summary>
/// Processed MDF-e event: the submitted event paired with the authority's reply.
/// </summary>
[XmlRoot(ElementName = "procEventoMDFe")]
public class MDFeProcEventoMDFeVO
{
    /// <summary>
    /// Evento
    /// </summary>
    [XmlElement(ElementName = "eventoMDFe")]
    public EventoMDFe eventoMDFe;

    /// <summary>
    /// Retorno do evento
    /// </summary>
    [XmlElement(ElementName = "retEventoMDFe")]
    public MDFeRetEventoVO retEventoMDFe;

    /// <summary>
    /// Versão do schema
    /// </summary>
    [XmlAttribute(AttributeName = "versao")]
    public string versao = string.Empty;
}

/// <summary>
/// Reply to an MDF-e event. Every text field in it defaults to empty, so a missing element reads
/// back as "" rather than null.
/// </summary>
public class MDFeRetEventoVO
{
    /// <summary>
    /// Informações do retorno do evento
    /// </summary>
    [XmlElement(ElementName = "infEvento")]
    public MDFeInfEventoVO infEvento;

    /// <summary>
    /// Versão do schema do retorno do evento
    /// </summary>
    [XmlAttribute(AttributeName = "versao")]
    public string versao = string.Empty;
}

/// <summary>
/// Reply details. The status is in cStat with xMotivo as its text, and nProt holds the registration
/// protocol.
/// </summary>
public class MDFeInfEventoVO
{
    /// <summary>
    /// Identificador da tag de retorno do evento
    /// </summary>
    [XmlAttribute(AttributeName = "Id")]
    public string Id = string.Empty;

    /// <summary>
    /// Tipo de ambiente onde o evento foi submetido
    /// </summary>
    [XmlElement(ElementName = "tpAmb")]
    public string tpAmb = string.Empty;

    /// <summary>
    /// Versão da aplicação que processou o evento
    /// </summary>
    [XmlElement(ElementName = "verAplic")]
    public string verAplic = string.Empty;

    /// <summary>
    /// Código do órgão onde o evento foi processado
    /// </summary>
    [XmlElement(ElementName = "cOrgao")]
    public string cOrgao = string.Empty;

    /// <summary>
    /// Código do status do retorno do evento
    /// </summary>
    [XmlElement(ElementName = "cStat")]
    public string cStat = string.Empty;

    /// <summary>
    /// Descrição do retorno do evento
    /// </summary>
    [XmlElement(ElementName = "xMotivo")]
    public string xMotivo = string.Empty;

    /// <summary>
    /// Chave da MDFe que o evento está se referenciando
    /// </summary>
    [XmlElement(ElementName = "chMDFe")]
    public string chMDFe = string.Empty;

    /// <summary>
    /// Código do evento
    /// </summary>
    [XmlElement(ElementName = "tpEvento")]
    public string tpEvento = string.Empty;

    /// <summary>
    /// Descrição do evento
    /// </summary>
    [XmlElement(ElementName = "xEvento")]
    public string xEvento = string.Empty;

    /// <summary>
    /// Número Sequência do evento
    /// </summary>
    [XmlElement(ElementName = "nSeqEvento")]
    public string nSeqEvento = string.Empty;

    /// <summary>
    /// Data/Hora do registro do evento
    /// </summary>
    [XmlElement(ElementName = "dhRegEvento")]
    public string dhRegEvento = string.Empty;

    /// <summary>
    /// Número do protocolo de registro do evento
    /// </summary>
    [XmlElement(ElementName = "nProt")]
    public string nProt = string.Empty;
}
