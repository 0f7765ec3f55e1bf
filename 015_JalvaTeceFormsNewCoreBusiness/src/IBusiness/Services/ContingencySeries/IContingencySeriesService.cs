/*
 * Declares lookups and existence checks for contingency series records, keyed by CNPJ, series
 * kind, emission type and series number, on top of the base service for ContingencySerieVO.
 */
using System;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Contingency;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.ContingencySeries
{
    /// <summary>
    /// Contingency Series Service, as ContingencySeriesServiceImpl (015) implements it.
    /// </summary>
    public interface IContingencySeriesService : IServiceBase<ContingencySerieVO>
    {
        ContingencySerieVO FindContingencySerie(String cnpj, ContingencySeriesEmissionTypeEnum tpEmis, ContingencySeriesTypeEnum kind, short originalSerie);
        /// <summary>
        /// short and Int16 are the same type, so a call with four arguments binds here rather than
        /// to the params overload below, treating the number as a contingency series.
        /// </summary>
        bool ExistsContingencySerie (string cnpj, short contingencySerie, ContingencySeriesTypeEnum kind, bool active);
        /// <summary>
        /// The number here is the original series; to reach this overload, pass at least one
        /// emission type.
        /// </summary>
        bool ExistsContingencySerie(string cnpj, Int16 originalSerie, ContingencySeriesTypeEnum kind, bool active, params ContingencySeriesEmissionTypeEnum[] emissionTypes);
        bool ExistsContingencySerieForTwoAutomations(string cnpj, Int16 originalSerie, ContingencySeriesEmissionTypeEnum emissionType, ContingencySeriesTypeEnum contingencyType);
    }
}
