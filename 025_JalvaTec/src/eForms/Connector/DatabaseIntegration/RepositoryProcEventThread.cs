/*
 * Replays each file in Files through ExecuteReturnProcEvent using the read, handle and delete loop
 * of AbstractRepositoryProcess.
 */
using JalvaTec.NFe.DatabaseIntegration;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;

namespace JalvaTec.eForms.Connector.DatabaseIntegration
{
    public class RepositoryProcEventThread : AbstractRepositoryProcess
    {
        public RepositoryProcEventThread(
            IDatabaseIntegrationService s
            , DatabaseIntegrationImpl objdb
            , DatabaseIntegrationVO config
            , string[] files
        ) : base(s, objdb, config, files)
        {

        }

        public override IExecute GetExecuteProcess()
        {
            // The service, connection object and config passed in here were stored by the base
            // constructor.
            return new ExecuteReturnProcEvent(databaseService, databaseObj, config);
        }
    }
}
