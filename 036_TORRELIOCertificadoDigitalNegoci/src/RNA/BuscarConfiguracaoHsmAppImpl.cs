/*
 * Exposes the HSM address and read credentials held by IHsmIntegracao.Configuracao as a
 * ConfiguracaoHsmResposta. The string request is ignored, so every call returns the same data. The
 * read password is encrypted with Cryptography.Encrypt under Cryptography.DefaultKey before it is
 * returned.
 */
using TORRELIO.CertificadoDigital.Negocio.HSM;
using TORRELIO.CertificadoDigital.Negocio.Repositorios;
using TORRELIO.MicroServico.Base.Negocio;
using System;
using System.Security.Cryptography.X509Certificates;

namespace TORRELIO.CertificadoDigital.Negocio.RNA
{
    public class BuscarConfiguracaoHsmAppImpl : IBuscarConfiguracaoHsmApp, IRequisicaoRNAComResposta<string, ConfiguracaoHsmResposta>
    {
        private readonly IHsmIntegracao _integracaoHsm;

        public BuscarConfiguracaoHsmAppImpl(IHsmIntegracao integracaoHsm)
        {
            _integracaoHsm = integracaoHsm;
        }

        public ConfiguracaoHsmResposta Processar(string requisicao)
        {
            // Only the read user and read password are copied. A null or whitespace-only password
            // gives Senha null instead of an encrypted value.
            return new ConfiguracaoHsmResposta() {
                Endereco = _integracaoHsm.Configuracao.Endereco,
                Senha = !String.IsNullOrWhiteSpace(_integracaoHsm.Configuracao.SenhaLeitura) ? Cryptography.Encrypt(Cryptography.DefaultKey, _integracaoHsm.Configuracao.SenhaLeitura) : null,
                Usuario = _integracaoHsm.Configuracao.UsuarioLeitura,
            };
        }
    }

    /// <summary>
    /// Classe auxiliar de resposta para obtenção das configurações
    /// de HSM.
    /// </summary>
    public class ConfiguracaoHsmResposta
    {
        public string Endereco { get; set; }

        public string Usuario { get; set; }

        public string Senha { get; set; }
    }
}
