using System.ComponentModel;

namespace JalvaTec.eForms.VO.DocNumberFailure
{
    /// <summary>
    /// Enumerador dos possíveis status de processamento da numeração (Numero x Chave) de um documento rejeitado
    /// </summary>
    public enum DocNumberFailureStatusEnum
    {
        /// <summary>
        /// All is -1 and serves as a filter value; Rejected and DocumentNotOnDatabase keep their
        /// explicit 5 and 6.
        /// </summary>
        [Description("Todos")]
        All = -1,

        [Description("Documento rejeitado")]
        Rejected = 5,

        [Description("Documento não consta na base")]
        DocumentNotOnDatabase = 6
    }
}
