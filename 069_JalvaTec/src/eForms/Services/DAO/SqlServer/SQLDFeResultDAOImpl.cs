/*
 * Reads and prunes TBDFERESULT and TBDFEMANIFESTATION rows on SQL Server. It builds T-SQL text
 * whose parameter names carry the provider's prefix and runs it through DataBaseHelper on the
 * inherited dbConnection and dbTransaction. Mapping rows to objects is left to the base class's
 * FillDFeResult and FillDFeManifestationResult. FindResults may run a second query and merges both
 * result sets by NSU, while the other two methods issue a single statement each.
 */
#region NAMESPACES

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.DAO.Core;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.Services.Util;

#endregion

namespace JalvaTec.eForms.Services.DAO.SqlServer
{
    public class SQLDFeResultDAOImpl : AbstractDFeResultDAOImpl
    {
        /// <summary>
        /// Deletes at most docQtd rows whose DATERESULT is older than limitDays days before the
        /// server's GETDATE(), with both numbers written into the SQL text, and returns how many
        /// were removed. Example: docQtd 1000 and limitDays 90 remove up to 1000 rows dated more
        /// than 90 days ago, and a result below 1000 means no older rows were left at that moment.
        /// </summary>
        public override int RemoveDocumentsByLimitTime(int docQtd, int limitDays)
        {
            string query = $@"
            DECLARE @deletedCount INT;
            DELETE TOP ({docQtd}) FROM TBDFERESULT WITH (ROWLOCK) 
            WHERE DATERESULT < DATEADD(day, -{limitDays}, GETDATE());
            SET @deletedCount = @@ROWCOUNT;
            SELECT @deletedCount;";

            // Add Prefix for parameter
            query = string.Format(query, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            DateTime dateResultMinLimit = DateTime.Now.AddDays(-limitDays);
            parameters.Add(dbProvider.CreateParameter("DATERESULT", dateResultMinLimit, ParameterDirection.Input, DbType.DateTime));

            // The batch ends with SELECT @deletedCount, so ExecuteScalar returns the @@ROWCOUNT of
            // the DELETE rather than no value.
            object result = DataBaseHelper.ExecuteScalar(this.dbConnection, this.dbTransaction, CommandType.Text, query, parameters);
            int deletedCount = Convert.ToInt32(result);

            return deletedCount;
        }

        /// <summary>
        /// Returns up to 300 results for a CNPJ, or 50 when utilizeManualDFe is set, ordered by
        /// NSU. returnKinds must hold at least one kind, because their numeric values are written
        /// straight into DOCTYPE IN (...).
        /// </summary>
        public override List<DFeResultVO> FindResults(string CNPJ, long NSU, DFeConsultTypeEnum consultType, bool utilizeManualDFe, params DFeReturnKindEnum[] returnKinds)
        {
            // ultNSU and None ask for everything from NSU onward, and any other consult type asks
            // for that exact NSU only.
            string sOperator = (consultType == DFeConsultTypeEnum.ultNSU
                                || consultType == DFeConsultTypeEnum.None) ? ">=" : "=";

            int iMaxDocQtd = !utilizeManualDFe ? 300 : 50;

            /* Create Parameters */
            JalvaTec.eForms.Services.Business.Processor.Core.CNPJCPFAlfanumerico docCnpjAlfaVO =
                  HelperXml.GetParamsCNPJAlfa(CNPJ);

            // It is used to check multiple document kinds
            string queryStr = "SELECT TOP {3} * FROM TBDFERESULT WITH(NOLOCK) WHERE CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND NSU {1} {0}NSU AND DOCTYPE IN ({2}) ORDER BY NSU";


            // Add Prefix for parameter
            queryStr = string.Format(queryStr,
                            dbProvider.DBParameterPrefix(),
                            sOperator,
                            String.Join(",", returnKinds.Select(x => x.GetHashCode())),
                            iMaxDocQtd);

            DataBaseParameters parameters = new DataBaseParameters(dbProvider);
            // Each CNPJ part without a value is bound as DBNull, and with SQL Server's default
            // ANSI_NULLS an equality against NULL matches no row.
            parameters.Add("CNPJBASE", docCnpjAlfaVO.CnpjBase.HasValue ? docCnpjAlfaVO.CnpjBase.Value : (object)DBNull.Value);
            parameters.Add("CNPJORDEM", docCnpjAlfaVO.CnpjOrdem.HasValue ? docCnpjAlfaVO.CnpjOrdem.Value : (object)DBNull.Value);
            parameters.Add("CNPJDV", docCnpjAlfaVO.CnpjDv.HasValue ? Convert.ToInt32(docCnpjAlfaVO.CnpjDv.Value) : (object)DBNull.Value);
            parameters.Add("NSU", NSU);

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, queryStr, parameters);

            List<DFeResultVO> tenFile = new List<DFeResultVO>();
            if (dsResult.Tables.Count > 0 && dsResult.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in dsResult.Tables[0].Rows)
                {
                    tenFile.Add(FillDFeResult(row, utilizeManualDFe));
                }
            }

            // When recap is on outside the central environment, rows flagged REPROCESS below the
            // requested NSU top the batch up to the limit, and a null instance or config counts as
            // recap off. Example: a limit of 300 with 120 rows found gives TOP 180 in the second
            // query.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient
                        && Cache.DFeService.DFeCacheManager.Instance.DFeInstance?.InstanceConfigXml?.DFeUseRecap == true
                        && tenFile.Count < iMaxDocQtd)
            {
                queryStr = @"SELECT TOP {1} * FROM TBDFERESULT WITH (NOLOCK)
                        WHERE CNPJBASE = {0}CNPJBASE
                          AND CNPJORDEM = {0}CNPJORDEM
                          AND CNPJDV = {0}CNPJDV
                          AND NSU < {0}NSU
                          AND DOCTYPE IN ({2})
                          AND REPROCESS = 1
                        ORDER BY NSU";


                // Add Prefix for parameter
                queryStr = string.Format(queryStr,
                                dbProvider.DBParameterPrefix(),
                                iMaxDocQtd - tenFile.Count,
                                String.Join(",", returnKinds.Select(x => x.GetHashCode())));

                DataBaseParameters parameters2 = new DataBaseParameters(dbProvider);
                parameters2.Add("CNPJBASE", docCnpjAlfaVO.CnpjBase.HasValue ? docCnpjAlfaVO.CnpjBase.Value : (object)DBNull.Value);
                parameters2.Add("CNPJORDEM", docCnpjAlfaVO.CnpjOrdem.HasValue ? docCnpjAlfaVO.CnpjOrdem.Value : (object)DBNull.Value);
                parameters2.Add("CNPJDV", docCnpjAlfaVO.CnpjDv.HasValue ? Convert.ToInt32(docCnpjAlfaVO.CnpjDv.Value) : (object)DBNull.Value);
                parameters2.Add("NSU", NSU);

                dsResult = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, queryStr, parameters2);

                if (dsResult.Tables.Count > 0 && dsResult.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in dsResult.Tables[0].Rows)
                    {
                        // Recap rows are always mapped with utilizeManualDFe false, whatever the
                        // caller passed.
                        tenFile.Add(FillDFeResult(row, false));
                    }
                }
            }

            // Sorting merges both queries, so recap rows, whose NSU is lower, come before the
            // first query's rows.
            var lst = tenFile.OrderBy(x => x.NSU).ToList();

            return lst;
        }

        /// <summary>
        /// Returns up to 100 pending manifestations of the four operation event kinds, oldest DATE
        /// first, and an instanceId of 0 means rows of every instance.
        /// </summary>
        public override List<DFeManifestationResultVO> FindNFeManifestationResults(long instanceId)
        {
            List<DFeManifestationResultVO> manifestationResult = new List<DFeManifestationResultVO>();

            string query = string.Empty;
            int[] awaitStatusDocKind = { (int)DFeReturnKindEnum.NFeOperationKnowledgeEvent,
                (int)DFeReturnKindEnum.NFeOperationConfirmEvent,
                (int)DFeReturnKindEnum.NFeOperationUnknownEvent,
                (int)DFeReturnKindEnum.NFeOperationNotConfirmedEvent };

            string dbParam = dbProvider.DBParameterPrefix();
            DataBaseParameters parameters = new DataBaseParameters(dbProvider);

            if (instanceId == 0)
                query = "SELECT TOP 100 * FROM TBDFEMANIFESTATION WITH(ROWLOCK) " +
                        "WHERE KIND IN (" + string.Join(",", awaitStatusDocKind) + ") " +
                        "AND STATUS = " + dbParam + "STATUS " +
                        "ORDER BY DATE";
            else
            {
                query = "SELECT TOP 100 * FROM TBDFEMANIFESTATION WITH(ROWLOCK) " +
                        "WHERE KIND IN (" + string.Join(",", awaitStatusDocKind) + ") " +
                        "AND STATUS = " + dbParam + "STATUS " +
                        "AND INSTANCEID = " + dbParam + "INSTANCEID " +
                        "ORDER BY DATE";

                parameters.Add("INSTANCEID", instanceId);
            }

            // STATUS is bound in both branches because both query texts reference it.
            parameters.Add("STATUS", (int)DFeManifestationStatusEnum.Pending);

            DataSet dsResult = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, CommandType.Text, query, parameters);
            // When there is no table or no row, the list comes back empty, not null.
            if (dsResult.Tables.Count > 0 && dsResult.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in dsResult.Tables[0].Rows)
                {
                    manifestationResult.Add(FillDFeManifestationResult(row));
                }
            }

            return manifestationResult;
        }
    }
}
