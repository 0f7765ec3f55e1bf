/*
 * Lookups that return a cached X509 certificate entry by CNPJ, by name or by Guid id.
 */
namespace TORRELIO.CertificadoDigital.Cliente
{
    using System;
    using VO;

    public interface IBuscarCertificadoDigitalX509
    {
        CertificadoCache BuscarCertificadoPorCnpj(long cnpj);

        CertificadoCache BuscarCertificadoPorNome(string nome);

        CertificadoCache BuscarCertificadoPorId(Guid id);
    }
}
