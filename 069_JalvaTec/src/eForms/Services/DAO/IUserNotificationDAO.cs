/*
 * Declares storage operations on user notifications: adding, reading, marking as read, and
 * deleting them one at a time or all expired ones.
 */
using System.Collections.Generic;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.UserNotification;

namespace JalvaTec.eForms.Services.DAO
{
    /// <summary>
    /// Notifications shown to users, groups or profiles per module.
    /// </summary>
    public interface IUserNotificationDAO : IDatabaseDAO
    {
        void Add(UserNotificationVO userNotification);
        void Delete(long id);
        /// <summary>
        /// Fetches the notifications of one receiver, given by its kind and ID, within one module.
        /// </summary>
        IEnumerable<UserNotificationVO> GetAll(NotificationReceiverKindEnum receiverKind, long receiverId, NotificationModuleEnum module);
        UserNotificationVO GetById(long id);
        void DeleteAllExpirated();
        void SetAsRead(long id);
    }
}
