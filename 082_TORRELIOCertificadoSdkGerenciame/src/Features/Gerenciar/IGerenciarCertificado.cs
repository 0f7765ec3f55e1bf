/*
 * Contract for certificate management: storing a certificate with its password for a CNPJ, and
 * linking a head office's certificate to branch CNPJs. Both report their outcome through
 * RespostaGerenciarSdk.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TORRELIO.Certificado.Sdk.Gerenciamento.Features.Respostas;

namespace TORRELIO.Certificado.Sdk.Gerenciamento.Features.Gerenciar
{
    public interface IGerenciarCertificado
    {
        Task<RespostaGerenciarSdk> SalvarCertificado(
            byte[] certificado,
            string senha,
            string cnpjEmpresa
            );

        Task<RespostaGerenciarSdk> VincularCertificadoEmpresa(
            string cnpjMatriz,
            List<string> cnpjsFiliais
            );
    }
}
