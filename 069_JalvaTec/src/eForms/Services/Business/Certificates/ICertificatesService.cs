/*
 * Declares the digital certificate contract over certificate SDK types: saving raw bytes with a
 * password and CNPJ asynchronously, listing SDK certificate records, and fetching a framework
 * X509Certificate2 by name or CNPJ.
 */
using TORRELIO.Certificado.Sdk.Consulta.Dto;
using TORRELIO.Certificado.Sdk.Gerenciamento.Features.Respostas;
using JalvaTec.Core.Service;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace JalvaTec.eForms.Services.Business.Certificates
{
    /// <summary>
    /// Serviço para lidar com Certificados Digitais
    /// </summary>
    public interface ICertificatesService : IBusinessService
    {
        Task<RespostaGerenciarSdk> SaveCertificate(byte[] certData, string password, string cnpj);

        IEnumerable<CertificadoSdk> GetCertificates(bool includeExpiredOnes);

        /// <summary>
        /// Returns the framework certificate type, not the SDK record that GetCertificates lists;
        /// includeExpiredOne plays the role of includeExpiredOnes there.
        /// </summary>
        X509Certificate2 GetCertificateByNameOrCnpj(string name, bool includeExpiredOne);
    }
}
