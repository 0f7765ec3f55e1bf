/*
 * Reads and writes DFe result and manifestation records through the DFeResultDAO. Each method
 * creates a using-scoped connection and forwards one DAO call. Only FindNFeManifestationResults
 * opens a transaction, so its read and its status update commit together. Queries and inserts
 * resolve their provider through GetProvider and ConnectionData. The removal, reset and
 * single-status-update methods always use the shared DatabaseContext provider.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO;
using JalvaTec.Services.DAO;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;

namespace JalvaTec.eForms.Services.Business.DFeService
{
    public class DFeResultServiceImpl : IDFeResultService
    {
        /// <summary>
        /// GetProvider reads this on each call. It affects only the methods that call GetProvider,
        /// not those that take the shared provider directly.
        /// </summary>
        public JalvaTec.eForms.Services.Business.Config.ConfigDatabaseConnectionVO ConnectionData { get; set; }

        /// <summary>
        /// Returns a fresh provider for ConnectionData.Provider carrying
        /// ConnectionData.ConnectionString. It falls back to the shared DatabaseContext provider
        /// when ConnectionData is null or no provider is produced for that name.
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

        /// <summary>
        /// Passes docQtd and limitDays straight to the DAO and returns the DAO's integer result. It
        /// always runs against the shared provider, whatever ConnectionData holds.
        /// </summary>
        public int RemoveDocumentsByLimitTime(int docQtd, int limitDays)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeResultDAO dao = (IDFeResultDAO)provider.GetDAO(DAOConst.DFeResultDAO, conn);
                return dao.RemoveDocumentsByLimitTime(docQtd, limitDays);
            }
        }

        public List<DFeResultVO> FindAllResults()
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeResultDAO dao = (IDFeResultDAO)provider.GetDAO(DAOConst.DFeResultDAO, conn);
                return dao.FindAllResults();
            }
        }

        /// <summary>
        /// returnKinds is a params array, so a call that lists no kinds passes an empty array
        /// rather than null. How the DAO treats an empty array then decides the filter.
        /// </summary>
        public List<DFeResultVO> FindResults(string CNPJ, long NSU, DFeConsultTypeEnum consultType, bool utilizeManualDFe, params DFeReturnKindEnum[] returnKinds)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeResultDAO dao = (IDFeResultDAO)provider.GetDAO(DAOConst.DFeResultDAO, conn);
                return dao.FindResults(CNPJ, NSU, consultType, utilizeManualDFe, returnKinds);
            }
        }
        
        public List<DFeResultVO> FindResultsByDockey(string CNPJ, string dockey, params DFeReturnKindEnum[] returnKinds)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeResultDAO dao = (IDFeResultDAO)provider.GetDAO(DAOConst.DFeResultDAO, conn);
                return dao.FindResultsByDockey(CNPJ, dockey, returnKinds);
            }
        }

        public void AddDFeResult(DFeResultVO dfeResult)
        {
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeResultDAO dao = (IDFeResultDAO)provider.GetDAO(DAOConst.DFeResultDAO, conn);
                // The second argument is fixed at false for every insert made through this
                // service.
                dao.AddDFeResult(dfeResult, false);
            }
        }

        /// <summary>
        /// Reads the manifestations for instanceId and sets each one to Processing in the
        /// same transaction, so the read and the status change commit together. The empty list
        /// created first is always replaced by the DAO's result.
        /// </summary>
        public List<DFeManifestationResultVO> FindNFeManifestationResults(long instanceId)
        {
            List<DFeManifestationResultVO> manifestations = new List<DFeManifestationResultVO>();
            IProvider provider = GetProvider();
            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction transaction = provider.BeginTransaction(conn);
                IDFeResultDAO dao = (IDFeResultDAO)provider.GetDAO(DAOConst.DFeResultDAO, conn, transaction);
                manifestations = dao.FindNFeManifestationResults(instanceId);
                // Skips the status update when nothing was found, so no update runs with an empty
                // id list. With three results, a single update call receives all three ids
                // together with instanceId.
                if (manifestations.Count > 0)
                    dao.UpdateDFeManifestationStatus(manifestations.Select(x => x.Id).ToList(), DFeManifestationStatusEnum.Processing, instanceId);
                provider.CommitTransaction(transaction);
            }
            return manifestations;
        }

        /// <summary>
        /// Updates one manifestation by id outside any transaction and takes no instance id. This
        /// differs from the batch overload that FindNFeManifestationResults uses.
        /// </summary>
        public void UpdateDFeManifestationStatus(long id, DFeManifestationStatusEnum newStatus)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeResultDAO dao = (IDFeResultDAO)provider.GetDAO(DAOConst.DFeResultDAO, conn);
                dao.UpdateDFeManifestationStatus(id, newStatus);
            }
        }

        /// <summary>
        /// Forwards CNPJ, NSU and the return kinds to the DAO. As in FindResults, omitting
        /// returnKinds passes an empty array.
        /// </summary>
        public void RemoveDocumentsByCNPJAndReturnKind(string CNPJ, long NSU, params DFeReturnKindEnum[] returnKinds)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeResultDAO dao = (IDFeResultDAO)provider.GetDAO(DAOConst.DFeResultDAO, conn);
                dao.RemoveDocumentsByCNPJAndReturnKind(CNPJ, NSU, returnKinds);
            }
        }

        /// <summary>
        /// Runs on the shared provider without a transaction, so it does not join the transaction
        /// that FindNFeManifestationResults opens.
        /// </summary>
        public void ResetPendingDFeManifestations(long instanceId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeResultDAO dao = (IDFeResultDAO)provider.GetDAO(DAOConst.DFeResultDAO, conn);
                dao.ResetPendingDFeManifestations(instanceId);
            }
        }

        public void RemoveDFeMAnifestation(long id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection())
            {
                IDFeResultDAO dao = (IDFeResultDAO)provider.GetDAO(DAOConst.DFeResultDAO, conn);
                dao.RemoveDFeMAnifestation(id);
            }
        }
    }
}
