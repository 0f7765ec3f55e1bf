/*
 * Builds and calls the generated clients for seven CT-e web services: lot receipt, receipt result,
 * nullification, document consult, service status, event receipt and DFe distribution. Each Get
 * method creates one client and copies the URL, timeout, client certificate and proxy from
 * WSParams. It then sets the TLS options on ServicePointManager and attaches a cteCabecMsg header
 * carrying the state code and data version. The matching Call method takes that client, sends one
 * XML node, disposes the client and passes the reply through WSHelper.VerifyWSReturn.
 * ServicePointManager is static, so every Get call rewrites the certificate callback and protocol
 * set for the whole process.
 */
using JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcao;
using JalvaTec.eForms.SEFAZ.WebReferences.Enum;
using JalvaTec.eForms.SEFAZ.WebReferences.Helper;
using JalvaTec.eForms.SEFAZ.WebReferences.Interface;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace JalvaTec.eForms.SEFAZ.WebReferences.WebServices.CTe
{
    /// <summary>
    /// Default implementation of IWSCallerCTe; every member is virtual, so a subclass can replace
    /// the setup of one service and keep the rest.
    /// </summary>
    public class WSCTeDefault : IWSCallerCTe
    {
        #region INSTANCE

        /// <summary>
        /// Backing field for Instance; it is public, so code that assigns it directly changes what
        /// Instance returns.
        /// </summary>
        public static WSCTeDefault _instance;
        /// <summary>
        /// Creates the object on first read through the ?? assignment and returns that same object
        /// afterwards, unless _instance is reassigned.
        /// </summary>
        public static WSCTeDefault Instance
        {
            get
            {
                return _instance ?? (_instance = new WSCTeDefault());
            }
        }

        #endregion

        /// <summary>
        /// Returns the configured client typed as object; CallWSCTeReceipt casts it back to
        /// CteRecepcao, so an override must return that type or the cast throws
        /// InvalidCastException.
        /// </summary>
        public virtual object GetWSCTeReceipt(WSParams wsParams)
        {
            var service = new CteRecepcao();
            service.Url = wsParams.Url;
            service.Timeout = wsParams.TimeOut;

            // Without a certificate, the request goes out with no client certificate added.
            if (wsParams.Certificate != null)
            {
                service.ClientCertificates.Add(wsParams.Certificate);
            }

            // When UseProxy is false, the client keeps its default proxy and wsParams.Proxy is
            // ignored.
            if (wsParams.UseProxy)
            {
                service.Proxy = wsParams.Proxy;
            }

            // Accepts a server certificate only when SslPolicyErrors reports none; this static
            // handler replaces any earlier one for all connections in the process.
            ServicePointManager.ServerCertificateValidationCallback
                = (o, certificate, chain, errors) => errors == SslPolicyErrors.None;

            // This assignment only holds when ValidDotVersion returns false; otherwise the next
            // block overwrites it.
            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            // Worked cases: UseSSL3 false and ValidDotVersion true gives Tls|Tls11|Tls12|Tls13,
            // and UseSSL3 true adds Ssl3 to that set. With ValidDotVersion false and UseSSL3
            // false, SecurityProtocol is left as an earlier call or the runtime set it.
            if (WSHelper.ValidDotVersion())
            {
                // Casting zero to SecurityProtocolType supplies an empty flag, so when SSL3 is not
                // wanted the OR adds nothing.
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            }

            // Request header: cUF carries the string form of wsParams.Uf and versaoDados carries
            // ReceiptVersion. Each service below fills its own header type the same way.
            var cteCabec = new cteCabecMsg();
            cteCabec.cUF = wsParams.Uf.ToString();
            cteCabec.versaoDados = wsParams.ReceiptVersion;
            service.cteCabecMsgValue = cteCabec;

            return service;
        }
        /// <summary>
        /// The using block disposes the client after its single request, so a client from
        /// GetWSCTeReceipt is never reused across calls.
        /// </summary>
        public virtual string CallWSCTeReceipt(WSParams wsParams)
        {
            // Sends the node of wsParams.SendXml that WSHelper.GetXmlNode returns for the name
            // enviCTe; the reply is then handed to WSHelper.VerifyWSReturn, whose string is
            // returned.
            using (var obj = (CteRecepcao)GetWSCTeReceipt(wsParams))
                return WSHelper.VerifyWSReturn(obj.cteRecepcaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "enviCTe")));
        }

        /// <summary>
        /// Same setup as GetWSCTeReceipt, but built from the types in the CTeRetRecepcao namespace;
        /// each namespace has its own cteCabecMsg class, so headers cannot be shared between
        /// services.
        /// </summary>
        public virtual object GetWSCTeRetReceipt(WSParams wsParams)
        {
            var service = new CTeRetRecepcao.CteRetRecepcao();
            service.Url = wsParams.Url;
            service.Timeout = wsParams.TimeOut;

            if (wsParams.Certificate != null)
            {
                service.ClientCertificates.Add(wsParams.Certificate);
            }

            if (wsParams.UseProxy)
            {
                service.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback
                = (o, certificate, chain, errors) => errors == SslPolicyErrors.None;

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            }

            var cteCabec = new CTeRetRecepcao.cteCabecMsg();
            cteCabec.cUF = wsParams.Uf.ToString();
            // The receipt result header also takes ReceiptVersion as its data version, as every
            // service in this class does.
            cteCabec.versaoDados = wsParams.ReceiptVersion;
            service.cteCabecMsgValue = cteCabec;

            return service;
        }
        /// <summary>
        /// Mirrors CallWSCTeReceipt, using the consReciCTe node and the cteRetRecepcao operation.
        /// </summary>
        public virtual string CallWSCTeRetReceipt(WSParams wsParams)
        {
            using (var obj = (CTeRetRecepcao.CteRetRecepcao)GetWSCTeRetReceipt(wsParams))
                return WSHelper.VerifyWSReturn(obj.cteRetRecepcao(WSHelper.GetXmlNode(wsParams.SendXml, "consReciCTe")));
        }

        /// <summary>
        /// The namespace CTeInutilização contains non-ASCII characters while the class
        /// CteInutilizacao does not, so both spellings must stay exactly as written.
        /// </summary>
        public virtual object GetWSCTeNullify(WSParams wsParams)
        {
            var service = new CTeInutilização.CteInutilizacao();
            service.Url = wsParams.Url;
            service.Timeout = wsParams.TimeOut;

            if (wsParams.Certificate != null)
            {
                service.ClientCertificates.Add(wsParams.Certificate);
            }

            if (wsParams.UseProxy)
            {
                service.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback
                = (o, certificate, chain, errors) => errors == SslPolicyErrors.None;

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            }

            var cteCabec = new CTeInutilização.cteCabecMsg();
            cteCabec.cUF = wsParams.Uf.ToString();
            cteCabec.versaoDados = wsParams.ReceiptVersion;
            service.cteCabecMsgValue = cteCabec;

            return service;
        }
        /// <summary>
        /// Sends the inutCTe node through cteInutilizacaoCT and returns the reply after
        /// VerifyWSReturn.
        /// </summary>
        public virtual string CallWSCTeNullify(WSParams wsParams)
        {
            using (var obj = (CTeInutilização.CteInutilizacao)GetWSCTeNullify(wsParams))
                return WSHelper.VerifyWSReturn(obj.cteInutilizacaoCT(WSHelper.GetXmlNode(wsParams.SendXml, "inutCTe")));
        }

        /// <summary>
        /// Document consult client, set up exactly like the others apart from its namespace types.
        /// </summary>
        public virtual object GetWSCTeConsult(WSParams wsParams)
        {
            var service = new CTeConsulta.CteConsulta();
            service.Url = wsParams.Url;
            service.Timeout = wsParams.TimeOut;

            if (wsParams.Certificate != null)
            {
                service.ClientCertificates.Add(wsParams.Certificate);
            }

            if (wsParams.UseProxy)
            {
                service.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback
                = (o, certificate, chain, errors) => errors == SslPolicyErrors.None;

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            }

            var cteCabec = new CTeConsulta.cteCabecMsg();
            cteCabec.cUF = wsParams.Uf.ToString();
            cteCabec.versaoDados = wsParams.ReceiptVersion;
            service.cteCabecMsgValue = cteCabec;

            return service;
        }
        /// <summary>
        /// Sends the consSitCTe node to cteConsultaCT.
        /// </summary>
        public virtual string CallWSCTeConsult(WSParams wsParams)
        {
            using (var obj = (CTeConsulta.CteConsulta)GetWSCTeConsult(wsParams))
                return WSHelper.VerifyWSReturn(obj.cteConsultaCT(WSHelper.GetXmlNode(wsParams.SendXml, "consSitCTe")));
        }

        /// <summary>
        /// Service status client; the TLS settings applied here stay in force for every later
        /// request in the process, not only this one.
        /// </summary>
        public virtual object GetWSCTeServiceStatus(WSParams wsParams)
        {
            var service = new CTeStatusServico.CteStatusServico();
            service.Url = wsParams.Url;
            service.Timeout = wsParams.TimeOut;

            if (wsParams.Certificate != null)
            {
                service.ClientCertificates.Add(wsParams.Certificate);
            }

            if (wsParams.UseProxy)
            {
                service.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback
                = (o, certificate, chain, errors) => errors == SslPolicyErrors.None;

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            }

            var cteCabec = new CTeStatusServico.cteCabecMsg();
            cteCabec.cUF = wsParams.Uf.ToString();
            cteCabec.versaoDados = wsParams.ReceiptVersion;
            service.cteCabecMsgValue = cteCabec;

            return service;
        }
        /// <summary>
        /// The element name consStatServCte ends in lowercase "te", unlike the other names here;
        /// GetXmlNode receives it exactly as written.
        /// </summary>
        public virtual string CallWSCTeServiceStatus(WSParams wsParams)
        {
            using (var obj = (CTeStatusServico.CteStatusServico)GetWSCTeServiceStatus(wsParams))
                return WSHelper.VerifyWSReturn(obj.cteStatusServicoCT(WSHelper.GetXmlNode(wsParams.SendXml, "consStatServCte")));
        }

        /// <summary>
        /// Event receipt client, configured with the same certificate, proxy, TLS and header steps
        /// as the others.
        /// </summary>
        public virtual object GetWSCTeEventReceipt(WSParams wsParams)
        {
            var service = new CTeRecepcaoEvento.CteRecepcaoEvento();
            service.Url = wsParams.Url;
            service.Timeout = wsParams.TimeOut;

            if (wsParams.Certificate != null)
            {
                service.ClientCertificates.Add(wsParams.Certificate);
            }

            if (wsParams.UseProxy)
            {
                service.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback
                = (o, certificate, chain, errors) => errors == SslPolicyErrors.None;

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            }

            var cteCabec = new CTeRecepcaoEvento.cteCabecMsg();
            cteCabec.cUF = wsParams.Uf.ToString();
            cteCabec.versaoDados = wsParams.ReceiptVersion;
            service.cteCabecMsgValue = cteCabec;

            return service;
        }
        /// <summary>
        /// Sends the eventoCTe node to cteRecepcaoEvento.
        /// </summary>
        public virtual string CallWSCTeEventReceipt(WSParams wsParams)
        {
            using (var obj = (CTeRecepcaoEvento.CteRecepcaoEvento)GetWSCTeEventReceipt(wsParams))
                return WSHelper.VerifyWSReturn(obj.cteRecepcaoEvento(WSHelper.GetXmlNode(wsParams.SendXml, "eventoCTe")));
        }

        /// <summary>
        /// DFe distribution client; the namespace and the class share the name CTeDistribuicaoDFe.
        /// </summary>
        public virtual object GetWSCTeDFeConsult(WSParams wsParams)
        {
            var service = new CTeDistribuicaoDFe.CTeDistribuicaoDFe();
            service.Url = wsParams.Url;
            service.Timeout = wsParams.TimeOut;

            if (wsParams.Certificate != null)
            {
                service.ClientCertificates.Add(wsParams.Certificate);
            }

            if (wsParams.UseProxy)
            {
                service.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback
                = (o, certificate, chain, errors) => errors == SslPolicyErrors.None;

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;
            }

            // The header type is nested inside the CTeDistribuicaoDFe class rather than sitting
            // beside it, which is why the name repeats.
            var cteCabec = new CTeDistribuicaoDFe.CTeDistribuicaoDFe.cteCabecMsg();
            cteCabec.cUF = wsParams.Uf.ToString();
            cteCabec.versaoDados = wsParams.ReceiptVersion;
            service.cteCabecMsgValue = cteCabec;

            return service;
        }
        /// <summary>
        /// Sends the distDFeInt node to cteDistDFeInteresse. As in every Call method, if the
        /// request or VerifyWSReturn throws, the using block still disposes the client.
        /// </summary>
        public virtual string CallWSCTeDFeConsult(WSParams wsParams)
        {
            using (var obj = (CTeDistribuicaoDFe.CTeDistribuicaoDFe)GetWSCTeDFeConsult(wsParams))
                return WSHelper.VerifyWSReturn(obj.cteDistDFeInteresse(WSHelper.GetXmlNode(wsParams.SendXml, "distDFeInt")));
        }
    }
}
