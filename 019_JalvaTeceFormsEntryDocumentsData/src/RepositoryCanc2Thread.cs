/*
 * Supplies ExecuteEntryDocumentCanc2 to the base repository process. The constructor only forwards
 * its arguments, and GetExecuteProcess builds a new executor from databaseService and databaseObj
 * on every call.
 */
using JalvaTec.Services.Business.DatabaseIntegration;

namespace JalvaTec.eForms.EntryDocuments.DataBaseIntegration
{
    public class RepositoryCanc2Thread : AbstractRepositoryProcess
    {
        public RepositoryCanc2Thread(IDatabaseIntegrationService s, DatabaseIntegrationImpl objdb, string[] files, int integrationId) : base(s, objdb, files, integrationId)
        {
        }

        public override IExecute GetExecuteProcess()
        {
            return new ExecuteEntryDocumentCanc2(databaseService, databaseObj);
        }
    }
}
