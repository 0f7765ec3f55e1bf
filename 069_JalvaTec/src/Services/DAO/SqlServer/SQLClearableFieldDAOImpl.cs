/*
 * Declares the SQL Server variant of AbstractClearableFieldDAOImpl, adding no members of its own.
 */
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.SqlServer
{
    public class SQLClearableFieldDAOImpl : AbstractClearableFieldDAOImpl
    {

    }
}
