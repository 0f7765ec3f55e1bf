/*
 * Queues, on the caller's list of same-transaction DAO calls, one UpdateAwaitingIntegration call
 * for the documents related to a log document's parent. It finds the parent, loads every related
 * document and keeps one id per character found at index 34 of the prefix-stripped document key.
 * When there are no related documents, nothing is queued.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Business;
using JalvaTec.Util;

namespace JalvaTec.Services.Manager
{
    public static class AwaitingIntegrationManager
    {
        #region Public Methods
        public static void UpdateAwaitingIntegration(long logDocumentId, NewProcessStatus newProcessStatus, List<DAOMethodInvocationItem> sameTransactionMethods)
        {
            ILogDocumentService logDocSvc = ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument) as ILogDocumentService;
            long logParentDocumentId = logDocSvc.GetParentId(logDocumentId);
            List<long> relatedDocsIds = logDocSvc.GetAllRelatedDocumentsByParentId(logParentDocumentId);

            if (relatedDocsIds.Any())
            {
                var documentKeyKeyByLogDocumentId = new Dictionary<string, long>();

                foreach (var id in relatedDocsIds)
                {
                    var logDocument = logDocSvc.FindLogDocumentById(id);
                    string documentKey = logDocument.DocumentKey.RemoveDocumentKeyPrefix();
                    // Every prefix-stripped key must be at least 35 characters long, or Substring
                    // throws.
                    string modCode = documentKey.Substring(34, 1);
                    // A later id with the same character overwrites the earlier one. For example,
                    // ids 5 and 9 sharing a character leave only 9.
                    documentKeyKeyByLogDocumentId[modCode] = id;
                }

                // Only queued here; the update runs whenever the caller executes
                // sameTransactionMethods.
                sameTransactionMethods.Add(new DAOMethodInvocationItem(DAOMethod.UpdateAwaitingIntegration, newProcessStatus, documentKeyKeyByLogDocumentId.Values.ToList()));
            }
        }
        #endregion
    }
}
