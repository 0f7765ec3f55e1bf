/*
 * Wraps calls to the NF-e web services. Each public Call method picks a WSKindEnum plus the URL
 * and header-version fields from an NfeConnectionVO, builds a WSParams through GetWSParams, and
 * hands it to WSFacade. GetAutXml gets a document's authorization response by retrying a direct
 * consult up to three times. The DocSearch pair instead queues a request and polls for its answer
 * across calls, keeping the protocol on the ProcessorVO and storing it through processService. In
 * the central ambient with SOAP headers on, the SOAP-aware DFe consults build a SoapVO with
 * GenerateSoapObject and store it with the response or, through SaveException, with the failure,
 * while a timeout WebException can trigger an alert email on a separate thread.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using log4net;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.SEFAZ.WebReferences.Enum;
using JalvaTec.eForms.SEFAZ.WebReferences.Facade;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Utilities.SOAP;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.SOAP;
using JalvaTec.Security;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// Every member of this class is static; the only shared state is the two static fields
    /// initialized further down.
    /// </summary>
    public sealed class WSNFeManager
    {
        #region Funções Públicas

        /// <summary>
        /// Metodo para chamar o Register Consult de acordo com o UF
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="certName"></param>
        /// <param name="sendXml"></param>
        /// <param name="ReceiptVersion"></param>
        /// <returns></returns>
        public static string CallRegisterConsult(NfeConnectionVO connection, string certName, string sendXml, string ReceiptVersion)
        {
            // The register consult passes ReceiptVersion both as the header version and as the
            // receipt version, and sends to the connection's own uf rather than one given by the
            // caller.
            var wsParams = GetWSParams(WSKindEnum.NfeRegisterConsult, connection, connection.uf, connection.NfeRegisterConsult, ReceiptVersion, certName, sendXml, ReceiptVersion);

            return WSFacade.CallWS(wsParams);
        }

        /// <summary>
        /// Unpacks the connection's ambient type, SOAP header, compaction, contingency and SVRS
        /// flags so the private overload can also serve callers that have no NfeConnectionVO, such
        /// as the address-based DFe consults.
        /// </summary>
        public static WSParams GetWSParams(WSKindEnum wsKind, NfeConnectionVO connection, int uf, string url, string version, string certName, string sendXml, string ReceiptVersion)
        {
            return GetWSParams(wsKind, connection.ambientType, connection.DontUseSOAPHeader, connection.CompactedSending, connection.IsContingency, uf, url, version, certName, sendXml, ReceiptVersion, connection.IsSVRSEnabled);
        }

        /// <summary>
        /// Builds a fresh WSParams per call; proxy, SSL3 and the default timeout are read from
        /// process-wide settings at this moment, so a change to those settings applies from the
        /// next call on.
        /// </summary>
        private static WSParams GetWSParams(WSKindEnum wsKind, int ambientType, bool dontUseSOAPHeader, bool compactedSending, bool isContingency, int uf, string url, string version, string certName, string sendXml, string ReceiptVersion, bool useSVRS)
        {

            X509Certificate2 cert = null;

            if (url.IndexOf("https://") > -1)
                cert = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true);

            var wsParams = new WSParams();

            wsParams.Url = url;
            wsParams.Certificate = cert;
            wsParams.WsKind = wsKind;
            wsParams.SendXml = sendXml;
            wsParams.Uf = uf;
            wsParams.Version = version;
            wsParams.ReceiptVersion = ReceiptVersion;
            wsParams.AmbientType = ambientType;
            // uf 51 gets a fixed 180000 ms (3 × 60000) timeout; every other uf uses
            // GeneralSettings.Instance.WSTimeOut.
            wsParams.TimeOut = uf == 51 ? 3 * 60000 : GeneralSettings.Instance.WSTimeOut;
            wsParams.UseProxy = ProxyManager.UseProxy;
            wsParams.Proxy = ProxyManager.Proxy;
            wsParams.ProxyXml = ProxyManager.ConfigProxyXml;
            wsParams.UseSSL3 = RegConfig.Instance.UseSSL3;
            // The connection flag is inverted here: DontUseSOAPHeader true means UseSOAPHeader
            // false.
            wsParams.UseSOAPHeader = !dontUseSOAPHeader;
            wsParams.CompactSend = compactedSending;
            wsParams.IsContingency = isContingency;
            wsParams.UseSVRS = useSVRS;
            return wsParams;
        }

        public static string CallReceipt(NfeConnectionVO connection, string certName, int uf, string sendXml)
        {
            //VERIFICAR A VERSÃO EM BD E SETAR A URL E O WS Kind CORRESPONDENTE
            double version = Convert.ToDouble(connection.CabReceipt, CultureInfo.InvariantCulture);

            // Example: "4.00" gives 4.0 >= 3.1, so NfeReceiptRts; "2.00" gives 2.0, so
            // NfeReceiptPre. CallRetReceipt uses the same threshold.
            WSKindEnum wsKind = version >= 3.1 ? WSKindEnum.NfeReceiptRts : WSKindEnum.NfeReceiptPre;

            // Compression happens before GetWSParams so the gzip output becomes SendXml, while
            // CompactSend separately tells the facade the body is compacted.
            if (connection.CompactedSending)
                sendXml = Compression.CompressGZip(sendXml);

            var wsParams = GetWSParams(wsKind, connection, uf, connection.nfeReceipt, connection.CabReceipt, certName, sendXml, connection.CabReceipt);

            return WSFacade.CallWS(wsParams);
        }

        public static string CallRetReceipt(NfeConnectionVO connection, string certName, int uf, string sendXml)
        {
            //VERIFICAR A VERSÃO EM BD E SETAR A URL E O WS Kind CORRESPONDENTE
            double version = Convert.ToDouble(connection.CabReceipt, CultureInfo.InvariantCulture);

            // The kind is chosen from CabReceipt, but the URL and header version sent are the
            // return-receipt ones, nfeRegress and CabRegress.
            WSKindEnum wsKind = version >= 3.1 ? WSKindEnum.NfeReceiptRetRts : WSKindEnum.NfeReceiptRetPre;

            var wsParams = GetWSParams(wsKind, connection, uf, connection.nfeRegress, connection.CabRegress, certName, sendXml, connection.CabReceipt);

            return WSFacade.CallWS(wsParams);
        }

        public static object GetConsult(NfeConnectionVO connection, string certName, int uf, bool isContingency)
        {
            // Sends an empty body and uses WSFacade.GetWS, returning its object result instead of
            // a response string.
            var wsParams = GetWSParams(WSKindEnum.NfeConsult, connection, uf, connection.nfeConsultation, connection.CabConsultation, certName, string.Empty, connection.CabReceipt);

            return WSFacade.GetWS(wsParams);
        }

        public static string CallConsult(NfeConnectionVO connection, string certName, int uf, string sendXml, bool isContingency)
        {
            // GetAutXml calls this with the uf taken from the document key, so the consult may
            // target a state other than connection.uf.
            var wsParams = GetWSParams(WSKindEnum.NfeConsult, connection, uf, connection.nfeConsultation, connection.CabConsultation, certName, sendXml, connection.CabReceipt);

            return WSFacade.CallWS(wsParams);
        }

        public static string CallCancel(NfeConnectionVO connection, string certName, int uf, string sendXml)
        {

            // Cancel uses its own URL and header version fields; the receipt version is
            // CabReceipt, as in the other connection-based calls that follow.
            var wsParams = GetWSParams(WSKindEnum.NfeCancel, connection, uf, connection.nfeCanceling, connection.CabCanceling, certName, sendXml, connection.CabReceipt);

            return WSFacade.CallWS(wsParams);
        }


        public static string CallNullify(NfeConnectionVO connection, string certName, string sendXml)
        {
            // Like CallRegisterConsult, this takes no uf argument and sends to connection.uf.
            var wsParams = GetWSParams(WSKindEnum.NfeNullify, connection, connection.uf, connection.nfeNullify, connection.CabNullify, certName, sendXml, connection.CabReceipt);

            return WSFacade.CallWS(wsParams);
        }

        /// <summary>
        /// Somente para SEFAZ-VA e SEFAZ-RS
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="certName"></param>
        /// <param name="uf"></param>
        /// <returns></returns>
        public static string CallServiceStatus(NfeConnectionVO connection, string certName, int uf)
        {
            // The request body comes from GetXmlStatusNFe, built from the connection's ambient
            // type and CabStatus plus the given uf, so callers only need the connection.
            var wsParams = GetWSParams(WSKindEnum.NfeStatus, connection, uf, connection.nfeStatus, connection.CabStatus, certName, GetXmlStatusNFe(connection, uf), connection.CabReceipt);
            return WSFacade.CallWS(wsParams);
        }

        /// <summary>
        /// Overload for callers that have already built the status request XML.
        /// </summary>
        public static string CallServiceStatus(NfeConnectionVO connection, string certName, int uf, string sendXml)
        {
            var wsParams = GetWSParams(WSKindEnum.NfeStatus, connection, uf, connection.nfeStatus, connection.CabStatus, certName, sendXml, connection.CabReceipt);
            return WSFacade.CallWS(wsParams);
        }

        public static string CallEvent(NfeConnectionVO connection, string certName, int uf, string sendXml)
        {
            var wsParams = GetWSParams(WSKindEnum.NfeEvent, connection, uf, connection.NFeEvents, connection.CabEvents, certName, sendXml, connection.CabReceipt);

            return WSFacade.CallWS(wsParams);
        }

        public static string CallCheckout(NfeConnectionVO connection, string certName, int uf, string sendXml)
        {
            // Checkout and its cancellation follow the same pattern as the other calls, each with
            // its own URL and header version fields.
            var wsParams = GetWSParams(WSKindEnum.CheckoutSend, connection, uf, connection.NFeCheckout, connection.CabCheckout, certName, sendXml, connection.CabReceipt);
            return WSFacade.CallWS(wsParams);
        }

        public static string CallCancCheckout(NfeConnectionVO connection, string certName, int uf, string sendXml)
        {
            var wsParams = GetWSParams(WSKindEnum.CancelCheckout, connection, uf, connection.NFeCancelCheckout, connection.CabCancelCheckout, certName, sendXml, connection.CabReceipt);
            return WSFacade.CallWS(wsParams);
        }

        /// <summary>
        /// Chama o consulta DFE
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="certName"></param>
        /// <param name="uf"></param>
        /// <param name="sendXml"></param>
        /// <returns></returns>
        public static string CallDFeConsult(NfeConnectionVO connection, string certName, int uf, string sendXml)
        {
            var wsParams = GetWSParams(WSKindEnum.NfeDFeConsult, connection, uf, connection.NFeDFeConsultation, connection.CabDFeConsultation,
                                            certName, sendXml, connection.CabReceipt);
            return WSFacade.CallWS(wsParams);
        }

        /// <summary>
        /// Chama o consulta DFE para o ambiente Nacional
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="certName"></param>
        /// <param name="uf"></param>
        /// <param name="sendXml"></param>
        /// <returns></returns>
        public static string CallDFeConsult(int ambientType, string dfeConsultAddress, string dfeConsultCabVersion, bool dontUseSOAPHeader, string certName, int uf, string sendXml)
        {
            // With no connection available, compaction, contingency and SVRS are forced off and
            // the receipt version is empty; the address and header version come straight from the
            // caller.
            var wsParams = GetWSParams(WSKindEnum.NfeDFeConsult, ambientType, dontUseSOAPHeader, false, false,
                uf, dfeConsultAddress, dfeConsultCabVersion, certName, sendXml, string.Empty, false);
            return WSFacade.CallWS(wsParams);
        }

        /// <summary>
        /// Chama o consulta DFE para o ambiente Nacional, com suporte a SOAP
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="certName"></param>
        /// <param name="uf"></param>
        /// <param name="sendXml"></param>
        /// <returns></returns>
        public static string CallDFeConsult(int ambientType, string dfeConsultAddress, string dfeConsultCabVersion, bool dontUseSOAPHeader, string certName, int uf, string sendXml, ConsultItemVO consultItemSoap)
        {
            // Same request as the overload above; the additions here only record the exchange as a
            // SoapVO.
            var wsParams = GetWSParams(WSKindEnum.NfeDFeConsult, ambientType, dontUseSOAPHeader, false, false,
                uf, dfeConsultAddress, dfeConsultCabVersion, certName, sendXml, string.Empty, false);

            // Starts empty and is filled and stored only when the central-ambient condition holds;
            // that same condition is checked again after the call and in the catch.
            var soap = new SoapVO();

            // SOAP records are kept only in the central ambient and only when SOAP headers are in
            // use.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !dontUseSOAPHeader)
            {
                // Only this exact UTF-8 declaration text is stripped before parsing; any other
                // declaration form is left for XDocument.Parse to handle.
                var xDoc = XDocument.Parse(sendXml.Replace("<?xml version=\"1.0\" encoding=\"UTF-8\"?>", string.Empty));

                // The processor list is empty, so GenerateSoapObject falls back to consultItems
                // and takes the CNPJ and job kind from consultItemSoap.
                var processors = new List<IProcessor>();
                var consultItems = new List<ConsultItemVO> { consultItemSoap };
                // A minimal connection carrying only the DFe address, its header version and uf,
                // which is all the NfeDFeConsult branch of GenerateSoapObject reads.
                var conn = new NfeConnectionVO()
                {
                    NFeDFeConsultation = dfeConsultAddress,
                    CabDFeConsultation = dfeConsultCabVersion,
                    uf = uf
                };

                soap = GenerateSoapObject(wsParams, null, xDoc, conn, processors, consultItems);
            }
            string xmlRetorno;

            try
            {
                xmlRetorno = WSFacade.CallWS(wsParams);

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !dontUseSOAPHeader)
                {
                    // The stored return is the response wrapped by SoapXmlGenerator with the same
                    // uf, address and version used for the envelope.
                    soap.Retorno = new SoapXmlGenerator().GenerateSoap(xmlRetorno, uf, dfeConsultAddress, dfeConsultCabVersion);
                    soap.Status = SoapVO.StatusSoap.SucessoRetorno;
                    processService.AddSoap(soap);
                }
            }
            catch (Exception ex)
            {
                // The failure is recorded through SaveException before the exception is rethrown
                // to the caller.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !dontUseSOAPHeader)
                    SaveException(soap, ex);

                throw ex;
            }

            return xmlRetorno;
        }

        #endregion

        #region Funções Privadas
        /// <summary>
        /// Both static fields are set once when the type initializes, so a failing logger or
        /// service lookup surfaces as a type initialization error on the first use of the class.
        /// </summary>
        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.FilterLog);
        /// <summary>
        /// processService persists DocSearch protocols and SOAP records for the methods below.
        /// </summary>
        private static IProcessService processService = (IProcessService)JalvaTec.Services.Manager.ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Process);
        private static string GetXmlStatusNFe(NfeConnectionVO connection, int uf)
        {
            // Builds the consStatServ request: version attribute from CabStatus, tpAmb from the
            // connection, cUF from the uf argument and a fixed xServ of STATUS, after the shared
            // XML declaration.
            var sb = new StringBuilder();
            sb.Append(JalvaTec.Services.Util.HelperXml.XMLFileDefinition);
            sb.Append($"<consStatServ versao=\"{connection.CabStatus}\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">");
            sb.Append($"<tpAmb>{connection.ambientType.ToString()}</tpAmb>");
            sb.Append($"<cUF>{uf.ToString()}</cUF>");
            sb.Append("<xServ>STATUS</xServ></consStatServ>");
            return sb.ToString();
        }

        public static string GetConsReciNFeXml(string nrec, string tpAmb, string vDados)
        {
            // Builds a consReciNFe request from the receipt number, ambient and version; the three
            // strings are inserted verbatim, with no XML escaping.
            var sb = new StringBuilder();
            sb.Append(JalvaTec.Services.Util.HelperXml.XMLFileDefinition);
            sb.Append("<consReciNFe versao=\"" + vDados + "\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">");
            sb.Append("<tpAmb>" + tpAmb + "</tpAmb>");
            sb.Append("<nRec>" + nrec + "</nRec>");
            sb.Append("</consReciNFe>");
            return sb.ToString();
        }

        public static void VerifyTimeoutExceptionAlert(Exception ex, string ws, NfeConnectionVO nfeConnection)
        {
            var timeoutExMessage1 = "tempo limite da operação foi atingido"; // mensagem de erro em ambiente Windows
            var timeoutExMessage2 = "operation has timed out"; // mensagem de erro em ambiente Ubuntu
            // An alert starts only for a WebException whose message contains one of the two
            // timeout phrases, and only when a TimeoutAlertEmailAccount is configured; Contains is
            // case-sensitive, so the phrases must match the runtime's wording. Nothing is rethrown
            // here.
            if (ex is WebException && (ex.Message.Contains(timeoutExMessage1) || ex.Message.Contains(timeoutExMessage2))
                && GeneralSettings.Instance.TimeoutAlertEmailAccount != null)
            {
                // Dispara thread em 2o plano para enviar email de alerta
                var param = new object[] { ws, nfeConnection };
                // Sending runs on a new thread, so the caller returns at once while SMTP retries,
                // which can sleep for minutes, continue there; the array order (service name, then
                // connection) must match what SendTimeoutAlertEmail unpacks.
                var thread = new Thread(new ParameterizedThreadStart(SendTimeoutAlertEmail));
                thread.Start(param);
            }
        }

        /// <summary>
        /// Retorna a versão de acordo com o estado que será consulta
        /// </summary>
        /// <param name="uf"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        private static string GetVersionForRegisterConsult(NFeStatesEnum uf, string version)
        {
            // Each listed state maps to the fixed version "2.00"; any other state gets the version
            // passed in.
            switch (uf)
            {
                case NFeStatesEnum.RO:
                case NFeStatesEnum.AC:
                case NFeStatesEnum.RR:
                case NFeStatesEnum.AP:
                case NFeStatesEnum.BA:
                case NFeStatesEnum.CE:
                case NFeStatesEnum.ES:
                case NFeStatesEnum.PR:
                case NFeStatesEnum.RJ:
                case NFeStatesEnum.RN:
                case NFeStatesEnum.SP:
                case NFeStatesEnum.SE:
                case NFeStatesEnum.TO:
                case NFeStatesEnum.SC:
                case NFeStatesEnum.DF:
                case NFeStatesEnum.GO:
                case NFeStatesEnum.PI:
                case NFeStatesEnum.PB:
                case NFeStatesEnum.AL:
                case NFeStatesEnum.MS:
                case NFeStatesEnum.MT:
                case NFeStatesEnum.RS:
                    return "2.00";
                default:
                    return version;
            }
        }

        public static string GetAutXml(string documentKey, IProcessor processor, NfeConnectionVO connection)
        {
            // Convenience overload: takes the log id, process id and certificate name from the
            // processor and returns the inner infProt group of the authorization.
            return GetAutXml(documentKey, processor.ProcessorData.LogDocID, processor.ProcessorData.ProcessID, processor.ProcessorData.TorrelioJob.CertName, connection, false, true);
        }

        public static string GetAutXml(string documentKey, IProcessor processor, NfeConnectionVO connection, bool getRetCanc,
            bool getInnerGroupXml)
        {
            // Same as above, but the caller chooses infCanc instead of infProt and whether to
            // extract the inner group at all.
            return GetAutXml(documentKey, processor.ProcessorData.LogDocID, processor.ProcessorData.ProcessID, processor.ProcessorData.TorrelioJob.CertName, connection, getRetCanc, getInnerGroupXml);
        }

        public static string GetAutXml(string documentKey, long logDocId, long processID, string certName, NfeConnectionVO connection, bool getRetCanc,
            bool getInnerGroupXml)
        {
            // Calls CallConsult until a non-empty response arrives, logging progress against the
            // process only when both logDocId and processID are positive.
            var logger = LogFactory.Instance.GetLogger(LogFactory.Consult);
            var wslogger = LogFactory.Instance.GetLogger(LogFactory.WSParams);
            var retorno = string.Empty;
            // tentativas starts at 1 and the loop runs while it is below 4, giving at most three
            // attempts; it is incremented after both success and failure.
            var tentativas = 1;
            var success = false;
            while (!success && tentativas < 4)
            {
                try
                {
                    //Registra que está consultando a nota na sefaz, para dar andamento ao processamento
                    if (logDocId > 0 && processID > 0)
                        JalvaTec.Services.Util.MessagesManager.InsertLogMessage(processID, logDocId, JalvaTec.eFormsMessages.Messages.MSG029_CONSULTANDO_NOTA_SEFAZ, StatusMessages.Informativo, null);

                    logger.DebugFormat("Consultando na SEFAZ o documento {0}", documentKey);
                    wslogger.DebugFormat("disparando consulta para a nota de chave: {0}", documentKey);
                    wslogger.DebugFormat("parâmetros passado ao WS Consulta - DADOS: {0}", JalvaTec.Services.Util.HelperXml.CreateXmlConsult(connection, documentKey));
                    // The uf is the first two characters of the key after RemoveDocumentKeyPrefix,
                    // converted to an int; a key starting "35" sends the consult to uf 35. A key
                    // too short or non-numeric throws here and counts as a failed attempt.
                    var ufDocument = documentKey.RemoveDocumentKeyPrefix().Substring(0, 2);
                    retorno = CallConsult(connection, certName, Convert.ToInt32(ufDocument), JalvaTec.Services.Util.HelperXml.CreateXmlConsult(connection, documentKey), connection.IsContingency);
                    logger.DebugFormat("Consulta documento {0} - Retorno: {1}", documentKey, retorno);
                    wslogger.DebugFormat("retorno SEFAZ para a nota {0} - RETORNO: {1}", documentKey, retorno);

                    if (getInnerGroupXml)
                    {
                        var xml = new Oblato.Parser.XmlManipulation();

                        // The reader walks retConsSitNFe for infCanc or infProt. Each match
                        // overwrites retorno, so the last match wins; when nothing matches,
                        // retorno keeps the full response.
                        xml.ExecuteXMLReader(retorno, "retConsSitNFe", getRetCanc ? "infCanc" : "infProt", true);
                        while (xml.Read())
                        {
                            retorno = xml.XMLResult;
                        }
                    }

                    // An empty result counts as a failure and loops again immediately, since the
                    // one-second pause only runs in the catch block.
                    success = !string.IsNullOrEmpty(retorno);
                }
                catch (Exception ex)
                {
                    // The failure message id depends on whether the central ambient is active.
                    if (logDocId > 0 && processID > 0)
                    {
                        //Registra o fato de falha na comunicacao com a sefaz
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                            JalvaTec.Services.Util.MessagesManager.InsertLogMessage(processID, logDocId, JalvaTec.eFormsMessages.Messages.MSG446_FALHA_COMUNICACAO_SEFAZ, StatusMessages.Erro, null);
                        else
                            JalvaTec.Services.Util.MessagesManager.InsertLogMessage(processID, logDocId, JalvaTec.eFormsMessages.Messages.MSG106_FALHA_COMUNICACAO_SEFAZ, StatusMessages.Erro, null);
                    }

                    logger.ErrorFormat("Erro Consultando na SEFAZ o documento {0} - Detalhes: {1}", documentKey, JalvaTec.Services.Util.HelperXml.FormatExceptionMsg(ex));
                    System.Threading.Thread.Sleep(1000);
                }
                tentativas++;
            }

            // Trace: three failed attempts leave tentativas at 4 with retorno empty, so
            // SEFAZConsultException is thrown; success on the second attempt exits with tentativas
            // at 3 and returns the response.
            if (tentativas > 3 && string.IsNullOrWhiteSpace(retorno))
                throw new eForms.VO.SEFAZConsultException("Webservice indisponível");


            return retorno;

        }

        public static string CallRecopi(NfeConnectionVO connection, string certName, string sendXml)
        {
            X509Certificate2 cert = null;

            if (connection.NfeRecopi.IndexOf("https://") > -1)
                cert = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(certName, true);

            // Built directly rather than through GetWSParams: only certificate, body, URL, kind
            // and a fixed 60000 ms timeout are set, so proxy, SOAP header, uf and version fields
            // keep their WSParams defaults.
            var wsParams = new WSParams()
            {
                Certificate = cert,
                SendXml = sendXml,
                Url = connection.NfeRecopi,
                WsKind = WSKindEnum.NfeRecopi,
                TimeOut = 60000
            };

            return WSFacade.CallWS(wsParams);
        }

        private static void SendTimeoutAlertEmail(object state)
        {
            // Thread entry point started by VerifyTimeoutExceptionAlert; state must be an object
            // array holding the service name first and the NfeConnectionVO second.
            var param = (object[])state;
            var ws = param[0].ToString();
            var nfeConnection = (NfeConnectionVO)param[1];
            var logger = LogFactory.Instance.GetLogger(LogFactory.B2B);
            // Every exception, including SMTP client and address setup errors, is caught and
            // logged here, so nothing escapes the thread.
            try
            {
                logger.DebugFormat("Gerando email de alerta de timeout no WS de {0} para endereços {1} - conexão {2} - {3}",
                    ws, RegConfig.Instance.AlertEmailAddress, nfeConnection.id, nfeConnection.name);

                var sm = new System.Net.Mail.SmtpClient(GeneralSettings.Instance.TimeoutAlertEmailAccount.Server.Address,
                    GeneralSettings.Instance.TimeoutAlertEmailAccount.Server.Port);

                var mm = new System.Net.Mail.MailMessage();
                mm.From = new System.Net.Mail.MailAddress(GeneralSettings.Instance.TimeoutAlertEmailAccount.Email, GeneralSettings.Instance.TimeoutAlertEmailAccount.DisplayName);
                // Recipients come from AlertEmailAddress split on ';', each entry trimmed before
                // it is added.
                var emails = RegConfig.Instance.AlertEmailAddress.Split(new char[] { ';' });
                foreach (var email in emails)
                    mm.To.Add(email.Trim());

                mm.Subject = "ALERTA – Ocorrência de timeout no web service de " + ws;
                // The template's placeholders are, in order, date, time, service name, connection
                // id and connection name, filled by the next statement.
                mm.Body = "Ocorreu um timeout de conexão em {0} às {1} disparando para o web service de {2}, conexão de saída ID {3} de nome {4}. Se necessário, proceder com o adiamento de processos pendentes e deixar SEFAZ configurada como OFFLINE.";
                mm.Body = string.Format(mm.Body, DateTime.Now.ToString("dd/MM/yyyy"), DateTime.Now.ToString("HH:mm:ss"), ws, nfeConnection.id, nfeConnection.name);
                mm.BodyEncoding = null;

                sm.Credentials = new System.Net.NetworkCredential(GeneralSettings.Instance.TimeoutAlertEmailAccount.User,
                                                                    GeneralSettings.Instance.TimeoutAlertEmailAccount.Password,
                                                                    GeneralSettings.Instance.TimeoutAlertEmailAccount.Domain);
                sm.EnableSsl = GeneralSettings.Instance.TimeoutAlertEmailAccount.Server.EnableSsl;

                var sent = false;
                // Up to three send attempts: tentativas goes 1, 2, 3 and the loop ends once it
                // passes 3 or a send succeeds.
                var tentativas = 1;
                while (!sent && tentativas <= 3)
                {
                    Exception exception;
                    sent = B2BHelper.TrySend(sm, mm, out exception);
                    tentativas++;
                    if (!sent)
                    {
                        logger.ErrorFormat("Erro enviando email de alerta de timeout no WS de {0} para endereços {1} - conexão {2} - {3} - Detalhes: {4}",
                                    ws, RegConfig.Instance.AlertEmailAddress, nfeConnection.id, nfeConnection.name,
                                    JalvaTec.Services.Util.HelperXml.FormatExceptionMsg(exception));
                        // Only failures whose message contains one of these phrases wait two
                        // minutes (2 × 60 × 1000 ms) before the loop continues, including after
                        // the third attempt; any other failure retries at once.
                        if (exception.Message.Contains("timed out") ||
                            exception.Message.Contains("failure sending mail") ||
                            exception.Message.Contains("service not available, closing transmission channel") ||
                            exception.Message.Contains("failure send mail"))
                            Thread.Sleep(2 * 60 * 1000);
                    }
                    else
                    {
                        logger.DebugFormat("Email de alerta de timeout no WS de {0} enviado com sucesso para endereços {1} - conexão {2} - {3}", ws, RegConfig.Instance.AlertEmailAddress, nfeConnection.id, nfeConnection.name);
                    }
                }

                // After all attempts fail the outcome is logged at debug level, not error.
                if (!sent)
                    logger.DebugFormat("Após 3 tentativas não foi possível enviar email de alerta de timeout no WS de {0} para endereços {1} - conexão {2} - {3}", ws, RegConfig.Instance.AlertEmailAddress, nfeConnection.id, nfeConnection.name);
            }
            catch (Exception ex)
            {
                logger.ErrorFormat("Erro enviando email de alerta de timeout no WS de {0} para endereços {1} - conexão {2} - {3} - Detalhes: {4}",
                    ws, RegConfig.Instance.AlertEmailAddress, nfeConnection.id, nfeConnection.name,
                    JalvaTec.Services.Util.HelperXml.FormatExceptionMsg(ex));
            }
        }

        public static string GetAutXmlFromDocSearch(ProcessorVO processor, bool getRetCanc, bool getInnerGroupXml, bool returnXmlError)
        {
            // Polls DocSearch for a queued consult. Returns null while no answer exists, on a
            // not-found answer unless returnXmlError is set, and on any exception; otherwise
            // returns the response or its inner group. Callers repeat the call, and the protocol
            // stored on the processor links one call to the next.
            var xmlRetorno = string.Empty;
            try
            {
                //Enviar consulta para o DocSearch caso nao tenha ainda
                if (string.IsNullOrEmpty(processor.DocSearchProtocol))
                    CreateRequestToDocSearch(processor);

                // Only the part before the first ';' is logged; GetResponse receives the full
                // stored protocol.
                var protocol = !string.IsNullOrWhiteSpace(processor.DocSearchProtocol) ? processor.DocSearchProtocol.Split(';')[0] : string.Empty;

                _log.DebugFormat("Verificando no DocSearch o retorno da nota {0}, protocolo {1}", processor.DocumentKey, protocol);

                xmlRetorno = DocSearchManager.Instance.DocSearch.GetResponse(processor.DocSearchProtocol);

                // An empty response means DocSearch has not answered yet; the protocol is kept, so
                // the next call polls the same request.
                if (string.IsNullOrEmpty(xmlRetorno))
                {
                    return null;
                }
                else
                {
                    //Limpa a chave, para a consulta ser realizada novvamente 
                    processor.DocSearchProtocol = string.Empty;

                    // -1 remains when the response has no valid cStat tag, which leads to the
                    // success branch; a non-numeric cStat throws in int.Parse and ends in the
                    // catch, returning null.
                    var cStat = -1;

                    if (HelperXml.TagIsValid(xmlRetorno, "cStat"))
                        cStat = int.Parse(new Oblato.Parser.XmlManipulation().TagSeekWithAttribute(xmlRetorno, "cStat"));

                    //Não foi encontrado o registro, refaz a consulta
                    if (cStat == 0)
                    {
                        // cStat 0 is treated as not found: the raw XML is returned when
                        // returnXmlError is set, otherwise a new request is queued and null
                        // returned.
                        if (returnXmlError)
                            return xmlRetorno;

                        _log.DebugFormat("Retorno do DocSearch para a nota {0}: {1}", processor.DocumentKey, xmlRetorno);

                        // Requeuing stores a fresh protocol on the processor, so the next poll
                        // waits on the new request.
                        CreateRequestToDocSearch(processor);
                        return null;
                    }
                    else
                    {
                        _log.DebugFormat("Xml retornado na consulta para o documento {0} - LogDocId: {1} - XML: {2}", processor.DocumentKey, processor.LogDocID, xmlRetorno);

                        // Same extraction as in GetAutXml: the last matching infCanc or infProt
                        // group wins, and the full response is kept if none matches.
                        if (getInnerGroupXml)
                        {
                            var xml = new Oblato.Parser.XmlManipulation();

                            xml.ExecuteXMLReader(xmlRetorno, "retConsSitNFe", getRetCanc ? "infCanc" : "infProt", true);
                            while (xml.Read())
                            {
                                xmlRetorno = xml.XMLResult;
                            }
                        }

                        return xmlRetorno;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from queuing, parsing or extraction all end here, so a null result covers
                // both a failure and an answer that is not ready yet.
                _log.Error("Erro ao consultar webservice", ex);
                return null;
            }
        }

        public static void CreateRequestToDocSearch(ProcessorVO processor)
        {
            try
            {
                // Queues a consult in DocSearch for the processor's key and records the returned
                // protocol both on the processor and through processService.
                string protocol = null;

                // The connection depends on the processor type; see GetNFeConnection.
                var connection = GetNFeConnection(processor);

                var uf = processor.DocumentKey.RemoveDocumentKeyPrefix().Substring(0, 2);
                // The uf comes from the first two characters of the prefix-stripped key, as in
                // GetAutXml, and the body is left empty.
                var wsParams = GetWSParams(WSKindEnum.NfeConsult, connection, Convert.ToInt32(uf), connection.nfeConsultation, connection.CabConsultation, processor.TorrelioJob.CertName, string.Empty, connection.CabReceipt);

                // The serialized WSParams goes to DocSearch as the request description, while the
                // consSitNFe node is passed separately as the consult body.
                var sendXml = wsParams.Serialize();

                _log.DebugFormat("Inserindo solicitação ao DocSearch referente a chave {0}", processor.DocumentKey);

                // Retries every three seconds until AddRequest returns a non-empty protocol; only
                // an exception leaves the loop earlier.
                while (string.IsNullOrEmpty(protocol))
                {
                    // DocSearch receives connection.uf here, while wsParams above carries the uf
                    // read from the key.
                    protocol = DocSearchManager.Instance.DocSearch.AddRequest(connection.uf, processor.TorrelioJob.CertName, sendXml, HelperXml.GetXmlNode(HelperXml.CreateXmlConsult(connection, processor.DocumentKey), "consSitNFe").OuterXml);
                    if (string.IsNullOrEmpty(protocol))
                    {
                        _log.DebugFormat("Problema na inserção da requisição no DocSearch referente a chave {0}.", processor.DocumentKey);
                        System.Threading.Thread.Sleep(3000);
                    }
                    else
                    {
                        processor.DocSearchProtocol = protocol;
                        processService.SetProcessDocSearchProtocol(processor.ProcessID, processor.DocSearchProtocol);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure is logged at debug level and swallowed. DocSearchProtocol stays
                // unset unless it was assigned before the failure, so GetAutXmlFromDocSearch
                // queues again on its next call.
                _log.Debug(MessageFactory.Geral.GetMessage(JalvaTec.eFormsMessages.Messages.MSG250_TENTATIVA_INCIA_ENVIO_REQUISICAO_DOCSEARCH.GetHashCode()));
            }
        }

        private static NfeConnectionVO GetNFeConnection(ProcessorVO processor)
        {
            //Pega a conexão
            var connection = new NfeConnectionVO();
            if (processor is EventProcessorVO)
            {
                // Event processors carry their own output connection.
                connection = (NfeConnectionVO)processor.OutputConnection;
            }
            else if (processor is EntryProcessorVO)
            {
                var entryProcessor = (EntryProcessorVO)processor;
                // Two characters starting at index 3 of the key, as it stands, give the uf code;
                // tpAmb is parsed as an integer, and a non-numeric value throws.
                var codUF = processor.DocumentKey.Substring(3, 2);

                connection = WSEntryHelper.GetNFeConnection(entryProcessor.tpEmis, entryProcessor.versao, int.Parse(codUF), int.Parse(entryProcessor.tpAmb), entryProcessor, processor.DocumentKey, _log, false);
            }
            else
            {
                // TpEmis "6" or "7" asks for an SVC connection first; a null result from
                // GetNFeSVCConnection falls back to the job's ordinary output connection.
                if (processor.TpEmis.IsIn("6", "7"))
                {
                    connection = OutputConnectionManager.Instance.GetNFeSVCConnection(Convert.ToInt32(processor.TpEmis), ((TorrelioNfeJobVO)processor.TorrelioJob).SVCConnection) ?? (NfeConnectionVO)processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                }
                else
                {
                    connection = (NfeConnectionVO)processor.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                }
            }

            return connection;
        }

        /// <summary>
        /// Chama o consulta DFE, com suporte a SOAP
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="certName"></param>
        /// <param name="uf"></param>
        /// <param name="sendXml"></param>
        /// <returns></returns>
        public static string CallDFeConsult(NfeConnectionVO connection, string certName, int uf, string sendXml, ConsultItemVO consultItemSoap)
        {
            // Same flow as the address-based SOAP overload, but the connection supplies the
            // address, version, flags and the fields GenerateSoapObject reads.
            var wsParams = GetWSParams(WSKindEnum.NfeDFeConsult, connection, uf, connection.NFeDFeConsultation, connection.CabDFeConsultation,
                                            certName, sendXml, connection.CabReceipt);
            var soap = new SoapVO();
            // The condition uses connection.DontUseSOAPHeader and guards building, saving after
            // the call, and error recording in the catch.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !connection.DontUseSOAPHeader)
            {
                var xDoc = XDocument.Parse(sendXml.Replace("<?xml version=\"1.0\" encoding=\"UTF-8\"?>", string.Empty));

                var processors = new List<IProcessor>();
                var consultItems = new List<ConsultItemVO> { consultItemSoap };

                soap = GenerateSoapObject(wsParams, null, xDoc, connection, processors, consultItems);
            }

            try
            {
                var xmlRetorno = WSFacade.CallWS(wsParams);

                // Only a successful call gets SucessoRetorno; failures are classified by
                // SaveException instead.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !connection.DontUseSOAPHeader)
                {
                    soap.Retorno = new SoapXmlGenerator().GenerateSoap(xmlRetorno, uf, connection.NFeDFeConsultation, connection.CabDFeConsultation);
                    soap.Status = SoapVO.StatusSoap.SucessoRetorno;
                    processService.AddSoap(soap);
                }

                return xmlRetorno;
            }
            catch (Exception ex)
            {
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !connection.DontUseSOAPHeader)
                    SaveException(soap, ex);

                throw ex;
            }
        }

        #endregion

        #region Funções de Soap
        public static SoapVO GenerateSoapObject(WSParams wsParams, TorrelioJobVO job, XDocument xDoc, NfeConnectionVO connection, List<IProcessor> processors, List<ConsultItemVO> consultItemList, bool automaticEvent = false)
        {
            // Builds the SOAP record for a web service call: item XML from processors or the
            // fallback list, plus envelope, key and process type chosen by wsParams.WsKind. It
            // does not store the record; callers set Retorno and Status and save it.
            _log.DebugFormat("Inicio criação objeto SOAP");

            var soapXmlGenerator = new SoapXmlGenerator();

            // Items derived from processors take precedence; consultItemList is used only when the
            // processors produce none.
            var consultItems = GetConsultItens(processors);

            if (consultItems.Count == 0)
                consultItems = consultItemList;

            // Without a job, the CNPJ and branch kind come from the first consult item, so at
            // least one item must be present.
            var soap = new SoapVO
            {
                Cnpj = job != null ? job.GetCnpjFromJobName : consultItems[0].DfeConsultCNPJ,
                TipoFilial = job != null ? Convert.ToInt16(job.kind) : Convert.ToInt16(consultItems[0].KindJob),
                Xml = GenerateSoapXml(xDoc, consultItems, automaticEvent)
            };

            // Kinds whose case is empty leave Envelope, Chave and TipoProcesso unset.
            switch (wsParams.WsKind)
            {
                case WSKindEnum.NfeReceiptPre:
                    // The key is the infNFe Id attribute with its prefix removed, or null if the
                    // element or attribute is missing.
                    soap.Chave = xDoc.FindElement("infNFe")?.FindAttribute("Id")?.Value.RemoveDocumentKeyPrefix();
                    soap.Envelope = soapXmlGenerator.GenerateSoap(xDoc.ToString(), connection.uf, connection.nfeRegress, connection.CabRegress);
                    soap.TipoProcesso = SoapVO.TipoProcessoSoap.Autorizacao;

                    // An indSinc value of "1" switches to the synchronous variant of the process
                    // type.
                    if (xDoc.FindElement("indSinc")?.Value == "1")
                        soap.TipoProcesso = SoapVO.TipoProcessoSoap.AutorizacaoSinc;
                    break;
                case WSKindEnum.NfeReceiptRts:
                    soap.Chave = xDoc.FindElement("infNFe")?.FindAttribute("Id")?.Value.RemoveDocumentKeyPrefix();
                    soap.Envelope = soapXmlGenerator.GenerateSoap(xDoc.ToString(), connection.uf, connection.nfeReceipt, connection.CabReceipt);
                    soap.TipoProcesso = SoapVO.TipoProcessoSoap.Autorizacao;

                    if (xDoc.FindElement("indSinc")?.Value == "1")
                        soap.TipoProcesso = SoapVO.TipoProcessoSoap.AutorizacaoSinc;
                    break;
                case WSKindEnum.NfeReceiptRetPre:
                    soap.Chave = xDoc.FindElement("infNFe")?.FindAttribute("Id")?.Value.RemoveDocumentKeyPrefix();
                    soap.Envelope = soapXmlGenerator.GenerateSoap(xDoc.ToString(), connection.uf, connection.nfeRegress, connection.CabRegress);
                    soap.TipoProcesso = SoapVO.TipoProcessoSoap.RetornoAutorizacao;

                    if (xDoc.FindElement("indSinc")?.Value == "1")
                        soap.TipoProcesso = SoapVO.TipoProcessoSoap.RetornoAutorizacaoSinc;
                    break;
                case WSKindEnum.NfeReceiptRetRts:
                    soap.Chave = xDoc.FindElement("infNFe")?.FindAttribute("Id")?.Value.RemoveDocumentKeyPrefix();
                    soap.Envelope = soapXmlGenerator.GenerateSoap(xDoc.ToString(), connection.uf, connection.nfeReceipt, connection.CabReceipt);
                    soap.TipoProcesso = SoapVO.TipoProcessoSoap.RetornoAutorizacao;

                    if (xDoc.FindElement("indSinc")?.Value == "1")
                        soap.TipoProcesso = SoapVO.TipoProcessoSoap.RetornoAutorizacaoSinc;
                    break;
                case WSKindEnum.NfeConsult:
                    soap.Envelope = soapXmlGenerator.GenerateSoap(xDoc.ToString(), connection.uf, connection.nfeConsultation, connection.CabConsultation);
                    // Here chNFe is read without a null check, so the consult XML passed in must
                    // contain it.
                    soap.Chave = xDoc.FindElement("chNFe").Value.RemoveDocumentKeyPrefix();
                    soap.TipoProcesso = SoapVO.TipoProcessoSoap.Consulta;
                    break;
                case WSKindEnum.NfeNullify:
                    soap.Envelope = soapXmlGenerator.GenerateSoap(xDoc.ToString(), connection.uf, connection.nfeNullify, connection.CabNullify);
                    soap.Chave = xDoc.FindElement("infInut")?.FindAttribute("Id")?.Value.RemoveDocumentKeyPrefix();
                    soap.TipoProcesso = SoapVO.TipoProcessoSoap.Inutilizacao;
                    break;
                case WSKindEnum.NfeRegisterConsult:
                    break;
                case WSKindEnum.NfeStatus:
                    break;
                case WSKindEnum.NfeEvent:
                    soap.Envelope = soapXmlGenerator.GenerateSoap(xDoc.ToString(), connection.uf, connection.NFeEvents, connection.CabEvents);
                    // The event key is the chNFe child of infEvento, or null when either is
                    // missing.
                    soap.Chave = xDoc.FindElement("infEvento")?.FindChild("chNFe")?.Value.RemoveDocumentKeyPrefix();
                    soap.TipoProcesso = SoapVO.TipoProcessoSoap.Evento;
                    break;
                case WSKindEnum.InutilizacaoNFe:
                    break;
                case WSKindEnum.SupportAutXml:
                    break;
                case WSKindEnum.NfeDFeConsult:
                    soap.Envelope = soapXmlGenerator.GenerateSoap(xDoc.ToString(), connection.uf, connection.NFeDFeConsultation, connection.CabDFeConsultation);
                    soap.Chave = xDoc.FindElement("infNFe")?.FindAttribute("Id")?.Value.RemoveDocumentKeyPrefix();
                    soap.TipoProcesso = SoapVO.TipoProcessoSoap.DFe;
                    break;
                case WSKindEnum.NfeRecopi:
                    break;
                case WSKindEnum.CheckoutSend:
                    soap.Envelope = soapXmlGenerator.GenerateSoap(xDoc.ToString(), connection.uf, connection.NFeCheckout, connection.CabCheckout);
                    soap.Chave = xDoc.FindElement("chNFe")?.Value.RemoveDocumentKeyPrefix();
                    soap.TipoProcesso = SoapVO.TipoProcessoSoap.RegistroSaida;
                    break;
                case WSKindEnum.CancelCheckout:
                    soap.Envelope = soapXmlGenerator.GenerateSoap(xDoc.ToString(), connection.uf, connection.NFeCancelCheckout, connection.CabCancelCheckout);
                    soap.Chave = xDoc.FindElement("chNFe")?.Value.RemoveDocumentKeyPrefix();
                    soap.TipoProcesso = SoapVO.TipoProcessoSoap.CancRegistroSaida;
                    break;
                case WSKindEnum.NfeCancel:
                    break;
                default:
                    break;
            }

            _log.DebugFormat("Fim criação objeto SOAP");
            return soap;
        }

        public static string GenerateSoapXml(XDocument xDoc, List<ConsultItemVO> consultItems, bool automaticEvent)
        {
            // Writes a document with root XML containing one Item per automatic event (when
            // automaticEvent is set), then one Item per consult item, and returns it as a string.
            var xml = string.Empty;
            {
                var mem = new System.IO.MemoryStream();
                // The writer uses UTF-8, which writes a byte-order mark; the StreamReader below
                // detects and skips it, so the string starts at the XML declaration.
                using (var writer = new System.Xml.XmlTextWriter(mem, Encoding.UTF8))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("XML");
                    if (automaticEvent)
                        FillXmlSoapAutomaticEvent(writer, xDoc);
                    foreach (var obj in consultItems)
                    {
                        writer.WriteStartElement("Item");
                        writer.WriteElementString("chave", obj.Key?.RemoveDocumentKeyPrefix());
                        // contingencia is "false" for a null key or when the character at index 34
                        // of the prefix-stripped key is "1", and "true" otherwise; a stripped key
                        // shorter than 35 characters throws.
                        writer.WriteElementString("contingencia", obj.Key == null ? "false" : obj.Key.RemoveDocumentKeyPrefix()?.Substring(34, 1) == "1" ? "false" : "true");
                        // A null event code is written as "0".
                        writer.WriteElementString("evento", obj.TpEvent == null ? "0" : obj.TpEvent);
                        // The rangeInutilizacao flag is written as the strings "true" or "false".
                        writer.WriteElementString("rangeInutilizacao", obj.RangeNullify ? "true" : "false");
                        writer.WriteElementString("identificador", obj.Identifier);
                        writer.WriteElementString("nomeArquivo", obj.FileName);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    writer.Flush();
                    writer.Flush();
                    var sr = new System.IO.StreamReader(mem, System.Text.Encoding.UTF8, true);
                    // The rewind is required: after writing, the stream position is at the end,
                    // and reading from there would return an empty string.
                    mem.Seek(0, System.IO.SeekOrigin.Begin);
                    xml += sr.ReadToEnd();
                }
            }
            return xml;
        }

        private static void SaveException(SoapVO soap, Exception ex)
        {
            // Classifies a failed call by its message: the exact text "WebService retornou nulo."
            // marks a return failure, with the message stored in Retorno.
            if (ex.Message.Contains("WebService retornou nulo."))
            {
                _log.DebugFormat("Retorno nulo do WS, SOAP de falha no retorno");
                soap.Retorno = ex.Message;
                soap.Status = SoapVO.StatusSoap.FalhaRetorno;
            }
            else
            {
                // Any other exception marks a send failure and replaces the Envelope with the
                // exception message.
                _log.DebugFormat("Retorno de falha, SOAP de falha envio");
                soap.Envelope = ex.Message;
                soap.Status = SoapVO.StatusSoap.FalhaEnvio;
            }
            // The record is stored in both cases.
            processService.AddSoap(soap);
            _log.DebugFormat("Adicionado mensagens de SOAP");
        }

        private static List<ConsultItemVO> GetConsultItens(List<IProcessor> processors)
        {
            // Builds one ConsultItemVO per processor from its eXml; a processor whose eXml does
            // not parse throws and aborts the whole list.
            var consultItems = new List<ConsultItemVO>();

            foreach (var processor in processors)
            {
                var xDoc = XDocument.Parse(processor.ProcessorData.eXml);

                var tpEvento = string.Empty;

                // regSaida and cancRegSaida documents get fixed event codes; any other document
                // uses its tpEvento element, or null when absent, which GenerateSoapXml later
                // writes as "0".
                if (xDoc.ContainsElement("regSaida"))
                    tpEvento = "700700";
                else if (xDoc.ContainsElement("cancRegSaida"))
                    tpEvento = "700710";
                else
                    tpEvento = xDoc.FindElement("tpEvento")?.Value;

                var consultItem = new ConsultItemVO
                {
                    Key = processor.ProcessorData.DocumentKey,
                    Identifier = processor.ProcessorData.Tracking,
                    FileName = processor.ProcessorData.FileName,
                    TpEvent = tpEvento
                };

                consultItems.Add(consultItem);
            }

            return consultItems;
        }

        private static void FillXmlSoapAutomaticEvent(System.Xml.XmlTextWriter writer, XDocument xDoc)
        {
            // Adds one Item per infEvento in the document, with a new GUID as identifier and the
            // key plus "_canc-aut.xml" as file name; unlike consult items, no rangeInutilizacao
            // element is written.
            var infEvents = xDoc.FindElements("infEvento");
            foreach (var infEvent in infEvents)
            {
                var chNFe = infEvent.FindChild("chNFe")?.Value.RemoveDocumentKeyPrefix();
                writer.WriteStartElement("Item");
                writer.WriteElementString("chave", chNFe);
                // Same contingency rule as in GenerateSoapXml: "1" at index 34 gives "false"; a
                // null key gives "true", since null does not equal "1".
                writer.WriteElementString("contingencia", chNFe?.Substring(34, 1) == "1" ? "false" : "true");
                // Only the digits of tpEvento are kept.
                writer.WriteElementString("evento", infEvent.FindChild("tpEvento")?.Value.OnlyNumerics());
                writer.WriteElementString("identificador", Convert.ToString(Guid.NewGuid()));
                writer.WriteElementString("nomeArquivo", chNFe + "_canc-aut.xml");
                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
