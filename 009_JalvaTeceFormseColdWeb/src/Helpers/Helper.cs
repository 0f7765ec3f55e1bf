/*
 * Shared helpers for the Cold web app's controllers and views, covering session access, the
 * current user, rendering a partial view to a string, uniform JSON messages, cleanup of XML
 * columns in result tables and user names under federated sign-in. Most methods read
 * HttpContext.Current, so they work only inside a request that has a session. GetCurrentUser
 * caches the connector's user record in session under SessionKeys.CurrentUser, while
 * GetCurrentUsername reads the ColdUser entry. IsFederated decides whether names are cut at the
 * '@'.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.User;
using JalvaTec.Util;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Claims;
using System.Web;
using System.Web.Mvc;
using System.Xml;

namespace JalvaTec.eForms.eColdWeb.Helpers
{
    public static class Helper
    {
        public static void SetSession(string sessionKey, object obj)
        {
            HttpContext.Current.Session[sessionKey] = obj;
        }

        public static object GetSession(string sessionKey)
        {
            return HttpContext.Current.Session[sessionKey];
        }

        public static EndUserVO GetCurrentUser()
        {
            // The user record is cached per session, so only the first call, or a call after a
            // null lookup, goes to the user service.
            EndUserVO loggedUser = HttpContext.Current.Session[SessionKeys.CurrentUser] as EndUserVO;

            if (loggedUser == null)
            {
                var service = (IUserService)ConnectorServiceFactory.Instance.GetService(ServiceConst.User);
                // The lookup uses the authenticated identity name, and a result that is not an
                // EndUserVO becomes null.
                loggedUser = service.FindByName(HttpContext.Current.User.Identity.Name) as EndUserVO;

                HttpContext.Current.Session.Add(SessionKeys.CurrentUser, loggedUser);
            }

            return loggedUser;
        }
        

        public static string GetCurrentUsername()
        {
            // Reads the session's ColdUser entry; for federated users only the part before '@' is
            // returned, so ana@corp gives ana.
            var session = SessionHelper.Get<ColdUserEntityDTO>("ColdUser");
            if (IsFederated())
            {
                return session?.ConnectorUser?.Name.Split('@').FirstOrDefault();
            }
            return session?.ConnectorUser?.Name;
        }


        public static string RenderPartialView(this Controller controller, string viewName, object model)
        {
            if (string.IsNullOrEmpty(viewName))
                viewName = controller.ControllerContext.RouteData.GetRequiredString("action");

            // This sets the controller's own model, so ViewData.Model stays changed after the
            // call.
            controller.ViewData.Model = model;

            using (var sw = new StringWriter())
            {
                ViewEngineResult viewResult = ViewEngines.Engines.FindPartialView(controller.ControllerContext, viewName);
                var viewContext = new ViewContext(controller.ControllerContext, viewResult.View, controller.ViewData, controller.TempData, sw);
                viewResult.View.Render(viewContext, sw);

                return sw.GetStringBuilder().ToString();
            }
        }

        /// <summary>
        /// Success and error replies share one shape and differ only in type; AllowGet lets GET
        /// requests receive them.
        /// </summary>
        public static JsonResult JsonValidationSucess(string message, string parameter = "")
        {
            return new JsonResult()
            {
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                Data = new { type = "information", message, parameter }
            };
        }

        public static JsonResult JsonValidationError(string message, string parameter = "")
        {
            return new JsonResult()
            {
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                Data = new { type = "error", message, parameter }
            };
        }

        public static void AdjustXmlDocuments(DataTable table)
        {
            var document = new XmlDocument();
            foreach (DataRow row in table.Rows)
            {
                // Each XML column is looked up by name ignoring case, once per row, and
                // SingleOrDefault throws if two columns differ only by case.
                if (table.Columns.Cast<DataColumn>().SingleOrDefault(col => col.ColumnName.ToUpper() == "XML_DADOSADIC") != null)
                    row["XML_DADOSADIC"] =
                        ReplaceHexadecimalSymbols(row["XML_DADOSADIC"].ToString(), document);

                if (table.Columns.Cast<DataColumn>().SingleOrDefault(col => col.ColumnName.ToUpper() == "XML_NFE") !=
                    null)
                    row["XML_NFE"] =
                        ReplaceHexadecimalSymbols(row["XML_NFE"].ToString(), document);

                if (table.Columns.Cast<DataColumn>().SingleOrDefault(col => col.ColumnName.ToUpper() == "XML_CTE") !=
                    null)
                    row["XML_CTE"] =
                        ReplaceHexadecimalSymbols(row["XML_CTE"].ToString(), document);

                if (table.Columns.Cast<DataColumn>().SingleOrDefault(col => col.ColumnName.ToUpper() == "XML_MDFE") !=
                    null)
                    row["XML_MDFE"] =
                        ReplaceHexadecimalSymbols(row["XML_MDFE"].ToString(), document);
            }
        }

        public static void AdjustXmlNullify(DataTable table)
        {
            // Gives the XML_INUT column the same treatment AdjustXmlDocuments gives the other XML
            // columns.
            var document = new XmlDocument();
            foreach (DataRow row in table.Rows)
            {
                if (table.Columns.Cast<DataColumn>().SingleOrDefault(col => col.ColumnName.ToUpper() == "XML_INUT") != null)
                    row["XML_INUT"] =
                        ReplaceHexadecimalSymbols(row["XML_INUT"].ToString(), document);

            }
        }

        private static string ReplaceHexadecimalSymbols(string xml, XmlDocument document)
        {
            var regEx = "";
            try
            {
                // LoadXml serves as a well-formedness test: XML that parses is returned unchanged,
                // and the shared document is overwritten on every call.
                document.LoadXml(xml);
                return xml;
            }
            catch (Exception)
            {
                return xml != null ? System.Text.RegularExpressions.Regex.Replace(xml, regEx, "", System.Text.RegularExpressions.RegexOptions.Compiled) : xml;
            }
        }

        public static bool IsDateTimeNullable(string name)
        {
            // Returns true only for the name lastinteraction, in any letter case.
            if (name.ToLower().IsEqualsAny("lastinteraction"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region Métodos específicos para autenticação federada

        public static bool IsFederated()
        {
            // A user counts as federated when the identity's authentication type is exactly
            // Federation; a null user gives false.
            return (HttpContext.Current.User?.Identity.AuthenticationType == "Federation");
        }

        public static string GetUserNameToDisplay()
        {
            string username = null;

            if (IsFederated())
            {
                var claimsIdentity = HttpContext.Current.User.Identity as ClaimsIdentity;
                // For federated users the Name claim is taken and cut at '@', and a missing claim
                // leaves null.
                username = claimsIdentity?.Claims?.FirstOrDefault(x => x.Type == ClaimTypes.Name)?.Value.Split('@').FirstOrDefault();
            }
            else
            {
                username = HttpContext.Current.User?.Identity?.Name;
            }
            // Never returns null, because a missing name yields an empty string.
            return username ?? string.Empty;
        }
        #endregion
    }
}
