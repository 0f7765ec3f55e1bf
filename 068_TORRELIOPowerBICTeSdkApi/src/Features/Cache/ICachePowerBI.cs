/*
 * Contract for storing and fetching an IdentityCache by company CNPJ; the shown implementation
 * returns null when nothing is cached.
 */
using TORRELIO.PowerBI.CTe.Sdk.Api.Dto.Identity;

namespace TORRELIO.PowerBI.CTe.Sdk.Api.Features.Cache
{
    public interface ICachePowerBI
    {
        IdentityCache BuscaEmCache(string cnpjEmpresa);
        void AdicionaEmCache(string cnpjEmpresa, IdentityCache identityCache);
    }
}
