/*
 * Pairs AbstractRepositoryProcess with ExecuteEntryDocumentAuditorNFe, which turns auditor XML
 * into 0000 to 5000 records. The constructor passes its four arguments straight to the base, and
 * each GetExecuteProcess call creates a fresh executor.
 */
using JalvaTec.Services.Business.DatabaseIntegration;

namespace JalvaTec.eForms.EntryDocuments.DataBaseIntegration
{
    /// <summary>
    /// Repository de growth handle para as validações de NF-e
    /// </summary>
    public class RepositoryAuditorNFeThread : AbstractRepositoryProcess
    {
        public RepositoryAuditorNFeThread(IDatabaseIntegrationService s, DatabaseIntegrationImpl objdb, string[] files, int integrationId) : base(s, objdb, files, integrationId)
        {
        }

        public override IExecute GetExecuteProcess()
        {
            return new ExecuteEntryDocumentAuditorNFe(databaseService, databaseObj); 
        }
    }
}
