/*
 * Runs Informix queries over TBLOGDOCUMENT joined to TBNDDJOB, limited to documents dated within
 * the last 60 days. Both methods use the inherited dbConnection and dbTransaction. One lists
 * distinct CNPJ and job kind pairs; the other counts documents for one CNPJ and job kind.
 */
using JalvaTec.eForms.VO.Job;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxConfigDAOImpl : AbstractConfigDAOImpl
    {
        public override DataSet GetCNPJsLast60Days()
        {
            string query;

            // TODAY-60 is the date sixty days before the current date in Informix. The KIND filter
            // in WHERE drops outer-joined rows that have no matching job, since their KIND is
            // null.
            query = @"SELECT DISTINCT LD.CNPJEMIT AS CNPJ, JOB.KIND AS PRODUTO FROM TBLOGDOCUMENT LD LEFT OUTER JOIN TBNDDJOB JOB ON LD.JOBID = JOB.ID WHERE LD.DOCUMENTDATE > (TODAY-60) AND JOB.KIND IN (1,4,7) GROUP BY LD.CNPJEMIT, JOB.KIND";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query);
            
            return ds;
        }

        public override int GetRegisterCountByCNPJandJob(string cnpj, TorrelioJobType jobType)
        {
            // The job type's hash code is written straight into the SQL text as the KIND value,
            // while the CNPJ goes in as a bound parameter named with the provider's prefix.
            int jobKind = jobType.GetHashCode();
            string query;

            query = string.Format(@"SELECT COUNT(*) as counter FROM TBLOGDOCUMENT LD INNER JOIN TBNDDJOB JOB ON LD.JOBID=JOB.ID WHERE LD.DOCUMENTDATE > (TODAY-60) AND JOB.KIND = {0} "
                                  + " AND LD.CNPJEMIT = {1}CNPJ", jobKind, dbProvider.DBParameterPrefix());

            DataBaseParameters dbParams = new DataBaseParameters();
            dbParams.Add(dbProvider.CreateParameter("CNPJ", cnpj, ParameterDirection.Input, DbType.String));

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, query, dbParams);
            // Returns 0 when the result has no table or no row; otherwise the counter column is
            // parsed from its string form.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                return int.Parse(ds.Tables[0].Rows[0]["counter"].ToString());
            else
                return 0;
        }
    }
}
