/*
 * Holds CTe-specific steps of a connector filter processor that rewrite the legacy document XML
 * and record progress in the processing database. VerifyXNomeTags and VerifyContingencyTags adjust
 * a ProcessVO's DocumentLegacy before it is sent, and the second hands the XML changes to
 * SetContingencyTags. RemoveAdditionalTagsFromXml strips a control tag from every held copy of the
 * incoming document and logs import and protocol messages. The two Ped methods turn a request file
 * into consult records and always finish through EndPedProcess. All of them read shared state from
 * _filterProcessor and reach the database through _pool, mostly wrapped in
 * _databaseAccessFacade.InvokeSingleMethod.
 */
using log4net;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Manager;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Integration.Csv;
using JalvaTec.eForms.New.Core.Business.Impl.Util.Email;
using JalvaTec.eForms.New.Core.Business.Impl.Util.Validation;
using JalvaTec.eForms.New.Core.Business.Impl.Util.Validation.Layout;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Auxiliary;
using JalvaTec.eForms.New.Core.Business.Model.VO.Company;
using JalvaTec.eForms.New.Core.Business.Model.VO.Company.Insurance;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.Csv;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.Database;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.File;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.Service;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.Webservice;
using JalvaTec.eForms.New.Core.Business.Model.VO.Email;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job.Batch;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job.Old;
using JalvaTec.eForms.New.Core.Business.Model.VO.Layout;
using JalvaTec.eForms.New.Core.Business.Model.VO.Legacy;
using JalvaTec.eForms.New.Core.Business.Model.VO.Manipulation;
using JalvaTec.eForms.New.Core.Business.Model.VO.Manipulation.Csv;
using JalvaTec.eForms.New.Core.Business.Model.VO.Manipulation.Csv.Layout;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process.ManipulationAttributes;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process.ManipulationTags;
using JalvaTec.eForms.New.Core.Business.Model.VO.SefazServiceStatus;
using JalvaTec.eForms.New.Core.Business.Model.VO.SefazStatusConsult;
using JalvaTec.eForms.New.Core.Business.Model.VO.Util;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Business.Manager;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.Remoting;
using JalvaTec.Services.Util;
using JalvaTec.Validation.VO;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    public partial class CTeConnectorFilterProcessor : AbstractConnectorFilterProcessor
    {
        /// <summary>
        /// These helpers start as null and are not set by the constructor below; _xmlHelperCTe is
        /// read by VerifyContingencyTags.
        /// </summary>
        private Core.IBusiness.Interfaces.Util.IXmlDataHelper _xmlDataHelper = null;
        private ICTeServices.Interfaces.Util.IXmlHelperCTe _xmlHelperCTe = null;
        private ICTeServices.Interfaces.Util.IEventsHelperCTe _eventsHelperCTe = null;
        private Core.IBusiness.Interfaces.Util.IProcessorHelper _processorHelper = null;
        private Core.IBusiness.Interfaces.Util.IOutputConnectionHelper _outputConnectionHelper = null;

        private Util.TxtFileTypeCTe TxtFileTypeCTe = new Util.TxtFileTypeCTe();

        Core.IBusiness.Interfaces.Manager.Integration.IERPIntegrationManager _erpIntegrationManager = null;

        private CteConnectionVO _connection;

        private ICTeServices.Interfaces.Util.ITechnicalManagerHelper _technicalManagerHelperCTe = null;
        private ICTeServices.Interfaces.Util.IProcessorHelperCTe _processorHelperCTe;

        /// <summary>
        /// Oblato.Parser.XmlManipulation - utilizado para tratamento de tags XML
        /// </summary>
        private Oblato.Parser.XmlManipulation xMan = new Oblato.Parser.XmlManipulation();

        /// <summary>
        /// The body adds nothing to the base constructor, which receives the processor DTO
        /// unchanged.
        /// </summary>
        public CTeConnectorFilterProcessor(ProcessorDTO processor) : base(processor)
        {

        }

        /// <summary>
        /// Rewrites only when the output connection is in the Homologacao ambient. In that case
        /// each xNome whose parent is rem, exped, receb, dest or toma is overwritten with a
        /// no-fiscal-value notice, and the same notice becomes the log document's DestName.
        /// </summary>
        private void VerifyXNomeTags(Core.Business.Model.VO.Process.ProcessVO process)
        {
            CteConnectionVO connection = (CteConnectionVO)_filterProcessor.TorrelioJob.TorrelioLinkComponent.OutputConnection;

            if (connection.AmbientType == (int)JalvaTec.eForms.VO.Datacenter.AmbientKindEnum.Homologacao)
            {
                // The unhyphenated CTE spelling is used only when ConnectionCte400 is true and
                // UseHyphen is false; every other combination gives CT-E.
                string mensagem = connection.ConnectionCte400 && !connection.UseHyphen
                                    ? "CTE EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL"
                                    : "CT-E EMITIDO EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";

                XDocument document = XDocument.Parse(process.ProcessData.DocumentLegacy);
                // ToList forces the lazy Select to run; without it SetValue would never be called
                // and the document would be saved unchanged.
                var elements = document.FindElements("xNome")
                                       .Where(item => item.Parent.Name.IsIn("rem", "exped", "receb", "dest", "toma"))
                                       .Select(item =>
                                       {
                                           item.SetValue(mensagem);
                                           return item;
                                       })
                                       .ToList();
                // XDocument.ToString indents the output and leaves out any XML declaration the
                // legacy text carried.
                process.ProcessData.DocumentLegacy = document.ToString();
                process.LogDocument.DestName = mensagem;
            }

            // Logged on every call, whatever the ambient.
            _log.DebugFormat($"Conexão: {connection.Name} está com o parâmetro usar hífen: {connection.UseHyphen}");
        }

        /// <summary>
        /// Acts only on CTeSend processes whose key carries the Scan or Svc_AN emission type; other
        /// kinds and emission types leave the document as it is. dhCont and xJust come, in order of
        /// preference, from an earlier AutomaticContingency process, from ExtraDoc, or are built
        /// here.
        /// </summary>
        protected void VerifyContingencyTags(Core.Business.Model.VO.Process.ProcessVO process)
        {
            if(process.Kind == Core.Business.Model.Enum.ProcessorEnum.CTeSend)
            {
                // After the prefix is removed, index 34 holds the single emission-type digit
                // compared below; a key shorter than 35 characters makes Substring throw.
                string contingencyMode = process.LogDocument.DocumentKey.RemoveDocumentKeyPrefix().Substring(34, 1);
                if (contingencyMode.Equals(((int)EmissionType.Scan).ToString()) || contingencyMode.Equals(((int)EmissionType.Svc_AN).ToString()))
                {
                    // When the log document already went through automatic contingency, the values
                    // written then are copied into the current document, replacing any dhCont and
                    // xJust it already has.
                    if (_databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.HasStatus(process.LogDocument.Id, Core.Business.Model.Enum.LogDocumentStatusEnum.AutomaticContingency)))
                    {
                        // Loads the process recorded under the AutomaticContingency status for the
                        // same log document; its data is attached next so its DocumentLegacy can
                        // be parsed.
                        Core.Business.Model.VO.Process.ProcessVO processAutomated = _databaseAccessFacade.InvokeSingleMethod(() =>
                            _pool.ProcessService.GetProcess(process.LogDocument.Id, Core.Business.Model.Enum.LogDocumentStatusEnum.AutomaticContingency)
                        );

                        processAutomated.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() =>
                            _pool.ProcessDataService.GetById(processAutomated.ProcessDataId)
                        );

                        var dataDoc = processAutomated.ProcessData.DocumentLegacy;
                        var xDocument = XDocument.Parse(dataDoc);

                        string dhCont = xDocument.FindElement("ide").FindChild("dhCont").ValueOrDefault();
                        string xJust = xDocument.FindElement("ide").FindChild("xJust").ValueOrDefault();

                        process.ProcessData.DocumentLegacy = SetContingencyTags(process.ProcessData.DocumentLegacy, dhCont, xJust);
                    }
                    else
                    {
                        // A plain text test: a document that already contains <dhCont> is left
                        // untouched on this branch.
                        if (!process.ProcessData.DocumentLegacy.Contains("<dhCont>"))
                        {
                            string dhCont = null;
                            string xJust = null;

                            // The Contains checks avoid parsing an ExtraDoc that cannot hold both
                            // DHCONT and JUSTCONT; the values are read from its dadosAdic element.
                            if (!string.IsNullOrEmpty(process.ProcessData.ExtraDoc) && process.ProcessData.ExtraDoc.Contains("DHCONT") && process.ProcessData.ExtraDoc.Contains("JUSTCONT"))
                            {
                                var extraDocDocument = XDocument.Parse(process.ProcessData.ExtraDoc);

                                dhCont = extraDocDocument.FindElement("dadosAdic").FindChild("DHCONT").ValueOrDefault();
                                xJust = extraDocDocument.FindElement("dadosAdic").FindChild("JUSTCONT").ValueOrDefault();
                            }

                            // If either value is still empty, both are replaced: xJust gets the
                            // fixed text and dhCont is computed, so a DHCONT found without
                            // JUSTCONT is discarded.
                            if (string.IsNullOrEmpty(dhCont) || string.IsNullOrEmpty(xJust))
                            {
                                var docDocument = XDocument.Parse(process.ProcessData.DocumentLegacy);
                                // The versao attribute of infCte decides below whether the
                                // timestamp carries a zone offset.
                                var version = docDocument.FindElement("infCte").Attribute("versao").ValueOrDefault();
                                xJust = "Falha de comunicacao";


                                // The emission date is needed on both branches, as the upper bound
                                // for the calculated date or as dhCont itself.
                                DateTime emissionDate = _xmlHelperCTe.GetEmissionDate(process.ProcessData.DocumentLegacy, false);

                                // With CalculateContingencyDate on, dhCont is the current time
                                // shifted by the connection's TimeZone in minutes; otherwise it is
                                // the emission date.
                                if (_filterProcessor.TorrelioJob.JobConfigXmlObject.Fields.CalculateContingencyDate)
                                {
                                    DateTime dhContDate = DateTime.Now.AddMinutes(((CteConnectionVO)_filterProcessor.TorrelioJob.TorrelioLinkComponent.OutputConnection).TimeZone);
                                    // Keeps dhCont from landing on a later day than emission: a
                                    // document emitted on day D with a shifted time of 00:15:00 on
                                    // day D+1 gets day D at 00:15:00, keeping the clock time.
                                    if (dhContDate.Date > emissionDate.Date)
                                        dhContDate = new DateTime(emissionDate.Year, emissionDate.Month, emissionDate.Day, dhContDate.Hour, dhContDate.Minute, dhContDate.Second);
                                    // Versions 3.00 and 4.00 get the zzz suffix, which writes the
                                    // offset of the machine's local time zone such as -03:00;
                                    // other versions get a timestamp without offset.
                                    if (version == "3.00" || version == "4.00")
                                        dhCont = dhContDate.ToString("yyyy-MM-ddTHH:mm:sszzz");
                                    else
                                        dhCont = dhContDate.ToString("yyyy-MM-ddTHH:mm:ss");
                                }
                                else
                                {
                                    if (version == "3.00" || version == "4.00")
                                        dhCont = emissionDate.ToString("yyyy-MM-ddTHH:mm:sszzz");
                                    else
                                        dhCont = emissionDate.ToString("yyyy-MM-ddTHH:mm:ss");
                                }
                            }

                            // If SetContingencyTags finds no place to insert the tags, it returns
                            // the text unchanged and this assignment leaves the document as it
                            // was.
                            process.ProcessData.DocumentLegacy = SetContingencyTags(process.ProcessData.DocumentLegacy, dhCont, xJust);
                        }
                    }
                }

            }            
        }

        /// <summary>
        /// Places dhCont and then xJust directly after an anchor element inside ide and returns
        /// compact XML. When ide or the anchor is missing, the original string is returned
        /// untouched.
        /// </summary>
        private static string SetContingencyTags(string xml, string dhCont, string xJust)
        {
            var document = XDocument
                .Parse(xml);

            // The layout is detected from the raw text of an unprefixed CTeSimp start tag, and it
            // selects which anchor elements are searched.
            bool isSimplified = xml.Contains("<CTeSimp");

            // ide is matched on local name only; its namespace is reused for every lookup and new
            // element so they stay in the document's namespace.
            XElement ideElement = document.Descendants()
                .FirstOrDefault(element => element.Name.LocalName == "ide");

            if (ideElement == null)
                return xml;

            XNamespace ns = ideElement.Name.Namespace;

            XElement lastTagElement;

            // The standard layout anchors on toma3 and falls back to toma4; the simplified layout
            // anchors on xDetRetira and falls back to retira.
            if (!isSimplified)
                lastTagElement = ideElement.Element(ns + "toma3") ?? ideElement.Element(ns + "toma4");
            else
                lastTagElement = ideElement.Element(ns + "xDetRetira") ?? ideElement.Element(ns + "retira");

            if (lastTagElement == null)
                return xml;

            XElement dhContElement = ideElement.Element(ns + "dhCont");
            XElement xJustElement = ideElement.Element(ns + "xJust");

            if (dhContElement == null)
                dhContElement = new XElement(ns + "dhCont");

            if (xJustElement == null)
                xJustElement = new XElement(ns + "xJust");

            dhContElement.Value = dhCont;
            xJustElement.Value = xJust;

            // Existing elements are detached and re-added so they end up right after the anchor in
            // the order dhCont, xJust, wherever they stood before; a newly created element has no
            // parent and skips this.
            if (dhContElement.Parent != null)
                dhContElement.Remove();

            if (xJustElement.Parent != null)
                xJustElement.Remove();

            lastTagElement.AddAfterSelf(dhContElement, xJustElement);

            // DisableFormatting writes the result without added indentation or line breaks.
            return document.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Runs three independent steps on the filter's incoming document: import logging, removal
        /// of the NaoDisponibilizarEmailParceiroNegocio tag, and protocol logging.
        /// </summary>
        private void RemoveAdditionalTagsFromXml(Core.Business.Model.VO.Process.ProcessVO especific, Core.IBusiness.Interfaces.DTO.IProcessorDTO specificProcessor)
        {
            // A raw text test: only documents containing <origem>10 get an import message and the
            // MessageReceived status, and the presence of <evento decides whether it reads as an
            // event or a document import.
            if (_filterProcessor.OriginalDocument.IndexOf("<origem>10") != -1)
            {
                if (_filterProcessor.OriginalDocument.Contains("<evento"))
                {
                    _databaseAccessFacade.InvokeSingleMethod(() =>
                        _pool.LogDocumentMessageService.InsertLogMessage(especific, especific.LogDocument, MessageKindEnum.Geral, StatusMessages.Informativo, (int)JalvaTec.eFormsMessages.Messages.CTE_LOG_QUEUE, "Evento Importado", MessageType.Geral));
                    _databaseAccessFacade.InvokeSingleMethod(() =>
                        _pool.LogDocumentStatusService.InsertLogStatus(especific, especific.LogDocument, (int)JalvaTec.eFormsMessages.Messages.CTE_LOG_QUEUE, LogDocumentStatusEnum.MessageReceived));
                }
                else
                {
                    _databaseAccessFacade.InvokeSingleMethod(() =>
                        _pool.LogDocumentMessageService.InsertLogMessage(especific, especific.LogDocument, MessageKindEnum.Geral, StatusMessages.Informativo, (int)JalvaTec.eFormsMessages.Messages.CTE_LOG_QUEUE, "Documento Importado", MessageType.Geral));
                    _databaseAccessFacade.InvokeSingleMethod(() =>
                        _pool.LogDocumentStatusService.InsertLogStatus(especific, especific.LogDocument, (int)JalvaTec.eFormsMessages.Messages.CTE_LOG_QUEUE, LogDocumentStatusEnum.MessageReceived));
                }
            }

            // Tags are looked up in the copy cleaned by ReplaceCharactersInXML, while the Replace
            // calls below edit the raw strings.
            string replaceCharactersInXML = _xmlHelper.ReplaceCharactersInXML(_filterProcessor.OriginalDocument);
            var XmlObject = XDocument.Parse(replaceCharactersInXML);

            var naoDisponibilizarEmail = XmlObject.FindElement("NaoDisponibilizarEmailParceiroNegocio")?.Value;
            // Boolean.Parse accepts true or false in any letter case and throws FormatException on
            // any other text.
            if (!string.IsNullOrEmpty(naoDisponibilizarEmail) && Boolean.Parse(naoDisponibilizarEmail))
            {
                _log.DebugFormat($"Removendo tag de não disponibilização de e-mail para parceiro de negócio do XML");
                // The same literal tag text is removed from all four copies: the original
                // document, the filter's eXml, the specific processor's eXml and the process's
                // legacy document.
                _filterProcessor.OriginalDocument = _filterProcessor.OriginalDocument.Replace("<NaoDisponibilizarEmailParceiroNegocio>true</NaoDisponibilizarEmailParceiroNegocio>", String.Empty);
                _filterProcessor.eXml = _filterProcessor.eXml.Replace("<NaoDisponibilizarEmailParceiroNegocio>true</NaoDisponibilizarEmailParceiroNegocio>", String.Empty);
                specificProcessor.eXml = specificProcessor.eXml.Replace("<NaoDisponibilizarEmailParceiroNegocio>true</NaoDisponibilizarEmailParceiroNegocio>", String.Empty);
                especific.ProcessData.DocumentLegacy = especific.ProcessData.DocumentLegacy.Replace("<NaoDisponibilizarEmailParceiroNegocio>true</NaoDisponibilizarEmailParceiroNegocio>", string.Empty);

                _log.DebugFormat($"Atualizando XML na base de processamento do legado");
                // The compressed copy is rebuilt from the edited text with the process's own
                // Encoding before Update, so the stored form matches DocumentLegacy.
                especific.ProcessData.CompressedDocumentLegacy = CompressionHelper.Compress(especific.ProcessData.DocumentLegacy, especific.ProcessData.Encoding);
                _pool.ProcessDataService.Update(especific.ProcessData);
                _log.DebugFormat($"Inserindo status para não disponibilização de e-mail para parceiro de negocio");
                // The status is written with no message code, only
                // NotAvailableByEmailBusinessPartner.
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(especific, especific.LogDocument, null, Core.Business.Model.Enum.LogDocumentStatusEnum.NotAvailableByEmailBusinessPartner));
            }

            var protocoloEnvio = XmlObject.FindElement("protocoloEnvio")?.Value;
            // The message is formatted before the emptiness check. It is only logged when
            // protocoloEnvio has a value. Event files are logged with MessageType.Evento.
            var message = string.Format(JalvaTec.Util.Extension.GetDescription(JalvaTec.eFormsMessages.Messages.CTE_INFORMATION_PROTOCOL), protocoloEnvio);
            if (!string.IsNullOrEmpty(protocoloEnvio))
            {
                if (!_filterProcessor.OriginalDocument.Contains("<evento"))
                {
                    _databaseAccessFacade.InvokeSingleMethod(() =>
                        _pool.LogDocumentMessageService.InsertLogMessage(especific, especific.LogDocument, MessageKindEnum.Geral, StatusMessages.Informativo, (int)JalvaTec.eFormsMessages.Messages.CTE_INFORMATION_PROTOCOL, message));
                }
                else
                {
                    _databaseAccessFacade.InvokeSingleMethod(() =>
                        _pool.LogDocumentMessageService.InsertLogMessage(especific, especific.LogDocument, MessageKindEnum.Geral, StatusMessages.Informativo, (int)JalvaTec.eFormsMessages.Messages.CTE_INFORMATION_PROTOCOL, message, MessageType.Evento));
                }
            }
        }

        /// <summary>
        /// Handles a ped-status request: each consStatServCte element in an .xml input becomes one
        /// SefazServiceStatusVO record for the job's CNPJ, while other input is only logged.
        /// </summary>
        private void PedSefazServicetatusProcessor()
        {
            // ToLower makes the test case-insensitive, and Contains also matches .xml anywhere in
            // the name, not only at its end.
            var isTypeXmlCteService = _filterProcessor.InputFileName.ToLower().Contains(".xml");

            try
            {
                if (isTypeXmlCteService)
                {
                    var doc = XDocument.Parse(_filterProcessor.OriginalDocument);

                    var elements = doc
                        .FindElements("consStatServCte");

                    _log.Debug($"Adicionando {elements.Count()} processo de consulta de status de serviço na base de processamento.");

                    foreach (var element in elements)
                    {
                        // The CNPJ string comes from the job name; GetParamsCNPJAlfa yields the
                        // CnpjBase, CnpjOrdem and CnpjDv stored alongside it, and Convert.ToInt64
                        // below throws if the string is not numeric.
                        var cnpjServiceStatus = HelperXml.GetParamsCNPJAlfa(_filterProcessor.TorrelioJob.GetCnpjFromJobName);

                        // ConsultXml keeps only this element's markup, so a file with several
                        // requests yields one record per request.
                        var sefazStatusServiceVO = new SefazServiceStatusVO()
                        {
                            Cnpj = Convert.ToInt64(_filterProcessor.TorrelioJob.GetCnpjFromJobName),
                            KindFilial = (short)_filterProcessor.TorrelioJob.Kind,
                            IdFilial = _filterProcessor.TorrelioJob.Id,
                            ConsultXml = element.ToString(),

                            CNPJStr = _filterProcessor.TorrelioJob.GetCnpjFromJobName,
                            CNPJBase = cnpjServiceStatus.CnpjBase,
                            CNPJOrdem = cnpjServiceStatus.CnpjOrdem,
                            CNPJDV = cnpjServiceStatus.CnpjDv.HasValue ? (int?)cnpjServiceStatus.CnpjDv.GetValueOrDefault() : null
                        };

                        _pool.SefazServiceStatusService.Create(sefazStatusServiceVO);
                    }

                    _log.Debug($"Processo(s) de consulta de status de serviço na base de processamento inserido(s) com sucesso.");
                }
                else
                    _log.DebugFormat("Consulta de status de serviço não disponível por arquivos .txt.");
            }

            catch (Exception ex)
            {
                // Any exception, such as a parse error or a non-numeric CNPJ, is logged at debug
                // level and not rethrown.
                _log.DebugFormat("Ocorreu um erro durante a leitura do arquivo ped-status: {0}", ex.Message);
            }
            finally
            {
                // Runs even after an exception, so the input is finished whether or not records
                // were written.
                this.EndPedProcess();
            }
        }

        /// <summary>
        /// Handles a ped-cons request in the same pattern, creating one Pending
        /// SefazStatusConsultVO per consSitCTe element of an .xml input.
        /// </summary>
        private void PedStatusConsultProcessor()
        {
            var isTypeXmlCteService = _filterProcessor.InputFileName.ToLower().Contains(".xml");

            try
            {
                if (isTypeXmlCteService)
                {
                    var doc = XDocument.Parse(_filterProcessor.OriginalDocument);

                    var elements = doc
                        .FindElements("consSitCTe");

                    _log.Debug($"Adicionando {elements.Count()} processo de consulta de status do documento na base de processamento.");

                    foreach (var element in elements)
                    {
                        var cnpjServiceStatus = HelperXml.GetParamsCNPJAlfa(_filterProcessor.TorrelioJob.GetCnpjFromJobName);

                        // chCTe, nomeArquivo and codigoRastreamento are looked up through
                        // element.Document, the whole file. EmissionType is the digit at index 34
                        // of the key and Model the two digits from index 20. A missing chCTe gives
                        // 0 for both because Convert.ToInt16 of null is 0, while a key shorter
                        // than 35 characters throws into the catch. ConsultDate is the server's
                        // local time.
                        var sefazStatusConsultVO = new SefazStatusConsultVO()
                        {
                            KindFilial = (short)_filterProcessor.TorrelioJob.Kind,
                            DocumentKey = element.Document.FindElement("chCTe")?.Value,
                            RetXml = null,
                            ConsultDate = DateTime.Now,
                            FileName = element.Document.FindElement("nomeArquivo")?.Value,
                            Tracking = element.Document.FindElement("codigoRastreamento")?.Value,
                            Status = (short)JalvaTec.eForms.Services.Business.SefazStatusConsult.SefazStatusConsultEnum.Pending,
                            EmissionType = Convert.ToInt16(element.Document.FindElement("chCTe")?.Value.Substring(34, 1)),
                            Model = Convert.ToInt16(element.Document.FindElement("chCTe")?.Value.Substring(20, 2)),

                            CNPJStr = _filterProcessor.TorrelioJob.GetCnpjFromJobName,
                            CNPJBase = cnpjServiceStatus.CnpjBase,
                            CNPJOrdem = cnpjServiceStatus.CnpjOrdem,
                            CNPJDV = cnpjServiceStatus.CnpjDv.HasValue ? (int?)cnpjServiceStatus.CnpjDv.GetValueOrDefault() : null
                        };

                        _pool.SefazStatusConsultService.Create(sefazStatusConsultVO);
                    }

                    _log.Debug($"Processo(s) de consulta de status do documento na base de processamento inserido(s) com sucesso.");
                }
                else
                    _log.DebugFormat("Consulta de status de serviço não disponível por arquivos .txt.");
            }

            catch (Exception ex)
            {
                _log.DebugFormat("Ocorreu um erro durante a leitura do arquivo ped-cons: {0}", ex.Message);
            }
            finally
            {
                this.EndPedProcess();
            }
        }

        /// <summary>
        /// Closes a request whatever its outcome: a file input is deleted at _inputFileName if it
        /// still exists, while a database input has its registry process set to Processed.
        /// </summary>
        private void EndPedProcess()
        {
            if (!_filterProcessor.FromDBInput)
            {
                if (File.Exists(_inputFileName))
                    File.Delete(_inputFileName);
            }
            else
            {
                _log.DebugFormat("Alterando status do processo original para Processado. Documento {0}", _filterProcessor.InputFileName);

                _databaseAccessFacade.InvokeSingleMethod(() =>
                    _pool.ProcessService.SetProcessStatus(_filterProcessor.RegistryProcessID, Core.Business.Model.Enum.ProcessStatusEnum.Processed)
                );
            }
        }
    }
}
