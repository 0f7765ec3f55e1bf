/*
 * Declares the SQL Server variant of AbstractDynamicFieldDAOImpl, adding no members of its own.
 */
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.SqlServer
{
    public class SQLDynamicFieldDAOImpl : AbstractDynamicFieldDAOImpl
    {
    }
}
