/*
 * Exposes create, read, update and remove operations for DFe configuration records by delegating
 * to a DAO, plus one validation routine for new records. Each data method resolves an IProvider
 * through GetProvider, creates a connection inside a using block, asks the provider for the
 * DFeConfigDAO bound to that connection and returns the DAO's result, so no connection outlives a
 * single call. The ConnectionData property is the only state shared across calls. When it is set,
 * every call here goes to a separate database; when it is null, the shared DatabaseContext
 * provider is used. CheckDFeConfig reaches the database through DFeConfigExists and so follows the
 * same routing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO;
using JalvaTec.Services.DAO;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.Core.DAL;

namespace JalvaTec.eForms.Services.Business.DFeService
{
    public class DFeConfigServiceImpl : IDFeConfigService
    {
        /// <summary>
        /// Optional target database. GetProvider reads it on every call, so set it before calling
        /// any method here; a later change affects the next call.
        /// </summary>
        public JalvaTec.eForms.Services.Business.Config.ConfigDatabaseConnectionVO ConnectionData { get; set; }

        /// <summary>
        /// Builds a fresh provider of the kind named by ConnectionData.Provider and points it at
        /// ConnectionData.ConnectionString. If ConnectionData is null, or the context returns null
        /// for that provider name, the shared DatabaseContext.Instance.Provider is returned
        /// unchanged. The object the context returns must be a DataBaseProvider, because the direct
        /// cast throws otherwise.
        /// </summary>
        private IProvider GetProvider()
        {
            IProvider provider;
            DataBaseProvider dataBaseProvider = null;
            if (this.ConnectionData != null) dataBaseProvider = (DataBaseProvider)JalvaTec.Core.DAL.DatabaseContext.Instance.GetNewProvider(this.ConnectionData.Provider);
            if (dataBaseProvider == null)
            {
                provider = DatabaseContext.Instance.Provider;
            }
            else
            {
                dataBaseProvider.StringConnection = this.ConnectionData.ConnectionString;
                provider = (IProvider)dataBaseProvider;
            }
            return provider;
        }

        public List<DFeConfigVO> GetDFeConfigsFromDFeInstance(long dfeInstance, bool serchAll = false)
        {
            IProvider provider = GetProvider();
            // The using block disposes the connection whether the DAO returns or throws; every
            // data method below repeats this pattern.
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeConfigDAO dao = (IDFeConfigDAO)provider.GetDAO(DAOConst.DFeConfigDAO, conn);
                return dao.GetDFeConfigsFromDFeInstance(dfeInstance, serchAll);
            }
        }       
        
        public List<DFeConfigVO> GetAdvanceConsultDFeConfigs()
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeConfigDAO dao = (IDFeConfigDAO)provider.GetDAO(DAOConst.DFeConfigDAO, conn);
                return dao.GetAdvanceConsultDFeConfigs();
            }
        }

        public List<string> GetAllCnpjsByProduct(DFeDocumentKindEnum dfeKind)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeConfigDAO dao = (IDFeConfigDAO)provider.GetDAO(DAOConst.DFeConfigDAO, conn);
                return dao.GetAllCnpjsByProduct(dfeKind);
            }
        }

        public bool DFeConfigExists(string CNPJ, DFeDocumentKindEnum DocumentKind)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeConfigDAO dao = (IDFeConfigDAO)provider.GetDAO(DAOConst.DFeConfigDAO, conn);
                return dao.DFeConfigExists(CNPJ, DocumentKind);
            }
        }

        public DFeConfigVO GetDFeConfig(string CNPJ, DFeDocumentKindEnum DocumentKind)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeConfigDAO dao = (IDFeConfigDAO)provider.GetDAO(DAOConst.DFeConfigDAO, conn);
                return dao.GetDFeConfig(CNPJ, DocumentKind);
            }
        }

        public void AddDFeConfig(DFeConfigVO dfeConfig)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeConfigDAO dao = (IDFeConfigDAO)provider.GetDAO(DAOConst.DFeConfigDAO, conn);
                dao.AddDFeConfig(dfeConfig);
            }
        }

        public void UpdateDFeConfig(DFeConfigVO dfeConfig)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeConfigDAO dao = (IDFeConfigDAO)provider.GetDAO(DAOConst.DFeConfigDAO, conn);
                dao.UpdateDFeConfig(dfeConfig);
            }
        }

        /// <summary>
        /// Validates only when newConfig is true; for edits it returns without checks. The checks
        /// run in order and stop at the first failure with a BusinessException: the certificate
        /// must not be blank, no record with the same Cnpj and DocumentKind may exist in the
        /// database or in dfeConfigs, and UF must be above zero. For example, a config with a
        /// certificate and a unique Cnpj but UF 0 fails only on the UF check.
        /// </summary>
        public void CheckDFeConfig(DFeConfigVO dfeConfig, List<DFeConfigVO> dfeConfigs, bool newConfig)
        {
            if (newConfig)
            {
                if (string.IsNullOrWhiteSpace(dfeConfig.Certificate)) throw new BusinessException("Selecione o certificado");
                // The database query runs first, and dfeConfigs is enumerated only when that query
                // finds no match, so dfeConfigs must be non-null in that case. The in-memory Cnpj
                // comparison is an exact string match, so the same number written in different
                // formats is not treated as a duplicate.
                if (this.DFeConfigExists(dfeConfig.Cnpj, dfeConfig.DocumentKind) || dfeConfigs.Any(x => x.Cnpj == dfeConfig.Cnpj && x.DocumentKind.Equals(dfeConfig.DocumentKind))) throw new BusinessException("CNPJ já cadastrado anteriormente");
                if (dfeConfig.UF <= 0) throw new BusinessException("Selecione a UF");
            }
        }

        public void RemoveDFeConfig(string cnpj, DFeDocumentKindEnum product, long instanceId)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeConfigDAO dao = (IDFeConfigDAO)provider.GetDAO(DAOConst.DFeConfigDAO, conn);
                dao.RemoveDFeConfig(cnpj, product);
            }
        }

        /// <summary>
        /// Applies one certificate name and one UF to every Cnpj in cnpjs for the given product, in
        /// a single DAO call on one connection.
        /// </summary>
        public void UpdateCertificateNameAndUfByCnpj(List<string> cnpjs, string certificate, DFeDocumentKindEnum product, short uf)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeConfigDAO dao = (IDFeConfigDAO)provider.GetDAO(DAOConst.DFeConfigDAO, conn);
                dao.UpdateCertificateNameAndUfByCnpj(cnpjs, certificate, product, uf);
            }
        }

        public long GetLastNSU(string cnpj, DFeDocumentKindEnum documentKind)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeConfigDAO dao = (IDFeConfigDAO)provider.GetDAO(DAOConst.DFeConfigDAO, conn);
                return dao.GetLastNSU(cnpj, documentKind);
            }
        }

        public void RemoveDFeConfigsFromDFeInstance(long dfeInstance)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeConfigDAO dao = (IDFeConfigDAO)provider.GetDAO(DAOConst.DFeConfigDAO, conn);
                dao.RemoveDFeConfigsFromDFeInstance(dfeInstance);
            }
        }

        public void UpdateJobCertificateId(string oldCertId, string newCertId)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeConfigDAO dao = (IDFeConfigDAO)provider.GetDAO(DAOConst.DFeConfigDAO, conn);
                dao.UpdateJobCertificateId(oldCertId, newCertId);
            }
        }

        public JalvaTec.eForms.VO.DFeService.DFeConfigVO GetDFeConfigById(long id)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeConfigDAO dao = (IDFeConfigDAO)provider.GetDAO(DAOConst.DFeConfigDAO, conn);
                return dao.GetDFeConfigById(id);
            }
        }
    }
}
