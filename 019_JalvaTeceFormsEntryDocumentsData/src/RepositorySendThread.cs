/*
 * Pairs AbstractRepositoryProcess with ExecuteEletronicEntrySend, the send-document converter. The
 * constructor forwards its four arguments to the base, and every GetExecuteProcess call creates a
 * new executor from databaseService and databaseObj.
 */
using JalvaTec.Services.Business.DatabaseIntegration;

namespace JalvaTec.eForms.EntryDocuments.DataBaseIntegration
{
    /// <summary>
    /// Repository de growth handle para Envio taxas em XML
    /// </summary>
    public class RepositorySendThread : AbstractRepositoryProcess
    {
        public RepositorySendThread(IDatabaseIntegrationService s, DatabaseIntegrationImpl objdb, string[] files, int integrationId) : base(s, objdb, files, integrationId)
        {
        }

        public override IExecute GetExecuteProcess()
        {
            return new ExecuteEletronicEntrySend(databaseService, databaseObj);
        }
    }
}
