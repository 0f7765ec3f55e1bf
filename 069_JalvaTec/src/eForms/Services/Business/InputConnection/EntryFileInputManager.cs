/*
 * Turns files that ERP systems drop into the folders of entry jobs' file connections into process
 * records. ReadFiles loops while the entry service is alive. It waits while the database is
 * offline, reloads folders and jobs when the entry cache changes, and scans every folder for fixed
 * name suffixes. ProcessFile saves each file once per job bound to that folder, then deletes it. A
 * file without write permission is left in place and comes up again on the next scan.
 */
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Cache.EntryDocuments;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace JalvaTec.eForms.Services.Business.InputConnection
{
	public class EntryFileInputManager: InputManager
	{
        /// <summary>
        /// Holds one connection per distinct folder path. Jobs, in contrast, is keyed by connection
        /// id.
        /// </summary>
        private List<FileInputConnectionVO> _fileInputConnections = new List<FileInputConnectionVO>();
        protected override bool ServiceInstanceIsAlive()
        {
            return EntryManager.EntryManager.InstanceIsAlive;
        }

        protected override void LoadInputConnections()
        {
            // Only the folder list is cleared here. Jobs keeps what earlier loads added, and the
            // id check below stops the same job from being added twice under a key.
            _fileInputConnections.Clear();
            foreach (var entryExecutor in Cache.EntryDocuments.EntryCacheManager.Instance.EntryInstance.EntryExecutors)
            {
                foreach (var job in entryExecutor.TorrelioJobs)
                {
                    if (!(job is TorrelioEntryJobVO))
                        continue;
                    var entryJob = (TorrelioEntryJobVO)job;
                    if (entryJob.InputConnectionToERPFiles != null && entryJob.InputConnectionToERPFiles is FileInputConnectionVO)
                    {
                        // Paths are compared as exact strings, so two spellings of the same folder
                        // that differ only in case are watched twice.
                        if (!_fileInputConnections.Exists(x => x.inputFilePath == entryJob.InputConnectionToERPFiles.inputFilePath))
                        {
                            _log.DebugFormat("Monitorando a conexão de entrada baseada em arquivo '{0}'", entryJob.InputConnectionToERPFiles.name);
                            _fileInputConnections.Add((FileInputConnectionVO)entryJob.InputConnectionToERPFiles);
                        }


                        // Keyed by the lowercased connection id. ProcessFile takes the jobs of
                        // every key whose connection has the scanned folder.
                        if (!Jobs.ContainsKey(entryJob.InputConnectionToERPFiles.id.ToString().ToLower()))
                            Jobs[entryJob.InputConnectionToERPFiles.id.ToString().ToLower()] = new List<TorrelioJobVO>();

                        if (!Jobs[entryJob.InputConnectionToERPFiles.id.ToString().ToLower()].Any(x => x.id == entryJob.id))
                            Jobs[entryJob.InputConnectionToERPFiles.id.ToString().ToLower()].Add(entryJob);
                    }
                }
            }

            // ReadFiles sets the same timestamp again after calling this method, which changes
            // nothing.
            _lastCacheUpdate = Cache.EntryDocuments.EntryCacheManager.Instance.InstanceCacheTime;
        }

        protected override void ReadFiles()
        {
			while (ServiceInstanceIsAlive())
            {		
			
				// While the database is offline, no folder is scanned, and the check repeats every
				// 10 seconds.
				if (!JalvaTec.Services.Manager.DataBaseFailManager.DataBaseIsOnline)
                {
					_log.Debug("Aguardando a comunicação com o banco de dados ser restabelecida para continuar o processamento.");
					Thread.Sleep(10000);
					continue;
				}

				// _lastCacheUpdate starts at DateTime.MinValue, so the first pass always loads the
				// connections.
				if (_lastCacheUpdate < Cache.EntryDocuments.EntryCacheManager.Instance.InstanceCacheTime)
                {
					LoadInputConnections();
					_lastCacheUpdate = Cache.EntryDocuments.EntryCacheManager.Instance.InstanceCacheTime;
				}

				if (_fileInputConnections.Count == 0)
                {
					Thread.Sleep(30000);
					continue;
				}


                bool hasFileToProcess = false;
				foreach (var inputConnection in _fileInputConnections)
                {
					// A missing folder is created so that the GetFiles calls below do not fail on
					// it.
					if (!Directory.Exists(inputConnection.inputFilePath))
                    {
						Directory.CreateDirectory(inputConnection.inputFilePath);
					}

					// Twelve patterns: six request suffixes, each in a .txt and a .xml variant.
					// Files with any other name are never read and never deleted.
					var names = new List<string>();
					names.AddRange(Directory.GetFiles(inputConnection.inputFilePath, "*-ped-evt.txt"));
					names.AddRange(Directory.GetFiles(inputConnection.inputFilePath, "*-ped-evt.xml"));
					names.AddRange(Directory.GetFiles(inputConnection.inputFilePath, "*-cons.txt"));
					names.AddRange(Directory.GetFiles(inputConnection.inputFilePath, "*-cons.xml"));
					names.AddRange(Directory.GetFiles(inputConnection.inputFilePath, "*-ped-list.txt"));
					names.AddRange(Directory.GetFiles(inputConnection.inputFilePath, "*-ped-list.xml"));
					names.AddRange(Directory.GetFiles(inputConnection.inputFilePath, "*-ped-down.txt"));
					names.AddRange(Directory.GetFiles(inputConnection.inputFilePath, "*-ped-down.xml"));
					names.AddRange(Directory.GetFiles(inputConnection.inputFilePath, "*-ped-dfe.txt"));
					names.AddRange(Directory.GetFiles(inputConnection.inputFilePath, "*-ped-dfe.xml"));
					names.AddRange(Directory.GetFiles(inputConnection.inputFilePath, "*-ped-print.txt"));
					names.AddRange(Directory.GetFiles(inputConnection.inputFilePath, "*-ped-print.xml"));

					if (names.Count > 0)
                    {
						hasFileToProcess = true;

						_log.DebugFormat("preparando processamento de {0} arquivos encontrados...", names.Count);
						foreach (var filePath in names)
                        {
							ProcessFile(filePath, inputConnection);
						}
						_log.DebugFormat("finalizado o processamento de {0} arquivos", names.Count);
					}
				}

				// The 2-second pause happens only when no folder had files. After a busy pass, the
				// next scan starts at once.
				if (!hasFileToProcess)
                {
					Thread.Sleep(2000);
				}
			}    
        }

        private void ProcessFile(string filePath, FileInputConnectionVO inputConnection)
        {
            // Files without write permission are skipped without being deleted, so they are found
            // again on every scan until the permission allows it.
            if (uIO.IsWritePermission(filePath))
            {
                // Collects, from every key, the jobs whose ERP-files folder equals this
                // connection's folder. With two such jobs, the file is read twice and two process
                // records are saved.
                foreach (var job in Jobs.Values.SelectMany(x => x).Where(x => ((TorrelioEntryJobVO)x).InputConnectionToERPFiles.inputFilePath == inputConnection.inputFilePath))
                {
                    if (filePath.Contains(((TorrelioEntryJobVO)job).InputConnectionToERPFiles.inputFilePath))
                    {
                        _log.DebugFormat("iniciando processamento do arquivo: {0}", filePath);
                        uIO.IsOpen(filePath, null);

                        FileInfo fInfo = new FileInfo(filePath);
                        // An empty file is logged and not saved, but it is still deleted below.
                        if (fInfo.Length == 0)
                        {
                            _log.ErrorFormat("Arquivo vazio. Será excluído: {0}", filePath);
                        }
                        else
                        {
                            // Each job reads the file again with its own encoding, so jobs on the
                            // same folder may decode the same bytes differently.
                            this.SaveRegistryProcess(
                                uIO.ReadFile(filePath, FileManagement.getEncode(job.EncodeType)),
                                filePath, 
                                job.id, 
                                eForms.VO.Util.InitField.iNumberOpt);

                            _log.DebugFormat("finalizando processamento do arquivo: {0}", filePath);
                        }
                    }
                }

                // The file is deleted after every matching job has been tried, whether or not the
                // saves succeeded, and even when no job matched.
                File.Delete(filePath);
            }
            else
            {
                _log.DebugFormat("o arquivo: {0} não pode ser processado porque não possui permissão de escrita", filePath);
            }
        }
    }
}
