/*
 * Supplies ExecuteEntryDocumentADe to the AbstractRepositoryProcess flow. The constructor forwards
 * its service, database object, file list and integration id unchanged, and each GetExecuteProcess
 * call builds a new executor from databaseService and databaseObj.
 */
using JalvaTec.Services.Business.DatabaseIntegration;

namespace JalvaTec.eForms.EntryDocuments.DataBaseIntegration
{
    /// <summary>
    /// Repository de growth handle para ADe e ADeCanc
    /// </summary>
    public class RepositoryADeThread : AbstractRepositoryProcess
    {
        public RepositoryADeThread(IDatabaseIntegrationService s, DatabaseIntegrationImpl objdb, string[] files, int integrationId) : base(s, objdb, files, integrationId)
        {
        }

        public override IExecute GetExecuteProcess()
        {
            return new ExecuteEntryDocumentADe(databaseService, databaseObj); 
        }
    }
}
