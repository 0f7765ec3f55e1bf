/*
 * Replays saved files through ExecuteReturnSend rather than a handler named after this class,
 * using the base AbstractRepositoryProcess loop.
 */
using JalvaTec.NFe.DatabaseIntegration;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;

namespace JalvaTec.eForms.Connector.DatabaseIntegration
{
    public class RepositoryConsNotClosedThread : AbstractRepositoryProcess
    {
        public RepositoryConsNotClosedThread(
            IDatabaseIntegrationService s
            , DatabaseIntegrationImpl objdb
            , DatabaseIntegrationVO config
            , string[] files
        ) : base(s, objdb, config, files)
        {

        }

        public override IExecute GetExecuteProcess()
        {
            // Each base Execute call builds a fresh ExecuteReturnSend from the stored service,
            // connection object and config.
            return new ExecuteReturnSend(databaseService, databaseObj, config);
        }
    }
}
