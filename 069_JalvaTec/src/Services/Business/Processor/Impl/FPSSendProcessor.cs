/*
 * Sends a document file over a DCS channel to a printer destination and records the outcome as a
 * process status. Process reads the input file. When the file contains the cheque tag,
 * GenerateCheckSpl fills the template with the tagged values and the file is replaced by a
 * lower-cased .spl file. That file is copied to a .lock path, sent as "DPSPrinter" and followed by
 * a print call whose user and title are parsed from the file name. Other files go as "FPSPrinter"
 * to a printer-prefixed path. Messages and statuses are gathered into one DAO batch, and failures
 * raise FPSException, which Recovery turns into an Error status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using JalvaTec.eFormsMessages;
using System.Linq;

namespace JalvaTec.Services.Business.Processor.Impl {
    /// <summary>
    /// Processador responsável pelo envido de documentos FPS
    /// Utiliza a classe FPSProcessorVO como parametro de entrada.
    /// </summary>
    public class FPSSendProcessor : AbstractProcessor, IProcessor {

        #region spl template
        /// <summary>
        /// GenerateCheckSpl fills the five placeholders in order: {0} valor, {1} and {2} the first
        /// two extenso lines, {3} nominal and {4} data. The surrounding control characters are
        /// written out unchanged.
        /// </summary>
        private string splTemplate = " \u001Bx0\u0012\u001BF\u001B2\u001B6\u001B(t\u0003  \u0003                                                    \u001Bx1\u001Bk1\u001B2\u0012\u001BE{0}\u001Bx0\u0012\u001BF\u001B2\r\n\r\n        \u001Bx1\u001Bk1\u001B2\u0012\u001BE{1}\u001Bx0\u0012\u001BF\u001B2\r\n        \u001Bx1\u001Bk1\u001B2\u0012\u001BE{2}\u001Bx0\u0012\u001BF\u001B2\r\n\r\n  \u001Bx1\u001Bk1\u001B2\u0012\u001BE{3}\u001Bx0\u0012\u001BF\u001B2\r\n                 \u001Bx1\u001Bk1\u001B2\u0012\u001BE{4}\u001Bx0\u0012\u001BF\u001B2\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\u001B@\u001BR";
        #endregion

        #region tags
        /// <summary>
        /// The presence of this tag anywhere in the file is the only test that selects the cheque
        /// path in Process.
        /// </summary>
        private string _tagCheque = "^[FMT=CHEQUE]";
        /// <summary>
        /// GenerateCheckSpl expects these four tags in the order VALOR, EXTENSO, NOMINAL, DATA.
        /// Each value is the text between one tag and the next, so a missing or reordered tag makes
        /// Substring throw.
        /// </summary>
        private string _tagValor = "^{DBOX=VALOR}";
        private string _tagValorExtenso = "^{DBOX=EXTENSO}";
        private string _tagNominal = "^{DBOX=NOMINAL}";
        private string _tagData = "^{DBOX=DATA}";
        #endregion

        public FPSSendProcessor(ProcessorVO processorVO)
            : base(processorVO) { }


        public void Process() {
            try {
                // Both casts require FPS-specific types. A mismatch throws InvalidCastException,
                // which this method does not catch.
                FPSProcessorVO processorData = (FPSProcessorVO)_processorVO;
                FPSConnectionVO fpsConn = (FPSConnectionVO)processorData.TorrelioJob.TORRELIOLinkComponent.OutputConnection;
                
                ILog log = LogFactory.Instance.GetLogger(LogFactory.FPSLog);

                #region variables
                string inputFileName = processorData.InputFileName;
                bool success = false; //flag to success operation

                bool isCheck = false;

                string contentSpl = null;
                #endregion

                #region transforming file
                // The using block closes the reader before the cheque branch deletes the same
                // file.
                using (StreamReader reader = new StreamReader(inputFileName, System.Text.Encoding.Default)) {
                    string content = reader.ReadToEnd();

                    if (content.IndexOf(_tagCheque) > -1) {
                        contentSpl = GenerateCheckSpl(content);
                        isCheck = true;
                    }
                }

                if (isCheck) {
                    log.DebugFormat("Transformando documento {0} de 'fps' para 'spl'", inputFileName);
                    // The path is rewritten after the delete. The whole path is lower-cased and
                    // every ".fps" becomes ".spl", so C:\In\Doc.FPS_12 becomes c:\in\doc.spl_12.
                    // All later steps, including the final delete, use this new path.
                    File.Delete(inputFileName);
                    inputFileName = inputFileName.ToLower().Replace(".fps", ".spl");
                    using (StreamWriter writer = new StreamWriter(inputFileName, false, System.Text.Encoding.Default)) {
                        writer.Write(contentSpl);
                        writer.Close();
                    }
                }

                #endregion

                #region open connection
                log.DebugFormat("abrindo conexão DCS: {0}", fpsConn.DestAddress);
                // If the channel cannot be opened, FPSException is thrown before anything is sent
                // and before any DAO batch is written.
                success = processorData.DCSManager.OpenChannel(fpsConn.DestAddress);

                if (!success) {
                    MessagesManager.InsertLogMessage(this, Messages.ErroAbrindoConexaoDCS, StatusMessages.Erro);
                    throw new FPSException("Não conseguiu abrir conexão DCS com destino: " + fpsConn.DestAddress);
                }
                
                MessagesManager.InsertLogMessage(this, Messages.EnviandoDocumento, StatusMessages.Informativo);
               
                #endregion

                #region processing
                string printJobTitle = null;
                // Log messages and status updates are collected here and applied in a single
                // InvokeDAOMethods call near the end.
                List<DAOMethodInvocationItem> invokeList = new List<DAOMethodInvocationItem>();
                bool errorMessage = false;
                bool errorMessagePrintJob = false;

                log.DebugFormat("enviando documento: {0}", inputFileName);
                if (isCheck) {
                    string destFileName;
                    // For c:\in\doc.spl_12, clearedName is "doc.spl" and destFileName is
                    // c:\in\doc.spl.lock.
                    string clearedName = GetRemoteDPSFileName(inputFileName, out destFileName);
                    
                    // The .spl file is copied to the .lock path, overwriting any existing one, and
                    // the .lock copy is what gets sent. The .spl file itself is removed at the end
                    // of Process.
                    File.Copy(inputFileName, destFileName, true);

                    success = processorData.DCSManager.SendFile(destFileName, "DPSPrinter", clearedName);

                    if (success) {
                        #region print callservice
                        printJobTitle = GetDocumentTitle(inputFileName);
                        log.DebugFormat("enviando comando de impressão para: {0}. Título do job: {1}", inputFileName, printJobTitle);
                        string printError;
                        // The user comes from the .lock file name, while the title comes from the
                        // full .spl path.
                        success = processorData.DCSManager.WarningToPrintCallService(destFileName, fpsConn.Printer.name, GetDocumentUser(Path.GetFileName(destFileName)), printJobTitle, out printError);
                        errorMessagePrintJob = !success;
                        #endregion
                    } else {
                        #region remove file if not copied
                        // On a failed send only the .lock copy is removed here, and errorMessage
                        // marks the send failure.
                        if (File.Exists(destFileName)) File.Delete(destFileName);
                        #endregion
                        errorMessage = true;
                    }
                } else {
                    #region standard send
                    // The remote path is the printer name plus the file name with its "_..."
                    // suffix removed, e.g. "PRN1/doc.spl".
                    success = processorData.DCSManager.SendFile(inputFileName,
                                                                "FPSPrinter",
                                                                GetRemoteFilePath(inputFileName, fpsConn.Printer.name));
                    errorMessage = !success;
                    #endregion
                }
                #endregion

                #region error logging and process treatment

                // A send error takes precedence over a print-call error. Either one queues an
                // error message and an Error status.
                if (errorMessage) {
                    MessagesManager.AddLogMessage(this, Messages.ErroEnviandoDocumentoDCS, StatusMessages.Erro, invokeList);
                    log.DebugFormat("Erro enviando documento para o DCS. Documento: {0}", inputFileName);
                    invokeList.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processorData.ProcessID, NewProcessStatus.Error));    
                } else if (errorMessagePrintJob) {
                    MessagesManager.AddLogMessage(this, Messages.ErroEnviandoComandoImpressao, StatusMessages.Erro, invokeList);
                    log.DebugFormat("comando de impressão não recebido para: {0}. Título do job: {1}", inputFileName, printJobTitle);                    
                    invokeList.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processorData.ProcessID, NewProcessStatus.Error));    
                }

                // A failed non-cheque send throws before InvokeDAOMethods, so the entries queued
                // above are not written. A failed cheque send adds another Error status and
                // carries on to the batch.
                if (!success) {
                    if (!isCheck) {
                        throw new FPSException("Não conseguiu enviar documento");
                    }

                    invokeList.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processorData.ProcessID, NewProcessStatus.Error));
                } else {
                    MessagesManager.AddLogMessage(this, Messages.DocumentoEnviadoDCS, StatusMessages.Sucesso, invokeList);
                    invokeList.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, processorData.ProcessID, NewProcessStatus.Processed));    
                }
                // Every queued message and status change is applied in this one call.
                processorData.ProcessService.InvokeDAOMethods(invokeList);

                #endregion

                //limpa o documento
                log.DebugFormat("removendo o arquivo: {0}.", inputFileName);
                // Only the input path is removed here, which is the .spl file on the cheque path.
                if (File.Exists(inputFileName)) File.Delete(inputFileName);
                log.DebugFormat("fim do processo de envio FPS para: {0} - Processo: {1}", inputFileName, processorData.ProcessID);
            } catch (DataBaseException ex) {
                ProcessorData.DBException = ex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            } 
        }

        /// <summary>
        /// Cuts the name at the underscore after the last ".spl" and prefixes the printer name.
        /// </summary>
        private string GetRemoteFilePath(string inputFilePath, string printerName) {
            string remoteFilePath = inputFilePath;
            string fileName = string.Empty;

            int startChar = remoteFilePath.LastIndexOf(".spl_") + 4;

            // LastIndexOf(".spl_") + 4 points at the underscore. For C:\in\doc.spl_12 the suffix
            // "_12" is removed, giving doc.spl and then "PRN1/doc.spl". Replace removes every
            // occurrence of that suffix text, not only the trailing one.
            fileName = remoteFilePath.Replace(remoteFilePath.Substring(startChar, remoteFilePath.Length - startChar), "");
            
            fileName = printerName + "/" + Path.GetFileName(fileName);

            return fileName;
        }

        /// <summary>
        /// Returns the file name without its "_..." suffix and outputs the same full path with
        /// ".lock" appended.
        /// </summary>
        private string GetRemoteDPSFileName(string inputFilePath, out string newFileName) {
            string remoteFilePath = inputFilePath;
            string fileName = string.Empty;
            newFileName = string.Empty;
            int startChar = 0;

            // The ".fps" test ignores case, but LastIndexOf is case-sensitive. In Process the path
            // is already lower-cased with ".fps" replaced, so the ".spl_" branch is the one taken
            // there.
            if (!(inputFilePath.ToLower().IndexOf(".fps") < 0)) {
                startChar = remoteFilePath.LastIndexOf(".fps_") + 4;
            } else {
                startChar = remoteFilePath.LastIndexOf(".spl_") + 4;
            }

            fileName = remoteFilePath.Replace(remoteFilePath.Substring(startChar, remoteFilePath.Length - startChar), "");

            newFileName = fileName + ".lock";
            return Path.GetFileName(fileName);
        }
        
        /// <summary>
        /// Acts only on FPSException. It marks the process as Error and logs the send error, and
        /// any failure during this is logged and swallowed. Other exception types are ignored.
        /// </summary>
        public void Recovery(Exception ex) {
            if (ex is FPSException) {
                FPSProcessorVO processorData = (FPSProcessorVO)_processorVO;
                ILog log = LogFactory.Instance.GetLogger(LogFactory.FPSLog);

                try {
                    log.DebugFormat("fim do processo de envio FPS para: {0} - Processo: {1} - envio não realizado", processorData.InputFileName, processorData.ProcessID);
                    processorData.ProcessService.SetProcessStatus(processorData.ProcessID, NewProcessStatus.Error);

                    MessagesManager.InsertLogMessage(this, Messages.ErroEnviandoDocumentoDCS, StatusMessages.Erro);
                } catch (Exception erro) {
                    string strMsgError = string.Format("Erro no processo de recuperação do processo: {0} - documento: {1}", processorData.ProcessID, processorData.InputFileName);
                    log.Error(strMsgError, erro);
                }

            }
        }
        
        /// <summary>
        /// This is an explicit interface implementation, so the name is reachable only through
        /// IProcessor.
        /// </summary>
        string IProcessor.Name {
            get { return "FPSSend"; }
        }

        /// <summary>
        /// Builds the spl text by slicing the content between consecutive DBOX tags and passing the
        /// pieces to string.Format on splTemplate.
        /// </summary>
        private string GenerateCheckSpl(string original) {

            #region tag positions
            int indexValor = original.IndexOf(_tagValor);
            int indexValorExtenso = original.IndexOf(_tagValorExtenso);
            int indexNominal = original.IndexOf(_tagNominal);
            int indexData = original.IndexOf(_tagData);
            #endregion

            #region values
            string valor = original.Substring(indexValor + _tagValor.Length, indexValorExtenso - (indexValor + _tagValor.Length)).Trim();
            // The extenso block is split into non-empty trimmed lines, of which only the first two
            // are used. An empty block makes lstextenso[0] throw. With only one line, extenso2 is
            // null, and string.Format renders it as empty.
            List<string> lstextenso = original.Substring(indexValorExtenso + _tagValorExtenso.Length, indexNominal - (indexValorExtenso + _tagValorExtenso.Length)).Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
            var extenso1 = lstextenso[0];
            var extenso2 = lstextenso.Count > 1 ? lstextenso[1] : null;
            string nominal = original.Substring(indexNominal + _tagNominal.Length, indexData - (indexNominal + _tagNominal.Length)).Trim();
            // Data is the rest of the line after the DATA tag and is not trimmed.
            string data = original.Substring(indexData + _tagData.Length).Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None)[0];

           
            #endregion

            return string.Format(splTemplate, valor, extenso1, extenso2, nominal, data);
        }

        private string GetDocumentUser(string fileName) {
            string user = string.Empty;
            int initUserPos = fileName.IndexOf("{@");

            if (initUserPos > 0) {
                user = fileName.Substring(initUserPos + 2, fileName.IndexOf("@}") - (initUserPos + 2));
            } else {
                user = "FPSUser";
            }
            return user;
        }

        private string GetDocumentTitle(string fileName) {
            string title = string.Empty;
            int initTitlePos = fileName.IndexOf("{@");
            if (initTitlePos > 0) {
                initTitlePos = fileName.IndexOf("{@" , initTitlePos + 2);
            }
            if (initTitlePos > 0) {
                title = fileName.Substring(initTitlePos + 2, fileName.IndexOf("@}", initTitlePos) - (initTitlePos + 2));
            } else {
                title = "No Name";
            }
            return title;
        }
    }
}
