/*
 * Declares the database operations on statistics items: inserting, updating, checking whether an
 * item exists, and searching by job type, emission-date range and CNPJs.
 */
using System;
using System.Collections.Generic;
using JalvaTec.Core.DAO;
using JalvaTec.eForms.Services.Business.Statistics;

namespace JalvaTec.eForms.Services.DAO
{
    /// <summary>
    /// Document statistics (TBSTATISTICS): one item per document, kind and environment.
    /// </summary>
    public interface IStatisticsDAO : IDatabaseDAO
    {
        void InsertStatisticsItem(StatisticsItemVO statisticsItem);
        void UpdateStatisticsItem(StatisticsItemVO statisticsItem);
        bool Exists(StatisticsItemVO statisticsItem);
        /// <summary>
        /// Lets a caller check for an item by CNPJ, series, document number and state code without
        /// first building a StatisticsItemVO.
        /// </summary>
        bool Exists(string cnpj, int serie, int docNum, int cUF);
        List<StatisticsItemVO> FindStatistics(int typeJob, DateTime initialEmissionDate, DateTime finalEmissionDate, bool allCNPJs, List<string> cnpjs);
    }
}
