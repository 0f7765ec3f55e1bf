/*
 * Six modes numbered 1 to 6, so a default-initialised value of 0 matches no member.
 */
namespace JalvaTec.eForms.Services.Business.Pix.Api.Commands.Enum
{
    public enum ModalidadeDesconto
    {
        ValorFixoAteDataInformada = 1,
        PercentualAteDataInformada = 2,
        ValorAntecipacaoDiaCorrido = 3,
        ValorAntecipacaoDiaUtil = 4,
        PercentualAntecipacaoDiaCorrido = 5,
        PercentualAntecipacaoDiaUtil = 6
    }
}
