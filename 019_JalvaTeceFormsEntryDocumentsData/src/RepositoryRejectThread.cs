using JalvaTec.Services.Business.DatabaseIntegration;

namespace JalvaTec.eForms.EntryDocuments.DataBaseIntegration
{
    /// <summary>
    /// Repository de growth handle para refuso do XML de envio
    /// </summary>
    public class RepositoryRejectThread : AbstractRepositoryProcess
    {
        /// <summary>
        /// Growth handle for rejections of the sending XML, processed by
        /// ExecuteEletronicEntryReject.
        /// </summary>
        public RepositoryRejectThread(IDatabaseIntegrationService s, DatabaseIntegrationImpl objdb, string[] files, int integrationId) : base(s, objdb, files, integrationId)
        {
        }

        public override IExecute GetExecuteProcess()
        {
            return new ExecuteEletronicEntryReject(databaseService, databaseObj);
        }
    }
}
