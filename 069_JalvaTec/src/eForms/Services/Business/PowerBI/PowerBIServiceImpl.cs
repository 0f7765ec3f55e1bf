/*
 * Persists Power BI records through the IPowerBIDAO from the shared DatabaseContext provider, with
 * a new connection per call that the using block disposes. Each insert and update opens the
 * connection, binds the DAO to a fresh transaction and commits once the DAO returns. The two Get
 * methods open the connection but pass no transaction. If a DAO call throws, the commit is skipped
 * and the exception propagates to the caller.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO.PowerBI.CTe;
using JalvaTec.eForms.VO.PowerBI.NFe;
using JalvaTec.Services.DAO;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.PowerBI
{
    public class PowerBIServiceImpl : IPowerBIService, IBusinessService
    {

        public void InsertNFeEmissionPowerBI(NFeEmissionPowerBIVO nfe)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (var conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                var tran = provider.BeginTransaction(conn);

                var dao = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, conn, tran);
                dao.InsertNFeEmissionPowerBI(nfe);

                provider.CommitTransaction(tran);
            }

        }

        public void InsertNFeReceptionPowerBI(NFeReceptionPowerBIVO nfe)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (var conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                var tran = provider.BeginTransaction(conn);

                var dao = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, conn, tran);
                dao.InsertNFeReceptionPowerBI(nfe);

                provider.CommitTransaction(tran);
            }
        }

        /// <summary>
        /// Returns the ids the DAO finds for the document key. PowerBIManager calls the update only
        /// when this list is non-empty, so an empty list means there is nothing to fill.
        /// </summary>
        public List<long> GetEventsWithoutProcNFe(string docKey)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (var conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                var dao = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, conn);

                return dao.GetEventsWithoutProcNFe(docKey);
            }
        }

        /// <summary>
        /// Every id gets the same procNFe inside one transaction, so the rows are committed
        /// together by the single CommitTransaction.
        /// </summary>
        public void UpdateProcNFeReceptionPowerBI(List<long> ids, string procNFe)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (var conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                var tran = provider.BeginTransaction(conn);

                var dao = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, conn, tran);
                dao.UpdateProcNFeReceptionPowerBI(ids, procNFe);

                provider.CommitTransaction(tran);
            }
        }

        /// <summary>
        /// Same open, transaction, insert and commit sequence as the NFe inserts, calling the CTe
        /// DAO method.
        /// </summary>
        public void InsertCTeEmissionPowerBI(CTeEmissionPowerBIVO cte)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (var conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                var tran = provider.BeginTransaction(conn);

                var dao = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, conn, tran);
                dao.InsertCTeEmissionPowerBI(cte);

                provider.CommitTransaction(tran);
            }

        }

        public void InsertCTeReceptionPowerBI(CTeReceptionPowerBIVO cte)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (var conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                var tran = provider.BeginTransaction(conn);

                var dao = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, conn, tran);
                dao.InsertCTeReceptionPowerBI(cte);

                provider.CommitTransaction(tran);
            }
        }

        /// <summary>
        /// Mirrors UpdateProcNFeReceptionPowerBI for CTe: one transaction covers every id in the
        /// list.
        /// </summary>
        public void UpdateProcCTeReceptionPowerBI(List<long> ids, string procCTe)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (var conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                var tran = provider.BeginTransaction(conn);

                var dao = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, conn, tran);
                dao.UpdateProcCTeReceptionPowerBI(ids, procCTe);

                provider.CommitTransaction(tran);
            }
        }

        /// <summary>
        /// Read-only lookup mirroring GetEventsWithoutProcNFe; the connection is opened here, but
        /// no transaction is started.
        /// </summary>
        public List<long> GetEventsWithoutProcCTe(string docKey)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (var conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);

                var dao = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, conn);

                return dao.GetEventsWithoutProcCTe(docKey);
            }
        }
    }
}
