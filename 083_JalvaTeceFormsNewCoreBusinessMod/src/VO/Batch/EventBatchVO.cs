using System;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.VO;

namespace JalvaTec.eForms.New.Core.Business.Model.VO.Batch
{
    /// <summary>
    /// Classe que representa o objeto eventBatch.
    /// </summary>
    public class EventBatchVO : Entity
    {
        /// <summary>
        /// Job do lote de entrada.
        /// </summary>
        public virtual TorrelioJobVO Job { get; set; }

        /// <summary>
        /// Data de criacao do lote.
        /// </summary>
        public virtual DateTime CreateDate { get; set; }

        /// <summary>
        /// Status do lote.
        /// </summary>
        public virtual BatchStatusEnum BatchStatus { get; set; }

        /// <summary>
        /// Data de retorno do lote.
        /// </summary>
        public virtual DateTime ReturnDate { get; set; } 
    }
}
