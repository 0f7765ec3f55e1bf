using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the TaxAndFinancialReconciliation DAO: the shared SQL of AbstractTaxFinancialReconciliationDAOImpl runs as it stands.
    /// </summary>
    public class MySqlTaxFinancialReconciliationDAOImpl : AbstractTaxFinancialReconciliationDAOImpl
    {
    }
}
