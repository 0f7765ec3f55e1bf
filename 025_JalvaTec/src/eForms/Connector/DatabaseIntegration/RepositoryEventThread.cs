/*
 * Connects AbstractRepositoryProcess to ExecuteReturnEvent, so each file in Files is read, handed
 * to that handler and deleted.
 */
using JalvaTec.NFe.DatabaseIntegration;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;

namespace JalvaTec.eForms.Connector.DatabaseIntegration
{
    public class RepositoryEventThread : AbstractRepositoryProcess
    {
        public RepositoryEventThread(
            IDatabaseIntegrationService s
            , DatabaseIntegrationImpl objdb
            , DatabaseIntegrationVO config
            , string[] files
        ) : base(s, objdb, config, files)
        {

        }

        public override IExecute GetExecuteProcess()
        {
            // Created once per Execute call from the fields set by the base constructor.
            return new ExecuteReturnEvent(databaseService, databaseObj, config);
        }
    }
}
