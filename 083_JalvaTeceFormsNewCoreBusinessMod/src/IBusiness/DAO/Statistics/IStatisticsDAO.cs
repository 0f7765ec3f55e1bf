/*
 * Adds to IDaoBase<StatisticsVO> queries on statistics rows: one item by document key, status
 * kind, document type and tpAmb; a list by emission-date range; a match for an already built item;
 * and a bool that gates inserting a rejected statistic for a key, tpAmb and document type.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Statistics
{
    /// <summary>
    /// StatisticsDAO, as StatisticsDAOImpl (022) implements it.
    /// </summary>
    public interface IStatisticsDAO : IDaoBase<StatisticsVO>
    {
        StatisticsVO GetStatisticsItem(string documentKey, StatisticsStatusEnum kind, StatisticsDocumentTypeEnum docType, AmbientTypeEnum tpAmb);
        List<StatisticsVO> FindStatisticsByInitialAndFinalDate(DateTime initialEmissionDate, DateTime finalEmissionDate);
        StatisticsVO FindExistingStatistic(StatisticsVO statisticItem);
        bool AllowInsertRejectedStatistic(string documentKey, AmbientTypeEnum tpAmb, StatisticsDocumentTypeEnum docType);
    }
}
