/*
 * Declares the business service for the SELDERIX front end. It covers lookups of sellers,
 * suppliers and carriers, and front-end document records keyed by job id and document key, with
 * their status, corrections, discards and reprocess entries. It also covers token checks and the
 * list of fixable cStat codes.
 */
using System.Collections.Generic;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Business.User;

namespace JalvaTec.eForms.Services.Business.SELDERIX
{
	public interface ISelderixService : IBusinessService
	{
		SellerVO FindSeller(int register);
        SellerVO FindSellerByCpf(string cpf);
		SupplierVO FindSupplier(string CNPJorCPF);
		CarrierVO FindCarrier(string CNPJ);

		bool HasFrontEndRegister(long jobId, string documentKey);
		void InsertOrUpdateFrontEndDocument(SELDERIXFrontEndDocumentVO document);
		/// <summary>
		/// This overload takes a ProcessorVO and an int cStat instead of a ready
		/// SELDERIXFrontEndDocumentVO.
		/// </summary>
		void InsertOrUpdateFrontEndDocument(ProcessorVO sendProcessor, int cStat);
		void UpdateFrontEndDocument(SELDERIXFrontEndDocumentVO document);
		void DeleteFrontEndDocument(long jobId, string documentKey);
		void SetFrontEndDocumentStatus(long jobId, string documentKey, SELDERIXFrontEndStatusVO newStatus);
		void SetFrontEndDocumentStatus(long jobId, string documentKey, SELDERIXFrontEndStatusVO newStatus, long processId);
		/// <summary>
		/// Because of params long[], calling FindFrontEndDocuments() with no arguments selects this
		/// overload with an empty array. A bare null argument matches both overloads, so it needs a
		/// cast.
		/// </summary>
		List<SELDERIXFrontEndDocumentVO> FindFrontEndDocuments(params long[] ids);
		/// <summary>
		/// The optional defaults, false and null, are compiled into each call site, so changing
		/// them here reaches callers only once those callers are recompiled.
		/// </summary>
		List<SELDERIXFrontEndDocumentVO> FindFrontEndDocuments(SELDERIXFrontEndDocumentFilterVO filter, bool useSecondModelFrontEnd = false, List<int> cStatsUserGroup = null);
		IDictionary<long, SELDERIXFrontEndDocumentVO> FindFrontEndDocumentsDictionary(SELDERIXFrontEndDocumentFilterVO filter, bool useSecondModelFrontEnd = false, List<int> cStatsUserGroup = null);
		int[] FindMKTDistinc();
		/// <summary>
		/// This overload adds the same second-model flag and cStat group filter that
		/// FindFrontEndDocuments accepts.
		/// </summary>
		int[] FindMKTDistinc(bool useSecondModelFrontEnd, List<int>cStatsUserGroup);
		int[] FindReasonDistinc();
		int[] FindReasonDistinc(SELDERIXFrontEndStatusVO status);

		void InsertFrontEndCorrection(SELDERIXFrontEndCorrectionVO correction);
		List<SELDERIXFrontEndCorrectionVO> FindFrontEndCorrections(SELDERIXFrontEndDocumentFilterVO filter);

		void InsertFrontEndDiscard(SELDERIXFrontEndDiscardVO discard);
		List<SELDERIXFrontEndDiscardVO> FindFrontEndDiscards(SELDERIXFrontEndDocumentFilterVO filter);

		void InsertFrontEndReprocess(SELDERIXFrontEndReprocessVO reprocess);
		List<SELDERIXFrontEndReprocessVO> FindFrontEndReprocessed(SELDERIXFrontEndDocumentFilterVO filter);

		void RemoveFrontEndDocumentByOriginalProcessId(List<long> processIds);

		bool ProcessToken(string cpfcpnj, string token);

		List<FixableCstatVO> FindAllFixableCstats();		
		void InsertFixableCstats(List<int> cStats);
		/// <summary>
		/// Removal requires a UserEntityDTO, while insertion does not.
		/// </summary>
		void RemoveFixableCstats(List<int> cStats, UserEntityDTO user);
	}
}
