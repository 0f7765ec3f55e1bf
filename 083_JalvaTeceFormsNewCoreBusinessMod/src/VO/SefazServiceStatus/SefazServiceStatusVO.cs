using System;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.SefazServiceStatus {
  /// <summary>
  /// Record of a service-status query, holding both the request XML and the reply.
  /// </summary>
  public class SefazServiceStatusVO {
    /// <summary>
    /// Chave primária da tabela sefaz_service_status.
    /// </summary>
    public virtual long Id {
      get; set;
    }

    /// <summary>
    /// Cód. casa AM.
    /// </summary>
    public virtual long IdFilial {
      get; set;
    }

    /// <summary>
    /// CNPJ.
    /// </summary>
    public virtual long Cnpj {
      get; set;
    }
    /// <summary>
    /// Obtém/define o CNPJ na forma de string formatada.
    /// </summary>
    public virtual string CNPJStr {
      get; set;
    }

    /// <summary>
    /// Obtém/define a raiz do CNPJ.
    /// </summary>
    public virtual long? CNPJBase {
      get; set;
    }

    /// <summary>
    /// Obtém/define o complemento do CNPJ (filial).
    /// </summary>
    public virtual int? CNPJOrdem {
      get; set;
    }

    /// <summary>
    /// Obtém/define o DV do CNPJ.
    /// </summary>
    public virtual int? CNPJDV {
      get; set;
    }
    /// <summary>
    /// Tipo da Casa/Filial.
    /// </summary>
    public virtual short KindFilial {
      get; set;
    }

    /// <summary>
    /// Texto do XML com o conteúdo da consulta
    /// </summary>
    public virtual string ConsultXml {
      get; set;
    }

    /// <summary>
    /// Texto do XML com o retorno do WS da SEFAZ.
    /// </summary>
    public virtual string RetXml {
      get; set;
    }

    /// <summary>
    /// Data e hora da consulta
    /// </summary>
    public virtual DateTime? ConsultDate {
      // Nullable, unlike the consult date on SefazStatusConsultVO, so a record may have no date.
      get; set;
    }

    /// <summary>
    /// Status.
    /// </summary>
    public virtual ConsultServiceStatusEnum Status {
      get; set;
    }
  }
}
