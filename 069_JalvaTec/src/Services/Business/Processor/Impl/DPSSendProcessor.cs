/*
 * Sends a spooled or PDF document to a DPS destination over a DCS channel, asks for it to be
 * printed, and records the outcome. Process opens the channel and copies the input to a ".lock"
 * file named by GetRemoteFileName. It then retries the transfer. If the transfer fails, the copy
 * goes to an Unprocessed folder; if it succeeds, the user and title are parsed from "{@...@}"
 * markers in the file name before the print request. The process status and a log message are then
 * written in one batch. A DPSException from a failed channel open is left for Recovery, and a
 * database error puts the processor back at the front of the queue.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using log4net;
using JalvaTec.Util.Log;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Core;

namespace JalvaTec.Services.Business.Processor.Impl
{
    /// <summary>
    /// Processador de envio ao DPS
    /// </summary>
    public class DPSSendProcessor : AbstractProcessor, IProcessor
    {
        public DPSSendProcessor(ProcessorVO processorVO) : base (processorVO){}

        #region IProcessor Members

        public void Process()
        {
            try
            {
                // The base value object must be a DPSProcessorVO; otherwise the cast throws
                // InvalidCastException, which the DataBaseException handler below does not catch.
                DPSProcessorVO vo = (DPSProcessorVO)_processorVO;
                ILog log = LogFactory.Instance.GetLogger(LogFactory.DPSLog);

                string remoteFileName;
                string unlockedFileName;

                // Output connection
                DPSConnectionVO dpsConnectionVO = (DPSConnectionVO)vo.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

                String docName = vo.InputFileName;

                bool bret;

                // Open channel
                log.DebugFormat("abrindo conexão DCS: {0}", dpsConnectionVO.DestAddress);
                bret = vo.DCSManager.OpenChannel(dpsConnectionVO.DestAddress);
                if (!bret)
                {
                    MessagesManager.InsertLogMessage(this, JalvaTec.eFormsMessages.Messages.OpenChannelError, JalvaTec.eFormsMessages.StatusMessages.Erro);
                    // Only DataBaseException is caught in this method, so this exception leaves
                    // Process; Recovery acts on exactly this exception type by marking the process
                    // as Error.
                    throw new DPSException("Não conseguiu abrir conexão DCS com destino: " + dpsConnectionVO.DestAddress);
                }
                else
                    MessagesManager.InsertLogMessage(this, JalvaTec.eFormsMessages.Messages.OpenChannelSuccessful, JalvaTec.eFormsMessages.StatusMessages.Sucesso);

                // Example: for C:\out\job.spl_12, remoteFileName is job.spl and unlockedFileName
                // is C:\out\job.spl.lock.
                remoteFileName = GetRemoteFileName(docName, out unlockedFileName);
                // The transfer works on this copy rather than the input file, and overwrite is on
                // so a leftover .lock file does not make the copy fail.
                File.Copy(docName, unlockedFileName, true);

                // The sleep also runs after the third failure, so the worst case is three failed
                // sends plus 15 seconds of waiting.
                for (int i = 0; i < 3; i++) //Espera até 3 tentativas de envio do arquivo, aguardando 5 segundos entre cada tentativa.
                {
                    log.DebugFormat("enviando documento: {0}", docName);
                    bret = vo.DCSManager.SendFile(unlockedFileName, "DPSPrinter", remoteFileName);
                    if (bret)
                        break;
                    else
                        Thread.Sleep(5000);
                }

                // The original is deleted in both branches, so on failure the .lock copy moved by
                // MoveFileUnprocessed is the only file left; its bool result is not checked here.
                if (!bret) //Se não conseguir realizar o envio remove o original e move a cópia para a pasta unprocessed
                {
                    if (File.Exists(docName))
                        File.Delete(docName);

                    //Move o arquivo para a pasta unprocessed
                    MoveFileUnprocessed(unlockedFileName, log);
                }
                else
                {
                    if (File.Exists(docName))
                        File.Delete(docName);

                    if (File.Exists(unlockedFileName))
                        File.Delete(unlockedFileName);

                    string documentTitle = string.Empty;
                    // IndexOf > 0 matches ".pdf" anywhere after the first character; such files
                    // keep their whole file name as title, while spool files take the second
                    // {@...@} marker through GetDocumentTitle.
                    if (docName.ToLower().IndexOf(".pdf") > 0)
                    {
                        documentTitle = Path.GetFileName(docName);
                    }
                    else
                    {
                        documentTitle = GetDocumentTitle(Path.GetFileName(docName));
                    }

                    // Send print command
                    log.DebugFormat("enviando comando de impressão para: {0}. Título do job: {1}", docName, documentTitle);
                    string reply;
                    // The user is the first {@...@} marker of the input file name, or DPSUser when
                    // there is none; reply is not read afterwards.
                    bret = vo.DCSManager.WarningToPrintCallService(unlockedFileName, dpsConnectionVO.Printer.name, GetDocumentUser(Path.GetFileName(docName)), documentTitle, out reply);

                    // read output from print command & update process control
                    List<DAOMethodInvocationItem> itemQueue = new List<DAOMethodInvocationItem>();
                    if (bret)
                    {
                        MessagesManager.AddLogMessage(this, JalvaTec.eFormsMessages.Messages.PrintAuthorizeSuccessful, 
                            JalvaTec.eFormsMessages.StatusMessages.Sucesso, itemQueue);
                        log.DebugFormat("comando de impressão recebido para: {0}. Título do job: {1}",docName, documentTitle);
                        itemQueue.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { vo.ProcessID, NewProcessStatus.Processed }));
                    }
                    else
                    {
                        MessagesManager.AddLogMessage(this, JalvaTec.eFormsMessages.Messages.PrintAuthorizeError,
                            JalvaTec.eFormsMessages.StatusMessages.Erro, itemQueue);
                        log.DebugFormat("comando de impressão não recebido para: {0}. Título do job: {1}", docName, documentTitle);
                        itemQueue.Add(new DAOMethodInvocationItem(DAOMethod.SetProcessStatus, new object[] { vo.ProcessID, NewProcessStatus.Error }));
                    }

                    vo.ProcessService.InvokeDAOMethods(itemQueue);
                    log.DebugFormat("fim do processo de envio DPS para: {0}. Título do job: {1} - Processo: {2}", docName, documentTitle, vo.ProcessID);
                }
            }
            catch(DataBaseException dbex)
            {
                // Keeping the exception on ProcessorData and putting this processor at the head of
                // the queue lets it run again before other queued work; other exception types
                // propagate to the caller.
                ProcessorData.DBException = dbex;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        public void Recovery(Exception ex)
        {
            // Any other exception type is ignored; for a DPSException the process is marked Error
            // and a recovery message is stored.
            if (ex is DPSException)
            {
                DPSProcessorVO vo = (DPSProcessorVO)_processorVO;
                ILog log = LogFactory.Instance.GetLogger(LogFactory.DPSLog);
                try
                {
                    log.DebugFormat("fim do processo de envio DPS para: {0} - Processo: {1} - envio não realizado",  vo.InputFileName, vo.ProcessID);
                    vo.ProcessService.SetProcessStatus(vo.ProcessID, NewProcessStatus.Error);
                    MessagesManager.InsertLogMessage(this, JalvaTec.eFormsMessages.Messages.RecoveryProcessDestError,
                            JalvaTec.eFormsMessages.StatusMessages.Erro);
                }
                catch (Exception exception)
                {
                    // Exceptions from the status update or the message insert are only logged here
                    // and not rethrown.
                    string message = string.Format(
                        "Erro no processo de recuperação do processo: {0} - documento: {1}", vo.ProcessID,
                        vo.InputFileName);
                    log.Error(message, exception);
                }
            }
        }

        /*
         * Move os arquivos não processados para a pasta Unprocessed
         */
        private bool MoveFileUnprocessed(string filePath, ILog log)
        {
            // Stripping .lock restores the input path: C:\out\job.spl.lock becomes C:\out\job.spl,
            // whose folder C:\out gets an Unprocessed subfolder, and the file ends up as
            // C:\out\Unprocessed\job.spl.
            string deaultOutputPath = filePath.Replace(".lock", "");
            log.DebugFormat("Não foi possível enviar o arquivo {0} para processamento devido falha de comunicação via DCS.", deaultOutputPath);
            try
            {
                DirectoryInfo dirUnprocessedPath;
                string sOUtputPath = Directory.GetParent(deaultOutputPath).FullName;

                if (Directory.Exists(sOUtputPath))
                {
                    dirUnprocessedPath = new DirectoryInfo(sOUtputPath + @"\Unprocessed");
                    if (!dirUnprocessedPath.Exists) 
                        dirUnprocessedPath.Create();

                    // Removing the parent path and every backslash leaves just the file name; an
                    // empty result skips the move but still returns true.
                    string sUnProcessedFile = deaultOutputPath.Replace(sOUtputPath, "").Replace(@"\", "");
                    if (!string.IsNullOrEmpty(sUnProcessedFile))
                    {
                        log.DebugFormat("Movendo arquivo não processado {0} para o diretório {1}.", sUnProcessedFile, dirUnprocessedPath.FullName);
                        string destinyFile = dirUnprocessedPath.FullName + @"\" + sUnProcessedFile.Replace(".lock", "");
                        // An existing file with the same name is deleted first because File.Move
                        // does not overwrite.
                        if (File.Exists(destinyFile))
                            File.Delete(destinyFile);

                        File.Move(filePath, destinyFile);
                    }
                }
                // True is also returned when the parent folder does not exist and nothing was
                // moved; only an exception gives false.
                return true;
            }
            catch (Exception ex)
            {
                log.DebugFormat("Erro ao mover arquivo não processado {0}. Detalhes: {1}", filePath, ex);
                return false;
            }
        }
        #endregion

        /*
         * Retorna o nome do arquivo remoto com o path e 
         * cria o nome do arquivo com a extensão para ser transferido via DCS
         */
        private string GetRemoteFileName(string inputFilePath, out string newFileName)
        {
            string sRet = inputFilePath;
            string sTemp = string.Empty;
            newFileName = string.Empty;
            int iPos = 0;

            // Adding 4 to the position of ".spl_" or ".pdf_" points at the underscore, so
            // everything from the underscore on is cut; the PDF test ignores case but these
            // searches do not.
            if (inputFilePath.ToLower().IndexOf(".pdf") < 0)
                iPos = sRet.LastIndexOf(".spl_") + 4;
            else
                iPos = sRet.LastIndexOf(".pdf_") + 4;   //Return files generate by PDF source


            // Example: C:\out\job.pdf_7 gives suffix _7, sTemp C:\out\job.pdf, newFileName
            // C:\out\job.pdf.lock and return value job.pdf; Replace removes every occurrence of
            // that suffix.
            sTemp = sRet.Replace(sRet.Substring(iPos, sRet.Length - iPos), "");
            newFileName = sTemp + ".lock";

            return Path.GetFileName(sTemp);
        }

        private string GetDocumentUser(string fileName)
        {
            string sRet = string.Empty;

            int position = fileName.IndexOf("{@");
            // A marker at index 0 counts as absent. Example: job{@user1@}{@Report@}.spl yields
            // user1, read up to the first @}.
            if (position > 0)
            {
                sRet = fileName.Substring(position + 2, fileName.IndexOf("@}") - (position + 2));
            }
            else
            {
                sRet = "DPSUser";
            }
            return sRet;
        }

        private string GetDocumentTitle(string fileName)
        {
            string sRet = string.Empty;

            int position = fileName.IndexOf("{@");

            if (position > 0)
            {
                // The second marker is searched after the first; for job{@user1@}{@Report@}.spl
                // the title is Report, read up to the next @} after it.
                position = fileName.IndexOf("{@", position + 2);
            }
            if (position > 0)
            {
                sRet = fileName.Substring(position + 2, fileName.IndexOf("@}", position) - (position + 2));
            }
            else
            {
                // Also used when the name has only one marker or none.
                sRet = "No Name";
            }
            return sRet;
        }

        #region IProcessor Members


        /// <summary>
        /// Explicit interface implementation, so DPSSend is reachable only through an IProcessor
        /// reference.
        /// </summary>
        string IProcessor.Name
        {
            get { return "DPSSend"; }
        }


        #endregion
    }
}
