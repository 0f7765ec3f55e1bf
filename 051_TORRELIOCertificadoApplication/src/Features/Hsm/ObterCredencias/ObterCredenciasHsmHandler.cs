/*
 * Reads the HSM address and the persistence and read credentials from the Windows credential store
 * into one DTO, and can encrypt the two passwords. Handle creates a single ObterCredenciasHsmDto
 * and passes it through three lookup helpers in a fixed order. Each helper fills its own fields
 * and returns that same instance, so the final result holds all of them. The first missing
 * credential stops the chain with a BadRequest BusinessException. Any exception thrown along the
 * way is logged and turned into the same kind of failure.
 */
using MediatR;
using TORRELIO.Certificado.Application.Dto.Hsm.ObterCredencias;
using TORRELIO.MicroServico.Base.Criptografia;
using TORRELIO.MicroServico.Base.GerenciadorCredenciaisWindows;
using TORRELIO.Space.Base.Domain.Exceptions;
using TORRELIO.Space.Base.Domain.SharedKernel;
using TORRELIO.Space.Base.Logs;
using Exception = System.Exception;

namespace TORRELIO.Certificado.Application.Features.Hsm.ObterCredencias
{
    public class ObterCredenciasHsmHandler : IRequestHandler<ObterCredenciasHsmCommand, Result<Exception, ObterCredenciasHsmDto>>
    {
        private readonly ISpaceLog _logger;
        private readonly IGerenciadorCredenciaisWindows _credenciaisWindows;

        public ObterCredenciasHsmHandler(ISpaceLog logger, IGerenciadorCredenciaisWindows credenciaisWindows)
        {
            _logger = logger;
            _credenciaisWindows = credenciaisWindows;
        }

        /// <summary>
        /// Failures come back as a Result holding an exception rather than being thrown. Both
        /// return paths rely on the Result type's implicit conversions from Exception and from the
        /// DTO.
        /// </summary>
        public async Task<Result<Exception, ObterCredenciasHsmDto>> Handle(ObterCredenciasHsmCommand request, CancellationToken cancellationToken)
        {
            try
            {
                _logger?.Informacao("Buscando credencias do Hsm no cofre do windows");
                var configuracao = new ObterCredenciasHsmDto();

                // Each step fills the shared configuracao object. A failure returns at once, so
                // the later credentials are never read.
                var result = ObterEnderecoHsm(configuracao);
                if (result.IsFailure)
                    return result.Failure;

                result = ObterDadosPersistenciaHsm(configuracao);
                if (result.IsFailure)
                    return result.Failure;

                result = ObterDadosLeituraHsm(configuracao);
                if (result.IsFailure)
                    return result.Failure;

                _logger?.Informacao("Credencias do Hsm buscadas com sucesso no cofre do windows");

                // result.Success is the same object that all three steps filled, so encrypting
                // here changes the returned DTO. Only the two passwords are encrypted; the address
                // and the user names stay as read.
                if (request.CriptografarDados)
                {
                    result.Success.SenhaLeitura = CriptografiaPadrao.Criptografar(result.Success.SenhaLeitura);
                    result.Success.SenhaPersistencia = CriptografiaPadrao.Criptografar(result.Success.SenhaPersistencia);
                }

                return result.Success;
            }
            catch (Exception ex)
            {
                // The caught exception's message and stack trace go both to the error log and into
                // the returned BusinessException text.
                _logger?.Erro($"Ocorreu um erro ao buscar as credencias do Hsm no cofre do windows: {ex.Message} - {ex.StackTrace}");
                return new BusinessException(ErrorCodes.BadRequest, $"Ocorreu um erro ao buscar as credencias do Hsm no cofre do windows: {ex.Message} - {ex.StackTrace}");
            }
        }

        /// <summary>
        /// The address is taken from the user name field of the 'TORRELIOWebApi_EnderecoHsm'
        /// credential; that credential's password is not used.
        /// </summary>
        private Result<Exception, ObterCredenciasHsmDto> ObterEnderecoHsm(ObterCredenciasHsmDto configuracao)
        {
            var credencialEnderecoHsm = _credenciaisWindows.ObterCredencial("TORRELIOWebApi_EnderecoHsm");
            if (credencialEnderecoHsm == null)
            {
                _logger.Depurar($"Não foi possível localizar no Gerenciador de Credenciais do Windows a credencial 'TORRELIOWebApi_EnderecoHsm'");
                return new BusinessException(ErrorCodes.BadRequest, $"Não foi possível localizar no Gerenciador de Credenciais do Windows a credencial 'TORRELIOWebApi_EnderecoHsm'");
            }

            configuracao.Endereco = credencialEnderecoHsm.Username;

            return configuracao;
        }

        /// <summary>
        /// Copies the user name and password of the persistence credential. If the store has no
        /// such entry, it returns a failure and leaves the DTO unchanged.
        /// </summary>
        private Result<Exception, ObterCredenciasHsmDto> ObterDadosPersistenciaHsm(ObterCredenciasHsmDto configuracao)
        {
            var credencialDadosPersistencia = _credenciaisWindows.ObterCredencial("TORRELIOWebApi_DadosPersistencia");
            if (credencialDadosPersistencia == null)
            {
                _logger.Depurar($"Não foi possível localizar no Gerenciador de Credenciais do Windows a credencial 'TORRELIOWebApi_DadosPersistencia'");
                return new BusinessException(ErrorCodes.BadRequest, $"Não foi possível localizar no Gerenciador de Credenciais do Windows a credencial 'TORRELIOWebApi_DadosPersistencia'");
            }

            configuracao.UsuarioPersistencia = credencialDadosPersistencia.Username;
            configuracao.SenhaPersistencia = credencialDadosPersistencia.Password;

            return configuracao;
        }

        /// <summary>
        /// Follows the same pattern for the read credential. As the last step, its returned DTO is
        /// the one Handle may encrypt and return.
        /// </summary>
        private Result<Exception, ObterCredenciasHsmDto> ObterDadosLeituraHsm(ObterCredenciasHsmDto configuracao)
        {
            var credencialDadosLeitura = _credenciaisWindows.ObterCredencial("TORRELIOWebApi_DadosLeituraHsm");
            if (credencialDadosLeitura == null)
            {
                _logger.Depurar($"Não foi possível localizar no Gerenciador de Credenciais do Windows a credencial 'TORRELIOWebApi_DadosLeituraHsm'");
                return new BusinessException(ErrorCodes.BadRequest, $"Não foi possível localizar no Gerenciador de Credenciais do Windows a credencial 'TORRELIOWebApi_DadosLeituraHsm'");
            }

            configuracao.UsuarioLeitura = credencialDadosLeitura.Username;
            configuracao.SenhaLeitura = credencialDadosLeitura.Password;

            return configuracao;
        }
    }
}
