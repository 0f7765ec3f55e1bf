/*
 * Declares the ContingencySerieVO queries beyond IDaoBase. One fetches a single series by CNPJ,
 * emission type, kind and original series. The others are yes-or-no checks for whether a matching
 * series exists.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Contingency;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.ContingencySeries
{
    /// <summary>
    /// Contingency SeriesDAO, as ContingencySeriesDAOImpl (022) implements it.
    /// </summary>
    public interface IContingencySeriesDAO : IDaoBase<ContingencySerieVO>
    {
        ContingencySerieVO FindContingencySerie(string cnpj, ContingencySeriesEmissionTypeEnum tpEmis, ContingencySeriesTypeEnum kind, short originalSerie);
        /// <summary>
        /// Matches on the contingency series number and the active flag. The next overload matches
        /// on the original series instead and accepts any number of emission types.
        /// </summary>
        Boolean ExistsContingencySerie(string cnpj, short contingencySerie, ContingencySeriesTypeEnum kind, Boolean active);
        Boolean ExistsContingencySerie(string cnpj, short originalSerie, ContingencySeriesTypeEnum kind, Boolean active, params ContingencySeriesEmissionTypeEnum[] emissionTypes);
        Boolean ExistsContingencySerieForTwoAutomations(string cnpj, short originalSerie, ContingencySeriesEmissionTypeEnum emissionType, ContingencySeriesTypeEnum contingencyType);
    }
}
