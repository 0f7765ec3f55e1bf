/*
 * Two modes numbered 1 and 2, so the default value 0 matches no member.
 */
namespace JalvaTec.eForms.Services.Business.Pix.Api.Commands.Enum
{
    public enum ModalidadeAbatimento
    {
        ValorFixo = 1,
        Percentual = 2
    }
}
