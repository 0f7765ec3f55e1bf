/*
 * Reads a certificate file from an HSM through DinamoClient, using the address, user, password and
 * key name carried by the command. Handle logs the request, calls BuscarCertificado, and wraps the
 * returned bytes in the DTO. BuscarCertificado opens a fresh connection for each call, reads the
 * file only when the key exists, and disconnects whether or not the read succeeded. Any exception
 * becomes a BusinessException with CampoInvalido whose message includes the key, the error message
 * and the stack trace.
 */
using Dinamo.Hsm;
using MediatR;
using TORRELIO.Certificado.Application.Dto.Hsm.BuscarCertificadoPorChave;
using TORRELIO.Certificado.Application.Features.Hsm.BuscarCertificadoPorChave;
using TORRELIO.Space.Base.Domain.Exceptions;
using TORRELIO.Space.Base.Domain.SharedKernel;
using TORRELIO.Space.Base.Logs;

namespace TORRELIO.Certificado.Application.Features.Hsm.BuscarCertidicadoPorChave;

public class BuscarCertificadoPorChaveHsmHandler : IRequestHandler<BuscarCertificadoPorChaveHsmCommand, Result<Exception, BuscarCertificadoPorChaveHsmDto>>
{
    private readonly ISpaceLog _logger;

    public BuscarCertificadoPorChaveHsmHandler(ISpaceLog logger)
    {
        _logger = logger;
    }

    public async Task<Result<Exception, BuscarCertificadoPorChaveHsmDto>> Handle(BuscarCertificadoPorChaveHsmCommand request, CancellationToken cancellationToken)
    {
        try
        {
            _logger?.Informacao($"Buscando certificado no Hsm pela chave {request.ChaveCertificado}");
            // A missing key comes back as null here, so the caller still reports success with a
            // null Certificado.
            var certificado = BuscarCertificado(request);
            _logger?.Informacao($"Busca do certificado no Hsm pela chave {request.ChaveCertificado} finalizada com sucesso");
            return MontarRetorno(certificado);
        }
        catch (Exception ex)
        {
            _logger?.Erro($"Ocorreu um erro na busca do certificado no Hsm pela chave {request.ChaveCertificado}: {ex.Message} - {ex.StackTrace}");
            // An HSM error rethrown by BuscarCertificado lands here and becomes a failure result
            // rather than a null certificate.
            return new BusinessException(ErrorCodes.CampoInvalido, $"Ocorreu um erro na busca do certificado no Hsm pela chave {request.ChaveCertificado}: {ex.Message} - {ex.StackTrace}");
        }
    }

    private byte[] BuscarCertificado(BuscarCertificadoPorChaveHsmCommand request)
    {
        // A new client is created per request, so no connection is shared between calls.
        var hsm = new DinamoClient();
        byte[] certificado = null;
        try
        {
            _logger?.Depurar("Conectando no Hsm");
            hsm.Connect(request.Endereco, request.UsuarioLeitura, request.SenhaLeitura);
            if (hsm.IsKeyExist(request.ChaveCertificado))
            {
                certificado = hsm.ReadFile(request.ChaveCertificado);
            }
            // This log line is written even when the key is absent and certificado is still null.
            _logger?.Depurar("Conexão no Hsm realizada com sucesso");
        }
        catch (Exception ex)
        {
            // Errors are logged and rethrown, so Handle turns them into a failure result.
            _logger?.Erro($"Ocorreu um erro ao buscar o certificado no HSM: {ex.Message} - {ex.StackTrace}");
            throw;
        }
        finally
        {
            // Disconnect runs after success and after failure, including when Connect itself
            // threw, before the exception propagates to Handle.
            hsm.Disconnect();
        }
        return certificado;
    }

    /// <summary>
    /// Wraps the bytes as they are, so a null array becomes a null Certificado.
    /// </summary>
    private static BuscarCertificadoPorChaveHsmDto MontarRetorno(byte[] certificado)
    {
        return new BuscarCertificadoPorChaveHsmDto
        {
            Certificado = certificado,
        };
    }
}
