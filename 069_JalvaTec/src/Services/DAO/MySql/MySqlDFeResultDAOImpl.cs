/*
 * Reads and prunes DFe results and pending NFe manifestations on MariaDB. FindResults first reads
 * the taxpayer's rows from the NSU on. When the cached instance config has recap on and that page
 * is not full, it runs a second query for reprocess-flagged rows below the NSU. Both queries are
 * bound through CnpjNsuParameters, and the merged list is sorted by NSU.
 * FindNFeManifestationResults and RemoveDocumentsByLimitTime each run one statement of their own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Cache.DFeService;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.Services.Util;

namespace JalvaTec.Services.DAO.MySql
{
    /// <summary>
    /// MySQL (MariaDB) form of the DFe result DAO, in the pattern of the Informix queries with
    /// LIMIT in place of FIRST.
    /// </summary>
    public class MySqlDFeResultDAOImpl : AbstractDFeResultDAOImpl
    {
        /// <summary>
        /// Up to 300 results (50 with manual DFe) for the taxpayer from NSU on (only that NSU for
        /// an NSU or key consult), topped up with reprocess-flagged rows below NSU when recap is on; sorted by NSU.
        /// </summary>
        public override List<DFeResultVO> FindResults(string CNPJ, long NSU, DFeConsultTypeEnum consultType, bool utilizeManualDFe, params DFeReturnKindEnum[] returnKinds)
        {
            // For an NSU or access-key consult only the exact NSU matches; any other consult type
            // reads from the NSU upward.
            string nsuComparator = consultType == DFeConsultTypeEnum.NSU || consultType == DFeConsultTypeEnum.chNFe ? "=" : ">=";
            int allRows = !utilizeManualDFe ? 300 : 50;
            CNPJCPFAlfanumerico cnpj = HelperXml.GetParamsCNPJAlfa(CNPJ);
            // The numeric values of the return kinds are joined for the IN list, so two kinds
            // valued 1 and 3 give "1,3"; with no kinds the list is empty, and IN () is not valid
            // SQL.
            string kinds = string.Join(",", returnKinds.Select(x => x.GetHashCode()));

            string sql = string.Format("SELECT * FROM TBDFERESULT WHERE CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND NSU {1} {0}NSU AND DOCTYPE IN ({2}) ORDER BY NSU LIMIT {3}",
                dbProvider.DBParameterPrefix(), nsuComparator, kinds, allRows);
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, CnpjNsuParameters(cnpj, NSU));

            List<DFeResultVO> result = new List<DFeResultVO>();
            if (ds.Tables.Count > 0)
                foreach (DataRow row in ds.Tables[0].Rows)
                    result.Add(FillDFeResult(row, utilizeManualDFe));

            // The top-up runs only if the first read left room: with a 300-row cap and 120 rows
            // found, the second query asks for at most 180 more.
            if (DFeCacheManager.Instance.DFeInstance.InstanceConfigXml.DFeUseRecap && result.Count < allRows)
            {
                // The placeholders are ordered differently from the first query: {1} is the
                // remaining row count and {2} the kinds.
                sql = string.Format("SELECT * FROM TBDFERESULT WHERE CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND NSU < {0}NSU AND DOCTYPE IN ({2}) AND REPROCESS = 1 ORDER BY NSU LIMIT {1}",
                    dbProvider.DBParameterPrefix(), allRows - result.Count, kinds);
                ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, CnpjNsuParameters(cnpj, NSU));
                if (ds.Tables.Count > 0)
                    foreach (DataRow row in ds.Tables[0].Rows)
                        result.Add(FillDFeResult(row, false));
            }

            // Recap rows have lower NSUs but are appended last, so the merged list is sorted
            // again: 500, 501 followed by 10, 20 come back as 10, 20, 500, 501.
            return result.OrderBy(x => x.NSU).ToList();
        }

        /// <summary>
        /// Up to 100 pending knowledge, confirm, unknown and not-confirmed manifestations of the instance, oldest first.
        /// </summary>
        public override List<DFeManifestationResultVO> FindNFeManifestationResults(long instanceId)
        {
            int[] kinds = { DFeReturnKindEnum.NFeOperationKnowledgeEvent.GetHashCode(), DFeReturnKindEnum.NFeOperationConfirmEvent.GetHashCode(), DFeReturnKindEnum.NFeOperationUnknownEvent.GetHashCode(), DFeReturnKindEnum.NFeOperationNotConfirmedEvent.GetHashCode() };
            string prefix = dbProvider.DBParameterPrefix();
            // The kinds are written into the text as numbers, while the status and instance are
            // bound as parameters.
            string sql = "SELECT * FROM TBDFEMANIFESTATION WHERE KIND IN (" + string.Join(",", kinds) + ") AND STATUS = " + prefix + "STATUS AND INSTANCEID = " + prefix + "INSTANCEID ORDER BY DATE LIMIT 100";
            var parameters = new DataBaseParameters(dbProvider);
            parameters.Add("STATUS", DFeManifestationStatusEnum.Pending.GetHashCode());
            parameters.Add("INSTANCEID", instanceId);
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sql, parameters);

            List<DFeManifestationResultVO> result = new List<DFeManifestationResultVO>();
            if (ds.Tables.Count > 0)
                foreach (DataRow row in ds.Tables[0].Rows)
                    result.Add(FillDFeManifestationResult(row));
            return result;
        }

        /// <summary>
        /// Binds the CNPJ parts HelperXml produced; a missing part goes in as DBNull, which no "="
        /// comparison matches, so such a CNPJ finds no rows.
        /// </summary>
        private DataBaseParameters CnpjNsuParameters(CNPJCPFAlfanumerico cnpj, long nsu)
        {
            var parameters = new DataBaseParameters(dbProvider);
            parameters.Add("CNPJBASE", cnpj.CnpjBase.HasValue ? cnpj.CnpjBase.Value : (object)DBNull.Value);
            parameters.Add("CNPJORDEM", cnpj.CnpjOrdem.HasValue ? cnpj.CnpjOrdem.Value : (object)DBNull.Value);
            parameters.Add("CNPJDV", cnpj.CnpjDv.HasValue ? Convert.ToInt32(cnpj.CnpjDv.Value) : (object)DBNull.Value);
            parameters.Add("NSU", nsu);
            return parameters;
        }

        /// <summary>
        /// Deletes at most docQtd results older than limitDays and returns how many went (LIMIT where the
        /// shared form uses DELETE TOP).
        /// </summary>
        public override int RemoveDocumentsByLimitTime(int docQtd, int limitDays)
        {
            string sql = string.Format("DELETE FROM TBDFERESULT WHERE DATERESULT < {0}DATERESULT LIMIT {0}ROW_LIMIT", dbProvider.DBParameterPrefix());
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            // The cutoff is the local clock minus limitDays: with 30, rows dated before now minus
            // 30 days qualify, and LIMIT deletes no more than docQtd of them.
            parameters.Add("DATERESULT", DateTime.Now.AddDays(-limitDays));
            parameters.Add("ROW_LIMIT", docQtd);

            return DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sql, parameters, false);
        }
    }
}
