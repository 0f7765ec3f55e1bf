/*
 * Declares the business-service contract for destination consult items. It covers inserting and
 * updating them in automatic and manual forms, and reading them by job ids, CNPJ and consult kind.
 * It also reads NSU counters per job and CNPJ, marks DFe results or reprocessing by NSU, and hands
 * results to the TORRELIO Connect integration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.eForms.VO.EntryDestConsult;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;

namespace JalvaTec.eForms.Services.Business.EntryDestConsult.DestConsultManager
{
    public interface IEntryDestConsultService : IBusinessService
    {
        void InsertDestConsultItem(AbstractEntryConsultVO consultItem);

        void InsertDestManualConsultItem(AbstractEntryConsultVO consultItem);

        void UpdateDestConsultItem(AbstractEntryConsultVO consultItem);

        void UpdateDestManualConsultItem(AbstractEntryConsultVO consultItem);

        /// <summary>
        /// Returns a non-generic IList, as does GetConsultItemsByCNPJ, so callers must cast each
        /// element to the type they expect.
        /// </summary>
        IList GetEntryConsultItems(List<Int32> jobIds, WSConsultKindEnum kind);

        AbstractEntryConsultVO GetEntryManualConsultObjectbyJobAndCNPJ(TorrelioJobVO torrelioJobVO, String CNPJ, WSConsultKindEnum kind);

        IList GetConsultItemsByCNPJ (string cnpj, string jobKind);

        long GetUltSNUbyJobAndCNPJ(TorrelioJobVO torrelioJobVO, String CNPJ);

        long GetLastNSU(TorrelioJobVO torrelioJobVO, String CNPJ);

        void UpdateDFeResultItem(System.Collections.Generic.List<long> nsu, string cnpjDest);

        /// <summary>
        /// The DFe variant takes the results as an untyped ArrayList, while the consult variant
        /// below takes one XML string; both also take the same status, kind and job.
        /// </summary>
        void IntegrateDFeWithTORRELIOConnect(ArrayList retList, String cnpjDest, TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationStatus TORRELIOConnectIntegrationStatus, TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationKind TORRELIOConnectIntegrationKind, TorrelioJobVO job);
        void IntegrateDestConsultWithTORRELIOConnect(string xml, String cnpjDest, TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationStatus TORRELIOConnectIntegrationStatus, TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationKind TORRELIOConnectIntegrationKind, TorrelioJobVO job);
        void UpdateReprocessNSU(long nsu);
    }
}
