/*
 * Builds configured SOAP clients for the MDFe web services and runs consultations, with retries,
 * DocSearch queuing or SOAP recording. Every client factory takes the URL from the connection and
 * the timeout from GeneralSettings. It attaches a client certificate only for https URLs, applies
 * the proxy, and overwrites the process-wide ServicePointManager certificate callback and protocol
 * set before returning. Most factories also attach an mdfeCabecMsg header holding the state code
 * and a per-service data version. The GetAutXml overloads call GetConsulta inside a using block
 * and can trim the reply to its infProt or infEvento group. The ...AndGenerateSoapMDFe methods
 * wrap a call so that its request and response are stored through the shared processService; in
 * the central environment a failure is also stored through SaveException before the exception is
 * rethrown.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using log4net;
using Oblato.Parser;
using System.Text;
using JalvaTec.Security;
using JalvaTec.eForms.SEFAZ.WebReferences.MDFeRecepcaoSinc;
using JalvaTec.Util;
using JalvaTec.eForms.Utilities.SOAP;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.SOAP;
using JalvaTec.eForms.SEFAZ.WebReferences;
using JalvaTec.eForms.SEFAZ.WebReferences.Enum;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Util.Log;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO;
using JalvaTec.eFormsMessages;
using System.DirectoryServices;
using MDFeConsulta = JalvaTec.eForms.SEFAZ.WebReferences.MDFeConsulta;
using MDFeConsNaoEnc = JalvaTec.eForms.SEFAZ.WebReferences.MDFeConsNaoEnc;
using MDFeRecepcaoEvento = JalvaTec.eForms.SEFAZ.WebReferences.MDFeRecepcaoEvento;
using MDFeDistribuicaoDFe = JalvaTec.eForms.SEFAZ.WebReferences.MDFeDistribuicaoDFe;
using MDFeStatusServico = JalvaTec.eForms.SEFAZ.WebReferences.MDFeStatusServico;
using MDFeRetRecepcao = JalvaTec.eForms.SEFAZ.WebReferences.MDFeRetRecepcao;

#endregion Using

namespace JalvaTec.Services.Util
{
    /// <summary>
    /// Every member is static, so the class is used only through its static methods. The two static
    /// fields and the global ServicePointManager settings written by each factory are shared by all
    /// callers in the process.
    /// </summary>
    public sealed class WSMDFeManager
    {
        #region Static Atributtes

        /// <summary>
        /// Logger for the filter category, used only by the DocSearch methods; the GetAutXml
        /// overloads fetch their own Consult and WSParams loggers on each call.
        /// </summary>
        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.FilterLog);

        /// <summary>
        /// Instância do processamento corrente
        /// </summary>
        private static IProcessService processService =
           (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);

        #endregion Static Atributtes

        #region Public Methods

        /// <summary>
        ///   Obtém o Web Service de recepção síncrona MDFe
        /// </summary>
        /// <returns>
        ///   <see cref = "MDFeRecepcaoSinc" />
        /// </returns>
        public static MDFeRecepcaoSinc GetRecepcaoSinc(MdfeConnectionVO connection, string certName)
        {
            // Unlike the other factories, this one attaches no mdfeCabecMsg header. The URL is the
            // connection's MdfeSynchronous address and the timeout is the shared WSTimeOut
            // setting.
            MDFeRecepcaoSinc wsMdfeRecepcaoSinc = new MDFeRecepcaoSinc();
            wsMdfeRecepcaoSinc.Url = connection.MdfeSynchronous;
            wsMdfeRecepcaoSinc.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wsMdfeRecepcaoSinc.Url.IndexOf("https://") > -1)
                wsMdfeRecepcaoSinc.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            // The proxy is assigned only when ProxyManager reports that one is in use; otherwise
            // the client keeps its default proxy setting.
            if (ProxyManager.UseProxy)
                wsMdfeRecepcaoSinc.Proxy = ProxyManager.Proxy;

            // This callback is global to the process. From here on, every HTTPS connection made
            // through ServicePointManager, not only this client's, is accepted only when the
            // server certificate had no SSL policy errors. Every factory in this class reassigns
            // the same rule.
            ServicePointManager.ServerCertificateValidationCallback =
                (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            // When the registry setting asks for SSL3, the protocol set is narrowed to SSL3 alone.
            // The next block replaces that choice again whenever ValidDotVersion returns true.
            if (RegConfig.Instance.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }
            // When ValidDotVersion returns true, the protocol set is rebuilt as SSL3 plus TLS 1.0,
            // 1.1, 1.2 and 1.3, overriding the SSL3-only choice above. Like the callback, this
            // setting applies to every connection in the process.
            if (HelperXml.ValidDotVersion())
            {
                // Assigning 0 first empties the flags, so the OR steps that follow define the
                // whole set instead of adding to whatever value was there before.
                ServicePointManager.SecurityProtocol = 0;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Ssl3;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls13;
            }


            // The client is returned undisposed; disposing of it is left to the caller.
            return wsMdfeRecepcaoSinc;
        }

        /// <summary>
        ///   Obtém o Web Service de retorno da recepção (consulta do recibo do lote) MDFe
        /// </summary>
        public static MDFeRetRecepcao.MDFeRetRecepcao GetRetRecepcao(MdfeConnectionVO connection, string certName)
        {
            // Same setup as GetRecepcaoSinc, but pointed at the connection's MdfeRegress address,
            // and this client does get a header.
            var wsMdfeRetRecepcao = new MDFeRetRecepcao.MDFeRetRecepcao();
            wsMdfeRetRecepcao.Url = connection.MdfeRegress;
            wsMdfeRetRecepcao.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wsMdfeRetRecepcao.Url.IndexOf("https://") > -1)
                wsMdfeRetRecepcao.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            if (ProxyManager.UseProxy)
                wsMdfeRetRecepcao.Proxy = ProxyManager.Proxy;

            ServicePointManager.ServerCertificateValidationCallback =
                (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            if (RegConfig.Instance.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }
            if (HelperXml.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = 0;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Ssl3;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls13;
            }

            // The header carries the numeric Uf in its string form and the version configured for
            // this one service, CabRegress. Each factory reads its own Cab... property, so the
            // versions can differ per service.
            var mdfeCabec = new MDFeRetRecepcao.mdfeCabecMsg();
            mdfeCabec.cUF = connection.Uf.ToString();
            mdfeCabec.versaoDados = connection.CabRegress;

            wsMdfeRetRecepcao.mdfeCabecMsgValue = mdfeCabec;

            return wsMdfeRetRecepcao;
        }

        /// <summary>
        ///   Monta o xml de consulta do recibo de um lote MDFe (consReciMDFe)
        /// </summary>
        public static string GetConsReciMDFeXml(string nrec, string tpAmb, string cabRec)
        {
            // Builds the consReciMDFe request by plain concatenation, so the three arguments go in
            // verbatim and must already be valid XML text. Example: nrec 123, tpAmb 2 and cabRec
            // 3.00 give <consReciMDFe versao="3.00"
            // xmlns=...><tpAmb>2</tpAmb><nRec>123</nRec></consReciMDFe>, preceded by the XML
            // declaration.
            var xml = new StringBuilder();
            xml.Append(HelperXml.XMLFileDefinition);
            xml.Append("<consReciMDFe versao=\"" + cabRec + "\" xmlns=\"http://www.portalfiscal.inf.br/mdfe\">");
            xml.Append("<tpAmb>" + tpAmb + "</tpAmb>");
            xml.Append("<nRec>" + nrec + "</nRec>");
            xml.Append("</consReciMDFe>");
            return xml.ToString();
        }

        /// <summary>
        ///   Realiza o envio síncrono do MDFe compactado
        /// </summary>
        /// <param name = "wsRecepcao">Web Service de Recepção do MDFe</param>
        /// <param name = "xmlSend">Xml de parâmetro</param>
        /// <returns>Retorna o xml de retorno do web service</returns>
        public static string ReturnSynchronous(MDFeRecepcaoSinc wsRecepcao,
                                               string xmlSend)
        {
            string retorno;
            // Parsing happens before the try, so malformed xmlSend raises XmlException directly to
            // the caller, before anything is compressed or sent.
            XDocument document = XDocument.Parse(xmlSend);

            try
            {
                // The parsed document is compressed and Base64 encoded by Compression under the
                // MDFe label, and that string is the only argument of the call. The reply node is
                // returned as its OuterXml text.
                string xmlCompressed = Compression.GenerateSincBase64Xml(document, "MDFe");

                retorno = wsRecepcao.mdfeRecepcao(xmlCompressed).OuterXml;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return retorno;
        }

        /// <summary>
        ///   Obtém o Web Service de consulta MDFe
        /// </summary>
        /// <returns>
        ///   <see cref = "MDFeConsulta.MDFeConsulta" />
        /// </returns>
        public static MDFeConsulta.MDFeConsulta GetConsulta(MdfeConnectionVO connection, string certName)
        {
            // Client for the document consultation address, with CabConsultation as the header
            // version. GetAutXml obtains a fresh one on each attempt, and CreateRequestToDocSearch
            // hands one to DocSearch.
            MDFeConsulta.MDFeConsulta wsMdfeConsulta = new MDFeConsulta.MDFeConsulta();
            wsMdfeConsulta.Url = connection.MdfeConsultation;
            wsMdfeConsulta.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wsMdfeConsulta.Url.IndexOf("https://") > -1)
                wsMdfeConsulta.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            if (ProxyManager.UseProxy)
                wsMdfeConsulta.Proxy = ProxyManager.Proxy;

            ServicePointManager.ServerCertificateValidationCallback =
                (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            if (RegConfig.Instance.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }
            if (HelperXml.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = 0;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Ssl3;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls13;
            }



            // The header must be assigned to mdfeCabecMsgValue before a call is made, so callers
            // receive a client that is ready to use.
            var mdfeCabec = new MDFeConsulta.mdfeCabecMsg();
            mdfeCabec.cUF = connection.Uf.ToString();
            mdfeCabec.versaoDados = connection.CabConsultation;

            wsMdfeConsulta.mdfeCabecMsgValue = mdfeCabec;

            return wsMdfeConsulta;
        }

        /// <summary>
        ///   Obtém o Web Service de consulta de MDFe não encerrados
        /// </summary>
        /// <returns>
        ///   <see cref = "MDFeConsNaoEnc.MDFeConsNaoEnc" />
        /// </returns>
        public static MDFeConsNaoEnc.MDFeConsNaoEnc GetConsultDocNotClosed(MdfeConnectionVO connection, string certName)
        {
            // Client for the consultation of MDFe that are not yet closed, configured like the
            // others and using CabConsultNotClosed as its header version.
            // ReturnConsultDocNotClosedAndGenerateSoapMDFe takes a client of this type.
            MDFeConsNaoEnc.MDFeConsNaoEnc wsMDFeConsulta = new MDFeConsNaoEnc.MDFeConsNaoEnc();
            wsMDFeConsulta.Url = connection.MdfeConsultNotClosed;
            wsMDFeConsulta.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wsMDFeConsulta.Url.IndexOf("https://") > -1)
                wsMDFeConsulta.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            if (ProxyManager.UseProxy)
                wsMDFeConsulta.Proxy = ProxyManager.Proxy;

            ServicePointManager.ServerCertificateValidationCallback =
                (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            if (RegConfig.Instance.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }
            if (HelperXml.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = 0;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Ssl3;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls13;
            }

            var mdfeCabec = new MDFeConsNaoEnc.mdfeCabecMsg();
            mdfeCabec.cUF = connection.Uf.ToString();
            mdfeCabec.versaoDados = connection.CabConsultNotClosed;

            wsMDFeConsulta.mdfeCabecMsgValue = mdfeCabec;

            return wsMDFeConsulta;
        }

        /// <summary>
        ///   Obtém o Web Service de recepção de eventos MDFe
        /// </summary>
        /// <returns>
        ///   <see cref = "MDFeRecepcaoEvento.MDFeRecepcaoEvento" />
        /// </returns>
        public static MDFeRecepcaoEvento.MDFeRecepcaoEvento GetRecepcaoEvento(MdfeConnectionVO connection, string certName)
        {
            // Client for the event reception address, configured like the others; its header
            // version is CabEvents.
            MDFeRecepcaoEvento.MDFeRecepcaoEvento wsMDFeEvento = new MDFeRecepcaoEvento.MDFeRecepcaoEvento();
            wsMDFeEvento.Url = connection.MdfeEvent;
            wsMDFeEvento.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wsMDFeEvento.Url.IndexOf("https://") > -1)
                wsMDFeEvento.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            if (ProxyManager.UseProxy)
                wsMDFeEvento.Proxy = ProxyManager.Proxy;

            ServicePointManager.ServerCertificateValidationCallback =
                (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            if (RegConfig.Instance.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }
            if (HelperXml.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = 0;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Ssl3;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls13;
            }


            var mdfeCabec = new MDFeRecepcaoEvento.mdfeCabecMsg();
            mdfeCabec.cUF = connection.Uf.ToString();
            mdfeCabec.versaoDados = connection.CabEvents;

            wsMDFeEvento.mdfeCabecMsgValue = mdfeCabec;

            return wsMDFeEvento;

        }

        /// <summary>
        ///   Obtém o Web Service de consulta DistribuicaoDFe
        /// </summary>
        /// <returns>
        ///   <see cref = "MDFeDistribuicaoDFe.MDFeDistribuicaoDFe" />
        /// </returns>
        public static MDFeDistribuicaoDFe.MDFeDistribuicaoDFe GetDistribuicaoDFe(MdfeConnectionVO connection, string certName)
        {
            // Delegates to the address-based overload, passing the connection's MdfeConsultDFe
            // address, its Uf as a string and CabConsultDFe.
            return GetDistribuicaoDFe(connection.MdfeConsultDFe, certName, connection.Uf.ToString(), connection.CabConsultDFe);
        }

        public static MDFeDistribuicaoDFe.MDFeDistribuicaoDFe GetDistribuicaoDFe(string consultDFeAddress, string certName, string uf, string version)
        {
            // A null, empty or whitespace-only address is rejected before any client is built,
            // with a SEFAZConsultException whose message says that the job has no DF-e
            // consultation web service configured.
            if (string.IsNullOrWhiteSpace(consultDFeAddress))
                throw new SEFAZConsultException("Job não possui um Webservice de consulta DF-e configurado");

            MDFeDistribuicaoDFe.MDFeDistribuicaoDFe wsMDFeDFemDFe = new MDFeDistribuicaoDFe.MDFeDistribuicaoDFe();
            wsMDFeDFemDFe.Url = consultDFeAddress;
            wsMDFeDFemDFe.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wsMDFeDFemDFe.Url.IndexOf("https://") > -1)
                wsMDFeDFemDFe.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            if (ProxyManager.UseProxy)
                wsMDFeDFemDFe.Proxy = ProxyManager.Proxy;

            ServicePointManager.ServerCertificateValidationCallback =
                (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            if (RegConfig.Instance.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }
            if (HelperXml.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = 0;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Ssl3;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls13;
            }


            // Unlike the other factories, the state code and the version arrive as caller strings
            // here instead of being read from a connection object.
            var mdfeCabec = new MDFeDistribuicaoDFe.mdfeCabecMsg();
            mdfeCabec.cUF = uf;
            mdfeCabec.versaoDados = version;

            wsMDFeDFemDFe.mdfeCabecMsgValue = mdfeCabec;

            return wsMDFeDFemDFe;
        }

        /// <summary>
        ///   Monta o string de consulta Status e obtém o retorno do web service passando primeiro atraves de uma VO <see cref = "MdfeConnectionVO" />
        /// </summary>
        /// <param name = "connection">
        ///   <see cref = "MdfeConnectionVO" />
        /// </param>
        /// <returns>
        ///   <c>String</c>
        /// </returns>
        public static string GetMDFeStatusXml(MdfeConnectionVO connection, string certName)
        {
            // Unlike the factories, this method builds the client, sends the status request itself
            // and returns the reply text instead of the client.
            MDFeStatusServico.MDFeStatusServico wStatusServico = new MDFeStatusServico.MDFeStatusServico();
            wStatusServico.Url = connection.MdfeStatus;
            wStatusServico.Timeout = GeneralSettings.Instance.WSTimeOut;

            if (wStatusServico.Url.IndexOf("https://") > -1)
                wStatusServico.ClientCertificates.Add(CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true));

            if (ProxyManager.UseProxy)
                wStatusServico.Proxy = ProxyManager.Proxy;

            ServicePointManager.ServerCertificateValidationCallback =
                (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

            if (RegConfig.Instance.UseSSL3)
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
            }
            if (HelperXml.ValidDotVersion())
            {
                ServicePointManager.SecurityProtocol = 0;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Ssl3;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls13;
            }

            var mdfeCabec = new MDFeStatusServico.mdfeCabecMsg();
            mdfeCabec.cUF = connection.Uf.ToString();
            mdfeCabec.versaoDados = connection.CabStatus;

            wStatusServico.mdfeCabecMsgValue = mdfeCabec;

            // The request is built as text by GetXmlStatusMDFe and reduced to its consStatServMDFe
            // node, which is the argument type the generated proxy method takes.
            string xmlConsulta = GetXmlStatusMDFe(connection);
            XmlNode xmlStatus = HelperXml.GetXmlNode(xmlConsulta, "consStatServMDFe");

            XmlNode retorno = wStatusServico.mdfeStatusServicoMDF(xmlStatus);

            // The client is disposed here because it is not handed back to the caller; the result
            // is taken from the reply node afterwards.
            wStatusServico.Dispose();

            return retorno.OuterXml;
        }

        /// <summary>
        /// Example: CabStatus 3.00 and AmbientType 2 give &lt;consStatServMDFe versao="3.00"
        /// xmlns=...&gt;&lt;tpAmb&gt;2&lt;/tpAmb&gt;&lt;xServ&gt;STATUS&lt;/xServ&gt;&lt;/consStatServMDFe&gt;
        /// after the XML declaration. AmbientType is written through ToString, so its text form is
        /// exactly what the service receives.
        /// </summary>
        private static string GetXmlStatusMDFe(MdfeConnectionVO connection)
        {
            var builder = new StringBuilder();

            builder.Append(HelperXml.XMLFileDefinition);
            builder.Append(@"<consStatServMDFe versao=""" + connection.CabStatus + @""" xmlns=""http://www.portalfiscal.inf.br/mdfe"">");
            builder.Append(@"<tpAmb>" + connection.AmbientType.ToString() + "</tpAmb>");
            builder.Append(@"<xServ>STATUS</xServ></consStatServMDFe>");

            return builder.ToString();
        }

        /// <summary>
        ///   Monta o string de consulta MDFe e obtém o retorno do web service
        /// </summary>
        /// <param name = "documentKey">Chave de acesso do MDFe</param>
        /// <param name = "processor">processor requer que seja realizada a consulta</param>
        /// <param name = "connection">connection do servidor fiscal</param>
        /// <returns>
        ///   <c>String</c> - MDFe
        /// </returns>
        public static string GetAutXml(string documentKey, IProcessor processor, MdfeConnectionVO connection)
        {
            // Convenience overload: asks for the infProt group (getRetCanc false) and trims the
            // reply down to that group (getInnerGroupXml true).
            return GetAutXml(documentKey, processor, connection, false, true);
        }

        /// <summary>
        ///   Monta o string de consulta MDFe e obtém o retorno do web service
        /// </summary>
        /// <param name = "documentKey">Chave de acesso do MDFe</param>
        /// <param name = "processor">processor requer que seja realizada a consulta</param>
        /// <param name = "connection">connection do servidor fiscal</param>
        /// <param name = "getRetCanc">Informa se deseja retorno com o registro cancelado</param>
        /// <returns>
        ///   <c>String</c> - MDFe
        /// </returns>
        public static string GetAutXml(string documentKey, IProcessor processor, MdfeConnectionVO connection, bool getRetCanc)
        {
            // Keeps the caller's getRetCanc choice and always trims the reply to the inner group.
            return GetAutXml(documentKey, processor, connection, getRetCanc, true);
        }

        /// <summary>
        ///   Monta o string de consulta MDFe e obtém o retorno do web service
        /// </summary>
        /// <param name = "documentKey">Chave de acesso do MDFe</param>
        /// <param name = "processor">processor requer que seja realizada a consulta</param>
        /// <param name = "connection">connection do servidor fiscal</param>
        /// <param name = "getRetCanc">Informa se deseja retorno com o registro cancelado</param>        
        /// <param name = "getInnerGroupXml">Informa se deseja retorno com o registro pai ou o container da informação requisitada</param>
        /// <returns>
        ///   <c>String</c> - MDFe
        /// </returns>
        public static string GetAutXml(string documentKey, IProcessor processor, MdfeConnectionVO connection, bool getRetCanc, bool getInnerGroupXml)
        {
            // Takes the log document id, process id and certificate name from the processor's
            // data. A null ProcessorData or TorrelioJob makes this line throw
            // NullReferenceException before any call is made.
            return GetAutXml(documentKey, processor.ProcessorData.LogDocID, processor.ProcessorData.ProcessID,
                             processor.ProcessorData.TorrelioJob.CertName, connection, getRetCanc, getInnerGroupXml);
        }

        /// <summary>
        /// Monta o string de consulta do MDFe e obtém o retorno do web service
        /// </summary>
        /// <param name="documentKey">Chave de acesso do MDFe</param>
        /// <param name="logDocId">documento de log</param>
        /// <param name="processID">id do processo</param>
        /// <param name="connection">connection do servidor fiscal</param>
        /// <param name="getRetCanc">Informa se deseja retorno com o registro cancelado</param>
        public static string GetAutXml(string documentKey, long logDocId, long processID, string certName, MdfeConnectionVO connection, bool getRetCanc, bool getInnerGroupXml)
        {
            // Consult logs the key and the reply; WSParams additionally logs the request XML sent
            // to the service.
            ILog log = LogFactory.Instance.GetLogger(LogFactory.Consult);
            ILog log2 = LogFactory.Instance.GetLogger(LogFactory.WSParams);
            string retorno = string.Empty;
            // Attempt counter: the loop runs with tentativa at 1, 2 and 3, so at most three calls
            // reach the service. It stops early as soon as one attempt yields a non-empty string.
            int tentativa = 1;
            bool result = false;
            while (!result && tentativa < 4)
            {
                try
                {
                    // Progress messages go to the process log only when both ids are positive, so
                    // callers that pass 0 for either id skip this logging entirely.
                    if (logDocId > 0 && processID > 0)
                        MessagesManager.InsertLogMessage(processID, logDocId, Messages.CONSULTANDO_FISCO);

                    log.DebugFormat("Consultando na SEFAZ o documento {0}", documentKey);
                    log2.DebugFormat("disparando consulta para o MDFe de chave: {0}", documentKey);
                    // The request XML is built here for the log and again below for the call.
                    // Replace removes every occurrence of the text MDFe from the key, so MDFe123
                    // becomes 123.
                    log2.DebugFormat("parâmetros passado ao WS Consulta - DADOS: {0}", HelperXml.CreateXmlConsultMDFe(connection, documentKey.Replace("MDFe", "")));

                    // The client comes from GetConsulta on every attempt, so each retry also
                    // reapplies the global certificate callback and protocol settings. The using
                    // block disposes of the client even when the call throws.
                    using (var consultaWS = GetConsulta(connection, certName))
                    {
                        var xmlConsulta = HelperXml.CreateXmlConsultMDFe(connection, documentKey.Replace("MDFe", ""));

                        // The request is narrowed to its consSitMDFe node before sending, and the
                        // whole reply node is kept as raw OuterXml text.
                        retorno = consultaWS.mdfeConsultaMDF(HelperXml.GetXmlNode(xmlConsulta, "consSitMDFe")).OuterXml;
                    }

                    log.DebugFormat("Consulta documento {0} - Retorno: {1}", documentKey, retorno);
                    log2.DebugFormat("retorno SEFAZ para o MDFe {0} - RETORNO: {1}", documentKey, retorno);

                    if (getInnerGroupXml)
                    {
                        //retornar somente o grupo correto
                        XmlManipulation xmlManipulation = new XmlManipulation();
                        // With getRetCanc true the reader looks for infEvento inside
                        // retConsSitMDFe; otherwise it looks for infProt.
                        xmlManipulation.ExecuteXMLReader(retorno, "retConsSitMDFe", getRetCanc ? "infEvento" : "infProt", true); 
                        // Each successful Read overwrites retorno with XMLResult, so the last
                        // match wins. If nothing matches, retorno keeps the full reply. Only an
                        // empty final string marks the attempt as unsuccessful and leads to
                        // another attempt.
                        while (xmlManipulation.Read())
                        {
                            retorno = xmlManipulation.XMLResult;
                        }
                    }

                    //se o retorno de for de tudo ok
                    result = !String.IsNullOrEmpty(retorno);
                }
                catch (Exception ex)
                {
                    // On failure the process log gets a critical message:
                    // CONSULTANDO_FISCO_SERVIDOR_OFF in the central environment,
                    // CONSULTANDO_FISCO_ERRO otherwise, and only when both ids are positive.
                    if (logDocId > 0 && processID > 0)
                    {

                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            MessagesManager.InsertLogMessage(processID, logDocId, Messages.CONSULTANDO_FISCO_SERVIDOR_OFF,
                                                             StatusMessages.Critical);
                        else
                            MessagesManager.InsertLogMessage(processID, logDocId, Messages.CONSULTANDO_FISCO_ERRO,
                                                             StatusMessages.Critical);
                    }

                    log.ErrorFormat("Erro Consultando na SEFAZ o documento {0} - Detalhes: {1}", documentKey, HelperXml.FormatExceptionMsg(ex));
                    // The one-second pause follows only an exception. An attempt that ends with an
                    // empty string loops again without waiting.
                    Thread.Sleep(1000);
                }

                // Incremented after every attempt, successful ones included, so after a third
                // failed attempt tentativa is 4 and the loop ends.
                ++tentativa;
            }

            // Trace: three failures leave tentativa at 4 and retorno empty, so
            // SEFAZConsultException is thrown. A non-blank retorno left by an attempt whose later
            // step threw is returned as it is instead.
            if (tentativa > 3 && string.IsNullOrWhiteSpace(retorno))
                throw new SEFAZConsultException("Webservice indisponível");

            return retorno;
        }


        /// <summary>
        ///   Monta o string de consulta MDFe e obtém o retorno do web service
        /// </summary>
        /// <param name = "documentKey">Chave de acesso do MDFe</param>
        /// <param name = "logDocId">documento de log</param>
        /// <param name="processID">id do processo</param>
        /// <param name = "connection">connection do servidor fiscal</param>
        /// <param name = "getRetCanc">Informa se deseja retorno com o registro cancelado</param>        
        /// <param name = "getInnerGroupXml">Informa se deseja retorno com o registro pai ou o container da informação requisitada</param>
        /// <returns>
        ///   <c>String</c> - MDFe
        /// </returns>
        public static string GetAutXml(string documentKey, long logDocId, long processID, string certName, MdfeConnectionVO connection, bool getRetCanc, bool getInnerGroupXml, ConsultItemVO consultItemtSoap)
        {
            // Same three-attempt loop as the overload above. The extra consultItemtSoap is used
            // only in the central environment, to record the exchange.
            ILog log = LogFactory.Instance.GetLogger(LogFactory.Consult);
            ILog log2 = LogFactory.Instance.GetLogger(LogFactory.WSParams);
            string retorno = string.Empty;
            int tentativa = 1;
            bool result = false;
            while (!result && tentativa < 4)
            {
                try
                {
                    if (logDocId > 0 && processID > 0)
                        MessagesManager.InsertLogMessage(processID, logDocId, Messages.CONSULTANDO_FISCO);

                    log.DebugFormat("Consultando na SEFAZ o documento {0}", documentKey);
                    log2.DebugFormat("disparando consulta para o MDFe de chave: {0}", documentKey);
                    log2.DebugFormat("parâmetros passado ao WS Consulta - DADOS: {0}", HelperXml.CreateXmlConsultMDFe(connection, documentKey.Replace("MDFe", "")));

                    using (var consultaWS = GetConsulta(connection, certName))
                    {
                        var xmlConsulta = HelperXml.CreateXmlConsultMDFe(connection, documentKey.Replace("MDFe", ""));
                        // In the central environment the call goes through
                        // ReturnConsultAndGenerateSoapMDFe, which stores a SOAP record, or a
                        // failure record before rethrowing into the catch below. Elsewhere the
                        // client is called directly with the consSitMDFe node.
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            retorno = ReturnConsultAndGenerateSoapMDFe(consultItemtSoap, consultaWS, connection, HelperXml.CreateXmlConsultMDFe(connection, documentKey.Replace("MDFe", "")));
                        }
                        else
                            retorno = consultaWS.mdfeConsultaMDF(HelperXml.GetXmlNode(xmlConsulta, "consSitMDFe")).OuterXml;
                    }

                    log.DebugFormat("Consulta documento {0} - Retorno: {1}", documentKey, retorno);
                    log2.DebugFormat("retorno SEFAZ para o MDFe {0} - RETORNO: {1}", documentKey, retorno);

                    // Trimming works as in the previous overload: infEvento when getRetCanc is
                    // true, infProt otherwise, with the last match kept.
                    if (getInnerGroupXml)
                    {
                        //retornar somente o grupo correto
                        XmlManipulation xmlManipulation = new XmlManipulation();
                        xmlManipulation.ExecuteXMLReader(retorno, "retConsSitMDFe", getRetCanc ? "infEvento" : "infProt", true);
                        while (xmlManipulation.Read())
                        {
                            retorno = xmlManipulation.XMLResult;
                        }
                    }

                    //se o retorno de for de tudo ok
                    result = !String.IsNullOrEmpty(retorno);
                }
                catch (Exception ex)
                {
                    // Failure handling, pause and counting match the previous overload, so one
                    // failing attempt in the central environment can add both a SOAP failure
                    // record and a critical log message.
                    if (logDocId > 0 && processID > 0)
                    {

                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            MessagesManager.InsertLogMessage(processID, logDocId, Messages.CONSULTANDO_FISCO_SERVIDOR_OFF,
                                                             StatusMessages.Critical);
                        else
                            MessagesManager.InsertLogMessage(processID, logDocId, Messages.CONSULTANDO_FISCO_ERRO,
                                                             StatusMessages.Critical);
                    }

                    log.ErrorFormat("Erro Consultando na SEFAZ o documento {0} - Detalhes: {1}", documentKey, HelperXml.FormatExceptionMsg(ex));
                    Thread.Sleep(1000);
                }

                ++tentativa;
            }

            // Same rule: the exception is raised only when all three attempts leave retorno blank.
            if (tentativa > 3 && string.IsNullOrWhiteSpace(retorno))
                throw new SEFAZConsultException("Webservice indisponível");

            return retorno;
        }

        /// <summary>
        ///   Obtém do DocSearch o retorno da consulta do MDFe
        /// </summary>
        /// <returns>
        ///   <c>String</c> - MDFe
        /// </returns>
        public static string GetAutXmlFromDocSearch(ProcessorVO processor, bool getRetCanc, bool getInnerGroupXml,
                                                    bool returnXmlError)
        {
            // Returns null while no answer is available and on any error, so callers have to treat
            // null as not ready yet. Only a non-empty DocSearch reply moves on to the cStat check
            // and the trimming.
            string retorno = string.Empty;

            try
            {
                // A request is filed first when the processor has no protocol yet;
                // CreateRequestToDocSearch stores the new protocol on the processor before it
                // returns.
                if (String.IsNullOrEmpty(processor.DocSearchProtocol))
                    CreateRequestToDocSearch(processor);

                // Only the text before the first semicolon is shown in the log line; the full
                // protocol string is still passed to GetResponse. Example: a protocol A;B is
                // logged as A.
                string protocol = !String.IsNullOrWhiteSpace(processor.DocSearchProtocol)
                                      ? processor.DocSearchProtocol.Split(';')[0]
                                      : String.Empty;

                _log.DebugFormat("Verificando no DocSearch o retorno da nota {0}, protocolo {1}", processor.DocumentKey,
                                 protocol);

                retorno = DocSearchManager.Instance.DocSearch.GetResponse(processor.DocSearchProtocol);

                // An empty response means no answer has come yet. The protocol is left in place,
                // so a later call asks DocSearch about the same request again.
                if (string.IsNullOrEmpty(retorno))
                    return null;

                // Cleared once any response arrives, so the next call with this processor files a
                // new request instead of reusing this protocol.
                processor.DocSearchProtocol = String.Empty; //zerar o protocolo atual, para proximas tentativas

                int statusSefaz = -1;
                // statusSefaz stays -1 when the tag is missing. When present, it is read with
                // int.Parse, and a non-numeric value throws into the catch, which returns null.
                if (HelperXml.TagIsValid(retorno, "cStat"))
                    statusSefaz = int.Parse(new XmlManipulation().TagSeekWithAttribute(retorno, "cStat"));

                //Necessário verificar se o docSerch já trouxe a mensagem de consumo indevido
                //se sim precisa solicitar novamente
                if (statusSefaz == 0)
                {
                    // With returnXmlError set, the raw reply is handed back for the caller to
                    // inspect. Otherwise the reply is logged, a new request is filed and null is
                    // returned so that the caller tries again.
                    if (returnXmlError)
                        return retorno;

                    _log.DebugFormat("Retorno do DocSearch para a nota {0}: {1}", processor.DocumentKey, retorno);

                    CreateRequestToDocSearch(processor);

                    return null;
                }

                _log.DebugFormat("Xml retornado na consulta para o documento {0} - LogDocId: {1} - XML: {2}",
                                 processor.DocumentKey, processor.LogDocID, retorno);

                // Trimming to infEvento or infProt works as in GetAutXml; when no group matches,
                // the whole reply is returned.
                if (getInnerGroupXml)
                {
                    //retornar somente o grupo correto
                    XmlManipulation xmlManipulation = new XmlManipulation();
                    xmlManipulation.ExecuteXMLReader(retorno, "retConsSitMDFe", getRetCanc ? "infEvento" : "infProt", true);
                    while (xmlManipulation.Read())
                    {
                        retorno = xmlManipulation.XMLResult;
                    }
                }


                return retorno;
            }
            catch (Exception ex)
            {
                // Every exception, parsing errors included, is logged and turned into null, so the
                // caller cannot tell a failure apart from a pending answer.
                _log.Error("Erro ao consultar webservice", ex);

                return null;
            }
        }

        /// <summary>
        /// Insere uma solicitação ao DocSearch para processar e obtém um protocolo que será utilizado para recuperar o retorno gerado
        /// </summary>
        public static void CreateRequestToDocSearch(ProcessorVO processor)
        {
            // Loops until DocSearch hands back a protocol, waiting three seconds after each empty
            // answer. There is no attempt limit, so the loop ends only with a protocol or with an
            // exception.
            try
            {
                string protocol = null;
                // The connection is the job's output connection cast to MdfeConnectionVO. The
                // client is built once and reused for every attempt in the loop.
                var connection = GetMDFeConnection(processor);
                var consulta = GetConsulta(connection, processor.TorrelioJob.CertName);

                _log.DebugFormat("Inserindo solicitação ao DocSearch referente a chave {0}", processor.DocumentKey);

                while (string.IsNullOrEmpty(protocol))
                {
                    // DocSearch receives the state code, the certificate name, the configured
                    // client and the consSitMDFe node as text. The key goes in unchanged here,
                    // whereas GetAutXml removes the text MDFe from it first.
                    protocol = DocSearchManager.Instance.DocSearch.AddRequest(
                        connection.Uf,
                        processor.TorrelioJob.CertName,
                        consulta,
                        HelperXml.GetXmlNode(
                            HelperXml.CreateXmlConsultMDFe(connection, processor.DocumentKey), "consSitMDFe").OuterXml);

                    if (string.IsNullOrEmpty(protocol))
                    {
                        _log.DebugFormat("Problema na inserção da requisição no DocSearch referente a chave {0}.", processor.DocumentKey);

                        Thread.Sleep(3000);
                    }
                    else
                    {
                        // The protocol is set on the processor and persisted through
                        // processService, so a later GetAutXmlFromDocSearch call can collect the
                        // response with it.
                        processor.DocSearchProtocol = protocol;
                        processService.SetProcessDocSearchProtocol(processor.ProcessID, processor.DocSearchProtocol);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception is swallowed and only a debug message is logged. The caller
                // receives no error, and whether a protocol was stored shows only in
                // processor.DocSearchProtocol.
                _log.Debug(MessageFactory.Geral.GetMessage((int)Messages.SEFAZ_INDISPONIBILIZADA));
            }
        }

        /// <summary>
        /// Returns the job link's OutputConnection cast to MdfeConnectionVO. An output connection
        /// of any other type makes the cast throw InvalidCastException.
        /// </summary>
        private static MdfeConnectionVO GetMDFeConnection(ProcessorVO processor)
        {
            MdfeConnectionVO connection = new MdfeConnectionVO();

            connection = (MdfeConnectionVO)processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

            return connection;
        }

        /// <summary>
        /// Método responsável por retorno da consulta MDFeDistribuicaoDFe e gerar o soap item
        /// </summary>
        public static string ReturnDistribuicaoDFeAndGenerateSoapMDFe(ConsultItemVO consultItemSoap, MDFeDistribuicaoDFe.MDFeDistribuicaoDFe wsDFe,
                                               string xmlSend, string dfeAddress, string cabConsultDFe, int uf)
        {
            // The SOAP object is built before the call, so a failure can still be recorded
            // together with the request that was sent.
            string result = String.Empty;

            // A minimal connection holding only the DF-e address, header version and state code is
            // made for the SOAP record. GenerateSoapMDFe also reads its address and version from
            // it below.
            MdfeConnectionVO connection = GetConnectionMDFeDFe(dfeAddress, cabConsultDFe, uf);
            XDocument document = XDocument.Parse(xmlSend);
            List<ConsultItemVO> listSoap = new List<ConsultItemVO>();
            listSoap.Add(consultItemSoap);
            // No job is attached to this record, since null is passed as the job argument.
            var soap = SoapHelper.GenerateSoapObjectMDFe(WSKindEnum.distDFeInteresse, null, document, connection, listSoap);
            try
            {
                // The request is reduced to its distDFeInt node. SoapXmlGenerator then wraps the
                // reply with the state, address and version, including the SOAP header unless
                // DontUseSoapHeader is set.
                result = wsDFe.mdfeDistDFeInteresse(HelperXml.GetXmlNode(xmlSend, "distDFeInt")).OuterXml;

                soap.Retorno = new JalvaTec.eForms.Utilities.SOAP.SoapXmlGenerator().GenerateSoapMDFe(result, connection.Uf, connection.MdfeConsultDFe,
                                                     connection.CabConsultDFe, !connection.DontUseSoapHeader);
                soap.Status = SoapVO.StatusSoap.SucessoRetorno;
                // Success records are added in every environment; only the failure record depends
                // on the central environment.
                processService.AddSoap(soap);
            }
            catch (Exception ex)
            {
                // In the central environment the failure is stored through SaveException; in every
                // environment the exception then reaches the caller.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    SaveException(soap, ex);

                throw ex;
            }

            return result;



        }

        /// <summary>
        /// Método responsável por retorno da consulta MDFeConsNaoEnc e gerar o soap item
        /// </summary>
        public static string ReturnConsultDocNotClosedAndGenerateSoapMDFe(ConsultItemVO consultItem, MDFeConsNaoEnc.MDFeConsNaoEnc wsConsulta, MdfeConnectionVO connection, TorrelioJobVO job, string xmlSend)
        {
            // Same record-then-call pattern as the DF-e variant, but the job is attached to the
            // SOAP record, the consMDFeNaoEnc node is sent, and the address and version come from
            // the caller's connection.
            string retorno;
            XDocument document = XDocument.Parse(xmlSend);
            List<ConsultItemVO> listSoap = new List<ConsultItemVO>();
            listSoap.Add(consultItem);
            var soap = SoapHelper.GenerateSoapObjectMDFe(WSKindEnum.consMDFeNaoEnc, job, document, connection, listSoap);
            try
            {
                retorno = wsConsulta.mdfeConsNaoEnc(HelperXml.GetXmlNode(xmlSend, "consMDFeNaoEnc")).OuterXml;
                soap.Retorno = new JalvaTec.eForms.Utilities.SOAP.SoapXmlGenerator().GenerateSoapMDFe(retorno, connection.Uf,
                                                     connection.MdfeConsultNotClosed, connection.CabConsultNotClosed, !connection.DontUseSoapHeader);
                soap.Status = SoapVO.StatusSoap.SucessoRetorno;
                processService.AddSoap(soap);
            }
            catch (Exception ex)
            {
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    SaveException(soap, ex);
                throw ex;
            }

            return retorno;
        }

        /// <summary>
        /// Completes a SOAP record for a failed exchange and stores it through processService.
        /// </summary>
        private static void SaveException(SoapVO soap, Exception ex)
        {
            // Two cases are told apart by message text. A message containing the exact phrase
            // WebService retornou nulo. is stored as the response with FalhaRetorno; any other
            // message goes into the envelope with FalhaEnvio.
            if (ex.Message.Contains("WebService retornou nulo."))
            {
                soap.Retorno = ex.Message;
                soap.Status = SoapVO.StatusSoap.FalhaRetorno;
            }
            else
            {
                // The generated request envelope is overwritten here by the exception message, so
                // the stored record keeps the error text instead of the request that was sent.
                soap.Envelope = ex.Message;
                soap.Status = SoapVO.StatusSoap.FalhaEnvio;
            }
            processService.AddSoap(soap);
        }

        private static MdfeConnectionVO GetConnectionMDFeDFe(string dfeAddress, string cabConsultDFe, int uf)
        {
            // Only these three fields are set; every other setting keeps the default of a new
            // MdfeConnectionVO.
            var connection = new MdfeConnectionVO();
            connection.MdfeConsultDFe = dfeAddress;
            connection.CabConsultDFe = cabConsultDFe;
            connection.Uf = uf;

            return connection;
        }


        /// <summary>
        /// Método que gera o item de consulta utilizado na geração do soap
        /// </summary>
        public static ConsultItemVO GetConsultItemSoap(string docKey, string tracking, string fileName, int jobKind, string jobCnpj)
        {
            // Outside the central environment the item is returned with none of its fields set.
            ConsultItemVO consultItemVO = new ConsultItemVO();
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                // The key goes through the RemoveDocumentKeyPrefix extension before being stored;
                // tracking becomes the Identifier.
                consultItemVO.Key = docKey.RemoveDocumentKeyPrefix();
                consultItemVO.Identifier = tracking;
                consultItemVO.FileName = fileName;
                consultItemVO.KindJob = jobKind;
                consultItemVO.JobCNPJ = jobCnpj;
            }
            return consultItemVO;
        }

        /// <summary>
        /// Método responsável por retornar a consulta e gerar o soap de respectivo item
        /// </summary>
        public static string ReturnConsultAndGenerateSoapMDFe(ConsultItemVO consultItem, MDFeConsulta.MDFeConsulta wsConsulta, MdfeConnectionVO connection, string xmlSend)
        {
            // Used by the eight-argument GetAutXml in the central environment to send the
            // consultation and store its SOAP record.
            string retorno;
            XDocument document = XDocument.Parse(xmlSend);
            List<ConsultItemVO> listSoap = new List<ConsultItemVO>();
            listSoap.Add(consultItem);

            var soap = SoapHelper.GenerateSoapObjectMDFe(WSKindEnum.consMDFe, null, document, connection, listSoap);
            // The record's CNPJ comes from the consult item, so an item built outside the central
            // environment leaves it unset.
            soap.Cnpj = listSoap[0].JobCNPJ;

            try
            {
                // The request is reduced to its consSitMDFe node. The reply is wrapped with the
                // connection's consultation address and CabConsultation version before being
                // stored.
                retorno = wsConsulta.mdfeConsultaMDF(HelperXml.GetXmlNode(xmlSend, "consSitMDFe")).OuterXml;

                soap.Retorno = new JalvaTec.eForms.Utilities.SOAP.SoapXmlGenerator().GenerateSoapMDFe(retorno, connection.Uf, connection.MdfeConsultation,
                                       connection.CabConsultation, !connection.DontUseSoapHeader);
                soap.Status = SoapVO.StatusSoap.SucessoRetorno;
                processService.AddSoap(soap);
            }
            catch (Exception ex)
            {
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    SaveException(soap, ex);
                throw ex;
            }

            return retorno;
        }

        #endregion Public Methods
    }
}
