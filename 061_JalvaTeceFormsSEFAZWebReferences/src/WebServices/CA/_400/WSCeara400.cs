/*
 * Builds, configures and calls six generated SOAP clients (NFeAutorizacao4, NFeRetAutorizacao4,
 * NFeConsultaProtocolo4, NFeInutilizacao4, NFeStatusServico4, NFeRecepcaoEvento4) as overrides of
 * WSDefault400. Each operation is a pair: a Get method creates the client and copies URL, timeout,
 * client certificate and proxy from WSParams, and the matching Call method invokes that Get, sends
 * one XML node picked from SendXml and passes the reply through VerifyWSReturn. The Get methods
 * also write static ServicePointManager settings, so the most recent Get decides certificate
 * validation and allowed protocols for every connection the process opens afterwards. One shared
 * instance is reached through Instance.
 */
using JalvaTec.eForms.SEFAZ.WebReferences.NFeCEAutorizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeCEConsulta400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeCEInutilizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeCERecepcaoEvento400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeCERetAutorizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFeCEStatusServico400;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using JalvaTec.eForms.SEFAZ.WebReferences.Helper;
using System.Net;
using System.Net.Security;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.Default;

namespace JalvaTec.eForms.SEFAZ.WebReferences.WebServices.CA._400
{
    internal class WSCeara400 : WSDefault400
    {
        // Static instance
        public static WSCeara400 _instance;
        /// <summary>
        /// The instance is created on the first read of Instance and reused after that; because
        /// _instance is a public field, assigning it directly changes what Instance returns, and
        /// setting it to null makes the next read create a new one.
        /// </summary>
        public static WSCeara400 Instance => _instance ?? (_instance = new WSCeara400());

        #region Metodos Autorizar

        /// <summary>
        /// Returns object to match the base signature; the caller owns the returned client and must
        /// dispose it, as the Call methods do with using.
        /// </summary>
        public override object GetWSAuthorize(WSParams wsParams)
        {
            var obj = new NFeAutorizacao4();
            obj.Url = wsParams.Url;
            obj.Timeout = wsParams.TimeOut;
            // With no certificate in WSParams, the client sends no client certificate and the
            // server decides whether to accept the request.
            if (wsParams.Certificate != null)
                obj.ClientCertificates.Add(wsParams.Certificate);
            // This replaces the process-wide callback on every call. It accepts a server
            // certificate only when sslPolicyErrors is None, so a name mismatch, an untrusted
            // chain or a missing certificate makes the handshake fail.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            if (wsParams.UseProxy)
                obj.Proxy = wsParams.Proxy;
            // This Ssl3-only value survives only when ValidDotVersion returns false; otherwise the
            // next statement overwrites SecurityProtocol.
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            // Example: UseSSL3 true gives Ssl3|Tls|Tls11|Tls12|12288; UseSSL3 false gives
            // Tls|Tls11|Tls12|12288, since the cast 0 adds no flag. Setting this property affects
            // connections opened later by any code in the process.
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288; // TLS 1.3
            return obj;
        }

        public override string CallWSAuthorize(WSParams wsParams)
        {
            // The cast depends on GetWSAuthorize returning an NFeAutorizacao4; an override that
            // returns another type would make this throw InvalidCastException.
            var obj = (NFeAutorizacao4)GetWSAuthorize(wsParams);
            // using disposes the client even when the service call or VerifyWSReturn throws.
            using (obj)
            {
                // Get SendXml
                if (wsParams.CompactSend)
                    return obj.nfeAutorizacaoLoteZIP(wsParams.SendXml).VerifyWSReturn();
                // CompactSend chooses the operation: when true, the whole SendXml string goes to
                // nfeAutorizacaoLoteZIP; otherwise only the node named enviNFe is extracted and
                // sent to nfeAutorizacaoLote.
                return obj.nfeAutorizacaoLote(wsParams.SendXml.GetXmlNode("enviNFe")).VerifyWSReturn();
            }
        }

        /// <summary>
        /// Same setup as GetWSAuthorize, applied to the client that fetches the result of a
        /// submitted batch.
        /// </summary>
        public override object GetWSRetAuthorize(WSParams wsParams)
        {
            var obj = new NFeRetAutorizacao4();
            obj.Url = wsParams.Url;
            obj.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                obj.ClientCertificates.Add(wsParams.Certificate);
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            if (wsParams.UseProxy)
                obj.Proxy = wsParams.Proxy;
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288; // TLS 1.3
            return obj;
        }

        public override string CallWSRetAuthorize(WSParams wsParams)
        {
            // The request sent is the consReciNFe node taken from SendXml.
            var obj = (NFeRetAutorizacao4)GetWSRetAuthorize(wsParams);
            using (obj)
            {
                // Get SendXml
                return obj.nfeRetAutorizacaoLote(wsParams.SendXml.GetXmlNode("consReciNFe")).VerifyWSReturn();
            }
        }

        #endregion Metodos Autorizar

        #region Metodos Recibo

        /// <summary>
        /// Creates the same client type and applies the same settings as GetWSAuthorize, so a
        /// receipt request reaches the authorization operations.
        /// </summary>
        public override object GetWSReceipt(WSParams wsParams)
        {
            var obj = new NFeAutorizacao4();
            obj.Url = wsParams.Url;
            obj.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                obj.ClientCertificates.Add(wsParams.Certificate);
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            if (wsParams.UseProxy)
                obj.Proxy = wsParams.Proxy;
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288; // TLS 1.3
            return obj;
        }

        public override string CallWSReceipt(WSParams wsParams)
        {
            // Unlike CallWSAuthorize, this path always calls nfeAutorizacaoLote with the enviNFe
            // node and does not read CompactSend.
            var obj = (NFeAutorizacao4)GetWSReceipt(wsParams);
            using (obj)
            {
                // Get SendXml
                return obj.nfeAutorizacaoLote(wsParams.SendXml.GetXmlNode("enviNFe")).VerifyWSReturn();
            }
        }

        /// <summary>
        /// Matches GetWSRetAuthorize; only the proxy is assigned before the validation callback,
        /// and because each step is a plain assignment the order changes nothing.
        /// </summary>
        public override object GetWSRetReceipt(WSParams wsParams)
        {
            var obj = new NFeRetAutorizacao4();
            obj.Url = wsParams.Url;
            obj.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                obj.ClientCertificates.Add(wsParams.Certificate);
            if (wsParams.UseProxy)
                obj.Proxy = wsParams.Proxy;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288; // TLS 1.3
            return obj;
        }

        /// <summary>
        /// Performs the same request as CallWSRetAuthorize, sending the consReciNFe node.
        /// </summary>
        public override string CallWSRetReceipt(WSParams wsParams)
        {
            var obj = (NFeRetAutorizacao4)GetWSRetReceipt(wsParams);
            using (obj)
            {
                // Get SendXml
                return obj.nfeRetAutorizacaoLote(wsParams.SendXml.GetXmlNode("consReciNFe")).VerifyWSReturn();
            }
        }

        #endregion Metodos Recibo

        #region Metodos Consultar

        /// <summary>
        /// Configures the protocol-query client with the same certificate, proxy, validation and
        /// protocol rules as the other Get methods.
        /// </summary>
        public override object GetWSConsult(WSParams wsParams)
        {
            var obj = new NFeConsultaProtocolo4();
            obj.Url = wsParams.Url;
            obj.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                obj.ClientCertificates.Add(wsParams.Certificate);
            if (wsParams.UseProxy)
                obj.Proxy = wsParams.Proxy;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288; // TLS 1.3
            return obj;
        }

        /// <summary>
        /// Sends the consSitNFe node from SendXml to nfeConsultaNF.
        /// </summary>
        public override string CallWSConsult(WSParams wsParams)
        {
            var obj = (NFeConsultaProtocolo4)GetWSConsult(wsParams);
            using (obj)
            {
                // Get SendXml
                return obj.nfeConsultaNF(wsParams.SendXml.GetXmlNode("consSitNFe")).VerifyWSReturn();
            }
        }

        #endregion Metodos Consultar

        #region Metodos Inutilizar

        /// <summary>
        /// Configures the number-range client, again changing the process-wide validation callback
        /// and protocol flags.
        /// </summary>
        public override object GetWSNullify(WSParams wsParams)
        {
            var obj = new NFeInutilizacao4();
            obj.Url = wsParams.Url;
            obj.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                obj.ClientCertificates.Add(wsParams.Certificate);
            if (wsParams.UseProxy)
                obj.Proxy = wsParams.Proxy;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288; // TLS 1.3
            return obj;
        }

        /// <summary>
        /// Sends the inutNFe node from SendXml to nfeInutilizacaoNF.
        /// </summary>
        public override string CallWSNullify(WSParams wsParams)
        {
            var obj = (NFeInutilizacao4)GetWSNullify(wsParams);
            using (obj)
            {
                // Get SendXml
                return obj.nfeInutilizacaoNF(wsParams.SendXml.GetXmlNode("inutNFe")).VerifyWSReturn();
            }
        }

        #endregion Metodos Inutilizar

        #region Metodos Status Servico

        /// <summary>
        /// Configures the service-status client; the protocol flags it writes also apply to any
        /// other request made after this call.
        /// </summary>
        public override object GetWSServiceStatus(WSParams wsParams)
        {
            var obj = new NFeStatusServico4();
            obj.Url = wsParams.Url;
            obj.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                obj.ClientCertificates.Add(wsParams.Certificate);
            if (wsParams.UseProxy)
                obj.Proxy = wsParams.Proxy;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288; // TLS 1.3
            return obj;
        }

        /// <summary>
        /// Sends the consStatServ node from SendXml to nfeStatusServicoNF.
        /// </summary>
        public override string CallWSServiceStatus(WSParams wsParams)
        {
            var obj = (NFeStatusServico4)GetWSServiceStatus(wsParams);
            using (obj)
            {
                // Get SendXml
                return obj.nfeStatusServicoNF(wsParams.SendXml.GetXmlNode("consStatServ")).VerifyWSReturn();
            }
        }

        #endregion Metodos Status Servico

        #region Metodos Evento

        /// <summary>
        /// Configures the event client the same way as the other Get methods, including the global
        /// validation callback.
        /// </summary>
        public override object GetWSEventReceipt(WSParams wsParams)
        {
            var obj = new NFeRecepcaoEvento4();
            obj.Url = wsParams.Url;
            obj.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                obj.ClientCertificates.Add(wsParams.Certificate);
            if (wsParams.UseProxy)
                obj.Proxy = wsParams.Proxy;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            if (wsParams.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            if (WSHelper.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288; // TLS 1.3
            return obj;
        }

        /// <summary>
        /// Sends the envEvento node from SendXml to nfeRecepcaoEventoNF; the client is disposed
        /// once the reply has passed through VerifyWSReturn or an exception has been thrown.
        /// </summary>
        public override string CallWSEventReceipt(WSParams wsParams)
        {
            var obj = (NFeRecepcaoEvento4)GetWSEventReceipt(wsParams);
            using (obj)
            {
                // Get SendXml
                return obj.nfeRecepcaoEventoNF(wsParams.SendXml.GetXmlNode("envEvento")).VerifyWSReturn();
            }
        }

        #endregion Metodos Evento
    }
}
