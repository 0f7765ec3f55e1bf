/*
 * Builds and calls the SOAP client proxies for the Mato Grosso 4.00 web services, one Get/Call
 * override pair per operation. Each Get method creates a typed proxy and copies the URL, the
 * timeout, an optional client certificate and an optional proxy from WSParams onto it. It also
 * writes process-wide ServicePointManager state: the server certificate callback and the allowed
 * security protocols. The matching Call method casts that object back, sends one node taken from
 * SendXml, passes the response through WSHelper.VerifyWSReturn and disposes the proxy. Because
 * ServicePointManager is static, every Get call rewrites settings shared by all HTTP traffic in
 * the process, and the most recent UseSSL3 choice is the one in effect.
 */
using System;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.Default;
using JalvaTec.eForms.SEFAZ.WebReferences.Helper;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeMTRecepcaoEvento400;
using JalvaTec.eForms.SEFAZ.WebReferences.NfeMTInutilizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NfeMTAutorizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NfeMTStatusServico400;
using JalvaTec.eForms.SEFAZ.WebReferences.NfeMTRetAutorizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NfeMTCadConsultaCadastro400;

namespace JalvaTec.eForms.SEFAZ.WebReferences.WebServices.MT._400
{
    /// <summary>
    /// Overrides the WSDefault400 hooks so that each operation is served by the MT generated proxy
    /// classes, while the shared request settings still come from WSParams.
    /// </summary>
    class WSMatoGrosso400 : WSDefault400
    {
        public static WSMatoGrosso400 _instance;
        /// <summary>
        /// Creates the instance on the first read and returns that same object on every later read.
        /// Because _instance is public, any code that assigns it directly changes what Instance
        /// returns.
        /// </summary>
        public static WSMatoGrosso400 Instance => _instance ?? ( _instance = new WSMatoGrosso400() );

        /// <summary>
        /// Accepts the server certificate only when the handshake reported no policy errors. A name
        /// mismatch, an untrusted chain or a missing certificate each make the request fail. Every
        /// Get method below registers this callback.
        /// </summary>
        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        #region Autorizacao
        /// <summary>
        /// Returns the proxy as Object so the base class signature stays uniform, and
        /// CallWSAuthorize casts it back to NfeAutorizacao4. A subclass overriding this to return
        /// another type would make that cast throw InvalidCastException.
        /// </summary>
        public override Object GetWSAuthorize(WSParams wsParams)
        {
            var wsdlMT = new NfeAutorizacao4();
            wsdlMT.Url = wsParams.Url;
            wsdlMT.Timeout = wsParams.TimeOut;
            // With no certificate, the collection stays empty and the request is sent without a
            // client certificate.
            if (wsParams.Certificate != null)
            {
                wsdlMT.ClientCertificates.Add(wsParams.Certificate);
            }
            // This is an assignment, not an addition, so it replaces any callback set elsewhere in
            // the process. It then applies to every later HTTPS request, not only to this proxy.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                ValidateServerCertificate
            );

            // When UseProxy is false, the proxy's Proxy property keeps whatever value the
            // generated class gives it.
            if (wsParams.UseProxy)
            {
                wsdlMT.Proxy = wsParams.Proxy;
            }

            // When the version check below passes, this value is overwritten at once. Ssl3 alone
            // therefore stands only when WSHelper.ValidDotVersion returns false.
            if (wsParams.UseSSL3) { ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3; }

            if (WSHelper.ValidDotVersion())
            {
                // The flags are OR-combined. With UseSSL3 false, the zero cast adds nothing and
                // the result is Tls11 | Tls12 | Tls13. With UseSSL3 true, the result is Ssl3 |
                // Tls11 | Tls12 | Tls13.
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls13;

            }
            return wsdlMT;
        }

        /// <summary>
        /// The using block disposes the proxy after the single call, and also when the call throws.
        /// The string returned is whatever WSHelper.VerifyWSReturn makes of the raw response.
        /// </summary>
        public override string CallWSAuthorize(WSParams wsParams)
        {
            using (var wsdlMT = (NfeAutorizacao4) GetWSAuthorize(wsParams))
            {
                // In compact mode, the whole SendXml goes unchanged to the zip operation.
                // Otherwise only its enviNFe node is sent through nfeAutorizacaoLote.
                if (wsParams.CompactSend)
                    return WSHelper.VerifyWSReturn(wsdlMT.nfeAutorizacaoLoteZip(wsParams.SendXml));
                else
                    return WSHelper.VerifyWSReturn(wsdlMT.nfeAutorizacaoLote(wsParams.SendXml.GetXmlNode("enviNFe")));
            }
        }
        #endregion

        #region RetAutorizacao
        /// <summary>
        /// Follows the same setup sequence as GetWSAuthorize but builds the NfeRetAutorizacao4
        /// proxy.
        /// </summary>
        public override Object GetWSRetAuthorize(WSParams wsParams)
        {
            var wsdlMT = new NfeMTRetAutorizacao400.NfeRetAutorizacao4();
            wsdlMT.Url = wsParams.Url;
            wsdlMT.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
            {
                wsdlMT.ClientCertificates.Add(wsParams.Certificate);
            }
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                ValidateServerCertificate
            );

            if (wsParams.UseProxy)
            {
                wsdlMT.Proxy = wsParams.Proxy;
            }

            if (wsParams.UseSSL3) { ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3; }

            if (WSHelper.ValidDotVersion())
            {
                // The same protocol combination as in GetWSAuthorize, so a RetAutorizacao call
                // leaves the process with the same TLS settings an Autorizacao call would.
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls13;
            }

            return wsdlMT;
        }

        /// <summary>
        /// Sends the consReciNFe node from SendXml to nfeRetAutorizacaoLote and returns the
        /// verified response.
        /// </summary>
        public override string CallWSRetAuthorize(WSParams wsParams)
        {
            using (var wsdlMT = (NfeRetAutorizacao4)GetWSRetAuthorize(wsParams))
            {
                return WSHelper.VerifyWSReturn(wsdlMT.nfeRetAutorizacaoLote(wsParams.SendXml.GetXmlNode("consReciNFe")));
            }
        }
        #endregion

        #region Receipt
        /// <summary>
        /// Builds the same NfeAutorizacao4 proxy type as GetWSAuthorize. The Receipt pair differs
        /// from the Authorize pair only because it has no compact-send branch.
        /// </summary>
        public override Object GetWSReceipt(WSParams wsParams)
        {
            var wsdlMT = new NfeMTAutorizacao400.NfeAutorizacao4();
            wsdlMT.Url = wsParams.Url;
            wsdlMT.Timeout = wsParams.TimeOut;

            if (wsParams.Certificate != null)
            {
                wsdlMT.ClientCertificates.Add(wsParams.Certificate);
            }

            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                ValidateServerCertificate
            );

            if (wsParams.UseProxy)
            {
                wsdlMT.Proxy = wsParams.Proxy;
            }

            if (wsParams.UseSSL3) { ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3; }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls13;
            }
            return wsdlMT;
        }

        /// <summary>
        /// Always sends the enviNFe node through nfeAutorizacaoLote, whatever the value of
        /// CompactSend.
        /// </summary>
        public override string CallWSReceipt(WSParams wsParams)
        {
            using (var wsdlMT = (NfeAutorizacao4)GetWSReceipt(wsParams))
            {
                return WSHelper.VerifyWSReturn(wsdlMT.nfeAutorizacaoLote(wsParams.SendXml.GetXmlNode("enviNFe")));
            }
        }
        #endregion

        #region RetReceipt
        /// <summary>
        /// From here on, the HTTP proxy is set before the certificate callback is registered. The
        /// two steps touch different objects, so this order gives the same end state as in the
        /// earlier methods.
        /// </summary>
        public override Object GetWSRetReceipt(WSParams wsParams)
        {
            var wsdlMT = new NfeMTRetAutorizacao400.NfeRetAutorizacao4();
            wsdlMT.Url = wsParams.Url;
            wsdlMT.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
            {
                wsdlMT.ClientCertificates.Add(wsParams.Certificate);
            }

            if (wsParams.UseProxy)
            {
                wsdlMT.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                ValidateServerCertificate
            );

            // As in every Get method, this Ssl3 assignment is kept only if the version check that
            // follows fails.
            if (wsParams.UseSSL3) { ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3; }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls13;
            }

            return wsdlMT;
        }

        /// <summary>
        /// Produces the same request as CallWSRetAuthorize: the consReciNFe node sent to
        /// nfeRetAutorizacaoLote.
        /// </summary>
        public override string CallWSRetReceipt(WSParams wsParams)
        {
            using (var wsdlMT = (NfeMTRetAutorizacao400.NfeRetAutorizacao4)GetWSRetReceipt(wsParams))
            {
                return WSHelper.VerifyWSReturn(wsdlMT.nfeRetAutorizacaoLote(wsParams.SendXml.GetXmlNode("consReciNFe")));
            }
        }
        #endregion

        #region Nullify
        /// <summary>
        /// Follows the same setup sequence on the NfeInutilizacao4 proxy, including the global
        /// callback and protocol writes.
        /// </summary>
        public override Object GetWSNullify(WSParams wsParams)
        {
            var wsdlMT = new NfeMTInutilizacao400.NfeInutilizacao4();
            wsdlMT.Url = wsParams.Url;
            wsdlMT.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
            {
                wsdlMT.ClientCertificates.Add(wsParams.Certificate);
            }

            if (wsParams.UseProxy)
            {
                wsdlMT.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                ValidateServerCertificate
            );

            if (wsParams.UseSSL3) { ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3; }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls13;
            }
            return wsdlMT;
        }

        /// <summary>
        /// Sends the inutNFe node from SendXml to nfeInutilizacaoNF. The proxy is disposed once the
        /// response has been verified.
        /// </summary>
        public override string CallWSNullify(WSParams wsParams)
        {
            using (var wsdlMT = (NfeMTInutilizacao400.NfeInutilizacao4)GetWSNullify(wsParams))
            {
                return WSHelper.VerifyWSReturn(wsdlMT.nfeInutilizacaoNF(wsParams.SendXml.GetXmlNode("inutNFe")));
            }
        }
        #endregion

        #region ServiceStatus
        /// <summary>
        /// Follows the same setup sequence on the NfeStatusServico4 proxy. The client certificate
        /// is attached here as well when one is supplied.
        /// </summary>
        public override Object GetWSServiceStatus(WSParams wsParams)
        {
            var wsdlMT = new NfeMTStatusServico400.NfeStatusServico4();
            wsdlMT.Url = wsParams.Url;
            wsdlMT.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
            {
                wsdlMT.ClientCertificates.Add(wsParams.Certificate);
            }

            if (wsParams.UseProxy)
            {
                wsdlMT.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                ValidateServerCertificate
            );

            if (wsParams.UseSSL3) { ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3; }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls13;
            }
            return wsdlMT;
        }

        /// <summary>
        /// Sends the consStatServ node to nfeStatusServicoNF and returns the verified response
        /// string.
        /// </summary>
        public override string CallWSServiceStatus(WSParams wsParams)
        {
            using (var wsdlMT = (NfeStatusServico4)GetWSServiceStatus(wsParams))
            {
                return WSHelper.VerifyWSReturn(wsdlMT.nfeStatusServicoNF(wsParams.SendXml.GetXmlNode("consStatServ")));
            }
        }
        #endregion

        #region EventReceipt
        /// <summary>
        /// Follows the same setup sequence on the RecepcaoEvento4 proxy from the
        /// NFeMTRecepcaoEvento400 namespace.
        /// </summary>
        public override Object GetWSEventReceipt(WSParams wsParams)
        {
            var wsdlMT = new NFeMTRecepcaoEvento400.RecepcaoEvento4();
            wsdlMT.Url = wsParams.Url;
            wsdlMT.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
            {
                wsdlMT.ClientCertificates.Add(wsParams.Certificate);
            }

            if (wsParams.UseProxy)
            {
                wsdlMT.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                ValidateServerCertificate
            );

            if (wsParams.UseSSL3) { ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3; }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls13;
            }
            return wsdlMT;
        }

        /// <summary>
        /// Sends the envEvento node from SendXml to nfeRecepcaoEvento. The proxy is disposed when
        /// the using block ends.
        /// </summary>
        public override string CallWSEventReceipt(WSParams wsParams)
        {
            using (var wsdlMT = (NFeMTRecepcaoEvento400.RecepcaoEvento4) GetWSEventReceipt(wsParams))
            {
                return WSHelper.VerifyWSReturn(wsdlMT.nfeRecepcaoEvento(wsParams.SendXml.GetXmlNode("envEvento")));
            }
        }

        #endregion
        #region RegisterConsult
        /// <summary>
        /// Follows the same setup sequence on the CadConsultaCadastro4 proxy, so calling it also
        /// resets the process-wide certificate callback and protocol flags.
        /// </summary>
        public override Object GetWSRegisterConsult(WSParams wsParams)
        {
            var wsdlMT = new NfeMTCadConsultaCadastro400.CadConsultaCadastro4();
            wsdlMT.Url = wsParams.Url;
            wsdlMT.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
            {
                wsdlMT.ClientCertificates.Add(wsParams.Certificate);
            }

            if (wsParams.UseProxy)
            {
                wsdlMT.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                ValidateServerCertificate
            );

            if (wsParams.UseSSL3) { ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3; }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls13;
            }
            return wsdlMT;

        }

        /// <summary>
        /// Sends the ConsCad node to consultaCadastro. The node name is matched with this exact
        /// capitalisation, unlike the lower-case first letter of the other operations' root names.
        /// </summary>
        public override string CallWSRegisterConsult(WSParams wsParams)
        {
            using (var wsdlMT = (NfeMTCadConsultaCadastro400.CadConsultaCadastro4) GetWSRegisterConsult(wsParams))
            {
                return WSHelper.VerifyWSReturn(wsdlMT.consultaCadastro(wsParams.SendXml.GetXmlNode("ConsCad")));
            }
        }
        #endregion
    }

}
