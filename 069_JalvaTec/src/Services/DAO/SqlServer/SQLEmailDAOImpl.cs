/*
 * Declares the SQL Server variant of AbstractEmailDAOImpl, adding no members of its own.
 */
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.SqlServer
{
    public class SQLEmailDAOImpl : AbstractEmailDAOImpl
    {
    }
}
