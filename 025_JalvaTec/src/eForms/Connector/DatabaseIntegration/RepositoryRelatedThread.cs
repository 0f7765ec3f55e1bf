/*
 * Replays files through ExecuteReturnRelated with the AbstractRepositoryProcess loop, which
 * deletes each file after the handler returns.
 */
using JalvaTec.NFe.DatabaseIntegration;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;

namespace JalvaTec.eForms.Connector.DatabaseIntegration
{
    public class RepositoryRelatedThread : AbstractRepositoryProcess
    {
        public RepositoryRelatedThread(
            IDatabaseIntegrationService s
            , DatabaseIntegrationImpl objdb
            , DatabaseIntegrationVO config
            , string[] files
        ) : base(s, objdb, config, files)
        {

        }

        public override IExecute GetExecuteProcess()
        {
            // One handler per batch; it logs its own errors, so each file is deleted even when
            // reinsertion fails.
            return new ExecuteReturnRelated(databaseService, databaseObj, config);
        }
    }
}
