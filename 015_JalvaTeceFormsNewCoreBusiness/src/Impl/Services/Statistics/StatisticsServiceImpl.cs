/*
 * Records emission statistics only outside the central environment; every write path checks
 * IsCentralAmbient and does nothing when it is true. Before saving, a rejected statistic with the
 * same access key, document type and environment is deleted. A new item is then saved only if the
 * DAO finds no existing matching statistic. Rejected items also need DAO approval before
 * insertion, while the date-range query runs unconditionally.
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Statistics;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Statistics;
using JalvaTec.eForms.New.Core.Interfaces;
using JalvaTec.eForms.New.Core.Services;
using JalvaTec.Services.Model;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Statistics{

    public class StatisticsServiceImpl : ServiceBase<StatisticsVO>, IStatisticsService    {

        protected IStatisticsDAO dao;

        public StatisticsServiceImpl(IStatisticsDAO statisticsDao) : base(statisticsDao) { dao = statisticsDao; }

        public void InsertOrUpdateStatisticsItem(StatisticsVO statisticsItem)
        {
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                bool allowInsert = true;

                // Only rejected items consult the DAO; items of any other kind are always allowed.
                if(statisticsItem.Kind == StatisticsStatusEnum.Rejected) allowInsert = AllowInsertRejectedStatistic(statisticsItem);

                // Runs even when insertion is denied, so an older rejected record can be removed
                // although nothing new is saved.
                VerifyToRemoveRejectedStatistic(statisticsItem);

                if (allowInsert)
                {
                    // Deduplication: when a matching statistic already exists, nothing is written.
                    StatisticsVO itemToSave = dao.FindExistingStatistic(statisticsItem);

                    if (itemToSave == null) dao.SaveOrUpdate(statisticsItem);
                  
                }
            }

                       
        }

        /// <summary>
        /// Batch variant with no rejected-approval step; the rejected-record cleanup is skipped for
        /// items with a blank AccessKey.
        /// </summary>
        public void InsertNullifyStatisticsItems(List<StatisticsVO> statisticsList)
        {

            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                foreach (StatisticsVO statisticsItem in statisticsList)
                {
                    if (!string.IsNullOrWhiteSpace(statisticsItem.AccessKey)) VerifyToRemoveRejectedStatistic(statisticsItem);

                    StatisticsVO itemToSave = dao.FindExistingStatistic(statisticsItem);

                    if (itemToSave == null) dao.SaveOrUpdate(statisticsItem);

                }
            }
        }

        public List<StatisticsVO> FindStatisticsByInitialAndFinalDate(DateTime initialEmissionDate, DateTime finalEmissionDate)
        {
            return dao.FindStatisticsByInitialAndFinalDate(initialEmissionDate, finalEmissionDate);
        }

        private bool AllowInsertRejectedStatistic(StatisticsVO statisticsItem)
        {
            // Repeats the caller's environment check; inside the central environment insertion is
            // allowed.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient) return dao.AllowInsertRejectedStatistic(statisticsItem.AccessKey, statisticsItem.TpAmb, statisticsItem.DocType);
            return true;
        }

        /// <summary>
        /// Protected so subclasses can reuse the cleanup. Each call deletes at most one rejected
        /// record, the one GetStatisticsItem returns.
        /// </summary>
        protected void VerifyToRemoveRejectedStatistic(StatisticsVO statisticsItem)
        {
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                StatisticsVO rejectedStat = dao.GetStatisticsItem(statisticsItem.AccessKey, StatisticsStatusEnum.Rejected, statisticsItem.DocType, statisticsItem.TpAmb);
                bool hasRejectedStatistic = rejectedStat != null;

                if (hasRejectedStatistic) dao.Delete(rejectedStat);

            }
        }

    }
}
