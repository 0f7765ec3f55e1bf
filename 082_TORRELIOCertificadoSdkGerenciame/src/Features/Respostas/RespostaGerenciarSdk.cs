/*
 * Result of a certificate operation: Sucesso gives the outcome, and Erro holds the message when it
 * failed.
 */
namespace TORRELIO.Certificado.Sdk.Gerenciamento.Features.Respostas
{
    public class RespostaGerenciarSdk
    {
        public bool Sucesso { get; set; }

        public string Erro { get; set; }
    }
}
