/*
 * Contract to add, fetch, mark as read and delete user notifications, including bulk deletion of
 * expired ones and listing by receiver kind, receiver id and module.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.UserNotification;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.UserNotification
{
    public interface IUserNotificationService : IBusinessService
    {
        void Add(UserNotificationVO userNotification);
        void Delete(long id);
        void DeleteAllExpirated();
        IEnumerable<UserNotificationVO> GetAll(NotificationReceiverKindEnum receiverKind, long receiverId, NotificationModuleEnum module);
        UserNotificationVO GetById(long id);
        void SetAsRead(long id);
    }
}
