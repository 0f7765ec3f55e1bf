/*
 * Replays saved integration payloads: Execute gets one IExecute from the subclass through
 * GetExecuteProcess, then for each path in Files reads the whole file as UTF-8, hands the text to
 * that handler and deletes the file.
 */
using System.IO;
using System.Text;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Util;

namespace JalvaTec.NFe.DatabaseIntegration
{
    public abstract class AbstractRepositoryProcess
    {
        protected DatabaseIntegrationImpl databaseObj;
        protected IDatabaseIntegrationService databaseService;
        protected DatabaseIntegrationVO config;
        public string[] Files
        {
            get;
            set;
        }

        public AbstractRepositoryProcess(IDatabaseIntegrationService s, DatabaseIntegrationImpl objdb, DatabaseIntegrationVO config, string[] files)
        {
            databaseObj = objdb;
            databaseService = s;
            Files = files;
            this.config = config;
        }

        public void Execute()
        {
            var executeProcess = GetExecuteProcess();

            foreach (var file in Files)
            {
                using (var sr = new StreamReader(file, Encoding.UTF8))
                {
                    executeProcess.Execute(sr.ReadToEnd());
                }

                // Deletion comes after the reader is disposed, so the file is already closed; if
                // the handler throws, the loop stops and this file and the later ones stay on
                // disk.
                uIO.DeleteFile(file);
            }
        }

        public abstract IExecute GetExecuteProcess();
    }
}
