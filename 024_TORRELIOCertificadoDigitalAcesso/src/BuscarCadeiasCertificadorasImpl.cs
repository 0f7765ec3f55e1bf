/*
 * Implements IBuscarCadeiasCertificadoras with synchronous wrappers over the async lookups in the
 * other part of this partial class. Those lookups share the service provider, base URL and logger
 * set here.
 */
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using TORRELIO.CertificadoDigital.AcessoApi.VO;
using TORRELIO.CertificadoDigital.Cliente;
using TORRELIO.CertificadoDigital.Cliente.VO;
using TORRELIO.CertificadoDigital.Negocio;
using TORRELIO.CertificadoDigital.Store;
using TORRELIO.CertificadoDigital.Store.VO;
using TORRELIO.MicroServico.Base.Logs;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace TORRELIO.CertificadoDigital.AcessoApi
{
    internal partial class BuscarCadeiasCertificadorasImpl : IBuscarCadeiasCertificadoras
    {
        private readonly System.IServiceProvider _serviceProvider;
        private readonly string _webApiUrl;        
        private INDDLog _log;        

        /// <summary>
        /// The constructor resolves IGestorLog immediately, so the provider must supply it.
        /// webApiUrl is prefixed directly to routes that begin with a slash.
        /// </summary>
        public BuscarCadeiasCertificadorasImpl(System.IServiceProvider serviceProvider, string webApiUrl)
        {
            _serviceProvider = serviceProvider;
            _webApiUrl = webApiUrl;
            var gestorDeLog = _serviceProvider.GetService<IGestorLog>();
            this._log = gestorDeLog.GetLogger<INDDLog>();

        }

        #region IBuscarCadeiasCertificadoras

        public List<byte[]> BuscarCadeiasCertificadorasPorCNPJENome(long cnpj, string nome)
        {
            // Runs the async method on the thread pool and blocks with .Result so the caller stays
            // synchronous. Exceptions arrive wrapped in an AggregateException.
            return Task.Run(() => CadeiasCertificadorasPorCNPJENome(cnpj, nome)).Result;
        }

        public IEnumerable<CertificadoVO> BuscarTodosCertificados()
        {
            // Blocks the same way for the merged, validated and named certificate list.
            return Task.Run(() => CarregarTodosCertificados()).Result;
        }

        #endregion
    }
}
