/*
 * Extends IStatisticsHelper with builders that turn a document XML, its access key, the job and
 * tpAmb into StatisticsVO items. Another builder returns a list from a nullify XML and a job id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Statistics;
using log4net;

using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;

namespace JalvaTec.eForms.New.ICTeServices.Interfaces.Util
{
    /// <summary>
    /// Statistics HelperC Te, as StatisticsHelperCTe (017) implements it.
    /// </summary>
    public interface IStatisticsHelperCTe : IStatisticsHelper
    {
        List<StatisticsVO> CreateNullifyStatisticsItems(string nullifyXml, long jobId, short tpAmb);
        /// <summary>
        /// AbstractBatchProcessor.ProcessAuth calls this with Authorized and Saida and queues the
        /// insert only when the result is not null. logDocId defaults to 0.
        /// </summary>
        StatisticsVO CreateStatisticsItem(string eXml, string accessKey, StatisticsStatusEnum status, StatisticsDocumentTypeEnum docType, TorrelioJobVO job, short tpAmb, long logDocId = 0);
        /// <summary>
        /// status defaults to Cancelled.
        /// </summary>
        StatisticsVO CreateCancelStatisticsItem(string eXml, string accessKey, StatisticsDocumentTypeEnum docType, TorrelioJobVO job, short tpAmb, StatisticsStatusEnum status = StatisticsStatusEnum.Cancelled);
        StatisticsVO CreateStatisticsItemHQL(string eXml, string accessKey, StatisticsStatusEnum status, StatisticsDocumentTypeEnum docType, TorrelioJobVO job, short tpAmb);
    }
}
