using System;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the Config DAO: the shared SQL of AbstractConfigDAOImpl runs as it stands, but for the
    /// last-60-days reads, written with NOW() - INTERVAL where the shared form subtracts days from GETDATE().
    /// </summary>
    public class MySqlConfigDAOImpl : AbstractConfigDAOImpl
    {
        /// <summary>
        /// The issuers and job kinds (1, 4, 7) of the documents of the last 60 days.
        /// </summary>
        public override DataSet GetCNPJsLast60Days()
        {
            string select = "SELECT DISTINCT LD.CNPJEMIT AS CNPJ, JOB.KIND AS PRODUTO FROM TBLOGDOCUMENT LD " +
                            "LEFT OUTER JOIN TBNDDJOB JOB ON LD.JOBID = JOB.ID WHERE LD.DOCUMENTDATE > NOW() - INTERVAL 60 DAY " +
                            "AND JOB.KIND IN (1,4,7) GROUP BY LD.CNPJEMIT, JOB.KIND";
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, select);
        }

        /// <summary>
        /// Number of documents of the last 60 days of the issuer in jobs of the kind (MariaDB's COUNT is a BIGINT).
        /// </summary>
        public override int GetRegisterCountByCNPJandJob(string cnpj, TorrelioJobType jobType)
        {
            string query = string.Format("SELECT COUNT(*) FROM TBLOGDOCUMENT LD INNER JOIN TBNDDJOB JOB ON LD.JOBID = JOB.ID " +
                                         "WHERE LD.DOCUMENTDATE > NOW() - INTERVAL 60 DAY AND JOB.KIND = {0}KIND AND LD.CNPJEMIT = {0}CNPJ", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("KIND", jobType.GetHashCode());
            parameters.Add("CNPJ", cnpj);
            return Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, query, parameters));
        }
    }
}
