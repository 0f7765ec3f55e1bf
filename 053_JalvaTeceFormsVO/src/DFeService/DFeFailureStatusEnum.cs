using System.ComponentModel;

namespace JalvaTec.eForms.VO.DFeService
{
    /// <summary>
    /// Explicit values 0..2; NotProcessed is the default for a fresh record.
    /// </summary>
    public enum DFeFailureStatusEnum
    {
        /// <summary>
        /// Ainda não processado pelo serviço de manifestação
        /// </summary>
        [Description("Não processado")]
        NotProcessed = 0,

        /// <summary>
        /// Processado pelo serviço de manifestação
        /// </summary>
        [Description("Processado")]
        Processed = 1,

        /// <summary>
        /// Documento não encontrado na consulta DFe
        /// </summary>
        [Description("Não encontrado")]
        NotFound = 2
    }
}
