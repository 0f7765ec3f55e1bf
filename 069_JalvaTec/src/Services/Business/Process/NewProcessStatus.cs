/*
 * Process states, each with a Description label, counting up from NotProcessed at 0, with Empty
 * set apart.
 */
using System.ComponentModel;

namespace JalvaTec.Services.Business.Process
{
    public enum NewProcessStatus
    {
        [Description("Não processado")]
        NotProcessed,
        [Description("Processado")]
        Processed,
        [Description("Erro")]
        Error,
        [Description("Abortado")]
        Aborted,
        [Description("Adiado")]
        Deferred,
        [Description("Em processamento")]
        InProcessing,
        [Description("Aguardando confirmação")]
        WaitingConfirm,
        [Description("Aguardando")]
        Waiting,
        [Description("Aguardando envio AD-e")]
        WaitingADeSend,
        [Description("Aguardando consulta AD-e")]
        WaitingADeConsult,
        [Description("Aguardando retorno AD-e")]
        WaitingADeReturn,
        [Description("Aguardando confirmação auditor NF-e")]
        WaitingAuditorNFe,
        [Description("Aguardando autorização/denegação")]
        AwaitingAuthorizationOrForbidden,
        // Send processes of a job that outputs through forms only; stored value not known from the code.
        [Description("Aguardando integração do Forms")]
        WaitFormsIntegration,
        /// <summary>
        /// Empty is pinned at 99. The members above count up implicitly from NotProcessed = 0, so
        /// AwaitingAuthorizationOrForbidden is 12 and WaitFormsIntegration is 13, and inserting a
        /// member shifts every later value.
        /// </summary>
        [Description("Empty")]
        Empty = 99
    }
}
