/*
 * SQL Server DAO for the web validator, adding nothing to its abstract base.
 */
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.SqlServer
{
    public class SQLWebValidatorDAOImpl : AbstractWebValidatorDAOImpl
    {
    }
}
