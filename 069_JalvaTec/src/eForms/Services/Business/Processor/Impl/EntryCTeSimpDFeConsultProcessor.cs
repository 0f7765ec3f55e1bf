/*
 * Takes one document returned by a DFe distribution query and, when it is a simplified CT-e proc
 * (cteSimpProc) that this job may accept, records it as an entry document and queues its follow-up
 * processes. ProcessCTeSimp parses the XML and reads the access key. It then checks for duplicates
 * across jobs and for an existing authorized entry, and applies the job's CNPJ rules; rejected
 * documents are written to the invalid-entry folder. Accepted ones go through InsertLogDocument,
 * InsertTbEntryDocument and HandleProcCTe in that order, sharing state through the ProcessorVO:
 * DocumentKey and LogDocID are set first and read by every later step. HandleProcCTe creates a
 * registry process with child processes, records statistics and writes the final log statuses.
 */
#region Usings

using log4net;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.DFe;
using JalvaTec.eForms.EPrint.Core;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Business.ColdUpdateReport;
using JalvaTec.eForms.Services.Business.EntryDestConsult.DestConsultManager;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.eForms.Services.Business.Processor.Impl;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Cache;
using JalvaTec.eForms.Services.Cache.DFeService;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.PowerBI.Enum;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.Validation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

using JalvaTec.eForms.SEFAZ.WebReferences;
using JalvaTec.eForms.VO.EntryDestConsult;
using JalvaTec.eForms.Services.Business.Processor.Impl;
using JalvaTec.eForms.Services.Business.Events;
using System.Web.Configuration;
using JalvaTec.eForms.DataServices;
using System.Security.Cryptography.Xml;
using TORRELIO.Certificado.Sdk.Consulta;
using System.Xml.XPath;
using System.Xml.Serialization;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using Quartz;



#endregion Usings

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// Holds the job, connection, consult item and processor data for a run, plus services resolved
    /// from the factories when an instance is created; each document handled overwrites the
    /// processor data's DocumentKey and LogDocID.
    /// </summary>
    public class EntryCTeSimpDFeConsultProcessor 
    {
		/// <summary>
		/// Consult item whose JobId, CnpjDest and ConnectionId appear in log lines, and whose
		/// CnpjDest starts the name of any invalid file saved.
		/// </summary>
		private DFeConsultVO DFeConsultItem { get; set; }

		/// <summary>
		/// Exposes the ProcessorVO handed to the constructor, so callers see the DocumentKey,
		/// LogDocID and ProcessDataID this class writes into it.
		/// </summary>
		public ProcessorVO ProcessorData {
            get
            {
                return _processorData;
            }
        }
        #region Protected Vars
        /// <summary>
        /// Classe que faz acesso ao serviços de log de documentos.
        /// </summary>
        protected JalvaTec.Services.Business.LogDocument.ILogDocumentService _logService = (JalvaTec.Services.Business.LogDocument.ILogDocumentService)ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.LogDocument);
            /// <summary>
        /// Classe que faz acesso ao serviços de consultas DFe.
        /// </summary>
        protected IEntryDestConsultService _consultService = (IEntryDestConsultService)ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.EntryDestConsultService);
        /// <summary>
        /// Classe que faz acesso ao serviço de Timeline.
        /// </summary>
        protected IEventService _eventService = (IEventService)ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.EventsService);
        /// <summary>
        /// Classe que faz acesso ao serviços de documentos de entrada de dados.
        /// </summary>
        protected IEntryDocumentsService _docEntryService = (IEntryDocumentsService)ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.EntryDocument);
        /// <summary>
        /// Classe que faz acesso ao serviços de monitoramento de eforms.
        /// </summary>
        protected IColdUpdateReportManagerService _coldUpdateManagerService = (IColdUpdateReportManagerService)ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.MonitorColdUpdateReportService);
        /// <summary>
        /// Logger for DFe consult messages; most diagnostics in this class go here, including
        /// exceptions that are caught and not rethrown.
        /// </summary>
        protected ILog _log = LogFactory.Instance.GetLogger(LogFactory.ConsultaDFe);
        protected ILog _logWS = LogFactory.Instance.GetLogger(LogFactory.WSParams);

        #endregion Protected Vars

        #region Private Vars
        /// <summary>
        /// Classe de dados que alimenta os processos.
        /// </summary>
        ProcessorVO _processorData = new ProcessorVO();
        #endregion Private Vars

        #region Constructor

        /// <summary>
        /// Replaces the default ProcessorVO with the caller's instance, which must carry
        /// LogDocumentService and ProcessService because later steps call them without null checks.
        /// </summary>
        public EntryCTeSimpDFeConsultProcessor(ProcessorVO processorData, DFeConsultVO dfeConsult, TorrelioEntryCTeJobVO entryJob, CteConnectionVO connection)
        {
            _processorData = processorData;
            DFeConsultItem = dfeConsult;
            EntryCTeJob = entryJob;
            CteConnection = connection;
        }
        #endregion Constructor

        /// <summary>
        /// Connection whose id is given to the EntryProcCTeSimp and ERP integration processes and
        /// whose ambientType goes into the statistics item.
        /// </summary>
        public CteConnectionVO CteConnection { get; set; }

        /// <summary>
        /// Job whose id scopes the log-document lookup and whose XMLConfig flags drive duplicate
        /// blocking, CNPJ filtering, COLD and ERP process creation and the analytics export.
        /// </summary>
        public TorrelioEntryCTeJobVO EntryCTeJob { get; set; }

        #region Métodos Consulta CTe
        /// <summary>
        /// Responsável por processar os CT-e simplificados retornados pela consulta na SEFAZ.
        /// </summary>
        ///<param name="consult">VO do ConsDistDFeVO</param>
        ///<param name="docZip">DocZip</param>
        public void ProcessCTeSimp(ConsDistDFeVO consult, DocZip docZip)
        {
            // The outer try catches failures outside the retry loop, such as a null argument
            // reaching the first log call, so nothing escapes to the caller; failures inside the
            // loop are handled there.
            try
            {                
                List<DocZip> unprocessedCteZips = new List<DocZip>();
                _log.Debug(String.Format("Iniciando o processamento CT-e Simplificado NSU {0} referente ao CNPJ: {1}.", docZip.NSU, consult.CNPJ));
                // Starts true so the loop runs at least once; every pass that does not throw
                // clears it, including the skip branches.
                bool cteSimpProcError = true;
                    /** Tentar processar os Zips até 3 vezes em caso de falhas durante o processamento. **/
                    int cteRetries = 0;
                    // With the check at <= 3, one first attempt plus three retries are made: after
                    // the fourth failure cteRetries becomes 4, the NSU is handled in the catch and
                    // the loop ends.
                    while (cteSimpProcError && cteRetries <= 3)
                    {
                        try
                        {
                            // docZip.Value is parsed directly as XML, so it must already hold the
                            // unzipped text.
                            string unzipCteSimp = docZip.Value;

                            // Namespaces are stripped so FindElement can match plain names such as
                            // protCTe; malformed XML throws here and counts as a failed attempt.
                            XDocument _xDocument = XDocument.Parse(unzipCteSimp.RemoveNamespaceFromXml());

                            LogDocumentVO docVO = null;

                            // Only cteSimpProc documents are handled; any other returned type is
                            // logged and treated as a successful pass, with no retry.
                            if (unzipCteSimp.Contains("<cteSimpProc"))
                            {
                                // DocumentKey must be set before the duplicate check, which reads
                                // it from the processor data rather than from its argument.
                                _processorData.DocumentKey = _xDocument.FindElement("protCTe").FindChild("chCTe").ValueOrDefault().RemoveDocumentKeyPrefix();

                                // A key already processed by another job, when this job forbids
                                // that, ends the whole call at once with no log document or
                                // invalid file written.
                                if (!this.ValidateDocumentProcessOtherJobDuplicate(this._processorData.DocumentKey))
                                {
                                    cteSimpProcError = false;
                                    return;
                                }

                                _log.DebugFormat("Processando documento retornado: {0}", _processorData.DocumentKey);

                                // Looks up an existing log document for this job and key; a hit
                                // makes InsertLogDocument update that row instead of creating a
                                // new one.
                                docVO = _logService.FindLogDocumentByKey(EntryCTeJob.id, _processorData.DocumentKey);

                                if (docVO != null)
                                {
                                    _processorData.LogDocID = docVO.DocumentId;
                                    _log.DebugFormat("A chave CT-e: {0} possui algum registro na base com o {1}", _processorData.DocumentKey, docVO.DocumentId);
                                }
                                else
                                {
                                    _processorData.LogDocID = 0;
                                    _log.DebugFormat("Não foi encontrado registros na base para a chave CT-e: {0} e será atribuido um logdocID {1}", _processorData.DocumentKey, _processorData.LogDocID);
                                }

                                // The LogDocID == 0 test comes first so HasStatus is never reached
                                // with a null docVO. A key that already has EntryAuthorized is
                                // skipped, so the same document is not entered twice.
                                if (_processorData.LogDocID == 0 || !_logService.HasStatus(docVO.DocumentId, LogDocumentStatusEnum.EntryAuthorized))
                                {
                                    bool outSource = false, blockEmit = false;

                                    // ValidateCNPJ sets outSource when the match came from an
                                    // autXML entry; that flag adds the DFeOfOutSource status once
                                    // processing is done.
                                    if (this.ValidateCNPJ(_xDocument, ref outSource, ref blockEmit))
                                    {
                                        _log.DebugFormat("Processando procCTeSimp para o documento {0}", _processorData.DocumentKey);
                                        string DestName = string.Empty, DestCNPJ = string.Empty;

                                        XDocument xmlCTeSimp = XDocument.Parse(unzipCteSimp.RemoveNamespaceFromXml());                                        

                                        XElement dest = xmlCTeSimp.FindElement("infCte").FindChild("dest");
                                        // Recipient name and CNPJ stay empty strings when no dest
                                        // element is found under infCte.
                                        if (dest != null)
                                        {
                                            DestName = dest.FindChild("xNome").ValueOrNull();
                                            DestCNPJ = dest.FindChild("CNPJ").ValueOrNull();
                                        }                                      

                                        // The taker CNPJ read under CTeSimp/infCte/toma is stored
                                        // as the entry document's cnpjToma.
                                        XElement cteSimp = xmlCTeSimp.FindElement("CTeSimp").FindChild("infCte");
                                        var rastreador = cteSimp.FindChild("toma").FindChild("CNPJ").ValueOrNull();

                                        // Order matters: InsertLogDocument sets
                                        // _processorData.LogDocID, which InsertTbEntryDocument
                                        // receives and HandleProcCTe uses for every process it
                                        // creates.
                                        this.InsertLogDocument(_processorData.DocumentKey, this.GetEmissionDate(_xDocument), EntryCTeJob.id, null, DestName, DestCNPJ, 0, 0);
                                        this.InsertTbEntryDocument(_processorData.LogDocID, "", unzipCteSimp, rastreador);

                                        this.HandleProcCTe(unzipCteSimp);

                                        if (outSource)
                                            MessagesManager.InsertLogStatus(processID: _processorData.ProcessID, logDocID: _processorData.LogDocID, status: LogDocumentStatusEnum.DFeOfOutSource);
                                    }
                                    else
                                    {
                                        // In the rejection path the key is read raw from the first
                                        // chCTe, so it keeps any prefix RemoveDocumentKeyPrefix
                                        // would drop; it names the saved invalid file.
                                        string key = _xDocument.FindElement("chCTe").ValueOrDefault();
                                        
                                        if (blockEmit)
                                            this._log.DebugFormat("O procCTe para o documento {0} não será processado pois consta na lista de CNPJs bloqueados.", key);
                                        else
                                            this._log.DebugFormat("O procCTe para o documento {0} não será processado pois não consta na lista de CNPJs autorizados.", key);

                                        this.SaveInvalidFile(unzipCteSimp, key, this.EntryCTeJob.jobName);
                                    }
                                }
                                else
                                {
                                    _log.Debug("O proc com chave CT-e Simp " + _processorData.DocumentKey + " não será processado pois já está na base de dados.");
                                }
                            }                            
                            else
                            {
                                _log.Debug("O documento retornado não é nem cteSimpProc então não será processado.");
                            }

                            // Reached by every path that did not throw, including the skip
                            // branches, so none of them is retried.
                            cteSimpProcError = false;
                        }
                        catch (Exception ex)
                        {
                            // Each failure logs the raw document and tries again; after the last
                            // allowed attempt the NSU goes to UpdateReprocessNSU when the DFe
                            // instance config has DFeUseRecap set.
                            _log.DebugFormat("Erro durante o processamento do retorno da consulta: {0}. Detalhes: {1}", docZip.Value, ex);
                            cteRetries++;
                            if (cteRetries > 3)
                            {
                                if (DFeCacheManager.Instance.DFeInstance.InstanceConfigXml.DFeUseRecap)
                                    UpdateReprocessNSU(docZip.NSU);
                                unprocessedCteZips.Add(docZip);
                            }
                            cteSimpProcError = true;
                        }
                   }

            }
            catch (Exception ex)
            {
                _log.DebugFormat("Erro ao processar retorno para consulta de documentos fiscais eletrônicos. {0} Detalhes: {1}", Environment.NewLine, ex);
            }
        }



		/// <summary>
		/// Passes the NSU of a document that failed every attempt to the consult service's
		/// UpdateReprocessNSU.
		/// </summary>
		protected void UpdateReprocessNSU(long nsu)
        {
            _consultService.UpdateReprocessNSU(nsu);
        }

        /// <summary>
        /// Insere um registro de documento de entrada para uma nota proveniente da chave CT-e Simp.
        /// </summary>
        /// <param name="documentKey">Chave da nota</param>
        /// <param name="jobId">Job ID utilizado para efetuar a entrada do documento</param>
        protected void InsertLogDocument(string documentKey, DateTime emissionDate, int jobId, string xPed = null, string xDestName = null, string destCnpj = null, double totalValue = 0, long EmitCNPJ = 0)
        {
            // LogDocID 0 means no row was found, so a new log document is inserted and its id
            // stored. Otherwise the existing id is passed along, and the emission date and
            // document CNPJ are set again on that row. The second argument is the nine characters
            // at offset 25 of the key, the document number in the 44-digit access key layout. A
            // key shorter than 34 characters throws and fails the attempt.
            if (_processorData.LogDocID == 0)
            {
                _processorData.LogDocID = MessagesManager.InsertLogDocument(documentKey, documentKey.Substring(25, 9), jobId, emissionDate, LogDocumentPendingStatusEnum.Finalized, xPed, xDestName: xDestName, destCnpj: destCnpj, totalValue: totalValue);
                _log.DebugFormat("Inserido LogDocument na base para o Job: {0}, CNPJ: {1}, Conexão: {2}, LogDocId: {3}", DFeConsultItem.JobId, DFeConsultItem.CnpjDest, DFeConsultItem.ConnectionId, _processorData.LogDocID);
            }
            else
            {
                _processorData.LogDocID = MessagesManager.InsertLogDocument(documentKey, documentKey.Substring(25, 9), jobId, emissionDate, LogDocumentPendingStatusEnum.Finalized, xPed, _processorData.LogDocID, xDestName: xDestName, destCnpj: destCnpj, totalValue: totalValue);
                _processorData.LogDocumentService.SetEmissionDate(_processorData.LogDocID, emissionDate);
                _processorData.LogDocumentService.SetCnpjDocument(_processorData.LogDocID, destCnpj);
                _log.DebugFormat("Atualizando LogDocument na base para o Job: {0}, CNPJ: {1}, Conexão: {2}, LogDocId: {3}", DFeConsultItem.JobId, DFeConsultItem.CnpjDest, DFeConsultItem.ConnectionId, _processorData.LogDocID);
            }
        }

        /// <summary>
        /// Writes a rejected document as UTF-8 under the configured invalid-entry path. A missing
        /// setting is logged as an error, and any exception, such as an IO failure, is logged and
        /// not rethrown, so the rejection still ends the retry loop normally.
        /// </summary>
        protected void SaveInvalidFile(string xml, string key, string jobName)
        {
            try
            {
                if (GeneralSettings.Instance.EntryDocumentsConfig != null && !String.IsNullOrEmpty(GeneralSettings.Instance.EntryDocumentsConfig.PathInvalidEntry))
                {
                    //Adiciona um prefixo diferenciando o documento dos demais
                    string fileName = GetInvalidPath(key, jobName);
                    _log.DebugFormat("Salvando arquivo inválido: {0}", fileName);

                    //Grava o XML gerado
                    File.WriteAllText(fileName, xml, System.Text.Encoding.UTF8);
                }
                else
                {
                    _log.Error("As Configurações Gerais de Documentos de Entrada não foram preenchidas. A Entrada Inválida não pode ser gravada.");
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro gravando entrada inválida. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Builds PathInvalidEntry\jobName\DFE inválidos\year\month\day from the local clock, with
        /// month and day not zero-padded, and creates the folder if needed. The name is CnpjDest,
        /// "##CTeSimp" and the key; FileInfo only splits off the .xml extension, so illegal
        /// characters are removed from the name part alone before the extension is added back.
        /// </summary>
        private string GetInvalidPath(string key, string jobName)
        {
            string pathInvalid = "DFE inválidos";
            string destPath = GeneralSettings.Instance.EntryDocumentsConfig.PathInvalidEntry + "\\" + jobName + "\\" + pathInvalid + "\\" + DateTime.Now.Year.ToString() + "\\" + DateTime.Now.Month.ToString() + "\\" + DateTime.Now.Day.ToString();
            if (!Directory.Exists(destPath))
            {
                Directory.CreateDirectory(destPath);
            }

            string fileName = String.Empty;

            fileName = string.Format("{0}##CTeSimp{1}.xml", DFeConsultItem.CnpjDest, key);

            FileInfo fileInfo = new FileInfo(fileName);
            string fileInfoName = fileInfo.Name;
            string fileInfoExtension = fileInfo.Extension;

            fileInfoName = fileInfoName.Trim().Replace(fileInfoExtension, "");

            return destPath + String.Format(@"\{0}{1}", HelperXml.RemoveIllegalCharactersFromFileName(fileInfoName), fileInfoExtension);
        }


        /// <summary>
        /// Prefers the dhEmi element and falls back to dEmi; the text is converted with the current
        /// culture's date rules, and unparsable text throws, failing the attempt.
        /// </summary>
        protected DateTime GetEmissionDate(XDocument xDoc)
        {
            return Convert.ToDateTime(xDoc.FindElement("dhEmi").ValueOrNull() ?? xDoc.FindElement("dEmi").ValueOrDefault());
        }

        /// <summary>
        /// Responsável por efetuar a inserção de um registro na Tabela TBENTRYDOCUMENT.
        /// </summary>
        /// <param name="logDocId">O ID do log documento que está associado ao documento de entrada.</param>
        /// <param name="cnpj">O CNPJ da pessoa que está efetuando a consulta.</param>
        /// <param name="proc">A PROC para completar na Tabela TBENTRYDOCUMENT.</param>
        /// <param name="operationType">Tipo de operação do documento de entrada.</param>
        /// <param name="cnpjToma">O CNPJ tomador do serviço.</param>
        protected void InsertTbEntryDocument(long logDocId, string cnpj, string proc, string cnpjToma = null, int? operationType = null)
        {
            // The proc is reparsed without namespaces and ns is whatever namespace the root still
            // has, so ns + name lookups match plain names. emit/xNome and total/vTPrest are
            // required: First throws when either is missing. vTPrest is read with en-US rules, so
            // "1500.75" gives 1500.75 whatever the server culture; vTotDFe is optional and may
            // stay null.
            proc = proc.RemoveNamespaceFromXml();
            XDocument xDoc = XDocument.Parse(proc);
            XNamespace ns = xDoc.Root.Name.Namespace;
            string emitName = xDoc.Descendants(ns + "emit").Descendants(ns + "xNome").First().Value;
            double total = Convert.ToDouble(xDoc.Descendants(ns + "total").Descendants(ns + "vTPrest").First().Value, new CultureInfo("en-US"));
            double? totalDFe = null;
            totalDFe = TryParseDoubleFromElement(xDoc, ns, "total", "vTotDFe");

            _log.Debug($"Inserido documento na TBENTRYDOCUMENT para o LogDocId: {logDocId}, CNPJToma : {cnpjToma}");
            _docEntryService.InsertDocumentEntry(logDocId, emitName, total, cnpj, cnpjToma, EntryDocumentsEntryTypeEnum.AutomaticDownload, operationType, totalValueDFe: totalDFe);

            // When the COLD update report is enabled, a TypeEntry report entry built from the
            // processor data is inserted after the entry row.
            if(GeneralSettings.Instance.ColdConfig.UpdateReport)
            {
                _coldUpdateManagerService.InsertColdUpdate(_coldUpdateManagerService.CreateColdUpdateManagerReport(_processorData, EntryDocumentsEntryTypeEnum.AutomaticDownload.GetDescription(), false, ColdUpdateReportKindEnum.TypeEntry));
            }
        }

        /// <summary>
        /// Returns false only when BlockDocumentsDuplicate is set and the log-document service
        /// finds the key under another job; the check uses _processorData.DocumentKey, and the
        /// argument appears only in the log line.
        /// </summary>
        private bool ValidateDocumentProcessOtherJobDuplicate(string documentKey)
        {
            this._log.Debug("Validando se o Job permite documento já processado por outro Job.");
            if (this.EntryCTeJob.XMLConfig.BlockDocumentsDuplicate)
            {
                if (this._processorData.LogDocumentService.ContainsDocumentsProcessOtherJob(this._processorData.DocumentKey))
                {
                    this._log.DebugFormat("O documento {0} foi bloqueado, pois o Job {1} não permite documento já processado por outro Job.", documentKey, this.EntryCTeJob.jobName);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// With both flags off, the default true accepts every document. Under
        /// ValidateCnpjOutsource, the first autXML CNPJ found in the job's list accepts the
        /// document and sets setStatusOutSource. Under ProcessOnlyIfCnpjIsTaker, a listed toma CNPJ
        /// accepts it. When a flag is on and nothing matches, the result is false.
        /// </summary>
        private bool ValidateCNPJ(XDocument xml, ref bool setStatusOutSource, ref bool blockEmit)
        {
            bool result = true;

            if (this.EntryCTeJob.XMLConfig.ValidateCnpjOutsource)
            {
                //Vamos ver se encontramos o cnpj para validar
                result = false;
                var autorizacoes = xml.FindElements("autXML");
                if (autorizacoes != null || autorizacoes.Any())
                {
                    //Verificando se o cnpj autorizado está dentro daqueles previstos no Job (cnpjsoutsource)
                    foreach (XElement item in autorizacoes)
                    {
                        var cnpj = item.FindChild("CNPJ").ValueOrDefault();
                        if (ValidateExistCNPJ(cnpj, this.EntryCTeJob.XMLConfig.CnpjList))
                        {
                            setStatusOutSource = true;
                            return true;
                        }
                    }
                }
            }
            if (EntryCTeJob.XMLConfig.ProcessOnlyIfCnpjIsTaker)
            {
                result = false;

                string cnpjToma = null;
                string validar = xml.FindElement("toma").ValueOrDefault();
                if (String.IsNullOrEmpty(validar)) result = false;

                // FindElement takes the first toma element anywhere in the document.
                cnpjToma = xml.FindElement("toma").FindChild("CNPJ").ValueOrDefault();

                if (ValidateExistCNPJ(cnpjToma, this.EntryCTeJob.XMLConfig.CnpjList)) return true;
            }

            return result;
        }

        /// <summary>
        /// A CNPJ matches an exact entry or any entry it starts with, so a list item holding only
        /// leading digits such as "12345678" admits every CNPJ that begins with them. A null or
        /// empty CNPJ never matches, and an empty list entry matches any non-empty CNPJ.
        /// </summary>
        private bool ValidateExistCNPJ(string cnpj, List<String> cnpList)
        {
            bool result = (!String.IsNullOrEmpty(cnpj) && (cnpList.Contains(cnpj) || cnpList.Any(x => cnpj.StartsWith(x))));
            return result;
        }


        /// <summary>
        /// Responsável por processar as informações vindas do documento XML procCTeSimp valido no processo de
        /// entrada de dados.
        /// </summary>
        /// <param name="xmlItem">XML do documento para atualizar o status para autorizado.</param>
        private void HandleProcCTe(string xmlItem)
        {
            // Captured once at the start and used as the EntryDate of the analytics context at the
            // end.
            DateTime entryDate = DateTime.Now;

            List<DAOMethodInvocationItem> methodInvocations = new List<DAOMethodInvocationItem>();
            XDocument xmlDocCTeSimp = XDocument.Parse(xmlItem.RemoveNamespaceFromXml());
            string _documentKey = XDocument.Parse(xmlItem.RemoveNamespaceFromXml()).FindElement("protCTe").FindChild("chCTe").ValueOrDefault().RemoveDocumentKeyPrefix();
            string _xmlFileName = String.Format("CTe{0}_procCTeSimp.xml", _documentKey);
            /**
             * Vamos criar os processos
             **/
            NewProcessVO NewProcessRegistry = CreateRegistryProcess(ProcessorEnum.Registry, EntryCTeJob.id, _processorData.LogDocID, xmlItem, _xmlFileName);
            // The registry process holds the original XML under the file name
            // CTe{key}_procCTeSimp.xml. The EntryProcCTeSimp child is created already Processed on
            // the CT-e connection, and its ProcessDataID is copied into the processor data.
            NewProcessVO NewProcessCTe = CreateSpecificProcess(ProcessorEnum.EntryProcCTeSimp, NewProcessRegistry, CteConnection.id, NewProcessStatus.Processed);

            // integrateTransferDocument being true means the document is a transfer that must not
            // go to ERP integration.
            bool isTransferDocument = false, integrateTransferDocument = false;

            _processorData.ProcessDataID = NewProcessCTe.ProcessDataID;
            //Vamos ver se é necessário inserir ou não na COLD

            if (EntryCTeJob.XMLConfig.DontInsertColdTransferDocuments)
                isTransferDocument = VerifyTransferDocument(xmlDocCTeSimp);            

            // Transfer detection runs only under DontInsertColdTransferDocuments; otherwise
            // isTransferDocument stays false, and a COLD send process is queued as NotProcessed
            // whenever a COLD connection id is configured.
            if (!isTransferDocument && EntryCTeJob.XMLConfig.CTeColdConnectionID > 0)
                //Vamos criar o processo COLD para esse processo
                CreateSpecificProcess(ProcessorEnum.EntryColdNFeCteAuthSend, NewProcessRegistry, EntryCTeJob.XMLConfig.CTeColdConnectionID, NewProcessStatus.NotProcessed);
            // A transfer kept out of COLD is marked deletable and gets an informative status;
            // methodInvocations is passed along, the same list later sent to InvokeDAOMethods.
            if (isTransferDocument)
            {
                _processorData.LogDocumentService.SetAllowDelete(_processorData.LogDocID, true);
                MessagesManager.AddLogMessageAndStatus(processID: _processorData.ProcessID, logDocID: _processorData.LogDocID, status: LogDocumentStatusEnum.TransferDocumentDontInsertInCold,
                    generalMessage: Messages.TransferDocumentDontInsertInCold, messageStatus: StatusMessages.Informativo, sameTransactionMethods: methodInvocations);
            }
            if (EntryCTeJob.XMLConfig.DontIntegrateTransferDocuments)
                integrateTransferDocument = VerifyTransferDocument(xmlDocCTeSimp);

            // No ERP integration process is created in a central environment, nor for transfer
            // documents when DontIntegrateTransferDocuments is set.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !integrateTransferDocument)
                CreateSpecificProcess(ProcessorEnum.EntryERPIntegrationProc, NewProcessRegistry, CteConnection.id, NewProcessStatus.NotProcessed);

            if (integrateTransferDocument)
                MessagesManager.AddLogMessageAndStatus(processID: _processorData.ProcessID, logDocID: _processorData.LogDocID, status: LogDocumentStatusEnum.TransferDocumentDontIntegrate,
                    generalMessage: Messages.TransferDocumentDontIntegrateInERPIntegration, messageStatus: StatusMessages.Informativo, sameTransactionMethods: methodInvocations);
            /**
             * Mudando os processos pendentes
             **/
            this.ChangePendingProcess();

            // The statistics item is recorded as Authorized for an entry document and queued into
            // methodInvocations, which then runs in a single InvokeDAOMethods call.
            StatisticsItemVO statisticsItem = new StatisticsItemVO(xmlItem, _documentKey, StatisticsStatus.Authorized, false, StatisticsDocumentType.Entrada, EntryCTeJob, CteConnection.ambientType,
                    -1);
            methodInvocations.Add(new DAOMethodInvocationItem(DAOMethod.InsertOrUpdateStatisticsItem, new object[] { statisticsItem }));

            _processorData.ProcessService.InvokeDAOMethods(methodInvocations);

            // In a central environment the CT-e process gets the full confirmation sequence of
            // statuses and then a final status chosen from infProt/cStat; elsewhere it is simply
            // marked EntryAuthorized.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                MessagesManager.InsertLogMessage(processID: NewProcessCTe.ProcessID, logDocID: NewProcessCTe.LogDocId, generalMessage: Messages.AskingWaitingConfirmation,
                    messageStatus: StatusMessages.Warning);
                MessagesManager.InsertLogStatus(processID: NewProcessCTe.ProcessID, logDocID: NewProcessCTe.LogDocId, status: LogDocumentStatusEnum.EntryProcessing);
                MessagesManager.InsertLogStatus(processID: NewProcessCTe.ProcessID, logDocID: NewProcessCTe.LogDocId, status: LogDocumentStatusEnum.EntryConfirmationOK);
                MessagesManager.InsertLogStatus(processID: NewProcessCTe.ProcessID, logDocID: NewProcessCTe.LogDocId, status: LogDocumentStatusEnum.EntryConfirmated);
                MessagesManager.InsertLogMessage(processID: NewProcessCTe.ProcessID, logDocID: NewProcessCTe.LogDocId, generalMessage: Messages.AuthorizedTranslateToEntryProc,
                    messageStatus: StatusMessages.Informativo);
                string cStat = xmlDocCTeSimp.FindElement("infProt").FindChild("cStat").ValueOrDefault();
                // cStat is compared with the text of each cStats member's GetHashCode; a code
                // matching none of the listed values falls through to EntryAuthorized.
                if (cStat == cStats.AuthorizedOutOfDate.GetHashCode().ToString())
                {
                    MessagesManager.InsertLogStatus(processID: NewProcessCTe.ProcessID, logDocID: NewProcessCTe.LogDocId, status: LogDocumentStatusEnum.EntryAuthorizedOutOfDate);
                    MessagesManager.InsertLogMessage(processID: NewProcessCTe.ProcessID, logDocID: NewProcessCTe.LogDocId, generalMessage: Messages.DocumentoAutorizado, messageStatus: StatusMessages.Informativo);
                }
                else if (cStat.IsIn(cStats.Forbidden.GetHashCode().ToString(), cStats.ForbiddenEmitIrregularity.GetHashCode().ToString(),
                cStats.ForbiddenDestIrregularity.GetHashCode().ToString(), cStats.ForbiddenDestUfDisabled.GetHashCode().ToString()))
                {
                    MessagesManager.InsertLogStatus(processID: NewProcessCTe.ProcessID, logDocID: NewProcessCTe.LogDocId, status: LogDocumentStatusEnum.Forbidden);
                    MessagesManager.InsertLogMessage(processID: NewProcessCTe.ProcessID, logDocID: NewProcessCTe.LogDocId, generalMessage: Messages.Forbidden,
                    messageStatus: StatusMessages.Informativo);
                }
                else if (cStat == cStats.Canceled.GetHashCode().ToString())
                {
                    MessagesManager.InsertLogStatus(processID: NewProcessCTe.ProcessID, logDocID: NewProcessCTe.LogDocId, status: LogDocumentStatusEnum.EntryCancelled);
                    MessagesManager.InsertLogMessage(processID: NewProcessCTe.ProcessID, logDocID: NewProcessCTe.LogDocId, generalMessage: Messages.Cancelled, messageStatus: StatusMessages.Informativo);
                }
                else if (cStat == cStats.CanceletOutOfDate.GetHashCode().ToString())
                {
                    MessagesManager.InsertLogStatus(processID: NewProcessCTe.ProcessID, logDocID: NewProcessCTe.LogDocId, status: LogDocumentStatusEnum.EntryCancelledOutOfDate);
                    MessagesManager.InsertLogMessage(processID: NewProcessCTe.ProcessID, logDocID: NewProcessCTe.LogDocId, generalMessage: Messages.Cancelled, messageStatus: StatusMessages.Informativo);
                }
                else
                {
                    MessagesManager.InsertLogStatus(processID: NewProcessCTe.ProcessID, logDocID: NewProcessCTe.LogDocId, status: LogDocumentStatusEnum.EntryAuthorized);
                    MessagesManager.InsertLogMessage(processID: NewProcessCTe.ProcessID, logDocID: NewProcessCTe.LogDocId, generalMessage: Messages.DocumentoAutorizado, messageStatus: StatusMessages.Informativo);
                }
            }
            else
            {
                MessagesManager.InsertLogMessageAndStatus(processID: NewProcessCTe.ProcessID, logDocID: NewProcessCTe.LogDocId, status: LogDocumentStatusEnum.EntryAuthorized,
                    generalMessage: Messages.DocumentoAutorizado, messageStatus: StatusMessages.Informativo);
            }

            // When the job's space data analysis flag is set, a reception context with origin DFe
            // is inserted, then the stored proc for the same key is updated.
            if (this.EntryCTeJob.XMLConfig.TORRELIOSpaceDataAnalysis)
            {
                PowerBI.Context.CTe.CTeReceptionContext context = new PowerBI.Context.CTe.CTeReceptionContext()
                                {
                                    Job = this.EntryCTeJob,
                                    DocumentKey = _documentKey,
                                    ProcCTe = xmlItem,
                                    EntryDate = entryDate,
                                    DocumentType = DocumentTypeEnum.Documento,
                                    Origin = VO.PowerBI.Enum.OriginEnum.DFe
                                };
                PowerBI.PowerBIManager.InsertCTeReception(context);
                PowerBI.PowerBIManager.UpdateProcCTeReception(_documentKey, xmlItem);
            }
        }
        #endregion Métodos Consulta CTe

        #region Métodos de Processamento de Dados
        /// <summary>
        /// Creates the parent process that stores the original document and input file name; it is
        /// added already in Processed status.
        /// </summary>
        protected NewProcessVO CreateRegistryProcess(ProcessorEnum kind, int jobId, long logDocId, string documentLegacy, string fileName)
        {
            NewProcessVO newProcess = new NewProcessVO();
            newProcess.JobID = jobId;
            newProcess.LogDocId = logDocId;
            newProcess.OriginalDocument = documentLegacy;
            newProcess.ProcessorType = kind;
            newProcess.InputFileName = fileName;
            newProcess.Status = NewProcessStatus.Processed;
            _processorData.ProcessService.AddProcess(newProcess);
            return newProcess;
        }

        /// <summary>
        /// Child processes copy the job, log document and ProcessDataID from the registry and point
        /// to it through RegistryProcessID, so the registry must have gone through AddProcess
        /// first. connectionId and printId are narrowed to int. HandleProcCTe uses Processed for
        /// the CT-e entry itself and NotProcessed for the COLD and ERP follow-ups.
        /// </summary>
        protected NewProcessVO CreateSpecificProcess(ProcessorEnum kind, NewProcessVO registryProcess, long connectionId, NewProcessStatus processStatus, long printId = 0)
        {
            NewProcessVO newProcess = new NewProcessVO();
            newProcess.JobID = registryProcess.JobID;
            newProcess.LogDocId = registryProcess.LogDocId;
            newProcess.ProcessDataID = registryProcess.ProcessDataID;
            newProcess.RegistryProcessID = registryProcess.ProcessID;
            newProcess.ProcessorType = kind;
            newProcess.Status = processStatus;
            newProcess.ConnectionID = (int)connectionId;
            newProcess.PrinterID = (int)printId;
            _processorData.ProcessService.AddProcess(newProcess);
            return newProcess;
        }

        /// <summary>
        /// Returns true when uUtil.GetRootCnpj yields the same value for the first emit CNPJ and
        /// the first dest CNPJ found in the document.
        /// </summary>
        public bool VerifyTransferDocument(XDocument xDoc)
        {
            //Lemos o Emit
            var emitCnpj = xDoc.FindElement("emit").FindChild("CNPJ").ValueOrDefault();

            //Lemos o Dest
            var destCnpj = xDoc.FindElement("dest").FindChild("CNPJ").ValueOrDefault();
            //Se os 8 primeiros forem iguais ele retorna verdadeiro
            if (uUtil.GetRootCnpj(emitCnpj) == uUtil.GetRootCnpj(destCnpj))
                return true;
            else
                return false;
        }           
        

        /// <summary>
        /// Moves every EntryColdSendEvent process of the current LogDocID from Waiting to
        /// NotProcessed; HandleProcCTe calls it after creating the new processes.
        /// </summary>
        protected void ChangePendingProcess()
        {

            List<long> pendingProcess = _processorData.ProcessService.GetProcessIdList(_processorData.LogDocID, NewProcessStatus.Waiting, new ProcessorEnum[] { ProcessorEnum.EntryColdSendEvent });
            foreach (long processId in pendingProcess)
            {
                _processorData.ProcessService.SetProcessStatus(processId, NewProcessStatus.NotProcessed);
            }
        }

        /// <summary>
        /// Returns the first parent/child value parsed with en-US rules and NumberStyles.Any, so
        /// "1,234.50" gives 1234.5; a missing element, blank text or unparsable text gives null
        /// instead of throwing.
        /// </summary>
        private double? TryParseDoubleFromElement(XDocument xDoc, XNamespace ns, string parentTag, string childTag)
        {
            var element = xDoc.Descendants(ns + parentTag)
                              .Descendants(ns + childTag)
                              .FirstOrDefault();
            string rawValue = element?.Value;
            if (string.IsNullOrWhiteSpace(rawValue))
                return null;
            if (double.TryParse(rawValue, NumberStyles.Any, new CultureInfo("en-US"), out var parsed))
                return parsed;

            return null;
        }
        #endregion
    }
}
