/*
 * SQL Server DAO for connector instances; all behavior comes from the abstract base.
 */
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
    public class SQLConnectorInstanceDAOImpl : AbstractConnectorInstanceDAOImpl
    {
    }
}
