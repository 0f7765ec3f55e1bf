using JalvaTec.eForms.New.Core.Business.Model.VO.Enterprise;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.TechnicalManager {
  /// <summary>
  /// Links an enterprise to its technical manager.
  /// </summary>
  public class EnterpriseTechnicalManagerVO {
    #region Properties

    /// <summary>
    /// Id da entidade
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// Empresa da entidade
    /// </summary>
    public virtual EnterpriseVO Enterprise { get; set; }

    /// <summary>
    /// Responsável técnico da entiade
    /// </summary>
    public virtual TechnicalManagerVO TechnicalManager { get; set; }

    #endregion
  }
}
