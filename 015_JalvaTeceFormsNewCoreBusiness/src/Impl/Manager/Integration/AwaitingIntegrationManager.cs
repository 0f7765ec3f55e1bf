/*
 * Takes a body document's log id, finds its parent related document and collects the documents
 * related to that parent. It then sets one new process status on their log documents with a single
 * process-service call. The parent is put at the head of the list, and the list is reduced to one
 * log-document id per emission type read from each document key. When the parent has no related
 * documents, no status is changed.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.New.Core.Business.Impl.Pools.Services;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.Enum.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.SpringFactory;


namespace JalvaTec.eForms.New.Core.Business.Impl.Manager.Integration
{
    public static class AwaitingIntegrationManager
    {
        /// <summary>
        /// Updates the process status of all the body documents after the complement was integated.
        /// </summary>
        /// <param name="logDocumentId">Body document id</param>
        /// <param name="newProcessStatus">New status for updating</param>
        public static void UpdateAwaitingIntegration(long logDocumentId, ProcessStatusEnum newProcessStatus)
        {
            IServicesPool servicesPool = (IServicesPool)SpringContextManager.Instance.GetObject("ServicesPool");
            RelatedDocumentVO parentDocument = servicesPool.RelatedDocumentService.GetParentRelatedDocumentByLogDocId(logDocumentId);

            var relatedDocuments = servicesPool.RelatedDocumentService.GetAllRelatedDocumentsByParentId(parentDocument.Id);

            if (relatedDocuments.Any())
            {
                // The parent must be first so that any related document sharing its emission type
                // overwrites it in the loop below.
                relatedDocuments.Insert(0, parentDocument);
                
                //avoid duplicate processUniqueKeyType/LogDocument so it doesn't update the same LogDocument twice
                Dictionary<string, long> idKeyPairDictionary = new Dictionary<string, long>();

                foreach (var relDoc in relatedDocuments)
                {
                    var processUniqueKeyType =
                        JalvaTec.eForms.Services.Util.DocKeyHelper.GetEmissionTypeFromDocumentKey(
                            relDoc.LogDocument.DocumentKey);
                    // Later entries overwrite earlier ones: if parent log id 10 and child log id
                    // 11 give the same emission type, only 11 is kept.
                    idKeyPairDictionary[processUniqueKeyType] = relDoc.LogDocument.Id;
                }

                // Only the surviving ids are updated, so each emission type gets at most one
                // status change per call.
                servicesPool.ProcessService.UpdateAwaitingIntegration(idKeyPairDictionary.Values.ToList(), newProcessStatus);
            }
        }
    }
}
