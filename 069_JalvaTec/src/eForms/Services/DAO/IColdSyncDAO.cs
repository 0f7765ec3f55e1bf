/*
 * Data-access contract for cold synchronization. It reports the earliest document and event dates
 * and gathers input documents and events to sync for a job and filter. It also returns output
 * documents as a list, completes a single sync item in place, and returns pending correction
 * documents as a DataSet.
 */
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.Services.Business.Cold;
using System;
using System.Collections.Generic;
using System.Data;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IColdSyncDAO: IDatabaseDAO
    {
        DateTime GetMinDocumentDate();
        DateTime GetMinEventDate();

        /// <summary>
        /// Returns void and adds entries to the caller's string-keyed dictionary, so the same
        /// dictionary can collect documents and events across several calls.
        /// </summary>
        void GetInputDocumentsToSync(int jobID, ColdSyncFilter filter, IDictionary<string, ColdSyncItemVO> documentsToSync);
        List<ColdSyncOutputDocumentsVO> GetOutputDocumentsToSync(ColdSyncFilter filter);
        
        void GetEventsToSync(int jobID, ColdSyncFilter filter, IDictionary<string, ColdSyncItemVO> documentsToSync);

        /// <summary>
        /// Retorna um documento de entrada pelo E_CHV
        /// </summary>
        void GetColdSyncItemDocument(ColdSyncItemVO item);
        /// <summary>
        /// Retorna um evento de entrada pelo CHV_EVT
        /// </summary>
        void GetColdSyncItemEventDocument(ColdSyncItemVO eventItem);
        DataSet GetPendingCorrectionDocuments();
    }
}
