/*
 * Completes a federated SAML sign-in through Kentor AuthServices. When federation is enabled and
 * the claims identity returning from the federation is authenticated, Login maps the name claim to
 * a local connector user. Failing that, it maps the role claims to matching connector groups.
 * Either path checks the client IP against the allowed IPs and requires at least one permitted
 * cold connection, then sets a forms-authentication cookie and returns a ColdUserEntityDTO.
 * RedirectUser stores that DTO in session and routes the user onward. Signout goes through the
 * AuthServices logout with Logout as its return URL, and Logout clears forms auth and session and
 * sends the browser to the identity provider's single logout URL.
 */
using Kentor.AuthServices.WebSso;
using JalvaTec.eForms.eColdWeb.Classes;
using JalvaTec.eForms.eColdWeb.Helpers;
using JalvaTec.eForms.eColdWeb.Models;
using JalvaTec.eForms.Services.Business.ADFS;
using JalvaTec.eForms.Services.Business.Authentication;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Authentication;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.User;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Claims;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using EndUserVO = JalvaTec.Services.Business.User.EndUserVO;
using IUserService = JalvaTec.Services.Business.User.IUserService;
using UserGroupVO = JalvaTec.Services.Business.User.UserGroupVO;
using UserComponent = JalvaTec.Services.Business.User.UserComponent;

namespace JalvaTec.eForms.eColdWeb.Controllers
{
    public class FederationController : AbstractController
    {
        public ActionResult Login()
        {
            try
            {
                ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];

                AdfsConfig adfsConfig = AdfsAuthHelper.GetAdfsConfig();

                // With federation disabled, login falls back to the Account controller's Login
                // action.
                if (!adfsConfig.EnableFederation)
                {
                    return Redirect(Url.Action("Login", "Account"));
                }

                // A non-claims identity casts to null here and is rejected as unrecognized.
                var identity = System.Web.HttpContext.Current.User.Identity as ClaimsIdentity;

                if (identity == null)
                    throw new Exception("Identidade não reconhecida");


                //Autenticou e não é retorno da federação
                if (identity.IsAuthenticated && !Helper.IsFederated())
                {
                    // A user who is already signed in but did not arrive from the federation, as
                    // Helper.IsFederated reports, skips claim mapping and goes straight to
                    // processed documents.
                    return Redirect(Url.Action("Index", "ProcessedDocuments"));
                }

                //Não está autenticado, fazer processo de login
                if (!identity.IsAuthenticated)
                {
                    // Unauthenticated requests start the sign-in through the AuthServices
                    // controller's SignIn action.
                    return Redirect(Url.Action("SignIn", "AuthServices"));
                }

                // Services are resolved from the connector factory by their ServiceConst key and
                // cast to the interfaces used below.
                IUserService service = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
                IOutputConnectionService outputConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
                ColdUserEntityDTO colduser = null;

               

                // Login aborts when the name claim is missing or blank.
                Claim nameClaim = identity.Claims.FirstOrDefault(x => x.Type == "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name");
                if (nameClaim == null || string.IsNullOrWhiteSpace(nameClaim.Value))
                    throw new Exception("Nome não retornado do provedor de identidade");

                UserComponent connectorUser = nameClaim != null ? service.FindByName(nameClaim.Value.Split('@').FirstOrDefault()) : null;
                string domain = nameClaim != null ? nameClaim.Value.Split('@').LastOrDefault() : null;

                // A matching connector user brings its own settings and groups; otherwise access
                // comes only from the role claims that match connector groups.
                if (connectorUser != null)
                {
                    colduser = GetADFSLoginWithConnectorUser((EndUserVO)connectorUser, domain, service, outputConnectionService);

                }
                else
                {
                    // Role claim values are collected from ClaimsPrincipal.Current and matched by
                    // name against connector groups.
                    List<string> groups = ((ClaimsIdentity)ClaimsPrincipal.Current.Identity).Claims.Where(x => x.Type == "http://schemas.microsoft.com/ws/2008/06/identity/claims/role").Select(x => x.Value).ToList();
                    colduser = GetADFSLoginWithoutConnectorUser(nameClaim.Value, domain, groups, service, outputConnectionService);
                }

                return RedirectUser(colduser);
            }
            catch (Exception ex)
            {
                // Failures are written to the Windows event log and rethrown, so
                // AbstractController.OnException renders the error view.
                uUtil.WriteExceptionOnEventViewer(ex, "Não foi possível realizar o login no sistema. Verifique seu Event Viewer para mais detalhes.");
                throw;
            }
        }

        /// <summary>
        /// With federation enabled, the identity provider logout runs through AuthServices with
        /// Federation/Logout as the return URL, which finishes the local cleanup; otherwise the
        /// Account controller's Logout is used.
        /// </summary>
        public ActionResult Signout()
        {
            AdfsConfig adfsConfig = AdfsAuthHelper.GetAdfsConfig();

            if (!adfsConfig.EnableFederation)
            {
                return Redirect(Url.Action("Logout", "Account"));
            }

            return Redirect(Url.Action("Logout", "AuthServices", new { returnUrl = Url.Action("Logout", "Federation") }));
        }

        public ActionResult Logout()
        {
            AdfsConfig adfsConfig = AdfsAuthHelper.GetAdfsConfig(); 

            // Clears the forms-auth cookie and all session state, including the current user
            // stored by RedirectUser, before redirecting to the identity provider's single logout
            // endpoint.
            FormsAuthentication.SignOut();
            Session.RemoveAll();
            Session.Abandon();

            return Redirect(adfsConfig.IdentityProvider.SingleLogoutServiceUrl);
        }

        /// <summary>
        /// Builds a login view model listing every configured authentication service plus a 'Local'
        /// entry with value 0.
        /// </summary>
        private ActionResult RedirectView()
        {
            LoginModel loginModel = new LoginModel();
            IAuthenticationService service = (IAuthenticationService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Authentication);

            var authServices = new List<SelectListItem>();
            authServices.AddRange(service.FindAllAuthentication().Select(x => new SelectListItem { Value = x.Id.ToString(), Text = x.Name }));
            authServices.Add(new SelectListItem { Value = "0", Text = "Local" });
            
            loginModel.AuthenticationList = new SelectList(authServices, "Value", "Text");

            return View(loginModel);
        }

        /// <summary>
        /// Stores the user under the CurrentUser key through both StoreContext and SessionHelper.
        /// Users flagged to change their password go to ChangePassword; otherwise a valid
        /// ModelState leads to processed documents, and an invalid one re-renders the view.
        /// </summary>
        private ActionResult RedirectUser(ColdUserEntityDTO user)
        {
            StoreContext.SetInSession(this, SessionKeys.CurrentUser, user);
            SessionHelper.Set(SessionKeys.CurrentUser, user);

            if (user.ConnectorUser.ChangePwd)
                return RedirectToAction("ChangePassword");
            else if (ModelState.IsValid)
                return Redirect(Url.Action("Index", "ProcessedDocuments"));
            else
                return View();
        }

        /// <summary>
        /// Builds a user from role claims alone when no connector user matches the name, carrying
        /// the matching group IDs and the cold connections those groups permit.
        /// </summary>
        private ColdUserEntityDTO GetADFSLoginWithoutConnectorUser(string username, string domain, List<string> userGroups, IUserService service, IOutputConnectionService outputConnectionService)
        {
            var ip = GetIP();

            //filter groups
            var groupList = service.FindADMatchingGroups(userGroups);

            // Login is refused unless at least one role matches a connector group.
            if (!groupList.Any())
            {
                throw new BusinessException("O usuário do ADFS não possui nenhum grupo compatível com os do Connector para acessar a aplicação");
            }

            // Permissions are combined across groups. BI download starts off and is granted if any
            // group allows it, while mail, CSV, requests, cold download and reports start on and
            // are revoked if any group denies them. Example: group A with AllowMail true and group
            // B with AllowMail false leave AllowMail false.
            Session[SessionKeys.AllowDownloadBi] = false;
            Session[SessionKeys.AllowMail] = true;
            Session[SessionKeys.AllowCSV] = true;
            Session[SessionKeys.AllowRequests] = true;
            Session[SessionKeys.AllowDownloadCold] = true;
            Session[SessionKeys.AllowReport] = true;
            foreach (var groupVo in groupList)
            {
                if (groupVo.Config.Fields.AllowBiDestinationFiles)
                {
                    Session[SessionKeys.AllowDownloadBi] = true;
                }

                if (!groupVo.Config.Fields.AllowMail)
                {
                    Session[SessionKeys.AllowMail] = false;
                }

                if (!groupVo.Config.Fields.AllowCSV)
                {
                    Session[SessionKeys.AllowCSV] = false;
                }

                if (!groupVo.Config.Fields.AllowDownloadCold)
                {
                    Session[SessionKeys.AllowDownloadCold] = false;
                }

                if (!groupVo.Config.Fields.AllowRequests)
                {
                    Session[SessionKeys.AllowRequests] = false;
                }

                if (!groupVo.Config.Fields.AllowReports)
                {
                    Session[SessionKeys.AllowReport] = false;
                }
            }

            // Allowed IPs are the distinct union over the GroupComponents of every matching group.
            // An empty union means no IP restriction; otherwise the client IP must be one of them.
            var ips = groupList
                .SelectMany(x => x.GroupComponents)
                .SelectMany(y => y.Config.Fields.AllowAccess.IP)
                .Distinct();
            if (ips.Any() && !ips.Contains(ip))
                throw new BusinessException("Este usuário não possui permissão para acessar o sistema com o IP " + ip);

            var groupIdList = groupList.Select(x => x.ID).ToList();

            List<int> coldConnectionsPermitted = outputConnectionService.FindAllColdConnectionIds(groupIdList);

            if (!coldConnectionsPermitted.Any())
                throw new BusinessException("Você não possui nenhuma permissão configurada para uma saída cold.");

            // The user name here is the full claim value, domain part included.
            var user = new ColdUserEntityDTO(username, groupIdList, coldConnectionsPermitted);
            user.GroupNames = GetUserGroupNames(groupList);
            user.Domain = domain;
            user.AllowChangePassword = false;

            var userData = new[] { user.UserName, user.GroupNames, user.Domain };
            var serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            var serializedUserData = serializer.Serialize(userData);

            FormsAuthentication.SetAuthCookie(serializedUserData, false);

            return user;
        }

        /// <summary>
        /// Builds the user from the matching connector user, checks IP access and permitted cold
        /// connections, then fills in group data before issuing the cookie.
        /// </summary>
        private ColdUserEntityDTO GetADFSLoginWithConnectorUser(EndUserVO connectorUser, string domain, IUserService service, IOutputConnectionService outputConnectionService)
        {
            ColdUserEntityDTO user = new ColdUserEntityDTO(connectorUser);

            var ip = GetIP();

            var groupList = service.FindUserGroups(user.Id);

            // When the user has no IP list of its own, the IPs of all its groups are merged into
            // that list without duplicates. A user-level list, when present, replaces the groups'
            // lists entirely.
            if (!user.Config.Fields.AllowAccess.IP.Any())
            {
                //combine groups allow for IP
                var configFields = groupList
                    .Select(x => x.Config.Fields);

                var ips = configFields.Select(fields => fields.AllowAccess.IP);
                foreach (var y in ips.SelectMany(y => y))
                {
                    //check for duplicates
                    if (!user.Config.Fields.AllowAccess.IP.Contains(y))
                        user.Config.Fields.AllowAccess.IP.Add(y);
                }
            }

            // An empty list after merging means no IP restriction.
            if (user.Config.Fields.AllowAccess.IP.Any() && !user.Config.Fields.AllowAccess.IP.Contains(ip))
                throw new BusinessException("Este usuário não possui permissão para acessar o sistema com o IP " + ip);

            var groupIdList = groupList.Select(x => x.ID).ToList();

            // Permitted cold connections are looked up by user ID here, rather than by group IDs
            // as in the path without a connector user; having none means refusal.
            List<int> allowedColdConnections = outputConnectionService.FindAllColdConnectionIdsAllowed(user.Id);
            if (!allowedColdConnections.Any())
                throw new BusinessException("Você não possui nenhuma permissão configurada para uma saída cold.");

            user.GroupIdList = groupIdList;
            user.ColdConnPermissionedIds = allowedColdConnections;
            user.GroupNames = GetUserGroupNames(groupList);
            user.Domain = domain;
            user.AllowChangePassword = false;

            FormsAuthentication.SetAuthCookie(user.UserName, false);

            return user;
        }

        private string GetIP()
        {
            string ip;
            string v6loopback = "::1";
            string v4loopback = "127.0.0.1";
            ip = Request.ServerVariables["REMOTE_ADDR"];
            if (ip == v6loopback)
                ip = v4loopback;
            return ip == v4loopback ? ConvertIpAdressLocalhost() : ip;
        }

        /// <summary>
        /// Joins group names with '; ', e.g. Sales and Finance give 'Sales; Finance'. An empty list
        /// gives an empty string.
        /// </summary>
        private string GetUserGroupNames(List<UserGroupVO> groupList)
        {
            StringBuilder groupNames = new StringBuilder();
            int i = 0;

            foreach (UserGroupVO group in groupList)
            {
                if (i > 0)
                    groupNames.Append("; ");
                groupNames.Append(group.Name);
                i++;
            }

            return groupNames.ToString();
        }

        /// <summary>
        /// Returns the first IPv4 address that the DNS lookup of this host reports, or an empty
        /// string if it reports none.
        /// </summary>
        private string ConvertIpAdressLocalhost()
        {
            IPHostEntry host;
            string result = "";
            host = Dns.GetHostEntry(Dns.GetHostName());

            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    result = ip.ToString();
                    break;
                }
            }
            return result;
        }
    }
}
