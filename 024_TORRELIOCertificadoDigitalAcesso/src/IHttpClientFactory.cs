/*
 * Declares a source of HttpClient instances, along with asynchronous GET, POST and PUT calls that
 * each return the raw HttpResponseMessage.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace TORRELIO.CertificadoDigital.AcessoApi
{
    public interface IHttpClientFactory
    {
        HttpClient CreateClient();

        Task<HttpResponseMessage> Get(string url);
        Task<HttpResponseMessage> Post(string url, HttpContent content);
        Task<HttpResponseMessage> Put(string url, HttpContent content);
    }
}
