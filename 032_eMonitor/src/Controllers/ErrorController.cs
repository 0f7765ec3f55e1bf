/*
 * Shows the shared error page with the environment name from session, or redirects to the
 * forms-authentication login URL.
 */
using System;
using System.Web.Mvc;
using System.Web.UI;
using System.Web.Security;
using eMonitor.Helpers;

namespace eMonitor.Controllers
{
    public class ErrorController: AbstractController
    {
        public ActionResult Index()
        {
            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];
            return View("~/Views/Shared/Error.cshtml");
        }
        
        public ActionResult RedirectUser()
        {
            return Redirect(System.Web.Security.FormsAuthentication.LoginUrl);
        }
    }
}
