/*
 * Contract that produces a PowerBI identity token string for a CNPJ or CPF from client
 * credentials.
 */
using System.Threading.Tasks;

namespace TORRELIO.PowerBI.CTe.Sdk.Api.Features.Identity
{
    public interface IIdentityTokenPowerBI
    {
        Task<string> GerarIdentityTokenPowerBI(string cnpjCpf, string clientId, string clientSecret);
    }
}
