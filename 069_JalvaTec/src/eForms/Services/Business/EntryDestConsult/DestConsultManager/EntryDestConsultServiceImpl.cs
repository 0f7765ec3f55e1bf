/*
 * Wraps the destination-consult DAO in per-call database work. Every method takes the provider
 * from DatabaseContext, creates a connection inside a using block, gets the DAO registered as
 * DAOConst.DestConsultDAO for that connection, makes one DAO call, and lets the using block
 * dispose the connection. The insert and update methods open the connection, begin a transaction
 * and commit it after the DAO call. GetEntryConsultItems and GetConsultItemsByCNPJ pass the DAO no
 * transaction and open nothing here. The remaining methods branch on IfxConnection and use an
 * opened connection with a committed transaction only for Informix.
 */
using System.Collections;
using System.Collections.Generic;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO.EntryDestConsult;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Core.DAL;
using System.Data;
using IBM.Data.Informix;
using JalvaTec.Core.Service;
using JalvaTec.Services.DAO;

namespace JalvaTec.eForms.Services.Business.EntryDestConsult.DestConsultManager
{
    public class EntryDestConsultServiceImpl : IEntryDestConsultService, IBusinessService
    {
        /// <summary>
        /// Each call commits its own transaction, so inserts made through separate calls are
        /// independent: an earlier one stays committed if a later one fails.
        /// </summary>
        public void InsertDestConsultItem(AbstractEntryConsultVO consultItem)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);

                IEntryDestConsultDAO entryDAO = (IEntryDestConsultDAO)provider.GetDAO(
                    DAOConst.DestConsultDAO,
                    conn, trans);

                // If the DAO throws, CommitTransaction is skipped and the insert is never
                // committed before the connection is disposed; this method makes no explicit
                // rollback.
                entryDAO.InsertDestConsultItem(consultItem);

                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Follows the same open, begin-transaction and commit sequence as InsertDestConsultItem,
        /// but goes through the DAO's manual-consult insert.
        /// </summary>
        public void InsertDestManualConsultItem(AbstractEntryConsultVO consultItem)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);

                IEntryDestConsultDAO entryDAO = (IEntryDestConsultDAO)provider.GetDAO(
                    DAOConst.DestConsultDAO,
                    conn, trans);

                entryDAO.InsertDestManualConsultItem(consultItem);

                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Persists changes to a manual consult item through the DAO in its own committed
        /// transaction.
        /// </summary>
        public void UpdateDestManualConsultItem(AbstractEntryConsultVO consultItem)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);

                IEntryDestConsultDAO entryDAO = (IEntryDestConsultDAO)provider.GetDAO(
                    DAOConst.DestConsultDAO,
                    conn, trans);

                entryDAO.UpdateDestManualConsultItem(consultItem);

                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// This is the non-manual counterpart of UpdateDestManualConsultItem, with the same
        /// transaction handling.
        /// </summary>
        public void UpdateDestConsultItem(AbstractEntryConsultVO consultItem)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);

                IEntryDestConsultDAO entryDAO = (IEntryDestConsultDAO)provider.GetDAO(
                    DAOConst.DestConsultDAO,
                    conn, trans);

                entryDAO.UpdateDestConsultItem(consultItem);

                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// The whole nsuList goes to the DAO in one call under one transaction, so all its NSUs are
        /// committed together by the single CommitTransaction.
        /// </summary>
        public void UpdateDFeResultItem(List<long> nsuList, string cnpjDest)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);

                IEntryDestConsultDAO entryDAO = (IEntryDestConsultDAO)provider.GetDAO(
                    DAOConst.DestConsultDAO,
                    conn, trans);

                entryDAO.UpdateDFeResultItem(nsuList, cnpjDest);

                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// Passes a single NSU to the DAO's reprocess update and commits that change on its own.
        /// </summary>
        public void UpdateReprocessNSU(long nsu)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                provider.OpenConnection(conn);
                IDbTransaction trans = provider.BeginTransaction(conn);

                IEntryDestConsultDAO entryDAO = (IEntryDestConsultDAO)provider.GetDAO(
                    DAOConst.DestConsultDAO,
                    conn, trans);

                entryDAO.UpdateReprocessNSU(nsu);

                provider.CommitTransaction(trans);
            }
        }

        /// <summary>
        /// This read path uses no transaction and makes no OpenConnection call, so the DAO receives
        /// the connection as CreateConnection returned it.
        /// </summary>
        public IList GetEntryConsultItems(List<int> jobIds, WSConsultKindEnum kind)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IEntryDestConsultDAO entryDAO = (IEntryDestConsultDAO)provider.GetDAO(
                    DAOConst.DestConsultDAO,
                    conn);

                // The result is returned as a plain IList; the CTe OS consult manager reads it as
                // List<DFeConsultVO>.
                IList consultItens = entryDAO.GetEntryConsultItems(jobIds, kind);

                return consultItens;
            }
        }

        /// <summary>
        /// Looks up the manual consult entry for one job and CNPJ of the given consult kind.
        /// </summary>
        public AbstractEntryConsultVO GetEntryManualConsultObjectbyJobAndCNPJ(TorrelioJobVO torrelioJobVO, string CNPJ, WSConsultKindEnum kind)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                // On Informix the read runs on an opened connection inside a transaction that is
                // committed before returning. Other providers get the DAO with no transaction and
                // no OpenConnection call here.
                if (conn is IfxConnection)
                {
                    provider.OpenConnection(conn);
                    IDbTransaction trans = provider.BeginTransaction(conn);

                    IEntryDestConsultDAO entryDAO = (IEntryDestConsultDAO)provider.GetDAO(
                        DAOConst.DestConsultDAO,
                        conn, trans);

                    object obj = entryDAO.GetEntryManualConsultObjectbyJobAndCNPJ(torrelioJobVO, CNPJ, kind);

                    provider.CommitTransaction(trans);

                    // Casting a null result gives null, while an object of any other type throws
                    // InvalidCastException.
                    return (AbstractEntryConsultVO)obj;
                }
                else
                {
                    IEntryDestConsultDAO entryDAO = (IEntryDestConsultDAO)provider.GetDAO(
                       DAOConst.DestConsultDAO,
                        conn);

                    object obj = entryDAO.GetEntryManualConsultObjectbyJobAndCNPJ(torrelioJobVO, CNPJ, kind);

                    return (AbstractEntryConsultVO)obj;
                }
            }
        }

        /// <summary>
        /// The job kind is taken as a string, unlike the enum-typed kind of the other lookups, and
        /// the plain read path is used without a transaction.
        /// </summary>
        public IList GetConsultItemsByCNPJ(string cnpj, string jobKind)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IEntryDestConsultDAO entryDAO = (IEntryDestConsultDAO)provider.GetDAO(
                    DAOConst.DestConsultDAO,
                    conn);

                IList consultItens = entryDAO.GetConsultItemsByCNPJ(cnpj, jobKind);

                return consultItens;
            }
        }

        /// <summary>
        /// Returns the long that the DAO reports for this job and CNPJ, with the same
        /// Informix/other split as GetEntryManualConsultObjectbyJobAndCNPJ.
        /// </summary>
        public long GetUltSNUbyJobAndCNPJ(TorrelioJobVO torrelioJobVO, string CNPJ)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                if (conn is IfxConnection)
                {
                    provider.OpenConnection(conn);
                    IDbTransaction trans = provider.BeginTransaction(conn);

                    IEntryDestConsultDAO entryDAO = (IEntryDestConsultDAO)provider.GetDAO(
                        DAOConst.DestConsultDAO,
                        conn, trans);

                    long ult = entryDAO.GetUltSNUbyJobAndCNPJ(torrelioJobVO, CNPJ);

                    // The commit comes before the return, so the transaction is closed while the
                    // value is already held in ult.
                    provider.CommitTransaction(trans);

                    return ult;
                }
                else
                {
                    IEntryDestConsultDAO entryDAO = (IEntryDestConsultDAO)provider.GetDAO(
                        DAOConst.DestConsultDAO,
                        conn);

                    long ult = entryDAO.GetUltSNUbyJobAndCNPJ(torrelioJobVO, CNPJ);

                    return ult;
                }
            }
        }

        /// <summary>
        /// Has the same shape as GetUltSNUbyJobAndCNPJ but delegates to the DAO's GetLastNSU.
        /// </summary>
        public long GetLastNSU(TorrelioJobVO torrelioJobVO, string CNPJ)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                if (conn is IfxConnection)
                {
                    provider.OpenConnection(conn);
                    IDbTransaction trans = provider.BeginTransaction(conn);

                    IEntryDestConsultDAO entryDAO = (IEntryDestConsultDAO)provider.GetDAO(
                        DAOConst.DestConsultDAO,
                        conn, trans);

                    long ult = entryDAO.GetLastNSU(torrelioJobVO, CNPJ);

                    provider.CommitTransaction(trans);

                    return ult;
                }
                else
                {
                    IEntryDestConsultDAO entryDAO = (IEntryDestConsultDAO)provider.GetDAO(
                        DAOConst.DestConsultDAO,
                        conn);

                    long ult = entryDAO.GetLastNSU(torrelioJobVO, CNPJ);

                    return ult;
                }
            }
        }

        /// <summary>
        /// Hands the whole retList to the DAO in one call, together with the CNPJ, integration
        /// status, integration kind and job.
        /// </summary>
        public void IntegrateDFeWithTORRELIOConnect(ArrayList retList, string cnpjDest, TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationStatus TORRELIOConnectIntegrationStatus, TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationKind TORRELIOConnectIntegrationKind,
            TorrelioJobVO job)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                // Only Informix gets an opened connection and a transaction here. Elsewhere the
                // DAO call runs without a transaction, and this method commits nothing on those
                // providers.
                if (conn is IfxConnection)
                {
                    provider.OpenConnection(conn);
                    IDbTransaction trans = provider.BeginTransaction(conn);

                    IEntryDestConsultDAO entryDAO = (IEntryDestConsultDAO)provider.GetDAO(
                        DAOConst.DestConsultDAO,
                        conn, trans);

                    entryDAO.IntegrateDFeWithTORRELIOConnect(retList, cnpjDest, TORRELIOConnectIntegrationStatus, TORRELIOConnectIntegrationKind,job);

                    // Committed after the DAO returns; an exception from the DAO skips the commit.
                    provider.CommitTransaction(trans);
                }
                else
                {
                    IEntryDestConsultDAO entryDAO = (IEntryDestConsultDAO)provider.GetDAO(
                        DAOConst.DestConsultDAO,
                        conn);

                    entryDAO.IntegrateDFeWithTORRELIOConnect(retList, cnpjDest, TORRELIOConnectIntegrationStatus, TORRELIOConnectIntegrationKind, job);
                }
            }
        }

        /// <summary>
        /// Same provider split as IntegrateDFeWithTORRELIOConnect, for a single XML payload.
        /// </summary>
        public void IntegrateDestConsultWithTORRELIOConnect(string xml, string cnpjDest, TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationStatus TORRELIOConnectIntegrationStatus, TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationKind TORRELIOConnectIntegrationKind,
           TorrelioJobVO job)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                // On Informix the XML integration runs on an opened connection and is committed
                // below.
                if (conn is IfxConnection)
                {
                    provider.OpenConnection(conn);
                    IDbTransaction trans = provider.BeginTransaction(conn);

                    IEntryDestConsultDAO entryDAO = (IEntryDestConsultDAO)provider.GetDAO(
                        DAOConst.DestConsultDAO,
                        conn, trans);

                    entryDAO.IntegrateDestConsultWithTORRELIOConnect(xml, cnpjDest, TORRELIOConnectIntegrationStatus, TORRELIOConnectIntegrationKind, job);

                    provider.CommitTransaction(trans);
                }
                else
                {
                    IEntryDestConsultDAO entryDAO = (IEntryDestConsultDAO)provider.GetDAO(
                        DAOConst.DestConsultDAO,
                        conn);

                    // In the non-Informix branch there is no OpenConnection call and no
                    // transaction, as in the other split methods.
                    entryDAO.IntegrateDestConsultWithTORRELIOConnect(xml, cnpjDest, TORRELIOConnectIntegrationStatus, TORRELIOConnectIntegrationKind, job);
                }
            }
        }
    }
}
