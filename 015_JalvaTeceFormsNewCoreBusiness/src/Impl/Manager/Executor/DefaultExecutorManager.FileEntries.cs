using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using JalvaTec.eForms.New.Core.Business.Impl.Manager.Instance;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.InputConnection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;

namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Executor
{
    public partial class DefaultExecutorManager
    {
        /// <summary>
        /// Maps each existing input folder of the executor's file jobs to its job (DefaultReadFiles polls these
        /// folders); files a previous run left claimed (.filter) go back to their names first.
        /// </summary>
        public override void LoadFileEntries()
        {
            _fileEntries = new Dictionary<string, TorrelioJobVO>();

            foreach (var job in _executor.TorrelioJobs)
            {
                var connection = job.InputConnection as XmlTxtInputConnectionVO;
                if (connection == null)
                    continue;

                if (Directory.Exists(connection.InputFilePath))
                {
                    if (connection.InputFilePath.EndsWith(@"\")) connection.InputFilePath = connection.InputFilePath.Substring(0, connection.InputFilePath.Length - 1);

                    _fileEntries[connection.InputFilePath] = job;

                    FinishFilterFiles(new List<string>(Directory.GetFiles(connection.InputFilePath, "*.filter")));
                }
                else
                {
                    string msg = "O diretório de entrada: {0} - do Job: {1} - não existe.";
                    EventLog.WriteEntry("JalvaTec Connector Service " + InstanceManager.InstanceId.ToString(), String.Format(msg, connection.InputFilePath, job.JobName.ToUpper()), EventLogEntryType.Warning);
                }
            }
        }

        /// <summary>
        /// DPS and FPS jobs have no processor in the New Connector (its Spring modules declare none): the file is
        /// left in the input folder and the case logged.
        /// </summary>
        private void CreateDPSProcessor(string foundFile, TorrelioJobVO torrelioJob)
        {
            _log.ErrorFormat("Arquivo {0} do job {1}: não há processador DPS no New Connector.", foundFile, torrelioJob.JobName);
        }

        private void CreateFPSProcessor(string foundFile, TorrelioJobVO torrelioJob)
        {
            _log.ErrorFormat("Arquivo {0} do job {1}: não há processador FPS no New Connector.", foundFile, torrelioJob.JobName);
        }
    }
}
