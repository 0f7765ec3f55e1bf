/*
 * Plain settable holder for HSM settings: a use flag, an address, separate read and persistence
 * user/password pairs, and a temporary directory. It has no logic of its own.
 */
namespace TORRELIO.CertificadoDigital.Negocio.RNE
{
    public class ConfiguracaoHsmEntity
    {
        public ConfiguracaoHsmEntity()
        {

        }

        public bool UtilizarHsm { get; set; }

        public string Endereco { get; set; }
        
        public string UsuarioLeitura { get; set; }
        
        public string SenhaLeitura { get; set; }

        public string UsuarioPersistencia { get; set; }
        
        public string SenhaPersistencia { get; set; }
        
        public string DiretorioTemporario { get; set; }
    }
}
