/*
 * Eight modes numbered 1 to 8, the first four for DiasCorridos and the last four for DiasUteis;
 * the value 0 matches none.
 */
namespace JalvaTec.eForms.Services.Business.Pix.Api.Commands.Enum
{
    public enum ModalidadeJuros
    {
        Valor_DiasCorridos = 1,
        PercentualAoDia_DiasCorridos = 2,
        PercentualAoMes_DiasCorridos = 3,
        PercentualAoAno_DiasCorridos = 4,
        Valor_DiasUteis = 5,
        PercentualAoDia_DiasUteis = 6,
        PercentualAoMes_DiasUteis = 7,
        PercentualAoAno_DiasUteis = 8
    }
}
