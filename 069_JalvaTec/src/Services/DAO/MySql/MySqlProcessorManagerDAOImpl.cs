using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the ProcessorManager DAO: the shared SQL of AbstractProcessorManagerDAOImpl runs as it stands.
    /// </summary>
    public class MySqlProcessorManagerDAOImpl : AbstractProcessorManagerDAOImpl
    {
        /// <summary>
        /// As the SQL Server form: the lowest NUMROWS process ids of the job in the given statuses and kinds take the
        /// new status (the row-numbered select is a derived table, which MariaDB lets an UPDATE read its own table from).
        /// </summary>
        public override void ChangeProcessStatusByProcessorType(List<NewProcessStatus> oldStatusLst, NewProcessStatus newStatus, int jobId, List<ProcessorEnum> processorTypes, int numRowsToChange)
        {
            string query = @"UPDATE TBPROCESS SET PROCESSSTATUS = {0}NEWSTATUS WHERE PROCESSID IN(
                                SELECT PROCESSID from
                                    (SELECT Q.*, row_number() over (order by processid) AS rnum
                                     FROM ( select processid from tbprocess where PROCESSSTATUS IN ({2}) and jobid = {0}JOBID and KIND IN ({1}) ) Q
                                    ) TBWITHROWNUM
                                WHERE rnum <= {0}NUMROWS)";
            query = string.Format(query, dbProvider.DBParameterPrefix(),
                string.Join(",", processorTypes.Select(item => item.GetHashCode())),
                string.Join(",", oldStatusLst.Select(status => status.GetHashCode())));

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("NEWSTATUS", newStatus.GetHashCode());
            parameters.Add("JOBID", jobId);
            parameters.Add("NUMROWS", numRowsToChange);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, query, parameters, false);
        }
    }
}
