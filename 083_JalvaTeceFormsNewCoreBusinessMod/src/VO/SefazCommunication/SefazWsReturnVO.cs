using System;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.SefazCommunication {
  /// <summary>
  /// Reply from the tax authority web service with its cStat.
  /// </summary>
  public class SefazWsReturnVO {
    /// <summary>
    /// Retorno XML da SEFAZ como string
    /// </summary>
    public string SefazReturn {
      get; set;
    }

    /// <summary>
    /// cStat do retorno da SEFAZ
    /// </summary>
    public int cstat {
      get; set;
    }

    /// <summary>
    /// Data e hora do retorno recebido da SEFAZ
    /// </summary>
    public DateTime SefazReturnDatetime { get; set; } = DateTime.Now;
  }
}
