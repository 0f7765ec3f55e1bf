/*
 * Declares writes and reads of StatisticsVO rows: one item inserted or updated, a list of nullify
 * items inserted in one call, and a list fetched between an initial and a final emission date.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;
using JalvaTec.eForms.New.Core.Services;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Statistics
{
    /// <summary>
    /// Statistics Service, as StatisticsServiceImpl (015) implements it.
    /// </summary>
    public interface IStatisticsService : IServiceBase<StatisticsVO>
    {
        void InsertOrUpdateStatisticsItem(StatisticsVO statisticsItem);
        void InsertNullifyStatisticsItems(List<StatisticsVO> statisticsList);
        List<StatisticsVO> FindStatisticsByInitialAndFinalDate(DateTime initialEmissionDate, DateTime finalEmissionDate);
    }
}
