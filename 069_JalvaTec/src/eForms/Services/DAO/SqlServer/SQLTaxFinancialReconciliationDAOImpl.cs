using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
    /// <summary>
    /// Concret class that implements all methods where database is SqlServer
    /// </summary>
    class SQLTaxFinancialReconciliationDAOImpl : AbstractTaxFinancialReconciliationDAOImpl
    {
    }
}
