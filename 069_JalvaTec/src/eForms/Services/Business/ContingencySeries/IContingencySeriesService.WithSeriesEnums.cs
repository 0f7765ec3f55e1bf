/*
 * Declares the emission-type and document-kind enums and the contract for contingency series
 * records, located by CNPJ, document kind and original series number. Besides add, update, remove,
 * lookups and a check step, it offers two ExistsContingencySerie overloads, one keyed by
 * contingency series number and one by original series with a list of emission types, a test
 * across two automations, and the current number for a series and automation.
 */
using System.Collections.Generic;
using JalvaTec.Core.Service;

namespace JalvaTec.eForms.Services.Business.ContingencySeries
{
    /// <summary>
    /// Explicit values run 1 to 9 but skip 3, and none is 0, so an unset field matches no member.
    /// </summary>
    public enum ContingencySeriesEmissionType
    {
        All = 1,
        FS = 2,
        EPECNFe = 4,
        FSDA = 5,
        SVC = 6,
        Contingencia = 7,
        EPECCTe = 8,
        OFFLINE = 9,
    }

    /// <summary>
    /// Zero-based like DocumentType's first three members, unlike MigrateDocumentType, which starts
    /// at 1.
    /// </summary>
    public enum ContingencySeriesType
    {
        NFe = 0,
        CTe = 1,
        MDFe = 2
    }

	public interface IContingencySeriesService : IBusinessService
	{
		void AddContingencySerie(ContingencySerieVO serie);

		void UpdateContingencySerie(ContingencySerieVO serie);

		void RemoveContingencySerie(long id);

		List<ContingencySerieVO> FindAllContingencySeries();

		ContingencySerieVO FindContingencySerieById(long id);

        ContingencySerieVO FindContingencySerie(string cnpj, ContingencySeriesEmissionType tpEmis, ContingencySeriesType kind, short originalSerie);

        bool ExistsContingencySerie(string cnpj, short contingencySerie, ContingencySeriesType kind, bool active);

        bool ExistsContingencySerie(string cnpj, ContingencySeriesType kind, short originalSerie, bool active, List<ContingencySeriesEmissionType> emissionTypes);
        
        /// <summary>
        /// jobContingType is a plain int, not ContingencySeriesEmissionType.
        /// </summary>
        bool ExistsContingencySerieForTwoAutomations(string cnpj, short originalSerie, int jobContingType, ContingencySeriesType contingencyType);

		long GetCurrentNumber(ContingencySerieVO serie, long automateID);

        void CheckContingencySerie(ContingencySerieVO serie);
    }
}
