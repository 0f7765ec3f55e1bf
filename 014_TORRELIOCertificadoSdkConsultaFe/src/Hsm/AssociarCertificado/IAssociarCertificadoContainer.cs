/*
 * Declares how a CertificadoSdk is associated for a given cnpjEmpresa, with or without a store, or
 * through AssociarCertificado, which returns a CertificadoSdk instead of void.
 */
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.Certificado.Sdk.Consulta.Features.Respostas;
using System.Security.Cryptography.X509Certificates;

namespace TORRELIO.Certificado.Sdk.Consulta.Features.Hsm.AssociarCertificado
{
    public interface IAssociarCertificadoContainer
    {
        void AssociarCertificadoHsm(CertificadoSdk certificado, string cnpjEmpresa);

        CertificadoSdk AssociarCertificado(CertificadoSdk certificado);

        void AssociarCertificadoHsmComStore(CertificadoSdk certificado, string cnpjEmpresa);
    }
}
