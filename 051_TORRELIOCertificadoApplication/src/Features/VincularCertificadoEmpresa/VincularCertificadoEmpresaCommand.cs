/*
 * Links branch (filial) CNPJs to the certificate already linked to a headquarters (matriz) CNPJ.
 * The handler looks up the matriz link by the three CNPJ parts (base, order, check digits) and
 * stops with NotFound if there is none. It then loads any existing link rows for the branch CNPJs
 * with one OR-combined predicate. It builds one value object per requested branch, reusing a
 * matched row's Id, and passes them all to AtualizarRangeAsync. Repository failures, and any
 * exception thrown along the way, come back as a 400 BusinessException inside the Result rather
 * than being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AutoMapper;
using FluentValidation;
using MediatR;
using TORRELIO.Certificado.Application.Dto.VincularCertificadoEmpresa;
using TORRELIO.Certificado.Domain.Extensions;
using TORRELIO.Certificado.Domain.Features.CertificadoEmpresa;
using TORRELIO.Space.Base.Domain.Exceptions;
using TORRELIO.Space.Base.Domain.SharedKernel;
using TORRELIO.Space.Base.Domain.TiposDados;
using TORRELIO.Space.Base.Logs;
using System.ComponentModel.DataAnnotations;

namespace TORRELIO.Certificado.Application.Features.VincularCertificadoEmpresa;

public class VincularCertificadoEmpresaCommand : IRequest<Result<Exception, VincularCertificadoEmpresaDto>>
{
    [Required]
    public string CnpjMatriz { get; set; }

    [Required]
    public List<string> CnpjsFiliais { get; set; }
}

public class VincularCertificadoEmpresaValidator : AbstractValidator<VincularCertificadoEmpresaCommand>{
    public VincularCertificadoEmpresaValidator(){
        RuleFor(x => x.CnpjMatriz).Custom((valor, context) => { 
            try { new Cnpj(valor); }
            catch { context.AddFailure("O campo CnpjMatriz deve possuir um valor válido"); }
        });

        // NotEmpty rejects a null or empty list, but entries are not checked here. A malformed
        // branch CNPJ throws when parsed in Handle and ends up in its catch block.
        RuleFor(x => x.CnpjsFiliais).NotEmpty().WithErrorCode("Campo com valor inválido").WithMessage("Deve ser informado pelo menos um cnpj de filial para o vinculo");
    }
}

/// <summary>
/// The dependencies arrive through the primary constructor and are copied into readonly fields.
/// </summary>
public class VincularCertificadoEmpresaHandler(
    ISpaceLog logger,
    ICertificadoEmpresaRepository repositorioCertificadoEmpresa) : IRequestHandler<VincularCertificadoEmpresaCommand, Result<Exception, VincularCertificadoEmpresaDto>>
{
    private readonly ISpaceLog _logger = logger;
    private readonly ICertificadoEmpresaRepository _repositorioCertificadoEmpresa = repositorioCertificadoEmpresa;

    public async Task<Result<Exception, VincularCertificadoEmpresaDto>> Handle(VincularCertificadoEmpresaCommand request, CancellationToken cancellationToken){
        try{
            // The null-conditional calls let the handler run without a logger.
            this._logger?.Informacao($"Buscando vinculo de certificado da empresa pelo Cnpj {request.CnpjMatriz} no banco");

            // The parsed CNPJ supplies Base, Ordem and DV, which are matched against the three
            // separate columns of the link record.
            Cnpj cnpj = new(request.CnpjMatriz);
            var cnpjMatriz = await _repositorioCertificadoEmpresa.BuscarAsync(x => 
                x.CnpjEmpresaBase == cnpj.Base && 
                x.CnpjEmpresaOrdem == cnpj.Ordem && 
                x.CnpjEmpresaDV == cnpj.DV);
            // Returning an exception here converts to the failure side of the Result. A successful
            // lookup that yields null means the matriz has no certificate link.
            if (cnpjMatriz.IsFailure){ return new BusinessException(ErrorCodes.Status400BadRequest, $"Ocorreu um erro ao buscar o vinculo de certificado da empresa pelo Cnpj {request.CnpjMatriz} no banco de dados: {cnpjMatriz.Failure}"); }
            else if (cnpjMatriz.Success is null) { return new NotFoundException("Vinculo Certificado e Empresa"); }

            var cnpjs = request.CnpjsFiliais.Select(x => new Cnpj(x)).ToList();
            var predicado = MontarPredicadoCnpjs(cnpjs);
            // This lookup is synchronous, unlike BuscarAsync above.
            var certificadoCnpjFilial = _repositorioCertificadoEmpresa.BuscarTodos(predicado);
            if (certificadoCnpjFilial.IsFailure){ return new BusinessException(ErrorCodes.Status400BadRequest, $"Ocorreu um erro ao tentar buscar os vinculos existentes dos cnpjs das filiais da empresa com o Cnpj {request.CnpjMatriz} no banco de dados: {certificadoCnpjFilial.Failure}"); }
            var certificadoEmpresaDto = certificadoCnpjFilial.Success.ToList();

            // Each branch gets the matriz's IdCertificado. Id comes from an exact three-part match
            // among the fetched rows, or is 0 when none matches. For example, if branch A is
            // already stored with Id 15 and branch B is not, the list holds Id 15 and Id 0.
            // Duplicate CNPJs in the request yield duplicate entries.
            var cnpjsCertificado = cnpjs.Select(x => new CertificadoEmpresaVo{
                Id = certificadoEmpresaDto.FirstOrDefault(y => y.CnpjEmpresaBase == x.Base && y.CnpjEmpresaOrdem == x.Ordem && y.CnpjEmpresaDV == x.DV)?.Id ?? 0,
                IdCertificado = cnpjMatriz.Success.IdCertificado,
                CnpjEmpresaStr = (string)x
            }).ToList();

            var resultadoAtualizacao = await _repositorioCertificadoEmpresa.AtualizarRangeAsync(cnpjsCertificado);
            if (resultadoAtualizacao.IsFailure){ return new BusinessException(ErrorCodes.Status400BadRequest, $"Ocorreu um erro ao salvar os vinculos de certificado das filiais da empresa com o Cnpj {request.CnpjMatriz} no banco de dados: {resultadoAtualizacao.Failure}"); }

            this._logger?.Informacao($"Vinculo de certificado para as filiais da empresa com o Cnpj {request.CnpjMatriz} finalizada com sucesso");

            return MontarRetorno();
        }
        catch (Exception ex){
            // The full stack trace is only logged; the returned error carries just the message.
            this._logger?.Erro($"Ocorreu um erro realizar o vinculo de certificado da empresa pelo Cnpj {request.CnpjMatriz} no banco: {ex.Message} - {ex.StackTrace}");
            return new BusinessException(ErrorCodes.Status400BadRequest, $"Ocorreu um erro realizar o vinculo de certificado da empresa pelo Cnpj {request.CnpjMatriz} no banco: {ex.Message}");
        }
    }

    /// <summary>
    /// Only the success path reaches this method, so Sucesso is always true here.
    /// </summary>
    private static VincularCertificadoEmpresaDto MontarRetorno(){
        VincularCertificadoEmpresaDto retorno = new(){
            Sucesso = true
        };
        return retorno;
    }

    /// <summary>
    /// The predicate starts as false, so an empty list matches nothing, and each base group adds
    /// one OR branch. Within a group, order and check digits are tested as independent lists. So
    /// branches 1/2/10 and 1/3/20 also match 1/2/20, and the exact match used to set the Id ignores
    /// such extra rows.
    /// </summary>
    private static System.Linq.Expressions.Expression<Func<CertificadoEmpresaVo, bool>> MontarPredicadoCnpjs(List<Cnpj> cnpjs){
        System.Linq.Expressions.Expression<Func<CertificadoEmpresaVo, bool>> predicado = x => false;

        foreach (var grupo in cnpjs.GroupBy(c => c.Base)){
            // A per-iteration local is captured, so each OR branch keeps its own base value.
            long? baseValue = grupo.Key;
            var ordens = grupo.Select(c => (int?)c.Ordem).Distinct().ToList();
            var dvs = grupo.Select(c => (byte?)c.DV).Distinct().ToList();

            predicado = predicado.Or(x =>
                x.CnpjEmpresaBase == baseValue &&
                ordens.Contains(x.CnpjEmpresaOrdem) &&
                dvs.Contains(x.CnpjEmpresaDV)
            );
        }

        return predicado;
    }
}

/// <summary>
/// This profile registers no maps.
/// </summary>
public class VincularCertificadoEmpresaMapper : Profile{
    public VincularCertificadoEmpresaMapper(){

    }
}
