/*
 * Binds the base repository process to ExecuteEntryDocumentConsult. Constructor arguments go to
 * AbstractRepositoryProcess unchanged, and every GetExecuteProcess call returns a new executor
 * built from databaseService and databaseObj.
 */
using JalvaTec.Services.Business.DatabaseIntegration;

namespace JalvaTec.eForms.EntryDocuments.DataBaseIntegration
{
    /// <summary>
    /// Repository de growth hangle para Consulta situação de protocolos
    /// </summary>
    public class RepositoryConsultThread : AbstractRepositoryProcess
    {
        public RepositoryConsultThread(IDatabaseIntegrationService s, DatabaseIntegrationImpl objdb, string[] files, int integrationId) : base(s, objdb, files, integrationId)
        {
        }

        public override IExecute GetExecuteProcess()
        {
            return new ExecuteEntryDocumentConsult(databaseService, databaseObj);
        }
    }
}
