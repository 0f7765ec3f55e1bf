/*
 * Imports a PKCS#12 certificate into a Dinamo HSM and replaces any objects already stored under
 * the requested names. Handle calls SalvarCertificado, which writes the request bytes to a
 * uniquely named temporary .pfx file. It then connects with the request's address and persistence
 * credentials, removes the two target objects and imports the file. Any exception is logged,
 * rethrown to Handle and returned as a BadRequest BusinessException. On success, Handle returns a
 * DTO with Sucesso set.
 */
using MediatR;
using TORRELIO.Certificado.Application.Dto.Hsm.SalvarCertificado;
using TORRELIO.Certificado.Base.Configuracoes;
using Dinamo.Hsm;
using TORRELIO.Space.Base.Domain.Exceptions;
using TORRELIO.Space.Base.Domain.SharedKernel;
using TORRELIO.Space.Base.Logs;
using Exception = System.Exception;

namespace TORRELIO.Certificado.Application.Features.Hsm.SalvarCertificado
{
    public class SalvarCertificadoHsmHandler : IRequestHandler<SalvarCertificadoHsmCommand, Result<Exception, SalvarCertificadoHsmDto>>
    {
        private readonly ISpaceLog _logger;
        private readonly GerenciamentoConfiguracoes _configuracao;

        public SalvarCertificadoHsmHandler(ISpaceLog logger,
                                           GerenciamentoConfiguracoes configuracao)
        {
            _logger = logger;
            _configuracao = configuracao;
        }

        public async Task<Result<Exception, SalvarCertificadoHsmDto>> Handle(SalvarCertificadoHsmCommand request, CancellationToken cancellationToken)
        {
            try
            {
                _logger?.Informacao($"Salvando certificado no Hsm");

                SalvarCertificado(request);

                _logger?.Informacao($"Certificado salvo com sucesso no Hsm");

                var dto = MontarRetorno();

                return dto;
            }
            catch (Exception ex)
            {
                _logger?.Erro($"Ocorreu um erro ao salvar o certificado no Hsm: {ex.Message} - {ex.StackTrace}");
                return new BusinessException(ErrorCodes.BadRequest, $"Ocorreu um erro ao salvar o certificado no Hsm: {ex.Message} - {ex.StackTrace}");
            }
        }

        private void SalvarCertificado(SalvarCertificadoHsmCommand request)
        {
            // A new client is created for each call, and it is disconnected in the finally block
            // below.
            var dinamoClient = new DinamoClient();
            var certificadoPath = string.Empty;

            try
            {
                // A new GUID file name keeps concurrent requests from writing to the same
                // temporary file.
                certificadoPath = Path.Combine(_configuracao.CaminhoTemporarioCertificado, $"{Guid.NewGuid()}.pfx");
                using (var stream = new FileStream(certificadoPath, FileMode.Create))
                {
                    stream.Write(request.Certificado, 0, request.Certificado.Length);
                }

                _logger?.Depurar($"Conectando no Hsm");
                dinamoClient.Connect(request.Endereco, request.UsuarioPersistencia, request.SenhaPersistencia);

                // Removing both names first lets the import below recreate them, so saving again
                // under the same keys replaces the stored certificate.
                dinamoClient.RemoveObjectIfExists(request.ChaveSenhaCertificado);
                dinamoClient.RemoveObjectIfExists(request.ChaveCertificado);

                dinamoClient.ImportPKCS12(certificadoPath, request.SenhaCertificado, request.ChaveSenhaCertificado, request.ChaveCertificado, false);

                _logger?.Depurar($"Conexão no Hsm realizada com sucesso");
            }
            catch (Exception ex)
            {
                _logger?.Erro($"Ocorreu um erro ao salvar o certificado no Hsm: {ex.Message} - {ex.StackTrace}");
                // Rethrows after logging so that Handle still turns the error into a failed
                // Result.
                throw;
            }
            finally
            {
                // Runs on both success and failure: the client disconnects, and the temporary .pfx
                // file holding the certificate bytes is deleted.
                dinamoClient.Disconnect();
                File.Delete(certificadoPath);
            }
        }

        private static SalvarCertificadoHsmDto MontarRetorno()
        {
            return new SalvarCertificadoHsmDto
            {
                Sucesso = true
            };
        }
    }
}
