/*
 * Configures the MVC application once at start-up, then checks incoming requests against forms
 * authentication and a federated sign-in. Application_Start registers filters, routes, logging,
 * data providers, settings and certificate configuration. Application_AuthenticateRequest
 * redirects unauthenticated page requests to the login URL, except sign-in/out endpoints.
 * Session_Start and Application_PreRequestHandlerExecute share the current user stored in session
 * under SessionKeys.CurrentUser. The latter either forces a password change, signs out an expired
 * ticket, or turns a federated identity into a forms cookie plus that session entry.
 */
using eMonitor.Helpers;
using Kentor.AuthServices.Configuration;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.Security;
using System;
using System.Globalization;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Security;
using System.Web.SessionState;
using JalvaTec.Util.Log;
using JalvaTec.Services.Util;

namespace eMonitor
{public class MvcApplication : HttpApplication
  {
    /// <summary>
    /// Applies MVC's HandleErrorAttribute to every controller action.
    /// </summary>
    public static void RegisterGlobalFilters(GlobalFilterCollection filters) => filters.Add((object) new HandleErrorAttribute());

    public static void RegisterRoutes(RouteCollection routes)
    {
      // Keeps .axd handler requests out of MVC routing.
      RouteCollectionExtensions.IgnoreRoute(routes, "{resource}.axd/{*pathInfo}");
      // A bare "/" resolves to ProcessedDocuments/Index; because id is optional, "/Account/Login"
      // also matches this route.
      RouteCollectionExtensions.MapRoute(routes, "Default", "{controller}/{action}/{id}", (object) new
      {
        controller = "ProcessedDocuments",
        action = "Index",
        id = UrlParameter.Optional
      });
    }

    protected void Application_Start()
    {
      AreaRegistration.RegisterAllAreas();
      MvcApplication.RegisterGlobalFilters(GlobalFilters.Filters);
      MvcApplication.RegisterRoutes(RouteTable.Routes);
      LogFactory.CurrentService = CurrentService.eMonitor;
      LogFactory.Instance.GetLogger(LogFactory.eMonitor);
      JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();
      JalvaTec.eForms.PowerBIReport.DAO.RegisterProviders.RegisterAllProviders();
      // Settings must be loaded first, because the next line reads CertificatesConfig from them.
      GeneralSettings.Instance.Load();
      CertificatesManager.Instance.LoadConfiguration(new CertificatesConfigVO(GeneralSettings.Instance.CertificatesConfig.UrlWebApi, GeneralSettings.Instance.CertificatesConfig.ObjectExpirationTimeInMinutes));
      // Sets the UI culture of the thread running start-up, which drives resource lookup on that
      // thread.
      Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");
      // Model-binding error messages are taken from the global resource class named "ModelBinder".
      DefaultModelBinder.ResourceClassKey = "ModelBinder";
      FormsAuthentication.Initialize(); // Mono reads the forms settings (Session_Start's timeout) only once this ran
      // Turns on SHA-256 XML signatures for the SAML sign-in library, process-wide.
      Options.GlobalEnableSha256XmlSignatures();
    }

    protected void Application_AuthenticateRequest(object sender, EventArgs e)
    {
      // Images, styles and scripts pass untouched, so the login page can load them before sign-in.
      if(IsResourceRequest()) return;
      
      if (IsConnectRequest()) return;
      if (IsAjaxRequest())
      {
        // The status is only set to 401 and the request is not redirected, so AJAX callers get an
        // error code instead of the login page's HTML.
        if (!Request.IsAuthenticated) Response.StatusCode = 401;
      }
      else if (!Request.IsAuthenticated && Request.RawUrl != FormsAuthentication.LoginUrl && (Context.User == null || !Context.User.Identity.IsAuthenticated))
      {
        // The path is lowercased so matching ignores case; for example "/AuthServices/Acs"
        // contains "/authservices/acs" and is not redirected, which lets the sign-in endpoints run
        // without a session.
        if (
          !Request.Path.ToLower().Contains("/federation/login")
          && !Request.Path.ToLower().Contains("/authservices/signin")
          && !Request.Path.ToLower().Contains("/authservices/acs")
		  && !Request.Path.ToLower().EndsWith("/authservices")
		  && !Request.Path.ToLower().EndsWith("/authservices/")
          && !Request.Path.ToLower().Contains("/federation/logout")
          && !Request.Path.ToLower().Contains("/authservices/logout")
          && !Request.Path.ToLower().Contains("/account/loginfederation")
          && !Request.Path.ToLower().Contains("/federation/signout")
          && !IsAuthenticationLoginRequest())
          Response.Redirect(FormsAuthentication.LoginUrl);
      }
    }

    protected void Session_Start(object sender, EventArgs e)
    {
      // The session lives as long as the forms ticket; for a 30-minute forms timeout,
      // Session.Timeout becomes 30.
      Session.Timeout = (int) FormsAuthentication.Timeout.TotalMinutes;
      var logoutUrlHelper = new UrlHelper(System.Web.HttpContext.Current.Request.RequestContext);
      var logoutUrl = logoutUrlHelper.Action("Logout", "Account");
      
      Helpers.Helper.LoadMenu();
      // RawUrl includes the query string, so "/Account/Logout?x=1" does not equal logoutUrl and
      // falls into this branch.
      if (SessionHelper.Get<UserEntityDTO>(SessionKeys.CurrentUser) == null && Request.RawUrl != logoutUrl && Request.RawUrl != FormsAuthentication.LoginUrl)
      {
        // Clears the forms cookie so a stale ticket cannot outlive a session that has no user.
        FormsAuthentication.SignOut();
        if (
          !Request.Path.ToLower().Contains("/federation/login")
          && !Request.Path.ToLower().Contains("/federation/logout")
          && !Request.Path.ToLower().Contains("/authservices/logout")
		  && !Request.Path.ToLower().EndsWith("/authservices")
		  && !Request.Path.ToLower().EndsWith("/authservices/")
          && !Request.Path.ToLower().Contains("/account/loginfederation")
          && !Request.Path.ToLower().Contains("/federation/signout")
          && !IsAuthenticationLoginRequest()
          && !IsConnectRequest())
        {
          Response.Redirect(FormsAuthentication.LoginUrl);
          return;
        }
      }

      try
      {
        // Runs only when the request carries a user name, and any exception it throws is
        // discarded, so session start still completes.
        if (!string.IsNullOrEmpty(User?.Identity?.Name))
          Helpers.Helper.InitializeLegacy();
      }
      catch
      {
      }
    }

    protected void Application_PreRequestHandlerExecute(object sender, EventArgs e)
    {
      if (IsResourceRequest()) return;

      var currentUser = SessionHelper.Get<UserEntityDTO>(SessionKeys.CurrentUser);
	    // Matched as substrings of the lowercased path, so "/Account/LoginFederation" is excluded
	    // too because it contains "login".
	    var excludedPages = new System.Collections.Generic.List<string> { "changepassword", "logout", "error", "login" };

      if (currentUser != null && currentUser.ConnectorUser.ChangePwd)
      {
        var urlHelper = new UrlHelper(System.Web.HttpContext.Current.Request.RequestContext);
        // After a successful password change the ticket is dropped, so the next request has to
        // sign in again.
        if (Request.RawUrl.ToLower().Contains("changepasswordsuccess")){
          FormsAuthentication.SignOut();	
		}
        else if (!excludedPages.Exists(x => Request.Path.ToLower().Contains(x)))
          Response.Redirect(urlHelper.Action("ChangePassword", "Account"));
      }

      // Only handlers that use session state are checked; other handlers skip the ticket and
      // federation logic.
      if (Context.Handler is IRequiresSessionState || Context.Handler is IReadOnlySessionState)
      {
        var authCookie = Request.Cookies[FormsAuthentication.FormsCookieName];
        if (authCookie != null && !String.IsNullOrWhiteSpace(authCookie.Value))
        {
          var authTicket = FormsAuthentication.Decrypt(authCookie.Value);

          // A cookie whose ticket has expired is removed and the user is sent back to the login
          // page.
          if (authTicket.Expired)
          {
            FormsAuthentication.SignOut();
            Response.Redirect(FormsAuthentication.LoginUrl);
          }
        } else {
          if (Helper.IsFederated() && Request.IsAuthenticated)
		  {
			var user = Helper.GetCurrentUser();
			if (user != null) // cookie issued by forms auth does not exist
			{
			  // false makes the forms cookie non-persistent.
			  FormsAuthentication.SetAuthCookie(user.UserName, false);
			  SessionHelper.Set<UserEntityDTO>(SessionKeys.CurrentUser, user);//store user information in session
			} else {
		      // The signout path is itself in this list, so the redirect to Federation/Signout is
		      // not redirected again.
		      if (
                !Request.Path.ToLower().Contains("/federation/login")
                && !Request.Path.ToLower().Contains("/authservices/signin")
                && !Request.Path.ToLower().Contains("/authservices/acs")
			    && !Request.Path.ToLower().EndsWith("/authservices")
			    && !Request.Path.ToLower().EndsWith("/authservices/")
                && !Request.Path.ToLower().Contains("/federation/logout")
                && !Request.Path.ToLower().Contains("/authservices/logout")
                && !Request.Path.ToLower().Contains("/account/loginfederation")
                && !Request.Path.ToLower().Contains("/federation/signout")
                && !IsAuthenticationLoginRequest()) {
			    var urlHelper = new UrlHelper(System.Web.HttpContext.Current.Request.RequestContext);
			    Response.Redirect(urlHelper.Action("Signout", "Federation"));
			  }
			}  
		  }
		}
      }
    }

    /// <summary>
    /// Only requests carrying this exact header value count as AJAX.
    /// </summary>
    private bool IsAjaxRequest() => Request.Headers["X-Requested-With"] == "XMLHttpRequest";

    // The TORRELIO Connect token, deep link and downloads, which come without an eMonitor sign-in.
    private bool IsConnectRequest() =>
      Request.Path.Contains("ProcessedDocuments/TORRELIOConnectToken") ||
      Request.Path.Contains("ProcessedDocuments/TORRELIOConnectDetail") ||
      Request.Path.Contains("ProcessedDocuments/GetDocumentConnect") ||
      Request.Path.Contains("ProcessedDocuments/GetPDF") ||
      Request.Path.Contains("ProcessedDocuments/GetFileConnect");

    /// <summary>
    /// "/Account/Login?authentication=" matches because an empty value is not null;
    /// "/Account/Login" with no such key does not.
    /// </summary>
    private bool IsAuthenticationLoginRequest() =>
      Request.Path.ToLower().EndsWith("/login") && Request.QueryString["authentication"] != null;

    private bool IsResourceRequest()
    {
      var extension = Request.CurrentExecutionFilePathExtension;
      // The comparison is case-sensitive, so ".PNG" is not treated as a resource here.
      if (!(extension == ".gif") && !(extension == ".png") && !(extension == ".css") && !(extension == ".js"))
      {
        var path = Request.Path;
        // Any other extension counts only when the path contains "svg-icons-nfe" and the file
        // exists on disk, e.g. an existing "/Content/svg-icons-nfe/a.svg".
        return path.Contains("svg-icons-nfe") && System.IO.File.Exists(Request.PhysicalPath);
      }

      return true;
    }
  }
}
