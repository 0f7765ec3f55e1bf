/*
 * Creates and calls the generated SOAP clients for the NF-e 4.00 operations handled by this class:
 * authorization, authorization result, protocol consultation, nfeInutilizacaoNF, service status
 * and event reception. Each operation has a pair of methods. A GetWS method builds the client from
 * a WSParams (URL, timeout, optional client certificate, optional proxy) and sets process-wide TLS
 * options. The matching CallWS method runs that client, disposes it and returns the reply. The
 * request travels in SendXml and, in most paths, is narrowed by WSHelper.GetXmlNode to a fixed
 * root element before sending. Every reply is passed through WSHelper.VerifyWSReturn, and one
 * shared instance is handed out through Instance.
 */
using JalvaTec.eForms.SEFAZ.WebReferences.Helper;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeSVANAutorizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeSVANConsulta400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeSVANInutilizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeSVANRecepcaoEvento400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeSVANRetAutorizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeSVANStatusServico400;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using System.Net;
using System.Net.Security;

namespace JalvaTec.eForms.SEFAZ.WebReferences.WebServices.SVAN
{
    /// <summary>
    /// Overrides each abstract operation of WSDefault400 and adds no instance fields. The only
    /// state that carries between calls is the static ServicePointManager configuration that the
    /// GetWS methods change.
    /// </summary>
    internal class WSVirtualAmbienteNacioal400 : Default.WSDefault400
    {
        /// <summary>
        /// This protocol flag is written as a cast integer rather than a named enum member. It is
        /// always part of the combined set that the GetWS methods assign when
        /// WSHelper.ValidDotVersion returns true.
        /// </summary>
        private const SecurityProtocolType Tls13 = (SecurityProtocolType) 12288;

        /// <summary>
        /// Backing field for Instance, which stays null until Instance is first read. Because the
        /// field is public, other code can read or replace it directly, without going through the
        /// lazy creation.
        /// </summary>
        public static WSVirtualAmbienteNacioal400 _instance;

        /// <summary>
        /// Uses a null-coalescing assignment, so the first read creates the object and later reads
        /// return that same object.
        /// </summary>
        public static WSVirtualAmbienteNacioal400 Instance
        {
            get
            {
                return _instance ?? (_instance = new WSVirtualAmbienteNacioal400());
            }
        }

        #region Abstract methods

        /// <summary>
        /// Returns the authorization client typed as object to match the abstract signature, and
        /// CallWSAuthorize casts it back to NFeAutorizacao4. Whoever receives the client owns it
        /// and has to dispose it.
        /// </summary>
        public override object GetWSAuthorize(WSParams wsParams)
        {
            NFeAutorizacao4 nfeAutorizacao = new NFeAutorizacao4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            // When no certificate is supplied, the client is left without one and is still
            // returned.
            if (wsParams.Certificate != null)
                nfeAutorizacao.ClientCertificates.Add(wsParams.Certificate);

            // ServicePointManager properties are static. Clearing the callback here and assigning
            // SecurityProtocol below therefore affect every later HTTPS connection in the
            // application domain, not just this client. With the callback null, server
            // certificates go through the default validation.
            ServicePointManager.ServerCertificateValidationCallback = null;

            if (wsParams.UseProxy)
                nfeAutorizacao.Proxy = wsParams.Proxy;

            // On its own, this step leaves only Ssl3 enabled. When ValidDotVersion returns true,
            // the next statement overwrites it. When neither condition holds, SecurityProtocol
            // keeps whatever value it already had.
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            // Builds the protocol set by OR-ing flags together. With UseSSL3 true, the result is
            // Tls13|Tls12|Tls11|Tls|Ssl3. With UseSSL3 false, (SecurityProtocolType)0 adds no bit,
            // so the result is Tls13|Tls12|Tls11|Tls.
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = Tls13 |
                                                       SecurityProtocolType.Tls12 |
                                                       SecurityProtocolType.Tls11 |
                                                       SecurityProtocolType.Tls |
                                                       (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0);

            return nfeAutorizacao;
        }

        /// <summary>
        /// The using block disposes the client once the web method returns or throws. The cast is
        /// valid only because GetWSAuthorize builds an NFeAutorizacao4.
        /// </summary>
        public override string CallWSAuthorize(WSParams wsParams)
        {
            using (NFeAutorizacao4 nfeAutorizacao = (NFeAutorizacao4) GetWSAuthorize(wsParams))
            {
                // With CompactSend set, the whole SendXml goes unchanged to the zip operation.
                // Otherwise, only the enviNFe node extracted from SendXml is sent, through the
                // plain operation.
                if (wsParams.CompactSend)
                    return WSHelper.VerifyWSReturn(nfeAutorizacao.nfeAutorizacaoLoteZip(wsParams.SendXml));

                return WSHelper.VerifyWSReturn(
                    nfeAutorizacao.nfeAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "enviNFe")));
            }
        }

        /// <summary>
        /// Same setup steps as GetWSAuthorize, but it builds an NFeRetAutorizacao4.
        /// CallWSRetAuthorize casts the result back to that type and disposes it.
        /// </summary>
        public override object GetWSRetAuthorize(WSParams wsParams)
        {
            NFeRetAutorizacao4 nfeRetAutorizacao = new NFeRetAutorizacao4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            if (wsParams.Certificate != null)
                nfeRetAutorizacao.ClientCertificates.Add(wsParams.Certificate);

            ServicePointManager.ServerCertificateValidationCallback = null;

            if (wsParams.UseProxy)
                nfeRetAutorizacao.Proxy = wsParams.Proxy;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = Tls13 |
                                                       SecurityProtocolType.Tls12 |
                                                       SecurityProtocolType.Tls11 |
                                                       SecurityProtocolType.Tls |
                                                       (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0);

            return nfeRetAutorizacao;
        }

        /// <summary>
        /// SendXml must contain a consReciNFe element, because only the node that GetXmlNode
        /// returns for that name is sent.
        /// </summary>
        public override string CallWSRetAuthorize(WSParams wsParams)
        {
            using (NFeRetAutorizacao4 nfeRetAutorizacao = (NFeRetAutorizacao4) GetWSRetAuthorize(wsParams))
            {
                return
                    WSHelper.VerifyWSReturn(
                        nfeRetAutorizacao.nfeRetAutorizacaoLote(
                            WSHelper.GetXmlNode(wsParams.SendXml, "consReciNFe")));
            }
        }

        /// <summary>
        /// Builds the same client type, with the same settings, as GetWSAuthorize. The two differ
        /// only in how the Call methods use the client.
        /// </summary>
        public override object GetWSReceipt(WSParams wsParams)
        {
            NFeAutorizacao4 nfeAutorizacao = new NFeAutorizacao4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            if (wsParams.Certificate != null)
                nfeAutorizacao.ClientCertificates.Add(wsParams.Certificate);

            ServicePointManager.ServerCertificateValidationCallback = null;

            if (wsParams.UseProxy)
                nfeAutorizacao.Proxy = wsParams.Proxy;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = Tls13 |
                                                       SecurityProtocolType.Tls12 |
                                                       SecurityProtocolType.Tls11 |
                                                       SecurityProtocolType.Tls |
                                                       (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0);

            return nfeAutorizacao;
        }

        /// <summary>
        /// Unlike CallWSAuthorize, this path ignores CompactSend and always sends the extracted
        /// enviNFe node through nfeAutorizacaoLote.
        /// </summary>
        public override string CallWSReceipt(WSParams wsParams)
        {
            using (NFeAutorizacao4 nfeAutorizacao = (NFeAutorizacao4) GetWSReceipt(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeAutorizacao.nfeAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "enviNFe")));
            }
        }

        /// <summary>
        /// Mirrors GetWSRetAuthorize. Here the proxy is assigned before the callback is cleared;
        /// the two settings do not depend on each other, so the order does not change the result.
        /// </summary>
        public override object GetWSRetReceipt(WSParams wsParams)
        {
            NFeRetAutorizacao4 nfeRetAutorizacao = new NFeRetAutorizacao4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            if (wsParams.Certificate != null)
                nfeRetAutorizacao.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                nfeRetAutorizacao.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback = null;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = Tls13 |
                                                       SecurityProtocolType.Tls12 |
                                                       SecurityProtocolType.Tls11 |
                                                       SecurityProtocolType.Tls |
                                                       (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0);

            return nfeRetAutorizacao;
        }

        /// <summary>
        /// Calls the same nfeRetAutorizacaoLote operation with the same consReciNFe node as
        /// CallWSRetAuthorize, so for the same input the two send the same request.
        /// </summary>
        public override string CallWSRetReceipt(WSParams wsParams)
        {
            using (NFeRetAutorizacao4 nfeRetAutorizacao = (NFeRetAutorizacao4) GetWSRetReceipt(wsParams))
            {
                return
                    WSHelper.VerifyWSReturn(
                        nfeRetAutorizacao.nfeRetAutorizacaoLote(
                            WSHelper.GetXmlNode(wsParams.SendXml, "consReciNFe")));
            }
        }

        /// <summary>
        /// Builds the consultation client with the usual URL, timeout, certificate and proxy steps.
        /// Its TLS and callback changes remain in effect after it returns.
        /// </summary>
        public override object GetWSConsult(WSParams wsParams)
        {
            NFeConsultaProtocolo4 nfeConsultaProtocolo = new NFeConsultaProtocolo4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            if (wsParams.Certificate != null)
                nfeConsultaProtocolo.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                nfeConsultaProtocolo.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback = null;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = Tls13 |
                                                       SecurityProtocolType.Tls12 |
                                                       SecurityProtocolType.Tls11 |
                                                       SecurityProtocolType.Tls |
                                                       (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0);

            return nfeConsultaProtocolo;
        }

        /// <summary>
        /// Sends the consSitNFe node from SendXml to nfeConsultaNF and returns the checked reply.
        /// </summary>
        public override string CallWSConsult(WSParams wsParams)
        {
            using (NFeConsultaProtocolo4 nfeConsultaProtocolo = (NFeConsultaProtocolo4) GetWSConsult(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeConsultaProtocolo.nfeConsultaNF(WSHelper.GetXmlNode(wsParams.SendXml, "consSitNFe")));
            }
        }

        /// <summary>
        /// Builds an NFeInutilizacao4 using the same sequence of certificate, proxy, callback and
        /// protocol steps as the other GetWS methods.
        /// </summary>
        public override object GetWSNullify(WSParams wsParams)
        {
            NFeInutilizacao4 nfeInutilizacao = new NFeInutilizacao4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            if (wsParams.Certificate != null)
                nfeInutilizacao.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                nfeInutilizacao.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback = null;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = Tls13 |
                                                       SecurityProtocolType.Tls12 |
                                                       SecurityProtocolType.Tls11 |
                                                       SecurityProtocolType.Tls |
                                                       (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0);

            return nfeInutilizacao;
        }

        /// <summary>
        /// Sends the inutNFe node from SendXml to nfeInutilizacaoNF. The client is disposed when
        /// the using block exits.
        /// </summary>
        public override string CallWSNullify(WSParams wsParams)
        {
            using (NFeInutilizacao4 nfeInutilizacao = (NFeInutilizacao4) GetWSNullify(wsParams))
            {
                return
                    WSHelper.VerifyWSReturn(nfeInutilizacao.nfeInutilizacaoNF(WSHelper.GetXmlNode(wsParams.SendXml, "inutNFe")));
            }
        }

        /// <summary>
        /// Builds an NFeStatusServico4 using the shared setup sequence; the caller disposes it.
        /// </summary>
        public override object GetWSServiceStatus(WSParams wsParams)
        {
            NFeStatusServico4 nfeStatusServico = new NFeStatusServico4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            if (wsParams.Certificate != null)
                nfeStatusServico.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                nfeStatusServico.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback = null;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = Tls13 |
                                                       SecurityProtocolType.Tls12 |
                                                       SecurityProtocolType.Tls11 |
                                                       SecurityProtocolType.Tls |
                                                       (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0);

            return nfeStatusServico;
        }

        /// <summary>
        /// Sends the consStatServ node from SendXml to nfeStatusServicoNF and returns the reply
        /// after VerifyWSReturn has processed it.
        /// </summary>
        public override string CallWSServiceStatus(WSParams wsParams)
        {
            using (NFeStatusServico4 nfeStatusServico = (NFeStatusServico4) GetWSServiceStatus(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeStatusServico.nfeStatusServicoNF(WSHelper.GetXmlNode(wsParams.SendXml, "consStatServ")));
            }
        }

        /// <summary>
        /// Builds an NFeRecepcaoEvento4 using the shared setup sequence, including the process-wide
        /// protocol assignment.
        /// </summary>
        public override object GetWSEventReceipt(WSParams wsParams)
        {
            NFeRecepcaoEvento4 nfeRecepcaoEvento = new NFeRecepcaoEvento4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            if (wsParams.Certificate != null)
                nfeRecepcaoEvento.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                nfeRecepcaoEvento.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback = null;

            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = Tls13 |
                                                       SecurityProtocolType.Tls12 |
                                                       SecurityProtocolType.Tls11 |
                                                       SecurityProtocolType.Tls |
                                                       (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0);

            return nfeRecepcaoEvento;
        }

        /// <summary>
        /// Sends the envEvento node from SendXml to nfeRecepcaoEvento and returns the checked
        /// reply. The client is disposed when the using block exits.
        /// </summary>
        public override string CallWSEventReceipt(WSParams wsParams)
        {
            using (NFeRecepcaoEvento4 nfeRecepcaoEvento = (NFeRecepcaoEvento4) GetWSEventReceipt(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeRecepcaoEvento.nfeRecepcaoEvento(WSHelper.GetXmlNode(wsParams.SendXml, "envEvento")));
            }
        }

        #endregion Abstract methods
    }
}
