/*
 * Loads every active certificate and every certificate-company link, maps both to DTOs, and
 * attaches to each certificate the CNPJs of the companies linked to it. A repository failure, an
 * absent or empty certificate list, or any thrown exception returns an exception instead of the
 * DTO. The links are fetched only after certificates are found. Mapping starts only once both
 * reads have succeeded.
 */
using AutoMapper;
using MediatR;
using TORRELIO.Certificado.Application.Dto.BuscarCertificados;
using TORRELIO.Certificado.Domain.Features.CertificadoDigital;
using TORRELIO.Certificado.Domain.Features.CertificadoEmpresa;
using TORRELIO.Space.Base.Domain.Exceptions;
using TORRELIO.Space.Base.Domain.SharedKernel;
using TORRELIO.Space.Base.Logs;

namespace TORRELIO.Certificado.Application.Features.BuscarCertificados;

public class BuscarCertificadosHandler : IRequestHandler<BuscarCertificadosCommand, Result<Exception, BuscarCertificadosDto>>
{
    private readonly ISpaceLog _logger;
    private readonly ICertificadoRepository _repositorio;
    private readonly ICertificadoEmpresaRepository _repositorioCertificadoEmpresa;
    private readonly IMapper _mapper;

    public BuscarCertificadosHandler(ISpaceLog logger, ICertificadoEmpresaRepository repositorioCertificadoEmpresa, ICertificadoRepository repositorio, IMapper mapper)
    {
        _logger = logger;
        _repositorio = repositorio;
        _repositorioCertificadoEmpresa = repositorioCertificadoEmpresa;
        _mapper = mapper;
    }

    public async Task<Result<Exception, BuscarCertificadosDto>> Handle(BuscarCertificadosCommand request, CancellationToken cancellationToken)
    {
        try
        {
            _logger?.Informacao($"Buscando todos os certificados ativos no banco");
            // Only rows with Ativo true are requested, so inactive certificates never reach the
            // mapping.
            var certificados = _repositorio.BuscarTodos(x=> x.Ativo);

            if (certificados.IsFailure)
                return new BusinessException(ErrorCodes.CampoInvalido, $"Ocorreu um erro ao buscar os certificados no banco de dados:: {certificados.Failure}");

            var certificadosVo = certificados.Success?.ToList();

            // A null result and an empty list both end here: for an empty list Any() is false, its
            // negation is true, and NotFound is returned.
            if (certificados.Success == null || !certificados.Success?.Any() == true)
                return new NotFoundException("Certificado no banco");

            var certificadosEmpresaVo = _repositorioCertificadoEmpresa.BuscarTodos();

            if (certificadosEmpresaVo.IsFailure)
                return new BusinessException(ErrorCodes.CampoInvalido, $"correu um erro ao buscar o vinculo de empresa e certificado:: {certificadosEmpresaVo.Failure}");

            var certificadosEmpresaVoList = certificadosEmpresaVo.Success?.ToList();

            // Only a null link list stops the search. An empty one is allowed and leaves every
            // certificate with an empty EmpresasVinculadas.
            if (certificadosEmpresaVoList == null)
                return new NotFoundException("Vinculo Certificado e Empresa no banco");


            var certificadosDto = _mapper.Map<List<CertificadoDto>>(certificadosVo);

            var certificadoEmpresaDto = _mapper.Map<List<CertificadoEmpresaDto>>(certificadosEmpresaVoList);


            // Each iteration assigns only its own certificate and only reads
            // certificadoEmpresaDto. Example: a certificate with Id 7 and two links whose
            // IdCertificado is 7 receives both links' CnpjEmpresa values, while a certificate with
            // no link gets an empty list.
            Parallel.ForEach(certificadosDto, certificado =>
            {
                certificado.EmpresasVinculadas = certificadoEmpresaDto
                    .Where(x => x.IdCertificado == certificado.Id)
                    .Select(x => x.CnpjEmpresa)
                    .ToList();
            });

            _logger?.Depurar($"{certificadosDto.Count} certificados foram encontrados");
            var retorno = MontarRetorno(certificadosDto);
            _logger?.Informacao($"Busca de certificados finalizada com sucesso");
            return retorno;

        }
        catch (Exception ex)
        {
            // An exception thrown by the repositories, the mapper or the loop is logged with its
            // stack trace and returned as a BusinessException with CampoInvalido.
            _logger?.Erro($"Ocorreu um erro na busca dos certificados: {ex.Message} - {ex.StackTrace}");
            return new BusinessException(ErrorCodes.CampoInvalido, $"Ocorreu um erro na busca dos certificados: {ex.Message}");
        }
    }

    private static BuscarCertificadosDto MontarRetorno(List<CertificadoDto> certificados)
    {
        return new BuscarCertificadosDto
        {
            Certificados = certificados
        };
    }
}
