/*
 * Builds configured client objects for the AD-e status, send, consult and return web services,
 * plus the XML request bodies for the consult and return calls. Each Get method creates the client
 * and picks the production or homologation URL from GeneralSettings. It throws if that URL is
 * empty, then applies the shared timeout, and the proxy when ProxyManager says to use one. The two
 * XML builders join the HelperXml.XMLFileDefinition prefix, the configured version and the
 * caller's CNPJ and receipt protocol into a single string. ADeStatusManager uses GetStatus for its
 * polling.
 */
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.ConsultaADe;
using System;
using System.Text;

namespace JalvaTec.eForms.Services.Business.ADe
{
    public class WSADeManager
    {
        /// <summary>
        /// The URL check runs before Url is assigned. An empty or null URL for the chosen
        /// environment throws a plain Exception saying the status service is not registered, and
        /// the client object already created is discarded.
        /// </summary>
        public static StatusServico GetStatus(bool production)
        {
            StatusServico ws = new StatusServico();
            if ((production && string.IsNullOrEmpty(GeneralSettings.Instance.ADeConfig.WebServicesProduction.StatusUrl)) ||
                (!production && string.IsNullOrEmpty(GeneralSettings.Instance.ADeConfig.WebServicesHomolog.StatusUrl)))
            {
                throw new Exception("O processamento foi interrompido pois o WebService de status do AD-e não está cadastrado.");
            }
            ws.Url = production ?
                GeneralSettings.Instance.ADeConfig.WebServicesProduction.StatusUrl :
                GeneralSettings.Instance.ADeConfig.WebServicesHomolog.StatusUrl;
            // The timeout comes from the single WSTimeOut setting, which all four clients share.
            ws.Timeout = GeneralSettings.Instance.WSTimeOut;
            if (ProxyManager.UseProxy)
                ws.Proxy = ProxyManager.Proxy;
            return ws;
        }

        /// <summary>
        /// Follows the same steps as GetStatus but uses SendUrl, and its exception names the send
        /// service.
        /// </summary>
        public static EnviADe GetEnvio(bool production)
        {
            EnviADe ws = new EnviADe();
            if ((production && string.IsNullOrEmpty(GeneralSettings.Instance.ADeConfig.WebServicesProduction.SendUrl)) ||
               (!production && string.IsNullOrEmpty(GeneralSettings.Instance.ADeConfig.WebServicesHomolog.SendUrl)))
            {
                throw new Exception("O processamento foi interrompido pois o WebService de envio do AD-e não está cadastrado.");
            }
            ws.Url = production ?
                GeneralSettings.Instance.ADeConfig.WebServicesProduction.SendUrl :
                GeneralSettings.Instance.ADeConfig.WebServicesHomolog.SendUrl;
            ws.Timeout = GeneralSettings.Instance.WSTimeOut;
            if (ProxyManager.UseProxy)
                ws.Proxy = ProxyManager.Proxy;
            return ws;
        }

        /// <summary>
        /// Follows the same steps as GetStatus but uses ConsultUrl, and its exception names the
        /// consult service.
        /// </summary>
        public static ConsultaProc GetConsulta(bool production)
        {
            ConsultaProc ws = new ConsultaProc();
            if ((production && string.IsNullOrEmpty(GeneralSettings.Instance.ADeConfig.WebServicesProduction.ConsultUrl)) ||
               (!production && string.IsNullOrEmpty(GeneralSettings.Instance.ADeConfig.WebServicesHomolog.ConsultUrl)))
            {
                throw new Exception("O processamento foi interrompido pois o WebService de consulta do AD-e não está cadastrado.");
            }
            ws.Url = production ?
                GeneralSettings.Instance.ADeConfig.WebServicesProduction.ConsultUrl :
                GeneralSettings.Instance.ADeConfig.WebServicesHomolog.ConsultUrl;
            ws.Timeout = GeneralSettings.Instance.WSTimeOut;
            if (ProxyManager.UseProxy)
                ws.Proxy = ProxyManager.Proxy;
            return ws;
        }

        /// <summary>
        /// Follows the same steps as GetStatus but uses ReturnUrl, and its exception names the
        /// return service.
        /// </summary>
        public static RetADe GetRetorno(bool production)
        {
            RetADe ws = new RetADe();
            if ((production && string.IsNullOrEmpty(GeneralSettings.Instance.ADeConfig.WebServicesProduction.ReturnUrl)) ||
               (!production && string.IsNullOrEmpty(GeneralSettings.Instance.ADeConfig.WebServicesHomolog.ReturnUrl)))
            {
                throw new Exception("O processamento foi interrompido pois o WebService de retorno do AD-e não está cadastrado.");
            }
            ws.Url = production ?
                GeneralSettings.Instance.ADeConfig.WebServicesProduction.ReturnUrl :
                GeneralSettings.Instance.ADeConfig.WebServicesHomolog.ReturnUrl;
            ws.Timeout = GeneralSettings.Instance.WSTimeOut;
            if (ProxyManager.UseProxy)
                ws.Proxy = ProxyManager.Proxy;
            return ws;
        }

        /// <summary>
        /// CNPJEmit and protReceb are inserted verbatim between the tags. For example, with
        /// production true, ConsultVersion "1.00", CNPJ "X" and protocol "Y", the result is the
        /// prefix followed by &lt;ConsADe
        /// versao="1.00"&gt;&lt;infConsADe&gt;&lt;CNPJEmi&gt;X&lt;/CNPJEmi&gt;&lt;ProtReceb&gt;Y&lt;/ProtReceb&gt;&lt;/infConsADe&gt;&lt;/ConsADe&gt;.
        /// </summary>
        public static string GetPedConsultXml(bool production, string CNPJEmit, string protReceb)
        {
            // Seeding the builder with HelperXml.XMLFileDefinition puts that prefix before the
            // root element.
            StringBuilder sbXml = new StringBuilder(HelperXml.XMLFileDefinition);
            sbXml.Append(@"<ConsADe versao=""")
                .Append(production ? GeneralSettings.Instance.ADeConfig.WebServicesProduction.ConsultVersion : GeneralSettings.Instance.ADeConfig.WebServicesHomolog.ConsultVersion)
                .Append(@"""><infConsADe><CNPJEmi>")
                .Append(CNPJEmit)
                .Append(@"</CNPJEmi><ProtReceb>")
                .Append(protReceb)
                .Append(@"</ProtReceb></infConsADe></ConsADe>");
            return sbXml.ToString();
        }

        /// <summary>
        /// Unlike GetPedConsultXml, the root element is RetADe with a default xmlns attribute, the
        /// inner element is infRetADe, and the version comes from ReturnVersion.
        /// </summary>
        public static string GetPedReturnXml(bool production, string CNPJEmit, string protReceb)
        {
            StringBuilder sbXml = new StringBuilder(HelperXml.XMLFileDefinition);
            sbXml.Append(@"<RetADe versao=""")
                .Append(production ? GeneralSettings.Instance.ADeConfig.WebServicesProduction.ReturnVersion : GeneralSettings.Instance.ADeConfig.WebServicesHomolog.ReturnVersion)
                .Append(@""" xmlns=""http://www.auditoreletronico.srv.br/ade"" ><infRetADe><CNPJEmi>")
                .Append(CNPJEmit)
                .Append(@"</CNPJEmi><ProtReceb>")
                .Append(protReceb)
                .Append(@"</ProtReceb></infRetADe></RetADe>");
            return sbXml.ToString();
        }
    }
}
