/*
 * Handles sign-in and sign-out for the web app. A GET to Login redirects to Okta, decodes an
 * encrypted Okta payload, accepts a signed JWT from the query or the oauthtoken cookie, or renders
 * the form built by RedirectView. A POST authenticates against a chosen Active Directory domain or
 * against the local user store. Each successful path builds a ColdUserEntityDTO, merges group
 * permissions, copies six permission flags into Session and sets the forms-auth cookie before
 * RedirectUser stores the user and picks the next page. Every path except Okta also checks the
 * caller's IP, and Logout chooses federation, Okta or local sign-out.
 */
#region

using System;
using System.Collections.Generic;
using System.Configuration;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Claims;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using System.Web.Script.Serialization;
using System.Web.UI;
using JalvaTec.eForms.eColdWeb.Classes;
using JalvaTec.eForms.eColdWeb.Helpers;
using JalvaTec.eForms.eColdWeb.Models;
using JalvaTec.eForms.Services.Business.Authentication;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Authentication;
using JalvaTec.eForms.VO.Config;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Util;
using JalvaTec.Security;
using Newtonsoft.Json;
using JalvaTec.Core;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Owin.Security.DataHandler.Encoder;

#endregion

namespace JalvaTec.eForms.eColdWeb.Controllers
{
    /// <summary>
    /// Every action gets its services from ConnectorServiceFactory.Instance by a ServiceConst key
    /// and casts the result directly, so a key mapped to another service type throws
    /// InvalidCastException at the cast.
    /// </summary>
    public class AccountController : AbstractController
    {
        /// <summary>
        /// The authentication parameter carries one of three things: an encrypted Okta payload, the
        /// literal ErroLogin, or a JWT. When it is empty, the oauthtoken cookie is tried as the JWT
        /// instead.
        /// </summary>
        [HttpGet]
        public ActionResult Login(string authentication)
        {
            var oktaConfig = OktaAuthHelper.GetOktaConfig();


            // With Okta on and no payload, the browser is sent to the AuthenticationOkta app
            // setting before any config or session work, so nothing below runs on that request.
            if (oktaConfig.UseOkta && string.IsNullOrWhiteSpace(authentication))
                return Redirect(ConfigurationManager.AppSettings["AuthenticationOkta"]);


            var serviceFactory = ConnectorServiceFactory.Instance;
            var configService = (IConfigService)serviceFactory.GetService(ServiceConst.Config);
            var generalConfig = configService.GetConfig<ConfigGeneralSettingsVO>(ParametersType.ParametersGeneralSettings);
            // Example: EnviromentName "QA" gives "e-Forms | e-ColdWeb - QA", while a null config
            // or a blank name gives the plain title. Session keeps the title past this request,
            // and ViewBag only feeds this view.
            string title = string.IsNullOrWhiteSpace(generalConfig?.EnviromentName) == false ?
                $"e-Forms | e-ColdWeb - {generalConfig.EnviromentName}" : "e-Forms | e-ColdWeb";
            Session[SessionKeys.EnviromentName] = title;
            ViewBag.EnviromentName = title;

            // ErroLogin is tested before any decoding, so that value never goes through Base64 or
            // decryption.
            if (oktaConfig.UseOkta && !string.IsNullOrWhiteSpace(authentication))
            {
              
                if (authentication=="ErroLogin")
                    return LogoutErroOkta();
                else
                    return LoginWithOkta(authentication);
            }
            else
            {
                var token = string.Empty;

                // The query value wins over the cookie. The cookie is read only when
                // authentication is empty.
                if (!string.IsNullOrEmpty(authentication) || Request.Cookies["oauthtoken"] != null)
                {
                    token = string.IsNullOrEmpty(authentication)
                        ? Request.Cookies["oauthtoken"].Value
                        : authentication;
                }

                // A token that fails validation makes ValidateToken return null, so control falls
                // through to the form below rather than raising an error.
                if (!string.IsNullOrWhiteSpace(token))
                {
                    var secret_id = ConfigurationManager.AppSettings["secret_id"];

                    var tokenValidate = ValidateToken(token, secret_id);

                    if (tokenValidate != null)
                    {
                        var nameClaim = "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name";
                        // Takes the first claim whose type is either the short "name" or the WS
                        // name claim URI.
                        var userName = tokenValidate.Claims.FirstOrDefault(x => x.Type == "name" || x.Type == nameClaim).Value;

                        // The token's signature, issuer and lifetime were verified above, so the
                        // user is signed in by name with no password check. The token is passed on
                        // so its cookie is reissued.
                        return LoginWithUserWithoutValidate(userName, token);
                    }
                }
                

                // An identity that is already authenticated skips the form and goes straight to
                // the processed documents page.
                ClaimsIdentity claimsIdentity = HttpContext.User.Identity as ClaimsIdentity;
                if (claimsIdentity != null && claimsIdentity.IsAuthenticated)
                    return Redirect(Url.Action("Index", "ProcessedDocuments"));

                // exSession=True in the query string adds the expired-session message to the form.
                if (Request.QueryString["exSession"] == "True")
                    ModelState.AddModelError(string.Empty, "Sessão expirada, efetue o login novamente!");

                // Reads back the authentication id that CreateDomainCookie saved on an earlier
                // POST login, so the view can preselect it.
                var LastAuthId = Request.Cookies["TORRELIODomainCookie"]?.Value;
                if (!string.IsNullOrWhiteSpace(LastAuthId))
                    ViewBag.LastAuthId = LastAuthId;

                // Passes the ADFS EnableFederation flag to the view alongside the form model.
                ViewBag.EnableFederation = AdfsAuthHelper.GetAdfsConfig().EnableFederation;

                return RedirectView();
            }
        }

        /// <summary>
        /// Clears forms auth and the whole session before sending the browser to the
        /// AuthenticationOktaLogout setting. RemoveAll empties the items now, while Abandon ends
        /// the session once the request completes.
        /// </summary>
        private ActionResult LogoutErroOkta()
        {         
            FormsAuthentication.SignOut();
            Session.RemoveAll();
            Session.Abandon();
            return Redirect(ConfigurationManager.AppSettings["AuthenticationOktaLogout"]);
        }



        /// <summary>
        /// The payload is Base64 text whose bytes, read with the system default encoding, are an
        /// encrypted string. Decrypting it with Cryptography.DefaultKey yields JSON for an
        /// AuthenticationOktaModel. Malformed Base64 makes Convert.FromBase64String throw
        /// FormatException.
        /// </summary>
        private ActionResult LoginWithOkta(string authentication)
        {
            var authenticationDecode = Encoding.Default.GetString(Convert.FromBase64String(authentication));

            var json = Cryptography.Decrypt(Cryptography.DefaultKey, authenticationDecode);

            var oktaModel = JsonConvert.DeserializeObject<AuthenticationOktaModel>(json);


            return LoginOktaWithoutUser(oktaModel);
        }

        /// <summary>
        /// Returns the verified JwtSecurityToken, or null on any failure: bad signature, wrong
        /// issuer, expired or missing exp, or an undecodable key. Callers therefore only need to
        /// test for null.
        /// </summary>
        JwtSecurityToken ValidateToken(string token, string secretId)
        {

            try
            {
                // secret_id holds Base64Url text, and its decoded bytes become the symmetric
                // signing key.
                byte[] encodedkey = TextEncodings.Base64Url.Decode(secretId);

                JwtSecurityTokenHandler tokenHandler = new JwtSecurityTokenHandler();

                // token validation
                var validationParameters = new TokenValidationParameters()
                {
                    ValidateLifetime = true,
                    RequireExpirationTime = true,
                    ValidateAudience = false,
                    ValidIssuer = "JalvaTec",
                    IssuerSigningKey = new Microsoft.IdentityModel.Tokens.SymmetricSecurityKey(encodedkey)
                };
                // The parameters above require an exp claim, check the lifetime, demand the issuer
                // JalvaTec exactly and skip the audience. Only the validated token, not the
                // principal, goes back to the caller.
                SecurityToken validToken;
                var principal = tokenHandler.ValidateToken(token, validationParameters, out validToken);

                return validToken as JwtSecurityToken;
            }
            catch (Exception)
            {
                return null;
            }

        }


        /// <summary>
        /// Sends an authenticated user to the documents page and everyone else to the Federation
        /// controller's Login action.
        /// </summary>
        [HttpGet]
        public ActionResult LoginFederation()
        {
            ClaimsIdentity claimsIdentity = HttpContext.User.Identity as ClaimsIdentity;
            if (claimsIdentity != null && claimsIdentity.IsAuthenticated)
                return Redirect(Url.Action("Index", "ProcessedDocuments"));

            return Redirect(Url.Action("Login", "Federation"));
        }

        #region  Login and Logout
        /// <summary>
        /// Entry point for form logins. A successful login ends in RedirectUser. Any exception
        /// leaves a model error, and the form is shown again.
        /// </summary>
        [HttpPost]
        public ActionResult Login(LoginModel userLogin)
        {
            ClaimsIdentity claimsIdentity = HttpContext.User.Identity as ClaimsIdentity;
            if (claimsIdentity != null && claimsIdentity.IsAuthenticated)
                return Redirect(Url.Action("Index", "ProcessedDocuments"));

            // When the model state is invalid, the form is rebuilt by RedirectView with a fresh
            // LoginModel and dropdown.
            if (!ModelState.IsValid)
                return RedirectView();

            var service = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
            var connService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            EndUserVO user = null;
            ColdUserEntityDTO userDTO = null;

            try
            {
                // The IP is resolved once up front and handed to each path for its allowed-IP
                // check.
                string ip = GetIP();
                // The chosen source is saved before authentication, so it is remembered for the
                // next visit even when this login fails.
                CreateDomainCookie(userLogin.AuthenticationId);
                /* Authentication Id 0 means that user chose the "Local" authentication,
                 any other id is an Active Directory authentication */
                if (userLogin.AuthenticationId > 0)
                {
                    //If user not exist in database then do AD validate and return authentication values
                    var authenticationService = (JalvaTec.eForms.Services.Business.Authentication.IAuthenticationService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Authentication);

                    // A blank name or password is rejected before the directory is contacted.
                    if (string.IsNullOrWhiteSpace(userLogin.UserName) || string.IsNullOrWhiteSpace(userLogin.Password))
                        throw new BusinessException("Usuário ou senha inválido");

                    // The directory bind must succeed against the selected source's domain. The
                    // local record is looked up only after that.
                    var authentication = authenticationService.FindAuthenticationById(userLogin.AuthenticationId);
                    if (!ActiveDirectoryHelper.ValidateAD(userLogin.UserName, userLogin.Password, authentication.AdDomain))
                    {
                        throw new BusinessException("Usuário não possui permissões configuradas no Active Directory para acessar a aplicação");
                    }

                    user = service.FindByName(userLogin.UserName) as EndUserVO;
                    // A directory user with no local record is admitted through group matching in
                    // LoginAdWithoutUser. One with a record goes through LoginADWithUser, which
                    // uses its own groups and settings.
                    if (user == null)
                    {
                        this.LoginAdWithoutUser(userLogin, authentication, service, ip, connService, out userDTO);
                    }
                    else
                    {
                        // These flags come from the stored record. LoginADWithUser writes them
                        // again after merging group permissions, so its values are the ones that
                        // remain on success.
                        Session[SessionKeys.AllowDownloadBi] = user.Config.Fields.AllowBiDestinationFiles;
                        Session[SessionKeys.AllowMail] = user.Config.Fields.AllowMail;
                        Session[SessionKeys.AllowCSV] = user.Config.Fields.AllowCSV;
                        Session[SessionKeys.AllowDownloadCold] = user.Config.Fields.AllowDownloadCold;
                        Session[SessionKeys.AllowRequests] = user.Config.Fields.AllowRequests;
                        Session[SessionKeys.AllowReport] = user.Config.Fields.AllowReports;
                        this.LoginADWithUser(out userDTO, user, service, authentication, ip, connService);
                    }
                }
                else
                {
                    //Validate login
                    user = service.FindByName(userLogin.UserName) as EndUserVO;
                    // LoginWithUser overwrites these flags on success. If it throws, whatever was
                    // written here stays in Session.
                    if (user != null)
                    {
                        Session[SessionKeys.AllowDownloadBi] = user.Config.Fields.AllowBiDestinationFiles;
                        Session[SessionKeys.AllowMail] = user.Config.Fields.AllowMail;
                        Session[SessionKeys.AllowCSV] = user.Config.Fields.AllowCSV;
                        Session[SessionKeys.AllowDownloadCold] = user.Config.Fields.AllowDownloadCold;
                        Session[SessionKeys.AllowRequests] = user.Config.Fields.AllowRequests;
                        Session[SessionKeys.AllowReport] = user.Config.Fields.AllowReports;
                    }
                    else
                    {
                        // Defaults for a name with no record: every flag is allowed except BI
                        // downloads.
                        Session[SessionKeys.AllowDownloadBi] = false;
                        Session[SessionKeys.AllowMail] = true;
                        Session[SessionKeys.AllowCSV] = true;
                        Session[SessionKeys.AllowDownloadCold] = true;
                        Session[SessionKeys.AllowRequests] = true;
                        Session[SessionKeys.AllowReport] = true;
                    }
                    this.LoginWithUser(userLogin, service, out userDTO, ip, connService);
                }

                // When a password change is required, the auth cookie is reset from the stored
                // name. Example: "\bob" splits into ["", "bob"] and gives "bob". "CORP\bob" and
                // "bob" both keep the full name, because the first part is not empty.
                if (userDTO.ConnectorUser.ChangePwd)
                {
                    var userName = userDTO.UserName.Split('\\');
                    FormsAuthentication.SetAuthCookie(string.IsNullOrEmpty(userName[0]) ? userName[1] : userDTO.UserName, false);
                }

                // Stores the user and chooses between the change-password page and the documents
                // page.
                return RedirectUser(userDTO);
            }
            catch (BusinessException ex)
            {
                // BusinessException messages from any path are shown on the form as-is.
                ModelState.AddModelError(string.Empty, ex.Message);
            }
            catch (DataBaseConnectionCoreException)
            {
                // Database outages get a fixed message instead of the exception text.
                ModelState.AddModelError(string.Empty, "Não foi possível realizar o login no sistema. O servidor de banco de dados encontra-se indisponível.");
            }
            catch (Exception ex)
            {
                // Any other error is written to the Windows event log under the "JalvaTec
                // e-ColdWeb" source and replaced by a generic message.
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-ColdWeb");
                ModelState.AddModelError(string.Empty, "Não foi possível realizar o login no sistema. Verifique seu Event Viewer para mais detalhes.");
            }

            // Every failure ends here, with the rebuilt form carrying the model error.
            return RedirectView();
        }

        /// <summary>
        /// Returns the next URL as a string instead of an ActionResult. LogoutAndRedirect wraps it
        /// in a redirect.
        /// </summary>
        public string Logout()
        {
            var oktaConfig = OktaAuthHelper.GetOktaConfig();



            // The token cookie is sent back with an expiry in the past so the browser drops it.
            // This happens before the branch, so it applies to all three sign-out paths.
            if (Request.Cookies["oauthtoken"] != null)
            {
                var minhaNovaCookie = Request.Cookies["oauthtoken"];
                minhaNovaCookie.Value = Request.Cookies["oauthtoken"].Value;
                minhaNovaCookie.Expires = DateTime.Now.AddDays(-1);
                Response.Cookies.Add(minhaNovaCookie);
            }

            //New ADFS Federation signout check
            if (Helper.IsFederated())
                return Url.Action("Signout", "Federation");

            else if (oktaConfig.UseOkta == true)
                return Url.Action("Logout", "Okta");
            else
            {
                // Only the local path clears forms auth and the session inside this method. The
                // federation and Okta paths just return the URL of their signout action.
                FormsAuthentication.SignOut();
                Session.RemoveAll();
                Session.Abandon();
                return Url.Action("Index", "ProcessedDocuments");
            }
            
        }

        /// <summary>
        /// POST-only wrapper that redirects to whichever URL Logout picked.
        /// </summary>
        [HttpPost]
        public ActionResult LogoutAndRedirect()
        {
            return Redirect(Logout());
        }
        #endregion

        #region UserPermittions

        public ActionResult UserManager()
        {
            return PartialView("_UserManager");
        }

        /// <summary>
        /// Always answers with JSON holding either ValidationError or Information. The ModelState
        /// errors added here do not appear in that JSON.
        /// </summary>
        [Authorize, HttpPost]
        public JsonResult UpdatePasswordUser(string userPassword)
        {
            // A space anywhere in the password fails before the strength check runs.
            if (userPassword.IndexOf(" ", StringComparison.InvariantCultureIgnoreCase) > -1)
            {
                ModelState.AddModelError("", "Não foi possível realizar o login no sistema. Verifique seu Event Viewer para mais detalhes.");
                return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { ValidationError = "A senha não pode conter espaços em branco." } };
            }

            try
            {
                var user = HttpContext.User?.Identity?.Name;

                // A non-empty message from PasswordAdvisor means the password is rejected, and
                // that message is sent back as ValidationError.
                string validationErrorMsg = PasswordAdvisor.CheckStrengthAndGetValidationMessage(userPassword, user);

                if (!string.IsNullOrEmpty(validationErrorMsg))
                {
                    ModelState.AddModelError("", "Não foi possível atualizar a senha.");
                    return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { ValidationError = validationErrorMsg } };
                }

                var service = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
                // The session user was stored by RedirectUser with AllowChangePassword set at
                // login: false on the directory and Okta paths, true on token login, and derived
                // from BlockPwdChange on local login.
                var colUser = Classes.StoreContext.GetCurrentUser(this);
                if (!colUser.AllowChangePassword)
                    return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { ValidationError = "A alteração de senha está bloqueada para este usuário." } };

                // Only ID and Password are set on the VO passed to UpdateUserPwd.
                service.UpdateUserPwd(new EndUserVO() { ID = colUser.Id, Password = userPassword });

                return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { Information = "Ação realizada com sucesso!" } };
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec e-ColdWeb");
                ModelState.AddModelError("", "Não foi possível realizar o login no sistema. Verifique seu Event Viewer para mais detalhes.");
                return new JsonResult { JsonRequestBehavior = JsonRequestBehavior.AllowGet, Data = new { ValidationError = "Não foi possível atualizar a senha." } };
            }
        }

        [Authorize]
        public ActionResult ChangePassword() => View();

        /// <summary>
        /// The checks run in this order: same as the current password, then strength, then spaces.
        /// The first failure returns the view with a single message under the ErrorMessage key.
        /// </summary>
        [Authorize]
        [HttpPost]
        public ActionResult ChangePassword(ChangePasswordModel model)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    var service = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
                    // Only the part after the last backslash is used as the lookup name, so
                    // "CORP\bob" and "bob" both look up "bob".
                    var aux = HttpContext.User.Identity.Name.Split('\\');
                    var user = new UserModel((EndUserVO)service.FindByName(aux[aux.Length - 1]));

                    // Compares the new password with the stored Password value as plain strings.
                    if (user.VO.Password == model.NewPassword)
                    {
                        ModelState.AddModelError("ErrorMessage", "A senha informada não pode ser igual a senha já cadastrada");
                        return View(model);
                    }

                    var validationErrorMsg = PasswordAdvisor.CheckStrengthAndGetValidationMessage((model).NewPassword, user.VO.Name);

                    if (!string.IsNullOrEmpty(validationErrorMsg))
                    {
                        ModelState.AddModelError("ErrorMessage", validationErrorMsg);
                        return View(model);
                    }

                    if (((model).NewPassword).Contains(" "))
                    {
                        ModelState.AddModelError("ErrorMessage", "A senha não pode conter espaços em branco.");
                        return View(model);
                    }

                    // The full VO loaded above is saved with only Password changed.
                    user.VO.Password = (model).NewPassword;

                    service.UpdateUserPwd(user.VO);
                    return RedirectToAction("ChangePasswordSuccess");
                }
                return View(model);
            }
            catch (Exception e)
            {
                // Any exception is added as a model error and the same form is shown again.
                ModelState.AddModelError("", e);
                return View(model);
            }
        }

        [Authorize]
        public ActionResult ChangePasswordSuccess() => View();
        #endregion

        #region Methods

        /// <summary>
        /// Builds the authentication dropdown with one entry per configured source, valued by Id
        /// and labelled by Name, followed by "Local" with value 0. That 0 matches the
        /// AuthenticationId &gt; 0 test in the POST Login.
        /// </summary>
        private ActionResult RedirectView()
        {
            var model = new LoginModel();
            var service = (IAuthenticationService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Authentication);

            var list = new List<SelectListItem>();
            list.AddRange(service.FindAllAuthentication().Select(x => new SelectListItem() { Value = x.Id.ToString(), Text = x.Name }));
            list.Add(new SelectListItem() { Value = "0", Text = "Local" });

            model.AuthenticationList = new SelectList(list, "Value", "Text");
            return View(model);
        }

        /// <summary>
        /// Stores the DTO under CurrentUser through both StoreContext and SessionHelper before
        /// choosing a target. ChangePwd takes precedence, and an existing model error renders the
        /// default view instead of redirecting.
        /// </summary>
        private ActionResult RedirectUser(ColdUserEntityDTO user)
        {
            StoreContext.SetInSession(this, SessionKeys.CurrentUser, user);
            SessionHelper.Set(SessionKeys.CurrentUser, user);

            if (user.ConnectorUser.ChangePwd)
                return RedirectToAction("ChangePassword");

            if (ModelState.IsValid)
                return Redirect(Url.Action("Index", "ProcessedDocuments"));

            return View();
        }
        
        /// <summary>
        /// Admits a directory user who has no local record purely through group membership. It
        /// throws BusinessException when no configured group matches, when the IP is not allowed,
        /// or when the groups reach no cold connection.
        /// </summary>
        private void LoginAdWithoutUser(LoginModel userLogin, AuthenticationVO authentication, IUserService service,
            string ip, IOutputConnectionService connService, out ColdUserEntityDTO user)
        {
            // Group names are read from the directory with the user's own credentials and then
            // matched by name against the configured groups.
            var userAdGroupNames = ActiveDirectoryHelper.GetGroups(userLogin.UserName, userLogin.Password, authentication.AdDomain).Select(x => x.Name).ToList();

            var userGroupList = service.FindADMatchingGroups(userAdGroupNames);
            if (!userGroupList.Any())
                throw new BusinessException("O usuário do Active Directory não possui nenhum grupo compatível com os do Connector para acessar a aplicação");

            var allowedIPs = userGroupList.SelectMany(x => x.GroupComponents).SelectMany(y => y.Config.Fields.AllowAccess.IP).Distinct();
            if (allowedIPs.Any() && !allowedIPs.Contains(ip))
                throw new BusinessException($"Este usuário não possui permissão para acessar o sistema com o IP {ip}");

            var groupIdList = userGroupList.Select(x => x.ID).ToList();
            // Cold connections are looked up by group ids here. The paths that have a local record
            // look them up by user id.
            var coldConnectorIdList = connService.FindAllColdConnectionIds(groupIdList);
            if (!coldConnectorIdList.Any())
                throw new BusinessException("Você não possui nenhuma permissão configurada para uma saída cold.");

            // ApplyGroupColdPermissions receives true on the directory, Okta and token paths, and
            // false on local login.
            user = new ColdUserEntityDTO(userLogin.UserName, groupIdList, coldConnectorIdList);
            user.GroupNames = this.GetUserGroupNames(userGroupList);
            user.Domain = authentication.AdDomain;
            user.AllowChangePassword = false;
            ColdWebPermissionHelper.ApplyGroupColdPermissions(user.Config.Fields, userGroupList, true);
            Session[SessionKeys.AllowDownloadBi] = user.Config.Fields.AllowBiDestinationFiles;
            Session[SessionKeys.AllowMail] = user.Config.Fields.AllowMail;
            Session[SessionKeys.AllowCSV] = user.Config.Fields.AllowCSV;
            Session[SessionKeys.AllowDownloadCold] = user.Config.Fields.AllowDownloadCold;
            Session[SessionKeys.AllowRequests] = user.Config.Fields.AllowRequests;
            Session[SessionKeys.AllowReport] = user.Config.Fields.AllowReports;


            // The forms-auth name here is a JSON array of user name, group names and domain, for
            // example ["bob","G1; G2","corp"]. The other paths store only the plain user name.
            string[] values = { user.UserName, user.GroupNames, user.Domain };
            var serializer = new JavaScriptSerializer();
            string ticket = serializer.Serialize(values);
            FormsAuthentication.SetAuthCookie(ticket, false);
        }

        /// <summary>
        /// Builds the session user from the Okta payload's JWT. Each claim of type "groups"
        /// contributes one group name for matching against configured groups.
        /// </summary>
        private ActionResult LoginOktaWithoutUser(AuthenticationOktaModel authenticatonOkta)
        {
            var service = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
            var connService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);

            var handler = new JwtSecurityTokenHandler();



            var jsonToken = handler.ReadToken(authenticatonOkta.Token);
            var tokenS = jsonToken as JwtSecurityToken;
          
            var userAdGroupNames = (from x in tokenS.Claims where x.Type == "groups" select x.Value).ToList();

            
            var userGroupList = service.FindADMatchingGroups(userAdGroupNames.ToList());

            var groupIdList = userGroupList.Select(x => x.ID).ToList();

            var coldConnectorIdList = connService.FindAllColdConnectionIds(groupIdList);



            // With no cold connection, this path renders the Okta error view instead of throwing.
            if (!coldConnectorIdList.Any())
            {
                return View("~/Views/Okta/Error.cshtml");
            }

            // This constructor also receives the matched groups. No IP check is made on this path,
            // and the forms-auth name is the payload's User value.
            var user = new ColdUserEntityDTO(authenticatonOkta.User, groupIdList, coldConnectorIdList, userGroupList);
            user.GroupNames = GetUserGroupNames(userGroupList);
            user.AllowChangePassword = false;

            ColdWebPermissionHelper.ApplyGroupColdPermissions(user.Config.Fields, userGroupList, true);

            Session[SessionKeys.AllowDownloadBi] = user.Config.Fields.AllowBiDestinationFiles;
            Session[SessionKeys.AllowMail] = user.Config.Fields.AllowMail;
            Session[SessionKeys.AllowCSV] = user.Config.Fields.AllowCSV;
            Session[SessionKeys.AllowDownloadCold] = user.Config.Fields.AllowDownloadCold;
            Session[SessionKeys.AllowRequests] = user.Config.Fields.AllowRequests;
            Session[SessionKeys.AllowReport] = user.Config.Fields.AllowReports;

            FormsAuthentication.SetAuthCookie(authenticatonOkta.User, false);

            return RedirectUser(user);
        }

        /// <summary>
        /// Used after a successful directory bind for a user with a local record. Its own settings
        /// are merged with its groups' cold permissions before the IP and connection checks.
        /// </summary>
        private void LoginADWithUser(out ColdUserEntityDTO user, EndUserVO userVO, IUserService service, AuthenticationVO authentication, string ip, IOutputConnectionService connService)
        {
            user = new ColdUserEntityDTO(userVO);
            var userGroupList = service.FindUserGroups(user.Id);
            ColdWebPermissionHelper.ApplyGroupColdPermissions(user.Config.Fields, userGroupList, true);

            // Group IP lists are merged only when the user has none of its own, so a user list
            // replaces group lists entirely. Example: an empty user list with groups [A,B] and
            // [B,C] gives [A,B,C].
            if (!user.Config.Fields.AllowAccess.IP.Any())
            {
                var groupConfigList = userGroupList.Select(x => x.Config.Fields);

                var groupAllowedIps = groupConfigList.Select(configFields => configFields.AllowAccess.IP);
                foreach (var ipAddress in groupAllowedIps.SelectMany(y => y))
                {
                    if (!user.Config.Fields.AllowAccess.IP.Contains(ipAddress))
                        user.Config.Fields.AllowAccess.IP.Add(ipAddress);
                }

            }

            // A list that is still empty after merging lets any IP sign in.
            if (user.Config.Fields.AllowAccess.IP.Any() && !user.Config.Fields.AllowAccess.IP.Contains(ip))
                throw new BusinessException($"Este usuário não possui permissão para acessar o sistema com o IP {ip}");

            var groupIdList = userGroupList.Select(x => x.ID).ToList();
            // Connections are looked up by user id, and the group ids are kept only for the DTO.
            var coldConnectorIdList = connService.FindAllColdConnectionIds(user.Id);
            if (!coldConnectorIdList.Any())
                throw new BusinessException("Você não possui nenhuma permissão configurada para uma saída cold.");

            user.GroupIdList = groupIdList;
            user.ColdConnPermissionedIds = coldConnectorIdList;
            user.GroupNames = this.GetUserGroupNames(userGroupList);
            user.Domain = authentication.AdDomain;
            // Directory users are marked unable to change their password here, whatever
            // BlockPwdChange says.
            user.AllowChangePassword = false;
            Session[SessionKeys.AllowDownloadBi] = user.Config.Fields.AllowBiDestinationFiles;
            Session[SessionKeys.AllowMail] = user.Config.Fields.AllowMail;
            Session[SessionKeys.AllowCSV] = user.Config.Fields.AllowCSV;
            Session[SessionKeys.AllowDownloadCold] = user.Config.Fields.AllowDownloadCold;
            Session[SessionKeys.AllowRequests] = user.Config.Fields.AllowRequests;
            Session[SessionKeys.AllowReport] = user.Config.Fields.AllowReports;
            FormsAuthentication.SetAuthCookie(user.UserName, false);
        }

        /// <summary>
        /// Signs in a user named by an already verified JWT. It applies the same group merge, IP
        /// and connection checks as a local login, but without any password.
        /// </summary>
        private ActionResult LoginWithUserWithoutValidate(string userName, string token)
        {
            IUserService service = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
            IOutputConnectionService connService = (IOutputConnectionService)ConnectorServiceFactory.Instance.GetService(ServiceConst.OutputConnection);
            EndUserVO endUserVO = service.FindByName(userName) as EndUserVO;
            UserModel UserModel = new UserModel(endUserVO);
            ColdUserEntityDTO coldUserEntityDTO = new ColdUserEntityDTO(UserModel.VO);
            List<UserGroupVO> userGroupList = service.FindUserGroups(coldUserEntityDTO.Id);
            ColdWebPermissionHelper.ApplyGroupColdPermissions(coldUserEntityDTO.Config.Fields, userGroupList, true);
            if (!coldUserEntityDTO.Config.Fields.AllowAccess.IP.Any())
            {
                foreach (string startIpAddress in userGroupList.Select(x => x.Config.Fields).Select(configFields => configFields.AllowAccess.IP).SelectMany(y => y))
                {
                    if (!coldUserEntityDTO.Config.Fields.AllowAccess.IP.Contains(startIpAddress))
                        coldUserEntityDTO.Config.Fields.AllowAccess.IP.Add(startIpAddress);
                }
            }


            // An IP rejection returns the form directly instead of throwing, because GET Login
            // calls this method without a try block around it.
            string ip = GetIP();

            if (coldUserEntityDTO.Config.Fields.AllowAccess.IP.Any() && !coldUserEntityDTO.Config.Fields.AllowAccess.IP.Contains(ip))
            {
                ModelState.AddModelError(string.Empty, "Este usuário não possui permissão para acessar o sistema com o IP " + ip);
                return RedirectView();
            }

            List<int> userGroupIdList = userGroupList.Select(x => x.ID).ToList();
            List<int> outputConnectionIdList = connService.FindAllColdConnectionIds(coldUserEntityDTO.Id);
            if (!outputConnectionIdList.Any())
                throw new BusinessException("Você não possui nenhuma permissão configurada para uma saída cold.");

            coldUserEntityDTO.GroupIdList = userGroupIdList;
            coldUserEntityDTO.ColdConnPermissionedIds = outputConnectionIdList;
            coldUserEntityDTO.GroupNames = this.GetUserGroupNames(userGroupList);
            // Token logins are the only path that sets this to true unconditionally.
            coldUserEntityDTO.AllowChangePassword = true;
            Session[SessionKeys.AllowDownloadBi] = coldUserEntityDTO.Config.Fields.AllowBiDestinationFiles;
            Session[SessionKeys.AllowMail] = coldUserEntityDTO.Config.Fields.AllowMail;
            Session[SessionKeys.AllowCSV] = coldUserEntityDTO.Config.Fields.AllowCSV;
            Session[SessionKeys.AllowDownloadCold] = coldUserEntityDTO.Config.Fields.AllowDownloadCold;
            Session[SessionKeys.AllowRequests] = coldUserEntityDTO.Config.Fields.AllowRequests;
            Session[SessionKeys.AllowReport] = coldUserEntityDTO.Config.Fields.AllowReports;
            FormsAuthentication.SetAuthCookie(coldUserEntityDTO.UserName, false);
            // Reissues the oauthtoken cookie with a 31-minute lifetime, so a later GET Login can
            // sign in again from the cookie alone.
            var nova = new HttpCookie("oauthtoken");
            nova.Value = token;
            nova.Expires = DateTime.Now.AddMinutes(31);
            Response.Cookies.Add(nova);
            return RedirectUser(coldUserEntityDTO);
        }

        /// <summary>
        /// The user VO comes from CheckUserPassword, which receives both the name and the password.
        /// Group permissions are applied with false, unlike the other paths.
        /// </summary>
        private void LoginWithUser(LoginModel userLogin, IUserService service, out ColdUserEntityDTO user, string ip, IOutputConnectionService connService)
        {
            var UserModel = new UserModel(service.CheckUserPassword(userLogin.UserName, userLogin.Password));
            user = new ColdUserEntityDTO(UserModel.VO);
            var userGroupList = service.FindUserGroups(user.Id);
            ColdWebPermissionHelper.ApplyGroupColdPermissions(user.Config.Fields, userGroupList, false);

            if (!user.Config.Fields.AllowAccess.IP.Any())
            {
                var groupConfigList = userGroupList.Select(x => x.Config.Fields);

                var groupAllowedIps = groupConfigList.Select(configFields => configFields.AllowAccess.IP);
                foreach (var startIpAddress in groupAllowedIps.SelectMany(y => y))
                {
                    if (!user.Config.Fields.AllowAccess.IP.Contains(startIpAddress))
                        user.Config.Fields.AllowAccess.IP.Add(startIpAddress);
                }
            }

            // After the merge above, an empty list allows any caller, and a non-empty list must
            // contain the resolved IP exactly.
            if (user.Config.Fields.AllowAccess.IP.Any() && !user.Config.Fields.AllowAccess.IP.Contains(ip))
                throw new BusinessException($"Este usuário não possui permissão para acessar o sistema com o IP {ip}");


            var groupIdList = userGroupList.Select(x => x.ID).ToList();
            var coldConnectorIdList = connService.FindAllColdConnectionIds(user.Id);
            if (!coldConnectorIdList.Any())
                throw new BusinessException("Você não possui nenhuma permissão configurada para uma saída cold.");


            user.GroupIdList = groupIdList;
            user.ColdConnPermissionedIds = coldConnectorIdList;
            user.GroupNames = GetUserGroupNames(userGroupList);
            // A password change is allowed only when neither the user nor any of its groups sets
            // BlockPwdChange. The loop stops at the first group that blocks it.
            user.AllowChangePassword = !user.Config.Fields.BlockPwdChange;


            foreach (var group in userGroupList)
            {
                if (group.Config.Fields.BlockPwdChange)
                {
                    user.AllowChangePassword = false;
                    break;
                }
            }


            Session[SessionKeys.AllowDownloadBi] = user.Config.Fields.AllowBiDestinationFiles;
            Session[SessionKeys.AllowMail] = user.Config.Fields.AllowMail;
            Session[SessionKeys.AllowCSV] = user.Config.Fields.AllowCSV;
            Session[SessionKeys.AllowDownloadCold] = user.Config.Fields.AllowDownloadCold;
            Session[SessionKeys.AllowRequests] = user.Config.Fields.AllowRequests;
            Session[SessionKeys.AllowReport] = user.Config.Fields.AllowReports;
            FormsAuthentication.SetAuthCookie(user.UserName, false);
        }

        /// <summary>
        /// Joins group names with "; ". Example: [Sales, Audit] gives "Sales; Audit", one group
        /// gives just its name, and an empty list gives an empty string.
        /// </summary>
        private string GetUserGroupNames(List<UserGroupVO> groupList)
        {
            var sbStr = new StringBuilder();
            int i = 0;
            foreach (var group in groupList)
            {
                if (i > 0)
                    sbStr.Append("; ");
                sbStr.Append(group.Name);
                i++;
            }
            return sbStr.ToString();

        }

        private string GetIP()
        {
            string ipConexao;
            const string ipDefault = "::1";
            const string LOCALHOST = "127.0.0.1";

            ipConexao = Request.ServerVariables["REMOTE_ADDR"];
            if (ipConexao == null)
                ipConexao = Request.ServerVariables["REMOTE_ADDR"];

            if (ipConexao == ipDefault)
                ipConexao = LOCALHOST;

            return ipConexao == LOCALHOST ? ConvertIpAdressLocalhost() : ipConexao;
        }

        /// <summary>
        /// Resolves this host's name and returns its first IPv4 (InterNetwork) address, skipping
        /// IPv6 entries. It returns an empty string when there is none.
        /// </summary>
        private string ConvertIpAdressLocalhost()
        {
            var ipAddress = string.Empty;

            var hostName = Dns.GetHostName();
            var ipEntry = Dns.GetHostEntry(hostName);

            foreach (var addresses in ipEntry.AddressList)
            {
                if (addresses.AddressFamily == AddressFamily.InterNetwork)
                {
                    ipAddress = addresses.ToString();
                    break;
                }
            }

            return ipAddress;
        }

        /// <summary>
        /// Stores the chosen authentication id for seven days, and GET Login reads it back as
        /// LastAuthId. Example: id 3 is written as "3", and Local is written as "0".
        /// </summary>
        private void CreateDomainCookie(long id)
        {
            var cookie = new HttpCookie("TORRELIODomainCookie");
            cookie.Value = id.ToString();
            cookie.Expires = DateTime.Now.AddDays(7);
            Response.Cookies.Add(cookie);
        }
        #endregion
    }
}
