using System.Collections.Generic;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.DFeService;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IDFeConfigDAO : IDatabaseDAO
    {
        /// <summary>
        /// A configuration is identified by CNPJ together with document kind. The same pair drives
        /// lookup, existence checks and removal.
        /// </summary>
        bool DFeConfigExists(string cnpj, DFeDocumentKindEnum DocumentKind);
        void AddDFeConfig(DFeConfigVO dfeConfig);
        /// <summary>
        /// searchAll defaults to false, and that default is compiled into call sites that omit it.
        /// </summary>
        List<DFeConfigVO> GetDFeConfigsFromDFeInstance(long dfeInstance, bool searchAll = false);
        List<DFeConfigVO> GetAdvanceConsultDFeConfigs();

        /// <summary>
        /// Retorna uma lista somente com os CNPJs ativos do DFe.
        /// </summary>
        /// <returns>List All Cnpj</returns>
        List<string> GetAllCnpjsByProduct(DFeDocumentKindEnum dfeKind);
        
        void RemoveDFeConfig(string cnpj, DFeDocumentKindEnum product);
        void RemoveDFeConfigsFromDFeInstance(long dfeInstance);
        void UpdateDFeConfig(DFeConfigVO dfeConfig);
        /// <summary>
        /// Applies one certificate name and uf to every CNPJ in the list, for a single product.
        /// </summary>
        void UpdateCertificateNameAndUfByCnpj(List<string> cnpjs, string certificate, DFeDocumentKindEnum product, short uf);

        //Pega o último NSU que foi consultado em DFE_CIO_CONFIGURACOES
        long GetLastNSU(string cnpj, DFeDocumentKindEnum documentKind);
        /// <summary>
        /// Busca as configurações do DFeConfig atraves de seu CNPJ.
        /// </summary>
        /// <param name="cnpj">CNPJ do repeciente da consulta.</param>
        /// <param name="DocumentKind">Produto da consulta.</param>
        DFeConfigVO GetDFeConfig(string cnpj, DFeDocumentKindEnum DocumentKind);
        /// <summary>
        /// Atualiza o último NSU recebido em uma consulta de DFe.
        /// </summary>
        void UpdateNSUDFeConfig(DFeConfigVO dFeConfigVO);
        /// <summary>
        /// Atualiza a a hora da úlitma consulta de DFe.
        /// </summary>
        void UpdateLastConsultDFeConfig(DFeConfigVO dFeConfigVO);

        void UpdateJobCertificateId(string oldCertId, string newCertId);
        DFeConfigVO GetDFeConfigById(long id);
    }
}
