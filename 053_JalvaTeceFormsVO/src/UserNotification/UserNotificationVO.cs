/*
 * Holds a notification for a receiver with its module, status, creation and expiry dates, and a
 * message kept as an object and exposed as XML.
 */
using JalvaTec.eForms.VO.Util;
using System;
using System.Xml.Serialization;

namespace JalvaTec.eForms.VO.UserNotification
{
    public class UserNotificationVO
    {
        public UserNotificationVO()
        {
            this.Message = new XmlNotificationMessageVO();
        }

        public long Id { get; set; }

        public long ReceiverId { get; set; }

        public NotificationReceiverKindEnum ReceiverKind { get; set; }

        public NotificationModuleEnum Module { get; set; }

        public NotificationStatusEnum Status { get; set; }

        public DateTime CreateDate { get; set; }

        public DateTime ExpirationDate { get; set; }

        /// <summary>
        /// Reading serializes Message through CoreUtil on each call, and writing deserializes the
        /// text and replaces Message, so the two never drift apart.
        /// </summary>
        public string XmlMessage
        {
            get => CoreUtil.Serialize(this.Message, null);
            set => this.Message = (XmlNotificationMessageVO)CoreUtil.Deserialize(value, typeof(XmlNotificationMessageVO));
        }

        public XmlNotificationMessageVO Message { get; set; }
    }

    /// <summary>
    /// Message content carried inside XmlMessage: title, body, link, kind and certificate name.
    /// </summary>
    public class XmlNotificationMessageVO
    {
        public string Title { get; set; }

        public string Body { get; set; }

        public string Link { get; set; }

        public NotificationMessageKindEnum Kind { get; set; }

        public string CertName { get; set; }
    }
}
