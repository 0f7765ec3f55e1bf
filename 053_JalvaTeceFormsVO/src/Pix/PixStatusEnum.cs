/*
 * Pix processing states with explicit numbers; no member uses 4.
 */
namespace JalvaTec.eForms.VO.Pix
{
    public enum PixStatusEnum
    {
        EmProcessamento = 0,
        Processado = 1,
        NaoEncontrado = 2,
        Falha = 3,
        ProcessadoPeloExtrator = 5,
    }
}
