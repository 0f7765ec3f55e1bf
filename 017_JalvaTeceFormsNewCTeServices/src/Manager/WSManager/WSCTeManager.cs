/*
 * Builds and calls SOAP clients for the CT-e services: receipt, synchronous and simplified
 * receipt, events and EPEC, return, consultation, nullification and status. Each factory takes an
 * endpoint URL and a header version from a CteConnectionVO. It adds a client certificate for https
 * URLs and the shared proxy, then rewrites the process-wide ServicePointManager settings, so the
 * most recent factory call decides them for all later requests. The GetWs selectors choose a
 * UF-specific client and return it as object, and the generic dispatchers switch on its runtime
 * type. GetAutXml retries consultations directly, while the DocSearch pair queues them and polls
 * with a protocol kept on the processor.
 */
using log4net;
using JalvaTec.DocSearch;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.Exceptions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.CTeServices.CTeRecepcaoSinc;
using JalvaTec.eForms.New.CTeServices.CTeRecepcaoSincMGV4;
using JalvaTec.eForms.New.CTeServices.CTeRecepcaoSincMSV4;
using JalvaTec.eForms.New.CTeServices.CTeRecepcaoSincSPV4;
using JalvaTec.eForms.New.CTeServices.CTeRecepcaoSincV4;
using JalvaTec.eForms.New.CTeServices.CTeRecepcaoSimpV4;
using JalvaTec.eForms.New.CTeServices.CTeStatusServicoMGV4;
using JalvaTec.eForms.New.CTeServices.CTeStatusServicoMSV41;
using JalvaTec.eForms.New.CTeServices.CTeStatusServicoSPV4;
using JalvaTec.eForms.New.CTeServices.CTeStatusServicoV4;
using JalvaTec.eForms.New.CTeServices.ConsultaCTe;
using JalvaTec.eForms.New.CTeServices.CTeConsultaMGV4;
using JalvaTec.eForms.New.CTeServices.CTeConsultaMSV4;
using JalvaTec.eForms.New.CTeServices.CTeConsultaSPV4;
using JalvaTec.eForms.New.CTeServices.CTeConsultaV4;
using JalvaTec.eForms.New.CTeServices.InutilizacaoCTe;
using JalvaTec.eForms.New.CTeServices.RecepcaoCTe;
using JalvaTec.eForms.New.CTeServices.RecepcaoEventoCTe;
using JalvaTec.eForms.New.CTeServices.CTeRecepcaoEventoMGV4;
using JalvaTec.eForms.New.CTeServices.CTeRecepcaoEventoMSV4;
using JalvaTec.eForms.New.CTeServices.CteRecepcaoEventoSPV4;
using JalvaTec.eForms.New.CTeServices.CTeRecepcaoEventoV4;
using JalvaTec.eForms.New.CTeServices.RetRecepcaoCTe;
using JalvaTec.eForms.New.CTeServices.StatusCTe;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.Security;
using JalvaTec.Services.Util;
using Compression = JalvaTec.Util.Compression;
using JalvaTec.Util.Log;
using System;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using DocSearchManager = JalvaTec.eForms.Services.Util.DocSearchManager;

namespace JalvaTec.eForms.New.CTeServices.Manager.WSManager
{
    // ReSharper disable once InconsistentNaming
    public static class WSCTeManager
    {
        /// <summary>
        /// Logger used on the DocSearch path. GetAutXml does not use it; it fetches its own consult
        /// and WS-parameter loggers on each call.
        /// </summary>
        private static ILog _Log = LogFactory.Instance.GetLogger(LogFactory.FilterLog);
        /// <summary>
        /// Service pool resolved from the Spring context when the class is first touched. If the
        /// lookup or the cast fails, the static initializer throws, and every member of this class
        /// becomes unusable for the rest of the process.
        /// </summary>
        private static readonly New.Core.IBusiness.Interfaces.Pools.Services.IServicesPool _Pool = (New.Core.IBusiness.Interfaces.Pools.Services.IServicesPool)SpringContextManager.Instance.GetObject("ServicesPool");
        /// <summary>
        /// Timeout assigned to every client built here, before any request is sent.
        /// </summary>
        private static readonly int WSTimeOut = 30000;
        /// <summary>
        /// XML helper shared by all methods. It builds request bodies, extracts nodes by element
        /// name, strips namespaces and checks service returns.
        /// </summary>
        private static IXmlHelperCTe _XmlHelperCTe = (JalvaTec.eForms.New.ICTeServices.Interfaces.Util.IXmlHelperCTe)SpringContextManager.Instance.GetObject(
                                                       "XmlHelperCTe");
        /// <summary>
        /// Read only by CreateRequestToDocSearch, which uses it to derive the connection from a
        /// processor.
        /// </summary>
        private static IProcessorHelperCTe _ProcessorHelperCTe = (JalvaTec.eForms.New.ICTeServices.Interfaces.Util.IProcessorHelperCTe)SpringContextManager.Instance.GetObject(
                                                      "ProcessorHelperCTe");

        /// <summary>
        /// Wraps the database calls that write document log messages and store DocSearch protocols.
        /// </summary>
        private static IDatabaseAccessFacade _DatabaseAccessFacade =
                                                       (IDatabaseAccessFacade)SpringContextManager.Instance.GetObject("DatabaseAccessFacade");

        /// <summary>
        /// Legacy receipt client. Unlike the other factories, the header UF comes from the caller's
        /// uf string rather than from connection.Uf.
        /// </summary>
        public static CteRecepcao GetRecepcao(CteConnectionVO connection, string uf, string certName)
        {
            var recepcao = new CteRecepcao();
            recepcao.Url = connection.cteReceipt;
            recepcao.Timeout = WSTimeOut;

            if (recepcao.Url.IndexOf("https://") > -1)
            {
                recepcao.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            // The proxy is global configuration, so every client built here goes through it when
            // it is enabled.
            if (ProxyHelper.UseProxy)
            {
                recepcao.Proxy = ProxyHelper.Proxy;
            }

            // Replaces the process-wide validation callback, so it affects every HTTP request in
            // the process and not just this client. A server certificate is accepted only when the
            // SSL policy errors value is None. Every factory here assigns the same lambda again.
            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            // When ValidDotVersion is true, the next statement overwrites this value. Ssl3 alone
            // therefore stays in force only on runtimes where that check fails.
            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            // Raw protocol value chosen by the UseSSL3 flag. It replaces whatever the previous
            // statement set, so the order of these two checks matters.
            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            // The SOAP header carries the UF and the receipt data version. It is attached to the
            // client before the client is returned, so callers can invoke the service straight
            // away.
            var header = new RecepcaoCTe.cteCabecMsg { cUF = uf, versaoDados = connection.CabVersionReceipt };

            recepcao.cteCabecMsgValue = header;

            return recepcao;
        }

        /// <summary>
        /// Client for the pre-V4 synchronous receipt service. The URL is CteSynchronous, and no
        /// SOAP header is attached.
        /// </summary>
        public static CteRecepcaoSinc GetRecepcaoSync(CteConnectionVO connection, string certName)
        {
            var recepcao = new CteRecepcaoSinc();
            recepcao.Url = connection.CteSynchronous;
            recepcao.Timeout = WSTimeOut;

            if (recepcao.Url.IndexOf("https://") > -1)
            {
                recepcao.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                recepcao.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            // Builds the protocol set from enum flags. With UseSSL3 the set is Ssl3, Tls, Tls11
            // and Tls12. Without it, the cast of zero adds nothing, so only the three Tls flags
            // remain.
            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (RegistryConfiguration.Instance.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0)
                                                   | SecurityProtocolType.Tls
                                                   | SecurityProtocolType.Tls11
                                                   | SecurityProtocolType.Tls12;

            return recepcao;
        }

        /// <summary>
        /// Same setup as GetRecepcaoSync, for the generic V4 synchronous client type.
        /// ReturnRecepcaoAndGenerateCTeSync recognises this type and calls its cteRecepcao method
        /// with the compressed document.
        /// </summary>
        public static CTeRecepcaoSincV4.CTeRecepcaoSincV4 GetRecepcaoSyncV4(CteConnectionVO connection, string certName)
        {
            var recepcao = new CTeRecepcaoSincV4.CTeRecepcaoSincV4();
            recepcao.Url = connection.CteSynchronous;
            recepcao.Timeout = WSTimeOut;

            if (recepcao.Url.IndexOf("https://") > -1)
            {
                recepcao.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                recepcao.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (RegistryConfiguration.Instance.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0)
                                                       | SecurityProtocolType.Tls
                                                       | SecurityProtocolType.Tls11
                                                       | SecurityProtocolType.Tls12;

            return recepcao;
        }

        /// <summary>
        /// SP-namespace V4 synchronous client with the same URL field and protocol rules. Its type
        /// name matches the generic V4 one, so only the namespace tells them apart.
        /// </summary>
        public static CTeRecepcaoSincSPV4.CTeRecepcaoSincV4 GetRecepcaoSyncSPv4(CteConnectionVO connection, string certName)
        {
            var recepcao = new CTeRecepcaoSincSPV4.CTeRecepcaoSincV4();
            recepcao.Url = connection.CteSynchronous;
            recepcao.Timeout = WSTimeOut;

            if (recepcao.Url.IndexOf("https://") > -1)
            {
                recepcao.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                recepcao.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (RegistryConfiguration.Instance.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0)
                                                       | SecurityProtocolType.Tls
                                                       | SecurityProtocolType.Tls11
                                                       | SecurityProtocolType.Tls12;

            return recepcao;
        }

        /// <summary>
        /// MS V4 synchronous client. Its type name ends in Service, and
        /// ReturnRecepcaoAndGenerateCTeSync reads its answer through Any[0] rather than directly.
        /// </summary>
        public static CTeRecepcaoSincMSV4.CTeRecepcaoSincV4Service GetRecepcaoSyncMSv4(CteConnectionVO connection, string certName)
        {
            var recepcao = new CTeRecepcaoSincMSV4.CTeRecepcaoSincV4Service();
            recepcao.Url = connection.CteSynchronous;
            recepcao.Timeout = WSTimeOut;

            if (recepcao.Url.IndexOf("https://") > -1)
            {
                recepcao.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                recepcao.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (RegistryConfiguration.Instance.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0)
                                                       | SecurityProtocolType.Tls
                                                       | SecurityProtocolType.Tls11
                                                       | SecurityProtocolType.Tls12;

            return recepcao;
        }

        /// <summary>
        /// MG V4 synchronous client. As with MS, the dispatcher reads its answer from Any[0].
        /// </summary>
        public static CTeRecepcaoSincMGV4.CTeRecepcaoSincV4 GetRecepcaoSyncMGv4(CteConnectionVO connection, string certName)
        {
            var recepcao = new CTeRecepcaoSincMGV4.CTeRecepcaoSincV4();
            recepcao.Url = connection.CteSynchronous;
            recepcao.Timeout = WSTimeOut;

            if (recepcao.Url.IndexOf("https://") > -1)
            {
                recepcao.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                recepcao.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (RegistryConfiguration.Instance.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0)
                                                       | SecurityProtocolType.Tls
                                                       | SecurityProtocolType.Tls11
                                                       | SecurityProtocolType.Tls12;

            return recepcao;
        }

        /// <summary>
        /// Legacy event client built from the events URL and the event header version. The UF is
        /// taken from connection.Uf and converted to text in the shared builder.
        /// </summary>
        public static CteRecepcaoEvento GetRecepcaoEvento(CteConnectionVO connection, string certName)
        {
            return GetRecepcaoEvento(connection.cteReceiptEvents, connection.CabVersionEvent, certName, connection.Uf);
        }

        /// <summary>
        /// V4 counterpart of GetRecepcaoEvento, sharing the same URL and version fields.
        /// </summary>
        public static CTeRecepcaoEventoV4.CTeRecepcaoEventoV4 GetRecepcaoEventoV4(CteConnectionVO connection, string certName)
        {
            return GetRecepcaoEventoV4(connection.cteReceiptEvents, connection.CabVersionEvent, certName, connection.Uf);
        }

        /// <summary>
        /// SP-namespace event client. GetWsRecepEventoSynchronous returns it for the four UF codes
        /// grouped with SP.
        /// </summary>
        public static CteRecepcaoEventoSPV4.CTeRecepcaoEventoV4 GetRecepcaoEventoSPV4(CteConnectionVO connection, string certName)
        {
            return GetRecepcaoEventoSPV4(connection.cteReceiptEvents, connection.CabVersionEvent, certName, connection.Uf);
        }

        /// <summary>
        /// MS event client. Calls to it must wrap the event node in cteDadosMsg, as
        /// ReturnRecepcaoEventoAndGenerateCTe does.
        /// </summary>
        public static CTeRecepcaoEventoMSV4.CTeRecepcaoEventoV4Service GetRecepcaoEventoMSV4(CteConnectionVO connection, string certName)
        {
            return GetRecepcaoEventoMSV4(connection.cteReceiptEvents, connection.CabVersionEvent, certName, connection.Uf);
        }

        /// <summary>
        /// MG event client. Calls to it wrap the node in cteDadosMsg, like the MS client.
        /// </summary>
        public static CTeRecepcaoEventoMGV4.CTeRecepcaoEventoV4 GetRecepcaoEventoMGV4(CteConnectionVO connection, string certName)
        {
            return CTeRecepcaoEventoMGV4(connection.cteReceiptEvents, connection.CabVersionEvent, certName, connection.Uf);
        }

        /// <summary>
        /// EPEC reuses the event client types but targets CteEPECReceipt with
        /// CabVersionEPECReceipt. Only the URL and the header version differ from the plain event
        /// clients.
        /// </summary>
        public static CteRecepcaoEvento GetRecepcaoEPEC(CteConnectionVO connection, string certName)
        {
            return GetRecepcaoEvento(connection.CteEPECReceipt, connection.CabVersionEPECReceipt, certName, connection.Uf);
        }

        /// <summary>
        /// V4 EPEC client; the default case in GetWsRecepEPECSynchronous.
        /// </summary>
        public static CTeRecepcaoEventoV4.CTeRecepcaoEventoV4 GetRecepcaoEPECV4(CteConnectionVO connection, string certName)
        {
            return GetRecepcaoEventoV4(connection.CteEPECReceipt, connection.CabVersionEPECReceipt, certName, connection.Uf);
        }

        /// <summary>
        /// SP-namespace EPEC client.
        /// </summary>
        public static CteRecepcaoEventoSPV4.CTeRecepcaoEventoV4 GetRecepcaoEPECSPV4(CteConnectionVO connection, string certName)
        {
            return GetRecepcaoEventoSPV4(connection.CteEPECReceipt, connection.CabVersionEPECReceipt, certName, connection.Uf);
        }

        /// <summary>
        /// MS EPEC client.
        /// </summary>
        public static CTeRecepcaoEventoMSV4.CTeRecepcaoEventoV4Service GetRecepcaoEPECMSV4(CteConnectionVO connection, string certName)
        {
            return GetRecepcaoEventoMSV4(connection.CteEPECReceipt, connection.CabVersionEPECReceipt, certName, connection.Uf);
        }

        /// <summary>
        /// MG EPEC client, built by the same MG event builder.
        /// </summary>
        public static CTeRecepcaoEventoMGV4.CTeRecepcaoEventoV4 GetRecepcaoEPECMGV4(CteConnectionVO connection, string certName)
        {
            return CTeRecepcaoEventoMGV4(connection.CteEPECReceipt, connection.CabVersionEPECReceipt, certName, connection.Uf);
        }

        /// <summary>
        /// Shared builder for legacy event and EPEC clients; url and cabVersion decide which
        /// service it reaches. The int uf is written to the header as its decimal string, so 35
        /// becomes "35".
        /// </summary>
        private static CteRecepcaoEvento GetRecepcaoEvento(string url, string cabVersion, string certName, int uf)
        {
            var recepcao = new CteRecepcaoEvento();
            var header = new RecepcaoEventoCTe.cteCabecMsg();

            recepcao.Url = url;
            recepcao.Timeout = WSTimeOut;

            if (recepcao.Url.IndexOf("https://") > -1)
            {
                recepcao.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                recepcao.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            header.cUF = uf.ToString();
            header.versaoDados = cabVersion;

            recepcao.cteCabecMsgValue = header;

            return recepcao;
        }

        /// <summary>
        /// V4 event builder. It performs the same certificate, proxy and protocol steps as the
        /// legacy builder, then fills a header object from uf and cabVersion.
        /// </summary>
        private static CTeRecepcaoEventoV4.CTeRecepcaoEventoV4 GetRecepcaoEventoV4(string url, string cabVersion, string certName, int uf)
        {
            var recepcao = new CTeRecepcaoEventoV4.CTeRecepcaoEventoV4();
            var header = new RecepcaoEventoCTe.cteCabecMsg();

            recepcao.Url = url;
            recepcao.Timeout = WSTimeOut;

            if (recepcao.Url.IndexOf("https://") > -1)
            {
                recepcao.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                recepcao.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            header.cUF = uf.ToString();
            header.versaoDados = cabVersion;

            return recepcao;
        }

        /// <summary>
        /// SP-namespace event builder with the same steps as the V4 builder.
        /// </summary>
        private static CteRecepcaoEventoSPV4.CTeRecepcaoEventoV4 GetRecepcaoEventoSPV4(string url, string cabVersion, string certName, int uf)
        {
            var recepcao = new CteRecepcaoEventoSPV4.CTeRecepcaoEventoV4();
            var header = new RecepcaoEventoCTe.cteCabecMsg();

            recepcao.Url = url;
            recepcao.Timeout = WSTimeOut;

            if (recepcao.Url.IndexOf("https://") > -1)
            {
                recepcao.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                recepcao.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            header.cUF = uf.ToString();
            header.versaoDados = cabVersion;

            return recepcao;
        }

        /// <summary>
        /// MS event builder with the same steps as the V4 builder.
        /// </summary>
        private static CTeRecepcaoEventoMSV4.CTeRecepcaoEventoV4Service GetRecepcaoEventoMSV4(string url, string cabVersion, string certName, int uf)
        {
            var recepcao = new CTeRecepcaoEventoMSV4.CTeRecepcaoEventoV4Service();
            var header = new RecepcaoEventoCTe.cteCabecMsg();

            recepcao.Url = url;
            recepcao.Timeout = WSTimeOut;

            if (recepcao.Url.IndexOf("https://") > -1)
            {
                recepcao.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                recepcao.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            header.cUF = uf.ToString();
            header.versaoDados = cabVersion;

            return recepcao;
        }

        /// <summary>
        /// MG event builder with the same steps as the V4 builder.
        /// </summary>
        private static CTeRecepcaoEventoMGV4.CTeRecepcaoEventoV4 CTeRecepcaoEventoMGV4(string url, string cabVersion, string certName, int uf)
        {
            var recepcao = new CTeRecepcaoEventoMGV4.CTeRecepcaoEventoV4();
            var header = new RecepcaoEventoCTe.cteCabecMsg();

            recepcao.Url = url;
            recepcao.Timeout = WSTimeOut;

            if (recepcao.Url.IndexOf("https://") > -1)
            {
                recepcao.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                recepcao.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            header.cUF = uf.ToString();
            header.versaoDados = cabVersion;

            return recepcao;
        }

        /// <summary>
        /// Return-of-receipt client. It uses the cteRegress URL and puts CabVersionRegress into its
        /// header along with the UF.
        /// </summary>
        public static CteRetRecepcao GetRetRecepcao(CteConnectionVO connection, string certName)
        {
            var retRecepcao = new CteRetRecepcao();
            retRecepcao.Url = connection.cteRegress;
            retRecepcao.Timeout = WSTimeOut;

            if (retRecepcao.Url.IndexOf("https://") > -1)
            {
                retRecepcao.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                retRecepcao.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            var header = new RetRecepcaoCTe.cteCabecMsg();
            header.cUF = connection.Uf.ToString();
            header.versaoDados = connection.CabVersionRegress;
            retRecepcao.cteCabecMsgValue = header;

            return retRecepcao;
        }

        /// <summary>
        /// Legacy consultation client. GetWsConsultaSynchronous returns it whenever
        /// ConnectionCte400 is false.
        /// </summary>
        public static CteConsulta GetConsulta(CteConnectionVO connection, string certName)
        {
            var consulta = new CteConsulta();
            consulta.Url = connection.cteConsultation;
            consulta.Timeout = WSTimeOut;

            if (consulta.Url.IndexOf("https://") > -1)
            {
                consulta.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                consulta.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            var header = new ConsultaCTe.cteCabecMsg();
            header.cUF = connection.Uf.ToString();
            header.versaoDados = connection.CabVersionConsultation;
            consulta.cteCabecMsgValue = header;

            return consulta;
        }

        /// <summary>
        /// Generic V4 consultation client, used by the default case of the UF switches. It shares
        /// the cteConsultation URL with the other consultation variants.
        /// </summary>
        public static CTeConsultaV4.CTeConsultaV4 GetConsultaV4(CteConnectionVO connection, string certName)
        {
            var consulta = new CTeConsultaV4.CTeConsultaV4();
            consulta.Url = connection.cteConsultation;
            consulta.Timeout = WSTimeOut;

            if (consulta.Url.IndexOf("https://") > -1)
            {
                consulta.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                consulta.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            var header = new ConsultaCTe.cteCabecMsg();
            header.cUF = connection.Uf.ToString();
            header.versaoDados = connection.CabVersionConsultation;

            return consulta;
        }

        /// <summary>
        /// SP-namespace consultation client. The selectors return it for UF codes 35, 16, 26 and
        /// 14.
        /// </summary>
        public static CTeConsultaSPV4.CTeConsultaV4 GetConsultaSPV4(CteConnectionVO connection, string certName)
        {
            var consulta = new CTeConsultaSPV4.CTeConsultaV4();
            consulta.Url = connection.cteConsultation;
            consulta.Timeout = WSTimeOut;

            if (consulta.Url.IndexOf("https://") > -1)
            {
                consulta.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                consulta.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            var header = new ConsultaCTe.cteCabecMsg();
            header.cUF = connection.Uf.ToString();
            header.versaoDados = connection.CabVersionConsultation;

            return consulta;
        }

        /// <summary>
        /// MS consultation client. Callers pass the consSitCTe node inside cteDadosMsg.Any and read
        /// the answer from Any[0].
        /// </summary>
        public static CTeConsultaMSV4.CTeConsultaV4 GetConsultaMSV4(CteConnectionVO connection, string certName)
        {
            var consulta = new CTeConsultaMSV4.CTeConsultaV4();
            consulta.Url = connection.cteConsultation;
            consulta.Timeout = WSTimeOut;

            if (consulta.Url.IndexOf("https://") > -1)
            {
                consulta.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                consulta.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            var header = new ConsultaCTe.cteCabecMsg();
            header.cUF = connection.Uf.ToString();
            header.versaoDados = connection.CabVersionConsultation;

            return consulta;
        }

        /// <summary>
        /// MG consultation client, called with the same cteDadosMsg wrapping as MS.
        /// </summary>
        public static CTeConsultaMGV4.CTeConsultaV4 GetConsultaMGV4(CteConnectionVO connection, string certName)
        {
            var consulta = new CTeConsultaMGV4.CTeConsultaV4();
            consulta.Url = connection.cteConsultation;
            consulta.Timeout = WSTimeOut;

            if (consulta.Url.IndexOf("https://") > -1)
            {
                consulta.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                consulta.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            var header = new ConsultaCTe.cteCabecMsg();
            header.cUF = connection.Uf.ToString();
            header.versaoDados = connection.CabVersionConsultation;

            return consulta;
        }

        /// <summary>
        /// Nullification client. It uses the cteNullify URL and CabVersionNullify in its header.
        /// </summary>
        public static CteInutilizacao GetInutilizacao(CteConnectionVO connection, string certName)
        {
            var inutilizacao = new CteInutilizacao();
            inutilizacao.Url = connection.cteNullify;
            inutilizacao.Timeout = WSTimeOut;

            if (inutilizacao.Url.IndexOf("https://") > -1)
            {
                inutilizacao.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                inutilizacao.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            var header = new InutilizacaoCTe.cteCabecMsg();
            header.cUF = connection.Uf.ToString();
            header.versaoDados = connection.CabVersionNullify;
            inutilizacao.cteCabecMsgValue = header;

            return inutilizacao;
        }

        /// <summary>
        /// Legacy status check. It builds the client, sends a consStatServCte body from
        /// GetXmlStatusCTe, and returns the response node as XML text.
        /// </summary>
        public static string GetCTeStatusXml(CteConnectionVO connection, string certName)
        {
            var status = new CteStatusServico();
            status.Url = connection.cteStatus;
            status.Timeout = WSTimeOut;

            if (status.Url.IndexOf("https://") > -1)
            {
                status.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                status.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            var header = new StatusCTe.cteCabecMsg();
            header.cUF = connection.Uf.ToString();
            header.versaoDados = connection.CabVersionStatus;
            status.cteCabecMsgValue = header;

            // The element name passed next must match the root written by GetXmlStatusCTe, which
            // spells it consStatServCte. The V4 builder spells its root consStatServCTe instead.
            var xml = GetXmlStatusCTe(connection);

            var xmlDados = _XmlHelperCTe.GetXmlNode(xml, "consStatServCte");

            var resultStatus = status.cteStatusServicoCT(xmlDados);

            // The client is disposed once the call returns; the returned node is read afterwards.
            status.Dispose();

            return resultStatus.OuterXml;
        }

        /// <summary>
        /// V4 status check. It sends the body from GetXmlStatusCTeV4, which adds a cUF element, and
        /// extracts the capitalised consStatServCTe root.
        /// </summary>
        public static string GetCTeStatusXmlV4(CteConnectionVO connection, string certName)
        {
            var status = new CTeStatusServicoV4.CTeStatusServicoV4();
            status.Url = connection.cteStatus;
            status.Timeout = WSTimeOut;

            if (status.Url.IndexOf("https://") > -1)
            {
                status.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                status.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            var header = new StatusCTe.cteCabecMsg();
            header.cUF = connection.Uf.ToString();
            header.versaoDados = connection.CabVersionStatus;

            var xml = GetXmlStatusCTeV4(connection);

            var xmlDados = _XmlHelperCTe.GetXmlNode(xml, "consStatServCTe");

            var resultStatus = status.cteStatusServicoCT(xmlDados);

            status.Dispose();

            return resultStatus.OuterXml;
        }

        /// <summary>
        /// SP-namespace status check. It sends the same V4 body and reads the result node directly.
        /// </summary>
        public static
            string GetCTeStatusXmlSPV4(CteConnectionVO connection, string certName)
        {
            var status = new CTeStatusServicoSPV4.CTeStatusServicoV4();
            status.Url = connection.cteStatus;
            status.Timeout = WSTimeOut;

            if (status.Url.IndexOf("https://") > -1)
            {
                status.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                status.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            var header = new StatusCTe.cteCabecMsg();
            header.cUF = connection.Uf.ToString();
            header.versaoDados = connection.CabVersionStatus;

            var xml = GetXmlStatusCTeV4(connection);

            var xmlDados = _XmlHelperCTe.GetXmlNode(xml, "consStatServCTe");

            var resultStatus = status.cteStatusServicoCT(xmlDados);

            status.Dispose();

            return resultStatus.OuterXml;
        }

        /// <summary>
        /// MG status check. MG and MS wrap the request node in cteDadosMsg.Any and find the answer
        /// in Any[0]; here the answer text is copied out before Dispose.
        /// </summary>
        public static
            string GetCTeStatusXmlMGV4(CteConnectionVO connection, string certName)
        {
            var status = new CTeStatusServicoMGV4.CTeStatusServicoV4();
            status.Url = connection.cteStatus;
            status.Timeout = WSTimeOut;

            if (status.Url.IndexOf("https://") > -1)
            {
                status.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                status.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            var header = new StatusCTe.cteCabecMsg();
            header.cUF = connection.Uf.ToString();
            header.versaoDados = connection.CabVersionStatus;

            var xml = GetXmlStatusCTeV4(connection);
            var xmlDados = new CTeStatusServicoMGV4.cteDadosMsg();
            xmlDados.Any = new[] { _XmlHelperCTe.GetXmlNode(xml, "consStatServCTe") };

            var resultStatus = status.cteStatusServicoCT(xmlDados);

            string resultado = resultStatus.Any[0].OuterXml;

            status.Dispose();

            return resultado;
        }

        /// <summary>
        /// MS status check with the same Any wrapping as MG. It reads Any[0] after Dispose.
        /// </summary>
        public static
            string GetCTeStatusXmlMSV4(CteConnectionVO connection, string certName)
        {
            var status = new CTeStatusServicoMSV41.CTeStatusServicoV4();
            status.Url = connection.cteStatus;
            status.Timeout = WSTimeOut;

            if (status.Url.IndexOf("https://") > -1)
            {
                status.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                status.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            var header = new StatusCTe.cteCabecMsg();
            header.cUF = connection.Uf.ToString();
            header.versaoDados = connection.CabVersionStatus;

            var xml = GetXmlStatusCTeV4(connection);
            var xmlDados = new CTeStatusServicoMSV41.cteDadosMsg();
            xmlDados.Any = new[] { _XmlHelperCTe.GetXmlNode(xml, "consStatServCTe") };

            var resultStatus = status.cteStatusServicoCT(xmlDados);

            status.Dispose();

            return resultStatus.Any[0].OuterXml;
        }

        /// <summary>
        /// Builds a consReciCTe request by string concatenation. Values are inserted without XML
        /// escaping, so callers must pass plain text. Example: nrec "123", tpAmb "2" and cabRec
        /// "3.00" give the XML declaration followed by &lt;consReciCTe versao="3.00"
        /// ...&gt;&lt;tpAmb&gt;2&lt;/tpAmb&gt;&lt;nRec&gt;123&lt;/nRec&gt;&lt;/consReciCTe&gt;.
        /// </summary>
        public static string GetConsReciCTeXml(string nrec, string tpAmb, string cabRec)

        {
            var attribution = new StringBuilder();
            attribution.Append(_XmlHelperCTe.XMLFileDefinition);
            attribution.Append("<consReciCTe versao=\"" + cabRec + "\" xmlns=\"http://www.portalfiscal.inf.br/cte\">");
            attribution.Append("<tpAmb>" + tpAmb + "</tpAmb>");
            attribution.Append("<nRec>" + nrec + "</nRec>");
            attribution.Append("</consReciCTe>");

            return attribution.ToString();
        }

        /// <summary>
        /// Legacy status body containing the version attribute, the environment type and the fixed
        /// STATUS service text. It has no cUF element.
        /// </summary>
        private static string GetXmlStatusCTe(CteConnectionVO connection)
        {
            var verification = new StringBuilder();

            verification.Append(_XmlHelperCTe.XMLFileDefinition);

            verification.Append("<consStatServCte versao=\"" + connection.CabVersionStatus + "\" xmlns=\"http://www.portalfiscal.inf.br/cte\">");
            verification.Append("<tpAmb>" + connection.AmbientType.ToString() + "</tpAmb>");

            verification.Append("<xServ>STATUS</xServ></consStatServCte>");

            return verification.ToString();
        }

        /// <summary>
        /// V4 status body. It matches GetXmlStatusCTe except for a cUF element taken from
        /// connection.Uf and the capitalised CTe root name.
        /// </summary>
        private static string GetXmlStatusCTeV4(CteConnectionVO connection)
        {
            var verification = new StringBuilder();

            verification.Append(_XmlHelperCTe.XMLFileDefinition);

            verification.Append("<consStatServCTe versao=\"" + connection.CabVersionStatus + "\" xmlns=\"http://www.portalfiscal.inf.br/cte\">");
            verification.Append("<tpAmb>" + connection.AmbientType.ToString() + "</tpAmb>");
            verification.Append("<cUF>" + connection.Uf.ToString() + "</cUF>");

            verification.Append("<xServ>STATUS</xServ></consStatServCTe>");

            return verification.ToString();
        }

        /// <summary>
        /// Defaults to the authorisation group (infProt) and to extracting that inner group.
        /// </summary>
        public static string GetAutXml(string documentKey,
                                       New.Core.IBusiness.Interfaces.Processor.IProcessor processor,
                                       CteConnectionVO connection)
        {
            return GetAutXml(documentKey, processor, connection, false);
        }

        /// <summary>
        /// Defaults to extracting the inner group, with getRetCanc deciding between infCanc and
        /// infProt.
        /// </summary>
        public static string GetAutXml(string documentKey,
                                       New.Core.IBusiness.Interfaces.Processor.IProcessor processor,
                                       CteConnectionVO connection, bool getRetCanc)
        {
            return GetAutXml(documentKey, processor, connection, getRetCanc, true);
        }

        /// <summary>
        /// Queries the document's situation directly on the web service, retrying on failure. Each
        /// attempt writes a progress message to the document log when LogDocID is positive. It then
        /// picks the consultation client through GetWsConsultaSynchronous and sends a request built
        /// from the key with its prefix removed.
        /// </summary>
        public static string GetAutXml(string documentKey,
                                       New.Core.IBusiness.Interfaces.Processor.IProcessor processor,
                                       CteConnectionVO connection, bool getRetCanc, bool getInnerGroupXml)
        {
            ILog _logConsult = LogFactory.Instance.GetLogger(LogFactory.Consult);
            ILog _logWSPar = LogFactory.Instance.GetLogger(LogFactory.WSParams);

            string retorno = string.Empty;
            int conferenceCount = 1;
            bool processStatus = false;

            // conferenceCount starts at 1 and rises after every pass, so at most three attempts
            // run: passes 1, 2 and 3, after which 4 ends the loop. Only a non-empty result stops
            // it early.
            while (processStatus == false && conferenceCount < 4)
            {
                try
                {
                    if (processor.ProcessorData.LogDocID > 0)
                    {
                        ProcessVO proc = _DatabaseAccessFacade.InvokeSingleMethod(() =>
                            _Pool.ProcessService.LoadById(processor.ProcessorData.ProcessID));

                        LogDocumentVO logdoc = _DatabaseAccessFacade.InvokeSingleMethod(() =>
                            _Pool.LogDocumentService.LoadById(processor.ProcessorData.LogDocID));

                        _DatabaseAccessFacade.InvokeSingleMethod(() =>
                            _Pool.LogDocumentMessageService.InsertLogMessage(proc, logdoc, MessageKindEnum.Geral, StatusMessages.Sucesso,
                                    (int)JalvaTec.eFormsMessages.Messages.ConsultandoStatusDocumento));
                    }

                    _logConsult.DebugFormat("Consultando na SEFAZ o documento {0}", documentKey);

                    _logWSPar.DebugFormat("Disparando consulta para o CTe de chave: {0}", documentKey);

                    _logWSPar.DebugFormat("Parâmetros passado ao WS Consulta - DADOS: {0}", _XmlHelperCTe.CreateXmlConsultCTe(connection, documentKey.RemoveDocumentKeyPrefix()));

                    string correctUF = documentKey.RemoveDocumentKeyPrefix().Substring(0, 2);

                    // The certificate name comes from the processor's job cast to
                    // TorrelioEletronicJobVO. A job of another type makes the as-cast yield null,
                    // and the member access then throws, which the catch counts as a failed
                    // attempt.
                    var wsCons = GetWsConsultaSynchronous(connection, (processor.ProcessorData.TorrelioJob as JalvaTec.eForms.New.Core.Business.Model.VO.TorrelioEletronicJobVO).CertficateName);

                    retorno = ReturnConsultAndGenerateCTe(wsCons, documentKey, connection);

                    _logConsult.DebugFormat("Consulta documento {0} - Retorno: {1}", documentKey, retorno);

                    _logWSPar.DebugFormat("Retorno SEFAZ para o CTe {0} - RETORNO: {1}", documentKey, retorno);

                    // With getInnerGroupXml set, namespaces are stripped, and the infProt or
                    // infCanc child of each retConsSitCTe replaces the result. The last match
                    // wins. If no match exists, the whole stripped response is kept.
                    if (getInnerGroupXml)
                    {
                        retorno = _XmlHelperCTe.RemoveNamespaceFromXml(retorno);
                        var retDoc = System.Xml.Linq.XDocument.Parse(retorno);

                        var protCTe = retDoc.FindElements("retConsSitCTe");
                        foreach (var elementProt in protCTe)
                        {
                            var infProt = elementProt.FindChild(getRetCanc ? "infCanc" : "infProt");
                            if (infProt != null)
                                retorno = infProt.ToString();
                        }
                    }

                    // An empty reply that raises no exception still counts as a failed attempt.
                    // The retry then follows at once, because the pause exists only in the catch.
                    processStatus = !string.IsNullOrEmpty(retorno);
                }
                catch (Exception ex)
                {
                    // On failure an informative communication-error message goes to the document
                    // log. The exception is then logged and the loop pauses for one second before
                    // the next try.
                    if (processor.ProcessorData.LogDocID > 0)
                    {
                        ProcessVO proc = _DatabaseAccessFacade.InvokeSingleMethod(() =>
                            _Pool.ProcessService.LoadById(processor.ProcessorData.ProcessID));

                        LogDocumentVO logdoc = _DatabaseAccessFacade.InvokeSingleMethod(() =>
                            _Pool.LogDocumentService.LoadById(processor.ProcessorData.LogDocID));

                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            _Pool.LogDocumentMessageService.InsertLogMessage(proc, logdoc, MessageKindEnum.Geral, StatusMessages.Informativo, (int)JalvaTec.eFormsMessages.Messages.ErroComunicacaoWebServiceConsulta);
                        else
                            _Pool.LogDocumentMessageService.InsertLogMessage(proc, logdoc, MessageKindEnum.Geral, StatusMessages.Informativo, (int)JalvaTec.eFormsMessages.Messages.ErroComunicacaoWebServiceConsulta);
                    }

                    _logConsult.ErrorFormat("Erro Consultando na SEFAZ o documento {0} - Detalhes: {1}", documentKey, ex.FormatExceptionMsg());

                    Thread.Sleep(1000);
                }

                conferenceCount++;
            }

            // After three attempts that return nothing, the caller gets SEFAZConsultException
            // instead of an empty string. For example, three timeouts leave conferenceCount at 4
            // and retorno empty, so the exception is thrown.
            if (conferenceCount > 3 && string.IsNullOrWhiteSpace(retorno))
                throw new JalvaTec.eForms.VO.SEFAZConsultException("Webservice indisponível");

            return retorno;
        }

        /// <summary>
        /// Método responsável por consultar o retorno da consulta do CT-e junto ao Document Search
        /// </summary>
        public static string GetAutXmlFromDocSearch(New.Core.Business.DTO.ProcessorDTO processor,
                                                    bool getRetCanc,
                                                       bool getInnerGroupXml,
                                                   bool returnXmlError)
        {
            // Returns null when DocSearch has no answer yet, when it reported cStat 0 and
            // returnXmlError is false, or when anything throws.
            string xmlRetorno = string.Empty;

            try
            {
                // If no protocol is stored yet, a request is queued first.
                // CreateRequestToDocSearch blocks until DocSearch accepts one.
                if (string.IsNullOrEmpty(processor.DocSearchProtocol))
                    CreateRequestToDocSearch(processor);

                // Only the part before the first ';' is logged; GetResponse receives the full
                // protocol string.
                string protocol = (!string.IsNullOrWhiteSpace(processor.DocSearchProtocol)) ?
                                    processor.DocSearchProtocol.Split(';').First() : string.Empty;

                _Log.DebugFormat("Verificando no DocSearch o retorno da nota {0}, protocolo {1}", processor.DocumentKey, protocol);

                xmlRetorno = DocSearchManager.Instance.DocSearch.GetResponse(processor.DocSearchProtocol);

                // An empty response means the request is still pending. The stored protocol is
                // kept so the next poll can ask again.
                if (string.IsNullOrEmpty(xmlRetorno))
                    return null;

                //Caso retorno do documento na SEFAZ, garantimos que não existe um novo protocolo no DocSearch para o mesmo documento
                processor.DocSearchProtocol = string.Empty;
                // -1 marks a reply with no valid cStat tag. It is handled like any non-zero status
                // and goes on to extraction.
                int statusCode = -1;

                if (_XmlHelperCTe.TagIsValid(xmlRetorno, "cStat"))
                    statusCode = Convert.ToInt32(System.Xml.Linq.XDocument.Parse(xmlRetorno).FindElement("cStat").ValueOrDefault());

                // Status 0 is treated as a general failure. Either the raw XML goes back to the
                // caller, or a fresh request is queued and null is returned so that the next poll
                // uses the new protocol.
                if (statusCode == 0)
                {
                    if (returnXmlError)
                        return xmlRetorno;

                    _Log.DebugFormat(
                        "Retorno do DocSearch para a nota {0}: {1}", processor.DocumentKey, xmlRetorno);

                    //Para erros gerais, tenta consultar novamente, se possível!
                    CreateRequestToDocSearch(processor);

                    return null;
                }

                _Log.DebugFormat("Xml retornado na consulta para o documento {0} XML: {1}", processor.DocumentKey, xmlRetorno);

                // Uses the same inner-group extraction as GetAutXml: the last infProt or infCanc
                // found wins, and otherwise the stripped response is returned.
                if (getInnerGroupXml)
                {
                    var xmlSemNamespace = _XmlHelperCTe.RemoveNamespaceFromXml(xmlRetorno);

                    var retDoc = System.Xml.Linq.XDocument.Parse(xmlSemNamespace);

                    var protCTe = retDoc.FindElements("retConsSitCTe");
                    foreach (var elementProt in protCTe)
                    {
                        var infProt = elementProt.FindChild(getRetCanc ? "infCanc" : "infProt");
                        if (infProt != null)
                            xmlRetorno = infProt.ToString();
                    }
                }

                return xmlRetorno;
            }
            catch (Exception ex)
            {
                // Errors are only logged; the method falls through to return null.
                _Log.Error("Erro ao consultar webservice", ex);
            }

            return null;
        }

        /// <summary>
        /// Cria a requisição para no DocSearch
        /// </summary>
        public static void CreateRequestToDocSearch(New.Core.Business.DTO.ProcessorDTO processor)
        {
            // Queues a consSitCTe request on DocSearch and stores the returned ID both on the
            // processor and in the process record. It loops until AddRequest returns a non-empty
            // ID, sleeping three seconds between tries, with no limit on the number of attempts.
            try
            {
                string pDocSearchRequestID = string.Empty;

                var connection = _ProcessorHelperCTe.GetConnection(processor);

                string correctUF = processor.DocumentKey.RemoveDocumentKeyPrefix().Substring(0, 2);

                // The selected consultation client is passed to AddRequest as an object, together
                // with the UF, the certificate name and the request XML.
                var wsSynchronous = GetWsConsultaSynchronous(connection, (processor.TorrelioJob as JalvaTec.eForms.New.Core.Business.Model.VO.TorrelioEletronicJobVO).CertficateName);

                _Log.DebugFormat("Inserindo solicitação ao DocSearch referente a chave {0}", processor.DocumentKey);

                while (string.IsNullOrEmpty(pDocSearchRequestID))
                {
                    pDocSearchRequestID = DocSearchManager.Instance.DocSearch.AddRequest(
                                    connection.Uf,
                                    (processor.TorrelioJob as JalvaTec.eForms.New.Core.Business.Model.VO.TorrelioEletronicJobVO).CertficateName,
                                    wsSynchronous,
                                    _XmlHelperCTe.GetXmlNode(_XmlHelperCTe.CreateXmlConsultCTe(connection, processor.DocumentKey), "consSitCTe").OuterXml);

                    if (string.IsNullOrEmpty(pDocSearchRequestID))
                    {
                        _Log.DebugFormat("Problema na inserção da requisição no DocSearch referente a chave {0}.", processor.DocumentKey);
                        Thread.Sleep(3000);
                    }
                    else
                    {
                        processor.DocSearchProtocol = pDocSearchRequestID;
                        // Saves the protocol to the process record through the database facade,
                        // alongside the in-memory copy on the processor.
                        _DatabaseAccessFacade.InvokeSingleMethod(() => _Pool.ProcessService.SetProcessDocSearchProtocol(processor.ProcessID, processor.DocSearchProtocol));
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, including one from the connection lookup or the job cast, is
                // swallowed here and logged at debug level. The processor's protocol then keeps
                // the value it had before the call.
                _Log.Debug(JalvaTec.Services.Util.MessageFactory.Geral.GetMessage((int)JalvaTec.eFormsMessages.Messages.MSG_FALHA_NA_COMUNICACAO_COM_O_DOCSEARCH));
            }
        }

        /// <summary>
        /// Sends an eventoCTe node through whichever event client the selector returned. T is
        /// unconstrained, so each branch casts through object. The legacy, V4 and SP clients take
        /// the node directly. MS and MG take it inside cteDadosMsg.Any and return their answer in
        /// Any[0]. A type that matches no branch leaves the result empty.
        /// </summary>
        public static string ReturnRecepcaoEventoAndGenerateCTe<T>(string xmlEvent, T wsRecepcaoEvento)
        {
            string xmlRetorno = string.Empty;

            var xmlEventNode = _XmlHelperCTe.GetXmlNode(xmlEvent, "eventoCTe");
            var xmlEventoDados = _XmlHelperCTe.GetXmlNode(xmlEvent, "eventoCTe");

            try
            {
                if (wsRecepcaoEvento is CteRecepcaoEvento)
                {
                    var consulta = (CteRecepcaoEvento)(object)wsRecepcaoEvento;
                    xmlRetorno = consulta.cteRecepcaoEvento(xmlEventNode).OuterXml;
                }
                else if (wsRecepcaoEvento is CTeRecepcaoEventoV4.CTeRecepcaoEventoV4)
                {
                    var consulta = (CTeRecepcaoEventoV4.CTeRecepcaoEventoV4)(object)wsRecepcaoEvento;
                    xmlRetorno = consulta.cteRecepcaoEvento(xmlEventNode).OuterXml;
                }
                else if (wsRecepcaoEvento is CteRecepcaoEventoSPV4.CTeRecepcaoEventoV4)
                {
                    var consulta = (CteRecepcaoEventoSPV4.CTeRecepcaoEventoV4)(object)wsRecepcaoEvento;
                    xmlRetorno = consulta.cteRecepcaoEvento(xmlEventNode).OuterXml;
                }
                else if (wsRecepcaoEvento is CTeRecepcaoEventoMSV4.CTeRecepcaoEventoV4Service)
                {
                    var consulta = (CTeRecepcaoEventoMSV4.CTeRecepcaoEventoV4Service)(object)wsRecepcaoEvento;
                    var xmlDados = new CTeRecepcaoEventoMSV4.cteDadosMsg();
                    xmlDados.Any = new[] { xmlEventNode };
                    xmlRetorno = consulta.cteRecepcaoEvento(xmlDados).Any[0].OuterXml;
                }
                else if (wsRecepcaoEvento is CTeRecepcaoEventoMGV4.CTeRecepcaoEventoV4)
                {
                    var consulta = (CTeRecepcaoEventoMGV4.CTeRecepcaoEventoV4)(object)wsRecepcaoEvento;
                    var xmlDados = new CTeRecepcaoEventoMGV4.cteDadosMsg();
                    xmlDados.Any = new[] { xmlEventNode };
                    xmlRetorno = consulta.cteRecepcaoEvento(xmlDados).Any[0].OuterXml;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return xmlRetorno;
        }

        /// <summary>
        /// Sends a consSitCTe request built from the key with its prefix removed, using the client
        /// type to choose the call shape. The request is built twice: once as a node for MS and MG,
        /// and once as a string that the other three re-parse. A type that matches no branch
        /// returns an empty string.
        /// </summary>
        public static string ReturnConsultAndGenerateCTe<T>(T wsConsult, string documentKey, CteConnectionVO connection)
        {
            string xmlRetorno = string.Empty;

            var xmlConsultaNode = _XmlHelperCTe.GetXmlNode(_XmlHelperCTe.CreateXmlConsultCTe(connection, documentKey.RemoveDocumentKeyPrefix()), "consSitCTe");

            var xmlClient = _XmlHelperCTe.CreateXmlConsultCTe(connection, documentKey.RemoveDocumentKeyPrefix());
            try
            {
                if (wsConsult is ConsultaCTe.CteConsulta)
                {
                    var consulta = (ConsultaCTe.CteConsulta)(object)wsConsult;
                    xmlRetorno = consulta.cteConsultaCT(_XmlHelperCTe.GetXmlNode(xmlClient, "consSitCTe")).OuterXml;
                }
                else if (wsConsult is CTeConsultaV4.CTeConsultaV4)
                {
                    var consulta = (CTeConsultaV4.CTeConsultaV4)(object)wsConsult;
                    xmlRetorno = consulta.cteConsultaCT(_XmlHelperCTe.GetXmlNode(xmlClient, "consSitCTe")).OuterXml;
                }
                else if (wsConsult is CTeConsultaSPV4.CTeConsultaV4)
                {
                    var consulta = (CTeConsultaSPV4.CTeConsultaV4)(object)wsConsult;
                    xmlRetorno = consulta.cteConsultaCT(_XmlHelperCTe.GetXmlNode(xmlClient, "consSitCTe")).OuterXml;
                }
                else if (wsConsult is CTeConsultaMSV4.CTeConsultaV4)
                {
                    var consulta = (CTeConsultaMSV4.CTeConsultaV4)(object)wsConsult;
                    var xmlDados = new CTeConsultaMSV4.cteDadosMsg();
                    xmlDados.Any = new[] { xmlConsultaNode };
                    xmlRetorno = consulta.cteConsultaCT(xmlDados).Any[0].OuterXml;
                }
                else if (wsConsult is CTeConsultaMGV4.CTeConsultaV4)
                {
                    var consulta = (CTeConsultaMGV4.CTeConsultaV4)(object)wsConsult;
                    var xmlDados = new CTeConsultaMGV4.cteDadosMsg();
                    xmlDados.Any = new[] { xmlConsultaNode };
                    var xmlResultado = consulta.cteConsultaCT(xmlDados);
                    xmlRetorno = xmlResultado.Any[0].OuterXml;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return xmlRetorno;
        }

        /// <summary>
        /// Sends a CTe document through a synchronous receipt client. The CTe element is cut out of
        /// xmlSend, re-read as a node and GZip-compressed before sending. VerifyWSReturn then turns
        /// each client's raw answer into the returned string.
        /// </summary>
        public static string ReturnRecepcaoAndGenerateCTeSync<T>(T wsRecepcao, CteConnectionVO connection,
                                                                    TorrelioJobVO job, string xmlSend)
        {
            string xmlRetorno = string.Empty;
            var xmlCTe = System.Xml.Linq.XDocument.Parse(xmlSend);
            var xmlNode = xmlCTe.FindElement("CTe").ToString();

            try
            {
                var xmlDados = Compression.CompressGZip(_XmlHelperCTe.GetXmlNode(xmlNode.ToString(), "CTe").OuterXml);

                if (wsRecepcao is CTeRecepcaoSinc.CteRecepcaoSinc)
                {
                    var synchronous = (CTeRecepcaoSinc.CteRecepcaoSinc)(object)wsRecepcao;
                    xmlRetorno = _XmlHelperCTe.VerifyWSReturn(synchronous.cteRecepcaoSinc(xmlDados));
                }
                else if (wsRecepcao is CTeRecepcaoSincV4.CTeRecepcaoSincV4)
                {
                    var synchronous = (CTeRecepcaoSincV4.CTeRecepcaoSincV4)(object)wsRecepcao;
                    xmlRetorno = _XmlHelperCTe.VerifyWSReturn(synchronous.cteRecepcao(xmlDados));
                }
                else if (wsRecepcao is CTeRecepcaoSincSPV4.CTeRecepcaoSincV4)
                {
                    var synchronous = (CTeRecepcaoSincSPV4.CTeRecepcaoSincV4)(object)wsRecepcao;
                    xmlRetorno = _XmlHelperCTe.VerifyWSReturn(synchronous.cteRecepcao(xmlDados));
                }
                else if (wsRecepcao is CTeRecepcaoSincMSV4.CTeRecepcaoSincV4Service)
                {
                    var synchronous = (CTeRecepcaoSincMSV4.CTeRecepcaoSincV4Service)(object)wsRecepcao;
                    // For MS and MG, a null answer passes null to VerifyWSReturn, because the ?.
                    // operator also skips the Any[0] index.
                    xmlRetorno = _XmlHelperCTe.VerifyWSReturn(synchronous.cteRecepcao(xmlDados)?.Any[0]);
                }
                else if (wsRecepcao is CTeRecepcaoSincMGV4.CTeRecepcaoSincV4)
                {
                    var synchronous = (CTeRecepcaoSincMGV4.CTeRecepcaoSincV4)(object)wsRecepcao;
                    xmlRetorno = _XmlHelperCTe.VerifyWSReturn(synchronous.cteRecepcao(xmlDados)?.Any[0]);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return xmlRetorno;
        }

        /// <summary>
        /// Chooses the consultation client: the legacy one when ConnectionCte400 is false,
        /// otherwise one chosen by UF code. Example: ConnectionCte400 true with Uf 50 gives the MS
        /// client, while Uf 41 falls through to the generic V4 client. The result is typed object
        /// so the generic dispatchers can accept it.
        /// </summary>
        public static object GetWsConsultaSynchronous(CteConnectionVO connection, string certificateName)
        {
            if (connection.ConnectionCte400)
            {
                switch (connection.Uf)
                {
                    case 35: // SP
                    case 16: // AP
                    case 26: // PE
                    case 14: // RR
                        return GetConsultaSPV4(connection, certificateName);

                    case 50: // MS
                        return GetConsultaMSV4(connection, certificateName);

                    case 31: // MG
                        return GetConsultaMGV4(connection, certificateName);

                    default:
                        return GetConsultaV4(connection, certificateName);
                }
            }

            return GetConsulta(connection, certificateName);
        }

        /// <summary>
        /// Event-client selector that follows the same ConnectionCte400 and UF rules as
        /// GetWsConsultaSynchronous.
        /// </summary>
        public static object GetWsRecepEventoSynchronous(string certificateName, CteConnectionVO connection)
        {
            if (connection.ConnectionCte400)
            {
                switch (connection.Uf)
                {
                    case 35: // SP
                    case 16: // AP
                    case 26: // PE
                    case 14: // RR
                        return GetRecepcaoEventoSPV4(connection, certificateName);

                    case 50: // MS
                        return GetRecepcaoEventoMSV4(connection, certificateName);

                    case 31: // MG
                        return GetRecepcaoEventoMGV4(connection, certificateName);

                    default:
                        return GetRecepcaoEventoV4(connection, certificateName);
                }
            }

            return GetRecepcaoEvento(connection, certificateName);
        }

        /// <summary>
        /// EPEC selector with the same rules. The returned clients point at the EPEC URL rather
        /// than the events URL.
        /// </summary>
        public static object GetWsRecepEPECSynchronous(string certificateName, CteConnectionVO connection)
        {
            if (connection.ConnectionCte400)
            {
                switch (connection.Uf)
                {
                    case 35: // SP
                    case 16: // AP
                    case 26: // PE
                    case 14: // RR
                        return GetRecepcaoEPECSPV4(connection, certificateName);

                    case 50: // MS
                        return GetRecepcaoEPECMSV4(connection, certificateName);

                    case 31: // MG
                        return GetRecepcaoEPECMGV4(connection, certificateName);

                    default:
                        return GetRecepcaoEPECV4(connection, certificateName);
                }
            }

            return GetRecepcaoEPEC(connection, certificateName);
        }

        /// <summary>
        /// Status selector. Unlike the other selectors, it performs the call itself and returns the
        /// status XML.
        /// </summary>
        public static string GetWsStatusCTe(CteConnectionVO connection, string certName)
        {
            if (connection.ConnectionCte400)
            {
                switch (connection.Uf)
                {
                    case 35: // SP
                    case 16: // AP
                    case 26: // PE
                    case 14: // RR
                        return GetCTeStatusXmlSPV4(connection, certName);

                    case 50: // MS
                        return GetCTeStatusXmlMSV4(connection, certName);

                    case 31: // MG
                        return GetCTeStatusXmlMGV4(connection, certName);

                    default:
                        return GetCTeStatusXmlV4(connection, certName);
                }
            }

            return GetCTeStatusXml(connection, certName);
        }

        /// <summary>
        /// Switches on the text form of connection.Uf with no ConnectionCte400 check, so it never
        /// returns the legacy client.
        /// </summary>
        public static object GetStateWsConsultaSynchronous(CteConnectionVO connection, string certificateName, string specificUf)
        {
            var newUf = connection.Uf.ToString();

            switch (newUf)
            {
                case "35": // SP
                case "16": // AP
                case "26": // PE
                case "14": // RR
                    return GetConsultaSPV4(connection, certificateName);

                case "50": // MS
                    return GetConsultaMSV4(connection, certificateName);

                case "31": // MG
                    return GetConsultaMGV4(connection, certificateName);

                default:
                    return GetConsultaV4(connection, certificateName);
            }
        }

        /// <summary>
        /// Chooses the V4 status calls when CabVersionSynchronous is exactly "4.00", instead of
        /// consulting ConnectionCte400. Otherwise the legacy call runs with specificUf in its
        /// header, falling back to connection.Uf. Example: specificUf null with Uf 31 sends "31".
        /// </summary>
        public static string GetWsStatusCTeV4(CteConnectionVO connection, string certName, string specificUf = null)
        {
            if (connection.CabVersionSynchronous != null && connection.CabVersionSynchronous.Equals("4.00"))
            {
                switch (connection.Uf.ToString())
                {
                    case "35": // SP
                    case "16": // AP
                    case "26": // PE
                    case "14": // RR
                        return GetCTeStatusXmlSPV4(connection, certName);

                    case "50": // MS
                        return GetCTeStatusXmlMSV4(connection, certName);

                    case "31": // MG
                        return GetCTeStatusXmlMGV4(connection, certName);

                    default:
                        return GetCTeStatusXmlV4(connection, certName);
                }
            }

            return GetCTeStatusXml(connection, certName, specificUf ?? connection.Uf.ToString());
        }

        /// <summary>
        /// Retorna o XML de status do serviço de CT-e para a UF informada
        /// </summary>
        public static string GetCTeStatusXml(CteConnectionVO connection, string certName, string uf)
        {
            // Same as the two-argument legacy status call, except that the header UF comes from
            // the uf argument. The body built by GetXmlStatusCTe carries no UF.
            var status = new CteStatusServico();
            status.Url = connection.cteStatus;
            status.Timeout = WSTimeOut;

            if (status.Url.IndexOf("https://") > -1)
            {
                status.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                status.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (SecurityProtocolType)(RegistryConfiguration.Instance.UseSSL3 ? 16368 : 16320);

            var header = new StatusCTe.cteCabecMsg();
            header.cUF = uf;
            header.versaoDados = connection.CabVersionStatus;
            status.cteCabecMsgValue = header;

            var xml = GetXmlStatusCTe(connection);

            var xmlDados = _XmlHelperCTe.GetXmlNode(xml, "consStatServCte");

            var resultStatus = status.cteStatusServicoCT(xmlDados);

            status.Dispose();

            return resultStatus.OuterXml;
        }

        /// <summary>
        /// Builds the consultation request once and returns it both as outer XML and as a node, so
        /// getRecepcaoConsultWSV4 can use whichever form each client needs.
        /// </summary>
        public static (string xmlClient, XmlNode documentKeyNode) ChangeXmlNodeConsult(string documentKey, CteConnectionVO connection)
        {
            var xmlKey = _XmlHelperCTe.GetXmlNode(_XmlHelperCTe.CreateXmlConsultCTe(connection, documentKey.RemoveDocumentKeyPrefix()), "consSitCTe");

            var xmlXpn = xmlKey.OuterXml;

            return (xmlClient: xmlXpn, documentKeyNode: xmlKey);
        }

        /// <summary>
        /// Same dispatch as ReturnConsultAndGenerateCTe, but on a prepared tuple and without a try
        /// block, so service errors reach the caller unchanged. The legacy, V4 and SP clients
        /// re-parse xmlClient; MS and MG wrap documentKeyNode.
        /// </summary>
        public static string getRecepcaoConsultWSV4<T>(T wsConsult, CteConnectionVO connection, (string xmlClient, XmlNode documentKeyNode) result)

        {
            string xmlRetorno = string.Empty;

            var xmlClient = result.xmlClient;
            var xmlConsultaNode = result.documentKeyNode;

            if (wsConsult is ConsultaCTe.CteConsulta)
            {
                var consulta = (ConsultaCTe.CteConsulta)(object)wsConsult;
                xmlRetorno = consulta.cteConsultaCT(_XmlHelperCTe.GetXmlNode(xmlClient, "consSitCTe")).OuterXml;
            }
            else if (wsConsult is CTeConsultaV4.CTeConsultaV4)
            {
                var consulta = (CTeConsultaV4.CTeConsultaV4)(object)wsConsult;
                xmlRetorno = consulta.cteConsultaCT(_XmlHelperCTe.GetXmlNode(xmlClient, "consSitCTe")).OuterXml;
            }
            else if (wsConsult is CTeConsultaSPV4.CTeConsultaV4)
            {
                var consulta = (CTeConsultaSPV4.CTeConsultaV4)(object)wsConsult;
                xmlRetorno = consulta.cteConsultaCT(_XmlHelperCTe.GetXmlNode(xmlClient, "consSitCTe")).OuterXml;
            }
            else if (wsConsult is CTeConsultaMSV4.CTeConsultaV4)
            {
                var consulta = (CTeConsultaMSV4.CTeConsultaV4)(object)wsConsult;
                var xmlDados = new CTeConsultaMSV4.cteDadosMsg();
                xmlDados.Any = new[] { xmlConsultaNode };
                xmlRetorno = consulta.cteConsultaCT(xmlDados).Any[0].OuterXml;
            }
            else if (wsConsult is CTeConsultaMGV4.CTeConsultaV4)
            {
                var consulta = (CTeConsultaMGV4.CTeConsultaV4)(object)wsConsult;
                var xmlDados = new CTeConsultaMGV4.cteDadosMsg();
                xmlDados.Any = new[] { xmlConsultaNode };
                var xmlResultado = consulta.cteConsultaCT(xmlDados);
                xmlRetorno = xmlResultado.Any[0].OuterXml;
            }

            return xmlRetorno;
        }

        /// <summary>
        /// Compresses the CTeSimp node and sends it when the client is a CTeRecepcaoSimpV4. For any
        /// other type, the xmlRecepcao passed in is returned unchanged.
        /// </summary>
        private static string GetRecepcaoWSCTeSimpV4<T>(T wsRecepcao, string xmlRecepcao, string xmlNode)
        {
            var xmlDados = Compression.CompressGZip(_XmlHelperCTe.GetXmlNode(xmlNode.ToString(), "CTeSimp").OuterXml);

            if (wsRecepcao is CTeRecepcaoSimpV4.CTeRecepcaoSimpV4)
            {
                var recepcao = (CTeRecepcaoSimpV4.CTeRecepcaoSimpV4)(object)wsRecepcao;
                xmlRecepcao = recepcao.cteRecepcaoSimp(xmlDados).OuterXml;
            }

            return xmlRecepcao;
        }

        /// <summary>
        /// Simplified receipt client built on the CteSimpReceipt URL. Its protocol rules are the
        /// same as GetRecepcaoSync, and no header is attached.
        /// </summary>
        public static CTeRecepcaoSimpV4.CTeRecepcaoSimpV4 GetRecepcaoSimpV4(CteConnectionVO connection, string certName)
        {
            var recepcao = new CTeRecepcaoSimpV4.CTeRecepcaoSimpV4();
            recepcao.Url = connection.CteSimpReceipt;
            recepcao.Timeout = WSTimeOut;

            if (recepcao.Url.IndexOf("https://") > -1)
            {
                recepcao.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, false));
            }

            if (ProxyHelper.UseProxy)
            {
                recepcao.Proxy = ProxyHelper.Proxy;
            }

            ServicePointManager.ServerCertificateValidationCallback =
                (a, c, e, n) => n == SslPolicyErrors.None;

            if (RegistryConfiguration.Instance.UseSSL3)
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

            if (JalvaTec.Services.Util.HelperXml.ValidDotVersion())
                ServicePointManager.SecurityProtocol = (RegistryConfiguration.Instance.UseSSL3 ? SecurityProtocolType.Ssl3 : (SecurityProtocolType)0)
                                                   | SecurityProtocolType.Tls
                                                   | SecurityProtocolType.Tls11
                                                   | SecurityProtocolType.Tls12;

            return recepcao;
        }

        /// <summary>
        /// Cuts the CTeSimp element out of xmlSend and passes it to GetRecepcaoWSCTeSimpV4 with an
        /// empty starting result. If xmlSend has no CTeSimp element, the ToString call on the
        /// missing element throws before anything is sent.
        /// </summary>
        public static string ReturnRecepcaoAndGenerateSoapCTeSimp<T>(T wsRecepcao, CteConnectionVO connection,
                                                                    TorrelioJobVO job, string xmlSend)
        {
            var xmlCTe = System.Xml.Linq.XDocument.Parse(xmlSend);
            string xmlRetorno = string.Empty;
            string xmlNode = xmlCTe.FindElement("CTeSimp").ToString();

            try
            {
                xmlRetorno = GetRecepcaoWSCTeSimpV4<T>(wsRecepcao, xmlRetorno, xmlNode);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return xmlRetorno;
        }
    }
}
