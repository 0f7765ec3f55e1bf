/*
 * Lets AbstractRepositoryProcess replay saved files through ExecuteReturnBol, built with the same
 * service, connection object and config given to the constructor.
 */
using JalvaTec.NFe.DatabaseIntegration;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;

namespace JalvaTec.eForms.Connector.DatabaseIntegration
{
    public class RepositoryBolThread : AbstractRepositoryProcess
    {
        public RepositoryBolThread(
            IDatabaseIntegrationService s
            , DatabaseIntegrationImpl objdb
            , DatabaseIntegrationVO config
            , string[] files
        ) : base(s, objdb, config, files)
        {

        }

        public override IExecute GetExecuteProcess()
        {
            // The base Execute calls this once, before its file loop.
            return new ExecuteReturnBol(databaseService, databaseObj, config);
        }
    }
}
