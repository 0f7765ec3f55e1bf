/*
 * Loads the jobs of KIND 1 or 10 from TBNDDJOB as list items, ordered by KIND and then by name. It
 * uses one connection that is opened and disposed inside the call. JOBKEY and DYNAMICFIELDID map
 * to null when the column is NULL. ID, JOBNAME and KIND are converted directly.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.DanfeRtcUpdater.Connection;
using JalvaTec.eForms.DanfeRtcUpdater.Models;

namespace JalvaTec.eForms.DanfeRtcUpdater.Data
{
    public sealed class JobListRepository
    {
        private readonly ConnectionInfo _connection;

        public JobListRepository(ConnectionInfo connection)
        {
            _connection = connection;
        }

        public List<JobListItem> GetNfeJobs()
        {
            var list = new List<JobListItem>();
            using (var conn = DbConnectionFactory.Create(_connection.Provider, _connection.ConnectionString))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    // The statement has no parameters and no dialect-specific text, so the same
                    // SQL is sent to every provider.
                    cmd.CommandText = "SELECT ID, JOBNAME, JOBKEY, KIND, DYNAMICFIELDID FROM TBNDDJOB WHERE KIND IN (1,10) ORDER BY KIND, JOBNAME";
                    // Applies the shared 600-second default from SqlIdBatch.
                    SqlIdBatch.ApplyCommandTimeout(cmd);
                    using (var r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            list.Add(new JobListItem
                            {
                                Id = Convert.ToInt64(r["ID"]),
                                JobName = Convert.ToString(r["JOBNAME"]),
                                JobKey = r["JOBKEY"] == DBNull.Value ? null : Convert.ToString(r["JOBKEY"]),
                                Kind = Convert.ToInt32(r["KIND"]),
                                DynamicFieldId = r["DYNAMICFIELDID"] == DBNull.Value ? (long?)null : Convert.ToInt64(r["DYNAMICFIELDID"])
                            });
                        }
                    }
                }
            }
            return list;
        }
    }
}
