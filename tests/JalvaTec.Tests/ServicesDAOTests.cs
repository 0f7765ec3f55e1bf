using System;
using System.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO.UserNotification;
using JalvaTec.Services.DAO;
using Xunit;

namespace JalvaTec.Tests
{
    /// <summary>
    /// A MySQL DAO of 069 handed out by the provider the program registers (ConnectorMySqlProvider), on MariaDB:
    /// the notifications the task runner's certificate notification (S4) writes and eMonitor reads.
    /// </summary>
    [Collection("eForms")]
    public class ServicesDAOTests
    {
        [Fact]
        public void UserNotification_AddedReadAndRemoved_ThroughTheMySqlProvider()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (var connection = provider.CreateConnection())
            {
                provider.OpenConnection(connection);
                var dao = (IUserNotificationDAO)provider.GetDAO(DAOConst.UserNotificationDAO, connection);
                var notification = new UserNotificationVO
                {
                    ReceiverId = 987654, ReceiverKind = NotificationReceiverKindEnum.User, Module = NotificationModuleEnum.eMonitor,
                    CreateDate = DateTime.Now, ExpirationDate = DateTime.Now.AddDays(1),
                    Message = new XmlNotificationMessageVO { Title = "t", Body = "b", Link = "l" }
                };

                dao.Add(notification);

                Assert.True(notification.Id > 0);
                Assert.Contains(dao.GetAll(NotificationReceiverKindEnum.User, 987654, NotificationModuleEnum.eMonitor), n => n.Id == notification.Id);
                dao.Delete(notification.Id);
                Assert.Null(dao.GetById(notification.Id));
            }
        }
    }
}
