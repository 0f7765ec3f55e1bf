/*
 * Classifies a response message as information, warning or error, and Informacao is 0, the default
 * value.
 */
using System.ComponentModel;

namespace TORRELIO.Space.Base.Domain.Resposta
{
    public enum TipoResposta
    {
        [Description("Informação")]
        Informacao = 0,

        [Description("Aviso")]
        Aviso = 1,

        [Description("Erro")]
        Erro = 2
    }
}
