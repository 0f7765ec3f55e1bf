using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.EntryDestConsult;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using System.Collections.Generic;
using JalvaTec.eForms.Services.Business.Integration;

namespace JalvaTec.eForms.Services.DAO
{
    /// <summary>
    /// Interface to manage operations in "Consult Dest" data structure.
    /// </summary>
    public interface IEntryDestConsultDAO : IDatabaseDAO
    {
        /// <summary>
        /// Insert new Consult Dest
        /// </summary>
        /// <param name="consultItem">EntryConsultVO</param>
        void InsertDestConsultItem(AbstractEntryConsultVO consultItem);

        /// <summary>
        /// Insert new Manual Consult Dest
        /// </summary>
        /// <param name="consultItem">EntryConsultVO</param>
        void InsertDestManualConsultItem(AbstractEntryConsultVO consultItem);

        /// <summary>
        /// Update an existent Consult.
        /// </summary>
        /// <param name="consultItem">EntryConsultVO</param>
        void UpdateDestConsultItem(AbstractEntryConsultVO consultItem);

        /// <summary>
        /// Update NSU.
        /// </summary>
        void UpdateDFeResultItem(List<long> nsuList, string CnpjDest);

        /// <summary>
        /// Update ReprocessField to ZERO based on NSU
        /// </summary>
        void UpdateReprocessNSU(long nsu);

        /// <summary>
        /// Change Consult Status and UltNSU to Concluded in Manual Consult.
        /// </summary>
        /// <param name="consultItem">EntryConsultVO</param>
        void UpdateDestManualConsultItem(AbstractEntryConsultVO consultItem);

        /// <summary>
        /// Retrieve Consults Items based on Jobs and consult kind.
        /// </summary>
        /// <param name="jobIds">List with JobIDs</param>
        /// <param name="kind">Consult kind</param>
        System.Collections.IList GetEntryConsultItems(List<int> jobIds, WSConsultKindEnum kind);

        /// <summary>
        /// Retrieve Manual Consult object based on Job, CNPJ and consult kind.
        /// </summary>
        /// <param name="torrelioJobVO">Job</param>
        /// <param name="CNPJ">CNPJ</param>
        /// <param name="kind">Consult kind</param>
        AbstractEntryConsultVO GetEntryManualConsultObjectbyJobAndCNPJ(TorrelioJobVO torrelioJobVO, string CNPJ, WSConsultKindEnum kind);

        /// <summary>
        /// Returns a non-generic IList, so callers must cast each element. Unlike
        /// GetEntryConsultItems, the job kind here is a plain string.
        /// </summary>
        System.Collections.IList GetConsultItemsByCNPJ(string cnpj, string jobKind);

        /// <summary>
        /// retList is a non-generic ArrayList, so its elements are untyped. This method and the
        /// next take the same status, kind and job, but this one carries a result list and the next
        /// a single XML string.
        /// </summary>
        void IntegrateDFeWithTORRELIOConnect(System.Collections.ArrayList retList, string cnpjDest, TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationStatus TORRELIOConnectIntegrationStatus, TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationKind TORRELIOConnectIntegrationKind, TorrelioJobVO job);
        void IntegrateDestConsultWithTORRELIOConnect(string xml, string cnpjDest, TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationStatus TORRELIOConnectIntegrationStatus, TORRELIOConnectIntegrationEnum.TORRELIOConnectIntegrationKind TORRELIOConnectIntegrationKind, TorrelioJobVO job);

        /// <summary>
        /// These two lookups both take a job and a CNPJ and return a long.
        /// </summary>
        long GetUltSNUbyJobAndCNPJ(TorrelioJobVO torrelioJobVO, string CNPJ);
        long GetLastNSU(TorrelioJobVO torrelioJobVO, string CNPJ);
        /// <summary>
        /// The table is named by a free string, so an id can be requested for any table the caller
        /// passes.
        /// </summary>
        long GetNewConsultId(string tableName);
    }
}
