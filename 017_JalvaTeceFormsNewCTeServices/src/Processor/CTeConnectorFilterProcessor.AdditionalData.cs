/*
 * Rejects CT-e processes and rewrites outgoing CT-e XML before it is sent. RejectDocument
 * finalizes or creates the log document, saves a registry copy of the original process into the
 * shared _filterProcessorRegistryProcess field, saves the failing process with Error status and
 * logs a rejection status. When the job enables it, RejectDocument also reports the emission to
 * Power BI. AddAdditionalData merges the job's configured additional fields into the dadosAdic
 * block of each cancellation, inutilization or unlinked-event XML, and replaces the caller's list
 * contents in place. The validators check a substitution key length and align the inutCTe version
 * attribute with the output connection.
 */
using log4net;
using Spring.Transaction.Interceptor;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.Messenger;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.VO.Event.Factory;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Adapter;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.Remoting.XmlManipulation;
using JalvaTec.eForms.Services.Business.CTeServices;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using System.Xml.Linq;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Business.PowerBI.Context.CTe;
using JalvaTec.eForms.Services.Business.PowerBI;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    /// <summary>
    /// Processador responsável pelo monitoramento dos arquivos EDI e a distribuição destes arquivos aos demais processadores para gerar o CTe.
    /// </summary>
    public partial class CTeConnectorFilterProcessor : AbstractConnectorFilterProcessor
    {
        #region Métodos

        /// <summary>
        /// Hides the base RejectDocument. It ends the log document as Finalized, either by updating
        /// the DocumentStatus column of an existing row or by creating the row. It then persists
        /// the registry and error processes and returns the process instance that
        /// ProcessService.Create gives back.
        /// </summary>
        private new ProcessVO RejectDocument(ProcessVO process)
        {
            if (process.LogDocument.Id > 0)
            {
                // Only the DocumentStatus property is passed to UpdateById, so the other log
                // document fields keep their stored values.
                process.LogDocument.DocumentStatus = (int)LogDocumentPendingStatusEnum.Finalized;
                 _databaseAccessFacade
                    .InvokeSingleMethod(() => _pool.LogDocumentService
                        .UpdateById(process.LogDocument, process.LogDocument.GetPropertyInfo(() => process.LogDocument.DocumentStatus)));
            }
            else if (process.LogDocument != null && process.LogDocument.Id < 1)
            {
                process.LogDocument.DocumentStatus = (int)LogDocumentPendingStatusEnum.Finalized;
                // The created log document replaces the in-memory one, so later steps such as
                // InsertLogStatus use the instance returned by Create.
                process.LogDocument = _databaseAccessFacade
                    .InvokeSingleMethod(() => _pool.LogDocumentService.Create(process.LogDocument));
            }

            // Stored in a field rather than a local, so the registry process stays available on
            // the processor after this call.
            _filterProcessorRegistryProcess = GetOriginalProcess(_filterProcessor, _eventsHelperCTe.IsEventProcessTypeCTe(process.Kind));

            // Runs only in the central environment and only when the registry legacy XML has a
            // codigoRastreamento tag. The cleaned XML is rebuilt from
            // _filterProcessor.OriginalDocument, not from that legacy text.
            if(GeneralSettings.Instance.CentralConfig.IsCentralAmbient && _filterProcessorRegistryProcess.ProcessData.DocumentLegacy.IndexOf("<codigoRastreamento") != -1)
            {
                var normalizedXml = _xmlHelper.ReplaceCharactersInXML(_filterProcessor.OriginalDocument);
                var xdoc = XDocument.Parse(normalizedXml);
                // FindElement removes one match per pass, so the loop repeats until no nomeArquivo
                // or codigoRastreamento element is left anywhere in the document.
                while (xdoc.ElementExists("nomeArquivo") || xdoc.ElementExists("codigoRastreamento"))
                {
                    xdoc.FindElement("nomeArquivo")?.Remove();
                    xdoc.FindElement("codigoRastreamento")?.Remove();
                }

                _filterProcessorRegistryProcess.ProcessData.DocumentLegacy = xdoc.ToString();
            }

            // Saves the registry data before the registry process, then links that process to the
            // rejected one through RegistryProcess.
            _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.Create(_filterProcessorRegistryProcess.ProcessData));
            _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.Create(_filterProcessorRegistryProcess));

            process.RegistryProcess = _filterProcessorRegistryProcess;
            process.ProcessStatus = ProcessStatusEnum.Error;
            process.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.Create(process.ProcessData));
            process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.Create(process));
            
            // Example: a ConsChCteProcessor in the central environment is logged as
            // NotAuthorizedNFeEmissionTool. Every other kind, or any process outside the central
            // environment, is logged as Rejected.
            LogDocumentStatusEnum status = process.Kind == ProcessorEnum.ConsChCteProcessor && GeneralSettings.Instance.CentralConfig.IsCentralAmbient
                ? LogDocumentStatusEnum.NotAuthorizedNFeEmissionTool
                : LogDocumentStatusEnum.Rejected;
            
            _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService
                .InsertLogStatus(process, process.LogDocument, JalvaTec.eFormsMessages.Messages.CertificadoExpirado.GetHashCode(), status));

            var job = process.Job;
            // The Power BI report runs only when the job's TORRELIOSpaceDataAnalysis field is set.
            // It sends the key without its prefix, the legacy XML, and a protocol block built with
            // the CertificadoExpirado code and the text "Certificado expirado".
            if (job.JobConfigXmlObject.Fields.TORRELIOSpaceDataAnalysis)
            {
                var documentKey = process.LogDocument.DocumentKey.RemoveDocumentKeyPrefix();
                var documentLegacy = process.ProcessData.DocumentLegacy;
                var retXml = _xmlHelperCTe.MountInfProt(documentLegacy, JalvaTec.eFormsMessages.Messages.CertificadoExpirado.GetHashCode(), "Certificado expirado");
                var context = new CTeEmissionContext()
                {
                    JobId = job.Id,
                    ClientId = job.PowerBIConfigObject.ClientId, 
                    ClientSecret = job.PowerBIConfigObject.ClientSecret,
                    DocumentKey = documentKey,
                    DocumentLegacy = documentLegacy,
                    RetXml = retXml,
                    DocumentType = JalvaTec.eForms.VO.PowerBI.Enum.DocumentTypeEnum.Documento
                };
                PowerBIManager.InsertCTeEmission(context);
            }

            return process;
        }

        /// <summary>
        /// Acts only for the four cancellation, inutilization and unlinked-event processor types,
        /// and only when the job has at least one additional field. Each XML is rebuilt with a
        /// dadosAdic block that keeps the existing inner content and appends the configured fields.
        /// The list is changed in place.
        /// </summary>
        private void AddAdditionalData(TorrelioJobVO torrelioJobVO, List<string> eXmlList, IAdapter adapter)
        {
            if (torrelioJobVO.AdditionalDataObject != null && torrelioJobVO.AdditionalDataObject.Fields.Fields.Count > 0
               && adapter.ProcessorType.IsEqualsAny(ProcessorEnum.XmlCancelamentoCTeProcessor, ProcessorEnum.CTeCancelProcessor, ProcessorEnum.XmlInutilizacaoCTeProcessor, ProcessorEnum.EventosNaoVinculadosCTeProcessor))
            {
                List<string> eXmlAdicionadosDadosAdicionaisList = new List<string>();
                foreach (var eXml in eXmlList)
                {
                    // The namespace is stripped before parsing so FindElement can match plain
                    // local names such as dadosAdic.
                    var xml = XDocument.Parse(_xmlHelperCTe.RemoveNamespaceFromXml(eXml));
                    var dadosAdic = xml.FindElement("dadosAdic");
                    bool adicionouTagDadosAdicionais = false;
                    string gerarTagDadosAdicionais = string.Empty;

                    if (torrelioJobVO.AdditionalDataObject != null)
                    {
                        foreach (FieldVO additionalData in torrelioJobVO.AdditionalDataObject.Fields.Fields)
                        {
                            // The opening tag and the existing inner XML are written once, on the
                            // first configured field. Later fields only append child elements.
                            if (!adicionouTagDadosAdicionais)
                            {
                                gerarTagDadosAdicionais = "<dadosAdic>";
                                gerarTagDadosAdicionais += dadosAdic.GetInnerXml();
                                adicionouTagDadosAdicionais = true;
                            }

                            if (dadosAdic != null)
                            {
                                var lstNodesDadosAdicionais = new List<KeyValuePair<string, string>>();
                                foreach (XElement descendant in dadosAdic.Descendants())
                                {
                                    lstNodesDadosAdicionais.Add(new KeyValuePair<string, string>(descendant.Name.LocalName, descendant.ValueOrDefault()));
                                }
                                // Skips a field when the existing block already has an element of
                                // that name whose value contains the configured value, ignoring
                                // case. Example: an existing obs element with ABC123 and a
                                // configured obs of abc is not added again.
                                if (lstNodesDadosAdicionais.Any(x => x.Key == additionalData.Name && x.Value.IndexOf(additionalData.Value, StringComparison.InvariantCultureIgnoreCase) > -1))
                                {
                                    continue;
                                }
                            }
                            // Directory fields are appended only when ValidAddicionalData allows
                            // them and the existing child value differs from the configured one.
                            // Example: B2BDirectory with the same path as the current child is
                            // skipped.
                            if ((additionalData.Name.IndexOf("B2BDirectory", StringComparison.InvariantCultureIgnoreCase) > -1 ||
                                additionalData.Name.IndexOf("B2BPDFDirectory", StringComparison.InvariantCultureIgnoreCase) > -1)&&
                                ValidAddicionalData(adapter.ProcessorType, additionalData))
                            {

                                string teste = dadosAdic.FindChild(additionalData.Name).ValueOrDefault();
                                if (teste != additionalData.Value)
                                    gerarTagDadosAdicionais += $"<{additionalData.Name}>{additionalData.Value}</{additionalData.Name}>";


                            }
                            else if (ValidAddicionalData(adapter.ProcessorType, additionalData))
                            {
                                gerarTagDadosAdicionais += $"<{additionalData.Name}>{additionalData.Value}</{additionalData.Name}>";
                            }
                        }
                    }
                    var eXmlDadosAdicionais = string.Empty;

                    if (!string.IsNullOrEmpty(gerarTagDadosAdicionais))
                    {
                        gerarTagDadosAdicionais += "</dadosAdic>";

                        // If the raw text has a dadosAdic tag, the element is swapped through the
                        // parsed document and the default CT-e namespace is put back on the root
                        // before serializing.
                        if (eXml.Contains("<dadosAdic>"))
                        {
                            string cteNSUri = "http://www.portalfiscal.inf.br/cte";
                            xml.FindElement("dadosAdic").ReplaceWith(XElement.Parse(gerarTagDadosAdicionais));
                            xml.Root.SetDefaultXmlNamespace(cteNSUri);
                            eXmlDadosAdicionais = xml.ToString();
                        }
                        else
                        {
                            // Without an existing block, the new block is inserted by text just
                            // before the closing root tag that belongs to each processor type.
                            switch (adapter.ProcessorType)
                            {
                                case ProcessorEnum.XmlCancelamentoCTeProcessor:
                                    eXmlDadosAdicionais = eXml.Replace("</infCte>", gerarTagDadosAdicionais + "</infCte>");
                                    break;
                                case ProcessorEnum.CTeCancelProcessor:
                                    eXmlDadosAdicionais = eXml.Replace("</cancCTe>", gerarTagDadosAdicionais + "</cancCTe>");
                                    break;
                                case ProcessorEnum.XmlInutilizacaoCTeProcessor:
                                    eXmlDadosAdicionais = eXml.Replace("</cteCancInut>", gerarTagDadosAdicionais + "</cteCancInut>");
                                    break;
                                case ProcessorEnum.EventosNaoVinculadosCTeProcessor:
                                    eXmlDadosAdicionais = eXml.Replace("</eventoCTe>", gerarTagDadosAdicionais + "</eventoCTe>");
                                    break;
                            }
                        }
                    }
                    else
                    {
                        eXmlDadosAdicionais = eXml;
                    }

                    eXmlAdicionadosDadosAdicionaisList.Add(eXmlDadosAdicionais);
                }

                // Clearing and refilling the same list lets the caller's reference see the
                // rewritten XMLs.
                eXmlList.Clear();
                eXmlList.AddRange(eXmlAdicionadosDadosAdicionaisList);
            }
        }

        /// <summary>
        /// Rejects only a field named exactly B2BPDFDirectory for a processor other than
        /// XmlCancelamentoCTeProcessor. Example: B2BPDFDirectory under CTeCancelProcessor gives
        /// false, under XmlCancelamentoCTeProcessor gives true. Any other name gives true.
        /// </summary>
        private bool ValidAddicionalData(ProcessorEnum processorEnum, FieldVO dadoAdic)
        {          
            return dadoAdic.Name != "B2BPDFDirectory" ||
                processorEnum.IsEqualsAny(ProcessorEnum.XmlCancelamentoCTeProcessor);
        }

        /// <summary>
        /// For documents whose legacy XML has tpCTe 2, reads chCte under infCteAnu. A present key
        /// must have exactly 44 characters after prefix removal. For example, a 43-character key is
        /// logged and throws, which stops the document. An empty or missing key passes.
        /// </summary>
        private void ValidateAditionalKeys(ProcessVO process)
        {
            //Verifica cancelamento de substituição
            if (process.ProcessData.DocumentLegacy.IndexOf("<tpCTe>2") > -1)
            {
                var xml = XDocument.Parse(process.ProcessData.DocumentLegacy);
                var chaveAcesso = xml.FindElement("infCteAnu").FindChild("chCte").ValueOrDefault();
                if(!string.IsNullOrWhiteSpace(chaveAcesso))
                {                   
                    if (chaveAcesso.RemoveDocumentKeyPrefix().Length != 44)
                    {
                        _log.DebugFormat("Conhecimento de transporte não será enviado, pois a chave de acesso do CTe a ser substituído é inválida");
                        throw new Exception("Chave de acesso do CTe a ser substituído é inválida");
                    }
                }
            }
        }

        /// <summary>
        /// Hides the base ValidateVersion. It applies only when the job's output connection is a
        /// CteConnectionVO, and it reads the versao attribute of inutCTe.
        /// </summary>
        private new void ValidateVersion(ProcessVO process)
        {
            if (_filterProcessor.TorrelioJob.TorrelioLinkComponent.OutputConnection is CteConnectionVO conn)
            {
                string version = XDocument.Parse(process.ProcessData.DocumentLegacy).FindElement("inutCTe").Attributes("versao").FirstOrDefault().ValueOrDefault();
                // The swap is plain text on the whole document. Example: version 2.00 against a
                // configured 3.00 turns every versao="2.00" occurrence into versao="3.00", not
                // only the one on inutCTe.
                if (version != conn.CabVersionNullify)
                    process.ProcessData.DocumentLegacy = process.ProcessData.DocumentLegacy.Replace($"versao=\"{version}\"", $"versao=\"{conn.CabVersionNullify}\"");
            }
        }

        /// <summary>
        /// Hides the base method. Each process is only passed to SaveSpecificDataInFileDebug, in
        /// list order, and the list itself is not modified.
        /// </summary>
        private new void CreateSpecificProcessesFromList(List<ProcessVO> lstEspecificProcess)
        {
            lstEspecificProcess.ForEach(se => SaveSpecificDataInFileDebug(se));
        }

        #endregion
    }
}
