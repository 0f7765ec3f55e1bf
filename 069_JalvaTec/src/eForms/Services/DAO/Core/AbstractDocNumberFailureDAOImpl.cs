/*
 * Keeps records of gaps and failures in document numbering, along with one configuration row per
 * CNPJ and serie. These live in TBDOCNUMBERFAILURE and TBDOCNUMBERFAILURECONFIG, and new failures
 * are found by reading TBSTATISTICS. Before every write or lookup, the CNPJ text is split by
 * HelperXml.GetParamsCNPJAlfa into CNPJSTR, CNPJBASE, CNPJORDEM and CNPJDV, and rows are matched
 * on the three numeric parts plus SERIE. GetAllDocNumberFailures reads statistics rows newer than
 * a configuration's LastStatisticsId and adds the number ranges that GetDocsNotOnDatabase finds
 * missing. SQL text carries {0} placeholders that are replaced by the provider's parameter prefix,
 * and every command runs on the inherited dbConnection and dbTransaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.DocNumberFailure;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.eForms.VO.DocNumberFailure;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Provider;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.eForms.Services.DAO.Core
{
    /// <summary>
    /// Subclasses supply the two statistics-id lookups and may override FindAllDocNumberFailure,
    /// reusing the protected helpers MountWhereClause, CreateCNPJFilterWhere, SortingCommand and
    /// FillFailureVO to build their own queries.
    /// </summary>
    public abstract class AbstractDocNumberFailureDAOImpl : AbstractDAOImpl, IDocNumberFailureDAO
    {
        public abstract long GetLastStatisticIdForCnpjSerie(string cnpj, short serie);

        public abstract long GetInitialStatisticsIdByDate(DateTime startDate, string cnpj, short serie);

        /// <summary>
        /// Inserts one configuration row. The column list has no ID, so the caller's config.Id is
        /// not written here. The CNPJ is left-padded with zeros to 14 characters before it is
        /// split, so "123" becomes "00000000000123".
        /// </summary>
        public void AddConfig(DocNumberFailureConfigVO config)
        {
            // A null config.CNPJ throws here, because PadLeft is called directly on it.
            var cnpj = config.CNPJ.PadLeft(14, '0');
            CNPJCPFAlfanumerico saveCnpj = HelperXml.GetParamsCNPJAlfa(cnpj);
            
            string SQLInsert = @"INSERT INTO TBDOCNUMBERFAILURECONFIG (SERIE, LASTSTATISTICSID,
                                                                  CNPJSTR, CNPJBASE, CNPJORDEM, CNPJDV) 
                            VALUES ({0}SERIE, {0}LASTSTATISTICSID,
                                    {0}CNPJSTR, {0}CNPJBASE, {0}CNPJORDEM, {0}CNPJDV)";

            // Replaces each {0} with the provider's prefix. For a prefix "@", "{0}SERIE" becomes
            // "@SERIE", which matches the parameter names added below.
            SQLInsert = string.Format(SQLInsert, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(dbProvider);
            parameters.Add("SERIE", config.Serie);
            parameters.Add("LASTSTATISTICSID", config.LastStatisticsId);
            // Only this line guards saveCnpj with ?.; the next three lines dereference it
            // directly, so GetParamsCNPJAlfa must return an object here. Any part that is missing
            // or blank is stored as DBNull.
            parameters.Add("CNPJSTR", !string.IsNullOrWhiteSpace(saveCnpj?.CnpjStr) ? (object)saveCnpj.CnpjStr : DBNull.Value);
            parameters.Add("CNPJBASE", saveCnpj.CnpjBase.HasValue ? (object)saveCnpj.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM", saveCnpj.CnpjOrdem.HasValue ? (object)saveCnpj.CnpjOrdem.Value : DBNull.Value);
            // CnpjDv is stored as an Int32 whatever its own type is. GetConfig, DeleteFailure and
            // the other lookups convert it the same way, so the values compare equal.
            parameters.Add("CNPJDV", saveCnpj.CnpjDv.HasValue ? (object)Convert.ToInt32(saveCnpj.CnpjDv.Value) : DBNull.Value);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, SQLInsert, parameters, false);
        }

        /// <summary>
        /// Inserts one failure row. The CNPJ, model and emission type come from the VO when a CNPJ
        /// is given, and are otherwise parsed from the document key.
        /// </summary>
        public void AddFailure(DocNumberFailureVO failure)
        {
            //se não tiver informado o CNPJ, vai ter carregar a partir da chave.
            var documentKey = failure.DocumentKey;
            string cnpj = null;
            string model = null;
            string emissionType = null;
            CNPJCPFAlfanumerico saveCnpj = null;

            // With no CNPJ on the failure, GetDocumentNumberFields reads cnpj, model and
            // emissionType out of documentKey and throws away two other outputs. The cnpj from
            // this branch is not padded the way the else branch pads it.
            if (string.IsNullOrWhiteSpace(failure.CNPJ))
            {
                HelperXml.GetDocumentNumberFields(documentKey, out cnpj, out model, out _, out _, out emissionType);
                saveCnpj = HelperXml.GetParamsCNPJAlfa(cnpj);
            }
            else
            {
                cnpj = failure.CNPJ.PadLeft(14, '0');
                // Zero or negative values leave model and emissionType null. For the nullable
                // EmissionType, a null value also fails the > 0 test, so .Value is only read when
                // a value is present.
                model = failure.Model > 0 ? failure.Model.ToString() : null;
                emissionType = failure.EmissionType > 0 ? failure.EmissionType.Value.ToString() : null;
                saveCnpj = HelperXml.GetParamsCNPJAlfa(cnpj);
            }

            string SQLInsert = @"INSERT INTO TBDOCNUMBERFAILURE (SERIE, VERIFYDATE, DOCUMENTNUMBER, DOCUMENTKEY, EMISSIONDATE, EMISSIONTYPE, CSTAT, REJECTIONREASON, STATISTICSID, MODEL, STATUS,
                                                              CNPJSTR, CNPJBASE, CNPJORDEM, CNPJDV) 
                            VALUES ({0}SERIE, {0}VERIFYDATE, {0}DOCUMENTNUMBER, {0}DOCUMENTKEY, {0}EMISSIONDATE, {0}EMISSIONTYPE, {0}CSTAT, {0}REJECTIONREASON, {0}STATISTICSID, {0}MODEL, {0}STATUS,
                                     {0}CNPJSTR, {0}CNPJBASE, {0}CNPJORDEM, {0}CNPJDV)";

            SQLInsert = string.Format(SQLInsert, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters(dbProvider);
            parameters.Add("SERIE", failure.Serie);
            parameters.Add("VERIFYDATE", failure.VerifyDate);
            parameters.Add("DOCUMENTNUMBER", failure.DocumentNumber);
            parameters.Add("DOCUMENTKEY", failure.DocumentKey);
            parameters.Add("EMISSIONDATE", failure.EmissionDate);
            // A parsed or copied emission type is written as an Int32, so an EmissionType of 1
            // becomes "1" and then 1. When none was found, the raw failure.EmissionType is passed
            // through unchanged.
            parameters.Add("EMISSIONTYPE", !string.IsNullOrEmpty(emissionType) ? (object)Convert.ToInt32(emissionType) : failure.EmissionType);
            parameters.Add("CSTAT", failure.cStat);
            parameters.Add("REJECTIONREASON", failure.RejectionReason);
            parameters.Add("STATISTICSID", failure.StatisticIdNullable);
            // Same rule as the emission type, stored as Int16. With no usable model, failure.Model
            // goes in as it is, which includes the -1 that FillFailureVO uses for a missing MODEL.
            parameters.Add("MODEL", !string.IsNullOrEmpty(model) ? (object)Convert.ToInt16(model) : failure.Model);
            // The enum is stored through GetHashCode. FillFailureVO reads it back with
            // Convert.ToInt16 and a cast to DocNumberFailureStatusEnum, so both directions have to
            // agree on the number.
            parameters.Add("STATUS", failure.Status.GetHashCode());
            parameters.Add("CNPJSTR", !string.IsNullOrWhiteSpace(saveCnpj?.CnpjStr) ? (object)saveCnpj.CnpjStr : DBNull.Value);
            parameters.Add("CNPJBASE", saveCnpj.CnpjBase.HasValue ? (object)saveCnpj.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM", saveCnpj.CnpjOrdem.HasValue ? (object)saveCnpj.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDV", saveCnpj.CnpjDv.HasValue ? (object)Convert.ToInt32(saveCnpj.CnpjDv.Value) : DBNull.Value);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, SQLInsert, parameters, false);
        }

        /// <summary>
        /// Updates the configuration row whose ID equals config.Id. Every column except ID is
        /// rewritten, and an ID that matches nothing updates no rows without raising an error here.
        /// </summary>
        public void UpdateConfig(DocNumberFailureConfigVO config)
        {
            // Unlike AddConfig, config.CNPJ is not padded before it is split. A short CNPJ
            // therefore reaches GetParamsCNPJAlfa in a different form than it had on insert.
            var saveCnpj = HelperXml.GetParamsCNPJAlfa(config.CNPJ);
            var parameterPrefix = dbProvider.DBParameterPrefix();

            string SQLSave = @"UPDATE TBDOCNUMBERFAILURECONFIG SET SERIE = " + parameterPrefix + @"SERIE, LASTSTATISTICSID = " + parameterPrefix + @"LASTSTATISTICSID, 
                                CNPJSTR = " + parameterPrefix + @"CNPJSTR, CNPJBASE = " + parameterPrefix + @"CNPJBASE, CNPJORDEM = " + parameterPrefix + @"CNPJORDEM, CNPJDV = " + parameterPrefix + @"CNPJDV
                            WHERE ID = " + parameterPrefix + @"ID";

            var parameters = new DataBaseParameters(dbProvider);
            parameters.Add("SERIE", config.Serie);
            parameters.Add("LASTSTATISTICSID", config.LastStatisticsId);
            parameters.Add("CNPJSTR", !string.IsNullOrWhiteSpace(saveCnpj?.CnpjStr) ? (object)saveCnpj.CnpjStr : DBNull.Value);
            parameters.Add("CNPJBASE", saveCnpj.CnpjBase.HasValue ? (object)saveCnpj.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM", saveCnpj.CnpjOrdem.HasValue ? (object)saveCnpj.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDV", saveCnpj.CnpjDv.HasValue ? (object)Convert.ToInt32(saveCnpj.CnpjDv.Value) : DBNull.Value);
            parameters.Add("ID", config.Id);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, SQLSave, parameters, false);
        }

        /// <summary>
        /// Deletes failure rows by CNPJ parts, serie and number across every MODEL. Nothing is
        /// deleted when nothing matches.
        /// </summary>
        public void DeleteFailure(string cnpj, short serie, int number)
        {
            var deleteCnpj = HelperXml.GetParamsCNPJAlfa(cnpj);
            var parameterPrefix = dbProvider.DBParameterPrefix();

            string SQLDelete = @"DELETE FROM TBDOCNUMBERFAILURE WHERE CNPJBASE = " + parameterPrefix + @"CNPJBASE AND CNPJORDEM = " + parameterPrefix + @"CNPJORDEM AND CNPJDV = " + parameterPrefix + @"CNPJDV AND SERIE = " + parameterPrefix + @"SERIE AND DOCUMENTNUMBER = " + parameterPrefix + @"DOCUMENTNUMBER";

            var parameters = new DataBaseParameters(dbProvider);
            // A missing part becomes DBNull. In SQL, "CNPJBASE = NULL" is never true, so a CNPJ
            // that cannot be split matches and deletes no rows.
            parameters.Add("CNPJBASE", deleteCnpj.CnpjBase.HasValue ? (object)deleteCnpj.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM", deleteCnpj.CnpjOrdem.HasValue ? (object)deleteCnpj.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDV", deleteCnpj.CnpjDv.HasValue ? (object)Convert.ToInt32(deleteCnpj.CnpjDv.Value) : DBNull.Value);
            parameters.Add("SERIE", serie);
            parameters.Add("DOCUMENTNUMBER", number);
            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, SQLDelete, parameters, false);
        }

        /// <summary>
        /// Counts every configuration row, for any CNPJ or serie, and returns true as soon as at
        /// least one exists.
        /// </summary>
        public bool ExistConfig()
        {
            string CheckExistConfig = @"SELECT COUNT(ID) FROM TBDOCNUMBERFAILURECONFIG";

            int resCount = Convert.ToInt32(DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, CheckExistConfig));

            return resCount > 0;
        }

        /// <summary>
        /// Removes every configuration row with no filter. It runs in the current transaction, so a
        /// rollback restores the rows.
        /// </summary>
        public void DeleteAllConfig()
        {
            string SQLDeleteConfigs = "DELETE FROM TBDOCNUMBERFAILURECONFIG";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, SQLDeleteConfigs);
        }

        /// <summary>
        /// Removes every failure row with no filter. The variable name is reused from
        /// DeleteAllConfig, but the table here is TBDOCNUMBERFAILURE.
        /// </summary>
        public void DeleteAllProcessRegisters()
        {
            string SQLDeleteConfigs = "DELETE FROM TBDOCNUMBERFAILURE";

            DataBaseHelper.ExecuteNonQuery(dbConnection, dbTransaction, CommandType.Text, SQLDeleteConfigs);
        }
        
        /// <summary>
        /// filter is appended as raw SQL right after WHERE, so the caller must pass a complete
        /// condition. An empty string leaves the statement ending in "WHERE" and the database
        /// rejects it.
        /// </summary>
        public List<string> GetCnpjList(string filter)
        {
            string SQLFilter = @"SELECT DISTINCT CNPJSTR FROM TBDOCNUMBERFAILURE WHERE " + filter;
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, SQLFilter);
            
            var list = new List<string>();
            if (ds.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Each distinct CNPJSTR is padded to 14 characters. Two stored values that
                    // differ only by leading zeros therefore show up as equal strings in the list.
                    list.Add(ds.Tables[0].Rows[i][0].ToString().PadLeft(14, '0'));
                }
            }

            return list;
        }
        
        /// <summary>
        /// Counts failures that match the filter, using the same WHERE text and parameters that
        /// MountWhereClause builds for subclass listing queries. A null scalar result counts as 0.
        /// </summary>
        public int CountAllDocNumberFailure(DocNumberFailureFilterVO filter)
        {
            // This parameter collection is built with DatabaseContext.Instance.Provider, not
            // dbProvider. MountWhereClause then fills it with parameters created by dbProvider.
            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);

            string SQLFilter = @"SELECT COUNT(ID) FROM TBDOCNUMBERFAILURE";

            string SQLWhere = MountWhereClause(filter, parameters);

            SQLFilter = SQLFilter + " " + SQLWhere;

            // Formatting has to happen after the WHERE clause is appended, because
            // MountWhereClause returns fragments that still contain {0} placeholders.
            SQLFilter = string.Format(SQLFilter, dbProvider.DBParameterPrefix());

            object obj = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, SQLFilter, parameters);
            return obj != null ? Convert.ToInt32(obj) : 0;
        }

        /// <summary>
        /// The base version throws NotImplementedException. Callers get a list only from subclasses
        /// that override it.
        /// </summary>
        public virtual List<DocNumberFailureVO> FindAllDocNumberFailure(DocNumberFailureFilterVO filter)
        {
            throw new NotImplementedException("Método não implementado.");
        }

        /// <summary>
        /// Builds a WHERE clause with {0} placeholders and, as a side effect, adds the matching
        /// parameters to the collection passed in. The caller must run string.Format on the final
        /// SQL.
        /// </summary>
        protected string MountWhereClause(DocNumberFailureFilterVO filter, DataBaseParameters parameters)
        {
            // Document ids win over every other filter: for ids {3, 7} the result is just "WHERE
            // ID IN (3,7)", and no parameters are added.
            if (filter.DocumentIds?.Length > 0)
            {
                return $"WHERE ID IN ({string.Join(",", filter.DocumentIds)})";
            }

            List<string> listWhere = new List<string>();

            // Through CreateCNPJFilterWhere, the CNPJ filter compares only CNPJBASE. Every row
            // sharing that base matches, whatever its ordem or DV.
            if (!string.IsNullOrEmpty(filter.CNPJ))
            {
                listWhere.Add(CreateCNPJFilterWhere(filter.CNPJ, parameters));
            }

            if (filter.DocumentStatus != DocNumberFailureStatusEnum.All)
            {
                parameters.Add(dbProvider.CreateParameter("STATUS", filter.DocumentStatus.GetHashCode(), ParameterDirection.Input, DbType.Int16));
                listWhere.Add("STATUS = {0}STATUS");
            }

            // The number range is applied only when both bounds are above -1, and both ends are
            // inclusive. Start 10 and end 20 match numbers 10 through 20; if only one bound is
            // set, numbers are not filtered.
            if (filter.DocumentNumberStart > -1 && filter.DocumentNumberEnd > -1)
            {
                parameters.Add(dbProvider.CreateParameter("DOCUMENTNUMBERSTART", filter.DocumentNumberStart, ParameterDirection.Input, DbType.Int32));
                parameters.Add(dbProvider.CreateParameter("DOCUMENTNUMBEREND", filter.DocumentNumberEnd, ParameterDirection.Input, DbType.Int32));
                listWhere.Add("(DOCUMENTNUMBER >= {0}DOCUMENTNUMBERSTART AND DOCUMENTNUMBER <= {0}DOCUMENTNUMBEREND)");
            }
            
            // -1 means "any serie", so serie 0 is still a real filter.
            if (filter.Serie > -1)
            {
                parameters.Add(dbProvider.CreateParameter("SERIE", filter.Serie, ParameterDirection.Input, DbType.Int16));
                listWhere.Add("SERIE = {0}SERIE");
            }

            // The VERIFYDATE range is added on every call, with both ends inclusive. Every clause
            // built after the ids check therefore contains at least this condition.
            parameters.Add(dbProvider.CreateParameter("STARTDATE", filter.StartDate, ParameterDirection.Input, DbType.DateTime));
            parameters.Add(dbProvider.CreateParameter("ENDDATE", filter.EndDate, ParameterDirection.Input, DbType.DateTime));
            listWhere.Add("(VERIFYDATE >= {0}STARTDATE AND VERIFYDATE <= {0}ENDDATE)");

            if (filter.DisableRejectedDocuments)
            {
                // A fixed literal with no parameter. It sits next to any STATUS = filter added
                // above, so a DocumentStatus whose value is 5 combined with this flag matches no
                // rows.
                listWhere.Add("STATUS <> 5");
            }

            if (listWhere.Count > 0)
                return "WHERE " + string.Join(" AND ", listWhere);
            else
                return string.Empty;
        }

        /// <summary>
        /// Returns an empty string and adds no parameter for an empty cnpj. Otherwise it adds a
        /// CNPJBASE parameter typed Int64 and returns the fragment with its {0} placeholder.
        /// </summary>
        protected string CreateCNPJFilterWhere(string cnpj, DataBaseParameters parameters)
        {
            if (string.IsNullOrEmpty(cnpj))
                return string.Empty;

            var findCnpj = HelperXml.GetParamsCNPJAlfa(cnpj);

            parameters.Add(dbProvider.CreateParameter("CNPJBASE", findCnpj.CnpjBase.HasValue ? (object)findCnpj.CnpjBase.Value : DBNull.Value, ParameterDirection.Input, DbType.Int64));

            string SQLSelect = @"CNPJBASE = {0}CNPJBASE";

            return SQLSelect;
        }

        /// <summary>
        /// Joins each key and value exactly as given. {"SERIE":"ASC","DOCUMENTNUMBER":"DESC"} gives
        /// "ORDER BY SERIE ASC,DOCUMENTNUMBER DESC", in the order the dictionary enumerates. A null
        /// or empty dictionary falls back to newest VERIFYDATE first.
        /// </summary>
        protected string SortingCommand(Dictionary<string, string> listSorting)
        {
            if (listSorting != null && listSorting.Count > 0)
            {
                List<string> ListOrder = new List<string>();
                foreach (KeyValuePair<string, string> pair in listSorting)
                {
                    ListOrder.Add(pair.Key + " " + pair.Value);
                }

                return "ORDER BY " + String.Join(",", ListOrder);
            }
            else
                return "ORDER BY VERIFYDATE DESC";
        }
        
        /// <summary>
        /// Loads the configuration for a CNPJ and serie, using the first row if several match. When
        /// none exists it returns a new, empty DocNumberFailureConfigVO rather than null, so
        /// callers have to check its fields to tell the two cases apart.
        /// </summary>
        public DocNumberFailureConfigVO GetConfig(string cnpj, short serie)
        {
            var getCnpj = HelperXml.GetParamsCNPJAlfa(cnpj);
            var parameterPrefix = dbProvider.DBParameterPrefix();

            string SQLSelect = @"SELECT ID, CNPJSTR, SERIE, LASTSTATISTICSID FROM TBDOCNUMBERFAILURECONFIG WHERE CNPJBASE = " + parameterPrefix + @"CNPJBASE AND CNPJORDEM = " + parameterPrefix + @"CNPJORDEM AND CNPJDV = " + parameterPrefix + @"CNPJDV AND SERIE = " + parameterPrefix + @"SERIE";

            var parameters = new DataBaseParameters();
            parameters.Add("CNPJBASE", getCnpj.CnpjBase.HasValue ? (object)getCnpj.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM", getCnpj.CnpjOrdem.HasValue ? (object)getCnpj.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDV", getCnpj.CnpjDv.HasValue ? (object)Convert.ToInt32(getCnpj.CnpjDv.Value) : DBNull.Value);
            // The short serie is sent as DbType.Int32 through CreateParameter, while the CNPJ
            // parts are added by name and value only.
            parameters.Add(dbProvider.CreateParameter("SERIE", serie, ParameterDirection.Input, DbType.Int32));
            
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, SQLSelect, parameters);

            if (ds.Tables[0].Rows.Count > 0)
            {
                return FillFailureConfigVO(ds.Tables[0].Rows[0]);
            }

            return new DocNumberFailureConfigVO();
        }
        
        /// <summary>
        /// Returns every configuration row, in no set order. An empty table gives an empty list.
        /// </summary>
        public List<DocNumberFailureConfigVO> GetAllConfigs()
        {
            var parameterPrefix = dbProvider.DBParameterPrefix();

            string SQLSelect = @"SELECT ID, CNPJSTR, SERIE, LASTSTATISTICSID FROM TBDOCNUMBERFAILURECONFIG";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, SQLSelect);

            List<DocNumberFailureConfigVO> list = new List<DocNumberFailureConfigVO>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                list.Add(FillFailureConfigVO(row));
            }
            return list;
        }

        /// <summary>
        /// Returns every failure row in every status and model, in no set order.
        /// </summary>
        public List<DocNumberFailureVO> GetAllFailures()
        {
            var parameterPrefix = dbProvider.DBParameterPrefix();

            string SQLSelect = @"SELECT ID, CNPJSTR, SERIE, VERIFYDATE, DOCUMENTNUMBER, DOCUMENTKEY, EMISSIONDATE, EMISSIONTYPE, CSTAT, REJECTIONREASON, STATISTICSID, MODEL, STATUS FROM TBDOCNUMBERFAILURE";

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, SQLSelect);

            List<DocNumberFailureVO> list = new List<DocNumberFailureVO>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                list.Add(FillFailureVO(row));
            }
            return list;
        }

        /// <summary>
        /// Unlike DeleteFailure and GetFailures, this check counts only rows with MODEL = 55. A
        /// failure stored under another model is reported as absent.
        /// </summary>
        public bool FailureExists(string cnpj, short serie, int docNumber)
        {
            var findCnpj = HelperXml.GetParamsCNPJAlfa(cnpj);
            string SQLCheckExistence = @"SELECT COUNT(ID) FROM TBDOCNUMBERFAILURE WHERE CNPJBASE = {0}CNPJBASE AND CNPJORDEM = {0}CNPJORDEM AND CNPJDV = {0}CNPJDV AND SERIE = {0}SERIE AND DOCUMENTNUMBER = {0}DOCUMENTNUMBER AND MODEL = 55";
            SQLCheckExistence = string.Format(SQLCheckExistence, dbProvider.DBParameterPrefix());

            var parameters = new DataBaseParameters();
            parameters.Add("CNPJBASE", findCnpj.CnpjBase.HasValue ? (object)findCnpj.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM", findCnpj.CnpjOrdem.HasValue ? (object)findCnpj.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDV", findCnpj.CnpjDv.HasValue ? (object)Convert.ToInt32(findCnpj.CnpjDv.Value) : DBNull.Value);
            parameters.Add("SERIE", serie);
            parameters.Add("DOCUMENTNUMBER", docNumber);
            
            object sqlRes = DataBaseHelper.ExecuteScalar(dbConnection, dbTransaction, CommandType.Text, SQLCheckExistence, parameters);
            // A null scalar result is treated as a count of zero.
            int res = sqlRes == null ? 0 : Convert.ToInt32(sqlRes);

            return res > 0;
        }

        /// <summary>
        /// Lists failures for one CNPJ and serie across all models, newest VERIFYDATE first.
        /// </summary>
        public List<DocNumberFailureVO> GetFailures(string cnpj, short serie)
        {
            var parameterPrefix = dbProvider.DBParameterPrefix();
            var findCnpj = HelperXml.GetParamsCNPJAlfa(cnpj);

            string SQLSelect = @"SELECT ID, CNPJSTR, SERIE, VERIFYDATE, DOCUMENTNUMBER, DOCUMENTKEY, EMISSIONDATE, EMISSIONTYPE, CSTAT, REJECTIONREASON, STATISTICSID, MODEL, STATUS FROM TBDOCNUMBERFAILURE WHERE CNPJBASE = " + parameterPrefix + @"CNPJBASE AND CNPJORDEM = " + parameterPrefix + @"CNPJORDEM AND CNPJDV = " + parameterPrefix + @"CNPJDV AND SERIE = " + parameterPrefix + @"SERIE ORDER BY VERIFYDATE DESC";

            var parameters = new DataBaseParameters(dbProvider);
            parameters.Add("CNPJBASE", findCnpj.CnpjBase.HasValue ? (object)findCnpj.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM", findCnpj.CnpjOrdem.HasValue ? (object)findCnpj.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDV", findCnpj.CnpjDv.HasValue ? (object)Convert.ToInt32(findCnpj.CnpjDv.Value) : DBNull.Value);
            parameters.Add("SERIE", serie);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, SQLSelect, parameters);

            List<DocNumberFailureVO> list = new List<DocNumberFailureVO>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                list.Add(FillFailureVO(row));
            }
            return list;
        }

        /// <summary>
        /// Maps a TBDOCNUMBERFAILURE row to a VO. ID, SERIE, DOCUMENTNUMBER, STATUS and VERIFYDATE
        /// must be non-null, because Convert throws on DBNull for them.
        /// </summary>
        protected DocNumberFailureVO FillFailureVO(DataRow row)
        {
            DocNumberFailureVO failure = new DocNumberFailureVO();
            failure.Id = Convert.ToInt64(row["ID"]);
            failure.CNPJ = Convert.ToString(row["CNPJSTR"]);
            failure.Serie = Convert.ToInt16(row["SERIE"]);
            // CSTAT passes through Int16 before widening to int?, so a stored value outside the
            // Int16 range throws OverflowException.
            failure.cStat = row["CSTAT"] != DBNull.Value ? (int?)Convert.ToInt16(row["CSTAT"]) : null;
            failure.DocumentKey = row["DOCUMENTKEY"] == DBNull.Value ? null : Convert.ToString(row["DOCUMENTKEY"]);
            failure.DocumentNumber = Convert.ToInt32(row["DOCUMENTNUMBER"]);
            failure.EmissionDate = row["EMISSIONDATE"] != DBNull.Value ? (DateTime?)Convert.ToDateTime(row["EMISSIONDATE"]) : null;
            failure.EmissionType = row["EMISSIONTYPE"] != DBNull.Value ? (int?)Convert.ToInt16(row["EMISSIONTYPE"]) : null;
            // A null MODEL and a null STATISTICSID both become -1, not null. AddFailure writes a
            // Model of -1 back unchanged.
            failure.Model = row["MODEL"] != DBNull.Value ? Convert.ToInt16(row["MODEL"]) : (short)-1;
            failure.RejectionReason = Convert.ToString(row["REJECTIONREASON"]);
            failure.StatisticId = row["STATISTICSID"] == DBNull.Value ? -1 : Convert.ToInt64(row["STATISTICSID"]);
            failure.Status = (DocNumberFailureStatusEnum)Convert.ToInt16(row["STATUS"]);
            failure.VerifyDate = Convert.ToDateTime(row["VERIFYDATE"]);
            return failure;
        }

        /// <summary>
        /// Maps a configuration row. LASTSTATISTICSID must be non-null, or Convert.ToInt64 throws.
        /// </summary>
        private  DocNumberFailureConfigVO FillFailureConfigVO(DataRow row)
        {
            DocNumberFailureConfigVO config = new DocNumberFailureConfigVO();
            config.Id = Convert.ToInt64(row["ID"]);
            config.CNPJ = Convert.ToString(row["CNPJSTR"]);
            config.Serie = Convert.ToInt16(row["SERIE"]);
            config.LastStatisticsId = Convert.ToInt64(row["LASTSTATISTICSID"]);
            return config;
        }

        /// <summary>
        /// Finds new failures for one configuration without writing anything. Statistics rows with
        /// KIND 5 after LastStatisticsId become Rejected items, and number gaps from
        /// GetDocsNotOnDatabase are appended after them.
        /// </summary>
        public List<DocNumberFailureVO> GetAllDocNumberFailures(DocNumberFailureConfigVO docNumberFailureConfig)
        {
            var cnpj = docNumberFailureConfig.CNPJ?.PadLeft(14, '0');
            var findCnpj = HelperXml.GetParamsCNPJAlfa(cnpj);

            // The LEFT JOIN keeps statistics rows that have no log entry, with LASTREJECTION null.
            // DISTINCT merges only rows identical in every column, so one number with two
            // different LASTREJECTION values yields two items.
            string SQLSelect = @"SELECT DISTINCT TS.STATISTICSID, TS.DOCNUM, TS.ACCESSKEY, TS.EMISSIONTYPE, TS.EMISSIONDATE, TS.KIND, TL.LASTREJECTION
                            FROM TBSTATISTICS TS
                            LEFT JOIN TBLOGDOCUMENT TL ON 
                                TL.DOCUMENTNUMBER = TS.DOCNUM
                                AND TL.SERIE = TS.SERIE
                                AND TL.EMISSIONTYPE = TS.EMISSIONTYPE
                                AND TL.MODEL = TS.MODEL
                                AND TL.CNPJEMITBASE = TS.CNPJBASE
                                AND TL.CNPJEMITORDEM = TS.CNPJORDEM
                                AND TL.CNPJEMITDV = TS.CNPJDV
                            WHERE TS.KIND = 5 
                              AND TS.STATISTICSID > {0}STATISTICSID 
                              AND TS.CNPJBASE = {0}CNPJBASE 
                              AND TS.CNPJORDEM = {0}CNPJORDEM 
                              AND TS.CNPJDV = {0}CNPJDV 
                              AND TS.SERIE = {0}SERIE 
                              AND TS.MODEL = 55 
                              AND TS.TPAMB = 1";

            SQLSelect = string.Format(SQLSelect, dbProvider.DBParameterPrefix());
            
            if(!(DatabaseContext.Instance.Provider is ConnectorSqlServerProvider))
                SQLSelect = SQLSelect.Replace("WITH(NOLOCK)", string.Empty);

            var parameters = new DataBaseParameters(dbProvider);
            // LastStatisticsId is an exclusive lower bound, so with 100 only STATISTICSID 101 and
            // above are read.
            parameters.Add("STATISTICSID", docNumberFailureConfig.LastStatisticsId);
            parameters.Add("CNPJBASE", findCnpj.CnpjBase.HasValue ? (object)findCnpj.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM", findCnpj.CnpjOrdem.HasValue ? (object)findCnpj.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDV", findCnpj.CnpjDv.HasValue ? (object)Convert.ToInt32(findCnpj.CnpjDv.Value) : DBNull.Value);
            parameters.Add("SERIE", docNumberFailureConfig.Serie);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, SQLSelect, parameters);

            var list = new List<DocNumberFailureVO>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                DocNumberFailureVO failure = CreateFailureItem(row, docNumberFailureConfig);
                list.Add(failure);
            }
            list.AddRange(GetDocsNotOnDatabase(docNumberFailureConfig));

            return list;
        }

        /// <summary>
        /// Finds document numbers missing from TBSTATISTICS for the configuration's CNPJ and serie,
        /// with MODEL 55 and TPAMB 1. Each missing number becomes a DocumentNotOnDatabase failure.
        /// </summary>
        private List<DocNumberFailureVO> GetDocsNotOnDatabase(DocNumberFailureConfigVO docNumberFailureConfig)
        {
            var cnpj = docNumberFailureConfig.CNPJ?.PadLeft(14, '0');
            var findCnpj = HelperXml.GetParamsCNPJAlfa(cnpj);

            var resultList = new List<DocNumberFailureVO>();

            // A row md starts a gap when md.docnum - 1 is absent. beginGap is one past the largest
            // existing number below md.docnum, or 1 if there is none, and endGap is md.docnum - 1.
            // With 1, 2, 5 and 6 present and 5 new, the row gives 3 to 4. Only md must be newer
            // than LastStatisticsId; the predecessor, maximum and minimum subqueries search all
            // ids. Numbers not above the overall minimum never start a gap.
            var SQLSelect = @"SELECT DISTINCT
                            (SELECT ISNULL(max(DOCNUM) + 1, 1) FROM tbstatistics with(nolock) WHERE CNPJBASE={0}CNPJBASE1 AND CNPJORDEM={0}CNPJORDEM1 AND CNPJDV={0}CNPJDV1 AND serie={0}serie1 AND model = 55
                            AND tpamb = 1 AND docnum < md.docnum) as beginGap, 
                            md.DOCNUM - 1 as endGap 
                            FROM tbstatistics md with(nolock)
                            WHERE md.docnum != 1 
                            AND NOT EXISTS(
                                SELECT 1 
                                FROM tbstatistics md2 with(nolock)
                                 WHERE CNPJBASE={0}CNPJBASE2 
                                AND CNPJORDEM={0}CNPJORDEM2
                                AND CNPJDV={0}CNPJDV2
                                AND serie={0}serie2 
                                AND model = 55
                                AND tpamb = 1
                                AND md2.docnum = md.docnum - 1) 
                            AND statisticsid > {0}statisticsid
                            AND CNPJBASE={0}CNPJBASE3
                            AND CNPJORDEM={0}CNPJORDEM3 
                            AND CNPJDV={0}CNPJDV3
                            AND serie={0}serie3
                            AND model = 55
                            AND tpamb = 1
                            AND docnum > (SELECT MIN(docnum) FROM TBSTATISTICS WHERE CNPJBASE={0}CNPJBASE4 AND CNPJORDEM={0}CNPJORDEM4 AND CNPJDV={0}CNPJDV4 AND serie={0}serie4 AND model = 55 AND tpamb = 1)";

            // On providers other than SQL Server, ISNULL is renamed to NVL and " with(nolock)" is
            // removed. Replace is case-sensitive, so the hint must stay written in lowercase with
            // its leading space in the SQL text.
            SQLSelect = DatabaseContext.Instance.Provider is ConnectorSqlServerProvider ? SQLSelect : SQLSelect.Replace("ISNULL", "NVL");
            SQLSelect = DatabaseContext.Instance.Provider is ConnectorSqlServerProvider ? SQLSelect : SQLSelect.Replace(" with(nolock)", string.Empty);
            // Formatting runs after both replacements, so the {0} placeholders are untouched by
            // them.
            SQLSelect = string.Format(SQLSelect, dbProvider.DBParameterPrefix());

            // Each placeholder in the SQL has its own numbered name, so the same CNPJ parts and
            // serie are added four times under suffixes 1 to 4. The names here must stay in step
            // with the SQL text.
            var parameters = new DataBaseParameters(dbProvider);
            parameters.Add("CNPJBASE1", findCnpj.CnpjBase.HasValue ? (object)findCnpj.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM1", findCnpj.CnpjOrdem.HasValue ? (object)findCnpj.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDV1", findCnpj.CnpjDv.HasValue ? (object)Convert.ToInt32(findCnpj.CnpjDv.Value) : DBNull.Value);
            parameters.Add("serie1", docNumberFailureConfig.Serie);
            parameters.Add("CNPJBASE2", findCnpj.CnpjBase.HasValue ? (object)findCnpj.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM2", findCnpj.CnpjOrdem.HasValue ? (object)findCnpj.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDV2", findCnpj.CnpjDv.HasValue ? (object)Convert.ToInt32(findCnpj.CnpjDv.Value) : DBNull.Value);
            parameters.Add("serie2", docNumberFailureConfig.Serie);
            parameters.Add("statisticsid", docNumberFailureConfig.LastStatisticsId);
            parameters.Add("CNPJBASE3", findCnpj.CnpjBase.HasValue ? (object)findCnpj.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM3", findCnpj.CnpjOrdem.HasValue ? (object)findCnpj.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDV3", findCnpj.CnpjDv.HasValue ? (object)Convert.ToInt32(findCnpj.CnpjDv.Value) : DBNull.Value);
            parameters.Add("serie3", docNumberFailureConfig.Serie);
            parameters.Add("CNPJBASE4", findCnpj.CnpjBase.HasValue ? (object)findCnpj.CnpjBase.Value : DBNull.Value);
            parameters.Add("CNPJORDEM4", findCnpj.CnpjOrdem.HasValue ? (object)findCnpj.CnpjOrdem.Value : DBNull.Value);
            parameters.Add("CNPJDV4", findCnpj.CnpjDv.HasValue ? (object)Convert.ToInt32(findCnpj.CnpjDv.Value) : DBNull.Value);
            parameters.Add("serie4", docNumberFailureConfig.Serie);

            var dataset = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, SQLSelect, parameters);

            foreach (DataRow row in dataset.Tables[0].Rows)
            {
                var start = Convert.ToInt32(row["beginGap"]);
                var end = Convert.ToInt32(row["endGap"]);

                // Both ends are inclusive. Because md's predecessor is missing, beginGap never
                // exceeds endGap, so each row yields at least one number. A gap from 3 to 1002
                // creates 1000 items.
                for (int i = start; i <= end; i++)
                {
                    // These items have no document key, statistic id or cStat. VerifyDate is the
                    // current local time, and the CNPJ is the split value's CnpjStr.
                    var failure = new DocNumberFailureVO
                    {
                        CNPJ = findCnpj.CnpjStr,
                        Serie = docNumberFailureConfig.Serie,
                        DocumentNumber = i,
                        Status = DocNumberFailureStatusEnum.DocumentNotOnDatabase,
                        VerifyDate = DateTime.Now,
                        RejectionReason = uUtil.GetEnumDescription(DocNumberFailureStatusEnum.DocumentNotOnDatabase)
                    };
                    resultList.Add(failure);
                }
            }

            return resultList;
        }

        /// <summary>
        /// Builds a Rejected failure from a statistics row. CNPJ and serie come from the
        /// configuration, and VerifyDate is the current local time. Null columns leave the matching
        /// VO fields at their defaults.
        /// </summary>
        private DocNumberFailureVO CreateFailureItem(DataRow dataRow, DocNumberFailureConfigVO docNumberFailureConfig)
        {
            var failure = new DocNumberFailureVO();
            failure.StatisticId = Convert.ToInt64(dataRow["STATISTICSID"]);
            failure.CNPJ = docNumberFailureConfig.CNPJ;
            failure.Serie = docNumberFailureConfig.Serie;
            failure.DocumentNumber = Convert.ToInt32(dataRow["DOCNUM"]);
            failure.Status = DocNumberFailureStatusEnum.Rejected;
            failure.VerifyDate = DateTime.Now;

            if (!dataRow.IsNull("ACCESSKEY"))
                failure.DocumentKey = dataRow["ACCESSKEY"].ToString();

            if (!dataRow.IsNull("EMISSIONDATE"))
                failure.EmissionDate = Convert.ToDateTime(dataRow["EMISSIONDATE"]);

            if (!dataRow.IsNull("EMISSIONTYPE"))
                failure.EmissionType = Convert.ToInt16(dataRow["EMISSIONTYPE"]);

            // Only a logged rejection supplies cStat and a reason. The text comes from
            // MessageFactory.NFe for that code, and without a log entry both fields stay unset.
            if (!dataRow.IsNull("LASTREJECTION"))
            {
                failure.cStat = Convert.ToInt32(dataRow["LASTREJECTION"]);
                failure.RejectionReason = MessageFactory.NFe.GetMessage(failure.cStat.Value);
            }

            return failure;
        }

        /// <summary>
        /// Returns each distinct CNPJSTR and SERIE pair with MODEL 55 and TPAMB 1 emitted strictly
        /// after startDate. The CNPJ strings are returned as stored, without padding.
        /// </summary>
        public List<KeyValuePair<string, short>> GetAllEmitCnpjsAndSeries(DateTime startDate)
        {
            string SQLSelect = @"SELECT CNPJSTR, SERIE FROM TBSTATISTICS WHERE EMISSIONDATE > {0}EMISSIONDATE AND MODEL = 55 AND TPAMB = 1 GROUP BY CNPJSTR, SERIE";
            SQLSelect = string.Format(SQLSelect, dbProvider.DBParameterPrefix());

            DataBaseParameters parameters = new DataBaseParameters(DatabaseContext.Instance.Provider);
            parameters.Add("EMISSIONDATE", startDate);

            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, SQLSelect, parameters);

            List<KeyValuePair<string, short>> result = new List<KeyValuePair<string, short>>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                result.Add(new KeyValuePair<string, short>(row[0].ToString(), Convert.ToInt16(row[1])));
            }

            return result;
        }

        /// <summary>
        /// Loads one failure by primary key and returns null when no row matches, unlike GetConfig,
        /// which returns an empty VO.
        /// </summary>
        public DocNumberFailureVO GetById(long id)
        {
            var parameterPrefix = dbProvider.DBParameterPrefix();

            string SQLSelect = @"SELECT ID, CNPJSTR, SERIE, VERIFYDATE, DOCUMENTNUMBER, DOCUMENTKEY, EMISSIONDATE, EMISSIONTYPE, CSTAT, REJECTIONREASON, STATISTICSID, MODEL, STATUS FROM TBDOCNUMBERFAILURE WHERE ID = " + parameterPrefix + @"ID";

            DataBaseParameters parameters = new DataBaseParameters();
            parameters.Add(dbProvider.CreateParameter("ID", id, ParameterDirection.Input, DbType.Int64));
            DataSet ds = DataBaseHelper.ExecuteDataSet(dbConnection, dbTransaction, CommandType.Text, SQLSelect, parameters);
            
            return ds.Tables[0].Rows.Count > 0 ? FillFailureVO(ds.Tables[0].Rows[0]) : null;
        }
    }
}
