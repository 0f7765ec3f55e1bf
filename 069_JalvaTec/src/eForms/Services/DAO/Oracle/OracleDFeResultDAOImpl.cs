/*
 * Reads, inserts and purges DFe result and manifestation rows with Oracle SQL by overriding four
 * methods of AbstractDFeResultDAOImpl. Every statement runs through DataBaseHelper on the
 * inherited dbConnection and dbTransaction, so all calls share the transaction the caller opened.
 * FindResults pages result rows for one CNPJ by NSU and can top the page up with reprocess rows
 * from below that NSU. FindNFeManifestationResults locks pending manifestation rows, and
 * AddDFeManifestationResult writes new ones. CNPJ values are split by HelperXml.GetParamsCNPJAlfa
 * into base, order and check digit columns before binding.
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

namespace JalvaTec.eForms.Services.DAO.Oracle
{
    public class OracleDFeResultDAOImpl : AbstractDFeResultDAOImpl
    {
        /// <summary>
        /// Deletes at most docQtd result rows whose DATERESULT is earlier than limitDays days
        /// before now, and returns the affected count from ExecuteNonQuery. Example: docQtd 500 and
        /// limitDays 30 remove up to 500 rows dated more than 30 days back, so a larger backlog
        /// needs repeated calls.
        /// </summary>
        public override int RemoveDocumentsByLimitTime(int docQtd, int limitDays)
        {
            string strSQL = @"DELETE FROM TBDFERESULT WHERE DATERESULT < :DATERESULT AND ROWNUM <= :ROW_LIMIT";
            DataBaseParameters dataBaseParameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            // DateTime.Now is local time and keeps the time of day, so the cut-off follows the
            // server clock; limitDays 0 targets every row dated before this moment.
            var dateLimit = DateTime.Now.AddDays(-limitDays);
            dataBaseParameters.Add("DATERESULT", dateLimit);
            dataBaseParameters.Add("ROW_LIMIT", docQtd);

            int resultCount = DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, strSQL, dataBaseParameters, false);

            return resultCount;
        }

        /// <summary>
        /// Builds one page of results for a CNPJ, starting from or exactly at NSU and limited to
        /// the given return kinds, appends recap rows when configured, and returns the whole list
        /// sorted by NSU.
        /// </summary>
        public override List<DFeResultVO> FindResults(string CNPJ, long NSU, DFeConsultTypeEnum consultType, bool utilizeManualDFe, params DFeReturnKindEnum[] returnKinds)
        {
            // None and ultNSU consults page forward from NSU. Every other consult type asks for
            // that single NSU.
            string comparator = consultType == DFeConsultTypeEnum.None || consultType == DFeConsultTypeEnum.ultNSU ? ">=" : "=";
            // Page size is 300 rows normally and 50 when utilizeManualDFe is set; the recap query
            // later only fills the gap up to this same number.
            int docNumber = !utilizeManualDFe ? 300 : 50;

            // A CNPJ part without a value binds DBNull, and because SQL "= NULL" is never true, no
            // row matches in that case.
            CNPJCPFAlfanumerico cnpjAlpha = HelperXml.GetParamsCNPJAlfa(CNPJ);
            string strSql = "SELECT * FROM (SELECT * FROM TBDFERESULT WHERE CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND NSU {1} "
                            + "{0}NSU AND DOCTYPE IN ({2}) ORDER BY NSU) WHERE ROWNUM <= {3}";
            // Fills {0} with the provider's parameter prefix, {1} with the comparator, {2} with
            // the return kinds' hash codes written as literals and {3} with the page size. ROWNUM
            // is applied outside the ordered subquery, so the cap keeps the lowest NSUs: NSU 1000
            // with ultNSU reads rows from 1000 upward and keeps the first 300.
            strSql = String.Format(strSql, dbProvider.DBParameterPrefix(), comparator, string.Join(",", returnKinds.Select(x => x.GetHashCode()))
                   , docNumber);
            DataBaseParameters dataBaseParameters = new DataBaseParameters(dbProvider);
            dataBaseParameters.Add("CNPJBASE", cnpjAlpha.CnpjBase.HasValue ? cnpjAlpha.CnpjBase.Value : DBNull.Value);
            dataBaseParameters.Add("CNPJORDEM", cnpjAlpha.CnpjOrdem.HasValue ? cnpjAlpha.CnpjOrdem.Value : DBNull.Value);
            // The check digit is converted with Convert.ToInt32 before binding, while base and
            // order are bound as they are.
            dataBaseParameters.Add("CNPJDV", cnpjAlpha.CnpjDv.HasValue ? Convert.ToInt32(cnpjAlpha.CnpjDv.Value) : DBNull.Value);
            dataBaseParameters.Add("NSU", NSU);

            DataSet ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, strSql, dataBaseParameters);

            List<DFeResultVO> results = new List<DFeResultVO>();
            // An empty result leaves the list empty, which always falls short of the page size and
            // so qualifies for the recap step when recap is on.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    results.Add(FillDFeResult(row, utilizeManualDFe));
                }
            }

            #region Recupera docs de historico do recap caso necessario
            // The recap top-up runs only when the cached instance configuration enables
            // DFeUseRecap and the first page came back short. Example: page size 300 with 120 rows
            // found asks for at most 180 more.
            if (DFeCacheManager.Instance.DFeInstance.InstanceConfigXml.DFeUseRecap && results.Count < docNumber)
            {
                // Reads rows below NSU that are flagged REPROCESS = 1; the placeholders shift
                // here, with {1} holding the remaining count and {2} the kind list.
                strSql = "SELECT * FROM (SELECT * FROM TBDFERESULT WHERE CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND NSU < {0}NSU "
                        + @"AND DOCTYPE IN ({2}) AND REPROCESS = 1 ORDER BY NSU) WHERE ROWNUM <= {1}";
                strSql = String.Format(strSql, this.dbProvider.DBParameterPrefix(), (docNumber - results.Count), string.Join(",", returnKinds.Select(x => x.GetHashCode())));
                // A fresh parameter set is built for the second statement, holding the same values
                // as the first.
                dataBaseParameters = new DataBaseParameters(dbProvider);
                dataBaseParameters.Add("CNPJBASE", cnpjAlpha.CnpjBase.HasValue ? cnpjAlpha.CnpjBase.Value : DBNull.Value);
                dataBaseParameters.Add("CNPJORDEM", cnpjAlpha.CnpjOrdem.HasValue ? cnpjAlpha.CnpjOrdem.Value : DBNull.Value);
                dataBaseParameters.Add("CNPJDV", cnpjAlpha.CnpjDv.HasValue ? Convert.ToInt32(cnpjAlpha.CnpjDv.Value) : DBNull.Value);
                dataBaseParameters.Add("NSU", NSU);

                ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, strSql, dataBaseParameters);
                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Recap rows are always filled with utilizeManualDFe false, whatever the
                        // caller passed.
                        results.Add(FillDFeResult(row, false));
                    }
                }
            }
            #endregion
            // The sort merges both sets: recap rows have NSUs below the requested one, so they
            // come first, followed by the page in ascending NSU order.
            var list = results.OrderBy(x => x.NSU).ToList();

            return list;
        }

        /// <summary>
        /// Returns pending manifestation rows of the four NFe operation event kinds for one
        /// instance, at most 100 rows.
        /// </summary>
        public override List<DFeManifestationResultVO> FindNFeManifestationResults(long instanceId)
        {
            int[] kinds = { DFeReturnKindEnum.NFeOperationKnowledgeEvent.GetHashCode(),
                          DFeReturnKindEnum.NFeOperationConfirmEvent.GetHashCode(),
                          DFeReturnKindEnum.NFeOperationUnknownEvent.GetHashCode(),
                          DFeReturnKindEnum.NFeOperationNotConfirmedEvent.GetHashCode() };
            string prefix = dbProvider.DBParameterPrefix();
            // FOR UPDATE locks the rows it reads until the current transaction ends, so another
            // caller running the same query waits instead of reading the same pending rows.
            string strSql = "SELECT * FROM TBDFEMANIFESTATION WHERE KIND IN (" + string.Join(",", kinds) + ") AND STATUS = " + prefix + "STATUS "
                          + "AND INSTANCEID = " + prefix + "INSTANCEID AND ROWNUM <= 100 ORDER BY ID FOR UPDATE";
            DataBaseParameters dataBaseParameters = new DataBaseParameters(dbProvider);
            // Only Pending rows are selected; the kind list is inlined as literals, while status
            // and instance are bound.
            dataBaseParameters.Add("STATUS", DFeManifestationStatusEnum.Pending.GetHashCode());
            dataBaseParameters.Add("INSTANCEID", instanceId);
            DataSet ds = DataBaseHelper.ExecuteDataSet(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, strSql, dataBaseParameters);

            List<DFeManifestationResultVO> results = new List<DFeManifestationResultVO>();
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    results.Add(FillDFeManifestationResult(row));
                }
            }

            return results;
        }

        /// <summary>
        /// Inserts one manifestation row, taking MODEL and EMISSIONTYPE from the document key and
        /// the CNPJ columns from manifestation.Cnpj.
        /// </summary>
        public override void AddDFeManifestationResult(DFeManifestationResultVO manifestation)
        {
            string documentKey = manifestation.DocumentKey;
            // Only the model and emission type outputs of the key parser are kept; the discards
            // drop the rest.
            HelperXml.GetDocumentNumberFields(documentKey, out _, out string model, out _, out _, out string emissionType);
            CNPJCPFAlfanumerico cnpjAlpha = HelperXml.GetParamsCNPJAlfa(manifestation.Cnpj);
            // DATE is quoted because it is an Oracle reserved word used here as a column name.
            string command = $@"INSERT INTO TBDFEMANIFESTATION(KIND, ""DATE"", STATUS, DOCUMENTKEY, INSTANCEID, DOCUMENT, INTEGRATE,
                                                                        EMISSIONTYPE, MODEL, CNPJSTR, CNPJBASE, CNPJORDEM, CNPJDV)
	                                        VALUES({dbProvider.DBParameterPrefix()}KIND, {dbProvider.DBParameterPrefix()}DATEINSERT, {dbProvider.DBParameterPrefix()}STATUS, {dbProvider.DBParameterPrefix()}DOCUMENTKEY, {dbProvider.DBParameterPrefix()}INSTANCEID, {dbProvider.DBParameterPrefix()}DOCUMENT, {dbProvider.DBParameterPrefix()}INTEGRATE,
                                                  {dbProvider.DBParameterPrefix()}EMISSIONTYPE, {dbProvider.DBParameterPrefix()}MODEL, {dbProvider.DBParameterPrefix()}CNPJSTR, {dbProvider.DBParameterPrefix()}CNPJBASE, {dbProvider.DBParameterPrefix()}CNPJORDEM, {dbProvider.DBParameterPrefix()}CNPJDV)";

            DataBaseParameters dataBaseParameters = new DataBaseParameters(dbProvider);
            dataBaseParameters.Add("KIND", manifestation.Kind.GetHashCode());
            dataBaseParameters.Add("DATEINSERT", manifestation.Date);
            dataBaseParameters.Add("STATUS", manifestation.Status.GetHashCode());
            dataBaseParameters.Add("DOCUMENTKEY", manifestation.DocumentKey);
            // A missing InstanceId is stored as NULL.
            if (manifestation.InstanceId.HasValue)
                dataBaseParameters.Add("INSTANCEID", manifestation.InstanceId.Value);
            else
                dataBaseParameters.Add("INSTANCEID", DBNull.Value);
            dataBaseParameters.Add("DOCUMENT", manifestation.Document);
            dataBaseParameters.Add("INTEGRATE", manifestation.Integrate.GetHashCode());
            // A blank emission type or model stores 0; non-numeric text makes Convert.ToInt16
            // throw a FormatException before anything is written.
            dataBaseParameters.Add("EMISSIONTYPE", !string.IsNullOrWhiteSpace(emissionType) ? Convert.ToInt16(emissionType) : 0);
            dataBaseParameters.Add("MODEL", !string.IsNullOrWhiteSpace(model) ? Convert.ToInt16(model) : 0);
            // CNPJSTR stores NULL when the parser yields a blank string.
            dataBaseParameters.Add("CNPJSTR", !string.IsNullOrWhiteSpace(cnpjAlpha?.CnpjStr) ? cnpjAlpha.CnpjStr : DBNull.Value);
            dataBaseParameters.Add("CNPJBASE", cnpjAlpha.CnpjBase.HasValue ? cnpjAlpha.CnpjBase.Value : DBNull.Value);
            dataBaseParameters.Add("CNPJORDEM", cnpjAlpha.CnpjOrdem.HasValue ? cnpjAlpha.CnpjOrdem.Value : DBNull.Value);
            dataBaseParameters.Add("CNPJDV", cnpjAlpha.CnpjDv.HasValue ? Convert.ToInt32(cnpjAlpha.CnpjDv.Value) : DBNull.Value);

            // The affected-row count from ExecuteNonQuery is discarded.
            DataBaseHelper.ExecuteNonQuery(this.dbConnection, this.dbTransaction, System.Data.CommandType.Text, command, dataBaseParameters, false);
        }
    }
}
