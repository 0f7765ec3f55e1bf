/*
 * Builds and invokes SOAP clients for eight NF-e 4.00 operations: authorization, authorization
 * result lookup, receipt, receipt result, protocol query, number nullification, service status and
 * event receipt. Each pair works the same way: a GetWS method configures a fresh generated client
 * from the WSParams values and returns it as object, and the matching CallWS method casts it back,
 * picks one element out of the outgoing XML, sends it and passes the reply through
 * WSHelper.VerifyWSReturn. Every GetWS call also rewrites the process-wide ServicePointManager
 * certificate callback and, depending on the flags, the security protocol. That state is shared
 * with every other HTTP connection in the process, and the last caller's settings win.
 */
using System.Net;
using System.Net.Security;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.Default;
using JalvaTec.eForms.SEFAZ.WebReferences.Helper;
using JalvaTec.eForms.SEFAZ.WebReferences.NFePERetAutorizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFePERecepcaoEvento400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFePEStatusServico400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFePEConsulta400;
using JalvaTec.eForms.SEFAZ.WebReferences.NFePEInutilizacao400;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using JalvaTec.eForms.SEFAZ.WebReferences.NFePEAutorizacao400;

namespace JalvaTec.eForms.SEFAZ.WebReferences.WebServices.PE._400
{
    /// <summary>
    /// Overrides the WSDefault400 entry points with clients from the NFePE* proxy namespaces and
    /// keeps no per-instance state, so one shared instance serves every call.
    /// </summary>
    internal class WSPernambuco400 : WSDefault400
    {
        #region - WSPernambuco400 - 
        /// <summary>
        /// Backing field for Instance. It is public and writable, so outside code can replace or
        /// clear the shared object; if it is set to null, the next Instance read creates a new one.
        /// </summary>
        public static WSPernambuco400 _instance;
        /// <summary>
        /// Creates the object on first read and returns the same one afterwards. There is no lock,
        /// so two threads reading it at once may each construct a WSPernambuco400; the class holds
        /// no state, so either object behaves the same.
        /// </summary>
        public static WSPernambuco400 Instance => _instance ?? (_instance = new WSPernambuco400());
        #endregion

        #region - Autorizacao4 -
        /// <summary>
        /// Returns an NFeAutorizacao4 client typed as object. Callers must cast it back, as
        /// CallWSAuthorize does, and they own disposing it.
        /// </summary>
        public override object GetWSAuthorize(WSParams wsParams)
        {
            //
            // Create the web service client.
            //
            var sefazSEWS = new JalvaTec.eForms.SEFAZ.WebReferences.NFePEAutorizacao400.NFeAutorizacao4();
            // Url and Timeout are copied straight from wsParams with no defaulting, so the caller
            // must supply a valid endpoint and timeout value.
            sefazSEWS.Url = wsParams.Url;
            sefazSEWS.Timeout = wsParams.TimeOut;

            // With a null certificate no client certificate is attached and the request goes out
            // without mutual TLS authentication.
            if (wsParams.Certificate != null)
            {
                sefazSEWS.ClientCertificates.Add(wsParams.Certificate);
            }

            // Replaces the global validation callback rather than attaching one to this client, so
            // it applies to every HTTPS connection in the process. A server certificate is
            // accepted only when SslPolicyErrors is None, meaning no name mismatch, no chain error
            // and a certificate actually presented.
            ServicePointManager.ServerCertificateValidationCallback =
                delegate (object s, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
                { return sslPolicyErrors == SslPolicyErrors.None; };

            // When UseProxy is false the client keeps its default proxy settings; wsParams.Proxy
            // is ignored even if it is set.
            if (wsParams.UseProxy)
            {
                sefazSEWS.Proxy = wsParams.Proxy;
            }

            // This assignment only lasts when ValidDotVersion returns false. Otherwise the next
            // block overwrites it with a combined value that still includes Ssl3 whenever UseSSL3
            // is true.
            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                // Worked example: with UseSSL3 false, the cast 0 contributes no bits and the
                // result is Tls | Tls11 | Tls12 | (SecurityProtocolType)12288. With UseSSL3 true,
                // Ssl3 is OR'd into the same set. If ValidDotVersion returns false and UseSSL3 is
                // false, SecurityProtocol is left at whatever the process already had.
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288;
            }

            // The global settings above are already applied when the client is returned, so they
            // are in effect for its first request.
            return sefazSEWS;
        }

        /// <summary>
        /// Sends an enviNFe batch. The using block disposes the client once VerifyWSReturn has
        /// produced the string, so the client cannot be reused after this call.
        /// </summary>
        public override string CallWSAuthorize(WSParams wsParams)
        {
            using (var nFSEWS = (JalvaTec.eForms.SEFAZ.WebReferences.NFePEAutorizacao400.NFeAutorizacao4)GetWSAuthorize(wsParams))
            {

                // CompactSend chooses between the zipped and the plain batch operation. Both
                // receive the same enviNFe node extracted from SendXml, so any compression must
                // happen inside the generated client or in the data already placed in SendXml.
                if (wsParams.CompactSend)
                {
                    return WSHelper.VerifyWSReturn(nFSEWS.nfeAutorizacaoLoteZip(WSHelper.GetXmlNode(wsParams.SendXml, "enviNFe")));
                }
                else
                {
                    return WSHelper.VerifyWSReturn(nFSEWS.nfeAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "enviNFe")));
                }
            }
        }
        #endregion

        #region RetAutorizacao4
        /// <summary>
        /// Builds the NFeRetAutorizacao4 client used to ask for the result of a batch sent earlier.
        /// The setup is step for step the same as GetWSAuthorize.
        /// </summary>
        public override object GetWSRetAuthorize(WSParams wsParams)
        {
            //
            // Create the web service client.
            //
            var sefazSEWS = new JalvaTec.eForms.SEFAZ.WebReferences.NFePERetAutorizacao400.NFeRetAutorizacao4();
            sefazSEWS.Url = wsParams.Url;
            sefazSEWS.Timeout = wsParams.TimeOut;

            if (wsParams.Certificate != null)
            {
                sefazSEWS.ClientCertificates.Add(wsParams.Certificate);
            }

            ServicePointManager.ServerCertificateValidationCallback =
                delegate (object s, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
                { return sslPolicyErrors == SslPolicyErrors.None; };

            if (wsParams.UseProxy)
            {
                sefazSEWS.Proxy = wsParams.Proxy;
            }

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288;
            }

            return sefazSEWS;
        }

        /// <summary>
        /// Extracts the consReciNFe element from SendXml and calls nfeRetAutorizacaoLote. The reply
        /// is passed through VerifyWSReturn before it is returned.
        /// </summary>
        public override string CallWSRetAuthorize(WSParams wsParams)
        {
            using (var nFSEWS = (JalvaTec.eForms.SEFAZ.WebReferences.NFePERetAutorizacao400.NFeRetAutorizacao4)GetWSRetAuthorize(wsParams))
            {
                return WSHelper.VerifyWSReturn(nFSEWS.nfeRetAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "consReciNFe")));
            }
        }
        #endregion

        #region - RecepcaoAutorizacao3 -

        /// <summary>
        /// Builds the same NFeAutorizacao4 client type as GetWSAuthorize, so receipt and
        /// authorization reach the same generated service class through separate override points.
        /// </summary>
        public override object GetWSReceipt(WSParams wsParams)
        {
            //
            // Create the web service client.
            //
            var sefazSEWS = new JalvaTec.eForms.SEFAZ.WebReferences.NFePEAutorizacao400.NFeAutorizacao4();

            sefazSEWS.Url = wsParams.Url;
            sefazSEWS.Timeout = wsParams.TimeOut;

            if (wsParams.Certificate != null)
            {
                sefazSEWS.ClientCertificates.Add(wsParams.Certificate);
            }

            ServicePointManager.ServerCertificateValidationCallback =
                delegate (object s, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
                { return sslPolicyErrors == SslPolicyErrors.None; };

            if (wsParams.UseProxy)
            {
                sefazSEWS.Proxy = wsParams.Proxy;
            }

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288;
            }

            return sefazSEWS;
        }

        /// <summary>
        /// Unlike CallWSAuthorize, this path never checks CompactSend and always calls the plain
        /// nfeAutorizacaoLote with the enviNFe node.
        /// </summary>
        public override string CallWSReceipt(WSParams wsParams)
        {
            using (var consReciNFeWSPE = (JalvaTec.eForms.SEFAZ.WebReferences.NFePEAutorizacao400.NFeAutorizacao4)GetWSReceipt(wsParams))
            {
                return WSHelper.VerifyWSReturn(consReciNFeWSPE.nfeAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "enviNFe")));
            }
        }
        #endregion  

        #region - RetRecepcaoAutorizacao -

        /// <summary>
        /// Matches GetWSRetAuthorize except that the proxy is assigned before the certificate
        /// callback. That order has no effect on the result, because neither step reads the other's
        /// setting.
        /// </summary>
        public override object GetWSRetReceipt(WSParams wsParams)
        {
            JalvaTec.eForms.SEFAZ.WebReferences.NFePERetAutorizacao400.NFeRetAutorizacao4 sefazSEWS = new JalvaTec.eForms.SEFAZ.WebReferences.NFePERetAutorizacao400.NFeRetAutorizacao4();

            sefazSEWS.Url = wsParams.Url;
            sefazSEWS.Timeout = wsParams.TimeOut;

            if (wsParams.Certificate != null)
            {
                sefazSEWS.ClientCertificates.Add(wsParams.Certificate);
            }

            if (wsParams.UseProxy)
            {
                sefazSEWS.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                delegate (object s, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
                { return sslPolicyErrors == SslPolicyErrors.None; };

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288;
            }

            return sefazSEWS;
        }

        /// <summary>
        /// Sends the consReciNFe element through nfeRetAutorizacaoLote, the same call
        /// CallWSRetAuthorize makes.
        /// </summary>
        public override string CallWSRetReceipt(WSParams wsParams)
        {
            using (var consReciNFeWSPE = (JalvaTec.eForms.SEFAZ.WebReferences.NFePERetAutorizacao400.NFeRetAutorizacao4)GetWSRetReceipt(wsParams))
            {
                return WSHelper.VerifyWSReturn(consReciNFeWSPE.nfeRetAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "consReciNFe")));
            }
        }

        #endregion

        #region - NfeConsulta2 -

        /// <summary>
        /// Builds an NFeConsultaProtocolo4 client with the same URL, timeout, certificate, proxy
        /// and global TLS handling as the other GetWS methods.
        /// </summary>
        public override object GetWSConsult(WSParams wsParams)
        {
            var sefazSEWS = new JalvaTec.eForms.SEFAZ.WebReferences.NFePEConsulta400.NFeConsultaProtocolo4();

            sefazSEWS.Url = wsParams.Url;
            sefazSEWS.Timeout = wsParams.TimeOut;

            if (wsParams.Certificate != null)
            {
                sefazSEWS.ClientCertificates.Add(wsParams.Certificate);
            }

            if (wsParams.UseProxy)
            {
                sefazSEWS.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                delegate (object s, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
                { return sslPolicyErrors == SslPolicyErrors.None; };

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288;
            }

            return sefazSEWS;
        }

        /// <summary>
        /// Sends the consSitNFe element to nfeConsultaNF. The client is disposed when the using
        /// block exits, including when the call throws.
        /// </summary>
        public override string CallWSConsult(WSParams wsParams)
        {
            using (var nfeConsulta = (JalvaTec.eForms.SEFAZ.WebReferences.NFePEConsulta400.NFeConsultaProtocolo4)GetWSConsult(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeConsulta.nfeConsultaNF(WSHelper.GetXmlNode(wsParams.SendXml, "consSitNFe")));
            }
        }

        #endregion

        #region - NFeInutilizacao -

        /// <summary>
        /// Builds an NFeInutilizacao4 client. Like every GetWS method here, calling it changes
        /// process-wide TLS settings even if no request is ever sent.
        /// </summary>
        public override object GetWSNullify(WSParams wsParams)
        {
            var sefazSEWS = new JalvaTec.eForms.SEFAZ.WebReferences.NFePEInutilizacao400.NFeInutilizacao4();

            sefazSEWS.Url = wsParams.Url;
            sefazSEWS.Timeout = wsParams.TimeOut;

            if (wsParams.Certificate != null)
            {
                sefazSEWS.ClientCertificates.Add(wsParams.Certificate);
            }

            if (wsParams.UseProxy)
            {
                sefazSEWS.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                delegate (object s, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
                { return sslPolicyErrors == SslPolicyErrors.None; };

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288;
            }

            return sefazSEWS;
        }

        /// <summary>
        /// Sends the inutNFe element through nfeInutilizacaoNF and returns the reply after
        /// VerifyWSReturn.
        /// </summary>
        public override string CallWSNullify(WSParams wsParams)
        {
            using (var nfeInutilizacao = (JalvaTec.eForms.SEFAZ.WebReferences.NFePEInutilizacao400.NFeInutilizacao4)GetWSNullify(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeInutilizacao.nfeInutilizacaoNF(WSHelper.GetXmlNode(wsParams.SendXml, "inutNFe")));
            }
        }

        #endregion

        #region - NFeStatusServico -

        /// <summary>
        /// Builds an NFeStatusServico4 client. The status check therefore needs the same
        /// certificate and protocol settings as the document-bearing operations.
        /// </summary>
        public override object GetWSServiceStatus(WSParams wsParams)
        {
            var sefazSEWS = new JalvaTec.eForms.SEFAZ.WebReferences.NFePEStatusServico400.NFeStatusServico4();

            sefazSEWS.Url = wsParams.Url;
            sefazSEWS.Timeout = wsParams.TimeOut;

            if (wsParams.Certificate != null)
            {
                sefazSEWS.ClientCertificates.Add(wsParams.Certificate);
            }

            if (wsParams.UseProxy)
            {
                sefazSEWS.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                delegate (object s, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
                { return sslPolicyErrors == SslPolicyErrors.None; };

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288;
            }

            return sefazSEWS;
        }

        /// <summary>
        /// Sends the consStatServ element to nfeStatusServicoNF. The reply goes through the same
        /// VerifyWSReturn step as every other call.
        /// </summary>
        public override string CallWSServiceStatus(WSParams wsParams)
        {
            using (var nfeStatusServico = (JalvaTec.eForms.SEFAZ.WebReferences.NFePEStatusServico400.NFeStatusServico4)GetWSServiceStatus(wsParams))
            {
                return WSHelper.VerifyWSReturn(nfeStatusServico.nfeStatusServicoNF(WSHelper.GetXmlNode(wsParams.SendXml, "consStatServ")));
            }
        }

        #endregion

        #region - RecepcaoEvento -

        /// <summary>
        /// Builds an NFeRecepcaoEvento4 client. The setup matches the other GetWS methods, so
        /// changes to the TLS or proxy handling must be repeated in all eight builders.
        /// </summary>
        public override object GetWSEventReceipt(WSParams wsParams)
        {
            //
            // Create the web service client.
            //
            var sefazSEWS = new JalvaTec.eForms.SEFAZ.WebReferences.NFePERecepcaoEvento400.NFeRecepcaoEvento4();

            sefazSEWS.Url = wsParams.Url;
            sefazSEWS.Timeout = wsParams.TimeOut;

            if (wsParams.Certificate != null)
            {
                sefazSEWS.ClientCertificates.Add(wsParams.Certificate);
            }

            if (wsParams.UseProxy)
            {
                sefazSEWS.Proxy = wsParams.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                delegate (object s, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
                { return sslPolicyErrors == SslPolicyErrors.None; };

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0) | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12 | (SecurityProtocolType)12288;
            }

            return sefazSEWS;
        }

        /// <summary>
        /// Sends the envEvento element to nfeRecepcaoEvento. The element name must match the root
        /// that GetXmlNode looks for in SendXml.
        /// </summary>
        public override string CallWSEventReceipt(WSParams wsParams)
        {
            using (var nFSEWS = (JalvaTec.eForms.SEFAZ.WebReferences.NFePERecepcaoEvento400.NFeRecepcaoEvento4)GetWSEventReceipt(wsParams))
            {
                return WSHelper.VerifyWSReturn(nFSEWS.nfeRecepcaoEvento(WSHelper.GetXmlNode(wsParams.SendXml, "envEvento")));
            }
        }
        #endregion
    }
}
