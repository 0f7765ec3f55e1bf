/*
 * Builds page-level strings for the web UI: query strings, JavaScript alert snippets and a session
 * check that closes the window. It also pulls fields out of a document key at fixed positions. The
 * key-reading methods share GetValueFromString, so an out-of-range position gives an empty string
 * instead of an exception. GetEmissionTypeFromDocKey reads one character and maps it to a label
 * through the table that matches the key's prefix.
 */
using JalvaTec.eForms.eColdWeb.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Web.UI;

namespace JalvaTec.eForms.eColdWeb.Classes
{
    public class UtilityWeb
    {
		/// <summary>
		/// Atribuição de parametros a URL da aplicação
		/// </summary>
		/// <param name="url"></param>
		/// <param name="parameters"></param>
		/// <returns></returns>
		public static string AddParametersUrl(string url, Dictionary<string, string> parameters)
        {
            StringBuilder myUrl = new StringBuilder(url);

            if ((parameters != null))
            {
                foreach (var param in parameters)
                {
                    // The separator is chosen from the text built so far: "page.aspx" with {a=1,
                    // b=2} gives "page.aspx?a=1&b=2". Keys and values are appended exactly as
                    // given.
                    string prefixo = (myUrl.ToString().IndexOf("?") == -1 ? "?" : "&");
                    myUrl.Append(prefixo).Append(param.Key).Append("=").Append(param.Value);
                }
            }

            return myUrl.ToString();
        }

        public static string GetEmissionTypeFromDocKey(string documentKey)
        {
            // The position is counted from the end, so a leading "mdfe" or "cte" prefix does not
            // shift it; for a 44-character key this reads index 34.
            string value = GetValueFromString(documentKey, documentKey.Length - 10, 1);
            // An empty value maps to short.MinValue, which matches no case, so the label comes
            // back empty. A non-digit character makes Convert.ToInt16 throw.
            int intValue = !string.IsNullOrEmpty(value) ? Convert.ToInt16(value) : short.MinValue;

            // The prefix test is case-insensitive. Keys with neither prefix fall through to the
            // general table.
            if (documentKey.ToLower().StartsWith("mdfe"))
                return GetMDFeEmissionType(intValue);

            if (documentKey.ToLower().StartsWith("cte"))
                return GetCTeEmissionType(intValue);

            return GetEmissionType(intValue);
        }

        public static string GetMDFeEmissionType(int type)
        {
            switch (type)
            {
                case 1:
                    return "Normal";

                case 2:
                    return "Contingência";

                default:
                    break;
            }

            return string.Empty;
        }

        public static string GetEmissionType(int type)
        {
            switch (type)
            {
                case 1:
                    return "Normal";

                case 2:
                    return "FS";

                case 3:
                    return "SCAN";

                case 4:
                    return "DPEC/EPEC";

                case 5:
                    return "FS-DA";

                case 6:
                    return "SVC-AN";

                case 7:
                    return "SVC-RS";

                default:
                    break;
            }

            return string.Empty;
        }

        public static string GetCTeEmissionType(int type)
        {
            switch (type)
            {
                case 1:
                    return "Normal";

                case 2:
                    return "Offline";

                case 3:
                    return "SCAN";

                case 4:
                    return "EPEC";

                case 5:
                    return "FS-DA";

                case 7:
                    return "SVC-RS";

                case 8:
                    return "SVC-SP";

                default:
                    break;
            }

            return string.Empty;
        }

        public static string GetDocNumberFromDocKey(string documentKey)
        {
            // Nine characters ending ten before the end: for a 44-character key this is indices 25
            // to 33.
            return GetValueFromString(documentKey, documentKey.Length - 19, 9);
        }

        public static string GetSeriesFromDocKey(string documentKey)
        {
            // Three characters just before the number: indices 22 to 24 of a 44-character key.
            return GetValueFromString(documentKey, documentKey.Length - 22, 3);
        }

        public static string GetCNPJFromDocKey(string documentKey)
        {
            // Unlike the other readers, this one counts from the start of the key, at index 6 for
            // 14 characters.
            return GetValueFromString(documentKey, 6, 14);
        }

        private static string GetValueFromString(string source, int startIndex, int length)
        {
            try
            {
                // Substring throws when the range runs past either end. The catch turns that, or a
                // null source, into an empty string.
                return source.Substring(startIndex, length);
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Rescreve uma mensagem de alerta em javascript dentro da pagina
        /// </summary>
        /// <param name="msg">Mensagem do alerta na pagina</param>
        /// <returns></returns>
        public static string JavaScriptAlert(string msg)
        {
            return "<script>alert('" + msg + "');</script>";
        }

        /// <summary>
        /// Rescreve uma mensagem de alerta em javascript dentro da pagina, e fecha imediatamente o
        /// janela ao ser visualizada
        /// </summary>
        /// <param name="msg">Mensagem do alerta na pagina</param>
        /// <returns></returns>
        public static string JavaScriptAlertAndCloseWindow(string msg)
        {
            return "<script>alert('" + msg + "');window.close();</script>";
        }

        /// <summary>
        /// Returns false and queues a startup script that shows the alert and calls the page's
        /// closeWindow function. The "CloseWindowScript" key keeps the script from being registered
        /// twice for the same page type.
        /// </summary>
        public static bool ValidateSession(Page page)
        {
            if (page.Session["CurrentUser"] == null)
            {
                page.ClientScript.RegisterStartupScript(page.GetType(), "CloseWindowScript", ";alert('Sessão expirou! Efetue o login novamente.');closeWindow();", true);
                return false;
            }
            return true;
        }
    }
}
