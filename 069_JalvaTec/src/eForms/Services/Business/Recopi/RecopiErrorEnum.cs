/*
 * Error kinds numbered 1 to 5, each with a Portuguese Description read through
 * DescriptionAttribute rather than the member name; the value 0 matches no member.
 */
using System.ComponentModel;

namespace JalvaTec.eForms.Services.Business.Recopi
{
    public enum RecopiErrorEnum
    {
        [Description("Erro no processamento do filtro")]
        FilterError = 1,
        [Description("Erro de conversão do arquivo")]
        ConversionError = 2,
        [Description("Endereço do WebService do RECOPI não cadastrado na conexão de saída do Connector")]
        WebserviceNotConfiguredError = 3,
        [Description("Erro no processamento")]
        ProcessError = 4,
        [Description("Esgotadas as tentativas de envio da requisição ao WebService do RECOPI")]
        SendExhaustedAttempts = 5
    }
}
