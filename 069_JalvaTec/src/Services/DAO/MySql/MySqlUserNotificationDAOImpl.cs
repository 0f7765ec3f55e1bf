using JalvaTec.eForms.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the UserNotification DAO: the shared SQL of AbstractUserNotificationDAOImpl runs as it stands.
    /// </summary>
    public class MySqlUserNotificationDAOImpl : AbstractUserNotificationDAOImpl
    {
    }
}
