/*
 * Polls the directories registered in the executor's _fileEntries for .spl, .txt, .pdf and .xml
 * files. It passes each writable file to the executor's ProcessFile, one after another on this
 * thread. The file list is rebuilt on every pass, so a skipped file is found again on the next
 * one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Executor.DefaultExecutor {
    public class DefaultReadFiles : IThreadManager {
        #region Fields

        /// <summary>
        /// Supplies the directories to scan, the per-file handler and the ExecutorIsAlive flag that
        /// ends the loop.
        /// </summary>
        private DefaultExecutorManager _executor;
        private DateTime _lastCacheUpate = DateTime.MinValue;
        #endregion Fields

        #region Constructors

        public DefaultReadFiles(DefaultExecutorManager executor) {
            _executor = executor;
        }

        #endregion Constructors

        #region Methods

        public void Start() {
            var files = new List<string>();
            var logManagement = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

            // Both flags are read only here, at the start of a pass, so a pass already under way
            // finishes before the loop stops.
            while (InstanceManager.InstanceIsAlive && _executor.ExecutorIsAlive) {
                try {
                    files.Clear();

                    foreach (var file in _executor._fileEntries.Keys) {
                        // A directory that can't be listed is logged and skipped; the other
                        // directories in the same pass are still scanned.
                        try {
                            files.AddRange(Directory.GetFiles(file, "*.spl"));
                            files.AddRange(Directory.GetFiles(file, "*.txt"));
                            files.AddRange(Directory.GetFiles(file, "*.pdf"));
                            files.AddRange(Directory.GetFiles(file, "*.xml"));
                        } catch (Exception ex) {
                            logManagement.ErrorFormat("Erro capturando arquivos da entrada {0} - Detalhes: {1}", file, ExceptionHelper.FormatExceptionMsg(ex));
                        }
                    }

                    // Event request files are excluded regardless of case: "A-PED-EVT.TXT" and
                    // "a-ped-evt.xml" are removed, while "a-ped-evt.pdf" or "a-ped-evt.spl" stay
                    // in the list.
                    files.RemoveAll(file => {
                        var lower = file.ToLower();
                        return lower.EndsWith("-ped-evt.txt") || lower.EndsWith("-ped-evt.xml");
                    });

                    if (files.Count > 0) {
                        logManagement.DebugFormat("Preparando processamento de {0} arquivos encontrados...", files.Count);

                        foreach (var file in files) {
                            var allow = JalvaTec.Util.uIO.IsWritePermission(file);
                            // Files without write permission are not processed in this pass; they
                            // stay on disk and are retried on the next pass.
                            if(!allow) {
                                logManagement.DebugFormat("O arquivo: {0} não pode ser processado porque não possui permissão de escrita", file); 
                                continue;
                            }
                            _executor.ProcessFile(file);
                        }

                        logManagement.DebugFormat("Finalizou o processamento de {0} arquivos", files.Count);
                    } else {
                        // The 2 s sleep happens only when nothing was found; after a pass that
                        // processed files, the next scan starts at once.
                        System.Threading.Thread.Sleep(2000);
                    }
                } catch (Exception ex) {
                    logManagement.DebugFormat("Ocorreu um erro inesperado durante o processamento da Thread de leitura de arquivos de entrada. A Thread voltará a sua execução normal em 30 segundos.");
                    logManagement.ErrorFormat(ExceptionHelper.FormatExceptionMsg(ex));
                    System.Threading.Thread.Sleep(30000);
                }
            }
        }

        #endregion Methods
    }
}
