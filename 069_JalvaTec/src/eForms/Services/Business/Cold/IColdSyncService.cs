/*
 * Declares the cold sync contract and three enums it uses: the sync kind, inconsistency codes and
 * document types. The list SyncDocuments takes has the type FindInputDocumentsToSync returns,
 * which also fills the out lists dbColdOff and jobsWithoutCold; both take the same ColdSyncFilter,
 * and SyncDocuments reports to a progress observer.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace JalvaTec.eForms.Services.Business.Cold
{
    public enum ColdSyncType
    {
        AuthorizedAndCancelledDocuments,
        ReceivedEvents
    }

    /// <summary>
    /// Values are explicit from 1 to 10, so none is 0, the value of an unset enum field.
    /// </summary>
    public enum ColdInconsistencyType
    {
        Unsigned = 1,
        WithoutAuthorization = 2,
        InconsistentPageCount = 3,
        InvalidIssueDate = 4,
        DuplicatedDocument = 5,
        WrongIssueType = 6,
        InvalidCancelXml = 7,
        WithoutAuthorizationProtocol = 8,
        WrongIdeId = 9,
        CancelXmlWithoutQuotes = 10,
    }

    /// <summary>
    /// Explicit values skip 3, going from MDFe = 2 to CTeOS = 4; stored numbers must use these
    /// values, not member positions.
    /// </summary>
    public enum DocumentType
    {
        [Description("NFe")]
        NFe = 0,
        [Description("CTe")]
        CTe = 1,
        [Description("MDFe")]
        MDFe = 2,
        [Description("CTeOS")]
        CTeOS = 4,
    }

    public interface IColdSyncService : IBusinessService
    {
        DateTime GetMinDocumentDate();
        DateTime GetMinEventDate();
        List<ColdSyncInputDocumentsVO> FindInputDocumentsToSync(ColdSyncFilter filter, out List<string> dbColdOff, out List<string> jobsWithoutCold);
        List<ColdSyncOutputDocumentsVO> FindOutputDocumentsToSync(ColdSyncFilter filter);
        void SyncDocuments(List<ColdSyncInputDocumentsVO> listsDocumentsToSync, ColdSyncFilter filter, IProgressBarObserver prgBar);
        DataSet GetPendingCorrectionDocuments();
    }
}
