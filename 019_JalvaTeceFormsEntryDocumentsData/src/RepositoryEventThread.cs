/*
 * Supplies ExecuteEntryDocumentEvent to the base repository process. The constructor only forwards
 * its arguments, and each GetExecuteProcess call builds a new executor from databaseService and
 * databaseObj.
 */
using JalvaTec.Services.Business.DatabaseIntegration;

namespace JalvaTec.eForms.EntryDocuments.DataBaseIntegration
{
    public class RepositoryEventThread : AbstractRepositoryProcess
    {
        public RepositoryEventThread(IDatabaseIntegrationService s, DatabaseIntegrationImpl objdb, string[] files, int integrationId) : base(s, objdb, files, integrationId)
        {
        }

        public override IExecute GetExecuteProcess()
        {
            return new ExecuteEntryDocumentEvent(databaseService,databaseObj);
        }
    }
}
