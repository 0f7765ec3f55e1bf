/*
 * Handles federated single sign-on and sign-out for the monitor web application. Login checks the
 * federation config and the current claims identity, then splits the name claim into user and
 * domain. It builds a UserEntityDTO either from a matching connector user or, if there is none,
 * from groups matched against the identity's role claims. RedirectUser stores that login in the
 * forms cookie and session and picks the start page from the session menus. Signout sends the
 * identity provider a logout request whose return URL is Logout, which clears local state and then
 * redirects to the provider's single logout URL.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Claims;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using JalvaTec.eForms.Services.Business.ADFS;
using JalvaTec.eForms.Services.Business.Authentication;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.VO;
using eMonitor.App_GlobalResources;
using eMonitor.Helpers;
using eMonitor.Models;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.User;
using JalvaTec.Util;

#endregion

namespace eMonitor.Controllers
{
    public class FederationController : AbstractController
    {
        #region Public Methods

        /// <summary>
        /// Efetua login no IDP configurado
        /// </summary>
        public ActionResult Login()
        {
            try
            {
                // The environment name is copied into ViewBag before any branch so the view
                // rendered by RedirectView can use it.
                ViewBag.EnviromentName = Session[SessionKeys.EnviromentName];

                AdfsConfig config = AdfsAuthHelper.GetAdfsConfig();

                // With federation disabled, the local account login is used and no claim is read.
                if (!config.EnableFederation) return Redirect(Url.Action("Login", "Account"));

                ClaimsIdentity identity = System.Web.HttpContext.Current.User.Identity as ClaimsIdentity;

                if (identity == null) throw new Exception("Identidade não reconhecida");

                // An identity that is already authenticated while Helper.IsFederated reports false
                // is sent straight to the processed documents page.
                if (identity.IsAuthenticated && !Helper.IsFederated()) return Redirect(Url.Action("Index", "ProcessedDocuments"));

                // Unauthenticated requests are redirected to the AuthServices SignIn action, so
                // only authenticated identities reach the lookup below.
                if (!identity.IsAuthenticated) return Redirect(Url.Action("SignIn", "AuthServices"));

                IUserService userService = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
                IOutputConnectionService outputService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);

                JalvaTec.eForms.Services.Business.User.UserEntityDTO userLogin = null;

                // Only the first Name claim is used, and an empty or whitespace value stops the
                // login with an exception.
                var nameClaim = identity.Claims.FirstOrDefault(x => x.Type == ClaimTypes.Name);

                if (nameClaim == null || string.IsNullOrWhiteSpace(nameClaim.Value)) throw new Exception("Nome não retornado do provedor de identidade");

                UserComponent connectorUser = nameClaim != null ? userService.FindByName(nameClaim.Value.Split('@').FirstOrDefault()) : null;
                string domain = nameClaim != null ? nameClaim.Value.Split('@').LastOrDefault() : null;

                // A connector user with this name takes precedence, and its own groups are used.
                // Otherwise access depends only on the role claims.
                if (connectorUser != null)
                {
                    userLogin = GetADFSLoginWithConnectorUser((EndUserVO)connectorUser, domain, userService, outputService);
                }
                else
                {
                    // Role claims are read through ClaimsPrincipal.Current and passed on as group
                    // names to be matched against connector groups.
                    List<string> userGroups = ((ClaimsIdentity)ClaimsPrincipal.Current.Identity).Claims
                        .Where(x => x.Type == ClaimTypes.Role)
                        .Select(x => x.Value)
                        .ToList();

                    // Here the full claim value, including the domain part, becomes the username.
                    userLogin = GetADFSLoginWithoutConnectorUser(nameClaim.Value, domain, userGroups, userService, outputService);
                }

                return RedirectUser(userLogin);
            }
            catch (Exception e)
            {
                // The exception is written to the event log and rethrown with its original stack.
                uUtil.WriteExceptionOnEventViewer(e, Language.JalvaTecEMonitor);
                throw;
            }
        }

        /// <summary>
        /// Efetua logout no IDP configurado
        /// </summary>
        public ActionResult Signout()
        {
            AdfsConfig config = AdfsAuthHelper.GetAdfsConfig();

            // With federation disabled, the local account logout is used and no SAML request is
            // sent.
            if (!config.EnableFederation) return Redirect(Url.Action("Logout", "Account"));

            //Envia um SAML logout request para o IDP com o ReturnUrl sendo do Logout dessa controller
            return Redirect(Url.Action("Logout", "AuthServices",
              new { returnUrl = Url.Action("Logout", "Federation") }));
        }

        /// <summary>
        /// Efetua logout na aplicação.
        /// </summary>
        public ActionResult Logout()
        {
            AdfsConfig config = AdfsAuthHelper.GetAdfsConfig();

            // The forms cookie, hub connections and session are all cleared before leaving for the
            // identity provider.
            FormsAuthentication.SignOut();
            Helper.ClearConnections(); //LogOut from HUB server

            Session.Abandon();

            // This URL comes from the federation config and ends the provider-side session after
            // the local one has been cleared.
            return Redirect(config.IdentityProvider.SingleLogoutServiceUrl);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Cria login com base no usuário do AD
        /// </summary>
        /// <param name="username">Nome de usuário</param>
        /// <param name="domain">Nome do dominio</param>
        /// <param name="userGroups">Grupos do usuário</param>
        /// <returns>Login criado</returns>
        private JalvaTec.eForms.Services.Business.User.UserEntityDTO GetADFSLoginWithoutConnectorUser(string username, string domain, List<string> userGroups, IUserService service, IOutputConnectionService outputConnectionService)
        {
            // The client address is compared against the IP lists of every matched group's
            // components.
            string ip = GetIP();

            //Verifica se há algum grupo correspondente ao AD
            List<UserGroupVO> userGroupsFound = service.FindADMatchingGroups(userGroups);

            // The master flag is set to false before throwing, so a value left in the session by
            // an earlier login does not survive a failed one.
            if (!userGroupsFound.Any())
            {
                Session[SessionKeys.UserIsMaster] = false;
                throw new BusinessException("O usuário do ADFS não possui nenhum grupo compatível com os do Connector para acessar a aplicação");
            }

            // The session is marked master if any matched group is master; when none is, the flag
            // is cleared.
            if (userGroupsFound.Any(x => x.IsMaster))
            {
                Session[SessionKeys.UserIsMaster] = true;
            }
            else
            {
                Session[SessionKeys.UserIsMaster] = false;
            }

            IEnumerable<string> ips = userGroupsFound.SelectMany(x => x.GroupComponents).SelectMany(y => y.Config.Fields.AllowAccess.IP).Distinct();
            if (ips.Any() && !ips.Contains(ip)) throw new BusinessException($"Este usuário não possui permissão para acessar o sistema com o IP {ip}");

            // Job permissions are taken from all matched group IDs together, and having no job at
            // all blocks the login.
            List<int> jobIds = service.GroupListHasAnyJobPermission(userGroupsFound.Select(x => x.ID));
            if (!jobIds.Any()) throw new BusinessException(Language.LoginUserNoJobError);

            // This flag records whether any permitted job has an output connection. It is passed
            // to the DTO constructor.
            bool hasAnyConnectionJobToMode = outputConnectionService.HasWayConnectionByJobIds(jobIds.ToArray());

            // Password change is disabled for federated logins, and the domain from the name claim
            // is kept on the login.
            UserEntityDTO login = new UserEntityDTO(username, jobIds, userGroupsFound, hasAnyConnectionJobToMode)
            {
                AllowChangePassword = false,
                Domain = domain
            };

            return login;
        }

        /// <summary>
        /// Cria login com base no usuário do AD e com usuário correspondente dentro do NDConnector
        /// </summary>
        /// <param name="connectorUser">Usuário do Connector correspondente do AD</param>
        /// <param name="domain">Nome de dominio</param>
        /// <returns>Login criado</returns>
        private JalvaTec.eForms.Services.Business.User.UserEntityDTO GetADFSLoginWithConnectorUser(EndUserVO connectorUser, string domain, IUserService service, IOutputConnectionService outputConnectionService)
        {
            List<int> jobIdList = new List<int>();
            UserEntityDTO login = new UserEntityDTO();

            // ConnectorUser is assigned before login.Id and login.Config are read below.
            login.ConnectorUser = connectorUser;

            string ip = GetIP();

            // Busca os grupo que o usuário pertence
            List<UserGroupVO> userGroups = service.FindUserGroups(login.Id);

            //Seta os cstats das permissões do grupo
            foreach (string cstat in userGroups.Select(x => x.Config.Fields).Select(configFields => configFields.AllowedFrontEndCstats.FixableCstat).SelectMany(y => y))
            {
                if (!login.Config.Fields.AllowedFrontEndCstats.FixableCstat.Contains(cstat))
                    login.Config.Fields.AllowedFrontEndCstats.FixableCstat.Add(cstat);
            }

            //Seta os ips dos grupos se o usuário não tiver quaisquer restrição de ip
            if (!login.Config.Fields.AllowAccess.IP.Any())
            {
                // Group IP lists are merged in only when the login has no IP list of its own, so a
                // user-level list takes precedence over group lists.
                var allowedIPs = userGroups.Select(x => x.Config.Fields).Select(configFields => configFields.AllowAccess.IP);
                foreach (string ip2 in allowedIPs.SelectMany(y => y))
                {
                    if (!login.Config.Fields.AllowAccess.IP.Contains(ip2))
                        login.Config.Fields.AllowAccess.IP.Add(ip2);
                }
            }

            // The same rule as the group path applies: an empty list allows any address, otherwise
            // the client IP must be listed.
            if (login.Config.Fields.AllowAccess.IP.Any() && !login.Config.Fields.AllowAccess.IP.Contains(ip))
                throw new BusinessException("Este usuário não possui permissão para acessar o sistema com o IP " + ip);

            //Busca os jobs que o usuário pode monitorar
            DataSet ds = service.FindUserMonitorJobs(login.Id);
            // The first column of each row in the first table is read as a job ID.
            foreach (DataRow dr in ds.Tables[0].Rows)
                jobIdList.Add(Convert.ToInt32(dr[0]));

            // The zero-row check runs after the loop, so an empty result leaves jobIdList empty
            // and then throws.
            if (ds.Tables[0].Rows.Count == 0)
                throw new BusinessException(Language.LoginUserNoJobError);

            login.JobIdList = jobIdList;
            login.GroupIdList = userGroups.Select(x => x.ID).ToList();
            // This flag records whether any monitored job has an output connection, as in the
            // group-only path.
            login.HasAnyJobForControlledPrint = outputConnectionService.HasWayConnectionByJobIds(jobIdList.ToArray());
            login.AllowChangePassword = false;
            login.Domain = domain;
            return login;
        }

        /// <summary>
        /// Redireciona o usuário para a tela padrão de acordo
        /// com o primeiro job
        /// </summary>
        private ActionResult RedirectUser(JalvaTec.eForms.Services.Business.User.UserEntityDTO user)
        {
            // The forms cookie is not persistent, and the full login is stored in the session
            // under CurrentUser for later requests.
            FormsAuthentication.SetAuthCookie(user.UserName, false);
            SessionHelper.Set<JalvaTec.eForms.Services.Business.User.UserEntityDTO>(SessionKeys.CurrentUser, user);

            // A pending password change takes priority over the configured start tab.
            if (user.ConnectorUser.ChangePwd)
                return RedirectToAction("ChangePassword");

            string redirectTo = SelectTabUser(user.ConnectorUser.TabMonitor, user.JobIdList);


            try
            {
                // Legacy initialization and the redirect happen only when ModelState is valid.
                if (ModelState.IsValid)
                {
                    Helper.InitializeLegacy();
                    return Redirect(redirectTo);
                }
            }
            catch
            {
                Redirect(Url.Action("Logout", "Account"));
            }

            // This is reached when ModelState is invalid or the try block threw. The connector
            // login view is rendered instead of redirecting.
            return RedirectView();
        }

        /// <summary>
        /// Renderiza a view de login do connector
        /// </summary>
        private ActionResult RedirectView()
        {
            LoginModel model = new LoginModel();
            IAuthenticationService serviceAuthentication = (IAuthenticationService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Authentication);
            List<SelectListItem> list = new List<SelectListItem>();

            // Adiciona as empresas cadastradas no NDConnector
            list.AddRange(serviceAuthentication.FindAllAuthentication().Select(x => new SelectListItem
            {
                Value = x.Id.ToString(),
                Text = x.Name
            }));
            // Adiciona a opção para autenticar localmente
            list.Add(new SelectListItem() { Value = "0", Text = "Local" });

            model.AuthenticationList = new SelectList(list, "Value", "Text");

            return View(model);
        }

        /// <summary>
        /// Maps the user's preferred monitor tab to a menu key, defaulting to "processed" for
        /// values not listed. It returns the URL of the session menu entry with that key.
        /// </summary>
        private string SelectTabUser(TabMonitor tabMonitor, List<int> jobIds)
        {
            List<MenuModel> menus = Session[SessionKeys.Menus] as List<MenuModel>;

            string menuKey = "processed";
            switch (tabMonitor)
            {
                case TabMonitor.ProcessedDocuments:
                    menuKey = "processed";
                    break;
                case TabMonitor.InvalidDocuments:
                    menuKey = "invalid";
                    break;
                case TabMonitor.ControlledPrint:
                    // Controlled print is chosen only if at least one of the user's jobs has an
                    // output connection; otherwise the processed tab is used.
                    var outPutConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
                    var hasJobToControllPrint = outPutConnectionService.HasWayConnectionByJobIds(jobIds.ToArray());
                    menuKey = hasJobToControllPrint ? "controlled" : "processed";
                    break;
                case TabMonitor.Entries:
                    menuKey = "documentEntry";
                    break;
                case TabMonitor.InvalidEntries:
                    menuKey = "invalidEntry";
                    break;
                case TabMonitor.ProcessManager:
                    menuKey = "ProcessManager";
                    break;
                case TabMonitor.DestConsult:
                    menuKey = "ConsultRegister";
                    break;
                case TabMonitor.UnauthorizedEvents:
                    menuKey = "UnauthorizedEvents";
                    break;
            }

            // Menus are read from the session, and the first entry whose Key matches is used.
            MenuModel menu = menus.Find(m => m.Key == menuKey);

            return Url.Action(menu.ActionName, menu.ControllerName);
        }

        #endregion

        #region Utils

        /// <summary>
        /// Pega o ip do requisitante
        /// </summary>
        /// <returns>Ip do requisitante</returns>
        private string GetIP()
        {
            string ipadd;
            string ipv6 = @"::1";
            string ipv41 = @"127.0.0.1";
            // REMOTE_ADDR is used as-is, and a missing value becomes an empty string, which then
            // matches no configured IP.
            ipadd = Request.ServerVariables["REMOTE_ADDR"] ?? string.Empty;

            // IPv6 loopback is normalised to IPv4 loopback, so both forms take the same path
            // below.
            if (ipadd == ipv6)
            {
                ipadd = ipv41;
            }
            return ipadd == ipv41 ? ConvertIpAdressLocalhost() : ipadd;
        }

        /// <summary>
        /// Converte IP para localhost
        /// </summary>
        /// <returns>IPv4</returns>
        private string ConvertIpAdressLocalhost()
        {
            IPHostEntry host;
            string localIpAdress = "";
            // The server resolves its own host name through DNS.
            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                // The first IPv4 (InterNetwork) address in the list wins, and IPv6 entries are
                // skipped.
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    localIpAdress = ip.ToString();
                    break;
                }
            }

            // If the host has no IPv4 address, an empty string is returned.
            return localIpAdress;
        }

        #endregion
    }
}
