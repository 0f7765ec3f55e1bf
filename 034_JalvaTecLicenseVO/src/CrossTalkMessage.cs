using System;
using System.Xml.Serialization;

namespace JalvaTec.License.VO
{
  /// <summary>
  /// Envelope of every exchange: a header carrying routing and status data, and a body carrying one
  /// payload.
  /// </summary>
  [XmlRoot("CrossTalk_Message")]
  public class CrossTalkMessage
  {
    [XmlElement("CrossTalk_Header")]
    public CrossTalkHeader CrossTalkHeader { get; set; }

    [XmlElement("CrossTalk_Body")]
    public CrossTalkBody CrossTalkBody { get; set; }
  }

  public class CrossTalkHeader
  {
    /// <summary>
    /// A message defaults to a single package, numbered 1 of 1.
    /// </summary>
    public CrossTalkHeader()
    {
      PackageNumber = 1;
      TotalPackages = 1;
    }

    public int ProcessCode { get; set; }

    public int MessageType { get; set; }

    /// <summary>
    /// Byte-sized fields hold values from 0 to 255 only.
    /// </summary>
    public Byte ExchangePattern { get; set; }

    public Guid GUID { get; set; }

    public Byte ResponseCode { get; set; }
    public String ResponseCodeMessage { get; set; }

    public string EnterpriseId { get; set; }

    public string Token { get; set; }

    public string ContentType { get; set; }

    public DateTime DateTime { get; set; }

    public string EFormsVersion { get; set; }

    public string EFormsPatch { get; set; }

    public AdditionalInformation AdditionalInformation { get; set; }

    /// <summary>
    /// Indica em qual pacote (número) o arquivo esta.
    /// </summary>
    public Int16 PackageNumber { get; set; }

    /// <summary>
    /// Número total de pacotes referente a este processo.
    /// </summary>
    public Int16 TotalPackages { get; set; }

    #region [ Request Emission]

    public short ProductCode { get; set; }

    public string LicenseName { get; set; }

    public Guid LicenseGUID { get; set; }
    #endregion
  }

  public class AdditionalInformation
  {
    public string SystemOperationName { get; set; }
    public string DatabaseName { get; set; }
  }

  /// <summary>
  /// Each payload member is optional. Members left null are omitted from the serialized XML.
  /// </summary>
  public class CrossTalkBody
  {
    public LicenseActivation LicenseActivation { get; set; }

    [XmlElement("eformsresponse")]
    public EFormsResponse EFormsResponse { get; set; }

    public LicenseActivationResponse LicenseActivationResponse { get; set; }

    public StatisticsXml LicenseStatistcs { get; set; }
    
    public string Configuration { get; set; }

    public string Registry { get; set; }
  }

  public class EFormsResponse
  {
    /// <summary>
    /// TransferConfigStatus defaults to true, so a response that never sets it reports success.
    /// </summary>
    public EFormsResponse()
    {
      TransferConfigStatus = true;
    }

    [XmlElement("message")]
    public Message Message { get; set; }

    public LicenseUpdate LicenseUpdate { get; set; }

    /// <summary>
    /// Indica se a Estação consegui salvar as Informações de Tabela e Registro na base da empresa
    /// </summary>
    public bool TransferConfigStatus { get; set; }
  }

  public class LicenseUpdate
  {
    /// <summary>
    /// No license is available unless one is explicitly set.
    /// </summary>
    public LicenseUpdate()
    {
      LicenseAvailable = false;
    }

    public bool LicenseAvailable { get; set; }

    public string License { get; set; }
  }

  public class Message
  {
    [XmlElement("code")]
    public int Code { get; set; }

    [XmlElement("description")]
    public string Description { get; set; }

    [XmlElement("observation")]
    public string Observation { get; set; }
  }

  public class LicenseActivation
  {
    public Guid LicenseGuid { get; set; }

    /// <summary>
    /// Identificador da estatistica que a licença esta utilizando.
    /// Ex: ID da estatistica NFe da licença 0000000000000000. 
    /// Com base nos 16 primeiros caracteres da licença para identificar a Estatistica.
    /// </summary>
    public long StatisticID { get; set; }
  }
  
  public class LicenseActivationResponse
  {
    public Guid LicenseGuid { get; set; }

    public string Token { get; set; }
  }
}
