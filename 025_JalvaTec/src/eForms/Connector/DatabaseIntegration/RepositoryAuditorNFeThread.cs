/*
 * Binds AbstractRepositoryProcess to ExecuteReturnAuditorNFe, so each file's text can be converted
 * and inserted again, and saved anew if the insert fails.
 */
using JalvaTec.NFe.DatabaseIntegration;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;

namespace JalvaTec.eForms.Connector.DatabaseIntegration
{
    /// <summary>
    /// Replays queued files through the ExecuteReturnAuditorNFe handler for this queue.
    /// </summary>
    public class RepositoryAuditorNFeThread : AbstractRepositoryProcess
    {
        public RepositoryAuditorNFeThread(
            IDatabaseIntegrationService s
            , DatabaseIntegrationImpl objdb
            , DatabaseIntegrationVO config
            , string[] files
        ) : base(s, objdb, config, files)
        {
        }

        public override IExecute GetExecuteProcess()
        {
            // One handler is built per batch and reused for every file in Files.
            return new ExecuteReturnAuditorNFe(databaseService, databaseObj, config);
        }
    }
}
