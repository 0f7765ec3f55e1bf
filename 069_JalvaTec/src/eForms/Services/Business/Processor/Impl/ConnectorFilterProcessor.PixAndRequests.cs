/*
 * Handles several request kinds for the connector filter on the shared `_filterProcessor` state
 * (its documents, job, process and log-document services). It records import and protocol
 * messages, strips a business-partner e-mail tag from every copy of the XML, builds PIX payment
 * data, queues SEFAZ status, status-consult and MDF-e not-closed consult records, and checks abort
 * requests and the job UF before sending. It also writes print requests to a directory read from
 * the registry, validates boleto requests against the processing base, and turns RECOPI requests
 * into stored processes or error replies. Most methods parse their XML input with
 * `XDocument.Parse`, so malformed XML raises an exception to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Processor.Impl;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.eFormsMessages;
using System.Xml.Linq;
using System.DirectoryServices.AccountManagement;
using System.Security.Principal;
using JalvaTec.eForms.Services.Business.Authentication;
using JalvaTec.eForms.Services.Business.SefazServiceStatus;
using JalvaTec.eForms.Services.Business.SefazStatusConsult;
using JalvaTec.eForms.Services.Business.MDFeConsultNotClosed;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using System.Xml.XPath;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.VO.Printer;
using System.Security.Cryptography;
using JalvaTec.eForms.VO.Pix;
using JalvaTec.eForms.Services.Business.Recopi;
using Quartz.Util;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public partial class ConnectorFilterProcessor : FilterProcessor
    {
        /// <summary>
        /// Records import messages, removes the e-mail tag and logs the send protocol, working on
        /// several copies of the same XML that must stay in step. The import message is written
        /// before the document is parsed, so it is logged even if parsing later throws.
        /// </summary>
        private void RemoveAdditionalTagsFromXml(NewProcessVO especific, ProcessorVO specificProcessor)
        {
            // The double negation means the import status is written only when the original
            // document contains the text `<origem>10`; any other document skips straight to the
            // tag handling below.
            if (!(_filterProcessor.OriginalDocument.IndexOf("<origem>10") == -1))
            {
                // Any key that does not contain "NFe" is logged with the CTe message factory,
                // including keys of other document kinds.
                MessageFactoryType MensFactoryType = especific.DocumentKey.Contains("NFe") ? MessageFactoryType.NFe : MessageFactoryType.CTe;
                // Events and documents get the same status and message code; only the free text
                // differs, and an event is recognised purely by the substring `<evento`.
                if (_filterProcessor.OriginalDocument.Contains("<evento"))
                {
                    MessagesManager.InsertLogMessageAndStatus(
                    especific.ProcessID,
                    especific.LogDocId,
                    LogDocumentStatusEnum.ImportedDocument,
                    MensFactoryType,
                    StatusMessages.Sucesso,
                    0,
                    (int)Messages.RequestImportEvent,
                    "Evento Importado");
                }
                else
                    MessagesManager.InsertLogMessageAndStatus(
                        especific.ProcessID,
                        especific.LogDocId,
                        LogDocumentStatusEnum.ImportedDocument,
                        MensFactoryType,
                        StatusMessages.Sucesso,
                        0,
                        (int)Messages.RequestImportEvent,
                        "Documento Importado");
            }
            // Only this character-replaced copy is parsed. `OriginalDocument` itself keeps its
            // original characters, so the replacements below run against the unmodified text.
            string replaceAcentos = HelperXml.ReplaceCharactersInXML(_filterProcessor.OriginalDocument);
            var doc = XDocument.Parse(replaceAcentos);
            // A missing element gives null through `?.Value`, which the `IsNullOrEmpty` check
            // below treats as "do not remove".
            string NaoDisponibilizarEmailParceiroNegocio = doc.FindElement("NaoDisponibilizarEmailParceiroNegocio")?.Value;
            _log.Debug("NaoDisponibilizarEmailParceiroNegocio: " + NaoDisponibilizarEmailParceiroNegocio);
            // `bool.Parse` accepts only "true" or "false" in any letter case and throws
            // `FormatException` for any other non-empty text. A value of "false" leaves the XML
            // untouched.
            if (!string.IsNullOrEmpty(NaoDisponibilizarEmailParceiroNegocio) && bool.Parse(NaoDisponibilizarEmailParceiroNegocio))
            {
                _log.DebugFormat("Removendo tag de não disponibilização de e-mail para parceiro de negócio do XML");
                // The removal is a literal text replace of the exact `<...>true</...>` form. It is
                // applied to all five copies (original, both eXml fields, decompressed and stored
                // document) so that every later step sees the same XML.
                _filterProcessor.OriginalDocument = _filterProcessor.OriginalDocument.Replace("<NaoDisponibilizarEmailParceiroNegocio>true</NaoDisponibilizarEmailParceiroNegocio>", string.Empty);
                _filterProcessor.eXml = _filterProcessor.eXml.Replace("<NaoDisponibilizarEmailParceiroNegocio>true</NaoDisponibilizarEmailParceiroNegocio>", string.Empty);
                specificProcessor.eXml = specificProcessor.eXml.Replace("<NaoDisponibilizarEmailParceiroNegocio>true</NaoDisponibilizarEmailParceiroNegocio>", string.Empty);
                especific.DocumentDeCompressed = especific.DocumentDeCompressed.Replace("<NaoDisponibilizarEmailParceiroNegocio>true</NaoDisponibilizarEmailParceiroNegocio>", string.Empty);
                especific.Document = especific.Document.Replace("<NaoDisponibilizarEmailParceiroNegocio>true</NaoDisponibilizarEmailParceiroNegocio>", string.Empty);
                _log.DebugFormat("Atualizando XML na base de processamento do legado");
                // The updated document is persisted only after every copy has been edited. Calling
                // this earlier would store XML that still carries the tag.
                _filterProcessor.ProcessService.SetProcessData(especific);
                _log.DebugFormat("Inserindo status para não disponibilização de e-mail para parceiro de negocio");
                MessagesManager.InsertLogStatus(especific.ProcessID, especific.LogDocId, LogDocumentStatusEnum.NotAvailableByEmailBusinessPartner);
            }

            // When a send protocol is present, a success message is logged with the protocol
            // inserted into the message description's format placeholder.
            string protocoloEnvio = doc.FindElement("protocoloEnvio")?.Value;
            if (!string.IsNullOrEmpty(protocoloEnvio))
            {
                // The message type is `Success` for documents and `Evento` for events. Events are
                // again detected only by the substring `<evento`.
                if (!_filterProcessor.OriginalDocument.Contains("<evento"))
                {
                    MessagesManager.InsertLogMessage(
                        especific.ProcessID,
                        especific.LogDocId,
                        Messages.EnvioProtocoloByIDDoc,
                        StatusMessages.Sucesso,
                        MessageType.Success,
                        String.Format(((Messages)Messages.EnvioProtocoloByIDDoc).GetDescription(), protocoloEnvio));
                }
                else
                {
                    MessagesManager.InsertLogMessage(
                        especific.ProcessID,
                        especific.LogDocId,
                        Messages.EnvioProtocoloByIDDoc,
                        StatusMessages.Sucesso,
                        MessageType.Evento,
                        String.Format(((Messages)Messages.EnvioProtocoloByIDDoc).GetDescription(), protocoloEnvio));
                }

            }
        }

        /// <summary>
        /// Casts the job's output connection to `CteConnectionVO`; any other connection type throws
        /// `InvalidCastException` here.
        /// </summary>
        private string GetCTeConnectionCab()
        {
            return ((JalvaTec.Services.Business.OutputConnection.CteConnectionVO)(_filterProcessor.TorrelioJob.TORRELIOLinkComponent.OutputConnection)).CabSynchronous;
        }

        /// <summary>
        /// Contém os Tipos de Processadores PIX
        /// </summary>
        private ProcessorEnum[] PixProcessorTypes()
        {
            // Exactly three processor types are treated as PIX-capable: NF-e send, EPEC event and
            // EPEC event lot.
            return new ProcessorEnum[]
            {
                ProcessorEnum.NFeSend,
                ProcessorEnum.NFeEPECEvent,
                ProcessorEnum.NFeEPECEventLot
            };
        }

        /// <summary>
        /// Builds the PIX record for a process. It starts in `EmProcessamento` with start and end
        /// both set to now and an empty tracking code. `DadosPix` holds the merged `&lt;pix&gt;`
        /// XML produced by `CheckPixData`.
        /// </summary>
        private PixVO GetPixData(NewProcessVO process)
        {
            // The `??` keeps a null key from breaking the length check and `Substring` below.
            var key = process.DocumentKey.RemoveDocumentKeyPrefix() ?? string.Empty;
            // For a key of at least 20 characters, `Substring(6, 14)` takes characters 6 to 19. In
            // the NF-e access-key layout, these 14 digits follow the 2-digit UF and 4-digit
            // year-month and hold the issuer CNPJ. Shorter keys get an empty CNPJ.
            return new PixVO
            {
                Cnpj = key.Length >= 20 ? key.Substring(6, 14) : string.Empty,
                LogDocId = process.LogDocId,
                DocumentKey = key,
                ProcessStatus = PixStatusEnum.EmProcessamento,
                StartDate = DateTime.Now,
                EndDate = DateTime.Now,
                DadosPix = CheckPixData(XDocument.Parse(process.ExtraDoc), GetDocumentForPixData(process)),
                TrackingCode = "",
                FileName = process.InputFileName
            };
        }

        /// <summary>
        /// Returns the `infNFe` element of the document, extended so that the XPaths in
        /// `GetPixTags` can be resolved relative to it. `ExtraDoc` is parsed again here, separately
        /// from the copy that `CheckPixData` edits.
        /// </summary>
        private static XElement GetDocumentForPixData(NewProcessVO process)
        {
            // Namespaces are stripped first so that the unqualified name "infNFe" matches. If the
            // element is absent, `Element` returns null and the following `Add` throws.
            var element = XDocument.Parse(process.Document).Root.RemoveAllNamespaces().Element("infNFe");
            // Appending the extra document as a child lets paths such as
            // "extradoc/pix/dados/total" resolve, provided the extra document's root element is
            // named `extradoc`.
            element.Add(XElement.Parse(process.ExtraDoc));
            element.Add(new XElement("chNFe", process.DocumentKey.RemoveDocumentKeyPrefix()));//adicionando documentkey
            // A fixed quantity of 1 is added so the "quantidade" field can be filled from the
            // "qtd" path.
            element.Add(new XElement("qtd", 1));
            return element;
        }

        /// <summary>
        /// Faz a combinação da tags do script com a nota fiscal
        /// </summary>
        private static Dictionary<string, string> GetPixTags()
        {
            // Maps each child name of `pix/dados` (key) to an XPath relative to the element built
            // by `GetDocumentForPixData` (value). `nomeitem`, `nrreferencia` and `skuitem` all
            // take the document key.
            return new Dictionary<string, string>()
            {
                { "nomeitem","chNFe"},
                { "nrreferencia","chNFe"},
                { "skuitem","chNFe"},
                { "quantidade","qtd" },
                { "cnpjemissor","emit/CNPJ"},
                { "cnpjcpfcomprador","dest/CNPJ"},
                { "email","dest/email"},
                { "telefone","dest/enderDest/fone"},
                { "nome","dest/xNome"},
                { "precounitario","extradoc/pix/dados/total" },
                { "total","extradoc/pix/dados/precounitario" }
            };
        }

        /// <summary>
        /// Fills the PIX data by merging values already present with values taken from the
        /// document. Values already present in the extra document always win; only missing or blank
        /// fields are filled. It requires `pix/dados` under the extra document's root, otherwise
        /// `Element` yields null and the loop throws.
        /// </summary>
        private string CheckPixData(XDocument extraDoc, XElement document)
        {
            var pixTags = GetPixTags();
            var pixData = extraDoc.Root.Element("pix").Element("dados");

            foreach (var item in pixTags)
            {
                // A missing child is created empty first, so the blank check below can handle
                // missing and empty fields the same way.
                if (pixData.Element(item.Key) == null)
                    pixData.Add(new XElement(item.Key));

                // Example: `<email>a@b</email>` is kept as is, while an empty `<nome/>` receives
                // the text of `dest/xNome`. A path that finds nothing leaves the field as an empty
                // string.
                if (pixData.Element(item.Key).Value.IsNullOrWhiteSpace())
                    pixData.Element(item.Key).Value = document.XPathSelectElement(item.Value)?.Value ?? "";
            }
            // Only the `<pix>` element is serialised, not the whole extra document.
            return extraDoc.Root.Element("pix").ToString();
        }

        /// <summary>
        /// Creates one service-status record per request XML. All records share the job's CNPJ,
        /// kind and id, and they are inserted in a single call. An empty list still reaches the
        /// insert call.
        /// </summary>
        private void ProcessSefazServiceStatus(List<string> eXmlList)
        {
            _log.Debug(string.Format("Adicionando {0} processos de consulta de status de serviço na base de processamento.", eXmlList.Count));


            var documentDataList = new List<SefazServiceStatusVO>();
            foreach (string xml in eXmlList)
            {
                SefazServiceStatusVO objData = new SefazServiceStatusVO
                {
                    Cnpj = _filterProcessor.TorrelioJob.GetCnpjFromJobName,
                    KindFilial = (short)_filterProcessor.TorrelioJob.kind,
                    IdFilial = _filterProcessor.TorrelioJob.id,
                    ConsultXml = xml,
                };

                documentDataList.Add(objData);
            }
            _filterProcessor.ProcessService.InsertSefazServiceStatusConsult(documentDataList);
        }

        /// <summary>
        /// Queues a SEFAZ status consult in `Pending` with no return XML. File name and tracking
        /// code come from the request, and may be null if their elements are absent.
        /// </summary>
        private void ProcessSefazStatusConsult(string xml, ProcessorEnum processorType)
        {
            XDocument doc = XDocument.Parse(xml);
            var documentKey = getDocumentKey(doc, processorType);
            string fileName = doc.FindElement("nomeArquivo")?.Value;
            string tracking = doc.FindElement("codigoRastreamento")?.Value;
            // The job's CNPJ is split into its text, base, order and check-digit parts for the
            // separate columns set below.
            var cnpjCpfAlfanumerico = HelperXml.GetParamsCNPJAlfa(_filterProcessor.TorrelioJob.GetCnpjFromJobName);

            SefazStatusConsultVO sefazStatus = new SefazStatusConsultVO
            {
                KindFilial = (short)_filterProcessor.TorrelioJob.kind,
                DocumentKey = documentKey,
                RetXml = null,
                FileName = fileName,
                Tracking = tracking,
                Status = SefazStatusConsultEnum.Pending,
                CNPJStr = cnpjCpfAlfanumerico.CnpjStr,
                CNPJBase = cnpjCpfAlfanumerico.CnpjBase,
                CNPJOrdem = cnpjCpfAlfanumerico.CnpjOrdem,
                CNPJDV = cnpjCpfAlfanumerico.CnpjDv.HasValue ? (int?)cnpjCpfAlfanumerico.CnpjDv : default(int?),
            };

            _filterProcessor.ProcessService.InsertSefazStatusConsult(sefazStatus);
        }

        /// <summary>
        /// Only `NFeConsult` reads `chNFe`; every other processor type reads `chMDFe`. The result
        /// is null when the element is missing.
        /// </summary>
        private string getDocumentKey(XDocument document, ProcessorEnum processorType)
        {
            if (processorType == ProcessorEnum.NFeConsult)
            {
                return document.FindElement("chNFe")?.Value;
            }
            return document.FindElement("chMDFe")?.Value;
        }

        /// <summary>
        /// Queues an MDF-e not-closed consult in `Pending`, linked to the current process and
        /// stamped with the current time.
        /// </summary>
        private void ProcessMDFeConsultDocNotClosed(string xml)
        {
            XDocument doc = XDocument.Parse(xml);
            string fileName = doc.FindElement("nomeArquivo")?.Value;
            string tracking = doc.FindElement("codigoRastreamento")?.Value;

            MdfeConsultNotClosedVO documentDataBaseObject = new MdfeConsultNotClosedVO
            {
                Cnpj = _filterProcessor.TorrelioJob.GetCnpjFromJobName,
                KindFilial = (short)_filterProcessor.TorrelioJob.kind,
                RetXml = null,
                FileName = fileName,
                Tracking = tracking,
                ProcessId = _filterProcessor.ProcessID,
                ConsultDate = DateTime.Now,
                Status = MdfeConsultNotClosedEnum.Pending
            };

            _filterProcessor.ProcessService.InsertMdfeConsultNotClosed(documentDataBaseObject);
        }

        /// <summary>
        /// Returns true only for an abort request that cannot be honoured. That is when the input
        /// file name contains "ped-abort", the document contains `&lt;abort&gt;`, and either no key
        /// can be read or no log document exists for the key. Every other input returns false.
        /// </summary>
        private bool InvalidPedAbort(string currentDocument)
        {
            if (_filterProcessor.InputFileName.Contains("ped-abort") && currentDocument.IndexOf("<abort>") > -1)
            {
                // `?.` turns a missing `chave` element into a null key, which takes the error
                // branch below.
                var key = XDocument.Parse(currentDocument).FindElement("chave")?.ValueOrDefault().ToString();
                if (!string.IsNullOrEmpty(key))
                {
                    var xml_id = _filterProcessor.LogDocumentService.FindAllLogDocIdByDocumentKey(key);
                    if (!xml_id.Any())
                    {
                        _log.Error("O pedido de aborte do documento '" + key + "' não pode ser realizado pois o documento não foi encontrado na base de processamento.");
                        return true;
                    }
                }
                else
                {
                    _log.Error("Não foi possível obter a chave do documento do pedido de aborte '" + _filterProcessor.InputFileName + "'.");
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false and blocks the document when UF validation is enabled on the job and the
        /// document's `cUF` differs from the UF of the job's output connection. The cast throws for
        /// jobs that are not `TORRELIOEletronicJobVO`.
        /// </summary>
        private bool ValidateUFBeforaSend(string xml, NewProcessVO process)
        {
            TORRELIOEletronicJobVO job = (TORRELIOEletronicJobVO)_filterProcessor.TorrelioJob;
            int outputUF;
            /*Passando a UF por parâmetro para reaproveitar o código*/
            GetUFByJob(job, out outputUF);
            if (job.ValidateUFBeforeSend)
            {
                XDocument doc = XDocument.Parse(xml);
                // Example: `cUF` "35" converts to 35 and is compared with the configured UF.
                int nUF = System.Convert.ToInt16(doc.FindElement("cUF")?.ValueOrDefault());

                if (nUF != outputUF)
                {
                    // Stored in the field so that the integration process created below records
                    // this rejection type.
                    _errorIntegrationProcessType = ProcessorEnum.IntegrationRejectUFBeforeSend;
                    //Insere um registro caso não tenha sido gerado na etapa de filtragem.
                    if (process.LogDocId <= 0)
                    {
                        // The new id is read back from `LogDoc` after the insert. The `> 0` check
                        // below skips the status updates if no id was obtained.
                        _filterProcessor.LogDocumentService.InsertLogDocument(process.LogDoc, true, LogDocumentStatusEnum.SendPendency);
                        process.LogDocId = process.LogDoc.DocumentId;
                    }

                    if (process.LogDocId > 0)
                    {
                        _filterProcessor.LogDocumentService.SetDocumentStatus(process.LogDocId, LogDocumentPendingStatusEnum.Finalized);
                        MessagesManager.InsertLogMessageAndStatus(_filterProcessID, process.LogDocId, LogDocumentStatusEnum.Blocked, Messages.RequestValidateUFSend, StatusMessages.Erro);
                    }

                    _log.DebugFormat("Documento {0} processado com UF diferente do configurado no job, não será processado", process.DocumentKey);
                    // An integration process marked `NotProcessed` is created even when no log
                    // document could be inserted.
                    ERPManager.CreateIntegrationProcess(_filterProcessor.TorrelioJob, process, _errorIntegrationProcessType, JalvaTec.Services.Business.Process.NewProcessStatus.NotProcessed);

                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// NF-e connections supply `uf`. Any other connection is treated as MDF-e; with `as`, a
        /// different type becomes null and reading `Uf` throws.
        /// </summary>
        private void GetUFByJob(TORRELIOEletronicJobVO job, out int outputUF)
        {
            if (job.TORRELIOLinkComponent.OutputConnection is NfeConnectionVO)
            {
                //Busca a UF pelo job NFE
                outputUF = (job.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO).uf;
            }
            else
            {
                //Busca a UF pelo job MDFE
                outputUF = (job.TORRELIOLinkComponent.OutputConnection as Business.OutputConnection.MdfeConnectionVO).Uf;
            }
        }

        /// <summary>
        /// Writes the print request's output to a file only when `ProcessPedPrint` returns
        /// non-blank text. `EndPedPrintProcess` runs in both cases, after any file has been
        /// written.
        /// </summary>
        private void ProcessOutputPedPrint()
        {
            string env = ProcessPedPrint(_inputFileName, true);
            if (!string.IsNullOrWhiteSpace(env))
            {
                CreateDirectPedPrintIntegration(env);
            }
            EndPedPrintProcess(_inputFileName);
        }

        private void CreateDirectPedPrintIntegration(string env)
        {
            // Reads `PrintERPDirectory` from `HKLM\<VirtualPath>\Connector`. If the key does not
            // exist, `OpenSubKey` returns null and the next line throws.
            var registry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(JalvaTec.Util.Manager.DomainManager.Instance().VirtualPath + "\\Connector", false);
            string csvDirectory = registry.GetValue("PrintERPDirectory", "").ToString();
            if (!Directory.Exists(csvDirectory)) Directory.CreateDirectory(csvDirectory);
            // Names the file from the current time down to milliseconds; for example, 14:23:05.123
            // gives "142305123_print.env". `File.WriteAllText` replaces any existing file with the
            // same name.
            string fileName = DateTime.Now.ToString("HHmmssfff") + "_print.env";
            fileName = Path.Combine(csvDirectory, fileName);
            File.WriteAllText(fileName, env);
        }

        /// <summary>
        /// Validates a boleto request before processing. Checks run in order: printer key, presence
        /// of forms, forms known to the job, keys in the log base, duplicate keys, authorisation,
        /// send processes, and barcode/QR structure. The first failure marks the keys as `Falha`
        /// through `CreateDirectPedBolIntegration` and returns false.
        /// </summary>
        private bool ValidatePedBoleto(NewProcessVO process)
        {
            var doc = XDocument.Parse(process.DocumentDeCompressed);
            // Blank `chave` values are dropped, so they neither fail the lookup nor count as
            // duplicates.
            List<string> chaves = doc.FindElements("chave").Select(y => y.ValueOrDefault()).Where(x => !string.IsNullOrWhiteSpace(x.ToString())).ToList();
            // Counts every occurrence of each repeated key. For example, keys A, A, B form one
            // group of 2, giving 2; only whether the result is above zero matters.
            var repeatedKeys = chaves.GroupBy(p => new { p }).Where(x => x.Count() > 1).Sum(x => x.Count());
            // Each key is looked up within the current job; a result below 1 means the key has no
            // log document.
            var keysWithoutLogDocument = chaves.Where(x => _filterProcessor.LogDocumentService.FindLogDocumentIDByKey(_filterProcessor.TorrelioJob.id, x) < 1).ToList();
            List<string> formularios = doc.FindElements("formulario").Select(y => y.ValueOrDefault()).Where(x => !string.IsNullOrWhiteSpace(x.ToString())).ToList();
            var impressora = doc.FindElement("impressora").ValueOrDefault();
            var codigoBarrasList = doc.FindElements("codigobarra").ToList();
            var codigoBarras2List = doc.FindElements("codigobarra2").ToList();
            var qrCodeList = doc.FindElements("qrcode").ToList();
            PrinterVO printerObject = printService.GetPrinterByPrinterKey(impressora);
            bool invalidStructure = false;
            // A blank printer key is accepted; only a non-blank key with no registered printer
            // fails.
            if (!string.IsNullOrWhiteSpace(impressora) && printerObject == null)
            {
                chaves.ForEach(x => CreateDirectPedBolIntegration(x, StatusBoleto.Falha));
                _log.ErrorFormat("Não será gerado XMLDATA do documento, porque a chave \"{0}\" da impressora informada para boleto não está cadastrada.", impressora);
                return false;
            }

            if (formularios.Count == 0)
            {
                chaves.ForEach(x => CreateDirectPedBolIntegration(x, StatusBoleto.Falha));
                _log.DebugFormat("O processamento do boleto não poderá ser realizado. Não existe formulário informado no boleto.");
                return false;
            }

            // Every form in the request must be contained in the `InitialTag` of at least one of
            // the job's formularies, each cast to `FormularyDefault`.
            if (formularios.Where(x => !_filterProcessor.TorrelioJob.Formulary.Any(y => ((FormularyDefault)y).InitialTag.Contains(x))).Any())
            {
                chaves.ForEach(x => CreateDirectPedBolIntegration(x, StatusBoleto.Falha));
                _log.DebugFormat("O processamento do boleto não poderá ser realizado. Nem todos os formulário informados no boleto estão cadastrados no job.");
                return false;
            }

            if (keysWithoutLogDocument.Any())
            {
                chaves.ForEach(x => CreateDirectPedBolIntegration(x, StatusBoleto.Falha));
                _log.DebugFormat("O processamento do boleto não poderá ser realizado. As seguintes chaves não constam na base de processamento: {0}", string.Join(",", keysWithoutLogDocument));
                return false;
            }

            if (repeatedKeys > 0)
            {
                // `Distinct` is used so that each duplicated key is reported as a failure only
                // once.
                chaves.Distinct().ForEach(x => CreateDirectPedBolIntegration(x, StatusBoleto.Falha));
                _log.DebugFormat("O processamento do boleto não poderá ser realizado, pois foram informadas chaves em duplicidade.");
                return false;
            }

            var notAuthorizedKeys = VerifyNotAuthorizedKeys(chaves, process);

            if (notAuthorizedKeys.Any())
            {
                _log.DebugFormat("O processamento do boleto não poderá ser realizado. As seguintes chaves não estão autorizadas na base de processamento: {0}", string.Join(",", notAuthorizedKeys));
                chaves.ForEach(x => CreateDirectPedBolIntegration(x, StatusBoleto.Falha));
                return false;
            }
            // A key with no send process is only logged here. The request fails later, at the
            // count comparison, once the structure checks have also run.
            List<NewProcessVO> processBoletoList = new List<NewProcessVO>();
            foreach (string chave in chaves)
            {
                NewProcessVO processBoleto = _filterProcessor.ProcessService.GetProcess(chave, ProcessorEnum.NFeSend);
                if (processBoleto == null)
                {
                    _log.DebugFormat("O processamento do boleto não poderá ser realizado. Não foi localizado o processo de envio da seguinte chave: {0}", chave);
                    continue;
                }
                processBoletoList.Add(processBoleto);
            }
            //VERIFICA TAGS DE CODIGOS DE BARRA
            foreach (XElement codigoBarras in codigoBarrasList)
            {
                // Each `codigobarra` must have exactly two children, in the order `codigo`,
                // `formatado`. The first bad element stops this loop only; the later structure
                // checks still run.
                var elements = codigoBarras.Elements().ToList();
                if (elements.Count != 2 || elements[0].Name != "codigo" || elements[1].Name != "formatado")
                {
                    _log.Debug("O processamento do boleto não poderá ser realizado. Um ou mais códigos de barra não possuem a estrutura correta.");
                    invalidStructure = true;
                    break;
                }
            }
            //VERIIFICA TAGS DE CODIGOS DE BARRAS INTELIGENTES
            foreach (XElement codigoBarras2 in codigoBarras2List)
            {
                var elements = codigoBarras2.Elements().ToList();
                // Each `codigobarra2` needs exactly `campo`, `codigo`, `tipo` in that order.
                if (elements.Count != 3 || elements[0].Name != "campo" || elements[1].Name != "codigo" || elements[2].Name != "tipo")
                {
                    _log.Debug("O processamento do boleto não poderá ser realizado. Um ou mais códigos de barra não possuem a estrutura correta.");
                    invalidStructure = true;
                    break;
                }
            }
            //VERIFICA TAGS DE QRCODE
            foreach (XElement qrCode in qrCodeList)
            {
                var elements = qrCode.Elements().ToList();
                // Each `qrcode` must contain a single `codigo` child.
                if (elements.Count != 1 || elements[0].Name != "codigo")
                {
                    _log.Debug("O processamento do boleto não poderá ser realizado. Um ou mais qrcode não possuem a estrutura correta.");
                    invalidStructure = true;
                    break;
                }
            }
            // Example: with three keys but only two send processes found, 3 > 2 fails. Each found
            // process also gets a wrong-operation message before every key is marked `Falha`.
            if (chaves.Count > processBoletoList.Count || invalidStructure)
            {
                processBoletoList.ForEach(x => { MessagesManager.InsertLogMessage(x.ProcessID, x.LogDocId, Messages.StatusBilletWrongOperation, StatusMessages.Erro); });
                chaves.ForEach(x => CreateDirectPedBolIntegration(x, StatusBoleto.Falha));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Turns each RECOPI request into a validated `RecopiDTO`, or into an error reply when
        /// deserialisation or `Validate` throws. Failures are handled per item, so one bad request
        /// does not stop the others. Valid items are inserted in one batch, after which the input
        /// file is deleted or the source process is marked `Processed`.
        /// </summary>
        private void ProcessRecopi(List<string> xmlDataList)
        {
            _log.DebugFormat("Processando requisições RECOPI do documento {0} - Job: {1} ", _filterProcessor.InputFileName, _filterProcessor.TorrelioJob.jobName);
            List<RecopiDTO> documentDataList = new List<RecopiDTO>();
            foreach (string xmlData in xmlDataList)
            {
                RecopiDTO dataObject = null;
                try
                {
                    dataObject = CoreUtil.Deserialize<RecopiDTO>(xmlData);
                    // The job id and the raw request are set before `Validate`, so validation sees
                    // them and they are stored with the process.
                    dataObject.JobId = _filterProcessor.TorrelioJob.id;
                    dataObject.RequestXml = xmlData;
                    dataObject.Validate();
                    documentDataList.Add(dataObject);
                }
                catch (Exception ex)
                {
                    // The error code is the numeric value of `FilterError`. Only a
                    // `BusinessException` adds its message to the description; any other exception
                    // uses the plain enum description.
                    var desc = uUtil.GetEnumDescription(RecopiErrorEnum.FilterError);
                    var code = ((int)RecopiErrorEnum.FilterError).ToString();
                    if (ex is VO.BusinessException)
                    {
                        _log.DebugFormat("Erro durante o processo de filtro do documento RECOPI {0} - Detalhes: {1}", _filterProcessor.InputFileName, ex.Message);
                        desc = $"{uUtil.GetEnumDescription(RecopiErrorEnum.FilterError)} - {ex.Message}";
                    }
                    else
                    {
                        _log.DebugFormat("Erro durante o processo de filtro do documento RECOPI {0}", _filterProcessor.InputFileName);
                    }
                    // The error is written into a copy of the request XML, and that copy is sent
                    // back through the RECOPI integration output.
                    var newXmlData = InsertErrorToRecopiRequest(xmlData, code, desc);
                    CreateDirectPedRecopiIntegration(newXmlData);
                }
            }
            if (documentDataList.Count > 0)
            {
                _log.DebugFormat("Adicionando {0} processos RECOPI no banco de dados.", documentDataList.Count);
                _filterProcessor.ProcessService.InsertRecopiProcesses(documentDataList);
            }
            else
            {
                _log.DebugFormat("Nenhum processo RECOPI gerado a partir do arquivo {0}.", _filterProcessor.InputFileName);
            }
            // File input is removed once it has been processed. Database input has no file, so
            // instead its originating registry process is set to `Processed`.
            if (!_filterProcessor.FromDBInput)
            {
                _log.DebugFormat("Excluíndo o documento RECOPI {0}", _filterProcessor.InputFileName);
                if (File.Exists(_inputFileName))
                    File.Delete(_inputFileName);
            }
            else
            {
                _log.DebugFormat("Alterando status do processo original para Processado. Documento {0}", _filterProcessor.InputFileName);
                _filterProcessor.ProcessService.SetProcessStatus(_filterProcessor.RegistryProcessID, NewProcessStatus.Processed);
            }
            _log.DebugFormat("Final do processamento das requisições RECOPI do documento {0} - processo {1} - Job: {2}", _filterProcessor.InputFileName, _filterProcessor.RegistryProcessID, _filterProcessor.TorrelioJob.jobName);
        }
    }
}
