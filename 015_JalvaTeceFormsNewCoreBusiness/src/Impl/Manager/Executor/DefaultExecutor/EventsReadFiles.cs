/*
 * Watches the input folders of an events executor for event request files and hands each writable
 * file to the executor for processing. The folders come from the keys of the executor's
 * _fileEntries. Each key's value is the job used to process the files found there. The scan
 * repeats while both the instance and the executor are alive, and it pauses only when nothing was
 * found.
 */
using log4net;
using JalvaTec.eForms.New.Core.Business.Impl.Manager;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Util.Log;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Executor.DefaultExecutor
{
    /// <summary>
    /// Classe responsável por controlar quando um evento é capturado por um executor de eventos de entrada
    /// </summary>
    public class EventsReadFiles : IThreadManager
    {
        #region [Campos]

        /// <summary>
        /// The executor is shared with its other threads; only its folder map, alive flag and
        /// CreateFilterProcessor are used here.
        /// </summary>
        private EventsExecutorManager _executor;

        #endregion [Campos]

        #region [Construtor]

        public EventsReadFiles(EventsExecutorManager executor)
        {
            _executor = executor;
        }

        #endregion [Construtor]

        #region [Métodos Públicos]

        /// <summary>
        /// Realiza a chamada da thread.
        /// </summary>
        public void Start()
        {
            // The list is reused on every pass and cleared at its start, so each pass holds only
            // the files found in that scan.
            var refreshFiles = new List<string>();
            var _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

            // This loop has no braces and wraps the whole try, so an exception ends the inner loop
            // only until the catch finishes.
            while (InstanceManager.InstanceIsAlive && _executor.ExecutorIsAlive)
            try
            {
                while (InstanceManager.InstanceIsAlive && _executor.ExecutorIsAlive)
                {
                    refreshFiles.Clear();

                    foreach (var path in _executor._fileEntries.Keys)
                    {
                        try
                        {
                            // Both the .txt and .xml event request patterns are collected; a
                            // failure in one folder is logged and the remaining folders are still
                            // scanned.
                            refreshFiles.AddRange(Directory.GetFiles(path, "*-ped-evt.txt"));
                            refreshFiles.AddRange(Directory.GetFiles(path, "*-ped-evt.xml"));
                        }
                        catch (System.Exception e)
                        {
                            _log.ErrorFormat("Erro capturando arquivos de eventos da entrada {0} - Detalhes: {1}", path, ExceptionHelper.FormatExceptionMsg(e));
                        }
                    }

                    if (refreshFiles.Count > 0)
                    {
                        _log.DebugFormat("Preparando processamento de {0} arquivos de eventos encontrados...", refreshFiles.Count);

                        foreach (var file in refreshFiles)
                        {
                            // A file without write permission is skipped but stays in its folder,
                            // so the next pass finds it again.
                            if (JalvaTec.Util.uIO.IsWritePermission(file))
                            {
                                // Directory.GetFiles returns paths that begin with the folder as
                                // it was searched, so the file's directory gives back the
                                // _fileEntries key that found this file.
                                var torrelioJob = _executor._fileEntries[Path.GetDirectoryName(file)];

                                _log.DebugFormat("Iniciando processamento do arquivo de eventos: {0}", file);

                                // Files are processed one at a time on this thread, so a slow file
                                // delays the next scan.
                                _executor.CreateFilterProcessor(file, torrelioJob);

                                _log.DebugFormat("Finalizando processamento do arquivo de eventos: {0}", file);
                            }
                            else
                                _log.DebugFormat("O arquivo de eventos: {0} não pode ser processado porque não possui permissão de escrita", file);
                        }

                        _log.DebugFormat("Finalizou o processamento de {0} arquivos de eventos", refreshFiles.Count);
                    }
                    else
                    {
                        // The two-second wait happens only on an empty scan; after a pass that
                        // found files, the folders are searched again at once.
                        Thread.Sleep(2000);
                    }
                }
            }
            catch (System.Exception e)
            {
                _log.DebugFormat("Ocorreu um erro inesperado durante o processamento da Thread de leitura de eventos de entrada. A Thread voltará a sua execução normal em 30 segundos.");
                _log.ErrorFormat(ExceptionHelper.FormatExceptionMsg(e));
                // The outer loop wraps this try, so after this pause the scan loop resumes
                // while the instance and executor are alive.
                Thread.Sleep(30000);
            }
        }

        #endregion [Métodos Públicos]
    }
}
