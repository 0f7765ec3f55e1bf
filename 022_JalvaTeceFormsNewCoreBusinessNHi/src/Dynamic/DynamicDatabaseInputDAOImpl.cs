/*
 * Reads and writes dynamic database input rows. It inserts a document as a new not-processed row
 * and fetches up to 500 not-processed rows whose job key matches one key or a list of keys. Both
 * readers lowercase the given keys and the stored JobKey before comparing, so "ABC" finds a row
 * stored as "abc".
 */
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Dynamic;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Dynamic;
using NHibernate;
using NHibernate.Linq;
using Spring.Data.NHibernate;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Dynamic
{
    public class DynamicDatabaseInputDAOImpl : DaoBase<DynamicDatabaseInputVO>, IDynamicDatabaseInputDAO
    {
        public IList<DynamicDatabaseInputVO> GetRowsNotProcessedByJobKey(List<string> jobKey)
        {
            // A null list throws here, and so does a null entry in the list.
            jobKey = jobKey.Select(x => x.ToLower()).ToList();
            var currentSession = SessionFactoryUtils.GetSession(HibernateTemplate.SessionFactory, true);
            // Flush mode Always makes this session flush pending changes before each query it
            // runs. CacheMode.Normal lets it read from and write to the second-level cache.
            currentSession.FlushMode = global::NHibernate.FlushMode.Always;
            currentSession.CacheMode = global::NHibernate.CacheMode.Normal;
            IQueryable<DynamicDatabaseInputVO> result;

            // On SQL Server the query runs while a read-uncommitted transaction is open on the
            // session fetched above. The using block disposes that transaction only after ToList
            // has run, so the rows are read before it ends.
            if (currentSession.Connection is System.Data.SqlClient.SqlConnection)
            {
                using (currentSession.BeginTransaction(IsolationLevel.ReadUncommitted))
                {
                    result = from dynamicdatabaseinput in CurrentSession.Query<DynamicDatabaseInputVO>()
                             where jobKey.Contains(dynamicdatabaseinput.JobKey.ToLower()) && dynamicdatabaseinput.Status == (short)DBInputStatusEnum.NOT_PROCESSED
                             select dynamicdatabaseinput;

                    // At most 500 rows come back: with 1200 pending rows for the keys, 500 are
                    // returned, and with no ordering the database picks which ones.
                    return result.Take<DynamicDatabaseInputVO>(500).ToList();
                }
            }
            else
            {
                result = from dynamicdatabaseinput in CurrentSession.Query<DynamicDatabaseInputVO>()
                         where jobKey.Contains(dynamicdatabaseinput.JobKey.ToLower()) && dynamicdatabaseinput.Status == (short)DBInputStatusEnum.NOT_PROCESSED
                         select dynamicdatabaseinput;
            }



            // Reached only for connections other than SqlConnection, with the same 500-row cap.
            return result.Take<DynamicDatabaseInputVO>(500).ToList();
        }

        public IList<DynamicDatabaseInputVO> GetRowsNotProcessedByJobKey(string jobKey)
        {
            jobKey = jobKey.ToLower();
            var result = from dynamicdatabaseinput in CurrentSession.Query<DynamicDatabaseInputVO>()
                         where dynamicdatabaseinput.JobKey.ToLower() == jobKey && dynamicdatabaseinput.Status == (short)DBInputStatusEnum.NOT_PROCESSED
                         select dynamicdatabaseinput;

            return result.Take<DynamicDatabaseInputVO>(500).ToList();
        }

        public void InsertDatabaseInput(string documentData, string jobKey, long jobId)
        {
            // The string is stored as its UTF-8 bytes, and a null documentData throws here.
            byte[] arbDocument = Encoding.UTF8.GetBytes(documentData);

            var dynamicInputVO = new DynamicDatabaseInputVO
            {
                DocumentData = arbDocument,
                Status = (short)DBInputStatusEnum.NOT_PROCESSED,
                JobKey = jobKey,
                Kind = DataBaseInputConnectionKindEnum.CTE
            };

            Create(dynamicInputVO);
        }
    }
}
