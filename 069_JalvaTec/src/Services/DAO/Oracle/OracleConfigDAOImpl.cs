/*
 * Oracle-specific config data access with no members of its own; everything is inherited from
 * AbstractConfigDAOImpl.
 */
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.Oracle
{
    public class OracleConfigDAOImpl : AbstractConfigDAOImpl
    {
    }
}
