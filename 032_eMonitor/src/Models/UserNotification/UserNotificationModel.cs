/*
 * Holds one user notification for display: id, title, message, link, creation date, status and
 * icon.
 */
using System;

namespace eMonitor.Models.UserNotification
{
    public class UserNotificationModel
    {
        public long Id { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }

        public string link { get; set;}

        public DateTime CreateDate { get; set; }

        public int Status { get; set; }

        /// <summary>
        /// Only a Status of 0 counts as new; every other status value is treated as already seen.
        /// </summary>
        public bool IsNew { get => Status == 0 ? true : false; }

        public string Icon { get; set; }
    }
}
