/*
 * Provides the consultation, nullification and service-status clients for these 3.10 endpoints by
 * overriding WSDefault. Each Get method builds a proxy from WSParams (URL, timeout, optional
 * client certificate and proxy) and sets the static ServicePointManager options. When
 * UseSOAPHeader is set, it also attaches an nfeCabecMsg header. Each matching Call method casts
 * that result back to its proxy type, sends one named node of SendXml, and returns the reply as
 * checked by WSHelper.VerifyWSReturn. The shared object comes from the lazily filled Instance
 * property.
 */
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services.Protocols;
using JalvaTec.eForms.SEFAZ.WebReferences.Helper;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeBAConsulta310;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeBAInutilizacao310;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeBAStatusServico310;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.Default;

namespace JalvaTec.eForms.SEFAZ.WebReferences.WebServices.BA._310
{
    internal class WSBahia310 : WSDefault
    {
        public static WSBahia310 _instance;

        public static WSBahia310 Instance
        {
            // The object is built on the first read and the same one is returned afterwards,
            // unless _instance has been assigned somewhere else.
            get { return _instance ?? (_instance = new WSBahia310()); }
        }

        #region Sobrescrita dos métodos da classe WSDefault
        #region Métodos de Consulta

        /// <summary>
        /// Método para obter as informações do WebService de Consulta da NFe.
        /// </summary>
        /// <param name="wsParams">Instância do objeto da classe WSParams</param>
        /// <returns></returns>
        public override object GetWSConsult(WSParams wsParams)
        {
            var wsConsultBA = new NfeConsulta();

            wsConsultBA.Url = wsParams.Url;
            wsConsultBA.Timeout = wsParams.TimeOut;
            // Without a certificate the request carries no client certificate; the cast expects
            // Certificate to hold an X509Certificate or a subclass of it.
            if (wsParams.Certificate != null)
                wsConsultBA.ClientCertificates.Add((X509Certificate) wsParams.Certificate);
            // When UseProxy is false, the client's Proxy property is left at its default.
            if (wsParams.UseProxy)
                wsConsultBA.Proxy = wsParams.Proxy;

            // These are static ServicePointManager settings. Clearing the callback drops any
            // custom server-certificate check, and the protocol chosen here stays in force for all
            // later requests in the process until it is changed again.
            ServicePointManager.ServerCertificateValidationCallback = null;
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            // If ValidDotVersion returns true, this overrides the Ssl3 assignment above with an
            // integer picked by UseSSL3, so Ssl3 alone remains only when ValidDotVersion is false.
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType) (wsParams.UseSSL3 ? 16368 : 16320);

            // With UseSOAPHeader false, nfeCabecMsgValue is left unset on the proxy.
            if (wsParams.UseSOAPHeader)
            {
                // The type is qualified because several imported service namespaces each define
                // their own nfeCabecMsg, so the unqualified name would be ambiguous.
                var nfeCabec = new NFeBAConsulta310.nfeCabecMsg();
                // cUF is Uf converted with ToString, and versaoDados is Version copied unchanged.
                nfeCabec.cUF = wsParams.Uf.ToString();
                nfeCabec.versaoDados = wsParams.Version;
                wsConsultBA.nfeCabecMsgValue = nfeCabec;
            }

            return wsConsultBA;
        }

        /// <summary>
        /// Método para chamar o WebService de Consulta da NFe.
        /// </summary>
        /// <param name="wsParams">Instância da classe WSParams</param>
        /// <returns>System.String</returns>
        public override string CallWSConsult(WSParams wsParams)
        {
            // Casting back to NfeConsulta ties this method to GetWSConsult returning that exact
            // proxy type; the using block disposes it after the call returns or throws.
            var wsConsultaBA = (NfeConsulta) GetWSConsult(wsParams);
            using (wsConsultaBA)
            {
                // Only the consSitNFe element picked out of SendXml by WSHelper.GetXmlNode is
                // sent, and the raw reply becomes the returned string through
                // WSHelper.VerifyWSReturn.
                return WSHelper.VerifyWSReturn(wsConsultaBA.nfeConsultaNF(WSHelper.GetXmlNode(wsParams.SendXml, "consSitNFe")));
            }
        }

        #endregion

        #region Métodos de Inutilização

        /// <summary>
        /// Método para obter as informações do WebService de Inutilização da NFe.
        /// </summary>
        /// <param name="wsParams">Instância do objeto da classe WSParams</param>
        /// <returns></returns>
        public override object GetWSNullify(WSParams wsParams)
        {
            // Uses the same setup sequence as GetWSConsult, applied to the NfeInutilizacao proxy.
            var wsNullifyBA = new NfeInutilizacao();

            wsNullifyBA.Url = wsParams.Url;
            wsNullifyBA.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                wsNullifyBA.ClientCertificates.Add((X509Certificate) wsParams.Certificate);
            if (wsParams.UseProxy)
                wsNullifyBA.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback = null;
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType) (wsParams.UseSSL3 ? 16368 : 16320);

            if (wsParams.UseSOAPHeader)
            {
                // The header comes from the nullification service's own namespace, matching the
                // proxy it is attached to.
                var nfeCabec = new NFeBAInutilizacao310.nfeCabecMsg();
                nfeCabec.cUF = wsParams.Uf.ToString();
                nfeCabec.versaoDados = wsParams.Version;
                wsNullifyBA.nfeCabecMsgValue = nfeCabec;
            }

            return wsNullifyBA;
        }

        /// <summary>
        /// Método para chamar o WebService de Inutilização da NFe.
        /// </summary>
        /// <param name="wsParams">Instância da classe WSParams</param>
        /// <returns>System.String</returns>
        public override string CallWSNullify(WSParams wsParams)
        {
            // Sends the inutNFe node; disposal and reply checking follow the same pattern as
            // CallWSConsult.
            var wsNullifyBA = (NfeInutilizacao) GetWSNullify(wsParams);
            using (wsNullifyBA)
            {
                return WSHelper.VerifyWSReturn(wsNullifyBA.nfeInutilizacaoNF(WSHelper.GetXmlNode(wsParams.SendXml, "inutNFe")));
            }
        }

        #endregion

        #region Métodos de Status do Serviço

        /// <summary>
        /// Método para chamar o WebService de Status do Serviço da NFe.
        /// </summary>
        /// <param name="wsParams">Instância da classe WSParams</param>
        /// <returns>System.Object</returns>
        public override object GetWSServiceStatus(WSParams wsParams)
        {
            // Uses the same configuration again for the NfeStatusServico proxy. The static
            // ServicePointManager changes happen on every call, even when the proxy is only being
            // built and not yet used.
            var wsServiceStatusBA = new NfeStatusServico();

            wsServiceStatusBA.Url = wsParams.Url;
            wsServiceStatusBA.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                wsServiceStatusBA.ClientCertificates.Add((X509Certificate) wsParams.Certificate);
            if (wsParams.UseProxy)
                wsServiceStatusBA.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback = null;
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType) (wsParams.UseSSL3 ? 16368 : 16320);

            if (wsParams.UseSOAPHeader)
            {
                var nfeCabec = new NFeBAStatusServico310.nfeCabecMsg();
                nfeCabec.cUF = wsParams.Uf.ToString();
                nfeCabec.versaoDados = wsParams.Version;
                wsServiceStatusBA.nfeCabecMsgValue = nfeCabec;
            }

            return wsServiceStatusBA;
        }

        /// <summary>
        /// Faz chamada ao WS de Status do Serviços da NFe.
        /// </summary>
        /// <param name="wsParams">Parâmetros.</param>
        /// <returns>Objeto com o retorno do WS de Status do Serviço da NFe do Estado de BA.</returns>
        public override string CallWSServiceStatus(WSParams wsParams)
        {
            var wsServiceStatus = (NfeStatusServico) GetWSServiceStatus(wsParams);
            using (wsServiceStatus)
            {
                // consStatServ is the element taken from SendXml for the status request.
                return WSHelper.VerifyWSReturn(wsServiceStatus.nfeStatusServicoNF(WSHelper.GetXmlNode(wsParams.SendXml, "consStatServ")));
            }
        }

        #endregion
        #endregion
    }
}
