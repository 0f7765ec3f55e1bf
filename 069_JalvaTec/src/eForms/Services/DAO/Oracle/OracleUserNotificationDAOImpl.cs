/*
 * Adds nothing; all user notification data access comes from AbstractUserNotificationDAOImpl.
 */
using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleUserNotificationDAOImpl : AbstractUserNotificationDAOImpl
    {
    }
}
