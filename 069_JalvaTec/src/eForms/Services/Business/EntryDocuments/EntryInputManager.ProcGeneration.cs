/*
 * Builds the authorized "proc" XML for NFe, CTe and CTeOS entry files by consulting each
 * document's status, and records files that fail processing as invalid entries. Each Generated
 * method first picks an outgoing connection. Depending on UseEformsDocSearch, it then either
 * queues a consultation in DocSearch and polls for the answer, or calls the consultation web
 * service directly. A cStat of 100 or 150 makes it replace currentFile.XmlContent with the B2B XML
 * and set ProcGenerated. SaveInvalidEmail and SaveInvalidFile write the raw input under a dated
 * folder chosen by GetInvalidPath, then call SaveInvalidTab, which reads the emitter and recipient
 * CNPJs from the XML and inserts the invalid-entry record; the CNPJ helpers parse the XML with
 * namespaces removed and return null rather than throw.
 */
using JalvaTec.eForms.Remoting;
using TORRELIO.Space.Base.Domain;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.EPrint.Core;
using JalvaTec.eForms.GoogleMail;
using JalvaTec.eForms.SEFAZ.WebReferences;
using JalvaTec.eForms.SEFAZ.WebReferences.Enum;
using JalvaTec.eForms.SEFAZ.WebReferences.VO;
using JalvaTec.eForms.EntryDocuments;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eFormsMessages;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using JalvaTec.Services.Business;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System.Net.Http;
using Exception = System.Exception;
using System.Runtime.Remoting.Messaging;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public partial class EntryInputManager
    { //Classe responsável por todo o gerenciamento de documentos de entrada
        #region   Metodos privados

        #region ProcNFe

        /// <summary>
        /// Gera o procNFe (XMl com a NFe autorizada e assinada)
        /// </summary>
        /// <param name="currentFile"></param>
        /// <returns></returns>
        private bool GeneratedProcNFe(FileItem currentFile)
        {
            // Every exception in this method is caught below, logged, and turned into a false
            // result. Only a missing connection sets RejectReason, so the other failure paths
            // leave that property as it was.
            try
            {
                //consultando a nota na SEFAZ desse evento para 
                //consultar documento pela chave para montar o procNFe

                ConfigWebServicesVO configWebservicesVO = new ConfigWebServicesVO();

                // When no connection is found, the log below reports the file's version, tpAmb, UF
                // and tpEmis, and a null result rejects the file with ConnectionNotFound.
                NfeConnectionVO connectionVO = GetNFeConnection(currentFile);

                // strReq holds the value AddRequest returns and GetResponse takes, and strRes
                // holds the consultation response. Both start empty so the emptiness checks below
                // can detect a failed insert or an unanswered request.
                string strReq = string.Empty;
                string strRes = string.Empty;

                if (connectionVO == null)
                {
                    currentFile.RejectReason = RejectMessages.ConnectionNotFound;
                    _log.DebugFormat("Não foi possível localizar uma conexão de saída cadastrada com os seguintes dados: versão {0}, tpAmb {1}, UF {2} e tpEmis {3}", currentFile.Version, currentFile.tpAmb, currentFile.UF, currentFile.tpEmis);
                    return false;
                }

                // With DocSearch enabled the consultation is queued and polled; otherwise the web
                // service is called directly in the else branch. Both paths end at the same cStat
                // check.
                if (GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                {
                    // The consultation parameters, including the job's certificate name and the
                    // connection's consultation URL and header versions, are serialized and handed
                    // to DocSearch with the request.
                    WSParams wsParams = WSNFeManager.GetWSParams(JalvaTec.eForms.SEFAZ.WebReferences.Enum.WSKindEnum.Consulta, connectionVO, connectionVO.uf, connectionVO.nfeConsultation, connectionVO.CabConsultation, currentFile.Job.CertName, string.Empty, connectionVO.CabReceipt);

                    string paramsJson = wsParams.Serialize();

                    _log.DebugFormat("Gerando ProcNFe. Inserindo solicitação ao DocSearch referente a chave {0}", currentFile.AcessKey);
                    // DocSearch answers from a shared queue after its own web service call, which may
                    // take up to three minutes, so the wait allows ten web service timeouts.
                    DateTime limiteNFe = DateTime.Now.AddMilliseconds(10 * GeneralSettings.Instance.WSTimeOut);
                    // A failure to reach DocSearch is only logged. strReq then stays empty, and
                    // the check after this block ends the method with false.
                    try
                    {
                        // The payload is the consSitNFe node of the consultation XML built for the
                        // file's access key, queued under the connection's UF and the file's CNPJ.
                        strReq = DocSearchManager.Instance.DocSearch.AddRequest(connectionVO.uf,
                                    currentFile.Cnpj,
                                    paramsJson,
                                    HelperXml.GetXmlNode(HelperXml.CreateXmlConsult(connectionVO, currentFile.AcessKey),
                                                        "consSitNFe").OuterXml);
                    }
                    catch
                    {
                        _log.Debug(MessageFactory.Geral.GetMessage(Messages.DocSearchUnavailalble.GetHashCode()));
                    }


                    // An empty request value means nothing was queued, so there is no response to
                    // wait for. The method returns false without setting RejectReason.
                    if (string.IsNullOrEmpty(strReq))
                    {
                        _log.DebugFormat("O Entry Documents não conseguiu inserir a solicitação no DocSearch referente a chave {0}. Ocorreu um erro interno no DocSearch", currentFile.AcessKey);
                        return false;
                    }

                    // Polls about once per second until a non-empty response arrives or the
                    // deadline passes. For example, with WSTimeOut at 30000 ms the deadline is
                    // 300000 ms away, which allows at most about 300 attempts. Errors from
                    // GetResponse are logged and the loop keeps going. After a timeout strRes is
                    // still empty and fails the cStat check below.
                    do
                    {
                        try
                        {
                            strRes = DocSearchManager.Instance.DocSearch.GetResponse(strReq);
                        }
                        catch
                        {
                            _log.Debug(MessageFactory.Geral.GetMessage(Messages.DocSearchUnavailalble.GetHashCode()));
                        }

                        // The sleep happens only when no answer came, so a response ends the loop
                        // without an extra wait.
                        if (string.IsNullOrEmpty(strRes)) System.Threading.Thread.Sleep(1000);

                    } while (string.IsNullOrEmpty(strRes) && DateTime.Now < limiteNFe);
                }
                else
                {
                    configWebservicesVO.DescWebService = connectionVO.nfeConsultation;
                    configWebservicesVO.VersionCab = connectionVO.CabConsultation;


                    _log.DebugFormat("Consultando documento {0} na SEFAZ para tentativa de montar o procNFe", currentFile.AcessKey);
                    // The direct call sends the consultation XML built for this access key,
                    // together with the job's certificate name, the connection's UF and its
                    // contingency flag. Its response goes through the same cStat check as a
                    // DocSearch answer.
                    strRes = WSNFeManager.CallConsult(connectionVO, currentFile.Job.CertName, connectionVO.uf, HelperXml.CreateXmlConsult(connectionVO, currentFile.AcessKey), connectionVO.IsContingency);
                }

                // A response must pass TagIsValid for cStat before its status is read. Otherwise
                // the method logs below and returns false.
                if (HelperXml.TagIsValid(strRes, "cStat"))
                {
                    Oblato.Parser.XmlManipulation parser = new Oblato.Parser.XmlManipulation();
                    string cStat = parser.TagSeekWithAttribute(strRes, "cStat");
                    // Only a cStat of 100 or 150 produces the proc file. Any other status falls
                    // through to the log below and a false result.
                    if (cStat.IsIn("100", "150"))
                    {
                        //salvando o documento como procNFe para ir p B2B
                        currentFile.XmlContent = B2BHelper.GetXmlB2B(currentFile.XmlContent,
                            HelperXml.GetRetReceptionPattern(strRes),
                            currentFile.Job.id, false);
                        // ProcGenerated marks that XmlContent was replaced by the B2B XML, built
                        // from the original content and the return pattern of this response.
                        currentFile.ProcGenerated = true;
                        return true;
                    }
                }

                _log.DebugFormat("Não foi possível montar o arquivo procNFe para o documento {0}", currentFile.AcessKey);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro consultando documento {0} na SEFAZ. Detalhes: {1}", currentFile.AcessKey, HelperXml.FormatExceptionMsg(ex));
            }
            // Reached after any failure: an unaccepted cStat, an unanswered DocSearch request, or
            // a caught exception.
            return false;
        }

        #endregion
        #region Gera ProcCTe 2.00

        /// <summary>
        /// Gera o procCTe (XMl com a CTe autorizada e assinada)
        /// </summary>
        /// <param name="currentFile"></param>
        /// <returns></returns>
        private bool GeneratedProcCTe(FileItem currentFile)
        {
            // Follows the same flow as GeneratedProcNFe, but uses the CTe connection and the
            // consSitCTe consultation. Exceptions are logged and give false.
            try
            {
                //BuscandoDescricao e versão da conexao no banco
                ConfigWebServicesVO configWebservicesVO = new ConfigWebServicesVO();

                //configurando o CTeConnection
                CteConnectionVO connectionVO = this.getCTeConnection(currentFile);

                string strReq = string.Empty;
                string strRes = string.Empty;

                if (connectionVO == null)
                {
                    currentFile.RejectReason = RejectMessages.ConnectionNotFound;
                    _log.DebugFormat("Não foi possível localizar uma conexão de saída cadastrada com os seguintes dados: versão {0}, tpAmb {1}, UF {2} e tpEmis {3}", currentFile.Version, currentFile.tpAmb, currentFile.UF, currentFile.tpEmis);
                    return false;
                }

                if (GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                {
                    // Unlike the NFe path, DocSearch here receives the value
                    // GetWsRecepEventoSynchronous builds from the job's certificate and the
                    // connection, instead of serialized WSParams. The payload is still the
                    // consSitCTe node built for the access key.
                    var wsRecepEvento = WSCTeManager.GetWsRecepEventoSynchronous(currentFile.Job.CertName, connectionVO);

                    _log.DebugFormat("Gerando ProcCTe. Inserindo solicitação ao DocSearch referente a chave {0}", currentFile.AcessKey);
                    // The deadline follows the same ten-timeouts rule as the NFe path.
                    DateTime limiteCTe = DateTime.Now.AddMilliseconds(10 * GeneralSettings.Instance.WSTimeOut);
                    try
                    {
                        strReq = DocSearchManager.Instance.DocSearch.AddRequest(connectionVO.uf,
                                    currentFile.Cnpj,
                                    wsRecepEvento,
                                    HelperXml.GetXmlNode(HelperXml.CreateXmlConsultCTe(connectionVO, currentFile.AcessKey),
                                                        "consSitCTe").OuterXml);
                    }
                    catch
                    {
                        _log.Debug(MessageFactory.Geral.GetMessage(Messages.DocSearchUnavailalble.GetHashCode()));
                    }


                    // As in the NFe path, a failed insert returns false at once without a
                    // RejectReason.
                    if (string.IsNullOrEmpty(strReq))
                    {
                        _log.DebugFormat("O Entry Documents não conseguiu inserir a solicitação no DocSearch referente a chave {0}. Ocorreu um erro interno no DocSearch", currentFile.AcessKey);
                        return false;
                    }

                    // Somente le a resposta quando terminar o processamento do DocSearch
                    do
                    {
                        try
                        {
                            // Errors from GetResponse are logged and the loop retries until a
                            // response arrives or the deadline passes.
                            strRes = DocSearchManager.Instance.DocSearch.GetResponse(strReq);
                        }
                        catch
                        {
                            _log.Debug(MessageFactory.Geral.GetMessage(Messages.DocSearchUnavailalble.GetHashCode()));
                        }

                        if (string.IsNullOrEmpty(strRes)) System.Threading.Thread.Sleep(1000);

                    } while (string.IsNullOrEmpty(strRes) && DateTime.Now < limiteCTe);
                }
                else
                {
                    configWebservicesVO.DescWebService = connectionVO.cteConsultation;
                    configWebservicesVO.VersionCab = connectionVO.CabConsultation;

                    // Header versions starting with "1." go through the CteConsulta web reference
                    // client, configured by hand here. Every other version goes through
                    // WSCTeManager.
                    if (configWebservicesVO.VersionCab.StartsWith("1."))
                    {
                        JalvaTec.eForms.SEFAZ.WebReferences.CTeConsulta.CteConsulta wsCTeConsulta = new JalvaTec.eForms.SEFAZ.WebReferences.CTeConsulta.CteConsulta();

                        wsCTeConsulta.Url = configWebservicesVO.DescWebService;
                        wsCTeConsulta.Timeout = GeneralSettings.Instance.WSTimeOut;
                        // ServicePointManager settings are process-wide. This callback accepts a
                        // server certificate only when there are no SSL policy errors, and it
                        // applies to every later HTTPS call in the process, not only this one.
                        ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
                        // When RegConfig.Instance.UseSSL3 is set, the process-wide security
                        // protocol is also switched to SSL 3.0.
                        if (RegConfig.Instance.UseSSL3)
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

                        if (wsCTeConsulta.Url.IndexOf("https://") != -1)
                            wsCTeConsulta.ClientCertificates.Add(JalvaTec.Security.CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(currentFile.Job.CertName, true));

                        if (ProxyManager.UseProxy)
                        {
                            wsCTeConsulta.Proxy = ProxyManager.Proxy;
                        }

                        // The consSitCTe node is sent, and the OuterXml of the returned node
                        // becomes strRes for the cStat check.
                        strRes = wsCTeConsulta.cteConsultaCT(HelperXml.GetXmlNode(HelperXml.CreateXmlConsultCTe(connectionVO, currentFile.AcessKey), "consSitCTe")).OuterXml;
                    }
                    else
                    {
                        // UF is taken from the access key after its prefix is removed, and the
                        // synchronous consultation client is built for that UF rather than for the
                        // connection's uf.
                        string UF = WSCTeManager.GetUFFromDocumentKey(currentFile.AcessKey.RemoveDocumentKeyPrefix());

                        var wsConsulta = WSCTeManager.GetWsConsultaSynchronous(connectionVO, currentFile.Job.CertName, UF);

                        _log.DebugFormat("Consultando documento {0} na SEFAZ para tentativa de montar o procNFe", currentFile.AcessKey);
                        // ReturnConsultAndGenerateCTe returns the response text that the cStat
                        // check below reads.
                        strRes = WSCTeManager.ReturnConsultAndGenerateCTe<object>(wsConsulta, currentFile.AcessKey.RemoveDocumentKeyPrefix(), connectionVO);

                    }
                }

                // Uses the same success rule as the NFe path: cStat 100 or 150 replaces XmlContent
                // and sets ProcGenerated.
                if (HelperXml.TagIsValid(strRes, "cStat"))
                {
                    Oblato.Parser.XmlManipulation parser = new Oblato.Parser.XmlManipulation();
                    string cStat = parser.TagSeekWithAttribute(strRes, "cStat");
                    if (cStat.IsIn("100", "150"))
                    {
                        //salvando o documento como procCTe para ir p B2B
                        currentFile.XmlContent = B2BHelper.GetXmlB2B(currentFile.XmlContent,
                            HelperXml.GetRetReceptionPattern(strRes),
                            currentFile.Job.id, false);

                        currentFile.ProcGenerated = true;
                        return true;
                    }
                }

                _log.DebugFormat("Não foi possível montar o arquivo procCTe para o documento {0}", currentFile.AcessKey);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro consultando documento {0} na SEFAZ. Detalhes: {1}", currentFile.AcessKey, HelperXml.FormatExceptionMsg(ex));
            }
            return false;
        }

        #endregion

        #region Gera ProcCTeOS

        /// <summary>
        /// Gera o procCTeOS (XMl com a CTeOS autorizada e assinada)
        /// </summary>
        /// <param name="currentFile"></param>
        /// <returns></returns>
        private bool GeneratedProcCTeOS(FileItem currentFile)
        {
            // Identical to GeneratedProcCTe, including the CTe connection and consultation XML,
            // except for its log text and the extra error record in the catch block.
            try
            {
                //BuscandoDescricao e versão da conexao no banco
                ConfigWebServicesVO configWebservicesVO = new ConfigWebServicesVO();

                //configurando o CTeConnection
                CteConnectionVO connectionVO = this.getCTeConnection(currentFile);

                string strReq = string.Empty;
                string strRes = string.Empty;

                if (connectionVO == null)
                {
                    currentFile.RejectReason = RejectMessages.ConnectionNotFound;
                    _log.DebugFormat("Não foi possível localizar uma conexão de saída cadastrada com os seguintes dados: versão {0}, tpAmb {1}, UF {2} e tpEmis {3}", currentFile.Version, currentFile.tpAmb, currentFile.UF, currentFile.tpEmis);
                    return false;
                }

                if (GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                {
                    var wsRecepEvento = WSCTeManager.GetWsRecepEventoSynchronous(currentFile.Job.CertName, connectionVO);

                    _log.DebugFormat("Gerando ProcCTeOS. Inserindo solicitação ao DocSearch referente a chave {0}", currentFile.AcessKey);
                    // Same ten-timeouts deadline as the NFe and CTe paths.
                    DateTime limiteCTeOS = DateTime.Now.AddMilliseconds(10 * GeneralSettings.Instance.WSTimeOut);
                    try
                    {
                        strReq = DocSearchManager.Instance.DocSearch.AddRequest(connectionVO.uf,
                                    currentFile.Cnpj,
                                    wsRecepEvento,
                                    HelperXml.GetXmlNode(HelperXml.CreateXmlConsultCTe(connectionVO, currentFile.AcessKey),
                                                        "consSitCTe").OuterXml);
                    }
                    catch
                    {
                        _log.Debug(MessageFactory.Geral.GetMessage(Messages.DocSearchUnavailalble.GetHashCode()));
                    }


                    if (string.IsNullOrEmpty(strReq))
                    {
                        _log.DebugFormat("O Entry Documents não conseguiu inserir a solicitação no DocSearch referente a chave {0}. Ocorreu um erro interno no DocSearch", currentFile.AcessKey);
                        return false;
                    }

                    // Somente le a resposta quando terminar o processamento do DocSearch
                    do
                    {
                        try
                        {
                            strRes = DocSearchManager.Instance.DocSearch.GetResponse(strReq);
                        }
                        catch
                        {
                            _log.Debug(MessageFactory.Geral.GetMessage(Messages.DocSearchUnavailalble.GetHashCode()));
                        }

                        if (string.IsNullOrEmpty(strRes)) System.Threading.Thread.Sleep(1000);

                    } while (string.IsNullOrEmpty(strRes) && DateTime.Now < limiteCTeOS);
                }
                else
                {
                    configWebservicesVO.DescWebService = connectionVO.cteConsultation;
                    configWebservicesVO.VersionCab = connectionVO.CabConsultation;

                    if (configWebservicesVO.VersionCab.StartsWith("1."))
                    {
                        JalvaTec.eForms.SEFAZ.WebReferences.CTeConsulta.CteConsulta wsCTeConsulta = new JalvaTec.eForms.SEFAZ.WebReferences.CTeConsulta.CteConsulta();

                        wsCTeConsulta.Url = configWebservicesVO.DescWebService;
                        wsCTeConsulta.Timeout = GeneralSettings.Instance.WSTimeOut;
                        ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
                        if (RegConfig.Instance.UseSSL3)
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;

                        if (wsCTeConsulta.Url.IndexOf("https://") != -1)
                            wsCTeConsulta.ClientCertificates.Add(JalvaTec.Security.CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(currentFile.Job.CertName, true));

                        if (ProxyManager.UseProxy)
                        {
                            wsCTeConsulta.Proxy = ProxyManager.Proxy;
                        }

                        strRes = wsCTeConsulta.cteConsultaCT(HelperXml.GetXmlNode(HelperXml.CreateXmlConsultCTe(connectionVO, currentFile.AcessKey), "consSitCTe")).OuterXml;
                    }
                    else
                    {
                        string UF = WSCTeManager.GetUFFromDocumentKey(currentFile.AcessKey.RemoveDocumentKeyPrefix());

                        var wsConsulta = WSCTeManager.GetWsConsultaSynchronous(connectionVO, currentFile.Job.CertName, UF);

                        _log.DebugFormat("Consultando documento {0} na SEFAZ para tentativa de montar o procCTeOS", currentFile.AcessKey);
                        strRes = WSCTeManager.ReturnConsultAndGenerateCTe<object>(wsConsulta, currentFile.AcessKey.RemoveDocumentKeyPrefix(), connectionVO);

                    }
                }

                if (HelperXml.TagIsValid(strRes, "cStat"))
                {
                    Oblato.Parser.XmlManipulation parser = new Oblato.Parser.XmlManipulation();
                    string cStat = parser.TagSeekWithAttribute(strRes, "cStat");
                    if (cStat.IsIn("100", "150"))
                    {
                        //salvando o documento como procCTeOS para ir p B2B
                        currentFile.XmlContent = B2BHelper.GetXmlB2B(currentFile.XmlContent,
                            HelperXml.GetRetReceptionPattern(strRes),
                            currentFile.Job.id, false);

                        currentFile.ProcGenerated = true;
                        return true;
                    }
                }

                _log.DebugFormat("Não foi possível montar o arquivo procCTeOS para o documento {0}", currentFile.AcessKey);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro consultando documento {0} na SEFAZ. Detalhes: {1}", currentFile.AcessKey, HelperXml.FormatExceptionMsg(ex));
                // In the central environment an exception is also stored as an
                // ErrorGeneratingProcCTeOS message with status Erro against the file's processId
                // and LogDocID. Other false results do not create this record.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.InsertLogMessage(currentFile.processId, currentFile.LogDocID,Messages.ErrorGeneratingProcCTeOS, StatusMessages.Erro);
            }
            return false;
        }

        #endregion
        #region Salve invalid email

        /// <summary>
        /// Saves the raw bytes of the received email as an invalid entry. Nothing is written when
        /// PathInvalidEntry is not configured. Every exception, including one from an empty
        /// listJobs in GetInvalidPath, is logged and swallowed.
        /// </summary>
        private void SaveInvalidEmail(FileItem currentFile, List<TorrelioEntryJobVO> listJobs)
        {
            try
            {
                if (GeneralSettings.Instance.EntryDocumentsConfig != null && !String.IsNullOrEmpty(GeneralSettings.Instance.EntryDocumentsConfig.PathInvalidEntry))
                {
                    //salvando a entrada inválida
                    string fullPath = GetInvalidPath(currentFile, listJobs);

                    // An existing file at the same path is never overwritten, but SaveInvalidTab
                    // still runs below. The invalid-entry record is therefore inserted whether or
                    // not the file was written.
                    if (!String.IsNullOrEmpty(fullPath) && !File.Exists(fullPath))
                    {
                        _log.DebugFormat("Salvando arquivo inválido: {0}", fullPath);
                        File.WriteAllBytes(fullPath, currentFile.Email.Content);
                    }
                    else
                    {
                        // Also reached when the path is empty, in which case the log shows an
                        // empty name.
                        _log.DebugFormat("Arquivo já se encontra salvo: {0}", fullPath);
                    }

                    SaveInvalidTab(fullPath, currentFile);

                }
                else
                {
                    _log.Error("As Configurações Gerais de Documentos de Entrada não foram preenchidas. A Entrada Inválida não pode ser gravada.");
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro gravando entrada inválida para o documento {0} Detalhes: {1}", currentFile.FileName, HelperXml.FormatExceptionMsg(ex));
            }
        }

        #endregion

        #region SaveInvalidFile

        /// <summary>
        /// Works like SaveInvalidEmail, but writes XmlContent as UTF-8 text instead of the email
        /// bytes.
        /// </summary>
        private void SaveInvalidFile(FileItem currentFile, List<TorrelioEntryJobVO> listJobs)
        {
            try
            {
                // In the central environment, a file whose processId is 0 first gets a Directory
                // process created before the invalid entry is recorded.
                if (currentFile.processId == 0 && GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    CreateEspecificProcess(EntryDocumentsEntryTypeEnum.Directory, currentFile, true);

                if (GeneralSettings.Instance.EntryDocumentsConfig != null && !String.IsNullOrEmpty(GeneralSettings.Instance.EntryDocumentsConfig.PathInvalidEntry))
                {
                    //salvando a entrada inválida
                    string fullPath = GetInvalidPath(currentFile, listJobs);

                    if (!String.IsNullOrEmpty(fullPath) && !File.Exists(fullPath))
                    {
                        _log.DebugFormat("Salvando arquivo inválido: {0}", fullPath);
                        File.WriteAllText(fullPath, currentFile.XmlContent, Encoding.UTF8);
                    }
                    else
                    {
                        _log.DebugFormat("Arquivo já se encontra salvo: {0}", fullPath);
                    }

                    SaveInvalidTab(fullPath, currentFile);

                }
                else
                {
                    _log.Error("As Configurações Gerais de Documentos de Entrada não foram preenchidas. A Entrada Inválida não pode ser gravada.");
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro gravando entrada inválida para o documento {0} Detalhes: {1}", currentFile.FileName, HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Inserts the invalid-entry record for a saved file. The CNPJs come from
        /// GetCNPJEmitDestFromProc and may be null, and the origin email is empty when the file has
        /// no email address. currentFile.Job must be set, since its kind is read for the insert.
        /// </summary>
        private void SaveInvalidTab(string path, FileItem currentFile)
        {
            string cnpjEmit;
            string cnpjDest;
            GetCNPJEmitDestFromProc(out cnpjEmit, out cnpjDest, currentFile);
            string emailOri = currentFile.Email != null && !string.IsNullOrEmpty(currentFile.Email.AddressEmail) ? currentFile.Email.AddressEmail : string.Empty;


            InvalidEntryDocumentVO invalidEntry = BuildInvalidEntry(path, emailOri, currentFile.CorpName, cnpjEmit, cnpjDest, currentFile);
            _docEntryService.InsertInvalidEntry(invalidEntry, currentFile.Job.kind); //chamando o InvalidEntry

        }

        #endregion

        #region Metodos

        /// <summary>
        /// Método que pega o CNPJ do destinatário e CTe buscando pela nota autorizada
        /// </summary>
        /// <param name="cnpjToma"></param>
        /// <param name="currentFile"></param>
        private void GetCNPJTomadorFromProcCTe(out string cnpjToma, FileItem currentFile)
        {
            // Returns the CNPJ of the CTe's service taker. The result is null when the content is
            // not a cteProc, the version fails the listed check, the taker has no CNPJ, or any
            // step of the parse fails.
            try
            {
                XDocument doc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(currentFile.XmlContent));
                cnpjToma = null;

                // A missing versao attribute throws here, and the catch block returns null.
                var versao = doc.Root.Attribute("versao").Value;

                if (currentFile.XmlContent.Contains("cteProc") && versao.Contains("1.04", "2.00", "3.00", "4.00"))
                {
                    var infCteElement = doc.FindElement("CTe").FindChild("infCte");
                    XElement destCTeElement = null;

                    string quem;
                    // Versions 3.00 and 4.00 name the taker group toma3; other versions use
                    // toma03.
                    if (versao.Equals("3.00") || versao.Equals("4.00"))
                    {
                        quem = "toma3";
                    }
                    else
                    {
                        quem = "toma03";
                    }
                    // When the group is present, its toma code selects the element that holds the
                    // taker: 0 rem, 1 exped, 2 receb, 3 dest. For example, toma 2 reads the CNPJ
                    // under receb. Any other code leaves destCTeElement null and the result null.
                    // A non-numeric code throws and is caught.
                    if (infCteElement.FindChild("ide").ContainsChild(quem))
                    {
                        int tomaI = Convert.ToInt32(infCteElement.FindChild("ide").FindChild(quem).FindChild("toma").Value);
                        switch (tomaI)
                        {
                            case 0:
                                {
                                    destCTeElement = infCteElement.FindChild("rem");
                                    break;
                                }
                            case 1:
                                {
                                    destCTeElement = infCteElement.FindChild("exped");
                                    break;
                                }
                            case 2:
                                {
                                    destCTeElement = infCteElement.FindChild("receb");
                                    break;
                                }
                            case 3:
                                {
                                    destCTeElement = infCteElement.FindChild("dest");
                                    break;
                                }
                        }
                    }
                    else
                    {
                        // Without the toma3 or toma03 group, the taker is read from toma4 inside
                        // ide.
                        destCTeElement = infCteElement.FindChild("ide").FindChild("toma4");
                    }
                    // A taker element without a CNPJ child yields null.
                    cnpjToma = destCTeElement != null && destCTeElement.ContainsChild("CNPJ") ? destCTeElement.FindChild("CNPJ").Value : null;
                }
            }
            catch
            {
                cnpjToma = null;
            }
        }

        /// <summary>
        /// CTeOS carries the taker directly in infCte/toma, so no code lookup is needed. Content
        /// without cteOSProc gives null.
        /// </summary>
        private void GetCNPJTomadorFromProcCTeOS(out string cnpjToma, FileItem currentFile)
        {
            try
            {
                XDocument doc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(currentFile.XmlContent));
                cnpjToma = null;

                if (currentFile.XmlContent.Contains("cteOSProc"))
                {
                    var infOSCteElement = doc.FindElement("CTeOS").FindChild("infCte");

                    var tomaElement = infOSCteElement.FindChild("toma");

                    cnpjToma = tomaElement != null && tomaElement.ContainsChild("CNPJ") ? tomaElement.FindChild("CNPJ").Value : null;
                }
            }
            catch
            {
                cnpjToma = null;
            }
        }

        /// <summary>
        /// Works like the CTeOS variant for content containing cteSimpProc, reading
        /// CTeSimp/infCte/toma.
        /// </summary>
        private void GetCNPJTomadorFromProcCTeSimp(out string cnpjToma, FileItem currentFile)
        {
            try
            {
                XDocument doc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(currentFile.XmlContent));
                cnpjToma = null;

                if (currentFile.XmlContent.Contains("cteSimpProc"))
                {
                    var infSimpCteElement = doc.FindElement("CTeSimp").FindChild("infCte");

                    var tomaElement = infSimpCteElement.FindChild("toma");

                    cnpjToma = tomaElement != null && tomaElement.ContainsChild("CNPJ") ? tomaElement.FindChild("CNPJ").Value : null;
                }
            }
            catch
            {
                cnpjToma = null;
            }
        }

        /// <summary>
        /// Método que pega o CNPJ do emitente e destinatário da NFe contida no procnota
        /// </summary>
        /// <param name="currentFile"></param>
        private void GetCNPJEmitDestFromProc(out string cnpjEmit, out string cnpjDest, FileItem currentFile)
        {
            // Checks the content markers in the order nfeProc, cteSimpProc, cteProc, cteOSProc and
            // uses the first one found. Content with none of them leaves both elements null, so
            // both CNPJs come out null.
            try
            {
                XDocument doc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(currentFile.XmlContent));
                XElement emitElement = null;
                XElement destElement = null;

                // For an NFe the recipient is the dest element; a dest without a CNPJ child gives
                // null.
                if (currentFile.XmlContent.Contains("nfeProc"))
                {
                    var infNFeElement = doc.FindElement("NFe").FindChild("infNFe");
                    emitElement = infNFeElement.FindChild("emit");
                    destElement = infNFeElement.FindChild("dest");
                }
                else if (currentFile.XmlContent.Contains("cteSimpProc"))
                {
                    var infCTeSimpElement = doc.FindElement("CTeSimp").FindChild("infCte");
                    emitElement = infCTeSimpElement.FindChild("emit");
                    var tomaElement = infCTeSimpElement.FindChild("toma");

                    if (tomaElement != null)
                        destElement = tomaElement;
                }
                else if (currentFile.XmlContent.Contains("cteProc"))
                {
                    // For a full CTe the recipient is the taker. It is picked with the same
                    // toma3/toma03 code table as GetCNPJTomadorFromProcCTe, but without that
                    // method's version filter.
                    var versao = doc.Root.Attribute("versao").Value;
                    var infCteElement = doc.FindElement("CTe").FindChild("infCte");
                    emitElement = infCteElement.FindChild("emit");

                    string quem;
                    if (versao.Equals("3.00") || versao.Equals("4.00"))
                    {
                        quem = "toma3";
                    }
                    else
                    {
                        quem = "toma03";
                    }
                    if (infCteElement.FindChild("ide").ContainsChild(quem))
                    {
                        int tomaI = Convert.ToInt32(infCteElement.FindChild("ide").FindChild(quem).FindChild("toma").Value);
                        switch (tomaI)
                        {
                            case 0:
                                {
                                    destElement = infCteElement.FindChild("rem");
                                    break;
                                }
                            case 1:
                                {
                                    destElement = infCteElement.FindChild("exped");
                                    break;
                                }
                            case 2:
                                {
                                    destElement = infCteElement.FindChild("receb");
                                    break;
                                }
                            case 3:
                                {
                                    destElement = infCteElement.FindChild("dest");
                                    break;
                                }
                        }
                    }
                    else
                    {
                        destElement = infCteElement.FindChild("ide").FindChild("toma4");
                    }
                }
                else if (currentFile.XmlContent.Contains("cteOSProc"))
                {
                    var versao = doc.Root.Attribute("versao").Value;
                    var infCteElement = doc.FindElement("CTeOS").FindChild("infCte");
                    emitElement = infCteElement.FindChild("emit");

                    var tomaElement = infCteElement.FindChild("toma");

                    if (tomaElement != null)
                        destElement = tomaElement;
                }
                // Each result is null when its element is missing or has no CNPJ child. A failure
                // anywhere in the parse sets both to null in the catch block.
                cnpjEmit = emitElement != null && emitElement.ContainsChild("CNPJ") ? emitElement.FindChild("CNPJ").Value : null;
                cnpjDest = destElement != null && destElement.ContainsChild("CNPJ") ? destElement.FindChild("CNPJ").Value : null;
            }
            catch
            {
                cnpjEmit = null;
                cnpjDest = null;
            }
        }

        /// <summary>
        /// Builds the target path under PathInvalidEntry, grouped by the first job's name, by
        /// duplicate or invalid kind, and by the current year, month and day, creating folders as
        /// needed. listJobs must hold at least one job, because an empty list throws.
        /// </summary>
        private string GetInvalidPath(FileItem currentFile, List<TorrelioEntryJobVO> listJobs)
        {
            // Diretorio = configuração geral, nome do job, Documentos inválidos ou Documentos duplicados, Ano, Mês, Dia
            string invalidDir = currentFile.InvalidType == InvalidTypeEnum.Duplicated ? "Documentos duplicados" : "Documentos inválidos";
            // Month and day are written without zero padding, so month 3 and day 5 end the folder
            // as \3\5.
            string dirFinal = GeneralSettings.Instance.EntryDocumentsConfig.PathInvalidEntry + "\\" + listJobs[0].jobName + "\\" +
                invalidDir + "\\" + DateTime.Now.Year.ToString() + "\\" +
                DateTime.Now.Month.ToString() + "\\" +
                DateTime.Now.Day.ToString();

            if (!Directory.Exists(dirFinal))
            {
                Directory.CreateDirectory(dirFinal);
            }

            // The base name is the input file name without its extension; for example, "nota.xml"
            // becomes "nota".
            FileInfo nomeArquivo = new FileInfo(currentFile.FileName);
            string nomeFinal = nomeArquivo.Name;
            string extensao = nomeArquivo.Extension;

            if (!String.IsNullOrEmpty(extensao))
                nomeFinal = nomeFinal.Trim().Replace(extensao, "");

            string fullPath = dirFinal;

            //Caso seja email
            if ((int)currentFile.Origin == (int)OriginKindEnum.Email && !nomeFinal.Contains("_email"))
            {
                //Convertendo a data
                string emailDate = String.Empty;
                // For email input whose name does not already contain _email, the name becomes the
                // receive date plus the subject. A DataReceive value that cannot be converted
                // falls back to the current time, in the same dd-MM-yyyy_HH-mm-ss form.
                try
                {
                    emailDate = Convert.ToDateTime(currentFile.Email.DataReceive).ToString("dd-MM-yyyy_HH-mm-ss");
                }
                catch
                {
                    emailDate = DateTime.Now.ToString("dd-MM-yyyy_HH-mm-ss");
                }

                //Montando nome do arquivo
                if (!String.IsNullOrEmpty(currentFile.Email.Subject))
                    nomeFinal = emailDate + "_" + currentFile.Email.Subject.Replace(".", "");

                // Colons and slashes become dashes before the remaining invalid file-name
                // characters are removed. With no subject, the original base name is kept but
                // still gets the .eml extension.
                nomeFinal = nomeFinal.Replace(":", "-").Replace("/", "-");
                nomeFinal = HelperXml.RemoveSpecialCaractersInvalidFileName(nomeFinal);
                extensao = ".eml";

            }

            // When the length test against 260 characters fails, the name is shortened by trimming
            // the email subject. The excess over 255 characters is cut from the subject, and the
            // original base name is appended after a dash. For example, an untrimmed path of 275
            // characters with a 100-character subject keeps 80 subject characters. Math.Max stops
            // the kept length going below zero, so a file with no email subject becomes just "-"
            // plus its base name.
            if ((fullPath + "\\" + nomeFinal + "." + extensao).Length > 260)
            {

                string assunto = currentFile.Email != null && !String.IsNullOrEmpty(currentFile.Email.Subject) ? currentFile.Email.Subject.Replace(".", "") : String.Empty;
                string nomeNovo = "\\" + assunto.Substring(0, Math.Max(0, assunto.Length - ((fullPath + "\\" + nomeFinal + extensao).Length - 255))) + "-" + nomeArquivo.Name.Trim().Replace(nomeArquivo.Extension, "");
                nomeNovo = HelperXml.RemoveSpecialCaractersInvalidFileName(nomeNovo);
                // The shortened name already starts with a backslash, so it is appended to the
                // folder without another separator.
                return fullPath + nomeNovo + extensao;
            }
            else
                return fullPath + "\\" + nomeFinal + extensao;
        }
        #endregion

        #endregion
    }

}
