/*
 * Contract for obtaining an identity token string for a CNPJ/CPF from its client credentials.
 */
namespace TORRELIO.PowerBI.NFe.Sdk.Api.Features.Identity
{
    using System.Threading.Tasks;

    public interface IIdentityTokenPowerBI
    {
        Task<string> GerarIdentityTokenPowerBI(
            string cnpjCpf,
            string clientId,
            string clientSecret);
    }
}
