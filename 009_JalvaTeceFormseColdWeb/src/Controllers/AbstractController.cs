/*
 * Turns any exception from a derived controller's actions into the shared error view, marking it
 * handled and passing the environment name, message and exception through ViewBag.
 */
using System;
using System.Web.Mvc;
using JalvaTec.eForms.eColdWeb.Helpers;

namespace JalvaTec.eForms.eColdWeb.Controllers
{
    public abstract class AbstractController: Controller
    {
        protected override void OnException(ExceptionContext filterContext)
        {
            filterContext.ExceptionHandled = true;
            ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];
            ViewBag.ExceptionMessage = filterContext.Exception.Message;
            ViewBag.Exception = filterContext.Exception;
            filterContext.Result = View("~/Views/Shared/Error.cshtml");
        }
    }
}
