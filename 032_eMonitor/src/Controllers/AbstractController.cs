/*
 * Gives every controller deriving from it one shared exception handler that marks the exception
 * handled and renders the shared error view instead of the default error page.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;

using eMonitor.Helpers;


namespace eMonitor.Controllers
{
    public abstract class AbstractController : Controller
    {
        protected override void OnException(ExceptionContext filterContext)
        {
            filterContext.ExceptionHandled = true;

            // A missing setting counts as false, and a value that is not a boolean string makes
            // Convert.ToBoolean throw.
            var customErrors = Convert.ToBoolean(ConfigurationManager.AppSettings["customErrors"] ?? "false");

            if (customErrors)
            {
                ViewBag.ExceptionMessage = filterContext.Exception.Message;
                ViewBag.Exception = filterContext.Exception;
            }

            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];

            filterContext.Result = View("~/Views/Shared/Error.cshtml");
        }
    }
}
