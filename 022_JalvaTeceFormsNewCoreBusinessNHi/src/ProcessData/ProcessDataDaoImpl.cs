using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.ProcessData;
using NHibernate;
using System.Linq;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.ProcessData
{
    /// <summary>
    /// Reads process data and the name of its input file; the rest of the data access comes from
    /// DaoBase.
    /// </summary>
    public class ProcessDataDaoImpl : DaoBase<ProcessDataVO>, IProcessDataDAO
    {
        /// <summary>
        /// Returns null when no row has this id, and UniqueResult throws if more than one row
        /// matches.
        /// </summary>
        public string GetInputFileName(long ProcessDataId)
        {
            return CurrentSession.CreateQuery("select pd.ProcessFileName from ProcessDataVO pd where pd.Id = :processDataId")
                                                            .SetParameter("processDataId", ProcessDataId).UniqueResult<string>();
        }

        /// <summary>
        /// Function to get Process Data by LogDocId
        /// </summary>
        public ProcessDataVO GetProcessData(long logDocId, ProcessorEnum processEnum)
        {
            // The processing is in HQL because of the lack of filter performance during the data load (lazy load)
            string hql = $@"select pd from ProcessDataVO pd, LogDocumentVO ld, ProcessVO p
                            where ld.Id = :LogDocId and p.Kind = :Kind and ld.ProcessId = p.Id
                            and p.ProcessDataIdNullable = pd.Id";
            // The join can match several rows, so List plus FirstOrDefault returns the first one
            // or null instead of throwing as UniqueResult would.
            var processDataVO = CurrentSession.CreateQuery(hql)
                .SetParameter($"LogDocId", logDocId)
                .SetParameter($"Kind", (int)processEnum)
                .List<ProcessDataVO>().FirstOrDefault();

            // Null here means the log document has no process of this kind linked to process data.
            return processDataVO;
        }

        /// <summary>
        /// Process data of the document's process of this kind that wrote the given status; null when none.
        /// </summary>
        public ProcessDataVO GetProcessData(long logDocId, ProcessorEnum processEnum, LogDocumentStatusEnum statusEnum)
        {
            string hql = @"select pd from ProcessDataVO pd, ProcessVO p, LogDocumentStatusVO s
                            where s.Document.Id = :LogDocId and s.Kind = :Status and s.Process.Id = p.Id
                            and p.Kind = :Kind and p.ProcessDataIdNullable = pd.Id";
            return CurrentSession.CreateQuery(hql)
                .SetParameter("LogDocId", logDocId)
                .SetParameter("Status", statusEnum)
                .SetParameter("Kind", (int)processEnum)
                .List<ProcessDataVO>().FirstOrDefault();
        }
    }
}
