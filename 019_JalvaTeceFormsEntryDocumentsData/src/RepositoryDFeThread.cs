using JalvaTec.Services.Business.DatabaseIntegration;

namespace JalvaTec.eForms.EntryDocuments.DataBaseIntegration
{
    /// <summary>
    /// Repository de growth handle para DFe e Cancelados da NF-e
    /// </summary>
    public class RepositoryDFeThread : AbstractRepositoryProcess
    {
        /// <summary>
        /// Growth handle for NF-e DFe and cancelled documents, processed by
        /// ExecuteEntryDocumentDFe.
        /// </summary>
        public RepositoryDFeThread(IDatabaseIntegrationService s, DatabaseIntegrationImpl objdb, string[] files, int integrationId) : base(s, objdb, files, integrationId)
        {
        }

        public override IExecute GetExecuteProcess()
        {
            return new ExecuteEntryDocumentDFe(databaseService, databaseObj);
        }
    }
}
