using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.VO;
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Statistics {
  /// <summary>
  /// One statistics row for a document: issuer and recipient CNPJ parts, document identity, outcome
  /// kind and processing flags.
  /// </summary>
  public class StatisticsVO : Entity {
    #region Properties

    /// <summary>
    /// Obtém/define a chave de acesso
    /// </summary>
    public virtual string AccessKey { get; set; }
    /// <summary>
    /// Obtém/define o CNPJ na forma de string formatada.
    /// </summary>
    public virtual string CNPJStr { get; set; }

    /// <summary>
    /// Obtém/define a raiz do CNPJ.
    /// </summary>
    public virtual long? CNPJBase { get; set; }

    /// <summary>
    /// Obtém/define o complemento do CNPJ (filial).
    /// </summary>
    public virtual int? CNPJOrdem { get; set; }

    /// <summary>
    /// Obtém/define o DV do CNPJ.
    /// </summary>
    public virtual int? CNPJDV { get; set; }

    /// <summary>
    /// Recipient CNPJ in the same split as the issuer fields above: formatted string, base, branch
    /// order and check digit.
    /// </summary>
    public virtual string CNPJDestStr { get; set; }
    public virtual long? CNPJDestBase { get; set; }
    public virtual int? CNPJDestOrdem { get; set; }
    public virtual int? CNPJDestDV { get; set; }

    /// <summary>
    /// Obtém/define a data de emissão da NFe
    /// </summary>
    public virtual DateTime EmissionDate { get; set; }
    /// <summary>
    /// Obtém/define o numero do documento de interesse da empresa de destino.
    /// </summary>
    public virtual string DestCnpj { get; set; }
    /// <summary>
    /// Define o modelo do documento fiscal.
    /// </summary>
    public virtual short Model { get; set; }

    /// <summary>
    /// Obtém/define a série do documento fiscal.
    /// </summary>
    public virtual short Serie { get; set; }

    /// <summary>
    /// Obtém/define o número do documento fiscal.
    /// </summary>
    public virtual int DocNumber { get; set; }

    /// <summary>
    /// Obtém/define o código da SEFAZ que concedeu a autorização.
    /// </summary>
    public virtual short CUf { get; set; }
    /// <summary>
    /// Caso que está da estatística ex: denegada, aprovada...
    /// </summary>
    public virtual StatisticsStatusEnum Kind { get; set; }
    /// <summary>
    ///   Tipo da emissão: 1- emissão normal 4 - EPEC
    /// </summary>
    public virtual short? EmissionType { get; set; }
    /// <summary>
    ///  Data e hora da estatistica
    /// </summary>
    public virtual DateTime StatisticsDateTime { get; set; }
    /// <summary>
    ///  Tipo da estatistica Ex: CTE, NFCE , NFE
    /// </summary>
    public virtual StatisticsDocumentTypeEnum DocType { get; set; }
    /// <summary>
    ///  Identifica se a estatistica foi processada
    /// </summary>
    public virtual Boolean Processed {
      get;
      set;
    }
    ///<summary>
    /// Indica o status da estatistica
    /// </summary>
    public virtual Boolean Aborted {
      get;
      set;
    }

    /// <summary>
    ///  Ambiente
    /// </summary>
    public virtual AmbientTypeEnum TpAmb {
      get;
      set;
    }
    #endregion
  }
}
