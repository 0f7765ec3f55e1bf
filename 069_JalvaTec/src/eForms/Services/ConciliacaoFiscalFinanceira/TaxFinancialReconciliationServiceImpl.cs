/*
 * Writes a reconciliation record for an emitted or a received NFe inside its own database
 * transaction. Both methods follow the same sequence: take the shared provider, then create and
 * open a connection and begin a transaction. They then obtain the reconciliation DAO bound to that
 * connection and transaction, insert and commit. The using block disposes the connection
 * afterwards.
 */
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO.TaxFinancialReconciliation;
using JalvaTec.Core.Service;
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO;
using System.Data;

namespace JalvaTec.eForms.Services.ConciliacaoFiscalFinanceira
{
    internal class TaxFinancialReconciliationServiceImpl : ITaxFinancialReconciliationService, IBusinessService
    {

        public void InsertNFeEmissionCFF(NFeEmissionTaxFinancialReconciliationVO nfeEmission)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                // The connection must be open before a transaction can be begun on it.
                IDbTransaction transaction = provider.BeginTransaction(connection);
                // The DAO receives the same connection and transaction, so its insert only becomes
                // durable through the commit below.
                ITaxFinancialReconciliationDAO taxAndFinancialReconciliation = (ITaxFinancialReconciliationDAO)provider.GetDAO(DAOConst.TaxAndFinancialReconciliation, connection, transaction);
                IPowerBIDAO powerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection, transaction);

                taxAndFinancialReconciliation.InsertNFeEmissionCFF(nfeEmission);

                // Reached only when the insert returns normally; if it throws, the commit is
                // skipped and the exception leaves the method after the connection is disposed.
                provider.CommitTransaction(transaction);
            }
        }

        public void InsertNFeReceptionCFF(NFeReceptionTaxFinancialReconciliationVO nfeReception)
        {
            IProvider provider = DatabaseContext.Instance.Provider;

            using (IDbConnection connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                IDbTransaction transaction = provider.BeginTransaction(connection);
                ITaxFinancialReconciliationDAO taxAndFinancialReconciliation = (ITaxFinancialReconciliationDAO)provider.GetDAO(DAOConst.TaxAndFinancialReconciliation, connection, transaction);
                IPowerBIDAO powerBIDAO = (IPowerBIDAO)provider.GetDAO(DAOConst.PowerBIDAO, connection, transaction);

                taxAndFinancialReconciliation.InsertNFeReceptionCFF(nfeReception);

                provider.CommitTransaction(transaction);
            }
        }

    }
}
