/*
 * Provides the HSM connection settings; the call takes no arguments.
 */
namespace TORRELIO.CertificadoDigital.Cliente
{
    using VO;

    public interface IBuscarConfiguracaoHsm
    {
        ConfiguracaoHsmVO BuscarConfiguracaoHsm();
    }
}
