/*
 * Links a boleto, carried in this processor's XML, to the NFe documents whose keys it lists, then
 * creates print and archive work for each linked document. Process allows a run at most once every
 * 15 seconds and re-enqueues itself otherwise. IncludeBoleto finds the NFeSend process for each
 * key that is not in Error. For each output component of the job it builds a Forms or Cold
 * processor paired with a process row, and it collects database work in a shared list of DAO
 * invocations. CreateFormsProcess hands forms work to the lot manager, adds the boleto documents
 * to each send process's ExtraDoc, queues integration, B2B and parcel-deletion calls, and runs the
 * whole list in one call. CreateColdProcess then enqueues the cold processors, and the boleto
 * process is marked Processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.Services.Business.B2BService;
using JalvaTec.eForms.Services.Business.FSDA;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Printer;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    /// <summary>
    /// NFeBoletoProcessor
    /// </summary>    
    public class NFeBoletoProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Typed view of the VO given to the constructor; it supplies the boleto XML, the job, the
        /// services, the queue manager and the LastExecution time that Process reads and writes.
        /// </summary>
        NFeProcessorVO _processor;
        public string Name { get { return "BoletoNFe"; } }

        ILog _log = LogFactory.Instance.GetLogger(LogFactory.BoletoNFe);

        /// <summary>
        /// Serviços
        /// </summary>
        IColdService _coldService = (IColdService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Cold);
        /// <summary>
        /// Resolves the printer key from the boleto XML's impressora element into a PrinterVO in
        /// IncludeBoleto.
        /// </summary>
        IPrinterService _printerService = (IPrinterService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Printer);

        #region Construtor

        public NFeBoletoProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
            // The cast throws InvalidCastException when the VO is not an NFeProcessorVO, so this
            // processor only works with that type.
            _processor = (NFeProcessorVO)processorVO;
        }

        #endregion

        #region Processamento

        /// <summary>
        /// Processar o boleto da NFe
        /// </summary>
        public void Process()
        {
            // Any exception from the time check or from IncludeBoleto is caught here: it is logged
            // and the process status is set to Error instead of propagating to the caller.
            try
            {
                //Verifica se a ultima atividade do processo ocorreu a mais de 15 segundos. 
                //Processos do titulo de cobança, podem ficar aguardando indefinidamente por conta do processo da NFe, Quando não encontra o documento, o sistema coloca esse processo em aguardo.
                var diffTime = DateTime.Now.Subtract(_processor.LastExecution);

                // Example: if LastExecution was 10 seconds ago, the processor sleeps 10 ms and
                // goes back on the queue; if it was 20 seconds ago, the current time is stamped
                // and the boleto is processed.
                if (diffTime.TotalSeconds > 15)
                {
                    //Grava a última execução
                    _processor.LastExecution = DateTime.Now;
                    IncludeBoleto();
                }
                else
                {
                    //Estamos aguardando o envio, de uma carga com dois processos Boleto x NFe, para não entrar em loop, colocamos aqui o delay
                    System.Threading.Thread.Sleep(10);

                    // Puts this same instance back on the queue manager, so LastExecution carries
                    // over and the 15-second check repeats on the next call.
                    Enqueue();
                }
            }
            catch (Exception ex)
            {
                // NÃO permitir que o tratamento acima interrompa o processamento, e coloque o processo em Erro inadvertidamente.
                _log.ErrorFormat("Ocorreu um erro ao processar o boleto, o processo será finalizado com erro. Ex: {0}", ex.Message);
                _processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Error);
                return;
            }
        }

        /// <summary>
        /// Método responsável por incluir um boleto em um documento fiscal
        /// </summary>
        private void IncludeBoleto()
        {
            if (_processor.ProcessID > 0)
                _log.DebugFormat("Iniciando processamento de boleto NFe. ProcesId: {0}", _processor.ProcessID);

            // Keys are processor VOs and values are the process rows built for them; the key's
            // concrete type, FormsProcessorVO or ColdProcessorVO, decides whether
            // CreateFormsProcess or CreateColdProcess handles the pair.
            IDictionary<ProcessorVO, NewProcessVO> coldAndFormsProcessDic = new Dictionary<ProcessorVO, NewProcessVO>();
            // Collects DAO calls that CreateFormsProcess runs together through InvokeDAOMethods:
            // cold AddProcess items, FSDA status, ExtraDoc updates, integration, B2B and parcel
            // deletions.
            List<DAOMethodInvocationItem> sameTransactionMethods = new List<DAOMethodInvocationItem>();

            List<NewProcessVO> sendProcesslist = new List<NewProcessVO>();
            XDocument doc = XDocument.Parse(_processor.eXml);

            // Blank or whitespace-only chave values are dropped; duplicates are kept, so a key
            // listed twice is looked up twice.
            List<string> keys = doc.FindElements("chave").Select(y => y.ValueOrDefault()).Where(x => !String.IsNullOrWhiteSpace(x.ToString())).ToList();
            var impressoraNode = doc.FindElement("impressora");
            var impressora = impressoraNode.ValueOrDefault();
            // If this yields null, printerId falls back to 0 below, and each output then picks its
            // printer in GetFormsProcessor or GetColdProcessor.
            PrinterVO boletoPrinter = this._printerService.GetPrinterByPrinterKey(impressora);

            _log.DebugFormat("Vinculando boleto a {0} documentos", keys.Count);
            foreach (var key in keys)
            {
                // Only the first NFeSend process for the key that is not in Error is used; a key
                // with no such process is skipped and gets no forms, cold, integration or B2B
                // work.
                var sendProcess = _processor.ProcessService.GetProcessList(key, ProcessorEnum.NFeSend)?.FirstOrDefault(x => x.Status != NewProcessStatus.Error);
                if (sendProcess != null)
                    sendProcesslist.Add(sendProcess);
            }

            string xmlDataBoleto = string.Empty;
            // Built once from the boleto XML and reused as XmlData for every cold processor
            // created in the loop.
            xmlDataBoleto = HelperXml.GenerateXmlDataFromBoleto(_processor.eXml, _processor.TorrelioJob, _log);
            xmlDataBoleto = HelperXml.ReplaceCharactersInXML(xmlDataBoleto);

            foreach (var sendProcess in sendProcesslist)
            {
                _log.DebugFormat("Vinculando o boleto ao documento {0}", sendProcess.DocumentKey);

                // The check compares references with the list's last element. Only that last send
                // process gets the boleto documents here, before its forms and cold processes copy
                // its ExtraDoc. The others are updated in CreateFormsProcess, after their copies
                // were taken.
                if (sendProcess == sendProcesslist[sendProcesslist.Count - 1])
                {
                    UpdateExtraDocs(sendProcess);
                }

                // Outputs are created only when the job's link component is a group with at least
                // one child; otherwise the document still gets the linking steps in
                // CreateFormsProcess, but no forms or cold process.
                if (_processor.TorrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO && ((TORRELIOLinkGroupVO)_processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.Count > 0)
                {
                    // Either block, FSDA for the job or the ERP status on the document log,
                    // suppresses only the Form outputs; Cold outputs are still created.
                    var canPrint = true;
                    if (!FSDAPrintBlockerManager.Instance.CanPrint(_processor.TorrelioJob.id))
                    {
                        // The FSDA message and status are queued in sameTransactionMethods rather
                        // than written at once.
                        MessagesManager.AddLogMessageAndStatus(sendProcess.ProcessID, sendProcess.LogDocId, LogDocumentStatusEnum.FSDAPrintBlocked, Messages.FSDAPrintBlocked, StatusMessages.Informativo, sameTransactionMethods);
                        canPrint = false;
                    }

                    if (_processor.LogDocumentService.HasStatus(sendProcess.LogDocId, LogDocumentStatusEnum.PrintBlockedByERP))
                    {
                        _log.DebugFormat("O documento {0} não será impresso pois possui o status de Impressão Bloqueada pelo ERP", sendProcess.DocumentKey);

                        // Unlike the FSDA case, this message is written right away and no status
                        // is added.
                        MessagesManager.InsertLogMessage(sendProcess.ProcessID, sendProcess.LogDocId, Messages.FSDAPrintBlocked, StatusMessages.Informativo);

                        //Impressão bloqueada pelo ERP.  Não imprimir!
                        canPrint = false;
                    }

                    // Components are visited in ascending ConnectionType order.
                    foreach (TORRELIOLinkComponentVO component in ((TORRELIOLinkGroupVO)_processor.TorrelioJob.TORRELIOLinkComponent).TORRELIOLinkComponent.OrderBy(x => x.OutputConnection.ConnectionType))
                    {
                        // printerId is the boleto's own printer when impressora resolved,
                        // otherwise 0.
                        int printerId = boletoPrinter != null ? boletoPrinter.id : 0;
                        switch (component.OutputConnection.ConnectionType)
                        {
                            case OutputConnectionType.Form:
                                if (!canPrint)
                                {
                                    break;
                                }

                                // A naoImprimirDocumento element in the boleto XML, in either
                                // capitalization, suppresses forms output for every linked
                                // document.
                                if (!doc.ElementExists("naoImprimirDocumento") && !doc.ElementExists("NaoImprimirDocumento"))
                                {
                                    FormConnectionVO connFormGroup = (FormConnectionVO)component.OutputConnection;
                                    if (connFormGroup.Print)
                                    {
                                        FormsProcessorVO formsProcessorVO;
                                        NewProcessVO formProcess;

                                        // GetFormsProcessor already stores the forms process
                                        // through AddProcess, outside the shared DAO list.
                                        this.GetFormsProcessor(printerId, _processor.TorrelioJob, connFormGroup, sendProcess, out formsProcessorVO, out formProcess);
                                        if (formsProcessorVO != null)
                                        {
                                            if (formsProcessorVO.PrinterId > 0)
                                                formProcess.PrinterID = formsProcessorVO.PrinterId;

                                            // Each call to GetFormsProcessor creates a new VO, so
                                            // every printing Form component adds its own entry.
                                            coldAndFormsProcessDic[formsProcessorVO] = formProcess;
                                        }
                                    }
                                }
                                break;
                            case OutputConnectionType.Cold:
                                ColdProcessorVO coldProcessorVO;
                                NewProcessVO coldProcess;
                                // The cold process row is not stored here; its AddProcess is
                                // queued and runs with the rest of sameTransactionMethods.
                                this.GetColdProcessor(_processor.TorrelioJob, component.OutputConnection, sendProcess, out coldProcessorVO, out coldProcess, printerId);

                                coldProcessorVO.XmlData = xmlDataBoleto;
                                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.AddProcess, coldProcess));
                                coldAndFormsProcessDic[coldProcessorVO] = coldProcess;
                                break;
                        }

                    }
                }
            }

            // Order matters: CreateFormsProcess runs the queued DAO calls, including the cold
            // AddProcess items, before CreateColdProcess reads ProcessID and ProcessDataID from
            // those process rows.
            this.CreateFormsProcess(coldAndFormsProcessDic, sameTransactionMethods, sendProcesslist);
            this.CreateColdProcess(coldAndFormsProcessDic);

            _log.DebugFormat("Fnalizando processo de boleto. ProcesId: {0}", _processor.ProcessID);
            // Marks the boleto process Processed after all outputs are dispatched.
            this.FinalizeProcess(sameTransactionMethods);

        }

        /// <summary>
        /// Cria o Processo de Guarda
        /// </summary>
        /// <param name="coldAndFormsProcessDic"></param>
        private void CreateColdProcess(IDictionary<ProcessorVO, NewProcessVO> coldAndFormsProcessDic)
        {
            // Each cold processor takes the IDs of its paired process row, is built by the factory
            // from that row's ProcessorType (ColdSend), and goes onto the cold queue.
            coldAndFormsProcessDic.Keys.Where(x => x is ColdProcessorVO).ForEach(processor =>
            {
                processor.ProcessID = coldAndFormsProcessDic[processor].ProcessID;
                processor.ProcessDataID = coldAndFormsProcessDic[processor].ProcessDataID;

                IProcessor coldProcess = ProcessorFactory.Instance.CreateProcessor(coldAndFormsProcessDic[processor].ProcessorType, processor);
                _processor.QueueManager.ColdQueue.Enqueue(coldProcess);
            });
        }

        /// <summary>
        /// Cria o Process de Forms
        /// </summary>
        /// <param name="coldAndFormsProcessDic"></param>
        /// <param name="sameTransactionMethods"></param>
        private void CreateFormsProcess(IDictionary<ProcessorVO, NewProcessVO> coldAndFormsProcessDic, List<DAOMethodInvocationItem> sameTransactionMethods, List<NewProcessVO> sendProcesslist)
        {
            List<ProcessorVO> formsProcessorList = coldAndFormsProcessDic.Select(x => x.Key).Where(x => x is FormsProcessorVO).ToList();

            //Não foi implementado o fluxo da impressão controlada pelo  boleto. Por enquanto, removo as movimentações de impressão controlada.
            //No momento o boleto somente será impresso, caso tenha impressão na camada de entrada 
            formsProcessorList.RemoveAll(x => x.ExtraDoc != null && x.ExtraDoc.Contains("BloquearImpressao"));

            SendToForms(formsProcessorList);

            int countProcess = 1;
            // Runs once per linked send process; all database work except the log message is
            // appended to sameTransactionMethods and executed after the loop.
            sendProcesslist.ForEach(process =>
            {
                // Every process except the last gets its boleto documents here; the last one was
                // already updated in IncludeBoleto.
                if (process != sendProcesslist[sendProcesslist.Count - 1])
                {
                    UpdateExtraDocs(process);
                }

                // Queues a write of the updated ExtraDoc to the document's process data row.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessDataExtraDoc, _processor.TorrelioJob.id, process.ProcessDataID, process.ExtraDoc));

                // Queues an IntegrationBol integration process in NotProcessed status, adding its
                // DAO work to the shared list.
                ERPManager.CreateIntegrationProcess(_processor.TorrelioJob, process, ProcessorEnum.IntegrationBol, sameTransactionMethods, NewProcessStatus.NotProcessed);

                // Written immediately, unlike the queued items.
                MessagesManager.InsertLogMessageAndStatus(process.ProcessID, process.LogDocId, LogDocumentStatusEnum.BoletoLinked, Messages.BoletoLinked, StatusMessages.Informativo);

                //Final da transação do job
                bool isLastProcess = countProcess == sendProcesslist.Count;
                B2BHelper.CreateB2BBoletoProcess(process, _processor, ProcessorEnum.B2BTicket, sameTransactionMethods, _log,isLastProcess);
                countProcess++;

                //Remover lote de parcela do TAG boleto
                var listOfParcelexml = GetParcelstoDelete(_processor.eXml);
                if (listOfParcelexml != null || listOfParcelexml.Count >= 0)
                {
                    // Deletion is queued per document log: the context pairs this process's
                    // LogDocId with all parcel IDs found in the boleto.
                    PrintControlDocumentContext context = new PrintControlDocumentContext(process.LogDocId, listOfParcelexml);

                    foreach (int? parcelID in listOfParcelexml)
                    {
                        _log.DebugFormat("Boleto da parcela {0} removido do controle de impressão controlada para a chave {1}", parcelID, process.DocumentKey);
                    }
                    sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.DeleteParcelPrintControlDocument, context));
                }
            });

            // A single call runs all DAO work queued in IncludeBoleto and in this loop.
            _processor.ProcessService.InvokeDAOMethods(sameTransactionMethods);
        }

        /// <summary>
        /// Método responsável por extrair os IDs das parcelas do XML e retornar em List de int.
        /// </summary>
        /// <param name="xmlContent"></param>
        /// <returns></returns>
        public static List<int?> GetParcelstoDelete(string xmlContent)
        {
            List<int?> ListaDeLoteParcelas = new List<int?>();
            // Null, empty or whitespace input returns an empty list, never null.
            if (string.IsNullOrWhiteSpace(xmlContent)) return ListaDeLoteParcelas;

            // Matches a parcelas element that holds a number, optionally followed by a hyphen and
            // more digits. Tag names are case-insensitive, and spaces are allowed inside the tags
            // and around the value. Example: <Parcelas> 42-3 </parcelas> yields 42.
            MatchCollection matches = Regex.Matches(xmlContent, @"<\s*parcelas\s*>\s*(\d+)(?:-\d+)?\s*<\s*/\s*parcelas\s*>",RegexOptions.IgnoreCase);

            foreach (Match match in matches)
            {
                // A number too large for int fails TryParse and is skipped.
                if (match.Success && int.TryParse(match.Groups[1].Value, out int id))
                {
                    ListaDeLoteParcelas.Add(id);
                }
            }
            return ListaDeLoteParcelas;
        }


        /// <summary>
        /// Atualiza o Extradoc
        /// </summary>
        /// <param name="sendProcess"></param>
        private void UpdateExtraDocs(NewProcessVO sendProcess)
        {
            // Re-parses the boleto XML on each call; the child nodes of each boleto element are
            // wrapped in a documento element with tipo boleto, and the results are concatenated.
            XDocument doc = XDocument.Parse(_processor.eXml);
            var elements = doc.FindElements("boleto");
            string nfeData = string.Empty; ;
            foreach (var element in elements)
            {
                nfeData += "<documento tipo=\"boleto\">" + string.Concat(element.Nodes()) + "</documento>";
            }

            // Example: a null ExtraDoc and one boleto with a valor child become
            // <extradoc><documentos><documento
            // tipo="boleto"><valor>…</valor></documento></documentos></extradoc>.
            if (string.IsNullOrEmpty(sendProcess.ExtraDoc))
                sendProcess.ExtraDoc = "<extradoc></extradoc>";

            if (!sendProcess.ExtraDoc.Contains("<documentos>"))
                sendProcess.ExtraDoc = sendProcess.ExtraDoc.Replace("</extradoc>", "<documentos></documentos></extradoc>");

            // The text is inserted before every </documentos> occurrence, and calling this twice
            // on one process appends the boleto documents twice.
            sendProcess.ExtraDoc = sendProcess.ExtraDoc.Replace("</documentos>", nfeData + "</documentos>");
        }

        /// <summary>
        /// Envia os processo para processar forms
        /// </summary>
        /// <param name="formsProcessorList"></param>
        public void SendToForms(List<ProcessorVO> formsProcessorList)
        {
            foreach (var processorVO in formsProcessorList)
            {
                // Each VO is handed to the lot manager singleton in list order.
                FormsLotManager.Instance.EnqueueProcessor(processorVO);
            }
        }

        /// <summary>
        /// Criar o FormsPrecessor
        /// </summary>
        /// <param name="formConnection"></param>
        /// <param name="sendProcess"></param>
        /// <returns></returns>
        private bool GetFormsProcessor(long printerID, TorrelioJobVO torrelioJob, FormConnectionVO formConnection, NewProcessVO sendProcess, out FormsProcessorVO formsProcessorvo, out NewProcessVO process)
        {
            string numeroDocumento = DocKeyHelper.GetDocumentNumberFromDocumentKey(sendProcess.DocumentKey);
            List<LogDocumentStatusEnum> logStatus = _processor.LogDocumentService.FindAllLogDocumentStatusEnum(sendProcess.LogDocId);
            string tpEmis = DocKeyHelper.GetEmissionTypeFromDocumentKey(sendProcess.DocumentKey);
            string printerKey = string.Empty;
            formsProcessorvo = null;

            //Cria um process desatrelado pois pode existir a opção de imprimir em varios componentes de saida
            process = new NewProcessVO()
            {
                ConnectionID = formConnection.id,
                Document = sendProcess.Document,
                ExtraDoc = (sendProcess.ExtraDoc),
                AutXml = (sendProcess.AutXml),
                InputFileName = _processor.InputFileName,
                DocumentKey = sendProcess.DocumentKey,
                JobID = torrelioJob.id,
                ProcessorType = ProcessorEnum.FormsSend,
                Status = NewProcessStatus.NotProcessed,
                RegistryProcessID = sendProcess.RegistryProcessID,
                ProcessDataID = sendProcess.ProcessDataID,
                LogDocId = (sendProcess.LogDocId)
            };

            formsProcessorvo = new FormsProcessorVO()
            {
                ProcessDataID = process.ProcessDataID,
                LogDocID = sendProcess.LogDocId,
                OutputConnection = formConnection,
                eXml = HelperXml.ReplaceCharactersInXML(sendProcess.Document),
                DocumentKey = sendProcess.DocumentKey,
                DocumentNumber = numeroDocumento,
                InputFileName = _processor.InputFileName,
                TorrelioJob = torrelioJob,
                RegistryProcessID = sendProcess.RegistryProcessID
            };

            // Stores the forms process right away and keeps the returned ID, so the row exists
            // even if the VO is later dropped for BloquearImpressao.
            formsProcessorvo.ProcessID = formsProcessorvo.ProcessService.AddProcess(process);

            if (!string.IsNullOrEmpty(sendProcess.AutXml))
                formsProcessorvo.eAutXml = sendProcess.AutXml;

            if (!string.IsNullOrEmpty(sendProcess.ExtraDoc))
                formsProcessorvo.ExtraDoc = sendProcess.ExtraDoc;

            // An explicit printer ID wins; otherwise a key read from AddDataXml is used.
            if (printerID > 0)
            {
                process.PrinterID = printerID;
                formsProcessorvo.PrinterId = printerID;
                return true;
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(formsProcessorvo.AddDataXml))
                {
                    XDocument doc = XDocument.Parse(formsProcessorvo.AddDataXml);

                    // tpEmis 5, 2 or 3 selects ContingencyPrinterKey and any other value selects
                    // PrinterKey; a missing tag leaves printerKey empty, and no printer is set.
                    var isContingencia = tpEmis == "5" || tpEmis == "2" || tpEmis == "3";

                    if (isContingencia)
                    {
                        if (formsProcessorvo.AddDataXml.Contains("<ContingencyPrinterKey>"))
                            printerKey = doc.FindElement("ContingencyPrinterKey").ValueOrDefault();
                    }
                    else
                    {
                        if (formsProcessorvo.AddDataXml.Contains("<PrinterKey>"))
                            printerKey = doc.FindElement("PrinterKey").ValueOrDefault();
                    }

                    if (!string.IsNullOrEmpty(printerKey))
                    {
                        // A key not found in the printer cache leaves PrinterId unchanged.
                        var printer = PrinterCacheManager.Instance.GetPrinter(printerKey);
                        if (printer != null)
                            formsProcessorvo.PrinterId = printer.id;
                    }

                    if (formsProcessorvo.PrinterId > 0)
                        process.PrinterID = formsProcessorvo.PrinterId;
                }

                // Both branches return true.
                return true;
            }
        }

        /// <summary>
        /// Criar o ColdProcessor
        /// </summary>
        /// <param name="torrelioJob"></param>
        /// <param name="outConnection"></param>
        /// <param name="sendProcess"></param>
        /// <param name="printerId"></param>
        private void GetColdProcessor(TorrelioJobVO torrelioJob, OutputConnectionVO outConnection, NewProcessVO sendProcess, out ColdProcessorVO coldProcessorVO, out NewProcessVO coldProcess, int printerId)
        {
            // The process row takes DocumentKey, AutXml, RegistryProcessID and ProcessDataID from
            // the boleto processor, while LogDocId comes from the linked send process.
            coldProcess = new NewProcessVO()
            {
                AutXml = (_processor.eAutXml),
                InputFileName = _processor.InputFileName,
                DocumentKey = _processor.DocumentKey,
                JobID = torrelioJob.id,
                ProcessorType = ProcessorEnum.ColdSend,
                Status = NewProcessStatus.NotProcessed,
                RegistryProcessID = _processor.RegistryProcessID,
                PrinterID = printerId > 0 ? printerId : sendProcess.PrinterID,
                ProcessDataID = _processor.ProcessDataID,
                LogDocId = sendProcess.LogDocId
            };

            // When no output connection is given, ConnectionID falls back to the job's top-level
            // link component connection; if both are null, it stays unset.
            if (outConnection != null)
                coldProcess.ConnectionID = outConnection.id;
            else if (torrelioJob.TORRELIOLinkComponent != null)
                coldProcess.ConnectionID = torrelioJob.TORRELIOLinkComponent.OutputConnection.id;

            if (!string.IsNullOrEmpty(sendProcess.ExtraDoc))
                coldProcess.ExtraDoc = sendProcess.ExtraDoc;

            // PrinterId uses the boleto printer when it is positive, otherwise the send process's
            // printer; for example, printerId 0 and sendProcess.PrinterID 7 give 7. Unlike the
            // process row, DocumentKey here is the send process's key.
            coldProcessorVO = new ColdProcessorVO()
            {
                eAutXml = _processor.eAutXml,
                TorrelioJob = torrelioJob,
                InputFileName = _processor.InputFileName,
                QueueManager = _processor.QueueManager,
                RegistryProcessID = _processor.RegistryProcessID,
                OutputConnection = outConnection,
                LogDocID = sendProcess.LogDocId,
                DocumentKey = sendProcess.DocumentKey,
                DocumentNumber = DocKeyHelper.GetDocumentNumberFromDocumentKey(sendProcess.DocumentKey),
                PrinterId = printerId > 0 ? printerId : sendProcess.PrinterID,
                ProcessDataID = _processor.ProcessDataID
            };
        }

        #endregion

        #region Complementos

        /// <summary>
        /// Adicionar na fila
        /// </summary>
        private void Enqueue()
        {
            _processor.QueueManager.Enqueue(this);
        }

        /// <summary>
        /// Finaliza o processo
        /// </summary>
        /// <param name="sameTransactionMethods"></param>
        private void FinalizeProcess(List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            // Sets only the boleto's own process to Processed.
            _processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Processed);
        }

        public void Recovery(Exception ex)
        {
            // Always throws NotSupportedException, so this processor offers no recovery.
            throw new NotSupportedException();
        }

        #endregion
    }
}
