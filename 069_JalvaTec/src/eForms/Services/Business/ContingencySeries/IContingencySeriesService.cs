/*
 * Contract for contingency series storage, lookup and validation. ContingencySeriesServiceImpl
 * implements each member by delegating to the contingency-series DAO, except
 * CheckContingencySerie, which only validates the VO.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.ContingencySeries
{
    public interface IContingencySeriesService : IBusinessService
    {
        void AddContingencySerie(ContingencySerieVO serie);

        void UpdateContingencySerie(ContingencySerieVO serie);

        void RemoveContingencySerie(long id);

        List<ContingencySerieVO> FindAllContingencySeries();

        ContingencySerieVO FindContingencySerieById(long id);

        /// <param name="contingencySerie">Série</param>
        /// <param name="kind">Tipo</param>
        bool ExistsContingencySerie(string cnpj, short contingencySerie, ContingencySeriesType kind, bool active);

/// <param name="kind">Tipo</param>
bool ExistsContingencySerie(string cnpj, ContingencySeriesType kind, short originalSerie, bool active, List<ContingencySeriesEmissionType> emissionTypes);

        /// <summary>
        /// Carrega apenas as series das automações de emissão e distribuição
        /// </summary>
        bool ExistsContingencySerieForTwoAutomations(string cnpj, short originalSerie, int jobContingType, ContingencySeriesType contingencyType);
   
        /// <param name="originalSerie">Série Original</param>
        ContingencySerieVO FindContingencySerie(string cnpj, ContingencySeriesEmissionType tpEmis, ContingencySeriesType kind, short originalSerie);

        /// <summary>
        /// In ContingencySeriesServiceImpl this call runs in its own ReadCommitted transaction and
        /// returns the DAO's number for the given automateID.
        /// </summary>
        long GetCurrentNumber(ContingencySerieVO serie, long automateID);

        /// <summary>
        /// Throws BusinessException on the first invalid field and does not touch the database.
        /// </summary>
        void CheckContingencySerie(ContingencySerieVO serie);

    }
}
