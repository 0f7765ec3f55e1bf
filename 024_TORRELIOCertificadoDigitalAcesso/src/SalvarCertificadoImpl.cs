using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using TORRELIO.CertificadoDigital.AcessoApi.VO;
using TORRELIO.CertificadoDigital.Cliente;
using TORRELIO.CertificadoDigital.Cliente.VO;
using TORRELIO.CertificadoDigital.Negocio.RNE;
using TORRELIO.CertificadoDigital.Negocio.X509;
using TORRELIO.MicroServico.Base.Criptografia.CriptografiaAES;
using TORRELIO.MicroServico.Base.Logs;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace TORRELIO.CertificadoDigital.AcessoApi
{
    /// <summary>
    /// Sends a PFX to the certificate web API, linked to the CNPJ the certificate carries. The PFX
    /// is read here first, as the business layer's save reads it (036), so invalid bytes and a wrong
    /// password come back in Estado; a refusal of the API is thrown with its answer. The API keeps
    /// the whole PFX, chain included, so both interfaces send the same request.
    /// </summary>
    internal class SalvarCertificadoImpl : ISalvarCertificado, ISalvaCertificadoECadeiasCertificadoras
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly string _webApiUrl;
        private INDDLog _log;

        public SalvarCertificadoImpl(IServiceProvider serviceProvider, string webApiUrl)
        {
            _serviceProvider = serviceProvider;
            _webApiUrl = webApiUrl;
            var gestorLog = _serviceProvider.GetService<IGestorLog>();
            _log = gestorLog.GetLogger<INDDLog>();
        }

        public SalvarCertificadoResposta SalvarCertificado(byte[] arquivoPfx, string senha, bool cnpjCompleto)
        {
            return Task.Run(() => EnviarCertificado(arquivoPfx, senha)).Result;
        }

        public SalvarCertificadoResposta SalvarCertificadoECadeiasCertificadoras(byte[] arquivoPfx, string senha, bool cnpjCompleto)
        {
            return Task.Run(() => EnviarCertificado(arquivoPfx, senha)).Result;
        }

        /// <summary>
        /// cnpjCompleto has no part here: the API links the certificate to the full CNPJ, and a
        /// lookup by the root goes to its root route.
        /// </summary>
        private async Task<SalvarCertificadoResposta> EnviarCertificado(byte[] arquivoPfx, string senha)
        {
            var certificadoDigital = CertificadoDigitalEntity.CriarCertificadoDigitalAPartirDoPfx(arquivoPfx, senha, new X509Impl());

            if (certificadoDigital.CadeiaDeBytesInvalida())
            {
                _log?.Info("Cadeia de bytes não compatível com um x509.");
                return new SalvarCertificadoResposta { Estado = EstadoSalvamentoEnum.CadeiaDeBytesInvalida };
            }

            if (certificadoDigital.SenhaIncorreta())
            {
                _log?.Info("Senha enviado não condiz com a do certificado.");
                return new SalvarCertificadoResposta { Estado = EstadoSalvamentoEnum.SenhaDiferentedoCertificado };
            }

            var cnpj = certificadoDigital.CapturarCNPJ();
            var criptografiaAES = _serviceProvider.GetService<ICriptografiaAES>();
            var json = new StringContent(JsonConvert.SerializeObject(new CertificadoPostQuery()
            {
                Certificado = criptografiaAES.EncryptBytes(arquivoPfx),
                Senha = string.IsNullOrEmpty(senha) ? string.Empty : criptografiaAES.EncryptString(senha),
                CnpjEmpresa = cnpj.ToString().PadLeft(14, '0')
            }), Encoding.UTF8, "application/json");

            _log?.Debug($"Salvando certificado do CNPJ {cnpj} na api {_webApiUrl}/api/Certificado/SalvarCertificadoAsync");
            var mensagemDeResposta = await _serviceProvider.GetService<IHttpClientFactory>().Post($"{_webApiUrl}/api/Certificado/SalvarCertificadoAsync", json);

            if (!mensagemDeResposta.IsSuccessStatusCode)
            {
                throw new Exception(await mensagemDeResposta.Content.ReadAsStringAsync());
            }

            return new SalvarCertificadoResposta()
            {
                Estado = EstadoSalvamentoEnum.Sucesso,
                Cnpj = cnpj,
                Nome = certificadoDigital.Nome,
                NomeAmigavel = certificadoDigital.NomeAmigavel
            };
        }
    }
}
