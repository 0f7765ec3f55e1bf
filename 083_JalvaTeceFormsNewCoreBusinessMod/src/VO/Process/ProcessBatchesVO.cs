using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Process {
  /// <summary>
  /// Links a process to an event batch.
  /// </summary>
  public class ProcessBatchesVO : Entity {
    /// <summary>
    /// Obtém ou define a referência do Processo
    /// </summary>
    public virtual ProcessVO Process { get; set; }

    /// <summary>
    /// Obtém ou define a referência da Lote
    /// </summary>
    public virtual EventBatchVO Batches { get; set; }
  }
}
