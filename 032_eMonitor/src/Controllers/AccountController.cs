/*
 * Handles sign-in, sign-out, password changes and a paged user grid for the monitor web
 * application. GET Login picks one path from its authentication argument, the oauthtoken cookie
 * and the current identity: an Okta redirect or decrypted Okta payload, a signed token, an already
 * signed-in user, portal credentials, or the login form. POST Login checks credentials against
 * Active Directory or the local user store, then hands off to a LoginXxx helper. Each helper
 * builds a UserEntityDTO from groups, job ids, IP rules and permissions and ends in RedirectUser.
 * RedirectUser sets the forms cookie, stores the user in session and chooses the start tab from
 * the session Menus list.
 */
using JalvaTec.eForms.Services.Business.Authentication;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Authentication;
using JalvaTec.eForms.VO.Config;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Security;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.DirectoryServices.AccountManagement;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Claims;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using eMonitor.App_GlobalResources;
using eMonitor.Helpers;
using eMonitor.Models;
using Newtonsoft.Json;
using Telerik.Web.Mvc;

namespace eMonitor.Controllers
{
    public class AccountController : AbstractController
    {
        /// <summary>
        /// The authentication argument has three meanings. With Okta enabled it is either the
        /// marker that triggers an error logout or a Base64 encrypted Okta payload. Without Okta it
        /// is a signed token. When it is empty, the oauthtoken cookie can supply the token instead.
        /// </summary>
        public ActionResult Login(string authentication)
        {
            var config = OktaAuthHelper.GetOktaConfig();

            // With Okta on and no payload, the browser leaves for the Okta address at once, so the
            // environment title and session values below are not set on this request.
            if (config.UseOkta && string.IsNullOrWhiteSpace(authentication))
            {
                return Redirect(ConfigurationManager.AppSettings["AuthenticationOkta"]);
            }

            var _configService = JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Config) as JalvaTec.Services.Business.Config.IConfigService;
            var outConfigGeneral = _configService.GetConfig<JalvaTec.Services.Business.Config.ConfigGeneralSettingsVO>(JalvaTec.Services.DAO.Core.ParametersType.ParametersGeneralSettings);

            // A blank or missing environment name gives the base title; a name of "QA" gives
            // "e-Forms | e-Monitor - QA". The value is kept in the session as well as ViewBag, so
            // later pages can show it without repeating this lookup.
            var enviromentName = String.IsNullOrWhiteSpace(outConfigGeneral?.EnviromentName) ? "e-Forms | e-Monitor" : "e-Forms | e-Monitor - " + outConfigGeneral.EnviromentName;
            ViewBag.EnviromentName = enviromentName;
            Session[SessionKeys.EnviromentName] = enviromentName;

            // In Okta mode the argument never reaches token validation. Any value other than the
            // error marker is treated as an encrypted payload.
            if (config.UseOkta && !string.IsNullOrWhiteSpace(authentication))
            {
                if (authentication == "ErroLogin")
                {
                    return LogoutErroOkta();
                }
                else
                {
                    return LoginWithOkta(authentication);
                }
            }

            var token = String.Empty;

            // The query argument wins over the cookie. A request with ?authentication=X and an
            // oauthtoken cookie validates X, and the cookie value is used only when the argument
            // is null or empty.
            if (!String.IsNullOrEmpty(authentication) || (Request.Cookies["oauthtoken"] != null))
            {
                token = String.IsNullOrEmpty(authentication) ? Request.Cookies["oauthtoken"].Value : authentication;
            }

            if (!String.IsNullOrWhiteSpace(token))
            {
                // The appSettings secret is Base64Url text that ValidateToken decodes into the raw
                // HMAC key.
                var hmacSHA256SecretKey = ConfigurationManager.AppSettings["secret_id"];
                var tokenValidate = ValidateToken(token, hmacSHA256SecretKey);

                // A null result covers every validation failure: bad signature, wrong issuer,
                // expired token or no expiry. Any of these falls through to the normal sign-in
                // flow.
                if (tokenValidate != null)
                {
                    var userName = tokenValidate.Claims.FirstOrDefault(x => x.Type == "name" || x.Type == ClaimTypes.Name).Value;
                    // A token that passes validation stands in for a password. The claim's user
                    // name goes straight to the helper that skips the credential check.
                    return LoginWithUserWithoutValidate(userName, token);
                }
            }

            // A visitor who is already authenticated skips the form and goes to the processed
            // documents list.
            var identity = System.Web.HttpContext.Current.User.Identity as ClaimsIdentity;

            if (identity != null && identity.IsAuthenticated)
            {
                return Redirect(Url.Action("Index", "ProcessedDocuments"));
            }
            else
            {
                // Every anonymous visit runs WorkOffline first, so the database provider and the
                // IsWorkingOffline flag are settled before the form or the portal login uses them.
                WorkOffline();

                // When redirecttoportal is present, the browser is sent to the configured portal
                // address with errorsession=true added.
                if (Request["redirecttoportal"] != null)
                {
                    var url = JalvaTec.Services.Util.RegConfig.Instance.UrlRedirect;
                    Response.Redirect(url + "?errorsession=true");
                }

                if (Request["portal"] != null)
                {
                    Session[SessionKeys.IsWorkingPortal] = true;
                    // URL decoding turns '+' into a space. Replacing spaces with '+' gives back
                    // the encrypted values as they were sent, before LoginByPortal decrypts them.
                    string u = Server.UrlDecode(Request["u"]).Replace(" ", "+");
                    string p = Server.UrlDecode(Request["p"]).Replace(" ", "+");
                    return LoginByPortal(u, p);

                }
                else
                {
                    // The domain cookie holds the authentication option the user chose on the last
                    // POST, written by CreateDomainCookie, so the form can preselect it.
                    var lastAuthId = Request.Cookies["TORRELIODomainCookie"]?.Value;

                    if (!string.IsNullOrWhiteSpace(lastAuthId))
                    {
                        ViewBag.LastAuthId = lastAuthId;
                    }

                    // The view uses this flag to decide whether to offer the federation sign-in.
                    ViewBag.EnableFederation = AdfsAuthHelper.GetAdfsConfig().EnableFederation;

                    return RedirectView();
                }
            }
        }

        /// <summary>
        /// Runs the same three sign-out steps as a local Logout, then sends the browser to the Okta
        /// logout address from appSettings instead of returning a URL.
        /// </summary>
        private ActionResult LogoutErroOkta()
        {
            FormsAuthentication.SignOut();
            Helper.ClearConnections();
            Session.Abandon();

            return Redirect(ConfigurationManager.AppSettings["AuthenticationOktaLogout"]);
        }

        /// <summary>
        /// The payload is taken apart in the reverse order of how it was built. It is
        /// Base64-decoded to bytes, turned into text with Encoding.Default, decrypted with
        /// DefaultKey and deserialized from JSON into the Okta model holding the user and the
        /// token. A malformed value throws at the first step that rejects it.
        /// </summary>
        private ActionResult LoginWithOkta(string authentication)
        {
            var plainbytes = Convert.FromBase64String(authentication);
            var cipherText = Encoding.Default.GetString(plainbytes);
            var decryptValue = Cryptography.Decrypt(Cryptography.DefaultKey, cipherText);
            var authenticatonOkta = JsonConvert.DeserializeObject<AuthenticationOktaModel>(decryptValue);

            return LoginOktaWithoutUser(authenticatonOkta);
        }

        /// <summary>
        /// Checks the token's HMAC signature against the configured key, requires an expiry and
        /// checks lifetime and issuer. The audience is not checked. Any exception becomes null, so
        /// callers cannot tell an expired token from a forged one.
        /// </summary>
        private JwtSecurityToken ValidateToken(string token, string secretId)
        {
            try
            {
                var jwtToken = new JwtSecurityToken();
                byte[] key = Microsoft.Owin.Security.DataHandler.Encoder.TextEncodings.Base64Url.Decode(secretId);
                var tokenHandler = new JwtSecurityTokenHandler();
                var validations = new Microsoft.IdentityModel.Tokens.TokenValidationParameters
                {
                    ValidateLifetime = true,
                    RequireExpirationTime = true,
                    ValidateAudience = false,
                    ValidIssuer = "JalvaTec",
                    IssuerSigningKey = new Microsoft.IdentityModel.Tokens.SymmetricSecurityKey(key)
                };

                // The handler throws on any failed rule. Only the validated token is returned,
                // because the caller reads its claims directly.
                var claims = tokenHandler.ValidateToken(token, validations, out Microsoft.IdentityModel.Tokens.SecurityToken validatedToken);

                return validatedToken as JwtSecurityToken;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Signed-in users go to the processed documents; everyone else is sent to the federation
        /// controller's login action.
        /// </summary>
        public ActionResult LoginFederation()
        {
            var identity = System.Web.HttpContext.Current.User.Identity as ClaimsIdentity;

            if (identity != null && identity.IsAuthenticated)
            {
                return Redirect(Url.Action("Index", "ProcessedDocuments"));
            }
            else
            {
                return Redirect(Url.Action("Login", "Federation"));
            }
        }

        /// <summary>
        /// The credential-based sign-in. The model's AuthenticationId chooses between an Active
        /// Directory configuration (any value above zero) and the local store (zero, the "Local"
        /// entry that RedirectView adds).
        /// </summary>
        [HttpPost]
        public ActionResult Login(LoginModel userLogin)
        {
            var identity = System.Web.HttpContext.Current.User.Identity as ClaimsIdentity;

            if (identity != null && identity.IsAuthenticated)
            {
                return Redirect(Url.Action("Index", "ProcessedDocuments"));
            }
            else if (!ModelState.IsValid)
                return RedirectView();
            var service = (IUserService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.User);
            var outputConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.OutputConnection);

            JalvaTec.Services.Business.User.EndUserVO connectorUser = null;
            JalvaTec.eForms.Services.Business.User.UserEntityDTO user = null;

            try
            {
                // Resolved once so that every IP whitelist check in the helpers compares against
                // the same address.
                var ip = GetIP();

                // Written before any credential check, so even a failed attempt remembers the
                // chosen option for the next visit to the form.
                CreateDomainCookie(userLogin.AuthenticationId);

                if (userLogin.AuthenticationId > 0)
                {
                    if (string.IsNullOrWhiteSpace(userLogin.UserName) || string.IsNullOrWhiteSpace(userLogin.Password))
                        throw new BusinessException("Usuário ou senha inválido");

                    var authenticationService = (IAuthenticationService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Authentication);

                    var authentication = authenticationService.FindAuthenticationById(userLogin.AuthenticationId);
                    // The Active Directory bind for that configuration's domain must succeed
                    // before the local user table is consulted.
                    if (!ActiveDirectoryHelper.ValidateAD(userLogin.UserName, userLogin.Password, authentication.AdDomain))
                    {
                        throw new BusinessException("Usuário não possui permissões configuradas no Active Directory para acessar a aplicação");
                    }

                    // An Active Directory user may or may not also have a local record. Without
                    // one, access comes only from matching Active Directory group names to
                    // connector groups.
                    connectorUser = service.FindByName(userLogin.UserName) as EndUserVO;

                    if (connectorUser == null)
                    {
                        return LoginADWithoutUser(
                            userLogin: userLogin,
                            authentication: authentication,
                            service: service,
                            ip: ip,
                            outputConnectionService: outputConnectionService);
                    }
                    else
                    {
                        Session[SessionKeys.UserIsMaster] = connectorUser.IsMaster;
                        return LoginADWithUser(
                            service: service,
                            authentication: authentication,
                            ip: ip,
                            connectorUser: connectorUser,
                            outputConnectionService: outputConnectionService);
                    }
                }
                else
                {
                    // CheckUserPassword gives null for an unknown user or a wrong password. The
                    // master flag is then set to false, and LoginWithUser checks again and raises
                    // the error shown on the form.
                    connectorUser = service.CheckUserPassword(userLogin.UserName, userLogin.Password);

                    if (connectorUser != null)
                        Session[SessionKeys.UserIsMaster] = connectorUser.IsMaster;
                    else
                        Session[SessionKeys.UserIsMaster] = false;
                }

                return LoginWithUser(
                    userLogin: userLogin,
                    service: service,
                    ip: ip,
                    connectorUser: connectorUser,
                    outputConnectionService: outputConnectionService);
            }
            catch (BusinessException e)
            {
                // Business errors carry user-facing text, so they are shown on the re-rendered
                // form unchanged.
                ModelState.AddModelError("", e.Message);
                return RedirectView();
            }
            catch (JalvaTec.Core.DataBaseConnectionCoreException)
            {
                // Database connection failures get their own localized message instead of the
                // generic one.
                ModelState.AddModelError("", Language.LoginDatabaseError);
                return RedirectView();
            }
            catch (Exception e)
            {
                // Any other failure is logged to the Windows event log under the application
                // source, and the user sees only a generic message.
                JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(e, "JalvaTec e-Monitor");
                ModelState.AddModelError("", Language.LoginUnknownError);
                return RedirectView();
            }
        }

        public ActionResult ChangePassword()
        {
            return View();
        }

        [HttpPost]
        public ActionResult ChangePassword(ChangePasswordModel model)
        {
            // The checks run in a fixed order: same as the current password, then strength, then
            // spaces. The first one that fails re-renders the form with its message.
            if (ModelState.IsValid)
            {
                var user = Helper.GetCurrentUser();
                // The comparison uses the password held on the session user's connector record,
                // not a fresh database read.
                if (user.ConnectorUser.Password == model.NewPassword)
                {
                    ModelState.AddModelError("ErrorMessage", "A senha informada não pode ser igual a senha já cadastrada");
                    return View(model);
                };

                // The advisor receives the user name as well as the password. A non-empty result
                // means rejection and is shown as it comes.
                var validationMessage = JalvaTec.eForms.Util.PasswordAdvisor.CheckStrengthAndGetValidationMessage(model.NewPassword, user.UserName);

                if (!string.IsNullOrEmpty(validationMessage))
                {
                    ModelState.AddModelError("ErrorMessage", validationMessage);
                    return View(model);
                }

                if (model.NewPassword.Contains(" "))
                {
                    ModelState.AddModelError("ErrorMessage", "A senha não pode conter espaços em branco.");
                    return View(model);
                }
                var service = (IUserService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.User);
                // The session user object itself is changed before it is saved. The session copy
                // therefore holds the new password for the next same-password comparison.
                user.ConnectorUser.Password = model.NewPassword;
                service.UpdateUserPwd(user.ConnectorUser);
                return RedirectToAction("ChangePasswordSuccess");
            }
            return View(model);
        }

        public ActionResult ChangePasswordSuccess()
        {
            return View();
        }

        /// <summary>
        /// Returns a URL instead of an ActionResult; the caller navigates to it. A federated
        /// session returns the federation sign-out URL and an Okta setup returns the Okta logout
        /// URL. In those two cases no forms sign-out or session abandon happens here.
        /// </summary>
        [HttpPost]
        public string Logout()
        {
            var config = OktaAuthHelper.GetOktaConfig();

            // The cookie is sent back with an expiry one day in the past, which makes the browser
            // delete it.
            if (Request.Cookies["oauthtoken"] != null)
            {
                var cookie = Request.Cookies["oauthtoken"];
                cookie.Value = Request.Cookies["oauthtoken"].Value;
                cookie.Expires = DateTime.Now.AddDays(-1);
                Response.Cookies.Add(cookie);
            }

            if (Helper.IsFederated())
            {
                return Url.Action("Signout", "Federation");
            }
            if (config.UseOkta)
            {
                return Url.Action("Logout", "Okta");
            }
            else
            {
                FormsAuthentication.SignOut();
                Helper.ClearConnections();
                Session.Abandon();

                return Url.Action("Index", "ProcessedDocuments");
            }
        }

        /// <summary>
        /// The URL that Logout returns is ignored. The response always redirects to the processed
        /// documents index.
        /// </summary>
        [HttpPost]
        public ActionResult LogoutAndRedirect()
        {
            Logout();
            return RedirectToAction("Index", "ProcessedDocuments");
        }

        public ActionResult UserManager()
        {
            return PartialView("_UserManager");
        }

        /// <summary>
        /// Custom binding means the grid sends page, page size and sort, and the server supplies
        /// just that page together with the total count.
        /// </summary>
        [GridAction(EnableCustomBinding = true)]
        public ActionResult UserManagerRefreshGrid(GridCommand command, string userName)
        {
            // In data center mode, the count and the page are limited to the group ids of the
            // signed-in user taken from the session CurrentUser.
            bool isDataCenter = JalvaTec.Services.Util.RegConfig.Instance.IsDataCenter;
            var service = (IUserService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.User);
            var user = (UserEntityDTO)Session[SessionKeys.CurrentUser];

            // The total is counted first. A count of zero returns an empty view without fetching a
            // page.
            int users = isDataCenter ? service.FindAllUserCountDC(userName, command.Page, command.PageSize, user.GroupIdList) : service.FindAllUserCount(userName, command.Page, command.PageSize);

            if (users > 0)
            {
                var sortColumn = command.SortDescriptors.FirstOrDefault();
                // Only the direction of the first sort descriptor is used; the column is always
                // NAME. A descending sort gives " NAME DESC ", no sort gives " NAME ".
                string sort = sortColumn == null ? " NAME " : sortColumn.SortDirection == System.ComponentModel.ListSortDirection.Ascending ? " NAME ASC " : " NAME DESC ";
                var userList = isDataCenter ? service.FindAllUserPagingDC(userName, sort, command.Page, command.PageSize, user.GroupIdList) : service.FindAllUserPaging(userName, sort, command.Page, command.PageSize);

                // User ids leave the server only in encrypted form under LicenseKey.
                // UpdatePasswordUser decrypts them with the same key.
                foreach (EndUserVO endUser in userList)
                    endUser.IDEncrypted = Cryptography.Encrypt(Cryptography.LicenseKey, endUser.ID.ToString());

                var model = ConvertUserToModel(userList);
                return View(new GridModel<UserManagerGridModel> { Data = model, Total = users });
            }

            else
            {
                return View();
            }
        }

        /// <summary>
        /// Takes the encrypted grid id and a new password and answers with JSON whose MessageType
        /// is either ValidationError or Information. usernameFromGrid, when given, is the name used
        /// for the strength check.
        /// </summary>
        public JsonResult UpdatePasswordUser(string userId, string userPassword, string usernameFromGrid = null)
        {
            int id = 0;
            // Decrypting and converting the id happen outside the try block. A bad id throws from
            // here instead of giving the JSON error answer.
            id = Convert.ToInt32(Cryptography.Decrypt(Cryptography.LicenseKey, userId));

            // Any space rejects the password before the strength check runs.
            if (userPassword.IndexOf(" ", StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                ModelState.AddModelError("", Language.LoginUnknownError);
                return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { MessageType = "ValidationError", Message = "A senha não pode conter espaços em branco." } };
            }

            try
            {
                var currentUserName = System.Web.HttpContext.Current.User?.Identity?.Name;
                var validationMessage = "";

                // For a password set from the grid, the strength check uses the grid user's name.
                // Otherwise it uses the name of the signed-in identity.
                if (string.IsNullOrEmpty(usernameFromGrid))
                    validationMessage = JalvaTec.eForms.Util.PasswordAdvisor.CheckStrengthAndGetValidationMessage(userPassword, currentUserName);
                else
                    validationMessage = JalvaTec.eForms.Util.PasswordAdvisor.CheckStrengthAndGetValidationMessage(userPassword, usernameFromGrid);

                if (!string.IsNullOrEmpty(validationMessage))
                {
                    ModelState.AddModelError("", "Não foi possível atualizar a senha.");
                    return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { MessageType = "ValidationError", Message = validationMessage } };
                }

                var service = (IUserService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.User);
                // Only ID and Password are set on the value object passed to UpdateUserPwd.
                service.UpdateUserPwd(new EndUserVO { ID = id, Password = userPassword });

                return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { MessageType = "Information", Message = "Ação realizada com sucesso!" } };
            }
            catch (Exception e)
            {
                JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(e, "JalvaTec e-Monitor");
                ModelState.AddModelError("", Language.LoginUnknownError);
                return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { MessageType = "ValidationError", Message = "Não foi possível atualizar a senha." } };
            }
        }

        #region Métodos
        /// <summary>
        /// Signs in the user named by a validated token, with no password check. A rejected IP
        /// re-renders the login form with the error. A user with no jobs raises BusinessException,
        /// and the GET Login action that calls this has no handler for it.
        /// </summary>
        private ActionResult LoginWithUserWithoutValidate(string userName, string token)
        {
            var service = (IUserService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.User);
            var outputConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.OutputConnection);

            var connectorUser = service.FindByName(userName) as EndUserVO;

            List<int> jobs = new List<int>();
            var user = new UserEntityDTO();
            user.ConnectorUser = connectorUser;
            var userModel = new UserModel(connectorUser);
            var ip = GetIP();

            if (DenyAccessByIP(userModel, ip, service))
            {
                ModelState.AddModelError("", "Este usuário não possui permissão para acessar o sistema com o IP " + ip);
                return RedirectView();
            }

            var userGroups = service.FindUserGroups(user.Id);
            // Each group's fixable cstat values are merged into the user's list without
            // duplicates. Groups with [A,B] and [B,C] and a user with [A] end with [A,B,C].
            var fixableCstatList = userGroups.Select(x => x.Config.Fields).Select(configFields => configFields.AllowedFrontEndCstats.FixableCstat);
            foreach (var fixableCstat in fixableCstatList.SelectMany(y => y))
            {
                if (!user.Config.Fields.AllowedFrontEndCstats.FixableCstat.Contains(fixableCstat))
                    user.Config.Fields.AllowedFrontEndCstats.FixableCstat.Add(fixableCstat);
            }
            MonitorPermissionHelper.ApplyGroupTabAndActionPermissions(user.Config.Fields, userGroups, true);

            // The first column of every row in the first table is a job id. An empty table means
            // the user may not use the monitor.
            var listJobs = service.FindUserMonitorJobs(user.Id);
            foreach (DataRow row in listJobs.Tables[0].Rows)
                jobs.Add(Convert.ToInt32(row[0]));

            if (listJobs.Tables[0].Rows.Count == 0)
                throw new BusinessException(Language.LoginUserNoJobError);

            user.JobIdList = jobs;
            user.GroupIdList = userGroups.Select(x => x.ID).ToList();
            // Records whether any of the user's jobs has an output connection. SelectTabUser
            // repeats this check when the user's start tab is controlled print.
            user.HasAnyJobForControlledPrint = outputConnectionService.HasWayConnectionByJobIds(jobs.ToArray());
            user.AllowChangePassword = true;

            // The token is stored again with a 31-minute expiry, so a later GET Login without an
            // argument can sign the user in from the cookie.
            var cookie = new HttpCookie("oauthtoken");
            cookie.Value = token;
            cookie.Expires = DateTime.Now.AddMinutes(31);
            Response.Cookies.Add(cookie);

            return RedirectUser(user);
        }

        /// <summary>
        /// Local sign-in. The stored password is checked again here, so this method does not rely
        /// on the caller's result. Failures are thrown as BusinessException, and POST Login turns
        /// them into form errors.
        /// </summary>
        private ActionResult LoginWithUser(
            LoginModel userLogin,
            IUserService service,
            string ip,
            EndUserVO connectorUser,
            IOutputConnectionService outputConnectionService)
        {
            List<int> jobs = new List<int>();
            var user = new UserEntityDTO();
            user.ConnectorUser = connectorUser;
            var userModel = new UserModel(service.CheckUserPassword(userLogin.UserName, userLogin.Password));

            // CheckUserPassword answers null for an unknown user or a refused password.
            if (userModel.VO == null)
                throw new BusinessException("Usuário ou senha inválido");

            // DenyAccessByIP uses the user's own IP list if it has one and otherwise the combined
            // lists of the user's groups.
            if (DenyAccessByIP(userModel, ip, service))
                throw new BusinessException("Este usuário não possui permissão para acessar o sistema com o IP " + ip);

            var userGroups = service.FindUserGroups(user.Id);
            var fixableCstatList = userGroups.Select(x => x.Config.Fields).Select(configFields => configFields.AllowedFrontEndCstats.FixableCstat);
            foreach (var fixableCstat in fixableCstatList.SelectMany(y => y))
            {
                if (!user.Config.Fields.AllowedFrontEndCstats.FixableCstat.Contains(fixableCstat))
                    user.Config.Fields.AllowedFrontEndCstats.FixableCstat.Add(fixableCstat);
            }
            MonitorPermissionHelper.ApplyGroupTabAndActionPermissions(user.Config.Fields, userGroups, false);

            var listJobs = service.FindUserMonitorJobs(user.Id);
            foreach (DataRow row in listJobs.Tables[0].Rows)
                jobs.Add(Convert.ToInt32(row[0]));

            if (listJobs.Tables[0].Rows.Count == 0)
                throw new BusinessException(Language.LoginUserNoJobError);

            user.JobIdList = jobs;
            user.GroupIdList = userGroups.Select(x => x.ID).ToList();
            user.HasAnyJobForControlledPrint = outputConnectionService.HasWayConnectionByJobIds(jobs.ToArray());

            // Password change is allowed only if neither the user nor any group blocks it. With
            // the user unblocked and groups [unblocked, blocked], the result is false.
            user.AllowChangePassword = !user.Config.Fields.BlockPwdChange;

            foreach (UserGroupVO group in userGroups)
            {
                if (group.Config.Fields.BlockPwdChange)
                {
                    user.AllowChangePassword = false;
                    break;
                }
            }

            return RedirectUser(user);
        }

        /// <summary>
        /// Active Directory sign-in for a user who also has a local record. The Active Directory
        /// bind has already checked the password, so this method handles only groups, IP rules,
        /// jobs and the domain.
        /// </summary>
        private ActionResult LoginADWithUser(
            IUserService service,
            AuthenticationVO authentication,
            string ip,
            EndUserVO connectorUser,
            IOutputConnectionService outputConnectionService)
        {
            List<int> jobs = new List<int>();
            var user = new UserEntityDTO();
            user.ConnectorUser = connectorUser;

            var userGroups = service.FindUserGroups(user.Id);
            var fixableCstatList = userGroups.Select(x => x.Config.Fields).Select(configFields => configFields.AllowedFrontEndCstats.FixableCstat);
            foreach (var fixableCstat in fixableCstatList.SelectMany(y => y))
            {
                if (!user.Config.Fields.AllowedFrontEndCstats.FixableCstat.Contains(fixableCstat))
                    user.Config.Fields.AllowedFrontEndCstats.FixableCstat.Add(fixableCstat);
            }
            MonitorPermissionHelper.ApplyGroupTabAndActionPermissions(user.Config.Fields, userGroups, true);

            if (!user.Config.Fields.AllowAccess.IP.Any())
            {
                var ipsInConfig = userGroups.Select(x => x.Config.Fields).Select(configFields => configFields.AllowAccess.IP);
                foreach (var ip2 in ipsInConfig.SelectMany(y => y))
                {
                    if (!user.Config.Fields.AllowAccess.IP.Contains(ip2))
                        user.Config.Fields.AllowAccess.IP.Add(ip2);
                }
            }

            // If no list names any address, every IP is accepted. Otherwise the request IP must be
            // in the list.
            if (user.Config.Fields.AllowAccess.IP.Any() && !user.Config.Fields.AllowAccess.IP.Contains(ip))
                throw new BusinessException("Este usuário não possui permissão para acessar o sistema com o IP " + ip);

            var listJobs = service.FindUserMonitorJobs(user.Id);
            foreach (DataRow row in listJobs.Tables[0].Rows)
                jobs.Add(Convert.ToInt32(row[0]));

            if (listJobs.Tables[0].Rows.Count == 0)
                throw new BusinessException(Language.LoginUserNoJobError);

            user.JobIdList = jobs;
            user.GroupIdList = userGroups.Select(x => x.ID).ToList();
            user.HasAnyJobForControlledPrint = outputConnectionService.HasWayConnectionByJobIds(jobs.ToArray());
            // Active Directory users are tied to the domain of the chosen configuration. Their
            // password is managed outside this application, so change is turned off.
            user.Domain = authentication.AdDomain;
            user.AllowChangePassword = false;

            return RedirectUser(user);
        }

        /// <summary>
        /// Active Directory sign-in for a user with no local record. Access comes entirely from
        /// Active Directory group names that match connector groups. The password is used again
        /// here to read those groups.
        /// </summary>
        private ActionResult LoginADWithoutUser(LoginModel userLogin, AuthenticationVO authentication, IUserService service, string ip, IOutputConnectionService outputConnectionService)
        {
            var adGroupList = ActiveDirectoryHelper.GetGroups(userLogin.UserName, userLogin.Password, authentication.AdDomain).Select(x => x.Name).ToList();
            var userGroups = service.FindADMatchingGroups(adGroupList);

            if (!userGroups.Any())
            {
                Session[SessionKeys.UserIsMaster] = false; // O usuário do AD é novo e não possui grupo compatível com o Connector
                throw new BusinessException("O usuário do Active Directory não possui nenhum grupo compatível com os do Connector para acessar a aplicação");
            }

            // The user is master if any matched group is master. If none is, the session value set
            // earlier in the request stays as it is.
            foreach (UserGroupVO group in userGroups)
            {
                if (group.IsMaster)
                {
                    Session[SessionKeys.UserIsMaster] = true;
                    break;
                }
            }



            // The IP whitelist is built from the components of the matched groups, not the groups
            // themselves. Components allowing [A] and [A,B] give the distinct list [A,B]. An empty
            // list accepts any address.
            IEnumerable<string> allowedReadIPs = userGroups.SelectMany(x => x.GroupComponents).SelectMany(y => y.Config.Fields.AllowAccess.IP).Distinct();
            if (allowedReadIPs.Any() && !allowedReadIPs.Contains(ip))
                throw new BusinessException("Este usuário não possui permissão para acessar o sistema com o IP " + ip);

            // Job permission comes from the matched groups, because there is no local user to read
            // jobs from.
            var jobIds = service.GroupListHasAnyJobPermission(userGroups.Select(x => x.ID));

            if (!jobIds.Any())
                throw new BusinessException(Language.LoginUserNoJobError);

            var hasAnyJobForControlledPrint = outputConnectionService.HasWayConnectionByJobIds(jobIds.ToArray());

            var user = new UserEntityDTO(userLogin.UserName, jobIds, userGroups, hasAnyJobForControlledPrint);
            MonitorPermissionHelper.ApplyGroupTabAndActionPermissions(user.Config.Fields, userGroups, true);
            user.Domain = authentication.AdDomain;
            user.AllowChangePassword = false;

            return RedirectUser(user);
        }

        /// <summary>
        /// Builds the session user from the Okta payload. ReadToken parses the token so that its
        /// "groups" claims can be read and matched to connector groups, as in the Active Directory
        /// path without a local record. Master status is set the same way.
        /// </summary>
        private ActionResult LoginOktaWithoutUser(AuthenticationOktaModel authenticatonOkta)
        {
            var service = (IUserService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.User);
            var outputConnectionService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.OutputConnection);

            var handler = new JwtSecurityTokenHandler();
            var jwtToken = handler.ReadToken(authenticatonOkta.Token) as JwtSecurityToken;

            var groups = jwtToken.Claims.Where(x => x.Type == "groups").Select(x => x.Value).ToList();
            var userGroups = service.FindADMatchingGroups(groups);

            foreach (UserGroupVO group in userGroups)
            {
                if (group.IsMaster)
                {
                    Session[SessionKeys.UserIsMaster] = true;
                    break;
                }
            }

            var jobIds = service.GroupListHasAnyJobPermission(userGroups.Select(x => x.ID));

            // With no permitted jobs, this path shows the Okta error view instead of throwing.
            if (!jobIds.Any())
                return View("~/Views/Okta/Error.cshtml");

            // This constructor call passes no controlled print flag, unlike the Active Directory
            // path.
            var user = new UserEntityDTO(authenticatonOkta.User, jobIds, userGroups);
            MonitorPermissionHelper.ApplyGroupTabAndActionPermissions(user.Config.Fields, userGroups, true);

            return RedirectUser(user);
        }

        /// <summary>
        /// Rebuilds the login form model every time. The configured authentication options come
        /// first, and a "Local" option with value 0 is added last, which POST Login reads as local
        /// sign-in.
        /// </summary>
        private ActionResult RedirectView()
        {
            var model = new LoginModel();

            var service = (IAuthenticationService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.Authentication);
            List<SelectListItem> myList = new List<SelectListItem>();
            myList.AddRange(service.FindAllAuthentication().Select(x => new SelectListItem() { Value = x.Id.ToString(), Text = x.Name }));
            myList.Add(new SelectListItem { Value = "0", Text = "Local" });

            model.AuthenticationList = new SelectList(myList, "Value", "Text");

            return View(model);
        }

        /// <summary>
        /// Every successful sign-in ends here. The forms cookie is session-only (not persistent),
        /// and the user is stored in the session before any redirect, so the change-password page
        /// can read it. A user flagged ChangePwd goes to that page before any tab is chosen.
        /// </summary>
        private ActionResult RedirectUser(UserEntityDTO user)
        {
            FormsAuthentication.SetAuthCookie(user.UserName, false);
            SessionHelper.Set(SessionKeys.CurrentUser, user);

            if (user.ConnectorUser.ChangePwd)
                return RedirectToAction("ChangePassword");

            try
            {
                // If errors were added to ModelState earlier in the request, the user is not sent
                // to a tab, and the login form is shown at the end.
                if (ModelState.IsValid)
                {
                    // Legacy initialization runs before tab selection. Any exception from either
                    // one sends the browser to the federation sign-out or the account logout
                    // address.
                    Helper.InitializeLegacy();
                    var selectTab = SelectTabUser(user.ConnectorUser.TabMonitor, user.JobIdList);
                    return Redirect(selectTab);
                }
            }
            catch
            {
                if (Helper.IsFederated())
                {
                    return Redirect(Url.Action("Signout", "Federation"));
                }

                return Redirect(Url.Action("Logout", "Account"));
            }

            return RedirectView();
        }

        /// <summary>
        /// Builds grid rows with only the encrypted id and the name, so the numeric id is not sent
        /// to the client.
        /// </summary>
        private List<UserManagerGridModel> ConvertUserToModel(List<EndUserVO> users)
        {
            return users.Select(x => new UserManagerGridModel { IdEncrypted = Cryptography.Encrypt(Cryptography.LicenseKey, Convert.ToString(x.ID)), Name = x.Name }).ToList();
        }

        private string GetIP()
        {
            string ip;
            var localv6 = "::1";
            var localv4 = "127.0.0.1";

            ip = Request.ServerVariables["REMOTE_ADDR"];
            if (ip == null)
                ip = Request.ServerVariables["REMOTE_ADDR"];

            if (ip == localv6)
                ip = localv4;

            return ip == localv4 ? ConvertIpAdressLocalhost() : ip;
        }

        /// <summary>
        /// Resolves the host's own name and returns its first IPv4 address. If the host has none,
        /// it returns an empty string.
        /// </summary>
        private string ConvertIpAdressLocalhost()
        {
            IPHostEntry host;
            var LocalIP = "";

            host = Dns.GetHostEntry(Dns.GetHostName());

            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    LocalIP = ip.ToString();
                    break;
                }
            }

            return LocalIP;
        }

        /// <summary>
        /// The user's own IP list decides when it is not empty. Otherwise the combined distinct
        /// lists of the user's groups decide. With no list anywhere, access is allowed. A user list
        /// [A] denies B; an empty user list with groups [C] allows C and denies A.
        /// </summary>
        private bool DenyAccessByIP(UserModel model, string ip, IUserService service)
        {
            var denyAccess = false;
            var ipPermission = model.VO.Config.Fields.AllowAccess.IP;

            if (ipPermission.Count > 0)
            {
                denyAccess = !ipPermission.Contains(ip);
            }
            else
            {
                var groups = service.FindUserGroups(model.VO.ID);
                List<string> ips = new List<string>();

                foreach (UserGroupVO group in groups)
                {
                    List<string> ipsInGroup = group.Config.Fields.AllowAccess.IP;
                    foreach (string ipInGroup in ipsInGroup)
                        ips.Add(ipInGroup);
                }

                ips = ips.Select(x => x).Distinct().ToList();

                if (ips.Count > 0 && !ips.Contains(ip))
                    denyAccess = true;
            }

            return denyAccess;
        }

        /// <summary>
        /// Applies only when both ConnectionString and Provider are present in appSettings. The
        /// decrypted connection string and the provider chosen by the integer enum value are set on
        /// DatabaseContext.Instance, which is not per-session. The session flag records which mode
        /// was chosen.
        /// </summary>
        private void WorkOffline()
        {
            var connectionString = ConfigurationManager.AppSettings["ConnectionString"];
            var provider = ConfigurationManager.AppSettings["Provider"];

            if (!string.IsNullOrEmpty(connectionString) && !string.IsNullOrEmpty(provider))
            {
                connectionString = Cryptography.Decrypt(Cryptography.DefaultKey, connectionString);
                // int.Parse throws if the Provider setting is not a number.
                var provider1 = (JalvaTec.Core.DAL.DBProviders)int.Parse(provider);

                var dataBaseProvider = (JalvaTec.Core.DAL.DataBaseProvider)JalvaTec.Core.DAL.DatabaseContext.Instance.GetProviderByKind(provider1);

                dataBaseProvider.StringConnection = connectionString;
                JalvaTec.Core.DAL.DatabaseContext.Instance.Provider = (JalvaTec.Core.DAL.IProvider)dataBaseProvider;
                Session[SessionKeys.IsWorkingOffline] = true;
            }
            else
                Session[SessionKeys.IsWorkingOffline] = false;
        }

        /// <summary>
        /// Overload by user name: it loads the record and delegates to the TabMonitor overload,
        /// which is the one RedirectUser calls.
        /// </summary>
        private string SelectTabUser(string userLogin, List<int> jobIds)
        {
            var userService = (IUserService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.User);
            var user = (EndUserVO)userService.FindByName(userLogin);
            return SelectTabUser(user.TabMonitor, jobIds);
        }

        /// <summary>
        /// Turns the user's preferred tab into a menu key and looks it up in the session Menus
        /// list. If the key is missing, the first menu is used. With no menus at all, the user is
        /// logged out and sent to the login address.
        /// </summary>
        private string SelectTabUser(TabMonitor tabMonitor, List<int> jobIds)
        {
            var menus = Session[SessionKeys.Menus] as List<MenuModel>;
            var tabKey = "processed";

            switch (tabMonitor)
            {
                case TabMonitor.ProcessedDocuments:
                    tabKey = "processed";
                    break;
                case TabMonitor.InvalidDocuments:
                    tabKey = "invalid";
                    break;
                // The controlled print tab is used only when some job has an output connection;
                // otherwise the processed tab is used.
                case TabMonitor.ControlledPrint:
                    var service = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.OutputConnection);
                    tabKey = service.HasWayConnectionByJobIds(jobIds.ToArray()) ? "controlled" : "processed";
                    break;
                case TabMonitor.Entries:
                    tabKey = "documentEntry";
                    break;
                case TabMonitor.InvalidEntries:
                    tabKey = "invalidEntry";
                    break;
                case TabMonitor.ProcessManager:
                    tabKey = "ProcessManager";
                    break;
                case TabMonitor.DestConsult:
                    tabKey = "ConsultRegister";
                    break;
                case TabMonitor.UnauthorizedEvents:
                    tabKey = "UnauthorizedEvents";
                    break;
                case TabMonitor.NumberFailure:
                    tabKey = "NumberFailure";
                    break;
                case TabMonitor.Certificates:
                    tabKey = "Certificates";
                    break;
                default:
                    tabKey = "processed";
                    break;
            }

            var menu = menus.Find(m => m.Key == tabKey);
            if (menu == null)
                menu = menus.FirstOrDefault();

            if (menu == null)
            {
                Logout();
                return Url.Action(FormsAuthentication.LoginUrl);
            }
            else
                return Url.Action(menu.ActionName, menu.ControllerName);
        }

        /// <summary>
        /// Portal credentials arrive encrypted with DefaultKey. They are decrypted and passed to
        /// the POST Login action directly, so that action's model-state, IP and job rules apply
        /// unchanged.
        /// </summary>
        private ActionResult LoginByPortal(string u, string p)
        {
            string login = Cryptography.Decrypt(Cryptography.DefaultKey, u);
            string password = Cryptography.Decrypt(Cryptography.DefaultKey, p);

            return Login(userLogin: new LoginModel() { UserName = login, Password = password });
        }

        /// <summary>
        /// The cookie is marked Secure, so browsers send it back only over HTTPS. It lasts seven
        /// days and is read by GET Login to preselect the last authentication option.
        /// </summary>
        private void CreateDomainCookie(long id)
        {
            var cookie = new HttpCookie("TORRELIODomainCookie");
            cookie.Secure = true;
            cookie.Value = id.ToString();
            cookie.Expires = DateTime.Now.AddDays(7);
            Response.Cookies.Add(cookie);
        }

        #endregion
    }
}
