/*
 * Data-access contract for SELDERIX. It looks up sellers, suppliers and carriers, and manages
 * front-end documents keyed by job id and document key through insert, update, delete and status
 * changes. Filtered searches return lists or dictionaries, and distinct-value queries return int
 * arrays. Corrections, discards and reprocess records each have an insert and a filtered find.
 * Token processing and the set of fixable cstats complete the contract.
 */
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.SELDERIX;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.DAO
{
    public interface ISelderixDAO : IDatabaseDAO
    {
        SellerVO FindSeller(int register);

        SellerVO FindSellerByCpf(string cpf);

        /// <summary>
        /// Method to find a supplier.
        /// </summary>
        /// <param name="CNPJorCPF">CNPJ or CPF.</param>
        /// <returns>VO Supplier.</returns>
        SupplierVO FindSupplier(string CNPJorCPF);

        /// <summary>
        /// Method to find a carrier.
        /// </summary>
        /// <param name="CNPJ">Value of CNPJ.</param>
        /// <returns>VO Carrier.</returns>
        CarrierVO FindCarrier(string CNPJ);

        /// <summary>
        /// Checks whether a front-end record already exists for the job and key, for example before
        /// choosing between insert and update.
        /// </summary>
        bool HasFrontEndRegister(long jobId, string documentKey);

        void InsertFrontEndDocument(SELDERIXFrontEndDocumentVO document);

        void UpdateFrontEndDocument(SELDERIXFrontEndDocumentVO document);

        void DeleteFrontEndDocument(long jobId, string documentKey);

        void SetFrontEndDocumentStatus(long jobId, string documentKey, SELDERIXFrontEndStatusVO newStatus);

        /// <summary>
        /// Same status change as the overload above, also recording a process id.
        /// </summary>
        void SetFrontEndDocumentStatus(long jobId, string documentKey, SELDERIXFrontEndStatusVO newStatus, long processId);

        List<SELDERIXFrontEndDocumentVO> FindFrontEndDocuments(params long[] ids);

        /// <summary>
        /// The list and dictionary versions take the same filter and the same optional arguments,
        /// which default to false and null; the dictionary is keyed by long.
        /// </summary>
        List<SELDERIXFrontEndDocumentVO> FindFrontEndDocuments(SELDERIXFrontEndDocumentFilterVO filter, bool useSecondModelFrontEnd = false, List<int> cStatsUserGroup = null);

        IDictionary<long, SELDERIXFrontEndDocumentVO> FindFrontEndDocumentsDictionary(SELDERIXFrontEndDocumentFilterVO filter, bool useSecondModelFrontEnd = false, List<int> cStatsUserGroup = null);

        int[] FindMKTDistinc();

        /// <summary>
        /// Overload that applies the same optional front-end model flag and cstat group list as the
        /// filtered document searches.
        /// </summary>
        int[] FindMKTDistinc(bool useSecondModelFrontEnd, List<int> cStatsUserGroup);

        int[] FindReasonDistinc();

        /// <summary>
        /// Overload restricted to one front-end status.
        /// </summary>
        int[] FindReasonDistinc(SELDERIXFrontEndStatusVO status);

        void InsertFrontEndCorrection(SELDERIXFrontEndCorrectionVO correction);

        List<SELDERIXFrontEndCorrectionVO> FindFrontEndCorrections(SELDERIXFrontEndDocumentFilterVO filter);

        void InsertFrontEndDiscard(SELDERIXFrontEndDiscardVO discard);

        List<SELDERIXFrontEndDiscardVO> FindFrontEndDiscards(SELDERIXFrontEndDocumentFilterVO filter);

        void InsertFrontEndReprocess(SELDERIXFrontEndReprocessVO reprocess);

        List<SELDERIXFrontEndReprocessVO> FindFrontEndReprocessed(SELDERIXFrontEndDocumentFilterVO filter);

        /// <summary>
        /// Removes front-end documents for a list of original process ids in one call.
        /// </summary>
        void RemoveFrontEndDocumentByOriginalProcessId(List<long> processIds);

        bool ProcessToken(string cpfcpnj, string token);

        List<FixableCstatVO> FindAllFixableCstats();

        /// <summary>
        /// Insert and remove both take a list of int cstats, so several codes change in one call;
        /// FindAllFixableCstats reads the stored set.
        /// </summary>
        void InsertFixableCstats(List<int> cStats);

        void RemoveFixableCstats(List<int> cStats);

    }
}
