/*
 * Oracle event-reasons data access, inheriting all behaviour unchanged.
 */
#region DEPENDENCIES
using JalvaTec.eForms.Services.DAO.Core;
#endregion

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleEventReasonsDAOImpl : AbstractEventReasonsDAOImpl
    {
    }
}
