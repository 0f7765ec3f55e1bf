/*
 * Serves the current user's notifications to a Telerik grid and marks them as read.
 * LoadNotification builds the list from a session cache, and a patch alert, when there is one,
 * goes first. Both callers of LoadNotification then rewrite the alert cookie from that list.
 * ReadNotification clears the session cache after marking a stored notification read, so the next
 * grid request fetches fresh data.
 */
using System.Web.Mvc;
using eMonitor.Helpers;
using eMonitor.Models.UserNotification;
using TORRELIO.eForms.CstatHelper;
using JalvaTec.eForms.Services.Business.UserNotification;
using JalvaTec.eForms.VO.UserNotification;
using JalvaTec.Services.Business;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.User;
using System.Collections.Generic;
using Microsoft.Practices.ObjectBuilder2;
using Telerik.Web.Mvc;

namespace eMonitor.Controllers
{
    public class NotificationController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }
        public ActionResult Notification()
        {
            // The partial gets an empty list here; LoadNotification is not called.
            return PartialView("_Notification", new List<UserNotificationModel>());
        }

        private List<UserNotificationModel> LoadNotification()
        {
            IUserNotificationService userNotificationService = (IUserNotificationService)ConnectorServiceFactory.Instance.GetService(ServiceConst.UserNotificationService);
            var notificationList = new List<UserNotificationModel>();

            UserEntityDTO usuarioDto = Helper.GetCurrentUser();
            // Null means the list was never loaded or was cleared by ReadNotification, and leads
            // to a fetch for the current user's id.
            IEnumerable<UserNotificationVO> userNotifications = (IEnumerable<UserNotificationVO>)Session[SessionKeys.UserNotifications];
            if (userNotifications == null)
            {
                userNotifications = userNotificationService.GetAll(NotificationReceiverKindEnum.User, usuarioDto.Id, default(NotificationModuleEnum));
                Session[SessionKeys.UserNotifications] = userNotifications;
            }

            // Each stored notification becomes a grid model, and Status is set to the hash code of
            // the status value.
            userNotifications.ForEach(x => notificationList.Add(new UserNotificationModel
            {
                Id = x.Id,
                Title = x.Message.Title,
                Message = x.Message.Body,
                link = x.Message.Link,
                CreateDate = x.CreateDate,
                Status = x.Status.GetHashCode()
            }));

            // When the helper returns an alert, it is inserted at index 0 so it comes before every
            // stored notification.
            var patchAlertNotification = NotificationAlertHelper.CreatePatchNotification(HttpContext);
            if (patchAlertNotification != null)
                notificationList.Insert(0, patchAlertNotification);

            return notificationList;
        }

        public JsonResult ReadNotification(long notificationId)
        {
            var result = new Dictionary<string, string>();

            // Id -1 stands for the patch alert, which the helper handles rather than the service.
            // The list is rebuilt so the cookie no longer counts the dismissed alert, and the
            // session cache is left alone.
            if (notificationId == -1)
            {
                NotificationAlertHelper.DismissPatchNotification(HttpContext);
                var notificationList = LoadNotification();
                NotificationAlertHelper.SetAlertCookie(Response, notificationList);
                result.Add("success", string.Empty);
                return Json(result);
            }

            IUserNotificationService userNotificationService = (IUserNotificationService)ConnectorServiceFactory.Instance.GetService(ServiceConst.UserNotificationService);

            userNotificationService.SetAsRead(notificationId);
            // Dropping the cached list forces the next LoadNotification to fetch again, so the new
            // read status shows.
            Session.Remove(SessionKeys.UserNotifications);
            result.Add("success", string.Empty);

            return Json(result);
        }

        [GridAction]
        public ActionResult AjaxRequests()
        {
            var notificationList = LoadNotification();
            // The cookie is written from the same list the grid receives.
            NotificationAlertHelper.SetAlertCookie(Response, notificationList);
            return View(new GridModel(notificationList));
        }
    }
}
