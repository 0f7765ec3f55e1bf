/*
 * Reads the Power BI report's pending rows from MySQL/MariaDB by overriding OraclePowerBIDAOImpl's
 * row-capped queries, while keeping its Fill* row mapping and connection state. Every read goes
 * through Select. Select binds the row cap as @QUANTITY, runs the statement on the inherited
 * connection and transaction, and returns the first result table. Each row of that table is then
 * mapped in order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;
using JalvaTec.eForms.PowerBIReport.Core.DAL;
using JalvaTec.eForms.PowerBIReport.DAO.Oracle;
using JalvaTec.eForms.PowerBIReport.Domain.CTe;
using JalvaTec.eForms.PowerBIReport.Domain.NFe;
using JalvaTec.eForms.PowerBIReport.Domain.Shared;

namespace JalvaTec.eForms.PowerBIReport.DAO.MySql
{
    /// <summary>
    /// MySQL/MariaDB variant of the report DAO. The Oracle DAO's statements are plain SQL that
    /// MariaDB runs as they are (no lock hints, one insert per row, ROW_NUMBER paging), so only the
    /// reads that cap their rows with ROWNUM are written again here, with LIMIT.
    /// </summary>
    internal class MySqlPowerBIDAOImpl : OraclePowerBIDAOImpl
    {
        /// <summary>
        /// ORDER BY ID with LIMIT returns the rows with the lowest ids, in id order, and a quantity
        /// of 0 gives an empty list. The list reads below follow the same pattern.
        /// </summary>
        public override List<NFeEmissionPowerBI> GetAllNFeEmissionPowerBI(int quantity)
        {
            var list = new List<NFeEmissionPowerBI>();
            string sql = @"SELECT ID, JOBID, DOCUMENTKEY, DOCUMENTLEGACY, RETXML, EMISSIONDATE, EVENTTYPE, DOCUMENTTYPE, CLIENTID, CLIENTSECRET, REPROCESS
                            FROM TBNFEEMISSIONPOWERBI ORDER BY ID LIMIT @QUANTITY";
            foreach (DataRow row in Select(sql, quantity).Rows)
                list.Add(FillNFeEmission(row));
            return list;
        }

        public override List<NFeReceptionPowerBI> GetAllNFeReceptionPowerBI(int quantity)
        {
            var list = new List<NFeReceptionPowerBI>();
            // Only rows that already hold PROCNFE are read. Rows where it is null are skipped
            // before LIMIT applies, so they never count toward the cap.
            string sql = @"SELECT ID, JOBID, DOCUMENTKEY, PROCNFE, PROCEVENTONFE, EMISSIONDATE, ENTRYDATE, ORIGIN, EVENTTYPE, DOCUMENTTYPE, CLIENTID, CLIENTSECRET, REPROCESS
                            FROM TBNFERECEPTIONPOWERBI WHERE PROCNFE IS NOT NULL ORDER BY ID LIMIT @QUANTITY";
            foreach (DataRow row in Select(sql, quantity).Rows)
                list.Add(FillNFeReception(row));
            return list;
        }

        public override List<CTeEmissionPowerBI> GetAllCTeEmissionPowerBI(int quantity)
        {
            var list = new List<CTeEmissionPowerBI>();
            string sql = @"SELECT ID, JOBID, DOCUMENTKEY, DOCUMENTLEGACY, RETXML, EMISSIONDATE, EVENTTYPE, DOCUMENTTYPE, CLIENTID, CLIENTSECRET, REPROCESS
                            FROM TBCTEEMISSIONPOWERBI ORDER BY ID LIMIT @QUANTITY";
            foreach (DataRow row in Select(sql, quantity).Rows)
                list.Add(FillCTeEmission(row));
            return list;
        }

        public override List<CTeReceptionPowerBI> GetAllCTeReceptionPowerBI(int quantity)
        {
            var list = new List<CTeReceptionPowerBI>();
            // As with NF-e reception, rows without PROCCTE are left out before LIMIT applies.
            string sql = @"SELECT ID, JOBID, DOCUMENTKEY, PROCCTE, PROCEVENTOCTE, EMISSIONDATE, ENTRYDATE, ORIGIN, EVENTTYPE, DOCUMENTTYPE, CLIENTID, CLIENTSECRET, REPROCESS
                            FROM TBCTERECEPTIONPOWERBI WHERE PROCCTE IS NOT NULL ORDER BY ID LIMIT @QUANTITY";
            foreach (DataRow row in Select(sql, quantity).Rows)
                list.Add(FillCTeReception(row));
            return list;
        }

        public override List<NFeEmissionCFF> GetAllNFeEmissionCFF(int quantity)
        {
            var list = new List<NFeEmissionCFF>();
            // The CFF reads use the TBNDDSPACE tables, whose columns (DOCKEY, DOCXML, INSERTDATE)
            // differ from the Power BI tables and are mapped by the matching Fill*CFF methods.
            string sql = @"SELECT ID, JOBID, DOCKEY, DOCXML, RETXML, DOCTYPE, CLIENTID, CLIENTSECRET, INSERTDATE
                            FROM TBNDDSPACENFEEMISSION ORDER BY ID LIMIT @QUANTITY";
            foreach (DataRow row in Select(sql, quantity).Rows)
                list.Add(FillNFeEmissionCFF(row));
            return list;
        }

        public override List<NFeReceptionCFF> GetAllNFeReceptionCFF(int quantity)
        {
            var list = new List<NFeReceptionCFF>();
            string sql = @"SELECT ID, JOBID, DOCKEY, DOCXML, EVENTXML, DOCTYPE, CLIENTID, CLIENTSECRET, INSERTDATE
                            FROM TBNDDSPACENFERECEPTION ORDER BY ID LIMIT @QUANTITY";
            foreach (DataRow row in Select(sql, quantity).Rows)
                list.Add(FillNFeReceptionCFF(row));
            return list;
        }

        public override RequestReprocessPowerBI GetPendingReprocessPowerBI()
        {
            // Pending requests are those with SITUACAO 0. The inner join drops any request whose
            // JOBID has no row in TBNDDJOB, and KIND and POWERBICONFIG come from that job.
            string sql = @"SELECT REPROCESS.ID, REPROCESS.JOBID, REPROCESS.DATACRIACAO, REPROCESS.DATAINICIAL, REPROCESS.DATAFINAL, REPROCESS.SITUACAO, JOB.KIND, JOB.POWERBICONFIG
                            FROM TBREPROCESSPOWERBI REPROCESS
                            INNER JOIN TBNDDJOB JOB ON JOB.ID = REPROCESS.JOBID
                            WHERE REPROCESS.SITUACAO = 0 ORDER BY REPROCESS.ID LIMIT @QUANTITY";
            // A cap of 1 makes LIMIT read only the pending request with the lowest ID.
            DataTable table = Select(sql, 1);

            // null means there is no pending request.
            if (table.Rows.Count == 0)
                return null;

            DataRow row = table.Rows[0];
            // POWERBICONFIG holds the job's configuration as JSON and is deserialized into
            // PowerBIConfig. The other columns are converted one by one, with KIND and SITUACAO
            // narrowed to Int16.
            return new RequestReprocessPowerBI()
            {
                Id = Convert.ToInt64(row["ID"]),
                JobId = Convert.ToInt64(row["JOBID"]),
                DataCriacao = Convert.ToDateTime(row["DATACRIACAO"]),
                DataInicial = Convert.ToDateTime(row["DATAINICIAL"]),
                DataFinal = Convert.ToDateTime(row["DATAFINAL"]),
                TipoJob = Convert.ToInt16(row["KIND"]),
                PowerBIConfig = JsonConvert.DeserializeObject<PowerBIConfig>(Convert.ToString(row["POWERBICONFIG"])),
                Situacao = Convert.ToInt16(row["SITUACAO"])
            };
        }

        private DataTable Select(string sql, int quantity)
        {
            // The cap is bound with DbType Int32 under the name "QUANTITY". MySqlProvider adds the
            // "@" so that it fills the @QUANTITY placeholder. The statement runs on the inherited
            // dbConnection and dbTransaction, so the read takes part in the current transaction.
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            parameters.Add(dbProvider.CreateParameter("QUANTITY", quantity, ParameterDirection.Input, DbType.Int32));
            // Only the first table of the result set is used.
            return DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters).Tables[0];
        }
    }
}
