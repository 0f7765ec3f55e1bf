/*
 * Declares an internal SQL Server variant of AbstractPixDAOImpl with no members of its own.
 */
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.SqlServer
{
    class SQLPixDAOImpl : AbstractPixDAOImpl
    {
    }
}
