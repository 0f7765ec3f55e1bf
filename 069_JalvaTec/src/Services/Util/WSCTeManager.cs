/*
 * Builds and configures SOAP clients for the SEFAZ CT-e web services (document consultation, event
 * reception, DF-e distribution and service status) and runs calls through them. Each factory sets
 * the URL from a connection object, the global timeout, a client certificate for HTTPS addresses
 * and the proxy. It also writes the process-wide server certificate callback and security protocol
 * set, so the factory called last decides the TLS settings for the whole process. The selector
 * methods pick a client variant from connection.uf and return it as object, and the dispatch
 * methods recover its runtime type and call the matching operation. A document can be consulted
 * directly with retries (GetAutXml) or through DocSearch: a request is queued first and its stored
 * protocol is polled later. The DF-e method adds a time limit and records each exchange through
 * the shared processService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalvaTec.Security;
using JalvaTec.Services.Manager;
using JalvaTec.eForms.VO;
using System.Threading;
using Oblato.Parser;
using JalvaTec.eForms.SEFAZ.WebReferences.Enum;
using JalvaTec.Services.Business.Processor.Core;
using log4net;
using JalvaTec.Util.Log;
using JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaV4;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoV4;
using JalvaTec.eForms.SEFAZ.WebReferences.CTeStatusServico;
using System.Xml;
using JalvaTec.eForms.SEFAZ.WebReferences.CTeDistribuicaoDFe;
using System.Threading.Tasks;
using JalvaTec.eForms.VO.SOAP;
using JalvaTec.eForms.Utilities.SOAP;
using JalvaTec.eForms.Services.Util;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Process;
using JalvaTec.eForms.New.Core;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaSPV4;
using JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoSPV4;
using JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoMSV4;
using JalvaTec.eForms.SEFAZ.WebReferences.CTeConsulta;
using JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaMSV4;
using ufIdentify = JalvaTec.eForms.VO.Connection.OutputConnection.NFeStatesEnum;

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Every member is static; besides the two fields below, the only state it touches is the
    /// process-wide ServicePointManager configuration and the processor objects passed in.
    /// </summary>
    public static class WSCTeManager
    {
        /// <summary>
        /// General logger used by the DocSearch and DF-e paths; GetAutXml fetches its own consult
        /// and WS-parameter loggers on each call instead.
        /// </summary>
        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.FilterLog);
        /// <summary>
        /// Resolved once through the service factory when the type is first used. It stores
        /// DocSearch protocols and SOAP exchange records. If the factory returned another type, the
        /// cast would fail during type initialization and every member of this class would become
        /// unusable.
        /// </summary>
        private static IProcessService processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);

        #region CTe
        #region Consult
        /// <summary>
        /// Creates the consultation client and attaches a cteCabecMsg header to it, so every call
        /// made through the returned object carries that state code and data version.
        /// </summary>
        public static eForms.SEFAZ.WebReferences.CTeConsulta.CteConsulta GetConsulta(CteConnectionVO connection, string certName, string specificUf = null)
        {
            var wsCT = new eForms.SEFAZ.WebReferences.CTeConsulta.CteConsulta();
            wsCT.Url = connection.cteConsultation;
            // The timeout comes from global settings and applies to each call made with this
            // client.
            wsCT.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wsCT.Url.IndexOf("https://") > -1)
                wsCT.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            // The proxy is assigned only when ProxyManager has one enabled; otherwise the client
            // keeps its default proxy behaviour.
            if (ProxyManager.UseProxy)
                wsCT.Proxy = ProxyManager.Proxy;

            // Replaces the server certificate callback for the whole process, not just this
            // client. The new callback accepts a server certificate only when the chain and name
            // checks report SslPolicyErrors.None.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object se, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };

            // Sets the process-wide protocol to SSL 3 alone; when ValidDotVersion returns true,
            // the next statement overwrites this value.
            if (RegConfig.Instance.UseSSL3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;

            // Flags are combined with bitwise OR. Casting 0 gives the empty flag, so with UseSSL3
            // false the set is TLS 1.0, 1.1 and 1.2, and with UseSSL3 true SSL 3 is added to those
            // three. Because this is global, the next factory call from any thread resets it.
            if (HelperXml.ValidDotVersion())
                System.Net.ServicePointManager.SecurityProtocol =
                        (RegConfig.Instance.UseSSL3 ? System.Net.SecurityProtocolType.Ssl3 : (System.Net.SecurityProtocolType)0)
                        | System.Net.SecurityProtocolType.Tls
                        | System.Net.SecurityProtocolType.Tls11
                        | System.Net.SecurityProtocolType.Tls12;

            var cabMsg = new JalvaTec.eForms.SEFAZ.WebReferences.CTeConsulta.cteCabecMsg();
            // A non-empty specificUf replaces the connection's state code in the header. A null or
            // "" value falls back to connection.uf as text, for example uf 43 gives "43".
            cabMsg.cUF = string.IsNullOrEmpty(specificUf) ? connection.uf.ToString() : specificUf;
            cabMsg.versaoDados = connection.CabConsultation;
            // Once assigned, the header travels with every SOAP call made through this client
            // instance.
            wsCT.cteCabecMsgValue = cabMsg;

            return wsCT;
        }

        /// <summary>
        /// Consultation client returned by the default branch of GetWsConsultaSynchronous, for any
        /// uf not matched by a specific case there. It reads its address from cteConsultation and
        /// goes through the same timeout, certificate, proxy and global TLS steps as GetConsulta.
        /// </summary>
        public static eForms.SEFAZ.WebReferences.CTeConsultaV4.CTeConsultaV4 GetConsultaV4(CteConnectionVO connection, string certName, string specificUf = null)
        {
            var wsCT = new eForms.SEFAZ.WebReferences.CTeConsultaV4.CTeConsultaV4();
            wsCT.Url = connection.cteConsultation;
            wsCT.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wsCT.Url.IndexOf("https://") > -1)
                wsCT.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            if (ProxyManager.UseProxy)
                wsCT.Proxy = ProxyManager.Proxy;

            System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object se, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };

            if (RegConfig.Instance.UseSSL3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;

            if (HelperXml.ValidDotVersion())
                System.Net.ServicePointManager.SecurityProtocol =
                        (RegConfig.Instance.UseSSL3 ? System.Net.SecurityProtocolType.Ssl3 : (System.Net.SecurityProtocolType)0)
                        | System.Net.SecurityProtocolType.Tls
                        | System.Net.SecurityProtocolType.Tls11
                        | System.Net.SecurityProtocolType.Tls12;

            var cabMsg = new JalvaTec.eForms.SEFAZ.WebReferences.CTeConsulta.cteCabecMsg();
            cabMsg.cUF = string.IsNullOrEmpty(specificUf) ? connection.uf.ToString() : specificUf;
            cabMsg.versaoDados = connection.CabConsultation;

            return wsCT;
        }

        /// <summary>
        /// Consultation client that GetWsConsultaSynchronous returns for RR, AP, PE and SP. The
        /// setup matches the other consultation factories; only the generated client type differs,
        /// and ReturnConsultAndGenerateCTe tests for that type.
        /// </summary>
        public static JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaSPV4.CTeConsultaV4 GetConsultaSPV4(CteConnectionVO connection, string certName, string specificUf = null)
        {
            var wsCT = new JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaSPV4.CTeConsultaV4();
            wsCT.Url = connection.cteConsultation;
            wsCT.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wsCT.Url.IndexOf("https://") > -1)
                wsCT.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            if (ProxyManager.UseProxy)
                wsCT.Proxy = ProxyManager.Proxy;

            System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object se, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };

            if (RegConfig.Instance.UseSSL3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;

            if (HelperXml.ValidDotVersion())
                System.Net.ServicePointManager.SecurityProtocol =
                        (RegConfig.Instance.UseSSL3 ? System.Net.SecurityProtocolType.Ssl3 : (System.Net.SecurityProtocolType)0)
                        | System.Net.SecurityProtocolType.Tls
                        | System.Net.SecurityProtocolType.Tls11
                        | System.Net.SecurityProtocolType.Tls12;

            var cabMsg = new JalvaTec.eForms.SEFAZ.WebReferences.CTeConsulta.cteCabecMsg();
            cabMsg.cUF = string.IsNullOrEmpty(specificUf) ? connection.uf.ToString() : specificUf;
            cabMsg.versaoDados = connection.CabConsultation;

            return wsCT;
        }

        /// <summary>
        /// Consultation client that GetWsConsultaSynchronous returns for MS. Its operation takes a
        /// cteDadosMsg wrapper rather than a bare node, so ReturnConsultAndGenerateCTe builds that
        /// wrapper before calling it.
        /// </summary>
        public static JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaMSV4.CTeConsultaV4 GetConsultaMSV4(CteConnectionVO connection, string certName, string specificUf = null)
        {
            var wsCT = new JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaMSV4.CTeConsultaV4();
            wsCT.Url = connection.cteConsultation;
            wsCT.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wsCT.Url.IndexOf("https://") > -1)
                wsCT.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            if (ProxyManager.UseProxy)
                wsCT.Proxy = ProxyManager.Proxy;

            System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object se, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };

            if (RegConfig.Instance.UseSSL3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;

            if (HelperXml.ValidDotVersion())
                System.Net.ServicePointManager.SecurityProtocol =
                        (RegConfig.Instance.UseSSL3 ? System.Net.SecurityProtocolType.Ssl3 : (System.Net.SecurityProtocolType)0)
                        | System.Net.SecurityProtocolType.Tls
                        | System.Net.SecurityProtocolType.Tls11
                        | System.Net.SecurityProtocolType.Tls12;

            var cabMsg = new JalvaTec.eForms.SEFAZ.WebReferences.CTeConsulta.cteCabecMsg();
            cabMsg.cUF = string.IsNullOrEmpty(specificUf) ? connection.uf.ToString() : specificUf;
            cabMsg.versaoDados = connection.CabConsultation;

            return wsCT;
        }

        /// <summary>
        /// Consultation client that GetWsConsultaSynchronous returns for MG. Like the MS variant,
        /// it is called through a cteDadosMsg wrapper and answers with a node array.
        /// </summary>
        public static JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaMGV4.CTeConsultaV4 GetConsultaMGV4(CteConnectionVO connection, string certName, string specificUf = null)
        {
            var wsCT = new JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaMGV4.CTeConsultaV4();
            wsCT.Url = connection.cteConsultation;
            wsCT.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wsCT.Url.IndexOf("https://") > -1)
                wsCT.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            if (ProxyManager.UseProxy)
                wsCT.Proxy = ProxyManager.Proxy;

            System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object se, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };

            if (RegConfig.Instance.UseSSL3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;

            if (HelperXml.ValidDotVersion())
                System.Net.ServicePointManager.SecurityProtocol =
                        (RegConfig.Instance.UseSSL3 ? System.Net.SecurityProtocolType.Ssl3 : (System.Net.SecurityProtocolType)0)
                        | System.Net.SecurityProtocolType.Tls
                        | System.Net.SecurityProtocolType.Tls11
                        | System.Net.SecurityProtocolType.Tls12;

            var cabMsg = new JalvaTec.eForms.SEFAZ.WebReferences.CTeConsulta.cteCabecMsg();
            cabMsg.cUF = string.IsNullOrEmpty(specificUf) ? connection.uf.ToString() : specificUf;
            cabMsg.versaoDados = connection.CabConsultation;

            return wsCT;
        }
        #endregion

        #region Recepção Evento
        /// <summary>
        /// Event reception client pointing at cteReceiptEvents. The event factories take no
        /// specificUf, so the header cUF is always connection.uf as text, with the version taken
        /// from CabReceiptEvents.
        /// </summary>
        public static eForms.SEFAZ.WebReferences.CTeRecepcaoEvento.CteRecepcaoEvento GetRecepcaoEvento(CteConnectionVO connection, string certName)
        {
            var wsCT = new eForms.SEFAZ.WebReferences.CTeRecepcaoEvento.CteRecepcaoEvento();
            wsCT.Url = connection.cteReceiptEvents;
            wsCT.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wsCT.Url.IndexOf("https://") > -1)
                wsCT.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            if (ProxyManager.UseProxy)
                wsCT.Proxy = ProxyManager.Proxy;

            System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object se, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };

            if (RegConfig.Instance.UseSSL3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;

            if (HelperXml.ValidDotVersion())
                System.Net.ServicePointManager.SecurityProtocol =
                        (RegConfig.Instance.UseSSL3 ? System.Net.SecurityProtocolType.Ssl3 : (System.Net.SecurityProtocolType)0)
                        | System.Net.SecurityProtocolType.Tls
                        | System.Net.SecurityProtocolType.Tls11
                        | System.Net.SecurityProtocolType.Tls12;

            var cabMsg = new JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEvento.cteCabecMsg();
            cabMsg.cUF = connection.uf.ToString();
            cabMsg.versaoDados = connection.CabReceiptEvents;
            wsCT.cteCabecMsgValue = cabMsg;

            return wsCT;
        }

        /// <summary>
        /// Event reception client returned by the default branch of GetWsRecepEventoSynchronous. It
        /// uses the same address source, certificate, proxy and global TLS steps as
        /// GetRecepcaoEvento.
        /// </summary>
        public static eForms.SEFAZ.WebReferences.CTeRecepcaoEventoV4.CTeRecepcaoEventoV4 GetRecepcaoEventoV4(CteConnectionVO connection, string certName)
        {
            var wsCT = new eForms.SEFAZ.WebReferences.CTeRecepcaoEventoV4.CTeRecepcaoEventoV4();
            wsCT.Url = connection.cteReceiptEvents;
            wsCT.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wsCT.Url.IndexOf("https://") > -1)
                wsCT.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            if (ProxyManager.UseProxy)
                wsCT.Proxy = ProxyManager.Proxy;

            System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object se, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };

            if (RegConfig.Instance.UseSSL3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;

            if (HelperXml.ValidDotVersion())
                System.Net.ServicePointManager.SecurityProtocol =
                        (RegConfig.Instance.UseSSL3 ? System.Net.SecurityProtocolType.Ssl3 : (System.Net.SecurityProtocolType)0)
                        | System.Net.SecurityProtocolType.Tls
                        | System.Net.SecurityProtocolType.Tls11
                        | System.Net.SecurityProtocolType.Tls12;

            var cabMsg = new JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEvento.cteCabecMsg();
            cabMsg.cUF = connection.uf.ToString();
            cabMsg.versaoDados = connection.CabReceiptEvents;

            return wsCT;
        }

        /// <summary>
        /// Event reception client that GetWsRecepEventoSynchronous returns for RR, AP, PE and SP.
        /// </summary>
        public static JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoSPV4.CTeRecepcaoEventoV4 GetRecepcaoEventoSPV4(CteConnectionVO connection, string certName)
        {
            var wsCT = new JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoSPV4.CTeRecepcaoEventoV4();
            wsCT.Url = connection.cteReceiptEvents;
            wsCT.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wsCT.Url.IndexOf("https://") > -1)
                wsCT.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            if (ProxyManager.UseProxy)
                wsCT.Proxy = ProxyManager.Proxy;

            System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object se, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };

            if (RegConfig.Instance.UseSSL3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;

            if (HelperXml.ValidDotVersion())
                System.Net.ServicePointManager.SecurityProtocol =
                        (RegConfig.Instance.UseSSL3 ? System.Net.SecurityProtocolType.Ssl3 : (System.Net.SecurityProtocolType)0)
                        | System.Net.SecurityProtocolType.Tls
                        | System.Net.SecurityProtocolType.Tls11
                        | System.Net.SecurityProtocolType.Tls12;

            var cabMsg = new JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEvento.cteCabecMsg();
            cabMsg.cUF = connection.uf.ToString();
            cabMsg.versaoDados = connection.CabReceiptEvents;

            return wsCT;
        }

        /// <summary>
        /// Event reception client for MS. The generated type name ends in Service, and
        /// ReturnRecepcaoEventoAndGenerateCTe tests for exactly this type before wrapping the event
        /// in cteDadosMsg.
        /// </summary>
        public static JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoMSV4.CTeRecepcaoEventoV4Service GetRecepcaoEventoMSV4(CteConnectionVO connection, string certName)
        {
            var wsCT = new JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoMSV4.CTeRecepcaoEventoV4Service();

            wsCT.Url = connection.cteReceiptEvents;
            wsCT.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wsCT.Url.IndexOf("https://") > -1)
                wsCT.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            if (ProxyManager.UseProxy)
                wsCT.Proxy = ProxyManager.Proxy;

            System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object se, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };

            if (RegConfig.Instance.UseSSL3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;

            if (HelperXml.ValidDotVersion())
                System.Net.ServicePointManager.SecurityProtocol =
                        (RegConfig.Instance.UseSSL3 ? System.Net.SecurityProtocolType.Ssl3 : (System.Net.SecurityProtocolType)0)
                        | System.Net.SecurityProtocolType.Tls
                        | System.Net.SecurityProtocolType.Tls11
                        | System.Net.SecurityProtocolType.Tls12;

            var cabMsg = new JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEvento.cteCabecMsg();
            cabMsg.cUF = connection.uf.ToString();
            cabMsg.versaoDados = connection.CabReceiptEvents;

            return wsCT;
        }

        /// <summary>
        /// Event reception client for MG. ReturnRecepcaoEventoAndGenerateCTe calls it through a
        /// cteDadosMsg wrapper.
        /// </summary>
        public static JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoMGV4.CTeRecepcaoEventoV4 GetRecepcaoEventoMGV4(CteConnectionVO connection, string certName)
        {
            var wsCT = new JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoMGV4.CTeRecepcaoEventoV4();
            wsCT.Url = connection.cteReceiptEvents;
            wsCT.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wsCT.Url.IndexOf("https://") > -1)
                wsCT.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            if (ProxyManager.UseProxy)
                wsCT.Proxy = ProxyManager.Proxy;

            System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object se, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };

            if (RegConfig.Instance.UseSSL3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;

            if (HelperXml.ValidDotVersion())
                System.Net.ServicePointManager.SecurityProtocol =
                        (RegConfig.Instance.UseSSL3 ? System.Net.SecurityProtocolType.Ssl3 : (System.Net.SecurityProtocolType)0)
                        | System.Net.SecurityProtocolType.Tls
                        | System.Net.SecurityProtocolType.Tls11
                        | System.Net.SecurityProtocolType.Tls12;

            var cabMsg = new JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEvento.cteCabecMsg();
            cabMsg.cUF = connection.uf.ToString();
            cabMsg.versaoDados = connection.CabReceiptEvents;

            return wsCT;
        }
        #endregion

        #region Distribuição DFe
        /// <summary>
        /// Convenience overload that takes the address, the state code as text and the header
        /// version from the connection, then delegates to the explicit overload.
        /// </summary>
        public static CTeDistribuicaoDFe GetDistribuicaoDFe(CteConnectionVO connection, string certName)
        {
            return GetDistribuicaoDFe(connection.cteDFeConsultation, certName, connection.uf.ToString(), connection.CabDFeConsultation);
        }

        /// <summary>
        /// Builds the DF-e distribution client from explicit values, so callers holding only an
        /// address, a uf and a version can use it without a full connection object.
        /// </summary>
        public static CTeDistribuicaoDFe GetDistribuicaoDFe(string consultDFeAddress, string certName, string uf, string version)
        {
            // Fails early with SEFAZConsultException when no DF-e address is configured, before
            // any client is created or any global setting is changed.
            if (string.IsNullOrWhiteSpace(consultDFeAddress))
                throw new SEFAZConsultException("Job não possui um Webservice de consulta DF-e configurado");

            var wsCTeDFe = new CTeDistribuicaoDFe();
            wsCTeDFe.Url = consultDFeAddress;
            wsCTeDFe.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wsCTeDFe.Url.IndexOf("https://") > -1)
                wsCTeDFe.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            if (ProxyManager.UseProxy)
                wsCTeDFe.Proxy = ProxyManager.Proxy;

            System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object se, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };

            if (RegConfig.Instance.UseSSL3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;

            // This factory also adds TLS 1.3 to the process-wide set. Because the value is global,
            // a later call to any other factory here drops TLS 1.3 again.
            if (HelperXml.ValidDotVersion())
                System.Net.ServicePointManager.SecurityProtocol =
                        (RegConfig.Instance.UseSSL3 ? System.Net.SecurityProtocolType.Ssl3 : (System.Net.SecurityProtocolType)0)
                        | System.Net.SecurityProtocolType.Tls
                        | System.Net.SecurityProtocolType.Tls11
                        | System.Net.SecurityProtocolType.Tls12
                        | System.Net.SecurityProtocolType.Tls13;

            // uf and version are copied as given. There is no fallback when they are null or
            // empty.
            var cabMsg = new CTeDistribuicaoDFe.cteCabecMsg();
            cabMsg.cUF = uf;
            cabMsg.versaoDados = version;
            wsCTeDFe.cteCabecMsgValue = cabMsg;

            return wsCTeDFe;
        }
        #endregion
        #endregion

        #region Generic
        /// <summary>
        /// Queries the CT-e service status synchronously and returns the raw response XML.
        /// Exceptions from the certificate lookup, the request building or the SOAP call propagate
        /// to the caller.
        /// </summary>
        public static string GetCTeStatusXml(CteConnectionVO connection, string certName)
        {
            var wsCT = new JalvaTec.eForms.SEFAZ.WebReferences.CTeStatusServico.CteStatusServico();
            wsCT.Url = connection.cteStatus;
            wsCT.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wsCT.Url.IndexOf("https://") > -1)
                wsCT.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            if (ProxyManager.UseProxy)
                wsCT.Proxy = ProxyManager.Proxy;

            System.Net.ServicePointManager.ServerCertificateValidationCallback = delegate (object se, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; };

            if (RegConfig.Instance.UseSSL3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;

            if (HelperXml.ValidDotVersion())
                System.Net.ServicePointManager.SecurityProtocol =
                        (RegConfig.Instance.UseSSL3 ? System.Net.SecurityProtocolType.Ssl3 : (System.Net.SecurityProtocolType)0)
                        | System.Net.SecurityProtocolType.Tls
                        | System.Net.SecurityProtocolType.Tls11
                        | System.Net.SecurityProtocolType.Tls12;

            var cabMsg = new eForms.SEFAZ.WebReferences.CTeStatusServico.cteCabecMsg();
            cabMsg.cUF = connection.uf.ToString();
            cabMsg.versaoDados = connection.CabStatus;
            wsCT.cteCabecMsgValue = cabMsg;

            // The request is first built as text, then reduced to its consStatServCte node, which
            // is the argument the status operation takes.
            var xml = GetXmlStatusCTe(connection);
            var xmlConsult = HelperXml.GetXmlNode(xml, "consStatServCte");

            var retorno = wsCT.cteStatusServicoCT(xmlConsult);

            // The response node was already returned and does not depend on the client, so reading
            // OuterXml after Dispose still works.
            wsCT.Dispose();

            return retorno.OuterXml;
        }

        /// <summary>
        /// Builds the status request text. Values are inserted without escaping: versao comes from
        /// CabStatus and tpAmb from ambientType, so an ambientType of 2 yields
        /// &lt;tpAmb&gt;2&lt;/tpAmb&gt;.
        /// </summary>
        private static string GetXmlStatusCTe(CteConnectionVO connection)
        {
            var xml = new StringBuilder();
            xml.Append(HelperXml.XMLFileDefinition);
            xml.Append("<consStatServCte versao=\"" + connection.CabStatus + "\" xmlns=\"http://www.portalfiscal.inf.br/cte\">");
            xml.Append("<tpAmb>" + connection.ambientType.ToString() + "</tpAmb>");
            xml.Append("<xServ>STATUS</xServ></consStatServCte>");

            return xml.ToString();
        }

        /// <summary>
        /// Builds a receipt consultation request. nrec, tpAmb and cabRec are concatenated verbatim,
        /// so they must already be XML-safe text; nrec "123" yields &lt;nRec&gt;123&lt;/nRec&gt;
        /// inside consReciCTe.
        /// </summary>
        public static string GetConsReciCTeXml(string nrec, string tpAmb, string cabRec)
        {
            var xml = new StringBuilder();
            xml.Append(HelperXml.XMLFileDefinition);
            xml.Append("<consReciCTe versao=\"" + cabRec + "\" xmlns=\"http://www.portalfiscal.inf.br/cte\">");
            xml.Append("<tpAmb>" + tpAmb + "</tpAmb>");
            xml.Append("<nRec>" + nrec + "</nRec>");
            xml.Append("</consReciCTe>");
            return xml.ToString();
        }

        /// <summary>
        /// Default overload: reads the infProt group rather than infCanc, and returns only that
        /// inner group.
        /// </summary>
        public static string GetAutXml(string documentKey, IProcessor processor, CteConnectionVO connection)
        {
            return GetAutXml(documentKey, processor, connection, false, true);
        }

        /// <summary>
        /// Overload that always extracts the inner group and lets the caller choose between infCanc
        /// (true) and infProt (false).
        /// </summary>
        public static string GetAutXml(string documentKey, IProcessor processor, CteConnectionVO connection, bool getRetCanc)
        {
            return GetAutXml(documentKey, processor, connection, getRetCanc, true);
        }

        /// <summary>
        /// Consults one document directly at the web service, with up to three attempts. Traced
        /// failure: attempt 1 throws, 1 s pause, cont 2; attempt 2 throws, cont 3; attempt 3
        /// throws, cont 4. The loop ends with retorno empty, and SEFAZConsultException "Webservice
        /// indisponível" is thrown. An attempt that returns an empty string without throwing also
        /// fails, but without the pause.
        /// </summary>
        public static string GetAutXml(string documentKey, IProcessor processor, CteConnectionVO connection, bool getRetCanc, bool getInnerGroupXml)
        {
            var _logConsult = LogFactory.Instance.GetLogger(LogFactory.Consult);
            var _logWSParams = LogFactory.Instance.GetLogger(LogFactory.WSParams);
            string retorno = string.Empty;
            // cont numbers the attempts from 1, and the loop condition cont < 4 allows three of
            // them.
            var cont = 1;
            var success = false;

            while (!success && cont < 4)
            {
                try
                {
                    // A progress message goes to the document's log only when the processor has a
                    // positive log record id; with 0, nothing is written there.
                    if (processor.ProcessorData.LogDocID > 0)
                    {
                        MessagesManager.InsertLogMessage(processor, Messages.Processing_ConsultingSefaz, StatusMessages.Processing, null);
                    }

                    _logConsult.DebugFormat("Consultando na SEFAZ o documento {0}", documentKey);
                    _logWSParams.DebugFormat("disparando consulta para o CTe de chave: {0}", documentKey);
                    // Logs the exact request XML, built from the key with every "CTe" occurrence
                    // removed.
                    _logWSParams.DebugFormat("parâmetros passado ao WS Consulta - DADOS: {0}", HelperXml.CreateXmlConsultCTe(connection, documentKey.Replace("CTe", "")));

                    // The first two characters of the key are passed on as specificUf. The choice
                    // of client variant still follows connection.uf, not this value.
                    var uf = GetUFFromDocumentKey(documentKey.Replace("CTe", ""));

                    // The certificate name comes from the processor's job; the returned object's
                    // concrete type is resolved later inside ReturnConsultAndGenerateCTe.
                    object wsCT = GetWsConsultaSynchronous(connection, processor.ProcessorData.TorrelioJob.CertName, uf);
                    retorno = ReturnConsultAndGenerateCTe(wsCT, documentKey.Replace("CTe", ""), connection);

                    _logConsult.DebugFormat("Consulta documento {0} - Retorno: {1}", documentKey, retorno);
                    _logWSParams.DebugFormat("retorno SEFAZ para o CTe {0} - RETORNO: {1}", documentKey, retorno);

                    // With extraction on, each successful Read overwrites retorno with XMLResult,
                    // so the last value read wins. If Read yields nothing, retorno keeps the full
                    // retConsSitCTe response.
                    if (getInnerGroupXml)
                    {
                        XmlManipulation xmlReader = new XmlManipulation();
                        xmlReader.ExecuteXMLReader(retorno, "retConsSitCTe", getRetCanc ? "infCanc" : "infProt", true);
                        while (xmlReader.Read())
                        {
                            retorno = xmlReader.XMLResult;
                        }
                    }

                    // Only a non-empty result ends the loop early.
                    success = !string.IsNullOrEmpty(retorno);
                }
                catch (Exception e)
                {
                    // Error messages reach the document's log only with a positive log record id.
                    // The message type differs between the central ambient and other setups.
                    if (processor.ProcessorData.LogDocID > 0)
                    {
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            MessagesManager.InsertLogMessage(processor, Messages.ErrorMessage, StatusMessages.Erro, null);
                        else
                            MessagesManager.InsertLogMessage(processor, Messages.ConsultWebServiceError, StatusMessages.Erro, null);
                    }

                    _logConsult.ErrorFormat("Erro Consultando na SEFAZ o documento {0} - Detalhes: {1}", documentKey, HelperXml.FormatExceptionMsg(e));
                    // Pauses one second before the next attempt, and only after an exception.
                    Thread.Sleep(1000);
                }

                cont++;
            }

            // If an exception happens after retorno was already filled, for example during
            // extraction, the loop keeps trying. After the last attempt, that non-empty retorno is
            // returned without throwing.
            if (cont > 3 && string.IsNullOrWhiteSpace(retorno))
                throw new SEFAZConsultException("Webservice indisponível");

            return retorno;
        }

        /// <summary>
        /// Consults a document through DocSearch instead of calling the web service directly. The
        /// first call queues a request and usually returns null; later calls poll with the protocol
        /// stored on the processor. It returns null while the answer is pending, when a cStat of 0
        /// comes back and returnXmlError is false, and on any exception. Callers therefore cannot
        /// tell these cases apart by the return value alone.
        /// </summary>
        public static string GetAutXmlFromDocSearch(ProcessorVO processor, bool getRetCanc, bool getInnerGroupXml, bool returnXmlError)
        {
            var retConsulta = string.Empty;
            var xmlManipulation = new XmlManipulation();

            try
            {
                // Without a stored protocol, a request is queued first. CreateRequestToDocSearch
                // writes the new protocol to the processor, so it is read right below.
                if (string.IsNullOrEmpty(processor.DocSearchProtocol))
                    CreateRequestToDocSearch(processor);

                // The stored protocol may hold ';'-separated parts. Only the first part is logged,
                // while GetResponse receives the whole string; "abc;xyz" logs "abc".
                var protocolo = !string.IsNullOrWhiteSpace(processor.DocSearchProtocol) ? processor.DocSearchProtocol.Split(';')[0] : string.Empty;

                _log.DebugFormat("Verificando no DocSearch o retorno da nota {0}, protocolo {1}", processor.DocumentKey, protocolo);

                retConsulta = DocSearchManager.Instance.DocSearch.GetResponse(processor.DocSearchProtocol);
                // An empty response means the answer is still pending. The protocol stays on the
                // processor for the next poll.
                if (string.IsNullOrEmpty(retConsulta))
                    return null;

                // Once an answer has arrived, the in-memory protocol is cleared, so the next call
                // queues a new request unless the branch below does it at once.
                processor.DocSearchProtocol = string.Empty;

                //Não armazena o retorno quando retornar erro, para tentar sempre nova consulta para o documento
                int cStat = -1;
                // cStat stays -1 when the tag is absent or not valid. A non-numeric value makes
                // int.Parse throw, and the outer catch turns that into null.
                if (HelperXml.TagIsValid(retConsulta, "cStat"))
                    cStat = int.Parse(new XmlManipulation().TagSeekWithAttribute(retConsulta, "cStat"));

                // Only a cStat of exactly 0 takes this branch. Any other value, including -1 for a
                // missing tag, falls through and is treated as the answer.
                if (cStat == 0)
                {
                    //Existe uma opção que permite armazenar o retorno de erros do webservice.
                    if (returnXmlError)
                        return retConsulta;

                    _log.DebugFormat("Retorno do DocSearch para a nota {0}: {1}", processor.DocumentKey, retConsulta);

                    // Queues a fresh request right away, so the next poll already has a protocol,
                    // and returns null as for a pending answer.
                    CreateRequestToDocSearch(processor);
                    return null;
                }

                _log.DebugFormat("Xml retornado na consulta para o documento {0} - LogDocId: {1} - XML: {2}", processor.DocumentKey, processor.LogDocID, retConsulta);
                // Same inner-group extraction as in GetAutXml: the last XMLResult read wins, and
                // with no match the full response is returned.
                if (getInnerGroupXml)
                {
                    XmlManipulation xmlReader = new XmlManipulation();
                    xmlReader.ExecuteXMLReader(retConsulta, "retConsSitCTe", getRetCanc ? "infCanc" : "infProt", true);
                    while (xmlReader.Read())
                    {
                        retConsulta = xmlReader.XMLResult;
                    }
                }

                return retConsulta;
            }
            catch (Exception e)
            {
                // Every exception is logged and swallowed here, and processor.DocSearchProtocol
                // keeps whatever value it had at that point.
                _log.Error("Erro ao consultar webservice", e);
                return null;
            }
        }

        /// <summary>
        /// Picks the connection for the document, builds the consultation client and hands both the
        /// client and a consultation result to DocSearch. The resulting protocol is stored on the
        /// processor and through processService under ProcessID.
        /// </summary>
        public static void CreateRequestToDocSearch(ProcessorVO processor)
        {
            try
            {
                // A null protocol keeps the loop below running.
                string protocol = null;
                var connection = GetCTeConnection(processor);
                var uf = GetUFFromDocumentKey(processor.DocumentKey);

                // The state code is cut from processor.DocumentKey as given, without removing any
                // prefix.
                var wsCT = GetWsConsultaSynchronous(connection, processor.TorrelioJob.CertName, uf);

                _log.DebugFormat("Inserindo solicitação ao DocSearch referente a chave {0}", processor.DocumentKey);

                // Repeats until AddRequest returns a non-empty protocol, pausing 3 s after each
                // empty one. The consultation result is an argument, so the web service is called
                // again on every pass before AddRequest runs.
                while (string.IsNullOrEmpty(protocol))
                {
                    protocol = DocSearchManager.Instance.DocSearch.AddRequest(connection.uf, processor.TorrelioJob.CertName, wsCT, ReturnConsultAndGenerateCTe(wsCT, processor.DocumentKey, connection));
                    if (string.IsNullOrEmpty(protocol))
                    {
                        _log.DebugFormat("Problema na inserção da requisição no DocSearch referente a chave {0}.", processor.DocumentKey);
                        Thread.Sleep(3000);
                    }
                    else
                    {
                        processor.DocSearchProtocol = protocol;
                        // The protocol is passed to processService with the process id, so it is
                        // recorded outside this processor object as well.
                        processService.SetProcessDocSearchProtocol(processor.ProcessID, processor.DocSearchProtocol);
                    }
                }
            }
            catch
            {
                // Any exception, including a failed consultation or a short key in
                // GetCTeConnection, ends the method with only a debug message and leaves
                // processor.DocSearchProtocol unchanged.
                _log.Debug(MessageFactory.Geral.GetMessage(Messages.ErrorGenerateRequestDocSearch.GetHashCode()));
            }
        }

        /// <summary>
        /// Chooses between the job's SVC connection and its normal output connection from one
        /// character of the document key.
        /// </summary>
        private static CteConnectionVO GetCTeConnection(ProcessorVO processor)
        {
            var connection = new CteConnectionVO();
            // After every "CTe" is removed, the single character at index 34 is read, so the key
            // needs at least 35 characters or Substring throws ArgumentOutOfRangeException.
            var modelo = processor.DocumentKey.Replace("CTe", "").Substring(34, 1);

            // A "7" or "8" at that position selects the job's SVCConnection when one is set; any
            // other character, or a null SVCConnection, uses the link component's output
            // connection. Both casts throw InvalidCastException if the job or connection has
            // another type.
            if ((modelo == "7" || modelo == "8") && ((TorrelioCteJobVO)processor.TorrelioJob).SVCConnection != null)
                connection = ((TorrelioCteJobVO)processor.TorrelioJob).SVCConnection;
            else
                connection = (CteConnectionVO)processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
            return connection;
        }

        /// <summary>
        /// Sends a consultation through whichever generated client type wsConsult turns out to be,
        /// checking five types in order. A value matching none of them returns an empty string
        /// without any call. The request is built from the connection and the key after
        /// RemoveDocumentKeyPrefix.
        /// </summary>
        public static string ReturnConsultAndGenerateCTe<T>(T wsConsult, string documentKey, CteConnectionVO connection)
        {
            string retConsult = string.Empty;
            // The request is built twice: once as the node that the MS and MG wrappers carry, and
            // once as text that the other branches reparse into a node.
            var xmlDocConsult = HelperXml.GetXmlNode(HelperXml.CreateXmlConsultCTe(connection, Extension.RemoveDocumentKeyPrefix(documentKey)), "consSitCTe");
            var xml = HelperXml.CreateXmlConsultCTe(connection, Extension.RemoveDocumentKeyPrefix(documentKey));

            try
            {
                if (wsConsult is JalvaTec.eForms.SEFAZ.WebReferences.CTeConsulta.CteConsulta)
                {
                    retConsult = (wsConsult as JalvaTec.eForms.SEFAZ.WebReferences.CTeConsulta.CteConsulta).cteConsultaCT(HelperXml.GetXmlNode(xml, "consSitCTe")).OuterXml;
                }
                else
                {
                    if (wsConsult is JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaV4.CTeConsultaV4)
                    {
                        retConsult = (wsConsult as JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaV4.CTeConsultaV4).cteConsultaCT(HelperXml.GetXmlNode(xml, "consSitCTe")).OuterXml;
                    }
                    else
                    {
                        if (wsConsult is JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaSPV4.CTeConsultaV4)
                        {
                            retConsult = (wsConsult as JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaSPV4.CTeConsultaV4).cteConsultaCT(HelperXml.GetXmlNode(xml, "consSitCTe")).OuterXml;
                        }
                        else
                        {
                            if (wsConsult is JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaMSV4.CTeConsultaV4)
                            {
                                // For MS and MG, the request node goes inside cteDadosMsg.Any, and
                                // the answer is the first node of the response's Any array. An
                                // empty array would throw here.
                                var wsCTeMs = wsConsult as eForms.SEFAZ.WebReferences.CTeConsultaMSV4.CTeConsultaV4;
                                var dadosMsMS = new JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaMSV4.cteDadosMsg();
                                dadosMsMS.Any = new XmlNode[] { xmlDocConsult };
                                retConsult = wsCTeMs.cteConsultaCT(dadosMsMS).Any[0].OuterXml;
                            }
                            else
                            {
                                if (wsConsult is JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaMGV4.CTeConsultaV4)
                                {
                                    var wsCTeMG = wsConsult as eForms.SEFAZ.WebReferences.CTeConsultaMGV4.CTeConsultaV4;
                                    var dadosMsMG = new JalvaTec.eForms.SEFAZ.WebReferences.CTeConsultaMGV4.cteDadosMsg();
                                    dadosMsMG.Any = new XmlNode[] { xmlDocConsult };
                                    var retTest = wsCTeMG.cteConsultaCT(dadosMsMG);
                                    retConsult = retTest.Any[0].OuterXml;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are rethrown to the caller; GetAutXml counts them as failed attempts.
                throw e;
            }

            return retConsult;
        }

        /// <summary>
        /// Sends an event through whichever event reception client type the argument has. xmlEvent
        /// is reduced to its eventoCTe node first, so it must contain that element. An unmatched
        /// type returns an empty string without a call.
        /// </summary>
        public static string ReturnRecepcaoEventoAndGenerateCTe<T>(string xmlEvent, T wsRecepcaoEvento)
        {
            string retRecepcao = string.Empty;
            var xmlEventoR = HelperXml.GetXmlNode(xmlEvent, "eventoCTe");

            try
            {
                if (wsRecepcaoEvento is JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEvento.CteRecepcaoEvento)
                {
                    // The legacy and V4-style clients take the bare node and return a node whose
                    // OuterXml is the result.
                    retRecepcao = (wsRecepcaoEvento as JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEvento.CteRecepcaoEvento).cteRecepcaoEvento(xmlEventoR).OuterXml;
                }
                else
                {
                    if (wsRecepcaoEvento is JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoV4.CTeRecepcaoEventoV4)
                    {
                        retRecepcao = (wsRecepcaoEvento as JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoV4.CTeRecepcaoEventoV4).cteRecepcaoEvento(xmlEventoR).OuterXml;
                    }
                    else
                    {
                        if (wsRecepcaoEvento is JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoSPV4.CTeRecepcaoEventoV4)
                        {
                            retRecepcao = (wsRecepcaoEvento as JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoSPV4.CTeRecepcaoEventoV4).cteRecepcaoEvento(xmlEventoR).OuterXml;
                        }
                        else
                        {
                            if (wsRecepcaoEvento is JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoMSV4.CTeRecepcaoEventoV4Service)
                            {
                                // The MS event client is the ...Service type built by
                                // GetRecepcaoEventoMSV4. Like the MG branch, it wraps the node in
                                // cteDadosMsg and reads the first node of Any.
                                var wsCTeMs = wsRecepcaoEvento as JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoMSV4.CTeRecepcaoEventoV4Service;
                                var dadosMsMS = new JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoMSV4.cteDadosMsg();
                                dadosMsMS.Any = new XmlNode[] { xmlEventoR };
                                retRecepcao = wsCTeMs.cteRecepcaoEvento(dadosMsMS).Any[0].OuterXml;
                            }
                            else
                            {
                                if (wsRecepcaoEvento is JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoMGV4.CTeRecepcaoEventoV4)
                                {
                                    var wsCTeMG = wsRecepcaoEvento as JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoMGV4.CTeRecepcaoEventoV4;
                                    var dadosMsMG = new JalvaTec.eForms.SEFAZ.WebReferences.CTeRecepcaoEventoMGV4.cteDadosMsg();
                                    dadosMsMG.Any = new System.Xml.XmlNode[] { xmlEventoR };
                                    retRecepcao = wsCTeMG.cteRecepcaoEvento(dadosMsMG).Any[0].OuterXml;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are rethrown to the caller unchanged in type.
                throw e;
            }

            return retRecepcao;
        }

        /// <summary>
        /// Chooses the consultation client variant from connection.uf: RR, AP, PE and SP share the
        /// SP variant, MS and MG get their own, and every other value gets the generic V4 client.
        /// For example, a uf equal to MS's enum value returns GetConsultaMSV4. The return type is
        /// object, and ReturnConsultAndGenerateCTe recovers the concrete type later.
        /// </summary>
        public static object GetWsConsultaSynchronous(CteConnectionVO connection, string certificateName, string specificUf = null)
        {
            switch (connection.uf)
            {
                case (int)ufIdentify.RR:
                case (int)ufIdentify.AP:
                case (int)ufIdentify.PE:
                case (int)ufIdentify.SP:
                    return WSCTeManager.GetConsultaSPV4(connection, certificateName, specificUf);

                case (int)ufIdentify.MS:
                    return WSCTeManager.GetConsultaMSV4(connection, certificateName, specificUf);

                case (int)ufIdentify.MG:
                    return WSCTeManager.GetConsultaMGV4(connection, certificateName, specificUf);

                default:
                    return WSCTeManager.GetConsultaV4(connection, certificateName, specificUf);
            }
        }

        /// <summary>
        /// Same state mapping as GetWsConsultaSynchronous, applied to event reception clients. Note
        /// that the certificate name comes before the connection in this signature.
        /// </summary>
        public static object GetWsRecepEventoSynchronous(string certificateName, CteConnectionVO connection)
        {
            switch (connection.uf)
            {
                case (int)ufIdentify.RR:
                case (int)ufIdentify.AP:
                case (int)ufIdentify.PE:
                case (int)ufIdentify.SP:
                    return WSCTeManager.GetRecepcaoEventoSPV4(connection, certificateName);

                case (int)ufIdentify.MS:
                    return WSCTeManager.GetRecepcaoEventoMSV4(connection, certificateName);

                case (int)ufIdentify.MG:
                    return WSCTeManager.GetRecepcaoEventoMGV4(connection, certificateName);

                default:
                    return WSCTeManager.GetRecepcaoEventoV4(connection, certificateName);
            }
        }

        /// <summary>
        /// Returns the first two characters of the key as text, for example "52..." gives "52", and
        /// "" when the key is shorter than two. No prefix is removed here, so a key still starting
        /// with "CTe" yields "CT", and a null key throws.
        /// </summary>
        public static string GetUFFromDocumentKey(string documentKey)
        {
            if (documentKey.Length >= 2)
            {
                var uf = documentKey.Substring(0, 2);
                return uf;
            }

            return string.Empty;
        }

        /// <summary>
        /// Runs one DF-e distribution query through wsDFe and records the exchange as a SoapVO
        /// through processService. Each try may take up to 40 s, with a single retry after
        /// restarting the certificate manager. Returns the raw response XML; failures are rethrown.
        /// </summary>
        public static string ReturnDistribuicaoDFeAndGenerateSoapCTe(ConsultItemVO consultItemSoap, CTeDistribuicaoDFe wsDFe, string xmlSend, string dfeAddress, string cabConsultDFe, int uf)
        {
            string retDistDFeInt = string.Empty;

            // The minimal connection carries only the address, the header version and the uf; it
            // is used for the SOAP record, not for the call itself.
            var connection = GetConnectionCTeDFe(dfeAddress, cabConsultDFe, uf);
            // xmlSend must be well-formed XML. A parse failure throws here, before the try, so no
            // SOAP record is saved for it.
            var xmlDocData = XDocument.Parse(xmlSend);

            List<ConsultItemVO> consultItems = new List<ConsultItemVO>();
            consultItems.Add(consultItemSoap);

            // The SOAP record is created before the call, so both the success and the failure
            // branches can fill it and store it.
            var documentSoap = SoapHelper.GenerateSoapObjectCTe(WSKindEnum.DistDFeInt, null, xmlDocData, connection, consultItems);
            Task<string> task;

            try
            {
                _log.DebugFormat("Iniciando a consulta DFe");
                // The call runs on a thread-pool task so the wait can be bounded. A fault inside
                // the task comes out of Wait as an AggregateException and reaches the catch.
                task = Task.Run<string>(() => wsDFe.cteDistDFeInteresse(HelperXml.GetXmlNode(xmlSend, "distDFeInt")).OuterXml);

                // Wait returns false after 40 s. The first task is not cancelled and may still
                // finish in the background while the retry runs.
                if (task.Wait(TimeSpan.FromSeconds(40)))
                    retDistDFeInt = task.Result;
                else
                {
                    _log.DebugFormat("Thread interrompida devido a demora no retorno da consulta DFe");
                    // Restarts the certificate manager before the single retry. A second 40-second
                    // timeout throws, so the worst case is about 80 s before failing.
                    CertificatesManager.Restart();
                    task = Task.Run<string>(() => wsDFe.cteDistDFeInteresse(HelperXml.GetXmlNode(xmlSend, "distDFeInt")).OuterXml);
                    if (!task.Wait(TimeSpan.FromSeconds(40)))
                        throw new Exception("A chamada para o WS de consulta DFe excedeu o tempo limite de retorno.");
                    retDistDFeInt = task.Result;
                }

                _log.DebugFormat("Consulta retornada do WS");

                // On success, the response is converted to SOAP text with the connection's uf,
                // address and version, then stored with SucessoRetorno status.
                documentSoap.Retorno = new SoapXmlGenerator().GenerateSoapCTe(retDistDFeInt, connection.uf, connection.cteDFeConsultation, connection.CabDFeConsultation);
                documentSoap.Status = SoapVO.StatusSoap.SucessoRetorno;
                processService.AddSoap(documentSoap);
            }
            catch (Exception e)
            {
                // Failures are recorded only in the central ambient; elsewhere, the exception is
                // just rethrown.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    SaveException(documentSoap, e);

                throw e;
            }

            return retDistDFeInt;
        }

        /// <summary>
        /// Only these three fields are set; every other connection field keeps its default value.
        /// </summary>
        private static CteConnectionVO GetConnectionCTeDFe(string dfeAddress, string cabConsultDFe, int uf)
        {
            var connection = new CteConnectionVO();
            connection.cteDFeConsultation = dfeAddress;
            connection.CabDFeConsultation = cabConsultDFe;
            connection.uf = uf;
            return connection;
        }

        /// <summary>
        /// Sorts a failure by its message text. A message containing "WebService retornou nulo."
        /// goes to Retorno with FalhaRetorno status; any other message overwrites the Envelope
        /// built earlier and gets FalhaEnvio status. The record is stored through processService
        /// either way.
        /// </summary>
        private static void SaveException(SoapVO soap, Exception ex)
        {
            if (ex.Message.Contains("WebService retornou nulo."))
            {
                soap.Retorno = ex.Message;
                soap.Status = SoapVO.StatusSoap.FalhaRetorno;
            }
            else
            {
                soap.Envelope = ex.Message;
                soap.Status = SoapVO.StatusSoap.FalhaEnvio;
            }
            processService.AddSoap(soap);
        }
        #endregion
    }
}
