/*
 * Builds and invokes SOAP client proxies for the electronic invoice web services. Each operation
 * has a Get method and a Call method. The Get method creates the generated proxy and applies the
 * URL, timeout, client certificate, proxy and, where the service uses one, an nfeCabecMsg header
 * taken from a WSParams. The Call method obtains that proxy through its Get method, sends the XML,
 * disposes the proxy and returns the response string. Every Get method also writes the
 * process-wide ServicePointManager certificate callback and, depending on flags, its
 * SecurityProtocol, so the most recent Get call decides these settings for connections made
 * afterwards anywhere in the process. The class is reached through the lazily created Instance,
 * and most members are virtual so a subclass can replace single operations.
 */
using JalvaTec.eForms.SEFAZ.WebReferences.Helper;
using JalvaTec.eForms.SEFAZ.WebReferences.Interface;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeAutorizacao;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeCancelamento;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeCancRegSaida;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeConsulta;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeConsultaCadastro;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeConsultaDest;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeDistribuicaoDFe;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeDownload;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeInutilizacao;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeRecepcao;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeRecepcaoEvento;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeRegistrarSaida;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeRetAutorizacao;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeRetRecepcao;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeStatusServico;
using JalvaTec.eForms.SEFAZ.WebReferences.RecopiNFe;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using System;
using System.Net;
using System.Net.Security;

namespace JalvaTec.eForms.SEFAZ.WebReferences.WebServices.Default
{
    /// <summary>
    /// Get methods are typed as Object, so each Call method casts the result back to the concrete
    /// proxy type its Get method creates. An override of a Get method must keep returning that
    /// exact type, or the cast in the matching Call throws InvalidCastException.
    /// </summary>
    public class WSDefault : IWSCaller
    {
        // SSL 3.0, TLS 1.0, TLS 1.1, TLS 1.2 and TLS 1.3 (12288)
        private const SecurityProtocolType AllSecurityProtocols = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288;

        /// <summary>
        /// Backing field for Instance. Because it is public and writable, assigning a WSDefault
        /// subclass here changes what every later Instance read returns.
        /// </summary>
        public static WSDefault _instance;
        public static WSDefault Instance
        {
            get {
                // Creates the object on the first read and returns that same object afterwards,
                // unless _instance is replaced or reset to null, in which case a new WSDefault is
                // built on the next read.
                return _instance ?? (_instance = new WSDefault());
            }
        }

        /// <summary>
        /// Prepares the batch authorization proxy without sending anything. CallWSAuthorize uses
        /// it, and callers can also take the returned object to invoke it themselves. The steps
        /// below repeat, with small changes, in every other Get method.
        /// </summary>
        public virtual Object GetWSAuthorize(WSParams wsParams)
        {
            var nfeAuthorize = new NfeAutorizacao();
            nfeAuthorize.Url = wsParams.Url;
            nfeAuthorize.Timeout = wsParams.TimeOut;
            // With a null certificate no client certificate is attached, and the request goes out
            // without mutual TLS authentication.
            if (wsParams.Certificate != null)
                nfeAuthorize.ClientCertificates.Add(wsParams.Certificate);

            // Replaces any callback set earlier in the process. The server certificate is accepted
            // only when the SslPolicyErrors value is None, so a name mismatch or an untrusted
            // chain fails the connection.
            ServicePointManager.ServerCertificateValidationCallback = ((senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
            if (wsParams.UseProxy)
            {
                nfeAuthorize.Proxy = wsParams.Proxy;
            }

            // The Ssl3-only setting made here survives only when ValidDotVersion below returns
            // false. When it returns true, the next block overwrites it. If UseSSL3 is false and
            // ValidDotVersion is false, SecurityProtocol is left at whatever an earlier call or
            // the host set.
            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                // Worked case: with UseSSL3 false, the mask clears the Ssl3 bit and leaves Tls,
                // Tls11, Tls12 and the 12288 flag. With UseSSL3 true, all five flags stay set and
                // the runtime negotiates among them.
                ServicePointManager.SecurityProtocol = wsParams.UseSSL3 ? AllSecurityProtocols : AllSecurityProtocols & ~SecurityProtocolType.Ssl3;
            }

            // Especifico da Autorização
            if (wsParams.UseSOAPHeader)
            {
                // The header carries the state code as the string form of wsParams.Uf and the
                // schema version from wsParams.Version. It is attached only when UseSOAPHeader is
                // set, so without it the request has no nfeCabecMsg.
                var nfeCabecMsg = new NFeAutorizacao.nfeCabecMsg
                {
                    cUF = wsParams.Uf.ToString(),
                    versaoDados = wsParams.Version
                };
                nfeAuthorize.nfeCabecMsgValue = nfeCabecMsg;
            }
            
            // Returned undisposed; the caller owns the proxy and must dispose it, as the Call
            // methods do with using.
            return nfeAuthorize;
        }
        /// <summary>
        /// Sends the authorization batch and returns the reply after WSHelper.VerifyWSReturn. The
        /// using block disposes the proxy even when the call or the verification throws.
        /// </summary>
        public virtual string CallWSAuthorize(WSParams wsParams)
        {
            using (var nfeAuthorize = (NfeAutorizacao)GetWSAuthorize(wsParams))
            {
                // With CompactSend, the raw wsParams.SendXml string goes to the zip variant of the
                // operation. Otherwise GetXmlNode is given the enviNFe element name and its result
                // goes to nfeAutorizacaoLote.
                if (wsParams.CompactSend)
                    return WSHelper.VerifyWSReturn(nfeAuthorize.nfeAutorizacaoLoteZip(wsParams.SendXml));
                else
                    return WSHelper.VerifyWSReturn(nfeAuthorize.nfeAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "enviNFe")));
            }
        }

        
        /// <summary>
        /// Same setup as GetWSAuthorize, for the service that returns the result of an
        /// authorization batch. The header type comes from the NFeRetAutorizacao namespace, because
        /// each generated proxy has its own nfeCabecMsg class.
        /// </summary>
        public virtual Object GetWSRetAuthorize(WSParams wsParams)
        {
            var nfeRetAuthorize = new NfeRetAutorizacao();
            nfeRetAuthorize.Url = wsParams.Url;
            nfeRetAuthorize.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                nfeRetAuthorize.ClientCertificates.Add(wsParams.Certificate);

            ServicePointManager.ServerCertificateValidationCallback = ((senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
            if (wsParams.UseProxy)
            {
                nfeRetAuthorize.Proxy = wsParams.Proxy;
            }

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = wsParams.UseSSL3 ? AllSecurityProtocols : AllSecurityProtocols & ~SecurityProtocolType.Ssl3;
            }

            // Especifico da Autorização
            if (wsParams.UseSOAPHeader)
            {
                var nfeCabecMsg = new NFeRetAutorizacao.nfeCabecMsg
                {
                    cUF = wsParams.Uf.ToString(),
                    versaoDados = wsParams.Version
                };
                nfeRetAuthorize.nfeCabecMsgValue = nfeCabecMsg;
            }
            
            return nfeRetAuthorize;
        }
        /// <summary>
        /// Queries the batch result, using the consReciNFe element name for the request node. There
        /// is no compact variant here, so CompactSend has no effect on this call.
        /// </summary>
        public virtual string CallWSRetAuthorize(WSParams wsParams)
        {
            using (var nfeRetAuthorize = (NfeRetAutorizacao)GetWSRetAuthorize(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeRetAuthorize.nfeRetAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "consReciNFe")));
            }
        }

        
        /// <summary>
        /// Builds the NfeRecepcao2 proxy for batch reception. The local variable name is shared
        /// with the authorization method, but the type and the NFeRecepcao header class are
        /// specific to this service.
        /// </summary>
        public virtual Object GetWSReceipt(WSParams wsParams)
        {
            var nfeAuthorize = new NfeRecepcao2();
            nfeAuthorize.Url = wsParams.Url;
            nfeAuthorize.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                nfeAuthorize.ClientCertificates.Add(wsParams.Certificate);

            ServicePointManager.ServerCertificateValidationCallback = ((senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
            if (wsParams.UseProxy)
            {
                nfeAuthorize.Proxy = wsParams.Proxy;
            }

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = wsParams.UseSSL3 ? AllSecurityProtocols : AllSecurityProtocols & ~SecurityProtocolType.Ssl3;
            }
            
            if (wsParams.UseSOAPHeader)
            {
                var nfeCabecMsg = new NFeRecepcao.nfeCabecMsg();
                nfeCabecMsg.cUF = wsParams.Uf.ToString();
                nfeCabecMsg.versaoDados = wsParams.Version;
                nfeAuthorize.nfeCabecMsgValue = nfeCabecMsg;
            }

            return nfeAuthorize;
        }
        /// <summary>
        /// Sends an enviNFe batch to nfeRecepcaoLote2. Unlike CallWSAuthorize, it always sends the
        /// XML node and never a zipped form.
        /// </summary>
        public virtual string CallWSReceipt(WSParams wsParams)
        {
            using (var nfeAuthorize = (NfeRecepcao2)GetWSReceipt(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeAuthorize.nfeRecepcaoLote2(WSHelper.GetXmlNode(wsParams.SendXml, "enviNFe")));
            }
        }

        
        /// <summary>
        /// Builds the NfeRetRecepcao2 proxy. Here the proxy is assigned before the callback and
        /// protocol are set, but because those are separate global settings, the order does not
        /// change the result.
        /// </summary>
        public virtual Object GetWSRetReceipt(WSParams wsParams)
        {
            var nfeRetAuthorize = new NfeRetRecepcao2();
            nfeRetAuthorize.Url = wsParams.Url;
            nfeRetAuthorize.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                nfeRetAuthorize.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
            {
                nfeRetAuthorize.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback = ((senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = wsParams.UseSSL3 ? AllSecurityProtocols : AllSecurityProtocols & ~SecurityProtocolType.Ssl3;
            }

            if (wsParams.UseSOAPHeader)
            {
                var nfeCabecMsg = new NFeRetRecepcao.nfeCabecMsg();
                nfeCabecMsg.cUF = wsParams.Uf.ToString();
                nfeCabecMsg.versaoDados = wsParams.Version;
                nfeRetAuthorize.nfeCabecMsgValue = nfeCabecMsg;
            }

            return nfeRetAuthorize;
        }
        /// <summary>
        /// Calls nfeRetRecepcao2 with the consReciNFe node to get the result of a batch sent
        /// through CallWSReceipt.
        /// </summary>
        public virtual string CallWSRetReceipt(WSParams wsParams)
        {
            using (var nfeRetAuthorize = (NfeRetRecepcao2)GetWSRetReceipt(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeRetAuthorize.nfeRetRecepcao2(WSHelper.GetXmlNode(wsParams.SendXml, "consReciNFe")));
            }
        }

        
        /// <summary>
        /// Builds the NfeCancelamento2 proxy with the same connection, protocol and optional header
        /// steps as the other services.
        /// </summary>
        public virtual Object GetWSCancel(WSParams wsParams)
        {
            var nfeCancel = new NfeCancelamento2();
            nfeCancel.Url = wsParams.Url;
            nfeCancel.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                nfeCancel.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
            {
                nfeCancel.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback = ((senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = wsParams.UseSSL3 ? AllSecurityProtocols : AllSecurityProtocols & ~SecurityProtocolType.Ssl3;
            }

            if (wsParams.UseSOAPHeader)
            {
                var nfeCabecMsg = new NFeCancelamento.nfeCabecMsg();
                nfeCabecMsg.cUF = wsParams.Uf.ToString();
                nfeCabecMsg.versaoDados = wsParams.Version;
                nfeCancel.nfeCabecMsgValue = nfeCabecMsg;
            }

            return nfeCancel;
        }
        /// <summary>
        /// Sends the cancNFe node to nfeCancelamentoNF2. The local name nfeAuthorize is reused
        /// here, but the object is the cancellation proxy.
        /// </summary>
        public virtual string CallWSCancel(WSParams wsParams)
        {
            using (var nfeAuthorize = (NfeCancelamento2)GetWSCancel(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeAuthorize.nfeCancelamentoNF2(WSHelper.GetXmlNode(wsParams.SendXml, "cancNFe")));
            }
        }

        
        /// <summary>
        /// Builds the NfeConsulta2 proxy used to query the status of a single invoice.
        /// </summary>
        public virtual Object GetWSConsult(WSParams wsParams)
        {
            var nfeConsult = new NfeConsulta2();
            nfeConsult.Url = wsParams.Url;
            nfeConsult.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                nfeConsult.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
            {
                nfeConsult.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback = ((senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = wsParams.UseSSL3 ? AllSecurityProtocols : AllSecurityProtocols & ~SecurityProtocolType.Ssl3;
            }

            if (wsParams.UseSOAPHeader)
            {
                var nfeCabecMsg = new NFeConsulta.nfeCabecMsg();
                nfeCabecMsg.cUF = wsParams.Uf.ToString();
                nfeCabecMsg.versaoDados = wsParams.Version;
                nfeConsult.nfeCabecMsgValue = nfeCabecMsg;
            }
            
            return nfeConsult;
        }
        /// <summary>
        /// Sends the consSitNFe node to nfeConsultaNF2 and returns the verified reply.
        /// </summary>
        public virtual string CallWSConsult(WSParams wsParams)
        {
            using (var nfeAuthorize = (NfeConsulta2)GetWSConsult(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeAuthorize.nfeConsultaNF2(WSHelper.GetXmlNode(wsParams.SendXml, "consSitNFe")));
            }
        }

        
        /// <summary>
        /// Builds the NfeInutilizacao2 proxy. The header is created from the NFeInutilizacao
        /// namespace, matching this proxy's nfeCabecMsgValue type.
        /// </summary>
        public virtual Object GetWSNullify(WSParams wsParams)
        {
            var nfeNullify = new NfeInutilizacao2();
            nfeNullify.Url = wsParams.Url;
            nfeNullify.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                nfeNullify.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
            {
                nfeNullify.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback = ((senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = wsParams.UseSSL3 ? AllSecurityProtocols : AllSecurityProtocols & ~SecurityProtocolType.Ssl3;
            }

            if (wsParams.UseSOAPHeader)
            {
                var nfeCabecMsg = new NFeInutilizacao.nfeCabecMsg();
                nfeCabecMsg.cUF = wsParams.Uf.ToString();
                nfeCabecMsg.versaoDados = wsParams.Version;
                nfeNullify.nfeCabecMsgValue = nfeCabecMsg;
            }

            return nfeNullify;
        }
        /// <summary>
        /// Sends the inutNFe node to nfeInutilizacaoNF2. As with the other calls, a failure in the
        /// Get step happens before any request is sent.
        /// </summary>
        public virtual string CallWSNullify(WSParams wsParams)
        {
            using (var nfeInutilize = (NfeInutilizacao2)GetWSNullify(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeInutilize.nfeInutilizacaoNF2(WSHelper.GetXmlNode(wsParams.SendXml, "inutNFe")));
            }
        }

        
        /// <summary>
        /// Builds the CadConsultaCadastro2 proxy for registry queries, with the header type from
        /// NFeConsultaCadastro.
        /// </summary>
        public virtual Object GetWSRegisterConsult(WSParams wsParams)
        {
            var nfeRegisterConsult = new CadConsultaCadastro2();
            nfeRegisterConsult.Url = wsParams.Url;
            nfeRegisterConsult.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                nfeRegisterConsult.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
            {
                nfeRegisterConsult.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback = ((senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = wsParams.UseSSL3 ? AllSecurityProtocols : AllSecurityProtocols & ~SecurityProtocolType.Ssl3;
            }

            if (wsParams.UseSOAPHeader)
            {
                var nfeCabecMsg = new NFeConsultaCadastro.nfeCabecMsg();
                nfeCabecMsg.cUF = wsParams.Uf.ToString();
                nfeCabecMsg.versaoDados = wsParams.Version;
                nfeRegisterConsult.nfeCabecMsgValue = nfeCabecMsg;
            }

            return nfeRegisterConsult;
        }
        /// <summary>
        /// Uses the element name ConsCad, with a capital C, when selecting the request node; the
        /// value passed to GetXmlNode must match that spelling.
        /// </summary>
        public virtual string CallWSRegisterConsult(WSParams wsParams)
        {
            using (var nfeRegisterConsult = (CadConsultaCadastro2)GetWSRegisterConsult(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeRegisterConsult.consultaCadastro2(WSHelper.GetXmlNode(wsParams.SendXml, "ConsCad")));
            }
        }

        
        /// <summary>
        /// Builds the NfeStatusServico2 proxy. Since it writes the same global callback and
        /// SecurityProtocol, a status check changes the TLS settings for later calls too.
        /// </summary>
        public virtual Object GetWSServiceStatus(WSParams wsParams)
        {
            var nfeServiceStatus = new NfeStatusServico2();
            nfeServiceStatus.Url = wsParams.Url;
            nfeServiceStatus.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                nfeServiceStatus.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
            {
                nfeServiceStatus.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback = ((senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = wsParams.UseSSL3 ? AllSecurityProtocols : AllSecurityProtocols & ~SecurityProtocolType.Ssl3;
            }

            if (wsParams.UseSOAPHeader)
            {
                var nfeCabecMsg = new NFeStatusServico.nfeCabecMsg();
                nfeCabecMsg.cUF = wsParams.Uf.ToString();
                nfeCabecMsg.versaoDados = wsParams.Version;
                nfeServiceStatus.nfeCabecMsgValue = nfeCabecMsg;
            }

            return nfeServiceStatus;
        }
        /// <summary>
        /// Sends the consStatServ node to nfeStatusServicoNF2 and returns the verified reply.
        /// </summary>
        public virtual string CallWSServiceStatus(WSParams wsParams)
        {
            using (var nfeServiceStatus = (NfeStatusServico2)GetWSServiceStatus(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeServiceStatus.nfeStatusServicoNF2(WSHelper.GetXmlNode(wsParams.SendXml, "consStatServ")));
            }
        }

        
        /// <summary>
        /// Builds the RecepcaoEvento proxy for event submission, with the header class taken from
        /// NFeRecepcaoEvento.
        /// </summary>
        public virtual Object GetWSEventReceipt(WSParams wsParams)
        {
            var nfeRecepcaoEvento = new RecepcaoEvento();
            nfeRecepcaoEvento.Url = wsParams.Url;
            nfeRecepcaoEvento.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                nfeRecepcaoEvento.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
            {
                nfeRecepcaoEvento.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback = ((senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = wsParams.UseSSL3 ? AllSecurityProtocols : AllSecurityProtocols & ~SecurityProtocolType.Ssl3;
            }

            if (wsParams.UseSOAPHeader)
            {
                var nfeCabecMsg = new NFeRecepcaoEvento.nfeCabecMsg();
                nfeCabecMsg.cUF = wsParams.Uf.ToString();
                nfeCabecMsg.versaoDados = wsParams.Version;
                nfeRecepcaoEvento.nfeCabecMsgValue = nfeCabecMsg;
            }

            return nfeRecepcaoEvento;
        }
        /// <summary>
        /// Sends the envEvento node to nfeRecepcaoEvento. A single request node is passed, whatever
        /// number of events it contains.
        /// </summary>
        public virtual string CallWSEventReceipt(WSParams wsParams)
        {
            using (var nfeRecepcaoEvento = (RecepcaoEvento)GetWSEventReceipt(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeRecepcaoEvento.nfeRecepcaoEvento(WSHelper.GetXmlNode(wsParams.SendXml, "envEvento")));
            }
        }

        
        /// <summary>
        /// Builds the NfeDownloadNF proxy, with the same steps and optional header as the other
        /// NF-e services.
        /// </summary>
        public virtual Object GetWSDownload(WSParams wsParams)
        {
            var nfeDownLoadNF = new NfeDownloadNF();
            nfeDownLoadNF.Url = wsParams.Url;
            nfeDownLoadNF.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                nfeDownLoadNF.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
            {
                nfeDownLoadNF.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback = ((senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = wsParams.UseSSL3 ? AllSecurityProtocols : AllSecurityProtocols & ~SecurityProtocolType.Ssl3;
            }

            if (wsParams.UseSOAPHeader)
            {
                var nfeCabecMsg = new NFeDownload.nfeCabecMsg();
                nfeCabecMsg.cUF = wsParams.Uf.ToString();
                nfeCabecMsg.versaoDados = wsParams.Version;
                nfeDownLoadNF.nfeCabecMsgValue = nfeCabecMsg;
            }

            return nfeDownLoadNF;
        }
        /// <summary>
        /// Sends the downloadNFe node to nfeDownloadNF and returns the verified reply.
        /// </summary>
        public virtual string CallWSDownload(WSParams wsParams)
        {
            using (var nfeDownLoadNF = (NfeDownloadNF)GetWSDownload(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeDownLoadNF.nfeDownloadNF(WSHelper.GetXmlNode(wsParams.SendXml, "downloadNFe")));
            }
        }

        
        /// <summary>
        /// Builds the NfeConsultaDest proxy. The variable name refers to download, but the object
        /// is the destination query service.
        /// </summary>
        public virtual Object GetWSDestConsult(WSParams wsParams)
        {
            var nfeDownLoadNFDest = new NfeConsultaDest();
            nfeDownLoadNFDest.Url = wsParams.Url;
            nfeDownLoadNFDest.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                nfeDownLoadNFDest.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
            {
                nfeDownLoadNFDest.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback = ((senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = wsParams.UseSSL3 ? AllSecurityProtocols : AllSecurityProtocols & ~SecurityProtocolType.Ssl3;
            }

            if (wsParams.UseSOAPHeader)
            {
                var nfeCabecMsg = new NFeConsultaDest.nfeCabecMsg();
                nfeCabecMsg.cUF = wsParams.Uf.ToString();
                nfeCabecMsg.versaoDados = wsParams.Version;
                nfeDownLoadNFDest.nfeCabecMsgValue = nfeCabecMsg;
            }

            return nfeDownLoadNFDest;
        }
        /// <summary>
        /// Sends the consNFeDest node to nfeConsultaNFDest.
        /// </summary>
        public virtual string CallWSDestConsult(WSParams wsParams)
        {
            using (var nfeDownLoadNFDest = (NfeConsultaDest)GetWSDestConsult(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeDownLoadNFDest.nfeConsultaNFDest(WSHelper.GetXmlNode(wsParams.SendXml, "consNFeDest")));
            }
        }

        /// <summary>
        /// Unlike most Get methods here, this one is not virtual, so a subclass cannot override it
        /// through WSDefault. It also never builds an nfeCabecMsg, so UseSOAPHeader, Uf and Version
        /// are ignored for this service.
        /// </summary>
        public Object GetWSDFeConsult(WSParams wsParams)
        {
            // The class name is qualified with its namespace, because the namespace and the proxy
            // class are both called NFeDistribuicaoDFe.
            var distDFeInt = new NFeDistribuicaoDFe.NFeDistribuicaoDFe();
            distDFeInt.Url = wsParams.Url;
            distDFeInt.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                distDFeInt.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
            {
                distDFeInt.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback = ((senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = wsParams.UseSSL3 ? AllSecurityProtocols : AllSecurityProtocols & ~SecurityProtocolType.Ssl3;
            }

            return distDFeInt;
        }
        /// <summary>
        /// Not virtual, like its Get method. It casts to the fully qualified NFeDistribuicaoDFe
        /// type built above.
        /// </summary>
        public string CallWSDFeConsult(WSParams wsParams)
        {
            using (var distDFeInt = (NFeDistribuicaoDFe.NFeDistribuicaoDFe)GetWSDFeConsult(wsParams))
            {
                // Reassigns the timeout that GetWSDFeConsult already set from the same
                // wsParams.TimeOut, so the value sent is the same in both places.
                distDFeInt.Timeout = wsParams.TimeOut;
                // Sends the distDFeInt node to nfeDistDFeInteresse and returns the verified reply.
                return WSHelper.VerifyWSReturn(distDFeInt.nfeDistDFeInteresse(WSHelper.GetXmlNode(wsParams.SendXml, "distDFeInt")));
            }
        }

        
        /// <summary>
        /// Builds the RECOPIWS proxy. No header is attached, so UseSOAPHeader, Uf and Version have
        /// no effect on this service.
        /// </summary>
        public virtual Object GetWSRecopi(WSParams wsParams)
        {
            var nfeRecopi = new RECOPIWS();
            nfeRecopi.Url = wsParams.Url;
            nfeRecopi.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                nfeRecopi.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
            {
                nfeRecopi.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback = ((senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = wsParams.UseSSL3 ? AllSecurityProtocols : AllSecurityProtocols & ~SecurityProtocolType.Ssl3;
            }

            return nfeRecopi;
        }
        /// <summary>
        /// Passes the whole SendXml string to SolicitarOperacaoLote without GetXmlNode. The reply
        /// is returned directly, without WSHelper.VerifyWSReturn.
        /// </summary>
        public virtual string CallWSRecopi(WSParams wsParams)
        {
            using (var nfeRecopi = (RECOPIWS)GetWSRecopi(wsParams))
            {
                return nfeRecopi.SolicitarOperacaoLote(wsParams.SendXml);
            }
        }

        
        /// <summary>
        /// Builds the RegistroSaida2 proxy for registering an exit.
        /// </summary>
        public virtual Object GetWSCheckout(WSParams wsParams)
        {
            var nfeRegSaida = new RegistroSaida2();
            nfeRegSaida.Url = wsParams.Url;
            nfeRegSaida.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                nfeRegSaida.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
            {
                nfeRegSaida.Proxy = wsParams.Proxy;
            }
            // The header is set here whether or not UseSOAPHeader is true, so every exit
            // registration sends cUF and versaoDados.
            nfeRegSaida.nfeCabecMsgValue = new NFeRegistrarSaida.nfeCabecMsg { versaoDados = wsParams.Version, cUF = wsParams.Uf.ToString() };

            ServicePointManager.ServerCertificateValidationCallback = ((senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = wsParams.UseSSL3 ? AllSecurityProtocols : AllSecurityProtocols & ~SecurityProtocolType.Ssl3;
            }

            return nfeRegSaida;
        }
        /// <summary>
        /// Sends the envRegSaida node to registrarSaida and returns the verified reply.
        /// </summary>
        public virtual string CallWSCheckout(WSParams wsParams)
        {
            using (var nfeRegSaida = (RegistroSaida2)GetWSCheckout(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeRegSaida.registrarSaida(WSHelper.GetXmlNode(wsParams.SendXml, "envRegSaida")));
            }
        }

        
        /// <summary>
        /// Builds the CancRegSaida2 proxy for cancelling an exit registration.
        /// </summary>
        public virtual Object GetWSCancCheckout(WSParams wsParams)
        {
            var nfeCancRegSaida = new CancRegSaida2();
            nfeCancRegSaida.Url = wsParams.Url;
            nfeCancRegSaida.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                nfeCancRegSaida.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
            {
                nfeCancRegSaida.Proxy = wsParams.Proxy;
            }

            // As with GetWSCheckout, the header is always attached, with no UseSOAPHeader check.
            nfeCancRegSaida.nfeCabecMsgValue = new NFeCancRegSaida.nfeCabecMsg { versaoDados = wsParams.Version, cUF = wsParams.Uf.ToString() };

            ServicePointManager.ServerCertificateValidationCallback = ((senderX, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = wsParams.UseSSL3 ? AllSecurityProtocols : AllSecurityProtocols & ~SecurityProtocolType.Ssl3;
            }

            return nfeCancRegSaida;
        }
        /// <summary>
        /// Sends the cancRegSaida node to cancRegSaida2. It is the last of the paired operations
        /// and follows the same Get, cast, send, verify and dispose sequence.
        /// </summary>
        public virtual string CallWSCancCheckout(WSParams wsParams)
        {
            using (var nfeCancCheckoutRegSaida = (CancRegSaida2)GetWSCancCheckout(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeCancCheckoutRegSaida.cancRegSaida2(WSHelper.GetXmlNode(wsParams.SendXml, "cancRegSaida")));
            }
        }
    }
}
