using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Services.Util;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.TechnicalManager {
  /// <summary>
  /// Technical contact written into the infRespTec block of documents, along with the CSRT used for
  /// its hash.
  /// </summary>
  public class TechnicalManagerVO {
    /// <summary>
    /// Id do técnico de nota fiscal eletrônica
    /// </summary>
    public virtual int Id {
      get; set;
    }

    /// <summary>
    /// Código interno da UF responsável pela emissão da NF-e do técnico de nota fiscal eletrônica
    /// </summary>
    public virtual int Uf {
      get; set;
    }

    /// <summary>
    /// CNPJ do técnico de nota fiscal eletrônica
    /// </summary>
    public virtual string Cnpj {
      get; set;
    }

    /// <summary>
    /// Nome da pessoa a ser contatada para assuntos relativos a NF-e
    /// </summary>
    public virtual string Contact {
      get; set;
    }

    /// <summary>
    /// E-mail do responsável técnico
    /// </summary>
    public virtual string Email {
      get; set;
    }

    /// <summary>
    /// Telefone da pessoa a ser contatada para assuntos relativos a NF-e
    /// </summary>
    public virtual string Phone {
      get; set;
    }

    /// <summary>
    /// Identificador do CSRT
    /// </summary>
    public virtual string IdCSRT {
      get; set;
    }

    /// <summary>
    /// Identificador do código de resposta do CSRT
    /// </summary>
    public virtual string CSRT {
      get; set;
    }

    /// <summary>
    /// Criptografia no código de resposta do CSRT
    /// </summary>
    public virtual string CSRTCripto {
      // Blank CSRT gives null; otherwise the key depends on whether the central setting is on, so
      // stored text differs between the two settings.
      get {
        if(string.IsNullOrWhiteSpace(CSRT))
          return null;

        string key = GeneralSettings.Instance.CentralConfig.IsCentralAmbient ? CryptographyHelper.CentralDeSolucoesKey : CryptographyHelper.DefaultKey;

        return CryptographyHelper.Encrypt(key, CSRT);
      }

      // Blank input is ignored and leaves CSRT as it was. Decrypting tries DefaultKey first and
      // falls back to RespTecKeyOld if that throws; if both throw, the exception propagates.
      set {
        if(string.IsNullOrWhiteSpace(value))
          return;

        try {
          CSRT = CryptographyHelper.Decrypt(CryptographyHelper.DefaultKey, value);
        } catch {
          CSRT = CryptographyHelper.Decrypt(CryptographyHelper.RespTecKeyOld, value);
        }
      }
    }

    /// <summary>
    /// Tipo de Job no formato bit flags. Existe entrada e saída.
    /// </summary>
    public virtual TorrelioJobTypeEnum JobType {
      get; set;
    }

    /// <summary>
    /// Informa se o técnico de nota fiscal é o padrão do sistema
    /// </summary>
    public virtual bool IsDefault {
      get; set;
    }

    /// <summary>
    /// Informa se o emissor usa o técnico de nota fiscal que controla a contingência.
    /// </summary>
    public virtual bool ControlledByIssuer {
      get; set;
    }

    /// <summary>
    /// Obtém o grupo infRespTec convertido em XML para assinatura.
    /// </summary>
    /// <param name="documentKey">Chave usada no hash CSRT</param>
    /// <param name="docNamespace">Namespace a ser usado na propriedade</param>
    /// <param name="idCSRTSize">Tamanho do campo idCSRT</param>
    /// <returns>Resultado da serialização</returns>
    public virtual XElement GetInfRespTecNode(string documentKey, XNamespace docNamespace, int idCSRTSize = 3) {
      // Child order below follows the infRespTec layout. Cnpj and Phone must not be null or this
      // throws.
      XElement infRespTec = new XElement(docNamespace + "infRespTec");
      // Pads to 14 digits with leading zeros; for example "123" becomes "00000000000123".
      infRespTec.Add(new XElement(docNamespace + "CNPJ", Cnpj.ToString().PadLeft(14, '0')));
      infRespTec.Add(new XElement(docNamespace + "xContato", Contact));
      infRespTec.Add(new XElement(docNamespace + "email", Email));
      infRespTec.Add(new XElement(docNamespace + "fone", Phone.OnlyNumerics()));

      // idCSRT and hashCSRT are added only when their source values are non-blank; idCSRT is
      // left-padded to idCSRTSize, so "7" becomes "007" with the default 3.
      if(!string.IsNullOrWhiteSpace(IdCSRT))
        infRespTec.Add(new XElement(docNamespace + "idCSRT", IdCSRT.PadLeft(idCSRTSize, '0')));

      // Hash input is the CSRT followed directly by the document key, with no separator.
      if(!string.IsNullOrWhiteSpace(CSRT))
        infRespTec.Add(new XElement(docNamespace + "hashCSRT", CryptographyHelper.ConvertToBase64SHA1HashCode(CSRT + documentKey)));

      return infRespTec;
    }
  }
}
