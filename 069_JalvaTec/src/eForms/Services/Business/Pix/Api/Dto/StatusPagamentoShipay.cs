/*
 * Eight payment statuses numbered 1 to 8, so a default value of 0 matches no status.
 */
namespace JalvaTec.eForms.Services.Business.Pix.Api.Dto
{
    public enum StatusPagamentoShipay
    {
        Pendente = 1,
        PendenteVencimento = 2,
        Aprovado = 3,
        Cancelado = 4,
        Expirado = 5,
        Devolvido = 6,
        PendenteDevolucao = 7,
        ValorParcialDevolvido = 8
    }
}
