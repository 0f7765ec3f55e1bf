/*
 * Reads proxy settings from the cached general settings into a static flag and web proxy.
 * LoadProxySettings must run first: it sets UseProxy and, when enabled, gets Proxy from GetProxy,
 * which builds it once and keeps it in the static property.
 */
using System;
using System.Net;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;

namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    public class ProxyHelper
    {
        public static bool UseProxy { get; private set; }
        public static IWebProxy Proxy { get; private set; }

        /// <summary>
        /// Carrega as configurações de proxy
        /// </summary>
        public static void LoadProxySettings()
        {
            UseProxy = GeneralSettingsCache.ProxyConfig.XmlObject.UsesProxyServer;

            // When the proxy is disabled, Proxy is left unchanged and keeps any value it already
            // had.
            if (GeneralSettingsCache.ProxyConfig.XmlObject.UsesProxyServer)
                Proxy = GetProxy();
        }

        /// <summary>
        /// Realiza a construção do objeto de proxy a partir das configurações da base de dados.
        /// </summary>
        /// <returns></returns>
        private static IWebProxy GetProxy()
        {
            // Once Proxy is set it is returned as is, so later settings are not applied to it.
            if (Proxy == null)
            {
                // Address "host" with Port " 8080 " gives "host:8080"; an empty port gives just
                // "host".
                string proxyStr = GeneralSettingsCache.ProxyConfig.XmlObject.Address + (String.IsNullOrEmpty(GeneralSettingsCache.ProxyConfig.XmlObject.Port) ? "" : ":" + GeneralSettingsCache.ProxyConfig.XmlObject.Port.Trim());

                // False means local addresses are not bypassed.
                Proxy = new WebProxy(proxyStr, false);

                if (GeneralSettingsCache.ProxyConfig.XmlObject.UsesProxyAutentication)
                {
                    NetworkCredential proxyCrendentials = new NetworkCredential(GeneralSettingsCache.ProxyConfig.XmlObject.UserName,
                                                                                GeneralSettingsCache.ProxyConfig.XmlObject.Password,
                                                                                GeneralSettingsCache.ProxyConfig.XmlObject.Domain);
                    Proxy.Credentials = proxyCrendentials;
                }
            }

            return Proxy;
        }
    }
}
