using JalvaTec.eForms.New.Core.VO;
using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.SefazStatusConsult {
  /// <summary>
  /// Record of a status query for one document key, with the reply XML, protocol and error text.
  /// </summary>
  public class SefazStatusConsultVO {
    /// <summary>
    /// Accessor property para obter e definir a chave primária da tabela de consulta status receita.
    /// </summary>
    public virtual long Id {
      get; set;
    }

    /// <summary>
    /// Accessor property para obter e definir o tipo filial
    /// </summary>
    public virtual short KindFilial {
      get; set;
    }

    /// <summary>
    /// Accessor property para obter e definir uma string que representa a chave da nota
    /// </summary>
    public virtual string DocumentKey {
      get; set;
    }

    /// <summary>
    /// Accessor property para obter e definir uma string que representa o retorno em xml do WS da SEFAZ
    /// </summary>
    public virtual string RetXml {
      get; set;
    }

    /// <summary>
    /// Accessor property para obter e definir a data da consulta
    /// </summary>
    public virtual DateTime ConsultDate {
      get; set;
    }

    /// <summary>
    /// Accessor property para obter e definir o status da consulta
    /// </summary>
    public virtual short Status {
      get; set;
    }

    /// <summary>
    /// Accessor property para obter e definir o nome do arquivo da consulta (padrão: uuid.xml)
    /// </summary>
    public virtual string FileName {
      get; set;
    }

    /// <summary>
    /// Accessor property para obter e definir o valor do protolo da consulta
    /// </summary>
    public virtual string Tracking {
      get; set;
    }

    /// <summary>
    /// Accesor property para obter e definir a descrição do êrro, caso esta seja insuficiente são concatenados a string e tag xMotivo ou xObs.
    /// </summary>
    public virtual string DescriptionError {
      get; set;
    }
    /// <summary>
    /// Accessor property para obter e definir o tipo da emissão. 
    /// </summary>
    public virtual int EmissionType {
      get; set;
    }
    /// <summary>
    /// Accessor property para obter e definir o tipo modelo.
    /// </summary>
    public virtual int Model {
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
  }
}
