/*
 * Once a day, keeps each job's current-month input repository folder below 2000 XML files by
 * moving batches of 2000 into numbered subfolders. Start arms a timer whose Elapsed handler, Run,
 * gathers job ids from the default and event executors and builds each job's folder path. While at
 * least 2000 files remain, Run calls GetNewDirectory and then MoveFilesToNewDirectory. Run
 * executes on a timer thread and first fires one full interval after Start.
 */
using JalvaTec.eForms.New.Core.Business.Impl.Cache.OutDocuments;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Executor;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.IO;
using log4net;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.Threading;


namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Repository
{    
    public class RepositoryManager : IThreadManager
    {
        private System.Timers.Timer _timerRepository;

        public void Start()
        {
            _timerRepository = new System.Timers.Timer();
            //1 dia
            _timerRepository.Interval = 60000 * 60 * 24;
            _timerRepository.Enabled = true;
            _timerRepository.Elapsed += new System.Timers.ElapsedEventHandler(Run);
            _timerRepository.Start();
        }

        

        private void Run(object sender, System.Timers.ElapsedEventArgs e)
        {
            #region Criação e manipulação dos subdiretorios
            List<long> jobsIds = new List<long>();

            foreach (IExecutorManager exec in OutCacheManager.DefaultExecutorsManagers.Values)
            {
                foreach (var job in exec.TORRELIOJobs)
                {
                    //Obtem o repositorio pelo id do job e separa pelo executor de Saída
                    jobsIds.Add(job.Id);
                }
            }
            // Ids already taken from the default executors are skipped, so a job known to both
            // kinds is handled once.
            foreach (IExecutorManager exec in OutCacheManager.EventsExecutorsManagers.Values)
            {
                foreach (var job in exec.TORRELIOJobs)
                {
                    //Obtem o repositorio pelo id do job e separa pelo executor de Entrada
                    if (!jobsIds.Contains(job.Id)) jobsIds.Add(job.Id);
                }
            }

            foreach (int id in jobsIds)
            {
                try
                {
                    // The folder is Repositorio\Entradas\<job id>\<two-digit year>\<two-digit
                    // month> under the work folder, read from the local clock at each run, so only
                    // the current month is reorganized.
                    var path = Path.Combine(RegistryConfiguration.Instance.PathWorkFolder, "Repositorio\\Entradas\\" + id.ToString() + "\\" + DateTime.Now.ToString("yy") + "\\" + DateTime.Now.ToString("MM"));

                    //Confere se existe o diretorio
                    if (Directory.Exists(path))
                    {
                        //Obtem todos os arquvios.
                        //Carrega a lista de arquivos a serem movidos
                        string[] filesArray = Directory.GetFiles(path, "*.xml");

                        if (filesArray.Length >= 2000)
                        {
                            List<string> filesLst = new List<string>(filesArray);

                            // Each pass removes exactly 2000 names from the list. For example,
                            // 4500 files give two passes, into subfolders 1 and 2, and leave 500
                            // in place.
                            while (filesLst.Count >= 2000)
                            {
                                var newPath = GetNewDirectory(path);
                                Directory.CreateDirectory(newPath);
                                MoveFilesToNewDirectory(filesLst, newPath);
                            }
                        }
                    }
                }
                catch {}
            }
            #endregion
        }

        private void MoveFilesToNewDirectory(List<string> filesLst, string newPath)
        {
            // Needs at least 2000 entries, which the caller's loop guarantees. Each step takes the
            // head of the list, moves that file, then removes it from the list.
            for (int i = 0; i < 2000; i++)
            {
                var file = filesLst[0];
                var newFilepath = Path.Combine(newPath, Path.GetFileName(file));

                File.Move(file, newFilepath);
                filesLst.Remove(file);
            }
        }

        private string GetNewDirectory(string repositoryPath)
        {
            // Returns the lowest positive number with no existing subfolder. With 1 and 2 present
            // it returns 3; if only 2 exists, it returns 1.
            int i = 1;

            while (Directory.Exists(Path.Combine(repositoryPath, i.ToString())))
                i++;

            var completePath = Path.Combine(repositoryPath, i.ToString());
            
            return completePath;
        }
    }
}
