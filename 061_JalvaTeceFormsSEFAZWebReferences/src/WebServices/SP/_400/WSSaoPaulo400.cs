/*
 * Builds and calls the São Paulo SEFAZ NF-e 4.00 SOAP clients, with one Get and one Call method
 * per operation: authorization, authorization result, protocol query, number nullification,
 * service status and event reception. Each Get method creates a client from WSParams (URL,
 * timeout, optional client certificate and proxy). It also rewrites process-wide
 * ServicePointManager settings for certificate validation and security protocols. Each Call method
 * gets its client from the matching Get and casts it back. It then sends the XML node named for
 * that operation, taken from SendXml, passes the reply through WSHelper.VerifyWSReturn and
 * disposes the client. ServicePointManager is shared state, so every Get affects every other HTTPS
 * request in the process, not only its own client.
 */
using JalvaTec.eForms.SEFAZ.WebReferences.Helper;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeSPAutorizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeSPConsulta400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeSPInutilizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeSPRecepcaoEvento400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeSPRetAutorizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeSPStatusServico400;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace JalvaTec.eForms.SEFAZ.WebReferences.WebServices.SP._400
{
    /// <summary>
    /// Overrides the WSDefault400 hooks. Each Get returns object to keep the base signature, so the
    /// paired Call must cast to the same client type its Get creates, or the cast throws
    /// InvalidCastException.
    /// </summary>
    class WSSaoPaulo400 : Default.WSDefault400
    {
        /// <summary>
        /// Backing field for Instance, filled on the first read of Instance.
        /// </summary>
        public static WSSaoPaulo400 _instance;

        public static WSSaoPaulo400 Instance
        {
            get
            {
                // Creates the instance on the first access; later reads return that same object.
                if (_instance == null)
                    _instance = new WSSaoPaulo400();

                return _instance;
            }
        }

        #region Envia o lote de NFe para a SEFAZ (varias NFes) (.asmx)

        /// <summary>
        /// Client for sending an NF-e batch. The setup below follows the same steps used by every
        /// Get method in this class.
        /// </summary>
        public override object GetWSAuthorize(WSParams wsParams)
        {
            NFeAutorizacao4 ws = new NFeAutorizacao4()
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            // With no certificate, the request goes out without a client certificate attached.
            if (wsParams.Certificate != null)
                ws.ClientCertificates.Add(wsParams.Certificate);

            // Assigns the process-wide callback and replaces any earlier one. A server certificate
            // is accepted only when SslPolicyErrors is None, so any chain or name error fails the
            // request.
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, ssl) => ssl == SslPolicyErrors.None;

            // Unless UseProxy is set, the client keeps its default proxy.
            if (wsParams.UseProxy)
                ws.Proxy = wsParams.Proxy;

            // Sets SSL3 alone first. This is the final value only when the ValidDotVersion check
            // below is false.
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            // When true, this overwrites the value from the previous step with a combined mask.
            // Example: UseSSL3 true gives Ssl3|Tls|Tls11|Tls12|12288, while UseSSL3 false gives
            // Tls|Tls11|Tls12|12288, since the zero cast adds no flag. If both conditions are
            // false, SecurityProtocol keeps whatever value it already had.
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288;
            
            // The caller owns the returned client and must dispose it; the Call methods do this
            // with using.
            return ws;
        }

        public override string CallWSAuthorize(WSParams wsParams)
        {
            // The using block disposes the client after the single call, also when the call
            // throws.
            using (NFeAutorizacao4 ws = (NFeAutorizacao4)GetWSAuthorize(wsParams))
            {
                // With CompactSend, the whole SendXml string goes to the zip operation unchanged.
                // Otherwise only the enviNFe node is extracted and sent.
                if (wsParams.CompactSend)
                    return WSHelper.VerifyWSReturn(ws.nfeAutorizacaoLoteZip(wsParams.SendXml));

                return WSHelper.VerifyWSReturn(ws.nfeAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "enviNFe")));
            }
        }

        #endregion

        #region Lote de consulta das NFes enviadas (.asmx)

        /// <summary>
        /// Client for querying the result of a previously sent batch; it is configured with the
        /// same steps as GetWSAuthorize.
        /// </summary>
        public override object GetWSRetAuthorize(WSParams wsParams)
        {
            NFeRetAutorizacao4 ws = new NFeRetAutorizacao4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            if (wsParams.Certificate != null)
                ws.ClientCertificates.Add(wsParams.Certificate);

            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, ssl) => ssl == SslPolicyErrors.None;

            if (wsParams.UseProxy)
                ws.Proxy = wsParams.Proxy;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288;

            return ws;
        }

        public override string CallWSRetAuthorize(WSParams wsParams)
        {
            using (NFeRetAutorizacao4 ws = (NFeRetAutorizacao4)GetWSRetAuthorize(wsParams))
            {
                // Sends the consReciNFe node from SendXml to nfeRetAutorizacaoLote.
                return WSHelper.VerifyWSReturn(ws.nfeRetAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "consReciNFe")));
            }
        }

        #endregion

        #region Consulta o emissão da NFe de duas formas distintas (.asmx)

        /// <summary>
        /// Builds the same NFeAutorizacao4 client as GetWSAuthorize, with identical settings.
        /// </summary>
        public override object GetWSReceipt(WSParams wsParams)
        {
            NFeAutorizacao4 ws = new NFeAutorizacao4()
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            if (wsParams.Certificate != null)
                ws.ClientCertificates.Add(wsParams.Certificate);

            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, ssl) => ssl == SslPolicyErrors.None;

            if (wsParams.UseProxy)
                ws.Proxy = wsParams.Proxy;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288;

            return ws;
        }

        public override string CallWSReceipt(WSParams wsParams)
        {
            using (NFeAutorizacao4 ws = (NFeAutorizacao4)GetWSReceipt(wsParams))
            {
                // Unlike CallWSAuthorize, this has no CompactSend branch, so the enviNFe node is
                // always sent through the uncompressed operation.
                return WSHelper.VerifyWSReturn(ws.nfeAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "enviNFe")));
            }
        }

        /// <summary>
        /// Same client and settings as GetWSRetAuthorize. Here the proxy is set before the
        /// validation callback; both are independent assignments, so the order does not change the
        /// result.
        /// </summary>
        public override object GetWSRetReceipt(WSParams wsParams)
        {
            NFeRetAutorizacao4 ws = new NFeRetAutorizacao4()
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            if (wsParams.Certificate != null)
                ws.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                ws.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, ssl) => ssl == SslPolicyErrors.None;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288;

            return ws;
        }

        public override string CallWSRetReceipt(WSParams wsParams)
        {
            using (NFeRetAutorizacao4 ws = (NFeRetAutorizacao4)GetWSRetReceipt(wsParams))
            {
                // Sends the same request as CallWSRetAuthorize: the consReciNFe node to
                // nfeRetAutorizacaoLote.
                return WSHelper.VerifyWSReturn(ws.nfeRetAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "consReciNFe")));
            }
        }

        #endregion

        #region Consulta o protocolo das NFe enviadas (.asmx)

        /// <summary>
        /// Client for querying the protocol status of a single NF-e.
        /// </summary>
        public override object GetWSConsult(WSParams wsParams)
        {
            NFeConsultaProtocolo4 ws = new NFeConsultaProtocolo4()
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            if (wsParams.Certificate != null)
                ws.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                ws.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, ssl) => ssl == SslPolicyErrors.None;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288;

            return ws;
        }

        public override string CallWSConsult(WSParams wsParams)
        {
            using (NFeConsultaProtocolo4 ws = (NFeConsultaProtocolo4)GetWSConsult(wsParams))
            {
                // Sends the consSitNFe node from SendXml to nfeConsultaNF.
                return WSHelper.VerifyWSReturn(ws.nfeConsultaNF(WSHelper.GetXmlNode(wsParams.SendXml, "consSitNFe")));
            }
        }

        #endregion

        #region Inutiliza numeração das NFe (.asmx)

        /// <summary>
        /// Client for the number nullification service, set up with the same steps as the other Get
        /// methods.
        /// </summary>
        public override object GetWSNullify(WSParams wsParams)
        {
            NFeInutilizacao4 ws = new NFeInutilizacao4()
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            if (wsParams.Certificate != null)
                ws.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                ws.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, ssl) => ssl == SslPolicyErrors.None;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288;

            return ws;
        }

        public override string CallWSNullify(WSParams wsParams)
        {
            using (NFeInutilizacao4 ws = (NFeInutilizacao4)GetWSNullify(wsParams))
            {
                // Sends the inutNFe node from SendXml to nfeInutilizacaoNF.
                return WSHelper.VerifyWSReturn(ws.nfeInutilizacaoNF(WSHelper.GetXmlNode(wsParams.SendXml, "inutNFe")));
            }
        }

        #endregion

        #region Verifica status do serviço do SEFAZ (.asmx)

        /// <summary>
        /// Client for the service status check.
        /// </summary>
        public override object GetWSServiceStatus(WSParams wsParams)
        {
            NFeStatusServico4 ws = new NFeStatusServico4()
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            if (wsParams.Certificate != null)
                ws.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                ws.Proxy = wsParams.Proxy;

            // Like every Get, this rewrites global settings, so requests started elsewhere in the
            // process use them too.
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, ssl) => ssl == SslPolicyErrors.None;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288;

            return ws;
        }

        public override string CallWSServiceStatus(WSParams wsParams)
        {
            using (NFeStatusServico4 ws = (NFeStatusServico4)GetWSServiceStatus(wsParams))
            {
                // Sends the consStatServ node from SendXml to nfeStatusServicoNF.
                return WSHelper.VerifyWSReturn(ws.nfeStatusServicoNF(WSHelper.GetXmlNode(wsParams.SendXml, "consStatServ")));
            }
        }

        #endregion

        #region Envia o evento para a SEFAZ (.asmx)

        /// <summary>
        /// Client for sending events about an NF-e.
        /// </summary>
        public override object GetWSEventReceipt(WSParams wsParams)
        {
            NFeRecepcaoEvento4 ws = new NFeRecepcaoEvento4()
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            if (wsParams.Certificate != null)
                ws.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                ws.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, ssl) => ssl == SslPolicyErrors.None;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288;

            return ws;
        }

        public override string CallWSEventReceipt(WSParams wsParams)
        {
            using (NFeRecepcaoEvento4 ws = (NFeRecepcaoEvento4)GetWSEventReceipt(wsParams))
            {
                // Sends the envEvento node to nfeRecepcaoEvento. No exception is caught, so
                // failures in setup or in the SOAP call reach the caller after the client is
                // disposed.
                return WSHelper.VerifyWSReturn(ws.nfeRecepcaoEvento(WSHelper.GetXmlNode(wsParams.SendXml, "envEvento")));
            }
        }

        #endregion
    }
}
