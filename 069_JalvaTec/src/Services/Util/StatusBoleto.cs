/*
 * Values start at 1, so default(StatusBoleto) is 0, which matches no member.
 */
namespace JalvaTec.Services.Util
{

    public enum StatusBoleto
    {
        Sucesso = 1,
        Falha = 2,
        ErroConversao = 3,
    }
}
