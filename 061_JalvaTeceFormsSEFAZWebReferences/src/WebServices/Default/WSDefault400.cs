/*
 * Sends NF-e web service requests to the SEFAZ services. For each service a Get method builds and
 * configures a generated SOAP proxy from a WSParams, and the matching Call method uses that proxy
 * for one request and then disposes it. Get methods copy the URL, timeout, optional client
 * certificate and optional HTTP proxy onto the proxy, and some also attach a header carrying the
 * state code and data version. Each Get also replaces the process-wide ServicePointManager
 * certificate validation callback and may replace its protocol set, so these shared settings come
 * from whichever Get ran last. Most Call methods take a named element out of WSParams.SendXml with
 * WSHelper.GetXmlNode, send it, and pass the response to WSHelper.VerifyWSReturn to get the
 * returned string.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Xml;

using JalvaTec.eForms.SEFAZ.WebReferences.Helper;
using JalvaTec.eForms.SEFAZ.WebReferences.Interface;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;

namespace JalvaTec.eForms.SEFAZ.WebReferences.WebServices.Default
{
    /// <summary>
    /// Implements IWSCaller with one Get/Call pair per service. Every member except the DFe
    /// distribution pair is virtual, so a subclass can replace single services. An overriding Get
    /// must still return the same concrete proxy type, because the matching Call casts the returned
    /// Object back to that type and would throw InvalidCastException otherwise.
    /// </summary>
    public class WSDefault400 : IWSCaller
    {
        /// <summary>
        /// Backing field for Instance. It is public, so code outside the class can set it, and that
        /// changes what Instance returns from then on.
        /// </summary>
        public static WSDefault400 _instance;

        /// <summary>
        /// Shared instance. It is created on the first read and the same object is returned after
        /// that. The class keeps no per-call state, so everything a request needs comes in through
        /// WSParams.
        /// </summary>
        public static WSDefault400 Instance
        {
            get
            {
                // Creation is lazy. No instance exists until Instance is first read, and none is
                // created again while the field stays non-null.
                if (_instance == null)
                    _instance = new WSDefault400();
                return _instance;
            }
        }

        /// <summary>
        /// This flag is OR-ed with the other TLS flags in each Get method. It is declared as a cast
        /// from an integer, not taken from a named enum member.
        /// </summary>
        private const SecurityProtocolType Tls13 = (SecurityProtocolType)12288;

        #region WSAuthorize -> NFeAutorizacao

        /// <summary>
        /// Retorna serviço Authorize para envio da NFE
        /// </summary>       
        public virtual Object GetWSAuthorize(WSParams wsParams)
        {
            // Url and Timeout are copied straight from wsParams. Nothing here checks that they are
            // valid, so a bad URL or timeout only shows up when the request is sent.
            NFeAutorizacao400.NFeAutorizacao4 service = new NFeAutorizacao400.NFeAutorizacao4 { Url = wsParams.Url, Timeout = wsParams.TimeOut };
            // The client certificate is attached only when one is supplied. With a null
            // Certificate the request goes out with no client certificate and no error is raised
            // here.
            if (wsParams.Certificate != null)
                service.ClientCertificates.Add(wsParams.Certificate);

            // This assigns a static callback that covers all HTTPS connections in the application
            // domain, not just this proxy. It accepts a server certificate only when the chain and
            // name checks report SslPolicyErrors.None, and it replaces any callback set earlier by
            // this class or by other code.
            ServicePointManager.ServerCertificateValidationCallback =
                delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors erros)
                {
                    return erros == SslPolicyErrors.None;
                };

            // The HTTP proxy from wsParams is used only when UseProxy is true. Otherwise the proxy
            // class keeps its default setting, and a Proxy value left in wsParams is ignored.
            if (wsParams.UseProxy)
                service.Proxy = wsParams.Proxy;

            // Sets Ssl3 as the only protocol. When ValidDotVersion returns true, the next block
            // overwrites this value, so Ssl3 alone stays in effect only when it returns false.
            if (wsParams.UseSSL3)
            {
                //Alguns webservices com danfe content precisam deste protocolo
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            // Builds the combined protocol set. With UseSSL3 false, the (SecurityProtocolType)0
            // term adds no bits, leaving Tls|Tls11|Tls12|Tls13. With UseSSL3 true, Ssl3 is added
            // to that set. When ValidDotVersion returns false and UseSSL3 is false,
            // SecurityProtocol is not touched, and whatever value was set before stays in effect.
            if (WSHelper.ValidDotVersion())
            {
                ////Forçar o uso de Tls
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | Tls13;
            }

            // The proxy is returned as Object. The caller casts it to the concrete type and
            // becomes responsible for disposing it.
            return service;
        }

        /// <summary>
        /// Sends an authorization batch. The result is the string WSHelper.VerifyWSReturn produces
        /// from the first node of the service response.
        /// </summary>
        public virtual string CallWSAuthorize(WSParams wsParams)
        {

            // The using block disposes the proxy even when the call throws. The Get call has
            // already updated the global callback and protocol settings, and disposing the proxy
            // does not undo them.
            using (NFeAutorizacao400.NFeAutorizacao4 service = (NFeAutorizacao400.NFeAutorizacao4)GetWSAuthorize(wsParams))
            {
                // With CompactSend, SendXml goes to nfeAutorizacaoLoteZIP unchanged: no enviNFe
                // node is extracted and nothing here transforms it. Whatever form the ZIP
                // operation expects must already be in SendXml.
                if (wsParams.CompactSend)
                {
                    // Only Any[0] is read, so any further nodes in the response are ignored. A
                    // response whose Any array is empty makes the indexer throw
                    // IndexOutOfRangeException before VerifyWSReturn is reached.
                    return WSHelper.VerifyWSReturn(service.nfeAutorizacaoLoteZIP(wsParams.SendXml).Any[0]);
                }
                else
                {
                    NFeAutorizacao400.nfeResultMsg nfeResultMsg = new NFeAutorizacao400.nfeResultMsg();
                    // Wraps the enviNFe element taken from SendXml as the single entry of the
                    // message's Any array, which is how these 4.00 operations receive their body.
                    nfeResultMsg.Any = new XmlNode[] { WSHelper.GetXmlNode(wsParams.SendXml, "enviNFe") };
                    return WSHelper.VerifyWSReturn(service.nfeAutorizacaoLote(nfeResultMsg).Any[0]);
                }

            }
        }
        #endregion

        #region WSRetAuthorize

        /// <summary>
        /// Retorna serviço de Retorno da Autorização da NFE
        /// </summary>       
        public virtual Object GetWSRetAuthorize(WSParams wsParams)
        {
            // Builds the authorization result proxy. Its certificate, proxy and global TLS setup
            // is the same as in GetWSAuthorize, with the same last-call-wins effect on the
            // process-wide settings.
            NFeRetAutorizacao400.NFeRetAutorizacao4 service = new NFeRetAutorizacao400.NFeRetAutorizacao4
            {
                Url = @wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            if (wsParams.Certificate != null)
                service.ClientCertificates.Add(wsParams.Certificate);

            // This replaces the global validation callback again with an equivalent one. Any
            // callback installed by other code between requests is overwritten.
            ServicePointManager.ServerCertificateValidationCallback =
                delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors erros)
                {
                    return erros == SslPolicyErrors.None;
                };

            if (wsParams.UseProxy)
                service.Proxy = wsParams.Proxy;

            // As in GetWSAuthorize, Ssl3 alone lasts only when ValidDotVersion returns false.
            if (wsParams.UseSSL3)
            {
                //Alguns webservices com danfe content precisam deste protocolo
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ////Forçar o uso de Tls
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | Tls13;
            }

            return service;
        }

        /// <summary>
        /// Asks for the result of a batch that was sent earlier. SendXml is expected to contain a
        /// consReciNFe element.
        /// </summary>
        public virtual string CallWSRetAuthorize(WSParams wsParams)
        {
            using (NFeRetAutorizacao400.NFeRetAutorizacao4 service = (NFeRetAutorizacao400.NFeRetAutorizacao4)GetWSRetAuthorize(wsParams))
            {
                NFeRetAutorizacao400.nfeDadosMsg nfeDadosMsg = new NFeRetAutorizacao400.nfeDadosMsg();
                // The consReciNFe element goes into the nfeDadosMsg Any array. This service names
                // its request message type differently from the authorization service's
                // nfeResultMsg.
                nfeDadosMsg.Any = new XmlNode[] { WSHelper.GetXmlNode(wsParams.SendXml, "consReciNFe") };
                return WSHelper.VerifyWSReturn(service.nfeRetAutorizacaoLote(nfeDadosMsg).Any[0]);
            }
        }
        #endregion

        #region WSRecepcao -> NFeAutorizacao

        /// <summary>
        /// Retorna serviço Recepcao para envio da NFE
        /// </summary>       
        public virtual Object GetWSReceipt(WSParams wsParams)
        {
            // Receipt uses the same NFeAutorizacao4 proxy and endpoint type as Authorize. Only the
            // call side differs.
            NFeAutorizacao400.NFeAutorizacao4 service = new NFeAutorizacao400.NFeAutorizacao4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            if (wsParams.Certificate != null)
                service.ClientCertificates.Add(wsParams.Certificate);

            ServicePointManager.ServerCertificateValidationCallback =
                delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors erros)
                {
                    return erros == SslPolicyErrors.None;
                };

            if (wsParams.UseProxy)
                service.Proxy = wsParams.Proxy;

            if (wsParams.UseSSL3)
            {
                //Alguns webservices com danfe content precisam deste protocolo
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ////Forçar o uso de Tls
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | Tls13;
            }

            return service;
        }

        /// <summary>
        /// Unlike CallWSAuthorize, this method always takes the uncompressed path: CompactSend is
        /// never read, and an enviNFe node is always extracted and wrapped.
        /// </summary>
        public virtual string CallWSReceipt(WSParams wsParams)
        {
            using (NFeAutorizacao400.NFeAutorizacao4 service = (NFeAutorizacao400.NFeAutorizacao4)GetWSReceipt(wsParams))
            {
                NFeAutorizacao400.nfeResultMsg nfeResultMsg = new NFeAutorizacao400.nfeResultMsg();
                nfeResultMsg.Any = new XmlNode[] { WSHelper.GetXmlNode(wsParams.SendXml, "enviNFe") };
                return WSHelper.VerifyWSReturn(service.nfeAutorizacaoLote(nfeResultMsg).Any[0]);
            }
        }
        #endregion

        #region WSRetRecepcao -> NFeRetAutorizacao

        /// <summary>
        /// Retorna serviço de Retorno de Recebimento
        /// </summary>
        public virtual Object GetWSRetReceipt(WSParams wsParams)
        {
            // Same construction as GetWSRetAuthorize. The HTTP proxy is assigned before the
            // callback here, which makes no difference because the two settings do not depend on
            // each other.
            NFeRetAutorizacao400.NFeRetAutorizacao4 service = new NFeRetAutorizacao400.NFeRetAutorizacao4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut,
            };

            if (wsParams.Certificate != null)
                service.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                service.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback =
                delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors erros)
                {
                    return erros == SslPolicyErrors.None;
                };

            // The Ssl3-then-combined ordering matches the other Get methods. Swapping these two
            // blocks would let Ssl3 alone overwrite the combined set whenever UseSSL3 is true.
            if (wsParams.UseSSL3)
            {
                //Alguns webservices com danfe content precisam deste protocolo
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ////Forçar o uso de Tls
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | Tls13;
            }


            return service;
        }

        /// <summary>
        /// Performs the same request as CallWSRetAuthorize, through GetWSRetReceipt. The two can
        /// therefore be overridden separately.
        /// </summary>
        public virtual string CallWSRetReceipt(WSParams wsParams)
        {
            using (NFeRetAutorizacao400.NFeRetAutorizacao4 service = (NFeRetAutorizacao400.NFeRetAutorizacao4)GetWSRetReceipt(wsParams))
            {
                NFeRetAutorizacao400.nfeDadosMsg nfeDadosMsg = new NFeRetAutorizacao400.nfeDadosMsg();
                nfeDadosMsg.Any = new XmlNode[] { WSHelper.GetXmlNode(wsParams.SendXml, "consReciNFe") };
                return WSHelper.VerifyWSReturn(service.nfeRetAutorizacaoLote(nfeDadosMsg).Any[0]);
            }
        }
        #endregion

        #region WSCancel -> NFeCancelamento

        /// <summary>
        /// Retorna serviço de Cancelamento
        /// </summary>
        public virtual Object GetWSCancel(WSParams wsParams)
        {
            // Builds the cancellation proxy, a non-4.00 type. Unlike most Get methods, it can also
            // carry a SOAP header.
            NFeCancelamento.NfeCancelamento2 service = new NFeCancelamento.NfeCancelamento2 { Url = wsParams.Url, Timeout = wsParams.TimeOut, };

            if (wsParams.Certificate != null)
                service.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                service.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback =
                delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors erros)
                {
                    return erros == SslPolicyErrors.None;
                };

            if (wsParams.UseSSL3)
            {
                //Alguns webservices com danfe content precisam deste protocolo
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ////Forçar o uso de Tls
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | Tls13;
            }

            // The header is attached only when UseSOAPHeader is true. It holds the text form of
            // wsParams.Uf as cUF and wsParams.Version as versaoDados, and without it the request
            // goes out with no header.
            if (wsParams.UseSOAPHeader)
            {
                NFeCancelamento.nfeCabecMsg nfeCab = new NFeCancelamento.nfeCabecMsg();
                nfeCab.cUF = wsParams.Uf.ToString();
                nfeCab.versaoDados = wsParams.Version;
                service.nfeCabecMsgValue = nfeCab;
            }
            return service;
        }

        public virtual string CallWSCancel(WSParams wsParams)
        {
            using (NFeCancelamento.NfeCancelamento2 service = (NFeCancelamento.NfeCancelamento2)GetWSCancel(wsParams))
            {
                // The cancNFe node is passed directly as the operation argument, with no Any
                // wrapper. The whole return value, not an Any[0] element, is handed to
                // VerifyWSReturn.
                return WSHelper.VerifyWSReturn(service.nfeCancelamentoNF2(WSHelper.GetXmlNode(wsParams.SendXml, "cancNFe")));
            }
        }

        #endregion

        #region WSConsult -> NFeConsulta

        /// <summary>
        /// Retorna serviço de Consulta
        /// </summary>
        public virtual Object GetWSConsult(WSParams wsParams)
        {


            // Builds the protocol consultation proxy with the shared setup used by the 4.00
            // services.
            NFeConsulta400.NFeConsultaProtocolo4 service = new NFeConsulta400.NFeConsultaProtocolo4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut,
            };

            if (wsParams.Certificate != null)
                service.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                service.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback =
                delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors erros)
                {
                    return erros == SslPolicyErrors.None;
                };
            // Ssl3 here lasts only when ValidDotVersion returns false, same as elsewhere.
            if (wsParams.UseSSL3)
            {
                //Alguns webservices com danfe content precisam deste protocolo
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }
            if (WSHelper.ValidDotVersion())
            {
                ////Forçar o uso de Tls
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | Tls13;
            }

            return service;
        }

        /// <summary>
        /// Looks up one document's status. SendXml must contain a consSitNFe element.
        /// </summary>
        public virtual string CallWSConsult(WSParams wsParams)
        {
            using (NFeConsulta400.NFeConsultaProtocolo4 service = (NFeConsulta400.NFeConsultaProtocolo4)GetWSConsult(wsParams))
            {
                NFeConsulta400.nfeResultMsg nfeResultMsg = new NFeConsulta400.nfeResultMsg();
                // An empty Any response makes the Any[0] access on the next line throw, as in the
                // other wrapped calls.
                nfeResultMsg.Any = new XmlNode[] { WSHelper.GetXmlNode(wsParams.SendXml, "consSitNFe") };
                return WSHelper.VerifyWSReturn(service.nfeConsultaNF(nfeResultMsg).Any[0]);

            }
        }

        #endregion

        #region WSNullify -> NFeInutilizacao

        /// <summary>
        /// Retorna serviço de Inutilização
        /// </summary>
        public virtual Object GetWSNullify(WSParams wsParams)
        {
            // Builds the number-range voiding proxy with the standard 4.00 setup.
            NFeInutilizacao400.NFeInutilizacao4 service = new NFeInutilizacao400.NFeInutilizacao4 { Url = wsParams.Url, Timeout = wsParams.TimeOut, };

            if (wsParams.Certificate != null)
                service.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                service.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback =
                delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors erros)
                {
                    return erros == SslPolicyErrors.None;
                };

            if (wsParams.UseSSL3)
            {
                //Alguns webservices com danfe content precisam deste protocolo
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ////Forçar o uso de Tls
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | Tls13;
            }

            return service;
        }

        /// <summary>
        /// Sends a voiding request. The inutNFe element from SendXml is wrapped in the Any array.
        /// </summary>
        public virtual string CallWSNullify(WSParams wsParams)
        {
            using (NFeInutilizacao400.NFeInutilizacao4 service = (NFeInutilizacao400.NFeInutilizacao4)GetWSNullify(wsParams))
            {
                NFeInutilizacao400.nfeResultMsg nfeResultMsg = new NFeInutilizacao400.nfeResultMsg();
                nfeResultMsg.Any = new XmlNode[] { WSHelper.GetXmlNode(wsParams.SendXml, "inutNFe") };
                return WSHelper.VerifyWSReturn(service.nfeInutilizacaoNF(nfeResultMsg).Any[0]);
            }
        }
        #endregion

        #region WSRegisterConsult -> NFeConsultaCadastro

        /// <summary>
        /// Retorna serviço de Consulta Cadastro
        /// </summary>
        public virtual Object GetWSRegisterConsult(WSParams wsParams)
        {
            // Builds the taxpayer-registry consultation proxy with the standard setup and no
            // header.
            NFeConsultaCadastro400.CadConsultaCadastro4 service = new NFeConsultaCadastro400.CadConsultaCadastro4 { Url = wsParams.Url, Timeout = wsParams.TimeOut, };

            if (wsParams.Certificate != null)
                service.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                service.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback =
                delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors erros)
                {
                    return erros == SslPolicyErrors.None;
                };
            if (wsParams.UseSSL3)
            {
                //Alguns webservices com danfe content precisam deste protocolo
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ////Forçar o uso de Tls
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | Tls13;
            }

            return service;
        }

        /// <summary>
        /// Queries the registry. The ConsCad element name is matched with this capitalization,
        /// unlike the lower-case names used by the other services.
        /// </summary>
        public virtual string CallWSRegisterConsult(WSParams wsParams)
        {
            using (NFeConsultaCadastro400.CadConsultaCadastro4 service = (NFeConsultaCadastro400.CadConsultaCadastro4)GetWSRegisterConsult(wsParams))
            {
                // ConsCad is passed straight to consultaCadastro without an Any wrapper, and the
                // full return value goes to VerifyWSReturn.
                return WSHelper.VerifyWSReturn(service.consultaCadastro(WSHelper.GetXmlNode(wsParams.SendXml, "ConsCad")));
            }
        }
        #endregion

        #region WSServiceStatus -> NFeStatusServico

        /// <summary>
        /// Retorna serviço de Status do Serviço
        /// </summary>
        public virtual Object GetWSServiceStatus(WSParams wsParams)
        {
            // Builds the service-status proxy with the standard setup.
            NFeStatusServico400.NFeStatusServico4 service = new NFeStatusServico400.NFeStatusServico4 { Url = wsParams.Url, Timeout = wsParams.TimeOut, };

            if (wsParams.Certificate != null)
                service.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                service.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback =
                delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors erros)
                {
                    return erros == SslPolicyErrors.None;
                };

            if (wsParams.UseSSL3)
            {
                //Alguns webservices com danfe content precisam deste protocolo
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ////Forçar o uso de Tls
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | Tls13;
            }

            return service;
        }

        /// <summary>
        /// Checks service availability. The consStatServ element from SendXml becomes the single
        /// Any entry.
        /// </summary>
        public virtual string CallWSServiceStatus(WSParams wsParams)
        {
            using (NFeStatusServico400.NFeStatusServico4 service = (NFeStatusServico400.NFeStatusServico4)GetWSServiceStatus(wsParams))
            {
                NFeStatusServico400.nfeResultMsg nfeResultMsg = new NFeStatusServico400.nfeResultMsg();
                nfeResultMsg.Any = new XmlNode[] { WSHelper.GetXmlNode(wsParams.SendXml, "consStatServ") };
                return WSHelper.VerifyWSReturn(service.nfeStatusServicoNF(nfeResultMsg).Any[0]);
            }
        }
        #endregion

        #region WSEventReceipt -> NFeRecepcaoEvento

        /// <summary>
        /// Retorna serviço de Eventos NF-e
        /// </summary>
        public virtual Object GetWSEventReceipt(WSParams wsParams)
        {
            // Builds the event reception proxy with the standard setup.
            NFeRecepcaoEvento400.NFeRecepcaoEvento4 service = new NFeRecepcaoEvento400.NFeRecepcaoEvento4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut,
            };

            if (wsParams.Certificate != null)
                service.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                service.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback =
                delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors erros)
                {
                    return erros == SslPolicyErrors.None;
                };

            if (wsParams.UseSSL3)
            {
                //Alguns webservices com danfe content precisam deste protocolo
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ////Forçar o uso de Tls
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | Tls13;
            }

            return service;
        }

        /// <summary>
        /// Sends an event batch. SendXml must contain an envEvento element.
        /// </summary>
        public virtual string CallWSEventReceipt(WSParams wsParams)
        {
            using (NFeRecepcaoEvento400.NFeRecepcaoEvento4 service = (NFeRecepcaoEvento400.NFeRecepcaoEvento4)GetWSEventReceipt(wsParams))
            {
                NFeRecepcaoEvento400.nfeResultMsg nfeResultMsg = new NFeRecepcaoEvento400.nfeResultMsg();
                nfeResultMsg.Any = new XmlNode[] { WSHelper.GetXmlNode(wsParams.SendXml, "envEvento") };
                return WSHelper.VerifyWSReturn(service.nfeRecepcaoEvento(nfeResultMsg).Any[0]);
            }
        }
        #endregion

        #region WSDownload -> NFeDownload

        /// <summary>
        /// Retorna serviço de Download de NFe
        /// </summary>
        public virtual Object GetWSDownload(WSParams wsParams)
        {
            // Builds the download proxy. Like the cancellation proxy, it can also get a SOAP
            // header.
            NFeDownload.NfeDownloadNF service = new NFeDownload.NfeDownloadNF
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut,
            };

            if (wsParams.Certificate != null)
                service.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                service.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback =
                delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors erros)
                {
                    return erros == SslPolicyErrors.None;
                };

            if (wsParams.UseSSL3)
            {
                //Alguns webservices com danfe content precisam deste protocolo
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ////Forçar o uso de Tls
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | Tls13;
            }

            // Same header rule as GetWSCancel: cUF and versaoDados are set only when UseSOAPHeader
            // is true.
            if (wsParams.UseSOAPHeader)
            {
                NFeDownload.nfeCabecMsg nfeCab = new NFeDownload.nfeCabecMsg();
                nfeCab.cUF = wsParams.Uf.ToString();
                nfeCab.versaoDados = wsParams.Version;
                service.nfeCabecMsgValue = nfeCab;
            }
            return service;
        }

        /// <summary>
        /// Requests a document download. The downloadNFe element is the direct argument, and the
        /// whole result is verified.
        /// </summary>
        public virtual string CallWSDownload(WSParams wsParams)
        {
            using (NFeDownload.NfeDownloadNF service = (NFeDownload.NfeDownloadNF)GetWSDownload(wsParams))
            {
                return WSHelper.VerifyWSReturn(service.nfeDownloadNF(WSHelper.GetXmlNode(wsParams.SendXml, "downloadNFe")));
            }
        }
        #endregion

        #region WSDest -> NFeConsultaDest


        /// <summary>
        /// Retorna serviço de Consulta NF-e Destinadas
        /// </summary>
        public virtual Object GetWSDestConsult(WSParams wsParams)
        {
            // Builds the received-documents consultation proxy, which can also get a SOAP header.
            NFeConsultaDest.NfeConsultaDest service = new NFeConsultaDest.NfeConsultaDest
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut,
            };

            if (wsParams.Certificate != null)
                service.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                service.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback =
                delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors erros)
                {
                    return erros == SslPolicyErrors.None;
                };
            if (wsParams.UseSSL3)
            {
                //Alguns webservices com danfe content precisam deste protocolo
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ////Forçar o uso de Tls
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | Tls13;
            }

            // Header filled from Uf and Version only when UseSOAPHeader is true. Otherwise no
            // header is sent.
            if (wsParams.UseSOAPHeader)
            {
                NFeConsultaDest.nfeCabecMsg nfeCab = new NFeConsultaDest.nfeCabecMsg();
                nfeCab.cUF = wsParams.Uf.ToString();
                nfeCab.versaoDados = wsParams.Version;
                service.nfeCabecMsgValue = nfeCab;
            }
            return service;
        }

        /// <summary>
        /// Sends a consNFeDest element directly as the argument, with no Any wrapper.
        /// </summary>
        public virtual string CallWSDestConsult(WSParams wsParams)
        {
            using (NFeConsultaDest.NfeConsultaDest service = (NFeConsultaDest.NfeConsultaDest)GetWSDestConsult(wsParams))
            {
                return WSHelper.VerifyWSReturn(service.nfeConsultaNFDest(WSHelper.GetXmlNode(wsParams.SendXml, "consNFeDest")));
            }
        }

        #endregion

        #region WSDFeConsult -> NFeDistribuicaoDFe
        /// <summary>
        /// Not virtual, unlike the other Get methods, so a subclass cannot replace how this proxy
        /// is built when it is used through this class.
        /// </summary>
        public object GetWSDFeConsult(WSParams wsParams)
        {
            NFeDistribuicaoDFe.NFeDistribuicaoDFe service = new NFeDistribuicaoDFe.NFeDistribuicaoDFe()
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut,
            };

            if (wsParams.Certificate != null)
                service.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                service.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback =
                delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors erros)
                {
                    return erros == SslPolicyErrors.None;
                };
            if (wsParams.UseSSL3)
            {
                //Alguns webservices com danfe content precisam deste protocolo
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ////Forçar o uso de Tls
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | Tls13;
            }

            return service;
        }

        /// <summary>
        /// Also not virtual. It sends the distDFeInt element directly and verifies the full return
        /// value.
        /// </summary>
        public string CallWSDFeConsult(WSParams wsParams)
        {
            using (NFeDistribuicaoDFe.NFeDistribuicaoDFe service = (NFeDistribuicaoDFe.NFeDistribuicaoDFe)GetWSDFeConsult(wsParams))
            {
                service.Timeout = wsParams.TimeOut;
                return WSHelper.VerifyWSReturn(service.nfeDistDFeInteresse(WSHelper.GetXmlNode(wsParams.SendXml, "distDFeInt")));
            }
        }

        #endregion

        #region Recopi

        /// <summary>
        /// Builds the Recopi proxy with the same certificate, proxy and global TLS setup as the
        /// others and no header.
        /// </summary>
        public virtual Object GetWSRecopi(WSParams wsParams)
        {
            RecopiNFe.RECOPIWS service = new RecopiNFe.RECOPIWS { Url = wsParams.Url, Timeout = wsParams.TimeOut, };

            if (wsParams.Certificate != null)
                service.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                service.Proxy = wsParams.Proxy;

            ServicePointManager.ServerCertificateValidationCallback =
                delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors erros)
                {
                    return erros == SslPolicyErrors.None;
                };

            if (wsParams.UseSSL3)
            {
                //Alguns webservices com danfe content precisam deste protocolo
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ////Forçar o uso de Tls
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | Tls13;
            }

            return service;
        }

        /// <summary>
        /// Unlike every other Call method, this passes SendXml through as a raw string and returns
        /// the service's string result unchanged.
        /// </summary>
        public virtual string CallWSRecopi(WSParams wsParams)
        {
            using (RecopiNFe.RECOPIWS service = (RecopiNFe.RECOPIWS)GetWSRecopi(wsParams))
            {
                // No node extraction and no WSHelper.VerifyWSReturn check happen here. Whatever
                // the service returns reaches the caller as is.
                return service.SolicitarOperacaoLote(wsParams.SendXml);
            }
        }

        #endregion

        #region Internal Checkout

        /// <summary>
        /// Builds the exit-registration proxy. The header is always attached here, whatever
        /// UseSOAPHeader says.
        /// </summary>
        public virtual Object GetWSCheckout(WSParams wsParams)
        {
            NFeRegistrarSaida.RegistroSaida2 service = new NFeRegistrarSaida.RegistroSaida2
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            if (wsParams.Certificate != null)
                service.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                service.Proxy = wsParams.Proxy;

            // The header always carries versaoDados from Version and cUF from the text form of Uf.
            // No condition is checked.
            service.nfeCabecMsgValue = new NFeRegistrarSaida.nfeCabecMsg { versaoDados = wsParams.Version, cUF = wsParams.Uf.ToString() };

            ServicePointManager.ServerCertificateValidationCallback =
                delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors erros)
                {
                    return erros == SslPolicyErrors.None;
                };

            if (wsParams.UseSSL3)
            {
                //Alguns webservices com danfe content precisam deste protocolo
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ////Forçar o uso de Tls
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | Tls13;
            }

            return service;
        }

        /// <summary>
        /// Registers an exit by sending the envRegSaida element directly and verifying the full
        /// response.
        /// </summary>
        public virtual string CallWSCheckout(WSParams wsParams)
        {

            using (NFeRegistrarSaida.RegistroSaida2 service = (NFeRegistrarSaida.RegistroSaida2)GetWSCheckout(wsParams))
            {
                return WSHelper.VerifyWSReturn(service.registrarSaida(WSHelper.GetXmlNode(wsParams.SendXml, "envRegSaida")));
            }
        }

        /// <summary>
        /// Builds the proxy that cancels an exit registration, with the same always-present header
        /// as GetWSCheckout.
        /// </summary>
        public virtual object GetWSCancCheckout(WSParams wsParams)
        {
            NFeCancRegSaida.CancRegSaida2 service = new NFeCancRegSaida.CancRegSaida2
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut
            };

            if (wsParams.Certificate != null)
                service.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                service.Proxy = wsParams.Proxy;

            // The header is set unconditionally, so UseSOAPHeader has no effect on this service.
            service.nfeCabecMsgValue = new NFeCancRegSaida.nfeCabecMsg { versaoDados = wsParams.Version, cUF = wsParams.Uf.ToString() };

            ServicePointManager.ServerCertificateValidationCallback =
                delegate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors erros)
                {
                    return erros == SslPolicyErrors.None;
                };


            if (wsParams.UseSSL3)
            {
                //Alguns webservices com danfe content precisam deste protocolo
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ////Forçar o uso de Tls
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | Tls13;
            }

            return service;
        }

        /// <summary>
        /// Cancels an exit registration using the cancRegSaida element from SendXml. The full
        /// response goes to VerifyWSReturn.
        /// </summary>
        public virtual string CallWSCancCheckout(WSParams wsParams)
        {
            using (NFeCancRegSaida.CancRegSaida2 service = (NFeCancRegSaida.CancRegSaida2)GetWSCancCheckout(wsParams))
            {
                return WSHelper.VerifyWSReturn(service.cancRegSaida2(WSHelper.GetXmlNode(wsParams.SendXml, "cancRegSaida")));
            }
        }
        #endregion
    }
}
