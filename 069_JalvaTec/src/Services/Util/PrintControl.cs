/*
 * Tracks print jobs until their printing is confirmed, using a lazily created singleton whose
 * background thread wakes every 30 seconds while the database is online. Callers queue jobs with
 * AddPrintJob into _jobs. Each cycle first pulls printed-document reports from each remote
 * Impression Control endpoint and stores them, then moves the queued jobs into _printJobs, checks
 * them in batches against the log service, fails the ones past the configured timeout, and
 * requeues the rest. When a cycle ends with nothing queued or pending, the instance clears
 * _instance and stops its thread, so the next Instance call builds a fresh one. _lockObj guards
 * the singleton, the _keepAlive flag and _jobs.
 */
using System;
using System.Collections.Generic;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.OutputConnection;
using System.Threading;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Manager;
using System.Data;

using log4net;
using JalvaTec.Util.Log;
using JalvaTec.Services;
using JalvaTec.Services.Business.Process;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.NFe.Impression.Control.Interface;

namespace JalvaTec.Services.Util
{
    public class PrintControl
    {
        /// <summary>
        /// Batch size for the FindPrintedDocument calls in UpdatePrintedJobs.
        /// </summary>
        private const int _limitRows = 100;
        /// <summary>
        /// Jobs queued by callers since the last cycle. They are keyed by the job itself, so a job
        /// equal to one already queued is ignored. Only accessed under _lockObj.
        /// </summary>
        private IDictionary<PrintJobVO, PrintJobVO> _jobs = new Dictionary<PrintJobVO, PrintJobVO>();
        /// <summary>
        /// Destination addresses of the remote Impression Control endpoints, rebuilt every cycle by
        /// UpdateListFormsConnection.
        /// </summary>
        private List<string> _formsConn = new List<string>();
        /// <summary>
        /// Working list of the current cycle, filled from _jobs by GetJobList. The error path and
        /// AddRemainJobs feed its contents back into _jobs.
        /// </summary>
        private List<PrintJobVO> _printJobs = new List<PrintJobVO>();
        private static PrintControl _instance;      

        private ILogService _logService = (ILogService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);
        private ILogDocumentService _logDocumentService = (ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);
        private IProcessService _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);
        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.PrintControl);
        private ILog _detailLog = LogFactory.Instance.GetLogger(LogFactory.DetailPrintControl);

        private bool _keepAlive;
        private Thread _workThread;
        private static object _lockObj = new object();
        private List<string> ActiveFormsList = new List<string>();
        public static PrintControl Instance
        {
            get
            {
                lock (_lockObj)
                {
                    // Creates the instance, and with it a new worker thread, when none exists or
                    // the previous one shut itself down in AddRemainJobs.
                    return _instance ?? (_instance = new PrintControl());
                }
            }
        }

        private PrintControl()
        {
            CreateThread();
        }

        public void AddPrintJob(PrintJobVO printJob)
        {
            lock (_lockObj)
            {
                // This instance's worker has stopped, so the job goes to the current instance.
                if (!_keepAlive)
                {
                    Instance.AddPrintJob(printJob);
                    return;
                }

                if (!_jobs.ContainsKey(printJob))
                {
                    _jobs[printJob] = printJob;
                    // Records each distinct destination address of queued jobs.
                    if (!ActiveFormsList.Contains(printJob.DestAddress))
                        ActiveFormsList.Add(printJob.DestAddress);
                }
            }
        }

        private void CreateThread()
        {
            _keepAlive = true;
            _workThread = new Thread(StartProcess);
            // Background thread, so it does not keep the process running on exit.
            _workThread.IsBackground = true;
            _workThread.Name = "GCI";
            _workThread.Priority = ThreadPriority.AboveNormal;
            _workThread.Start();
        }

        public void StartProcess()
        {
            // The loop ends when AddRemainJobs clears _keepAlive or when the manager instance is
            // no longer alive.
            while (_keepAlive && Manager.Manager.InstanceIsAlive)
            {
                if (!DataBaseFailManager.DataBaseIsOnline)
                {
                    _log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
                    Thread.Sleep(10000);
                }
                else
                {
                    Thread.Sleep(30000);

                    try
                    {
                        // Order matters: printed confirmations are stored before the jobs are
                        // checked, and jobs are taken out of _jobs before they are checked, timed
                        // out and requeued.
                        GetDocumentsFromImpressionControl();
                        GetJobList();
                        UpdatePrintedJobs();
                        CheckJobTime();

                        AddRemainJobs();
                    }
                    catch (Exception ex)
                    {
                        _log.FatalFormat("Erro no controle de impressão. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
                        // On failure, the current contents of _printJobs go back into _jobs so the
                        // next cycle retries them.
                        _printJobs.ForEach(AddPrintJob);
                    }
                }
            }
        }        

        private void AddRemainJobs()
        {
            lock (_lockObj)
            {
             // With nothing left, the instance unregisters itself and stops its loop, and a later
             // AddPrintJob on it forwards to a new instance. Holding the lock means no job can be
             // queued between this check and the shutdown.
             if(_printJobs.Count == 0 && _jobs.Count == 0)
             {
                 _instance = null;
                 _keepAlive = false;
             }
             else
             {
                // AddPrintJob takes the same lock again, which the reentrant Monitor lock allows.
                _printJobs.ForEach(AddPrintJob);
             }
            }

            
        }

        private void UpdatePrintedJobs()
        {
            if (_printJobs.Count > 0)
            {
                if (_printJobs.Count <= _limitRows)
                {
                    _logService.FindPrintedDocument(_printJobs);
                }
                else // Realizado esse controle porque esta dando timeout ao realizar a cosulta
                {
                    // Example: 250 jobs give step 2. Two batches of 100 are cut from the front and
                    // queried, jobCount drops to 50, the remaining 50 are queried in place, and
                    // the batches are appended after them. With exactly 200 jobs, jobCount reaches
                    // 0 and the in-place query is skipped.
                    int step = _printJobs.Count / _limitRows, jobCount = _printJobs.Count;
                    List<PrintJobVO> tempList = new List<PrintJobVO>();
                    List<PrintJobVO> printList = new List<PrintJobVO>();

                    for (int i = 1; i <= step; i++)
                    {
                        tempList = _printJobs.GetRange(0, _limitRows);
                        _printJobs.RemoveRange(0, _limitRows);
                        _logService.FindPrintedDocument(tempList);
                        printList.AddRange(tempList);

                        jobCount -= _limitRows;
                    }

                    if (jobCount > 0)
                        _logService.FindPrintedDocument(_printJobs);

                    // Restores the full list, so the count is unchanged but the batched jobs now
                    // follow the remainder.
                    _printJobs.AddRange(printList);
                }
            }
        }

        private void GetJobList()
        {
            // AddPrintJob takes the same lock, so no job is added to _jobs between the copy and
            // the Clear.
            lock (_lockObj)
            {
                _printJobs = new List<PrintJobVO>(_jobs.Values);
                _jobs.Clear();
            }
        }

        private void CheckJobTime()
        {
            // Jobs whose StartDate is at least AbortConfirmImpressionTimeOut minutes old are
            // treated as never confirmed.
            List<PrintJobVO> oldJobs = _printJobs.FindAll(pj => (DateTime.Now.Subtract(pj.StartDate).TotalMinutes >= GeneralSettings.Instance.GeneralSettingsConfig.AbortConfirmImpressionTimeOut));
            oldJobs.ForEach(pj => 
           
            {
                MessagesManager.InsertLogMessage(pj.ProcessID, pj.LogDocID, Messages.NotFoundConfirmationFormsPrint, StatusMessages.Erro, null);
                _processService.SetProcessStatus(pj.ProcessID, NewProcessStatus.Error);
                // Runs the print integration, if any, with printed set to false.
                this.CallPrint(pj, false, null);
              
               
                _log.DebugFormat("Documento {0} não foi impresso",pj.DocumentKey);
            }
            
            );
            
            // Timed-out jobs are dropped so AddRemainJobs does not requeue them. Matching uses
            // PrintJobVO equality.
            _printJobs.RemoveAll(pj => oldJobs.Contains(pj));
        }

        private void GetDocumentsFromImpressionControl()
        {
            // Only connections with pending FormsReceive processes are polled.
            List<long> connectionIds = _processService.GetPendingProcessForConnectionIdByKind(ProcessorEnum.FormsReceive);

            this.UpdateListFormsConnection(connectionIds);

            foreach (string destAddress in _formsConn)
            {
                string url = "tcp://" + destAddress + ":" + GeneralSettings.Instance.GeneralSettingsConfig.PortImpressionControl.ToString() + "/ImpressionControl";
                string endServer = GeneralSettings.Instance.GeneralSettingsConfig.ServerName;
                string endService = OutCacheManager.Instance.ConnectorInstance.ServiceName;

                try
                {
                    _log.DebugFormat("Buscando impressões do endereço {0}", url);

                    // Activator.GetObject returns a .NET Remoting proxy, and the call over TCP
                    // happens at getDocumentsPrinted.
                    IImpressionControl impressionControl = (IImpressionControl)Activator.GetObject(typeof(IImpressionControl), url);
                    DataTable dtDocumentsPrinted = impressionControl.getDocumentsPrinted(endServer, endService, false);

                    int id = 0;
                    string date = string.Empty;

                    if (dtDocumentsPrinted.Rows.Count > 0)
                    {
                        // The last row's DATE and ID are reported back through
                        // setLastEventProcessed before the rows themselves are stored below.
                        DataRow row = dtDocumentsPrinted.Rows[dtDocumentsPrinted.Rows.Count - 1];

                        _log.DebugFormat("Atualizando {0} documento(s) retornados pelo Impression Control: {1}", dtDocumentsPrinted.Rows.Count, url);

                        date = Convert.ToString(row["DATE"]);
                        id = Convert.ToInt32(row["ID"]);

                        _log.DebugFormat("Enviando solicitação de atualização dos registros do impression control. Servidor: {0} , Serviço: {1}", endServer, endService);
                        impressionControl.setLastEventProcessed(endServer, endService, date, id);
                    }
                    else
                        _log.DebugFormat("Nenhuma impressão retornada para o endereço {0}", url);

                    foreach (DataRow dr in dtDocumentsPrinted.Rows)
                    {
                        LogDocPrintedVO logDocPrinted = new LogDocPrintedVO();
                        logDocPrinted.LogDocId = Convert.ToInt64(dr["LOGDOCID"]);
                        logDocPrinted.Printed = true;
                        logDocPrinted.DatePrinted = Convert.ToDateTime(dr["DATE"]);

                        try
                        {
                            // Rows whose log document is not found are skipped without a database
                            // write. An error on one row is logged and the loop goes on.
                            if (_logDocumentService.FindLogDocumentById(logDocPrinted.LogDocId) == null)
                                continue;

                            _logService.InsertPrintedDocument(logDocPrinted);
                        }
                        catch (Exception ex)
                        {
                            _log.ErrorFormat("O documento ID {0} não foi atualizado na base. Detalhes: {1}", logDocPrinted.LogDocId,
                              HelperXml.FormatExceptionMsg(ex));
                        }

                        _detailLog.DebugFormat("Documento retornado pelo Impression Control: LOGDOCID {0}", logDocPrinted.LogDocId);
                    }
                }
                catch (Exception ex)
                {
                    // A failure for one address is logged and the next address is still polled.
                    string msg = "Erro durante a confirmação de impressão de documentos retornados pelo Impression Control: {0} - Detalhes: {1}";
                    _log.ErrorFormat(msg, url, HelperXml.FormatExceptionMsg(ex));
                }
            }

        }

        private void UpdateListFormsConnection(List<long> connectionIds)
        {
            // Each call rebuilds the list with one entry per connection id, so an address shared
            // by several ids is polled more than once.
            _formsConn.Clear();

            IOutputConnectionService outputConnectionService = (IOutputConnectionService)ServiceFactory.Instance.Factory.GetService(ServiceConst.OutputConnection);

            foreach (long id in connectionIds)
            {
                int formConnectionCode = (int)id;

                FormConnectionVO formConnectionVO = outputConnectionService.FindFormsByCode(formConnectionCode);

                _formsConn.Add(formConnectionVO.destAddress);
            }
        }

        public void CallPrint(PrintJobVO pj, bool printed, NewProcessVO baseProcess)
        {
            // Acts only for jobs that have an integration not yet created.
            if (pj.HasIntegration && !pj.Integrated)
            {
                if ( baseProcess == null && pj.ProcessID > 0 )
                    baseProcess = _processService.GetProcess(pj.ProcessID);

                // Set before the process is created, so a later call for the same job does
                // nothing.
                pj.Integrated = true;
                _log.Debug("Criando processo de integração de impressão");
                ERPManager.CreatePrintIntegrationProcess(pj.FileIntegration, printed, 2, baseProcess);
                _log.Debug("Processo de integração de impressão Criado com sucesso");
            }
        }
    }
}
