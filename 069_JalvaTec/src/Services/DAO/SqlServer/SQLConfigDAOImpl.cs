/*
 * Provides the SQL Server configuration data access class, adding nothing to what it inherits from
 * AbstractConfigDAOImpl.
 */
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.SqlServer
{
    public class SQLConfigDAOImpl : AbstractConfigDAOImpl
    {
    }
}
