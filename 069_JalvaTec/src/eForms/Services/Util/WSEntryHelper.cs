/*
 * Picks the outbound web-service connection for an incoming NF-e, CT-e, CT-e OS or MDF-e document,
 * queries the document's status through it, and turns the reply XML into a RetConsult. The
 * connection getters read the two-digit issue year from the document key and the emission type
 * (tpEmis) from the processor. From these they choose a job-level contingency connection, a global
 * contingency connection from GeneralSettings, or a lookup by UF, version and ambient; an NF-e
 * model 55 without emit/IE is routed to SVRS first. GetRetConsult and GetRetConsultCTe either poll
 * DocSearch, when it is enabled, or call the web service directly after a certificate check. Both
 * store the raw reply in processor.RetConsultXml and copy cStat, digVal, nProt, dhRecbto and
 * xMotivo into the result. GetRetConsultWithSVRSFallback repeats a non-final NF-e query on SVRS,
 * and the DocSearch protocol is persisted per process through the shared static processService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Oblato.Parser;
using log4net;
using JalvaTec.Services.Business;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.eForms.Services.Business.Processor;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.User;
using JalvaTec.eForms.VO;
using eFormsMessages = JalvaTec.eFormsMessages;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.SOAP;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using mtWS = JalvaTec.eForms.gov.MT;
using Consultar = TORRELIO.Certificado.Sdk.Consulta;
using Gerenciar = TORRELIO.Certificado.Sdk.Gerenciamento;
using JalvaTecProtheus = JalvaTec.eForms.Protheus.Service;
using TORRELIO.Certificado.Sdk.Consulta;
using CteConnectionVO = JalvaTec.Services.Business.OutputConnection.CteConnectionVO;


namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// Static helper with no instance state; every member is static and shares only the
    /// processService field below.
    /// </summary>
    public class WSEntryHelper
    {
        /// <summary>
        /// Resolved once from the service factory when the class is first used; the shown code uses
        /// it only to persist the DocSearch protocol of a process.
        /// </summary>
        static IProcessService processService = (IProcessService)JalvaTec.Services.Manager.ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Process);

        /// <summary>
        /// Answers by membership in the SendManager cStat lists: the NF-e list when isNFe is true,
        /// otherwise the CT-e list.
        /// </summary>
        public static bool ToleratedError(int cStat, bool isNFe)
        {
            if (isNFe)
                return SendManager.cStats.Contains(cStat);
            else
                return SendManager.cStatsCTe.Contains(cStat);
        }

        /// <summary>
        /// função que retorna a conexão de saída
        /// </summary>
        public static NfeConnectionVO GetNFeConnection(string tpEmis, string version, int ufCode, int ambType, EntryProcessorVO processor, string documentKey, ILog log, bool isCancel = false)
        {
            log.DebugFormat("Buscando conexão de saída para UF: {0}, tpAmb: {1}, versão: {2}", ufCode.ToString(), ambType.ToString(), processor.versao.ToString());

            // tpEmis 6 and 7 skip the SVRS check because they are served by the SVC contingency
            // connections chosen below; a null result from the check falls through to the normal
            // lookup.
            if (tpEmis != "6" && tpEmis != "7")
            {
                // :NOTE: Identifica o documento NF-e sem a tag <IE>
                NfeConnectionVO svrsConnection = GetSVRSConnectionForDocumentWithoutIE(processor, ambType, log);
                if (svrsConnection != null)
                    return svrsConnection;
            }

            // After the prefix is removed, characters 2–3 of the key are the two-digit issue year
            // (the key begins with cUF then AAMM). For a key starting "3512", the year is 12.
            // int.Parse throws a FormatException if these characters are not digits.
            int dhEmiAno = int.Parse(JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(processor.DocumentKey).Substring(2, 2));

            // This cast runs for every tpEmis, so a processor whose job is not a
            // TorrelioEntryNFeJobVO throws InvalidCastException here even on the default path.
            TorrelioEntryNFeJobVO entryJob = (TorrelioEntryNFeJobVO)processor.TorrelioJob;

            NfeConnectionVO nfeConnection;
            // The comparison is on the two-digit year, so "11" and earlier never consider SVC
            // connections, while "12" and later do.
            if (dhEmiAno > 11)
            {
                switch (tpEmis)
                {
                    // tpEmis 6 uses the SVC-AN connection bound to the job; when the job has none,
                    // the connection whose ID is configured globally in ContingencyConfig is
                    // fetched and cast to NfeConnectionVO.
                    case "6":
                        nfeConnection = entryJob.SVCANNFeConnection ?? (NfeConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.ContingencyConfig.SVCANNFeConnectionID);
                        break;
                    // tpEmis 7 follows the same rule with the SVC-RS connection: the job's
                    // connection first, then the global ContingencyConfig ID.
                    case "7":
                        nfeConnection = entryJob.SVCRSNFeConnection ?? (NfeConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.ContingencyConfig.SVCRSNFeConnectionID);
                        break;
                    default:
                        // Any other tpEmis uses the lookup by version, UF, ambient and cancel
                        // flag.
                        nfeConnection = processor.OutputConnectionService.FindNfeByCabUFAmbient(version, ufCode, ambType, isCancel);
                        break;
                }
            }
            else
            {
                log.Debug("Como a chave é mais antiga que 2012, não serão verificadas conexões SVC.");
                nfeConnection = processor.OutputConnectionService.FindNfeByCabUFAmbient(version, ufCode, ambType, isCancel);
            }

            // Returns either a connection or throws ConnectionNotFoundException, so callers never
            // receive null from this method.
            if (nfeConnection == null)
            {
                log.DebugFormat("Conexão não encontrada para a UF: {0} , Versão: {1}, TpEmis: {2}, Ambiente: {3}", JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(processor.DocumentKey).Substring(0, 2), processor.versao, processor.TpEmis, processor.tpAmb);
                throw new ConnectionNotFoundException();
            }

            return nfeConnection;
        }

        /// <summary>
        /// Verifica se o documento é uma NF-e modelo 55 que não possui a tag <IE> e nesse caso retorna a conexão para a SVRS
        /// </summary>
        /// <returns>Conexão SVRS (ACTIVEDSVRS) configurada no job, caso o documento seja NF-e modelo 55 sem a tag <IE></returns>
        private static NfeConnectionVO GetSVRSConnectionForDocumentWithoutIE(EntryProcessorVO processor, int ambType, ILog log)
        {
            // Any failure while checking is logged at debug level only and yields null, so
            // GetNFeConnection continues with its regular lookup instead of failing.
            try
            {
                // The SVRS connection is looked up only when the emitter has no IE; otherwise null
                // is returned at the end.
                if (IsNFeModel55WithoutIE(processor, log))
                {
                    log.DebugFormat("Documento {0} é uma NF-e modelo 55 sem a tag emit/IE (Contribuinte Exclusivo do IBS/CBS). A consulta será direcionada para a SVRS.", processor.DocumentKey);

                    // Buscar somente a conexão ACTIVEDSVRS (SVRS) do ambiente
                    NfeConnectionVO svrsConnection = processor.OutputConnectionService.FindNfeSVRSByAmbient(ambType);

                    if (svrsConnection == null)
                    {
                        log.DebugFormat("Nenhuma conexão de saída SVRS (ACTIVEDSVRS) encontrada para o ambiente {0}. Será utilizada a busca padrão de conexão.", ambType);
                    }
                    else
                        log.DebugFormat("Conexão de saída SVRS encontrada {0}.", ((ConnectionVO)svrsConnection).name);

                    return svrsConnection; // Pode ser null; nesse caso o fluxo usará a busca padrão por UF
                }
            }
            catch (Exception ex)
            {
                log.DebugFormat("Erro ao verificar a tag emit/IE do documento {0} para direcionamento à SVRS. Detalhes: {1}", processor.DocumentKey, ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Verifica se o documento é uma NF-e modelo 55 que não possui a tag <IE>
        /// </summary>
        /// <returns>true caso o documento seja uma NF-e modelo 55 sem a tag <IE> na seção emit</returns>
        private static bool IsNFeModel55WithoutIE(EntryProcessorVO processor, ILog log)
        {
            try
            {
                // The NF-e key layout places the two-digit model at index 20 after the prefix is
                // removed: cUF(2), AAMM(4), CNPJ(14), then mod(2).
                string documentoSemPrefixo = JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(processor.DocumentKey);

                // Short keys and any model other than "55" (for example "65") return false before
                // any XML is read.
                if (documentoSemPrefixo.Length < 22 || documentoSemPrefixo.Substring(20, 2) != "55")
                    return false;

                // The in-memory XML is preferred; the stored legacy document is fetched only when
                // eXml is empty and a process data record exists (ProcessDataID > 0).
                string xml = processor.eXml;
                if (string.IsNullOrEmpty(xml) && processor.ProcessDataID > 0)
                    xml = processor.ProcessService.GetDocumentLegacyFromProcessData(processor.ProcessDataID);

                // A plain text search for "<infNFe" rejects missing or non-NF-e content before the
                // more costly parse.
                if (string.IsNullOrEmpty(xml) || xml.IndexOf("<infNFe") == -1)
                    return false;

                // Namespaces are stripped so that the lookups by local name ("emit", "IE") match.
                XDocument document = XDocument.Parse(uUtil.RemoveNamespaceFromXml(xml));
                XElement emit = document.FindElement("emit");

                // True only when emit exists and has no IE child; a document without emit returns
                // false.
                return emit != null && emit.FindChild("IE") == null;
            }
            catch (Exception ex)
            {
                log.DebugFormat("Erro ao verificar a tag emit/IE do documento {0}. Detalhes: {1}", processor.DocumentKey, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// A cStat is final when it equals one of these enum values: authorized, canceled (on time
        /// or late), denied for any of the listed reasons, or rejected for an expired certificate.
        /// RejectCertificate therefore produces a final status.
        /// </summary>
        public static bool IsFinalCStat(int cStat)
        {
            return cStat.IsIn(cStats.Authorized.GetHashCode(),
                cStats.AuthorizedOutOfDate.GetHashCode(),
                cStats.Canceled.GetHashCode(),
                cStats.CanceletOutOfDate.GetHashCode(),
                cStats.Forbidden.GetHashCode(),
                cStats.ForbiddenEmitIrregularity.GetHashCode(),
                cStats.ForbiddenDestIrregularity.GetHashCode(),
                cStats.ForbiddenDestUfDisabled.GetHashCode(),
                (int)cStats.ForbiddenExpiredCert);
        }

        /// <summary>
        /// Queries the given connection first; a second query on SVRS happens only for a
        /// normal-emission NF-e whose emitter lacks IE and whose first answer is not final.
        /// </summary>
        public static RetConsult GetRetConsultWithSVRSFallback(EntryProcessorVO processor, ILog log, NfeConnectionVO connection)
        {
            RetConsult retorno = GetRetConsult(processor, log, connection);

            // Contingency emissions (tpEmis 6 or 7) keep the first answer, with no SVRS retry.
            if (processor.tpEmis == "6" || processor.tpEmis == "7")
                return retorno;

            // hasIE is false only when all three hold: a reply came back, the connection is not
            // SVRS-enabled, and VerifyIE reports an emit without IE. Any other combination counts
            // as having IE, which ends the method below.
            bool hasIE = !(retorno != null && !connection.IsSVRSEnabled && VerifyIE(processor));

            // A null reply (for example, DocSearch still pending) is returned as is, so the caller
            // sees a pending result rather than a retry.
            if (retorno == null || hasIE || IsFinalCStat(retorno.cStat))
                return retorno;

            // tpAmb is a string on the processor and is parsed to the int ambient code; a
            // non-numeric value throws here.
            NfeConnectionVO svrsConnection = processor.OutputConnectionService.FindNfeSVRSByAmbient(int.Parse(processor.tpAmb));

            // When no SVRS connection exists, or it is the same connection just queried, the first
            // reply is kept to avoid repeating an identical query.
            if (svrsConnection == null || svrsConnection.id == connection.id)
                return retorno;

            log.DebugFormat("A consulta do documento {0} na Sefaz Normal retornou o cStat {1} (não final). Tentando a consulta na Sefaz Virtual RS (SVRS).", processor.DocumentKey, retorno.cStat);

            RetConsult retornoSVRS = GetRetConsult(processor, log, svrsConnection);
            // If the SVRS query yields null, the earlier non-final reply is returned; otherwise
            // the SVRS reply replaces it, whatever its cStat.
            if (retornoSVRS == null)
                return retorno;

            return retornoSVRS;
        }
        /// <summary>
        /// Returns true when the stored process document has an emit element without an IE child.
        /// The name means "emitter lacks IE", which is how GetRetConsultWithSVRSFallback reads it.
        /// XML parse errors here are not caught.
        /// </summary>
        private static bool VerifyIE(EntryProcessorVO processor)
        {
            bool hasIEEmit = false;
	    // Without a log document (LogDocID ≤ 0), nothing is read and the result is false.
	    if (processor.LogDocID > 0)
                {
                    // The process is found by the unprefixed key and the NF-e entry processor
                    // type; a null process or empty Document leaves the result false.
                    var process = processor.ProcessService.GetProcess(processor.DocKeyWithoutPrefix, JalvaTec.Services.Business.Processor.Core.ProcessorEnum.EntryProcNFe);

                    if (!string.IsNullOrEmpty(process?.Document))
                    {
                        XDocument doc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(process.Document));

                        XElement tagEmit = doc.FindElement("emit");
                        hasIEEmit = tagEmit != null && tagEmit.FindChild("IE") == null;
                    }
                }

            return hasIEEmit;
        }

        /// <summary>
        /// Builds a RetConsult from the document already held, without calling any web service. The
        /// status fields are read straight from that XML.
        /// </summary>
        public static RetConsult GetRetConsultFake(EntryProcessorVO processor, ConnectionVO connection)
        {
            RetConsult retConsult = new RetConsult();
            retConsult.connectionId = connection.id;
            retConsult.Connection = connection;
            // Uses eXml when present, otherwise the legacy document stored for ProcessDataID.
            retConsult.RetXml = string.IsNullOrEmpty(processor.eXml) ? processor.ProcessService.GetDocumentLegacyFromProcessData(processor.ProcessDataID) : processor.eXml;
            XDocument doc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(retConsult.RetXml));
            retConsult.cStat = Convert.ToInt32(doc.FindElement("cStat").ValueOrDefault());
            retConsult.digVal = doc.FindElement("DigestValue").ValueOrDefault();
            retConsult.nProt = doc.FindElement("nProt").ValueOrDefault();
            retConsult.xMotivo = doc.FindElement("xMotivo").ValueOrDefault();
            // Event documents (procEvento) carry their timestamp in dhRegEvento instead of
            // dhRecbto, so the tag name is chosen from the XML text.
            retConsult.dhRecbto = doc.FindElement(retConsult.RetXml.Contains("<procEvento") ? "dhRegEvento" : "dhRecbto").ValueOrDefault();
            return retConsult;
        }

        /// <summary>
        /// retorna a consulta da nota
        /// </summary>
        public static RetConsult GetRetConsult(EntryProcessorVO processor, ILog log, ConnectionVO connection)
        {
            // Returns null only on the DocSearch path while no reply is available yet. Otherwise
            // it returns a RetConsult, with cStat 90 on unexpected failures or
            // ForbiddenExpiredCert on certificate problems, or throws SEFAZConsultException.
            string retEnvi = string.Empty;
            RetConsult retConsult = new RetConsult();
            // The connection id and object are set before any call, so even a failed or rejected
            // result tells the caller which connection was used.
            retConsult.connectionId = connection.id;
            retConsult.Connection = connection;

            try
            {
                ConfigWebServicesVO webConfig = new ConfigWebServicesVO();

                //INÍCIO - LINKAGEM COM DOCSEARCH
                if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                {
                    // With DocSearch, the first call (empty protocol) registers a request for this
                    // connection and persists the protocol on the process. Later calls, even in
                    // another run, poll that same protocol instead of registering again.
                    if (string.IsNullOrEmpty(processor.DocSearchProtocol))
                    {
                        if (connection is NfeConnectionVO)
                            processor.DocSearchAddRequest((NfeConnectionVO)connection);
                        else
                            processor.DocSearchAddRequest((CteConnectionVO)connection);

                        processService.SetProcessDocSearchProtocol(processor.ProcessID, processor.DocSearchProtocol);
                    }

                    // Only the part before the first ';' is logged; the full protocol string is
                    // what GetResponse receives.
                    string protocolo = !string.IsNullOrWhiteSpace(processor.DocSearchProtocol) ? processor.DocSearchProtocol.Split(';')[0] : string.Empty;

                    log.DebugFormat("Verificando no DocSearch o retorno da nota {0}, protocolo {1}", processor.DocumentKey, protocolo);

                    retEnvi = DocSearchManager.Instance.DocSearch.GetResponse(processor.DocSearchProtocol);

                    // An empty response means DocSearch has no answer yet. The protocol is kept,
                    // so the next call polls again, and the caller gets null.
                    if (string.IsNullOrEmpty(retEnvi))
                        return null;

                    // Once an answer has arrived, the protocol is cleared in memory and in
                    // storage, so a later query starts a new DocSearch request.
                    processor.DocSearchProtocol = string.Empty;
                    processService.SetProcessDocSearchProtocol(processor.ProcessID, processor.DocSearchProtocol);

                    // cStat stays -1 when the tag is absent. Only an explicit 0 becomes a
                    // SEFAZConsultException carrying the reply's xMotivo.
                    int cStat = -1;
                    if (HelperXml.TagIsValid(retEnvi, "cStat"))
                        cStat = Int32.Parse(new XmlManipulation().TagSeekWithAttribute(retEnvi, "cStat"));

                    if (cStat == 0)
                        throw new SEFAZConsultException(new XmlManipulation().TagSeek(retEnvi, "xMotivo"));

                    // The raw reply is kept on the processor; GetRetConsultCTe reuses it instead
                    // of querying again.
                    processor.RetConsultXml = retEnvi;
                }
                //FIM - LINKAGEM COM DOCSEARCH
                else
                {
                    // Direct path: the web service is called from this process, with the service
                    // description and header version taken from the concrete connection type.
                    log.DebugFormat("Configurando consulta para a conexão: {0}", connection.name);

                    if (connection is NfeConnectionVO)
                    {
                        webConfig.DescWebService = ((NfeConnectionVO)connection).nfeConsultation;
                        webConfig.VersionCab = ((NfeConnectionVO)connection).CabConsultation;
                    }
                    else if (connection is CteConnectionVO)
                    {
                        webConfig.DescWebService = ((CteConnectionVO)connection).cteConsultation;
                        webConfig.VersionCab = ((CteConnectionVO)connection).CabConsultation;
                    }
                    else
                    {
                        webConfig.DescWebService = ((MdfeConnectionVO)connection).MdfeConsultation;
                        webConfig.VersionCab = ((MdfeConnectionVO)connection).CabConsultation;
                    }

                    #region Trecho para verificar validade do certificado antes da consulta

                    // Certificate lookup errors are swallowed, so a certificate that cannot be
                    // found and one whose NotAfter has been reached (compared with local time)
                    // both produce the ForbiddenExpiredCert result without calling the service.
                    System.Security.Cryptography.X509Certificates.X509Certificate2 certificate = null;

                    try
                    {
                        certificate = JalvaTec.Security.CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(processor.TorrelioJob.CertName, true);
                    }
                    catch (Exception) { }

                    if (certificate == null || DateTime.Now >= certificate.NotAfter)
                    {
                        return RejectCertificate(log, retConsult);
                    }

                    #endregion

                    log.DebugFormat("Disparando consulta para o documento {0}", processor.DocumentKey);
                    // The UF code is the first two digits of the unprefixed key, for example "35"
                    // from a key starting "3512".
                    var uf = processor.DocumentKey.RemoveDocumentKeyPrefix().Substring(0, 2);

                    if (connection is NfeConnectionVO)
                    {
                        // For NF-e, the consult request XML is built from the connection and the
                        // key, and the connection's contingency flag is passed along with the
                        // numeric UF.
                        retEnvi = WSNFeManager.CallConsult((NfeConnectionVO)connection, processor.TorrelioJob.CertName, Int32.Parse(uf), HelperXml.CreateXmlConsult((NfeConnectionVO)connection, processor.DocumentKey), (((NfeConnectionVO)connection).IsContingency));
                    }
                    else if (connection is CteConnectionVO)
                    {
                        // For CT-e, the UF is derived by WSCTeManager and a synchronous consult
                        // client is created before the call.
                        string ufCode = WSCTeManager.GetUFFromDocumentKey(processor.DocumentKey.RemoveDocumentKeyPrefix());
                        object wsConsulta = WSCTeManager.GetWsConsultaSynchronous((CteConnectionVO)connection, processor.TorrelioJob.CertName, ufCode);
                        retEnvi = WSCTeManager.ReturnConsultAndGenerateCTe(wsConsulta, processor.DocumentKey.RemoveDocumentKeyPrefix(), ((CteConnectionVO)connection));
                    }
                    else if (connection is MdfeConnectionVO)
                    {
                        //***** Monta dados para identificar tag nuConjCons
                        ConsultItemVO consultItem = WSMDFeManager.GetConsultItemSoap(processor.DocumentKey, processor.Tracking, processor.FileName, processor.TorrelioJob.kind, processor.TorrelioJob.GetCnpjFromJobName);
                        // For MDF-e, the consult item built above is passed so that the reply can
                        // be matched to this document.
                        retEnvi = WSMDFeManager.GetAutXml(processor.DocumentKey, processor.LogDocID, processor.ProcessID, processor.TorrelioJob.CertName, (MdfeConnectionVO)connection, false, false, consultItem);
                    }

                    // When the connection matches none of the three types, retEnvi stays empty and
                    // no tag is found below, so the result keeps its default fields.
                    processor.RetConsultXml = retEnvi;
                }

                log.DebugFormat("Xml retornado na consulta para o documento {0} - LogDocId: {1} - XML: {2}", processor.DocumentKey, processor.LogDocID, retEnvi);

                // Each field is copied only when its tag is present; missing tags leave the
                // RetConsult default (cStat 0 unless set).
                if (HelperXml.TagIsValid(retEnvi, "digVal"))
                    retConsult.digVal = new XmlManipulation().TagSeekWithAttribute(retEnvi, "digVal");

                // A non-numeric cStat makes Int32.Parse throw, which the generic catch below turns
                // into cStat 90.
                if (HelperXml.TagIsValid(retEnvi, "cStat"))
                    retConsult.cStat = Int32.Parse(new XmlManipulation().TagSeekWithAttribute(retEnvi, "cStat"));

                if (HelperXml.TagIsValid(retEnvi, "nProt"))
                    retConsult.nProt = new XmlManipulation().TagSeekWithAttribute(retEnvi, "nProt");

                if (HelperXml.TagIsValid(retEnvi, "dhRecbto"))
                    retConsult.dhRecbto = new XmlManipulation().TagSeekWithAttribute(retEnvi, "dhRecbto");

                if (HelperXml.TagIsValid(retEnvi, "xMotivo"))
                {
                    eFormsMessages.IMessageFactory messageFactory = connection is NfeConnectionVO ? (eFormsMessages.IMessageFactory)new eFormsMessages.NFeSendFactory() : new eFormsMessages.CTeSendFactory();

                    string motivo = HelperXml.GetDynamicMessage(messageFactory, retConsult.cStat, "", retEnvi);

                    // xMotivo is stored exactly as returned in the reply.
                    retConsult.xMotivo = new XmlManipulation().TagSeekWithAttribute(retEnvi, "xMotivo");
                }

                retConsult.RetXml = retEnvi;
            }
            catch (SEFAZConsultException e)
            {
                // In a central ambient, message 446 is logged against the processor before the
                // exception is thrown again with the same message.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    MessagesManager.InsertLogMessage(processor, (eFormsMessages.Messages)446, eFormsMessages.StatusMessages.Erro);

                throw new SEFAZConsultException(e.Message);
            }
            catch (Exception ex)
            {
                // A failure whose inner message contains "expirado ou não encontrado" is treated
                // as a certificate problem and returns the ForbiddenExpiredCert result.
                if (ex.InnerException != null && ex.InnerException.Message.Contains("expirado ou não encontrado"))
                {
                    return RejectCertificate(log, retConsult);
                }

                // Any other failure is reported through cStat 90 and returned instead of thrown,
                // so callers must check cStat.
                retConsult.cStat = 90;
                log.Error("Erro ao consultar webservice", ex);

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                {
                    long logDocId = 0;
                    // In a central ambient, a processor without a log document gets a new one with
                    // status Finalized. It is linked to the process and marked deletable so the
                    // error message below has a record to attach to.
                    if (processor.LogDocID < 1)
                    {
                        logDocId = MessagesManager.InsertLogDocument(processor.DocumentKey, processor.DocumentNumber, processor.TorrelioJob.id, LogDocumentPendingStatusEnum.Finalized);
                        processor.ProcessService.UpdateProcessLogdocid(processor.ProcessID, logDocId);
                        processor.LogDocumentService.SetAllowDelete(logDocId, true);
                    }

                    // logDocId stays 0 when a log document already existed, so an existing
                    // LogDocID is never overwritten.
                    if (logDocId > 0)
                        processor.LogDocID = logDocId;

                    MessagesManager.InsertLogMessage(processor, (eFormsMessages.Messages)446, eFormsMessages.StatusMessages.Erro);
                    retConsult.xMotivo = "Falha na consulta da situação atual do documento";
                }
            }
            return retConsult;
        }

        /// <summary>
        /// Unlike the NF-e and CT-e getters, this one has no year or contingency branch: the switch
        /// has only a default case, so every tpEmis goes through the service lookup.
        /// </summary>
        public static MdfeConnectionVO GetMDFeConnection(EntryProcessorVO processor, string uf, bool isCancel, ILog log)
        {
            log.DebugFormat("Buscando conexão de saída para UF: {0}, tpAmb: {1}, versão: {2}", uf, processor.tpAmb, processor.versao);

            MdfeConnectionVO mdfeConnection;

            switch (processor.tpEmis)
            {
                default:
                    mdfeConnection = processor.OutputConnectionService.GetMdfeConnection((TorrelioEntryJobVO)processor.TorrelioJob, processor.tpEmis, processor.versao, uf, processor.tpAmb, isCancel);
                    break;
            }

            // Throws ConnectionNotFoundException instead of returning null, so callers always get
            // a connection back.
            if (mdfeConnection == null)
            {
                log.DebugFormat("Conexão não encontrada para a UF: {0} , Versão: {1}, TpEmis: {2}, Ambiente: {3}", JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(processor.DocumentKey).Substring(0, 2), processor.versao, processor.TpEmis, processor.tpAmb);
                throw new ConnectionNotFoundException();
            }

            return mdfeConnection;
        }

        /// <summary>
        /// Picks the CT-e connection with the same two-digit year rule as GetNFeConnection, but
        /// CT-e contingency uses tpEmis 7 (SVC-RS) and 8 (SVC-SP).
        /// </summary>
        public static CteConnectionVO GetCTeConnection(EntryProcessorVO processor, string uf, bool isCancel, string documentKey, ILog log)
        {
            CteConnectionVO cteConnection = null;
            log.DebugFormat("Buscando conexão de saída para UF: {0}, tpAmb: {1}, versão: {2}", uf, processor.tpAmb, processor.versao);

            int dhEmiAno = int.Parse(JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(processor.DocumentKey).Substring(2, 2));

            // Keys with year "12" and later may use SVC; "11" and earlier always go through the
            // regular lookup.
            if (dhEmiAno > 11)
            {
                try
                {
                    switch (processor.tpEmis)
                    {
                        case "7":
                            // The job's SVC-RS connection is preferred; when it is null, the
                            // global ContingencyConfig connection is fetched and cast to
                            // CteConnectionVO.
                            cteConnection = ((TorrelioEntryCTeJobVO)processor.TorrelioJob).SVCRSConnection ?? (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.ContingencyConfig.SVCRSConnectionID);
                            break;
                        case "8":
                            // tpEmis 8 follows the same rule with the SVC-SP connection.
                            cteConnection = ((TorrelioEntryCTeJobVO)processor.TorrelioJob).SVCSPConnection ?? (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.ContingencyConfig.SVCSPConnectionID);
                            break;
                        default:
                            cteConnection = processor.OutputConnectionService.GetCteConnection((TorrelioEntryJobVO)processor.TorrelioJob, processor.tpEmis, processor.versao, uf, processor.tpAmb, isCancel);
                            break;
                    }
                }
                catch
                {
                    if (processor.tpEmis == "7" || processor.tpEmis == "8")
                        log.Error("Não foi encontrado conexão SVC vinculado no Job");
                    else
                        log.Error("Não existe conexão no Job");
                }
            }
            else
            {
                log.Debug("Como a chave é mais antiga que 2012, não serão verificadas conexões SVC.");
                cteConnection = processor.OutputConnectionService.GetCteConnection((TorrelioEntryJobVO)processor.TorrelioJob, processor.tpEmis, processor.versao, uf, processor.tpAmb, isCancel);
            }

            // In every branch, a missing connection ends in ConnectionNotFoundException rather
            // than a null return.
            if (cteConnection == null)
            {
                log.DebugFormat("Conexão não encontrada para a UF: {0} , Versão: {1}, TpEmis: {2}, Ambiente: {3}", JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(processor.DocumentKey).Substring(0, 2), processor.versao, processor.TpEmis, processor.tpAmb);
                throw new ConnectionNotFoundException();
            }

            return cteConnection;
        }

        /// <summary>
        /// Same selection rules as GetCTeConnection, but the job is cast to
        /// TorrelioEntryCTeOSJobVO, and the post-2012 default case uses the CT-e OS lookup.
        /// </summary>
        public static CteConnectionVO GetCTeOSConnection(EntryProcessorVO processor, string uf, bool isCancel, string documentKey, ILog log)
        {
            CteConnectionVO cteConnection = null;
            log.DebugFormat("Buscando conexão de saída para UF: {0}, tpAmb: {1}, versão: {2}", uf, processor.tpAmb, processor.versao);

            int dhEmiAno = int.Parse(JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(processor.DocumentKey).Substring(2, 2));

            // The year comparison is the same two-digit rule: values above 11 enter the SVC
            // selection.
            if (dhEmiAno > 11)
            {
                try
                {
                    switch (processor.tpEmis)
                    {
                        case "7":
                            cteConnection = ((TorrelioEntryCTeOSJobVO)processor.TorrelioJob).SVCRSConnection ?? (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.ContingencyConfig.SVCRSConnectionID);
                            break;
                        case "8":
                            cteConnection = ((TorrelioEntryCTeOSJobVO)processor.TorrelioJob).SVCSPConnection ?? (CteConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(GeneralSettings.Instance.ContingencyConfig.SVCSPConnectionID);
                            break;
                        default:
                            cteConnection = processor.OutputConnectionService.GetCteOSConnection((TorrelioEntryJobVO)processor.TorrelioJob, processor.tpEmis, processor.versao, uf, processor.tpAmb, isCancel);
                            break;
                    }
                }
                catch
                {
                    if (processor.tpEmis == "7" || processor.tpEmis == "8")
                        log.Error("Não foi encontrado conexão SVC vinculado no Job");
                    else
                        log.Error("Não existe conexão no Job");
                }
            }
            else
            {
                log.Debug("Como a chave é mais antiga que 2012, não serão verificadas conexões SVC.");
                cteConnection = processor.OutputConnectionService.GetCteConnection((TorrelioEntryJobVO)processor.TorrelioJob, processor.tpEmis, processor.versao, uf, processor.tpAmb, isCancel);
            }

            if (cteConnection == null)
            {
                log.DebugFormat("Conexão não encontrada para a UF: {0} , Versão: {1}, TpEmis: {2}, Ambiente: {3}", JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(processor.DocumentKey).Substring(0, 2), processor.versao, processor.TpEmis, processor.tpAmb);
                throw new ConnectionNotFoundException();
            }

            return cteConnection;
        }

        /// <summary>
        /// Collects the distinct SVC-AN and SVC-RS NF-e connection ids named in a list of entry
        /// XMLs, keeping the order in which they first appear.
        /// </summary>
        public static List<string> EntrySVCConnectionList(List<string> entryxmls)
        {
            List<string> connectionIds = new List<string>();

            foreach (string entry in entryxmls)
            {
                // Every entry is parsed before the text check, so one malformed entry throws an
                // XmlException for the whole list.
                XDocument docentry = XDocument.Parse(entry);
                // A plain text search skips entries that mention neither field, so only entries
                // naming at least one SVC id are read further.
                if (entry.Contains("SVCANNFeConnectionId") || entry.Contains("SVCRSNFeConnectionId"))
                {
                    var svcan = docentry.Root.Element("fields").Element("SVCANNFeConnectionId")?.ValueOrDefault();
                    var svrs = docentry.Root.Element("fields").Element("SVCRSNFeConnectionId")?.ValueOrDefault();

                    // Blank ids and "-1" are skipped. Duplicates are filtered with a linear
                    // Contains, so if two entries name connection "7", it is listed once.
                    if (!string.IsNullOrWhiteSpace(svcan) && svcan != "-1" && !connectionIds.Contains(svcan))
                        connectionIds.Add(svcan);

                    if (!string.IsNullOrWhiteSpace(svrs) && svrs != "-1" && !connectionIds.Contains(svrs))
                        connectionIds.Add(svrs);
                }
            }

            return connectionIds;
        }

        /// <summary>
        /// retorna a consulta da nota
        /// </summary>
        public static RetConsult GetRetConsultCTe(EntryProcessorVO processor, ILog log, bool isCancel, CteConnectionVO connection)
        {
            log.DebugFormat("Realizando consulta com a conexão de saída {0}", connection.name);
            string retEnvi = string.Empty;
            RetConsult retConsult = new RetConsult();
            retConsult.connectionId = connection.id;

            try
            {
                ConfigWebServicesVO webConfig = new ConfigWebServicesVO();

                // A reply already stored on the processor, for example by an earlier
                // GetRetConsult, is reused without any DocSearch or web-service call. Clearing
                // RetConsultXml is what forces a fresh query.
                if (!string.IsNullOrEmpty(processor.RetConsultXml))
                {
                    retEnvi = processor.RetConsultXml;
                }
                //INÍCIO - LINKAGEM COM DOCSEARCH
                else if (GeneralSettings.Instance.GeneralSettingsConfig != null && GeneralSettings.Instance.GeneralSettingsConfig.UseEformsDocSearch)
                {
                    // DocSearch handling matches GetRetConsult: register once, persist the
                    // protocol, poll, then clear the protocol once a reply arrives.
                    if (string.IsNullOrEmpty(processor.DocSearchProtocol))
                    {
                        processor.DocSearchAddRequest(connection);
                        processService.SetProcessDocSearchProtocol(processor.ProcessID, processor.DocSearchProtocol);
                    }

                    string protocolo = !string.IsNullOrWhiteSpace(processor.DocSearchProtocol) ? processor.DocSearchProtocol.Split(';')[0] : string.Empty;

                    log.DebugFormat("Verificando no DocSearch o retorno da nota {0}, protocolo {1}", processor.DocumentKey, protocolo);

                    retEnvi = DocSearchManager.Instance.DocSearch.GetResponse(processor.DocSearchProtocol);

                    // Null signals that DocSearch has not answered yet; the protocol is left in
                    // place for the next poll.
                    if (string.IsNullOrEmpty(retEnvi))
                        return null;

                    processor.DocSearchProtocol = string.Empty;
                    processService.SetProcessDocSearchProtocol(processor.ProcessID, processor.DocSearchProtocol);

                    int cStat = -1;
                    if (HelperXml.TagIsValid(retEnvi, "cStat"))
                        cStat = Int32.Parse(new XmlManipulation().TagSeekWithAttribute(retEnvi, "cStat"));

                    // An explicit cStat of 0 from DocSearch is raised as SEFAZConsultException
                    // with the reply's xMotivo.
                    if (cStat == 0)
                        throw new SEFAZConsultException(new XmlManipulation().TagSeek(retEnvi, "xMotivo"));

                    processor.RetConsultXml = retEnvi;
                }
                //FIM - LINKAGEM COM DOCSEARCH
                else
                {
                    webConfig.DescWebService = connection.cteConsultation;
                    webConfig.VersionCab = connection.CabConsultation;

                    #region Trecho para verificar validade do certificado antes da consulta

                    System.Security.Cryptography.X509Certificates.X509Certificate2 certificate = null;

                    try
                    {
                        certificate = JalvaTec.Security.CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(processor.TorrelioJob.CertName, true);
                    }
                    catch (Exception) { }

                    // The certificate check is the same as in GetRetConsult: a missing or expired
                    // certificate returns ForbiddenExpiredCert before any web-service call.
                    if (certificate == null || DateTime.Now >= certificate.NotAfter)
                    {
                        return RejectCertificate(log, retConsult);
                    }

                    #endregion

                    string ufCode = WSCTeManager.GetUFFromDocumentKey(processor.DocumentKey.RemoveDocumentKeyPrefix());
                    object wsConsulta = WSCTeManager.GetWsConsultaSynchronous((CteConnectionVO)connection, processor.TorrelioJob.CertName, ufCode);
                    log.DebugFormat("Disparando consulta para o documento {0}", processor.DocumentKey);

                    retEnvi = WSCTeManager.ReturnConsultAndGenerateCTe(wsConsulta, processor.DocumentKey, connection);
                    // The reply is stored so that a later call takes the reuse branch at the top
                    // of this method.
                    processor.RetConsultXml = retEnvi;
                }

                log.DebugFormat("Xml retornado na consulta para o documento {0} - LogDocId: {1} - XML: {2}", processor.DocumentKey, processor.LogDocID, retEnvi);

                if (HelperXml.TagIsValid(retEnvi, "digVal"))
                    retConsult.digVal = new XmlManipulation().TagSeekWithAttribute(retEnvi, "digVal");

                // As in GetRetConsult, a non-numeric cStat throws here and ends up as cStat 90 in
                // the generic catch.
                if (HelperXml.TagIsValid(retEnvi, "cStat"))
                    retConsult.cStat = Int32.Parse(new XmlManipulation().TagSeekWithAttribute(retEnvi, "cStat"));

                if (HelperXml.TagIsValid(retEnvi, "nProt"))
                    retConsult.nProt = new XmlManipulation().TagSeekWithAttribute(retEnvi, "nProt");

                if (HelperXml.TagIsValid(retEnvi, "dhRecbto"))
                    retConsult.dhRecbto = new XmlManipulation().TagSeekWithAttribute(retEnvi, "dhRecbto");

                if (HelperXml.TagIsValid(retEnvi, "xMotivo"))
                    retConsult.xMotivo = new XmlManipulation().TagSeekWithAttribute(retEnvi, "xMotivo");

                retConsult.RetXml = retEnvi;
            }
            catch (SEFAZConsultException e)
            {
                // Rethrown with the same message; unlike GetRetConsult, no central-ambient log
                // message is written here.
                throw new SEFAZConsultException(e.Message);
            }
            catch (Exception ex)
            {
                // A certificate-related inner message is mapped to ForbiddenExpiredCert, the same
                // as in GetRetConsult.
                if (ex.InnerException != null && ex.InnerException.Message.Contains("expirado ou não encontrado"))
                {
                    return RejectCertificate(log, retConsult);
                }

                // Other failures return cStat 90 without creating a log document or message.
                retConsult.cStat = 90;
                log.Error("Erro ao consultar webservice", ex);
            }
            return retConsult;
        }

        /// <summary>
        /// Marks the given result as rejected for an expired or missing certificate, a status that
        /// IsFinalCStat treats as final. Other fields already set, such as connectionId, are kept,
        /// and the same instance is returned.
        /// </summary>
        private static RetConsult RejectCertificate(ILog log, RetConsult retConsult)
        {
            retConsult.cStat = (int)cStats.ForbiddenExpiredCert;

            log.Error("O certificado não foi encontrado ou estava expirado");

            return retConsult;
        }
    }
}
