/*
 * Logs a user out: if Okta is not in use it sends them to the Account controller's Logout action,
 * otherwise it ends the local sign-in and session and then redirects to a configured logout URL.
 */
using System;
using System.Configuration;
using System.Web.Mvc;
using System.Web.Security;
using JalvaTec.eForms.eColdWeb.Helpers;

namespace JalvaTec.eForms.eColdWeb.Controllers
{
    public class OktaController : AbstractController
    {
        public ActionResult Logout()
        {
            var oktaConfig = OktaAuthHelper.GetOktaConfig();

            if (!oktaConfig.UseOkta)
                return Redirect(Url.Action("Logout", "Account"));

            // Clears the forms-authentication ticket, then empties and abandons the session,
            // before handing off to the external logout address.
            FormsAuthentication.SignOut();
            Session.RemoveAll();
            Session.Abandon();

            return Redirect(ConfigurationManager.AppSettings["AuthenticationOktaLogout"]);
        }
    }
}
