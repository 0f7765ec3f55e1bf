/*
 * Logs the user out. When Okta is not enabled it hands off to the Account logout action; otherwise
 * it signs out of forms authentication, clears connections held by Helper, abandons the session
 * and redirects to the configured Okta logout URL.
 */
using System;
using System.Configuration;
using System.Security.Claims;
using System.Web;
using System.Web.Mvc;
using JalvaTec.eForms.Services.Business.User;
using eMonitor.Helpers;
using Newtonsoft.Json;
using JalvaTec.eForms.Services.Business.Config;
using Newtonsoft.Json.Linq;
using eMonitor.Models;
using log4net;
using System.Web.Security;
using Kentor.AuthServices;

namespace eMonitor.Controllers
{
    public class OktaController : AbstractController
    {
        public ActionResult Logout()
        {
            ConfigOktaVO config = OktaAuthHelper.GetOktaConfig();
            if (!config.UseOkta)
                return Redirect(Url.Action("Logout", "Account"));


            FormsAuthentication.SignOut();
            Helper.ClearConnections();
            Session.Abandon();
            return Redirect(ConfigurationManager.AppSettings["AuthenticationOktaLogout"]);

        }
    }
}
