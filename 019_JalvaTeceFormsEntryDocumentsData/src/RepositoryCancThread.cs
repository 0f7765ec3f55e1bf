/*
 * Forwards its four constructor arguments to AbstractRepositoryProcess. On each GetExecuteProcess
 * call it returns a new ExecuteEntryDocumentCanc built from databaseService and databaseObj.
 */
using JalvaTec.Services.Business.DatabaseIntegration;

namespace JalvaTec.eForms.EntryDocuments.DataBaseIntegration
{
    public class RepositoryCancThread: AbstractRepositoryProcess
    {
        public RepositoryCancThread(IDatabaseIntegrationService s, DatabaseIntegrationImpl objdb, string[] files, int integrationId) : base(s, objdb, files, integrationId)
        {
        }

        public override IExecute GetExecuteProcess()
        {
            return new ExecuteEntryDocumentCanc(databaseService, databaseObj);
        }
    }
}
