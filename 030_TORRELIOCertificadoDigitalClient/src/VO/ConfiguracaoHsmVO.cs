/*
 * Carries HSM connection settings: an address, a user, a password and a Dinamo configuration file.
 */
namespace TORRELIO.CertificadoDigital.Cliente.VO
{
    public class ConfiguracaoHsmVO
    {
        public string Endereco { get; set; }

        public string Usuario { get; set; }

        public string Senha { get; set; }

        public string ArquivoConfiguracaoDinamo { get; set; }
    }
}
