/*
 * Builds and invokes the SOAP client proxies for six web services, each configured from one
 * WSParams value. For each service, a Get method creates the proxy and copies the URL, timeout,
 * client certificate and proxy settings onto it. It also sets the process-wide ServicePointManager
 * certificate-validation callback and security protocol, and attaches an nfeCabecMsg header when
 * asked. The matching Call method gets that proxy from its Get method and casts it back. It then
 * sends one named element from SendXml, passes the reply through VerifyWSReturn, and disposes the
 * proxy. The class is reached through the lazily created Instance and overrides WSDefault.
 */
using JalvaTec.eForms.SEFAZ.WebReferences.NFePRAutorizacaoHom310;
using JalvaTec.eForms.SEFAZ.WebReferences.NFePRConsultaHom310;
using JalvaTec.eForms.SEFAZ.WebReferences.NFePRInutilizacaoHom310;
using JalvaTec.eForms.SEFAZ.WebReferences.NFePRRetAutorizacaoHom310;
using JalvaTec.eForms.SEFAZ.WebReferences.NFePRStatusServicoHom310;
using JalvaTec.eForms.SEFAZ.WebReferences.NFePRConsultaCadastroHom310;
using System;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.PR._310;
using JalvaTec.eForms.SEFAZ.WebReferences.WebServices.Default;

namespace JalvaTec.eForms.SEFAZ.WebReferences.WebServices.PR._310
{
    /// <summary>
    /// Each Get call builds a fresh proxy, so the class keeps no per-connection state. Only the
    /// shared instance and the global ServicePointManager settings it changes outlive a call.
    /// </summary>
    class WSParana310 : WSDefault
    {
        #region Atributo(s)
        /// <summary>
        /// Backing field for Instance; it stays null until Instance is first read.
        /// </summary>
        public static WSParana310 _instance;
        #endregion

        #region Propriedade(s)
        public static WSParana310 Instance
        {
            // The ?? assignment creates one WSParana310 on the first read and returns that same
            // object on later reads, as long as _instance is not set back to null.
            get { return _instance ?? (_instance = new WSParana310()); }
        }
        #endregion

        #region Método(s)
        /// <summary>
        /// Returns the configured proxy as Object to match the base signature, and CallWSAuthorize
        /// casts it back to NfeAutorizacao3. Code that calls this directly holds the returned proxy
        /// and should dispose it, as CallWSAuthorize does with using.
        /// </summary>
        public override Object GetWSAuthorize(VO.WSParams wsParams)
        {
            NfeAutorizacao3 _WSAuthorize = new NfeAutorizacao3();
            _WSAuthorize.Url = wsParams.Url;
            _WSAuthorize.Timeout = wsParams.TimeOut;
            // Proxy is assigned only when UseProxy is true; otherwise the proxy class keeps its
            // own default, and any Proxy value in wsParams is ignored.
            if (wsParams.UseProxy)
                _WSAuthorize.Proxy = wsParams.Proxy;
            // A null Certificate adds nothing, so the request goes out without a client
            // certificate.
            if (wsParams.Certificate != null)
                _WSAuthorize.ClientCertificates.Add(wsParams.Certificate);
            // Usa a validação padrão do certificado
            System.Net.ServicePointManager.ServerCertificateValidationCallback = null;
            // ServicePointManager settings apply to the whole process, so each Get call here
            // changes the protocol for every later connection, not only for this proxy.
            if (wsParams.UseSSL3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;
            // When ValidDotVersion returns true, this replaces the Ssl3-only value set above.
            // Example: with UseSSL3 false the conditional gives (SecurityProtocolType)0, which
            // adds no bits, so the result is Tls | Tls11 | Tls12 | Tls13; with UseSSL3 true, Ssl3
            // is added to that set. When ValidDotVersion returns false and UseSSL3 is false, the
            // protocol is left as it was.
            if (Helper.WSHelper.ValidDotVersion())
                System.Net.ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? System.Net.SecurityProtocolType.Ssl3 : (System.Net.SecurityProtocolType)0) | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls13;
            // Without UseSOAPHeader, nfeCabecMsgValue is left unset and no header is built.
            if (wsParams.UseSOAPHeader)
            {
                // The type is qualified by namespace because each imported service namespace
                // defines its own nfeCabecMsg, so the bare name would be ambiguous. Each proxy is
                // given the header type from its own namespace.
                NFePRAutorizacaoHom310.nfeCabecMsg soapHeader = new NFePRAutorizacaoHom310.nfeCabecMsg();
                // cUF takes the string form of Uf, and versaoDados takes Version as it is.
                soapHeader.cUF = wsParams.Uf.ToString();
                soapHeader.versaoDados = wsParams.Version;
                _WSAuthorize.nfeCabecMsgValue = soapHeader;
            }
            return _WSAuthorize;
        }

        /// <summary>
        /// Goes through GetWSAuthorize, so all of its settings, including the global protocol
        /// changes, are applied before the request is sent.
        /// </summary>
        public override String CallWSAuthorize(VO.WSParams wsParams)
        {
            // The using block disposes the proxy whether the call returns or throws.
            using (NfeAutorizacao3 _WSAuthorize = (NfeAutorizacao3)GetWSAuthorize(wsParams))
            {
                // Sends the enviNFe element taken from SendXml through nfeAutorizacaoLote and
                // returns the string that VerifyWSReturn produces from the reply.
                return Helper.WSHelper.VerifyWSReturn(_WSAuthorize.nfeAutorizacaoLote(Helper.WSHelper.GetXmlNode(wsParams.SendXml, "enviNFe")));
            }
        }

        /// <summary>
        /// Same setup as GetWSAuthorize, applied to NfeRetAutorizacao3. Here the certificate is
        /// added before the proxy is set; the two steps touch different properties, so their order
        /// does not change the result.
        /// </summary>
        public override Object GetWSRetAuthorize(VO.WSParams wsParams)
        {
            NfeRetAutorizacao3 _WSRetAuthorize = new NfeRetAutorizacao3();
            _WSRetAuthorize.Url = wsParams.Url;
            _WSRetAuthorize.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                _WSRetAuthorize.ClientCertificates.Add(wsParams.Certificate);
            if (wsParams.UseProxy)
                _WSRetAuthorize.Proxy = wsParams.Proxy;
            System.Net.ServicePointManager.ServerCertificateValidationCallback = null;
            if (wsParams.UseSSL3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;
            if (Helper.WSHelper.ValidDotVersion())
                System.Net.ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? System.Net.SecurityProtocolType.Ssl3 : (System.Net.SecurityProtocolType)0) | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls13;
            if (wsParams.UseSOAPHeader)
            {
                // Header type from the NFePRRetAutorizacaoHom310 namespace, matching the
                // NfeRetAutorizacao3 proxy.
                NFePRRetAutorizacaoHom310.nfeCabecMsg soapHeader = new NFePRRetAutorizacaoHom310.nfeCabecMsg();
                soapHeader.cUF = wsParams.Uf.ToString();
                soapHeader.versaoDados = wsParams.Version;
                _WSRetAuthorize.nfeCabecMsgValue = soapHeader;
            }
            return _WSRetAuthorize;
        }

        public override String CallWSRetAuthorize(VO.WSParams wsParams)
        {
            using (NfeRetAutorizacao3 _WSRetAuthorize = (NfeRetAutorizacao3)GetWSRetAuthorize(wsParams))
            {
                // Sends the consReciNFe element from SendXml to nfeRetAutorizacao.
                return Helper.WSHelper.VerifyWSReturn(_WSRetAuthorize.nfeRetAutorizacao(Helper.WSHelper.GetXmlNode(wsParams.SendXml, "consReciNFe")));
            }
        }

        /// <summary>
        /// Same setup as the other Get methods, applied to NfeConsulta3, with its header type taken
        /// from NFePRConsultaHom310.
        /// </summary>
        public override Object GetWSConsult(VO.WSParams wsParams)
        {
            NfeConsulta3 _WSConsult = new NfeConsulta3();
            _WSConsult.Url = wsParams.Url;
            _WSConsult.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                _WSConsult.ClientCertificates.Add(wsParams.Certificate);
            if (wsParams.UseProxy)
                _WSConsult.Proxy = wsParams.Proxy;
            // Usa a validação padrão do certificado
            System.Net.ServicePointManager.ServerCertificateValidationCallback = null;
            if (wsParams.UseSSL3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;
            if (Helper.WSHelper.ValidDotVersion())
                System.Net.ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? System.Net.SecurityProtocolType.Ssl3 : (System.Net.SecurityProtocolType)0) | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls13;
            if (wsParams.UseSOAPHeader)
            {
                NFePRConsultaHom310.nfeCabecMsg soapHeader = new NFePRConsultaHom310.nfeCabecMsg();
                soapHeader.cUF = wsParams.Uf.ToString();
                soapHeader.versaoDados = wsParams.Version;
                _WSConsult.nfeCabecMsgValue = soapHeader;
            }
            return _WSConsult;
        }

        public override String CallWSConsult(VO.WSParams wsParams)
        {
            using (NfeConsulta3 _WSConsult = (NfeConsulta3)GetWSConsult(wsParams))
            {
                // Sends the consSitNFe element from SendXml to nfeConsultaNF.
                return Helper.WSHelper.VerifyWSReturn(_WSConsult.nfeConsultaNF(Helper.WSHelper.GetXmlNode(wsParams.SendXml, "consSitNFe")));
            }
        }

        /// <summary>
        /// Same setup as the other Get methods, applied to NfeInutilizacao3, with its header type
        /// taken from NFePRInutilizacaoHom310.
        /// </summary>
        public override Object GetWSNullify(VO.WSParams wsParams)
        {
            NfeInutilizacao3 _WSNullify = new NfeInutilizacao3();
            _WSNullify.Url = wsParams.Url;
            _WSNullify.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                _WSNullify.ClientCertificates.Add(wsParams.Certificate);
            if (wsParams.UseProxy)
                _WSNullify.Proxy = wsParams.Proxy;
            // Usa a validação padrão do certificado
            System.Net.ServicePointManager.ServerCertificateValidationCallback = null;
            if (wsParams.UseSSL3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;
            if (Helper.WSHelper.ValidDotVersion())
                System.Net.ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? System.Net.SecurityProtocolType.Ssl3 : (System.Net.SecurityProtocolType)0) | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls13;
            if (wsParams.UseSOAPHeader)
            {
                NFePRInutilizacaoHom310.nfeCabecMsg soapHeader = new NFePRInutilizacaoHom310.nfeCabecMsg();
                soapHeader.cUF = wsParams.Uf.ToString();
                soapHeader.versaoDados = wsParams.Version;
                _WSNullify.nfeCabecMsgValue = soapHeader;
            }
            return _WSNullify;
        }

        public override String CallWSNullify(VO.WSParams wsParams)
        {
            using (NfeInutilizacao3 _WSNullify = (NfeInutilizacao3)GetWSNullify(wsParams))
            {
                // Sends the inutNFe element from SendXml to nfeInutilizacaoNF.
                return Helper.WSHelper.VerifyWSReturn(_WSNullify.nfeInutilizacaoNF(Helper.WSHelper.GetXmlNode(wsParams.SendXml, "inutNFe")));
            }
        }

        public override Object GetWSRegisterConsult(VO.WSParams wsParams)
        {
            // Here the proxy class is CadConsultaCadastro2, while its header type comes from the
            // NFePRConsultaCadastroHom310 namespace.
            CadConsultaCadastro2 _WSRegisterConsult = new CadConsultaCadastro2();
            _WSRegisterConsult.Url = wsParams.Url;
            _WSRegisterConsult.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                _WSRegisterConsult.ClientCertificates.Add(wsParams.Certificate);
            if (wsParams.UseProxy)
                _WSRegisterConsult.Proxy = wsParams.Proxy;
            // Usa a validação padrão do certificado
            System.Net.ServicePointManager.ServerCertificateValidationCallback = null;
            if (wsParams.UseSSL3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;
            if (Helper.WSHelper.ValidDotVersion())
                System.Net.ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? System.Net.SecurityProtocolType.Ssl3 : (System.Net.SecurityProtocolType)0) | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls13;
            if (wsParams.UseSOAPHeader)
            {
                NFePRConsultaCadastroHom310.nfeCabecMsg soapHeader = new NFePRConsultaCadastroHom310.nfeCabecMsg();
                soapHeader.cUF = wsParams.Uf.ToString();
                soapHeader.versaoDados = wsParams.Version;
                _WSRegisterConsult.nfeCabecMsgValue = soapHeader;
            }
            return _WSRegisterConsult;
        }

        public override String CallWSRegisterConsult(VO.WSParams wsParams)
        {
            using (CadConsultaCadastro2 _WSRegisterConsult = (CadConsultaCadastro2)GetWSRegisterConsult(wsParams))
            {
                // Sends the ConsCad element, spelled with a leading capital unlike the other five
                // names, to consultaCadastro2. The name is passed to GetXmlNode exactly as
                // written.
                return Helper.WSHelper.VerifyWSReturn(_WSRegisterConsult.consultaCadastro2(Helper.WSHelper.GetXmlNode(wsParams.SendXml, "ConsCad")));
            }
        }

        public override Object GetWSServiceStatus(VO.WSParams wsParams)
        {
            // Same setup as the other Get methods, applied to NfeStatusServico3, with its header
            // type taken from NFePRStatusServicoHom310.
            NfeStatusServico3 _WSServiceStatus = new NfeStatusServico3();
            _WSServiceStatus.Url = wsParams.Url;
            _WSServiceStatus.Timeout = wsParams.TimeOut;
            if (wsParams.Certificate != null)
                _WSServiceStatus.ClientCertificates.Add(wsParams.Certificate);
            if (wsParams.UseProxy)
                _WSServiceStatus.Proxy = wsParams.Proxy;
            // Usa a validação padrão do certificado
            System.Net.ServicePointManager.ServerCertificateValidationCallback = null;
            if (wsParams.UseSSL3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;
            if (Helper.WSHelper.ValidDotVersion())
                System.Net.ServicePointManager.SecurityProtocol = (wsParams.UseSSL3 ? System.Net.SecurityProtocolType.Ssl3 : (System.Net.SecurityProtocolType)0) | System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls13;
            if (wsParams.UseSOAPHeader)
            {
                NFePRStatusServicoHom310.nfeCabecMsg soapHeader = new NFePRStatusServicoHom310.nfeCabecMsg();
                soapHeader.cUF = wsParams.Uf.ToString();
                soapHeader.versaoDados = wsParams.Version;
                _WSServiceStatus.nfeCabecMsgValue = soapHeader;
            }
            return _WSServiceStatus;
        }

        public override String CallWSServiceStatus(VO.WSParams wsParams)
        {
            using (NfeStatusServico3 _WSServiceStatus = (NfeStatusServico3)GetWSServiceStatus(wsParams))
            {
                // Sends the consStatServ element from SendXml to nfeStatusServicoNF. As in the
                // other five pairs, the Get method runs first, so the global protocol and
                // validation settings are in place before this request.
                return Helper.WSHelper.VerifyWSReturn(_WSServiceStatus.nfeStatusServicoNF(Helper.WSHelper.GetXmlNode(wsParams.SendXml, "consStatServ")));
            }
        }
        #endregion
    }
    
}
