/*
 * Declares builders that wrap results into the SDK response types. Each success builder is paired
 * with an error builder that takes only a message string.
 */
using TORRELIO.Certificado.Sdk.Consulta.Dto;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Respostas
{
    public interface IMontarRespostaCertificado
    {
        RespostaCertificadoSdk MontarRetornoCertificado(CertificadoSdk certificado);

        RespostaCertificadoSdk MontarRetornoCertificadoErro(string mensagem);

        RespostaCertificadosSdk MontarRetornoCertificados(CertificadosSdk certificados);

        RespostaCertificadosSdk MontarRetornoCertificadosErro(string mensagem);

        RespostaAssinaturaSdk MontarRetornoAssinatura(string documentoAssinado);

        RespostaAssinaturaSdk MontarRetornoAssinaturaErro(string mensagem);

        RespostaHashSdk MontarRetornoHash(string valor);

        RespostaHashSdk MontarRetornoHashErro(string mensagem);

        /// <summary>
        /// The expiring-certificates pair builds RespostaCertificadosExpirandoSdk from a
        /// CertificadoExpiradoDto, which is also what IBuscarCertificadoStore returns for expired
        /// certificates.
        /// </summary>
        RespostaCertificadosExpirandoSdk MontarRetornoCertificadosExpiradosErro(string v);
        RespostaCertificadosExpirandoSdk MontarRetornoCertificadosExpirados(CertificadoExpiradoDto certificadosApi);
    }
}
