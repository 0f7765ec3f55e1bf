using JalvaTec.eForms.New.Core.VO;
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Statistics {
  /// <summary>
  /// Classe VO para mapeamento dos campos da tabela Statistics_Consult
  /// </summary>
  public class StatisticsConsultVO : Entity {
    #region Properties
    /// <summary>
    ///  Tipo de documento
    /// </summary>
    public virtual byte DocType { get; set; }

    /// <summary>
    ///  Data da consulta
    /// </summary>
    public virtual DateTime ConsultDate { get; set; }

    /// <summary>
    ///  Obtém ou define o status da consulta
    /// </summary>
    public virtual bool ProcStatus { get; set; }

    /// <summary>
    /// Tipo do Ambiente
    /// </summary>
    public virtual short AmbientType { get; set; }

    /// <summary>
    ///  CNPJ
    /// </summary>
    public virtual long Cnpj { get; set; }

    /// <summary>
    ///  Obtém/define o CNPJ na forma de string formatada.
    /// </summary>
    public virtual string CnpjStr { get; set; }

    /// <summary>
    ///  Obtém/define a raiz do CNPJ.
    /// </summary>
    public virtual long? CnpjBase { get; set; }

    /// <summary>
    ///  Obtém/define o complemento do CNPJ (filial).
    /// </summary>
    public virtual int? CnpjOrdem { get; set; }

    /// <summary>
    ///  Obtém/define o DV do CNPJ.
    /// </summary>
    public virtual int? CnpjDv { get; set; }


    /// <summary>
    ///  Chave de acesso
    /// </summary>
    public virtual string AcessKey { get; set; }

    /// <summary>
    ///  emission type
    /// </summary>
    public virtual int emissionType { get; set; }

    /// <summary>
    ///  model
    /// </summary>
    public virtual int model { get; set; }

    /// <summary>
    ///  serie
    /// </summary>
    public virtual int serie { get; set; }

    /// <summary>
    ///  documentNumber
    /// </summary>
    public virtual int documentNumber { get; set; }
    #endregion
  }
}
