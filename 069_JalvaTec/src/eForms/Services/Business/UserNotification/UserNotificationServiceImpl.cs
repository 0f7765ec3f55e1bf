/*
 * Gives callers such as the certificate notification task access to stored user notifications.
 * Every method follows the same steps: it takes the current database provider and opens a new
 * connection in a using block. It then gets the user-notification DAO for that connection and
 * hands over a single call. The connection is disposed when the method returns, so no connection
 * or transaction is shared between calls.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.Services.DAO;
using JalvaTec.eForms.VO.UserNotification;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.Business.UserNotification
{
    public class UserNotificationServiceImpl : IUserNotificationService, IBusinessService
    {
        public void Add(UserNotificationVO userNotification)
        {
            // The provider is looked up on each call, not cached in the service.
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                DAO.IUserNotificationDAO dao = (DAO.IUserNotificationDAO)(provider.GetDAO(DAOConst.UserNotificationDAO, connection));
                dao.Add(userNotification);
            }
        }

        public void Delete(long id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                DAO.IUserNotificationDAO dao = (DAO.IUserNotificationDAO)(provider.GetDAO(DAOConst.UserNotificationDAO, connection));
                dao.Delete(id);
            }
        }

        /// <summary>
        /// The rule for which notifications count as expired is applied by the DAO, not here.
        /// </summary>
        public void DeleteAllExpirated()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                DAO.IUserNotificationDAO dao = (DAO.IUserNotificationDAO)(provider.GetDAO(DAOConst.UserNotificationDAO, connection));
                dao.DeleteAllExpirated();
            }
        }

        public IEnumerable<UserNotificationVO> GetAll(NotificationReceiverKindEnum receiverKind, long receiverId, NotificationModuleEnum module)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                DAO.IUserNotificationDAO dao = (DAO.IUserNotificationDAO)(provider.GetDAO(DAOConst.UserNotificationDAO, connection));
                // The result is returned from inside the using block, so the connection is
                // disposed right after the DAO returns it.
                return dao.GetAll(receiverKind, receiverId, module);
            }
        }

        public UserNotificationVO GetById(long id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                DAO.IUserNotificationDAO dao = (DAO.IUserNotificationDAO)provider.GetDAO(DAOConst.UserNotificationDAO, connection);
                return dao.GetById(id);
            }
        }

        /// <summary>
        /// Marks a single notification, found by its id, as read through the DAO.
        /// </summary>
        public void SetAsRead(long id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection())
            {
                DAO.IUserNotificationDAO dao = (DAO.IUserNotificationDAO)(provider.GetDAO(DAOConst.UserNotificationDAO, connection));
                dao.SetAsRead(id);
            }
        }
    }
}
