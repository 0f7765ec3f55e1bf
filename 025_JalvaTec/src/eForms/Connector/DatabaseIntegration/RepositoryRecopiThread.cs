/*
 * Feeds each file in Files to ExecuteReturnRecopi through AbstractRepositoryProcess; that handler
 * parses the content before its try, so a file that fails to parse stops the batch and stays on
 * disk.
 */
using JalvaTec.NFe.DatabaseIntegration;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;

namespace JalvaTec.eForms.Connector.DatabaseIntegration
{
    public class RepositoryRecopiThread : AbstractRepositoryProcess
    {
        public RepositoryRecopiThread(
            IDatabaseIntegrationService s
            , DatabaseIntegrationImpl objdb
            , DatabaseIntegrationVO config
            , string[] files
        ) : base(s, objdb, config, files)
        {
        }

        public override IExecute GetExecuteProcess()
        {
            return new ExecuteReturnRecopi(databaseService, databaseObj, config);
        }
    }
}
