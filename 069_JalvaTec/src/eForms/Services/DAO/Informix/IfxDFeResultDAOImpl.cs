/*
 * Reads and prunes Informix DFe result rows and reads pending manifestations, running every
 * statement on the base class's dbConnection and dbTransaction. RemoveDocumentsByLimitTime finds
 * IDs older than a day limit, caps how many it keeps and deletes them in batches. FindResults
 * filters TBDFERESULT by the split parts of a CNPJ, an NSU bound and a list of DOCTYPE codes, and
 * limits rows with SELECT FIRST. It can top the list up with older rows marked for reprocessing,
 * then sorts everything by NSU. Rows become value objects through the base class's fill methods.
 */
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Cache.DFeService;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace JalvaTec.eForms.Services.DAO.Informix
{
    public class IfxDFeResultDAOImpl : AbstractDFeResultDAOImpl
    {
        /// <summary>
        /// Returns the number of rows deleted, or 0 when no row is older than limitDays days before
        /// the local current time.
        /// </summary>
        public override int RemoveDocumentsByLimitTime(int docQtd, int limitDays)
        {
            List<long> documentsIds = new List<long>();
            DateTime dtConsult = DateTime.Now;

            dtConsult = dtConsult.AddDays(-limitDays);
            // The cutoff is written into the SQL as a quoted literal in year-month-day 24-hour
            // form. For example, limitDays 30 gives a cutoff exactly 30 days before now, down to
            // the second.
            string dtString = dtConsult.ToString("yyyy-MM-dd HH:mm:ss");
            string sqlSelect = $"SELECT ID FROM TBDFERESULT WHERE DATERESULT < '{dtString}'";
            DataSet dsResult = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, sqlSelect);
            if (dsResult.Tables.Count > 0 && dsResult.Tables[0].Rows.Count > 0)
            {
                int i = 0;
                // Keeps IDs in the order the rows come back and stops once docQtd of them are
                // collected; the SELECT itself has no row limit.
                foreach (DataRow row in dsResult.Tables[0].Rows)
                {
                    documentsIds.Add(Convert.ToInt64(row["ID"]));

                    i++;
                    if (i >= docQtd)
                        break;
                }                
            }

            if (!documentsIds.Any())
                return 0;

            int result = 0;
            // Deletes in chunks of 1000 IDs written inline into IN lists. For example, 2500 IDs
            // give three statements of 1000, 1000 and 500 rows, and their counts are summed.
            for (int i = 0; i < documentsIds.Count; i += 1000)
            {
                List<long> idsExcluir = documentsIds.Skip(i).Take(1000).ToList();
                string idsExcluirString = string.Join(",", idsExcluir);
                string sqlDelete = $"DELETE FROM TBDFERESULT WHERE ID IN ({idsExcluirString})";
                result += DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, sqlDelete, false);
            }

            return result;
        }

        /// <summary>
        /// The total never exceeds allRows, because the recap query asks only for the shortfall
        /// left by the first query.
        /// </summary>
        public override List<DFeResultVO> FindResults(string CNPJ, long NSU, DFeConsultTypeEnum consultType, bool utilizeManualDFe, params DFeReturnKindEnum[] returnKinds)
        {
            string nsuComparator;
            // NSU and chNFe fetch only that exact NSU. Every other consult type fetches it and
            // all the NSUs that follow.
            switch (consultType)
            {
                case DFeConsultTypeEnum.NSU:
                case DFeConsultTypeEnum.chNFe:
                    nsuComparator = "=";
                    break;
                default:
                    nsuComparator = ">=";
                    break;
            }

            //QUANTIDADE DE REGISTROS A RETORNAR DO SELECT
            int allRows = !utilizeManualDFe ? 300 : 50;

            // The CNPJ text is split into base, order and check-digit parts. Any part without a
            // value is bound as DBNull, and the check digit is converted to Int32 first.
            CNPJCPFAlfanumerico cnpj = HelperXml.GetParamsCNPJAlfa(CNPJ);

            string sql = "SELECT FIRST {3} * FROM TBDFERESULT WHERE CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND NSU {1} {0}NSU AND DOCTYPE IN ({2}) ORDER BY NSU";

            // {0} is the parameter prefix, {1} is the comparator, {2} is the list of DOCTYPE codes
            // taken from each enum's underlying value through GetHashCode, and {3} is the FIRST
            // row limit.
            sql = string.Format(sql, dbProvider.DBParameterPrefix(), nsuComparator, string.Join(",", returnKinds.Select(x => x.GetHashCode())), allRows);

            var Parameters = new DataBaseParameters(dbProvider);
            Parameters.Add("CNPJBASE", cnpj.CnpjBase.HasValue ? cnpj.CnpjBase.Value : (object)DBNull.Value);
            Parameters.Add("CNPJORDEM", cnpj.CnpjOrdem.HasValue ? cnpj.CnpjOrdem.Value : (object)DBNull.Value);
            Parameters.Add("CNPJDV", cnpj.CnpjDv.HasValue ? Convert.ToInt32(cnpj.CnpjDv.Value) : (object)DBNull.Value);
            Parameters.Add("NSU", NSU);

            DataSet ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, Parameters);

            List<DFeResultVO> result = new List<DFeResultVO>();
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    result.Add(FillDFeResult(row, utilizeManualDFe));
                }
            }
            // Recap runs only when the instance configuration enables DFeUseRecap and the first
            // query came back short. For example, with a limit of 300 and 120 rows returned, it
            // asks for FIRST 180.
            if(DFeCacheManager.Instance.DFeInstance.InstanceConfigXml.DFeUseRecap && result.Count < allRows)
            {
                // Picks rows with an NSU below the requested one and REPROCESS = 1. Its
                // placeholders differ from the first query: {1} is the row count and {2} is the
                // DOCTYPE list.
                sql = "SELECT FIRST {1} * FROM TBDFERESULT WHERE CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND NSU < {0}NSU AND DOCTYPE IN ({2}) AND REPROCESS = 1 ORDER BY NSU";

                sql = string.Format(sql, dbProvider.DBParameterPrefix(), allRows - result.Count, string.Join(",", returnKinds.Select(x => x.GetHashCode())));

                var Parameters2 = new DataBaseParameters(dbProvider);
                Parameters2.Add("CNPJBASE", cnpj.CnpjBase.HasValue ? cnpj.CnpjBase.Value : (object)DBNull.Value);
                Parameters2.Add("CNPJORDEM", cnpj.CnpjOrdem.HasValue ? cnpj.CnpjOrdem.Value : (object)DBNull.Value);
                Parameters2.Add("CNPJDV", cnpj.CnpjDv.HasValue ? Convert.ToInt32(cnpj.CnpjDv.Value) : (object)DBNull.Value);
                Parameters2.Add("NSU", NSU);

                ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, Parameters2);

                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        //Criado false no Parâmetro de manualDFe para ele não vir manual e ficar fora da ordenação, deixando essas como prioridade
                        result.Add(FillDFeResult(row, false));
                    }
                }
            }

            // Sorting merges the two sets, so recap rows, which all have lower NSUs, come before
            // the rows from the first query.
            return result.OrderBy(x => x.NSU).ToList();
        }

        /// <summary>
        /// Returns up to 100 pending knowledge, confirm, unknown and not-confirmed manifestations for the instance,
        /// oldest DATE first.
        /// </summary>
        public override List<DFeManifestationResultVO> FindNFeManifestationResults(long instanceId)
        {
            int[] manifestationsKinds = new int[] { DFeReturnKindEnum.NFeOperationKnowledgeEvent.GetHashCode(), DFeReturnKindEnum.NFeOperationConfirmEvent.GetHashCode(), DFeReturnKindEnum.NFeOperationUnknownEvent.GetHashCode(), DFeReturnKindEnum.NFeOperationNotConfirmedEvent.GetHashCode() };
            string paramPrefix = dbProvider.DBParameterPrefix();
            // Kind codes are written inline from the enum values, while status and instance are
            // bound as parameters.
            string sql = @"SELECT FIRST 100 * FROM TBDFEMANIFESTATION WHERE KIND IN (" + string.Join(",", manifestationsKinds) + ") AND STATUS = " + paramPrefix + "STATUS AND INSTANCEID = " + paramPrefix + "INSTANCEID ORDER BY DATE";
            var Parameters = new DataBaseParameters(dbProvider);
            Parameters.Add("STATUS", DFeManifestationStatusEnum.Pending.GetHashCode());
            Parameters.Add("INSTANCEID", instanceId);
            DataSet ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, sql, Parameters);
            List<DFeManifestationResultVO> result = new List<DFeManifestationResultVO>();
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    result.Add(FillDFeManifestationResult(row));
                }
            }
            return result;
        }
    }
}
