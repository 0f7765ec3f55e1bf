/*
 * Builds the success and failure responses returned by both certificate operations, so their
 * outcomes share one shape.
 */
namespace TORRELIO.Certificado.Sdk.Gerenciamento.Features.Respostas
{
    public interface IMontarRespostaGerenciar
    {
        RespostaGerenciarSdk MontarRetornoCertificado();
        RespostaGerenciarSdk MontarRetornoCertificadoErro(string mensagem);
    }
}
