/*
 * Returns certificate chains as byte arrays, looked up by CNPJ and name.
 */
namespace TORRELIO.CertificadoDigital.Cliente
{
    using System.Collections.Generic;

    public interface IBuscarCadeiasCertificadoras
    {
        List<byte[]> BuscarCadeiasCertificadorasPorCNPJENome(long cnpj, string nome);
    }
}
