/*
 * Lists active certificates expiring within a window of days, each tagged with the CNPJs of the
 * companies linked to it. Handle loads every company–certificate link, then the certificates
 * chosen by BuscarCertificados, and stops with BadRequest or NotFound if either lookup fails or
 * yields null. MontarRetorno projects both results to DTOs, joins them in memory on the
 * certificate id and drops certificates left with no linked company. Any thrown exception is
 * logged and returned as an InternalServer failure.
 */
using AutoMapper;
using AutoMapper.QueryableExtensions;
using TORRELIO.Certificado.Application.Dto.BuscarCertificadosExpirando;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Certificado.Domain.Features.CertificadoEmpresa;
using TORRELIO.Space.Base.Domain.Exceptions;
using TORRELIO.Space.Base.Domain.SharedKernel;
using TORRELIO.Space.Base.Logs;
using MediatR;

namespace TORRELIO.Certificado.Application.Features.BuscarCertificadosExpirando
{
    public class BuscarCertificadosExpirandoHandler : IRequestHandler<BuscarCertificadosExpirandoCommand, Result<Exception, BuscarCertificadosExpirandoDto>>
    {
        private readonly ISpaceLog _logger;
        private readonly ICertificadoEmpresaRepository _repositorioEmpresa;
        private readonly ICertificadoRepository _repositorioCertificado;
        private readonly IMapper _mapper;

        public BuscarCertificadosExpirandoHandler(ISpaceLog logger, ICertificadoEmpresaRepository repositorio, ICertificadoRepository repositorioCertificado, IMapper mapper)
        {
            _logger = logger;
            _repositorioEmpresa = repositorio;
            _repositorioCertificado = repositorioCertificado;
            _mapper = mapper;
        }

        public async Task<Result<Exception, BuscarCertificadosExpirandoDto>> Handle
            (BuscarCertificadosExpirandoCommand request, CancellationToken cancellationToken)
        {
            try
            {
                _logger?.Informacao($"Iniciando busca de certificados expirando");

                var empresaResult = _repositorioEmpresa.BuscarTodos();

                if (empresaResult.IsFailure)
                    return new BusinessException(Space.Base.Domain.Exceptions.ErrorCodes.BadRequest, "Ocorreu um erro ao buscar as empresas no banco de dados");

                if (empresaResult.Success is null)
                    return new NotFoundException("Empresas no banco de dados");

                var certificadosResult = BuscarCertificados(request);

                if (certificadosResult.IsFailure)
                    return new BusinessException(Space.Base.Domain.Exceptions.ErrorCodes.BadRequest, "Ocorreu um erro ao buscar os certificados no banco de dados");

                if (certificadosResult.Success is null)
                    return new NotFoundException("Certificados no banco de dados");

                // The link query is turned into a list once, because MontarRetorno scans that list
                // for every certificate.
                var certificadoEmpresaDto = empresaResult.Success.ProjectTo<CertificadoEmpresaDto>(_mapper.ConfigurationProvider).ToList();

                var result = MontarRetorno(certificadoEmpresaDto, certificadosResult);

                _logger?.Informacao($"Finalizando Busca de certificados finalizada expirados com sucesso");

                return result;
            }
            catch (Exception ex)
            {
                _logger?.Erro($"Ocorreu um erro na busca dos certificados expirando: {ex.Message} - {ex.StackTrace}");
                return new BusinessException(Space.Base.Domain.Exceptions.ErrorCodes.InternalServer, $"Ocorreu um erro na busca dos certificados expirando: {ex.Message}");
            }
        }

        private Result<Exception, IQueryable<CertificadoVo>> BuscarCertificados(BuscarCertificadosExpirandoCommand request)
        {
            // FiltroExpirar is cast to a number of days added to today's date. For a filter worth
            // 30, the limit is 30 days after today, and a certificate due on that day is still
            // included because both sides are compared as dates.
            var dataLimite = DateTime.Now.Date.AddDays((int)request.FiltroExpirar);

            // With IncluirExpirados there is no lower bound, so certificates already past their
            // expiry date are returned alongside those about to expire.
            if (request.IncluirExpirados)
            {
                return _repositorioCertificado.BuscarTodos(x => x.Ativo && x.DataExpiracao.Date <= dataLimite);
            }

            // The lower bound compares a date with today's date, so a certificate expiring today
            // is kept for the whole day.
            return _repositorioCertificado.BuscarTodos(x => x.Ativo && x.DataExpiracao.Date <= dataLimite && x.DataExpiracao.Date >= DateTime.Now.Date);

        }

        /// <summary>
        /// Links each certificate to every CNPJ whose IdCertificado equals its Id. A certificate
        /// linked to two companies gets both CNPJs, while one with no link is removed, so expiring
        /// certificates not tied to any company never appear in the reply.
        /// </summary>
        private BuscarCertificadosExpirandoDto MontarRetorno(List<CertificadoEmpresaDto> certificadoEmpresaDto, Result<Exception, IQueryable<CertificadoVo>> certificadosResult)
        {
            // Success is non-null here because Handle returns earlier otherwise; the projection
            // runs the certificate query.
            var certificados = certificadosResult.Success.ProjectTo<CertificadoExpirandoDto>(_mapper.ConfigurationProvider).ToList();

            certificados.ForEach(certificado =>
            {
                certificado.EmpresasVinculadas = certificadoEmpresaDto.Where(x => x.IdCertificado == certificado.Id).Select(x => x.CnpjEmpresa).ToList();
            });

            certificados.RemoveAll(x => !x.EmpresasVinculadas.Any());

            return new BuscarCertificadosExpirandoDto
            {
                CertificadosExpirando = certificados
            };
        }
    }
}
