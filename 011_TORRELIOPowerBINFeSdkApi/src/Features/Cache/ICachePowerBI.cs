/*
 * Contract for the per-CNPJ token cache; CachePowerBIImpl returns null on a miss or a read error.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Features.Cache
{
    using TORRELIO.PowerBI.NFe.Sdk.Api.Dto.Identity;

    public interface ICachePowerBI
    {
        IdentityCache BuscaEmCache(string cnpjEmpresa);

        void AdicionaEmCache(string cnpjEmpresa, IdentityCache identityCache);
    }
}
