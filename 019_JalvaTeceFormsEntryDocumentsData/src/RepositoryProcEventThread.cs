/*
 * Binds AbstractRepositoryProcess to ExecuteEntryDocumentProcEvent. The constructor passes the
 * service, database object, file list and integration id to the base unchanged, and each
 * GetExecuteProcess call builds a new executor from databaseService and databaseObj.
 */
using JalvaTec.Services.Business.DatabaseIntegration;

namespace JalvaTec.eForms.EntryDocuments.DataBaseIntegration
{
    /// <summary>
    /// Repository de Growth handle para ProcEventorCanc e ProcEventorEPEC
    /// </summary>
    public class RepositoryProcEventThread : AbstractRepositoryProcess 
    {
        public RepositoryProcEventThread(IDatabaseIntegrationService s, DatabaseIntegrationImpl objdb, string[] files, int integrationId) : base(s, objdb, files, integrationId)
        {
        }

        public override IExecute GetExecuteProcess()
        {
            return new ExecuteEntryDocumentProcEvent(databaseService, databaseObj);
        }
    }
}
