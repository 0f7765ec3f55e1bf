/*
 * Sends one entry document to a Forms server as an XML data file and records the outcome in the
 * processing database. Process checks a per-destination slot in the job's FormsSequentialControl
 * so that, after a failed send, other processes for the same address wait and are requeued on the
 * print queue. Print loads the stored document, fills the authorization, document and XML data
 * through the three abstract hooks, and writes the data to the repository. It then sends the file
 * over DCS for a remote address or moves it into a local folder. A failure claims the slot and
 * requeues the process, and a success clears the slot and marks the process Processed.
 */
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public abstract class AbstractEntryFormsSendProcessor : AbstractProcessor, IProcessor
    {
        /// <summary>
        /// Resolved once per instance from the service factory; only GetPrinter uses it.
        /// </summary>
        private JalvaTec.Services.Business.Printer.IPrinterService _printService = JalvaTec.Services.Manager.ServiceFactory.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.Printer) as JalvaTec.Services.Business.Printer.IPrinterService;
        protected FormsProcessorVO _formsProcessor;
        protected FormConnectionVO _formsConnection;
        protected log4net.ILog _log;

        /// <summary>
        /// Subclass hooks. Print calls GetAuthorizationXml before GetDocumentXml, while eXml still
        /// holds the full stored document. GetXmlData receives the resolved printer, which may be
        /// null.
        /// </summary>
        protected abstract string GetAuthorizationXml();
        protected abstract string GetDocumentXml();
        protected abstract string GetXmlData(JalvaTec.eForms.VO.Printer.PrinterVO printer);

        public AbstractEntryFormsSendProcessor(ProcessorVO processorVO)
            : base(processorVO)
        {
            // The connection's destAddress chooses DCS or local delivery and is also the key into
            // FormsSequentialControl.
            _formsConnection = (FormConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(processorVO.ConnectionID);
            _formsProcessor = (FormsProcessorVO)_processorVO;
            _log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);
        }

        public void Process()
        {
            try
            {
                _log.DebugFormat("Início do processo de envio para forms. Job: {0} e Documento: {1} ", _formsProcessor.TorrelioJob.jobName, _formsProcessor.InputFileName);

                // Sequencing gate: the send proceeds when no process holds this destination's slot
                // or this process holds it. Example: process 42 failed and stored "42"; process 43
                // finds "42" and is requeued, while 42 retries and, on success, clears the slot.
                if (_formsProcessor.TorrelioJob.FormsSequentialControl[_formsConnection.destAddress] == null || _formsProcessor.TorrelioJob.FormsSequentialControl[_formsConnection.destAddress].ToString() == _formsProcessor.ProcessID.ToString())
                {
                    Print();
                }
                else
                {
                    // The on-hold messages are logged only the first time; setting ReProcess keeps
                    // later requeues from logging them again.
                    if (!_formsProcessor.ReProcess)
                    {
                        MessagesManager.InsertLogMessage(this, eFormsMessages.Messages.FormsConfigServerSent, eFormsMessages.StatusMessages.Informativo);
                        MessagesManager.InsertLogMessage(this, eFormsMessages.Messages.DocumentSetOnHold, eFormsMessages.StatusMessages.Warning);
                        _formsProcessor.ReProcess = true;
                    }

                    _formsProcessor.QueueManager.PrintQueue.Enqueue(this);
                }
            }
            catch (DataBaseException e)
            {
                // Database errors are not rethrown; the exception is kept on ProcessorData and the
                // processor goes back through EnqueueOnTop rather than Enqueue.
                ProcessorData.DBException = e;
                ProcessorData.QueueManager.PrintQueue.EnqueueOnTop(this);
            }
            catch (Exception ex)
            {
                string ExceptionMessage = string.Format("Erro no envio do documento: {0}", _formsProcessor.InputFileName);
                _log.Error(ExceptionMessage, ex);
                // Other errors, including the EntryException raised when no XML data can be built,
                // are logged and rethrown wrapped in FormsException.
                throw new FormsException(ExceptionMessage, ex);
            }
        }

        private void Print()
        {
            bool isSuccess = false;
            bool useDCS = false;
            JalvaTec.eForms.VO.Printer.PrinterVO printerVO = GetPrinter();

            if (_formsConnection.destAddress != "127.0.0.1" && _formsConnection.destAddress.ToLower() != "localhost")
                useDCS = true;

            // On a first attempt the source document is loaded from the stored process so the
            // hooks have something to parse.
            if (string.IsNullOrEmpty(_formsProcessor.eXml))
            {
                var process = _formsProcessor.ProcessService.GetProcess(_formsProcessor.ProcessID);
                _formsProcessor.eXml = process.Document;
            }

            // Order matters: GetDocumentXml overwrites eXml, so the authorization must be
            // extracted first.
            _formsProcessor.eAutXml = GetAuthorizationXml();
            _formsProcessor.eXml = GetDocumentXml();

            // XML data built on an earlier attempt is reused on a retry.
            if (string.IsNullOrEmpty(_formsProcessor.XmlData))
            {
                _formsProcessor.XmlData = GetXmlData(printerVO);
            }

            if (string.IsNullOrEmpty(_formsProcessor.XmlData))
            {
                _log.ErrorFormat("Impressão não realizada. Não foi possível gerar o xmldata para o processo {0}", _formsProcessor.ProcessID);
                throw new EntryException("Não foi possível gerar o xmldata para o processo " + _formsProcessor.ProcessID);
            }

            _processorVO.DocumentNumber = DocKeyHelper.GetDocumentNumberFromDocumentKey(_processorVO.DocumentKey);
            // Adds a fileName attribute to each Groups element before the data is written.
            _formsProcessor.XmlData = AddFileNameAttOnXmlData(_formsProcessor.XmlData);

            string formatName = DateTime.Now.ToString("HHmmssfff") + "_{0}.{1}.NFe{2}@{3}@.{4}.{5}.{6}";
            // Example: at 14:03:07.125, document 123 with LogDocID 9 gives
            // "140307125_123.9.NFe<key>@<printer>@.<server>.<service>.xml". A null printer leaves
            // "@@", and data containing "#pcl5ovllot" in any case ends in "OVL".
            string zipName = string.Format(formatName, _processorVO.DocumentNumber, _processorVO.LogDocID, _processorVO.DocumentKey.RemoveDocumentKeyPrefix(), printerVO?.name, GeneralSettings.Instance.GeneralSettingsConfig.ServerName, EntryCacheManager.Instance.EntryInstance.ServiceName, _formsProcessor.XmlData.ToLower().IndexOf("#pcl5ovllot") > -1 ? "OVL" : "xml");
            // The repository copy is filed under the input connection's name, or "email" when the
            // job has no input connection; the returned path is what DCS sends or what is moved.
            string filePath = Repository.WriteFile(_formsProcessor.XmlData, zipName, _formsProcessor.TorrelioJob.InputConnection == null ? "email" : _formsProcessor.TorrelioJob.InputConnection.name);

            if (!_formsProcessor.ReProcess)
                MessagesManager.InsertLogMessage(this, eFormsMessages.Messages.FormsConfigServerSent, eFormsMessages.StatusMessages.Informativo);

            _log.DebugFormat("Enviando documento: {0} para Forms Principal: {1}", _processorVO.DocumentNumber, _formsConnection.destAddress);
            // Stays empty; it is passed to AddLogMessage on success.
            List<DAOMethodInvocationItem> items = new List<DAOMethodInvocationItem>();

            if (useDCS)
            {
                // Up to two attempts, starting the counter at 1.
                DCSCLIENTCOMPONENTLib.DCSClientRET retSendFilemain = TryDCSCommunication(_formsProcessor, _log, _formsConnection.destAddress, filePath, 1);
                _log.DebugFormat("Retorno da comunicação para Forms Principal: {0}", retSendFilemain);

                // A DCS failure sets the process to Error and returns early, skipping the file
                // delete, slot claim and requeue below.
                if (retSendFilemain != DCSCLIENTCOMPONENTLib.DCSClientRET.DCS_OK)
                {
                    var centralItem = new List<DAOMethodInvocationItem>();
                    centralItem.Add(
                        new DAOMethodInvocationItem(
                            DAOMethod.SetProcessStatus,
                            new object[] { _formsProcessor.ProcessID, NewProcessStatus.Error }));

                    _log.DebugFormat("Adicionado processID {0} para ser finalizado na base com status de erro.", _formsProcessor.ProcessID);
                    _formsProcessor.ProcessService.InvokeDAOMethods(centralItem);
                    return;
                }

                isSuccess = retSendFilemain == DCSCLIENTCOMPONENTLib.DCSClientRET.DCS_OK;
            }
            else
            {
                try
                {
                    // The connection's LocalDirectory wins, and the registry FormsFolder is used
                    // when it is empty.
                    string folderPathForms = string.IsNullOrEmpty(_formsConnection.LocalDirectory)
                        ? RegConfig.Instance.FormsFolder
                        : _formsConnection.LocalDirectory;
                    string destinationPathFormsFile = folderPathForms + "\\" + zipName;

                    DirectoryInfo di = new DirectoryInfo(folderPathForms);
                    if (!di.Exists)
                    {
                        di.Create();
                    }

                    // File.Move throws if a file of that name already exists; the catch turns that
                    // into isSuccess = false.
                    File.Move(filePath, destinationPathFormsFile);
                    isSuccess = true;
                }
                catch (Exception ex)
                {
                    _log.Error("Erro ao mover o arquivo para o diretório do forms.", ex);
                    isSuccess = false;
                }
            }

            // After a move the repository file is gone; after a DCS send it is still there and is
            // removed.
            if (File.Exists(filePath))
                File.Delete(filePath);

            if (!isSuccess)
            {
                if (!_formsProcessor.ReProcess)
                    MessagesManager.InsertLogMessage(this, eFormsMessages.Messages.ProcessErrorSendFormularyServer, eFormsMessages.StatusMessages.Warning);

                // Claims this destination's slot with this process's ID, so the gate in Process
                // holds back every other process for that address until this one succeeds.
                if (!_formsProcessor.TorrelioJob.FormsSequentialControl.ContainsKey(_formsConnection.destAddress))
                    _formsProcessor.TorrelioJob.FormsSequentialControl.Add(_formsConnection.destAddress, _formsProcessor.ProcessID.ToString());
                else
                    _formsProcessor.TorrelioJob.FormsSequentialControl[_formsConnection.destAddress] = _formsProcessor.ProcessID.ToString();

                _formsProcessor.ReProcess = true;
                _formsProcessor.QueueManager.PrintQueue.Enqueue(this);
            }
            else
            {
                if (!_formsProcessor.ReProcess)
                {
                    MessagesManager.AddLogMessage(this, eFormsMessages.Messages.EntryDocumentSent, eFormsMessages.StatusMessages.Sucesso, items);
                }

                _log.DebugFormat("Documento {0} enviado com sucesso para forms: {1}", _processorVO.DocumentNumber, _formsConnection.destAddress);
                // Releasing the slot lets waiting processes for this destination pass the gate on
                // their next turn.
                if (_formsProcessor.TorrelioJob.FormsSequentialControl[_formsConnection.destAddress] != null)
                    _formsProcessor.TorrelioJob.FormsSequentialControl[_formsConnection.destAddress] = null;

                MessagesManager.InsertLogMessageAndStatus(_formsProcessor.ProcessID, _formsProcessor.LogDocID, LogDocumentStatusEnum.Printed, eFormsMessages.Messages.PrintCompleted, eFormsMessages.StatusMessages.Sucesso);
                _formsProcessor.ProcessService.SetProcessStatus(_formsProcessor.ProcessID, NewProcessStatus.Processed);
                _log.DebugFormat("Documento {0} atualizado na base de processamento", _processorVO.DocumentNumber);
                // Run last, after the database status updates.
                HelperXml.FreeMemory(new List<IProcessor> { this });
            }
        }

        /// <summary>
        /// Loads _formsProcessor.XmlData rather than the argument; Print passes that same value.
        /// Only direct children of the root named Groups are stamped. With none, the result is just
        /// the reserialized document plus the newline from AppendLine.
        /// </summary>
        private string AddFileNameAttOnXmlData(string xmldata)
        {
            StringBuilder stringBuilder = new StringBuilder();
            var doc = new XmlDocument();
            doc.LoadXml(_formsProcessor.XmlData);
            XmlNodeList xnList = doc.DocumentElement.SelectNodes("Groups");
            foreach (XmlNode xn in xnList)
            {
                // The prefix uses ten-thousandths of a second, and the 1 ms sleep at the end of
                // each pass keeps the prefixes of consecutive Groups nodes apart. The type field
                // is "NFe" for an NFe entry job and "MDFe" otherwise.
                string formatName = DateTime.Now.ToString("HHmmssffff") + "_{0}.{1}.{2}{3}.{4}.{5}.xml";
                string fileName = string.Format(formatName, _formsProcessor.DocumentNumber, _formsProcessor.LogDocID, _formsProcessor.TorrelioJob is JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryNFeJobVO ? "NFe" : "MDFe", _formsProcessor.DocumentKey.RemoveDocumentKeyPrefix(), GeneralSettings.Instance.GeneralSettingsConfig.ServerName, EntryCacheManager.Instance.EntryInstance.ServiceName);
                XmlAttribute attr = doc.CreateAttribute("fileName");
                attr.InnerText = fileName;
                xn.Attributes.Append(attr);

                Thread.Sleep(1);
            }
            stringBuilder.AppendLine(doc.InnerXml);

            return stringBuilder.ToString();
        }

        /// <summary>
        /// The processor's own PrinterId wins; otherwise an NFe entry job's configured PrinterId is
        /// used. Null is returned when no positive ID is found or the printer has no name. IDs
        /// above the Int32 range make Convert.ToInt32 throw.
        /// </summary>
        private JalvaTec.eForms.VO.Printer.PrinterVO GetPrinter()
        {
            long printerID = 0;
            if (_processorVO.PrinterId > 0)
            {
                printerID = _processorVO.PrinterId;
            }
            else
            {
                if (_processorVO.TorrelioJob is JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryNFeJobVO)
                    printerID = ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryNFeJobVO)_processorVO.TorrelioJob).XMLConfig.PrinterId;
            }

            if (printerID > 0)
            {
                var printer = _printService.GetPrinter(Convert.ToInt32(printerID), string.Empty);
                if (printer != null && !string.IsNullOrEmpty(printer.name))
                    return printer;
            }

            return null;
        }

        /// <summary>
        /// Recursive retry. If attempt 1 fails, it logs a retry message, waits one second and calls
        /// itself with count 2. If attempt 2 also fails, it logs the on-hold and server-unavailable
        /// messages and returns the failing code. LastLogEntry is updated on every failure.
        /// </summary>
        private DCSCLIENTCOMPONENTLib.DCSClientRET TryDCSCommunication(FormsProcessorVO processor, log4net.ILog log, string destAddress, string filePath, int count)
        {
            log.DebugFormat("Tentativa {0} de se conectar ao servidor Forms de endereço: {1} ", count, destAddress);

            DCSCLIENTCOMPONENTLib.DCSClientRET retSendFilemain = processor.DCSManager.SendFile(destAddress, filePath, "eFormsXML", string.Empty);

            if (retSendFilemain != DCSCLIENTCOMPONENTLib.DCSClientRET.DCS_OK)
            {
                log.DebugFormat("Documento {0} não foi enviado para servidor Forms de endereço: {1} o mesmo encontra-se indisponivel.", _processorVO.DocumentNumber, destAddress);
                _processorVO.LastLogEntry = DateTime.Now;

                if (count < 2)
                {
                    MessagesManager.InsertLogMessage(this, eFormsMessages.Messages.DCS_AttemptingConnection, eFormsMessages.StatusMessages.Informativo);
                    Thread.Sleep(1000);
                    return TryDCSCommunication(processor, log, destAddress, filePath, count + 1);
                }
                else
                {
                    MessagesManager.InsertLogMessage(this, eFormsMessages.Messages.DocumentSetOnHold, eFormsMessages.StatusMessages.Warning);
                    MessagesManager.InsertLogMessage(this, eFormsMessages.Messages.FormsServerUnavailable, eFormsMessages.StatusMessages.Warning, null);
                    log.Debug("Tentativa de conexão ao servidor Forms não foi realizada.");
                    return retSendFilemain;
                }
            }

            log.Debug("Tentativa de conexão ao servidor Forms realizada.");
            return retSendFilemain;
        }

        /// <summary>
        /// Acts only on EntryException: it logs the error, records DocumentNotSent and sets the
        /// process to Error. Failures inside that work are logged and swallowed. The cast assumes
        /// the processor data is an EntryProcessorVO.
        /// </summary>
        public void Recovery(Exception ex)
        {
            if (ex is EntryException)
            {
                var processor = (EntryProcessorVO)_processorVO;
                log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.FormsLog);

                try
                {
                    string ExceptionMessage = string.Format("Erro no processo de envio forms do processo: {0} - documento: {1} - Detalhes: {2}", processor.ProcessID, processor.InputFileName, ex.Message);
                    log.Error(ExceptionMessage, ex);
                    MessagesManager.InsertLogMessage(this, eFormsMessages.Messages.DocumentNotSent, eFormsMessages.StatusMessages.Warning, null);
                    _formsProcessor.ProcessService.SetProcessStatus(_formsProcessor.ProcessID, NewProcessStatus.Error);
                }
                catch (Exception exx)
                {
                    string ExceptionMessage = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", processor.ProcessID, processor.InputFileName);
                    log.Error(ExceptionMessage, exx);
                }
            }
        }

        /// <summary>
        /// Subclasses override this name.
        /// </summary>
        public virtual string Name { get { return "EntryFormsAuthSend"; } }
    }
}
