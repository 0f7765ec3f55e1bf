using System;
using JalvaTec.Services.Business.Log;

using JalvaTec.Services.Business.Config;
using JalvaTec.Util;
using JalvaTec.Services.DAO.Core;
using System.Net;
using JalvaTec.Services.Manager;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Classe criada para aplicar as configurações do Proxy
    /// </summary>
    public sealed class ProxyManager
    {
        #region Atributos
        /// <summary>
        /// All state is static and shared by every caller in the process.
        /// </summary>
        private static ConfigProxyVO _proxyVO;
        private static IConfigService service;
        #endregion

        #region Propriedades
        public static bool UseProxy { get; private set; }

        public static IWebProxy Proxy { get; private set; }

        public static string ConfigProxyXml { get; private set; }
        #endregion

        #region Métodos
        public static void LoadProxySettings()
        {
            service = (IConfigService)ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Config);
           
            _proxyVO = service.GetConfig<ConfigProxyVO>(ParametersType.ParametersProxy);

            // When no proxy configuration is stored, the earlier values, including UseProxy, stay
            // as they were.
            if (_proxyVO != null)
            {
                ConfigProxyXml = _proxyVO.Serialize();
                UseProxy = _proxyVO.UsesProxyServer;
            }

            // When UseProxy is false, an existing Proxy is not cleared.
            if (UseProxy)
            {
                Proxy = null;
                Proxy = GetProxy();
            }
        }

        private static IWebProxy GetProxy()
        {
            // The proxy is built when none exists. A reload clears it first, so the current
            // address and credentials are applied.
            if (Proxy == null)
            {
                //Carrega as informações de endereço e porta
                string address = _proxyVO.Address
                    + ( string.IsNullOrEmpty( _proxyVO.Port ) ? "" : ":" + _proxyVO.Port.Trim() );

                //Cria a classe utilizada para ser o proxy do webservice
                Proxy = new WebProxy(address, false);

                //Verifica se deve utilizar as credenciais do Proxy
                if (_proxyVO.UsesProxyAutentication)
                {
                    NetworkCredential credential = new NetworkCredential( _proxyVO.UserName, _proxyVO.Password, _proxyVO.Domain );
                    Proxy.Credentials = credential;
                }
            }

            return Proxy;
        }
        #endregion
    }
}
