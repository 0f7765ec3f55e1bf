/*
 * A single static HttpClient, shared by every instance and thread, carries all calls to the
 * certificate API; CreateClient and the Get, Post and Put helpers all use it.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace TORRELIO.CertificadoDigital.AcessoApi
{
    /// <summary>
    /// One HttpClient for every call to the certificate web API.
    /// </summary>
    internal class HttpClientFactoryImpl : IHttpClientFactory
    {
        private static readonly HttpClient Cliente = new HttpClient();

        public HttpClient CreateClient()
        {
            // Callers receive the shared instance, so disposing it or changing its defaults
            // affects every other call.
            return Cliente;
        }

        public Task<HttpResponseMessage> Get(string url)
        {
            return Cliente.GetAsync(url);
        }

        public Task<HttpResponseMessage> Post(string url, HttpContent content)
        {
            return Cliente.PostAsync(url, content);
        }

        public Task<HttpResponseMessage> Put(string url, HttpContent content)
        {
            return Cliente.PutAsync(url, content);
        }
    }
}
