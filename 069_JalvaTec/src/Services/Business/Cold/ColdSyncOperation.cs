/*
 * Enumerates the operations the O.D -> Cold direction can produce, numbered 0 through 13 with no
 * gaps, each carrying a Portuguese Description that reads as a user-facing message.
 */
namespace JalvaTec.Services.Business.Cold
{
    using System.ComponentModel;

    /// <summary>
    /// Define o tipo de operação que será gerada no sentido O.D -> Cold
    /// </summary>
    public enum ColdSyncOperation
    {
        [Description("Enviar a autorização de uso para o Cold")]
        SendAuth = 0,
        [Description("Enviar o cancelamento para o Cold")]
        SendCanc = 1,
        [Description("Enviar autorização de uso e de cancelamento para o Cold")]
        SendAuthAndCanc = 2,
        [Description("Enviar a anulação para o Cold")]
        SendAnnulment = 3,
        [Description("Enviar a substituição para o Cold")]
        SendSubstitute = 4,
        [Description("Enviar a anulação e substituição para o Cold")]
        SendAnnulmentAndSubstitute = 5,
        /// <summary>
        /// Unlike its neighbours this value names no send operation; its Description tells the user
        /// that no valid response was obtained and asks for a retry.
        /// </summary>
        [Description("Não foi possível obter uma resposta válida, favor tentar novamente")]
        WSConsultException = 6,
        [Description("Enviar o evento para o Cold")]
        SendEvent = 7,
        [Description("Enviar a denegação de uso para o Cold")]
        Forbidden = 8,
        [Description("Enviar o evento de cancelamento para o Cold")]
        SendCancEvent = 9,
        [Description("Enviar autorização de uso e o evento de cancelamento para o Cold")]
        SendAuthAndCancEvent =10,
        [Description("Enviar o evento de encerramento para o Cold")]
        SendCloseEvent = 11,
        /// <summary>
        /// Creates an adjustment-request process instead of sending anything to Cold.
        /// </summary>
        [Description("Criar processo de pedido de ajuste")]
        CreatePedAdjust = 12,
        /// <summary>
        /// All values here are explicit, so reordering members keeps their integers; a new member
        /// needs its own unused number, such as 14.
        /// </summary>
        [Description("Enviar inutilização para o Cold")]
        SendNullify = 13
    }
}
