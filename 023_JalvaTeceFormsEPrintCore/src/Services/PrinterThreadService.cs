/*
 * Runs one background thread per printer that drains a queue of file paths and passes each to
 * EPrintService.ProcessFile. AddFile enqueues a path and starts a thread if none is running.
 * Execute loops until Config.StopAlert, sleeping 2 seconds when the queue is empty. Once idle past
 * SecondsToAbortThread, it ends itself and deletes XmlFolder/printer. Failed files go to the error
 * folder, except for certain errors that set StopAlert, which also stops every other thread
 * sharing that config.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using log4net;
using JalvaTec.eForms.EPrint.Core.Domain.Configs;
using JalvaTec.eForms.Utilities.EventViewer;
using JalvaTec.eForms.Utilities.Extensions;
using JalvaTec.eForms.Utilities.IO;
using JalvaTec.eForms.Utilities.Logger.Domain;
using JalvaTec.eForms.Utilities.Logger.Services;
using System.Runtime.ExceptionServices;

namespace JalvaTec.eForms.EPrint.Core.Services
{
    public class PrinterThreadService
    {
        #region Attributes

        private Queue<string> _queue;
        private Thread _thread;
        private DateTime _lastDateProcess;

        /// <summary>
        /// Static, so one lock is shared by all instances: queue access for every printer
        /// serializes on it.
        /// </summary>
        private static object _lockQueue = new object();

        #endregion Attributes

        #region Properties

        public ILog Log { get; set; } = LogFactoryService.Instance.GetLogger(LogKeys.PrinterThreadService);
        public Thread Thread => _thread;
        public Queue<string> Queue => _queue;
        public virtual string PrinterName { get; set; }
        public EPrintConfig Config { get; set; }
        public IoService IoService { get; set; }
        public EventViewerService EventViewer { get; set; }
        public EPrintService EPrintService { get; set; }

        #endregion Properties

        public PrinterThreadService(string printerName, EPrintConfig config)
        {
            PrinterName = printerName;
            EPrintService = new EPrintService(config);
            IoService = new IoService();
            EventViewer = new EventViewerService();
            Config = config;
            _queue = new Queue<string>();
            StartThread();
        }

        /// <summary>
        /// On .NET Framework this lets the catch below see corrupted-state exceptions such as
        /// access violations, which the message check relies on.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public virtual void Execute()
        {
            Log.Debug("Iniciando a thread de processamento para a impressora " + PrinterName);
            while (!Config.StopAlert)
            {
                var fileExist = ExistFileToProcess();
                if (fileExist)
                {
                    var filePath = GetNextFilePath();

                    try
                    {
                        Log.DebugFormat("#### INICIO DOCUMENTO " + filePath);

                        EPrintService.ProcessFile(filePath, PrinterName);

                        Log.DebugFormat("#### FIM DOCUMENTO " + filePath);
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Erro ao processar o arquivo " + filePath + ". Erro: " + ex.FormatExceptionMsg());
                        // These errors set StopAlert and end this thread without moving the file.
                        // Other threads sharing the config stop at their next loop check.
                        if ((ex.StackTrace.IndexOf(".PclBuilder.AddFormulary(") > -1
                            || ex.Message.IndexOf("Restart Forms") > -1)
                            || ex.Message.IndexOf("Attempted to read or write protected memory") > -1)
                        {
                            Config.StopAlert = true;
                            return;
                        }
                        else
                        {
                            EventViewer.WriteWarningOnEventViewer(
                                $"Erro no processamento do arquivo: {filePath}.\nSc={ex.Source}\nMessage={ex.Message}\nStackTrace={ex.StackTrace}{ex.Message}");

                            try
                            {
                                this.IoService.MoveFile(filePath, Config.ErrorFolder, Path.GetFileNameWithoutExtension(filePath), Path.GetExtension(filePath));
                                Log.Debug("Movendo o arquivo " + filePath + ". para a pasta de erro.");
                            }
                            catch (Exception exMove)
                            {
                                Log.Debug("Erro ao mover o arquivo: " + filePath + ", para a pasta de erro. Erro " +
                                          exMove.FormatExceptionMsg());
                            }
                        }
                    }
                }
                else
                {
                    // AddFile checks the thread under this same lock, so once this thread stops, a
                    // newly added file starts a new thread instead of waiting in an abandoned
                    // queue.
                    lock (_lockQueue)
                    {
                        if (IsToAbortThread() && !ExistFileToProcess())
                        {
                            StopThread();
                            var directoryPath = Path.Combine(Config.XmlFolder, PrinterName);
                            this.IoService.DeleteDirectory(directoryPath);
                            return;
                        }
                    }

                    Thread.Sleep(2000);
                }
            }
        }

        public virtual bool IsToAbortThread()
        {
            // Only the Minutes and Seconds parts of the gap are counted: an idle gap of 2 min 5 s
            // gives 125.
            var dateDiff = _lastDateProcess.Subtract(DateTime.Now);
            var secondsDiff = Math.Abs((dateDiff.Minutes * 60) + dateDiff.Seconds);
            if (secondsDiff >= Config.SecondsToAbortThread)
            {
                return true;
            }
            return false;
        }

        public virtual string GetNextFilePath()
        {
            lock (_lockQueue)
            {
                return _queue.Dequeue();
            }
        }

        public virtual bool ExistFileToProcess()
        {
            lock (_lockQueue)
            {
                return _queue.Count > 0;
            }
        }

        public virtual void AddFile(string filePath)
        {
            lock (_lockQueue)
            {
                _queue.Enqueue(filePath);
                // Restarts processing when the thread has stopped, or when StopThread cleared the
                // reference.
                if (_thread == null || !_thread.IsAlive)
                    StartThread();
            }

            // Stamped after enqueueing, which resets the idle timer checked by IsToAbortThread.
            _lastDateProcess = DateTime.Now;
        }

        /// <summary>
        /// Only drops the reference; the running thread ends by returning from Execute.
        /// </summary>
        public virtual void StopThread()
        {
            _thread = null;
            GC.Collect();
        }

        /// <summary>
        /// The thread is named after the printer and starts running Execute immediately.
        /// </summary>
        public virtual void StartThread()
        {
            _thread = new Thread(Execute);
            _thread.Name = PrinterName;
            _thread.Priority = ThreadPriority.Normal;
            _thread.Start();
        }
    }
}
