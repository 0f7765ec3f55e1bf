using FluentValidation;
using MediatR;

namespace TORRELIO.Certificado.Api.Behaviours;

/// <summary>
/// Runs every validator of the request before its handler; any failure stops the request with a
/// ValidationException (ApiControllerBase answers it with 400).
/// </summary>
public class ValidationPipeline<TRequest, TResponse> : IPipelineBehavior<TRequest, TResponse>
    where TRequest : notnull
{
    private readonly IEnumerable<IValidator<TRequest>> _validadores;

    public ValidationPipeline(IEnumerable<IValidator<TRequest>> validadores)
    {
        _validadores = validadores;
    }

    public async Task<TResponse> Handle(TRequest request, RequestHandlerDelegate<TResponse> next, CancellationToken cancellationToken)
    {
        var contexto = new ValidationContext<TRequest>(request);
        var falhas = _validadores
            .Select(v => v.Validate(contexto))
            .SelectMany(r => r.Errors)
            .Where(f => f != null)
            .ToList();

        if (falhas.Count > 0)
            throw new ValidationException(falhas);

        return await next();
    }
}
