using AutoMapper;
using FluentValidation;
using Microsoft.AspNetCore.Mvc;
using TORRELIO.Certificado.Api.Exceptions;
using TORRELIO.Space.Base.Domain.Exceptions;
using TORRELIO.Space.Base.Domain.SharedKernel;
using TORRELIO.Space.Base.Logs;

namespace TORRELIO.Certificado.Api.Base;

/// <summary>
/// Runs a command through the mediator and turns its Result into the answer: the mapped view
/// model with 200, or an ExceptionPayload whose status comes from the failure (a business code
/// that is an HTTP status is used as is, other codes give 400).
/// </summary>
[ApiController]
public abstract class ApiControllerBase : ControllerBase
{
    protected readonly ISpaceLog _logger;
    protected readonly IMapper _mapper;

    protected ApiControllerBase(ISpaceLog logger, IMapper mapper)
    {
        _logger = logger;
        _mapper = mapper;
    }

    protected async Task<IActionResult> Executar<TCommand, TDto, TViewModel>(
        TCommand command,
        Func<string> mensagemRequisicaoNula,
        Func<Task<Result<Exception, TDto>>> executar)
    {
        if (command == null)
            return BadRequest(ExceptionPayload.New(mensagemRequisicaoNula(), StatusCodes.Status400BadRequest));

        Result<Exception, TDto> resultado;
        try
        {
            resultado = await executar();
        }
        catch (ValidationException ex)
        {
            _logger?.Aviso($"Requisição inválida: {ex.Message}");
            return BadRequest(ExceptionPayload.New(string.Join("; ", ex.Errors.Select(e => e.ErrorMessage)), StatusCodes.Status400BadRequest));
        }

        if (resultado.IsFailure)
        {
            var status = ObterStatus(resultado.Failure);
            return StatusCode(status, ExceptionPayload.New(resultado.Failure, status));
        }

        return Ok(_mapper.Map<TViewModel>(resultado.Success));
    }

    private static int ObterStatus(Exception falha)
    {
        var codigo = falha switch
        {
            BusinessException negocio => (int)negocio.ErrorCode,
            Domain.Exceptions.CertificadoException certificado => (int)certificado.ErrorCode,
            _ => StatusCodes.Status500InternalServerError
        };

        return codigo >= 400 && codigo <= 599 ? codigo : StatusCodes.Status400BadRequest;
    }
}
