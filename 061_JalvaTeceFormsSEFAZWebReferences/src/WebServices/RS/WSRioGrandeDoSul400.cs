/*
 * Builds generated SOAP clients for the RS layout 4.00 web services and sends request XML through
 * them. Each service has a pair of methods. The Get method creates the client, sets its URL,
 * timeout, optional client certificate and optional proxy, and rewrites the process-wide
 * ServicePointManager settings. The Call method casts that object back, takes a named element out
 * of wsParams.SendXml, calls one service operation and returns the reply after
 * WSHelper.VerifyWSReturn. Apart from the shared instance, the only state is the global validation
 * callback and protocol set. Every Get call rewrites these, so the latest WSParams apply to all
 * later connections in the process.
 */
using JalvaTec.eForms.SEFAZ.WebReferences.Helper;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.Default;
using System.Net;
using System.Net.Security;

namespace JalvaTec.eForms.SEFAZ.WebReferences.WebServices.RS
{
    /// <summary>
    /// Classe para consumir o web-service do estado do RS de todos os serviços, com a versão de layout 4.00
    /// </summary>
    class WSRioGrandeDoSul400 : WSDefault400
    {

        /// <summary>
        /// Backing field for Instance; it stays null until the first read of Instance.
        /// </summary>
        public static WSRioGrandeDoSul400 _instance;

        /// <summary>
        /// Lazily creates one shared object on first access and returns that same object
        /// afterwards. The class has no fields besides this one, so sharing it carries no per-call
        /// state.
        /// </summary>
        public static WSRioGrandeDoSul400 Instance
        {
            get
            {
                return (_instance != null) ? _instance : (_instance = new WSRioGrandeDoSul400());
            }
        }

        /// <summary>
        /// Objeto do webService de envio de autorização
        /// </summary>
        /// <param name="wsParams"></param>
        /// <returns></returns>
        public override object GetWSAuthorize(WSParams wsParams)
        {
            //Criando o objeto
            var objWS = new NFeRSAutorizacao400.NfeAutorizacao4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut,
            };

            // The certificate is only attached when supplied. With a null Certificate the request
            // goes out without a client certificate.
            if (wsParams.Certificate != null)
                objWS.ClientCertificates.Add(wsParams.Certificate);

            // Valida o certificado do servidor
            ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                // ServicePointManager is static, so this callback replaces any earlier one for the
                // whole process, not just for objWS. It accepts the server certificate only when
                // validation reported no policy errors at all.
                return sslPolicyErrors == SslPolicyErrors.None;
            };

            // Proxy is applied only when UseProxy is true, so a Proxy value alone has no effect.
            if (wsParams.UseProxy)
                objWS.Proxy = wsParams.Proxy;

            if (wsParams.UseSSL3)
            {
                // This value holds only if the ValidDotVersion branch below is skipped, because
                // that branch overwrites SecurityProtocol entirely.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            // When WSHelper.ValidDotVersion returns false, SecurityProtocol keeps whatever it held
            // before: either the single flag set just above or a value left by earlier code.
            if (WSHelper.ValidDotVersion())
            {
                // The flags are ORed together, and the 48 term is added only when UseSSL3 is true.
                // With UseSSL3 false, 3072|192|768|12288 gives 16320. With it true, the result is
                // 16368. The bit groups don't overlap, so the OR equals the sum.
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(3072 | (wsParams.UseSSL3 ? 48 : 0) | 192 | 768 | 12288);
            }

            // Returned as object to match the base signature. CallWSAuthorize casts it back to
            // NfeAutorizacao4, so both methods must create the same type.
            return objWS;
        }

        /// <summary>
        /// Chamada do webservice de autorização
        /// </summary>
        /// <param name="wsParams"></param>
        /// <returns></returns>
        public override string CallWSAuthorize(WSParams wsParams)
        {
            // The client is created per call and disposed by the using block, so no connection
            // object survives between calls.
            using (var objWS = (NFeRSAutorizacao400.NfeAutorizacao4)GetWSAuthorize(wsParams))
            {
                // With CompactSend, the whole SendXml string goes to the zip operation unchanged.
                // Otherwise only the enviNFe element is sent, through the plain lot operation.
                if (wsParams.CompactSend)
                {
                    return WSHelper.VerifyWSReturn(objWS.nfeAutorizacaoLoteZip(wsParams.SendXml));
                }

                // Whatever VerifyWSReturn makes of the service reply is the string returned to the
                // caller.
                return WSHelper.VerifyWSReturn(objWS.nfeAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "enviNFe")));
            }
        }
        #region Retorno Autorização 

        /// <summary>
        /// Objeto do web-service de retorno da autorização
        /// </summary>
        /// <param name="wsParams"></param>
        /// <returns></returns>
        public override object GetWSRetAuthorize(WSParams wsParams)
        {
            //Criando o objeto
            var objWS = new NFeRSRetAutorizacao400.NfeRetAutorizacao4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut,
            };

            // Same setup as GetWSAuthorize, but it builds the NfeRetAutorizacao4 client that
            // CallWSRetAuthorize expects.
            if (wsParams.Certificate != null)
                objWS.ClientCertificates.Add(wsParams.Certificate);

            // Valida o certificado do servidor
            ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };

            if (wsParams.UseProxy)
                objWS.Proxy = wsParams.Proxy;

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(3072 | (wsParams.UseSSL3 ? 48 : 0) | 192 | 768 | 12288);
            }

            return objWS;
        }

        /// <summary>
        /// Chamada do webservice de retorno da autorização
        /// </summary>
        /// <param name="wsParams"></param>
        /// <returns></returns>
        public override string CallWSRetAuthorize(WSParams wsParams)
        {
            // The request is the consReciNFe element taken from SendXml. The casts in this method
            // and in GetWSRetAuthorize must stay in step.
            using (var objWS = (NFeRSRetAutorizacao400.NfeRetAutorizacao4)GetWSRetAuthorize(wsParams))
            {
                return WSHelper.VerifyWSReturn(objWS.nfeRetAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "consReciNFe")));
            }
        }

        #endregion

        #region Recibo

        /// <summary>
        /// Builds the same NfeAutorizacao4 client as GetWSAuthorize, so receipt sending reaches the
        /// same operations.
        /// </summary>
        public override object GetWSReceipt(WSParams wsParams)
        {
            // Criando o objeto
            var objWS = new NFeRSAutorizacao400.NfeAutorizacao4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut,
            };

            if (wsParams.Certificate != null)
                objWS.ClientCertificates.Add(wsParams.Certificate);

            // Valida o certificado do servidor
            ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };

            if (wsParams.UseProxy)
                objWS.Proxy = wsParams.Proxy;

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(3072 | (wsParams.UseSSL3 ? 48 : 0) | 192 | 768 | 12288);
            }

            return objWS;
        }

        public override string CallWSReceipt(WSParams wsParams)
        {
            using (var objWS = (NFeRSAutorizacao400.NfeAutorizacao4)GetWSReceipt(wsParams))
            {
                // Unlike CallWSAuthorize, this path has no CompactSend branch. The enviNFe element
                // always goes through nfeAutorizacaoLote, whatever CompactSend holds.
                return WSHelper.VerifyWSReturn(objWS.nfeAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "enviNFe")));
            }
        }

        #endregion

        #region Retorno Recibo

        /// <summary>
        /// Same client type as GetWSRetAuthorize. Here the proxy is set before the global callback,
        /// which doesn't change the result because the two settings are independent.
        /// </summary>
        public override object GetWSRetReceipt(WSParams wsParams)
        {
            // Criando o objeto
            var objWS = new NFeRSRetAutorizacao400.NfeRetAutorizacao4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut,
            };

            // With a null Certificate no client certificate is attached, as in the other Get
            // methods.
            if (wsParams.Certificate != null)
                objWS.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                objWS.Proxy = wsParams.Proxy;

            // Valida o certificado do servidor
            ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(3072 | (wsParams.UseSSL3 ? 48 : 0) | 192 | 768 | 12288);
            }

            return objWS;
        }

        public override string CallWSRetReceipt(WSParams wsParams)
        {
            using (var objWS = (NFeRSRetAutorizacao400.NfeRetAutorizacao4)GetWSRetReceipt(wsParams))
            {
                // Sends the consReciNFe element to the same return-lot operation used by
                // CallWSRetAuthorize.
                return WSHelper.VerifyWSReturn(objWS.nfeRetAutorizacaoLote(WSHelper.GetXmlNode(wsParams.SendXml, "consReciNFe")));
            }
        }

        #endregion

        #region Consulta

        /// <summary>
        /// Creates the NfeConsulta4 client. Its certificate, proxy and protocol handling is the
        /// same as in the other Get methods, including the rewrite of the global settings.
        /// </summary>
        public override object GetWSConsult(WSParams wsParams)
        {
            // Criando o objeto
            var objWS = new NFeRSConsulta400.NfeConsulta4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut,
            };

            if (wsParams.Certificate != null)
                objWS.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                objWS.Proxy = wsParams.Proxy;

            // Valida o certificado do servidor
            ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(3072 | (wsParams.UseSSL3 ? 48 : 0) | 192 | 768 | 12288);
            }

            return objWS;
        }

        public override string CallWSConsult(WSParams wsParams)
        {
            using (var objWS = (NFeRSConsulta400.NfeConsulta4)GetWSConsult(wsParams))
            {
                // Only the consSitNFe element of SendXml is sent. The rest of the document is not
                // passed to the service.
                return WSHelper.VerifyWSReturn(objWS.nfeConsultaNF(WSHelper.GetXmlNode(wsParams.SendXml, "consSitNFe")));
            }
        }

        #endregion        

        #region Nulo

        /// <summary>
        /// Creates the NFeInutilizacao4 client that CallWSNullify casts to. A different type here
        /// would make that cast throw InvalidCastException.
        /// </summary>
        public override object GetWSNullify(WSParams wsParams)
        {
            // Criando o objeto
            var objWS = new NFeRSInutilizacao400.NFeInutilizacao4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut,
            };

            if (wsParams.Certificate != null)
                objWS.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                objWS.Proxy = wsParams.Proxy;

            // Valida o certificado do servidor
            ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(3072 | (wsParams.UseSSL3 ? 48 : 0) | 192 | 768 | 12288);
            }

            return objWS;
        }

        public override string CallWSNullify(WSParams wsParams)
        {
            using (var objWS = (NFeRSInutilizacao400.NFeInutilizacao4)GetWSNullify(wsParams))
            {
                // Sends the inutNFe element to nfeInutilizacaoNF and returns the checked reply.
                return WSHelper.VerifyWSReturn(objWS.nfeInutilizacaoNF(WSHelper.GetXmlNode(wsParams.SendXml, "inutNFe")));
            }
        }
        #endregion

        #region Status de Serviço WebService

        /// <summary>
        /// Creates the NfeStatusServico4 client. Calling this also resets the process-wide callback
        /// and protocol from this wsParams, even if no request follows.
        /// </summary>
        public override object GetWSServiceStatus(WSParams wsParams)
        {
            // Criando o objeto
            var objWS = new NFeRSStatusServico400.NfeStatusServico4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut,
            };

            if (wsParams.Certificate != null)
                objWS.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                objWS.Proxy = wsParams.Proxy;

            // Valida o certificado do servidor
            ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(3072 | (wsParams.UseSSL3 ? 48 : 0) | 192 | 768 | 12288);
            }

            return objWS;
        }

        public override string CallWSServiceStatus(WSParams wsParams)
        {
            using (var objWS = (NFeRSStatusServico400.NfeStatusServico4)GetWSServiceStatus(wsParams))
            {
                // The consStatServ element is the whole request. The reply goes through the same
                // VerifyWSReturn check as every other call in this class.
                return WSHelper.VerifyWSReturn(objWS.nfeStatusServicoNF(WSHelper.GetXmlNode(wsParams.SendXml, "consStatServ")));
            }
        }

        #endregion

        #region Evento - Recepcao

        /// <summary>
        /// Creates the RecepcaoEvento4 client for event submission, with the same URL, timeout,
        /// certificate, proxy and protocol steps.
        /// </summary>
        public override object GetWSEventReceipt(WSParams wsParams)
        {
            // Criando o objeto
            var objWS = new NFeRSRecepcaoEvento400.RecepcaoEvento4
            {
                Url = wsParams.Url,
                Timeout = wsParams.TimeOut,
            };

            if (wsParams.Certificate != null)
                objWS.ClientCertificates.Add(wsParams.Certificate);

            if (wsParams.UseProxy)
                objWS.Proxy = wsParams.Proxy;

            // Valida o certificado do servidor
            ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };

            if (wsParams.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }

            if (WSHelper.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(3072 | (wsParams.UseSSL3 ? 48 : 0) | 192 | 768 | 12288);
            }

            return objWS;
        }

        public override string CallWSEventReceipt(WSParams wsParams)
        {
            using (var objWS = (NFeRSRecepcaoEvento400.RecepcaoEvento4)GetWSEventReceipt(wsParams))
            {
                // Sends the envEvento element from SendXml to nfeRecepcaoEvento. The client is
                // disposed when the using block ends, even if the call throws.
                return WSHelper.VerifyWSReturn(objWS.nfeRecepcaoEvento(WSHelper.GetXmlNode(wsParams.SendXml, "envEvento")));
            }
        }

        #endregion
    }
}
