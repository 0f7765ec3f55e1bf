using System.ComponentModel;

namespace JalvaTec.DocSearch.Domain.VO
{
    /// <summary>
    /// The numeric values correspond to states stored in the database, so keep them fixed.
    /// Description holds the text shown for each state.
    /// </summary>
    public enum DocSearchRequestStatusEnum
    {
        /// <summary>
        /// "Não processado" na base de dados
        /// </summary>
        [Description("Não processado")]
        Unprocessed = 0,

        /// <summary>
        /// "Em processamento" na base de dados
        /// </summary>
        [Description("Em processamento")]
        Processing = 1,

        /// <summary>
        /// "Finalizado" na base de dados
        /// </summary>
        [Description("Finalizado")]
        Finished = 2,
    }
}
